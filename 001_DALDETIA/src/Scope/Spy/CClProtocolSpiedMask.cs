/*
 * Keeps the set of protocol events chosen for spying as a list of named single-bit flags, and
 * turns any such list into an eight-digit hex mask. The static fields define the flags. AddEvent
 * and RemoveEvent change the list one event at a time and raise PropertyChanged only when it
 * really changed, while SelectAllEvents and the Mask setter swap in a whole list without notice.
 * Membership tests rely on CClProtocolSpiedEvents.Equals, which matches on name and value, so
 * equal copies such as deserialized ones count as the same event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALDETIA.Tools;
using System.Xml.Serialization;

namespace DALDETIA.Scope.Spy
{
    public class CClProtocolSpiedMask : IClProtocolSpiedMask
    {
        /// <summary>
        /// Each flag owns one distinct bit, from 0x00000001 up to 0x08000000 in declaration order,
        /// so distinct flags can be summed into a mask without bits colliding.
        /// </summary>
        [XmlIgnore]
        public static CClProtocolSpiedEvents FC_DETECT = new CClProtocolSpiedEvents("FC detect", 0x00000001);
        [XmlIgnore]
        public static CClProtocolSpiedEvents FS_DETECT = new CClProtocolSpiedEvents("FS detect", 0x00000002);
        [XmlIgnore]
        public static CClProtocolSpiedEvents MODULATION = new CClProtocolSpiedEvents("Modulation", 0x00000004);
        [XmlIgnore]
        public static CClProtocolSpiedEvents TRIGGER_IN = new CClProtocolSpiedEvents("Trigger in", 0x00000008);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_A_106 = new CClProtocolSpiedEvents("PCD A 106", 0x00000010);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_A_212 = new CClProtocolSpiedEvents("PCD A 212", 0x00000020);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_A_424 = new CClProtocolSpiedEvents("PCD A 424", 0x00000040);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_A_848 = new CClProtocolSpiedEvents("PCD A 848", 0x00000080);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_A_106 = new CClProtocolSpiedEvents("PICC A 106", 0x00000100);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_A_212 = new CClProtocolSpiedEvents("PICC A 212", 0x00000200);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_A_424 = new CClProtocolSpiedEvents("PICC A 424", 0x00000400);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_A_848 = new CClProtocolSpiedEvents("PICC A 848", 0x00000800);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_106 = new CClProtocolSpiedEvents("PCD B 106", 0x00001000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_212 = new CClProtocolSpiedEvents("PCD B 212", 0x00002000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_424 = new CClProtocolSpiedEvents("PCD B 424", 0x00004000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_848 = new CClProtocolSpiedEvents("PCD B 848", 0x00008000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_B_106 = new CClProtocolSpiedEvents("PICC B 106", 0x00010000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_B_212 = new CClProtocolSpiedEvents("PICC B 212", 0x00020000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_B_424 = new CClProtocolSpiedEvents("PICC B 424", 0x00040000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_B_848 = new CClProtocolSpiedEvents("PICC B 848", 0x00080000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents FELICA_212 = new CClProtocolSpiedEvents("Felica 212", 0x00100000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents FELICA_424 = new CClProtocolSpiedEvents("Felica 424", 0x00200000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents VCD_1_4 = new CClProtocolSpiedEvents("VCD 1/4", 0x00400000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents VCD_1_256 = new CClProtocolSpiedEvents("VCD 1/256", 0x00800000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents VICC_1_SUB = new CClProtocolSpiedEvents("VICC 1 sub", 0x01000000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents VICC_2_SUB = new CClProtocolSpiedEvents("VICC 2 sub", 0x02000000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents VICC_LOW = new CClProtocolSpiedEvents("VICC low", 0x04000000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents VICC_HIGH = new CClProtocolSpiedEvents("VICC high", 0x08000000);
        /// <summary>
        /// AUTO_DECODER sits on the top bit, apart from the others, and SelectAllEvents does not
        /// add it; it enters the list only through AddEvent or the Mask setter.
        /// </summary>
        [XmlIgnore]
        public static CClProtocolSpiedEvents AUTO_DECODER = new CClProtocolSpiedEvents("Auto Detecte Decoder", 0x80000000);

        /// <summary>
        /// Selected events in insertion order; AddEvent never appends one that Equals an entry
        /// already present.
        /// </summary>
        private List<CClProtocolSpiedEvents> m_mask;

        /// <summary>
        /// Starts with nothing selected; the parameterless constructor also lets XmlSerializer
        /// create the object.
        /// </summary>
        public CClProtocolSpiedMask()
        {
            m_mask = new List<CClProtocolSpiedEvents>();
        }

        /// <summary>
        /// Hands out and replaces the live list itself, so edits made through it skip the duplicate
        /// check and raise no PropertyChanged.
        /// </summary>
        public List<CClProtocolSpiedEvents> Mask
        {
            get { return m_mask; }
            set { m_mask = value; }
        }

        public event EventHandler<CStringEventArgs> PropertyChanged;
        protected void OnPropertyChanged(CStringEventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            EventHandler<CStringEventArgs> handle = PropertyChanged;
            if (handle != null)
            {
                handle(this, e);
            }
        }

        /// <summary>
        /// Raises PropertyChanged with "AddEvent" only when the event was absent; adding an equal
        /// event again changes nothing and notifies no one.
        /// </summary>
        public void AddEvent(CClProtocolSpiedEvents protocolEvent)
        {
            if (!m_mask.Contains(protocolEvent))
            {
                m_mask.Add(protocolEvent);
                OnPropertyChanged(new CStringEventArgs("AddEvent"));
            }
        }

        /// <summary>
        /// Removes the first equal entry and raises PropertyChanged with "RemoveEvent"; an event
        /// that is not selected is ignored.
        /// </summary>
        public void RemoveEvent(CClProtocolSpiedEvents protocolEvent)
        {
            if (m_mask.Contains(protocolEvent))
            {
                m_mask.Remove(protocolEvent);
                OnPropertyChanged(new CStringEventArgs("RemoveEvent"));
            }
        }

        /// <summary>
        /// Works on the list passed in, not on the object's own list; an empty list gives
        /// "00000000" and a null list makes the foreach throw.
        /// </summary>
        public string GetHexaMask(List<CClProtocolSpiedEvents> mask)
        {
            String hexaMask = String.Empty;
            // Because the flags hold distinct bits, adding them equals OR-ing them, e.g. FC_DETECT
            // + MODULATION + PCD_A_106 = 0x1 + 0x4 + 0x10 = 0x15, written as "00000015".
            long value = 0;
            foreach (CClProtocolSpiedEvents mq in mask)
                value += mq.MaskValue;
            // X8 pads to eight uppercase hex digits, so the full set from SelectAllEvents plus
            // AUTO_DECODER prints as "8FFFFFFF".
            hexaMask = value.ToString("X8");
            return hexaMask;
        }

        /// <summary>
        /// Replaces the list with a new one holding the 28 flags from FC_DETECT to VICC_HIGH,
        /// masked as "0FFFFFFF"; AUTO_DECODER is left out, no PropertyChanged is raised, and a list
        /// fetched earlier through Mask no longer follows the selection.
        /// </summary>
        public void SelectAllEvents()
        {
            m_mask = new List<CClProtocolSpiedEvents>();
            m_mask.Add(FC_DETECT);
            m_mask.Add(FS_DETECT);
            m_mask.Add(MODULATION);
            m_mask.Add(TRIGGER_IN);
            m_mask.Add(PCD_A_106);
            m_mask.Add(PCD_A_212);
            m_mask.Add(PCD_A_424);
            m_mask.Add(PCD_A_848);
            m_mask.Add(PICC_A_106);
            m_mask.Add(PICC_A_212);
            m_mask.Add(PICC_A_424);
            m_mask.Add(PICC_A_848);
            m_mask.Add(PCD_B_106);
            m_mask.Add(PCD_B_212);
            m_mask.Add(PCD_B_424);
            m_mask.Add(PCD_B_848);
            m_mask.Add(PICC_B_106);
            m_mask.Add(PICC_B_212);
            m_mask.Add(PICC_B_424);
            m_mask.Add(PICC_B_848);
            m_mask.Add(FELICA_212);
            m_mask.Add(FELICA_424);
            m_mask.Add(VCD_1_4);
            m_mask.Add(VCD_1_256);
            m_mask.Add(VICC_1_SUB);
            m_mask.Add(VICC_2_SUB);
            m_mask.Add(VICC_LOW);
            m_mask.Add(VICC_HIGH);
        }
    }

    /// <summary>
    /// One spied event: a display name plus its mask bit. The parameterless constructor and public
    /// setters let XmlSerializer rebuild it, giving new objects that still match the static fields
    /// through Equals.
    /// </summary>
    public class CClProtocolSpiedEvents
    {
        private uint m_maskValue;
        private string m_maskName;

        public CClProtocolSpiedEvents()
        {
            m_maskValue = 0;
            m_maskName = String.Empty;
        }

        public CClProtocolSpiedEvents(string maskName, uint maskValue)
        {
            m_maskValue = maskValue;
            m_maskName = maskName;
        }

        public uint MaskValue
        {
            get { return m_maskValue; }
            set { m_maskValue = value; }
        }

        public string MaskName
        {
            get { return m_maskName; }
            set { m_maskName = value; }
        }

        /// <summary>
        /// Null or another type is never equal; otherwise both name and value must match, so an
        /// event with FC_DETECT's bit but a different name is a different event.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            CClProtocolSpiedEvents mask = obj as CClProtocolSpiedEvents;
            if (mask == null)
                return false;

            return (mask.MaskName == MaskName) && (mask.MaskValue == MaskValue) ;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
