/*
 * Describes one vicinity coding mode for display and lookup, pairing a label with an
 * EClVccCodingMode value and the integer data code used to select it. CClVccCodingModeList holds
 * the shared instances, and equality needs label, mode and code to match.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public class CClVccCodingMode
    {
        private string m_label;
        private Vicinity.EClVccCodingMode m_codingMode;
        private int m_dataCode;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CClVccCodingMode()
        {
        }        

        /// <summary>
        /// The data code is stored independently of the coding mode, so the list that builds
        /// instances is what ties, for example, OneOutOf256 to code 0.
        /// </summary>
        public CClVccCodingMode(string l_label, Vicinity.EClVccCodingMode l_codingMode, int l_dataCode)
        {
            this.m_label = l_label;
            this.m_codingMode = l_codingMode;
            this.m_dataCode = l_dataCode;
        }
        
        public string Label
        {
            get { return this.m_label; }
            set { this.m_label = value; }
        }

        /// <summary>
        /// Accessor to Vicc coding mode.
        /// See EClVccCodingMode enumeration.
        /// </summary>
        public Vicinity.EClVccCodingMode CodingMode
        {
            get { return this.m_codingMode; }
            set { this.m_codingMode = value; }
        }

        /// <summary>
        /// Accessor to data code.
        /// </summary>
        public int DataCode
        {
            get { return this.m_dataCode; }
            set { this.m_dataCode = value; }
        }

        /// <summary>
        /// Display "CClVccCodingMode" variable.
        /// </summary>
        public override string ToString()
        {
            // Throws NullReferenceException when the label was never set, e.g. after the
            // parameterless constructor.
            return this.m_label.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var p = obj as CClVccCodingMode;

            if (p == null)
            {
                return false;
            }

            // All three fields must match, so a copy with the same mode and code but a different
            // label is not equal.
            return p.DataCode == this.DataCode && p.CodingMode == this.CodingMode && p.Label == this.Label;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
