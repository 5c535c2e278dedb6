/*
 * Adds a Name extension that turns each listed EClDataRateTx member into a rate string with its
 * carrier divisor, such as "424 kbit/s (fc/32)".
 */
using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public static class EClDataRateTxExtensions
    {
        public static string Name(this EClDataRateTx value)
        {
            switch (value)
            {
                case EClDataRateTx.TX_106KB: return "106 kbit/s (fc/128)";
                case EClDataRateTx.TX_212KB: return "212 kbit/s (fc/64)";
                case EClDataRateTx.TX_424KB: return "424 kbit/s (fc/32)";
                case EClDataRateTx.TX_848KB: return "847.5 kbit/s (fc/16)";
                case EClDataRateTx.TX_1695KB: return "1695 kbit/s (fc/8)";
                case EClDataRateTx.TX_3390KB: return "3390 kbit/s (fc/4)";
                case EClDataRateTx.TX_6780KB: return "6780 kbit/s (fc/2)";
                // There is no NotApplicable case for the transmit rate, so any value not listed
                // throws ArgumentOutOfRangeException.
                default: throw new ArgumentOutOfRangeException("value");
            }
        }
    }
}
