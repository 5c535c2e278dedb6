using System.Linq;
using System.Reflection;

namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Describes a measure trigger (label, description and EMeasureTrigger value), and the trigger
    /// lists the couplers offer for their measures.
    /// </summary>
    public class CMeasureTrigger : CEnumDescription
    {
        public CMeasureTrigger(string label, string description, EMeasureTrigger trigger)
            : base(label, description, (long)trigger)
        {
        }

        #region Members

        /// <summary>
        /// Triggers of the slow measures: no event, the edges of the contact pins, clock presence,
        /// card detect and the trigger input.
        /// </summary>
        public static CMeasureTrigger[] MeasureTriggerList = Describe(
            EMeasureTrigger.NO_EVENT,
            EMeasureTrigger.C1_RISING_EDGE, EMeasureTrigger.C1_FALLING_EDGE,
            EMeasureTrigger.C2_RISING_EDGE, EMeasureTrigger.C2_FALLING_EDGE,
            EMeasureTrigger.C3_RISING_EDGE, EMeasureTrigger.C3_FALLING_EDGE,
            EMeasureTrigger.C4_RISING_EDGE, EMeasureTrigger.C4_FALLING_EDGE,
            EMeasureTrigger.C6_RISING_EDGE, EMeasureTrigger.C6_FALLING_EDGE,
            EMeasureTrigger.C7_RISING_EDGE, EMeasureTrigger.C7_FALLING_EDGE,
            EMeasureTrigger.C8_RISING_EDGE, EMeasureTrigger.C8_FALLING_EDGE,
            EMeasureTrigger.CLOCK_PRESENCE, EMeasureTrigger.CARD_DETECT, EMeasureTrigger.TRIGGER_IN);

        /// <summary>
        /// MeasureTriggerList, then the SWP and USB triggers.
        /// </summary>
        public static CMeasureTrigger[] MeasureTriggerSwpUsbList = MeasureTriggerList.Concat(Describe(
            EMeasureTrigger.SWP_S2_RISING_EDGE, EMeasureTrigger.SWP_S2_FALLING_EDGE,
            EMeasureTrigger.SWP_S1_LOGIC_RISING_EDGE, EMeasureTrigger.SWP_S1_LOGIC_FALLING_EDGE,
            EMeasureTrigger.SWP_S2_LOGIC_RISING_EDGE, EMeasureTrigger.SWP_S2_LOGIC_FALLING_EDGE,
            EMeasureTrigger.SWP_UICC_SOF, EMeasureTrigger.SWP_CLF_SOF,
            EMeasureTrigger.SWP_UICC_EOF, EMeasureTrigger.SWP_CLF_EOF,
            EMeasureTrigger.USB_SYNC, EMeasureTrigger.USB_EOP)).ToArray();

        /// <summary>
        /// Burst triggers while writing TPDUs: the pin edges and the ISO start bits.
        /// </summary>
        public static EMeasureTrigger[] MeasureTriggerBurstWriteTpdu = MeasureTriggerList
            .Select(t => (EMeasureTrigger)t.Value)
            .Where(t => t != EMeasureTrigger.CLOCK_PRESENCE && t != EMeasureTrigger.CARD_DETECT && t != EMeasureTrigger.TRIGGER_IN)
            .Concat(new[] { EMeasureTrigger.ISO_START_BIT_IFD, EMeasureTrigger.ISO_START_BIT_ICC }).ToArray();

        /// <summary>
        /// Spy trigger outputs while writing TPDUs: the contact pins and the ISO characters and
        /// frames.
        /// </summary>
        public static ESpyTriggerOut[] SpyTriggerOutWriteTpdu = new ESpyTriggerOut[]
        {
            ESpyTriggerOut.NO_EVENT, ESpyTriggerOut.C1, ESpyTriggerOut.C2, ESpyTriggerOut.C3, ESpyTriggerOut.C4,
            ESpyTriggerOut.C6, ESpyTriggerOut.C7, ESpyTriggerOut.C8,
            ESpyTriggerOut.ISO_CHAR_IFD, ESpyTriggerOut.ISO_CHAR_ICC, ESpyTriggerOut.ISO_FRAME_IFD, ESpyTriggerOut.ISO_FRAME_ICC
        };

        #endregion

        /// <summary>
        /// One description a trigger, labelled with the first name the enum declares for it (a
        /// value has aliases, such as A1R for C1_RISING_EDGE, and ToString may give any of them).
        /// </summary>
        private static CMeasureTrigger[] Describe(params EMeasureTrigger[] triggers)
        {
            return triggers.Select(t => typeof(EMeasureTrigger).GetFields(BindingFlags.Public | BindingFlags.Static)
                .First(f => (EMeasureTrigger)f.GetValue(null) == t).Name)
                .Zip(triggers, (name, t) => new CMeasureTrigger(name, name, t)).ToArray();
        }
    }
}
