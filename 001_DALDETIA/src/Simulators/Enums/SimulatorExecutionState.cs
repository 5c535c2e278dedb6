using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Defines the possible states of the simulator for the LL API.
	/// </summary>
	public enum SimulatorExecutionState
	{
		/// <summary>
		/// No scenario has been loaded yet in the simulator.
		/// </summary>
		[EnumDisplayName("No Scenario loaded.")]NoScenario = 0,

		/// <summary>
		/// Scenario is created and in memory.
		/// </summary>
		[EnumDisplayName("Scenario is created.")]ScenarioOpened = 1,

		/// <summary>
		/// Scenario is configuring into the simulator.
		/// </summary>
		[EnumDisplayName("The sequencer is configuring the scenario.")]ScenarioConfigurationRunning = 2,

		/// <summary>
		/// Scenario is running into the simulator.
		/// </summary>
		[EnumDisplayName("Scenario is running in the sequencer.")]ScenarioRunning = 3,

		/// <summary>
		/// Scenario has been terminated into the simulator without any error.
		/// </summary>
		[EnumDisplayName("Scenario execution has terminated successfully.")]ExecutionTerminatedSuccessfully = 4,

		/// <summary>
		/// Scenario has been terminated into the simulator because an error occurred during the configuration or running process.
		/// </summary>
		[EnumDisplayName("Scenario execution has terminated with error.")]ExecutionTerminatedWithErrors = 5
	}
}
