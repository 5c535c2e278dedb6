using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MPModel.Exceptions;
using MPModel.Enums;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.Simulation;
using DALDETIA.HLSimulator.Tools;

namespace DALDETIA.HLSimulator.Deprecated
{
    /// <summary>
    /// This class manages all the simulators running, it encapsulates a "kind of" Singleton for the main thread management
    /// </summary>
    public sealed class CHLSimulatorsManager : IHLSimulatorsManager
    {
        /// <summary>
        /// Default wait per WaitSimEvent call, so the loop rechecks its state about once a second.
        /// </summary>
        private static readonly int WAITSIMEVENT_DEFAULT_TIMEOUT = 1000; //ms
        private readonly Dictionary<string, CHLSimulator> _dicSimulators;
        /// <summary>
        /// Keyed by protocol value; Init must add a zero entry for each key before
        /// DiscoverSimulators increments it, or the increment throws.
        /// </summary>
        private readonly Dictionary<int, int> _simulatorsCount;
        private readonly ICoupler _coupler;
        private readonly Dictionary<string, CHLSimulatorLogger> _loggers = new Dictionary<string, CHLSimulatorLogger>();
        private readonly HashSet<string> _enabledLoggers = new HashSet<string>();
        private Thread _threadLoop;
        private SimulationThreadState _threadState;
        private AutoResetEvent _autoResetEvent;

        /// <summary>
        /// Gets or sets the state of the discovery of simulators
        /// </summary>
        /// <value>The discovered.</value>
        public HlsimulatorDiscoveryState Discovered { get; private set; }

        /// <summary>
        /// Gets or sets the timeout at WaitSimEvent
        /// </summary>
        /// <value>The timeout.</value>
        public int Timeout { get; set; }

        /// <summary>
        /// Creates an instance of the CHLSimulatorsManager
        /// </summary>
        /// <param name="coupler"></param>
        public CHLSimulatorsManager(ICoupler coupler)
        {
            _dicSimulators = new Dictionary<string, CHLSimulator>();
            _simulatorsCount = new Dictionary<int, int>();
            _threadState = SimulationThreadState.Stopped;
            _coupler = coupler;
            Timeout = WAITSIMEVENT_DEFAULT_TIMEOUT;
            Discovered = HlsimulatorDiscoveryState.NotDiscovered;
        }

        /// <summary>
        /// Discover the simulator present on coupler (protocols which can be used)
        /// </summary>
        private void DiscoverSimulators()
        {
            // Set to Absent first so the state stays Absent when the coupler lists no interface.
            Discovered = HlsimulatorDiscoveryState.Absent;
            CHLSimulator sim = null;
            foreach (CSimProtocol interfaceSimu in _coupler.SimulatorInfo.InterfaceList)
            {
                //Increments a counter per interface : several daughter boards can allow the same interface
                _simulatorsCount[(int) interfaceSimu.Value]++;
                //create a simulator item per interface / protocol
                switch (interfaceSimu.Value)
                {
                    // Only NFC, ISO 14443 and ISO 7816-3 build a simulator; any other protocol
                    // is left out.
                    case (long)EEmvSimulationProtocol.Nfc:
                        sim = new CHLNFCSimulator(_coupler);
                        break;
                    case (long)EEmvSimulationProtocol.Iso7816_3:
                        sim = new CHL7816_3Simulator(_coupler);
                        break;
                    case (long)EEmvSimulationProtocol.Iso14443V34:
                        sim = new CHL14443Simulator(_coupler);
                        break;
                    default:
                        continue;
                }
                // Keyed by label, so an interface listed twice keeps one simulator.
                _dicSimulators[interfaceSimu.Label] = sim;
            }
            //This means that at least a simulator is present
            if (_coupler.SimulatorInfo.InterfaceList.Count > 0)
                Discovered = HlsimulatorDiscoveryState.Discovered;
        }
        
