using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Defines the trigger numbers.
	/// </summary>
	public enum TriggerNumbers
	{
		/// <summary>
		/// Define the pin for the trigger out1 in PICCRx.
		/// </summary>
		[EnumDisplayName("Trigger Out 1")]TRIGGER_OUT1 = 1,

		/// <summary>
		/// Define the pin for the trigger out2 in PICCRx.
		/// </summary>
		[EnumDisplayName("Trigger Out 2")]TRIGGER_OUT2 = 2,

		/// <summary>
		/// Define the pin for the trigger out3 in PICCTx.
		/// </summary>
		[EnumDisplayName("Trigger Out 3")]TRIGGER_OUT3 = 3

	}
}
