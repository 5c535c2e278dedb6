using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Defines the current mode of the simulator.
	/// </summary>
	public enum SimulatorMode
	{
		/// <summary>
		/// Simulation mode indicates that the Simulated Card will not send / receive any signal from the outside world.
		/// </summary>
		[EnumDisplayName("Simulation Mode.")]SIM_MODE = 2
	}
}
