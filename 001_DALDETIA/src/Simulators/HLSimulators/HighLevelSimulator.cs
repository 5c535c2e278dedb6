/*
 * Declares the public surface of a high-level simulator: its execution state, whether it acts as a
 * PICC simulator, the current scenario and the last execution error, plus progress, termination
 * and state-change events. The coupler and sequencer fields are held for use by the class.
 */
using System;
using System.ComponentModel;
using DALDETIA.Simulators.Enums;
using DALDETIA.Simulators.LLSimulators;

namespace DALDETIA.Simulators.HLSimulators
{
    public partial class HighLevelSimulator : ISimulator
    {
        #region Fields
        private ICoupler _coupler;
        private IHighLevelSequencer _sequencer;
        #endregion

        #region Properties
        /// <summary>
        /// The setters are private, so only code inside this class can change these values; outside
        /// callers observe them and the events.
        /// </summary>
        public SimulatorExecutionState CurrentState { get; private set; }
        public bool IsPICCSimulator { get; private set; }
        public Scenario CurrentScenario { get; private set; }
        public Exception ExecutionError { get; private set; }
        #endregion

        #region Events
        /// <summary>
        /// Raised with the standard ProgressChangedEventArgs, which carries a percentage and an
        /// optional user state.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        public event EventHandler SimulationTerminated;

        public event EventHandler SimulationStateChanged;
        #endregion

        /// <summary>
        /// The body assigns nothing, so all fields and properties keep their type defaults after
        /// construction.
        /// </summary>
        public HighLevelSimulator(ICoupler coupler)
        {

        }
    }
}
