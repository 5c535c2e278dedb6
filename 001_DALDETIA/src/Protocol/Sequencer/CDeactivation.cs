namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Coupler;
    using System.Xml.Serialization;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    /// Action class for deactivation of smartcard using Vcc.
    /// </summary>
    [CSeqAction(ESeqCategory.Activation, ESeqAction.Deactivation)]
    public class CDeactivation : CSeqActionBase, ISequenceAction
    {

        /// <summary>
        /// Default constructor for CDeactivation
        /// </summary>
        public CDeactivation() { }

        /// <summary>
        /// Create an instance of CDeactivation from a coupler. The constructor verify that the coupler provide
        /// the necessary capabilities to perform this action.
        /// </summary>
        /// <param name="coupler">ICoupler where to run the action initialize the action state</param>
        /// <exception cref="ArgumentException">Thrown when argument <paramref name="coupler"/> does not provide the required capabilities</exception>
        public CDeactivation(ICoupler coupler)
        {
            // Building this step with a coupler needs the PinC3 interface; a coupler without it is
            // refused with an ArgumentException.
            DALDETIA.Config.IConfigInterface config = coupler.GetConfigInterface(DALDETIA.Config.EConfigInterface.PinC3);
            if (config == null) throw new System.ArgumentException("coupler");
        }


        private const int DEFAULT_RST_TO_CLK_VALUE = 0;
        private const int DEFAULT_CLK_TO_VPP_VALUE = 0;
        /// <summary>
        /// Only the IO-to-Vcc delay has a non-zero default, 5000; the other two delays start at 0.
        /// </summary>
        private const int DEFAULT_IO_TO_VCC_VALUE = 5000;

        private long m_RstToClk = DEFAULT_RST_TO_CLK_VALUE;
        private long m_ClkToVpp = DEFAULT_CLK_TO_VPP_VALUE;
        private long m_Tmin = 0;

        private long m_IoToVcc = DEFAULT_IO_TO_VCC_VALUE;
        /// <summary>
        /// This maximum of 20000000000 is larger than an int can hold, which is why these delays
        /// are long rather than int. One min and max pair bounds all three delays.
        /// </summary>
        private long m_Tmax = 20000000000;


        /// <summary>
        /// Gets or sets the RstToClk parameter.  
        /// </summary>
        public long RstToClk
        {
            get { return m_RstToClk; }
            set
            {
                // Only a real change raises PropertyChanged.
                if (m_RstToClk != value)
                {
                    m_RstToClk = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Gets the minimum value of property: RstToClk.
        /// </summary>
        [XmlIgnore()]
        public long RstToClkMin
        {
            get { return m_Tmin; }
        }


        /// <summary>
        /// Gets the maximum value of property: RstToClk.
        /// </summary>
        [XmlIgnore()]
        public long RstToClkMax
        {
            get { return m_Tmax; }
        }

        /// <summary>
        /// Gets or sets the ClkToVpp parameter.
        /// </summary>
        public long ClkToVpp
        {
            get { return m_ClkToVpp; }
            set
            {
                if (m_ClkToVpp != value)
                {
                    m_ClkToVpp = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Gets the minimum value of property: ClkToVpp.
        /// </summary>
        [XmlIgnore()]
        public long ClkToVppMin
        {
            get { return m_Tmin; }
        }


        /// <summary>
        /// Gets the maximum value of property: ClkToVpp.
        /// </summary>
        [XmlIgnore()]
        public long ClkToVppMax
        {
            get { return m_Tmax; }
        }

        /// <summary>
        /// Gets or sets the IoToVcc parameter.
        /// </summary>
        public long IoToVcc
        {
            get { return m_IoToVcc; }
            set
            {
                if (m_IoToVcc != value)
                {
                    m_IoToVcc = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the minimum value of property: IoToVcc.
        /// </summary>
        [XmlIgnore()]
        public long IoToVccMin
        {
            get { return m_Tmin; }
        }


        /// <summary>
        /// Gets the maximum value of property: IoToVcc.
        /// </summary>
        [XmlIgnore()]
        public long IoToVccMax
        {
            get { return m_Tmax; }
        }


        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            // The order is fixed as RstToClk, ClkToVpp, IoToVcc; with the defaults this gives
            // "DEACTIVATION 0 0 5000".
            get { return "DEACTIVATION " + m_RstToClk + " " + m_ClkToVpp + " " + m_IoToVcc; }
        }
        #endregion
    }
}
