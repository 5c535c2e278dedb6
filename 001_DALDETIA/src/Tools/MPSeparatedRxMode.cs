namespace DALDETIA.Tools
{
    /// <summary>
    /// Separated receive channel choice of a contactless coupler. Same values as
    /// <see cref="DALDETIA.Config.PhysicalParameter.ESeparatedRxMode"/>: numbering starts at 1.
    /// </summary>
    public enum MPSeparatedRxMode
    {
        Deactivated = 1,
        Activated = 2
    }
}
