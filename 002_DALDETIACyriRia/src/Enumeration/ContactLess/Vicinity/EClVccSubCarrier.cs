namespace DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity
{
    /// <summary>
    /// Vicinity sub carrier.
    /// </summary>
    public enum EClVccSubCarrier
    {
        /// <summary>
        /// The value is the number of subcarriers, 1 or 2.
        /// </summary>
        One = 1,
        Two,
        Dual = Two,
        SubCarrierAlone = One
    }
}
