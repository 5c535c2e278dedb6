using System;
using System.ComponentModel;
using DALDETIA.Simulators.Enums;
using DALDETIA.Simulators.LLSimulators;

namespace DALDETIA.Simulators.HLSimulators
{
    /// <summary>
    /// Scenario members of ISimulator, as LowLevelSimulator does them, over the high-level
    /// sequencer.
    /// </summary>
    public partial class HighLevelSimulator
    {
        /// <summary>
        /// Sets the state and raises SimulationStateChanged.
        /// </summary>
        private void SetState(SimulatorExecutionState state)
        {
            CurrentState = state;
            SimulationStateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Creates a sequencer scenario; it must be called before adding requests and executing.
        /// </summary>
        public void CreateSequencerScenario(Scenario scenario, long reserved = 0)
        {
            if (scenario == null)
            {
                throw new ArgumentNullException(nameof(scenario));
            }
            if (scenario.Count == 0)
            {
                throw new ArgumentException("No exchange found in the scenario.", nameof(scenario));
            }
            scenario.ScenarioId = _sequencer.CreateScenario(reserved);
            CurrentScenario = scenario;
            SetState(SimulatorExecutionState.ScenarioOpened);
        }

        /// <summary>
        /// Adds every request of the current scenario to the sequencer; only the first one
        /// synchronizes. Progress is the percentage of requests added.
        /// </summary>
        public void AddRequestsToSequencerScenario()
        {
            int i = 0;
            SetState(SimulatorExecutionState.ScenarioConfigurationRunning);
            foreach (Request r in CurrentScenario)
            {
                _sequencer.AddRequestToScenario(r, i == 0);
                i++;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs((i * 100) / CurrentScenario.Count, "Action " + r.Name + " added to the sequencer."));
            }
        }

        /// <summary>
        /// Executes the scenario. An error is kept in ExecutionError, not thrown; SimulationTerminated
        /// is raised in both cases.
        /// </summary>
        public void ExecuteSequencerScenario(long timeout, long reserved = 0)
        {
            SetState(SimulatorExecutionState.ScenarioRunning);
            try
            {
                _sequencer.ExecuteScenario(timeout, reserved);
                ExecutionError = null;
                SetState(SimulatorExecutionState.ExecutionTerminatedSuccessfully);
            }
            catch (Exception ex)
            {
                ExecutionError = ex;
                SetState(SimulatorExecutionState.ExecutionTerminatedWithErrors);
            }
            finally
            {
                SimulationTerminated?.Invoke(this, EventArgs.Empty);
            }
        }

        public void CloseSequencerScenario()
        {
            _sequencer.CloseScenario();
            SetState(SimulatorExecutionState.NoScenario);
        }

        /// <summary>
        /// Closes a scenario that is still open.
        /// </summary>
        public void Dispose()
        {
            if (CurrentState != SimulatorExecutionState.NoScenario)
            {
                CloseSequencerScenario();
            }
        }
    }
}
