/*
 * Presents the contactless setting stored under card type Iso15_3 and id StopBit212 as a physical
 * parameter in the Speed212 category. ActualValue reads and writes that setting through ComConfig
 * on every access. Name comes from the StopBit resource. Type, category, clk unit and protocol
 * list are fixed, and the constructor arguments only go to the base class.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    ///<summary>CTypeBStopBit212 class is the number of MDU (Minute Duration Unit) pulse.</summary>
    internal class CTypeBStopBit212 : CPhysicalParameterBase, DALDETIA.Config.IPhysicalParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBStopBit212;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed212;
        /// <summary>
        /// One clk unit object per instance, shared by Unit and LimitationUnit so both report the
        /// same unit.
        /// </summary>
        CSimpleUnit m_unit = new CSimpleUnit("clk");       

        public CTypeBStopBit212(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins) { }
        
        public override int ActualValue
        {
            get
            {
                // Read from ComConfig on every call, so a value written elsewhere under StopBit212
                // is seen here.
                return ComConfig.GetClDefaultParameters(EClCardType.Iso15_3, EClIdDefaultParameters.StopBit212);
            }
            set
            {
                // Handed to ComConfig exactly as given, with no range or step check in this
                // setter.
                ComConfig.SetClDefaultParameters(EClCardType.Iso15_3, EClIdDefaultParameters.StopBit212, value);
            }
        }
        public override EPhysicalParameter PhysicalType
        {
            get
            {
                return EPhysicalParameter.TypeBStopBit212;
            }
        }
        public override EPhysicalCategory PhysicalCategory
        {
            get
            {
                return EPhysicalCategory.Speed212;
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
                // Built anew on every read, so caller edits stay local.
                return new List<EProtocols>() {EProtocols.Iso14443};
            }
        }
    }
}
