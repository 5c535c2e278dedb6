/*
 * Turns a numeric reply error code into an exception. Zero means success and returns silently; any
 * other value throws CMP300Exception. The exception carries the code, the calling object and
 * method names, an optional inner exception and an optional remote-command note. The shorter
 * overloads fill what is missing with null and an empty string.
 */
namespace DALDETIA.CyriRia
{
    using DALDETIA.Tools;
    using System;

    public static class CErrorManager
    {
        /// <summary>
        /// Object source names that CComConfig passes to ManageErrorCode, as the other
        /// communicators pass theirs ("ComIso", "ComSwp", "ContactLessComConfig"...).
        /// </summary>
        public const string ComConfig = "ComConfig";
        public const string ContactLessComConfig = "ContactLessComConfig";
        public const string ComIso = "ComIso";
        public const string ComIsoCl = "ComIsoCl";
        public const string ComSwp = "ComSwp";
        public const string ComAntennaPanel5Switch = "ComAntennaPanel5Switch";
        public const string Miscalleneous = "Miscalleneous";

        public static void ManageErrorCode(int errorCode, string objectSource, string methodSource)
        {
            ManageErrorCode(errorCode, objectSource, methodSource, null);
        }

        public static void ManageErrorCode(int errorCode, string objectSource, string methodSource, Exception innerException)
        {
            ManageErrorCode(errorCode, objectSource, methodSource, innerException, string.Empty);
        }

        public static void ManageErrorCode(int errorCode, string objectSource, string methodSource, Exception innerException, string remoteCommand)
        {
            // Only zero counts as success; negative codes throw just like positive ones.
            if (errorCode != 0)
            {
                // A null, empty or whitespace command is passed on as given, and the shorter
                // overloads pass an empty string; otherwise it is prefixed, so "XYZ" becomes
                // "Remote command = XYZ".
                if (!string.IsNullOrWhiteSpace(remoteCommand))
                {
                    remoteCommand = "Remote command = " + remoteCommand;
                }
                throw new CMP300Exception(errorCode, objectSource, methodSource, innerException, remoteCommand);
            }
        }
    }
}
