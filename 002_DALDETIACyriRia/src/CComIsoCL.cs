using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using MPModel.Conversions;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.SmartCard;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.CommandRemoteBuilder;
using DALDETIA.CyriRia.Enumeration.ContactLess.NFC;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// To communicate with a SmartCard
    /// </summary>
    public class CComIsoCL
    {
        protected const  string SEPARATOR   = " ";
        protected const string END_LINE = "\r";
        protected ISynchCommunicator m_device;
        protected byte m_couplerNumber;

        /// <summary>
        /// Construction
        /// </summary>
        public CComIsoCL()
        {
			
        }

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="connectedDevice">Pointer on iso7816 device</param>
        /// <param name="couplerNumber">Reader = [0..MAX_COUPLER] Current coupler number (CL) in the multi-lun feature</param>
        public CComIsoCL(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
             m_device = connectedDevice;
             m_couplerNumber = couplerNumber;
        }

        public virtual void SelectCardType(EClCardType cardType)
        {
            string cmd = ContactlessProtRemoteBuilder.CLTY(m_couplerNumber,cardType);

            //Send Select card type
            string res = m_device.SendString(cmd);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "SelectCardType");
        }

        /// <summary>
        /// Send APDU with Le or without Le
        /// </summary>
        /// <param name="cla"></param>
        /// <param name="ins"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="lc"></param>
        /// <param name="data"></param>
        /// <param name="le"></param>
        /// <param name="NoLc">if true the lc is set to 0</param>
        /// <param name="NoLe">if true the le is set to 0</param>
        /// <param name="forceExtended"></param>
        /// <returns></returns>
        public virtual byte[] SendApdu(byte cla, byte ins, byte p1, byte p2, int lc, byte[] data, int le, bool NoLc, bool NoLe, bool forceExtended = false)
        {
            List<string> args = new List<string>();
            byte[] buffer = null;

            //Construct Apdu
            StringBuilder apduHeadder = new StringBuilder();
            apduHeadder.Append(cla.ToString("X02"));
            apduHeadder.Append(ins.ToString("X02"));
            apduHeadder.Append(p1.ToString("X02"));
            apduHeadder.Append(p2.ToString("X02"));
            args.Add(apduHeadder.ToString());

            // Lc and the data go out only when lc is non-zero. With lc == 0 the data array is
            // ignored, even when it is null.
            if (lc != 0)
            {    
                // Force extended length (Lc then Le are set to 3 bytes)
                if (lc > 0xFF || le > 256 || forceExtended)
                {
                    // Setting bit 30 of Lc marks the extended form for the formatter. Because lc
                    // is changed here, the Le test further down also sees lc > 0xFF and Le is then
                    // marked extended as well.
                    lc = lc | (1 << 30);
                }

                if (!NoLc)
                {
                    // "X02" is only a minimum width. For example 0x1F4 prints as "1F4", and
                    // 0x40000105 prints as "40000105", so the argument grows with the flags.
                    args.Add(lc.ToString("X02"));
                }
                else
                {
                    // When NoLc is set, bit 29 is added to Lc and Lc is still sent. Together with
                    // bit 30 the value can be 0x60000000 plus the length, so "X02" prints eight
                    // hex digits, not two.
                    lc = lc | (1 << 29);
                    args.Add(lc.ToString("X02"));
                }

                // This check runs only after Lc has been appended to args. Nothing has been sent
                // at that point, so the exception leaves the reader untouched.
                if (data == null)
                {
                    // Generate error because data is null
                    throw new CMPException(MPModel.Enums.EErrorCode.GenericError, "ComIsoCl", "SendApdu", null);
                }


                StringBuilder apduData = new StringBuilder();

                // Every byte of data is sent, whatever lc says. A caller whose lc differs from
                // data.Length sends a length field that does not match the payload.
                for (int i = 0; i < data.Length; i++)
                {
                    apduData.Append(data[i].ToString("X02"));
                }

                args.Add(apduData.ToString());
            }

            // Le is sent unless NoLe is set, even when le is 0. In that case the argument is "00".
            if (!NoLe)
            {
                // Force extended length (Lc then Le are set to 3 bytes)
                if (lc > 0xFF || le > 256 || forceExtended)
                {
                    le = le | (1 << 30);
                }
                args.Add(le.ToString("X02"));
            }

            // m_couplerNumber is appended as a decimal number, while the APDU arguments are hex.
            // The command reads "CLSA <coupler> <header> [<Lc> <data>] [<Le>]".
            StringBuilder cmd = new StringBuilder("CLSA" + SEPARATOR + m_couplerNumber);

            foreach (string arg in args)
            {
                cmd.Append(SEPARATOR + arg);
            }

            cmd.Append(END_LINE);

            //Sending Remote Command
            string res = m_device.SendString(cmd.ToString());
            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "SendApdu");

            string[] params_ = parse.GetArgs();

            // When the reply has no arguments, buffer stays null and the method returns null, not
            // an empty array.
            if (params_ != null && params_.Length > 0)
            {
                //Status Word
                int index = 2;

                // With more than two arguments the reply is read as status word, length, data.
                // params_[1] is a hex count of data bytes. For example "9000 03 AABBCC" gives
                // sizeOfIn = 3 and a 5-byte buffer.
                if (params_.Length > 2)
                {
                    //Receive data with status word.
                    int sizeOfIn = CHexTools.HexToInt(params_[1]);
                    index += sizeOfIn;
                }

                buffer = new byte[index];

                if (params_.Length > 2)
                {
                    // Copies exactly sizeOfIn bytes from the data argument. If the reported length
                    // is larger than the hex data, BlockCopy throws.
                    Buffer.BlockCopy(CHexTools.ConvertHexStringToBytes(params_[2]), 0, buffer, 0, Buffer.ByteLength(buffer) - 2);
                }
                // The status word (params_[0]) goes into the last two bytes, so the result is data
                // followed by SW1 SW2, as in a normal response APDU.
                Buffer.BlockCopy(CHexTools.ConvertHexStringToBytes(params_[0]), 0, buffer, Buffer.ByteLength(buffer) - 2, 2);
            }

            return buffer;
        }

        /// <summary>
        /// Sending a frame with the frame protocol (see Remote command set)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="length"></param>
        /// <returns>the buffer received</returns>
        public CFrame SendFrameProtocol(byte[] buffer, int length)
        {
            string frame = "";

            //Build frame
            for (int i = 0; i < length; i++)
            {
                // Repeated string concatenation here is quadratic in length.
                frame += buffer[i].ToString("X2");
            }

            //Send 
            return SendFrameProtocol(frame, length);
        }

        /// <summary>
        /// Sending a frame with the frame protocol (see Remote command set) : XFPT
        /// </summary>
        /// <param name="frame">frame to send as a string</param>
        /// <param name="length"></param>
        /// <returns>the buffer received</returns>
        public CFrame SendFrameProtocol(string frame, int length)
        {
            //Command
            string cmd = "XFPT";

            // length is sent as given and is not checked against frame.Length / 2.
            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + length + SEPARATOR + frame + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer.ToString());
            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "SendFrame");

            string[] params_ = parse.GetArgs();

            // The reply is a decimal byte count followed by hex data. Fewer than two arguments
            // gives null rather than an empty frame.
            if (params_ != null && params_.Length >= 2)
            {
                //The size of answer
                string size = params_[0];

                //The string answer received
                string strRep = params_[1];

                CFrame response = new CFrame();
                // The count is parsed as decimal with Int32.Parse, unlike the hex length in
                // SendApdu. A non-numeric count throws FormatException.
                response.WriteData(0, CHexTools.ConvertHexStringToBytes(strRep), Int32.Parse(size));

                return response;
            }

            return null;
        }

        /// <summary>
        /// Sending a frame with the frame protocol (see Remote command set) : XFPT
        /// Obsolete use SendFrameProtocol instead
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="length"></param>
        /// <returns>the buffer received</returns>
        [Obsolete("Use SendFrameProtocol(byte[] buffer, int length) instead")]
        public CFrame SendFrame(byte[] buffer, int length)
        {
            return SendFrameProtocol(buffer, length);
        }

        /// <summary>
        /// Sending a frame with the frame protocol (see Remote command set) : XFPT
        /// Obsolete use SendFrameProtocol instead
        /// </summary>
        /// <param name="frame">frame to send as a string</param>
        /// <param name="length"></param>
        /// <returns>the buffer received</returns>
        [Obsolete("Use SendFrameProtocol(string frame, int length) instead")]
        public CFrame SendFrame(string frame, int length)
        {
            return SendFrameProtocol(frame, length);
        }

        /// <summary>
        /// To send a DESELECT sequence as requested per ISO/IEC 14443
        /// </summary>
        public void DeselectSequence()
        {
            //Command
            string cmd = "CLDS";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);
            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCL", "DeselectSequence");
        }

        /// <summary>
        /// To insert a sequence of markers between texts lines received from the ICC
        /// </summary>
        /// <param name="slotNumber"></param>
        /// <returns></returns>
        public string SlotMarker(int slotNumber)
        {
            //Command
            string cmd = "SLMK";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + slotNumber + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);
            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCL", "SlotMarker");

            string[] params_ = parse.GetArgs();

            // Assumes the reply has at least two arguments. A shorter or null argument list throws
            // here, after the error code has already passed.
            return params_[1];
        }

        /// <summary>
        /// BROADCAST : Reads Picc time or timer value
        /// Obsolete use PiccResponseTime instead
        /// </summary>
        /// <param name="param">1=Picc_ResponseTime / 2=Timer_Value / 3 = PPS_Timer</param>
        /// <param name="unit">5=Milli seconde / 6=Second / 21= ETU / 30= Absolute count</param>
        /// <returns>time</returns>
        [Obsolete("Use PiccResponseTime(EClPiccResponseTimeAction action, EClUnit unit)")]
        public int PiccResponseTime(int param, int unit)
        {                      
            // Casts the raw integers to the enums with no range check. Values outside the enums
            // are sent unchanged, as their integer values.
            return PiccResponseTime((EClPiccResponseTimeAction)param, (EClUnit)unit);
        }

        /// <summary>
        /// BROADCAST : Reads Picc time or timer value
        /// </summary>
        /// <param name="action">Picc_ResponseTime / Timer_Value / PPS_Timer</param>
        /// <param name="unit">Milliseconde / Second / ETU / Absolute count</param>
        /// <returns>time</returns>
        public int PiccResponseTime(EClPiccResponseTimeAction action, EClUnit unit)
        {
            // The enums are sent as their integer values in decimal.
            string cmd = "CLGT" + SEPARATOR + m_couplerNumber + SEPARATOR + (int)action + SEPARATOR + (int)unit + END_LINE;
                
            //Sending Remote Command
            string res = m_device.SendString(cmd);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCL", "PiccResponseTime");

            string[] params_ = parse.GetArgs();

            // Only the first argument is read, as a decimal Int32. A missing argument or an empty
            // reply throws.
            return Int32.Parse(params_[0]);
        }

        /// <summary>
        /// BROADCAST : Reads Picc time or timer value
        /// </summary>
        /// <param name="param">1=Picc_ResponseTime / 2=Timer_Value / 3 = PPS_Timer</param>
        /// <param name="unit">5=Milli seconde / 6=Second / 21= ETU / 30= Absolute count</param>
        /// <returns>Time result</returns>
        public int[] PiccResponseTimeExt(int param, EClUnit unit)
        {
            //Command
            string cmd = "CLG2";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + (int)unit + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCL", "PiccResponseTimeExt");

            string[] params_ = parse.GetArgs();

            // params_ is used without a null check here. A null argument list throws
            // NullReferenceException, and a single argument returns null.
            if (params_.GetLength(0) > 1)
            {
                // params_[0] is the decimal number of values that follow.
                int nbResult = Convert.ToInt32(params_[0]);

                int[] data = new Int32[nbResult];

                //il y a des valeurs
                for (int i = 0; i < nbResult; i++)
                {
                    //Il n'y a plus de valeurs
                    if (params_[i + 1] == null)
                    {
                        break;
                    }
                    else
                    {
                        data[i] = Convert.ToInt32(params_[i + 1]);
                    }
                }

                return data;
            }

            return null;
        }

        /// <summary>
        /// Picc exchange command xx...xx
        /// </summary>
        /// <param name="nbBits"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public string[] ExchangeCommand(int nbBits, string command)
        {
            //Command    
            string cmd = "XBCD";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + nbBits + SEPARATOR + command + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCL", "ExchangeCommand");

            // Returns the raw reply arguments, not parsed, and possibly null.
            return parse.GetArgs();
        }

        /// <summary>
        /// To change the FWT delay for ISO 14443 : for next exchanges only
        /// </summary>
        /// <param name="nbEtu"></param>
        public void SetFrameWaitingTime(int nbEtu)
        {
            //Command
            string cmd = "FWTE";

            string cmdBuffer =  cmd + SEPARATOR + m_couplerNumber.ToString() + SEPARATOR + nbEtu + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer.ToString());

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "SetFrameWaitingTime");
        }

        /// <summary>
        /// To change the FWT delay for ISO 14443 : for next exchanges only
        /// </summary>
        /// <param name="fwtUs">New FWT value in micro-seconds</param>
        public void SetFrameWaitingTimeMicroSecond(int fwtUs)
        {
            // Command
            string cmd = "FWTS";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber.ToString() + SEPARATOR + fwtUs + END_LINE;

            // Sending Remote Command
            string res = m_device.SendString(cmdBuffer.ToString());

            // Parse the answer
            CParseResult parse = CParser.Parse(res);

            // Analyze
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "SetFrameWaitingTimeMicroSecond");
        }

        /// <summary>
        /// To change the antitearing value of the release command
        /// </summary>                   
        /// <param name="clockCount"></param>
        public void AntiTearing(int clockCount)
        {
            //Command
            string cmd = "TETR";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + clockCount + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCL", "AntiTearing");
        }

        /// <summary>
        /// To transmit one modulated frame with the ASK100 modulation at 106 kbit/s for the next SendFram[Protocol]().
        /// </summary>            
        public void SendOneModulation()
        {
            //Command
            string cmd = "CLSO";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCL", "SendOneModulation");
        }

        /// <summary>
        /// BROADCAST When using the FeliCa protocol, there are two different formats depending on the type of frame. The parameter setting is written in MSB first. 
        /// </summary>     
        /// <param name="onOff">On = 0x01 / Off = 0x00</param>
        /// <param name="subCarrier">1 sub-carrier = 0x02 / 2 sub-carriers = 0x01</param> 
        public void SetUpReferencePICC(byte onOff, uint subCarrier)
        {
            //Command
            string cmd = "STRP";

            // onOff is appended as a decimal byte, so 0x01 is sent as "1". subCarrier is also
            // decimal.
            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + onOff + SEPARATOR + subCarrier + END_LINE;
            
            //Sending Remote Command
            string res =  m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCL", "SetUpReferencePICC");
        }

        /// <summary>
        /// To send the parameter in S-block and to receive the attribute information from the PICC.
        /// </summary>
        /// <param name="data"></param>
        /// <returns>frame result</returns>
        public CFrame SendSBlockParameters(string data)
        {
            //Command
            string cmd = "CLSP";

            // The byte count sent is data.Length / 2, assuming data is hex with two characters per
            // byte. An odd length drops the last nibble from the count, and a null data throws.
            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + data.Length / 2 + SEPARATOR + data + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCL", "SendSBlockParameters");

            string[] params_ = parse.GetArgs();

            // Returns null when the reply does not hold both the size and the data.
            if (params_ == null || params_.Length < 2)
            {
                return null;
            }

            //The size of answer
            string size = params_[0];

            //The answer received
            string reponse = params_[1];

            CFrame repSBlock = new CFrame();
            repSBlock.WriteData(0, CHexTools.ConvertHexStringToBytes(reponse), Int32.Parse(size));

            return repSBlock;
        }
        
        /// <summary>
        /// BROADCAST : Changes the ICC / PICC protocol settings
        /// </summary>
        /// <param name="paramType">P1 Parameters type</param>
        /// <param name="paramSize">P2 : Parameters size</param>
        /// <param name="paramValue">Parameters data</param>
        public virtual void ChangeProtocolParameters(uint paramType, int paramSize, string paramValue)
        {
            //Command
            string cmd = "CLCP";

            // paramValue is sent verbatim. Each caller chooses whether it is hex, decimal or
            // space-separated, and paramSize gives its byte size.
            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + SEPARATOR + paramSize + SEPARATOR + paramValue + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "ChangeProtocolParameters" + ". ParamType = " + paramType);
        }

        /// <summary>
        /// Changes the ICC / PICC protocol settings
        /// Obsolete use ChangeProtocolParameters(uint paramType, int paramSize, string paramValue) instead
        /// </summary>
        /// <param name="paramType">P1 Parameters type</param>
        /// <param name="paramValue">Parameters data</param>
        [Obsolete("Use ChangeProtocolParameters(uint paramType, int paramSize, string paramValue) instead")]
        public virtual void ChangeProtocolParameters(uint paramType, uint paramValue)
        {
            string sValue = "";
            int sSize = 4;

            // The current NAD and CID are sent as one hex byte. Every other type is sent as a
            // four-byte decimal. paramValue.ToString("X2") does not truncate, so a value such as
            // 0x1FF is sent as "1FF" with size 1.
            if (paramType == (uint)EClProtocolParamType.PRM_CURRENT_NAD || paramType == (uint)EClProtocolParamType.PRM_CURRENT_CID)
            {
                sValue = paramValue.ToString("X2"); //to convert in hhhh
                sSize = 1;
            }
            else
            {
                sValue = paramValue.ToString(); //to convert in ddddddddddd
            }

            // Forwarding here means the obsolete overload and the new one produce the same
            // command.
            ChangeProtocolParameters(paramType, sSize, sValue);
        }

        /// <summary>
        /// BROADCAST change current CID
        /// </summary>
        /// <param name="CID"></param>
        public virtual void ChangeCurrentCID(byte CID)
        {
            int sSize = 1;
            string sValue = CID.ToString("X2");

            ChangeProtocolParameters((uint)EClProtocolParamType.PRM_CURRENT_CID, sSize, sValue);
        }

        /// <summary>
        /// BROADCAST change current NAD
        /// </summary>
        /// <param name="NAD"></param>
        public virtual void ChangeCurrentNAD(byte NAD)
        {
            int sSize = 1;
            string sValue = NAD.ToString("X2");

            ChangeProtocolParameters((uint)EClProtocolParamType.PRM_CURRENT_NAD, sSize, sValue);
        }

        /// <summary>
        /// Get protocol parameters
        /// </summary>
        /// <param name="paramType">ProtocolParameterType</param>
        public virtual uint GetProtocolParameters(uint paramType)
        {
            //Command
            string cmd = "CLGP";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "GetProtocolParameters" + ". ParamType = " + paramType);

            string[] params_ = parse.GetArgs();

            if (params_ != null && params_.Length > 0)
            {
                string result = params_[0];
                uint returnValue;
                // The reply is parsed as a decimal uint. Hex or negative text is not accepted and
                // leads to the parse-error exception below.
                if (uint.TryParse(result, out returnValue))
                {
                    return returnValue;
                }

                throw new CMPException(MPModel.Enums.EErrorCode.GenericError, "ComIsoCl", "GetProtocolParameters" + ". ParamType = " + paramType, null, "Parse error");
            }

            // Reached when the reply carries no argument. An empty reply is never read as 0.
            throw new CMPException(MPModel.Enums.EErrorCode.GenericError, "ComIsoCl", "GetProtocolParameters" + ". ParamType = " + paramType, null, "Unexpected answer");
        }

        #region Protocol parameters

        // Getter and Setter for each protocol parameter

        public int CidSupport
        {
            // The cast from uint to int wraps values above int.MaxValue to negative numbers.
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_CID_SUPPORT); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_CID_SUPPORT, 4, value.ToString()); }
        }
        public int NadSupport
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_NAD_SUPPORT); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_NAD_SUPPORT, 4, value.ToString()); }
        }

        public string ChangePiccMaxSize
        {
            get { return this.GetProtocolParameters((uint)EClProtocolParamType.PRM_PICC_MAX_SIZE).ToString(); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_PICC_MAX_SIZE, 4, value.ToString()); }
        }
        public int FrameFdt
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_FRAME_FDT); }
            // This setter goes through the obsolete (uint, uint) overload, so the value is sent as
            // a four-byte decimal. A negative int wraps to a large uint.
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_FRAME_FDT, (uint)value); }
        }
        public int ProtocolErrorManagement
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_PROTOCOL_ERROR_MANAGEMENT); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_PROTOCOL_ERROR_MANAGEMENT, (uint)value); }
        }
        public int ProtocolStopTimeout
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_PROTOCOL_STOP_TIMEOUT); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_PROTOCOL_STOP_TIMEOUT, (uint)value); }
        }
        public int TxParity
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_TX_PARITY); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_TX_PARITY, (uint)value); }
        }
        public int RxParity
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_RX_PARITY); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_RX_PARITY, (uint)value); }
        }
        public int CreateParityError
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_CREATE_PARITY_ERROR); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_CREATE_PARITY_ERROR, (uint)value); }
        }
        public int CurrentCid
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_CURRENT_CID); }
            // Through the obsolete overload, CID is sent as one hex byte. The typed
            // ChangeCurrentCID does the same from a byte.
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_CURRENT_CID, (uint)value); }
        }
        public int CurrentNad
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_CURRENT_NAD); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_CURRENT_NAD, (uint)value); }
        }
        public int TadtPlusNTrfw
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_TADT_NTRFW); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_TADT_NTRFW, (uint)value); }
        }
        public int DelayRfSwitchedOff
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_DELAY_RF_SWITCHED_OFF); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_DELAY_RF_SWITCHED_OFF, (uint)value); }
        }        
        public bool EmdHandling
        {
            // Any non-zero value reads as true, while the FeliCa and inverted-modulation getters
            // below only accept exactly 1.
            get { return (this.GetProtocolParameters((uint)EClProtocolParamType.PRM_EMD_HANDLING) != 0); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_EMD_HANDLING, (uint)(value ? 1 : 0)); }
        }
        public int EgtBeforeEof
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_EGT_INSERTION_BEFORE_EOF); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_EGT_INSERTION_BEFORE_EOF, (uint)value); }
        }
        public int CurrentBlockNumber
        {
            // Read-only, because no setter is provided for the block number.
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_CURRENT_BLOCK_NUMBER); }
        }
        public bool ReverseFeliCaBitCoding
        {
            get { return (this.GetProtocolParameters((uint)EClProtocolParamType.PRM_FELICA_BIT_CODING) == 1); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_FELICA_BIT_CODING, 4, value ? "1" : "0"); }
        }
        public void SetFeliCaDutyCycle(int firstPart, int secondPart)
        {
            // Two decimal values separated by a space, declared as two bytes, so each part is one
            // byte.
            ChangeProtocolParameters((uint)EClProtocolParamType.PRM_FELICA_DUTY_CYCLE, 2, (firstPart + " " + secondPart));
        }

        public int PowerLevelIndication
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_POWER_LEVEL_INDICATION); }
            // InvariantCulture keeps the decimal text free of culture-specific characters.
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_POWER_LEVEL_INDICATION, 4, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public int NbDeselect
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_NB_DESELECT); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_NB_DESELECT, 4, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public int NbRetransmission
        {
            get { return (int)this.GetProtocolParameters((uint)EClProtocolParamType.PRM_NB_RETRANSMISSION); }
            set { this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_NB_RETRANSMISSION, 4, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public void ActivateFrameWithErrorCorrection(bool pcdUseEnhancedFrame,
                                                     bool piccUseEnhancedFrame,
                                                     bool pcdStartStopBitSuppression,
                                                     bool piccStartStopBitSuppression,
                                                     bool pcdSofEofSuppression,
                                                     bool piccSofEofSuppression,
                                                     bool pcdSyncSuppression,
                                                     bool piccSyncSuppression)
        {
            // The eight flags are sent as "0"/"1" separated by spaces, in this fixed order, with a
            // declared size of 8. Changing the order changes which setting each flag controls.
            Func<bool, string> boolToString = b => b ? "1" : "0";
            
            StringBuilder commandParam = new StringBuilder(boolToString(pcdUseEnhancedFrame));
            commandParam.Append(" ");
            commandParam.Append(boolToString(piccUseEnhancedFrame));
            commandParam.Append(" ");
            commandParam.Append(boolToString(pcdStartStopBitSuppression));
            commandParam.Append(" ");
            commandParam.Append(boolToString(piccStartStopBitSuppression));
            commandParam.Append(" ");
            commandParam.Append(boolToString(pcdSofEofSuppression));
            commandParam.Append(" ");
            commandParam.Append(boolToString(piccSofEofSuppression));
            commandParam.Append(" ");
            commandParam.Append(boolToString(pcdSyncSuppression));
            commandParam.Append(" ");
            commandParam.Append(boolToString(piccSyncSuppression));
            
            this.ChangeProtocolParameters((uint)EClProtocolParamType.PRM_FRAME_WITH_ERROR_CORRECTION, 8, commandParam.ToString());
        }

        public bool RejectInvertedModulation
        {
            get { return (GetProtocolParameters((uint)EClProtocolParamType.PRM_V22_REJECT_INVERTED_MODULATION) == 1); }
            set { ChangeProtocolParameters((uint)EClProtocolParamType.PRM_V22_REJECT_INVERTED_MODULATION, 4, value ? "1" : "0"); }   
        }

        #endregion

        /// <summary>
        /// To antenna ASK depth value %, send the RF_Reset and to read the ICC answer.
        /// </summary>
        /// <param name="askValue"></param>
        /// <param name="fieldDelay"></param>
        /// <param name="frameDelay"></param>
        /// <param name="txFrame">Data as a bit Fram</param>
        /// <returns></returns>
        public CBitsFrame TestRfResetCmd(int askValue, int fieldDelay, int frameDelay, CBitsFrame txFrame)
        {
            //Command
            StringBuilder cmdBuffer = new StringBuilder("TEST");

            cmdBuffer.Append(SEPARATOR);
            cmdBuffer.Append(m_couplerNumber);
            cmdBuffer.Append(SEPARATOR);
            // Test code 18 selects this RF-reset test, and the other TEST methods use their own
            // codes. The arguments that follow must stay in this order.
            cmdBuffer.Append("18");
            cmdBuffer.Append(SEPARATOR);
            cmdBuffer.Append(askValue);
            cmdBuffer.Append(SEPARATOR);
            cmdBuffer.Append(fieldDelay);
            cmdBuffer.Append(SEPARATOR);
            cmdBuffer.Append(frameDelay);
            cmdBuffer.Append(SEPARATOR);
            cmdBuffer.Append(txFrame.BitsNumber);
            // A separator is appended here and another before the data below, so two spaces come
            // before the data field.
            cmdBuffer.Append(SEPARATOR);
            
            string data = txFrame.ToString();

            // An empty bit frame is sent as "00" so that the data field is never missing. The bit
            // count still gives the real number of bits.
            if (data == "")
            {
                data = @"00";
            }

            cmdBuffer.Append(SEPARATOR);
            cmdBuffer.Append(data);
            cmdBuffer.Append(END_LINE);

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer.ToString());
            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "TestRfResetCmd");


            string[] params_ = parse.GetArgs();

            if (params_ != null && params_.Length >= 2)
            {
                //The number of bits received
                string NbBitRecu = params_[0];

                //The data received
                string strRep = params_[1];

                // The reply is a decimal bit count followed by hex data. The bit count goes to
                // CBitsFrame as it is.
                return new CBitsFrame(CHexTools.ConvertHexStringToBytes(strRep), Int32.Parse(NbBitRecu));
            }

            return null;
        }

        /// <summary>
        /// To cut the antenna CW for a PowerOffTime, send and receive a frame for a given PowerOnTime.
        /// </summary> 
        public CBitsFrame TestPowerOffPowerOnCMD(int powerOffTime, int powerOnTime, CBitsFrame TxFrame)
        {
            //Command
            string cmd = "TEST";

            // TxFrame is added to the string through its ToString(). Unlike TestRfResetCmd, an
            // empty frame is not replaced by "00".
            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + 15 + SEPARATOR + powerOffTime + SEPARATOR + powerOnTime + SEPARATOR + TxFrame.BitsNumber + SEPARATOR + TxFrame + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "TestPowerOffPowerOnCMD");


            string[] params_ = parse.GetArgs();

            if (params_ != null && params_.Length >= 2)
            {
                //The string answer has the following format:
                //"0404 - BF8B41C8815AD2F3110D060C0060399C0E4C0B2F78873F

                // the number of bits received
                string NbBitRecu = params_[0];

                //The data received
                string strRep = params_[1];

                return new CBitsFrame(CHexTools.ConvertHexStringToBytes(strRep), Int32.Parse(NbBitRecu));
            }

            return null;
        }

        /// <summary>
        /// To read all PICC answers during 10 seconds after RF_Reset, jumping from a bit-rate to another.
        /// </summary> 
        public CBitsFrame TestRfResetCmdWithTriggerIn(int AskValue, int FieldDelay, int FrameDelay, int TriggerTimeout, CBitsFrame TxFrame)
        {
            //Command
            string cmd = "TEST";

            // Test code 19 takes TriggerTimeout between FrameDelay and the bit count.
            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + 19 + SEPARATOR + AskValue + SEPARATOR + FieldDelay + SEPARATOR + FrameDelay + SEPARATOR + TriggerTimeout + SEPARATOR + TxFrame.BitsNumber + SEPARATOR + TxFrame + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "TestRfResetCmdWithTriggerIn");


            string[] params_ = parse.GetArgs();

            if (params_ != null && params_.Length >= 2)
            {
                //The string answer has the following format:
                //"0404 - BF8B41C8815AD2F3110D060C0060399C0E4C0B2F78873F

                // the number of bits received
                string NbBitRecu = params_[0];

                //The data received
                string strRep = params_[1];

                return new CBitsFrame(CHexTools.ConvertHexStringToBytes(strRep), Int32.Parse(NbBitRecu));
            }

            return null;
        }

        /// <summary>
        /// To send a REQA/REQB/REQB1...n command to verify readiness of the PICC in the RF field. 
        /// </summary>
        /// <param name="frameDelay">Delay in ETU gives the time before sending the request from RF field ON.</param>
        /// <returns></returns>
        public CFrame TestReqAReqB(int frameDelay)
        {
            return TestReqWup(frameDelay, 1);
        }

        /// <summary>
        /// To send WUPA/WUPB/WUPB1...n command to verify readiness of the PICC in the RF field. 
        /// </summary>
        /// <param name="frameDelay">Delay in ETU gives the time before sending the request from RF field ON.</param>
        /// <returns></returns>
        public CFrame TestWupAWupB(int frameDelay)
        {
            return TestReqWup(frameDelay, 16);
        }

        /// <summary>
        /// To send a REQB/REQA command to verify readiness of the PICC in the RF field.  
        /// </summary>
        /// <param name="frameDelay">Delay in ETU gives the time before sending the request from RF field ON.</param>
        /// <returns></returns>
        public CFrame TestReqBReqA(int frameDelay)
        {
            return TestReqWup(frameDelay, 2);
        }

        /// <summary>
        /// To send a WUPB/WUPA command to verify readiness of the PICC in the RF field.  
        /// </summary>
        /// <param name="frameDelay">Delay in ETU gives the time before sending the request from RF field ON.</param>
        /// <returns></returns>
        public CFrame TestWupBWupA(int frameDelay)
        {
            return TestReqWup(frameDelay, 17);
        }

        /// <summary>
        /// To send a REQA command to verify readiness of the PICC in the RF field. 
        /// </summary>
        /// <param name="frameDelay">Delay in ETU gives the time before sending the request from RF field ON.</param>
        /// <returns></returns>
        public CFrame TestPoweronReqA(int frameDelay)
        {
            return TestReqWup(frameDelay, 3);
        }

        /// <summary>
        /// To send a REQB command to verify readiness of the PICC in the RF field.
        /// </summary>
        /// <param name="frameDelay">Delay in ETU gives the time before sending the request from RF field ON.</param>
        /// <returns></returns>
        public CFrame TestPoweronReqB(int frameDelay)
        {
            return TestReqWup(frameDelay, 4);
        }

        /// <summary>
        /// Shared by the REQ/WUP tests. testType picks the request order: 1, 2, 3, 4, 16 or 17 as
        /// used by the wrappers above.
        /// </summary>
        private CFrame TestReqWup(int frameDelay, int testType)
        {
            CFrame response = null;

            //Command
            string cmd = "TEST";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + testType + SEPARATOR + frameDelay + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "TestReqWup");

            string[] params_ = parse.GetArgs();

            if (params_ != null )
            {
                if (params_.Length >= 2)
                {
                    //The string answer has the following format:
                    //"0404 - BF8B41C8815AD2F3110D060C0060399C0E4C0B2F78873F

                    // the number of bits received
                    string NbBitRecu = params_[0];

                    //The data received
                    string strRep = params_[1];

                    response = new CFrame();
                    response.WriteData(0, CHexTools.ConvertHexStringToBytes(strRep), (Int32.Parse(NbBitRecu) + 7) / 8);
                }
                else if (params_.Length == 1)
                {
                    string strRep = params_[0];

                    response = new CFrame();
                    response.WriteData(0, CHexTools.ConvertHexStringToBytes(strRep), 2);
                }
            }

            // Null when the reply had no arguments.
            return response;
        }

        /// <summary>
        /// Measures the frame delay time between PICC and PCD: sends a first command, then a second one, and reads the answer.
        /// testType must be 8 (Type A) or 9 (Type B).
        /// </summary>
        /// <param name="testType">8 for Type A, 9 for Type B</param>
        /// <param name="nbBitsCmd1">nbBitsCmd1 contains data bits number of P1</param>
        /// <param name="cmd1">cmd1 contains data P1</param>
        /// <param name="nbBitsCmd2">nbBitsCmd2 contains daa bits number of P2</param>
        /// <param name="cmd2">cmd2 contains data P2</param>
        /// <param name="frameDelay"></param>
        /// <returns></returns>
        public CFrame TestFdtPiccPcd(int testType, int nbBitsCmd1, string cmd1, int nbBitsCmd2, string cmd2, int frameDelay)
        {
            // Only 8 and 9 are accepted, so the other TEST codes cannot reach this argument
            // layout.
            if (testType != 8 && testType != 9)
            {
                throw new ArgumentException("Error at TestFdtPiccPcd, testType must be set to 8 (Type A) or 9 (Type B)", "testType");  
            }

            CFrame response = null;

            //Command
            string cmd = "TEST";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + testType + SEPARATOR + nbBitsCmd1 + SEPARATOR + cmd1 + SEPARATOR + nbBitsCmd2 + SEPARATOR + cmd2 + SEPARATOR + frameDelay + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "ComIsoCl", "TestReqWup");

            string[] params_ = parse.GetArgs();

            if (params_ != null && params_.Length >= 2)
            {
                //The string answer has the following format:
                //"0404 - BF8B41C8815AD2F3110D060C0060399C0E4C0B2F78873F

                // the number of bits received
                string NbBitRecu = params_[0];

                //The data received
                string strRep = params_[1];

                response = new CFrame();
                response.WriteData(0, CHexTools.ConvertHexStringToBytes(strRep), (Int32.Parse(NbBitRecu) + 7) / 8);
            }

            return response;
        }

        /// <summary>
        /// Emulation mode, communication type and data rate are sent as their integer values, in
        /// this order.
        /// </summary>
        protected void NfcConfigure(EClNfcComMode mode, EClNfcComType Type, EClDataRateTx DataRate)
        {
            //Command
            string cmd = "NF01";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + (int)mode + SEPARATOR + (int)Type + SEPARATOR + (int)DataRate + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer.ToString());

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "CComNFC", "NfcConfigure");
        }

        /// <summary>
        /// Card emulation active, RF source OFF, data rate 106 kbit/s
        /// </summary>
        public void ActivateCardEmulation()
        {
            // Passive target mode at 106 kbit/s. Passive2 below differs only in the mode value.
            NfcConfigure(EClNfcComMode.Passive, EClNfcComType.Target, EClDataRateTx.TX_106KB);
        }

        /// <summary>
        /// Card emulation active, RF source OFF, data rate 106 kbit/s with internal synchronization and clock stop cyle monitoring.
        /// </summary>
        public void ActivateCardEmulationWithInternalSynchronization()
        {
            NfcConfigure(EClNfcComMode.Passive2, EClNfcComType.Target, EClDataRateTx.TX_106KB);
        }

        /// <summary>
        ///  BROADCAST When CL_1(_2) Plug-in is plugged in, selects source of carrier for Type A and Type B modulation.
        /// </summary>
        /// <param name="sourceOfCarrier"></param>
        public void SelectSourceOfCarrier(ESourceOfCarrier sourceOfCarrier)
        {
            //Command
            string cmd = "SLSC";

            string cmdBuffer = cmd + SEPARATOR + m_couplerNumber + SEPARATOR + (int)sourceOfCarrier + END_LINE;

            //Sending Remote Command
            string res = m_device.SendString(cmdBuffer);

            //Parse the answer
            CParseResult parse = CParser.Parse(res);

            //analyse
            CErrorManager.ManageErrorCode(parse.ErrorCode, "CComNFC", "SelectSourceOfCarrier");
        }
    }
}
