using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Provides helper methods to retrieve the readable version of ESeparatedRx.
    /// </summary>
    public static class SeparatedRxHelper
    {
        /// <summary>
        /// Returns the readable version of ESeparatedRx.
        /// </summary>
        /// <param name="separatedRx">The separated RX.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Separates RX</exception>
        public static string GetName(this ESeparatedRx separatedRx)
        {
            // Maps the receive path choice to its display label.
            switch (separatedRx)
            {
                case ESeparatedRx.Tx_Rx:
                    return "Tx/Rx";
                case ESeparatedRx.Analog_IN:
                    return "Analog IN";
            }
            // The parameter name given here does not match the argument name.
            throw new ArgumentOutOfRangeException("Separates RX");
        }
    }
}
