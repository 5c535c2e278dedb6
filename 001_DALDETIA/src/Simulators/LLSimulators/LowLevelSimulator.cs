using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DALDETIA.Simulators.Enums;

namespace DALDETIA.Simulators.LLSimulators
{
    /// <summary>
    /// Implements a low level simulator structure, which is really close to simulator's manipulation API.
    /// </summary>
    public class LowLevelSimulator : ISimulator
    {
        #region Class attributes

        /// <summary />
        private readonly ICoupler _coupler;

        /// <summary />
        private ILowLevelSequencer _sequencer;

        /// <summary />
        private SimulatorExecutionState _currentState;

        #endregion

        #region Events
        /// <summary>
        /// Simulation progression event. Is raised each time something is added to a scenario.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Manages ProgressChanged events thrown by the <see cref="LowLevelSimulator"/>.
        /// </summary>
        /// <param name="e">This event's arguments.</param>
        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            // The delegate is copied into a local so a handler removed between the null check and
            // the call cannot cause a null reference.
            ProgressChangedEventHandler handler = ProgressChanged;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Event handler called when a simulation is terminated.
        /// </summary>
        public event EventHandler SimulationTerminated;

        /// <summary>
        /// Manages SimulationTerminated events thrown by the <see cref="LowLevelSimulator"/>.
        /// </summary>
        protected virtual void OnSimulationTerminated()
        {
            EventHandler handler = SimulationTerminated;

            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event raised when current state is modified.
        /// </summary>
        public event EventHandler SimulationStateChanged;
        /// <summary>
        /// Manages SimulationStateChanged events thrown by the <see cref="LowLevelSimulator"/>.
        /// </summary>
        protected virtual void OnSimulationStateChanged()
        {
            EventHandler handler = SimulationStateChanged;

            handler?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Returns latest simulated scenario's state. <see cref="SimulatorExecutionState"/>.
        /// </summary>
        public SimulatorExecutionState CurrentState
        {
            get { return _currentState; }
            // Every assignment raises SimulationStateChanged, including the first one made in the
            // constructor.
            private set
            {
                _currentState = value;
                this.OnSimulationStateChanged();
            }
        }

        /// <summary>
        /// Gives status about the simulation type. <b>true</b> if the simulation is done for a PICC,
        /// <b>false otherwise</b>.
        /// </summary>
        public bool IsPICCSimulator
        {
            get;
            private set;
        }

        public Scenario CurrentScenario { get; private set; }

        /// <summary>
        /// Returns the exception raised during latest simulation execution or null if not applicable.
        /// </summary>
        public Exception ExecutionError
        {
            get;
            private set;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="coupler">Reference to a coupler.</param>
        /// <param name="isPICCSimulator">Reference to a coupler.</param>
        public LowLevelSimulator(ICoupler coupler, bool isPICCSimulator)
        {
            _coupler = coupler;
            // At this point no handler can be attached yet, so the event raised by this assignment
            // reaches no one.
            this.CurrentState = SimulatorExecutionState.NoScenario;
            this.IsPICCSimulator = isPICCSimulator;
            this.CurrentScenario = null;
        }

        /// <summary>
        /// Creates a sequencer scenario. <b>CreateSequencerScenario</b> must be executed after scenario has been set and before executing it.
        /// </summary>
        /// <param name="scenario">Scenario to be executed.</param>
        /// <param name="reserved">Reserved. Used when calling inner <see cref="ILowLevelSequencer.CreateScenario"/> method.</param>
        public void CreateSequencerScenario(Scenario scenario, long reserved = 0)
        {
            // The arguments are validated before any sequencer is created, so a bad scenario sends
            // no command to the simulator.
            if (scenario == null)
            {
                throw new ArgumentNullException(nameof(scenario));
            }

            // An empty scenario is rejected because AddRequestsToSequencerScenario divides by the
            // request count.
            if (scenario.Count == 0)
            {
                throw new ArgumentException("No exchange found in the scenario.", nameof(scenario));
            }

            // Defines which sequencer has to be used
            if (this.IsPICCSimulator)
            {
                // A new sequencer replaces any previous one without disposing it or closing its
                // scenario.
                _sequencer = new LowLevelPICCSequencer(_coupler);

                // Default mode is Passive mode, because PCD and PICC simulators are paired, and we need PCD carrier to correctly run PICC tests
                _sequencer.ConfigureNFC(NFCMode.NFC_PASSIVE_MODE, NFCBehavior.NFC_TARGET, NFCDataRates.NFC106);
            }
            else
            {
                _sequencer = new LowLevelPCDSequencer(_coupler);
            }

            // The id returned by the simulator is stored on the scenario before it becomes
            // current, so the scenario and the sequencer refer to the same id.
            scenario.ScenarioId = _sequencer.CreateScenario(reserved);

            // Link scenario to this.
            this.CurrentScenario = scenario;

            // Update state
            this.CurrentState = SimulatorExecutionState.ScenarioOpened;
        }

        /// <summary>
        /// Adds all requests of the current scenario to the sequencer. <see cref="CreateSequencerScenario"/> must have been called before this method.
        /// </summary>
        public void AddRequestsToSequencerScenario()
        {
            // Only the first request asks for synchronization; it is cleared after each loop
            // iteration.
            bool synchronize = true;
            int i = 0;
            // The request count is read once, before the loop; CreateSequencerScenario has already
            // rejected zero.
            int countRequests = CurrentScenario.Count;
            var progressString = new System.Text.StringBuilder();
            this.CurrentState = SimulatorExecutionState.ScenarioConfigurationRunning;

            // Requests are sent in the scenario's enumeration order, so the time-code ordering
            // must already be applied by the scenario.
            foreach (Request r in CurrentScenario)
            {
                _sequencer.AddRequestToScenario(r, synchronize);

                // Build progress string and raise associated event.
                progressString.AppendFormat("Action {0}\t", r.Name);
                if (r.ExpectedResponse != null)
                {
                    progressString.AppendFormat("Response {0}", r.ExpectedResponse.ResponseType);
                }
                else
                {
                    progressString.Append("No Response");
                }

                progressString.Append(" added to the sequencer.");

                // Progress is the integer percentage of requests added, for example the 1st of 3
                // gives 33 and the 3rd gives 100.
                int progress = ((i + 1) * 100) / countRequests;
                this.OnProgressChanged(new ProgressChangedEventArgs(progress, progressString.ToString()));
                progressString.Clear();

                i++;

                // Only for requests starting the sequence.
                synchronize = false;
            }
        }

        /// <summary>
        /// Executes sequencer scenario. <see cref="AddRequestsToSequencerScenario"/> must have been called before this method.
        /// </summary>
        /// <param name="timeout">Timeout while executing scenario, in milliseconds.</param>
        /// <param name="reserved">Reserved</param>
        public void ExecuteSequencerScenario(long timeout, long reserved = 0)
        {
            this.CurrentState = SimulatorExecutionState.ScenarioRunning;
            // Exceptions are stored in ExecutionError and not rethrown, so callers must check
            // CurrentState or ExecutionError.
            try
            {
                _sequencer.ExecuteScenario(timeout, reserved);
                // If scenario is finished correctly, we can set executionError to null.
                this.ExecutionError = null;
                this.CurrentState = SimulatorExecutionState.ExecutionTerminatedSuccessfully;
            }
            catch (Exception ex)
            {
                // If an error occurred, we store the exception.
                this.ExecutionError = ex;
                // The error state is set before SimulationTerminated is raised, so handlers can
                // read the outcome.
                this.CurrentState = SimulatorExecutionState.ExecutionTerminatedWithErrors;
            }
            finally
            {
                // In case of success or failure we signal the end of the simulation.
                this.OnSimulationTerminated();
            }
        }

        /// <summary>
        /// Close sequencer scenario.
        /// </summary>
        public void CloseSequencerScenario()
        {
            // If this close throws, the state stays unchanged, so a later Dispose tries the close
            // again.
            _sequencer.CloseScenario();
            this.CurrentState = SimulatorExecutionState.NoScenario;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // A scenario that is still open is closed first, so Dispose sends a close command to
            // the simulator.
            if (this.CurrentState != SimulatorExecutionState.NoScenario)
            {
                this.CloseSequencerScenario();
            }

            _sequencer?.Dispose();
        }
        #endregion
    }
}
