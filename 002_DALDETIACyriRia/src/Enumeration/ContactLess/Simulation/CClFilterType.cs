/*
 * Describes a contactless simulation filter by its index, pattern length, mask and buffer, and
 * turns it into the text sent when the filter is downloaded. GetData is virtual so derived filters
 * can append their own fields after the base layout. The derived types set Label, Description and
 * Value, which this constructor leaves null and zero.
 */
using MPModel.Conversions;

namespace DALDETIA.CyriRia.Enumeration.ContactLess.Simulation
{
    public class CClFilterType
    {
        #region Fields
        protected string m_label;
        protected string m_description;
        protected int m_value;
        protected int m_Index;
        protected int m_PatternLength;
        protected string m_PatternMask;
        protected string m_PatternBuff;
        #endregion

        #region Constructors

        public CClFilterType(int l_Index, int l_PatternLength, string l_PatternMask, string l_PatternBuff)
        {
            m_Index = l_Index;
            m_PatternLength = l_PatternLength;
            m_PatternMask = l_PatternMask;
            m_PatternBuff = l_PatternBuff;
        }
        #endregion

        #region Accessors

        public string Label
        {
            get { return m_label; }
            set { m_label = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public int Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        public int PatternLength
        {
            get { return m_PatternLength; }
            set { m_PatternLength = value; }
        }

        public string PatternMask
        {
            get { return m_PatternMask; }
            set { m_PatternMask = value; }
        }

        public string PatternBuff
        {
            get { return m_PatternBuff; }
            set { m_PatternBuff = value; }
        }

        /// <summary>
        /// Converts Filter.Data to an data string for Filter download.
        /// </summary>
        public virtual string GetData()
        {
            // Mask and buffer are each right-padded with 'C' to exactly 512 characters; for
            // example, mask "FF" becomes "FF" followed by 510 'C's. A mask or buffer longer than
            // 512 characters makes Substring throw ArgumentOutOfRangeException, and a null one
            // throws as well.
            string tmp = new string('C',512);
            string l_PatternMask = m_PatternMask + tmp.Substring(m_PatternMask.Length);
            string l_PatternBuff = m_PatternBuff + tmp.Substring(m_PatternBuff.Length);
            return CHexTools.IntToHex(m_Index) + CHexTools.IntToHex(m_PatternLength) + l_PatternMask + l_PatternBuff;
        }
        #endregion
    }
}
