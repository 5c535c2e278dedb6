/*
 * Exposes the field strength, in percent, as a carrier parameter for ISO 14443. Unlike the cached
 * parameters, both the read and the write go straight to the coupler configuration.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CField : CPhysicalParameterBase, IPhysicalParameter
    {
        const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.FieldStrength;
        const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Carrier;
        CSimpleUnit m_unit = new CSimpleUnit("%");

        /// <summary>
        /// The base class keeps maxi, mini and step. actualValue only seeds the base default and
        /// the default of its single parameter entry.
        /// </summary>
        public CField(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }

        public override int ActualValue
        {
            // Reads the field strength stored among the contactless defaults for PiccA cards, so
            // the result is whatever the device holds, not necessarily the last value set here.
            get { return (ComConfig.GetClDefaultParameters(EClCardType.PiccA, EClIdDefaultParameters.FieldStrength)); }
            // Nothing is cached here, so the next get queries the device again.
            set { ComConfig.SetFieldStrength(value); }
        }

        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.FieldStrength; } }
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Carrier; } }
        public override IPhysicalUnit Unit { get { return m_unit; } }
        public string LimitationUnit { get { return m_unit.ActiveUnit; } }
        public string Name { get { return CResources.EPP_FieldStrength; } }
        public override List<EProtocols> GetProtocols
        {
            get { return new List<EProtocols> { EProtocols.Iso14443 }; }
        }
    }
}
