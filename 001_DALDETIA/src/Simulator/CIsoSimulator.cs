/*
 * Drives the ISO 7816 contact simulation through a CComContactSimulatorHighLevelMode object, using
 * protocol value 2 for start, stop and event waits. The resource pair opens and closes resource
 * 488. Open and Close switch the ISO 7816 interface on that object and keep the IsOpen flag, and
 * StartSimulator passes a configuration's events to the simulator. Nothing here enforces an order
 * of calls; each method forwards straight to the device object.
 */
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.Simulation;


namespace DALDETIA.Simulator
{
    /// <summary>
    /// Iso7816 simulator
    /// </summary>
    public class CIsoSimulator : IIsoSimulator
    {
        #region Private Fields
        private const string NAME = "Iso7816";
        private readonly CComContactSimulatorHighLevelMode m_comSimulator;
        /// <summary>
        /// Returned as-is by AvailableEvents; StartSimulator sends the configuration's events, not
        /// these.
        /// </summary>
        private readonly CSimEvent[] m_availableEvents;

        /// <summary>
        /// Changed only by Open and Close, not by the resource methods, so it tracks the ISO 7816
        /// interface as switched through this instance.
        /// </summary>
        private bool m_IsOpen = false;
        #endregion

        #region Constructor
        public CIsoSimulator(CComContactSimulatorHighLevelMode comSimulator, CSimEvent[] availableEvents)
        {
            m_comSimulator = comSimulator;
            m_availableEvents = availableEvents;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Available events
        /// </summary>
        public CSimEvent[] AvailableEvents { get { return m_availableEvents; } }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get { return NAME; } }
        #endregion

        #region ISimulator Members		
        /// <summary>
        /// Open Simulator Interface Resource
        /// </summary>
        public void OpenSimulatorRessource()
        {
            m_comSimulator.OpenResource(488, 0);
        }

        /// <summary>
        /// Close Simulator Interface Resource
        /// </summary>
        public void CloseSimulatorRessource()
        {
            m_comSimulator.CloseResource(488);
        }

        /// <summary>
        /// Return IsOpen
        /// </summary>
        public bool IsOpen { get { return m_IsOpen; } }

        /// <summary>
        /// Open resource
        /// </summary>
        public void Open()
        {
            m_comSimulator.OpenIso7816();
            m_IsOpen = true;
        }

        /// <summary>
        /// Close resource
        /// </summary>
        public void Close()
        {
            m_comSimulator.CloseIso7816();
            m_IsOpen = false;
        }

        /// <summary>
        /// Start simulator
        /// </summary>
        public void StartSimulator(CSimulatorConfig config)
        {
            // config must be non-null; its Events array goes to the simulator unchanged, with the
            // ISO 7816 protocol value.
            m_comSimulator.SimStart(CSimProtocol.GetSimProtocolFromValue(2), config.Events);
        }

        /// <summary>
        /// Stop simulator
        /// </summary>
        public void StopSimulator(int timeout_ms)
        {
            m_comSimulator.SimStop(CSimProtocol.GetSimProtocolFromValue(2));
        }

        /// <summary>
        /// Wait simulator event
        /// </summary>
        /// <param name="timeout"></param>
        public void WaitSimEvent(int timeout)
        {
            CSimProtocol simEvent;
            // Waits up to timeout on the ISO 7816 protocol only.
            m_comSimulator.WaitSimEvent(timeout, new CSimProtocol[] { CSimProtocol.GetSimProtocolFromValue(2) }, out simEvent);
        }
        #endregion

        #region ToString
        /// <summary>
        /// Returns the same fixed name as Name.
        /// </summary>
        public override string ToString()
        {
            return NAME;
        }
        #endregion
    }
}
