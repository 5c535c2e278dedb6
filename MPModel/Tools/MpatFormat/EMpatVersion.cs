namespace MPModel.Tools.MpatFormat
{
    /// <summary>
    /// Versions of the signal file format written by <see cref="MpatWriter"/>.
    /// </summary>
    public enum EMpatVersion
    {
        V2 = 2
    }
}
