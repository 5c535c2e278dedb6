using DALDETIA.Config;
using System;

namespace DALDETIA.Protocol.Sequencer
{
    using System.Xml.Serialization;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    /// Action class for receiveing data using an I2C protocol
    /// </summary>
    [CSeqAction(ESeqCategory.DataExchange, ESeqAction.I2cReceive)]
    public class CExchgI2cReceive : CSeqActionBase, ISequenceAction
    {
        private int m_address = 1;
        /// <summary>
        /// Only a maximum is published for Address, with no matching minimum property, and nothing
        /// here enforces either bound.
        /// </summary>
        private int m_addressMax = 1023;
        private int m_nbCharacters = 1;
        private int m_nbCharMin = 1;
        private int m_nbCharMax = 511;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CExchgI2cReceive() { }

        /// <summary>
        /// I2C address to read
        /// </summary>
        public int Address
        {
            get { return m_address; }
            set
            {
                // Only a real change raises PropertyChanged.
                if (m_address != value)
                {
                    m_address = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Get the maximum value of property Address
        /// </summary>
        [XmlIgnore()]
        public int AddressMax
        {
            get { return m_addressMax; }
        }

        /// <summary>
        /// Gets or sets the NbCharacters property.
        /// </summary>
        public int NbCharacters
        {
            get { return m_nbCharacters; }
            set
            {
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
            // The address comes before the count; with the defaults this gives "EXCHG I2C_RECEIVE
            // 1 1".
            get { return "EXCHG I2C_RECEIVE " + m_address + " " + m_nbCharacters; }
        }

        #endregion
    }
}
