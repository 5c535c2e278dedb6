using DALDETIA.Config;
using System.Xml.Serialization;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Protocol.Sequencer
{
    /// <summary>
    /// Action class for receiveing data from a link using a pre-set protocol.
    /// </summary>
    [CSeqAction(ESeqCategory.DataExchange, ESeqAction.ExchangeReceive)]
    public class CExchgReceive : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// The limits of 1 to 511 are only published through NbCharMin and NbCharMax; the setter
        /// does not enforce them.
        /// </summary>
        private int m_nbCharacters = 1;
        private int m_nbCharMin = 1;
        private int m_nbCharMax = 511;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CExchgReceive() { }

        /// <summary>
        /// Gets or sets the NbCharacters property.
        /// </summary>
        public int NbCharacters
        {
            get { return m_nbCharacters; }
            set
            {
                // Only a real change raises PropertyChanged.
                if (m_nbCharacters != value)
                {
                    m_nbCharacters = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the minimum value of property: NbCharMin.
        /// </summary>
        [XmlIgnore()]
        public int NbCharMin
        {
            get { return m_nbCharMin; }
        }


        /// <summary>
        /// Gets the maximum value of property: NbCharMax.
        /// </summary>
        [XmlIgnore()]
        public int NbCharMax
        {
            get { return m_nbCharMax; }
        }

        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            // Example: the default value gives "EXCHG RECEIVE 1".
            get { return "EXCHG RECEIVE " + m_nbCharacters; }
        }

        #endregion
    }
}
