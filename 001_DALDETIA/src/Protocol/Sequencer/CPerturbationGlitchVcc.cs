/*
 * Describes one Vcc glitch step for the sequencer: a glitch level in millivolts and a duration in
 * nanoseconds, turned into coupler command text through ISequenceAction.Command. The limits for
 * both values come from built-in constants in the parameterless constructor, or from the coupler:
 * its sequencer info gives the duration limits and the Vcc parameter of pin C1 gives the level
 * limits. Limits and steps are exposed only as read-only properties. The two setters accept any
 * int and never clamp, so range checks rest with whoever sets the values.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.Config;
using DALDETIA.Protocol.Sequencer.Action;

namespace DALDETIA.Protocol.Sequencer
{
    /// <summary>
    /// Class represents a GlitchVcc action for sequencer 
    /// </summary>
    [CSeqAction(ESeqCategory.Perturbations, ESeqAction.GlitchVcc)]
    public class CPerturbationGlitchVcc : CSeqActionBase, ISequenceAction
    {
        #region Default values

        /// <summary>
        /// Fallback limits used by the parameterless constructor: durations from 20 to 10240 in
        /// steps of 20, and levels from 0 to 10000 in steps of 5.
        /// </summary>
        private const int DEFAULT_DURATION_MAXI = 10240;
        private const int DEFAULT_DURATION_MINI = 20;
        private const int DEFAULT_GLITCH_VALUE_MAXI = 10000;
        private const int DEFAULT_GLITCH_VALUE_MINI = 0;
        private const int DEFAULT_GLITCH_VALUE_STEP = 5;
        private const int DEFAULT_GLITCH_DURATION_STEP = 20;
        /// <summary>
        /// Starting duration for a new action. The glitch level starts at the int default of 0
        /// because its field has no initializer.
        /// </summary>
        private const int DEFAULT_DURATION = 100;
        private const int DEFAULT_VALUE = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a CPerturbationGlitchVcc with default values.
        /// </summary>
        public CPerturbationGlitchVcc()
        {
            m_glitchDurationMaxi = DEFAULT_DURATION_MAXI;
            m_glitchDurationMini = DEFAULT_DURATION_MINI;
            m_glitchValueMaxi = DEFAULT_GLITCH_VALUE_MAXI;
            m_glitchValueMini = DEFAULT_GLITCH_VALUE_MINI;
            m_glitchValueStep = DEFAULT_GLITCH_VALUE_STEP;
            m_glitchDurationStep = DEFAULT_GLITCH_DURATION_STEP;
        }

        /// <summary>
        /// Creates a CPerturbationGlitchVcc with the specific model informations for limits.
        /// </summary>
        /// <param name="coupler">The ICoupler use to set values of limits.</param>
        /// <exception cref="System.ArgumentException">GlitchVcc values are not defined.</exception>        
        /// <exception cref="System.ArgumentNullException">coupler null.</exception>        
        public CPerturbationGlitchVcc(ICoupler coupler)
        {
            // The null check comes before any cast, so a null coupler gives ArgumentNullException,
            // while a coupler that lacks the needed limits gives ArgumentException.
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }

            // Duration limits need a coupler that implements ISequencerLimits and has sequencer
            // info. The duration step is not read here and keeps its field initializer of 20.
            var unknowCoupler = coupler as ISequencerLimits;
            if (unknowCoupler != null && unknowCoupler.SequencerInfo != null)
            {
                m_glitchDurationMaxi = unknowCoupler.SequencerInfo.GlitchVccTimeMax;
                m_glitchDurationMini = unknowCoupler.SequencerInfo.GlitchVccTimeMin;
            }
            else
            {
                throw new ArgumentException("coupler");
            }

            // Level limits and level step come from the Vcc parameter of pin C1. A missing
            // interface or parameter throws, so a constructed instance has every limit and step
            // field set.
            IConfigInterface ci = coupler.GetConfigInterface(EConfigInterface.PinC1);
            if (ci != null)
            {
                IPhysicalParameter param = ci.GetPhysicalParameter(EPhysicalParameter.Vcc);
                if (param != null)
                {
                    m_glitchValueMaxi = param.MaxiValue;
                    m_glitchValueMini = param.MiniValue;
                    m_glitchValueStep = param.StepValue;
                }
                else
                {
                    throw new ArgumentException("coupler");
                }
            }
            else
            {
                throw new ArgumentException("coupler");
            }
        }

        #endregion

        #region Public

        [XmlIgnore]
        public int GlitchDurationMini
        {
            get { return m_glitchDurationMini; }
        }

        [XmlIgnore]
        public int GlitchDurationMaxi
        {
            get { return m_glitchDurationMaxi; }
        }

        public int GlitchDurationStep
        {
            get { return m_glitchDurationStep; }
        }

        [XmlIgnore]
        public int GlitchValueMini
        {
            get { return m_glitchValueMini; }
        }

        [XmlIgnore]
        public int GlitchValueMaxi
        {
            get { return m_glitchValueMaxi; }
        }

        public int GlitchValueStep
        {
            get { return m_glitchValueStep; }
        }

        public int GlitchDuration_ns
        {
            get
            {
                return m_glitchDuration;
            }

            set
            {
                // OnPropertyChanged runs only on a real change, so assigning the current duration
                // again raises nothing; the same pattern holds for the level setter.
                if (m_glitchDuration != value)
                {
                    m_glitchDuration = value;
                    OnPropertyChanged();
                }
            }
        }

        public int VccGlitchValue_mV
        {
            get
            {
                return m_VccGlitchValue;
            }

            set
            {
                if (m_VccGlitchValue != value)
                {
                    m_VccGlitchValue = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region Fields

        private int m_VccGlitchValue;
        private int m_glitchValueMaxi;
        private int m_glitchValueMini;
        private int m_glitchValueStep;
        private int m_glitchDurationMaxi;
        private int m_glitchDurationMini;
        private int m_glitchDuration = DEFAULT_DURATION;
        private int m_glitchDurationStep = DEFAULT_GLITCH_DURATION_STEP;

        #endregion

        string ISequenceAction.Command
        {
            // Builds the command from the current level and then the duration, e.g. level 1500 and
            // duration 100 give "PERTURBATION GLITCHVCC 1500 100". Both values are sent as set,
            // without any check against the limits.
            get { return "PERTURBATION GLITCHVCC " + m_VccGlitchValue + " " + m_glitchDuration; }
        }
    }
}
