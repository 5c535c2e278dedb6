namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Vicinity Data Rates definition
	/// </summary>
	public enum VicinityDataRates
	{
		/// <summary>
		/// Defines the options of Low Data Rates.
		/// </summary>
		LOW_DATA_RATE = 0,

		/// <summary>
		/// Defines the options of High Data Rates.
		/// </summary>
		HIGH_DATA_RATE = 1
	}
}
