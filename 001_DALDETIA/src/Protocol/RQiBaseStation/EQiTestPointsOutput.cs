/*
 * Two test point outputs, Out 1 and Out 2, numbered from 0 and stored as uint.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiTestPointsOutput : uint
    {
        [EnumDisplayName("Out 1")]
        TpOut1 = 0,

        [EnumDisplayName("Out 2")]
        TpOut2 = 1
    }
}
