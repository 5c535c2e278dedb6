/*
 * Time units for delay values, with display texts, string conversion through EnumTypeConverter,
 * and upper-case and alternate alias names.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Common time unit for delay values.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EClUnit
    {
        /// <summary>
        /// The numbers do not follow unit size (ns 4, µs 3, ms 2, clock cycles 6), so compare units
        /// by name, not by value.
        /// </summary>
        [EnumDisplayName("ns")]
        ns = 4,
        [EnumDisplayName("µs")]
        us = 3,
        [EnumDisplayName("ms")]
        ms = 2,
        [EnumDisplayName("Clock Cycles")]
        carrier = 6,
        [EnumDisplayName("ns")]
        NS = ns,
        [EnumDisplayName("µs")]
        US = us,
        [EnumDisplayName("µs")]
        mus = us,
        [EnumDisplayName("ms")]
        MS = ms,
        [EnumDisplayName("Clock Cycles")]
        CLOCK = carrier,
        [EnumDisplayName("128 Clock Cycles")]
        UNIT_128_CARRIERS = 7,
    }
}
