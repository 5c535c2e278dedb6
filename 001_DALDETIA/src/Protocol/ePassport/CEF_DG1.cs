using System;
using MPModel.Conversions;
using DALDETIA.SmartCard.ePassport;
using DALDETIA.SmartCard.P7816_4;
using System.Collections.Generic;

namespace DALDETIA.Protocol.ePassport
{
	/// <summary>
	/// Represents the DG1 file
	/// </summary>
	[Serializable]
	public class CEF_DG1 : AbstractEf, IPassportEFFile, IPassportFile
	{
		#region Variables

		/// <summary>
		/// Name of the file
		/// </summary>
		private const string FILE_NAME = "EF.DG1";

		/// <summary>
		/// Represents the protection mechanism
		/// </summary>
		private IProtectionProtocol m_protectionProtocol;

		/// <summary>
		/// Represents the interface used for dialoging with the card
		/// </summary>
		private IR14443 m_protocolInterface;

		/// <summary>
		/// Holds the DG1 file
		/// </summary>
		private List<byte> m_efDG1Data;

		/// <summary>
		/// The issuer's Machine Readable Zone
		/// </summary>
		private string m_mrz;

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
			CLogProgressEventArgs.LogProgressEventHandler handler = LogProgress;
			if (handler != null) handler(this, e);
		}

		#endregion

		#region Constructors
		
		/// <summary>
		/// <see cref="CEF_DG1"/> constructor
		/// </summary>
		public CEF_DG1()
		{
			m_protectionProtocol = null;
			m_protocolInterface = null;
			m_efDG1Data = null;
			m_mrz = String.Empty;
		}

		/// <summary>
		/// <see cref="CEF_DG1"/> constructor
		/// </summary>
		/// <param name="protectionProtocol">Represents the Protection Protocol</param>
		/// <param name="protocolInterface">Represents the interface used for dialoging with the card</param>
		public CEF_DG1(IProtectionProtocol protectionProtocol, IR14443 protocolInterface)
		{
			if (protocolInterface == null) throw new ArgumentNullException("protocolInterface");
			if (protectionProtocol == null) throw new ArgumentNullException("protectionProtocol");
			m_protectionProtocol = protectionProtocol;
			m_protocolInterface = protocolInterface;
		}
		#endregion

