/*
 * Exposes the ASK modulation index, in percent, as a carrier parameter for ISO 14443. The base
 * class keeps the range built from the constructor numbers, while this class writes each new value
 * to the coupler and keeps its own copy for reads.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CAskModulation : CPhysicalParameterBase, IPhysicalParameter
    {
        const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.ASKModulationIndex;
        const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Carrier;
        CSimpleUnit m_unit = new CSimpleUnit("%");

        /// <summary>
        /// Holds the constructor value or the last value written here; the getter returns it
        /// without reading anything back from the device.
        /// </summary>
        int m_actualValue;

        public CAskModulation(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            m_actualValue = actualValue;
        }

        public override int ActualValue
        {
            get { return m_actualValue; }
            // The coupler call comes first, so if it throws, the assignment is never reached and
            // the cached value stays as it was.
            set { ComConfig.SetAskModulation(value); m_actualValue= value; }
        }

        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.ASKModulationIndex; } }
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Carrier; } }
        public override IPhysicalUnit Unit { get { return m_unit; } }
        public string LimitationUnit { get { return m_unit.ActiveUnit; } }
        public string Name { get { return CResources.EPP_AskModulation; } }
        public override List<EProtocols> GetProtocols
        {
            // A new list is built on each read, so changing the returned list does not affect
            // later reads.
            get { return new List<EProtocols> { EProtocols.Iso14443 }; }
        }
    }
}
