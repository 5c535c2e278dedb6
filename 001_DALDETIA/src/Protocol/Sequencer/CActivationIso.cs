using DALDETIA.Config;
namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Coupler;
    using System.Xml.Serialization;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    /// Action class for activation of smartcard using Iso I/O connections.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.ActivationIso)]
    public class CActivationIso : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CActivationIso()
        {

        }

        /// <summary>
        /// Create an instance of CActivationIso from a coupler. The constructor verify that the coupler provide
        /// the necessary capabilities to perform this action.
        /// </summary>
        /// <param name="coupler">ICoupler where to run the action initialize the action state</param>
        /// <exception cref="ArgumentException">Thrown when argument <paramref name="coupler"/> does not provide the required capabilities</exception>
        public CActivationIso(ICoupler coupler)
        {
            // Building this step with a coupler needs the PinC3 interface; a coupler without it is
            // refused with an ArgumentException.
            IConfigInterface config = coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (config == null) throw new System.ArgumentException("coupler");
        }

        /// <summary>
        /// The Tb default is 400, the same as cold activation.
        /// </summary>
        private const int DEFAULT_TIME_VALUE = 400;
        private const int DEFAULT_NB_ADDITIONAL_CLOCK_CYCLE = 0;

        private int m_NbAdditionalClockCycle = DEFAULT_NB_ADDITIONAL_CLOCK_CYCLE;
        private int m_TimeValue = DEFAULT_TIME_VALUE;
        /// <summary>
        /// One min and max pair bounds both Tb and the clock-cycle count. The setters do not
        /// enforce them.
        /// </summary>
        private int m_TMin = 0;
        private int m_TMax = 1000000000;


        /// <summary>
        /// Gets or sets the Tb value in micro second.
        /// </summary>
        public int Tb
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
        /// Gets the minimum value of property: Tb.
        /// </summary>
        [XmlIgnore()]
        public int TbMin
        {
            get { return m_TMin; }
        }

        /// <summary>
        /// Gets the minimum value of property: NbAdditionalClockCycle.
        /// </summary>
        [XmlIgnore()]
        public int NbAdditionalClockCycleMin
        {
            // Returns the same bound as TbMin.
            get { return m_TMin; }
        }


        /// <summary>
        /// Gets the maximum value of property: Tb.
        /// </summary>
        [XmlIgnore()]
        public int TbMax
        {
            get { return m_TMax; }
        }

        /// <summary>
        /// Gets the maximum value of property: NbAdditionalClockCycle.
        /// </summary>
        [XmlIgnore()]
        public int NbAdditionalClockCycleMax
        {
            // Returns the same bound as TbMax.
            get { return m_TMax; }
        }

        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            // With the defaults this gives "ACTIVATION ISO_IO 400 0".
            get { return "ACTIVATION ISO_IO " + m_TimeValue + " " + m_NbAdditionalClockCycle; }
        }
        #endregion
    }
}
