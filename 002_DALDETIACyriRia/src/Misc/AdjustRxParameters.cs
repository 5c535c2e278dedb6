/*
 * Builds the argument text for an ISO command as code, byte count and hex string, or "0 0 " when
 * no command is set. AdjustRxParametersTypeA appends this text to the end of its own arguments.
 */
using System.Text;

namespace DALDETIA.CyriRia.Misc
{
    public class AdjustRxParameters
    {
        internal const int NO_CMD = 0;
        private const int CMD_ISO = 10;
        internal const string SEPARATOR = " ";

        public AdjustRxParameters()
        {
            CommandIsoProtocol = "00A4000000";
        }

        public string CommandIsoProtocol
        {
            get;
            set;
        }

        internal virtual string GetArguments()
        {
            StringBuilder args = new StringBuilder();

            if (string.IsNullOrWhiteSpace(CommandIsoProtocol))
            {
                args.Append(NO_CMD); args.Append(SEPARATOR);
                args.Append(NO_CMD); args.Append(SEPARATOR);
                args.Append(string.Empty);
            }
            else
            {
                args.Append(CMD_ISO); args.Append(SEPARATOR);
                // Length/2 counts bytes at two hex characters each, so an odd length rounds down.
                // The default "00A4000000" produces "10 5 00A4000000".
                args.Append(CommandIsoProtocol.Length/2); args.Append(SEPARATOR);
                args.Append(CommandIsoProtocol);
            }

            return args.ToString();
        }
    }
}
