namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
 
    /// <summary>
    /// A contactless card type with a display label and the code passed to the driver.
    /// </summary>
    public class CClCardType
        {
        private string m_label;

        /// <summary>
        /// Parameterless constructor for serialization. Label is null and DataCode is 0 until set.
        /// </summary>
        public CClCardType() { }
        /// <summary>
        /// Internal, so entries with a label can only be built inside this assembly; other code
        /// goes through the parameterless constructor and the setters.
        /// </summary>
        internal CClCardType(string l_label, EClCardType l_cardType, int l_dataCode)
            {
            m_label = l_label;
            CardType = l_cardType;
            DataCode = l_dataCode;
            }
        #region Property

        /// <summary>
        /// Label of the ContactLess Card Type
        /// </summary>
        public string Label
            {
            get { return m_label; }
            set { m_label = value; }
            }

        /// <summary>
        /// ContactLess Card type.
        /// </summary>
        public EClCardType CardType { get; set; }

        /// <summary>
        /// Data Code associtae to the ContactLess Card type.
        /// </summary>
        public int DataCode { get; set; }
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
            return m_label;
            }

        /// <summary>
        /// Describes a comparison to another object.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>A Boolean value indicating the result of the comparison.</returns>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
            {
            // Label, CardType and DataCode must all match.
            if (obj == null)
                return (false);

            // Instance is never null here.
            var clCardType = obj as CClCardType;

            if (clCardType == null)
                return (false);

            return (clCardType.DataCode == DataCode && clCardType.CardType == CardType && clCardType.Label == Label);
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
            // The hash is the one inherited from object, not derived from the compared members.
            return base.GetHashCode();
            }

        #endregion
        }
}
