using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Config;
using DALDETIA.Tools;
using System;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Defines the physical parameters of the contact interface which the user can configure.
    /// </summary>
    internal class CC1PhysicalParams : CContactPhysicalParams
    {
        #region Constants

        #region Vcc constants

        // Maximum Vcc : 10000 mV.
        private const int VCC_MAXI = 10000;
        // Minimum Vcc : 0 mV.
        private const int VCC_MINI = 0;
        // Delta Vcc  : 5 mV
        private const int VCC_STEP = 5;
        // Default Vcc : 5000 mV.
        private const int VCC_DEFAULT = 5000;
        #endregion

        #region Frequency constants
        // Maximum frequency : 20 MHz.
        private const int FREQ_MAXI = 20000000;
        // Minimum frequency : 10 kHz.
        private const int FREQ_MINI = 10000;
        // Frequency step : 10 kHz.
        private const int FREQ_STEP = 10000;
        // Frequency default : 5 MHz.
        private const int FREQ_DEFAULT = 5000000;
        #endregion

        #region Vol|Voh constants

        // Mimimum and maximum Vol
        private const int VOL_MAXI = 5000;
        /// <summary>
        /// Vol and Voh both use a 5 mV step, and their ranges overlap between 1000 and 5000 mV, so
        /// nothing here stops a Vol default from being set above the Voh default.
        /// </summary>
        private const int VOL_MINI = 0;

        // Delta Vol | Voh
        private const int VOL_STEP = 5;

        // Default Vol
        private const int VOL_DEFAULT = 0;

        // Minimum and maximum Voh
        private const int VOH_MAXI = 7000;
        /// <summary>
        /// Voh cannot go below 1000 mV, while Vol can go down to 0.
        /// </summary>
        private const int VOH_MINI = 1000;

        // Default Voh
        private const int VOH_DEFAULT = 5000;

        // Delta of Voh.
        private const int VOH_STEP = 5;

        // Minimum and maximum Vil
        private const int VIL_MAXI = 5000;
        /// <summary>
        /// Vil and Vih overlap between 1000 and 5000 mV; the defaults of 1000 and 3500 mV keep Vil
        /// under Vih.
        /// </summary>
        private const int VIL_MINI = 200;

        // Delta for Vil
        private const int VIL_STEP = 5;

        // Vil default
        private const int VIL_DEFAULT = 1000;

        // Minimum and maximum Vih
        private const int VIH_MAXI = 6800;
        private const int VIH_MINI = 1000;

        // Delta for Vih
        private const int VIH_STEP = 5;

        // Vih default : 3500 mV.
        private const int VIH_DEFAULT = 3500; 
        #endregion

        #region Pullup | DutyCycle constants

        // Pullup voltage max value : 7000 mV.
        private const int PU_VOLT_MAXI = 7000;
        // Pullup voltage min value : 0 mV.
        private const int PU_VOLT_MINI = 0;
        // Pullup voltage step : 5 mV.	
        private const int PU_VOLT_STEP = 5;
        // Pullup voltage default : 5000 mV.
        private const int PU_VOLT_DEFAULT = 5000;

        // Minimum and maximum DutyCycle
        private const int DUTYCYCLE_MAXI = 70;
        /// <summary>
        /// Duty cycle is a whole percentage from 30 to 70, in steps of 1.
        /// </summary>
        private const int DUTYCYCLE_MINI = 30;

        // DutyCycle defaut value
        private const int DUTYCYCLE_DEFAULT = 50;
        // DutyCycle step
        private const int DUTYCYCLE_STEP = 1;
        #endregion

        #region Standard constant
        // Iso ( 0 ) | Emv ( 1) | Gsm ( 2)
        private const int STANDARD_DEFAULT = 0; 
        #endregion

        #region Pullup resistor constant
        /// <summary>
        /// This 20000 value does double duty: it is the C7 default and also the "20 kOhms" entry in
        /// both resistor lists, so changing it changes those entries too.
        /// </summary>
        private const int PU_RES_C7_DEFAULT = 20000; //(20000Ohms)        
        /// <summary>
        /// This is a constant even though it has an m_ name. Its 1000000 value stands for the
        /// "None" choice in both resistor lists and is the default for C4, C6 and C8.
        /// </summary>
        private const int m_PuResC4C6C8Default = 1000000;
        #endregion

        #endregion

        #region Attributes

        /// <summary>
        /// This attribute stores the default pull up voltage mode. 
        /// </summary>
        private readonly int m_PuVModeDefault;

        /// <summary>
        /// Gives the coupler used for the communication.
        /// </summary>
        private ICoupler m_coupler;

        /// <summary>
        /// Gives the Vcc parameter.
        /// </summary>
        private CVcc m_Vcc;

        /// <summary>
        /// Clock frequency setting, created on first read of Frequency.
        /// </summary>
        private CFrequency m_frequency;

        /// <summary>
        /// Unified class for Vol, Voh
        /// </summary>
        private CVolVoh m_VolVohC2C3C4C6C7C8;

        /// <summary>
        /// Combined Vil/Vih setting for C7, created on first read of VilVihC7.
        /// </summary>
        private CVilVih m_VilVihC7;

        /// <summary>
        /// Gives the specifics for Voh.
        /// </summary>
        private CVoh m_Voh;

        /// <summary>
        /// Gives the specifics for Vol.
        /// </summary>
        private CVol m_Vol;

        /// <summary>
        /// Gives the specifics for Vih.
        /// </summary>
        private CVih m_Vih;

        /// <summary>
        /// Gives the specifics for Vil.
        /// </summary>
        private CVil m_Vil;

        /// <summary>
        /// Gives the specifics for duty cycle.
        /// </summary>
        private CDutyCycle m_dutyCycle;

        /// <summary>
        /// Gives the specifics for pullup resistor.
        /// </summary>
        private CPuResistor m_PuResC4;

        /// <summary>
        /// Each pin has its own resistor object, so C4, C6 and C8 can be set separately even though
        /// they share one list of choices.
        /// </summary>
        private CPuResistor m_PuResC6;

        private CPuResistor m_PuResC7;

        private CPuResistor m_PuResC8;

        /// <summary>
        /// Gives the specifics for pullup voltage.
        /// </summary>
        private CPuVoltage m_PuVoltage;

        /// <summary>
        /// Combined pull-up voltage setting; it takes over from the obsolete PullUpVoltage.
        /// </summary>
        private CVohPu m_VohPu;

        /// <summary>
        /// Gives the specifics for pullup voltage mode.
        /// </summary>
        private CPuVMode m_PuVMode;

        /// <summary>
        /// Gives the specifics for Standard config.
        /// </summary>
        private CStandardConfig m_standardConfig;
        #endregion

        #region SupportedInterfaces

        /// <summary>
        /// Each array lists the contacts a setting applies to. The array is handed to that
        /// setting's constructor, so its order and contents decide which pins the setting covers.
        /// </summary>
        private EConfigInterface[] m_C1 = new [] { EConfigInterface.PinC1 };

        private EConfigInterface[] m_C3 = new EConfigInterface[] { EConfigInterface.PinC3 };

        private EConfigInterface[] m_C4 = new EConfigInterface[] { EConfigInterface.PinC4 };

        private EConfigInterface[] m_C6 = new EConfigInterface[] { EConfigInterface.PinC6 };

        private EConfigInterface[] m_C7 = new EConfigInterface[] { EConfigInterface.PinC7 };

        private EConfigInterface[] m_C8 = new EConfigInterface[] { EConfigInterface.PinC8 };

        private EConfigInterface[] m_C4C6C7C8 = new EConfigInterface[] { EConfigInterface.PinC4, EConfigInterface.PinC6, EConfigInterface.PinC7, EConfigInterface.PinC8 };

        /// <summary>
        /// Every signal contact except C1 (Vcc) and C5; the Vol/Voh settings apply to this set.
        /// </summary>
        private EConfigInterface[] m_C2C3C4C6C7C8 = new EConfigInterface[] { EConfigInterface.PinC2, EConfigInterface.PinC3, EConfigInterface.PinC4, EConfigInterface.PinC6, EConfigInterface.PinC7, EConfigInterface.PinC8 };
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Main creator of the CC1PhysicalParams class
        /// </summary>
        /// <param name="coupler">The communication used to communicate with the reader.</param>
        internal CC1PhysicalParams(ICoupler coupler)
            : base()
        {
            // Every setting is built lazily with this coupler, so it must be set before any
            // property is read.
            m_coupler = coupler;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gives the possiblity to manage VCC configuration.
        /// </summary>
        public CVcc Vcc
        {
            // Lazy, and not thread-safe: two threads reading it for the first time at once could
            // each build their own instance.
            get
            {
                if (m_Vcc == null)
                {
                    m_Vcc = new CVcc(m_coupler, VCC_MAXI, VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1);
                }

                return m_Vcc;
            }
        }

        /// <summary>
        /// Clock settings go to C3, the same contact used by the duty cycle: 10 kHz to 20 MHz in 10
        /// kHz steps, default 5 MHz.
        /// </summary>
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

        /// <summary>
        /// The card standard used by default. It is keyed on C1, and its value comes from
        /// GetStandardConfigValues, with ISO (0) as the default.
        /// </summary>
        public CStandardConfig DefaultStandard
        {
            get
            {
                if (m_standardConfig == null)
                {
                    m_standardConfig = new CStandardConfig(m_coupler, GetStandardConfigValues(), STANDARD_DEFAULT, m_C1);
                }

                return m_standardConfig;
            }
        }

        /// <summary>
        /// Vol and Voh as one setting, always in this order: Vol first, then Voh. The last argument
        /// of each entry is a percentage of Vcc, 0 for Vol and 100 for Voh.
        /// </summary>
        public CVolVoh VolVohC2C3C4C6C7C8
        {
            get
            {
                if (m_VolVohC2C3C4C6C7C8 == null)
                {
                    System.Collections.Generic.List<CParameterValue> l_list = new System.Collections.Generic.List<CParameterValue>();
                    CUnitVoltage l_unitType = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    // Math.Round of a constant gives a plain integer; for example, 0.0 becomes 0.
                    l_list.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, l_unitType, 0));
                    l_list.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, l_unitType, 100));
                    m_VolVohC2C3C4C6C7C8 = new CVolVoh(m_coupler, l_list, m_C2C3C4C6C7C8);
                }

                return m_VolVohC2C3C4C6C7C8;
            }
        }

        /// <summary>
        /// Gives the possibility to manage Voh configuration.
        /// </summary>
        [Obsolete]
        public CVoh Voh
        {
            get
            {
                if (m_Voh == null)
                {
                    // The obsolete single-value object is separate from VolVohC2C3C4C6C7C8, so
                    // values set through one are not reflected in the other's object.
                    m_Voh = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C2C3C4C6C7C8);
                    m_Voh.Obsolete = true;
                }

                return m_Voh;
            }
        }

        /// <summary>
        /// Gives the possiblity to manage Vol configuration.
        /// </summary>
        [Obsolete]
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

        /// <summary>
        /// Vil and Vih as one setting for C7, in the order Vil then Vih, at 20% and 70% of Vcc.
        /// </summary>
        public CVilVih VilVihC7
        {
            get
            {
                if (m_VilVihC7 == null)
                {
                    System.Collections.Generic.List<CParameterValue> l_list = new System.Collections.Generic.List<CParameterValue>();
                    CUnitVoltage l_unitType = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    l_list.Add(new CParameterValue(VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT, CResources.EPP_Vil, l_unitType, 20));
                    l_list.Add(new CParameterValue(VIH_MAXI, VIH_MINI, VIH_STEP, VIH_DEFAULT, CResources.EPP_Vih, l_unitType, 70));
                    m_VilVihC7 = new CVilVih(m_coupler, l_list, m_C7);
                }

                return m_VilVihC7;
            }
        }

        /// <summary>
        /// Gives the possiblity to manage Vil configuration.
        /// </summary>
        [Obsolete]
        public CVil Vil
        {
            get
            {
                if (m_Vil == null)
                {
                    m_Vil = new CVil(m_coupler, VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT, m_C7);
                    m_Vil.Obsolete = true;
                }

                return m_Vil;
            }
        }

        /// <summary>
        /// Gives the possibility to manage Vih configuration.
        /// </summary>
        [Obsolete]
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

        /// <summary>
        /// Gives the possibility to manage duty cycle configuration.
        /// </summary>
        public CDutyCycle DutyCycle
        {
            get
            {
                if (m_dutyCycle == null)
                {
                    m_dutyCycle = new CDutyCycle(m_coupler, DUTYCYCLE_MAXI, DUTYCYCLE_MINI, DUTYCYCLE_STEP, DUTYCYCLE_DEFAULT, m_C3);
                }

                return m_dutyCycle;
            }
        }

        /// <summary>
        /// Gives the possibility to manage pullup resistor configuration.
        /// </summary>
        public CPuResistor PuResistorC4
        {
            get
            {
                if (m_PuResC4 == null)
                {
                    // Every call to GetPullUpResistorC4C6C8 builds a new dictionary, so each pin
                    // gets its own copy of the list of choices.
                    m_PuResC4 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(), m_PuResC4C6C8Default, m_C4);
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
                    m_PuResC6 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(), m_PuResC4C6C8Default, m_C6);
                }

                return m_PuResC6;
            }
        }

        /// <summary>
        /// Only C7 also offers 5 kOhms, and its default is 20 kOhms where the other pins default to
        /// "None".
        /// </summary>
        public CPuResistor PuResistorC7
        {
            get
            {
                if (m_PuResC7 == null)
                {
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
                    m_PuResC8 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(), m_PuResC4C6C8Default, m_C8);
                }

                return m_PuResC8;
            }
        }

        /// <summary>
        /// Gives the possibility to manage pullup voltage configuration.
        /// </summary>
        [Obsolete]
        public CPuVoltage PullUpVoltage
        {
            get
            {
                if (m_PuVoltage == null)
                {
                    m_PuVoltage = new CPuVoltage(m_coupler, PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, m_C4C6C7C8);
                    m_PuVoltage.Obsolete = true;
                }

                return m_PuVoltage;
            }
        }

        /// <summary>
        /// One entry, 0 to 7000 mV in steps of 5, default 5000, marked as 100% of Vcc. It applies
        /// to C4, C6, C7 and C8.
        /// </summary>
        public CVohPu VohPu 
        {
            get
            {
                if (m_VohPu == null)
                {
                    System.Collections.Generic.List<CParameterValue> l_list = new System.Collections.Generic.List<CParameterValue>();
                    CUnitVoltage l_unitType = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    l_list.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, CResources.PullUpVoltage, l_unitType, 100));
                    m_VohPu = new CVohPu(m_coupler, l_list, m_C4C6C7C8);
                }

                return m_VohPu;
            }
        }

        /// <summary>
        /// m_PuVModeDefault is never assigned, so it stays 0, which maps to the "Vdd" entry.
        /// </summary>
        public CPuVMode PullUpVoltageMode
        {
            get
            {
                if (m_PuVMode == null)
                {
                    m_PuVMode = new CPuVMode(m_coupler, GetPullUpVoltageModeValues(), m_PuVModeDefault, m_C4C6C7C8);
                }

                return m_PuVMode;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Resistor choices as label to ohms. The "None" entry is the 1000000 value, not a missing
        /// entry.
        /// </summary>
        private CExtendedDictionary<string, int> GetPullUpResistorC4C6C8()
        {
           CExtendedDictionary<string, int> l_puResC4C6C8 = new CExtendedDictionary<string, int>();
            l_puResC4C6C8.Add("20 kOhms", PU_RES_C7_DEFAULT);
            l_puResC4C6C8.Add("None", m_PuResC4C6C8Default);

            return l_puResC4C6C8;
        }
        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            CExtendedDictionary<string, int> l_puResC7 = new CExtendedDictionary<string, int>();
            l_puResC7.Add("5 kOhms", 5000);
            l_puResC7.Add("20 kOhms", PU_RES_C7_DEFAULT);
            l_puResC7.Add("None", m_PuResC4C6C8Default);

            return l_puResC7;
        }

        private CExtendedDictionary<string, int> GetPullUpVoltageModeValues()
        {
            CExtendedDictionary<string, int> l_puVmodeValues = new CExtendedDictionary<string, int>();
            // Vcc maps to 1 and Vdd to 0. These numbers are what the mode holds, so they must not
            // be swapped.
            l_puVmodeValues.Add("Vcc", 1);
            l_puVmodeValues.Add("Vdd", 0);

            return l_puVmodeValues;
        }

        /// <summary>
        /// ISO 0, EMV 1, GSM 2; STANDARD_DEFAULT must match one of these values.
        /// </summary>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            CExtendedDictionary<string, int> l_standardConfig = new CExtendedDictionary<string, int>();
            l_standardConfig.Add("ISO", 0);
            l_standardConfig.Add("EMV", 1);
            l_standardConfig.Add("GSM", 2);

            return l_standardConfig;
        }
        #endregion

    }
}
