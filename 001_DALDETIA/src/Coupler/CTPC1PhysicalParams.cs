/*
 * Supplies the supply, clock and line-level parameters of a contact coupler as parameter objects
 * that share one ICoupler. Every property builds its object on first read, from a numeric range
 * (maximum, minimum, step, default) or from a name-to-value dictionary with a default, plus the
 * pins it applies to. It then returns that same instance on every later read. The pull-up
 * resistors for C2, C3, C4, C6 and C8 each get their own copy of one two-entry dictionary, while
 * C7 gets a three-entry one. Voh and the pull-up voltage mode each cover all six of those pins at
 * once.
 */
using System;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Class which stores the physical parameters for the C1 communication channel.
    /// </summary>
    internal class CTPC1PhysicalParams : CContactPhysicalParams
    {
        #region members

        #region constants

        /// <summary>
        /// Vcc runs from 0 to 5500 in steps of 5, i.e. 1100 steps, defaulting to 5000.
        /// </summary>
        private const Int32 VCC_MAXI = 5500;
        private const Int32 VCC_MINI = 0;
        private const Int32 VCC_STEP = 5;
        private const Int32 VCC_DEFAULT = 5000;
        /// <summary>
        /// Frequency spans 10,000 to 20,000,000 in steps of 10,000, i.e. 1999 steps. In the same
        /// unit as the 20 MHz note, the default 5,000,000 is 5 MHz.
        /// </summary>
        private const Int32 FREQ_MAXI = 20000000; //20 MHz
        private const Int32 FREQ_MINI = 10000;
        private const Int32 FREQ_STEP = 10000;
        private const Int32 FREQ_DEFAULT = 5000000;
        /// <summary>
        /// Voh has a floor of 1650 rather than 0, giving (5500 - 1650) / 5 = 770 steps; its default
        /// 5000 equals VCC_DEFAULT.
        /// </summary>
        private const Int32 VOH_MAXI = 5500;
        private const Int32 VOH_MINI = 1650;
        private const Int32 VOH_STEP = 5;
        private const Int32 VOH_DEFAULT = 5000;
        /// <summary>
        /// Duty cycle is limited to 30 to 70 in steps of 1, with the default 50 at the midpoint.
        /// </summary>
        private const Int32 DUTYCYCLE_MAXI = 70, DUTYCYCLE_MINI = 30, DUTYCYCLE_STEP = 1;
        private const Int32 DUTYCYCLE_DEFAULT = 50;
        /// <summary>
        /// STANDARD_DEFAULT 0 is STANDARD_CONFIG_ISO, so DefaultStandard starts on the "ISO" entry
        /// of GetStandardConfigValues.
        /// </summary>
        private const Int32 STANDARD_DEFAULT = 0;

        /// <summary>
        /// Evaluates to 20,000, the value GetPullUpResistorC7 labels "20 kOhms";
        /// PU_RES_C7_MINI_VALUE 5000 is its "5 kOhms" entry.
        /// </summary>
        private const Int32 PU_RES_C7_DEFAULT = (1000000 / 50);    // Ohms: 50 steps with values between 1000000 Ohms and 5000 Ohms.
        private const Int32 PU_RES_C7_MINI_VALUE = 5000;
        /// <summary>
        /// PULLUP_RESISTOR is the "100 kOhms" entry for C2, C3, C4, C6 and C8. PULLUP_MODE_VOH (0)
        /// also becomes the default pull-up voltage mode through m_PuVModeDefault.
        /// </summary>
        private const Int32 PULLUP_RESISTOR = 100000;
        private const Int32 PULLUP_MODE_VOH = 0;
        private const Int32 PULLUP_MODE_VCC = 1;
        private const Int32 STANDARD_CONFIG_ISO = 0;
        private const Int32 STANDARD_CONFIG_EMV = 1;
        private const Int32 STANDARD_CONFIG_GSM = 2;

        // Pull up resitor default value in Ohms.
        private const Int32 m_PuResC2C3C4C6C8Default = 1000000;

        // Voltage pull up configuration. 0 Means output voltage level, 1 Means Vcc pull up.
        private readonly Int32 m_PuVModeDefault = PULLUP_MODE_VOH;

        #endregion constants

        /// <summary>
        /// The underlying coupler.
        /// </summary>
        private ICoupler m_coupler;

        /// <summary>
        /// Each parameter object stays null until its getter first runs and is never replaced
        /// afterwards.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CVcc m_Vcc;
        private DALDETIA.Config.PhysicalParameter.CFrequency m_frequency;
        private DALDETIA.Config.PhysicalParameter.CVoh m_Voh;
        private DALDETIA.Config.PhysicalParameter.CDutyCycle m_dutyCycle;
        private DALDETIA.Config.PhysicalParameter.CPuResistor m_PuResC2;
        private DALDETIA.Config.PhysicalParameter.CPuResistor m_PuResC3;
        private DALDETIA.Config.PhysicalParameter.CPuResistor m_PuResC4;
        private DALDETIA.Config.PhysicalParameter.CPuResistor m_PuResC6;
        private DALDETIA.Config.PhysicalParameter.CPuResistor m_PuResC7;
        private DALDETIA.Config.PhysicalParameter.CPuResistor m_PuResC8;
        private DALDETIA.Config.PhysicalParameter.CPuVMode m_PuVMode;
        private DALDETIA.Config.PhysicalParameter.CStandardConfig m_standardConfig;

        private DALDETIA.Config.EConfigInterface[] m_C1 = { DALDETIA.Config.EConfigInterface.PinC1 };
        private DALDETIA.Config.EConfigInterface[] m_C2 = { DALDETIA.Config.EConfigInterface.PinC2 };
        private DALDETIA.Config.EConfigInterface[] m_C3 = { DALDETIA.Config.EConfigInterface.PinC3 };
        private DALDETIA.Config.EConfigInterface[] m_C4 = { DALDETIA.Config.EConfigInterface.PinC4 };
        private DALDETIA.Config.EConfigInterface[] m_C6 = { DALDETIA.Config.EConfigInterface.PinC6 };
        private DALDETIA.Config.EConfigInterface[] m_C7 = { DALDETIA.Config.EConfigInterface.PinC7 };
        private DALDETIA.Config.EConfigInterface[] m_C8 = { DALDETIA.Config.EConfigInterface.PinC8 };
        /// <summary>
        /// Groups pins C2, C3, C4, C6, C7 and C8 as one set, passed to Voh and PullUpVoltageMode.
        /// C1 alone carries Vcc and the default standard.
        /// </summary>
        private DALDETIA.Config.EConfigInterface[] m_C2C3C4C6C7C8 = { DALDETIA.Config.EConfigInterface.PinC2, DALDETIA.Config.EConfigInterface.PinC3, DALDETIA.Config.EConfigInterface.PinC4, DALDETIA.Config.EConfigInterface.PinC6, DALDETIA.Config.EConfigInterface.PinC7, DALDETIA.Config.EConfigInterface.PinC8 };

        #endregion members

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="coupler">A coupler.</param>
        internal CTPC1PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        #region properties

        /// <summary>
        /// Supply voltage
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CVcc Vcc
        {
            get
            {
                if (m_Vcc == null)
                {
                    m_Vcc = new DALDETIA.Config.PhysicalParameter.CVcc(m_coupler, VCC_MAXI, VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1);
                }
                return m_Vcc;
            }
        }

        /// <summary>
        /// Clock frequency.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFrequency Frequency
        {
            get
            {
                // Frequency and DutyCycle both target m_C3 but are separate objects with separate
                // ranges.
                if (m_frequency == null)
                {
                    m_frequency = new DALDETIA.Config.PhysicalParameter.CFrequency(m_coupler, FREQ_MAXI, FREQ_MINI, FREQ_STEP, FREQ_DEFAULT, m_C3);
                }
                return m_frequency;
            }
        }
        
        /// <summary>
        /// Default Standard (ISO / EMV / GSM)
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CStandardConfig DefaultStandard
        {
            get
            {
                if (m_standardConfig == null)
                {
                    // The default 0 selects "ISO", and the values dictionary is built only on this
                    // first read.
                    m_standardConfig = new DALDETIA.Config.PhysicalParameter.CStandardConfig(m_coupler, GetStandardConfigValues(), STANDARD_DEFAULT, m_C1);
                }
                return m_standardConfig;
            }
        }

	    /// <summary>
	    /// Voltage Output High
	    /// </summary>
	    public DALDETIA.Config.PhysicalParameter.CVoh Voh
	    {
		    get
		    {
			    if (m_Voh == null)
			    {
					// A single Voh object covers all six pins in m_C2C3C4C6C7C8; there is no
					// separate Voh per pin here.
					m_Voh = new DALDETIA.Config.PhysicalParameter.CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C2C3C4C6C7C8);
			    }
                return m_Voh;
		    }
	    }
        
        /// <summary>
        /// Share between 0% and 100% of period in high state.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CDutyCycle DutyCycle
        {
            get
            {
                if (m_dutyCycle == null)
                {
                    m_dutyCycle = new DALDETIA.Config.PhysicalParameter.CDutyCycle(m_coupler, DUTYCYCLE_MAXI, DUTYCYCLE_MINI, DUTYCYCLE_STEP, DUTYCYCLE_DEFAULT, m_C3);
                }
                return m_dutyCycle;
            }
        }

        /// <summary>
        /// Channel C2 Pull up resistor.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CPuResistor PuResistorC2
        {
            get
            {
                if (m_PuResC2 == null)
                {
                    // The default 1,000,000 is the value GetPullUpResistorC2C3C4C6C8 maps from
                    // "None", so C2 starts on the "None" entry. C3, C4, C6 and C8 follow the same
                    // pattern, each with its own dictionary.
                    m_PuResC2 = new DALDETIA.Config.PhysicalParameter.CPuResistor(m_coupler, GetPullUpResistorC2C3C4C6C8(), m_PuResC2C3C4C6C8Default, m_C2);
                }
                return m_PuResC2;
            }
        }

        /// <summary>
        /// Channel C3 Pull up resistor.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CPuResistor PuResistorC3
        {
            get
            {
                if (m_PuResC3 == null)
                {
                    m_PuResC3 = new DALDETIA.Config.PhysicalParameter.CPuResistor(m_coupler, GetPullUpResistorC2C3C4C6C8(), m_PuResC2C3C4C6C8Default, m_C3);
                }
                return m_PuResC3;
            }
        }

        /// <summary>
        /// Channel C4 Pull up resistor.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CPuResistor PuResistorC4
        {
            get
            {
                if (m_PuResC4 == null)
                {
                    m_PuResC4 = new DALDETIA.Config.PhysicalParameter.CPuResistor(m_coupler, GetPullUpResistorC2C3C4C6C8(), m_PuResC2C3C4C6C8Default, m_C4);
                }
                return m_PuResC4;
            }
        }

        /// <summary>
        /// Channel C6 Pull up resistor.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CPuResistor PuResistorC6
        {
            get
            {
                if (m_PuResC6 == null)
                {
                    m_PuResC6 = new DALDETIA.Config.PhysicalParameter.CPuResistor(m_coupler, GetPullUpResistorC2C3C4C6C8(), m_PuResC2C3C4C6C8Default, m_C6);
                }
                return m_PuResC6;
            }
        }

        /// <summary>
        /// Channel C7 Pull up resistor.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CPuResistor PuResistorC7
        {
            get
            {
                if (m_PuResC7 == null)
                {
                    // C7 alone uses GetPullUpResistorC7 and starts on 20,000 ("20 kOhms") instead
                    // of "None"; its "None" entry still maps to 1,000,000.
                    m_PuResC7 = new DALDETIA.Config.PhysicalParameter.CPuResistor(m_coupler, GetPullUpResistorC7(), PU_RES_C7_DEFAULT, m_C7);
                }
                return m_PuResC7;
            }
        }

        /// <summary>
        /// Channel C8 Pull up resistor.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CPuResistor PuResistorC8
        {
            get
            {
                if (m_PuResC8 == null)
                {
                    m_PuResC8 = new DALDETIA.Config.PhysicalParameter.CPuResistor(m_coupler, GetPullUpResistorC2C3C4C6C8(), m_PuResC2C3C4C6C8Default, m_C8);
                }
                return m_PuResC8;
            }
        }

        /// <summary>
        /// Pull up voltage mode.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CPuVMode PullUpVoltageMode
        {
            get
            {
                if (m_PuVMode == null)
                {
                    // The default m_PuVModeDefault is 0, the "Voh" entry, while "Vcc" maps to 1.
                    m_PuVMode = new DALDETIA.Config.PhysicalParameter.CPuVMode(m_coupler, GetPullUpVoltageModeValues(), m_PuVModeDefault, m_C2C3C4C6C7C8);
                }
                return m_PuVMode;
            }
        }
        #endregion properties

        #region Private methods

        /// <summary>
        /// Returns the pull up resistor dictionary for Contacts C2, C3, C4, C6 and C8.
        /// </summary>
        private CExtendedDictionary<string, int> GetPullUpResistorC2C3C4C6C8()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("100 kOhms", PULLUP_RESISTOR);
            values.Add("None", m_PuResC2C3C4C6C8Default);

            return values;
        }

        /// <summary>
        /// Returns the pull up resistor dictionary for Contact C7.
        /// </summary>
        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            // C7's list adds a 5 kOhms entry and uses 20 kOhms where the other pins use 100 kOhms.
            // Its "None" entry still maps to the shared 1,000,000 constant.
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("5 kOhms", PU_RES_C7_MINI_VALUE);
            values.Add("20 kOhms", PU_RES_C7_DEFAULT);
            values.Add("None", m_PuResC2C3C4C6C8Default);

            return values;
        }

        /// <summary>
        /// Get the pull up voltage mode values dictionary.
        /// </summary>
        private CExtendedDictionary<string, int> GetPullUpVoltageModeValues()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("Vcc", PULLUP_MODE_VCC);
            values.Add("Voh", PULLUP_MODE_VOH);
        
            return values;
        }

        /// <summary>
        /// Get the default standard config values dictionary.
        /// </summary>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("ISO", STANDARD_CONFIG_ISO);
            values.Add("EMV", STANDARD_CONFIG_EMV);
            values.Add("GSM", STANDARD_CONFIG_GSM);

            return values;
        }
        
        #endregion Private methods
    }
}
