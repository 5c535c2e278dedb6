/*
 * Presents the contactless setting stored under card type Iso15_3 and id Egt848 as a physical
 * parameter in the Speed848 category. Reads and writes of ActualValue go straight to ComConfig.
 * The type, category, clk unit and single-protocol list are constant answers. The constructor
 * arguments are only handed on to the base class.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    ///<summary>CTypeBEgt848 class is the delay between the beginning of the pulses that define the end of frame (EOF) and the start of the synchronizing pulse at the PCD</summary>
    internal class CTypeBEgt848 : CPhysicalParameterBase, DALDETIA.Config.IPhysicalParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBEgt848;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed848;
        /// <summary>
        /// One clk unit object per instance, read by both Unit and LimitationUnit so the two report
        /// the same unit.
        /// </summary>
        CSimpleUnit m_unit = new CSimpleUnit("clk");       

        public CTypeBEgt848(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins) { }
        
        public override int ActualValue
        {
            get
            {
                // Each read asks ComConfig for Egt848 again; the constructor's actualValue is not
                // what this returns.
                return ComConfig.GetClDefaultParameters(EClCardType.Iso15_3, EClIdDefaultParameters.Egt848);
            }
            set
            {
                // The value goes to ComConfig as given; this setter makes no comparison with maxi,
                // mini or step.
                ComConfig.SetClDefaultParameters(EClCardType.Iso15_3, EClIdDefaultParameters.Egt848, value);
            }
        }
        public override EPhysicalParameter PhysicalType
        {
            get
            {
                return EPhysicalParameter.TypeBEgt848;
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
                return CResources.EPP_RiseTime;
            }
        }
        public override List<EProtocols> GetProtocols
        {
            get
            {
                // A fresh list is made on every read, so changing it affects only that caller's
                // copy.
                return new List<EProtocols>() {EProtocols.Iso14443};
            }
        }
    }
}
