using System;
using System.Collections.Generic;
using System.Linq;
using MPModel.Interfaces;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.SmartCard.FeliCa;

namespace DALDETIA.Protocol.RFeliCa
{
    /// <summary>
    /// Concrete class of the Felica interface. Allows to send Felica commands to a card.
    /// </summary>
    public class CRFeliCa : CR14443_Common, IRFeliCa, IR14443
    {

        /// <summary>
        /// IDm that the FeliCa read and write overloads without an explicit idm use; it stays at
        /// its starting value until a polling reply is long enough to replace it.
        /// </summary>
        string _idm;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        internal CRFeliCa(CComConfig comConfig, ISynchCommunicator communicator, byte couplerNumber)
            : base(new CComFelica(communicator, couplerNumber), comConfig)
        {
            // Sixteen hex digits, the same width as the value taken from a polling reply.
            _idm = "0000000000000000";
        }

        #endregion

        #region Felica

        /// <summary>
        /// Sends a Felica Polling command to Lector PCD which returns the full array of data received from the PICC
        /// </summary>
        /// <param name="SystemCode">2 byte system code</param>
        /// <param name="Reserved">Reserved value, default = 00</param>
        /// <param name="TimeSlot">Time slot</param>
        /// <returns>Array data received from the PICC. Each element of the array can be split using the CConvertUtils.ChangeArrayFormat() method.</returns>
        public string[] FelicaPollingCommand(string SystemCode, string Reserved, int TimeSlot)
        {
            // The cast holds because the constructor always builds a CComFelica for this link.
            string[] response = ((CComFelica)this.m_comIsoCl).FelicaPollingCommand(SystemCode, Reserved, TimeSlot);

            // Only replies over 20 characters update the IDm; shorter replies leave the last known
            // IDm in place. If the reply array has fewer than two elements this line throws.
            if (response[1].Length > 20)
            {
                // Takes 16 characters after the first two of the second reply element, e.g. from
                // "01" followed by 16 IDm digits and more data.
                _idm = response[1].Substring(2, 16);   
            }

            return response;
        }

        /// <summary>
        /// Sends a Felica Read command to Lector PCD.
        /// Note: The data read is stored in the PCD device's internal memory and must be read using 
        /// and additional command.
        /// </summary>
        /// <param name="noS">Number of services in the service code list. Maximum is 16.</param>
        /// <param name="serviceCodeList">2 byte per element service code list.</param>
        /// <param name="nob">Number of blocks in the block list. Maximum is 12?</param>
        /// <param name="blockList">2 or 3 bytes per element block list. Determines if data block has extended or short block number (00 - 255) or (256 or more)</param>
        /// <returns>FelicaReadResponse returns the status flag and data read.</returns>
        public FeliCaReadResponse FeliCaReadWithoutEncryption(byte noS, IEnumerable<byte[]> serviceCodeList, byte nob, IEnumerable<byte[]> blockList)
        {
            // Uses the IDm from the last successful polling, so polling should come first.
            return FeliCaReadWithoutEncryption(this._idm, noS, serviceCodeList, nob, blockList);
        }

        /// <summary>
        /// Sends a Felica Read command to Lector PCD.
        /// Note: The data read is stored in the PCD device's internal memory and must be read using 
        /// and additional command.
        /// </summary>
        /// <param name="idm">The transaction identifier.</param>
        /// <param name="noS">Number of services in the service code list. Maximum is 16.</param>
        /// <param name="serviceCodeList">2 byte per element service code list.</param>
        /// <param name="nob">Number of blocks in the block list. Maximum is 12?</param>
        /// <param name="blockList">2 or 3 bytes per element block list. Determines if data block has extended or short block number (00 - 255) or (256 or more)</param>
        /// <returns>FelicaReadResponse returns the status flag and data read.</returns>
        public FeliCaReadResponse FeliCaReadWithoutEncryption(string idm, byte noS, IEnumerable<byte[]> serviceCodeList, byte nob, IEnumerable<byte[]> blockList)
        {
            return ((CComFelica)this.m_comIsoCl).FeliCaReadWithoutEncryption(idm, noS, serviceCodeList, nob, blockList);
        }

        /// <summary>
        ///  Sends a Felica Write command to Lector PCD.
        /// </summary>
        /// <param name="noS">Number of services in the service code list. Maximum is 16.</param>
        /// <param name="serviceCodeList">2 byte per element service code list.</param>
        /// <param name="noB">Number of blocks in the block list. Maximum is 12?</param>
        /// <param name="blockList">2 or 3 bytes per element block list. Determines if data block has extended or short block number (00 - 255) or (256 or more)</param>
        /// <param name="blockData">16 byte per element block data. Number of bytes per element is fixed at 16.</param>
        /// <returns>FelicaWriteResponse returns the status flag and data read.</returns>
        public FeliCaWriteResponse FeliCaWriteWithoutEncryption(byte noS, IEnumerable<byte[]> serviceCodeList, byte noB, IEnumerable<byte[]> blockList, IEnumerable<byte[]> blockData)
        {
            // Same rule as reading: the IDm comes from the last polling that gave a long enough
            // reply.
            return FeliCaWriteWithoutEncryption(this._idm, noS, serviceCodeList, noB, blockList, blockData);
        }

        /// <summary>
        ///  Sends a Felica Write command to Lector PCD.
        /// </summary>
        /// <param name="idm">The transaction identifier.</param>
        /// <param name="noS">Number of services in the service code list. Maximum is 16.</param>
        /// <param name="serviceCodeList">2 byte per element service code list.</param>
        /// <param name="noB">Number of blocks in the block list. Maximum is 12?</param>
        /// <param name="blockList">2 or 3 bytes per element block list. Determines if data block has extended or short block number (00 - 255) or (256 or more)</param>
        /// <param name="blockData">16 byte per element block data. Number of bytes per element is fixed at 16.</param>
        /// <returns>FelicaWriteResponse returns the status flag and data read.</returns>
        public FeliCaWriteResponse FeliCaWriteWithoutEncryption(string idm, byte noS, IEnumerable<byte[]> serviceCodeList, byte noB, IEnumerable<byte[]> blockList, IEnumerable<byte[]> blockData)
        {
            return ((CComFelica)this.m_comIsoCl).FeliCaWriteWithoutEncryption(idm,noS, serviceCodeList, noB, blockList, blockData);
        }

        #endregion

        /// <summary>
        /// Configures the PCD to different data rates from the PCD to the PICC and the PICC to the PCD
        /// </summary>
        /// <param name="PCDToPICCDataRate">Data rate from the PCD to the PICC: Only ESC_RATE_13560 is supported</param>
        /// <param name="PICCToPCDDataRate">Data rate from the PICC to the PCD: Only ESC_RATE_13560 is supported</param>
        public void SelectDataRate(EClDataRateTx PCDToPICCDataRate, EClDataRateRx PICCToPCDDataRate)
        {
            this.m_comConfig.SetDataRate(PCDToPICCDataRate, PICCToPCDDataRate);
        }

        /// <summary>
        /// Optional features taken by the FeliCa aspect of the 4027x MPCOS driver
        /// </summary>
        /// <remarks>Set an bytes array according to the following order: {PREAMBLE, SYNCHRO, EMD_HANDLING, DISABLE_RETRY}</remarks>
        public int[] FrameFelicaOption
        {
            // Write-only; the array order set by the remarks is what the FeliCa link expects.
            set
            {
                ((CComFelica)this.m_comIsoCl).FrameFelicaOption = value;   
            }		
        }

    }
}
