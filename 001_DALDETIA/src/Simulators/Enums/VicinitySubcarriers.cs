namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Defines the elements of subcarriers used in VCD communication.
	/// </summary>
	public enum VicinitySubcarriers
	{
		/// <summary>
		/// One subcarrier.
		/// </summary>
		ONE_SUBCARRIER = 1,

		/// <summary>
		/// Two subcarriers.
		/// </summary>
		TWO_SUBCARRIERS = 2
	}
}
