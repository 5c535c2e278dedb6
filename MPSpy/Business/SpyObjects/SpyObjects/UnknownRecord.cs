namespace MPSpy.Business.SpyObjects.SpyObjects
{
    /// <summary>
    /// Record of a type this library does not know; it is written to the log unchanged.
    /// </summary>
    public class UnknownRecord : AbstractSpyRecord
    {
    }
}
