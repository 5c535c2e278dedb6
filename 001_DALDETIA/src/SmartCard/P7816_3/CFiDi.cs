namespace DALDETIA.SmartCard.P7816_3
{
    /// <summary>
    /// Clock rate conversion integer FI and baud rate adjustment integer DI, coded as in TA1 of
    /// the ATR and in PPS1 (ISO 7816-3 §8.3, §9.2): FI in the high nibble, DI in the low one.
    /// </summary>
    public class CFiDi
    {
        /// <summary>The coded byte.</summary>
        private readonly byte m_value;

        /// <summary>
        /// Builds the pair from its coded byte.
        /// </summary>
        /// <param name="value">FI in bits 8..5, DI in bits 4..1.</param>
        public CFiDi(byte value)
        {
            m_value = value;
        }

        /// <summary>
        /// Returns the pair coded as a TA1 / PPS1 byte.
        /// </summary>
        public byte GetAtrByte()
        {
            return m_value;
        }
    }
}
