using System;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
 
    /// <summary>
    /// A contactless reception speed. Label is the display text, DataRate the enum, and DataCode
    /// the number sent to the driver.
    /// </summary>
    public class CClDataRateRx
        {

        /// <summary>
        /// The label keeps an explicit backing field. The constructor writes the field directly,
        /// which has the same effect as setting Label.
        /// </summary>
        private string _label;
        /// <summary>
        /// Label of the contactless data rate reception.
        /// </summary>
        public string Label
            {
            get { return _label; }
            set { _label = value; }
            }

        /// <summary>
        /// The Data Rate in Reception.
        /// </summary>
        public EClDataRateRx DataRate { get; set; }

        /// <summary>
        /// The Data Code in Reception communicate to the driver.
        /// </summary>
        public int DataCode { get; set; }

        #region Constructors

        /// <summary>
        /// Parameterless constructor for serialization. Label is null and DataCode is 0 until set.
        /// </summary>
        public CClDataRateRx() { }
        public CClDataRateRx(string label, EClDataRateRx dataRate, int dataCode)
            {
            _label = label;
            DataRate = dataRate;
            DataCode = dataCode;
            }
        #endregion
        #region Overrides

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
            {
            // Returns null when Label was never set.
            return (Label);
            }

        /// <summary>
        /// Describes a comparison to another object.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>A Boolean value indicating the result of the comparison.</returns>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
            {
            // All three members must match. Two entries with the same DataRate but different codes
            // or labels are not equal, for example the VHBR table's "1695" with code 0 and the
            // main table's "1696" with code 4.
            if (obj == null)
                return (false);

            // Instance is never null here.
            var clDataRateRx = obj as CClDataRateRx;

            if (clDataRateRx == null)
                return (false);

            return (clDataRateRx.DataCode == DataCode && clDataRateRx.DataRate == DataRate && clDataRateRx.Label == Label);
            }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
            {
            unchecked
                {
                int hash = DataCode;
                hash = (hash * 397) ^ DataRate.GetHashCode();
                hash = (hash * 397) ^ (Label != null ? Label.GetHashCode() : 0);
                return hash;
                }
            }
        #endregion

        /// <summary>
        /// Clone this
        /// </summary>
        public CClDataRateRx Clone()
            {
            // Makes a new instance with the same values, so the caller can change it without
            // touching the shared table entries.
            return new CClDataRateRx(Label, DataRate, DataCode);
            }

        #region Functions

        /// <summary>
        /// Gives the reception speeds a card type allows. A fresh list is built on every call, so
        /// callers may change it.
        /// </summary>
        public static List<EClDataRateRx> GetDataRateFromCardType(EClCardType cardType)
            {
            // Cases with no body fall through to the next case that has a body: TYPE_A and TYPE_B
            // share the TYPE_AB list, and TYPE_MIFARE shares the TYPE_NFC_Tag1 list.
            switch (cardType)
                {
                case EClCardType.TYPE_A:

                case EClCardType.TYPE_B:

                case EClCardType.TYPE_AB:
                    // From 106 up to 6780; this mirrors the entries of ListClDataRateRx.
                    return new List<EClDataRateRx>() { EClDataRateRx.RX_106KB, EClDataRateRx.RX_212KB, EClDataRateRx.RX_424KB, EClDataRateRx.RX_848KB
                        , EClDataRateRx.RX_1695KB, EClDataRateRx.RX_3390KB, EClDataRateRx.RX_6780KB };

                case EClCardType.TYPE_MIFARE:

                case EClCardType.TYPE_NFC_Tag1:
                    return new List<EClDataRateRx>() { EClDataRateRx.RX_106KB };

                case EClCardType.TYPE_FELICA:
                    return new List<EClDataRateRx>() { EClDataRateRx.RX_212KB, EClDataRateRx.RX_424KB };

                case EClCardType.TYPE_FELICA_424:
                    return new List<EClDataRateRx>() { EClDataRateRx.RX_424KB };

                case EClCardType.TYPE_FELICA_212:
                    return new List<EClDataRateRx>() { EClDataRateRx.RX_212KB };

                // Vicinity cards and any unlisted card type get an empty list, not null.
                case EClCardType.TYPE_VICINITY:

                default:
                    return new List<EClDataRateRx>();
                }
            }
        #endregion

        }

    /// <summary>
    /// Class that gour the list of contactless Data Rate Reception
    /// </summary>
    public static class CClDataRateRxList
        {
        #region Member

        /// <summary>
        /// Array of contactless data Rate Reception
        /// </summary>
        public static CClDataRateRx[] ListClDataRateRx = { 
                                                               new CClDataRateRx("106", EClDataRateRx.RX_106KB, 0),
                                                               new CClDataRateRx("212", EClDataRateRx.RX_212KB, 1),
                                                               new CClDataRateRx("424", EClDataRateRx.RX_424KB, 2),
                                                               new CClDataRateRx("848", EClDataRateRx.RX_848KB, 3),
                                                               new CClDataRateRx("1696", EClDataRateRx.RX_1695KB, 4),
                                                               new CClDataRateRx("3392", EClDataRateRx.RX_3390KB, 5),
                                                               new CClDataRateRx("6784", EClDataRateRx.RX_6780KB, 6)
                                                        };

        /// <summary>
        /// Looks up an entry by driver code in the main table only. Codes 0 to 6 match; anything
        /// else returns null.
        /// </summary>
        public static CClDataRateRx GetClDataRateRx(int l_data)
            {
            // Returns the shared table entry itself; use Clone before changing it.
            foreach (CClDataRateRx ce in ListClDataRateRx)
                if (ce.DataCode == l_data)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Compares labels by exact string. The main table uses "1696", "3392" and "6784", so
        /// "1695" returns null here.
        /// </summary>
        public static CClDataRateRx GetClDataRateRx(string l_label)
            {
            foreach (CClDataRateRx ce in ListClDataRateRx)
                if (ce.Label == l_label)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Looks up by enum; each rate appears once in the main table.
        /// </summary>
        public static CClDataRateRx GetClDataRateRx(EClDataRateRx l_enum)
            {
            foreach (CClDataRateRx ce in ListClDataRateRx)
                if (ce.DataRate == l_enum)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Array of contactless data Rate Reception FELICA
        /// </summary>
        public static CClDataRateRx[] ListClDataRateRxFeliCa = {
                                                               new CClDataRateRx("212", EClDataRateRx.RX_212KB, 1),
                                                               new CClDataRateRx("424", EClDataRateRx.RX_424KB, 2)
                                                        };

        /// <summary>
        /// Array of contactless data Rate Reception VHBR
        /// </summary>
        public static CClDataRateRx[] ListClVhbrDataRateRx = {
                                                               new CClDataRateRx("1695", EClDataRateRx.RX_1695KB, 0),
                                                               new CClDataRateRx("3390", EClDataRateRx.RX_3390KB, 1),
                                                               new CClDataRateRx("6780", EClDataRateRx.RX_6780KB, 2)
                                                        };

        /// <summary>
        /// Array of contactless data Rate Reception Card Emulation
        /// </summary>
        public static CClDataRateRx[] ListClDataRateRxCardEmulation = { 
                                                               new CClDataRateRx("106", EClDataRateRx.RX_106KB, 0),
                                                               new CClDataRateRx("212", EClDataRateRx.RX_212KB, 1),
                                                               new CClDataRateRx("424", EClDataRateRx.RX_424KB, 2),
                                                               new CClDataRateRx("848", EClDataRateRx.RX_848KB, 3)
                                                        };

        /// <summary>
        /// Array of contactless data Rate Reception VHBR Card Emulation
        /// </summary>
        public static CClDataRateRx[] ListClVhbrDataRateRxCardEmulation = {
                                                               new CClDataRateRx("1695", EClDataRateRx.RX_1695KB, 4),
                                                               new CClDataRateRx("3390", EClDataRateRx.RX_3390KB, 5),
                                                               new CClDataRateRx("6780", EClDataRateRx.RX_6780KB, 6)
                                                        };

        /// <summary>
        /// Get Rx contactless Data Rate using the data code for VHBR dataRate
        /// </summary>
        /// <param name="data">Reception data rate data code</param>
        public static CClDataRateRx GetClVhbrDataRateRx(int data)
            {
            // Searches only ListClVhbrDataRateRx, where the codes are 0 to 2. Returns null for
            // anything else.
            return ListClVhbrDataRateRx.FirstOrDefault(clDataRate => clDataRate.DataCode == data);
            }

        /// <summary>
        /// Get Rx contactless Data Rate using the data code for FELICA dataRate
        /// </summary>
        /// <param name="l_data">Reception data rate data code</param>
        public static CClDataRateRx GetClDataRateRxFeliCa(int l_data)
            {
            // Codes 1 and 2 match; code 0 (106) returns null because 106 is not in the FeliCa
            // table.
            foreach (CClDataRateRx ce in ListClDataRateRxFeliCa)
                if (ce.DataCode == l_data)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Get Rx contactless Data Rate using the label for FELICA dataRate
        /// </summary>
        /// <param name="l_label">Reception data rate label</param>
        public static CClDataRateRx GetClDataRateRxFeliCa(string l_label)
            {
            foreach (CClDataRateRx ce in ListClDataRateRxFeliCa)
                if (ce.Label == l_label)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Get Rx contactless Data Rate using the enum for FELICA dataRate
        /// </summary>
        /// <param name="l_enum">Reception data rate</param>
        public static CClDataRateRx GetClDataRateRxFeliCa(EClDataRateRx l_enum)
            {
            foreach (CClDataRateRx ce in ListClDataRateRxFeliCa)
                if (ce.DataRate == l_enum)
                    return (ce);

            return (null);
            }
        #endregion

        }
}
