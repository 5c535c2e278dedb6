using System.Collections.Generic;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter {
    /// <summary>
    /// Type B setting at 212 kbit/s. The instrument defaults, not this object, hold its value.
    /// </summary>
    class CTypeBBit2212 : CPhysicalParameterBase, IPhysicalParameter {
        /// <summary>
        /// Keep equal to what PhysicalType returns, and in step with Speed212 and the id suffix.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBBit2_212;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed212;
        /// <summary>
        /// Cycle counts in "clk". Unit and LimitationUnit share this instance.
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("clk");
        public CTypeBBit2212(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins) { }

        #region IPhysicalParameter Members

        /// <summary>
        /// Get and Set current value on physical parameter
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.ActualValue"/>
        public override int ActualValue {
            // Every read goes to the instrument, and no value is kept locally.
            get { return ComConfig.GetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit2POL_MOD_TYPE_B_TX_RISE_T_212); }
            // No range or step check is made here. The card type and id must match the getter
            // exactly.
            set { ComConfig.SetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit2POL_MOD_TYPE_B_TX_RISE_T_212, value); }
        }

        /// <summary>
        /// Get physical type
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalType"/>
        /// <see cref="DALDETIA.Config.Products.EPhysicalParameter"/>
        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.TypeBBit2_212; } }
        /// <summary>
        /// Gets the physical category.
        /// </summary>
        /// <value>The physical category.</value>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalCategory"/>
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Speed212; } }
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
        /// A new list is built per call, so callers cannot alter one another's copy. It holds only
        /// Iso14443.
        /// </summary>
        public override List<EProtocols> GetProtocols {
	        get { return new List<EProtocols>(){EProtocols.Iso14443}; }
        }
        #endregion
    }
}
