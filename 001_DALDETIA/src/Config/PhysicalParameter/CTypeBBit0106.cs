using System.Collections.Generic;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter {
    /// <summary>
    /// Type B setting at 106 kbit/s, held on the instrument rather than in a field.
    /// </summary>
    class CTypeBBit0106 : CPhysicalParameterBase, IPhysicalParameter {
        /// <summary>
        /// Equal to what PhysicalType returns. Its bit rate agrees with Speed106 and the id's 106
        /// suffix.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBBit0_106;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed106;
        /// <summary>
        /// Cycle counts in "clk". This instance backs both Unit and LimitationUnit.
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("clk");
        public CTypeBBit0106(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins) { }

        #region IPhysicalParameter Members

        /// <summary>
        /// Gets and Sets the current value on the physical parameter.
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.ActualValue"/>
        public override int ActualValue {
            // Queried from the instrument each time, so nothing is cached in this object.
            get { return ComConfig.GetClDefaultParameters(DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.TypeB, DALDETIA.CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit0POL_MOD_TYPE_B_TX_RISE_T_106); }
            // No range or step check is made here. The getter and setter must use the same card
            // type and id, or a read will not return the written value.
            set { ComConfig.SetClDefaultParameters(DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.TypeB, DALDETIA.CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit0POL_MOD_TYPE_B_TX_RISE_T_106, value); }
        }

        /// <summary>
        /// Gets the physical type.
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalType"/>
        /// <see cref="DALDETIA.Config.Products.EPhysicalParameter"/>
        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.TypeBBit0_106; } }
        /// <summary>
        /// Gets the physical category.
        /// </summary>
        /// <value>The physical category.</value>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalCategory"/>
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Speed106; } }
        /// <summary>
        /// Gets the Unit on the physical parameter.
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.Unit"/>
        /// <see cref="DALDETIA.Config.Products.IPhysicalUnit"/>
        /// <see cref="DALDETIA.Config.Products.CSimpleUnit"/>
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
        /// Builds a new list on every call, holding only Iso14443, so callers cannot affect one
        /// another.
        /// </summary>
        public override List<EProtocols> GetProtocols {
	        get { return new List<EProtocols>(){EProtocols.Iso14443}; }
        }
        #endregion
    }
}
