/*
 * Holds one labelled timeout option, made of an EClMifareTimeout card type and an integer data
 * code; two options are equal only when label, card type and data code all match.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public class CClMifareTimeout
    {
        private string m_label;

        public CClMifareTimeout()
        {
        }

        /// <summary>
        /// Because this constructor is internal, code outside the assembly can only use the
        /// parameterless one followed by the property setters.
        /// </summary>
        internal CClMifareTimeout(string l_label, EClMifareTimeout l_cardType, int l_dataCode)
        {
            this.m_label = l_label;
            this.CardType = l_cardType;
            this.DataCode = l_dataCode;
        }

        public string Label
        {
            get { return this.m_label; }
            set { this.m_label = value; }
        }

        public EClMifareTimeout CardType { get; set; }

        public int DataCode { get; set; }

        public override string ToString()
        {
            // Returns the label itself, which is null until it is set.
            return this.m_label;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            var pC = obj as CClMifareTimeout;
            return (pC != null) && ((pC.DataCode == this.DataCode) && (pC.CardType == this.CardType) && (pC.Label == this.Label));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
