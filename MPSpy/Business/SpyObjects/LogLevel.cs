namespace MPSpy.Business.SpyObjects
{
    /// <summary>
    /// Trace level of the spy helper process, from the most verbose to errors only; given to the
    /// helper by name.
    /// </summary>
    public enum LogLevel
    {
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Fatal = 5
    }
}
