/*
 * Lists the units a timeout value can be expressed in, each with a display label.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol
{
    //===================================================================
    /// <summary>
    /// U16 value defining, for a timeout, the measurement unit.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EUnit
    {
        /// <summary>
        /// Zero, so an unset EUnit field reads as Unknown.
        /// </summary>
        [EnumDisplayName("Unknown")]
        Unknown = 0,
        [EnumDisplayName("s")]
        s = 1,
        [EnumDisplayName("ms")]
        ms = 2,
        /// <summary>
        /// The identifier stays ASCII, while the label carries the µ sign.
        /// </summary>
        [EnumDisplayName("µs")]
        us = 3,
        [EnumDisplayName("ns")]
        ns = 4,
        [EnumDisplayName("%")]
        percent = 5,
        [EnumDisplayName("Clock Cycles")]
        clock = 6,
        [EnumDisplayName("‰")]
        perthousand = 7,
    }
}
