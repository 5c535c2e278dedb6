using System.Diagnostics.CodeAnalysis;

namespace DALDETIA.Simulators.HLSimulators.Enums
{
	/// <summary>
	/// Each value is a bit in a 32-bit event mask, and the bits can be combined with OR. The
	/// meaning of a bit depends on the active protocol. The 14443, FeliCa, Vicinity and NFC groups
	/// reuse the same bits, so the active protocol has to be known before a mask can be decoded.
	/// </summary>
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public enum SimulatorEventMask
	{
		/// <summary>
		/// The field power bits 0x0200 and 0x0400 are shared by all protocols. The NFC group still
		/// reuses nothing at these two positions.
		/// </summary>
		SIM_EVT_CL_FIELD_POWER_ON = 0x0200, // This bit indicates a power on of the RF field. This event can be activated by all protocols.
		SIM_EVT_CL_FIELD_POWER_OFF = 0x0400, // This bit indicates a power off of the RF field. This event can be activated by all protocols.
		/// <summary>
		/// FeliCa, Vicinity and NFC frame received and sent reuse bits 0x1 and 0x2.
		/// </summary>
		SIM_EVT_CL_14443_FRAME_RECEIVED = 0x00000001, // This bit indicates a TCL frame has been received by the PICC. This event can be activated by all protocols. TCL
		SIM_EVT_CL_14443_FRAME_SENT = 0x00000002, // This bit indicates a TCL frame has been sent by the PICC. TCL
		SIM_EVT_CL_14443_APDU_RECEIVED = 0x00000004, //1 This bit indicates an APDU frame has been received by the PICC. TCL
		SIM_EVT_CL_14443_RAPDU_SENT = 0x00000008, //2 This bit indicates an APDU frame has been sent by the PICC. TCL
		SIM_EVT_CL_14443_PPS_REQUEST = 0x00000010, //3 This bit indicates a PPS request frame has been received by the PICC. TCL
		SIM_EVT_CL_14443_PPS_RESPONSE_SENT = 0x00000020, //4 This bit indicates a PPS response frame has been sent by the PICC. TCL
		SIM_EVT_CL_14443_WTX_REQUEST_SENT = 0x00000040, //5 This bit indicates a WTX request (S-WTX) has been sent by the PICC. TCL
		SIM_EVT_CL_14443_WTX_RESPONSE_RECEIVED = 0x00000080, //6 This bit indicates a WTX response (S-WTX) has been sent by the PICC. TCL
		/// <summary>
		/// Bits 0x0200 and 0x0400 belong to the field events, so the 14443 group skips them and
		/// resumes at 0x0800.
		/// </summary>
		SIM_EVT_CL_14443_DESELECT_RESPONSE_SENT = 0x00000100, //8 This bit indicates the response S-DESELECT has been sent by the PICC. TCL
		SIM_EVT_CL_14443_DESELECT_RECEIVED = 0x00000800, //12 This bit indicates a command S-DESELECT has been received by the PICC. TCL
		SIM_EVT_CL_14443_RACK_RECEIVED = 0x00001000, //13 This bit indicates a R-ACK frame has been received by the PICC. TCL
		SIM_EVT_CL_14443_RNACK_RECEIVED = 0x00002000, //14 This bit indicates a R-NACK frame has been received by the PICC. TCL
		SIM_EVT_CL_14443_REQA_RECEIVED = 0x00008000, //16 This bit indicates a REQ-A frame has been received by the PICC. Anticollision / TypeA
		SIM_EVT_CL_14443_WUPA_RECEIVED = 0x00010000, //17 This bit indicates a WUP-A frame has been received by the PICC. Anticollision / TypeA
		SIM_EVT_CL_14443_HLTA_RECEIVED = 0x00020000, //18 This bit indicates a HLT-A frame has been received by the PICC. Anticollision / TypeA
		SIM_EVT_CL_14443_ANTICOLLA_RECEIVED = 0x00040000, //19 This bit indicates a ANTICOLL frame has been received by the PICC. Anticollision / TypeA
		SIM_EVT_CL_14443_SELECTA_RECEIVED = 0x00080000, //20 This bit indicates a Select A frame has been received by the PICC. Anticollision / TypeA
		SIM_EVT_CL_14443_RATS_RECEIVED = 0x00100000, //21 This bit indicates a RATS command has been received by the PICC. Anticollision / TypeA
		SIM_EVT_CL_14443_RATS_RESPONSE_SENT = 0x00200000, //22 This bit indicates a ATS response has been sent by the PICC. Anticollision / TypeA
		/// <summary>
		/// Bits 0x00400000 to 0x01000000 have no 14443 meaning. The Type B bits 0x02000000 to
		/// 0x40000000 are reused by the NFC request events.
		/// </summary>
		SIM_EVT_CL_14443_REQB_RECEIVED = 0x02000000, //26 This bit indicates a REQB frame has been received by the PICC. Anticollision / TypeB
		SIM_EVT_CL_14443_WUPB_RECEIVED = 0x04000000, //27 This bit indicates a WUPB frame has been received by the PICC. Anticollision / TypeB
		SIM_EVT_CL_14443_HLTB_RECEIVED = 0x08000000, //28 This bit indicates a HLT-B frame has been received by the PICC. Anticollision / TypeB
		SIM_EVT_CL_14443_ATTRIB_RECEIVED = 0x10000000, //29 This bit indicates an attrib command has been received by the PICC. Anticollision / TypeB
		SIM_EVT_CL_14443_ATTRIB_RESPONSE_SENT = 0x20000000, //30 This bit indicates an attrib response has been sent by the PICC. Anticollision / TypeB
		SIM_EVT_CL_14443_HLTB_RESPONSE_SENT = 0x40000000, //31 This bit indicates an HLTB response has been sent by the PICC. Anticollision / TypeB
		SIM_EVT_CL_FELICA_FRAME_RECEIVED = 0x00000001, // This bit indicates a frame has been received by the PICC.
		SIM_EVT_CL_FELICA_FRAME_SENT = 0x00000002, // This bit indicates a frame has been sent by the PICC.
		SIM_EVT_CL_VICINITY_FRAME_RECEIVED = 0x00000001, // This bit indicates a frame has been received by the PICC.
		SIM_EVT_CL_VICINITY_FRAME_SENT = 0x00000002, // This bit indicates a frame has been sent by the PICC.
		SIM_EVT_CL_NFC_FRAME_RECEIVED = 0x00000001, // This bit indicates a frame has been received by the PICC.
		SIM_EVT_CL_NFC_FRAME_SENT = 0x00000002, // This bit indicates a frame has been sent by the PICC.
		/// <summary>
		/// This block reuses the Type B bits 0x02000000 to 0x40000000. The trailing comments were
		/// carried over from Type B and do not name the NFC frames.
		/// </summary>
		SIM_EVT_CL_NFC_SENS_REQ_RECEIVED = 0x02000000, //26 This bit indicates a SENSRRQ frame has been received by the PICC. 
		SIM_EVT_CL_NFC_ALL_REQ_RECEIVED = 0x04000000, //27 This bit indicates a ALLREQ frame has been received by the PICC. 
		SIM_EVT_CL_NFC_SLP_REQ_RECEIVED = 0x08000000, //28 This bit indicates a HLT-B frame has been received by the PICC. 
		SIM_EVT_CL_NFC_SDD_REQ_RECEIVED = 0x10000000, //29 This bit indicates an attrib command has been received by the PICC.
		SIM_EVT_CL_NFC_SEL_REQ_RECEIVED = 0x20000000, //30 This bit indicates a SEL-REQ command has been received by the PICC.
		SIM_EVT_CL_NFC_POLLING_REQUEST_RECEIVED = 0x40000000,
		/// <summary>
		/// Bit 31 is the sign bit of int. The unchecked cast stores it as int.MinValue, so any mask
		/// that includes this event is negative.
		/// </summary>
		SIM_EVT_CL_NFC_POLLING_RESPONSE_SENT = unchecked((int)0x80000000),
		/// <summary>
		/// From here on, the NFC events reuse the 14443 TCL and Type A bit positions. This includes
		/// 0x0800 to 0x00200000, as well as 0x00400000 to 0x01000000, which are used only by NFC.
		/// </summary>
		SIM_EVT_CL_NFC_UDATA_RECEIVED = 0x00000004, //1 This bit indicates an APDU frame has been received by the PICC. 
		SIM_EVT_CL_NFC_UDATA_SENT = 0x00000008, //2 This bit indicates an APDU frame has been sent by the PICC. 
		SIM_EVT_CL_NFC_ATR_REQ_RECEIVED = 0x00000010, //3 This bit indicates an ATR request (ATR_REQ) has been received by the PICC. 
		SIM_EVT_CL_NFC_ATR_RES_SENT = 0x00000020, //4 This bit indicates an ATR response (ATR_RES) has been sent by the PICC. 
		SIM_EVT_CL_NFC_ERROR = 0x00000040,
		SIM_EVT_CL_NFC_ACK_RECEIVED = 0x00000080,
		SIM_EVT_CL_NFC_ACK_SENT = 0x00000100,
		SIM_EVT_CL_NFC_NACK_RECEIVED = 0x00000800,
		SIM_EVT_CL_NFC_NACK_SENT = 0x00001000,
		SIM_EVT_CL_NFC_PSL_REQ_RECEIVED = 0x00002000,
		SIM_EVT_CL_NFC_PSL_RES_SENT = 0x00004000,
		SIM_EVT_CL_NFC_DSL_REQ_RECEIVED = 0x00008000,
		SIM_EVT_CL_NFC_DSL_RES_SENT = 0x00010000,
		SIM_EVT_CL_NFC_RLS_REQ_RECEIVED = 0x00020000,
		SIM_EVT_CL_NFC_RLS_RES_SENT = 0x00040000,
		SIM_EVT_CL_NFC_WUP_REQ_RECEIVED = 0x00080000,
		SIM_EVT_CL_NFC_WUP_RES_SENT = 0x00100000,
		SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_SENT = 0x00200000,
		SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_RESPONSE_RECEIVED = 0x00400000,
		SIM_EVT_CL_NFC_ATTENTION_RECEIVED = 0x00800000,
		SIM_EVT_CL_NFC_TARGET_PRESENT_SENT = 0x01000000
	}
}
