/*
 * Converts the general EUnit values into the contactless EClUnit enum and into display text. Both
 * methods map case by case and throw for any value without a case.
 */
using System;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Protocol
{
    public static class UnitConverter
    {
        #region Public Static Methods

        /// <summary>
        /// Only ns, us, ms and clock have contactless equivalents. Seconds, percent, per-thousand
        /// and Unknown reach the default and throw ArgumentException.
        /// </summary>
        public static EClUnit GetClUnit(EUnit unit)
        {
            switch (unit)
            {
                case EUnit.ns:
                    return EClUnit.NS;
                case EUnit.ms:
                    return EClUnit.MS;
                case EUnit.us:
                    return EClUnit.US;
                case EUnit.clock:
                    return EClUnit.CLOCK;
                default:
                    throw new ArgumentException("The unit " + unit + "is not convertible to EClUnit", "unit");
            }
        }

        /// <summary>
        /// Extension method giving a display label, e.g. clock gives "Clock cycles" and us gives
        /// "µs". Any value without a case throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetName(this EUnit unit)
        {
            switch (unit)
            {
                case EUnit.Unknown:
                    return "Unknown";
                case EUnit.s:
                    return "s";
                case EUnit.ms:
                    return "ms";
                case EUnit.us:
                    return "µs";
                case EUnit.ns:
                    return "ns";
                case EUnit.percent:
                    return "%";
                case EUnit.clock:
                    return "Clock cycles";
                case EUnit.perthousand:
                    return "‰";
                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }
        #endregion
    }
}
