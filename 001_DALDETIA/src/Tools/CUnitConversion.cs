using System;

namespace DALDETIA.Tools
{
    /// <summary>
    /// Conversions between a voltage in millivolts and a percentage of Vcc.
    /// </summary>
    public static class CUnitConversion
    {
        #region Public Static Methods

        /// <summary>
        /// Converts a percentage of Vcc into millivolts, rounded to the nearest millivolt: 30 % of
        /// 5000 mV is 1500 mV.
        /// </summary>
        /// <param name="percent">Percentage of Vcc.</param>
        /// <param name="vcc">Vcc in millivolts.</param>
        public static int ToAbsolute(int percent, int vcc)
        {
            return (int)Math.Round(percent * (double)vcc / 100.0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Converts millivolts into a percentage of Vcc, rounded to the nearest percent: 1500 mV of
        /// 5000 mV is 30 %. The caller makes sure vcc is not 0.
        /// </summary>
        /// <param name="value">Voltage in millivolts.</param>
        /// <param name="vcc">Vcc in millivolts.</param>
        public static int ToPercent(int value, int vcc)
        {
            return (int)Math.Round(value * 100.0 / vcc, MidpointRounding.AwayFromZero);
        }

        #endregion
    }
}
