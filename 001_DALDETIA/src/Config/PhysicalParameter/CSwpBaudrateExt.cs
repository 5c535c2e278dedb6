/*
 * Represents the SWP baud rate as a range-bounded parameter (minimum, maximum, step), labelled in
 * bits/s and usable in shmoo sweeps through the shmoo interfaces it implements. It caches the
 * value like the discrete variant and writes it through the same SetSwpBaudrate call, passing the
 * integer as given.
 */
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    class CSwpBaudrateExt : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.SwpBaudrateExt;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.SWIO;
        private int m_actualValue;
        private CSimpleUnit m_unit = new CSimpleUnit("bits/s");
        public CSwpBaudrateExt(ICoupler coupler
            , int maxi
            , int mini
            , int step
            , int actualValue
            , EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // The cache starts at the constructor value; nothing is sent to the coupler here.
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
                // The coupler write comes before the cache update, so a throwing write leaves the
                // cached rate unchanged.
                ComConfig.SetSwpBaudrate(value);
                m_actualValue = value;
            }
        }



        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.SwpBaudrateExt; }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.SWIO; }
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
            // Shares its display name with the discrete baud-rate parameter.
            get { return CResources.EPP_SwpBaudrate; }
        }

        public override System.Collections.Generic.List<DALDETIA.Protocol.EProtocols> GetProtocols
        {
            get { return new List<EProtocols>() { EProtocols.Swp }; }
        }
    }
}
