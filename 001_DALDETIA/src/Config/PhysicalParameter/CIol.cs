/*
 * Exposes the Iol current of one contact pin, in nA, as an ISO 7816 current parameter. Both the
 * read and the write go directly to the coupler for that pin, and no value is cached.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CIol : CPhysicalParameterBase, IPhysicalParameter
    {

        #region Input
        const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.Iol;
        const EPhysicalCategory PHYSICAL_CATEGORY =  EPhysicalCategory.Current;
        EConfigInterface m_pin;
        #endregion
        
        CSimpleUnit m_unit = new CSimpleUnit("nA");

        public CIol(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Only the first linked pin is used. linkedPins must hold at least one entry: an empty
            // array throws IndexOutOfRangeException here, and a null array already fails in the
            // base constructor.
            m_pin = linkedPins[0];
        }

        public override int ActualValue
        {
            get { return ComConfig.GetIol((byte)m_pin); }
            // SetIout takes both currents at once. The setter therefore reads the pin's present
            // Ioh and passes it along with the new value, so the Ioh side is written back as it
            // was read.
            set { ComConfig.SetIout((byte)m_pin, value, ComConfig.GetIoh((byte)m_pin)); }
        }
        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.Iol; } }
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Current; } }
        public override IPhysicalUnit Unit { get { return m_unit; } }
        public string LimitationUnit { get { return m_unit.ActiveUnit; } }
        public string Name { get { return CResources.EPP_Iol; } }
        public override List<EProtocols> GetProtocols
        {
            get { return new List<EProtocols> { EProtocols.Iso7816 }; }
        }
    }
}
