namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Resonance frequency test mode.
    /// </summary>
    public enum EClResonanceFrequencyTestMode
    {
        /// <summary>
        /// Measure is zero, so it is the default; SetUp is 1.
        /// </summary>
        Measure = 0,
        SetUp
    }
}
