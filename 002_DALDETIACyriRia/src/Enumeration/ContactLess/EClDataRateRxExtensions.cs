/*
 * Adds two display extensions for EClDataRateRx: Name for general display and
 * NameToDisplayInScript for script output. Both return the rate with its carrier divisor, e.g.
 * "212 kbit/s (fc/64)", and differ only for NotApplicable.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public static class EClDataRateRxExtensions
    {
        public static string Name(this EClDataRateRx value)
        {
            switch (value)
            {
                // NotApplicable appears as "N/A" here but as "No changes" in
                // NameToDisplayInScript.
                case EClDataRateRx.NotApplicable: return "N/A";
                case EClDataRateRx.RX_106KB: return "106 kbit/s (fc/128)";
                case EClDataRateRx.RX_212KB: return "212 kbit/s (fc/64)";
                case EClDataRateRx.RX_424KB: return "424 kbit/s (fc/32)";
                case EClDataRateRx.RX_848KB: return "847.5 kbit/s (fc/16)";
                case EClDataRateRx.RX_1695KB: return "1695 kbit/s (fc/8)";
                case EClDataRateRx.RX_3390KB: return "3390 kbit/s (fc/4)";
                case EClDataRateRx.RX_6780KB: return "6780 kbit/s (fc/2)";
                // Values outside the listed members throw ArgumentOutOfRangeException rather than
                // returning text.
                default: throw new ArgumentOutOfRangeException("value");
            }
        }

        public static string NameToDisplayInScript(this EClDataRateRx value)
        {
            switch (value)
            {
                // In script output an absent receive rate means the current setting is kept, shown
                // as "No changes".
                case EClDataRateRx.NotApplicable: return "No changes";
                case EClDataRateRx.RX_106KB: return "106 kbit/s (fc/128)";
                case EClDataRateRx.RX_212KB: return "212 kbit/s (fc/64)";
                case EClDataRateRx.RX_424KB: return "424 kbit/s (fc/32)";
                case EClDataRateRx.RX_848KB: return "847.5 kbit/s (fc/16)";
                case EClDataRateRx.RX_1695KB: return "1695 kbit/s (fc/8)";
                case EClDataRateRx.RX_3390KB: return "3390 kbit/s (fc/4)";
                case EClDataRateRx.RX_6780KB: return "6780 kbit/s (fc/2)";
                default: throw new ArgumentOutOfRangeException("value");
            }
        }
    }
}
