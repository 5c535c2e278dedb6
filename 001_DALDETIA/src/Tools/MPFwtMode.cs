namespace DALDETIA.Tools
{
    /// <summary>
    /// Frame waiting time mode of a contactless coupler: computed as ISO 14443 defines it, or a
    /// fixed value. Same values as <see cref="DALDETIA.Config.PhysicalParameter.EFwtMode"/>.
    /// </summary>
    public enum MPFwtMode
    {
        Mode_Iso_14443 = 0,
        Mode_Fixed = 1
    }
}
