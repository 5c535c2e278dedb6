using System.Collections.Generic;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter {
    /// <summary>
    /// Type B setting at 848 kbit/s, whose value lives on the instrument, not in this object.
    /// </summary>
    class CTypeBBit1848 : CPhysicalParameterBase, IPhysicalParameter {
        /// <summary>
        /// Must match PhysicalType and agree with Speed848 and the id suffix.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBBit1_848;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed848;
        /// <summary>
        /// Cycle counts in "clk". This instance is shared by Unit and LimitationUnit.
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("clk");
        public CTypeBBit1848(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins) { }

        #region IPhysicalParameter Members

        /// <summary>
        /// Get and Set current value on physical parameter
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.ActualValue"/>
        public override int ActualValue {
            // Read from the instrument on every call, and nothing is cached locally.
            get { return ComConfig.GetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_848); }
            // Written through unclamped. The getter and setter must use the same card type and id,
            // or reads will not return what was written.
            set { ComConfig.SetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_848, value); }
        }

        /// <summary>
        /// Get physical type
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalType"/>
        /// <see cref="DALDETIA.Config.Products.EPhysicalParameter"/>
        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.TypeBBit1_848; } }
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
        /// A fresh list per call, holding only Iso14443, so callers may change their copy.
        /// </summary>
        public override List<EProtocols> GetProtocols {
	        get { return new List<EProtocols>(){EProtocols.Iso14443}; }
        }
        #endregion
    }
}
