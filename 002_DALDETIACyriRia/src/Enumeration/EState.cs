namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Indicates ON or OFF.
    /// </summary>
    public enum EState
    {
        /// <summary>
        /// Off is zero, so the default value of this type is Off.
        /// </summary>
        Off = 0,
        On
    }
}
