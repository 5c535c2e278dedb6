/*
 * Presents a pause duration, measured in ns, as a physical parameter in the PauseDuration
 * category, written to ComConfig under card type Vicinity and id AdrCycleLen. Unlike a pure
 * pass-through, it keeps its own copy in m_actualValue. Reads return that copy, and writes update
 * ComConfig first and then the copy. Type, category, unit and protocol list are fixed answers.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    ///<summary>CVicinityPause class is a pause duration in Vicinity</summary>
    internal class CVicinityPause : CPhysicalParameterBase, DALDETIA.Config.IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        /// <summary>
        /// Local copy of the value, seeded by the constructor and replaced on each set; reads never
        /// go back to ComConfig.
        /// </summary>
        int m_actualValue;
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VicinityPause;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.PauseDuration;
        /// <summary>
        /// One ns unit object per instance; Unit and LimitationUnit both read it, so they always
        /// agree.
        /// </summary>
        CSimpleUnit m_unit = new CSimpleUnit("ns");       

        public CVicinityPause(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Seeds the copy so reads made before any set return the value the caller supplied,
            // which the base also receives; ComConfig is not written here.
            m_actualValue = actualValue;
        }
        
        public override int ActualValue
        {
            get
            {
                // Returns the copy, so a value changed in ComConfig by other code is not seen here
                // until this setter runs again.
                return m_actualValue;
            }
            set
            {
                // ComConfig is written before the copy; if this call throws, m_actualValue keeps
                // its old value. For example, after construction with 50 and a failed set of 80,
                // reads still return 50.
                ComConfig.SetClDefaultParameters(EClCardType.Vicinity, EClIdDefaultParameters.AdrCycleLen, value);
                m_actualValue = value;
            }
        }
        public override EPhysicalParameter PhysicalType
        {
            get
            {
                return EPhysicalParameter.VicinityPause;
            }
        }
        public override EPhysicalCategory PhysicalCategory
        {
            get
            {
                return EPhysicalCategory.PauseDuration;
            }
        }
        public override IPhysicalUnit Unit
        {
            get
            {
                return m_unit;
            }
        }
        public string LimitationUnit
        {
            get
            {
                return m_unit.ActiveUnit;
            }
        }
        public string Name
        {
            get
            {
                return CResources.EPP_RiseTime;
            }
        }

        public override List<EProtocols> GetProtocols
        {
            get
            {
                // A new list on each read, so a caller may change it without affecting later
                // reads.
                return new List<EProtocols>() {EProtocols.Iso14443};
            }
        }
    }
}
