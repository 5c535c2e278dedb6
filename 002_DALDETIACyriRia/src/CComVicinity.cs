/*
 * Drives vicinity-card operations on one coupler of a reader by building text commands and sending
 * them through the device link inherited from CComIsoCL. Every public method follows the same
 * path. It writes a four-letter keyword, the base class coupler number and its own arguments,
 * separated by single spaces and ended by a carriage return. It sends that string with
 * m_device.SendString and parses the reply with CParser.Parse. The parsed error code goes to
 * CErrorManager.ManageErrorCode, which throws on any nonzero code; only then does the method
 * return the reply arguments, or nothing. No state is kept in this class between calls, so each
 * method is one request and one reply.
 */
using System.Text;
using System;

using DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Adds vicinity commands to the ISO contactless communicator; the coupler number and the
    /// device come from the base class and are only read here.
    /// </summary>
    public class CComVicinity : CComIsoCL
    {
        /// <summary>
        /// Passes the communicator and coupler number straight to CComIsoCL; every command below
        /// sends that coupler number as its first argument, in decimal.
        /// </summary>
        public CComVicinity(ISynchCommunicator communicator, Byte couplerNumber)
            : base(communicator, couplerNumber)
        {

        }

        /// <summary>
        /// Sends the three settings as the decimal numeric values of their enums, so enum values 1,
        /// 0 and 2 give "VCSC", the coupler number, then "1 0 2" and a carriage return; nothing is
        /// returned, and a reader-reported error surfaces as an exception.
        /// </summary>
        public void VicinityConfigure(EClVccCodingMode codingMode, EClVccDataRateRx dataRateRx, EClVccSubCarrier subCarrier)
        {
            StringBuilder sb = new StringBuilder("VCSC");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append((Int32)codingMode);
            sb.Append(" ");
            sb.Append((Int32)dataRateRx);
            sb.Append(" ");
            sb.Append((Int32)subCarrier);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            // The reply is parsed into an error code and arguments, and ManageErrorCode runs
            // before any argument is read, so a failed command throws instead of handing back
            // partial data; every method below keeps this order.
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "VicinityConfigure");
        }
        /// <summary>
        /// The caller must keep nbByteToSend consistent with dataTosend: both are appended exactly
        /// as given, the count in decimal, and the parsed reply arguments are returned unchanged.
        /// </summary>
        public String[] VicinityExchangeCmd(Int32 nbByteToSend, String dataTosend)
        {
            StringBuilder sb = new StringBuilder("VCEX");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(nbByteToSend);
            sb.Append(" ");
            sb.Append(dataTosend);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "VicinityExchangeCmd");
            return result.GetArgs();
        }
        /// <summary>
        /// Field order after the coupler number: slot mode as its enum's decimal value, the AFI
        /// switch as 1 or 0, the AFI byte, the mask length in decimal, then the mask value.
        /// </summary>
        public String[] Inventory(EVicinityNumberOfSlots slotMode, Boolean afiMustBeSent, Byte afi, Byte maskLen, String maskValue)
        {
            StringBuilder sb = new StringBuilder("VINV");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append((Int32)slotMode);
            sb.Append(" ");
            sb.Append(afiMustBeSent == true ? "1" : "0");
            sb.Append(" ");
            // The AFI is always sent, even when the switch is 0; X2 pads to two uppercase hex
            // digits, so afi 10 goes out as "0A".
            sb.Append(afi.ToString("X2"));
            sb.Append(" ");
            sb.Append(maskLen);
            sb.Append(" ");
            // A null, empty or whitespace mask is replaced by "00" so the space-separated command
            // keeps the same number of fields.
            sb.Append(String.IsNullOrWhiteSpace(maskValue) ? "00" : maskValue);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "Inventory");
            return result.GetArgs();
        }
        /// <summary>
        /// Sends only the keyword and the coupler number; the reply carries nothing that is
        /// returned, only the error check is made.
        /// </summary>
        public void StayQuiet()
        {
            StringBuilder sb = new StringBuilder("VSTQ");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "StayQuiet");
        }
        /// <summary>
        /// Takes no card arguments and returns the reply arguments as parsed.
        /// </summary>
        public String[] Select()
        {
            StringBuilder sb = new StringBuilder("VSEL");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "Select");
            return result.GetArgs();
        }
        public String[] ResetToReady(Boolean selectedMode, Boolean addressedMode, Boolean optionFlag)
        {
            // Each Boolean sets one bit: selectedMode sets 0x10, addressedMode 0x20 and optionFlag
            // 0x40. For example, selected and option set with addressing clear give 0x10 | 0x40 =
            // 0x50, sent as "50". Every method that takes these three Booleans builds the same
            // byte, and no other bit is ever set.
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VRTR");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "ResetToReady");
            return result.GetArgs();
        }
        /// <summary>
        /// The block number is a Byte written in decimal, so it ranges from 0 to 255, while the
        /// flag byte goes out as hex.
        /// </summary>
        public String[] ReadSingleBlock(Boolean selectedMode, Boolean addressedMode, Boolean optionFlag, Byte blockNumber)
        {
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VRDS");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append(" ");
            sb.Append(blockNumber);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "ReadSingleBlock");
            return result.GetArgs();
        }
        /// <summary>
        /// Same command shape as ReadSingleBlock under another keyword, but the block number is a
        /// UInt16, so it reaches 65535, still written in decimal.
        /// </summary>
        public String[] ExtendedReadSingleBlock(Boolean selectedMode, Boolean addressedMode, Boolean optionFlag, UInt16 blockNumber)
        {
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VRES");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append(" ");
            sb.Append(blockNumber);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "ExtendedReadSingleBlock");
            return result.GetArgs();
        }
        /// <summary>
        /// Sends the first block number and the count of additional blocks, both in decimal; block
        /// 4 with 2 additional blocks ends the command with "4 2".
        /// </summary>
        public String[] ReadMultipleBlock(Boolean selectedMode, Boolean addressedMode, Boolean optionFlag, Byte blockNumber, Byte nbAdditionalBlocks)
        {
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VRDM");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append(" ");
            sb.Append(blockNumber);
            sb.Append(" ");
            sb.Append(nbAdditionalBlocks);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "ReadMultipleBlock");
            return result.GetArgs();
        }
        /// <summary>
        /// Same as ReadMultipleBlock with UInt16 block number and count, both still written in
        /// decimal.
        /// </summary>
        public String[] ExtendedReadMultipleBlock(Boolean selectedMode, Boolean addressedMode, Boolean optionFlag, UInt16 blockNumber, UInt16 nbAdditionalBlocks)
        {
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VERM");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append(" ");
            sb.Append(blockNumber);
            sb.Append(" ");
            sb.Append(nbAdditionalBlocks);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "ExtendedReadMultipleBlock");
            return result.GetArgs();
        }
        /// <summary>
        /// The data size is written before the block number on the wire, although blockNumber comes
        /// before data in the parameters.
        /// </summary>
        public String[] WriteSingleBlock(Boolean selectedMode, Boolean addressedMode, Boolean optionFlag, Byte blockNumber, String data)
        {
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VWRS");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append(" ");

            Int32 dataSize;
            // Data is taken as a hex string of two characters per byte, so "0A1B2C3D" gives a size
            // of 4; integer division rounds an odd length down, so "ABC" gives 1 while the whole
            // string is still sent.
            if (String.IsNullOrWhiteSpace(data))
            {
                // A missing payload goes out as size 0 with a "00" placeholder, so the data field
                // is never empty.
                dataSize = 0;
                data = "00";
            }
            else
            {
                dataSize = data.Length / 2;
            }

            sb.Append(dataSize);
            sb.Append(" ");
            sb.Append(blockNumber);
            sb.Append(" ");
            sb.Append(data);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "WriteSingleBlock");
            return result.GetArgs();
        }
        /// <summary>
        /// Same as WriteSingleBlock with a UInt16 block number; the size rule and the "00"
        /// placeholder are identical.
        /// </summary>
        public String[] ExtendedWriteSingleBlock(Boolean selectedMode, Boolean addressedMode, Boolean optionFlag, UInt16 blockNumber, String data)
        {
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VEWS");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append(" ");

            Int32 dataSize;
            if (String.IsNullOrWhiteSpace(data))
            {
                dataSize = 0;
                data = "00";
            }
            else
            {
                dataSize = data.Length / 2;
            }

            sb.Append(dataSize);
            sb.Append(" ");
            sb.Append(blockNumber);
            sb.Append(" ");
            sb.Append(data);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "ExtendedWriteSingleBlock");
            return result.GetArgs();
        }
        /// <summary>
        /// Takes a UInt16 block number like ExtendedLockSingleBlock; the two methods differ only in
        /// their keyword.
        /// </summary>
        public String[] LockSingleBlock(Boolean selectedMode, Boolean addressedMode, Boolean optionFlag, UInt16 blockNumber)
        {
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VLKS");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append(" ");
            sb.Append(blockNumber);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "LockSingleBlock");
            return result.GetArgs();
        }
        public String[] ExtendedLockSingleBlock(Boolean selectedMode, Boolean addressedMode, Boolean optionFlag, UInt16 blockNumber)
        {
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VELS");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append(" ");
            sb.Append(blockNumber);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "ExtendedLockSingleBlock");
            return result.GetArgs();
        }
        /// <summary>
        /// Sends a caller-chosen command byte with a timeout. The field order on the wire is
        /// coupler, timeout, flag, option, command, data size, data. This differs from the
        /// parameter order; timeoutMs and option are decimal, flag and cmd two hex digits.
        /// </summary>
        public String[] GenericCommand(UInt16 timeoutMs, Boolean selectedMode, Boolean addressedMode, Boolean optionFlag, Byte cmd, String data, UInt32 option)
        {
            Byte flag = (Byte)(((Int32)(selectedMode == false ? 0 : 0x10))
                | ((Int32)(addressedMode == false ? 0 : 0x20))
                | ((Int32)(optionFlag == false ? 0 : 0x40)));

            StringBuilder sb = new StringBuilder("VGCD");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append(" ");
            sb.Append(timeoutMs);
            sb.Append(" ");
            sb.Append(flag.ToString("X2"));
            sb.Append(" ");
            sb.Append(option);
            sb.Append(" ");
            sb.Append(cmd.ToString("X2"));
            sb.Append(" ");

            Int32 dataSize;
            // Same rule as the write methods: no data means size 0 plus a "00" placeholder,
            // otherwise the size is half the string length.
            if (String.IsNullOrWhiteSpace(data))
            {
                data = "00";
                dataSize = 0;

            }
            else
            {
                dataSize = data.Length / 2;
            }

            sb.Append(dataSize);
            sb.Append(" ");
            sb.Append(data);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "GenericCommand");
            return result.GetArgs();
        }
        /// <summary>
        /// Reads the first reply argument and requires exactly two characters, throwing a plain
        /// Exception otherwise; a reply argument of "0F" is converted with CHexTools.HexToByte and
        /// returned as that byte.
        /// </summary>
        public Byte GetLastErrorCode()
        {
            StringBuilder sb = new StringBuilder("VGEC");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "GetLastErrorCode");
            String[] retVal = result.GetArgs();
            
            String errorcode = retVal[0];
            if (errorcode.Length != 2)
                throw new Exception("The VICC error code is not correctly formatted");
            Byte code = MPModel.Conversions.CHexTools.HexToByte(errorcode);
            return code;
        }
        /// <summary>
        /// Returns the second reply argument, or an empty string when the reply holds fewer than
        /// two arguments; the first argument is never returned.
        /// </summary>
        public String GetLastAnswer()
        {
            StringBuilder sb = new StringBuilder("VGLA");
            sb.Append(" ");
            sb.Append(base.m_couplerNumber);
            sb.Append("\r");

            String answer = m_device.SendString(sb.ToString());
            CParseResult result = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(result.ErrorCode, "CComVicinity", "GetLastAnswer");
            String[] retVal = result.GetArgs();
            if (retVal.Length < 2)
                return "";
            return result.GetArgs()[1];
        }
    }
}
