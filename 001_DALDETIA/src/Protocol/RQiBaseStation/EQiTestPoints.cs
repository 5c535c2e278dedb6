/*
 * Names test points TP1 to TP8 on inverter, primary coil and demodulator signals. Each value
 * equals its TP number, and 0 means no test point.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiTestPoints : uint
    {
        /// <summary>
        /// Zero is None, so a default-initialised value selects no test point.
        /// </summary>
        [EnumDisplayName("No Test Point")]
        None = 0,

        [EnumDisplayName("Inverter Voltage Rail (TP1)")]
        Tp1 = 1,

        [EnumDisplayName("Inverter Current Rail (TP2)")]
        Tp2 = 2,

        [EnumDisplayName("Primary Coil Voltage (TP3)")]
        Tp3 = 3,

        [EnumDisplayName("Voltage Demod (TP4)")]
        Tp4 = 4,

        [EnumDisplayName("Primary Coil Current (TP5)")]
        Tp5 = 5,

        [EnumDisplayName("Current Demod1 (TP6)")]
        Tp6 = 6,

        [EnumDisplayName("Current Demod2 (TP7)")]
        Tp7 = 7,

        [EnumDisplayName("Inverter Switch Node (TP8)")]
        Tp8 = 8
    }
}
