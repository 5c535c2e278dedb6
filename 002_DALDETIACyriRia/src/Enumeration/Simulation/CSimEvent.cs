using System;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.CyriRia.Enumeration.Simulation
{
    /// <summary>
    /// One simulator event: a label, a description and a bit value. Equality and hashing look only
    /// at the value, never at the label, so events from different protocols that share a bit are
    /// equal. For example, SIM_EVT_ISO_POWER_OFF and SIM_EVT_CL_FIELD_POWER_ON are both 0x00000200,
    /// so == returns true for them. Compare events only within one protocol group, or compare
    /// labels when the group is not known.
    /// </summary>
    public class CSimEvent : CEnumDescription, IEquatable<CSimEvent>
    {
        #region Attributes
        #region Common Simulation Events

        /// <summary>
        /// The simulator has detected a Power on.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_FIELD_POWER_ON = new CSimEvent("SIM_EVT_CL_FIELD_POWER_ON", "The simulator has detected a Power on.", 0x00000200);

        /// <summary>
        /// The simulator has detected a Power off.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_FIELD_POWER_OFF = new CSimEvent("SIM_EVT_CL_FIELD_POWER_OFF", "The simulator has detected a Power off.", 0x00000400);
        #endregion

        #region ISO Simulation Events
        /// <summary>
        /// The simulator has detected a cold ATR request
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_COLD_ATR_REQUEST = new CSimEvent("SIM_EVT_ISO_COLD_ATR_REQUEST", "The simulator has detected a cold ATR request", 0x00000001);

        /// <summary>
        /// The simulator has detected a warm ATR request
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_WARM_ATR_REQUEST = new CSimEvent("SIM_EVT_ISO_WARM_ATR_REQUEST", "The simulator has detected a warm ATR request", 0x00000002);

        /// <summary>
        /// The ATR has been completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_ATR_SENT = new CSimEvent("SIM_EVT_ISO_ATR_SENT", "The ATR has been completely sent towards the terminal", 0x00000004);

        /// <summary>
        /// The simulator has received an APDU header
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_APDU_HEADER_RECEIVED = new CSimEvent("SIM_EVT_ISO_APDU_HEADER_RECEIVED", "The simulator has received an APDU header", 0x00000008);

        /// <summary>
        /// The simulator has received a complete APDU
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_APDU_RECEIVED = new CSimEvent("SIM_EVT_ISO_APDU_RECEIVED", "The simulator has received a complete APDU", 0x00000010);

        /// <summary>
        /// The simulator has detected an obligation to send the ACK byte
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_ACK_REQUEST = new CSimEvent("SIM_EVT_ISO_ACK_REQUEST", "The simulator has detected an obligation to send the ACK byte", 0x00000020);

        /// <summary>
        /// The simulator has detected a request to stop the application
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_STOP_REQUEST = new CSimEvent("SIM_EVT_ISO_STOP_REQUEST", "The simulator has detected a request to stop the application", 0x00000040);

        /// <summary>
        /// The simulator has received a PPS command from the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_PPS_REQUEST = new CSimEvent("SIM_EVT_ISO_PPS_REQUEST", "The simulator has received a PPS command from the terminal", 0x00000080);

        /// <summary>
        /// The simulator has detected an error in the API context
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_ERROR = new CSimEvent("SIM_EVT_ISO_ERROR", "The simulator has detected an error in the API context", 0x00000100);

        /// <summary>
        /// The simulator has detected that the VCC has been switched off
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_POWER_OFF = new CSimEvent("SIM_EVT_ISO_POWER_OFF", "The simulator has detected that the VCC has been switched off", 0x00000200);

        /// <summary>
        /// The simulator has detected that the clock has been switched off
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_CLOCK_OFF = new CSimEvent("SIM_EVT_ISO_CLOCK_OFF", "The simulator has detected that the clock has been switched off", 0x00000400);

        /// <summary>
        /// The simulator has received a IFS command from the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_IFS_REQUEST = new CSimEvent("SIM_EVT_ISO_IFS_REQUEST", "The simulator has received a IFS command from the terminal", 0x00000800);

        /// <summary>
        /// The simulator has detected a resynch request block sent by the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_RESYNCH_REQUEST = new CSimEvent("SIM_EVT_ISO_RESYNCH_REQUEST", "The simulator has detected a resynch request block sent by the terminal", 0x00001000);

        /// <summary>
        /// The simulator has detected an abort request block sent by the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_ABORT_REQUEST = new CSimEvent("SIM_EVT_ISO_ABORT_REQUEST", "The simulator has detected an abort request block sent by the terminal", 0x00002000);

        /// <summary>
        /// The PPS response has been sent completely towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_PPS_RESPONSE_SENT = new CSimEvent("SIM_EVT_ISO_PPS_RESPONSE_SENT", "The PPS response has been sent completely towards the terminal", 0x00004000);

        /// <summary>
        /// The IFS response  has been completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_IFS_RESPONSE_SENT = new CSimEvent("SIM_EVT_ISO_IFS_RESPONSE_SENT", "The IFS response  has been completely sent towards the terminal", 0x00008000);

        /// <summary>
        /// The abort response block has been completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_ABORT_RESPONSE_SENT = new CSimEvent("SIM_EVT_ISO_ABORT_RESPONSE_SENT", "The abort response block has been completely sent towards the terminal", 0x00010000);

        /// <summary>
        /// The procedure byte has been sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_ACK_SENT = new CSimEvent("SIM_EVT_ISO_ACK_SENT", "The procedure byte has been sent towards the terminal", 0x00020000);

        /// <summary>
        /// The RAPDU frame response block has been completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_RAPDU_SENT = new CSimEvent("SIM_EVT_ISO_RAPDU_SENT", "The RAPDU frame response block has been completely sent towards the terminal", 0x00040000);

        /// <summary>
        /// The block response has been sent  completely towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_BLOCK_SENT = new CSimEvent("SIM_EVT_ISO_BLOCK_SENT", "The block response has been sent completely towards the terminal", 0x00080000);

        /// <summary>
        /// The resynch response block has been sent completely towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_RESYNCH_RESPONSE_SENT = new CSimEvent("SIM_EVT_ISO_RESYNCH_RESPONSE_SENT", "The resynch response block has been sent completely towards the terminal", 0x00100000);

        /// <summary>
        /// The IFS command has been completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_IFS_REQUEST_SENT = new CSimEvent("SIM_EVT_ISO_IFS_REQUEST_SENT", "The IFS command has been completely sent towards the terminal", 0x00200000);

        /// <summary>
        /// The terminal has sent an IFS response 
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_IFS_RESPONSE_RECEIVED = new CSimEvent("SIM_EVT_ISO_IFS_RESPONSE_RECEIVED", "The terminal has sent an IFS response ", 0x00400000);

        /// <summary>
        /// The WTX request has been completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_WTX_REQUEST_SENT = new CSimEvent("SIM_EVT_ISO_WTX_REQUEST_SENT", "The WTX request has been completely sent towards the terminal", 0x00800000);

        /// <summary>
        /// The simulator has received a WTX response
        /// </summary>
        public static CSimEvent SIM_EVT_ISO_WTX_RESPONSE_RECEIVED = new CSimEvent("SIM_EVT_ISO_WTX_RESPONSE_RECEIVED", "The simulator has received a WTX response", 0x01000000);
        #endregion

        #region Types A and B Simulation Events
        /// <summary>
        /// The simulator has received a Request Type A.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_REQA_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_REQA_RECEIVED", "The simulator has received a Request Type A.", 0x00008000);

        /// <summary>
        /// The simulator has received a Wake Up Type A
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_WUPA_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_WUPA_RECEIVED", "The simulator has received a Wake Up Type A", 0x00010000);

        /// <summary>
        /// The simulator has received a HLTA command
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_HLTA_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_HLTA_RECEIVED", "The simulator has received a HLTA command", 0x00020000);

        /// <summary>
        /// The simulator has received an Anticollision Type A
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_ANTICOLLA_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_ANTICOLLA_RECEIVED", "The simulator has received an Anticollision Type A", 0x00040000);

        /// <summary>
        /// The simulator has received a Select Type A
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_SELECTA_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_SELECTA_RECEIVED", "The simulator has received a Select Type A", 0x00080000);

        /// <summary>
        /// The simulator has received a RATS request
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_RATS_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_RATS_RECEIVED", "The simulator has received a RATS request", 0x00100000);

        /// <summary>
        /// The RATS response was completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_RATS_RESPONSE_SENT = new CSimEvent("SIM_EVT_CL_14443_RATS_RESPONSE_SENT", "The RATS response was completely sent towards the terminal", 0x00200000);

        /// <summary>
        /// The simulator has received a Request Type B
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_REQB_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_REQB_RECEIVED", "The simulator has received a Request Type B", 0x02000000);

        /// <summary>
        /// The simulator has received a Wake Up Type B
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_WUPB_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_WUPB_RECEIVED", "The simulator has received a Wake Up Type B", 0x04000000);

        /// <summary>
        /// End of protocol exchanges & HLTB response sending.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_HLTB_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_HLTB_RECEIVED", "End of protocol exchanges & HLTB response sending.", 0x08000000);

        /// <summary>
        /// The HLTB response has been completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_HLTB_RESPONSE_SENT = new CSimEvent("SIM_EVT_CL_14443_HLTB_RESPONSE_SENT", "The HLTB response was completely sent towards the terminal", 0x10000000);

        /// <summary>
        /// The simulator has received an ATTRIB frame
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_ATTRIB_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_ATTRIB_RECEIVED", "The simulator has received an ATTRIB frame", 0x20000000);

        /// <summary>
        /// The ATTRIB response was completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_ATTRIB_RESPONSE_SENT = new CSimEvent("SIM_EVT_CL_14443_ATTRIB_RESPONSE_SENT", "The ATTRIB response was completely sent towards the terminal", 0x40000000);

        /// <summary>
        /// The simulator has received a 14443 raw frame.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_FRAME_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_FRAME_RECEIVED", "The simulator has received a 14443 raw frame.", 0x00000001);

        /// <summary>
        /// A 14443 frame was sent.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_FRAME_SENT = new CSimEvent("SIM_EVT_CL_14443_FRAME_SENT", "A 14443 frame was sent.", 0x00000002);

        /// <summary>
        /// The simulator has received a complete APDU (bytes CLA,INS,P1,P2,P3 and eventual data)
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_APDU_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_APDU_RECEIVED", "The simulator has received a complete APDU (bytes CLA,INS,P1,P2,P3 and eventual data)", 0x00000004);

        /// <summary>
        /// The simulator has sent a complete APDU response.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_RAPDU_SENT = new CSimEvent("SIM_EVT_CL_14443_RAPDU_SENT", "The simulator has sent a complete APDU response.", 0x00000008);

        /// <summary>
        /// Default PPS response (PPS accepted).
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_PPS_REQUEST = new CSimEvent("SIM_EVT_CL_14443_PPS_REQUEST", "Default PPS response (PPS accepted).", 0x00000010);

        /// <summary>
        /// The simulator has completely sent the PPS response towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_PPS_RESPONSE_SENT = new CSimEvent("SIM_EVT_CL_14443_PPS_RESPONSE_SENT", "The simulator has completely sent the PPS response towards the terminal", 0x00000020);

        /// <summary>
        /// The WTX command has been completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_WTX_REQUEST_SENT = new CSimEvent("SIM_EVT_CL_14443_WTX_REQUEST_SENT", "The WTX command has been completely sent towards the terminal", 0x00000040);

        /// <summary>
        /// The terminal has sent a WTX response as result of a WTX request command.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_WTX_RESPONSE_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_WTX_RESPONSE_RECEIVED", "The terminal has sent a WTX response as result of a WTX request command.", 0x00000080);

        /// <summary>
        /// The deselect response has been completely sent towards the terminal
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_DESELECT_RESPONSE_SENT = new CSimEvent("SIM_EVT_CL_14443_DESELECT_RESPONSE_SENT", "The deselect response has been completely sent towards the terminal", 0x00000100);

        /// <summary>
        /// The terminal has sent a deselect response as result of a deselect request command
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_DESELECT_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_DESELECT_RECEIVED", "The terminal has sent a deselect response as result of a deselect request command", 0x00000800);

        /// <summary>
        /// The terminal has received a R(ACK)
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_RACK_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_RACK_RECEIVED", "The terminal has received a R(ACK)", 0x00001000);

        /// <summary>
        /// The terminal has received a R(NACK)
        /// </summary>
        public static CSimEvent SIM_EVT_CL_14443_RNACK_RECEIVED = new CSimEvent("SIM_EVT_CL_14443_RNACK_RECEIVED", "The terminal has received a R(NACK)", 0x00002000);
        #endregion

        #region Felica Simulation Events
        /// <summary>
        /// The simulator has received a Felica frame
        /// </summary>
        public static CSimEvent SIM_EVT_CL_FELICA_FRAME_RECEIVED = new CSimEvent("SIM_EVT_CL_FELICA_FRAME_RECEIVED", "The simulator has received a Felica frame", 0x00000001);

        /// <summary>
        /// The simulator has sent a Felica frame
        /// </summary>
        public static CSimEvent SIM_EVT_CL_FELICA_FRAME_SENT = new CSimEvent("SIM_EVT_CL_FELICA_FRAME_SENT", "The simulator has sent a Felica frame", 0x00000002);
        #endregion

        #region Vicinity Simulation Events
        /// <summary>
        /// The simulator has received a Vicinity frame.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_VICINITY_FRAME_RECEIVED = new CSimEvent("SIM_EVT_CL_VICINITY_FRAME_RECEIVED", "The simulator has received a Vicinity frame.", 0x00000001);

        /// <summary>
        /// The simulator has sent a raw Vicinity frame.
        /// </summary>
        public static CSimEvent SIM_EVT_CL_VICINITY_FRAME_SENT = new CSimEvent("SIM_EVT_CL_VICINITY_FRAME_SENT", "The simulator has sent a raw Vicinity frame.", 0x00000002);
        #endregion

        #region SWP Simulation Events
        /// <summary>
        /// The simulator has detected a rising edge of the input trigger
        /// </summary>
        public static CSimEvent SIM_EVT_SWP_TRIGGER_IN = new CSimEvent("SIM_EVT_SWP_TRIGGER_IN", "The simulator has detected a rising edge of the input trigger", 0x00000001);

        /// <summary>
        /// The simulator has detected that the VCC has been switched on
        /// </summary>
        public static CSimEvent SIM_EVT_SWP_POWER_ON = new CSimEvent("SIM_EVT_SWP_POWER_ON", "The simulator has detected that the VCC has been switched on", 0x00000002);

        /// <summary>
        /// The simulator has detected that the VCC has been switched off
        /// </summary>
        public static CSimEvent SIM_EVT_SWP_POWER_OFF = new CSimEvent("SIM_EVT_SWP_POWER_OFF", "The simulator has detected that the VCC has been switched off", 0x00000004);

        /// <summary>
        /// The simulator has detected a SWP state change to suspend state
        /// </summary>
        public static CSimEvent SIM_EVT_SWP_SUSPEND = new CSimEvent("SIM_EVT_SWP_SUSPEND", "The simulator has detected a SWP state change to suspend state", 0x00000008);

        /// <summary>
        /// The simulator has detected a SWP frame reception (EOF received)
        /// </summary>
        public static CSimEvent SIM_EVT_SWP_RX_FRAME = new CSimEvent("SIM_EVT_SWP_RX_FRAME", "The simulator has detected a SWP frame reception (EOF received)", 0x00000010);

        /// <summary>
        /// The simulator has detected a SWP activation (rising edge of C6 with C1 switched on)
        /// </summary>
        public static CSimEvent SIM_EVT_SWP_ACTIVATE = new CSimEvent("SIM_EVT_SWP_ACTIVATE", "The simulator has detected a SWP activation (rising edge of C6 with C1 switched on)", 0x00000020);

        /// <summary>
        /// The simulator has detected a SWP deactivation
        /// </summary>
        public static CSimEvent SIM_EVT_SWP_DEACTIVATE = new CSimEvent("SIM_EVT_SWP_DEACTIVATE", "The simulator has detected a SWP deactivation", 0x00000040);

        /// <summary>
        /// The simulator has detected a SWP frame reception (SOF received)
        /// </summary>
        public static CSimEvent SIM_EVT_SWP_SOF = new CSimEvent("SIM_EVT_SWP_SOF", "The simulator has detected a SWP frame reception (SOF received)", 0x00000080);
        #endregion

        #region LLC Simulation Events
        /// <summary>
        /// The simulator has detected a LLC reset frame reception
        /// </summary>
        public static CSimEvent SIM_EVT_LLC_RX_RSET_FRAME = new CSimEvent("SIM_EVT_LLC_RX_RSET_FRAME", "The simulator has detected a LLC reset frame reception", 0x00001000);

        /// <summary>
        /// The simulator has detected a LLC IFrame reception
        /// </summary>
        public static CSimEvent SIM_EVT_LLC_RX_IFRAME = new CSimEvent("SIM_EVT_LLC_RX_IFRAME", "The simulator has detected a LLC IFrame reception", 0x00002000);

        /// <summary>
        /// The simulator has detected a LLC SFrame reception
        /// </summary>
        public static CSimEvent SIM_EVT_LLC_RX_SFRAME = new CSimEvent("SIM_EVT_LLC_RX_SFRAME", "The simulator has detected a LLC SFrame reception", 0x00004000);

        /// <summary>
        /// The simulator has detected a LLC ACT Frame reception
        /// </summary>
        public static CSimEvent SIM_EVT_LLC_RX_ACT_FRAME = new CSimEvent("SIM_EVT_LLC_RX_ACT_FRAME", "The simulator has detected a LLC ACT Frame reception", 0x00008000);

        /// <summary>
        /// The simulator has detected a LLC CLT Frame reception
        /// </summary>
        public static CSimEvent SIM_EVT_LLC_RX_CLT_FRAME = new CSimEvent("SIM_EVT_LLC_RX_CLT_FRAME", "The simulator has detected a LLC CLT Frame reception", 0x00010000);

        /// <summary>
        /// The simulator has detected a LLC SHDLC link establishment
        /// </summary>
        public static CSimEvent SIM_EVT_LLC_SHDLC_LINK_ESTABLISHED = new CSimEvent("SIM_EVT_LLC_SHDLC_LINK_ESTABLISHED", "The simulator has detected a LLC SHDLC link establishment", 0x00020000);

        /// <summary>
        /// The simulator has detected an out-of-sequence LLC I-Frame
        /// </summary>
        public static CSimEvent SIM_EVT_LLC_RX_UNEXPECTED_IFRAME = new CSimEvent("SIM_EVT_LLC_RX_UNEXPECTED_IFRAME", "The simulator has detected an out-of-sequence LLC I-Frame", 0x00040000);
        #endregion

        /// <summary>
        /// Contact (ISO) events. The 25 entries use bits 0 to 24 (0x00000001 to 0x01000000), each
        /// exactly once, so a value lookup in this list has at most one match. All static arrays in
        /// this class are filled in textual order, so each array must stay below the event fields
        /// it lists; an array moved above them would hold nulls.
        /// </summary>
        public static CSimEvent[] IsoEventList = new CSimEvent[]{
            SIM_EVT_ISO_COLD_ATR_REQUEST,
            SIM_EVT_ISO_WARM_ATR_REQUEST,
            SIM_EVT_ISO_ATR_SENT,
            SIM_EVT_ISO_APDU_HEADER_RECEIVED,
            SIM_EVT_ISO_APDU_RECEIVED,
            SIM_EVT_ISO_ACK_REQUEST,
            SIM_EVT_ISO_STOP_REQUEST,
            SIM_EVT_ISO_PPS_REQUEST,
            SIM_EVT_ISO_ERROR,
            SIM_EVT_ISO_POWER_OFF,
            SIM_EVT_ISO_CLOCK_OFF,
            SIM_EVT_ISO_IFS_REQUEST,
            SIM_EVT_ISO_RESYNCH_REQUEST,
            SIM_EVT_ISO_ABORT_REQUEST,
            SIM_EVT_ISO_PPS_RESPONSE_SENT,
            SIM_EVT_ISO_IFS_RESPONSE_SENT,
            SIM_EVT_ISO_ABORT_RESPONSE_SENT,
            SIM_EVT_ISO_ACK_SENT,
            SIM_EVT_ISO_RAPDU_SENT,
            SIM_EVT_ISO_BLOCK_SENT,
            SIM_EVT_ISO_RESYNCH_RESPONSE_SENT,
            SIM_EVT_ISO_IFS_REQUEST_SENT,
            SIM_EVT_ISO_IFS_RESPONSE_RECEIVED,
            SIM_EVT_ISO_WTX_REQUEST_SENT,
            SIM_EVT_ISO_WTX_RESPONSE_RECEIVED};


        /// <summary>
        /// SWP events, bits 0x00000002 to 0x00000080. SIM_EVT_SWP_TRIGGER_IN (0x00000001) is not in
        /// this list, so GetFromValue_SwpLlc(1) returns null.
        /// </summary>
        public static CSimEvent[] SwpEventList = new CSimEvent[]{
            SIM_EVT_SWP_POWER_ON,
            SIM_EVT_SWP_POWER_OFF,
            SIM_EVT_SWP_SUSPEND,
            SIM_EVT_SWP_RX_FRAME,
            SIM_EVT_SWP_ACTIVATE,
            SIM_EVT_SWP_DEACTIVATE,
            SIM_EVT_SWP_SOF};

        /// <summary>
        /// LLC events, bits 0x00001000 to 0x00040000. These do not overlap the SWP bits, so the
        /// combined SWP and LLC list has unique values.
        /// </summary>
        public static CSimEvent[] LlcEventList = new CSimEvent[]{
            SIM_EVT_LLC_RX_RSET_FRAME,
            SIM_EVT_LLC_RX_IFRAME,
            SIM_EVT_LLC_RX_SFRAME,
            SIM_EVT_LLC_RX_ACT_FRAME,
            SIM_EVT_LLC_RX_CLT_FRAME,
            SIM_EVT_LLC_SHDLC_LINK_ESTABLISHED,
            SIM_EVT_LLC_RX_UNEXPECTED_IFRAME};

        #region XML EVT4 & XML EVT Test Tool Support
        /// <summary>
        /// Entries shared by the Type A, Type B, 14443, FeliCa and Vicinity lists. Every combined
        /// list puts these first, so when a value appears twice in a combined list, FirstOrDefault
        /// returns the entry from here. Its values (0x00000001 to 0x00002000) stay clear of the
        /// Type A and Type B bits.
        /// </summary>
        private static readonly CSimEvent[] CommonEventsList = new CSimEvent[]{
            SIM_EVT_CL_FIELD_POWER_ON,
            SIM_EVT_CL_FIELD_POWER_OFF,

            SIM_EVT_CL_14443_FRAME_RECEIVED,
            SIM_EVT_CL_14443_FRAME_SENT,
            SIM_EVT_CL_14443_APDU_RECEIVED,
            SIM_EVT_CL_14443_RAPDU_SENT,
            SIM_EVT_CL_14443_PPS_REQUEST,
            SIM_EVT_CL_14443_PPS_RESPONSE_SENT,
            SIM_EVT_CL_14443_WTX_REQUEST_SENT,
            SIM_EVT_CL_14443_WTX_RESPONSE_RECEIVED,
            SIM_EVT_CL_14443_DESELECT_RESPONSE_SENT,
            SIM_EVT_CL_14443_DESELECT_RECEIVED, 
            SIM_EVT_CL_14443_RACK_RECEIVED, 
            SIM_EVT_CL_14443_RNACK_RECEIVED};


        /// <summary>
        /// Type A bits 0x00008000 to 0x00200000. They are disjoint from CommonEventsList, so each
        /// value in GetTypeAEvents identifies a single event.
        /// </summary>
        private static readonly CSimEvent[] TypeAEventsList = new CSimEvent[]{
            SIM_EVT_CL_14443_REQA_RECEIVED,
            SIM_EVT_CL_14443_WUPA_RECEIVED,
            SIM_EVT_CL_14443_HLTA_RECEIVED,
            SIM_EVT_CL_14443_ANTICOLLA_RECEIVED,
            SIM_EVT_CL_14443_SELECTA_RECEIVED,
            SIM_EVT_CL_14443_RATS_RECEIVED,
            SIM_EVT_CL_14443_RATS_RESPONSE_SENT};

        /// <summary>
        /// Type B bits 0x02000000 to 0x40000000. They are disjoint from both CommonEventsList and
        /// TypeAEventsList, so all three can be joined in Get14443Events without repeating a value.
        /// </summary>
        private static readonly CSimEvent[] TypeBEventsList = new CSimEvent[]{
            SIM_EVT_CL_14443_REQB_RECEIVED,
            SIM_EVT_CL_14443_WUPB_RECEIVED,
            SIM_EVT_CL_14443_HLTB_RECEIVED,
            SIM_EVT_CL_14443_HLTB_RESPONSE_SENT,
            SIM_EVT_CL_14443_ATTRIB_RECEIVED,
            SIM_EVT_CL_14443_ATTRIB_RESPONSE_SENT,};

        /// <summary>
        /// Appended after CommonEventsList in GetFelicaEvents. Value lookups there return the first
        /// match in that order.
        /// </summary>
        private static readonly CSimEvent[] FelicaEventsList = new CSimEvent[]{
            SIM_EVT_CL_FELICA_FRAME_RECEIVED,
            SIM_EVT_CL_FELICA_FRAME_SENT};

        /// <summary>
        /// Appended after CommonEventsList in GetVicinityEvents. Value lookups there return the
        /// first match in that order.
        /// </summary>
        private static readonly CSimEvent[] VicinityEventsList = new CSimEvent[]{
            SIM_EVT_CL_VICINITY_FRAME_RECEIVED,
            SIM_EVT_CL_VICINITY_FRAME_SENT};
        #endregion

        #region NFC Simulation Events
        /// <summary>
        /// The simulator has received a NFC raw frame
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_FRAME_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_NFC_FRAME_RECEIVED", "The simulator has received a NFC raw frame", 0x00000001);

        /// <summary>
        /// A NFC frame was sent
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_FRAME_SENT = new CSimEvent("SIM_EVT_CL_NFC_NFC_FRAME_SENT", "A NFC frame was sent", 0x00000002);

        /// <summary>
        /// The simulator has received a SENS REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_SENS_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_SENS_REQ_RECEIVED", "The simulator has received a SENS REQ", 0x02000000);

        /// <summary>
        /// The simulator has received a ALL REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_ALL_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_ALL_REQ_RECEIVED", "The simulator has received a ALL REQ", 0x04000000);

        /// <summary>
        /// The simulator has received a SLP REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_SLP_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_SLP_REQ_RECEIVED", "The simulator has received a SLP REQ", 0x08000000);

        /// <summary>
        /// The simulator has received a SDD REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_SDD_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_SDD_REQ_RECEIVED", "The simulator has received a SDD REQ", 0x10000000);

        /// <summary>
        /// The simulator has received a SEL REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_SEL_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_SEL_REQ_RECEIVED", "The simulator has received a SEL REQ", 0x20000000);

        /// <summary>
        /// The simulator has received a POLLING REQUEST
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_POLLING_REQUEST_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_POLLING_REQUEST_RECEIVED", "The simulator has received a POLLING REQUEST", 0x40000000);

        /// <summary>
        /// The simulator has sent a POLLING REQUEST
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_POLLING_REQUEST_SENT = new CSimEvent("SIM_EVT_CL_NFC_POLLING_REQUEST_SENT", "The simulator has sent a POLLING REQUEST", -0x80000000);

        /// <summary>
        /// The simulator has received an UDATA frame
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_UDATA_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_UDATA_RECEIVED", "The simulator has received an UDATA frame", 0x00000004);

        /// <summary>
        /// The simulator has sent an UDATA frame
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_UDATA_SENT = new CSimEvent("SIM_EVT_CL_NFC_UDATA_SENT", "The simulator has sent an UDATA frame", 0x00000008);

        /// <summary>
        /// The simulator has received an ATR REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_ATR_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_ATR_REQ_RECEIVED", "The simulator has received an ATR REQ", 0x00000010);

        /// <summary>
        /// The simulator has sent an ATR REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_ATR_RES_SENT = new CSimEvent("SIM_EVT_CL_NFC_ATR_RES_SENT", "The simulator has sent an ATR REQ", 0x00000020);

        /// <summary>
        /// The simulator has detected an error
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_ERROR = new CSimEvent("SIM_EVT_CL_NFC_ERROR", "The simulator has detected an error", 0x00000040);

        /// <summary>
        /// The simulator has received an ACK
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_ACK_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_ACK_RECEIVED", "The simulator has received an ACK", 0x00000080);

        /// <summary>
        /// The simulator has sent an ACK
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_ACK_SENT = new CSimEvent("SIM_EVT_CL_NFC_ACK_SENT", "The simulator has sent an ACK", 0x00000100);

        /// <summary>
        /// The simulator has received a NACK
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_NACK_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_NACK_RECEIVED", "The simulator has received a NACK", 0x00000800);

        /// <summary>
        /// The simulator has sent a NACK
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_NACK_SENT = new CSimEvent("SIM_EVT_CL_NFC_NACK_SENT", "The simulator has sent a NACK", 0x00001000);

        /// <summary>
        /// The simulator has received a PSL REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_PSL_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_PSL_REQ_RECEIVED", "The simulator has received a PSL REQ", 0x00002000);

        /// <summary>
        /// The simulator has sent a PSL REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_PSL_RES_SENT = new CSimEvent("SIM_EVT_CL_NFC_PSL_RES_SENT", "The simulator has sent a PSL REQ", 0x00004000);

        /// <summary>
        /// The simulator has received a DSL REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_DSL_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_DSL_REQ_RECEIVED", "The simulator has received a DSL REQ", 0x00008000);

        /// <summary>
        /// The simulator has sent a DSL REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_DSL_RES_SENT = new CSimEvent("SIM_EVT_CL_NFC_DSL_RES_SENT", "The simulator has sent a DSL REQ", 0x00010000);

        /// <summary>
        /// The simulator has received a RLS REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_RLS_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_RLS_REQ_RECEIVED", "The simulator has received a RLS REQ", 0x00020000);

        /// <summary>
        /// The simulator has sent a RLS REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_RLS_RES_SENT = new CSimEvent("SIM_EVT_CL_NFC_RLS_RES_SENT", "The simulator has sent a RLS REQ", 0x00040000);

        /// <summary>
        /// The simulator has received a WUP REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_WUP_REQ_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_WUP_REQ_RECEIVED", "The simulator has received a WUP REQ", 0x00080000);

        /// <summary>
        /// The simulator has sent a WUP REQ
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_WUP_RES_SENT = new CSimEvent("SIM_EVT_CL_NFC_WUP_RES_SENT", "The simulator has sent a WUP REQ", 0x00100000);

        /// <summary>
        /// The simulator has sent a TIMEOUT_EXTENSION
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_SENT = new CSimEvent("SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_SENT", "The simulator has sent a TIMEOUT_EXTENSION", 0x00200000);

        /// <summary>
        /// The simulator has received a TIMEOUT_EXTENSION
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_RECEIVED", "The simulator has received a TIMEOUT_EXTENSION", 0x00400000);

        /// <summary>
        /// The simulator has received an ATTENTION
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_ATTENTION_RECEIVED = new CSimEvent("SIM_EVT_CL_NFC_ATTENTION_RECEIVED", "The simulator has received an ATTENTION", 0x00800000);

        /// <summary>
        /// The simulator has sent a TARGET_PRESENT
        /// </summary>
        public static CSimEvent SIM_EVT_CL_NFC_TARGET_PRESENT_SENT = new CSimEvent("SIM_EVT_CL_NFC_TARGET_PRESENT_SENT", "The simulator has sent a TARGET_PRESENT", 0x01000000);

        /// <summary>
        /// Self-contained NFC list. It includes the two field power events itself instead of using
        /// CommonEventsList. The 32 entries cover every bit of a 32-bit word exactly once:
        /// 0x00000200 and 0x00000400 are the field events, and the top bit is
        /// SIM_EVT_CL_NFC_POLLING_REQUEST_SENT. So a single-bit value maps to exactly one NFC
        /// event.
        /// </summary>
        private static readonly CSimEvent[] NFCEventsList = new CSimEvent[]{
            SIM_EVT_CL_FIELD_POWER_ON,
            SIM_EVT_CL_FIELD_POWER_OFF,
            SIM_EVT_CL_NFC_FRAME_RECEIVED,
            SIM_EVT_CL_NFC_FRAME_SENT,
            SIM_EVT_CL_NFC_SENS_REQ_RECEIVED,
            SIM_EVT_CL_NFC_ALL_REQ_RECEIVED,
            SIM_EVT_CL_NFC_SLP_REQ_RECEIVED,
            SIM_EVT_CL_NFC_SDD_REQ_RECEIVED,
            SIM_EVT_CL_NFC_SEL_REQ_RECEIVED,
            SIM_EVT_CL_NFC_POLLING_REQUEST_RECEIVED,
            SIM_EVT_CL_NFC_POLLING_REQUEST_SENT,
            SIM_EVT_CL_NFC_UDATA_RECEIVED,
            SIM_EVT_CL_NFC_UDATA_SENT,
            SIM_EVT_CL_NFC_ATR_REQ_RECEIVED,
            SIM_EVT_CL_NFC_ATR_RES_SENT,
            SIM_EVT_CL_NFC_ERROR,
            SIM_EVT_CL_NFC_ACK_RECEIVED,
            SIM_EVT_CL_NFC_ACK_SENT,
            SIM_EVT_CL_NFC_NACK_RECEIVED,
            SIM_EVT_CL_NFC_NACK_SENT,
            SIM_EVT_CL_NFC_PSL_REQ_RECEIVED,
            SIM_EVT_CL_NFC_PSL_RES_SENT,
            SIM_EVT_CL_NFC_DSL_REQ_RECEIVED,
            SIM_EVT_CL_NFC_DSL_RES_SENT,
            SIM_EVT_CL_NFC_RLS_REQ_RECEIVED,
            SIM_EVT_CL_NFC_RLS_RES_SENT,
            SIM_EVT_CL_NFC_WUP_REQ_RECEIVED,
            SIM_EVT_CL_NFC_WUP_RES_SENT,
            SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_SENT,
            SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_RECEIVED, 
            SIM_EVT_CL_NFC_ATTENTION_RECEIVED,
            SIM_EVT_CL_NFC_TARGET_PRESENT_SENT
        };
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Returns a new array on every read: the SWP entries first, then the LLC entries. Callers
        /// may change the returned array without affecting the backing lists.
        /// </summary>
        public static CSimEvent[] GetSwpLlcEvents
        {
            get
            {
                // Copies the source arrays, so AddRange never writes into SwpEventList.
                System.Collections.Generic.List<CSimEvent> lListOfEvents = new System.Collections.Generic.List<CSimEvent>(SwpEventList);
                System.Collections.Generic.List<CSimEvent> lListOfEvents2 = new System.Collections.Generic.List<CSimEvent>(LlcEventList);

                lListOfEvents.AddRange(lListOfEvents2);
                return lListOfEvents.ToArray();
            }
        }

        /// <summary>
        /// ISO, SWP and LLC events joined in that order, as a new array on every read. Values
        /// repeat across the three parts; for example, the ISO warm ATR request and SWP power on
        /// are both 0x00000002. For that reason the value lookups use the per-group lists, not this
        /// one.
        /// </summary>
        public static CSimEvent[] GetContactEvents
        {
            get
            {
                // The ISO list is copied first, so its entries lead the result.
                System.Collections.Generic.List<CSimEvent> lListOfEvents = new System.Collections.Generic.List<CSimEvent>(IsoEventList);
                System.Collections.Generic.List<CSimEvent> lListOfEvents1 = new System.Collections.Generic.List<CSimEvent>(SwpEventList);
                System.Collections.Generic.List<CSimEvent> lListOfEvents2 = new System.Collections.Generic.List<CSimEvent>(LlcEventList);

                lListOfEvents.AddRange(lListOfEvents1);
                lListOfEvents.AddRange(lListOfEvents2);
                return lListOfEvents.ToArray();
            }
        }

        /// <summary>
        /// Returns null when no ISO event has this value. A value with several bits set never
        /// matches, because every entry holds a single bit.
        /// </summary>
        public static CSimEvent GetFromValue_Iso(int eventValue)
        {
            // Value comparison against the int argument. A bit pattern with the top bit set
            // arrives as a negative int.
            return IsoEventList.FirstOrDefault(simEvent => simEvent.Value == eventValue);
        }

        /// <summary>
        /// Rebuilds the combined SWP and LLC array on every call, then scans it. Returns null when
        /// nothing matches.
        /// </summary>
        public static CSimEvent GetFromValue_SwpLlc(int eventValue)
        {
            return GetSwpLlcEvents.FirstOrDefault(simEvent => simEvent.Value == eventValue);
        }

        /// <summary>
        /// Common events followed by Type A events, as a new array on every read.
        /// </summary>
        public static CSimEvent[] GetTypeAEvents
        {
            get
            {
                System.Collections.Generic.List<CSimEvent> lListOfEvents = new System.Collections.Generic.List<CSimEvent>(CommonEventsList);
                System.Collections.Generic.List<CSimEvent> lListOfEvents1 = new System.Collections.Generic.List<CSimEvent>(TypeAEventsList);

                lListOfEvents.AddRange(lListOfEvents1);

                return lListOfEvents.ToArray();
            }
        }

        /// <summary>
        /// Common events followed by Type B events, as a new array on every read.
        /// </summary>
        public static CSimEvent[] GetTypeBEvents
        {
            get
            {
                System.Collections.Generic.List<CSimEvent> lListOfCommonEvents = new System.Collections.Generic.List<CSimEvent>(CommonEventsList);
                System.Collections.Generic.List<CSimEvent> lListOfTypeBEvents = new System.Collections.Generic.List<CSimEvent>(TypeBEventsList);

                lListOfCommonEvents.AddRange(lListOfTypeBEvents);

                return lListOfCommonEvents.ToArray();
            }
        }

        /// <summary>
        /// Common, then Type A, then Type B events. The three groups use disjoint bits, so every
        /// value appears once in the result.
        /// </summary>
        public static CSimEvent[] Get14443Events
        {
            get
            {
                // The common list goes in first, so it keeps precedence in FirstOrDefault lookups
                // over this array.
                System.Collections.Generic.List<CSimEvent> simEventsList = new System.Collections.Generic.List<CSimEvent>(CommonEventsList);
                System.Collections.Generic.List<CSimEvent> lListOfTypeAEvents = new System.Collections.Generic.List<CSimEvent>(TypeAEventsList);

                simEventsList.AddRange(lListOfTypeAEvents);

                System.Collections.Generic.List<CSimEvent> lListOfTypeBEvents = new System.Collections.Generic.List<CSimEvent>(TypeBEventsList);

                simEventsList.AddRange(lListOfTypeBEvents);

                return simEventsList.ToArray();
            }
        }

        /// <summary>
        /// Common events followed by FeliCa events, as a new array on every read. The order decides
        /// which entry a value lookup returns when a value appears twice.
        /// </summary>
        public static CSimEvent[] GetFelicaEvents
        {
            get
            {
                System.Collections.Generic.List<CSimEvent> lListOfEvents = new System.Collections.Generic.List<CSimEvent>(CommonEventsList);
                System.Collections.Generic.List<CSimEvent> lListOfEvents1 = new System.Collections.Generic.List<CSimEvent>(FelicaEventsList);

                lListOfEvents.AddRange(lListOfEvents1);

                return lListOfEvents.ToArray();
            }
        }

        /// <summary>
        /// Common events followed by Vicinity events, as a new array on every read. The order
        /// decides which entry a value lookup returns when a value appears twice.
        /// </summary>
        public static CSimEvent[] GetVicinityEvents
        {
            get
            {
                // Vicinity events support
                System.Collections.Generic.List<CSimEvent> lListOfEvents = new System.Collections.Generic.List<CSimEvent>(CommonEventsList);
                System.Collections.Generic.List<CSimEvent> lListOfEvents1 = new System.Collections.Generic.List<CSimEvent>(VicinityEventsList);

                lListOfEvents.AddRange(lListOfEvents1);

                return lListOfEvents.ToArray();
            }
        }

        /// <summary>
        /// Returns a copy of NFCEventsList, so callers cannot change the private array through the
        /// result.
        /// </summary>
        public static CSimEvent[] GetNFCEvents
        {
            get
            {
                System.Collections.Generic.List<CSimEvent> lListOfEvents = new System.Collections.Generic.List<CSimEvent>(NFCEventsList);

                return lListOfEvents.ToArray();
            }
        }

        /// <summary>
        /// Looks up a value within the Type A set only, returning null on no match. The same bit
        /// can stand for a different event in another protocol.
        /// </summary>
        public static CSimEvent GetFromValue_TypeA(int eventValue)
        {
            return GetTypeAEvents.FirstOrDefault(simEvent => simEvent.Value == eventValue);
        }

        /// <summary>
        /// Looks up a value within the Type B set only, returning null on no match.
        /// </summary>
        public static CSimEvent GetFromValue_TypeB(int eventValue)
        {
            return GetTypeBEvents.FirstOrDefault(simEvent => simEvent.Value == eventValue);
        }

        /// <summary>
        /// Looks up a value over the common, Type A and Type B sets, returning null on no match.
        /// Each value in that set is unique.
        /// </summary>
        public static CSimEvent GetFromValue_14443(int eventValue)
        {
            return Get14443Events.FirstOrDefault(simEvent => simEvent.Value == eventValue);
        }

        /// <summary>
        /// Returns the first FeliCa-set entry with this value, searching common events before
        /// FeliCa events. Returns null on no match.
        /// </summary>
        public static CSimEvent GetFromValue_Felica(int eventValue)
        {
            return GetFelicaEvents.FirstOrDefault(simEvent => simEvent.Value == eventValue);
        }

        /// <summary>
        /// Returns the first Vicinity-set entry with this value, searching common events before
        /// Vicinity events. Returns null on no match.
        /// </summary>
        public static CSimEvent GetFromValue_Vicinity(int eventValue)
        {
            return GetVicinityEvents.FirstOrDefault(simEvent => simEvent.Value == eventValue);
        }

        /// <summary>
        /// Since the NFC list uses each of the 32 bits once, any single-bit value returns exactly
        /// one event. Zero, or a value with several bits set, returns null.
        /// </summary>
        public static CSimEvent GetFromValue_NFC(int eventValue)
        {
            return GetNFCEvents.FirstOrDefault(simEvent => simEvent.Value == eventValue);
        }

        /// <summary>
        /// Matches the stored label with an exact, case-sensitive string comparison, not the field
        /// name. The two NFC frame events are found only under "SIM_EVT_CL_NFC_NFC_FRAME_RECEIVED"
        /// and "SIM_EVT_CL_NFC_NFC_FRAME_SENT". A null or unknown label returns null.
        /// </summary>
        public static CSimEvent GetFromLabel_NFC(string eventLabel)
        {
            return GetNFCEvents.FirstOrDefault(simEvent => simEvent.Label == eventLabel);
        }
        #endregion
        /// <summary>
        /// The value parameter is a long, so the top bit must be passed as -0x80000000 to match the
        /// int lookups. That gives -2147483648, the same number an int event word with only bit 31
        /// set holds. Written as 0x80000000, the literal would be 2147483648 and would never equal
        /// an int argument.
        /// </summary>
        public CSimEvent(string label, string description, long value)
            : base(label, description, value)
        {
        }

        #region IEquatable and GetHashCode implementation
        /// <summary>
        /// Uses only Value, to stay consistent with Equals. Every value here fits in 32 bits, so
        /// the cast keeps the value unchanged; -0x80000000 hashes to int.MinValue.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)Value;
        }

        /// <summary>
        /// Any non-CSimEvent object, including null, gives false because the as cast yields null.
        /// Labels and descriptions are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            CSimEvent simEvent = obj as CSimEvent;

            // This != goes through the overloaded operator, which calls the static object.Equals.
            // That checks references and null before calling back here, so there is no recursion.
            if (simEvent != null)
            {
                return Value.Equals(simEvent.Value);
            }

            return false;
        }

        /// <summary>
        /// Typed overload used by IEquatable, for example by List.Contains. It compares the same
        /// thing as Equals(object), so the two always agree.
        /// </summary>
        public bool Equals(CSimEvent simEvent)
        {
            if(simEvent == null)
                return false;

            return Value == simEvent.Value;
        }

        /// <summary>
        /// With two arguments, Equals binds to the static object.Equals. That returns true for two
        /// nulls and false for exactly one null, and otherwise calls the virtual Equals(object).
        /// Using left.Equals(right) here would throw when left is null.
        /// </summary>
        public static bool operator ==(CSimEvent left, CSimEvent right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Must remain the exact negation of ==, so both operators share the same null handling.
        /// </summary>
        public static bool operator !=(CSimEvent left, CSimEvent right)
        {
            return !Equals(left, right);
        }
        #endregion
    }
}
