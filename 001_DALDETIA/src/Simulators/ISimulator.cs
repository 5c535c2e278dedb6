/*
 * Declares a disposable simulator that runs a Scenario through the sequencer. It offers calls to
 * create a sequencer scenario, add its requests, execute it with a timeout, and close it.
 * Progress, state changes and termination are raised as events. CurrentState, CurrentScenario and
 * ExecutionError report where a run stands and any error it hit.
 */
using System;
using DALDETIA.Simulators.Enums;
using DALDETIA.Simulators.LLSimulators;

namespace DALDETIA.Simulators
{
    public interface ISimulator : IDisposable
    {
        SimulatorExecutionState CurrentState { get; }

        bool IsPICCSimulator { get; }

        Scenario CurrentScenario { get; }

        Exception ExecutionError { get; }

        event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;

        event EventHandler SimulationTerminated;

        event EventHandler SimulationStateChanged;

        void CreateSequencerScenario(Scenario scenario, long reserved = 0);

        void AddRequestsToSequencerScenario();

        void ExecuteSequencerScenario(long timeout, long reserved = 0);

        void CloseSequencerScenario();
    }
}
