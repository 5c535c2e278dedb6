/*
 * Selects TPT#1, TPT#2 or TPT#MP1 by values 0 to 2; IRQiBaseStation uses it for TPT and inductance
 * calls.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiTPT : uint
    {
        [EnumDisplayName("TPT#1")]
        TPT1 = 0,

        [EnumDisplayName("TPT#2")]
        TPT2 = 1,

        [EnumDisplayName("TPT#MP1")]
        TPTMP1 = 2
    }
}
