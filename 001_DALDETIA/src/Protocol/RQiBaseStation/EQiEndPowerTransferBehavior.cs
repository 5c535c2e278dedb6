using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    /// <summary>
    /// Values are set explicitly, so members can be reordered without changing their numbers.
    /// Default is 0, which is also what an uninitialised field of this type holds.
    /// </summary>
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiEndPowerTransferBehavior : byte
    {
        /// <summary>
        /// Default behaviour : when Tterminate is expired, BaseStation reverted to selection phase
        /// </summary>
        [EnumDisplayName("Default behavior")]
        Default = 0,

        /// <summary>
        /// When Tterminate is expired, BaseStation ignore it
        /// </summary>
        [EnumDisplayName("Ignore packet")]
        Ignore = 1,

        /// <summary>
        /// When Tterminate is expired, BaseStation always exit to selection phase
        /// </summary>
        [EnumDisplayName("Always revert to selection phase after Tterminate")]
        AlwaysExit = 2,

        /// <summary>
        /// When Tterminate is expired, BaseStation only exit to Backwards phase (Digipong, Ident/Config, Nego)
        /// </summary>
        [EnumDisplayName("Revert to Identification/Negotiation/Selection phase only")]
        OnlyJumpBackwards = 3
    }
}
