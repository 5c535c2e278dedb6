using System;
using System.Collections.Generic;
using System.Threading;
using MPModel.Exceptions;
using DALDETIA.SmartCard.ePassport;
using DALDETIA.SmartCard.ePassport.BiometricInformation;
using DALDETIA.SmartCard.P7816_4;
using DALDETIA.Tools;

namespace DALDETIA.Protocol.ePassport
{
    /// <summary>
    /// This class is dedicated to communicate with the EF.DG3 of the electronic passport
    /// </summary>
    public class CEF_DG3: AbstractEf, IPassportEFFile, IPassportFile
    {
#region Attributes
        /// <summary>
        /// Name of the file
        /// </summary>
        private const string FILE_NAME            = "EF.DG3";

        /// <summary>
        /// File Id of EF.DG3
        /// </summary>
        private static readonly byte[] FID = new byte[] {0x01, 0x03};

        /// <summary>
        /// The protocol interface
        /// </summary>
        private IR14443 m_protocolInterface;

        /// <summary>
        /// Protection protocol in order to establish secure messaging
        /// </summary>
        private IProtectionProtocol m_protectionProtocol;

        /// <summary>
        /// Representation of Data Object that contains image information
        /// </summary>
        private CDataObjectTLV m_efDG3Do;

#endregion


#region EventHandlers

        #region Event Declaration

        /// <summary>
        /// Delegate about log progress event
        /// </summary>
        public event CLogProgressEventArgs.LogProgressEventHandler LogProgress;

        #endregion

        #endregion

#region Constructor

        /// <summary>
        /// Constructor without parameters
        /// </summary>
        public CEF_DG3()
        {
            m_protectionProtocol = null;
            m_protocolInterface = null;
            m_efDG3Do = null;
        }


        /// <summary>
        /// Constructor with IR14443 protocol interface
        /// </summary>
        /// <param name="protocolInterface">Communication protocol interface</param>
        public CEF_DG3(IR14443 protocolInterface)
            : this()
        {
            if (protocolInterface == null)
            {
                throw new ArgumentNullException("protocolInterface");
            }

            m_protocolInterface = protocolInterface;
        }


        /// <summary>
        /// Constructor with IR14443 protocol interface and IProtectionProtocol protection protocol
        /// </summary>
        /// <param name="protectionProtocol">Authentication protocol in order to construct secure messaging</param>
        /// <param name="protocolInterface">Communication protocol interface</param>
        public CEF_DG3(IProtectionProtocol protectionProtocol, IR14443 protocolInterface)
            : this(protocolInterface)
        {
            if (protectionProtocol == null)
            {
                throw new ArgumentNullException("protectionProtocol");
            }

            m_protectionProtocol = protectionProtocol;
        }

#endregion

#region Methods

#region Public methods

        #region IPassportFile interface members

        /// <summary>
        /// Gets or sets the CancellationToken.
        /// </summary>
        /// <value>The CancellationToken.</value>
        public CancellationToken CancellationToken { get; set; }


        /// <summary>
        /// Read the complete EF.DG3
        /// </summary>
        /// 
        /// <returns> Complete data </returns>
        public byte[] GetCompleteData()
        {
            return GetCompleteData(null);
        }


