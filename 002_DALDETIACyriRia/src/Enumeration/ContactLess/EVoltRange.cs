/*
 * Analog input voltage ranges; each numeric value gives the range in mV, as the VoltRangeTcl3
 * alias names state, with 1 for automatic.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Analog in voltage range.
    /// </summary>
    public enum EVoltRange
    {
        RangeAuto = 1,
        Range500 = 500,
        Range1000 = 1000,
        Range2000 = 2000,
        Range5000 = 5000,
        Range10000 = 10000,
        VoltRangeAuto = RangeAuto,
        VoltRangeTcl3_500mV = Range500,
        VoltRangeTcl3_1000mV = Range1000,
        VoltRangeTcl3_2000mV = Range2000,
        VoltRangeTcl3_5000mV = Range5000,
        VoltRangeTcl3_10000mV = Range10000,
        eHighVoltage = Range10000,
        /// <summary>
        /// Range1 is 10001, a value of its own next to Range10000.
        /// </summary>
        Range1 = 10001
    }
}
