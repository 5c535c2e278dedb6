using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// File containing all definition needed to configure contact protocol (naming, value...)
    /// </summary>

    public class CContactEFactory
    {
        /// <summary>
        /// Order matters only for display; lookups below go by DataCode.
        /// </summary>
        public CParity[] ListParity = { CContactEFactory.NO_PARITY, CContactEFactory.EVEN_PARITY, CContactEFactory.ODD_PARITY, CContactEFactory.MARK_PARITY, CContactEFactory.SPACE_PARITY };
        /// <summary>
        /// Same as the full list but without No Parity.
        /// </summary>
        public CParity[] ListParityProd = { CContactEFactory.EVEN_PARITY, CContactEFactory.ODD_PARITY, CContactEFactory.MARK_PARITY, CContactEFactory.SPACE_PARITY };
       
        /// <summary>
        /// Unit codes run 1 to 5 here; the clock unit, code 6, is only in the clock and nanosecond
        /// list, so GetSeqUnit never returns it.
        /// </summary>
        public CUnit[] ListEUnit = { new CUnit("s", EUnit.s, 1), new CUnit("ms", EUnit.ms, 2), new CUnit("µs", EUnit.us, 3), new CUnit("ns", EUnit.ns, 4), new CUnit("%", EUnit.percent, 5) };
        public CUnit[] ListEUnitsToms = { new CUnit("s", EUnit.s, 1), new CUnit("ms", EUnit.ms, 2) };
        public CUnit[] ListEUnitsTons = { new CUnit("s", EUnit.s, 1), new CUnit("ms", EUnit.ms, 2), new CUnit("µs", EUnit.us, 3), new CUnit("ns", EUnit.ns, 4) };
        public CUnit[] ListEUnitmsTons = { new CUnit("ms", EUnit.ms, 2), new CUnit("µs", EUnit.us, 3), new CUnit("ns", EUnit.ns, 4) };
        public CUnit[] ListEUnitusTons = { new CUnit("µs", EUnit.us, 3), new CUnit("ns", EUnit.ns, 4) };
        public CUnit[] ListEUnitusToper = { new CUnit("µs", EUnit.us, 3),  new CUnit("ns", EUnit.ns, 4), new CUnit("%", EUnit.percent, 5) };
        public CUnit[] ListEUnitclkAndns = { new CUnit("clk", EUnit.clock, 6), new CUnit("ns", EUnit.ns, 4) };
    
        /// <summary>
        /// static NO_PARITY parity
        /// </summary>
        public static CParity NO_PARITY = new CParity("No Parity", EParity.NoParity, 0);

        /// <summary>
        /// static EVEN_PARITY even parity
        /// </summary>
        public static CParity EVEN_PARITY = new CParity("Even Parity", EParity.Even, 1);

        /// <summary>
        /// static ODD_PARITY odd parity
        /// </summary>
        public static CParity ODD_PARITY = new CParity("Odd Parity", EParity.Odd, 2);

        /// <summary>
        /// static MARK_PARITY mark parity
        /// </summary>
        public static CParity MARK_PARITY = new CParity("Mark Parity", EParity.Mark, 3);

        /// <summary>
        /// static SPACE_PARITY space parity
        /// </summary>
        public static CParity SPACE_PARITY = new CParity("Space Parity", EParity.Space, 4);

        /// <summary>
        /// table contain list of CParity
        /// </summary>
        /// <returns>table of CParity</returns>
        public static CParity[] GetListParity(params EParity[] parityList)
        {
            // Unknown enum values are skipped, and repeats give repeated entries, so the result
            // can be shorter or longer than the number of distinct values.
            List<CParity> returnList = new List<CParity>();

            foreach(EParity parity in parityList)
            {
                switch(parity)
                {
                    case EParity.NoParity:
                        returnList.Add(NO_PARITY);
                        break;
                    case EParity.Even:
                        returnList.Add(EVEN_PARITY);
                        break;
                    case EParity.Odd:
                        returnList.Add(ODD_PARITY);
                        break;
                    case EParity.Mark:
                        returnList.Add(MARK_PARITY);
                        break;
                    case EParity.Space:
                        returnList.Add(SPACE_PARITY);
                        break;
                }
            }

            return returnList.ToArray();
        }

        /// <summary>
        /// function that give a CParity with is code
        /// </summary>
        /// <param name="l_data">CParity code</param>
        /// <returns>return CParity</returns>
        public CParity GetParity(int l_data)
        {
            // Only looks in the full list, which includes No Parity; an unknown code gives null.
            foreach (CParity l_parity in ListParity)
            {
                if (l_parity.DataCode == l_data)
                    return l_parity;
            }

            return null;
        }

        /// <summary>
        /// function that give a CUnit with is code
        /// </summary>
        /// <param name="l_data">CUnit code</param>
        /// <returns>return CUnit</returns>
        public CUnit GetSeqUnit(int l_data)
        {
            foreach (CUnit l_unit in ListEUnit)
            {
                if (l_unit.DataCode == l_data)
                    return l_unit;
            }

            return null;
        }

        /// <summary>
        /// function that give a CUnit with is code
        /// </summary>
        /// <param name="l_data">CUnit code</param>
        /// <returns>return CUnit</returns>
        public CUnit GetSeqUnitsToms(int l_data)
        {
            foreach (CUnit l_unit in ListEUnitsToms)
            {
                if (l_unit.DataCode == l_data)
                    return l_unit;
            }

            return null;
        }

        /// <summary>
        /// function that give a CUnit with is code
        /// </summary>
        /// <param name="l_data">CUnit code</param>
        /// <returns>return CUnit</returns>
        public CUnit GetSeqUnitsTons(int l_data)
        {
            foreach (CUnit l_unit in ListEUnitsTons)
            {
                if (l_unit.DataCode == l_data)
                    return l_unit;
            }

            return null;
        }

        /// <summary>
        /// function that give a CUnit with is code
        /// </summary>
        /// <param name="l_data">CUnit code</param>
        /// <returns>return CUnit</returns>
        public CUnit GetSeqUnitmsTons(int l_data)
        {
            foreach (CUnit l_unit in ListEUnitmsTons)
            {
                if (l_unit.DataCode == l_data)
                    return l_unit;
            }

            return null;
        }

        /// <summary>
        /// function that give a CUnit with is code
        /// </summary>
        /// <param name="l_data">CUnit code</param>
        /// <returns>return CUnit</returns>
        public CUnit GetSeqUnitusTons(int l_data)
        {
            foreach (CUnit l_unit in ListEUnitusTons)
            {
                if (l_unit.DataCode == l_data)
                    return l_unit;
            }
            
            return null;
        }

        /// <summary>
        /// function that give a CUnit with is code
        /// </summary>
        /// <param name="l_data">CUnit code</param>
        /// <returns>return CUnit</returns>
        public CUnit GetSeqUnitusToper(int l_data)
        {
            foreach (CUnit l_unit in ListEUnitusToper)
            {
                if (l_unit.DataCode == l_data)
                    return l_unit;
            }

            return null;
        }

        /// <summary>
        /// function that give a CUnit with is code
        /// </summary>
        /// <param name="l_data">CUnit code</param>
        /// <returns>return CUnit</returns>
        public CUnit GetSeqUnitclkAndns(int l_data)
        {
            foreach (CUnit l_unit in ListEUnitclkAndns)
            {
                if (l_unit.DataCode == l_data)
                    return l_unit;
            }

            return null;
        }
    }

    /// <summary>
    /// class parity
    /// </summary>
    public class CParity
    {
        /// <summary>
        /// Used by ToString; an instance built with the parameterless constructor has no label and
        /// ToString throws until one is set.
        /// </summary>
        private string m_label;                   //  Le nom du parity
        private EParity m_parity;                 //  parity object
        private int   m_dataCode;                 //  dataCode du parity

        /// <remarks>Parameterless Constructor for xml serialisation</remarks>
        public CParity()
        {
        }

        /// <summary>
        /// CParity constructor
        /// </summary>
        /// <param name="l_label">label</param>
        /// <param name="l_parity">parity</param>
        /// <param name="l_dataCode">dataCode</param>
        internal CParity(string l_label, EParity l_parity, int l_dataCode)
        {
            m_label = l_label;
            m_parity = l_parity;
            m_dataCode = l_dataCode;
        }

        #region "Accesseur"
        public string Label
        {
            get { return m_label; }
            set { m_label = value; }
        }

        public EParity Parity
        {
            get { return m_parity; }
            set { m_parity = value; }
        }

        public int DataCode
        {
            get { return m_dataCode; }
            set { m_dataCode = value; }
        }
        #endregion

        public override string ToString()
        {
            return m_label.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            CParity parity = obj as CParity;
            
            if(parity == null)
                return false;

            // Equal only when code, parity and label all match.
            return parity.DataCode == this.DataCode && parity.Parity == this.Parity && parity.Label == this.Label;


        }

        public override int GetHashCode()
        {
            // Uses the base object hash, so two CParity instances that are Equal can still give
            // different hash codes and land apart in hash-based collections.
            return base.GetHashCode();
        }
    }

    //  End of namespace

}
