using System;
using DALDETIA.Simulators.Enums;
using DALDETIA.Simulators.HLSimulators.Enums;

namespace DALDETIA.Simulators.LLSimulators
{
	/// <summary>
	/// Disposable, so the scenario and device resources it holds must be released by the owner.
	/// </summary>
	public interface ILowLevelSequencer : IDisposable
	{
		/// <summary>
		/// Gets the unique identifier representing the current scenario (returned by CreateScenario). 
		/// </summary>
		long CurrentScenarioId { get; }

		/// <summary>
		/// Follows the SequencerState order: NotInitialized, ScenarioCreated, ScenarioActionsAdded,
		/// ScenarioRunning, and then one of the two completed states. CurrentStateChanged is raised
		/// on each change.
		/// </summary>
		SequencerState CurrentState { get; }

		event EventHandler CurrentStateChanged;

		/// <summary>
		/// The returned id becomes CurrentScenarioId. The reserved argument is kept at 0.
		/// </summary>
		long CreateScenario(long reserved = 0);
		void CloseScenario(); // Close Scenario
		/// <summary>
		/// The timeout is in milliseconds. It limits the wait for a card response and is
		/// independent of FWT.
		/// </summary>
		void ExecuteScenario(long timeout, long reserved = 0);
		void AddRequestToScenario(Request request, bool synchronize); // Add Scenario Command

		/// <summary>
		/// Define the NFC card mode to apply on next scenario execution.
		/// </summary>
		/// <param name="mode">The targeted execution mode.</param>
		/// <param name="behavior">The behavior we want to simulate.</param>
		/// <param name="dataRate">The targeted datarate.</param>
		void ConfigureNFC ( NFCMode mode, NFCBehavior behavior, NFCDataRates dataRate );
	}
}
