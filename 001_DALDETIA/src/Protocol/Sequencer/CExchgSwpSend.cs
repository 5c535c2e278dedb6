namespace DALDETIA.Protocol.Sequencer
{
    using System.Xml.Serialization;

    /// <summary>
    /// CExchgSwpSend.
    /// </summary>
    [CSeqAction(ESeqCategory.DataExchange, ESeqAction.SwpSend)]
    public class CExchgSwpSend : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// private value characters.
        /// </summary>
        private string m_characters = string.Empty;

        /// <summary>
        /// maximum number of characters per frame.
        /// </summary>
        private int m_maxFrameSize = 30;

        /// <summary>
        /// Initializes a new instance of the <see cref="CExchgSwpSend"/> class.
        /// </summary>
        public CExchgSwpSend()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CExchgSwpSend"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CExchgSwpSend(ICoupler coupler)
        {
        }

        /// <summary>
        /// Gets or sets the characters.
        /// </summary>
        /// <value>The characters.</value>
        public string Characters
        {
            // The text is sent as typed; nothing here checks it against MaxFrameSize or its
            // format.
            get { return m_characters; }
            set
            {
                if (m_characters != value)
                {
                    m_characters = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the max number of characters per line.
        /// </summary>
        /// <value>The max number of characters per line.</value>
        public int MaxFrameSize
        {
            get { return m_maxFrameSize; }
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                // An empty string still produces a command, ending in a trailing space.
                string frame = "EXCHG SWP_SEND " + m_characters;
                return frame;
            }
        }
    }
}
