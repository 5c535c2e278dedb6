using System;

namespace DALDETIA.CyriRia.Enumeration
{
	/// <summary>
	/// Describes a sample number using the label and the enumeration value.
	/// </summary>
	public class CBurstSampleCount 
	{
        #region Fields

        //Label to display
		private String m_label;

        //Description
        private string m_description;

        //Sample number
		private EBurstSampleCount m_sampleCount;

        #endregion

        #region Builder
        
		/// <summary>
		/// Specified Builder with the label and the sample number.
		/// </summary>
		/// <param name="l_label">Label to display</param>
		/// <param name="l_description">Description</param>
		/// <param name="l_sampleCount">Sample number</param>
		public CBurstSampleCount(String l_label, string l_description, EBurstSampleCount l_sampleCount)
		{
			// Values are stored as given; a null label makes ToString throw.
			m_label = l_label;
			m_sampleCount = l_sampleCount;
            m_description = l_description;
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
		/// Get/Set description of sample number.
		/// </summary>
		public String Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>
		/// Get/Set sample number.
		/// </summary>
		public EBurstSampleCount SampleCount
		{
			get
			{
				return m_sampleCount;
			}
			set
			{
				m_sampleCount = value;
			}
		}
        #endregion

        #region ToString Method

		/// <summary>
		/// Indicate the label displayed in text boxes.
		/// </summary>
		/// <returns>Returns the current PElementsequence label.</returns>
		public override string ToString()
		{
			// Throws NullReferenceException when the label is null.
			return m_label.ToString();
		}
		#endregion    
    
        #region Overloaded Methods

		public override bool Equals (object obj)
		{
			if (obj == null)
				return false;

            CBurstSampleCount objAsBurstSampleCount = obj as CBurstSampleCount;
			if (objAsBurstSampleCount == null)
				return false;

			//BurstSampleCount are the same if they have the same Labele.
			return m_label == ((CBurstSampleCount) obj).Label;
		}

		public override int GetHashCode ()
		{
			// The hash comes from object identity, so it does not follow Equals: equal labels can
			// give different hashes.
			return base.GetHashCode();
		}

		#endregion
	}
}
