/*
 * Reply choices for ReplaceReplyType2: Custom is 0, while Ident and Capab hold 0x30 and 0x31
 * rather than small indices.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiType2ReplacementReply : uint
    {
        [EnumDisplayName("Custom")]
        Custom = 0,

        [EnumDisplayName("Tx Identification")]
        Ident = 0x30,

        [EnumDisplayName("Tx Capability")]
        Capab = 0x31
    }
}
