namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.CyriRia.Enumeration;
    using System.Xml.Serialization;

    /// <summary>
    /// Action class for sending data to a link using a pre-set protocol.
    /// </summary>
    [CSeqAction(ESeqCategory.DataExchange, ESeqAction.ExchangeSend)]
    public class CExchgSend : CSeqActionBase, ISequenceAction
    {

        private string m_characters = string.Empty;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CExchgSend() { }

        /// <summary>
        /// Gets or sets the Characters value
        /// </summary>
        public string Characters
        {
            get { return m_characters; }
            set
            {
                // Assigning the same text again raises no change event.
                if (m_characters != value)
                {
                    m_characters = value;
                    OnPropertyChanged();
                }
            }
        }

        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            // The text is inserted as it stands, so an empty value gives a command ending in a
            // trailing space.
            get { return string.Format("EXCHG SEND {0}", m_characters); }
        }

        #endregion

    }
}
