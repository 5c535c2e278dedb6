using System.Collections.Generic;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter {
    /// <summary>
    /// Type B setting at 212 kbit/s, stored on the instrument rather than in this object.
    /// </summary>
    class CTypeBBit1212 : CPhysicalParameterBase, IPhysicalParameter {
        /// <summary>
        /// Must match PhysicalType and agree with Speed212 and the id's suffix.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBBit1_212;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed212;
        /// <summary>
        /// Cycle counts in "clk". Unit and LimitationUnit share this one instance.
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("clk");
        public CTypeBBit1212(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins) { }

        #region IPhysicalParameter Members

        /// <summary>
        /// Get and Set current value on physical parameter
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.ActualValue"/>
        public override int ActualValue {
            // Every read goes to the instrument, and no value is cached.
            get { return ComConfig.GetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_212); }
            // Forwarded unchecked against the range and step. The getter and setter must name the
            // same card type and id, or reads will not match writes.
            set { ComConfig.SetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_212, value); }
        }

        /// <summary>
        /// Get physical type
        /// </summary>
        /// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalType"/>
        /// <see cref="DALDETIA.Config.Products.EPhysicalParameter"/>
        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.TypeBBit1_212; } }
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
        /// A new list is created on each call. It holds only Iso14443.
        /// </summary>
        public override List<EProtocols> GetProtocols {
	        get { return new List<EProtocols>(){EProtocols.Iso14443}; }
        }
        #endregion
    }
}
