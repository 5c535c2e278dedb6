using System;

namespace DALDETIA.CyriRia.Enumeration
{
	/// <summary>
	/// Describes a Enum using the label and the label description.
	/// </summary>
	public class CEnumDescription
	{
		#region Fields

		/// <summary>
		/// Label to display.
		/// </summary>
		protected String		m_label;

		/// <summary>
		/// Label description.
		/// </summary>
		protected String		m_description;

		/// <summary>
		/// Value.
		/// </summary>
		protected Int64			m_value;
		#endregion
	
		#region Builder
		/// <summary>
		/// Default builder
		/// </summary>
		public CEnumDescription()
		{
		}

		/// <summary>
		/// Specified Builder with the label and the long.
		/// </summary>
		/// <param name="label">Label to display</param>
		/// <param name="description">Lablel description</param>
		/// <param name="value">Long</param>
		public CEnumDescription(String label, String description, Int64 value)
		{
			// Values are stored as given; a null label makes ToString throw.
			m_label = label;
			m_description = description;
			m_value = value;
		}
		#endregion

		#region Getters / Setters

		/// <summary>
		/// Get/Set label to display.
		/// </summary>
		public String Label
		{
			get{return m_label;}
			set{m_label = value;}
		}

		/// <summary>
		/// Get/Set Description of label.
		/// </summary>
		public String Description 
		{
			get {return m_description;}
			set {m_description = value;}
		}

		/// <summary>
		/// Get/Set Value.
		/// </summary>
		public Int64 Value
		{
			get{return m_value;}
			set{m_value = value;}
		}
		#endregion

		#region ToString Method
		/// <summary>
		/// Indicate the label displayed in text boxes.
		/// </summary>
		/// <returns>Returns the current PElementENM label.</returns>
		public override string ToString()
		{
			// Throws NullReferenceException when the label is null, including after the default
			// constructor.
			return m_label.ToString();
		}
		#endregion
		#region Overloaded Methods
		public override bool Equals (object obj)
		{

			if (obj == null)
				return false;

			CEnumDescription objAsEnum = obj as CEnumDescription;
			if (objAsEnum == null)
				return false;


			// Equality compares description, label and value together.
			return (objAsEnum.Description == Description &&
				objAsEnum.Label == Label && objAsEnum.Value == Value);
		}
		/// <summary>
		/// The hash comes from object identity, so equal instances can hash differently.
		/// </summary>
		public override int GetHashCode ()
		{return base.GetHashCode ();}
		#endregion


	}
}
