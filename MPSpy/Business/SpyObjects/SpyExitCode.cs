namespace MPSpy.Business.SpyObjects
{
    /// <summary>
    /// Exit codes of the spy helper process.
    /// </summary>
    public enum SpyExitCode
    {
        /// <summary>The helper ended normally.</summary>
        Success = 0,

        /// <summary>The helper ended on an error.</summary>
        OtherErrorCode = 1
    }
}
