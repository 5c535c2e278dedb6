/*
 * Minimum, target or maximum modulation frequency, numbered 0 to 2 and stored as a byte;
 * FrequencyModulationTarget uses it.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiModFrequencyTarget : byte
    {
        [EnumDisplayName("Minimum Modulation Frequency")]
        Minimum = 0,

        [EnumDisplayName("Target Modulation Frequency")]
        Target = 1,

        [EnumDisplayName("Maximum Modulation Frequency")]
        Maximum = 2
    }
}
