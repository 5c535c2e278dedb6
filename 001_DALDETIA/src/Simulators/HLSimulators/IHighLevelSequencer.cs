using System;
using DALDETIA.Simulators.Enums;
using DALDETIA.Simulators.LLSimulators;

namespace DALDETIA.Simulators.HLSimulators
{
	/// <summary>
	/// Interface that define the behaviors of a high-level PICCRx simulator.
	/// This interface provide high-level simulator functionality.
	/// </summary>
	public interface IHighLevelSequencer
	{
		/// <summary>
		/// Gets the unique identifier representing the current scenario (returned by CreateScenario).
		/// </summary>
		long CurrentScenarioId { get; }

		/// <summary>
		/// Gets the current state of this simulator.
		/// </summary>
		SequencerState CurrentState { get; }

		/// <summary>
		/// Fired when the current simulator state has changed.
		/// </summary>
		event EventHandler CurrentStateChanged;

		/// <summary>
		/// Create the pointer to the container used by the simulator to store all actions.
		/// </summary>
		/// <param name="reserved">Reserved parameter for future compatibilty.</param>
		/// <returns>Unique identifier that reference the scenario.</returns>
		long CreateScenario( long reserved = 0 );

		/// <summary>
		/// Close a scenario.
		/// </summary>
		void CloseScenario();

		/// <summary>
		/// This function creates and downloads a scenario based on added requests.
		/// </summary>
		/// <param name="timeout">Execution timeout in milliseconds. If no response is sent by the card within the timeout duration, the Sequencer stops. FWT parameter has no impact on this timeout. If high speed communication between PC and Simulator is required, use TSCN_DoCreateScenario and TSCN_DoExecuteScenario separately.</param>
		/// <param name="reserved">Reserved parameter for future compatibility.</param>
		void ExecuteScenario( long timeout, long reserved = 0 );

		/// <summary>
		/// Add a request in a simulator scenario.
		/// </summary>
		/// <param name="request">The request to be sent to the simulator.</param>
		/// <param name="synchronize">Value to represent whether the synchronization between the request sent to the simulator and the response received from the simulator.</param>
		/// <exception cref="NotImplementedException">Raise when the command is not implement by the simulator.</exception>
		void AddRequestToScenario( Request request, bool synchronize );

		/// <summary>
		/// Define the NFC card mode to apply on next scenario execution.
		/// </summary>
		/// <param name="mode">The targeted execution mode.</param>
		/// <param name="behavior">The behavior we want to simulate.</param>
		/// <param name="dataRate">The targeted datarate.</param>
		void ConfigureNFC ( NFCMode mode, NFCBehavior behavior, NFCDataRates dataRate );
	}
}
