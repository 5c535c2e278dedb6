namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// A shmoo parameter swept by a fixed increment between its minimum and maximum.
    /// </summary>
    public interface IShmooIncrementParameter
    {
    }
}
