/*
 * Names the cable compensation methods, each value with a display text from EnumDisplayName, and
 * adds many alias names that map onto just four underlying values: 0 unavailable, 1 normal, 2
 * RX/TX loop and 3 RX/TX open.
 */
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Cable compensation mode.
    /// </summary>
    public enum EClCableCompensationMethod
    {
        /// <summary>
        /// Unavailable is 0, so a default-initialised field of this type reads as no compensation.
        /// </summary>
        [EnumDisplayName("The Cable compensation is not available")]
        Unavailable = 0,
        [EnumDisplayName("Normal method (Init, use Open, 50 Ohms, Short Circuit impedances, Save)")]
        Normal = 1,
        [EnumDisplayName("Loop using the Cable which will be used for measurement between TX and RX entries")]
        RxTxLoop = 2,
        /// <summary>
        /// RxTxOpen (3) is the only method with no alias below.
        /// </summary>
        [EnumDisplayName("The cable is connected to the RX/TX SMB on one side, and nothing is connected on the other side")]
        RxTxOpen = 3,
        /// <summary>
        /// From here on every member is an alias, and each repeats the display text of the member
        /// it equals, so both names of a value show the same text. Because several names share one
        /// value, ToString on such a value may return any of them, so compare values, not names.
        /// </summary>
        [EnumDisplayName("Loop using the Cable which will be used for measurement between TX and RX entries")]
        System = RxTxLoop,
        [EnumDisplayName("Normal method (Init, use Open, 50 Ohms, Short Circuit impedances, Save)")]
        Additive = Normal,
        [EnumDisplayName("The Cable compensation is not available")]
        NoCompensation = Unavailable,
        [EnumDisplayName("The Cable compensation is not available")]
        eClNone = Unavailable,
        [EnumDisplayName("Loop using the Cable which will be used for measurement between TX and RX entries")]
        CableCompensationAutomatic = RxTxLoop,
        [EnumDisplayName("The Cable compensation is not available")]
        CableCompensationNone = Unavailable,
        [EnumDisplayName("Normal method (Init, use Open, 50 Ohms, Short Circuit impedances, Save)")]
        CallibrationCd = Normal,
        [EnumDisplayName("The Cable compensation is not available")]
        LegacyNotSupported = Unavailable,
        [EnumDisplayName("Loop using the Cable which will be used for measurement between TX and RX entries")]
        BasedOnRealCable = RxTxLoop,
        [EnumDisplayName("Normal method (Init, use Open, 50 Ohms, Short Circuit impedances, Save)")]
        BasedOnInternalReference = Normal,
        [EnumDisplayName("The Cable compensation is not available")]
        Noone = Unavailable,
        [EnumDisplayName("Loop using the Cable which will be used for measurement between TX and RX entries")]
        RxTx = RxTxLoop,
        [EnumDisplayName("Normal method (Init, use Open, 50 Ohms, Short Circuit impedances, Save)")]
        Generic = Normal,
    }
}
