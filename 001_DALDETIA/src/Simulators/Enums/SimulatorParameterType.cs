/*
 * Gives named aliases for simulator parameter and action codes. Most members take their value
 * straight from ParameterTypes, so casting one to an integer gives the same code the simulator
 * receives. A few extra members carry trigger numbers and on/off states as plain numbers.
 */
using System.Diagnostics.CodeAnalysis;

namespace DALDETIA.Simulators.Enums
{
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public enum SimulatorParameterType
	{
		CardType = ParameterTypes.TSCN_PARAM_CARD_TYPE,
		PauseWidthTypeA = ParameterTypes.TSCN_PARAM_PAUSE_WIDTH,
		FrameWaitingTime = ParameterTypes.TSCN_PARAM_FWT,
		FrameDelayTimePCD = ParameterTypes.TSCN_PARAM_FDT_PCD,
		RFFieldStrength = ParameterTypes.TSCN_DO_RF_FIELD_STRENGTH,
		RFFieldReset = ParameterTypes.TSCN_DO_RF_RESET,
		/// <summary>
		/// Shares code 35 with TSCN_DO_COMPLETE_ANTICOLLISION below, so the two compare equal.
		/// </summary>
		ChangeVicinityCommunication = ParameterTypes.TSCN_DO_CHANGE_VC_COMMUNICATION,
		/// <summary>
		/// Shares code 36 with TSCN_DO_WAIT_VC_EOF_ONLY below, so the two compare equal.
		/// </summary>
		PauseWidthVicinity = ParameterTypes.TSCN_PARAM_PAUSE_WIDTH_VICINITY,
		StartBit = ParameterTypes.TSCN_PARAM_START_BIT,
		ParamB1 = ParameterTypes.TSCN_PARAM_B1,
		ParamB2 = ParameterTypes.TSCN_PARAM_B2,
		ParamB3 = ParameterTypes.TSCN_PARAM_B3,
		ParamB4 = ParameterTypes.TSCN_PARAM_B4,
		ParamB5 = ParameterTypes.TSCN_PARAM_B5,
		ParamB6 = ParameterTypes.TSCN_PARAM_B6,
		ParamB7 = ParameterTypes.TSCN_PARAM_B7,
		ParamB8 = ParameterTypes.TSCN_PARAM_B8,
		StopBit = ParameterTypes.TSCN_PARAM_STOP_BIT,
		RFFieldResetCMD = ParameterTypes.TSCN_DO_RF_RESET_CMD,
		SetTR0 = ParameterTypes.TSCN_PARAM_TR0,
		SetTR1 = ParameterTypes.TSCN_PARAM_TR1,
		SetTRF = ParameterTypes.TSCN_PARAM_TRF,
		SetFDT1_PICC = ParameterTypes.TSCN_PARAM_FDT1_PICC,
		SetFDT2_PICC = ParameterTypes.TSCN_PARAM_FDT2_PICC,
		SequenceError = ParameterTypes.TSCN_DO_SEQUENCE_ERROR,
		EMD = ParameterTypes.TSCN_DO_EMD,
		TSCN_DO_CHANGE_VC_DATA_RATE = ParameterTypes.TSCN_DO_CHANGE_VC_DATA_RATE,
		TSCN_DO_WAIT_VC_EOF_ONLY = ParameterTypes.TSCN_DO_WAIT_VC_EOF_ONLY,
		TSCN_EMD_SUBCARRIER = ParameterTypes.TSCN_EMD_SUBCARRIER,
		TSCN_SET_PCD_MASK = ParameterTypes.TSCN_SET_PCD_MASK,
		TSCN_DO_EXCHANGE_RAW_TYPEA = ParameterTypes.TSCN_DO_EXCHANGE_RAW_TYPEA,
		TSCN_DO_COMPLETE_ANTICOLLISION = ParameterTypes.TSCN_DO_COMPLETE_ANTICOLLISION,
		TSCN_DO_PARITY_ERROR = ParameterTypes.TSCN_DO_PARITY_ERROR,
		TSCN_DO_CHANGE_DATA_RATE = ParameterTypes.TSCN_DO_CHANGE_DATA_RATE,
		TSCN_DO_USER_EVENT = ParameterTypes.TSCN_DO_USER_EVENT,
		TSCN_DO_TRIGGER_OUT = ParameterTypes.TSCN_DO_TRIGGER_OUT,
		TSCN_DO_TRIGGER_RX_ON = ParameterTypes.TSCN_DO_TRIGGER_RX_ON,
		/// <summary>
		/// These four are argument values, not parameter codes. TRIGGER_OUT1 and TRIGGER_ON are
		/// both 1, the same value as CardType, and TRIGGER_OUT2 equals TSCN_PARAM_SOF_LOW at 2.
		/// Converting such a value back to a name can therefore give any of the matching members.
		/// </summary>
		TRIGGER_OUT1 = 1,
		TRIGGER_OUT2 = 2,
		TRIGGER_OFF = 0,
		TRIGGER_ON = 1,
		TSCN_PARAM_SOF_LOW = ParameterTypes.TSCN_PARAM_SOF_LOW,
		TSCN_PARAM_SOF_HIGH = ParameterTypes.TSCN_PARAM_SOF_HIGH,
		TSCN_PARAM_EGT = ParameterTypes.TSCN_PARAM_EGT,
		TSCN_PARAM_EOF = ParameterTypes.TSCN_PARAM_EOF
	}
}
