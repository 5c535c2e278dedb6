using DALDETIA.Config;
using DALDETIA.SmartCard;
using System.Xml.Serialization;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Protocol.Sequencer
{
    /// <summary>
    /// Action class for simulating a glitch on selected I2C pins.
    /// </summary>
    [CSeqAction(ESeqCategory.Perturbations, ESeqAction.GlitchI2c)]
    public class CPerturbationGlitchI2c : CSeqActionBase, ISequenceAction
    {
        #region EClockState enum
        /// <summary>
        /// State confifuration for the special value <see cref="StopState"/>
        /// </summary>
        public enum EClockState : int
        {
            /// <summary>
	        /// Clock on high level
	        /// </summary>
	        High = 1,
            /// <summary>
            /// Clock on low level 
            /// </summary>
            Low = 2
        };
        #endregion
        #region Constants

        /// <summary>
        /// Start can range from 160 to 5120 ns and duration from 20 to 320 ns, both in 20 ns steps.
        /// These are published as limits only and are not enforced.
        /// </summary>
        private const int DEFAULT_START_MAXI = 5120; // 5120 ns
        private const int DEFAULT_DURATION_MAXI = 320; // 320 ns

        private const int DEFAULT_START_MINI = 160; // 160 ns
        private const int DEFAULT_DURATION_MINI = 20;  // 20 ns

        private const int DEFAULT_STEP = 20;           // 20 ns

        #endregion

        #region Members

        private int m_glitchStart;
        private int m_glitchDuration = DEFAULT_DURATION_MINI;
        private CPerturbationGlitchI2c.EClockState m_stopState;

        private int m_glitchStartMaxi = DEFAULT_START_MAXI;
        private int m_glitchStartMini = DEFAULT_START_MINI;
        private int m_glitchStartStep = DEFAULT_STEP;

        private int m_glitchDurationMaxi = DEFAULT_DURATION_MAXI;
        private int m_glitchDurationMini = DEFAULT_DURATION_MINI;
        private int m_glitchDurationStep = DEFAULT_STEP;

        private System.Collections.Generic.List<EPin> m_pinsList;
        #endregion  

        /// <summary>
        /// Default constructor
        /// </summary>
        public CPerturbationGlitchI2c()
        {
            // The constructor sets every field again to the same defaults used in the field
            // initializers, and it also makes the start default to its minimum of 160.
            m_pinsList = new System.Collections.Generic.List<EPin>();


            m_glitchDurationMaxi = DEFAULT_DURATION_MAXI;
            m_glitchDurationMini = DEFAULT_DURATION_MINI;
            m_glitchDurationStep = DEFAULT_STEP;
            m_glitchDuration = DEFAULT_DURATION_MINI;

            m_glitchStartMaxi = DEFAULT_START_MAXI;
            m_glitchStartMini = DEFAULT_START_MINI;
            m_glitchStartStep = DEFAULT_STEP;
            m_glitchStart = DEFAULT_START_MINI;

            m_stopState = CPerturbationGlitchI2c.EClockState.Low;
        }

        /// <summary>
        /// Gets or sets Holding value of I2C line after the glitch .
        /// </summary>
        public CPerturbationGlitchI2c.EClockState StopState
        {
            get { return m_stopState; }
            set
            {
                if (m_stopState != value)
                {
                    m_stopState = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Gets the minimum value of GlitchDuration property
        /// </summary>
        [XmlIgnore()]
        public int GlitchDurationMini
        {
            get { return m_glitchDurationMini; }
        }

        /// <summary>
        /// Gets the maximum value of GlitchDuration property
        /// </summary>
        [XmlIgnore()]
        public int GlitchDurationMaxi
        {
            get { return m_glitchDurationMaxi; }
        }

        /// <summary>
        /// Gets the glitch duration step
        /// </summary>
        public int GlitchDurationStep
        {
            get { return m_glitchDurationStep; }
        }

        /// <summary>
        /// Gets the minimum value of GlitchStart property
        /// </summary>
        [XmlIgnore()]
        public int GlitchStartMini
        {
            get { return m_glitchStartMini; }
        }

        /// <summary>
        /// Gets the maximum value of GlitchStart property
        /// </summary>
        [XmlIgnore()]
        public int GlitchStartMaxi
        {
            get { return m_glitchStartMaxi; }
        }

        /// <summary>
        /// Gets the GlitchStart step
        /// </summary>
        public int GlitchStartStep
        {
            get { return m_glitchStartStep; }
        }

        /// <summary>
        /// Gets or sets Glitch duration in nano second.
        /// </summary>
        public int GlitchDuration_ns
        {
            get { return m_glitchDuration; }
            set
            {
                if (m_glitchDuration != value)
                {
                    m_glitchDuration = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the GlitchStart State parameter.
        /// </summary>
        public int GlitchStart_ns
        {
            get { return m_glitchStart; }
            set
            {
                if (m_glitchStart != value)
                {
                    m_glitchStart = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets Pins state.
        /// </summary>
        public System.Collections.Generic.List<EPin> PinList
        {
            get { return m_pinsList; }
            set
            {
                // The comparison is by reference, so changing the contents of the existing list
                // raises no event.
                if (m_pinsList != value)
                {
                    m_pinsList = value;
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
            get
            {
                int temp = 0;
                // Pin values are added together into one number, so each pin should be a distinct
                // bit. A null list throws here, and an empty list sends 0.
                foreach (EPin pin in m_pinsList)
                {
                    temp += (byte)pin;
                }
                // Fields go in the order pins, start, duration, stop state. With pins summing to 5
                // and the defaults this gives "PERTURBATION I2C_GLITCH 5 160 20 2".
                return "PERTURBATION I2C_GLITCH " + temp + " " + m_glitchStart + " " + m_glitchDuration + " " + (int)m_stopState;

            }

        }
        #endregion
    }
}
