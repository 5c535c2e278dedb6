/*
 * Drives a card simulator on one coupler of a connected device through single-line text commands.
 * Each method builds a line from a four-letter keyword, the coupler number and any arguments, ends
 * it with a carriage return, and sends it with Device.SendString, which returns the reply.
 * CParser.Parse splits the reply, and its error code goes to CErrorManager.ManageErrorCode before
 * any returned argument is read. The connection and the coupler number come from the base class,
 * and no other state is kept here.
 */
using MPModel.Conversions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration.ContactLess.Simulation;
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Every public method follows the same send, parse and check sequence. CErrorManager always
    /// receives this class name and the calling method's name with the error code. Methods that
    /// return data read it from cr.GetArgs() by fixed index, and which index holds the data differs
    /// from command to command.
    /// </summary>
    public class CComContactSimulatorHighLevelMode : CComSimulatorHighLevelMode
    {
        #region Constructors

        /// <summary>
        /// Both values are handed to the base class, which exposes them as Device and
        /// CouplerNumber; no extra state is added here.
        /// </summary>
        public CComContactSimulatorHighLevelMode(ISynchCommunicator connectedDevice, byte couplerNumber)
            : base(connectedDevice, couplerNumber)
        {
        }

        #endregion

        #region Simulator Contact Mode Command

        public void OpenIso7816()
        {
            string command = "ISOP";
            // String concatenation prints the coupler byte in decimal, so coupler 1 produces the
            // line "ISOP 1\r".
            string strcommand = command + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            // The reply carries no data used here; only its error code is checked, and the class
            // and method names go along as context.
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "OpenIso7816");
        }

        public void CloseIso7816()
        {
            string command = "ISCL";
            string strcommand = command + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "CloseIso7816");
        }

        public void OpenSwp()
        {
            string command = "SWOP";
            // Same shape as OpenIso7816; only the keyword changes.
            string strcommand = command + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "OpenSwp");
        }

        public void CloseSwp()
        {
            string command = "SWCL";
            string strcommand = command + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "CloseSwp");
        }

        public void OpenResource(int resourceID, int blockingMode)
        {
            // Check resource value to avoid passing unrecognized resource
            if (resourceID < 0)
            {
                // Be silent for error results
                return;
            }

            string command = "RMOP";
            // The coupler sits between the resource and the blocking mode here, not right after
            // the keyword as in most commands. For example, resourceID 3, coupler 1 and
            // blockingMode 0 give "RMOP 3 1 0\r".
            string strcommand = command + " " + resourceID + " " + CouplerNumber + " " + blockingMode + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "OpenResource");
        }

        public void CloseResource(int resourceID)
        {
            string command = "RMCL";
            // No range check is made here, so whatever resourceID is passed is sent as given,
            // followed by the coupler.
            string strcommand = command + " " + resourceID + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "CloseResource");
        }

        public override void SendPPSResponse(byte[] pps)
        {
            string command = "SMPP";
            string strcommand = string.Empty;
            // With a null array only the coupler is sent. Otherwise the PPS bytes follow as a hex
            // string after a space.
            if (pps != null)
                strcommand = command + " " + CouplerNumber + " " + CHexTools.ConvertBytesToHexString(pps) + "\r";
            else
                strcommand = command + " " + CouplerNumber + "\r";

            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SendPPSResponse");
        }

        public override byte[] GetPPSRequest()
        {
            string command = "SMGP";
            string strcommand = command + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "GetPPSRequest");
            // Decodes the first reply argument from hex. This relies on the reply holding at least
            // one argument once the error check has passed.
            return CHexTools.ConvertHexStringToBytes(cr.GetArgs()[0]);
        }

        public void GenSimulatorEvent(CSimProtocol protocol, CSimEvent eventToGenerate)
        {
            string command = "GEVT";
            // The protocol value uses default formatting, while the event value is padded to four
            // uppercase hex digits. An event value of 26 is written as "001A".
            string strcommand = command + " " + CouplerNumber + " " + protocol.Value + " " + eventToGenerate.Value.ToString("X04") + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "GenSimulatorEvent");
        }


        public void SimSelectVccRange(uint vccMin, uint vccMax)
        {
            string command = "SMVR";
            // Both limits are sent in decimal in min, max order. They are not compared here.
            string strcommand = command + " " + CouplerNumber + " " + vccMin + " " + vccMax + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SimSelectVccRange");
        }

        public void IOSetErrorMode(CParityErrorMode parErrorMode)
        {
            string command = "IOSE";
            string strcommand = command + " " + CouplerNumber + " " + parErrorMode.Value + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "IOSetErrorMode");
        }

        public void SetNbRetransmission(byte nbretrans)
        {
            string command = "CPNR";
            // The byte goes out in decimal, so 3 on coupler 1 gives "CPNR 1 3\r".
            string strcommand = command + " " + CouplerNumber + " " + nbretrans + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SetNbRetransmission");
        }

        public void SetWaitingMode()
        {
            string command = "SMWM";
            string strcommand = command + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SetWaitingMode");
        }

        public void ResetWaitingMode()
        {
            string command = "SMRM";
            string strcommand = command + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "ResetWaitingMode");
        }

        public void SetColdATR(byte[] bufATR, short ATRLen)
        {
            string command = "SMSC";
            // Only the first ATRLen bytes of bufATR, from index 0, are hex-encoded. This lets a
            // larger buffer be passed with a shorter valid length.
            string strcommand = command + " " + CouplerNumber + " " + CHexTools.ConvertBytesToHexString(bufATR, 0, ATRLen) + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SetColdATR");
        }

        public void SetWarmATR(byte[] bufATR, short ATRLen)
        {
            string command = "SMSW";
            string strcommand = command + " " + CouplerNumber + " " + CHexTools.ConvertBytesToHexString(bufATR, 0, ATRLen) + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SetWarmATR");
        }

        public void SendATR(byte[] bufATR, short ATRLen)
        {
            string command = "SATR";
            // Same encoding as SetColdATR and SetWarmATR; only the keyword differs.
            string strcommand = command + " " + CouplerNumber + " " + CHexTools.ConvertBytesToHexString(bufATR, 0, ATRLen) + "\r";
            string strReceive = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(strReceive);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SendATR");
        }

        public byte[] GetAPDUHeader()
        {
            string command = "SMGH";
            string strcommand = command + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "GetAPDUHeader");
            // Like GetPPSRequest, the header comes from the first reply argument, decoded from
            // hex.
            return CHexTools.ConvertHexStringToBytes(cr.GetArgs()[0]);
        }

        public void SetNbBytesToReceive(uint bytesCount)
        {
            string command = "SMNB";
            string strcommand = command + " " + CouplerNumber + " " + bytesCount + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SetNbBytesToReceive");
        }

        public void TransmitAck(byte car)
        {
            // A one-element array wraps the byte so it can use the same hex conversion as the
            // other commands.
            byte[] bufData = new byte[1];
            bufData[0] = car;
            string command = "SMTA";
            string strcommand = command + " " + CouplerNumber + " " + CHexTools.ConvertBytesToHexString(bufData) + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "TransmitAck");
        }

        public void SendBlock(byte NAD, byte PCB, byte[] INF)
        {
            string command = "SMSB";
            // Only NAD is followed by a space. PCB, the INF length and the INF bytes are joined
            // with no separator. The length uses "X02", so it takes two uppercase hex digits up to
            // 255 and three from 256 on. NAD 0, PCB 0x40 and a 3-byte INF give "00 4003" followed
            // by the INF hex. A null INF throws on INF.Length.
            string strcommand = command + " " + CouplerNumber + " " + NAD.ToString("X02") + " " +
                                PCB.ToString("X02") +
                                INF.Length.ToString("X02") + CHexTools.ConvertBytesToHexString(INF, 0, INF.Length) +
                                "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SendBlock");
        }

        public byte[] GetIFSRequest()
        {
            string command = "SMGI";
            string strcommand = command + " " + CouplerNumber + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "GetIFSRequest");
            // Unlike GetPPSRequest and GetAPDUHeader, this reads the second reply argument (index
            // 1).
            return CHexTools.ConvertHexStringToBytes(cr.GetArgs()[1]);
        }

        public void SendIFSResponse(byte[] IFSValue)
        {
            string command = "SMSI";
            // The whole array is hex-encoded. A null IFSValue throws when its Length is read.
            string strcommand = command + " " + CouplerNumber + " " + CHexTools.ConvertBytesToHexString(IFSValue, 0, IFSValue.Length) + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SendIFSResponse");
        }

        public void SendIFSRequest(byte IFSValue)
        {
            string command = "SMIF";
            // This single byte goes out in decimal, whereas SendIFSResponse sends its bytes as
            // hex.
            string strcommand = command + " " + CouplerNumber + " " + IFSValue + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "SendIFSRequest");
        }

        public uint IOMeasureClock()
        {
            string command = "IOMC";
            string strcommand = command + " " + CouplerNumber + "\r";
            uint value;

            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "IOMeasureClock");
            // The TryParse result is ignored. If the second argument is not a decimal uint, for
            // example "abc" or a negative number, the method returns 0.
            uint.TryParse(cr.GetArgs()[1], out value);
            return value;
        }

        public void DefaultProc(CSimEvent simEvent)
        {
            // Picks the protocol object for value 2 and hands it, with the event, to
            // DefaultProtocolProc from the base class.
            DefaultProtocolProc(CSimProtocol.GetSimProtocolFromValue(2u), simEvent);
        }

        public short GetLastError()
        {
            string command = "SMGE";
            string strcommand = command + " " + CouplerNumber + "\r";
            short value;
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "GetLastError");
            // As in IOMeasureClock, a failed parse yields 0. That includes values outside
            // -32768..32767, so 0 cannot be told apart from a bad reply.
            short.TryParse(cr.GetArgs()[1], out value);
            return value;
        }

        public byte[] IOReceive(ref uint length)
        {
            string command = "IORX";
            // length works both ways. Its incoming value is sent as the requested count, and it is
            // overwritten from the reply below.
            string strcommand = command + " " + CouplerNumber + " " + length + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "IOReceive");
            // length is read from argument index 2 and the data from index 3. If the count fails
            // to parse, length becomes 0 while the decoded data is still returned.
            uint.TryParse(cr.GetArgs()[2], out length);
            return CHexTools.ConvertHexStringToBytes(cr.GetArgs()[3]);
        }

        public bool IORxEmpty()
        {
            string command = "IORE";
            string strcommand = command + " " + CouplerNumber + "\r";
            bool value;
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "IORxEmpty");
            // bool.TryParse accepts only "True" or "False", ignoring case. A reply such as "1" or
            // "0" fails to parse and gives false.
            bool.TryParse(cr.GetArgs()[1], out value);
            return value;
        }

        public void IOTransmit(byte[] data)
        {
            string command = "IOTX";
            // The byte count goes in decimal before the hex data. A 2-byte array on coupler 1
            // starts "IOTX 1 2 ". A null array throws on data.Length.
            string strcommand = command + " " + CouplerNumber + " " + data.Length + " " + CHexTools.ConvertBytesToHexString(data) + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "IOTransmit");
        }

        public bool IOTxEmpty()
        {
            string command = "IOTE";
            string strcommand = command + " " + CouplerNumber + "\r";
            bool value;
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "IOTxEmpty");
            // Same parsing as IORxEmpty: anything other than a true or false word reads as false.
            bool.TryParse(cr.GetArgs()[1], out value);
            return value;
        }

        public void Wait(CSimWait Wait)
        {
            string command = "SMWT";
            // The wait kind and its amount are both taken from the CSimWait object and written
            // with default formatting, kind first.
            string strcommand = command + " " + CouplerNumber + " " + Wait.Value + " " + Wait.WaitValue + "\r";
            string response = Device.SendString(strcommand);
            CParseResult cr = CParser.Parse(response);
            CErrorManager.ManageErrorCode(cr.ErrorCode, "CComContactSimulatorHighLevelMode", "Wait");
        }

        #endregion
    }
}
