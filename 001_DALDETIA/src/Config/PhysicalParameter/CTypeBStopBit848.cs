/*
 * Presents the contactless setting stored under card type Iso15_3 and id StopBit848 as a physical
 * parameter in the Speed848 category. ActualValue reads and writes that setting through ComConfig
 * on every access. Name comes from the StopBit resource. Type, category, clk unit and protocol
 * list are fixed, and the constructor arguments only go to the base class.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    ///<summary>CTypeBStopBit848 class is the number of MDU (Minute Duration Unit) pulse.</summary>
    internal class CTypeBStopBit848 : CPhysicalParameterBase, DALDETIA.Config.IPhysicalParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBStopBit848;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed848;
        /// <summary>
        /// One clk unit object per instance, read by both Unit and LimitationUnit so they report
        /// the same unit.
        /// </summary>
        CSimpleUnit m_unit = new CSimpleUnit("clk");       

        public CTypeBStopBit848(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins) { }
        
        public override int ActualValue
        {
            get
            {
                // Each read asks ComConfig for StopBit848 again, rather than returning the
                // constructor's actualValue.
                return ComConfig.GetClDefaultParameters(EClCardType.Iso15_3, EClIdDefaultParameters.StopBit848);
            }
            set
            {
                // The value goes to ComConfig as given; no range or step test happens in this
                // setter.
                ComConfig.SetClDefaultParameters(EClCardType.Iso15_3, EClIdDefaultParameters.StopBit848, value);
            }
        }
        public override EPhysicalParameter PhysicalType
        {
            get
            {
                return EPhysicalParameter.TypeBStopBit848;
            }
        }
        public override EPhysicalCategory PhysicalCategory
        {
            get
            {
                return EPhysicalCategory.Speed848;
            }
        }
        public override IPhysicalUnit Unit
        {
            get
            {
                return m_unit;
            }
        }
        public string LimitationUnit
        {
            get
            {
                return m_unit.ActiveUnit;
            }
        }
        public string Name
        {
            get
            {
                return CResources.StopBit;
            }
        }
        public override List<EProtocols> GetProtocols
        {
            get
            {
                // A new list is built on every read, so caller changes never carry over.
                return new List<EProtocols>() {EProtocols.Iso14443};
            }
        }
    }
}
