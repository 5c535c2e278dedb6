
/*
 * Option classes for impedance test modes, PICC response-time actions, spy events and units, used
 * by the factory's lists. Each keeps its label in a field and its enum and data code in
 * auto-properties, and ToString returns the label. Two instances are equal when data code, enum
 * value and label all match.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
	/// <summary>
	/// Pairs a label and data code with a cable compensation method. The factory's list of these
	/// starts empty.
	/// </summary>
	public class CClImpedanceTestMode
	{
		private string m_label;

		/// <summary>
		/// The parameterless constructor leaves Label null, DataCode 0 and the enum at its default
		/// value.
		/// </summary>
		public CClImpedanceTestMode()
		{
		}

		/// <summary>
		/// Unlike the trigger classes, this constructor is public, so code outside the assembly can
		/// create labelled items.
		/// </summary>
		public CClImpedanceTestMode(string l_label, EClCableCompensationMethod compensationMethod, int l_dataCode)
		{
			m_label = l_label;
			CompensationMethod = compensationMethod;
			DataCode = l_dataCode;
		}

		public string Label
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

		public EClCableCompensationMethod CompensationMethod
		{
			get;
			set;
		}

		public int DataCode
		{
			get;
			set;
		}

		public override string ToString()
		{
			return m_label;
		}
	

		/// <summary>
		/// First checks the type with "as", then compares by value. Labels compare ordinally, so
		/// "ms" and "MS" differ.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			CClImpedanceTestMode item = obj as CClImpedanceTestMode;
			if ((object)item == null)
			{
				return false;
			}

			return (item.DataCode == DataCode && item.CompensationMethod == CompensationMethod && item.Label == Label);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class CClPiccResponseTimeAction
	{
		private string m_label;

		public CClPiccResponseTimeAction()
		{
		}

		public CClPiccResponseTimeAction(string l_label, EClPiccResponseTimeAction l_TimeAction, int l_dataCode)
		{
			m_label = l_label;
			TimeAction = l_TimeAction;
			DataCode = l_dataCode;
		}

		public string Label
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

		public EClPiccResponseTimeAction TimeAction
		{
			get;
			set;
		}

		public int DataCode
		{
			get;
			set;
		}

		public override string ToString()
		{
			return m_label;
		}
	

		/// <summary>
		/// For example, the factory's ("Get", PR_GET, 2) equals a separately built ("Get", PR_GET,
		/// 2).
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			CClPiccResponseTimeAction item = obj as CClPiccResponseTimeAction;
			if ((object)item == null)
			{
				return false;
			}

			return (item.DataCode == DataCode && item.TimeAction == TimeAction && item.Label == Label);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class CClSpyEvent
	{
		private string m_label;

		public CClSpyEvent()
		{
		}

		public CClSpyEvent(string l_label, EClSpyEvent l_spyEvent, int l_dataCode)
		{
			m_label = l_label;
			Event = l_spyEvent;
			DataCode = l_dataCode;
		}

		public string Label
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

		public EClSpyEvent Event
		{
			get;
			set;
		}

		public int DataCode
		{
			get;
			set;
		}

		public override string ToString()
		{
			return m_label;
		}
	

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			CClSpyEvent item = obj as CClSpyEvent;
			if ((object)item == null)
			{
				return false;
			}

			return (item.DataCode == DataCode && item.Event == Event && item.Label == Label);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// The data code identifies the unit across the factory's lists: ms is 2 in every one.
	/// </summary>
	public class CClUnit
	{
		private string m_label;

		public CClUnit()
		{
		}

		public CClUnit(string l_label, EClUnit l_unit, int l_dataCode)
		{
			m_label = l_label;
			Unit = l_unit;
			DataCode = l_dataCode;
		}

		public string Label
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

		public EClUnit Unit
		{
			get;
			set;
		}

		public int DataCode
		{
			get;
			set;
		}

		public override string ToString()
		{
			return m_label;
		}
	

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			CClUnit item = obj as CClUnit;
			if ((object)item == null)
			{
				return false;
			}

			return (item.DataCode == DataCode && item.Unit == Unit && item.Label == Label);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
