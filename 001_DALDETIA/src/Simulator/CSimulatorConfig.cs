/*
 * Carries the event array that a simulator's StartSimulator forwards to the device.
 */
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.Simulator
{
    /// <summary>
    /// Simulator configuration
    /// </summary>
    public class CSimulatorConfig
    {
        #region Attributes
        /// <summary>
        /// Null until assigned; StartSimulator forwards whatever is here.
        /// </summary>
        private CSimEvent[] m_Events;

        /// <summary>
        /// Available events
        /// </summary>
        public CSimEvent[] Events { get { return m_Events; } set { m_Events = value; } }
        #endregion

        #region Constructor
        public CSimulatorConfig()
        { }
        #endregion
    }
}
