using System.Collections.Generic;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter {
    /// <summary>
    /// Type B setting at 424 kbit/s, held in the instrument's contactless defaults.
    /// </summary>
    class CTypeBBit1424 : CPhysicalParameterBase, IPhysicalParameter {
        /// <summary>
        /// Keep equal to what PhysicalType returns, and consistent with Speed424 and the id suffix.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBBit1_424;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed424;
        /// <summary>
        /// Cycle counts in "clk". Unit and LimitationUnit both return this instance.
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("clk");
        public CTypeBBit1424(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins) { }

        #region IPhysicalParameter Members

        /// <summary>
        /// Get and Set current value on physical parameter
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.ActualValue"/>
        public override int ActualValue {
            // Queried from the instrument each time, so no copy is kept here.
            get { return ComConfig.GetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_424); }
            // No clamping to the construction range happens here. The card type and id must be the
            // same as in the getter.
            set { ComConfig.SetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_424, value); }
        }

        /// <summary>
        /// Get physical type
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalType"/>
        /// <see cref="DALDETIA.Config.Products.EPhysicalParameter"/>
        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.TypeBBit1_424; } }
        /// <summary>
        /// Gets the physical category.
        /// </summary>
        /// <value>The physical category.</value>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalCategory"/>
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Speed424; } }
        /// <summary>
        /// Get Unit on physical parameter
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.Unit"/>
        /// <see cref="DALDETIA.Config.Products.IPhysicalUnit"/>
        /// <see cref="DALDETIA.Config.Products.CSimpleUnit"/>
        public override IPhysicalUnit Unit { get { return m_unit; } }

        /// <summary>
        /// physical parameter limitation
        /// </summary>
        public string LimitationUnit { get { return m_unit.ActiveUnit; } }
        /// <summary>
        /// physical parameter Name
        /// </summary>
        public string Name { get { return CResources.EPP_RiseTime; } }

        /// <summary>
        /// Builds a new list per call, holding only Iso14443, so a change by one caller never
        /// reaches another.
        /// </summary>
        public override List<EProtocols> GetProtocols {
	        get { return new List<EProtocols>(){EProtocols.Iso14443}; }
        }
        #endregion
    }
}
