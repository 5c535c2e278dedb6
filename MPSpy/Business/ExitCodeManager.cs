using MPSpy.Business.SpyObjects;

namespace MPSpy.Business
{
    /// <summary>
    /// Texts of the spy helper exit codes.
    /// </summary>
    public static class ExitCodeManager
    {
        /// <summary>
        /// Text shown for an exit code of the spy helper.
        /// </summary>
        public static string GetErrorMessage(SpyExitCode exitCode)
        {
            switch (exitCode)
            {
                case SpyExitCode.Success:
                    return "The spy process ended normally.";
                default:
                    return "The spy process ended on an error.";
            }
        }
    }
}
