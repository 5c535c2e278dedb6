using DALDETIA.Config;
using System;
using System.Xml.Serialization;

namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Coupler;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    /// Action class for sending data using an I2C protocol.
    /// </summary>
    [CSeqAction(ESeqCategory.DataExchange, ESeqAction.I2cSend)]
    public class CExchgI2cSend : CSeqActionBase, ISequenceAction
    {
        private string m_characters = string.Empty;

        private int m_address = 1;
        /// <summary>
        /// AddressMax of 1023 and MaxFrameSize of 511 are only published for callers; Command does
        /// not check against them.
        /// </summary>
        private int m_addressMax = 1023;

        private int m_maxFrameSize = 511;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CExchgI2cSend() { }

        /// <summary>
        /// Create an instance of CExchgI2cSend from a coupler.
        /// </summary>
        /// <param name="coupler">ICoupler where to run the action initialize the action state</param>
        public CExchgI2cSend(ICoupler coupler)
        {
        }

        /// <summary>
        /// Gets or sets the value of the target I2C address.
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
        /// Gets the maximum value of property: Address.
        /// </summary>
        [XmlIgnore()]
        public int AddressMax
        {
            get { return m_addressMax; }
        }

        /// <summary>
        /// Gets or sets the characters to be sent
        /// </summary>
        public string Characters
        {
            get { return m_characters; }
            set
            {
                if (m_characters != value)
                {
                    m_characters = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// MAX size !
        /// </summary>
        public int MaxFrameSize
        {
            get { return m_maxFrameSize; }
        }
        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            get
            {
                // The address comes first and the data text is inserted as it stands.
                string result = "EXCHG I2C_SEND " + m_address + " " + m_characters;
                return result;
            }
        }

        #endregion
    }
}
