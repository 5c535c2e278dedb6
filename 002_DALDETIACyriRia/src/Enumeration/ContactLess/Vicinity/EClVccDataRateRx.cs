namespace DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity
{
    /// <summary>
    /// Vicinity type of data rate.
    /// </summary>
    public enum EClVccDataRateRx
    {
        /// <summary>
        /// Values are indexes from 0 to 3, not rates; only the comments give the frequencies.
        /// </summary>
        Low = 0,  //565.1171875 kHz = fc/32
        High,     //1.8847656 MHz  = fc/8
        HighX2,   //3.7695313 MHz  = fc/4
        HighX4,    //7.5390625 MHz  = fc/2
        HighSpeed = High,
        Right6Of256 = 4
    }
}
