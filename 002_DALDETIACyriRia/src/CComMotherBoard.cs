/*
 * Wraps a synchronous device communicator with typed calls that exchange short text commands with
 * the board and its couplers. Most methods follow one pattern: build a command ending in a
 * carriage return, send it with SendString, parse the reply with CParser.Parse, pass the error
 * code to CErrorManager.ManageErrorCode, then read values from the reply arguments. Several
 * getters retry with a second command when the first reply carries error code 3. File transfers
 * announce a size, push raw bytes and read a closing reply, temporarily changing the
 * communicator's timeouts. Auxiliary-port reads and writes poll a status command until a deadline,
 * moving at most 256 bytes per command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Alphaleonis.Win32.Filesystem;
using System.Linq;
using System.Text;
using ELFSharp.ELF;
using MPModel.Communication;
using MPModel.Communication.Usb;
using MPModel.Conversions;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.MotherBoard;
namespace DALDETIA.CyriRia
{
    public class CComMotherBoard
    {
        private const string Separator = " ";

        /// <summary>
        /// Appended to every command built in this class. SendCommand is the only path that also
        /// adds a line feed.
        /// </summary>
        private const string EndLine = "\r";

        /// <summary>
        /// Every public method except SendCommand, OpenAuxiliaryPort and CloseAuxiliaryPort
        /// dereferences this without a null check. Timeouts and the coupler number stored on it are
        /// changed by the methods below.
        /// </summary>
        private readonly ISynchCommunicator _device;

        /// <summary>
        /// Keeps the given communicator as is; whether it is connected is not checked here.
        /// </summary>
        public CComMotherBoard(ISynchCommunicator connectedDevice)
        {
            _device = connectedDevice;
        }

        #region Public methods

        /// <summary>
        /// Normalises the terminator before sending, so that every command reaching the device ends
        /// in a carriage return followed by a line feed. For example, "HELO\\r" typed with a
        /// literal backslash loses its last two characters, gains "\r", and is then sent as
        /// "HELO\r\n"; plain "HELO" also becomes "HELO\r\n". The raw reply is returned unparsed.
        /// </summary>
        public string SendCommand(string command)
        {
            // Matches the two-character text backslash followed by r, not the carriage-return
            // character itself.
            if (command.EndsWith("\\r"))
            {
                command = command.Remove(command.Length - 2);
                command = command.Insert(command.Length, "\r");
            }

            if (_device != null)
            {
                if (command.EndsWith("\r\n"))
                {
                    return _device.SendString(command);
                }
                else if (!command.EndsWith("\r"))
                {
                    return _device.SendString(command + "\r\n");
                }
                else
                {
                    return _device.SendString(command + "\n");
                }
            }
            else
            {
                // Without a communicator, a fixed error reply string is returned in place of a
                // device reply, so callers parse it like any other answer.
                return "ERR# 0012\r\n";
            }
        }

        /// <summary>
        /// Sends the text exactly as given, with no terminator handling and no error check; the raw
        /// reply is returned.
        /// </summary>
        public string SendCommandWithoutLog(string command)
        {
            return _device.SendStringWithNoLog(command);
        }

        /// <summary>
        /// The coupler number is appended using the current culture's default formatting, unlike
        /// most commands below, which use the invariant culture.
        /// </summary>
        public void ResetHard(byte couplerNumber)
        {
            string command = "RSTH " + couplerNumber + EndLine;
            string mesg = _device.SendString(command);

            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "ResetHard");
        }

        /// <summary>
        /// The reply is not parsed, so a device error for this command is never reported.
        /// </summary>
        public void Reboot()
        {
            _device.SendString("REBO" + EndLine);
        }

        #region Network

        /// <summary>
        /// The reply lists address, mask and gateway in that order; the constructor below takes
        /// gateway before mask, so the indices are passed in a different order than they arrive.
        /// </summary>
        public SNetworkAddress GetNetworkAddress()
        {
            string mesg = _device.SendString("NMGA" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetNetworkAddress");

            string[] parseArray = result.GetArgs();
            string ipAddress = parseArray[0];
            string subNetworkMask = parseArray[1];
            string gatewayAddress = parseArray[2];

            var ret = new SNetworkAddress(ipAddress, gatewayAddress, subNetworkMask);
            return ret;
        }

        /// <summary>
        /// Arguments go out in the same order the read command returns them: address, mask,
        /// gateway. A null argument throws before anything is sent; empty strings are sent as they
        /// are.
        /// </summary>
        public void SetNetworkAddress(string ipAddress, string subNetworkMask, string gatewayAddress)
        {
            if ((ipAddress == null) || (subNetworkMask == null) || (gatewayAddress == null))
            {
                throw new CMPException(EErrorCode.CommandArgumentIsWrong, "CComMotherBoard", "SetNetworkAddress");
            }

            string command = "NMPA " + ipAddress + " " + subNetworkMask + " " + gatewayAddress +
                             EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "SetNetworkAddress");
        }

        #endregion

        /// <summary>
        /// Reads field 1 of the board's stored data and returns the first reply argument unchanged.
        /// </summary>
        public string GetSerialNumber()
        {
            // We never test serial number 2 since it was added in an already mature version (CTS) and serial Number in this version will always exist
            string command = "EEGS " + 1.ToString(CultureInfo.InvariantCulture) + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetSerialNumber");

            string retVal= result.GetArgs()[0];
            return retVal;
        }

        /// <summary>
        /// Reads field 2 and, on error code 3, falls back to a memory read command. Either way the
        /// first argument is split into colon-separated pairs. For example, "001122334455" becomes
        /// "00:11:22:33:44:55" after the inserts at 2, 5, 8, 11 and 14. The argument must have at
        /// least ten characters or the last insert throws.
        /// </summary>
        public string GetMACAddress()
        {
            string command = "EEGS " + 2.ToString(CultureInfo.InvariantCulture) + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            if (result.ErrorCode == 3)
            {
                command = "EEMR 9 3" + EndLine;
                mesg = _device.SendString(command);
                result = CParser.Parse(mesg);
            }
            // Only the error of the last command sent is checked, so a failed first attempt
            // followed by a successful fallback does not throw.
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetMACAddress");

            String retVal = result.GetArgs()[0];
            retVal = retVal.Insert(2, ":");
            retVal = retVal.Insert(5, ":");
            retVal = retVal.Insert(8, ":");
            retVal = retVal.Insert(11, ":");
            retVal = retVal.Insert(14, ":");
            return retVal;
        }

        public string GetIdentifier()
        {
            // On CDIC2.0 and higher the identifier is in the field 5
            string command = "EEGS " + 5.ToString(CultureInfo.InvariantCulture) + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);

            // In case we are connected to a CDIC1.0, the device will return an error code 3 since field 5 doesn't exist. 
            // In this case we must retrieve the identifier on the field 3.
            if (result.ErrorCode == 3)
            {
                command = "EEGS " + 3.ToString(CultureInfo.InvariantCulture) + EndLine;
                mesg = _device.SendString(command);
                result = CParser.Parse(mesg);
            }

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetIdentifier");

            // Replies shorter than 12 characters are returned unchanged; longer ones are rebuilt.
            string rawValue = result.GetArgs()[0];
            string value = rawValue;
            if (rawValue.Length >= 12)
            {
                // The result starts with "907" and the first four characters. Characters 4–5 and
                // 6–7 are converted separately by CHexTools.ConvertHexString and then appended
                // according to the rules below.
                value = "907" + rawValue.Substring(0, 4);
                string firstAscii = CHexTools.ConvertHexString(rawValue.Substring(4, 2));
                string secondAscii = CHexTools.ConvertHexString(rawValue.Substring(6, 2));
                // If the first converted pair is "0" or NUL, it is dropped, and the second is kept
                // only when it is not NUL. Otherwise both are appended.
                if ((firstAscii == "0") || (firstAscii == "\0"))
                {
                    if (secondAscii != "\0")
                    {
                        value += secondAscii;
                    }
                }
                else
                {
                    value += firstAscii;
                    value += secondAscii;
                }

                // The suffix after the dash is eight characters for replies of 16 or more
                // characters and four characters otherwise. Characters past position 16 are never
                // used. For example, a 16-character reply "1234xxyy00001234" gives "9071234" plus
                // the converted pairs, then "-00001234".
                if (rawValue.Length >= 16)
                {
                    value += "-" + rawValue.Substring(8, 8);
                }
                else
                {
                    value += "-" + rawValue.Substring(8, 4);
                }
            }
            return value;
        }
        /// <summary>
        /// Argument 0 is the resource id, argument 1 is stored as reserved, argument 2 is passed
        /// through as text, and the optional argument 3 is the tearing mode. Arguments 0, 1 and 3
        /// are parsed as hexadecimal, so "1A" gives 26. A failed parse leaves 0. Fewer than three
        /// arguments makes the access to index 2 throw.
        /// </summary>
        public SCouplerInfo GetCouplerInfo(byte couplerNumber)
        {
            string command = "HEHM " + couplerNumber.ToString(CultureInfo.InvariantCulture) + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetCouplerInfo");
            string[] parseArray = result.GetArgs();
            int resourceId = 0;
            int reserved = 0;

            if (parseArray.Length > 0)
            {
                int.TryParse(parseArray[0], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out resourceId);
            }

            if (parseArray.Length > 1)
            {
                int.TryParse(parseArray[1], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out reserved);
            }

            // A reply with a fourth argument always selects the four-value constructor; an
            // unparseable fourth argument gives a tearing mode of 0, not null.
            int? tearingMode = null;
            if (parseArray.Length > 3)
            {
                int temp;
                int.TryParse(parseArray[3], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out temp);
                tearingMode = temp;
            }

            if (tearingMode == null)
            {
                return new SCouplerInfo(parseArray[2], resourceId, reserved);
            }
            else
            {
                return new SCouplerInfo(parseArray[2], resourceId, reserved, tearingMode.Value);
            }
        }

        /// <summary>
        /// Device errors are not checked here. Replies with four or five arguments fill the missing
        /// trailing fields with empty strings, extra arguments past six are ignored, and any other
        /// shape yields a default SQ7Info.
        /// </summary>
        public SQ7Info GetQ7Version()
        {
            string mesg = _device.SendString("HELL" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            if (result != null)
            {
                string[] arrayVersion = result.GetArgs();
                if (arrayVersion != null)
                {
                    if ((arrayVersion.Length == 4))
                    {
                        return
                            new SQ7Info(
                                arrayVersion[0], arrayVersion[1], arrayVersion[2], arrayVersion[3], "", "");
                    }
                    else if (arrayVersion.Length == 5)
                    {
                        return new SQ7Info(
                            arrayVersion[0], arrayVersion[1], arrayVersion[2], arrayVersion[3],
                                arrayVersion[4], "");
                    }
                    else if (arrayVersion.Length >= 6)
                    {
                        return new SQ7Info(
                            arrayVersion[0], arrayVersion[1], arrayVersion[2], arrayVersion[3],
                                arrayVersion[4],
                                    arrayVersion[5]);
                    }
                }
            }
            return new SQ7Info();
        }
        /// <summary>
        /// Only error code 1 is sent to the error manager, tagged with the command name. Any other
        /// error code lets parsing continue, and code 53 is passed on as a flag in the "MP" branch.
        /// </summary>
        public SMBVersionInfo GetVersion()
        {
            // In case of Octopus quadra, we are in boot mode.
            // Hell and Helm command are not managed by the boot application
            string mesg = _device.SendString("HELO" + EndLine);
            CParseResult result = CParser.Parse(mesg);

            if (result.ErrorCode == 1)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetVersion",
                    null, "HELO");
            }

            if (result != null)
            {
                string[] arrayVersion = result.GetArgs();
                if ((arrayVersion != null) && (arrayVersion.Length > 1))
                {
                    // For an "MPRFA" reply, exactly three arguments fill the first, third and
                    // fourth fields with an empty second field; any other count gives the default
                    // value.
                    if (arrayVersion[0].StartsWith("MPRFA"))
                    {
                        if (arrayVersion.Length == 3)
                        {
                            return
                                new SMBVersionInfo(
                                    arrayVersion[0], String.Empty, arrayVersion[1], arrayVersion[2]);
                        }
                        else
                        {
                            // The board is alone and running in application mode.
                            return new SMBVersionInfo();
                        }
                    }
                    else if (arrayVersion[0] == "MP")
                    {
                        if (arrayVersion.Length == 4)
                        {
                            return
                                new SMBVersionInfo(
                                    arrayVersion[0], arrayVersion[1], arrayVersion[2], arrayVersion[3],
                                        result.ErrorCode == 53);
                        }
                        else if (_device.LastReceivedAnswer.Contains("  "))
                        {
                            string[] anchorHelo =
                                _device.LastReceivedAnswer.Split(
                                    new[] { " " }, StringSplitOptions.None);
                            if (anchorHelo.Length == 6)
                            {
                                return
                                    new SMBVersionInfo(
                                        anchorHelo[2], anchorHelo[3], anchorHelo[4], anchorHelo[5],
                                            result.ErrorCode == 53);
                            }
                        }
                    }
                }
            }
            // Reached for short replies, unknown first fields and any shape not matched above.
            return new SMBVersionInfo();
        }
        /// <summary>
        /// Returns 0 when neither reply yields a number; a value is only kept if it parses as a
        /// decimal long.
        /// </summary>
        public long GetCouplerSerialNumber(byte couplerNumber)
        {
            long value = 0;

            // First try with 'EECS 1 3'. It's only supported on some particular ASIC 
            string command = "EECS " + couplerNumber.ToString(CultureInfo.InvariantCulture) + " " + 3.ToString(CultureInfo.InvariantCulture) + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            // The fallback runs on error code 3 or when the first argument is present but not a
            // decimal long. A reply with no arguments and no error 3 skips the fallback and keeps
            // 0.
            if ((result.ErrorCode == 3) || ((result.GetArgs() != null) && (result.GetArgs().Length > 0) && (!long.TryParse(result.GetArgs()[0], out value))))
            {
                // The command 'EECS 1 3' is not supported. 
                // Then try with 'EECS 1 1'.
                command = "EECS " + couplerNumber.ToString(CultureInfo.InvariantCulture) + " " + 1.ToString(CultureInfo.InvariantCulture) + EndLine;
                mesg = _device.SendString(command);
                result = CParser.Parse(mesg);
                // A failed parse of the fallback leaves value at 0. A reply with no arguments is
                // not parsed, so the error check below still reports its error code.
                if ((result.GetArgs() != null) && (result.GetArgs().Length > 0))
                {
                    long.TryParse(result.GetArgs()[0], out value);
                }
            }

            // Checks whichever reply came last, so after a fallback only the second command's
            // error can throw.
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetCouplerSerialNumber");

            return value;
        }

        /// <summary>
        /// Converts the first argument with CHexTools.ConvertHexString, trims NUL characters from
        /// both ends, then removes at most one leading '0'. For example, a converted "0B" followed
        /// by a NUL becomes "B", while "00B" becomes "0B".
        /// </summary>
        public string GetCouplerRevision(byte couplerNumber)
        {
            string command = "EECS " + couplerNumber.ToString(CultureInfo.InvariantCulture) + " " + 2.ToString(CultureInfo.InvariantCulture) + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetCouplerRevision");
            string rawValue = result.GetArgs()[0];
            string strVal = CHexTools.ConvertHexString(rawValue);
            string value = strVal.Trim('\0');

            // if the first char is '0', remove it.
            if (value.StartsWith("0"))
            {
                value = value.Remove(0, 1);
            }

            return value;
        }

        /// <summary>
        /// The first three arguments are parsed as decimal with int.Parse, which throws on any
        /// other text. A reply with fewer than three arguments yields a default SCpuHardVersion.
        /// </summary>
        public SCpuHardVersion GetHardConfig()
        {
            string mesg = _device.SendString("HEHW" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetHardConfig");
            string[] resultString = result.GetArgs();
            if (resultString.Length > 2)
            {
                int platformId = int.Parse(resultString[0]);
                int mainboard = int.Parse(resultString[1]);
                int ram = int.Parse(resultString[2]);
                return new SCpuHardVersion(platformId, mainboard, ram);
            }
            return new SCpuHardVersion();
        }

        /// <summary>
        /// Returns only the first reply argument, or an empty string when the reply has none.
        /// </summary>
        public string GetStackVersion()
        {
            string mesg = _device.SendString("HEST" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetStackVersion");
            string value = (result.GetArgs().Length > 0) ? result.GetArgs()[0] : string.Empty;
            return value;
        }

        /// <summary>
        /// Sends the lowercase command, unlike GetVersion, and keeps only the first argument, or an
        /// empty string if there is none.
        /// </summary>
        public string GetProductVersion()
        {
            string mesg = _device.SendString("helo" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetProductVersion");
            string value = (result.GetArgs().Length > 0) ? result.GetArgs()[0] : string.Empty;
            return value;
        }

        /// <summary>
        /// Compares the first argument of the memory read as text, so a value with padding or a
        /// different case would not match. The accepted set here contains every code accepted by
        /// IsInPremiumCts plus one more, so IsInPremiumCts returning true implies this returns
        /// true.
        /// </summary>
        public bool IsInCts()
        {
            string mesg = _device.SendString("EEMR 71 1" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "IsInCts");
            string featureCode = result.GetArgs()[0];
            return (featureCode == "1256" || featureCode == "1257" || featureCode == "1351" || featureCode == "1404");
        }

        /// <summary>
        /// Issues the same read as IsInCts but accepts only three of its four codes.
        /// </summary>
        public bool IsInPremiumCts()
        {
            string mesg = _device.SendString("EEMR 71 1" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "IsInPremiumCts");
            string featureCode = result.GetArgs()[0];
            return (featureCode == "1257" || featureCode == "1351" || featureCode == "1404");
        }

        /// <summary>
        /// Returns -1 for error codes 28, 27 and 33 without consulting the error manager. Any other
        /// reply goes through the error check, and its first argument is parsed with int.Parse,
        /// which throws on non-decimal text.
        /// </summary>
        public int GetResourceID(byte couplerNumber)
        {
            string command = "GTRI " + couplerNumber.ToString(CultureInfo.InvariantCulture) + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);

            // an error may occur in case we are booting
            int retVal;
            if ((result.ErrorCode == 28) || (result.ErrorCode == 27) || (result.ErrorCode == 33))
            {
                retVal = -1;
            }
            else
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetResourceID");
                retVal = int.Parse(result.GetArgs()[0]);
            }
            return retVal;
        }

        /// <summary>
        /// Uses blocking mode 0.
        /// </summary>
        public void OpenResource(int resourceID, byte couplerNumber)
        {
            OpenResource(resourceID, couplerNumber, 0);
        }

        /// <summary>
        /// The command lists resource, coupler and blocking mode in that order. The communicator's
        /// coupler record is updated only after the error check; when that check throws, the record
        /// is left unchanged.
        /// </summary>
        public void OpenResource(int resourceID, byte couplerNumber, int blockingMode)
        {
            string command = "RMOP " + resourceID.ToString(CultureInfo.InvariantCulture) + " " +
                             couplerNumber.ToString(CultureInfo.InvariantCulture) + " " +
                             blockingMode.ToString(CultureInfo.InvariantCulture) +
                             EndLine;

            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "OpenResource");
            _device.UpdateCouplerNumber(resourceID, couplerNumber.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// After a successful close, the communicator's coupler record is reset to -1 and an empty
        /// string, matching the values set by OpenResource.
        /// </summary>
        public void CloseResource(int resourceID, byte couplerNumber)
        {
            string command = "RMCL " + resourceID.ToString(CultureInfo.InvariantCulture) + " " +
                             couplerNumber.ToString(CultureInfo.InvariantCulture) +
                             EndLine;

            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "CloseResource");
            _device.UpdateCouplerNumber(-1, string.Empty);
        }

        /// <summary>
        /// Compares the exact runtime type, so a subclass of either communicator type matches
        /// neither branch, and any other type makes this method do nothing. The USB path sends an
        /// I/O control with the coupler number; the TCP path calls the communicator's own Abort.
        /// </summary>
        public void Abort(byte couplerNumber)
        {
            if (_device.GetType() ==
                typeof(CUsbComSynch))
            {
                var usbComSynch = (_device as CUsbComSynch);
                if (usbComSynch != null)
                {
                    // Make sure the low-level layer is unblocked for the sake of bazooka KILL requested by the higher layer in Genesis
                    usbComSynch.SendIoControl(64, 1, (short)couplerNumber, (short)0, null);
                }
            }
            else if (_device.GetType() == typeof(CTcpComSynch))
            {
                if (_device != null)
                {
                    _device.Abort();
                }
            }
        }

        /// <summary>
        /// Reads the same location that SetRackMode writes. Any positive integer gives true; zero,
        /// a negative value or unparseable text gives false.
        /// </summary>
        public bool GetRackMode()
        {
            bool retVal = false;
            string mesg = _device.SendString("EEGC 0 2" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetRackMode");
            int newRetVal;
            int.TryParse(result.GetArgs()[0], out newRetVal);
            if (newRetVal > 0)
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Writes 1 for true and 0 for false to the location GetRackMode reads.
        /// </summary>
        public void SetRackMode(bool autoIp)
        {
            string mode = "0";
            if (autoIp)
            {
                mode = "1";
            }
            string command = "EESC 0 2 " + mode + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "SetRackMode");
        }

        /// <summary>
        /// Returns the first reply argument as the device sent it, without splitting or decoding.
        /// </summary>
        public string EepromDump()
        {
            string mesg = _device.SendString("EEMR 0 896" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "EepromDump");

            string retVal = result.GetArgs()[0];
            return retVal;
        }

        /// <summary>
        /// The first argument is parsed as a decimal unsigned integer; a failed parse returns 0
        /// rather than throwing.
        /// </summary>
        public UInt32 GetTickCount()
        {
            UInt32 value;
            string mesg = _device.SendString("TIGT" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetTickCount");

            UInt32.TryParse(result.GetArgs()[0], out value);
            return value;
        }

        /// <summary>
        /// The reply is divided by ten, so "253" gives 25.3. An unparseable reply gives 0.0; the
        /// returned value is never null.
        /// </summary>
        public double? GetTemperature()
        {
            UInt32 value;

            string mesg = _device.SendString("TEMP" + EndLine);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "GetTemperature");
            UInt32.TryParse(result.GetArgs()[0], out value);
            return System.Convert.ToDouble(value) / 10;
        }

        /// <summary>
        ///  Deletes the application module with the specified name.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="timeout">Timeout value in ms</param>
        public void DeleteApplication(string moduleName, int timeout = 0)
        {
            // The new timeouts apply only when a positive value is given, and the previous values
            // are restored in the finally block even when the error manager throws.
            string mesg = "FMDM " + moduleName + EndLine;

            int oldReadTimeout = _device.ReadTimeout;
            int oldWriteTimeout = _device.WriteTimeout;
            if (timeout > 0)
            {
                _device.ReadTimeout = timeout;
                _device.WriteTimeout = timeout;
            }
            try
            {
                string answer = _device.SendString(mesg);
                CParseResult result = CParser.Parse(answer);
                // Error code 309 is let through silently, so deleting a module that the device
                // reports with that code does not fail.
                if (result.ErrorCode != 309)
                {
                    // CErrorManager throws an exception
                    CErrorManager.ManageErrorCode(result.ErrorCode, "CComMotherBoard", "DeleteApplication");
                }
            }
            finally
            {
                if (timeout > 0)
                {
                    _device.ReadTimeout = oldReadTimeout;
                    _device.WriteTimeout = oldWriteTimeout;
                }
            }
        }

        /// <summary>
        /// Downloads the specified application elf file on the device.
        /// </summary>
        /// <param name="fileName">Path to ELF file to be downloaded</param>
        /// <param name="overwrite">Indicate if the application has to be overwritten if already present on device</param>
        /// <param name="timeout">Timeout value in ms</param>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        public void DownloadElfApplication(string fileName, bool overwrite, int timeout = 0)
        {
            // Reads the module name from the ELF file, optionally deletes an existing module of
            // that name, announces the file size, sends the whole file as raw bytes and reads the
            // closing reply. Only the raw transfer and that final reply run under the given
            // timeout.
            if (!File.Exists(fileName))
            {
                throw new System.IO.FileNotFoundException("Application file " + fileName + " cannot be found.");
            }

            string moduleName;

            try
            {
                IELF elfFile = ELFReader.Load(fileName);

                // Only a 32-bit little-endian ARM shared object is accepted; anything else is
                // reported as an invalid ELF file through the catch below.
                if ((elfFile.Class != Class.Bit32) ||
                    (elfFile.Machine != Machine.ARM) ||
                    (elfFile.Endianess != Endianess.LittleEndian) ||
                    (elfFile.Type != FileType.SharedObject))
                {
                    throw new ArgumentException("This file is not designed to run on a Mimevia device.");
                }

                System.Collections.Generic.IEnumerable<ELFSharp.ELF.Sections.ISymbolEntry> entries =
                    from x in
                        ((ELFSharp.ELF.Sections.ISymbolTable)(elfFile.GetSection(".symtab")))
                        .Entries
                    where x.Type == ELFSharp.ELF.Sections.SymbolType.Object
                    select x;

                IList<ELFSharp.ELF.Sections.ISymbolEntry> dirSymbol = entries as IList<ELFSharp.ELF.Sections.ISymbolEntry> ?? entries.ToList();

                // First throws InvalidOperationException when no object symbol is named "Dir".
                // That exception is not an ArgumentException, so it escapes the catch below
                // unwrapped.
                ELFSharp.ELF.Sections.ISymbolEntry appName = dirSymbol.First(entry => entry.Name == "Dir");

                var byteAppName = appName.PointedSection.GetContents();

                byte[] byteDir = new byte[32];

                // The 32 name bytes are taken from offset 12 of the whole section the symbol
                // points into, not from the symbol's own offset. A section shorter than 44 bytes
                // makes Array.Copy throw an ArgumentException, which is wrapped below.
                Array.Copy(byteAppName, 12, byteDir, 0, 32);

                string tempstring = new ASCIIEncoding().GetString(byteDir);

                // NUL, line-feed and carriage-return characters are trimmed from both ends; a name
                // that trims to nothing is rejected.
                moduleName = tempstring.Trim('\0', '\n', '\r');

                if (string.IsNullOrEmpty(moduleName))
                {
                    throw new ArgumentException("Unable to find application name.");
                }
            }
            catch (ArgumentException ex)
            {
                throw new CMPException("Application file " + fileName + " is not a valid ELF file.", "CComMotherBoard", "DownloadElfApplication", ex);
            }

            if (overwrite)
            {
                string command = "FMDM " + moduleName + EndLine;
                string answer = _device.SendString(command);
                CParseResult parseResult = CParser.Parse(answer);

                if (parseResult.ErrorCode != 309)
                {
                    // CErrorManager throws an exception
                    CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMotherBoard", "DownloadElfApplication");
                }
            }

            byte[] data = File.ReadAllBytes(fileName);

            // The size and port number are written in hexadecimal; a 4096-byte file gives "FMPM
            // 1000 0 4" followed by the port. This announcement must succeed before any raw data
            // is sent.
            string mesg = "FMPM " + data.Length.ToString("X") + " " + 0 + " " + 4 + " " + _device.PortNumber.ToString("X") + EndLine;
            string mesgAnswer = _device.SendString(mesg);
            CParseResult mesgResult = CParser.Parse(mesgAnswer);
            CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "CComMotherBoard", "DownloadElfApplication");

            int oldReadTimeout = _device.ReadTimeout;
            int oldWriteTimeout = _device.WriteTimeout;
            if (timeout > 0)
            {
                _device.ReadTimeout = timeout;
                _device.WriteTimeout = timeout;
            }

            try
            {
                _device.SendRawData(data);
                // An empty send is used only to read the device's reply that follows the raw
                // transfer.
                mesgAnswer = _device.SendString(string.Empty);
                mesgResult = CParser.Parse(mesgAnswer);

                CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "CComMotherBoard", "DownloadElfApplication");
            }
            finally
            {
                if (timeout > 0)
                {
                    _device.ReadTimeout = oldReadTimeout;
                    _device.WriteTimeout = oldWriteTimeout;
                }
            }
        }

        /// <summary>
        /// Downloads the specified application srec file on the device.
        /// </summary>
        /// <param name="fileName">Path to SREC file to be downloaded</param>
        /// <param name="overwrite">Indicate if the application has to be overwritten if already present on device</param>
        /// <param name="timeout">Timeout value in ms</param>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        public void DownloadSrecApplication(string fileName, bool overwrite, int timeout = 0)
        {
            // Follows the same delete, announce, send and reply steps as the ELF download, but
            // takes the name and size from the converted image instead of the file.
            if (!File.Exists(fileName))
            {
                throw new System.IO.FileNotFoundException("Application file " + fileName + " cannot be found.");
            }

            byte[] content = ExtendedBinary.ConvertToExtendedBinary(fileName);

            if (content == null)
            {
                throw new CMPException("Application file " + fileName + " is not a valid SREC file.", "CComMotherBoard", "DownloadSrecApplication");
            }

            // Adds three big-endian 32-bit values read at offsets 90, 98 and 106. For example,
            // values 0x100, 0x20 and 0x4 give 0x124, which is announced as "124". The whole
            // converted array is still sent afterwards, whatever this sum is.
            int size =
                (content[90] << 24) + (content[91] << 16) + (content[92] << 8) + content[93] +
                (content[98] << 24) + (content[99] << 16) + (content[100] << 8) + content[101] +
                (content[106] << 24) + (content[107] << 16) + (content[108] << 8) + content[109];

            var moduleNameByteData = new byte[32];

            // The module name occupies the 32 bytes at offset 18; only trailing NUL characters are
            // removed.
            Array.Copy(content, 18, moduleNameByteData, 0, 32);

            string raw_moduleName = System.Text.Encoding.ASCII.GetString(moduleNameByteData);
            string moduleName = raw_moduleName.TrimEnd('\0');

            if (overwrite)
            {
                string command = "FMDM " + moduleName + EndLine;
                string answer = _device.SendString(command);
                CParseResult parseResult = CParser.Parse(answer);

                // Error code 309 on delete is ignored here, as in the other download path.
                if (parseResult.ErrorCode != 309)
                {
                    // CErrorManager throws an exception
                    CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMotherBoard", "DownloadSrecApplication");
                }
            }

            string mesg = "FMPM " + size.ToString("X") + " " + 0 + " " + 4 + " " + _device.PortNumber.ToString("X") + EndLine;
            string mesgAnswer = _device.SendString(mesg);
            CParseResult mesgResult = CParser.Parse(mesgAnswer);
            CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "CComMotherBoard", "DownloadSrecApplication");

            int oldReadTimeout = _device.ReadTimeout;
            int oldWriteTimeout = _device.WriteTimeout;
            if (timeout > 0)
            {
                _device.ReadTimeout = timeout;
                _device.WriteTimeout = timeout;
            }

            try
            {
                _device.SendRawData(content);
                mesgAnswer = _device.SendString(string.Empty);
                mesgResult = CParser.Parse(mesgAnswer);

                CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "CComMotherBoard", "DownloadSrecApplication");
            }
            finally
            {
                if (timeout > 0)
                {
                    _device.ReadTimeout = oldReadTimeout;
                    _device.WriteTimeout = oldWriteTimeout;
                }
            }
        }

        /// <summary>
        /// Sends the listing command and checks its error, then reads the listing with a second
        /// call that passes the text "FMDR 0000" as its extra argument.
        /// </summary>
        public List<CDirectory> EmbeddedModules()
        {
            var stringsList = new List<string>();
            string tempString = _device.SendString("FMDR" + EndLine);
            var lineSeparator = new[] { '\n', '\r' };
            CParseResult parseResult = CParser.Parse(tempString);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMotherBoard", "EmbeddedModules");

            tempString = _device.SendString(string.Empty, "FMDR 0000");

            // Splitting on both '\r' and '\n' leaves empty entries between CR-LF pairs; these are
            // removed before each remaining line becomes a CDirectory.
            stringsList.AddRange(tempString.Split(lineSeparator));
            stringsList.RemoveAll(p => p.Length == 0);

            // Drops any line containing that text, so it never becomes a directory entry.
            stringsList.RemoveAll(p => p.Contains("FMDR 0000"));

            return stringsList.Select(directoryLine => new CDirectory(directoryLine)).ToList();
        }

        /// <summary>
        /// The local destination is deleted before any device traffic, so with overwrite set, a
        /// later failure leaves no file at that path.
        /// </summary>
        public void DownloadClientFile(String sourceFilePath, String destinationFilePath, bool overwrite)
        {
            if (File.Exists(destinationFilePath))
            {
                if (overwrite)
                {
                    File.Delete(destinationFilePath);
                }
                else
                {
                    throw new CMPException(EErrorCode.FileAlreadyUsed, "CComMotherBoard", "DownloadClientFile");
                }
            }

            string mesg = "DLCF " + sourceFilePath + EndLine;
            string mesgAnswer = _device.SendString(mesg);

            CParseResult mesgResult = CParser.Parse(mesgAnswer);

            CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "CComMotherBoard", "DownloadClientFile");

            string[] resultString = mesgResult.GetArgs();

            // The first reply argument is read as a decimal byte count. A missing, unparseable or
            // zero count skips the transfer and throws OperationFailed below.
            int dataSize = 0;
            if (resultString.Length > 0)
            {
                if (int.TryParse(resultString[0], out dataSize))
                {
                    if (dataSize > 0)
                    {
                        // Once a positive size is known, a follow-up command is sent without
                        // waiting for a reply, exactly that many raw bytes are received and
                        // written to the file, and an empty send then reads the closing reply.
                        mesg = "DLCF " + "0000" + EndLine;
                        _device.SendStringWithoutAnswer(mesg);

                        byte[] receivedData = _device.ReceiveRawData(dataSize);

                        File.WriteAllBytes(destinationFilePath, receivedData);

                        mesgAnswer = _device.SendString(string.Empty);
                        mesgResult = CParser.Parse(mesgAnswer);

                        CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "CComMotherBoard", "DownloadClientFile");
                    }
                }
            }

            if (dataSize == 0)
            {
                throw new CMPException(EErrorCode.OperationFailed, "CComMotherBoard", "DownloadClientFile");
            }
        }

        /// <summary>
        /// Announces the destination and the file length in hexadecimal, pushes the raw bytes and
        /// reads a closing reply with an empty send. The communicator's current timeouts are used
        /// unchanged.
        /// </summary>
        public void UploadClientFile(String sourceFilePath, String destinationFilePath)
        {
            if (!File.Exists(sourceFilePath))
            {
                throw new System.IO.FileNotFoundException("Upload file failed", sourceFilePath);
            }

            byte[] uploadFile = File.ReadAllBytes(sourceFilePath);

            string mesg = String.Format("{0} {1} {2}{3}", "UPCF", destinationFilePath,
                uploadFile.Length.ToString("X"), EndLine);

            string mesgAnswer = _device.SendString(mesg);

            CParseResult mesgResult = CParser.Parse(mesgAnswer);

            CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "CComMotherBoard", "DownloadClientFile");

            _device.SendRawData(uploadFile);

            mesgAnswer = _device.SendString(string.Empty);
            mesgResult = CParser.Parse(mesgAnswer);

            CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "CComMotherBoard", "DownloadClientFile");
        }

        /// <summary>
        /// An unsupported rate throws before anything is sent, and a null communicator returns
        /// silently. For example, 115200 maps to index 3 and gives "POIN 3 3 10".
        /// </summary>
        public void OpenAuxiliaryPort(int baudRate)
        {
            if (_device == null)
            {
                return;
            }

            int baudRateIndex;
            switch (baudRate)
            {
                case 9600:
                    baudRateIndex = 0;
                    break;

                case 19200:
                    baudRateIndex = 1;
                    break;

                case 38400:
                    baudRateIndex = 2;
                    break;

                case 115200:
                    baudRateIndex = 3;
                    break;

                case 230400:
                    baudRateIndex = 4;
                    break;

                case 524288:
                    baudRateIndex = 5;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("baudRate");
            }

            // Opens resource 3 on coupler 0 with mode 3, in the same layout as OpenResource but
            // without updating the communicator's coupler record.
            string mesgAnswer = _device.SendString("RMOP 3 0 3" + EndLine);
            CParseResult mesgResult = CParser.Parse(mesgAnswer);
            CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "ComMotherBoard", "OpenAuxiliaryPort");

            string mesg = "POIN 3 " + baudRateIndex + " 10" + EndLine;
            mesgAnswer = _device.SendString(mesg);
            mesgResult = CParser.Parse(mesgAnswer);
            CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "ComMotherBoard", "OpenAuxiliaryPort");
        }

        public void CloseAuxiliaryPort()
        {
            if (_device == null)
            {
                return;
            }

            // Closes resource 3 on coupler 0, in the same layout CloseResource builds.
            string mesgAnswer = _device.SendString("RMCL 3 0" + EndLine);
            CParseResult mesgResult = CParser.Parse(mesgAnswer);
            CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "ComMotherBoard", "CloseAuxiliaryPort");
        }

        /// <summary>
        /// Empty or null data throws ArgumentNullException. Up to 256 bytes are sent as
        /// hexadecimal, then the status is polled until it reads "1024", and any remainder is sent
        /// recursively with the time left. For example, 600 bytes go out as 256, then 256, then 88.
        /// </summary>
        public void WriteOnAuxiliaryPort(Byte[] data, int timeout)
        {
            if ((data == null) || (0 == data.Length))
            {
                throw new ArgumentNullException("data");
            }

            // The cairo command is limited to 256 bytes
            int dataSize = (data.Length > 256) ? 256 : data.Length;

            string mesg = "POTB 3 " + dataSize + " " + CHexTools.ConvertBytesToHexString(data, 0, dataSize) + EndLine;
            string mesgAnswer = _device.SendString(mesg);
            CParseResult mesgResult = CParser.Parse(mesgAnswer);
            CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "ComMotherBoard", "WriteOnAuxiliaryPort");

            // The do-while polls at least once, even when the remaining time passed to a recursive
            // call is zero or negative.
            DateTime maxTime = DateTime.Now.AddMilliseconds(timeout);
            do
            {
                mesg = "POES 3 2" + EndLine;
                mesgAnswer = _device.SendString(mesg);
                mesgResult = CParser.Parse(mesgAnswer);
                CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "ComMotherBoard", "WriteOnAuxiliaryPort");

                string[] resultString = mesgResult.GetArgs();
                // A status reply must carry exactly one argument; any other count aborts at once
                // rather than waiting for the deadline.
                if (resultString.Length != 1)
                {
                    throw new CMPException(EErrorCode.OperationFailed, "CComMotherBoard", "WriteOnAuxiliaryPort");
                }

                if (resultString[0] == "1024")
                {
                    if (data.Length > 256)
                    {
                        // We send what remains to be sent
                        byte[] remainingData = data.Skip(256).ToArray();
                        WriteOnAuxiliaryPort(remainingData, System.Convert.ToInt32((maxTime - DateTime.Now).TotalMilliseconds));
                    }

                    return;
                }
            } while (maxTime > DateTime.Now);

            throw new CMPException(EErrorCode.CommunicationTimeOut, "CComMotherBoard", "WriteOnAuxiliaryPort");
        }

        /// <summary>
        /// Shares one absolute deadline across recursive calls, whereas the write path passes the
        /// remaining milliseconds. Data is written into the caller's array starting at the given
        /// index.
        /// </summary>
        private void ReadOnAuxiliaryPort(ref Byte[] data, int index, int dataSize, DateTime maxTime)
        {
            // The cairo command is limited to 256 bytes
            int sizeToRead = (dataSize > 256) ? 256 : dataSize;
            do
            {
                string mesg = "POES 3 1" + EndLine;
                string mesgAnswer = _device.SendString(mesg);
                CParseResult mesgResult = CParser.Parse(mesgAnswer);
                CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "ComMotherBoard", "ReadOnAuxiliaryPort");

                string[] resultString1 = mesgResult.GetArgs();
                if (resultString1.Length != 1)
                {
                    throw new CMPException(EErrorCode.OperationFailed, "CComMotherBoard", "ReadOnAuxiliaryPort");
                }

                int receivedSize;
                // Reads only once the reported count is at least the chunk size, so a smaller
                // amount already waiting is never read early.
                if (int.TryParse(resultString1[0], out receivedSize) && receivedSize >= sizeToRead)
                {
                    mesg = "PORB 3 " + sizeToRead + EndLine;
                    mesgAnswer = _device.SendString(mesg);
                    mesgResult = CParser.Parse(mesgAnswer);
                    CErrorManager.ManageErrorCode(mesgResult.ErrorCode, "ComMotherBoard", "ReadOnAuxiliaryPort");
                    resultString1 = mesgResult.GetArgs();

                    // A read reply without exactly one argument falls through to another status
                    // poll within the same deadline.
                    if (resultString1.Length == 1)
                    {
                        // The converted bytes must number at least the chunk size, or Array.Copy
                        // throws.
                        Array.Copy(CHexTools.ConvertHexStringToBytes(resultString1[0]), 0, data, index, sizeToRead);

                        if (dataSize > 256)
                        {
                            // We still need to read something
                            ReadOnAuxiliaryPort(ref data, index + 256, dataSize - 256, maxTime);
                        }

                        return;
                    }
                }
            } while (maxTime > DateTime.Now);

            throw new CMPException(EErrorCode.CommunicationTimeOut, "CComMotherBoard", "ReadOnAuxiliaryPort");
        }

        /// <summary>
        /// The buffer has exactly the requested size and is filled in 256-byte chunks. For example,
        /// 300 bytes are read as 256 at index 0, then 44 at index 256.
        /// </summary>
        public Byte[] ReadOnAuxiliaryPort(int dataSize, int timeout)
        {
            var data = new Byte[dataSize];

            DateTime maxTime = DateTime.Now.AddMilliseconds(timeout);
            ReadOnAuxiliaryPort(ref data, 0, dataSize, maxTime);
            return data;
        }

        /// <summary>
        /// Black turns the LED off; any other color is sent as its numeric enum value to LED 1.
        /// </summary>
        public void SetCpuLedColor(ELedColor color)
        {
            var command = color == ELedColor.Black ? "LDOF 1" + EndLine : "LDON 1 " + (int)color + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "SetCpuLedColor");
        }

        /// <summary>
        /// Uses the same encoding as SetCpuLedColor, but addresses LED 2.
        /// </summary>
        public void SetAuxLedColor(ELedColor color)
        {
            var command = color == ELedColor.Black ? "LDOF 2" + EndLine : "LDON 2 " + (int)color + EndLine;
            string mesg = _device.SendString(command);
            CParseResult result = CParser.Parse(mesg);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComMotherBoard", "SetCpuLedColor");
        }

        #endregion Public methods
    }
}
