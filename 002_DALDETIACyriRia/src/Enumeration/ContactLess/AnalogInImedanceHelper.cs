using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Provides helper method to retrieve the readable version of impedance.
    /// </summary>
    public static class AnalogInImedanceHelper
    {
        /// <summary>
        /// Returns the readable version of impedance.
        /// </summary>
        /// <param name="impedance">The impedance.</param>
        /// <returns>The readable version of impedance.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">impedance</exception>
        public static string GetName(this EAnalogInImpedance impedance)
        {
            // Maps each input impedance to a label that uses the ohm sign; any other value throws.
            switch (impedance)
            {
                case EAnalogInImpedance.INPUT_IMPEDANCE_50:
                    return "50 Ω";
                case EAnalogInImpedance.INPUT_IMPEDANCE_1M:
                    return "1 MΩ";
            }

            // Reached for values outside the two listed members, for example an integer cast to
            // the enum.
            throw new ArgumentOutOfRangeException("impedance");
        }
    }
}
