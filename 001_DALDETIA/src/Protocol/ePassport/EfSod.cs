using System;
using System.Collections.Generic;
using DALDETIA.SmartCard.ePassport;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.Protocol.ePassport
{
    /// <summary>
    /// This class is dedicated to communicate with the EF.SOD of the electronic passport
    /// </summary>
    public class EfSod : IPassportEFFile, IPassportFile
    {
        #region Private fields

        /// <summary>
        /// Name of the file
        /// </summary>
        private const string FileName = "EF.SOD";

        /// <summary>
        /// File Id of EF.SOD
        /// </summary>
        private static readonly byte[] Fid = { 0x01, 0x1D };

        /// <summary>
        /// The protocol interface
        /// </summary>
        private readonly IR14443 _protocolInterface;

        /// <summary>
        /// Protection protocol in order to establish secured messaging
        /// </summary>
        private readonly IProtectionProtocol _protectionProtocol;

        /// <summary>
        /// Data read from EF.SOD
        /// </summary>
        private List<byte> _efSodData;

        #endregion

        #region Event Declaration

        /// <summary>
        /// Delegate about log progress event
        /// </summary>
        public event CLogProgressEventArgs.LogProgressEventHandler LogProgress;

        #endregion

        #region Constructor methods

        /// <summary>
        /// Constructor without parameters
        /// </summary>
        public EfSod()
        {
            _protectionProtocol = null;
            _protocolInterface = null;
            _efSodData = null;
        }


        /// <summary>
        /// Constructor with IR14443 protocol interface and IProtectionProtocol protection protocol
        /// </summary>
        /// <param name="protectionProtocol">Authentication protocol in order to construct secure messaging</param>
        /// <param name="protocolInterface">Communication protocol interface</param>
        public EfSod(IProtectionProtocol protectionProtocol, IR14443 protocolInterface)
            : this()
        {
            if (protocolInterface == null)
            {
                throw new ArgumentNullException("protocolInterface");
            }

            if (protectionProtocol == null)
            {
                throw new ArgumentNullException("protectionProtocol");
            }

            _protectionProtocol = protectionProtocol;
            _protocolInterface = protocolInterface;
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Raises the <see cref="E:LogProgress" /> event.
        /// </summary>
        /// <param name="e">The <see cref="CLogProgressEventArgs" /> instance containing the event data.</param>
        public void OnLogProgress(CLogProgressEventArgs e)
        {
            CLogProgressEventArgs.LogProgressEventHandler handler = LogProgress;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reads the complete EF.SOD
        /// </summary>
        /// 
        /// <returns> Complete data </returns>
        public byte[] GetCompleteData()
        {
            // The buffer is recreated on every call; unlike the DG readers, the header bytes are
            // kept and the rest is fetched in one command.
            _efSodData = new List<byte>();

            byte p1Byte = 0x00;
            byte p2Byte = 0x00;
            int ne = 0x04;

            //Select the file on which we want to work
            //Do this only if it was not already done manually by the user, in this case, SW will be got
            try
            {
                SelectFile();
            }
            catch (CStatusWordException)
            {
                // A refused select switches to short file id addressing: 0x80 + 0x1D gives P1
                // 0x9D. Only status word exceptions are caught.
                p1Byte = (byte)(0x80 + Fid[1]);
            }

            //Read the 4 first bytes of EF
            OnLogProgress(new CLogProgressEventArgs("Read EF.SOD Header"));
            CEPassportSecureMessagingResponse rApdu = SendCommand(0xB0, p1Byte, p2Byte, null, ne);

            if ((rApdu.Sw1 != 0x90) || (rApdu.Sw2 != 0x00))
            {
                throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Read EF.SOD (4 first bytes)");
            }

            if (rApdu.DataOut == null)
            {
                throw new Exception("No data got from the card in response to Read EF.SOD (4 first bytes)");
            }

            List<CDataObjectTLV> foundDos = CDataObjectTLV.GetDOList(rApdu.DataOut);
            if (foundDos.Count == 0)
            {
                throw new Exception("No data got from the card in response to Read EF.SOD (4 first bytes)");
            }
            // The 4 header bytes are kept, so the second read starts at offset 4 and does not
            // fetch them again.
            _efSodData.AddRange(rApdu.DataOut);

            // Assumes a one-byte tag. Example: a 3-byte length field and value 1500 give 1504
            // bytes in all, so 1500 are still to be read.
            int efSodLength = 1 + foundDos[0].LengthSize + foundDos[0].LengthValue;
            ne = efSodLength - 4;
            // A negative remaining count means the header declared fewer bytes than were already
            // read.
            if (ne < 0)
            {
                throw new Exception("Invalid length in EF.SOD header");
            }
            p2Byte = 0x04;
            OnLogProgress(new CLogProgressEventArgs("Read EF.SOD data"));
            // The rest is read in one command with no chunking, so Ne can exceed 256 and then
            // relies on the reader and card accepting an extended length.
            rApdu = SendCommand(0xB0, p1Byte, p2Byte, null, ne);

            if ((rApdu.Sw1 != 0x90) || (rApdu.Sw2 != 0x00))
            {
                throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Read EF.SOD (" + ne + " bytes from byte 5)");
            }

            if ((rApdu.DataOut != null) && (rApdu.DataOut.Length > 0))
            {
                _efSodData.AddRange(rApdu.DataOut);
            }
            if (_efSodData.Count < efSodLength)
            {
                throw new Exception("Incomplete data got from the card in response to Read EF.SOD (" + _efSodData.Count + " of " + efSodLength + " bytes)");
            }
            return _efSodData.ToArray();
        }


        /// <summary>
        /// Selects EF.SOD
        /// </summary>
        public void SelectFile()
        {
            // P1 0x02 selects an elementary file by identifier and P2 0x0C asks for no response
            // data.
            CEPassportSecureMessagingResponse rApdu = SendCommand(0xA4, 0x02, 0x0C, Fid, 0);
            if ((rApdu.Sw1 != 0x90) || (rApdu.Sw2 != 0x00))
            {
                throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Select EF.SOD");
            }
        }


        /// <summary>
        /// Sends a command APDU
        /// </summary>
        /// 
        /// <param name="ins">INS Byte</param>
        /// <param name="p1"> P1 Byte  </param>
        /// <param name="p2"> P2 Byte </param>
        /// <param name="data"> Data of the command APDU </param>
        /// <param name="ne"> Expected length of response APDU </param>
        /// <returns> Response APDU to the command </returns>
        public CEPassportSecureMessagingResponse SendCommand(byte ins, byte p1, byte p2, byte[] data, int ne)
        {
            // Every command, including the select, is wrapped and unwrapped by the same protection
            // protocol object, so calls must stay in order.
            var tmpProtection = new CEPassportSecureMessaging(_protectionProtocol, ins, p1, p2, data, ne);

            CRApdu resultR = _protocolInterface.SendAPDU(tmpProtection);

            //Return the protected response APDU
            var rApdu = new CEPassportSecureMessagingResponse(_protectionProtocol, resultR.DataOut, resultR.Sw1, resultR.Sw2);

            return rApdu;
        }
        #endregion
    }
}
