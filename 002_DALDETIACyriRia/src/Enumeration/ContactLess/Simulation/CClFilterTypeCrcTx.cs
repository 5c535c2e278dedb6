
namespace DALDETIA.CyriRia.Enumeration.ContactLess.Simulation
{
    /// <summary>
    /// Appends a replacement CRC field after the base filter data.
    /// </summary>
    public class CClFilterTypeCrcTx : CClFilterType
    {
        #region Fields

        private string m_ReplacementCrc;

        private string DESCRIPTION = "CRC Filter";
        private string LABEL = "FILTER_TYPE_CL_CRC_TX";
        /// <summary>
        /// 0x800007D0 does not fit in int. unchecked keeps the bit pattern, giving -2147481648.
        /// </summary>
        private int VALUE = unchecked((int)0x800007D0);
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for CrcTX filter description.
        /// </summary>
        /// <param name="l_Index">Filter number between 0 and 7.</param>
        /// <param name="l_PatternLength">Filter length.</param>
        /// <param name="l_PatternMask">Filter Mask.</param>
        /// <param name="l_PatternBuff">Filter data.</param>
        /// <param name="l_ReplacementCrc">Replacement CRC.</param>
        public CClFilterTypeCrcTx(int l_Index, int l_PatternLength, string l_PatternMask, string l_PatternBuff, string l_ReplacementCrc)
            : base(l_Index, l_PatternLength, l_PatternMask, l_PatternBuff)
        {
            m_ReplacementCrc = l_ReplacementCrc;
            this.Label = LABEL;
            this.Description = DESCRIPTION;
            this.Value = VALUE;
        }

        #endregion

        #region Accessors

        public string ReplacementCrc
        {
            get { return m_ReplacementCrc; }
            set { m_ReplacementCrc = value; }
        }

        /// <summary>
        /// Converts Filter.Data to an data string for Filter download.
        /// </summary>
        public override string GetData()
        {
            // After the base data, the replacement CRC is padded with 'C' to 8 characters, e.g.
            // "1A2B" becomes "1A2BCCCC". A CRC longer than 8 throws.
            string tmp = new string('C',8);
            return base.GetData() + m_ReplacementCrc + tmp.Substring(m_ReplacementCrc.Length);
        }
        #endregion
    }
}