        /// <summary>
        /// Read the complete EF.DG3
        /// </summary>
        /// 
        /// <param name="imageFilePath">Path to write the image file. If null the image file will not be updated.</param>
        /// <returns> Complete data </returns>
        public byte[] GetCompleteData(string imageFilePath)
        {
            // The buffer is recreated on every call, so data from an earlier read is never
            // appended to; the TLV built here is what GetDos7F60 and the return value use.
            m_efDG3Do = new CDataObjectTLV();

            // Despite its name this is the INS byte of READ BINARY, passed as the ins argument of
            // SendCommand.
            byte claByte        = 0xB0;
            byte p1Byte         = 0x00;
            byte p2Byte         = 0x00;
            // The header read asks for 5 bytes although the log text says 4; enough to hold a tag
            // and a multi-byte length field.
            int  ne             = 0x05;
            int  numberOfActions = 0;

            //Select the file on which we want to work
            //Do this only if it was not already done manually by the user, in this case, SW will be got
            try
            {
                ++numberOfActions;
                RaiseEvent(new ActionOnApduEventArgs(numberOfActions));
                SelectFile();
            }
            catch (CStatusWordException)
            {
                // When the select is refused, P1 gets bit 8 plus the low byte of the file id, so
                // the first read addresses the file by short identifier. Example: 0x80 + 0x03
                // gives 0x83. Other exceptions are not caught.
                p1Byte = (byte) (0x80 + FID[1]);
            }

            //Read the 4 first bytes of EF
            OnLogProgress(new CLogProgressEventArgs("Read EF.DG3 Header"));
            ++numberOfActions;
            RaiseEvent(new ActionOnApduEventArgs(numberOfActions));
            CEPassportSecureMessagingResponse rApdu = SendCommand(claByte, p1Byte, p2Byte, null, ne);

            // Any status word other than 90 00 aborts the whole read; no partial data is returned.
            if ((rApdu.Sw1 != 0x90) || (rApdu.Sw2 != 0x00))
            {
                throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Read EF.DG3 (4 first bytes)");
            }

            if (rApdu.DataOut == null)
            {
                throw new Exception("No data got from the card in response to Read EF.DG3 (4 first bytes)");
            }

            List<CDataObjectTLV> foundDos = CDataObjectTLV.GetDOList(rApdu.DataOut);
            if (foundDos.Count == 0)
            {
                throw new Exception("No data got from the card in response to Read EF.DG3 (4 first bytes)");
            }

            // Total file size is tag bytes plus length-field bytes plus value length, so the loop
            // below re-reads from offset 0 including the header. Example: 1 + 3 + 2000 gives 2004
            // bytes.
            int efDG3Length = foundDos[0].TagLength + foundDos[0].LengthSize + foundDos[0].LengthValue;
            int i           = 0;
            OnLogProgress(new CLogProgressEventArgs("\nHeader correctly read, read EF.DG3 completely (" + efDG3Length + " bytes)\n"));

            //Read EF
            for (i = 0; i < efDG3Length; i += 0x40)
            {
                // Cancellation is checked only between chunks; a command already sent is always
                // completed.
                if (CancellationToken.IsCancellationRequested)
                {
                    throw new Exception("Aborted by user");
                }

                // Chunks are 64 bytes; the last one asks only for the rest. Example: 2004 bytes
                // gives a final chunk of 20 bytes at offset 1984.
                if ((i + 0x40) < efDG3Length)
                {
                    ne = 0x40;
                }
                else
                {
                    ne = efDG3Length - i;
                }

                // The offset is split across P1 (high byte) and P2 (low byte). Example: offset
                // 1984 gives P1 0x07, P2 0xC0. Offsets of 32768 and above set bit 8 of P1.
                p1Byte = (byte) (i / 256);
                p2Byte = (byte) CMathConvert.MathMod(i, 256);

                OnLogProgress(new CLogProgressEventArgs("Read EF.DG3 data (Bytes " + i + " to " + (i + ne) + ")"));
                ++numberOfActions;
                RaiseEvent(new ActionOnApduEventArgs(numberOfActions));
                rApdu = SendCommand(claByte, p1Byte, p2Byte, null, ne);

                if ((rApdu.Sw1 != 0x90) || (rApdu.Sw2 != 0x00))
                {
                    throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Read EF.DG3 (Bytes " + i + " to " + (i + ne) + ")");
                }

                // An empty chunk is skipped silently, which can leave the TLV incomplete so that
                // no images are handled.
                if ((rApdu.DataOut != null) && (rApdu.DataOut.Length > 0))
                {
                    m_efDG3Do.AddBytesList(rApdu.DataOut);
                }
            }

            //Manage 7F60 Dos
            List<CDataObjectTLV> dos7F60 = GetDos7F60();
            if ((dos7F60 != null) && (dos7F60.Count > 0))
            {
                var foundBiometricInformation = new List<CBiometricInformation>();
                CBiometricInformation biometricInformation                = null;
                foreach (CDataObjectTLV tmp in dos7F60)
                {
                    biometricInformation = new CBiometricInformation();
                    biometricInformation.ConstructBiometricInformation(tmp.Value);

                    // Images are written only when a non-empty path is given; otherwise entries
                    // are parsed but not saved.
                    if (!string.IsNullOrEmpty(imageFilePath))
                    {
                        biometricInformation.SaveImageInFile(imageFilePath);
                    }

                    foundBiometricInformation.Add(biometricInformation);
                }
            }

            return m_efDG3Do.Value;
        }


