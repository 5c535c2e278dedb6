/*
 * Supplies the parameter objects for a coupler's contact interface: supply voltage, clock
 * frequency and duty cycle, output and input voltage levels, pull-up resistors, pull-up voltage
 * and its mode, a threshold on pin C6, and a default standard. Each public property builds its
 * object on first read and returns that same cached instance on every later read. Each object
 * receives the coupler given to the constructor and the pin array it applies to. Range-type
 * objects get limits, step and default from the constants below, while choice-type objects get a
 * label-to-value list from one of the private Get methods.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;
namespace DALDETIA.Coupler
{
    internal class CCSWPPhysicalParams : CContactPhysicalParams
    {
        #region Variables Declaration

        /// <summary>
        /// Each range parameter has a MAXI, MINI, STEP and DEFAULT constant, passed in that order
        /// to its constructor. For example, Vcc spans 0 to 10000 in steps of 5, which gives 2001
        /// settable values, with 5000 as the default.
        /// </summary>
        private const int VCC_MAXI = 10000;
        private const int VCC_MINI = 0;
        private const int VCC_STEP = 5;
        private const int VCC_DEFAULT = 5000;

        /// <summary>
        /// The default 5000000 lies (5000000 - 10000) / 10000 = 499 steps above the minimum, so it
        /// falls on the step grid.
        /// </summary>
        private const int FREQ_MAXI = 20000000;
        private const int FREQ_MINI = 10000;
        private const int FREQ_STEP = 10000;
        private const int FREQ_DEFAULT = 5000000;

        private const int VOL_MAXI = 5000;
        private const int VOL_MINI = 0;
        private const int VOL_STEP = 5;
        private const int VOL_DEFAULT = 0;

        private const int VOH_MAXI = 7000;
        private const int VOH_MINI = 1000;
        private const int VOH_STEP = 5;
        private const int VOH_DEFAULT = 5000;

        private const int VIL_MAXI = 5000;
        private const int VIL_MINI = 200;
        private const int VIL_STEP = 5;
        private const int VIL_DEFAULT = 1000;

        private const int VIH_MAXI = 6800;
        private const int VIH_MINI = 1000;
        private const int VIH_STEP = 5;
        private const int VIH_DEFAULT = 3500;

        private const int PU_VOLT_MAXI = 7000;
        private const int PU_VOLT_MINI = 0;
        private const int PU_VOLT_STEP = 5;
        private const int PU_VOLT_DEFAULT = 5000;

        /// <summary>
        /// The duty cycle range 30 to 70 in steps of 1 has its default of 50 exactly in the middle.
        /// </summary>
        private const int DUTYCYCLE_MAXI = 70;
        private const int DUTYCYCLE_MINI = 30;
        private const int DUTYCYCLE_STEP = 1;
        private const int DUTYCYCLE_DEFAULT = 50;

        private const int SWP_CURRENT_MAXI = 1100000;
        private const int SWP_CURRENT_MINI = 1;
        private const int SWP_STEP = 10;
        private const int SWP_CURRENT_DEFAULT = 400000;

        /// <summary>
        /// The value 0 is the "ISO" entry in GetStandardConfigValues.
        /// </summary>
        private const int STANDARD_DEFAULT = 0;

        /// <summary>
        /// The value 20000 is the "20 kΩ" entry in both pull-up lists and is the C7 default.
        /// </summary>
        private const int PU_RES_C7_DEFAULT = 20000;
		/// <summary>
		/// The value 1000000 is the "None" entry in both pull-up lists and is the default for C4
		/// and C8.
		/// </summary>
		private const int PU_RES_C4_C8_DEFAULT = 1000000;

        private readonly int m_PuVModeDefault;


        /// <summary>
        /// This is the coupler passed to every parameter object the properties create.
        /// </summary>
        private ICoupler m_coupler;
        private CVcc m_Vcc;
        private CFrequency m_frequency;
        private CVolVoh m_VolVohC2C3C4C6C7C8;
        private CVilVih m_VilVihC7;
        private CVoh m_Voh;
        private CVol m_Vol;
        private CVih m_Vih;
        private CVil m_Vil;
        private CDutyCycle m_dutyCycle;
        private CPuResistor m_PuResC4;
        private CPuResistor m_PuResC7;
        private CPuResistor m_PuResC8;
        private CPuVoltage m_PuVoltage;
        private CVohPu m_VohPu;
        private CPuVMode m_PuVMode;
        private CSwpTreshold m_swpTreshold;
        private CStandardConfig m_standardConfig;

        /// <summary>
        /// Each array names the pins that a parameter applies to. Several properties use the same
        /// array: m_C1 is used by Vcc and DefaultStandard, m_C3 by Frequency and DutyCycle, and
        /// m_C4C7C8 by both pull-up voltage properties and the mode.
        /// </summary>
        private EConfigInterface[] m_C1 = { EConfigInterface.PinC1 };
        private EConfigInterface[] m_C3 ={ EConfigInterface.PinC3};
        private EConfigInterface[] m_C4 ={ EConfigInterface.PinC4};
        private EConfigInterface[] m_C6 ={ EConfigInterface.PinC6};
        private EConfigInterface[] m_C7 ={ EConfigInterface.PinC7};
        private EConfigInterface[] m_C8 ={ EConfigInterface.PinC8};
        private EConfigInterface[] m_C4C7C8 ={ EConfigInterface.PinC4, EConfigInterface.PinC7, EConfigInterface.PinC8};
        private EConfigInterface[] m_C2C3C4C6C7C8 ={ EConfigInterface.PinC2, EConfigInterface.PinC3, EConfigInterface.PinC4, EConfigInterface.PinC6, EConfigInterface.PinC7, EConfigInterface.PinC8 };

        #endregion

        #region Constructor and initialization

        /// <summary>
        /// The constructor only stores the coupler. No parameter object exists until its property
        /// is first read.
        /// </summary>
        internal CCSWPPhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }


        #endregion


        public CVcc Vcc
        {
            get
            {
                // The null check makes creation happen once, and later reads return the cached
                // object.
                if (m_Vcc == null)
                {
                    m_Vcc = new CVcc(m_coupler, VCC_MAXI, VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1);
                }
                return m_Vcc;
            }
        }

        public CFrequency Frequency
        {
            get
            {
                if (m_frequency == null)
                {
					m_frequency = new CFrequency(m_coupler, FREQ_MAXI, FREQ_MINI, FREQ_STEP, FREQ_DEFAULT, m_C3);
								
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
					// Unlike the range parameters, the standard is chosen from the labelled list,
					// and its default of 0 selects "ISO".
					m_standardConfig = new CStandardConfig(m_coupler, GetStandardConfigValues(), STANDARD_DEFAULT, m_C1);					
                }
                return m_standardConfig;
            }
        }
		
		
		public CVolVoh VolVohC2C3C4C6C7C8
        {
            get
            {
                if (m_VolVohC2C3C4C6C7C8 == null)
                {
                    // Output low and output high are built as one two-entry list, with Vol first
                    // and Voh second. Both entries use a percent-of-Vcc unit object and apply to
                    // pins C2, C3, C4, C6, C7 and C8.
                    List<CParameterValue> lValues = new List<CParameterValue>();
                    CUnitVoltage lVolUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    lValues.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT,
                                        CResourcesWrapper.EPP_Vol, lVolUnit, 0));
                    lValues.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT,
                                CResources.EPP_Voh, lVolUnit, 100));

                    m_VolVohC2C3C4C6C7C8 = new CVolVoh(m_coupler, lValues, m_C2C3C4C6C7C8);
                }
                return m_VolVohC2C3C4C6C7C8;
            }
        }


	[System.Obsolete]
        public CVoh Voh
        {
            get
            {
                if (m_Voh == null)
                {
					// This object uses the same VOH limits and pin set as the Voh entry of
					// VolVohC2C3C4C6C7C8.
					m_Voh = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C2C3C4C6C7C8);
					// Besides the attribute on the property, the created object itself is flagged
					// obsolete, so the flag is carried at runtime.
					m_Voh.Obsolete = true;
                }
				return m_Voh;
            }
        }

        [System.Obsolete]
        public CVol Vol
        {
            get
            {
                if (m_Vol == null)
                {
					m_Vol = new CVol(m_coupler, VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, m_C2C3C4C6C7C8);
					m_Vol.Obsolete = true;
                }

                return m_Vol;
            }
        }
		
		
		public CVilVih VilVihC7
        {
            get
            {
                if (m_VilVihC7 == null)
                {
                    // The input-level pair applies only to pin C7. Vil covers 200 to 5000 with a
                    // default of 1000, and Vih covers 1000 to 6800 with a default of 3500, so the
                    // two ranges overlap between 1000 and 5000.
                    List<CParameterValue> lValues = new List<CParameterValue>();
                    CUnitVoltage lVolUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    lValues.Add(new CParameterValue(VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT,
                                CResources.EPP_Vil, lVolUnit, 20));
                    lValues.Add(new CParameterValue(VIH_MAXI, VIH_MINI, VIL_STEP, VIH_DEFAULT,
                                CResources.EPP_Vih, lVolUnit, 70));

                    m_VilVihC7 = new CVilVih(m_coupler, lValues, m_C7);
                }
                return m_VilVihC7;
            }
        }

        [System.Obsolete]
        public CVil Vil
        {
            get
            {
                if (m_Vil == null)
                {
                    // This uses the same limits and pin as the Vil entry of VilVihC7, and like the
                    // other obsolete properties it flags its object as obsolete.
                    m_Vil = new CVil(m_coupler, VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT, m_C7);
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
					m_Vih = new CVih(m_coupler, VIH_MAXI, VIH_MINI, VIH_STEP, VIH_DEFAULT, m_C7);
					m_Vih.Obsolete = true;
                }

                return m_Vih;
            }
        }
		
		public CDutyCycle DutyCycle
        {
            get
            {
                if (m_dutyCycle == null)
                {
					// The duty cycle shares pin C3 with Frequency.
					m_dutyCycle = new CDutyCycle(m_coupler, DUTYCYCLE_MAXI, DUTYCYCLE_MINI, DUTYCYCLE_STEP, DUTYCYCLE_DEFAULT, m_C3);
                }
                return m_dutyCycle;
            }
        }

        public CPuResistor PuResistorC4
        {
            get
            {
                if (m_PuResC4 == null)
                {
					// C4 and C8 each get their own list from a separate call, offering "20 kΩ" and
					// "None", with "None" as the default.
					m_PuResC4 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(), PU_RES_C4_C8_DEFAULT, m_C4);
                }
                return m_PuResC4;
            }
        }

        public CPuResistor PuResistorC7
        {
            get
            {
                if (m_PuResC7 == null)
                {
					// C7 has an extra "5 kΩ" choice mapped to 5000, and its default is the "20 kΩ"
					// entry.
					m_PuResC7 = new CPuResistor(m_coupler, GetPullUpResistorC7(), PU_RES_C7_DEFAULT, m_C7);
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
                    m_PuResC8 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(), PU_RES_C4_C8_DEFAULT, m_C8);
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
                    // This covers the same pins and limits as VohPu, but builds them as a
                    // standalone range object.
                    m_PuVoltage = new CPuVoltage(m_coupler, PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, m_C4C7C8);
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
                    // This is a single-entry list that reuses the PU_VOLT limits with a
                    // percent-of-Vcc unit, in the same list form as the Vol/Voh and Vil/Vih pairs.
                    List<CParameterValue> lValues = new List<CParameterValue>();
                    CUnitVoltage lVolUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    lValues.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT,
                                        CResources.PullUpVoltage, lVolUnit, 100));
                    
                    m_VohPu = new CVohPu(m_coupler, lValues, m_C4C7C8);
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
					// The mode is chosen from the labelled list and applies to pins C4, C7 and C8.
					m_PuVMode = new CPuVMode(m_coupler, GetPullUpVoltageModeValues(), m_PuVModeDefault, m_C4C7C8);
                }
                return m_PuVMode;
            }
        }

        public CSwpTreshold SwpTreshold
        {
            get
            {
                if (m_swpTreshold == null)
                {
					// The threshold applies only to pin C6 and uses the SWP current limits.
					m_swpTreshold = new CSwpTreshold(m_coupler, SWP_CURRENT_MAXI, SWP_CURRENT_MINI, SWP_STEP, SWP_CURRENT_DEFAULT, m_C6);
					
					
                }
                return m_swpTreshold;
            }
        }
		
		
		private CExtendedDictionary<string, int> GetPullUpResistorC4C6C8()
        {
            // A new dictionary is built on each call, so PuResistorC4 and PuResistorC8 do not hold
            // the same instance.
            CExtendedDictionary<string, int> lPuRes = new CExtendedDictionary<string, int>();

			lPuRes.Add("20 kΩ", PU_RES_C7_DEFAULT);
			lPuRes.Add("None", PU_RES_C4_C8_DEFAULT);
			

            return lPuRes;
        }
		
		
		private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            CExtendedDictionary<string, int> lPuRes = new CExtendedDictionary<string, int>();

			// The entries are added in order from the lowest resistor to "None", which maps to the
			// highest value, 1000000.
			lPuRes.Add("5 kΩ",5000);
			lPuRes.Add("20 kΩ", PU_RES_C7_DEFAULT);
			lPuRes.Add("None", PU_RES_C4_C8_DEFAULT);
			

            return lPuRes;
        }


        private CExtendedDictionary<string, int> GetPullUpVoltageModeValues()
        {
            CExtendedDictionary<string, int> lVoltageModes = new CExtendedDictionary<string, int>();

			// The label "Vcc" maps to 1 and "Vpu" maps to 0, with "Vcc" inserted first.
			lVoltageModes.Add("Vcc", 1);
            lVoltageModes.Add("Vpu", 0);
            

            return lVoltageModes;
        }

        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            CExtendedDictionary<string, int> res = new CExtendedDictionary<string, int>();
            // The values 0, 1 and 2 are numbered in insertion order, and 0 ("ISO") matches
            // STANDARD_DEFAULT.
            res.Add("ISO", 0);
            res.Add("EMV", 1);
            res.Add("GSM", 2);

            return res;
        }
    }
}
