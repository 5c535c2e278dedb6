using System.Linq;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// A contactless transmission speed, with the same layout and rules as CClDataRateRx.
    /// </summary>
    public class CClDataRateTx
        {
        private string _label;
        /// <summary>
        /// Label of the contactless data rate transmission.
        /// </summary>
        public string Label
            {
            get { return _label; }
            set { _label = value; }
            }

        /// <summary>
        /// The Data Rate in Emission.
        /// </summary>
        public EClDataRateTx DataRate { get; set; }

        /// <summary>
        /// The Data Code in Emission communicate to the driver.
        /// </summary>
        public int DataCode { get; set; }

        #region Constructors

        /// <summary>
        /// Parameterless constructor for serialization. Label is null and DataCode is 0 until set.
        /// </summary>
        public CClDataRateTx() { }
        public CClDataRateTx(string label, EClDataRateTx dataRate, int dataCode)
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
            // All of DataCode, DataRate and Label must match.
            if (obj == null)
                return (false);

            // Instance is never null here.
            var clDataRateTx = obj as CClDataRateTx;

            if (clDataRateTx == null)
                return (false);

            return (clDataRateTx.DataCode == DataCode && clDataRateTx.DataRate == DataRate && clDataRateTx.Label == Label);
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
        public CClDataRateTx Clone()
            {
            // A copy that can be changed without touching the shared table entries.
            return new CClDataRateTx(Label, DataRate, DataCode);
            }
        }

    /// <summary>
    /// Class that gour the list of contactless Data Rate Transmission
    /// </summary>
    public static class CClDataRateTxList
        {
        #region Member

        /// <summary>
        /// Array of contactless data Rate Transmission
        /// </summary>
        public static CClDataRateTx[] ListClDataRateTx = { 
                                                               new CClDataRateTx("106", EClDataRateTx.TX_106KB, 0),
                                                               new CClDataRateTx("212", EClDataRateTx.TX_212KB, 1),
                                                               new CClDataRateTx("424", EClDataRateTx.TX_424KB, 2),
                                                               new CClDataRateTx("848", EClDataRateTx.TX_848KB, 3),
                                                               new CClDataRateTx("1696", EClDataRateTx.TX_1695KB, 4),
                                                               new CClDataRateTx("3392", EClDataRateTx.TX_3390KB, 5),
                                                               new CClDataRateTx("6784", EClDataRateTx.TX_6780KB, 6)
                                                        };

        /// <summary>
        /// Main table only; returns null for codes outside 0 to 6.
        /// </summary>
        public static CClDataRateTx GetClDataRateTx(int l_data)
            {
            foreach (CClDataRateTx ce in ListClDataRateTx)
                if (ce.DataCode == l_data)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Exact string match; "1695" returns null here.
        /// </summary>
        public static CClDataRateTx GetClDataRateTx(string l_label)
            {
            foreach (CClDataRateTx ce in ListClDataRateTx)
                if (ce.Label == l_label)
                    return (ce);

            return (null);
            }

        public static CClDataRateTx GetClDataRateTx(EClDataRateTx l_enum)
            {
            foreach (CClDataRateTx ce in ListClDataRateTx)
                if (ce.DataRate == l_enum)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Array of contactless data Rate Transmission Card Emulation
        /// </summary>
        public static CClDataRateTx[] ListClDataRateTxCardEmulation = { 
                                                               new CClDataRateTx("106", EClDataRateTx.TX_106KB, 0),
                                                               new CClDataRateTx("212", EClDataRateTx.TX_212KB, 1),
                                                               new CClDataRateTx("424", EClDataRateTx.TX_424KB, 2),
                                                               new CClDataRateTx("848", EClDataRateTx.TX_848KB, 3),
                                                        };

        /// <summary>
        /// Array of contactless data Rate Transmission DCLB
        /// </summary>
        public static CClDataRateTx[] ListDclbDataRateTx = { 
                                                               new CClDataRateTx("106", EClDataRateTx.TX_106KB, 0),
                                                        };

        /// <summary>
        /// Array of contactless data Rate Transmission FELICA
        /// </summary>
        public static CClDataRateTx[] ListClDataRateTxFeliCa = {
                                                               new CClDataRateTx("212", EClDataRateTx.TX_212KB, 1),
                                                               new CClDataRateTx("424", EClDataRateTx.TX_424KB, 2)
                                                        };

        /// <summary>
        /// Get Tx contactless Data Rate using the data code for FELICA dataRate
        /// </summary>
        /// <param name="l_data">Transmission data rate data code</param>
        public static CClDataRateTx GetClDataRateTxFeliCa(int l_data)
            {
            // Code 0 returns null because 106 is not in the FeliCa table.
            foreach (CClDataRateTx ce in ListClDataRateTxFeliCa)
                if (ce.DataCode == l_data)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Get Tx contactless Data Rate using the data code for VHBR dataRate
        /// </summary>
        /// <param name="data">Transmission data rate data code</param>
        public static CClDataRateTx GetClVhbrDataRateTx(int data)
            {
            // Searches only ListClVhbrDataRateTx, which holds codes 4 to 6. Unlike the Rx VHBR
            // table, its codes match the main table.
            return ListClVhbrDataRateTx.FirstOrDefault(clDataRate => clDataRate.DataCode == data);
            }

        /// <summary>
        /// Get Tx contactless Data Rate using the label for FELICA dataRate
        /// </summary>
        /// <param name="l_label">Transmission data rate label</param>
        public static CClDataRateTx GetClDataRateTxFeliCa(string l_label)
            {
            foreach (CClDataRateTx ce in ListClDataRateTxFeliCa)
                if (ce.Label == l_label)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Get Tx contactless Data Rate using the enum for FELICA dataRate
        /// </summary>
        /// <param name="l_enum">Transmission data rate</param>
        public static CClDataRateTx GetClDataRateTxFeliCa(EClDataRateTx l_enum)
            {
            foreach (CClDataRateTx ce in ListClDataRateTxFeliCa)
                if (ce.DataRate == l_enum)
                    return (ce);

            return (null);
            }

        /// <summary>
        /// Array of contactless data Rate Transmission VHBR
        /// </summary>

        public static CClDataRateTx[] ListClVhbrDataRateTx = {
                                                               new CClDataRateTx("1695", EClDataRateTx.TX_1695KB, 4),
                                                               new CClDataRateTx("3390", EClDataRateTx.TX_3390KB, 5),
                                                               new CClDataRateTx("6780", EClDataRateTx.TX_6780KB, 6)
                                                        };

        /// <summary>
        /// Array of contactless data Rate Transmission VHBR Card Emulation
        /// </summary>

        public static CClDataRateTx[] ListClVhbrDataRateTxCardEmulation = {
                                                               new CClDataRateTx("1695", EClDataRateTx.TX_1695KB, 4),
                                                               new CClDataRateTx("3390", EClDataRateTx.TX_3390KB, 5),
                                                               new CClDataRateTx("6780", EClDataRateTx.TX_6780KB, 6)
                                                        };
        #endregion

        }
}