        /// <summary>
        /// Read n bytes from the EF.DG3
        /// </summary>
        /// 
        /// <param name="nbBytes"> Nb of bytes to read </param>
        /// <returns> Response APDU to the command </returns>
        public CRApdu ReadBinary(int nbBytes)
        {
            byte claByte = 0xB0;
            // This read always uses short file id addressing at offset 0, whatever file is
            // currently selected.
            byte p1Byte  = (byte) (0x80 + FID[1]);
            byte p2Byte  = 0x00;
            int  ne      = nbBytes;
            
            // Without a protection protocol the command goes out unprotected with class byte 0x00,
            // as with the reader-only constructor.
            var foundRApdu = m_protectionProtocol != null
                                 ? SendCommand(claByte, p1Byte, p2Byte, null, ne)
                                 : m_protocolInterface.SendAPDU(new CCApdu(0x00, claByte, p1Byte, p2Byte, null, ne));

            if ((foundRApdu.Sw1 != 0x90) || (foundRApdu.Sw2 != 0x00))
            {
                throw new CStatusWordException(foundRApdu.Sw1, foundRApdu.Sw2, "SW Error in response to Read Binary from EF.DG3");
            }

            return foundRApdu;
        }


        /// <summary>
        /// Selects EF.DG3
        /// </summary>
        public void SelectFile()
        {
            byte claByte = 0xA4;
            byte p1Byte  = 0x02;
            byte p2Byte  = 0x0C;

            // P1 0x02 selects an elementary file by identifier and P2 0x0C asks for no response
            // data, so Ne is 0.
            CEPassportSecureMessagingResponse rApdu = SendCommand(claByte, p1Byte, p2Byte, FID, 0);
            if ((rApdu.Sw1 != 0x90) || (rApdu.Sw2 != 0x00))
            {
                throw new CStatusWordException(rApdu.Sw1, rApdu.Sw2, "SW Error in response to Select EF.DG3");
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
            // Commands and responses share one protection protocol object, so they must be sent
            // and received one at a time in order.
            var tmpProtection = new CEPassportSecureMessaging(m_protectionProtocol, ins, p1, p2, data, ne);

            CRApdu resultR = m_protocolInterface.SendAPDU(tmpProtection);

            //Return the protected response APDU
            var rApdu = new CEPassportSecureMessagingResponse(m_protectionProtocol, resultR.DataOut, resultR.Sw1, resultR.Sw2);

            return rApdu;
        }

#endregion

#region Event handling

        public void OnLogProgress(CLogProgressEventArgs e)
        {
            // The handler is copied to a local so that unsubscribing on another thread cannot
            // cause a null reference between check and call.
            CLogProgressEventArgs.LogProgressEventHandler handler = LogProgress;
            if (handler != null)
            {
                handler(this, e);
            }
        }

#endregion

#endregion


#region Private methods

        /// <summary>
        /// Gets the datas of the DOs 0x7F60 stored in the EF
        /// </summary>
        /// <returns>List of DOs 0x7F60</returns>
        private List<CDataObjectTLV> GetDos7F60()
        {
            List<CDataObjectTLV> dos7F60 = null;
            // Returns null, not an empty list, when no complete data object has been read.
            if ((m_efDG3Do != null) && m_efDG3Do.IsComplete)
            {
                //Get the header of EF.DG3
                CDataObjectTLV header = CDataObjectTLV.GetOnlyTagAndLength(m_efDG3Do.Value);
                if (header != null)
                {
                    // Skips the outer tag and length plus 3 more bytes before the 7F60 entries.
                    // Example: 1 tag byte and a 3-byte length field give 7.
                    int skipLength = header.TagLength + header.LengthSize + 3;
                    byte[] efData  = m_efDG3Do.Value;
                    int dataLength = m_efDG3Do.LengthValue - skipLength;
                    // Rejects declared lengths that would make the copy run past the data actually
                    // read.
                    if ((efData == null) || (skipLength < 0) || (dataLength < 0) || (m_efDG3Do.LengthValue > efData.Length))
                    {
                        throw new Exception("Invalid length in EF.DG3 data");
                    }

                    var tmpData    = new byte[dataLength];

                    //Copy the 7F60 part of EF.DG3
                    Array.Copy(efData, skipLength, tmpData, 0, dataLength);

                    dos7F60 = CDataObjectTLV.GetDOList(tmpData);
                }
            }

            return dos7F60;
        }
#endregion

#endregion
    }
}
