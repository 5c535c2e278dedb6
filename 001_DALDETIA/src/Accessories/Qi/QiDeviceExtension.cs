/*
 * Converts between EQiDevice values, their part-number strings and their display names. Only
 * TprConnectionUnit and TptConnectionUnit are handled; any other enum value, or an unknown part
 * number, throws ArgumentOutOfRangeException.
 */
using System;

namespace DALDETIA.Accessories.Qi
{
    public static class QiDeviceExtension
    {
        /// <summary>
        /// QiDevicePartNumber returns these strings and GetDeviceFromPartNumber matches them back,
        /// so the two methods are inverses for both devices.
        /// </summary>
        private const string PnTpr = "2543";
        private const string PnTpt = "2545";

        public static string QiDevicePartNumber(this EQiDevice device)
        {
            switch (device)
            {
                case EQiDevice.TprConnectionUnit:
                    return PnTpr;
                case EQiDevice.TptConnectionUnit:
                    return PnTpt;
                default:
                    throw new ArgumentOutOfRangeException("device", device, null);
            }
        }
        /// <summary>
        /// Builds on SmallName, so TprConnectionUnit gives "TPR Connection Unit (Tx Tester)".
        /// </summary>
        public static string Name(this EQiDevice device)
        {
            switch (device)
            {
                case EQiDevice.TprConnectionUnit:
                    return device.SmallName() + " (Tx Tester)";
                case EQiDevice.TptConnectionUnit:
                    return device.SmallName() + " (Rx Tester)";
                default:
                    throw new ArgumentOutOfRangeException("device", device, null);
            }
        }

        public static string SmallName(this EQiDevice device)
        {
            switch (device)
            {
                case EQiDevice.TprConnectionUnit:
                    return "TPR Connection Unit";
                case EQiDevice.TptConnectionUnit:
                    return "TPT Connection Unit";
                default:
                    throw new ArgumentOutOfRangeException("device", device, null);
            }
        }

        /// <summary>
        /// The comparison is exact and ordinal, so " 2545" or null throws instead of resolving.
        /// </summary>
        public static EQiDevice GetDeviceFromPartNumber(string pn)
        {
            if (PnTpt.Equals(pn))
            {
                return EQiDevice.TptConnectionUnit;
            }
            if (PnTpr.Equals(pn))
            {
                return EQiDevice.TprConnectionUnit;
            }

            throw new ArgumentOutOfRangeException("pn", pn, null);
        }
    }
}
