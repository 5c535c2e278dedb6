/*
 * Exposes one contact pin's high-level output current as a configurable physical parameter in nA,
 * for the Iso7816 protocol only. Nothing is cached: each read queries the coupler configuration
 * through ComConfig. Each write sends the pin's output current pair, keeping the low-level half as
 * it currently reads.
 */
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    class CIoh : CPhysicalParameterBase, IPhysicalParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.Ioh;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Current;
        private EConfigInterface m_pin;
        private CSimpleUnit m_unit = new CSimpleUnit("nA");


        public CIoh(ICoupler coupler
            , int maxi
            , int mini
            , int step
            , int actualValue
            , EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Only the first linked pin is used; an empty array throws IndexOutOfRangeException.
            m_pin = linkedPins[0];

        }

        public override int ActualValue
        {
            get
            {
                return ComConfig.GetIoh((byte)m_pin);
            }
            set
            {
                // The output current is set as a pair, so the current Iol is read back first and
                // passed unchanged with the new Ioh.
                ComConfig.SetIout((byte)m_pin, ComConfig.GetIol((byte)m_pin), value);
            }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.Ioh; }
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
            get { return CResources.EPP_Ioh; }
        }

        public override System.Collections.Generic.List<DALDETIA.Protocol.EProtocols> GetProtocols
        {
            get { return new List<EProtocols>() { EProtocols.Iso7816 }; }
        }
    }
}
