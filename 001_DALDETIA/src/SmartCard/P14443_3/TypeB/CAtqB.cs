using System;

namespace DALDETIA.SmartCard.P14443_3.TypeB
{
    /// <summary>
    /// Answer To reQuest of Type B (ISO 14443-3 §7.9): 50h, PUPI (4 bytes), application data
    /// (4 bytes), protocol info (3 or 4 bytes).
    /// </summary>
    public class CAtqB : CFrame
    {
        /// <summary>Position and size of the PUPI in the ATQB.</summary>
        private const int PUPI_OFFSET = 1;
        private const int PUPI_LENGTH = 4;

        /// <summary>
        /// Builds the ATQB from the bytes the card answered; null gives an empty ATQB.
        /// </summary>
        /// <param name="atqb">ATQB bytes, starting with 50h.</param>
        public CAtqB(byte[] atqb)
        {
            if (atqb != null)
            {
                WriteData(0, atqb, atqb.Length);
            }
        }

        /// <summary>
        /// Returns the Pseudo-Unique PICC Identifier, bytes 2 to 5 of the ATQB.
        /// </summary>
        public byte[] GetPUPI()
        {
            if (NBBytes < PUPI_OFFSET + PUPI_LENGTH)
            {
                throw new InvalidOperationException("The ATQB holds no PUPI (" + NBBytes + " bytes)");
            }
            return ReadData(PUPI_OFFSET, PUPI_LENGTH);
        }
    }
}
