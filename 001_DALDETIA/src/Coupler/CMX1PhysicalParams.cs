using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Tools;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.Coupler
{
    /// <summary>
    ///  Coupler's contact Physical parameters manager
    /// </summary>
    internal class CMX1PhysicalParams : CContactPhysicalParams
    {
        #region definition
        /// <summary>
        /// Voltages are integers in mV: 0 to 6000 in 5 mV steps gives 1201 settings, and the 5000
        /// default lies on a step.
        /// </summary>
        private const int VCC_MAXI = 6000;                                          //  6 V
        private const int VCC_MINI = 0;                                             //  0 mV
        private const int VCC_STEP = 5;                                             //  5 mV
        private const int VCC_DEFAULT = 5000;                                       //  5 V

        /// <summary>
        /// 10 kHz to 20 MHz in 10 kHz steps gives 2000 selectable values; the 5 MHz default lies on
        /// a step.
        /// </summary>
        private const int FREQ_MAXI = 20000000;                                     //  max virtual power supply frequency in Hz    
        private const int FREQ_MINI = 10000;                                        //  min  virtual power supply frequency in Hz 
        private const int FREQ_STEP = 10000;                                        //  virtual power supply frequency step  in Hz 
        private const int FREQ_DEFAULT = 5000000;                                   //  default virtual power supply frequency  

        private const int VOH_MAXI = 5500;                                          //  max  Voh in mV
        private const int VOH_MINI = 1650;                                          //  min Voh in mV
        private const int VOH_STEP = 5;                                             //  Voh step in mV
        private const int VOH_DEFAULT = 5000;                                       //  default Voh 

        /// <summary>
        /// All Vol limits, the step and the default are zero, so Vol is held at 0 mV; a step of 0
        /// gives no room to adjust it.
        /// </summary>
        private const int VOL_MAXI = 0;                                             //  max  Vol in mV
        private const int VOL_MINI = 0;                                             //  min Vol in mV
        private const int VOL_STEP = 0;                                             //  Vol step in mV
        private const int VOL_DEFAULT = 0;                                          //  default Vol

        private const int STANDARD_DEFAULT = 0;                                     // by default : Standard, no PU resistor. 
        private const int PU_RES_C7_DEFAULT = 20000;                                // by default : 20kOhm
        /// <summary>
        /// 1000000 Ω is the value the pull-up tables use for "None"; C2, C3, C4, C6 and C8 share
        /// it.
        /// </summary>
        private const int PU_RES_C2_C3_C4_DEFAULT = 1000000;                        // by default : No PU 
        private const int PU_RES_C6_DEFAULT = 1000000;                              // by default : No PU
        private const int PU_RES_C8_DEFAULT = 1000000;                              // by default : No PU
        #endregion

        #region private members
        /// <summary> Reference on the coupler </summary>
        private ICoupler m_coupler;
        /// <summary> Vcc configuration parameter manager </summary>
        private CVcc m_Vcc;
        /// <summary> Frequency configuration parameter manager </summary>
        private CFrequency m_frequency;
        /// <summary> Frequency C6 configuration parameter manager </summary>
        private CFrequency m_frequencyC6;
        /// <summary> Voh configuration parameter manager </summary>
        private CVoh m_Voh;
        /// <summary> Vol/Voh configuration parameter manager </summary>
        private CVolVoh m_VolVoh;
        /// <summary> Pull up resistor on C2 config parameter manager </summary>
        private CPuResistor m_PuResC2;
        /// <summary> Pull up resistor on C3 config parameter manager </summary>
        private CPuResistor m_PuResC3;
        /// <summary> Pull up resistor on C4 config parameter manager </summary>
        private CPuResistor m_PuResC4;
        /// <summary> Pull up resistor on C7 config parameter manager </summary>
        private CPuResistor m_PuResC7;
        /// <summary> Pull up resistor on C8 config parameter manager </summary>
        private CPuResistor m_PuResC8;
        /// <summary> SWP Baudrate parameter manager </summary>
        private CSwpBaudrate m_swpBaudrate;
        /// <summary> SWP output voltage parameter manager </summary>
        private CSwpoutputVoltage m_outputVoltage;
        /// <summary> Default Standard parameter manager </summary>
        private CStandardConfig m_standardConfig;

        /// <summary> Pin list definition C1 </summary>
        private EConfigInterface[] m_C1 = new EConfigInterface[] { EConfigInterface.PinC1 };
        /// <summary> Pin list definition C2</summary>
        private EConfigInterface[] m_C2 = new EConfigInterface[] { EConfigInterface.PinC2 };
        /// <summary> Pin list definition C3 </summary>
        private EConfigInterface[] m_C3 = new EConfigInterface[] { EConfigInterface.PinC3 };
        /// <summary> Pin list definition C4 </summary>
        private EConfigInterface[] m_C4 = new EConfigInterface[] { EConfigInterface.PinC4 };
        /// <summary> Pin list definition C6 </summary>
        private EConfigInterface[] m_C6 = new EConfigInterface[] { EConfigInterface.PinC6 };
        /// <summary> Pin list definition C7 </summary>
        private EConfigInterface[] m_C7 = new EConfigInterface[] { EConfigInterface.PinC7 };
        /// <summary> Pin list definition C8</summary>
        private EConfigInterface[] m_C8 = new EConfigInterface[] { EConfigInterface.PinC8 };
        /// <summary> Pin list definition C2,C3,C4,C6,C7,C8 </summary>
        private EConfigInterface[] m_C2C3C4C6C7C8 = new EConfigInterface[] { EConfigInterface.PinC2, EConfigInterface.PinC3, 
            EConfigInterface.PinC4,EConfigInterface.PinC6, EConfigInterface.PinC7, EConfigInterface.PinC8 };
        #endregion

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="coupler">  coupler main object </param>
        internal CMX1PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }
        #endregion

        #region Contact Interface Management
        /// <summary>
        /// Contact Vcc parameter management
        /// </summary>
        public CVcc Vcc
        {
            get
            {
                // Each parameter object is created on first read and then reused, so its state
                // lasts for the life of this instance; there is no locking here.
                if (m_Vcc == null)
                {
                    m_Vcc = new CVcc(m_coupler, VCC_MAXI, VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1);
                }

                return m_Vcc;
            }
        }

        /// <summary>
        ///  Frequency Physical param 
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
        /// Default Standard configuration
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
        ///  Frequency Physical param  on contact C6
        /// </summary>
        public CFrequency FrequencyC6
        {
            get
            {
                if (m_frequencyC6 == null)
                {
                    // C6 gets its own frequency parameter with the same limits as the one on C3,
                    // so the two pins can be set apart.
                    m_frequencyC6 = new CFrequency(m_coupler, FREQ_MAXI, FREQ_MINI, FREQ_STEP, FREQ_DEFAULT, m_C6);
                }

                return m_frequencyC6;
            }
        }

        /// <summary>
        /// Voh Physical param  
        /// </summary>
        public CVoh Voh
        {
            get
            {
                if (m_Voh == null)
                {
                    // Voh is still built across all signal pins but flagged obsolete; VolVoh
                    // covers the same pins with the same Voh limits.
                    m_Voh = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C2C3C4C6C7C8);
                    m_Voh.Obsolete = true;
                }

                return m_Voh;
            }
        }

        /// <summary>
        /// Vol/Voh Physical param  
        /// </summary>
        public CVolVoh VolVoh
        {
            get
            {
                if (m_VolVoh == null)
                {
                    List<CParameterValue> parameterValues = new List<CParameterValue>();

                    CUnitVoltage voltageUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    // Both levels share a unit expressed as a percentage of Vcc; the last argument
                    // is the default percentage, 0 for Vol and 100 for Voh, while the mV limits
                    // come from the constants above.
                    parameterValues.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT,
                        CResourcesWrapper.EPP_Vol, voltageUnit, 0));
                    parameterValues.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT,
                        CResources.EPP_Voh, voltageUnit, 100));


                    m_VolVoh = new CVolVoh(m_coupler, parameterValues, m_C2C3C4C6C7C8);
                }

                return m_VolVoh;
            }
        }

        /// <summary>
        /// SWP output voltage configuration
        /// </summary>
        public CSwpoutputVoltage SwpOutputVoltage
        {
            get
            {
                // check license first
                if (m_coupler != null && !m_coupler.IsVirtual)
                {
                    List<CLicense> licenses = m_coupler.GetLicenses();
                    // On real hardware the SWP setting exists only when the coupler reports the
                    // SWP license; a null license list counts as unlicensed, and the getter then
                    // returns null, so callers must handle a missing parameter. A virtual coupler
                    // or a null coupler skips the check.
                    if (licenses == null || !licenses.Contains(CLicense.LICENSE_SWP))
                    {
                        return null;
                    }
                }

                if (m_outputVoltage == null)
                {
                    // VOL_DEFAULT is 0, which here selects the "1.8V" entry of the C6 output
                    // voltage table rather than a Vol level.
                    m_outputVoltage = new CSwpoutputVoltage(m_coupler, GetVc6VoltageModeValues(), VOL_DEFAULT, m_C6);
                }

                return m_outputVoltage;
            }
        }

        /// <summary>
        /// SWP Baudrate configuration
        /// </summary>
        public CSwpBaudrate SwpBaudrate
        {
            get
            {
                // check license first
                if (m_coupler != null && !m_coupler.IsVirtual)
                {
                    List<CLicense> licenses = m_coupler.GetLicenses();
                    // Same license rule as SwpOutputVoltage: callers get null without the SWP
                    // license on real hardware, and the check runs on every read, so a license
                    // change takes effect on the next access even after the object was built.
                    if (licenses == null || !licenses.Contains(CLicense.LICENSE_SWP))
                    { 
                        return null;
                    }
                }

                if (m_swpBaudrate == null)
                {
                    // STANDARD_DEFAULT + 1 evaluates to 1, the "212 kbits/s" entry; the baudrate
                    // table starts at 1, so the standard default of 0 itself would match no entry.
                    m_swpBaudrate = new CSwpBaudrate(m_coupler, GetSwpBaudrateValues(), STANDARD_DEFAULT + 1, m_C6);
                }

                return m_swpBaudrate;
            }
        }

        /// <summary>
        /// Pu resistor on C2
        /// </summary>
        public CPuResistor PuResistorC2
        {
            get
            {
                if (m_PuResC2 == null)
                {
                    m_PuResC2 = new CPuResistor(m_coupler, GetPullUpResistorC2C3C4(), PU_RES_C2_C3_C4_DEFAULT, m_C2);
                }

                return m_PuResC2;
            }
        }

        /// <summary>
        /// Pu resistor on C3
        /// </summary>
        public CPuResistor PuResistorC3
        {
            get
            {
                if (m_PuResC3 == null)
                {
                    m_PuResC3 = new CPuResistor(m_coupler, GetPullUpResistorC2C3C4(), PU_RES_C2_C3_C4_DEFAULT, m_C3);
                }

                return m_PuResC3;
            }
        }

        /// <summary>
        /// Pu resistor on C4
        /// </summary>
        public CPuResistor PuResistorC4
        {
            get
            {
                if (m_PuResC4 == null)
                {
                    m_PuResC4 = new CPuResistor(m_coupler, GetPullUpResistorC2C3C4(), PU_RES_C2_C3_C4_DEFAULT, m_C4);
                }

                return m_PuResC4;
            }
        }

        /// <summary>
        /// Pu resistor on C7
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

        /// <summary>
        /// Pu resistor on C8
        /// </summary>
        public CPuResistor PuResistorC8
        {
            get
            {
                if (m_PuResC8 == null)
                {
                    m_PuResC8 = new CPuResistor(m_coupler, GetPullUpResistorC8(), PU_RES_C8_DEFAULT, m_C8);
                }
                return m_PuResC8;
            }
        }


        /// <summary>
        /// Get pull-up resistor values on C2,C3,C4
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC2C3C4()
        {
            // A new table is built on each call, so the three pull-up parameters on C2, C3 and C4
            // each get their own copy.
            var dicto = new CExtendedDictionary<string, int>
            {
                {"None", PU_RES_C2_C3_C4_DEFAULT},
                {"51 kΩ", 51000},
            };
            return dicto;
        }

        /// <summary>
        /// Get pull-up resistor values on C7
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            var dicto = new CExtendedDictionary<string, int>
            {
                {"None", PU_RES_C2_C3_C4_DEFAULT},
                {"4.7 kΩ", 4700},
                {"20 kΩ", 20000},
                {"51 kΩ", 51000},
            };
            return dicto;
        }

        /// <summary>
        /// Get pull-up resistor values on C8
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC8()
        {
            var dicto = new CExtendedDictionary<string, int>
            {  
                {"None", PU_RES_C2_C3_C4_DEFAULT},
                {"4.7 kΩ", 4700},
            };
            return dicto;
        }

        /// <summary>
        /// Get Pull-up voltage values
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpVoltageModeValues()
        {
            // The values run opposite to the entry order: Vcc is 1 and Voh is 0.
            var dicto = new CExtendedDictionary<string, int>
            {
                {"Vcc", 1},
                {"Voh", 0}
            };
            return dicto;
        }

        /// <summary>
        /// Get swp baudrate values
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetSwpBaudrateValues()
        {
            // The values 1 to 4 follow the rising rates, and the default passed by SwpBaudrate
            // must be one of them.
            var dicto = new CExtendedDictionary<string, int>
            {
                {"212 kbits/s", 1},
                {"424 kbits/s", 2},
                {"848 kbits/s", 3},
                {"1660 kbits/s", 4},
            };
            return dicto;
        }

        /// <summary>
        /// Get swp C6 output voltage values
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetVc6VoltageModeValues()
        {
            var dicto = new CExtendedDictionary<string, int>
            {
                {"1.8V", 0},
                {"Voh", 1}
            };
            return dicto;
        }

        /// <summary>
        /// Get default standard values
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            // The same ISO/EMV/GSM codes are used by both models; STANDARD_DEFAULT 0 selects ISO.
            var dicto = new CExtendedDictionary<string, int>
            {
                {"ISO", 0},
                {"EMV", 1},
                {"GSM", 2}
            };
            return dicto;
        }
        #endregion
    }
}
