using System;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// The card answered with a status word other than the expected one.
    /// </summary>
    [Serializable]
    public class CStatusWordException : Exception
    {
        /// <summary>
        /// Builds the exception.
        /// </summary>
        /// <param name="sw1">First status byte received.</param>
        /// <param name="sw2">Second status byte received.</param>
        /// <param name="message">Description of the failed command.</param>
        public CStatusWordException(byte sw1, byte sw2, string message)
            : base(message + " (SW = " + sw1.ToString("X2") + sw2.ToString("X2") + ")")
        {
            Sw1 = sw1;
            Sw2 = sw2;
        }

        /// <summary>Gets the first status byte received.</summary>
        public byte Sw1 { get; private set; }

        /// <summary>Gets the second status byte received.</summary>
        public byte Sw2 { get; private set; }
    }
}