		/// <summary>
		/// Gets the MRZ
		/// </summary>
		public string MRZ
		{
			get { return m_mrz; }
		}
		/// <summary>
		/// Gets the complete data for the EF.DG1
		/// </summary>
		/// <returns>An array of bytes containing the entire EF file</returns>
		public byte[] GetCompleteData()
		{
			m_efDG1Data = new List<byte>();
			byte cla = 0xB0;
			byte p1 = 0x00;
			byte p2 = 0x00;
			// Five bytes are enough to cover the outer tag and a length of up to three bytes, so
			// the full file size is known before the second read.
			int ne = 5;

			try
			{
				RaiseEvent(new ActionOnApduEventArgs(1));
				SelectFile();
			}
			catch (CStatusWordException)
			{
				// Setting bit 8 of P1 marks the low bits as a short file identifier, letting the
				// read proceed after a failed select; 0x80 + 0x01 gives 0x81.
				p1 = (byte)(0x80 + FID[1]);
			}
			OnLogProgress(new CLogProgressEventArgs("Read EF.DG1 Header"));
			RaiseEvent(new ActionOnApduEventArgs(2));
			CEPassportSecureMessagingResponse rApdu = SendCommand(cla, p1, p2, null, ne);
			List<CDataObjectTLV> dgTly;
			if (rApdu.Sw1 != 0x90 || rApdu.Sw2 != 0x00)
			{
				throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Read EF.DG1 (4 first bytes)");
			}
			else
			{
				if (rApdu.DataOut == null)
				{
					throw new Exception("No data got from the card in response to Read EF.DG1 (4 first bytes)");
				}
				else
				{
					dgTly = CDataObjectTLV.GetDOList(rApdu.DataOut);
					// An answer that holds no TLV object cannot give the file size, so the read
					// stops here.
					if (dgTly.Count == 0)
					{
						throw new Exception("No data got from the card in response to Read EF.DG1 (4 first bytes)");
					}
					m_efDG1Data.AddRange(rApdu.DataOut);
				}
			}
			//Get the Header
			int efDgHeaderSize = dgTly[0].TagLength + dgTly[0].LengthSize + dgTly[0].LengthValue;
			//Read the rest of the EF file, start from byte 5.
			ne = efDgHeaderSize - 5;//efDgHeaderSize = headerSize + efDG1DataSize
			p2 = 0x05;
			OnLogProgress(new CLogProgressEventArgs("Header correctly read, read EF.DG1 data"));
			RaiseEvent(new ActionOnApduEventArgs(3));
			rApdu = SendCommand(cla, p1, p2, null, ne);

			if (rApdu.Sw1 != 0x90 || rApdu.Sw2 != 0x00)
			{
				throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Read EF.DG1 (" + ne + " bytes from byte 5)");
			}
			// If the second read returns no data, the five header bytes alone are returned and the
			// MRZ keeps its earlier value.
			byte[] tmpEfDGBytes = m_efDG1Data.ToArray();
			if (rApdu.DataOut != null && rApdu.DataOut.Length > 0)
			{
				m_efDG1Data.AddRange(rApdu.DataOut);
				tmpEfDGBytes = m_efDG1Data.ToArray();
				dgTly = CDataObjectTLV.GetDOList(tmpEfDGBytes);
				//Remove header if it has an header to know can access to the real "value"
				if (dgTly.Count > 0 && dgTly[0].IsComplete)
				{
					dgTly = CDataObjectTLV.GetDOList(dgTly[0].Value);
				}
				if (dgTly.Count > 0 && dgTly[0].IsComplete)
				{
					// The bytes pass through a hex string to be turned back into characters, one
					// character for each byte.
					m_mrz = CHexTools.ConvertHexString(CHexTools.ConvertBytesToHexString(dgTly[0].Value));
				}
				else
				{
					//No TLV chain
					m_mrz = CHexTools.ConvertHexString(CHexTools.ConvertBytesToHexString(tmpEfDGBytes));
				}
			}
			return tmpEfDGBytes;

		}

		public void GetData(int nbBytes)
		{
		}

		/// <summary>
		/// Selects EF.DG1
		/// </summary>
		public void SelectFile()
		{
			byte cla = 0xA4;
			byte p1 = 0x02;
			byte p2 = 0x0C;
			CEPassportSecureMessagingResponse rApdu = SendCommand(cla, p1, p2, FID, 0);
			if (rApdu.Sw1 != 0x90 || rApdu.Sw2 != 0x00)
			{
				throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Select EF.DG1");
			}
		}

		/// <summary>
		/// Sends a command to the passport
		/// </summary>
		/// <param name="ins">Instruction byte</param>
		/// <param name="p1">Parameter 1</param>
		/// <param name="p2">Parameter 2</param>
		/// <param name="data">Data</param>
		/// <param name="ne">Ne value</param>
		/// <returns>The response from the passport</returns>
		public CEPassportSecureMessagingResponse SendCommand(byte ins, byte p1, byte p2, byte[] data, int ne)
		{
			CEPassportSecureMessaging tmpApdu = new CEPassportSecureMessaging(m_protectionProtocol, ins, p1, p2, data, ne);
			CRApdu tmpRApdu = m_protocolInterface.SendAPDU(tmpApdu);
			CEPassportSecureMessagingResponse resp = new CEPassportSecureMessagingResponse(m_protectionProtocol, tmpRApdu.DataOut, tmpRApdu.Sw1, tmpRApdu.Sw2);
			return resp;
		}

		#region Variables
		/// <summary>
		/// EF.DG1 file ID
		/// </summary>
		private static byte[] FID = new byte[] { 0x01, 0x01 };
		#endregion
	}
}
