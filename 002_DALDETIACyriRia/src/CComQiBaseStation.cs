using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MPModel.Exceptions;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;

namespace DALDETIA.CyriRia
{
    public sealed class CComQiBaseStation : ComQi
    {
        public CComQiBaseStation(MPModel.Interfaces.ISynchCommunicator connectedDevice, byte couplerNumber)
            : base(connectedDevice, couplerNumber)
        { }

        public void Open(bool forceUpdate = false)
        {
            var readTo = Device.ReadTimeout;
            var writeTo = Device.WriteTimeout;
            var openCmd = "QBOP " + CouplerNumber;
            if (forceUpdate)
            {
                Device.ReadTimeout = 70000;
                Device.WriteTimeout = 70000;
                openCmd += " -1";
            }
            openCmd += EndLine;

            try
            {
                var strCmd = Device.SendString(openCmd);
                var parseRes = Communicator.CParser.Parse(strCmd);

                CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "Open");
                if (forceUpdate)
                {
                    // Check that all replies were OK
                    var results = parseRes.GetArgs();
                    if (results.Length > 0)
                    {
                        bool bMultiLines;
                        int iPgr = 0;

                        do
                        {
                            strCmd = Device.SendString(String.Empty);
                            parseRes = Communicator.CParser.Parse(strCmd);
                            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "Open");

                            var arr = strCmd.Split(new String[] { "QBOP 0000", Separator }, StringSplitOptions.RemoveEmptyEntries);
                            bMultiLines = !strCmd.Trim(new char[] { ' ', EndLine.ToCharArray()[0], '\n' }).EndsWith("QBOP 0000");
                            
                            if (arr.Length > 0 && Int32.TryParse(arr[arr.Length - 1], out iPgr))
                            {
                                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new MPModel.Messages.QiUpdateProgressMessage
                                {
                                    ProgressValue = iPgr
                                });
                            }
                        } while (iPgr < 100);

                        // Send an empty line to get the result (OK or FAILURE)
                        if (bMultiLines)
                        {
                            strCmd = Device.SendString(String.Empty);
                            parseRes = Communicator.CParser.Parse(strCmd);

                            var lastResults = parseRes.GetArgs();
                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new MPModel.Messages.QiUpdateProgressMessage
                            {
                                ResultArgs = lastResults,
                                ProgressValue = iPgr
                            });

                            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "Open");
                        }
                    }
                }
            }
            finally
            {
                Device.ReadTimeout = readTo;
                Device.WriteTimeout = writeTo;
            }
        }
        public void Close()
        {
            var closeCmd = "QBCL " + CouplerNumber + EndLine;

            var strCmd = Device.SendString(closeCmd);
            var parseRes = Communicator.CParser.Parse(strCmd);

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "Close");
        }

        public void OffsetCompensation()
        {
            var strCmd = Device.SendString("CTOC " + CouplerNumber + " 0" + EndLine);
            var parseRes = Communicator.CParser.Parse(strCmd);

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "OffsetCompensation");
        }

        public void Start()
        {
            var startCmd = "QBST " + CouplerNumber + EndLine;

            var strCmd = Device.SendString(startCmd);
            var parseRes = Communicator.CParser.Parse(strCmd);

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "Start");
        }
        public void Stop()
        {
            var stopCmd = "QBSP " + CouplerNumber + EndLine;

            var strCmd = Device.SendString(stopCmd);
            var parseRes = Communicator.CParser.Parse(strCmd);

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "Stop");
        }

        public int GetQFactor()
        {
            var getCmd = "QBQF " + CouplerNumber + EndLine;

            var strCmd = Device.SendString(getCmd);
            var parseRes = Communicator.CParser.Parse(strCmd);

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "GetQFactor");

            var results = parseRes.GetArgs();
            if ((results != null) && (results.Length > 0))
            {
                int retVal;
                if (!Int32.TryParse(results[0], out retVal))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetQFactor", null, "Parse error");
                }

                return retVal;
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetQFactor", null, "Unexpected answer");
            }
        }
        public void SelectQFactorSwitch(bool onOff)
        {
            var cmd = "QBQS " + CouplerNumber + " " + (onOff ? "1" : "0") + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "SelectQFactorSwitch");
        }
        
        public void ChangeParameter(uint paramType, int paramSize, uint value)
        {
            var cmd = new List<String>();
            cmd.Add(Convert.ToString(paramType));
            cmd.Add(Convert.ToString(paramSize));
            cmd.Add(Convert.ToString(value));

            var builder = new StringBuilder("QBCP " + CouplerNumber);
            foreach (var c in cmd)
            {
                builder.Append(Separator + c);
            }
            builder.Append(EndLine);


            var strCmd = Device.SendString(builder.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "ChangeParameter");
        }
        public void ChangeParameter(uint paramType, int paramSize, UInt64 value)
        {
            var cmd = new List<String>();
            cmd.Add(Convert.ToString(paramType));
            cmd.Add(Convert.ToString(paramSize));
            cmd.Add(Convert.ToString(value));

            var builder = new StringBuilder("QBCP " + CouplerNumber);
            foreach (var c in cmd)
            {
                builder.Append(Separator + c);
            }
            builder.Append(EndLine);


            var strCmd = Device.SendString(builder.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "ChangeParameter");
        }
        public uint GetParameters(uint paramType)
        {
            var cmd = "QBGP " + CouplerNumber + Separator + Convert.ToString(paramType) + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "GetParameters. ParamType = " + paramType);

            var results = parseRes.GetArgs();
            if ((results != null) && (results.Length > 0))
            {
                uint retVal;
                if (!UInt32.TryParse(results[0], out retVal))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetParameters. ParamType = " + paramType, null, "Parse error");
                }

                return retVal;
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetParameters. ParamType = " + paramType, null, "Unexpected answer");
            }
        }

        public void SetTiming(UInt32 timing, UInt32 value)
        {
            var cmd = new List<String>();
            cmd.Add(Convert.ToString(CouplerNumber));
            cmd.Add("7");
            cmd.Add("8");
            cmd.Add(Convert.ToString(timing));
            cmd.Add(Convert.ToString(value));

            var builder = new StringBuilder("QBCP");
            foreach (var c in cmd)
            {
                builder.Append(Separator + c);
            }
            builder.Append(EndLine);


            var strCmd = Device.SendString(builder.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "SetTiming");
        }
        public void ExitAfterPhase(UInt32 delay, UInt32 rcvMax, UInt16 statusNew, Byte exitPhase, Byte statusChange)
        {
            var cmd = new List<String>();
            cmd.Add(Convert.ToString(CouplerNumber));
            cmd.Add("58");
            cmd.Add("12");
            cmd.Add(Convert.ToString(delay));
            cmd.Add(Convert.ToString(exitPhase));
            cmd.Add(Convert.ToString(statusChange));
            cmd.Add(Convert.ToString(statusNew));
            cmd.Add(Convert.ToString(rcvMax));

            var builder = new StringBuilder("QBCP");
            foreach (var c in cmd)
            {
                builder.Append(Separator + c);
            }
            builder.Append(EndLine);


            var strCmd = Device.SendString(builder.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "ExitAfterPhase");
        }
        public void SetScenarioParameters(UInt32 scenarioType, UInt64 data)
        {
            var cmd = new List<String>();
            cmd.Add(Convert.ToString(CouplerNumber));
            cmd.Add("56");
            cmd.Add("12");
            cmd.Add(Convert.ToString(scenarioType));
            cmd.Add(Convert.ToString(data));

            var builder = new StringBuilder("QBCP");
            foreach (var c in cmd)
            {
                builder.Append(Separator + c);
            }
            builder.Append(EndLine);


            var strCmd = Device.SendString(builder.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "SetScenarioParameters");
        }
        public void SetCustomReplyType2(String request, string answer)
        {
            const UInt32 type2Code = 0x0103;

            var cmd = new List<String>();
            cmd.Add(Convert.ToString(CouplerNumber));
            cmd.Add("62");

            cmd.Add(Convert.ToString(type2Code));

            cmd.Add(Convert.ToString(0));
            cmd.Add(Convert.ToString(request.Length / 2));
            cmd.Add(Convert.ToString(answer.Length / 2));
            cmd.Add(Convert.ToString(request + answer));

            var builder = new StringBuilder("QBCP");
            foreach (var c in cmd)
            {
                builder.Append(Separator + c);
            }
            builder.Append(EndLine);


            var strCmd = Device.SendString(builder.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "ReplaceReplyType2");
        }
        public void ReplaceReplyType2(String request, UInt32 replacementReply)
        {
            const UInt32 type2Code = 0x0103;

            var cmd = new List<String>();
            cmd.Add(Convert.ToString(CouplerNumber));
            cmd.Add("62");

            cmd.Add(Convert.ToString(type2Code));

            cmd.Add(Convert.ToString(replacementReply));
            cmd.Add(Convert.ToString(request.Length / 2));
            cmd.Add(Convert.ToString(0));
            cmd.Add(Convert.ToString(request));

            var builder = new StringBuilder("QBCP");
            foreach (var c in cmd)
            {
                builder.Append(Separator + c);
            }
            builder.Append(EndLine);


            var strCmd = Device.SendString(builder.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "ReplaceReplyType2");
        }

        public Byte GetDeviceSignalStrength()
        {
            var cmd = "QBSI " + CouplerNumber + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "GetDeviceSignalStrength");

            var results = parseRes.GetArgs();
            if ((results != null) && (results.Length > 0))
            {
                Byte retVal;
                if (!Byte.TryParse(results[0], out retVal))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetDeviceSignalStrength", null, "Parse error");
                }

                return retVal;
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetDeviceSignalStrength", null, "Unexpected answer");
            }
        }

        public void SetTprInductance(int tpr, UInt32 ls, UInt32 lsPrime)
        {
            var cmd = "QMLS " + CouplerNumber + Separator + tpr + Separator + ls + Separator + lsPrime + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "SetTprInductance");
        }
        [Obsolete("Use StoreTptInductance")]
        public void SetTptInductance(int tpt, UInt32 lp)
        {
            var cmd = "QBLP " + CouplerNumber + Separator + tpt + Separator + lp + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "SetTptInductance");
        }
        public void GetTprInductance(int tpr, out UInt32 ls, out UInt32 lsPrime)
        {
            var cmd = "QMGI " + CouplerNumber + Separator + tpr + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "GetTprInductance");

            var results = parseRes.GetArgs();
            if ((results != null) && (results.Length > 1))
            {
                if (!UInt32.TryParse(results[0], out ls))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetTprInductance", null, "Parse error");
                }

                if (!UInt32.TryParse(results[1], out lsPrime))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetTprInductance", null, "Parse error");
                }
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetTprInductance", null, "Unexpected answer");
            }
        }
        public void GetTptInductance(int tpt, out UInt32 lp)
        {
            var cmd = "QBGI " + CouplerNumber + Separator + tpt + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "GetTptInductance");

            var results = parseRes.GetArgs();
            if ((results != null) && (results.Length > 0))
            {
                if (!UInt32.TryParse(results[0], out lp))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetTptInductance", null, "Parse error");
                }
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetTptInductance", null, "Unexpected answer");
            }
        }

        public override string GetFpgaVersion()
        {
            var cmd = "QBHM " + CouplerNumber + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "GetFpgaVersion");

            var results = parseRes.GetArgs();
            if ((results != null) && (results.Length > 1))
            {
                var retVal = results[0] + "." + results[1];
                float dummyFloat;
                if (!float.TryParse(retVal, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dummyFloat))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetFpgaVersion", null, "Parse error");
                }

                return retVal;
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetFpgaVersion", null, "Unexpected answer");
            }
        }

        public int GetPpt()
        {
            var cmd = "QBPT " + CouplerNumber + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);
            if (parseRes.ErrorCode == 1) // ERROR_UNKNOWN_COMMAND => old firmware
            {
                cmd = "QB09 " + CouplerNumber + EndLine;
                strCmd = Device.SendString(cmd);
                parseRes = Communicator.CParser.Parse(strCmd);
            }

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "GetPpt");

            var results = parseRes.GetArgs();
            if (results.Length > 0)
            {
                int retVal;
                if (!Int32.TryParse(results[0], out retVal))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetPpt", null, "Parse error");
                }

                return retVal;
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError,
                        "CComQiBaseStation", "GetPpt ", null, "Unexpected answer");
            }
        }

        public void GetOperatingPoint(out byte bridge, out double inverterVoltage, out double frequency, out double dutyCycle, out double phaseRatio)
        {
            bridge = 0;
            inverterVoltage = frequency = dutyCycle = phaseRatio = 0;

            var cmd = "QBRP " + CouplerNumber + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "GetOperatingPoint");

            var results = parseRes.GetArgs();
            if ((results != null) && (results.Length > 4))
            {
                if (!byte.TryParse(results[0], out bridge))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError, "CComQiBaseStation", "GetOperatingPoint", null, "Parse error");
                }

                uint uintValue;
                if (!UInt32.TryParse(results[1], out uintValue))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError, "CComQiBaseStation", "GetOperatingPoint", null, "Parse error");
                }
                inverterVoltage = (double)uintValue / 1000;
                if (!UInt32.TryParse(results[2], out uintValue))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError, "CComQiBaseStation", "GetOperatingPoint", null, "Parse error");
                }
                frequency = (double)uintValue / 1000;
                if (!UInt32.TryParse(results[3], out uintValue))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError, "CComQiBaseStation", "GetOperatingPoint", null, "Parse error");
                }
                dutyCycle = (double)uintValue / 100;
                if (!UInt32.TryParse(results[4], out uintValue))
                {
                    throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError, "CComQiBaseStation", "GetOperatingPoint", null, "Parse error");
                }
                phaseRatio = (double)uintValue / 100;
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.CommunicationError, "CComQiBaseStation", "GetOperatingPoint", null, "Unexpected answer");
            }
        }

        public void SetInverterVoltage(UInt16 voltage)
        {
            var cmd = "QBIV " + CouplerNumber + Separator + voltage + EndLine;

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);
            if (parseRes.ErrorCode == 1) // ERROR_UNKNOWN_COMMAND => old firmware
            {
                cmd = "QB04 " + CouplerNumber + Separator + voltage + EndLine;
                strCmd = Device.SendString(cmd);
                parseRes = Communicator.CParser.Parse(strCmd);
            }

            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "SetInverterVoltage");
        }
        public void StoreTptInductance(EQiCalAntenna ant, UInt32 lp)
        {
            var cmd = CommandRemoteBuilder.QiRemoteBuilder.QBLP(CouplerNumber, ant, lp);

            var strCmd = Device.SendString(cmd);
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "StoreTptInductance");
        }
    }
}
