/*
 * Sends the same spy sensitivity setting as the percent variant, but the value is expressed per
 * mille and sent with bit 30 added on top. Like that variant, it keeps nothing and reads nothing
 * back.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CIsoSensitivityV1_4_8 : CPhysicalParameterBase, IPhysicalParameter
    {
        const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.IsoSensitivityV1_04R5;
        const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Threshold;
        CSimpleUnit m_unit = new CSimpleUnit("‰");

        public CIsoSensitivityV1_4_8(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }

        public override int ActualValue
        {
            // Always 0; no value is stored or queried from the device.
            get { return 0; }
            // Adds 1 << 30 (1073741824), so 25 per mille is sent as 1073741849. A value of 2^30 or
            // more would overflow past bit 30 and turn the sum negative under unchecked
            // arithmetic.
            set { ComConfig.SetSpySensitivity((1 << 30) + value); }
        }
        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.IsoSensitivityV1_04R5; } }
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Threshold; } }
        public override IPhysicalUnit Unit { get { return m_unit; } }
        public string LimitationUnit { get { return m_unit.ActiveUnit; } }
        public string Name { get { return CResources.EPP_IsoSensitivityV1_04R5; } }
        public override List<EProtocols> GetProtocols
        {
            get { return new List<EProtocols> { EProtocols.Iso7816 }; }
        }
    }
}
