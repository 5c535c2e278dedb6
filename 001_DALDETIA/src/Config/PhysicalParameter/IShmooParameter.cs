namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// A physical parameter a shmoo test can sweep.
    /// </summary>
    public interface IShmooParameter
    {
    }
}
