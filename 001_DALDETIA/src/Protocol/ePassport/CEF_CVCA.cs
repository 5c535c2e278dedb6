using System;
using DALDETIA.SmartCard.ePassport;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.Protocol.ePassport
{
	/// <summary>
	/// Represents the EF.CVCA
	/// </summary>
	[Serializable]
	public class CEF_CVCA : AbstractEf, IPassportEFFile, IPassportFile
	{
		#region Variables

		/// <summary>
		/// Name of the file
		/// </summary>
		private const string FILE_NAME = "EF.CVCA";

		/// <summary>
		/// Represents the protection mechanism
		/// </summary>
		private DALDETIA.SmartCard.ePassport.IProtectionProtocol m_protectionProtocol;

		/// <summary>
		/// Represents the interface used for dialoging with the card
		/// </summary>
		private IR14443 m_protocolInterface;

		/// <summary>
		/// Stores the CVCA_CAR1
		/// </summary>
		private byte[] m_cvcaCar1;

		/// <summary>
		/// CDataObjectTLV for storing the EF.CVCA data
		/// </summary>
		private CDataObjectTLV m_efDGCvca;

		#endregion


		#region Events

		/// <summary>
		/// Occurs when a log is generated
		/// </summary>
		[field: NonSerialized]
		public event CLogProgressEventArgs.LogProgressEventHandler LogProgress;

		/// <summary>
		/// Raises the LogProgress event
		/// </summary>
		/// <param name="e">A CLogProgressEventArgs that contains event data</param>
		public void OnLogProgress(CLogProgressEventArgs e)
		{
			// Copying the delegate to a local first means a handler removed on another thread
			// between the check and the call cannot cause a null call.
			CLogProgressEventArgs.LogProgressEventHandler handler = LogProgress;
			if (handler != null) handler(this, e);
		}

		#endregion


		#region Constructors

		/// <summary>
		/// <see cref="CEF_CVCA"/> constructor
		/// </summary>
		public CEF_CVCA()
		{
			m_protectionProtocol = null;
			m_protocolInterface = null;
			m_efDGCvca = null;
			m_cvcaCar1 = null;
		}

		/// <summary>
		/// <see cref="CEF_CVCA"/> constructor
		/// </summary>
		/// <param name="protectionProtocol">Represents the Protection Protocol</param>
		/// <param name="protocolInterface">Represents the interface used for dialoging with the card</param>
		public CEF_CVCA(DALDETIA.SmartCard.ePassport.IProtectionProtocol protectionProtocol, IR14443 protocolInterface)
		{
			if (protocolInterface == null) throw new ArgumentNullException("protocolInterface");
			if (protectionProtocol == null) throw new ArgumentNullException("protectionProtocol");
			m_protectionProtocol = protectionProtocol;
			m_protocolInterface = protocolInterface;
		}
		#endregion

		/// <summary>
		/// The Certificate Authority Reference
		/// </summary>
		public byte[] CAR
		{
			get { return m_cvcaCar1; }
		}

		/// <summary>
		/// Gets the complete data for the EF.CVCA
		/// </summary>
		/// <returns>An array of bytes containing the entire EF file</returns>
		public byte[] GetCompleteData()
		{
			// A new TLV is built on every call, so a repeated read never appends to data from an
			// earlier one.
			m_efDGCvca = new CDataObjectTLV();
			byte cla = 0xB0;
			byte p1 = 0x00;
			byte p2 = 0x00;
			// The whole file is read in one command of 36 bytes; the CAR is taken from whatever
			// the card returns within that length.
			int ne = 36;
			int actionNb = 0;

			try
			{
				++actionNb;
				RaiseEvent(new ActionOnApduEventArgs(actionNb));
				SelectFile();
			}
			catch (CStatusWordException)
			{
				// If the select fails, P1 carries the short file identifier in place of a selected
				// file, so the read still reaches EF.CVCA without a prior select.
				p1 = (byte)(0x80 + FID[1]);
			}
			++actionNb;
			RaiseEvent(new ActionOnApduEventArgs(actionNb));
			CEPassportSecureMessagingResponse rApdu = SendCommand(cla, p1, p2, null, ne);
			if (rApdu.Sw1 != 0x90 || rApdu.Sw2 != 0x00)
			{
				throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Read EF.CVCA (36 Bytes)");
			}
			else
			{
				if (rApdu.DataOut == null)
				{
					throw new Exception("No data got from the card in response to Read EF.CVCA (36 bytes)");
				}
				else
				{
					// An empty but non-null answer is accepted here and left to the tag check,
					// which then rejects it.
					if (rApdu.DataOut != null && rApdu.DataOut.Length > 0)
					{
						m_efDGCvca.AddBytesList(rApdu.DataOut);
					}
				}
			}
			GetRelevantInformation();
			return m_efDGCvca.Value;
		}

		/// <summary>
		/// Gets the CAR from the EF.CVCA file
		/// </summary>
		private void GetRelevantInformation()
		{
			//Verify the header
			if (!m_efDGCvca.TagEquals(new byte[] { 0x42 }))
				throw new Exception("No CAR tag (0x42) in EF.CVCA");

			if (m_efDGCvca.IsComplete)
			{
				m_cvcaCar1 = m_efDGCvca.Value;
			}
			else
			{
				// When the TLV is not complete, the CAR is cut to the declared length, provided
				// that many value bytes arrived; otherwise the read is treated as too short.
				if (m_efDGCvca.LengthValue <= m_efDGCvca.Value.Length)
				{
					m_cvcaCar1 = new byte[m_efDGCvca.LengthValue];
					Buffer.BlockCopy(m_efDGCvca.Value, 0, m_cvcaCar1, 0, m_efDGCvca.LengthValue);
				}
				else
					throw new Exception("EF.CVCA incomplete: it must be 36 bytes long");
			}
		}
		public void SelectFile()
		{
			byte cla = 0xA4;
			byte p1 = 0x02;
			byte p2 = 0x0C;
			// Select by file identifier with no response data expected, hence Ne of zero.
			CEPassportSecureMessagingResponse rApdu = SendCommand(cla, p1, p2, FID, 0);
			if (rApdu.Sw1 != 0x90 || rApdu.Sw2 != 0x00)
			{
				throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Select EF.CVCA");
			}
		}

		public CEPassportSecureMessagingResponse SendCommand(byte ins, byte p1, byte p2, byte[] data, int ne)
		{
			CEPassportSecureMessaging tmpApdu = new CEPassportSecureMessaging(m_protectionProtocol, ins, p1, p2, data, ne);
			CRApdu tmpRApdu = m_protocolInterface.SendAPDU(tmpApdu);
			CEPassportSecureMessagingResponse resp = new CEPassportSecureMessagingResponse(m_protectionProtocol, tmpRApdu.DataOut, tmpRApdu.Sw1, tmpRApdu.Sw2);
			return resp;
		}

		#region Variables
		/// <summary>
		/// EF.CVCA file ID
		/// </summary>
		private static byte[] FID = new byte[] { 0x01, 0x1C };
		#endregion
	}
}
