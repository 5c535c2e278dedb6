namespace DALDETIA.SmartCard
{
    /// <summary>
    /// A frame whose length is counted in bits, for the RF layer tests. The bytes hold the bits,
    /// the last byte being partly used when BitsNumber is not a multiple of 8.
    /// </summary>
    public class CBitsFrame : CFrame
    {
        /// <summary>Number of bits of the frame.</summary>
        private readonly int m_bitsNumber;

        /// <summary>
        /// Builds a bit frame.
        /// </summary>
        /// <param name="data">Bytes holding the bits.</param>
        /// <param name="bitsNumber">Number of bits of the frame.</param>
        public CBitsFrame(byte[] data, int bitsNumber)
        {
            WriteData(0, data, data.Length);
            m_bitsNumber = bitsNumber;
        }

        /// <summary>
        /// Gets the number of bits of the frame.
        /// </summary>
        public int BitsNumber
        {
            get { return m_bitsNumber; }
        }
    }
}
