using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.CyriRia.Enumeration.ContactLess.Simulation
{
    /// <summary>
    /// Contains the values that can be buffered as simulation events
    /// This class is deprecated. Use CSimEvent instead
    /// </summary>
    [System.CLSCompliant(false)]
    [System.Obsolete("This class is deprecated. Use CSimEvent instead")]
    public class CClSimEvent : CSimEvent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CClSimEvent(string label, string description, int l_value)
            : base(label, description, (uint)l_value)
        {
        }

        /// <summary>
        /// This method returns an enum object from a bit mask
        /// </summary>
        /// <param name="eventValue"></param>
        /// <returns></returns>
        public static CClSimEvent GetFromValue_TypeA(int eventValue)
        {
            // Searches the combined common + Type A list, so a common event value can also be
            // found here. The first match wins, and several events share values across protocols.
            foreach (var v in GetTypeAEvents)
            {
                // Value is compared against an int; the constructor stored it as uint, so negative
                // inputs never match.
                if (v.Value == eventValue)
                    return v;
            }

            // No event with this value in the common or Type A lists gives null rather than an
            // exception.
            return null;
        }

        /// <summary>
        /// This method returns an enum object from a bit mask
        /// </summary>
        /// <param name="eventValue"></param>
        /// <returns></returns>
        public static CClSimEvent GetFromValue_TypeB(int eventValue)
        {
            // Searches the combined common + Type B list; the first match in list order is
            // returned.
            foreach (var v in GetTypeBEvents)
            {
                if (v.Value == eventValue)
                    return v;
            }

            // No event with this value in the common or Type B lists gives null.
            return null;
        }

        /// <summary>
        /// This method returns all defined events for Type A
        /// </summary>
        /// <returns></returns>
        public static CClSimEvent[] GetTypeAEvents
        {
            // A new array is built on every read, so callers may change it without touching the
            // static lists.
            get
            {
                // Prepare common + type A buffered simulation events
                var tabEvents = new List<CClSimEvent>(CommonEventsList);
                // Common events are placed first, so a lookup by value checks them before the Type
                // A ones.
                var typeAEvents = new List<CClSimEvent>(TypeAEventsList);

                // Type A values (0x8000 to 0x200000) do not overlap the common ones (0x1 to
                // 0x2000), so each value maps to exactly one event here.
                tabEvents.AddRange(typeAEvents);

                return tabEvents.ToArray();
            }
        }

        /// <summary>
        /// This method returns all defined events for Type B
        /// </summary>
        /// <returns></returns>
        public static CClSimEvent[] GetTypeBEvents
        {
            // A new array is built on every read, so callers may change it without touching the
            // static lists.
            get
            {
                // Prepare common + type B buffered simulation events
                var tabEvents = new List<CClSimEvent>(CommonEventsList);
                var typeBEvents = new List<CClSimEvent>(TypeBEventsList);

                // Type B values (0x02000000 to 0x40000000) do not overlap the common ones.
                tabEvents.AddRange(typeBEvents);

                return tabEvents.ToArray();
            }
        }

        /// <summary>
        /// This method returns all defined events for Felica
        /// </summary>
        /// <returns></returns>
        public static CClSimEvent[] GetFelicaEvents
        {
            // A new array is built on every read.
            get
            {
                // Prepare common + Felica buffered simulation events
                var tabEvents = new List<CClSimEvent>(CommonEventsList);
                // The Felica events reuse 0x1 and 0x2, which are also the values of the 14443
                // frame events in the common list.
                var felicaEvents = new List<CClSimEvent>(FelicaEventsList);

                // Because the common events come first, a search by 0x1 or 0x2 in this array
                // returns the 14443 frame event, not the Felica one.
                tabEvents.AddRange(felicaEvents);

                return tabEvents.ToArray();
            }
        }

        /// <summary>
        /// This method returns all defined events for Vicinity
        /// </summary>
        /// <returns></returns>
        public static CClSimEvent[] GetVicinityEvents
        {
            // A new array is built on every read.
            get
            {
                // Prepare common + Vicinity buffered simulation events
                var tabEvents = new List<CClSimEvent>(CommonEventsList);
                // The Vicinity events reuse 0x1 and 0x2, the same values as the 14443 and Felica
                // frame events.
                var vicinityEvents = new List<CClSimEvent>(VicinityEventsList);

                // The common entries come first, so the Vicinity events with 0x1 and 0x2 are
                // reached only by index, never first by value.
                tabEvents.AddRange(vicinityEvents);

                return tabEvents.ToArray();
            }
        }

        /// <summary>
        /// This method allow to compare to simulation event
        /// </summary>
        /// <param name="simEvent"></param>
        /// <returns></returns>
        public bool Equals(CClSimEvent simEvent)
        {
            // Equality depends only on Value, so events from different protocols that share a
            // value, such as the Felica and Vicinity frame events, compare equal. Label and
            // description are not checked.
            if (simEvent != null && Value == simEvent.Value)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Power-On detected event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_FIELD_POWER_ON = new CClSimEvent("SIM_EVT_CL_FIELD_POWER_ON", "The simulator has detected a Power on.", 0x00000200);

        /// <summary>
        /// Power-Off detected event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_FIELD_POWER_OFF = new CClSimEvent("SIM_EVT_CL_FIELD_POWER_OFF", "The simulator has detected a Power off.", 0x00000400);

        #region Raw Frame Management events

        /// <summary>
        /// Raw frame received event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_FRAME_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_FRAME_RECEIVED", "The simulator has received a 14443 raw frame.", 0x00000001);

        /// <summary>
        /// Raw frame sent event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_FRAME_SENT = new CClSimEvent("SIM_EVT_CL_14443_FRAME_SENT", "A 14443 frame was sent.", 0x00000002);

        #endregion

        #region APDU Management events

        /// <summary>
        /// APDU received event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_APDU_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_APDU_RECEIVED",
                                                            "The simulator has received a complete APDU (bytes CLA,INS,P1,P2,P3 and eventual data)",
                                                            0x00000004);
        /// <summary>
        /// Response APDU sent event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_RAPDU_SENT = new CClSimEvent("SIM_EVT_CL_14443_RAPDU_SENT", "The simulator has sent a complete APDU response.", 0x00000008);

        #endregion

        #region PPS Management events

        /// <summary>
        /// PPS request event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_PPS_REQUEST = new CClSimEvent("SIM_EVT_CL_14443_PPS_REQUEST", "Default PPS response (PPS accepted).", 0x00000010);

        /// <summary>
        /// PPS Response sent event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_PPS_RESPONSE_SENT = new CClSimEvent("SIM_EVT_CL_14443_PPS_RESPONSE_SENT",
                                                                "The simulator has completely sent the PPS response towards the terminal", 0x00000020);

        #endregion

        #region WTX Management

        /// <summary>
        /// WTX request event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_WTX_REQUEST_SENT = new CClSimEvent("SIM_EVT_CL_14443_WTX_REQUEST_SENT",
                                                                "The WTX command has been completely sent towards the terminal", 0x00000040);

        /// <summary>
        /// WTX Response received event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_WTX_RESPONSE_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_WTX_RESPONSE_RECEIVED",
                                                                "The terminal has sent a WTX response as result of a WTX request command.", 0x00000080);

        #endregion

        #region Deselect Management

        /// <summary>
        /// Deselect response sent event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_DESELECT_RESPONSE_SENT = new CClSimEvent("SIM_EVT_CL_14443_DESELECT_RESPONSE_SENT",
                                                                "The deselect response has been completely sent towards the terminal", 0x00000100);
        /// <summary>
        /// Deselect command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_DESELECT_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_DESELECT_RECEIVED",
                                                                "The terminal has sent a deselect response as result of a deselect request command", 0x00000800);

        #endregion

        #region R Management events

        /// <summary>
        /// R(ACK) event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_RACK_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_RACK_RECEIVED", "The terminal has received a R(ACK)", 0x00001000);

        /// <summary>
        /// R(NACK) event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_RNACK_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_RNACK_RECEIVED", "The terminal has received a R(NACK)", 0x00002000);

        #endregion

        #region type Felica


        /// <summary>
        /// Felica command received event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_FELICA_FRAME_RECEIVED = new CClSimEvent("SIM_EVT_CL_FELICA_FRAME_RECEIVED", "The simulator has received a Felica frame", 0x00000001);

        /// <summary>
        /// Felica command sent event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_FELICA_FRAME_SENT = new CClSimEvent("SIM_EVT_CL_FELICA_FRAME_SENT", "The simulator has sent a Felica frame", 0x00000002);

        #endregion

        #region type Vicinity

        /// <summary>
        /// Vicinity command received event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_VICINITY_FRAME_RECEIVED = new CClSimEvent("SIM_EVT_CL_VICINITY_FRAME_RECEIVED", "The simulator has received a Vicinity frame.", 0x00000001);

        /// <summary>
        /// Vicinity command sent event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_VICINITY_FRAME_SENT = new CClSimEvent("SIM_EVT_CL_VICINITY_FRAME_SENT", "The simulator has sent a raw Vicinity frame.", 0x00000002);

        #endregion

        #region Cl related events

        /// <summary>
        /// REQA command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_REQA_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_REQA_RECEIVED", "The simulator has received a Request Type A.", 0x00008000);

        /// <summary>
        /// WUPA command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_WUPA_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_WUPA_RECEIVED", "The simulator has received a Wake Up Type A", 0x00010000);

        /// <summary>
        /// HLTA command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_HLTA_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_HLTA_RECEIVED", "The simulator has received a HLTA command", 0x00020000);
        /// <summary>
        /// Anticollision command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_ANTICOLLA_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_ANTICOLLA_RECEIVED", "The simulator has received an Anticollision Type A", 0x00040000);

        /// <summary>
        /// SELECT command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_SELECTA_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_SELECTA_RECEIVED", "The simulator has received a Select Type A", 0x00080000);

        /// <summary>
        /// RATS command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_RATS_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_RATS_RECEIVED", "The simulator has received a RATS request", 0x00100000);

        /// <summary>
        /// RATS response sent event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_RATS_RESPONSE_SENT = new CClSimEvent("SIM_EVT_CL_14443_RATS_RESPONSE_SENT",
                                                                "The RATS response was completely sent towards the terminal", 0x00200000);


        /// <summary>
        /// REQB command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_REQB_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_REQB_RECEIVED", "The simulator has received a Request Type B", 0x02000000);

        /// <summary>
        /// WUPB command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_WUPB_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_WUPB_RECEIVED", "The simulator has received a Wake Up Type B", 0x04000000);

        /// <summary>
        /// HLTB command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_HLTB_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_HLTB_RECEIVED", "End of protocol exchanges & HLTB response sending.", 0x08000000);

        /// <summary>
        /// HLTB response sent event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_HLTB_RESPONSE_SENT = new CClSimEvent("SIM_EVT_CL_14443_HLTB_RESPONSE_SENT",
                                                                "The HLTB response was completely sent towards the terminal", 0x40000000);


        /// <summary>
        /// ATTRIB command event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_ATTRIB_RECEIVED = new CClSimEvent("SIM_EVT_CL_14443_ATTRIB_RECEIVED", "The simulator has received an ATTRIB frame", 0x10000000);

        /// <summary>
        /// ATTRIB response sent event
        /// </summary>
        public static CClSimEvent SIM_EVT_CL_14443_ATTRIB_RESPONSE_SENT = new CClSimEvent("SIM_EVT_CL_14443_ATTRIB_RESPONSE_SENT",
                                                                    "The ATTRIB response was completely sent towards the terminal", 0x20000000);

        #endregion

        /// <summary>
        /// List of common buffered simulation events
        /// </summary>
        private static CClSimEvent[] CommonEventsList =
            { 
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
              SIM_EVT_CL_14443_RNACK_RECEIVED
            };


        /// <summary>
        /// List of type A buffered simulation events
        /// </summary>
        private static CClSimEvent[] TypeAEventsList = 
                { 

                    SIM_EVT_CL_14443_REQA_RECEIVED,
                    SIM_EVT_CL_14443_WUPA_RECEIVED,
                    SIM_EVT_CL_14443_HLTA_RECEIVED,
                    SIM_EVT_CL_14443_ANTICOLLA_RECEIVED,
                    SIM_EVT_CL_14443_SELECTA_RECEIVED,
                    SIM_EVT_CL_14443_RATS_RECEIVED,
                    SIM_EVT_CL_14443_RATS_RESPONSE_SENT
                };

        /// <summary>
        /// List of type B buffered simulation events
        /// </summary>
        private static CClSimEvent[] TypeBEventsList = 
        { 

                    SIM_EVT_CL_14443_REQB_RECEIVED,
                    SIM_EVT_CL_14443_WUPB_RECEIVED,
                    SIM_EVT_CL_14443_HLTB_RECEIVED,
                    SIM_EVT_CL_14443_HLTB_RESPONSE_SENT,
                    SIM_EVT_CL_14443_ATTRIB_RECEIVED,
                    SIM_EVT_CL_14443_ATTRIB_RESPONSE_SENT
        };

        /// <summary>
        /// List of type Felica buffered simulation events
        /// </summary>
        private static CClSimEvent[] FelicaEventsList = 
        { 

                    SIM_EVT_CL_FELICA_FRAME_RECEIVED,
                    SIM_EVT_CL_FELICA_FRAME_SENT
        };

        /// <summary>
        /// List of type Vicinity buffered simulation events
        /// </summary>
        private static CClSimEvent[] VicinityEventsList = 
        { 

                    SIM_EVT_CL_VICINITY_FRAME_RECEIVED,
                    SIM_EVT_CL_VICINITY_FRAME_SENT
        };
    }
}
