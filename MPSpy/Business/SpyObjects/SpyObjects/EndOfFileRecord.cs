namespace MPSpy.Business.SpyObjects.SpyObjects
{
    /// <summary>
    /// Last record of a spy log.
    /// </summary>
    public class EndOfFileRecord : AbstractSpyRecord
    {
    }
}
