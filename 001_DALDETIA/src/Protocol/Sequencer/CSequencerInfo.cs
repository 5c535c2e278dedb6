using System;
using System.Collections.Generic;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol.Sequencer
{
    /// <summary>
    /// Defines for attribute used for action in the sequencer
    /// </summary>
    public class CSeqActionAttribute : Attribute
    {
        private ESeqCategory m_category;
        private ESeqAction m_action;

        public CSeqActionAttribute(ESeqCategory category, ESeqAction action)
        {
            m_category = category;
            m_action = action;
        }
        public ESeqCategory Category
        {
            get { return m_category; }
            set { m_category = value; }
        }
        public ESeqAction Action
        {
            get { return m_action; }
            set { m_action = value; }
        }
    }

    /// <summary>
    /// Sequencer Information class
    /// </summary>
    public class CSequencerInfo
    {
        /// <summary>
        /// CContactlessSequencer requires this to be non-null and throws otherwise.
        /// </summary>
        public ESeqAction[] AvailableCommands { get; set; }
        public int GlitchVccTimeMin { get; set;  }
        public int GlitchVccTimeMax { get; set; }
        public int GlitchClockTimeStep { get; set; }
        public int GlitchClockTimeMin { get; set; }
        public int GlitchClockTimeMax { get; set; }
        public Dictionary<EPin, EPinState[]> PinStateAvailable { get; set; }
        /// <summary>
        /// Value of a step for a Clock pause of this coupler
        /// </summary>
        public double ClkStep { get; set; }
        /// <summary>
        /// Value of a step for a Clock pause in ns of this coupler
        /// </summary>
        public double NsStep { get; set; }
        /// <summary>
        /// Number of step for a Clock pause of this coupler
        /// </summary>
        public double ClkMini { get; set; }
        /// <summary>
        /// Number of step for a Clock pause of this coupler
        /// </summary>
        public double ClkMaxi { get; set; }
        /// <summary>
        /// Minimum of time in ns for a Clock pause of the coupler
        /// </summary>
        public double NsMini { get; set; }
        /// <summary>
        /// Maximum of time in ns for a Clock pause of the coupler
        /// </summary>
        public double NsMaxi { get; set; }
    }
}
