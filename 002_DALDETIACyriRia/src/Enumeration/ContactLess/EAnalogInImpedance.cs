namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Analog in impedance.
    /// </summary>
    public enum EAnalogInImpedance
    {
        /// <summary>
        /// The numeric value is the impedance in ohms, so it can be passed on as a number.
        /// </summary>
        INPUT_IMPEDANCE_1M = 1000000, /// 1 Mohms
        INPUT_IMPEDANCE_50 = 50, /// 50 ohms
        Ohm1M = INPUT_IMPEDANCE_1M,
        UltraLow50 = INPUT_IMPEDANCE_50,
        High = INPUT_IMPEDANCE_1M
    }
}
