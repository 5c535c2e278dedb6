namespace DALDETIA.Tools
{
    /// <summary>
    /// EMD handling choice of a contactless coupler; the values are the bool-to-int conversion the
    /// device setting uses (0 off, 1 on).
    /// </summary>
    public enum MPEmdHandlingMode
    {
        Disabled = 0,
        Enabled = 1
    }
}
