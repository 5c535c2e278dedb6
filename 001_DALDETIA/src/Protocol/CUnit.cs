namespace DALDETIA.Protocol
{
    /// <summary>
    /// Class that contains identifiers for a unit
    /// </summary>
    public class CUnit
    {
        private string m_label;
        private EUnit m_unit;
        private int m_dataCode;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CUnit()
        {
        }
        /// <summary>
        /// Constructor providing all needed informations about the unit
        /// </summary>
        /// <param name="l_label">Label to display to user about the unit</param>
        /// <param name="l_unit">Unit</param>
        /// <param name="l_dataCode">DataCode</param>
        public CUnit(string l_label, EUnit l_unit, int l_dataCode)
        {
            m_label = l_label;
            m_unit = l_unit;
            m_dataCode = l_dataCode;
        }
        /// <summary>
        /// Label to display to user about the unit
        /// </summary>
        public string Label
        {
            get { return m_label; }
            set { m_label = value; }
        }
        /// <summary>
        /// Unit
        /// </summary>
        public EUnit Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }
        /// <summary>
        /// DataCode
        /// </summary>
        public int DataCode
        {
            get { return m_dataCode; }
            set { m_dataCode = value; }
        }
        /// <summary>
        /// Override ToString to return the Label property
        /// </summary>
        /// <returns>Label to display</returns>
        public override string ToString()
        {
            // Throws when Label has never been set, for example on an instance made with the
            // default constructor.
            return m_label.ToString();
        }
        /// <summary>
        /// Override Equals to compare two units
        /// </summary>
        /// <param name="obj">obj corresponding to another CUnit</param>
        /// <returns>true or false</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            CUnit unitObj = obj as CUnit;

            if (unitObj == null)
            {
                return false;
            }

            // Two units are equal only when the data code, the unit and the label all match.
            return ((unitObj.DataCode == DataCode) &&
                    (unitObj.Unit == Unit) &&
                    (unitObj.Label == Label));
        }
        /// <summary>
        /// Redefinition of GetHashCode method, Required for Compare Success
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode()
        {
            // Combines the same fields that Equals compares, so equal units hash alike.
            return m_dataCode ^ m_unit.GetHashCode() ^ (m_label != null ? m_label.GetHashCode() : 0);
        }
    }
}
