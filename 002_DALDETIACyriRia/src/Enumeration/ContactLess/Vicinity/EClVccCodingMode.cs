namespace DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity
{
    /// <summary>
    /// Vicinity coding mode.
    /// </summary>
    public enum EClVccCodingMode
    {
        /// <summary>
        /// Numbering starts at 1: 1 out of 4 is 1, and 1 out of 256 is 2.
        /// </summary>
        OneOutOf4 = 1,
        OneOutOf256,
        Fast = OneOutOf4
    }
}
