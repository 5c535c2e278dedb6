namespace DALDETIA.Protocol.Sequencer
{
    using System.Xml.Serialization;

    /// <summary>
    /// CExchgSwpReceive.
    /// </summary>
    [CSeqAction(ESeqCategory.DataExchange, ESeqAction.SwpReceive)]
    public class CExchgSwpReceive : CSeqActionBase, ISequenceAction
    {
        #region private value
        /// <summary>
        /// Number of characters.
        /// </summary>
        private int m_nbCharacters = 1;
        /// <summary>
        /// Minimum number of characters.
        /// </summary>
        private int m_nbCharMin = 1;
        /// <summary>
        /// Maximum number of characters.
        /// </summary>
        private int m_nbCharMax = 511;
        #endregion

        #region public member

        /// <summary>
        /// Initializes a new instance of the <see cref="CExchgSwpReceive"/> class.
        /// </summary>
        public CExchgSwpReceive()
        { }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the m_nbCharacters.
        /// </summary>
        /// <value>The number of characters.</value>
        public int NbCharacters
        {
            // Setters store any value; the 1 to 511 bounds are only exposed through NbCharMin and
            // NbCharMax for the view to enforce.
            get
            {
                return m_nbCharacters;
            }
            set
            {
                if (m_nbCharacters != value)
                {
                    m_nbCharacters = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the minimum number of characters.
        /// </summary>
        /// <value>The minimum number of characters.</value>
        [XmlIgnore()]
        public int NbCharMin
        {
            get
            {
                return m_nbCharMin;
            }
        }

        /// <summary>
        /// Gets the maximum number of characters.
        /// </summary>
        /// <value>The maximum number of characters.</value>
        [XmlIgnore()]
        public int NbCharMax
        {
            get
            {
                return m_nbCharMax;
            }
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                // Example: 12 characters gives "EXCHG SWP_RECEIVE 12".
                string frame = "EXCHG SWP_RECEIVE " + m_nbCharacters;
                return frame;
            }
        }
        #endregion
    }
}
