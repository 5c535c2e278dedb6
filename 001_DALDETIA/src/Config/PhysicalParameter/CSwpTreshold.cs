/*
 * Represents the SWP current threshold in nA as a range-bounded, shmoo-capable parameter in the
 * Current category for the Swp protocol. The value is held in a local cache that starts at the
 * constructor value. Reads return that cache; writes first send the value through SetSwpThreshold
 * and only then store it.
 */
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    class CSwpTreshold : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.SwpTresholdCurrent;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Current;
        /// <summary>
        /// Holds the last value sent to the coupler, or the constructor value before any write; the
        /// getter never queries the device.
        /// </summary>
        private int m_actualValue;
        private CSimpleUnit m_unit = new CSimpleUnit("nA");

        public CSwpTreshold(ICoupler coupler
            , int maxi
            , int mini
            , int step
            , int actualValue
            , EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            m_actualValue = actualValue;
        }



        public override int ActualValue
        {
            get
            {
                return m_actualValue;
            }
            set
            {
                // Because the cache is updated after the coupler call, a failing call leaves the
                // previous threshold as the reported value.
                ComConfig.SetSwpThreshold(value);
                m_actualValue = value;
            }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.SwpTresholdCurrent; }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.Current; }
        }

        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }

        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }

        public string Name
        {
            get { return CResources.EPP_SwpCurrentTreshold; }
        }

        public override System.Collections.Generic.List<DALDETIA.Protocol.EProtocols> GetProtocols
        {
            get { return new List<EProtocols>() { EProtocols.Swp }; }
        }
    
    }
}
