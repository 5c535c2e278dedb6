/*
 * Gives display text for each ESpiParameter and builds a list of the six parameters in a fixed
 * order. Name's cases and the list are written separately, so a new enum member has to be added to
 * both. Name throws for any member it lacks.
 */
using System;
using System.Collections.Generic;

namespace DALDETIA.CyriRia.Enumeration
{
    public static class SpiParameter
    {
        /// <summary>
        /// Returns the value of the enumerator.
        /// </summary>
        /// <param name="parameter">ESpiParameter</param>
        /// <returns>Value in string of the enumerator</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">SPI parameter</exception>
        public static string Name(this ESpiParameter parameter)
        {
            switch (parameter)
            {
                case ESpiParameter.Convention:
                    return "Convention";
                case ESpiParameter.Rx_Timeout:
                    return "Reception timeout";
                case ESpiParameter.Tx_Timeout:
                    return "Transmission timeout";
                case ESpiParameter.CPOL:
                    return "Polarity of the signal SCLK";
                case ESpiParameter.CPHA:
                    return "Clock edge";
                case ESpiParameter.Frequency:
                    return "Frequency";
            }

            // The exception's parameter name is the text "SPI parameter", not the argument name.
            throw new ArgumentOutOfRangeException("SPI parameter");
        }

        /// <summary>
        /// Returns a list of all the ESpiParameter enumerator.
        /// </summary>
        /// <returns>List of ESpiParameter</returns>
        public static List<ESpiParameter> GetAllESpiParameter()
        {
            // A new list is built on each call, so a caller can reorder or edit it without
            // affecting later calls. Every entry has a case in Name, so mapping the list through
            // Name does not throw.
            return new List<ESpiParameter>()
                {
                    ESpiParameter.Convention,
                    ESpiParameter.Rx_Timeout,
                    ESpiParameter.Tx_Timeout,
                    ESpiParameter.CPOL,
                    ESpiParameter.CPHA,
                    ESpiParameter.Frequency
                };
        }
    }
}
