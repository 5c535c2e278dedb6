using DALDETIA.Config;
namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Coupler;
    using System.Xml.Serialization;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    /// Action class for warm activation of smartcard.
    /// </summary>
    [CSeqAction(ESeqCategory.Activation, ESeqAction.ActivationWarm)]
    public class CActivationWarm : CSeqActionBase, ISequenceAction
    {

        /// <summary>
        /// Default constructor for CActivationWarm
        /// </summary>
        public CActivationWarm()
        {

        }

        /// <summary>
        /// Create an instance of CActivationWarm from a coupler. The constructor verify that the coupler provide
        /// the necessary capabilities to perform this action.
        /// </summary>
        /// <param name="coupler">ICoupler where to run the action initialize the action state</param>
        /// <exception cref="ArgumentException">Thrown when argument <paramref name="coupler"/> does not provide the required capabilities</exception>
        public CActivationWarm(ICoupler coupler)
        {
            // Building this step with a coupler needs the PinC3 interface; a coupler without it is
            // refused with an ArgumentException.
            IConfigInterface config = coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (config == null) throw new System.ArgumentException("coupler");
        }

        /// <summary>
        /// The Te default is 200, half the Tb default of cold and ISO activation.
        /// </summary>
        private const int DEFAULT_TIME_VALUE = 200;
        private const int DEFAULT_NB_ADDITIONAL_CLOCK_CYCLE = 0;

        private int m_NbAdditionalClockCycle = DEFAULT_NB_ADDITIONAL_CLOCK_CYCLE;
        private int m_TimeValue = DEFAULT_TIME_VALUE;
        /// <summary>
        /// One min and max pair bounds both Te and the clock-cycle count. The setters do not
        /// enforce them.
        /// </summary>
        private int m_TMin = 0;
        private int m_TMax = 1000000000;


        /// <summary>
        /// Gets or sets the Time value parameter.
        /// </summary>
        public int Te
        {
            get { return m_TimeValue; }
            set
            {
                if (m_TimeValue != value)
                {
                    m_TimeValue = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Gets or sets the NbAdditionalClockCycle parameter.
        /// </summary>
        public int NbAdditionalClockCycle
        {
            get { return m_NbAdditionalClockCycle; }
            set
            {
                if (m_NbAdditionalClockCycle != value)
                {
                    m_NbAdditionalClockCycle = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Gets the minimum value of property: Te.
        /// </summary>
        [XmlIgnore()]
        public int TeMin
        {
            get { return m_TMin; }
        }

        /// <summary>
        /// Gets the minimum value of property: NbAdditionalClockCycle.
        /// </summary>
        [XmlIgnore()]
        public int NbAdditionalClockCycleMin
        {
            // Returns the same bound as TeMin.
            get { return m_TMin; }
        }


        /// <summary>
        /// Gets the maximum value of property: Te.
        /// </summary>
        [XmlIgnore()]
        public int TeMax
        {
            get { return m_TMax; }
        }

        /// <summary>
        /// Gets the maximum value of property: NbAdditionalClockCycle.
        /// </summary>
        [XmlIgnore()]
        public int NbAdditionalClockCycleMax
        {
            // Returns the same bound as TeMax.
            get { return m_TMax; }
        }

        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            // Te comes first and the clock-cycle count second; with the defaults this gives
            // "ACTIVATION WARM 200 0".
            get { return "ACTIVATION WARM " + m_TimeValue + " " + m_NbAdditionalClockCycle; }
        }
        #endregion
    }
}
