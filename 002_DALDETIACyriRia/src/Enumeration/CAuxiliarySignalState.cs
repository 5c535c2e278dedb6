using System;

namespace DALDETIA.CyriRia.Enumeration
{
	/// <summary>
	/// Describes a state of auxiliary I/O using the Label, the Description and the value .
	/// </summary>
    public class CAuxiliarySignalState
	{
		#region Fields
		//Label to display
		private string		m_label;

        //Description
		private string m_description;

		//State value
		private Int32		m_value;
		
		#endregion
			   
		#region Builder
		/// <summary>
		/// Default builder
		/// </summary>
        public CAuxiliarySignalState()
		{
		}
		/// <summary>
		/// Specified Builder with label, description and value
		/// </summary>
		/// <param name="l_label">Label to display</param>
		/// <param name="l_description">Description</param>
		/// <param name="l_value">state value</param>
        public CAuxiliarySignalState(String l_label, String l_description, Int32 l_value)
		{
			// Values are stored as given; a null label makes ToString throw.
			m_label		= l_label;
			m_description = l_description;
			m_value		= l_value;
		}
		#endregion

		#region Getters / Setters

		/// <summary>
		/// Get/Set label to display.
		/// </summary>
		public String Label
		{
			get
			{
				return m_label;
			}
			set
			{
				m_label = value;
			}
		}

		/// <summary>
		/// Get/Set description of the trigger mode.
		/// </summary>
		public String Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>
		/// Get/Set trigger mode value.
		/// </summary>
        public Int32 Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}
		#endregion

		#region ToString Method
		/// <summary>
		/// Indicate the label displayed in text boxes.
		/// </summary>
		/// <returns>Returns the current PElementTriggerMode label.</returns>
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

            CAuxiliarySignalState objAsTriggerMode = obj as CAuxiliarySignalState;
			if (objAsTriggerMode == null)
				return false;


			// Two states are equal only when value, label and description all match.
			return (objAsTriggerMode.m_value == m_value &&
					objAsTriggerMode.m_label == m_label &&
					objAsTriggerMode.m_description == m_description);
		}
		/// <summary>
		/// The hash comes from object identity, so two distinct instances that compare equal can
		/// hash differently; hashed lookups of new copies may miss.
		/// </summary>
		public override int GetHashCode ()
		{return base.GetHashCode();}
		#endregion


        #region static

		
		/// <summary>
		/// These shared instances are public mutable fields, so reassigning one does not change the
		/// arrays below, which keep the original references.
		/// </summary>
		public static CAuxiliarySignalState MDR_IN				= new CAuxiliarySignalState("MDR_IN", "MDR IN", 8);
		public static CAuxiliarySignalState MDR_OUT				= new CAuxiliarySignalState("MDR_OUT", "MDR OUT", 9);
		public static CAuxiliarySignalState TRIG_IN				= new CAuxiliarySignalState("TRIG_IN", "TRIG IN", 10);
		public static CAuxiliarySignalState TRIG_OUT			= new CAuxiliarySignalState("TRIG_OUT", "TRIG OUT", 11);
		public static CAuxiliarySignalState TTL1_IN				= new CAuxiliarySignalState("TTL1_IN", "TTL1 IN", 12);
		public static CAuxiliarySignalState TTL1_OUT			= new CAuxiliarySignalState("TTL1_OUT", "TTL1 OUT", 13);
		public static CAuxiliarySignalState TTL2_IN				= new CAuxiliarySignalState("TTL2_IN", "TTL2 IN", 14);
		public static CAuxiliarySignalState TTL2_OUT			= new CAuxiliarySignalState("TTL2_OUT", "TTL2 OUT", 15);
		public static CAuxiliarySignalState TTL3_IN				= new CAuxiliarySignalState("TTL3_IN", "TTL3 IN", 16);
		public static CAuxiliarySignalState TTL3_OUT			= new CAuxiliarySignalState("TTL3_OUT", "TTL3 OUT", 17);

			/// <summary>
			/// The public list of all possible auxiliary signal states
			/// </summary>
		public static CAuxiliarySignalState[] GetStatesList =new CAuxiliarySignalState[]
													{MDR_IN, MDR_OUT, TRIG_IN, TRIG_OUT, TTL1_IN, TTL1_OUT, TTL2_IN,
                                                    TTL2_OUT, TTL3_IN, TTL3_OUT};
		/// <summary>
		/// The public list of all possible auxiliary output signal states
		/// </summary>
		public static CAuxiliarySignalState[] GetOutputStatesList = new CAuxiliarySignalState[]
                                                                        {MDR_OUT, TRIG_OUT, TTL1_OUT, TTL2_OUT, TTL3_OUT};

        #endregion        
    }
}
