/*
 * Exposes the carrier frequency, in Hz, as a carrier parameter for ISO 14443, and also implements
 * IShmooIncrementParameter. Each write goes to the coupler and is then cached, so reads return the
 * cached copy rather than querying the device.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CCarrier : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter
    {
        const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.CarrierFrequency;
        const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Carrier;
        CSimpleUnit m_unit = new CSimpleUnit("Hz");

        /// <summary>
        /// Starts as the constructor's actualValue and then follows each successful write; it is
        /// never refreshed from the hardware.
        /// </summary>
        int m_actualValue;

        public CCarrier(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            m_actualValue = actualValue;
        }

        public override int ActualValue
        {
            get { return m_actualValue; }
            // SetCarrier runs before the cache update, so an exception from the coupler leaves the
            // previous frequency cached.
            set { ComConfig.SetCarrier(value); m_actualValue = value; }
        }

        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.CarrierFrequency; } }
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Carrier; } }
        public override IPhysicalUnit Unit { get { return m_unit; } }
        public string LimitationUnit { get { return m_unit.ActiveUnit; } }
        public string Name { get { return CResources.EPP_Carrier; } }
        public override List<EProtocols> GetProtocols
        {
            // Builds a fresh list on every access, so callers cannot alter what later reads
            // return.
            get { return new List<EProtocols> { EProtocols.Iso14443 }; }
        }
    }
}
