/*
 * Builds the SIMULATIONCONTEXT command from a test case id, an attempt number and optional extra
 * strings, after validating the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.CyriRia.CommandRemoteBuilder
{
    internal static class InternalTestSimuRemoteBuilder
    {
        public static string SIMULATIONCONTEXT(string testCaseId, ushort attemptNumber, IEnumerable<string> additionalInformation)
        {
            // Checks run in order: null throws ArgumentNullException and whitespace-only throws
            // ArgumentException. An id containing a space must begin with a double quote, so
            // "\"case 1\"" passes while "case 1" throws.
            if (testCaseId == null)
            {
                throw new ArgumentNullException("testCaseId");
            }
            else if (string.IsNullOrWhiteSpace(testCaseId))
            {
                throw new ArgumentException("testCaseId is an empty string", "testCaseId");
            }
            else if (testCaseId.Contains(" ") && !testCaseId.StartsWith("\""))
            {
                throw new ArgumentException("testCaseId contains spaces, but is not surrounded by quote marks", "testCaseId");
            }

            var remoteCommandElements = new List<string>
            {
                testCaseId,
                attemptNumber.ToString()
            };

            if (additionalInformation != null)
            {
                // Each extra item is wrapped in double quotes, unlike the id; ("TC1", 2, ["a b"])
                // gives "SIMULATIONCONTEXT TC1 2 \"a b\"\r".
                remoteCommandElements.AddRange(additionalInformation.Select(info => "\"" + info + "\""));
            }

            return GenericRemoteBuilder.GenerateClassicRemote("SIMULATIONCONTEXT", remoteCommandElements);
        }
    }
}
