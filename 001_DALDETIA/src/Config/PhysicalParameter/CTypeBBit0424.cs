using System.Collections.Generic;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter {
	/// <summary>
	/// Type B setting at 424 kbit/s, stored in the instrument's contactless defaults.
	/// </summary>
	class CTypeBBit0424 : CPhysicalParameterBase, IPhysicalParameter {
		/// <summary>
		/// Keep equal to what PhysicalType returns, and in step with Speed424 and the id suffix.
		/// </summary>
		private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBBit0_424;
		private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed424;
		/// <summary>
		/// Cycle counts in "clk". This instance is shared by Unit and LimitationUnit.
		/// </summary>
		private CSimpleUnit m_unit = new CSimpleUnit("clk");
		public CTypeBBit0424(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins) { }

		#region IPhysicalParameter Members

		/// <summary>
		/// Get and Set current value on physical parameter
		/// </summary>
		/// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.ActualValue"/>
		public override int ActualValue {
			// Read from the instrument each time, and nothing is cached.
			get { return ComConfig.GetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit0POL_MOD_TYPE_B_TX_RISE_T_424); }
			// Written through unclamped. The getter and setter must name the same card type and
			// id.
			set { ComConfig.SetClDefaultParameters(CyriRia.Enumeration.ContactLess.EClCardType.TypeB, CyriRia.Enumeration.ContactLess.EClIdDefaultParameters.TypeBBit0POL_MOD_TYPE_B_TX_RISE_T_424, value); }
		}

		/// <summary>
		/// Get physical type
		/// </summary>
		/// <seealso cref="DALDETIA.Config.Products.IPhysicalParameter.PhysicalType"/>
		/// <see cref="DALDETIA.Config.Products.EPhysicalParameter"/>
		public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.TypeBBit0_424; } }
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
		/// A new list per call, holding only Iso14443.
		/// </summary>
		public override List<EProtocols> GetProtocols {
	        get { return new List<EProtocols>(){EProtocols.Iso14443}; }
        }
		#endregion
	}
}
