namespace DALDETIA.CyriRia
{
    using DALDETIA.Tools;
    using System;

    public static class CErrorManager
    {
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
            // Zero means success and returns silently. Any other code always throws a
            // CMP300Exception carrying the source names.
            if (errorCode != 0)
            {
                // The prefix is added only when a command was supplied, so an empty or whitespace
                // command passes through unchanged.
                if (!string.IsNullOrWhiteSpace(remoteCommand))
                {
                    remoteCommand = "Remote command = " + remoteCommand;
                }
                throw new CMP300Exception(errorCode, objectSource, methodSource, innerException, remoteCommand);
            }
        }
    }
}
