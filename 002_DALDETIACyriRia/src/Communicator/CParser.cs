/*
 * Splits a device answer into space-separated tokens, reads the second token as a hex result code
 * and returns the remaining tokens as data. CheckCommandInAnswer compares the first token of an
 * answer with the first token of the command.
 */
using System;

using MPModel.Enums;
using MPModel.Exceptions;

namespace DALDETIA.CyriRia.Communicator
{
    /// <summary>
    /// Static class that allows the comunication with the device.
    /// </summary>
    public static class CParser
    {
        #region FIELDS

        /// <summary>
        /// Index of the error code.
        /// </summary>
        private const int ErrorIndex = 1;
        /// <summary>
        /// Index of the data.
        /// </summary>
        private const int DataIndex = 2;

        #endregion

        #region METHODS

        /// <summary>
        /// Parses the information.
        /// </summary>
        /// <param name="stringToParse">Information to parse.</param>
        /// <returns>Result of the parse.</returns>
        public static CParseResult Parse(string stringToParse)
        {
            if (string.IsNullOrEmpty(stringToParse))
            {
                throw new CMPException(EErrorCode.BadParameter, "CParser", "Parse", null,"stringToParse is null");
            }

            // Runs of spaces give no empty tokens, so a whitespace-only answer reaches the count
            // check below.
            var args = stringToParse.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            if (args.Length == 0)
            {
                throw new CMPException(EErrorCode.NbParamNotEnough,"CParser","Parse");
            }

            // Only the last token loses its trailing line-end and NUL characters; a last token
            // made only of them becomes an empty data entry.
            args[args.Length - 1] = args[args.Length - 1].Trim('\n', '\0', '\r');

            // Example: 'SVGP 1A 3 1F\r\n' gives code 26 and data ['3', '1F']; a lone token or a
            // non-hex second token is a format error.
            if (args.Length > 1 && int.TryParse(args[1], System.Globalization.NumberStyles.HexNumber,
                System.Globalization.CultureInfo.InvariantCulture, out var errorCode))
            {
                //Get the data to send.
                var length = args.Length - 2;
                // Data stays null, not an empty array, when the answer holds only a command and a
                // code.
                string[] data = null;
                if (length > 0)
                {
                    data = new string[length];
                    for (var i = 0; i < length; i++)
                    {
                        data[i] = args[i + 2];
                    }
                }
                return new CParseResult(errorCode, data);
            }

            throw new CMPException(EErrorCode.AnswerFormatError,"CParser","Parse", null, "stringToParse is malformed");
        }

        public static bool CheckCommandInAnswer(string answer, string command)
        {
            // Without both strings nothing can be compared, so the answer is accepted.
            if (string.IsNullOrEmpty(answer) || string.IsNullOrEmpty(command))
            {
                return true;
            }
            var commandParts = command.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            commandParts[commandParts.Length - 1] = commandParts[commandParts.Length - 1].Trim('\n', '\0', '\r');
            var answerParts = answer.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            answerParts[answerParts.Length - 1] = answerParts[answerParts.Length - 1].Trim('\n', '\0', '\r');

            //manage error case
            if (answerParts[0] == "ERR#")
            {
                return true;
            }

            return (commandParts[0] == answerParts[0]);
        }
        #endregion
    }
}
