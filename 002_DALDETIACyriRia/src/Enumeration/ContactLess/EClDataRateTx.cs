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
        /// The value is the Tx rate in kbit/s, with the same codes as EClDataRateRx but no zero
        /// entry, so an unset field here is not a valid member.
        /// </summary>
        [EnumDisplayName("106 kbit/s (fc/128)")]
        TX_106KB = 106,
        [EnumDisplayName("212 kbit/s (fc/64)")]
        TX_212KB = 212,
        [EnumDisplayName("424 kbit/s (fc/32)")]
        TX_424KB = 424,
        /// <summary>
        /// 847.5 kbit/s rounds to 848.
        /// </summary>
        [EnumDisplayName("847.5 kbit/s (fc/16)")]
        TX_848KB = 848,
        [EnumDisplayName("1695 kbit/s (fc/8)")]
        TX_1695KB = 1695,
        [EnumDisplayName("3390 kbit/s (fc/4)")]
        TX_3390KB = 3390,
        [EnumDisplayName("6780 kbit/s (fc/2)")]
        TX_6780KB = 6780
    }
}
