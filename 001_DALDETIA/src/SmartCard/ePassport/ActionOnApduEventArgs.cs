using System;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Raised before an APDU of a protection protocol or of a file reading is sent.
    /// </summary>
    public class ActionOnApduEventArgs : EventArgs
    {
        /// <summary>
        /// Builds the event data.
        /// </summary>
        /// <param name="apduIndex">Rank of the APDU in the sequence, from 1.</param>
        public ActionOnApduEventArgs(int apduIndex)
        {
            ApduIndex = apduIndex;
        }

        /// <summary>Gets the rank of the APDU in the sequence.</summary>
        public int ApduIndex { get; private set; }
    }
}
