namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// A shmoo parameter swept over a list of values.
    /// </summary>
    public interface IShmooEmurableParameter
    {
    }
}
