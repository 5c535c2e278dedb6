using System.Collections.Generic;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter {
    /// <summary>
    /// Type B setting at 848 kbit/s, kept in the instrument defaults rather than in a field.
    /// </summary>
    class CTypeBBit2848 : CPhysicalParameterBase, IPhysicalParameter {
        /// <summary>
        /// Equal to what PhysicalType returns. It agrees with Speed848 and the id's 848 suffix.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBBit2_848;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed848;
        /// <summary>
        /// Cycle counts in "clk". Unit and LimitationUnit both expose this instance.
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("clk");
        public CTypeBBit2848(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins) { }

        #region IPhysicalParameter Members

        /// <summary>
        /// Get and Set current value on physical parameter
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.ActualValue"/>
        public override int ActualValue {
            // Each access reads the instrument, so no stale copy is held here.
            get { return ComConfig.GetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit2POL_MOD_TYPE_B_TX_RISE_T_848); }
            // Forwarded without a range or step check. The card type and id must match the getter,
            // or reads will differ from writes.
            set { ComConfig.SetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit2POL_MOD_TYPE_B_TX_RISE_T_848, value); }
        }

        /// <summary>
        /// Get physical type
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalType"/>
        /// <see cref="DALDETIA.Config.Products.EPhysicalParameter"/>
        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.TypeBBit2_848; } }
        /// <summary>
        /// Gets the physical category.
        /// </summary>
        /// <value>The physical category.</value>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalCategory"/>
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Speed848; } }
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
        /// Returns a new list per call, holding only Iso14443.
        /// </summary>
        public override List<EProtocols> GetProtocols {
	        get { return new List<EProtocols>(){EProtocols.Iso14443}; }
        }
        #endregion
    }
}
