namespace DALDETIA.Protocol.ePassport
{
    using System;
    using System.Collections.Generic;
    using DALDETIA.SmartCard;
    using DALDETIA.SmartCard.P7816_4;
    using DALDETIA.SmartCard.ePassport;

    public class CEF_Com : IPassportEFFile
    {
        private const string FILE_NAME = "EF.COM";

        /// <summary>
        /// The second byte of the file identifier, 0x1E, is also used as the short file identifier
        /// when Select fails.
        /// </summary>
        private static byte[] FID = new byte[] {0x01, 0x1E};

        private IProtectionProtocol m_protectionProtocol;

        private IR14443 m_protocolInterface;

        private List<byte> m_efComData;
        
        #region Events
        /// <summary>
        /// Occurs when [log progress].
        /// </summary>
        public event CLogProgressEventArgs.LogProgressEventHandler LogProgress;

        /// <summary>
        /// Raises the <see cref="E:LogProgress" /> event.
        /// </summary>
        /// <param name="e">The <see cref="DALDETIA.SmartCard.ePassport.CLogProgressEventArgs" /> instance containing the event data.</param>
        public void OnLogProgress(CLogProgressEventArgs e)
        {
            CLogProgressEventArgs.LogProgressEventHandler handler = LogProgress;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    
        /// <summary>
        /// Initializes a new instance of the <see cref="CEF_Com"/> class.
        /// </summary>
        public CEF_Com()
        {
            // Instances built with this constructor have no channel. SendCommand cannot be used
            // until the fields are set.
            this.m_protectionProtocol = null;
            this.m_protocolInterface = null;
            
            this.m_efComData = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CEF_Com"/> class.
        /// </summary>
        /// <param name="protectionProtocol">The protection protocol :<see cref="IProtectionProtocol"/></param>
        /// <param name="protocolInterface">The protocol used to communicate with card ( <see cref="DALDETIA.SmartCard.APDU"/> over <see cref="DALDETIA.SmartCard.ATR"/> ).</param>
        /// <exception cref="ArgumentNullException">
        /// protocolInterface ;
        /// protectionProtocol
        /// </exception>
        public CEF_Com(IProtectionProtocol protectionProtocol, IR14443 protocolInterface)
        {
            if (protocolInterface == null)
            {
                throw new ArgumentNullException("protocolInterface");
            }
            
            if (protectionProtocol == null)
            {
                throw new ArgumentNullException("protectionProtocol");
            }
                        
            this.m_protectionProtocol = protectionProtocol;
            this.m_protocolInterface = protocolInterface;            
        }
                
        /// <summary>
        /// Gets the complete data of the file in clear.
        /// </summary>
        /// <returns>
        /// bytes read in file
        /// </returns>
        public byte[] GetCompleteData()
        {
            // The buffer is rebuilt on every call, so repeated reads never append to earlier data.
            m_efComData = new List<byte>();

            byte INS = CPluginProtocol.INS_READ_BINARY;
            byte P1 = 0;
            byte P2 = 0x00;

            // This starting value is never read. offset is reassigned after the header is parsed.
            int offset = 0x04;
            int entete = 4;

            // Only a status-word failure is caught. In that case READ BINARY addresses the file by
            // short identifier: P1 = 0x80 + 0x1E = 0x9E, and P2 carries the offset.
            try
            {
                this.SelectFile();
            }
            catch (CStatusWordException)
            {
                P1 = (byte)(0x80 + FID[1]);
            }

            OnLogProgress(new CLogProgressEventArgs("Read EF.COM Header"));
            // The 4-byte header read is only enough to decode the outer TLV length.
            CEPassportSecureMessagingResponse response = this.SendCommand(INS, P1, P2, null, entete);
            if (response.Sw1 != CPluginProtocol.SW1_OPERATION_OK || response.Sw2 != 0)
            {
                throw new CStatusWordException(response.Sw1, response.Sw2, "SW Error in response to Read EF.COM (4 first bytes)");
            }
            
            if (response.DataOut == null)
            {
                throw new System.Exception("No data got from the card in response to Read EF.COM (4 first bytes)");
            }

            // An empty TLV list means the header could not be parsed, so the total length is
            // unknown.
            List<CDataObjectTLV> listDO = CDataObjectTLV.GetDOList(response.DataOut);
            if (listDO.Count == 0)
            {
                throw new System.Exception("No data got from the card in response to Read EF.COM (4 first bytes)");
            }

            m_efComData.AddRange(response.DataOut);            

            // Calculate L of all msg
            int taille = 1 + listDO[0].LengthSize + listDO[0].LengthValue;
           
            offset = taille - entete;
            // P2 holds the byte offset. With 4 bytes already read, the second read starts at byte
            // 5.
            P2 = (byte)entete;
             
            OnLogProgress(new CLogProgressEventArgs("Read EF.COM data"));
            response = this.SendCommand(INS, P1, P2, null, offset);
            if (response.Sw1 != CPluginProtocol.SW1_OPERATION_OK || response.Sw2 != 0)
            {
                throw new CStatusWordException(response.Sw1, response.Sw2, "SW Error in response to Read EF.COM (" + offset + " bytes from byte 5)");
            }
            else if (response.DataOut != null && response.DataOut.Length > 0)
            {
                m_efComData.AddRange(response.DataOut);
            }

            return m_efComData.ToArray();
        }

        /// <summary>
        /// Not supported for EF.COM: does nothing.
        /// </summary>
        /// <param name="nbBytes">The number of bytes to read.</param>
        public void GetData(int nbBytes)
        {
        }
        
        /// <summary>
        /// Subroutine uded to select file to read. In passport case <see cref="IProtectionProtocol"/> is required
        /// </summary>
        public void SelectFile()
        {
            byte INS = CPluginProtocol.INS_SELECT;
            byte P1 = 0x02;
            byte P2 = 0x0C;
            // P1 0x02 with P2 0x0C selects an EF by identifier under the current DF without asking
            // for FCI.
            CEPassportSecureMessagingResponse response = this.SendCommand(INS, P1, P2, CEF_Com.FID, 0);
            
            if (response.Sw1 != CPluginProtocol.SW1_OPERATION_OK || response.Sw2 != 0)
            {
                throw new CStatusWordException(response.Sw1, response.Sw2, "SW Error in response to Select EF.COM");
            }
        }
        
        /// <summary>
        /// Generic method to send a command through the secure channel
        /// </summary>
        /// <param name="ins">Instruction byte.</param>
        /// <param name="p1">Param 1 byte.</param>
        /// <param name="p2">Param 2 byte.</param>
        /// <param name="data">Command data.</param>
        /// <param name="ne">Le of the command.</param>
        /// <returns>
        ///  Response of the command.
        /// </returns>
        public CEPassportSecureMessagingResponse SendCommand(byte ins, byte p1, byte p2, byte[] data, int ne)
        {
            // Each command is wrapped by the protection protocol passed in. No progress event is
            // raised from here.
            CEPassportSecureMessaging toSend = new CEPassportSecureMessaging(this.m_protectionProtocol, ins, p1, p2, data, ne);
            CRApdu recv = this.m_protocolInterface.SendAPDU(toSend);
            CEPassportSecureMessagingResponse res = new CEPassportSecureMessagingResponse(this.m_protectionProtocol, recv.DataOut, recv.Sw1, recv.Sw2);
            return res;
        }
    }
}
