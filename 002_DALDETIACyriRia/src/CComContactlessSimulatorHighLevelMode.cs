using System;
using System.Globalization;
using System.Linq;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.ContactLess.NFC;
using DALDETIA.CyriRia.Enumeration.Simulation;
using MPModel.Interfaces;
using MPModel.Conversions;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Simulator high level mode
    /// </summary>
    public class CComContactlessSimulatorHighLevelMode : CComSimulatorHighLevelMode
    {
        private static readonly string ClassName = typeof(CComContactlessSimulatorHighLevelMode).FullName;

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CComContactlessSimulatorHighLevelMode"/> class.
        /// </summary>
        /// <param name="connectedDevice">
        /// The connected Device. 
        /// </param>
        /// <param name="couplerNumber">
        /// The coupler number.
        /// </param>
        public CComContactlessSimulatorHighLevelMode(ISynchCommunicator connectedDevice, byte couplerNumber)
            : base(connectedDevice, couplerNumber)
        {
        }

        #endregion

        #region Contactless simulation

        /// <summary>
        /// Virtually inserts a contactless card
        /// </summary>
        /// <param name="mode">
        /// Mode:
        /// <para>- bit0 = 0: Performs complete card activation case (select type, select NFCID/PUPI)</para>
        /// <para>- bit0 = 1: Case of card emulation. No select type, no select NFCID/PUPI performed</para>
        /// <para>- bit1 = 0 : ISO14443 select with CID</para>
        /// <para>- bit1 = 1 : NFC select without CID</para>
        /// </param>
        public void OpenChannel(int mode)
        {
            // The mode is sent in decimal. Bit 0 selects full activation or card emulation, and
            // bit 1 selects ISO14443 with CID or NFC without CID.
            string commandToSend = "CHOP " + CouplerNumber + " " + mode + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            // Errors are reported under a method name that differs from this one, so error text
            // names OpenIso14443.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "OpenIso14443");
        }

        /// <summary>
        /// Closes the Channel
        /// </summary>
        public void CloseChannel()
        {
            string commandToSend = "CHCL " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            // Errors are reported under the name CloseIso14443.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "CloseIso14443");
        }

        /// <summary>
        /// The wait n start.
        /// </summary>
        /// <param name="protocol">
        /// The protocol.
        /// </param>
        /// <param name="eventMask">
        /// The event mask.
        /// </param>
        /// <param name="startSpy">
        /// The start spy.
        /// </param>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        public void WaitNStart(CSimProtocol protocol, CSimEvent[] eventMask, bool startSpy, int timeout)
        {
            // Event values are OR-ed into one mask, so duplicate events in the array have no extra
            // effect. An empty array yields 0, and a null array throws before any command is sent.
            long globalMask = eventMask.Aggregate(
                0L, (current, simEvent) => current | (uint)simEvent.Value);

            // Protocol and mask are sent as at least four upper-case hex digits. A larger mask
            // widens the field, e.g. 0x1F becomes "001F" and 0x12345 becomes "12345". The spy flag
            // is sent as 0 or 1.
            string commandToSend = "SWAT " + CouplerNumber + " " + protocol.Value.ToString("X04") + " "
                                   + globalMask.ToString("X04") + " " + Convert.ToInt32(startSpy)
                                   + " " + timeout + "\r";
            // The device read timeout is raised for this call only. The simulator's reply comes
            // after the wait ends, so the default read timeout could expire first. One extra
            // second is added on top of the wait, e.g. timeout 5000 gives a read timeout of 6000
            // ms.
            int tempTimeout = this.Device.ReadTimeout;
            Device.ReadTimeout = timeout + 1000;
            string answer = Device.SendString(commandToSend);
            // This restore is not in a finally block. If SendString throws, the raised read
            // timeout stays on the shared device and applies to every later command.
            Device.ReadTimeout = tempTimeout;
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "WaitNStart");
        }

        /// <summary>
        /// Waits for the end of session
        /// </summary>
        /// <param name="timeout">Timeout to wait for (in ms)</param>
        /// <param name="protocol">Protocol to wait for</param>
        /// <param name="readEvent">Event(s) received</param>
        /// <param name="readProtocol">Protocol received</param>
        /// <returns>True if an event occured</returns>
        public bool WaitSimEvent(long timeout, CSimProtocol protocol, out long readEvent, out long readProtocol)
        {
            // The out values are set to long.MinValue first, so a caller can tell the "no event"
            // return of false apart from real values.
            readEvent = long.MinValue;
            readProtocol = long.MinValue;
            // Here the timeout is sent in decimal, while the protocol is sent as four or more hex
            // digits.
            string commandToSend = "SMW2 " + CouplerNumber + " " + timeout + " " + protocol.Value.ToString("X04")
                                   + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            // Error code 390 is taken here as "no event within the timeout", not as a failure. It
            // returns false before the error manager could throw on it.
            if (parseResult.ErrorCode == 390)
            {
                return false;
            }
            // Any other nonzero code goes to the error manager, which is expected to throw. Only
            // after that is the reply parsed for event and protocol.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, ClassName, "WaitSimEvent");
            string[] args = parseResult.GetArgs();
            // A successful reply must carry exactly two arguments, the event mask and the
            // protocol. Any other count is treated as a malformed answer.
            if (args == null || args.Length != 2)
            {
                throw new ArgumentException("Invalid answer from the simulator");
            }

            // Both fields are parsed as hex, without a 0x prefix. If the first parse fails, the
            // second is skipped, and readEvent can hold 0 when the exception is thrown.
            if (!long.TryParse(args[0], NumberStyles.HexNumber, null, out readEvent)
                ||
                !long.TryParse(args[1], NumberStyles.HexNumber, null, out readProtocol))
            {
                throw new FormatException("Unable to parse event and/or protocol.");
            }
            return true;
        }

        #endregion

        #region Contactless Configuration

        /// <summary>
        /// Configures the NFC mode
        /// </summary>
        /// <param name="mode">Communication mode</param>
        /// <param name="type">Communication type</param>
        /// <param name="dataRate">Data rate</param>
        /// <remarks>
        /// <para>The 'mode' parameter value is a mask of values that are additives:</para>
        /// <para>Mask value = 0x01: Initiator</para>
        /// <para>Mask value = 0x02: Target</para>
        /// <para>Mask value = 0x04: Polling mode on</para>
        /// <para>Mask value = 0x08: Enhanced data rate mode on</para>
        /// </remarks>
        public void NfcConfigure(EClNfcComMode mode, EClNfcComType type, EClDataRateTx dataRate)
        {
            // The enums are sent as their decimal integer values. The mode value may combine
            // several mask bits, e.g. Initiator|Polling gives 5.
            string commandToSend = "NF01 " + CouplerNumber + " " + (int)mode + " " + (int)type + " " + (int)dataRate + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "NfcConfigure");
        }

        #endregion

        #region ISO 14443 Level 4 Commands

        /// <summary>
        /// Sets the ISO14443A layer's parameters
        /// </summary>
        /// <param name="atqa">Type B identifier</param>
        /// <param name="rfu">Reserved for future use</param>
        /// <param name="uid">Type A identifier UID</param>
        /// <param name="sak">Type A selection Acknoledge</param>
        /// <param name="atsLength">Type A optional fields lengths</param>
        /// <param name="ats">Type A optional fields </param>
        public void Set14443AInitParameters(string atqa, int rfu, string uid, string sak, int atsLength, string ats)
        {
            // The string parameters are passed through unchecked. Their format and the stated
            // lengths must match what the simulator expects.
            string commandToSend = "SAIP " + CouplerNumber + " " + atqa + " " + rfu + " " + uid + " " + sak + " "
                                   + atsLength + " " + ats + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "Set14443AInitParameters");
        }

        /// <summary>
        /// Sets the ISO14443B layer's parameters
        /// </summary>
        /// <param name="atqbLength">Type B length of the response</param>
        /// <param name="atqb">Type B answer to require</param>
        public void Set14443BInitParameters(int atqbLength, string atqb)
        {
            // The length is sent as given and is not computed from the atqb text.
            string commandToSend = "SBIP " + CouplerNumber + " " + atqbLength + " " + atqb + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "Set14443BInitParameters");
        }

        /// <summary>
        /// Gets the received RATS (Request for Answer to the Select)
        /// </summary>
        /// <returns>The RATS received</returns>
        public byte[] GetRATS()
        {
            string commandToSend = "GRAT " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "GetRATS");
            // The RATS is read from the first reply argument. If the reply has no arguments, this
            // throws.
            return CHexTools.ConvertHexStringToBytes(parseResult.GetArgs()[0]);
        }

        /// <summary>
        /// Gets the received ATTRIB (Attribute Requested for ISO14443B card)
        /// </summary>
        /// <returns>The ATTRIB received</returns>
        public byte[] GetAttrib()
        {
            string commandToSend = "GATT " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "GetAttrib");
            // The ATTRIB data is the second reply argument, and the first one is skipped. A reply
            // with fewer than two arguments throws.
            return CHexTools.ConvertHexStringToBytes(parseResult.GetArgs()[1]);
        }

        #endregion

        #region ISO14443 Level 3 Commands

        /// <summary>
        /// Gets the raw frame of the last received frame
        /// </summary>
        /// <returns>The raw frame</returns>
        public byte[] GetRawFrame()
        {
            string commandToSend = "SIGF " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "GetRawFrame");
            // The frame bytes are in the second reply argument, and the first one is not used
            // here.
            return CHexTools.ConvertHexStringToBytes(parseResult.GetArgs()[1]);
        }

        /// <summary>
        /// Gets the last received frame buffered
        /// </summary>
        /// <returns>The raw frame</returns>
        public byte[] GetBufferedRawFrame()
        {
            string commandToSend = "SIG2 " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "GetBufferedRawFrame");
            // As with SIGF, the frame is the second argument of the reply.
            return CHexTools.ConvertHexStringToBytes(parseResult.GetArgs()[1]);
        }

        /// <summary>
        /// Sends a raw frame without the CRC
        /// </summary>
        /// <param name="rawFrame">The raw frame to send</param>
        public void SendRawFrame(string rawFrame)
        {
            // The frame text is sent as given, and the simulator adds no CRC.
            string commandToSend = "SISF " + CouplerNumber + " " + rawFrame + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "SendRawFrame");
        }

        /// <summary>
        /// Sends a raw frame with the CRC
        /// </summary>
        /// <param name="rawFrame">The raw frame to send</param>
        public void SendRawFrameWithCRC(string rawFrame)
        {
            // The simulator appends the CRC to this frame.
            string commandToSend = "SISC " + CouplerNumber + " " + rawFrame + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComContactlessSimulatorHighLevelMode", "SendRawFrameWithCRC");
        }

        #endregion

        #region APDU Level Commands

        /// <summary>
        /// Sends the PPS response
        /// </summary>
        /// <param name="pps">PPS (PPS0 PPS1 [PPS2 PPS3])</param>
        public override void SendPPSResponse(byte[] pps)
        {
            string commandToSend = "SMPC " + CouplerNumber;
            // A null or empty PPS sends the bare command with no data argument.
            if (pps != null && pps.Length > 0)
            {
                commandToSend += " " + CHexTools.ConvertBytesToHexString(pps);
            }
            commandToSend += "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendPPSResponse");
        }

        /// <summary>
        /// Gets the PPS request received
        /// </summary>
        /// <returns>The PPS request</returns>
        public override byte[] GetPPSRequest()
        {
            string commandToSend = "SMG3 " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "GetPPSRequest");
            // The PPS request is the first reply argument.
            return CHexTools.ConvertHexStringToBytes(parseResult.GetArgs()[0]);
        }

        #endregion

        #region ISO18092

        /// <summary>
        /// Sets the NFC13092 (FeliCa) initialisation parameters
        /// </summary>
        /// <param name="mode">The NFC mode</param>
        /// <param name="dataRate">For future use</param>
        /// <param name="muteEventMask">Mute event mask</param>
        /// <param name="SENS_RES">Response to the SENS_REQ: 2 Byte</param>
        /// <param name="SEL_RES">Response to the SEL_REQ: 1 Byte. 0x00: Polled by a 106 NFC Digital Protocol Device (None if mode is NFC_42_13818)</param>
        /// <param name="NFCIDLength">Length of NFCID Buffer: 8 Byte</param>
        /// <param name="NFCID">Response NFCID: NFCID1 (4) with NFCID0 (2) concatenated with SYStem Identification (2)</param>
        /// <param name="ATR_RESLength">ISO18092 protocol only. Length of ATR_RES Buffer. Must be between 15 and 64 Bytes</param>
        /// <param name="ATR_RES">ISO18092 protocol only. Response to the ATR_REQ</param>
        public void SetNFCInitParameters(byte mode, int dataRate, CSimEvent[] muteEventMask, string SENS_RES, string SEL_RES, int NFCIDLength, string NFCID, int ATR_RESLength, string ATR_RES)
        {
            // A null or empty mute mask is sent as "0000", meaning no events are muted.
            long globalMask = 0;
            if (muteEventMask != null && muteEventMask.Length > 0)
            {
                globalMask = muteEventMask.Aggregate(
                    globalMask, (current, simEvent) => current | (uint)simEvent.Value);
            }

            // Every field is sent as given. A null string adds nothing, which shifts the fields
            // that follow, so callers must supply every value.
            string commandToSend = "SNIP " + CouplerNumber + " " + mode + " " + dataRate + " " + globalMask.ToString("X04")
                + " " + SENS_RES + " " + SEL_RES + " " + NFCIDLength + " " + NFCID + " " + ATR_RESLength + " " + ATR_RES + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SetNFCInitParameters");
        }

        /// <summary>
        /// Gets the ATR_REQ received
        /// </summary>
        /// <returns>The ATR_REQ data</returns>
        public byte[] GetATR_REQ()
        {
            string commandToSend = "GARQ " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "GetATR_REQ");
            // The ATR_REQ data is the second reply argument.
            return CHexTools.ConvertHexStringToBytes(parseResult.GetArgs()[1]);
        }

        /// <summary>
        /// Gets the NFC user data
        /// </summary>
        /// <returns>The NFC user data</returns>
        public byte[] GetNFC_UserData()
        {
            string commandToSend = "SMGU " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "GetNFCUserData");

            // The user data is the second reply argument.
            return CHexTools.ConvertHexStringToBytes(parseResult.GetArgs()[1]);
        }

        /// <summary>
        /// Sends the NFC User Data response
        /// </summary>
        /// <param name="dataLength">The length of the data to send</param>
        /// <param name="userData">The NFC user data</param>
        public void SendNFC_UserDataResponse(int dataLength, string userData)
        {
            string commandToSend = "SMSU " + CouplerNumber + " " + dataLength + " " + userData + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFCUserData");
        }

        /// <summary>
        /// Gets the NFC_PSL_REQ request received
        /// </summary>
        /// <returns>The NFC_PSL_REQ data</returns>
        public byte[] GetNFC_PSL_REQ()
        {
            string commandToSend = "SGPQ " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "GetNFC_PSL_REQ");
            // The PSL_REQ data is the first reply argument, unlike DEP_REQ, which is in the
            // second.
            return CHexTools.ConvertHexStringToBytes(parseResult.GetArgs()[0]);
        }

        /// <summary>
        /// Send the NFC_PSL_RES response
        /// </summary>
        /// <param name="did">The DID value</param>
        /// <param name="crc">The CRC computed on the wrong value of the NFC_PSL_REQ</param>
        public void SendNFC_PSL_RES(byte did, string crc)
        {
            // Giving a DID and CRC sends the stated values, which may be wrong on purpose. The
            // overload with no arguments sends the correct CRC.
            string commandToSend = "SSPR " + CouplerNumber + " " + did + " " + crc + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_PSL_RES");
        }

        /// <summary>
        /// Send the NFC_PSL_RES response with correct crc
        /// </summary>
        public void SendNFC_PSL_RES()
        {
            // With no arguments, the simulator builds the response with the correct CRC.
            string commandToSend = "SSPR " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_PSL_RES");
        }

        /// <summary>
        /// Send the NFC_DSL_RES response
        /// </summary>
        /// <param name="did">The DID value</param>
        /// <param name="crc">The CRC computed on the wrong value of the NFC_DSL_REQ</param>
        public void SendNFC_DSL_RES(byte did, string crc)
        {
            string commandToSend = "SSDR " + CouplerNumber + " " + did + " " + crc + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_DSL_RES");
        }

        /// <summary>
        /// Send the NFC_DSL_RES response with correct crc
        /// </summary>
        public void SendNFC_DSL_RES()
        {
            string commandToSend = "SSDR " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_DSL_RES");
        }

        /// <summary>
        /// Send the NFC_WUP_RES response
        /// </summary>
        /// <param name="did">The DID value</param>
        /// <param name="crc">The CRC computed on the wrong value of the NFC_DSL_REQ</param>
        public void SendNFC_WUP_RES(byte did, string crc)
        {
            string commandToSend = "SSWR " + CouplerNumber + " " + did + " " + crc + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_WUP_RES");
        }

        /// <summary>
        /// Send the NFC_WUP_RES response with correct crc
        /// </summary>
        public void SendNFC_WUP_RES()
        {
            string commandToSend = "SSWR " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_WUP_RES");
        }

        /// <summary>
        /// Send the NFC_TimeoutExtensionRequest response
        /// </summary>
        /// <param name="rtox">The timeout to request to the device</param>
        public void SendNFC_TimeoutExtensionRequest(byte rtox)
        {
            // Errors from this command are reported under the name SendNFC_WUP_RES.
            string commandToSend = "STEX " + CouplerNumber + " " + rtox + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_WUP_RES");
        }

        /// <summary>
        /// Sends the NFC_RLS_RES response
        /// </summary>
        /// <param name="did">The DID value</param>
        /// <param name="crc">The CRC computed on the wrong value of the NFC_DSL_REQ</param>
        public void SendNFC_RLS_RES(byte did, string crc)
        {
            // Unlike the PSL, DSL and WUP responses, this command sends the DID as two hex digits,
            // not in decimal.
            string commandToSend = "SSRR " + CouplerNumber + " " + did.ToString("X2") + " " + crc + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_RLS_RES");
        }

        /// <summary>
        /// Sends the NFC_RLS_RES response
        /// </summary>
        public void SendNFC_RLS_RES()
        {
            string commandToSend = "SSRR " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_RLS_RES");
        }

        /// <summary>
        /// Gets the NFC_DEP_REQ request received
        /// </summary>
        /// <returns>The NFC_DEP_REQ data</returns>
        public byte[] GetNFC_DEP_REQ()
        {
            string commandToSend = "SGDQ " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "GetNFC_DEP_REQ");
            // The DEP_REQ data is the second reply argument.
            return CHexTools.ConvertHexStringToBytes(parseResult.GetArgs()[1]);
        }

        /// <summary>
        /// Send the NFC_DEP_RES response
        /// </summary>
        /// <param name="pfb">The PFB value</param>
        /// <param name="data">The data sent</param>
        /// <param name="did">The DID value</param>
        /// <param name="nad">The NAD value</param>
        /// <param name="crc">The CRC computed on the wrong value of the NFC_DEP_REQ</param>
        public void SendNFC_DEP_RES(byte pfb, string data, byte did, byte nad, string crc)
        {
            // The length counts bytes from the hex text, two characters per byte. For example,
            // "A1B2C3" gives 3. An odd-length string rounds down, and a null data string throws
            // here.
            var dataLength = data.Length / 2;
            // The PFB goes out as two hex digits, but DID and NAD are sent in decimal. The
            // simulator reads these fields with different radixes.
            string commandToSend = "SSDS " + CouplerNumber + " " + pfb.ToString("X2") + " " + dataLength + " " + data + " " + did + " " + nad + " " + crc + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_DEP_RES");
        }

        /// <summary>
        /// Send the NFC_DEP_RES response
        /// </summary>
        /// <param name="pfb">The PFB value</param>
        /// <param name="data">The data sent</param>
        public void SendNFC_DEP_RES(byte pfb, string data)
        {
            // This overload leaves out the length, DID, NAD and CRC, so the simulator fills them
            // in itself.
            string commandToSend = "SSDS " + CouplerNumber + " " + pfb.ToString("X2") + " " + data + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "SendNFC_DEP_RES");
        }

        #endregion

        #region Last Error

        /// <summary>
        /// Gets the last error
        /// </summary>
        public void GetSimLastError()
        {
            string commandToSend = "SMGE " + CouplerNumber + "\r";
            string answer = Device.SendString(commandToSend);
            CParseResult parseResult = CParser.Parse(answer);
            // Only the error code is checked. No error data is returned to the caller.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComSimulatorHighLevelMode", "GetSimLastError");
        }

        #endregion
    }
}