        /// <summary>
        /// Waiting for incoming simulation events and process them upon reception
        /// </summary>
        public void SimulatorLoop()
        {
            int count = 0;
            // With no simulator discovered there is nothing to wait on, so the loop ends at once;
            // otherwise all simulators share the first one's communication object.
            if (_dicSimulators.Count == 0)
                return;
            CComSimulatorHighLevelMode comSimulator = _dicSimulators.First().Value.ComSimulator;
            CSimProtocol[] listInterface = new CSimProtocol[_dicSimulators.Count];
            
            foreach (var simuDevice in _dicSimulators)
            {
                listInterface[count++] = simuDevice.Value.SimulatorProtocol;
            }
            // Running is set before the wait handle exists, so a pause request can arrive while
            // _autoResetEvent is still null; PauseSimulatorLoop checks for that.
            _threadState = SimulationThreadState.Running;
            _autoResetEvent = new AutoResetEvent(false);
            try
            {
                // The loop ends once StopSimulators sets StopRequestPending; it notices only after
                // the current wait returns, so stopping can take up to Timeout ms.
                while (_threadState != SimulationThreadState.Stopped && _threadState != SimulationThreadState.StopRequestPending)
                {
                    if (_threadState == SimulationThreadState.Pause)
                    {
                        // Blocks until PauseSimulatorLoop(false) or StopSimulators signals; the
                        // next wait for events starts only after that.
                        _autoResetEvent.WaitOne();
                    }
                    CSimProtocol simProtocol; //Setted on out from WaitSimEvent
                    var evtResult = comSimulator.WaitSimEvent(Timeout, listInterface, out simProtocol);
                    // Zero means the wait timed out with no event.
                    if (evtResult != 0) //not a timeout ( != SimEvent_None)
                    {
                        CSimEvent evt;
                        switch (simProtocol.Value)
                        {
                            case (long)ECommonSimulationProtocol.Iso:
                                evt = CSimEvent.GetFromValue_Iso(evtResult);
                                break;
                            case (long)EEmvSimulationProtocol.Iso14443V34:
                                evt = CSimEvent.GetFromValue_14443(evtResult);
                                break;
                            case (long)EEmvSimulationProtocol.Nfc:
                                evt = CSimEvent.GetFromValue_NFC(evtResult);
                                break;
                            case (long)EEmvSimulationProtocol.VicinityBPrime:
                                evt = CSimEvent.GetFromValue_Vicinity(evtResult);
                                break;
                            case (long)EEmvSimulationProtocol.Felica:
                                evt = CSimEvent.GetFromValue_Felica(evtResult);
                                break;
                            // Any protocol not listed is decoded as SWP LLC.
                            default:
                                evt = CSimEvent.GetFromValue_SwpLlc(evtResult);
                                break;
                        }
                        //Handle event will process the event 
                        _dicSimulators[simProtocol.Label].Handle(evt);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the loop thread; only the stack trace is written and the
                // state stays as it was.
                Console.WriteLine("Caught in thread" + e.StackTrace) ;
            }
        }

        /// <summary>
        /// Initialize manager
        /// </summary>
        public void Init()
        {
            // Must run before DiscoverSimulators, which increments these counters. A protocol
            // listed twice gets one counter.
            foreach (CSimProtocol interfaceSimu in _coupler.SimulatorInfo.InterfaceList)            
                _simulatorsCount[(int)interfaceSimu.Value] = 0; 
            DiscoverSimulators();
        }

        /// <summary>
        /// First inits simulators
        /// </summary>
        public void FirstInitSimulators()
        {
            foreach (KeyValuePair<string, CHLSimulator> entry in _dicSimulators)
                entry.Value.InitStartSimulator();
        }
        /// <summary>
        /// Start the simulators
        /// </summary>
        public void StartSimulators()
        {
            foreach (KeyValuePair<string, CHLSimulator> entry in _dicSimulators)
                entry.Value.StartSimulator();
            // Simulators are started before the event loop thread begins waiting on them.
            LaunchMainThreadLoop();
        }

        /// <summary>
        /// Starts the simulators with timeout
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        public void StartSimulators(int timeout)
        {
            foreach (KeyValuePair<string, CHLSimulator> entry in _dicSimulators)
                entry.Value.StartSimulator(timeout);
            LaunchMainThreadLoop();
        }

        /// <summary>
        /// Start the simulators with sending events.
        /// </summary>
        public void StartSimulatorsNoInit()
        {
            foreach (KeyValuePair<string, CHLSimulator> entry in _dicSimulators)
                entry.Value.StartSimulatorNoInit();
            LaunchMainThreadLoop();
        }

        /// <summary>
        /// Start the simulators with a timeout and sending events
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        public void StartSimulatorsNoInit(int timeout)
        {
            foreach (KeyValuePair<string, CHLSimulator> entry in _dicSimulators)
                entry.Value.StartSimulatorNoInit(timeout);
            LaunchMainThreadLoop();
        }

        private void LaunchMainThreadLoop()
        {
            // Each start creates a new loop thread and replaces the reference; starting twice
            // without a stop leaves the earlier thread running.
            _threadLoop = new Thread(SimulatorLoop){Name = "DALDETIA.HLSimulator.CHLSimulatorsManager.StartSimulators"};
            _threadLoop.Start();
        }

        /// <summary>
        /// Stop the simulators
        /// </summary>
        public void StopSimulators()
        {
            // Join waits for the loop to see the stop request, which can take up to Timeout ms; a
            // paused loop is woken first. Simulators are stopped only after the loop has exited.
            _threadState = SimulationThreadState.StopRequestPending;
            if (_autoResetEvent != null)
                _autoResetEvent.Set();
            if (_threadLoop != null)
                _threadLoop.Join();
            _threadState = SimulationThreadState.Stopped;
            foreach (var entry in _dicSimulators)
                entry.Value.StopSimulator();
        }

        /// <summary>
        /// Gets the specifc simulator interface for a use external to the simulator, it will not participate in 
        /// the Loop for waiting events.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        /// <returns></returns>
        public IHLSimulator GetSimulatorInterface(CSimProtocol protocol)
        {
            // Returns null rather than throwing for an unknown protocol.
            if (!_dicSimulators.ContainsKey(protocol.Label))
                return null;
            return _dicSimulators[protocol.Label];
        }

        /// <summary>
        /// Toggles simulators : enables or disables a simulator by stopping or starting inside the main loop. 
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        /// <param name="bEnable">if set to <c>true</c> [b enable].</param>
        /// <exception cref="CMPException"><b>EErrorCode.NO_SUCH_SIMULATOR</b> </exception>
        public void ToggleSimulatorInterface(CSimProtocol protocol, bool bEnable)
        {
            // Only starts or stops that simulator; the loop keeps waiting on the same interface
            // list.
            if (_dicSimulators.ContainsKey(protocol.Label))
            {
                if (bEnable)
                    _dicSimulators[protocol.Label].StartSimulator();
                else
                    _dicSimulators[protocol.Label].StopSimulator();
            }
            else
                throw new CMPException(EErrorCode.NO_SUCH_SIMULATOR, "CHLSimulatorsManager" , "ToggleSimulatorInterface(CSimProtocol protocol, bool bEnable)");
        }

        /// <summary>
        /// Assigns a logger to the simulator of the protocol.
        /// </summary>
        /// <exception cref="CMPException"><b>EErrorCode.NO_SUCH_SIMULATOR</b> </exception>
        public void AssignLoggerToSimInterface(CSimProtocol protocol, CHLSimulatorLogger logger)
        {
            if (!_dicSimulators.ContainsKey(protocol.Label))
                throw new CMPException(EErrorCode.NO_SUCH_SIMULATOR, "CHLSimulatorsManager", "AssignLoggerToSimInterface");
            _loggers[protocol.Label] = logger;
        }

        /// <summary>
        /// Enables or disables the logger of the simulator of the protocol.
        /// </summary>
        /// <exception cref="CMPException"><b>EErrorCode.NO_SUCH_SIMULATOR</b> </exception>
        public void ToggleSimulatorLogger(CSimProtocol protocol, bool bEnable)
        {
            if (!_dicSimulators.ContainsKey(protocol.Label))
                throw new CMPException(EErrorCode.NO_SUCH_SIMULATOR, "CHLSimulatorsManager", "ToggleSimulatorLogger");
            if (bEnable)
                _enabledLoggers.Add(protocol.Label);
            else
                _enabledLoggers.Remove(protocol.Label);
        }

        /// <summary>
        /// Pauses the simulator loop. This stops waintin for events.
        /// </summary>
        /// <param name="pause">if set to <c>true</c> [pause].</param>
        public void PauseSimulatorLoop(bool pause)
        {
            // Pausing takes effect only from Running; requests in any other state are ignored.
            if (pause && (_threadState == SimulationThreadState.Running))
            {
                _threadState = SimulationThreadState.Pause;
            }
            else if ((_autoResetEvent != null) && (!pause) && (_threadState == SimulationThreadState.Pause))
            {
                // State is set before signalling so the woken loop sees Running.
                _threadState = SimulationThreadState.Running;
                _autoResetEvent.Set();
            }
        }

        private enum SimulationThreadState
        {
            Stopped, Running, StopRequestPending, Pause
        }

        /// <summary>
        /// States of the protocol miming support detection for coupler/DB
        /// </summary>
        public enum HlsimulatorDiscoveryState
        {
            NotDiscovered, Discovered, Absent
        }
    }
}
