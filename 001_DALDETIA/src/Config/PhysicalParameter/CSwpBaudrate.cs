/*
 * Represents the SWP baud rate as a parameter picked from a dictionary of named discrete values,
 * labelled in kbits/s. Reads return a locally cached value, not one read from the coupler. Writes
 * go to the coupler first and then update the cache.
 */
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    class CSwpBaudrate : CPhysicalParameterBase, IPhysicalParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.SwpBaudrate;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.SWIO;
        private int m_actualValue;
        private CSimpleUnit m_unit = new CSimpleUnit("kbits/s");


        public CSwpBaudrate(ICoupler coupler
            , CExtendedDictionary<string, int> discreteValues
            , int actualValue
            , EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
            // Seeds the cache with the starting value; the coupler is not written until
            // ActualValue is set.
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
                // If this call throws, the next line is skipped and the cache keeps the previous
                // rate, so reads still match the last write that succeeded.
                ComConfig.SetSwpBaudrate(value);
                m_actualValue = value;
            }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.SwpBaudrate; }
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
            get { return CResources.EPP_SwpBaudrate; }
        }

        public override System.Collections.Generic.List<DALDETIA.Protocol.EProtocols> GetProtocols
        {
            // The parameter is offered for the Swp protocol alone.
            get { return new List<EProtocols>() { EProtocols.Swp }; }
        }

    }
}
