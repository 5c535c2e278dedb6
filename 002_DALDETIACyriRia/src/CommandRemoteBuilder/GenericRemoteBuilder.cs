/*
 * Formats a device command as its name followed by each argument, each preceded by one space, and
 * ends it with a carriage return.
 */
using System.Collections.Generic;
using System.Text;

namespace DALDETIA.CyriRia.CommandRemoteBuilder
{
    internal static class GenericRemoteBuilder
    {
        private const string SEPARATOR = " ";
        private const string END_LINE = "\r";
        public static string GenerateClassicRemote(string remoteCmd, List<string> arguments)
        {
            var result = new StringBuilder(remoteCmd);
            // A null or empty list gives just the name and "\r"; ("QBLP", ["1", "2", "300"]) gives
            // "QBLP 1 2 300\r".
            if (arguments != null && arguments.Count > 0)
            {
                foreach (var argument in arguments)
                {
                    result.Append(SEPARATOR);
                    result.Append(argument);
                }
            }

            result.Append(END_LINE);
            return result.ToString();
        }
    }
}
