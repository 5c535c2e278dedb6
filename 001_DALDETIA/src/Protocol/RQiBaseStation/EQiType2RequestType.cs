/*
 * Request kinds Custom, Ident and Capab numbered 0 to 2, unlike the reply enum whose Ident and
 * Capab use 0x30 and 0x31.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiType2RequestType : uint
    {
        [EnumDisplayName("Custom Request")]
        Custom = 0,

        [EnumDisplayName("Request Tx Ident")]
        Ident = 1,

        [EnumDisplayName("Request Tx Capab")]
        Capab = 2
    }
}
