/*
 * Describes a sequencer wait step with a duration and a unit code, and renders it as a WAIT TIME
 * command. The minimum, maximum and step for both nanosecond and clock-cycle units come from
 * constants or from the coupler's sequencer info. The duration starts at the nanosecond minimum of
 * 20 and the unit starts at ns. Bounds are exposed only through getters, and NsValue is not
 * clamped against them.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.CyriRia;
using DALDETIA.Protocol.Sequencer.Action;

namespace DALDETIA.Protocol.Sequencer
{
    [CSeqAction(ESeqCategory.Wait, ESeqAction.WaitTime)]
    public class CWaitTime : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// Class which represents an enumeration used to represent the unit of the wait time.
        /// </summary>
        public enum EWaitTimeUnit
        {
            /// <summary>
            /// mode nanosecond
            /// </summary>
            ns = 1,

            /// <summary>
            /// mode clock
            /// </summary>
            clk = 2,
        }

        #region Constant

        /// <summary>
        /// Fallback bounds: 1 to 1e9 clock cycles in steps of 1, and 20 ns to 2e13 ns in steps of
        /// 20. They are held as Double so the large nanosecond maximum fits.
        /// </summary>
        private const Double SEQ_WAIT_TIME_CLK_MAXI = 1000000000;
        private const Double SEQ_WAIT_TIME_CLK_MINI = 1;
        private const Double SEQ_WAIT_TIME_CLK_STEP = 1;
        private const Double SEQ_WAIT_TIME_NS_MAXI = 20000000000000;
        private const Double SEQ_WAIT_TIME_NS_MINI = 20;
        private const Double SEQ_WAIT_TIME_NS_STEP = 20;

        #endregion

        #region Fields

        private Double m_nsMaxi;
        private Double m_nsMini;
        private Double m_clkMaxi;
        private Double m_clkMini;
        private Double m_nsStep;
        private Double m_clkStep;
        /// <summary>
        /// Starting values are the fallback minimums, even when the coupler constructor later sets
        /// different bounds.
        /// </summary>
        private Double m_nsValue = SEQ_WAIT_TIME_NS_MINI;
        private Double m_clkValue = SEQ_WAIT_TIME_CLK_MINI;
        private EWaitTimeUnit m_unit = EWaitTimeUnit.ns;

        #endregion

        #region constructor

        public CWaitTime()
        {
            m_nsMaxi = SEQ_WAIT_TIME_NS_MAXI;
            m_nsMini = SEQ_WAIT_TIME_NS_MINI;
            m_nsStep = SEQ_WAIT_TIME_NS_STEP;
            m_clkMaxi = SEQ_WAIT_TIME_CLK_MAXI;
            m_clkMini = SEQ_WAIT_TIME_CLK_MINI;
            m_clkStep = SEQ_WAIT_TIME_CLK_STEP;
        }

        public CWaitTime(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }

            // All six bounds are copied from the coupler's sequencer info. A coupler without
            // ISequencerLimits or without that info throws ArgumentException.
            var unknowCoupler = coupler as ISequencerLimits;
            if (unknowCoupler != null && unknowCoupler.SequencerInfo != null)
            {
                m_nsMaxi = unknowCoupler.SequencerInfo.NsMaxi;
                m_nsMini = unknowCoupler.SequencerInfo.NsMini;
                m_nsStep = unknowCoupler.SequencerInfo.NsStep;
                m_clkMaxi = unknowCoupler.SequencerInfo.ClkMaxi;
                m_clkMini = unknowCoupler.SequencerInfo.ClkMini;
                m_clkStep = unknowCoupler.SequencerInfo.ClkStep;
            }
            else
            {
                throw new ArgumentException("coupler");
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only, with no setter, so it keeps its starting value of 1.
        /// </summary>
        public Double ClkValue
        {
            get
            {
                return m_clkValue;
            }
        }

        /// <summary>
        /// Gets and sets the amount of NanoSeconds to Wait.
        /// </summary>
        public Double NsValue
        {
            get
            {
                return m_nsValue;
            }

            set
            {
                if (m_nsValue != value)
                {
                    m_nsValue = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="EWaitTimeUnit"/> for waiting.
        /// Can be ns or clk.
        /// </summary>
        public EWaitTimeUnit Unit
        {
            get { return m_unit; }

            set
            {
                if (m_unit != value)
                {
                    m_unit = value;
                    OnPropertyChanged();
                }
            }
        }

        public Double ClkStep
        {
            get { return m_clkStep; }
        }

        public Double NsStep
        {
            get { return m_nsStep; }
        }

        [XmlIgnore]
        public Double ClkMini
        {
            get { return m_clkMini; }
        }

        [XmlIgnore]
        public Double ClkMaxi
        {
            get { return m_clkMaxi; }
        }

        [XmlIgnore]
        public Double NsMini
        {
            get { return m_nsMini; }
        }

        [XmlIgnore]
        public Double NsMaxi
        {
            get { return m_nsMaxi; }
        }
        #endregion

        string ISequenceAction.Command
        {
            get
            {
                // The value sent is always NsValue, whatever the unit; only the unit code after it
                // changes.
                Double value = m_nsValue;

                // Produces e.g. "WAIT TIME 100 1" for 100 with unit ns. The Double is formatted
                // with the current culture.
                return string.Format("{0} TIME {1} {2}", "WAIT", value, (int)m_unit);
            }
        }
    }
}
