using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Provides helper method to retrieve the readable version of EVoltRange.
    /// </summary>
    public static class VoltRangeHelper
    {
        /// <summary>
        /// Returns the readable version of EVoltRange.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <returns>The readable version of EVoltRange.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">range</exception>
        public static string GetName(this EVoltRange range)
        {
            // The labels switch from mV to V at 1000 mV, for example Range2000 gives "2 V".
            switch (range)
            {
                case EVoltRange.RangeAuto:
                    return "Auto";
                case EVoltRange.Range500:
                    return "500 mV";
                case EVoltRange.Range1000:
                    return "1 V";
                case EVoltRange.Range2000:
                    return "2 V";
                case EVoltRange.Range5000:
                    return "5 V";
                case EVoltRange.Range10000:
                    return "10 V";
            }
            throw new ArgumentOutOfRangeException("range");
        }
    }
}
