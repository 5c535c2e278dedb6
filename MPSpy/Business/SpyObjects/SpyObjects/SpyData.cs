using MPSpy.Business.Enums;

namespace MPSpy.Business.SpyObjects.SpyObjects
{
    /// <summary>
    /// One record as downloaded from the device: its type, the length announced for it and its
    /// payload. The length is kept as received, even when it is 0 or negative and the payload is
    /// empty.
    /// </summary>
    public class SpyData
    {
        #region Fields

        private readonly ESpyDataType m_type;
        private readonly int m_length;
        private readonly byte[] m_data;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the record data.
        /// </summary>
        /// <param name="type">Record type (an <see cref="ESpyDataType"/> value or an unknown one).</param>
        /// <param name="length">Length announced by the device.</param>
        /// <param name="data">Payload.</param>
        public SpyData(int type, int length, byte[] data)
        {
            m_type = (ESpyDataType)type;
            m_length = length;
            m_data = data ?? new byte[0];
        }

        #endregion

        #region Properties

        /// <summary>Record type.</summary>
        public ESpyDataType Type
        {
            get { return m_type; }
        }

        /// <summary>Length announced by the device.</summary>
        public int Length
        {
            get { return m_length; }
        }

        /// <summary>Payload.</summary>
        public byte[] Data
        {
            get { return m_data; }
        }

        #endregion
    }
}
