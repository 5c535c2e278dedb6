/*
 * Gives card-to-reader data rates as integer values in kbit/s, each with a display text. The
 * TypeConverter attribute routes component-model string conversion through EnumTypeConverter, and
 * most members are aliases of the seven rates.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Data rate in kbits/s for PICC -> Reader (Rx).
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EClDataRateRx
    {
        /// <summary>
        /// NotApplicable is 0, the default value, and marks that no receive rate is set.
        /// </summary>
        [EnumDisplayName("N/A")]
        NotApplicable = 0,
        /// <summary>
        /// Each rate uses half the carrier divider of the one before: fc/128 gives 106, fc/64 gives
        /// 212, and so on up to fc/2 for 6780, so each step roughly doubles the rate.
        /// </summary>
        [EnumDisplayName("106 kbit/s (fc/128)")]
        RX_106KB = 106,
        [EnumDisplayName("212 kbit/s (fc/64)")]
        RX_212KB = 212,
        [EnumDisplayName("424 kbit/s (fc/32)")]
        RX_424KB = 424,
        /// <summary>
        /// 847.5 kbit/s is stored as 848 because enum values are integers, so callers reading the
        /// value get 848.
        /// </summary>
        [EnumDisplayName("847.5 kbit/s (fc/16)")]
        RX_848KB = 848,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        RX_1695KB = 1695,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        RX_3390KB = 3390,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        RX_6780KB = 6780,
        /// <summary>
        /// Every member below is an alias that repeats its target's display text. Because names
        /// share values, ToString may return any of them.
        /// </summary>
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        EclDataRateRxTRANSCEIVE_VHBR_848KB_1695 = RX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        EclDataRateRxTRANSCEIVE_VHBR_848KB_3390 = RX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        EclDataRateRxTRANSCEIVE_VHBR_848KB_6780 = RX_6780KB,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        DataRateRx1695 = RX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        DataRateRx3390 = RX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        DataRateRx6780 = RX_6780KB,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        ClDataRateTx1695 = RX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        ClDataRateTx3390 = RX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        ClDataRateTx6780 = RX_6780KB,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        Cl1695Kbit = RX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        Cl3390Kbit = RX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        Cl6780Kbit = RX_6780KB,
        [EnumDisplayName("106 kbit/s (fc/128)")]
        DATA_RATE_RX_106 = RX_106KB,
        [EnumDisplayName("212 kbit/s (fc/64)")]
        DATA_RATE_RX_212 = RX_212KB,
        [EnumDisplayName("424 kbit/s (fc/32)")]
        DATA_RATE_RX_424 = RX_424KB,
        [EnumDisplayName("847.5 kbit/s (fc/16)")]
        DATA_RATE_RX_848 = RX_848KB,
        [EnumDisplayName("106 kbit/s (fc/128)")]
        RC_DATA_RATE_106 = RX_106KB,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        RC_DATA_RATE_1695 = RX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        RC_DATA_RATE_3390 = RX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        RC_DATA_RATE_6780 = RX_6780KB,
    }
}
