using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Defines the steps of the trigger.
	/// </summary>
	public enum TriggerState
	{
		/// <summary>
		/// Indicate the enable of the trigger in PICCRx.
		/// </summary>
		[EnumDisplayName("Trigger ON")] TRIGGER_ON = 1,

		/// <summary>
		/// Indicate the disable of the trigger in PICCRx.
		/// </summary>
		[EnumDisplayName("Trigger OFF")] TRIGGER_OFF = 0
	}
}
