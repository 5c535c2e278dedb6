using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.SmartCard.FeliCa;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Exposes Felica's methods.
    /// </summary>
    public class CComFelica : CComIsoCL
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="communicator">Communication device.</param>
        /// <param name="couplerNumber">Specify the coupler.</param>
        public CComFelica(ISynchCommunicator communicator, byte couplerNumber) 
            : base(communicator, couplerNumber)
        {
        }

        #region Public Properties

        /// <summary>
        /// SET parameters to a specific frame.
        /// </summary>
        public int[] FrameFelicaOption
        {
            // The property is write-only and forwards the value straight to
            // ChangeFrameFelicaOption, so setting it sends a command to the device.
            set
            {
                ChangeFrameFelicaOption(value);
            }
        }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Send a request to search Felica in the detection zone and other information about the Felica if Felica is detected.
        /// </summary>
        /// <param name="systemCode">The system code specifies the operation system of FeliCa card. To specify multiple system codes, separate pattern by "|".FFFF will be included automatically when pattern is ended by "|" without system code (e.g. systemcode1|systemcode2|). To select one of the system code out of multiple system codes and specify pair value, use (').</param>
        /// <param name="reserved">In ICAO (International Civil Aviation Organization), the system code of 12 FCI (FeliCa Card Identifier) must be specified. Note that ISO/IEC 18092・ 216/PN533・ CXD1122 is only effective to high 8 bits 0x12. This is fixed value at PN533・ CXD1122. But this fixed value depends on the cards, various values might come. Binary form can be specified only when Command is FE02.</param>
        /// <param name="timeSlot">There is a possibility for signal collision to occur when multiple FeliCa cards are put onto the antenna. Specifies number of slots to perform communication              Specified by the number [1-16]; default=1.</param>
        public string[] FelicaPollingCommand(string systemCode, string reserved, int timeSlot)
        {
            StringBuilder commandStr = new StringBuilder("FEPL");
            commandStr.Append(" ");
            // The coupler number is written as a decimal number, while service codes and blocks
            // further on are written as two-digit uppercase hex.
            commandStr.Append(m_couplerNumber);
            commandStr.Append(" ");
            // The system code and reserved text go into the frame exactly as given, so any "|" or
            // "'" patterns must already be in the form the device expects.
            commandStr.Append(systemCode);
            commandStr.Append(" ");
            commandStr.Append(reserved); 
            commandStr.Append(" ");
            commandStr.Append(timeSlot); 
            // Each command ends with a carriage return, and nothing else in the frame does.
            commandStr.Append("\r");

            string receiveData = m_device.SendString(commandStr.ToString());
            CParseResult result = CParser.Parse(receiveData);

            // The error code is checked before the arguments are read, so a failed exchange is
            // handled here and never reaches the argument check.
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComFelica", "FelicaPollingCommand");

            string[] args = result.GetArgs();
            // Only replies carrying at least two arguments are returned; with fewer, or none at
            // all, the caller gets null instead of an empty array.
            if (args != null && args.Length >= 2)
            {
                return args;
            }

            return null;
        }

		/// <summary>
        /// Reads block data in non-encryption mode.
        /// </summary>
        /// <param name="idm">ID of the card.</param>
        /// <param name="noS">The number of Service describes the number of service codes to read. There is a limit on the number of the services that can be recognized at a time. This value can be between 0x01 and 0x10.</param>
        /// <param name="serviceCodeList">Concatenated Service codes.</param>
        /// <param name="nob">The number of blocks describes the number of blocks to access. There is a limit on the number of data blocks that can be recognized at a time. Values for this parameter can be specified between 0x01 and 0x10.</param>
        /// <param name="blockList">Concatenated block list. Each block element is 2 bytes length and must occur in the same order as the service codes in the service code list</param>
        public FeliCaReadResponse FeliCaReadWithoutEncryption(string idm, byte noS, IEnumerable<byte[]> serviceCodeList, byte nob, IEnumerable<byte[]> blockList)
        {
            StringBuilder commandStr = new StringBuilder("FE06");
            commandStr.Append(" ");
            commandStr.Append(m_couplerNumber);
            commandStr.Append(" ");
            commandStr.Append(idm);
            commandStr.Append(" ");
            // The count is written as a decimal byte and is never checked against the number of
            // codes that follow, so the two must be kept in step by the caller.
            commandStr.Append(noS);
            // Each service code is sent as one space-separated token, with its bytes joined in
            // array order, so a two-byte code {0x09, 0x00} becomes "0900".
            foreach (byte[] serviceCode in serviceCodeList)
            {
                commandStr.Append(" ");
                foreach (byte serviceCodeObj in serviceCode)
                {
                    commandStr.Append(serviceCodeObj.ToString("X2"));
                }
            }
            commandStr.Append(" ");
            commandStr.Append(nob);
            // Each block element becomes one token in the order given. This order has to match the
            // service code list above.
            foreach (byte[] block in blockList)
            {
                commandStr.Append(" ");
                foreach (byte blockObj in block)
                {
                    commandStr.Append(blockObj.ToString("X2"));
                }
            }
            commandStr.Append("\r");

            string receiveData = m_device.SendString(commandStr.ToString());
            CParseResult result = CParser.Parse(receiveData);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComFelica", "FeliCaReadWithoutEncryption");

            return new FeliCaReadResponse(result.GetArgs());
        }

		/// <summary>
        /// Writes block data in the non-encryption mode. The protected attribute must be “ON” in the user's memory area to use the Small Range Limited Access FLAG. Otherwise, it can be read with an authentication, but cannot be written.
        /// </summary>
        /// <param name="idm">ID Note when idm==null, NoS==0x00, NoB==0x00, blocklist==null and blockdata==null, the written length in bytes.</param>
        /// <param name="noS">The number of Service describes the number of service codes to write. There is a limit on the number of the services that can be recognized at a time. This value can be between 0x01 and 0x10.</param>
        /// <param name="serviceCodeList">Concatenated Service codes.</param>
        /// <param name="noB">The number of blocks describes the number of blocks to access. There is a limit on the number of data blocks that can be recognized at a time. Values for this parameter can be specified between 0x01 and 0x0C for Lite. Values for this parameter can be specified between 0x01 and 0x08.</param>
        /// <param name="blockList">Concatenated block list. Each block element is 2 bytes length and must occur in the same order as the service codes in the service code list</param>
        /// <param name="blockData">The value of block data describes the data to read from the block or write to the block. A block data is 16 bytes in length and stored in the least significant byte(LSB) order first.</param>
        public FeliCaWriteResponse FeliCaWriteWithoutEncryption(string idm, byte noS, IEnumerable<byte[]> serviceCodeList, byte noB, IEnumerable<byte[]> blockList, IEnumerable<byte[]> blockData)
        {
            StringBuilder commandStr = new StringBuilder("FE08");
            commandStr.Append(" ");
            commandStr.Append(m_couplerNumber);
            commandStr.Append(" ");
            commandStr.Append(idm);
            commandStr.Append(" ");
            commandStr.Append(noS);
            foreach (byte[] serviceCode in serviceCodeList)
            {
                commandStr.Append(" ");
                foreach (byte serviceCodeObj in serviceCode)
                {
                    commandStr.Append(serviceCodeObj.ToString("X2"));
                }
            }
            commandStr.Append(" ");
            // As with noS, this count is sent as given and is not compared against the blocks that
            // are actually supplied.
            commandStr.Append(noB);
            foreach (byte[] block in blockList)
            {
                commandStr.Append(" ");
                foreach (byte blockObj in block)
                {
                    commandStr.Append(blockObj.ToString("X2"));
                }
            }
            // Every byte of block data is written as a single token after one space, with no
            // separators between blocks. Two 16-byte blocks therefore give one 64-character hex
            // token.
            commandStr.Append(" ");
            foreach (byte[] blockDat in blockData)
            {
                foreach (byte blockDatum in blockDat)
                {
                    commandStr.Append(blockDatum.ToString("X2"));
                }
            }
            commandStr.Append("\r");

            string receiveData = m_device.SendString(commandStr.ToString());
            CParseResult result = CParser.Parse(receiveData);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComFelica", "FeliCaWriteWithoutEncryption");

            return new FeliCaWriteResponse(result.GetArgs());
        }

        #endregion

        #region Frame Options

        /// <summary>
        /// Sends the values as decimal numbers joined by spaces, each followed by a space, under
        /// protocol parameter 0x20. For example, {1, 2} gives "1 2 " with a count of 2. A null
        /// array throws before anything is sent.
        /// </summary>
        public virtual void ChangeFrameFelicaOption(int[] paramValue)
        {
            String tmp = "";
            foreach (int b in paramValue)
            {
                tmp = tmp + b + " ";
            }
            // The count passed on is the number of values, not the length of the string that was
            // built.
            ChangeProtocolParameters((uint)0x20, paramValue.Length, tmp);
        }

        #endregion
    }
}
