/*
 * Qi power transfer phases from Ping to Power Transfer, numbered from 1 rather than 0;
 * ExitAfterPhase takes one of these.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiPowerTransferPhase : byte
    {
        [EnumDisplayName("Ping")]
        Ping = 0x01,

        [EnumDisplayName("Identification and Configuration")]
        IdentCfg = 0x02,

        [EnumDisplayName("Negotiation")]
        Negotiation = 0x03,

        [EnumDisplayName("Power Transfer")]
        PowerTransfer = 0x04,
    }
}
