/*
 * Builds, on first request, the configurable parameter objects for a contact coupler's pins, each
 * carrying a range (maximum, minimum, step, default) and the array of pins it applies to. Every
 * property getter creates its object once, stores it in a private cache field, and returns that
 * same instance on later calls. All objects share the coupler given to the constructor and the pin
 * arrays held as fields. Choice lists for pull-up resistors, pull-up voltage mode and standard
 * come from private helpers that build a fresh dictionary on each call. Single-value properties
 * marked Obsolete also flag their objects at runtime, next to the combined Vol/Voh, Vil/Vih and
 * pull-up voltage objects.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Tools;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;

namespace DALDETIA.Coupler
{
	internal class CC2PhysicalParams : CContactPhysicalParams
	{
		#region Const
		/// <summary>
		/// Vcc range is 0 to 10000 in steps of 5, default 5000; several defaults below are derived
		/// from VCC_DEFAULT.
		/// </summary>
		const int VCC_MAXI = 10000;
		const int VCC_MINI = 0;
		const int VCC_STEP = 5;
		const int VCC_DEFAULT = 5000;

		/// <summary>
		/// Frequency range is 10000 to 20000000 in steps of 10000, default 5000000.
		/// </summary>
		const int FREQ_MAXI = 20000000;
		const int FREQ_MINI = 10000;
		const int FREQ_STEP = 10000;
		const int FREQ_DEFAULT = 5000000;

		const int VOL_MAXI = 5000;
		const int VOL_MINI = 0;
		const int VOL_STEP = 5;
		const int VOL_DEFAULT = 0;

		const int VOH_MAXI = 7000;
		const int VOH_MINI = 1000;
		const int VOH_STEP = 5;
		/// <summary>
		/// Tied to VCC_DEFAULT, so changing the Vcc default also moves the Voh default (currently
		/// 5000).
		/// </summary>
		const int VOH_DEFAULT = VCC_DEFAULT;

		/// <summary>
		/// The Vil maximum follows VCC_DEFAULT; the default is 5000 / 5 = 1000.
		/// </summary>
		const int VIL_MAXI = VCC_DEFAULT;
		const int VIL_MINI = 200;
		const int VIL_STEP = 5;
		const int VIL_DEFAULT = (VCC_DEFAULT / 5);

		const int VIH_MAXI = 6800;
		const int VIH_MINI = 1000;
		const int VIH_STEP = 5;
		/// <summary>
		/// Integer arithmetic multiplies before dividing, so 7 * 5000 / 10 gives exactly 3500 with
		/// no truncation.
		/// </summary>
		const int VIH_DEFAULT = (7 * VCC_DEFAULT / 10);


		const int PU_VOLT_MAXI = 7000;
		const int PU_VOLT_MINI = 0;
		const int PU_VOLT_STEP = 5;
		const int PU_VOLT_DEFAULT = 5000;

		const int DUTYCYCLE_MAXI = 70;
		const int DUTYCYCLE_MINI = 30;
		const int DUTYCYCLE_STEP = 1;
		const int DUTYCYCLE_DEFAULT = 50;

		/// <summary>
		/// Code 0 is the "ISO" entry built by GetStandardConfigValues.
		/// </summary>
		const int STANDARD_DEFAULT = 0;

		/// <summary>
		/// 20000 serves both as the C7 default and as the "20 kΩ" value in both resistor lists.
		/// </summary>
		const int PU_RES_C7_DEFAULT = 20000;
		/// <summary>
		/// The double 1e6 is cast to int, giving 1000000, the value of the "None" entry in both
		/// resistor lists and the default for C4, C6 and C8.
		/// </summary>
		const int m_PuResC4C6C8Default = (int)1e6;
		/// <summary>
		/// Default 0 matches the "Vpu" entry of GetPullUpVoltageModeValues; unlike the constants,
		/// this is a readonly instance field.
		/// </summary>
		readonly int m_PuVModeDefault = 0;
		#endregion

		/// <summary>
		/// Passed unchanged into every parameter object created by the getters.
		/// </summary>
		ICoupler m_coupler = null;

		internal CC2PhysicalParams(ICoupler coupler)
		{
			// Stored as given, with no null check.
			m_coupler = coupler;
		}

		#region C1 configurable attribut
		public CVcc Vcc
		{
			get
			{
				// Creation is deferred to the first read; later reads return the cached instance.
				if (m_Vcc == null)
				{
					// The pin arrays are field initializers, so they are already set before any
					// getter can run.
					m_Vcc = new CVcc(m_coupler, VCC_MAXI,
					VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1);
				}
				return m_Vcc;
			}
		}

		CVcc m_Vcc = null;
		#endregion
		#region C3 configurable attribut
		public CFrequency Frequency
		{
			get
			{
				if (m_frequency == null)
				{
					m_frequency = new CFrequency(m_coupler, FREQ_MAXI,
					 FREQ_MINI, FREQ_STEP, FREQ_DEFAULT, m_C3);
				}
				return m_frequency;
			}
		}

		public CStandardConfig DefaultStandard
		{
			get
			{
				if (m_standardConfig == null)
				{
					// The option list is built once, here, and the parameter is bound to pin C1.
					m_standardConfig = new CStandardConfig(m_coupler, GetStandardConfigValues(),
					STANDARD_DEFAULT, m_C1);
				}
				return m_standardConfig;
			}
		}

		public CVolVoh VolVohC3
		{
			get
			{
				if (m_VolVohC3 == null)
				{
					// Vol is added before Voh; both entries share one percent-of-Vcc unit object.
					// Each trailing number equals the entry's default as a percent of VCC_DEFAULT:
					// 0/5000 gives 0 and 5000/5000 gives 100.
					List<CParameterValue> valueList = new List<CParameterValue>();
					// The unit is chosen by the enum member's name string, not by its numeric
					// value.
					CUnitVoltage voltageUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					valueList.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT,
						CResourcesWrapper.EPP_Vol, voltageUnit, 0));
					// The Voh entry takes VOL_STEP; both steps are 5, so the result equals using
					// VOH_STEP.
					valueList.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOL_STEP, VOH_DEFAULT,
						CResources.EPP_Voh, voltageUnit, 100));
					m_VolVohC3 = new CVolVoh(m_coupler, valueList, m_C3);
				}
				return m_VolVohC3;
			}
		}
		/// <summary>
		/// Same ranges as VolVohC3, but a separate instance and cache field bound to pins C2, C4,
		/// C6, C7 and C8.
		/// </summary>
		public CVolVoh VolVohC2C4C6C7C8
		{
			get
			{
				if (m_VolVohC2C4C6C7C8 == null)
				{
					List<CParameterValue> valueList = new List<CParameterValue>();
					CUnitVoltage voltageUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					valueList.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT,
						CResourcesWrapper.EPP_Vol, voltageUnit, 0));
					valueList.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOL_STEP, VOH_DEFAULT,
						CResources.EPP_Voh, voltageUnit, 100));
					m_VolVohC2C4C6C7C8 = new CVolVoh(m_coupler, valueList, m_C2C4C6C7C8);
				}
				return m_VolVohC2C4C6C7C8;
			}
		}

		/// <summary>
		/// The attribute only affects compile-time callers; the Obsolete flag set below marks the
		/// object itself at runtime.
		/// </summary>
		[System.Obsolete]
		public CVoh VohC3
		{
			get
			{
				if (m_VohC3 == null)
				{
					m_VohC3 = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C3);
					// Set once, right after creation, so every later read returns an object
					// already flagged.
					m_VohC3.Obsolete = true;
				}
				return m_VohC3;
			}
		}
		[System.Obsolete]
		public CVol VolC3
		{
			get
			{
				if (m_VolC3 == null)
				{
					m_VolC3 = new CVol(m_coupler, VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, m_C3);
					m_VolC3.Obsolete = true;
				}
				return m_VolC3;
			}
		}

		[System.Obsolete]
		public CVoh VohC2C4C6C7C8
		{
			get
			{
				if (m_VohC2C4C6C7C8 == null)
				{
					m_VohC2C4C6C7C8 = new CVoh(m_coupler, VOH_MAXI,
					VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C2C4C6C7C8);
					m_VohC2C4C6C7C8.Obsolete = true;
				}
				return m_VohC2C4C6C7C8;
			}
		}
		[System.Obsolete]
		public CVol VolC2C4C6C7C8
		{
			get
			{
				if (m_VolC2C4C6C7C8 == null)
				{
					m_VolC2C4C6C7C8 = new CVol(m_coupler, VOL_MAXI,
					VOL_MINI, VOL_STEP, VOL_DEFAULT, m_C2C4C6C7C8);
					m_VolC2C4C6C7C8.Obsolete = true;
				}
				return m_VolC2C4C6C7C8;
			}
		}
		#endregion
		#region C6C7 configurable attribut
		/// <summary>
		/// Vil runs from 200 to 5000 with default 1000, and Vih from 1000 to 6800 with default
		/// 3500. The trailing 20 and 70 equal those defaults as percents of VCC_DEFAULT: 1000/5000
		/// and 3500/5000.
		/// </summary>
		public CVilVih VilVihC6C7
		{
			get
			{
				if (m_VilVihC6C7 == null)
				{
					List<CParameterValue> valueList = new List<CParameterValue>();
					CUnitVoltage voltageUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					valueList.Add(new CParameterValue(VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT,
						CResources.EPP_Vil, voltageUnit, 20));
					// VIL_STEP is used for the Vih entry; both steps are 5.
					valueList.Add(new CParameterValue(VIH_MAXI, VIH_MINI, VIL_STEP, VIH_DEFAULT,
						CResources.EPP_Vih, voltageUnit, 70));
					// One object covers both C6 and C7 through the m_C6C7 pin array.
					m_VilVihC6C7 = new CVilVih(m_coupler, valueList, m_C6C7);
				}

				return m_VilVihC6C7;
			}
		}
		[System.Obsolete]
		public CVil Vil
		{
			get
			{
				if (m_Vil == null)
				{
					m_Vil = new CVil(m_coupler, VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT, m_C6C7);
					m_Vil.Obsolete = true;
				}
				return m_Vil;
			}
		}

		[System.Obsolete]
		public CVih Vih
		{
			get
			{
				if (m_Vih == null)
				{
					m_Vih = new CVih(m_coupler, VIH_MAXI, VIH_MINI, VIH_STEP, VIH_DEFAULT, m_C6C7);
					m_Vih.Obsolete = true;
				}
				return m_Vih;
			}
		}
		#endregion
		#region C3 configurable attribut
		/// <summary>
		/// Duty cycle runs from 30 to 70 in steps of 1, default 50, on pin C3.
		/// </summary>
		public CDutyCycle DutyCycle
		{
			get
			{
				if (m_dutyCycle == null)
				{
					m_dutyCycle = new CDutyCycle(m_coupler, DUTYCYCLE_MAXI, DUTYCYCLE_MINI,
																	DUTYCYCLE_STEP, DUTYCYCLE_DEFAULT, m_C3);
				}
				return m_dutyCycle;
			}
		}
		#endregion
		#region C4C6C7C8 configurable attribut
		/// <summary>
		/// C4, C6 and C8 each get their own parameter object, but all use the same two-entry choice
		/// list and the 1000000 ("None") default.
		/// </summary>
		public CPuResistor PuResistorC4
		{
			get
			{
				if (m_PuResC4 == null)
				{
					m_PuResC4 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(),
					m_PuResC4C6C8Default, m_C4);
				}
				return m_PuResC4;
			}
		}
		public CPuResistor PuResistorC6
		{
			get
			{
				if (m_PuResC6 == null)
				{
					m_PuResC6 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(),
					 m_PuResC4C6C8Default, m_C6);
				}
				return m_PuResC6;
			}
		}
		public CPuResistor PuResistorC7
		{
			get
			{
				if (m_PuResC7 == null)
				{
					// C7 uses the three-entry list that adds "5 kΩ"; its default, 20000, selects
					// "20 kΩ".
					m_PuResC7 = new CPuResistor(m_coupler, GetPullUpResistorC7(),
					PU_RES_C7_DEFAULT, m_C7);
				}
				return m_PuResC7;
			}
		}
		public CPuResistor PuResistorC8
		{
			get
			{
				if (m_PuResC8 == null)
				{
					m_PuResC8 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(),
					m_PuResC4C6C8Default, m_C8);
				}
				return m_PuResC8;
			}
		}

		[System.Obsolete]
		public CPuVoltage PullUpVoltage
		{
			get
			{
				if (m_PuVoltage == null)
				{
					// Pull-up voltage runs from 0 to 7000 in steps of 5, default 5000, over pins
					// C4, C6, C7 and C8.
					m_PuVoltage = new CPuVoltage(m_coupler, PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP,
					PU_VOLT_DEFAULT, m_C4C6C7C8);
					m_PuVoltage.Obsolete = true;
				}
				return m_PuVoltage;
			}
		}

		public CVohPu VohPu
		{
			get
			{
				if (m_VohPu == null)
				{
					List<CParameterValue> valueList = new List<CParameterValue>();
					CUnitVoltage voltageUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					// A single-entry list; the 100 equals PU_VOLT_DEFAULT as a percent of
					// VCC_DEFAULT (5000/5000).
					valueList.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT,
						CResources.PullUpVoltage, voltageUnit, 100));
					m_VohPu = new CVohPu(m_coupler, valueList, m_C4C6C7C8);
				}
				return m_VohPu;
			}
		}

		public CPuVMode PullUpVoltageMode
		{
			get
			{
				if (m_PuVMode == null)
				{
					// The default 0 selects "Vpu" in the mode list.
					m_PuVMode = new CPuVMode(m_coupler, GetPullUpVoltageModeValues(),
					m_PuVModeDefault, m_C4C6C7C8);
				}
				return m_PuVMode;
			}
		}
		#endregion

		#region not configurable attribut
		/// <summary>
		/// Each single-pin array is a separate instance handed to the matching parameter
		/// constructors.
		/// </summary>
		DALDETIA.Config.EConfigInterface[] m_C1 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC1 };
		DALDETIA.Config.EConfigInterface[] m_C3 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC3 };
		DALDETIA.Config.EConfigInterface[] m_C4 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC4 };
		DALDETIA.Config.EConfigInterface[] m_C6 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC6 };
		DALDETIA.Config.EConfigInterface[] m_C7 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC7 };
		DALDETIA.Config.EConfigInterface[] m_C8 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC8 };

		/// <summary>
		/// Shared by VilVihC6C7, Vil and Vih.
		/// </summary>
		DALDETIA.Config.EConfigInterface[] m_C6C7 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC6,
                                                                                       DALDETIA.Config.EConfigInterface.PinC7,
                                                                                      };

		/// <summary>
		/// Shared by PullUpVoltage, VohPu and PullUpVoltageMode.
		/// </summary>
		DALDETIA.Config.EConfigInterface[] m_C4C6C7C8 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC4, 
                                                                                          DALDETIA.Config.EConfigInterface.PinC6,
                                                                                          DALDETIA.Config.EConfigInterface.PinC7,
                                                                                          DALDETIA.Config.EConfigInterface.PinC8};

		DALDETIA.Config.EConfigInterface[] m_C2C4C6C7C8 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC2, 
                                                                                            DALDETIA.Config.EConfigInterface.PinC4, 
                                                                                            DALDETIA.Config.EConfigInterface.PinC6,
                                                                                            DALDETIA.Config.EConfigInterface.PinC7,
                                                                                            DALDETIA.Config.EConfigInterface.PinC8};

		DALDETIA.Config.EConfigInterface[] m_C2C3C4C6C7C8 = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PinC2,
                                                                                              DALDETIA.Config.EConfigInterface.PinC3,
                                                                                              DALDETIA.Config.EConfigInterface.PinC4,
                                                                                              DALDETIA.Config.EConfigInterface.PinC6,
                                                                                              DALDETIA.Config.EConfigInterface.PinC7,
                                                                                              DALDETIA.Config.EConfigInterface.PinC8};


		/// <summary>
		/// Cache fields for the lazy getters; each stays null until its property is first read.
		/// </summary>
		CFrequency m_frequency = null;
		CStandardConfig m_standardConfig = null;
		CVolVoh m_VolVohC3 = null;
		CVolVoh m_VolVohC2C4C6C7C8 = null;
		CVoh m_VohC2C4C6C7C8 = null;
		CVol m_VolC2C4C6C7C8 = null;
		CVoh m_VohC3 = null;
		CVol m_VolC3 = null;
		CVih m_Vih = null;
		CVil m_Vil = null;
		CVilVih m_VilVihC6C7 = null;
		CDutyCycle m_dutyCycle = null;
		CPuResistor m_PuResC4 = null;
		CPuResistor m_PuResC6 = null;
		CPuResistor m_PuResC7 = null;
		CPuResistor m_PuResC8 = null;
		CPuVoltage m_PuVoltage = null;
		CVohPu m_VohPu = null;
		CPuVMode m_PuVMode = null;
		#endregion

		/// <summary>
		/// Returns the PullUpResistor's values possible for C4, C6 and C8
		/// </summary>
		/// <returns>[{"20 kΩ"; PU_RES_C7_DEFAULT},
		///           {"None"; 1M}]</returns>
		private CExtendedDictionary<string, int> GetPullUpResistorC4C6C8()
		{
			// Entries are added in display order; the second value, 1000000, is also
			// m_PuResC4C6C8Default.
			CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();
			values.Add("20 kΩ", PU_RES_C7_DEFAULT);
			values.Add("None", m_PuResC4C6C8Default);
			return values;
		}

		/// <summary>
		/// Returns the PullUpResistor's values possible for C7
		/// </summary>
		/// <returns>[{"5 kΩ"; 5k},
		///           {"20 kΩ"; PU_RES_C7_DEFAULT},
		///           {"None"; 1M}]</returns>
		private CExtendedDictionary<string, int> GetPullUpResistorC7()
		{
			CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();
			// 5000 is a literal here, with no named constant.
			values.Add("5 kΩ", 5000);
			values.Add("20 kΩ", PU_RES_C7_DEFAULT);
			values.Add("None", m_PuResC4C6C8Default);
			return values;
		}

		/// <summary>
		/// Returns the PullUpVoltageMode possible values
		/// </summary>
		/// <returns>[{"Vcc";1},
		///           {"Vpu";0}]</returns>
		private CExtendedDictionary<string, int> GetPullUpVoltageModeValues()
		{
			CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();
			// The codes are not in insertion order: "Vcc" maps to 1 and "Vpu" maps to 0.
			values.Add("Vcc", 1);
			values.Add("Vpu", 0);
			return values;
		}

		/// <summary>
		/// Get Standard Config values
		/// </summary>
		/// <returns>Dictionary of description and code</returns>
		private CExtendedDictionary<string, int> GetStandardConfigValues()
		{
			CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();
			// Codes 0 to 2 follow insertion order; STANDARD_DEFAULT 0 selects "ISO".
			values.Add("ISO", 0);
			values.Add("EMV", 1);
			values.Add("GSM", 2);
			return values;
		}
	}
}
