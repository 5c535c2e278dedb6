/*
 * Two choices, Simple (0) and Synchro (1), stored as a byte and shown by display name.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiIdemodulatorType : byte
    {
        [EnumDisplayName("Simple")]
        Simple = 0,

        [EnumDisplayName("Synchronous")]
        Synchro = 1
    }
}
