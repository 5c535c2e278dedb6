/*
 * Drives one coupler through a line-based text command protocol. Each public method builds a
 * command of a mnemonic, the inherited CouplerNumber and optional decimal fields, ending in a
 * carriage return. It sends the command with Device.SendString, parses the reply with CParser and
 * passes the reply's error code to CErrorManager.ManageErrorCode before it reads any reply
 * arguments. The getters then parse the first one or two reply arguments and throw CMPException
 * with ParseError when the reply has too few arguments or one will not parse. Many setters share
 * the QMCP mnemonic and differ only in the fixed numeric fields after the coupler number. Open
 * with forceUpdate is the one method that changes the Device timeouts and reads several replies
 * for one command, publishing progress through the MvvmLight Messenger.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using MPModel.Exceptions;
using DALDETIA.CyriRia.CommandRemoteBuilder;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;
using DALDETIA.SmartCard;
using GalaSoft.MvvmLight.Messaging;
using MPModel.Conversions;
using MPModel.Enums;
using MPModel.Interfaces;
using MPModel.Messages;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// ComQiMobileDevice class
    /// Handle of the ComQiMobileDevice class
    /// </summary>
    public sealed class CComQiMobileDevice : ComQi
    {

        /// <summary>
        /// Create the MobileDevice object.
        /// </summary>
        /// <param name="connectedDevice">Device where the coupler is connected</param>
        /// <param name="couplerNumber">Coupler Number</param>
        public CComQiMobileDevice(ISynchCommunicator connectedDevice, byte couplerNumber)
            : base(connectedDevice, couplerNumber)
        { }

        /// <summary>
        /// Open a session with the coupler.
        /// </summary>
        /// <param name="forceUpdate">if true, forces the FPGA2 download even if it is up-to-date</param>
        public void Open(bool forceUpdate = false)
        {
            // Both timeouts are saved before anything changes so the finally block can put them
            // back. The forced path raises them, and a failing send or error check would otherwise
            // leave the raised values on the shared Device.
            int prevReadTimeout = Device.ReadTimeout;
            int prevWriteTimeout = Device.WriteTimeout;

            // For coupler 2 with forceUpdate true the final command is "QMOP 2 -1\r". With
            // forceUpdate false it is "QMOP 2\r".
            string command = "QMOP " + CouplerNumber;
            if (forceUpdate)
            {
                // Both timeouts are raised only on the forced path, because that path waits on a
                // chain of replies rather than one. The same value is used for reading and
                // writing.
                Device.ReadTimeout = 70000;
                Device.WriteTimeout = 70000;
                command += " -1";
            }

            command += "\r";


            // Everything that can throw sits inside this try, so the timeouts saved above are
            // restored on every exit path, including exceptions from SendString, CParser or the
            // error manager.
            try
            {
                string result = Device.SendString(command);
                CParseResult parseResult = CParser.Parse(result);
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "Open");

                if (forceUpdate)
                {
                    // The first reply decides the flow. With no arguments nothing more is read,
                    // and the method ends after the finally block, having exchanged a single
                    // command and reply.
                    string[] args = parseResult.GetArgs();

                    // Check if there is a progress percentage or if the FPGA is already up to date
                    if (args.Length > 0)
                    {
                        bool busy;
                        // progress starts at 0 so the loop runs at least once. int.TryParse writes
                        // 0 when it fails, so a reply whose last token is not a number resets
                        // progress and keeps the loop going. A reply with no tokens at all leaves
                        // the previous value untouched.
                        int progress = 0;
                        // reception of progress audit command
                        do
                        {
                            // Sending an empty string transmits no new command and only collects
                            // the next reply from the device. Each reply goes through the error
                            // manager before its progress value is used.
                            result = Device.SendString(string.Empty);
                            parseResult = CParser.Parse(result);
                            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "Open");

                            // Both the literal "QMOP 0000" and spaces act as separators, and empty
                            // pieces are dropped. A reply such as "QMOP 0000 45" yields ["45"], so
                            // the last element is taken as the progress value. The trailing
                            // carriage return is allowed as trailing white space by int.TryParse.
                            string[] values = result.Split(new[] { "QMOP 0000", " " }, StringSplitOptions.RemoveEmptyEntries);

                            // check if download finished with success
                            busy = !result.Trim(new char[] { ' ', '\r', '\n' }).EndsWith("QMOP 0000");

                            // set progress bar
                            if (values.Length > 0 && int.TryParse(values[values.Length - 1], out progress))
                            {
                                // A message is published for each reply whose last token parses.
                                // Subscribers therefore see every intermediate percentage, and the
                                // last one they see in this loop is the value that ended it, at
                                // least 100.
                                Messenger.Default.Send(new QiUpdateProgressMessage
                                {
                                    ProgressValue = progress
                                });
                            }

                        } while (progress < 100);

                        // reception of end of update answer frame
                        if (busy)
                        {
                            // This runs only when the reply carrying 100 percent did not itself
                            // end with "QMOP 0000". One more reply is then read as the
                            // end-of-update frame.
                            result = Device.SendString(string.Empty);
                            parseResult = CParser.Parse(result);

                            string[] res = parseResult.GetArgs();

                            // The final arguments and the last progress value are published before
                            // the error code is checked. Subscribers receive the end frame even
                            // when the next line then reports a failure.
                            Messenger.Default.Send(new QiUpdateProgressMessage
                            {
                                ResultArgs = res,
                                ProgressValue = progress
                            });

                            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "Open");
                        }
                    }
                }
            }
            finally
            {
                // When forceUpdate is false the timeouts were never changed, so restoring them
                // leaves the Device as it was.
                Device.ReadTimeout = prevReadTimeout;
                Device.WriteTimeout = prevWriteTimeout;
            }
        }

        /// <summary>
        /// Close the opened session with the coupler.
        /// </summary>
        public void Close()
        {
            // For coupler 1 this sends "QMCL 1\r". Only the reply's error code is examined, and
            // any arguments are ignored.
            string command = "QMCL " + CouplerNumber + "\r";

            string result = Device.SendString(command);

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "Close");
        }

        /// <summary>
        /// Force the coupler FPGA1 to make an offset compensation
        /// </summary>
        public void OffsetCompensation()
        {
            // Unlike the other single-mnemonic commands, this one carries a fixed trailing field
            // of 0, giving "CTOC 1 0\r" for coupler 1.
            string command = "CTOC " + CouplerNumber + " 0\r";

            string result = Device.SendString(command);

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "OffsetCompensation");
        }

        /// <summary>
        /// Stops all the control treatments and starts a new one if no error occurred.
        /// </summary>
        public void Start()
        {
            // The command carries only the coupler number. What the device stops or starts is
            // decided on its side, and this method just reports the reply's error code.
            string command = "QMST " + CouplerNumber + "\r";

            string result = Device.SendString(command);

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "Start");
        }

        /// <summary>
        /// Stop all the control treatments.
        /// </summary>
        public void Stop()
        {
            // Same shape as Start with a different mnemonic. For coupler 1 it sends "QMSO 1\r".
            string command = "QMSO " + CouplerNumber + "\r";

            string result = Device.SendString(command);

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "Stop");
        }


        /// <summary>
        /// Obtain the currently chosen operation mode (Init, Listen, Modulation, Digital ping)
        /// </summary>
        /// <returns>the operating mode</returns>
        public int GetIr()
        {
            // Only the first reply argument is read, and any further arguments are ignored. A
            // non-integer first argument gives "Parse error", and a reply with no arguments gives
            // "Unexpected answer".
            string command = "QMIR " + CouplerNumber + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetIr");

            string[] args = parseResult.GetArgs();

            if (args.Length > 0)
            {
                int ir;
                if (!int.TryParse(args[0], out ir))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetIr", null, "Parse error");
                }

                return ir;
            }

            throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetIr ", null, "Unexpected answer");
        }

        /// <summary>
        /// Gets the current PPR.
        /// </summary>
        /// <returns>the current PPR</returns>
        public int GetPpr()
        {
            string command = "QMPR " + CouplerNumber + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            // When the QMPR reply carries error code 1, the same coupler is asked again with QM04,
            // and that second reply replaces the first. Only the second reply's error code then
            // reaches the error manager. Any other code from the first reply goes to the error
            // manager directly.
            if (parseResult.ErrorCode == 1)
            {
                command = "QM04 " + CouplerNumber + "\r";

                result = Device.SendString(command);
                parseResult = CParser.Parse(result);
            }

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetPpr");

            string[] args = parseResult.GetArgs();

            if (args.Length > 0)
            {
                int ppr;
                if (!int.TryParse(args[0], out ppr))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetPpr", null, "Parse error");
                }

                // The value comes from whichever command's reply was kept: QMPR normally, or QM04
                // after the fallback.
                return ppr;
            }

            throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetPpr ", null, "Unexpected answer");
        }

        /// <summary>
        /// Gets the current Voltage Regulator
        /// </summary>
        /// <returns>The voltage regulator</returns>
        public int GetVr()
        {
            string command = "QMVR " + CouplerNumber + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            // Same single-argument pattern as GetIr. The first argument must parse as an int or a
            // ParseError is thrown.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetVr");

            string[] args = parseResult.GetArgs();

            if (args.Length > 0)
            {
                int vr;
                if (!int.TryParse(args[0], out vr))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetVr", null, "Parse error");
                }

                return vr;
            }

            throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetVr ", null, "Unexpected answer");
        }

        /// <summary>
        /// Gets the physical device's ambient temperature in °C
        /// </summary>
        /// <returns>The current temperature</returns>
        public double GetAmbientTemperature()
        {
            string command = "QMTP " + CouplerNumber + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetAmbientTemperature");

            string[] args = parseResult.GetArgs();

            if (args.Length > 0)
            {
                double temp;
                // The argument is parsed with double.TryParse using the current culture, since no
                // culture or style is passed.
                if (!double.TryParse(args[0], out temp))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetAmbientTemperature", null, "Parse error");
                }

                // The device value is divided by 100. A raw argument of 2534 returns 25.34 and
                // -150 returns -1.5.
                return temp / 100;
            }

            throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetAmbientTemperature ", null, "Unexpected answer");
        }

        /// <summary>
        /// Changes the given algorithm parameters for use in the power loop
        /// </summary>
        /// <param name="paramType">Real enumeration named CQiAlgoParam</param>
        /// <param name="paramSize">Size of the parameter's value: 1, 2 or 4 bytes</param>
        /// <param name="value">Parameter value</param>
        /// <exception cref="CMPException">An exception is throw in case of problem</exception>
        public void ChangeParameter(uint paramType, int paramSize, ulong value)
        {
            // The three values become space-separated decimal fields after the coupler number.
            // Coupler 1, paramType 5, paramSize 2 and value 300 give "QMCP 1 5 2 300\r". paramSize
            // is sent as given and is not checked here against 1, 2 or 4.
            List<string> qmcpdata = new List<string>
                                        {
                                            Convert.ToString(paramType),
                                            Convert.ToString(paramSize),
                                            Convert.ToString(value)
                                        };

            StringBuilder strBuilder = new StringBuilder("QMCP " + CouplerNumber);

            foreach (string str in qmcpdata)
            {
                strBuilder.Append(" " + str);
            }

            strBuilder.Append("\r");

            string result = Device.SendString(strBuilder.ToString());

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "ChangeParameter");
        }

        /// <summary>
        /// Changes the given algorithm parameters for use in the power loop
        /// </summary>
        /// <param name="paramType">Real enumeration named CQiAlgoParam</param>
        /// <param name="paramSize">Size of the parameter's value: 1, 2 or 4 bytes</param>
        /// <param name="value">Parameter value</param>
        /// <exception cref="CMPException">Throws an exception in case of problem</exception>
        public void ChangeParameter(uint paramType, int paramSize, int value)
        {
            // This overload builds exactly the same command layout as the ulong one. It differs
            // only in that value is a signed int and can therefore be sent as a negative number.
            List<string> qmcpdata = new List<string>
                                        {
                                            Convert.ToString(paramType),
                                            Convert.ToString(paramSize),
                                            Convert.ToString(value)
                                        };

            StringBuilder strBuilder = new StringBuilder("QMCP " + CouplerNumber);

            foreach (string str in qmcpdata)
            {
                strBuilder.Append(" " + str);
            }

            strBuilder.Append("\r");

            string result = Device.SendString(strBuilder.ToString());

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "ChangeParameter");
        }

        /// <summary>
        /// Gets the algorithm parameters values
        /// </summary>
        /// <param name="paramType">Parameter type</param>
        /// <returns>parameter value</returns>
        /// <exception cref="CMPException">Throws an exception in case of problem</exception>
        public uint GetParameters(uint paramType)
        {
            // Coupler 1 and paramType 7 give "QMGP 1 7\r". paramType is also appended to the
            // context text of every error this method reports, so failures say which parameter was
            // asked for.
            string command = "QMGP " + CouplerNumber + " " + Convert.ToString(paramType) + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetParameters. ParamType = " + paramType);

            string[] args = parseResult.GetArgs();

            if (args != null && args.Length > 0)
            {
                uint ppr;
                // The reply is parsed as an unsigned value. A negative number or one above
                // uint.MaxValue is reported as a parse error rather than truncated.
                if (!uint.TryParse(args[0], out ppr))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetParameters. ParamType = " + paramType, null, "Parse error");
                }

                return ppr;
            }

            throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetParameters. ParamType = " + paramType, null, "Unexpected answer");
        }

        /// <summary>
        /// Skips the power transfer phase
        /// </summary>
        /// <param name="skipPhase">true to skip phase, false to remove</param>
        /// <param name="delay">delay in ms</param>
        /// <param name="newStatus">New status after loop restart</param>
        /// <param name="changeStatus">true to change RX status</param>
        /// <param name="withNego">true for use of power control during alignment phase</param>
        /// <exception cref="CMPException">throws an exception in case of problem</exception>
        public void SkipPowerTransfer(bool skipPhase, uint delay, ushort newStatus, byte changeStatus, bool withNego)
        {
            // Here the builder starts with the bare mnemonic and the coupler number is the first
            // list element, so joining gives the same "QMCP <coupler> ..." shape as
            // ChangeParameter. On the wire changeStatus comes before newStatus, the reverse of the
            // parameter order.
            var qmcpList = new List<string>
                               {
                                   Convert.ToString(CouplerNumber),
                                   Convert.ToString("34"),
                                   Convert.ToString("9"),
                                   Convert.ToString(delay),
                                   (skipPhase ? "1" : "0"),
                                   Convert.ToString(changeStatus),
                                   Convert.ToString(newStatus),
                                   (withNego ? "1" : "0")
                               };

            // Tracing coupler 1, skipPhase true, delay 100, newStatus 3, changeStatus 1 and
            // withNego false gives "QMCP 1 34 9 100 1 1 3 0\r".
            var sb = new StringBuilder("QMCP");

            foreach (string str in qmcpList)
            {
                sb.Append(" " + str);
            }

            sb.Append("\r");

            string result = Device.SendString(sb.ToString());

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "SkipPowerTransfer");
        }

        /// <summary>
        /// Skips the power transfer phase
        /// </summary>
        /// <param name="skipPhase">true to skip phase, false to remove</param>
        /// <param name="delay">delay in ms</param>
        /// <param name="newStatus">New status after loop restart</param>
        /// <param name="changeStatus">true to change RX status</param>
        /// <exception cref="CMPException">throws an exception in case of problem</exception>
        public void SkipPowerTransfer(bool skipPhase, uint delay, ushort newStatus, byte changeStatus)
        {
            // This overload differs from the five-argument one only in its third field, 8 instead
            // of 9, and in having no trailing withNego flag. The remaining fields keep the same
            // order.
            var qmcpList = new List<string>
                               {
                                   Convert.ToString(CouplerNumber),
                                   Convert.ToString("34"),
                                   Convert.ToString("8"),
                                   Convert.ToString(delay),
                                   (skipPhase ? "1" : "0"),
                                   Convert.ToString(changeStatus),
                                   Convert.ToString(newStatus)
                               };

            var sb = new StringBuilder("QMCP");

            foreach (string str in qmcpList)
            {
                sb.Append(" " + str);
            }

            sb.Append("\r");

            string result = Device.SendString(sb.ToString());

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "SkipPowerTransfer");
        }

        /// <summary>
        /// Ends the power transfer
        /// </summary>
        /// <param name="delay">delay in ms</param>
        /// <param name="error">Error value</param>
        /// <param name="jump">true to jump to init</param>
        /// <param name="leave">true to leave</param>
        /// <exception cref="CMPException">throws an exception in case of problem</exception>
        public void EndPowerTransferPacket(uint delay, byte error, bool jump, bool leave)
        {
            // The fields after the coupler number are 35, 7, delay, error, then jump and leave as
            // 1 or 0. Coupler 1, delay 50, error 2, jump true and leave false give "QMCP 1 35 7 50
            // 2 1 0\r".
            var qmcpList = new List<string>
                               {
                                   Convert.ToString(CouplerNumber),
                                   Convert.ToString("35"),
                                   Convert.ToString("7"),
                                   Convert.ToString(delay),
                                   Convert.ToString(error),
                                   (jump ? "1" : "0"),
                                   (leave ? "1" : "0")
                               };

            var sb = new StringBuilder("QMCP");

            foreach (string str in qmcpList)
            {
                sb.Append(" " + str);
            }

            sb.Append("\r");

            string result = Device.SendString(sb.ToString());

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "EndPowerTransferPacket");
        }

        /// <summary>
        /// Sets the end condition to use in each phase
        /// </summary>
        /// <param name="chargingTime">Time to charge</param>
        /// <param name="powerPhaseEntry">Enter in power transfer</param>
        /// <param name="controlError">Leave Data if control error >= threshold</param>
        /// <param name="phaseEntry">Enter in calibration</param>
        /// <param name="rxPowerTransfer">Leave RX</param>
        /// <param name="selectionPhaseEntry">Enter Selection phase</param>
        public void SelectEndConditions(uint chargingTime, byte powerPhaseEntry, byte controlError, byte phaseEntry, byte rxPowerTransfer, byte selectionPhaseEntry)
        {
            // The fixed fields 36 and 12 follow the coupler number. The six values are then sent
            // in parameter order, each in plain decimal.
            var qmcpList = new List<string>
                               {
                                   Convert.ToString(CouplerNumber),
                                   Convert.ToString("36"),
                                   Convert.ToString("12"),
                                    Convert.ToString(chargingTime),
                                    Convert.ToString(powerPhaseEntry),
                                    Convert.ToString(controlError),
                                    Convert.ToString(phaseEntry),
                                    Convert.ToString(rxPowerTransfer),
                                    Convert.ToString(selectionPhaseEntry)
                               };

            var sb = new StringBuilder("QMCP");

            foreach (string str in qmcpList)
            {
                sb.Append(" " + str);
            }

            sb.Append("\r");

            string result = Device.SendString(sb.ToString());

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "SelectEndConditions");
        }

        /// <summary>
        /// Selects the way changes in phases will be done
        /// </summary>
        /// <param name="phase">Change to do</param>
        /// <param name="data">Data asociated to phase</param>
        public void SelectScenario(uint phase, ulong data)
        {
            // The fixed fields 37 and 12 are followed by phase and data in decimal. Coupler 1,
            // phase 2 and data 1000 give "QMCP 1 37 12 2 1000\r".
            var qmcpList = new List<string>
                               {
                                   Convert.ToString(CouplerNumber),
                                   Convert.ToString("37"),
                                   Convert.ToString("12"),
                                   Convert.ToString(phase),
                                   Convert.ToString(data)
                               };

            var sb = new StringBuilder("QMCP");

            foreach (string str in qmcpList)
            {
                sb.Append(" " + str);
            }

            sb.Append("\r");

            string result = Device.SendString(sb.ToString());

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "SelectScenario");
        }

        /// <summary>
        /// Sends a QMCP command with fixed fields 13 and 8, then timing and value in decimal.
        /// Coupler 1, timing 4 and value 250 give "QMCP 1 13 8 4 250\r". Only the reply's error
        /// code is checked.
        /// </summary>
        public void SetTiming(uint timing, uint value)
        {
            var qmcpList = new List<string>
                               {
                                   Convert.ToString(CouplerNumber),
                                   Convert.ToString("13"),
                                   Convert.ToString("8"),
                                   Convert.ToString(timing),
                                   Convert.ToString(value)
                               };

            var sb = new StringBuilder("QMCP");

            foreach (string str in qmcpList)
            {
                sb.Append(" " + str);
            }

            sb.Append("\r");

            string result = Device.SendString(sb.ToString());

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "SetTiming");
        }
        /// <summary>
        /// Defines an additional packet to be sent on each loop
        /// </summary>
        /// <param name="phase">Phase</param>
        /// <param name="packetSize">Size of the packet in bits</param>
        /// <param name="packet">Packet (max 33 bytes)</param>
        /// <param name="delay">Delay bwetween loops</param>
        /// <param name="maxSend">Maximum to sends</param>
        /// <param name="expectedAnswer">Expected answer</param>
        public void AdditionalPacket(byte phase, int packetSize, CFrame packet, uint delay, int maxSend, byte expectedAnswer)
        {
            // The wire order differs from the parameter order: phase, packetSize, maxSend,
            // expectedAnswer, delay, then the packet bytes. Only the first NBBytes bytes of
            // packet.Data are hex-encoded into a single field, and packet is dereferenced, so it
            // cannot be null.
            var qmcpList = new List<string>
                               {
                                   Convert.ToString(CouplerNumber),
                                   "38",
                                   "264",
                                   Convert.ToString(phase),
                                   Convert.ToString(packetSize),
                                   Convert.ToString(maxSend),
                                   Convert.ToString(expectedAnswer),
                                   Convert.ToString(delay),
                                   CHexTools.ConvertBytesToHexString(packet.Data, 0, packet.NBBytes)
                               };

            var sb = new StringBuilder("QMCP");

            foreach (string str in qmcpList)
            {
                sb.Append(" " + str);
            }

            sb.Append("\r");

            string result = Device.SendString(sb.ToString());

            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "AdditionalPacket");
        }

        /// <summary>
        /// Get Signal strength read from board ADC
        /// </summary>
        /// <param name="timeout">Value of timeout in ms</param>
        /// <returns>Signal strength</returns>
        public byte GetSignalStrength(int timeout)
        {
            // The timeout is inserted as a decimal field, so 500 on coupler 1 gives "QMSI 1
            // 500\r". The reply is parsed as a byte, so any value outside 0 to 255 becomes a parse
            // error.
            string command = "QMSI " + CouplerNumber + " " + timeout + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetSignalStrength");

            string[] args = parseResult.GetArgs();

            if (args != null && args.Length > 0)
            {
                byte strength;
                if (!byte.TryParse(args[0], out strength))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetSignalStrength", null, "Parse error");
                }

                return strength;
            }

            throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetSignalStrength", null, "Unexpected answer");
        }

        /// <summary>
        /// Get Signal strength read from board ADC
        /// </summary>
        /// <param name="timeout">Value of timeout in ms</param>
        /// <returns>Signal strength</returns>
        public int GetSignalStrengthMv(int timeout)
        {
            // Same exchange as GetSignalStrength but with the QMSM mnemonic, and the reply is
            // parsed as an int, which allows values beyond a byte and negative ones.
            string command = "QMSM " + CouplerNumber + " " + timeout + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetSignalStrength");

            string[] args = parseResult.GetArgs();

            if (args != null && args.Length > 0)
            {
                int strength;
                if (!int.TryParse(args[0], out strength))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetSignalStrengthMv", null, "Parse error");
                }

                return strength;
            }

            throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetSignalStrength", null, "Unexpected answer");
        }

        /// <summary>
        /// Callers of this method get a compiler warning pointing them to StoreTprInductance. This
        /// version writes the raw tpr integer straight into the QMLS command instead of going
        /// through the command builder.
        /// </summary>
        [Obsolete("Use StoreTprInductance")]
        public void SetTprInductance(int tpr, uint ls, uint lsPrime)
        {
            string command = "QMLS " + CouplerNumber + " " + tpr + " " + ls + " " + lsPrime + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "SetTprInductance");
        }

        public void StoreTprInductance(EQiCalAntenna ant, uint ls, uint lsp)
        {
            // The QMLS text comes from QiRemoteBuilder from the antenna enum and both inductance
            // values. This method only sends it and checks the reply's error code.
            string command = QiRemoteBuilder.QMLS(CouplerNumber, ant, ls, lsp);

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "StoreTprInductance");
        }

        public void SetTptInductance(int tpt, uint lp)
        {
            // Coupler 1, tpt 0 and lp 1200 give "QBLP 1 0 1200\r". The reply's arguments are not
            // read.
            string command = "QBLP " + CouplerNumber + " " + tpt + " " + lp + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "SetTptInductance");
        }

        /// <summary>
        /// Get Tpr inductance measured during calibration
        /// </summary>
        /// <param name="tpr">Tpr on which calibration was done</param>
        /// <param name="ls">Tpr inductance</param>
        /// <param name="lsPrime">Second Tpr inductance value</param>
        public void GetTprInductance(int tpr, out uint ls, out uint lsPrime)
        {
            string command = "QMGI " + CouplerNumber + " " + tpr + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetTprInductance");

            string[] args = parseResult.GetArgs();

            // Two arguments are required: the first becomes ls and the second lsPrime, and any
            // extras are ignored. A reply with fewer than two, or either one not a valid uint,
            // throws, so the out values are returned only when both parsed.
            if (args != null && args.Length > 1)
            {
                if (!uint.TryParse(args[0], out ls))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetTprInductance", null, "Parse error");
                }

                if (!uint.TryParse(args[1], out lsPrime))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetTprInductance", null, "Parse error");
                }
            }
            else
            {
                throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetTprInductance", null, "Unexpected answer");
            }
        }

        /// <summary>
        /// Get Tpt inductance measured during calibration
        /// </summary>
        /// <param name="tpt">Tpt on which calibration was done</param>
        /// <param name="lp">Tpt inductance</param>
        public void GetTptInductance(int tpt, out uint lp)
        {
            string command = "QBGI " + CouplerNumber + " " + tpt + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetTptInductance");

            string[] args = parseResult.GetArgs();

            // Only the first argument is used as lp. A reply with no arguments or a non-uint first
            // argument throws instead of returning.
            if (args != null && args.Length > 0)
            {
                if (!uint.TryParse(args[0], out lp))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetTptInductance", null, "Parse error");
                }
            }
            else
            {
                throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetTptInductance", null, "Unexpected answer");
            }
        }
        /// <summary>
        /// Gets the embedded FPGA2 version of the coupler
        /// </summary>
        /// <returns>the version number</returns>
        public override string GetFpgaVersion()
        {
            string command = "QMHM " + CouplerNumber + "\r";

            string result = Device.SendString(command);
            CParseResult parseResult = CParser.Parse(result);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComQiMobileDevice", "GetFpgaVersion");

            string[] args = parseResult.GetArgs();

            if (args != null && args.Length > 1)
            {
                // The first two reply arguments are joined with a dot, so "3" and "12" become
                // "3.12". The float parse, done with the invariant culture, only checks that the
                // joined text is numeric. The string itself is returned unchanged, keeping forms
                // such as "03.07".
                string version = args[0] + "." + args[1];
                float v;
                if (!float.TryParse(version, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                {
                    throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetFpgaVersion", null, "Parse error");
                }

                return version;
            }
            // Reached when the reply has fewer than two arguments. A single argument is not
            // accepted as a version.
            throw new CMPException(EErrorCode.ParseError, "CComQiMobileDevice", "GetFpgaVersion", null, "Unexpected answer");
        }
    }
}
