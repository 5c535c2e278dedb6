using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Difines the availible trigger behaviors.
	/// </summary>
	public enum TriggerBehaviors
	{
		/// <summary>
		/// Define trigger as Trigger Out.
		/// </summary>
		[EnumDisplayName("Trigger Out.")] TSCN_DO_TRIGGER_OUT = 26,

		/// <summary>
		/// Define trigger as Modulation of the card.
		/// </summary>
		[EnumDisplayName("Modulation of the card.")]TSCN_DO_TRIGGER_RX_ON = 41
	}
}
