namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Analog in voltage range.
    /// </summary>
    public enum EVoltRange
    {
        /// <summary>
        /// RangeAuto is 1; the other values are the range numbers themselves.
        /// </summary>
        RangeAuto = 1,
        Range500 = 500,
        Range1000 = 1000,
        Range2000 = 2000,
        Range5000 = 5000,
        Range10000 = 10000
    }
}
