/*
 * Gives reader-to-card data rates as integer kbit/s values with display texts, with
 * component-model string conversion through EnumTypeConverter. Seven base rates from 106 to 6780
 * are followed by alias names.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Data rate in kbits/s for Reader -> PICC (Tx).
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EClDataRateTx
    {
        /// <summary>
        /// Each value equals its rate, for example 424 for fc/32. Unlike the receive enum there is
        /// no member with value 0, so an unset field of this type holds 0, which matches no name.
        /// </summary>
        [EnumDisplayName("106 kbit/s (fc/128)")]
        TX_106KB = 106,
        [EnumDisplayName("212 kbit/s (fc/64)")]
        TX_212KB = 212,
        [EnumDisplayName("424 kbit/s (fc/32)")]
        TX_424KB = 424,
        /// <summary>
        /// 847.5 kbit/s is kept as 848 since enum values are whole numbers.
        /// </summary>
        [EnumDisplayName("847.5 kbit/s (fc/16)")]
        TX_848KB = 848,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        TX_1695KB = 1695,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        TX_3390KB = 3390,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        TX_6780KB = 6780,
        /// <summary>
        /// Every member below aliases one base rate and carries the same display text. Since names
        /// share values, ToString may give any of them, so compare values.
        /// </summary>
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        EClDataRateTxTRANSCEIVE_VHBR_848KB_1695 = TX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        EClDataRateTxTRANSCEIVE_VHBR_848KB_3390 = TX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        EClDataRateTxTRANSCEIVE_VHBR_848KB_6780 = TX_6780KB,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        DataRateTx1695 = TX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        DataRateTx3390 = TX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        DataRateTx6780 = TX_6780KB,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        ClDataRateTx1695 = TX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        ClDataRateTx3390 = TX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        ClDataRateTx6780 = TX_6780KB,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        Cl1695Kbit = TX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        Cl3390Kbit = TX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        Cl6780Kbit = TX_6780KB,
        [EnumDisplayName("106 kbit/s (fc/128)")]
        DATA_RATE_TX_106 = TX_106KB,
        [EnumDisplayName("212 kbit/s (fc/64)")]
        DATA_RATE_TX_212 = TX_212KB,
        [EnumDisplayName("424 kbit/s (fc/32)")]
        DATA_RATE_TX_424 = TX_424KB,
        [EnumDisplayName("847.5 kbit/s (fc/16)")]
        DATA_RATE_TX_848 = TX_848KB,
        /// <summary>
        /// EN_CL_106_KBPS and the RF_*_KBIT_S names cover the full range from 106 to 6780, while
        /// the DATA_RATE_TX names stop at 848.
        /// </summary>
        [EnumDisplayName("106 kbit/s (fc/128)")]
        EN_CL_106_KBPS = TX_106KB,
        [EnumDisplayName("106 kbit/s (fc/128)")]
        RF_106_KBIT_S = TX_106KB,
        [EnumDisplayName("212 kbit/s (fc/64)")]
        RF_212_KBIT_S = TX_212KB,
        [EnumDisplayName("424 kbit/s (fc/32)")]
        RF_424_KBIT_S = TX_424KB,
        [EnumDisplayName("847.5 kbit/s (fc/16)")]
        RF_848_KBIT_S = TX_848KB,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        RF_1695_KBIT_S = TX_1695KB,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        RF_3390_KBIT_S = TX_3390KB,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        RF_6780_KBIT_S = TX_6780KB,
    }
}
