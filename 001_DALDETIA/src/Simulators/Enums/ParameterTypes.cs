namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Simulator Parameter Types
	/// </summary>
	public enum ParameterTypes
	{
		/// <summary>
		/// Values are numeric codes sent to the simulator, so each must stay as it is. Three pairs
		/// share a value: 35 for the VC communication change and the complete anticollision action,
		/// 36 for the vicinity pause width and the wait for VC EOF only, and 41 for the trigger RX on
		/// and the matching trigger out. Codes 42 and 43 are not defined.
		/// </summary>
		TSCN_PARAM_CARD_TYPE = 1,
		TSCN_PARAM_SOF_LOW = 2,
		TSCN_PARAM_SOF_HIGH = 3,
		TSCN_PARAM_EGT = 4,
		TSCN_PARAM_EOF = 5,
		TSCN_PARAM_START_BIT = 6,
		TSCN_PARAM_B1 = 7,
		TSCN_PARAM_B2 = 8,
		TSCN_PARAM_B3 = 9,
		TSCN_PARAM_B4 = 10,
		TSCN_PARAM_B5 = 11,
		TSCN_PARAM_B6 = 12,
		TSCN_PARAM_B7 = 13,
		TSCN_PARAM_B8 = 14,
		TSCN_PARAM_STOP_BIT = 15,
		TSCN_PARAM_PAUSE_WIDTH = 16,
		TSCN_PARAM_FWT = 17,
		TSCN_PARAM_FDT_PCD = 18,
		TSCN_DO_TEMPO = 19,
		TSCN_DO_RF_FIELD_STRENGTH = 20,
		TSCN_DO_RF_RESET = 21,
		TSCN_DO_EXCHANGE = 22,
		TSCN_DO_PARITY_ERROR = 23,
		TSCN_DO_CHANGE_DATA_RATE = 24,
		TSCN_DO_USER_EVENT = 25,
		TSCN_DO_TRIGGER_OUT = 26,
		TSCN_PARAM_TR0 = 27,
		TSCN_PARAM_TR1 = 28,
		TSCN_PARAM_TRF = 29,
		TSCN_PARAM_FDT1_PICC = 30,
		TSCN_PARAM_FDT2_PICC = 31,
		TSCN_DO_SEQUENCE_ERROR = 32,
		TSCN_DO_EMD = 33,
		TSCN_DO_CHANGE_VC_DATA_RATE = 34,
		TSCN_DO_CHANGE_VC_COMMUNICATION = 35,
		/// <summary>
		/// Shares value 35 with TSCN_DO_CHANGE_VC_COMMUNICATION, so the two names cannot be told
		/// apart at run time and ToString may return either.
		/// </summary>
		TSCN_DO_COMPLETE_ANTICOLLISION = 35,
		TSCN_PARAM_PAUSE_WIDTH_VICINITY = 36,
		/// <summary>
		/// Shares value 36 with TSCN_PARAM_PAUSE_WIDTH_VICINITY.
		/// </summary>
		TSCN_DO_WAIT_VC_EOF_ONLY = 36,
		TSCN_EMD_SUBCARRIER = 37,
		TSCN_SET_PCD_MASK = 38,
		TSCN_DO_EXCHANGE_RAW_TYPEA = 39,
		TSCN_DO_RF_RESET_CMD = 40,
		TSCN_DO_TRIGGER_RX_ON = 41,
		TSCN_DO_HCR_INIT=44,
		TSCN_DO_HCR_EXCHANGE=45,
		/// <summary>
		/// Shares value 41 with TSCN_DO_TRIGGER_RX_ON, the trigger behaviour it is sent for.
		/// </summary>
		TSCN_DO_TRIGGER_OUT_MATCHING = TSCN_DO_TRIGGER_RX_ON
	}
}
