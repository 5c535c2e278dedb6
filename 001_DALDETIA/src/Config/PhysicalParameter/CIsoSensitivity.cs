/*
 * Exposes the spy sensitivity threshold, in percent, as an ISO 7816 threshold parameter. It is
 * effectively write-only: the setter sends the value to the coupler and nothing is kept or read
 * back.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CIsoSensitivity : CPhysicalParameterBase, IPhysicalParameter
    {
        const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.IsoSensitivity;
        const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Threshold;
        CSimpleUnit m_unit = new CSimpleUnit("%");

        public CIsoSensitivity(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }

        public override int ActualValue
        {
            // Always returns 0, so callers cannot learn the last setting from this property.
            get { return 0; }
            // The value is sent unchanged, unlike the per-mille variant, which adds a bit-30 flag
            // before sending.
            set { ComConfig.SetSpySensitivity(value); }
        }
        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.IsoSensitivity; } }
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Threshold; } }
        public override IPhysicalUnit Unit { get { return m_unit; } }
        public string LimitationUnit { get { return m_unit.ActiveUnit; } }
        public string Name { get { return CResources.EPP_IsoSensitivity; } }
        public override List<EProtocols> GetProtocols
        {
            get { return new List<EProtocols> { EProtocols.Iso7816 }; }
        }
    }
}
