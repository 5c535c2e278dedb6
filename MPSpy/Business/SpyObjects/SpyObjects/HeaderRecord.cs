namespace MPSpy.Business.SpyObjects.SpyObjects
{
    /// <summary>
    /// Header of a spy log. The first payload byte holds the format flags: bit 0 set means the
    /// multi-byte values of the events that follow are byte-swapped, bit 1 set means the events use
    /// the 64-bit format. A header without payload has neither flag. It also counts the events
    /// received after it.
    /// </summary>
    public class HeaderRecord : AbstractSpyRecord
    {
        #region Constants

        private const byte SwappedFlag = 0x01;
        private const byte Format64BitsFlag = 0x02;

        #endregion

        #region Fields

        private byte m_flags;

        #endregion

        #region Properties

        /// <summary>True when the events after this header are byte-swapped.</summary>
        public bool Swapped
        {
            get { return (m_flags & SwappedFlag) != 0; }
        }

        /// <summary>Number of event records received after this header.</summary>
        public int EventsNumber { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the format flags of the header.
        /// </summary>
        public override void Init(SpyData data, SpyCallbackFunction function)
        {
            base.Init(data, function);
            m_flags = data.Data.Length > 0 ? data.Data[0] : (byte)0;
        }

        /// <summary>
        /// True when the events after this header use the 64-bit format.
        /// </summary>
        public bool Is64BitsFileFormat()
        {
            return (m_flags & Format64BitsFlag) != 0;
        }

        #endregion
    }
}
