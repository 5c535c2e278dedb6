using System.Collections.Generic;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter {
    /// <summary>
    /// Type B bit 7 setting at 106 kbit/s, held in the instrument's contactless defaults.
    /// </summary>
    class CTypeBBit7106 : CPhysicalParameterBase, IPhysicalParameter {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBBit7_106;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed106;
        private CSimpleUnit m_unit = new CSimpleUnit("clk");
        public CTypeBBit7106(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins) { }

        #region IPhysicalParameter Members

        /// <summary>
        /// Gets and Sets the current value on the physical parameter (read from and written to the instrument).
        /// </summary>
        public override int ActualValue {
            get { return ComConfig.GetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TYPE_B, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.BIT7_106); }
            set { ComConfig.SetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TYPE_B, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.BIT7_106, value); }
        }

        /// <summary>
        /// Gets the physical type.
        /// </summary>
        public override EPhysicalParameter PhysicalType { get { return PHYSICAL_PARAM; } }
        /// <summary>
        /// Gets the physical category.
        /// </summary>
        public override EPhysicalCategory PhysicalCategory { get { return PHYSICAL_CATEGORY; } }
        /// <summary>
        /// Gets the Unit on the physical parameter.
        /// </summary>
        public override IPhysicalUnit Unit { get { return m_unit; } }

        /// <summary>
        /// Gets the physical parameter limitation.
        /// </summary>
        public string LimitationUnit { get { return m_unit.ActiveUnit; } }
        /// <summary>
        /// Gets the physical parameter Name.
        /// </summary>
        public string Name { get { return CResources.EPP_RiseTime; } }

        /// <summary>
        /// A new list on every call, holding only Iso14443.
        /// </summary>
        public override List<EProtocols> GetProtocols {
            get { return new List<EProtocols>(){EProtocols.Iso14443}; }
        }
        #endregion
    }
}
