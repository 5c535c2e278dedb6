using System;
using System.Text;

namespace DALDETIA.SmartCard
{
    /// <summary>
    /// A frame of bytes exchanged with a card. The buffer grows as data is written; NBBytes is the
    /// number of bytes the frame holds.
    /// </summary>
    public class CFrame
    {
        #region Fields
        /// <summary>Frame buffer. Only the first m_nbBytes bytes are meaningful.</summary>
        private byte[] m_data = new byte[0];

        /// <summary>Number of bytes held by the frame.</summary>
        private int m_nbBytes;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the frame buffer. It may be longer than NBBytes.
        /// </summary>
        public byte[] Data
        {
            get { return m_data; }
        }

        /// <summary>
        /// Gets the number of bytes of the frame.
        /// </summary>
        public int NBBytes
        {
            get { return m_nbBytes; }
        }

        /// <summary>
        /// Gets a copy of the NBBytes bytes of the frame.
        /// </summary>
        public byte[] LimitedData
        {
            get { return ReadData(0, m_nbBytes); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes length bytes of data at offset. The frame grows to offset + length bytes when it
        /// is shorter.
        /// </summary>
        /// <param name="offset">Position in the frame of the first byte written.</param>
        /// <param name="data">Bytes to write.</param>
        /// <param name="length">Number of bytes of data to write.</param>
        public void WriteData(int offset, byte[] data, int length)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (offset < 0 || length < 0 || length > data.Length)
            {
                throw new ArgumentOutOfRangeException("length", "Offset and length must be positive and length at most data.Length");
            }

            int end = offset + length;
            if (end > m_data.Length)
            {
                Array.Resize(ref m_data, end);
            }
            Array.Copy(data, 0, m_data, offset, length);
            if (end > m_nbBytes)
            {
                m_nbBytes = end;
            }
        }

        /// <summary>
        /// Reads length bytes of the frame from offset.
        /// </summary>
        /// <param name="offset">Position of the first byte to read.</param>
        /// <param name="length">Number of bytes to read.</param>
        /// <returns>A copy of the bytes read.</returns>
        public byte[] ReadData(int offset, int length)
        {
            if (offset < 0 || length < 0 || offset + length > m_nbBytes)
            {
                throw new ArgumentOutOfRangeException("length", "The frame holds " + m_nbBytes + " bytes");
            }

            byte[] result = new byte[length];
            Array.Copy(m_data, offset, result, 0, length);
            return result;
        }

        /// <summary>
        /// Returns the bytes of the frame as a hexadecimal string, two upper-case digits per byte.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(m_nbBytes * 2);
            for (int i = 0; i < m_nbBytes; i++)
            {
                sb.Append(m_data[i].ToString("X2"));
            }
            return sb.ToString();
        }
        #endregion
    }
}
