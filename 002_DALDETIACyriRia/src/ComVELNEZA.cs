/*
 * Sends fixed four-letter text commands to the instrument through an ISynchCommunicator and turns
 * the text replies into results. Short commands have their whole reply parsed by CParser. The
 * three log commands return multi-line text, and only the last nine characters of that text are
 * parsed for the error code. The methods share no state apart from the communicator given to the
 * constructor, which is kept in _device and also handed to the base class, so they can be called
 * in any order.
 */
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Wraps VELNEZA instrument commands: each method sends one text command ending in a carriage
    /// return and passes the parsed error code to CErrorManager before using any reply arguments.
    /// </summary>
    public class ComVELNEZA : CComMotherBoard
    {
        /// <summary>
        /// Commands are built from the four-letter code, then Separator and an argument when one is
        /// needed, then EndLine. For example, SetTemperatureOffet(-5) sends "THSO -5\r".
        /// </summary>
        private const string Separator = " ";
        private const string EndLine = "\r";
        /// <summary>
        /// The same communicator that is passed to the base constructor; every command in this
        /// class goes through it.
        /// </summary>
        private readonly ISynchCommunicator _device;

        public ComVELNEZA(ISynchCommunicator connectedDevice)
            : base(connectedDevice)
        {
            _device = connectedDevice;
        }
        public void ThermometerOpen()
        {
            string result = _device.SendString("THOP" + EndLine);

            CParseResult parseResult = CParser.Parse(result);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComVELNEZA", "ThermometerOpen");
        }

        public void ThermometerClose()
        {
            string result = _device.SendString("THCL" + EndLine);

            CParseResult parseResult = CParser.Parse(result);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComVELNEZA", "ThermometerClose");
        }

        public void GetTemperature(out int? probeTemperature, out int? ambientTemperature)
        {
            // Both outputs start as null, so a reply with too few arguments leaves the missing
            // reading null. Reply arguments 25 and 22 give probe 25 and ambient 22; a reply with
            // only 25 gives probe 25 and ambient null.
            probeTemperature = null;
            ambientTemperature = null;

            string result = _device.SendString("THGT" + EndLine);

            CParseResult parseResult = CParser.Parse(result);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComVELNEZA", "GetTemperature");

            if (parseResult.GetArgs().Length > 0)
            {
                int tempTempVal1;
                int.TryParse(parseResult.GetArgs()[0], out tempTempVal1);
                probeTemperature = tempTempVal1;
            }

            if (parseResult.GetArgs().Length > 1)
            {
                int tempAmbVal1;
                int.TryParse(parseResult.GetArgs()[1], out tempAmbVal1);
                ambientTemperature = tempAmbVal1;
            }
        }

        public void SetTemperatureOffet(int offset)
        {
            string command = "THSO" + Separator + offset + EndLine;
            string result = _device.SendString(command);

            CParseResult parseResult = CParser.Parse(result);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComVELNEZA", "SetTemperatureOffet");
        }

        public int GetTemperatureOffet()
        {
            string result = _device.SendString("THGO" + EndLine);

            CParseResult parseResult = CParser.Parse(result);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComVELNEZA", "GetTemperatureOffet");

            if (parseResult.GetArgs().Length > 0)
            {
                int tempOffset;
                int.TryParse(parseResult.GetArgs()[0], out tempOffset);
                return tempOffset;
            }
            // A reply with no arguments ends in a CMPException with EErrorCode.Unknown rather than
            // a default offset.
            throw new CMPException(EErrorCode.Unknown, "ComVELNEZA", "GetTemperatureOffet", null, "Unable to parse offset");
        }

        public string GetErrorLog()
        {
            // Trailing CR and LF characters are trimmed first. The last nine characters, the
            // length of "HEER 0000", are then parsed for the error code, and every "HEER 0000" is
            // removed from the returned text. Example: "E1\rHEER 0000\r\n" is trimmed to "E1\rHEER
            // 0000", its tail "HEER 0000" is parsed, and "E1\r" is returned.
            string result = _device.SendString("HEER" + EndLine, "HEER 0000");

            result = result.TrimEnd(new[] { '\r', '\n' });
            // A reply shorter than nine characters after trimming skips the error-code check and
            // comes back unchanged, since it cannot contain the nine-character status text.
            if (result.Length >= 9)
            {
                string substring = result.Substring(result.Length - 9);
                CParseResult parseResult = CParser.Parse(substring);

                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComVELNEZA", "GetErrorLog");
            }

            return result.Replace("HEER 0000", string.Empty);
        }

        public string GetStartApplicationLog()
        {
            // Uses the same trim, tail-parse and strip steps as GetErrorLog, with "FMER 0000" as
            // the text that is removed.
            string result = _device.SendString("FMER" + EndLine, "FMER 0000");

            result = result.TrimEnd(new[] { '\r', '\n' });
            if (result.Length >= 9)
            {
                string substring = result.Substring(result.Length - 9);
                CParseResult parseResult = CParser.Parse(substring);

                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComVELNEZA", "GetStartApplicationLog");
            }

            return result.Replace("FMER 0000", string.Empty);
        }

        public string GetStartEmbeddedApplicationLog()
        {
            // Same steps again, with "APER 0000" as the text that is removed.
            string result = _device.SendString("APER" + EndLine, "APER 0000");

            result = result.TrimEnd(new[] { '\r', '\n' });
            if (result.Length >= 9)
            {
                string substring = result.Substring(result.Length - 9);
                CParseResult parseResult = CParser.Parse(substring);
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComVELNEZA", "GetStartEmbeddedApplicationLog");
            }

            return result.Replace("APER 0000", string.Empty);
        }
    }
}
