/*
 * Holds a selection of sixteen further protocol events as a list of single-bit flags and turns any
 * list of them into an eight-digit hex mask. AddEvent and RemoveEvent edit the list one event at a
 * time and raise PropertyChanged only on a real change, while SelectAllEvents and the Mask setter
 * replace the whole list without notice. Matching goes through CClProtocolSpiedEvents.Equals, so
 * an event counts as present when an entry with the same name and value is.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using DALDETIA.Tools;
using System.Xml.Serialization;

#endregion

namespace DALDETIA.Scope.Spy
{
    public class CClVhbrProtocolSpiedMask : IClProtocolSpiedMask
    {
        #region (--) Public static members

        /// <summary>
        /// Flags take bits 0x0001 to 0x8000 in declaration order, one bit each; these values
        /// overlap those of CClProtocolSpiedMask, so the same hex string names different events in
        /// the two classes, e.g. "00000001" is PICC_A_1696 here and FC_DETECT there.
        /// </summary>
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_A_1696 = new CClProtocolSpiedEvents("PICC A 1696", 0x00000001);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_A_3400 = new CClProtocolSpiedEvents("PICC A 3400", 0x00000002);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_A_6800 = new CClProtocolSpiedEvents("PICC A 6800", 0x00000004);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_A_1696 = new CClProtocolSpiedEvents("PCD A 1696", 0x00000008);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_A_3400 = new CClProtocolSpiedEvents("PCD A 3400", 0x00000010);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_A_6800 = new CClProtocolSpiedEvents("PCD A 6800", 0x00000020);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_B_1696 = new CClProtocolSpiedEvents("PICC B 1696", 0x00000040);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_B_3400 = new CClProtocolSpiedEvents("PICC B 3400", 0x00000080);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PICC_B_6800 = new CClProtocolSpiedEvents("PICC B 6800", 0x00000100);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_1696 = new CClProtocolSpiedEvents("PCD B 1696", 0x00000200);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_3400 = new CClProtocolSpiedEvents("PCD B 3400", 0x00000400);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_6800 = new CClProtocolSpiedEvents("PCD B 6800", 0x00000800);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_10200 = new CClProtocolSpiedEvents("PCD B 10200", 0x00001000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_13600 = new CClProtocolSpiedEvents("PCD B 13600", 0x00002000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_20400 = new CClProtocolSpiedEvents("PCD B 20400", 0x00004000);
        [XmlIgnore]
        public static CClProtocolSpiedEvents PCD_B_27200 = new CClProtocolSpiedEvents("PCD B 27200", 0x00008000);

        #endregion

        #region (--) Private members

        /// <summary>
        /// Live selection; AddEvent never appends an entry that Equals one already present, but the
        /// Mask setter hands out and accepts the list unchecked.
        /// </summary>
        private List<CClProtocolSpiedEvents> m_mask;

        #endregion

        #region (--) Public Properties

        public CClVhbrProtocolSpiedMask()
        {
            m_mask = new List<CClProtocolSpiedEvents>();
        }

        public List<CClProtocolSpiedEvents> Mask
        {
            get { return m_mask; }
            set { m_mask = value; }
        }

        public event EventHandler<CStringEventArgs> PropertyChanged;
        protected void OnPropertyChanged(CStringEventArgs e)
        {
            // Copied before the null check so a handler detached meanwhile cannot leave a null
            // delegate to call.
            EventHandler<CStringEventArgs> handle = PropertyChanged;
            if (handle != null)
            {
                handle(this, e);
            }
        }

        /// <summary>
        /// Notifies with "AddEvent" only when the event was missing; a repeated add changes
        /// nothing.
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
        /// Drops the first equal entry and notifies with "RemoveEvent"; removing an unselected
        /// event does nothing.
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
        /// Sums the values of the list passed in, not of m_mask; distinct bits make the sum an OR,
        /// e.g. PICC_A_1696 + PCD_B_27200 = 0x0001 + 0x8000 gives "00008001", and an empty list
        /// gives "00000000".
        /// </summary>
        public string GetHexaMask(List<CClProtocolSpiedEvents> mask)
        {
            String hexaMask = String.Empty;
            long value = 0;
            foreach (CClProtocolSpiedEvents mq in mask)
                value += mq.MaskValue;
            hexaMask = value.ToString("X8");
            return hexaMask;
        }

        /// <summary>
        /// Takes all sixteen events above, giving "0000FFFF". It replaces the list and raises no
        /// PropertyChanged.
        /// </summary>
        public void SelectAllEvents()
        {
            // A list obtained earlier through Mask keeps the old contents after this swap.
            m_mask = new List<CClProtocolSpiedEvents>() { PICC_A_1696, PICC_A_3400, PICC_A_6800, PCD_A_1696, PCD_A_3400, PCD_A_6800, PICC_B_1696, PICC_B_3400, PICC_B_6800, PCD_B_1696, PCD_B_3400, PCD_B_6800, PCD_B_10200, PCD_B_13600, PCD_B_20400, PCD_B_27200 };
        }

        #endregion
    }
}
