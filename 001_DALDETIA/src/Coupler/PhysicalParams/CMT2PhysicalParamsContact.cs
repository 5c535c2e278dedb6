using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Coupler.PhysicalParams
{
    /// <summary>
    ///  Coupler's contact Physical parameters manager
    /// </summary>
    internal class CMT2PhysicalParamsContact : CContactPhysicalParams
    {
        #region definition
        private const int VCC_MAXI = 6000;                                      //  6 V
        private const int VCC_MINI = 0;                                         //  0 mV
        private const int VCC_STEP = 5;                                         //  5 mV
        private const int VCC_DEFAULT = 5000;                                   //  5 V

        /// <summary>
        /// 100 Hz to 10 MHz in 100 Hz steps; half the maximum of the other model, with a finer
        /// step.
        /// </summary>
        private const int FREQ_MAXI = 10000000;                                 //  max virtual power supply frequency in Hz    
        private const int FREQ_MINI = 100;                                      //  min  virtual power supply frequency in Hz 
        private const int FREQ_STEP = 100;                                      //  virtual power supply frequency step  in Hz 
        private const int FREQ_DEFAULT = 5000000;                               //  default virtual power supply frequency  

        private const int VIL_MAXI = 5000;                                      //  max  Vil in mV
        private const int VIL_MINI = 200;                                       //  min Vil in mV
        private const int VIL_STEP = 5;                                         //  Vil step in mV
        private const int VIL_DEFAULT = 1000;                                   //  default Vil 

        /// <summary>
        /// The Vih ceiling of 6800 mV is above VCC_MAXI of 6000 mV.
        /// </summary>
        private const int VIH_MAXI = 6800;                                      //  max  Vih in mV
        private const int VIH_MINI = 1000;                                      //  min Vih in mV
        private const int VIH_STEP = 5;                                         //  Vih step in mV
        private const int VIH_DEFAULT = 3500;                                   //  default Vih

        private const int STANDARD_DEFAULT = 0;                                 // by default : Standard, no PU resistor. 
        private const int PU_RES_C7_DEFAULT = 20000;                            // by default : 20 kOhm
        /// <summary>
        /// No getter on this model reads this value or the C6/C6C7/C3C6C7 pin lists.
        /// </summary>
        private const int m_PuResC4C6C8Default = 1000000;                       // by default : No PU
        #endregion

        #region private members
        /// <summary> Reference on the coupler </summary>
        private ICoupler m_coupler;
        /// <summary> Vcc configuration parameter manager </summary>
        private CVcc m_Vcc;
        /// <summary> Frequency configuration parameter manager </summary>
        private CFrequency m_frequency;
        /// <summary> Pull up resistor on C7 config parameter manager </summary>
        private CPuResistor m_PuResC7;
        /// <summary> Default Standard parameter manager </summary>
        private CStandardConfig m_standardConfig;
        /// <summary> Vil/Vih configuration parameter manager </summary>
        private CVilVih m_VilVih;

        /// <summary> Pin list definition C1 </summary>
        private EConfigInterface[] m_C1 = new EConfigInterface[] { EConfigInterface.PinC1 };
        /// <summary> Pin list definition C3 </summary>
        private EConfigInterface[] m_C3 = new EConfigInterface[] { EConfigInterface.PinC3 };
        /// <summary> Pin list definition C6 </summary>
        private EConfigInterface[] m_C6 = new EConfigInterface[] { EConfigInterface.PinC6 };
        /// <summary> Pin list definition C7 </summary>
        private EConfigInterface[] m_C7 = new EConfigInterface[] { EConfigInterface.PinC7 };
        /// <summary> Pin list definition C6,C7 </summary>
        private EConfigInterface[] m_C6C7 = new EConfigInterface[] { EConfigInterface.PinC6, EConfigInterface.PinC7 };
        /// <summary> Pin list definition C3,C6,C7 </summary>
        private EConfigInterface[] m_C3C6C7 = new EConfigInterface[] { EConfigInterface.PinC3, EConfigInterface.PinC6, EConfigInterface.PinC7 };
       
        #endregion

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="coupler">  coupler main object </param>
        internal CMT2PhysicalParamsContact(ICoupler coupler)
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
        /// Vil/Vih Physical param  
        /// </summary>
        public CVilVih VilVih
        {
            get
            {
                if (m_VilVih == null)
                {
                    List<CParameterValue> parameterValues = new List<CParameterValue>();

                    CUnitVoltage voltageUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    // Defaults are given as a percentage of Vcc: 20 for Vil and 70 for Vih; with
                    // the 5 V Vcc default these come to 1000 mV and 3500 mV, matching VIL_DEFAULT
                    // and VIH_DEFAULT.
                    parameterValues.Add(new CParameterValue(VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT,
                        CResources.EPP_Vil, voltageUnit, 20));
                    parameterValues.Add(new CParameterValue(VIH_MAXI, VIH_MINI, VIH_STEP, VIH_DEFAULT,
                        CResources.EPP_Vih, voltageUnit, 70));


                    // Vil/Vih applies only to C7 on this model, unlike Vol/Voh, which covers all
                    // the signal pins on the other model.
                    m_VilVih = new CVilVih(m_coupler, parameterValues, m_C7);
                }

                // Visible is set to false on every read, not only on creation, so any change made
                // to it elsewhere is undone the next time the property is read.
                m_VilVih.Visible = false;
                return m_VilVih;
            }
        }


        /// <summary>
        /// Get pull-up resistor values on C7
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            // C7 has no "None" entry here, so a pull-up is always selected; PU_RES_C7_DEFAULT
            // 20000 matches the "20 kΩ" entry.
            var dicto = new CExtendedDictionary<string, int>
            {
                {"5 kΩ", 5000},
                {"20 kΩ", 20000}
            };
            return dicto;
        }

        /// <summary>
        /// Get default standard values
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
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
