
namespace DALDETIA.CyriRia.Enumeration.ContactLess.Simulation
{
    /// <summary>
    /// Differs from the base only in label, description and value.
    /// </summary>
    public class CClFilterTypeSuppTx : CClFilterType
    {
        #region Fields
        private string DESCRIPTION = "SUPP Filter";
        private string LABEL = "FILTER_TYPE_CL_SUPP_TX";
        /// <summary>
        /// Uses the same bit reinterpretation as the CRC filter: 0x800007D1 becomes -2147481647.
        /// </summary>
        private int VALUE = unchecked((int) 0x800007D1);
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for SuppTX filter description.
        /// </summary>
        /// <param name="l_Index">Filter number between 0 and 7.</param>
        /// <param name="l_PatternLength">Filter length.</param>
        /// <param name="l_PatternMask">Filter Mask.</param>
        /// <param name="l_PatternBuff">Filter data.</param>
        public CClFilterTypeSuppTx(int l_Index, int l_PatternLength, string l_PatternMask, string l_PatternBuff) : base(l_Index, l_PatternLength, l_PatternMask, l_PatternBuff)
        {
            this.Label = LABEL;
            this.Description = DESCRIPTION;
            this.Value = VALUE;
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Converts Filter.Data to an data string for Filter download.
        /// </summary>
        public override string GetData()
        {
            // Adds nothing to the base layout.
            return base.GetData();
        }
        #endregion
    }
}
