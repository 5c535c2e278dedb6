namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Internal states used by the sequencers (Low-level and High-level).
	/// </summary>
	public enum SequencerState
	{
		/// <summary>
		/// State after class unpacking, must call initialize.
		/// </summary>
		NotInitialized = 0,

		/// <summary>
		/// Scenario has been created, request may be added.
		/// </summary>
		ScenarioCreated = 1,

		/// <summary>
		/// At least one request has been added to scenario.
		/// </summary>
		ScenarioActionsAdded = 2,

		/// <summary>
		/// Request execution id running, with no errors.
		/// </summary>
		ScenarioRunning = 3,

		/// <summary>
		/// All request processed. All Response processed.
		/// </summary>
		ScenarioCompletedSuccessfully = 4,

		/// <summary>
		/// Request processing interrumpted.  Response unprocessed.
		/// </summary>
		ScenarioCompletedWithError = 5
	}
}
