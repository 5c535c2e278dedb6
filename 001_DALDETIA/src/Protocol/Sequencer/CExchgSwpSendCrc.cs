using DALDETIA.Config;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer
{
    using System.Xml.Serialization;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    /// Action class for sending data to SWP IO using a pre-set protocol and one preset additional progammable crc value
    /// </summary>
    [CSeqAction(ESeqCategory.DataExchange, ESeqAction.SwpSendCrc)]
    public class CExchgSwpSendCrc : CSeqActionBase, ISequenceAction
    {
        private string m_characters = string.Empty;
        private string m_crc = string.Empty;
        /// <summary>
        /// MaxFrameSize of 30 and MaxCrcSize of 2 are only published for callers; neither the
        /// setters nor Command checks the lengths against them.
        /// </summary>
        private int m_maxFrameSize = 30;
        private int m_maxCrcSize = 2;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CExchgSwpSendCrc() { }

        /// <summary>
        /// Create an instance of CExchgSwpSendCrc from a coupler.
        /// </summary>
        /// <param name="coupler">ICoupler where to run the action initialize the action state</param>
        public CExchgSwpSendCrc(ICoupler coupler)
        {   // No Capabilities Required !
        }

        /// <summary>
        /// Gets or sets the Characters value
        /// </summary>
        public string Characters
        {
            get { return m_characters; }
            set
            {
                // Only a real change raises PropertyChanged.
                if (m_characters != value)
                {
                    m_characters = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// MAX size 
        /// </summary>
        public int MaxFrameSize
        {
            get { return m_maxFrameSize; }
        }

        /// <summary>
        /// Gets or sets the CRC value
        /// </summary>
        public string Crc
        {
            get { return m_crc; }
            set
            {
                // Only a real change raises PropertyChanged.
                if (m_crc != value)
                {
                    m_crc = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// MAX size 
        /// </summary>
        public int MaxCrcSize
        {
            get { return m_maxCrcSize; }
        }

        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            get
            {
                // The frame text and the CRC are separated by one space; an empty CRC leaves a
                // trailing space.
                string result = "EXCHG SWP_SEND_CRC " + m_characters + " " + m_crc;
                return result;
            }
        }
        #endregion
    }
}
