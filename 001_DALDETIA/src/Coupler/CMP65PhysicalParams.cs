/*
 * Supplies the contact-interface and SWP parameters of another coupler model with the same lazy
 * pattern. Supply and standard are on C1, frequency on C3, the pull-up on C7, and the SWP
 * threshold, output-voltage and baud-rate objects share the C6 pin array. Each getter creates its
 * object once and returns the cached instance afterwards. It builds the object from constants or a
 * table builder, the pin array and the stored coupler.
 */
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    class CMP65PhysicalParams : CContactPhysicalParams
    {
        #region constructor
        internal CMP65PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }
        #endregion
        #region attribute
        /// <summary>
        /// The range 0 to 6000 in steps of 5 gives 1200 steps; the default 5000 is step 1000.
        /// </summary>
        private const int VCC_MAXI = 6000;
        private const int VCC_MINI = 0;
        private const int VCC_STEP = 5;
        private const int VCC_DEFAULT = 5000;

        /// <summary>
        /// The range 1000000 to 10000000 in steps of 10000 gives 900 steps; the default 5000000 is
        /// 400 steps above the minimum.
        /// </summary>
        private const int FREQ_MAXI = 10000000;
        private const int FREQ_MINI = 1000000;
        private const int FREQ_STEP = 10000;
        private const int FREQ_DEFAULT = 5000000;

        /// <summary>
        /// This is the threshold range for CSwpTreshold; the default 300000 lies within 1 to
        /// 1100000.
        /// </summary>
        private const int SWP_CURRENT_MAXI = 1100000;
        private const int SWP_CURRENT_MINI = 1;
        private const int SWP_STEP = 10;
        private const int SWP_CURRENT_DEFAULT = 300000;

        /// <summary>
        /// The value here is 22000, matching the "22 kΩ" entry of GetPullUpResistorC7. That entry
        /// reads this constant, so the default stays one of the listed values.
        /// </summary>
        private const int PU_RES_C7_DEFAULT = 22000;
        private const int STANDARD_DEFAULT = 0;


        private ICoupler m_coupler;
        private CVcc m_Vcc;
        private CFrequency m_frequency;
        private CPuResistor m_PuResC7;
        private CSwpTreshold m_swpTreshold;
        private CSwpBaudrate m_swpBaudrate;
        private CSwpoutputVoltage m_outputVoltage;
        private CStandardConfig m_standardConfig;

        /// <summary>
        /// Intern values
        /// </summary>
        private EConfigInterface[] m_C1 = new EConfigInterface[] { EConfigInterface.PinC1 };
        private EConfigInterface[] m_C3 = new EConfigInterface[] { EConfigInterface.PinC3 };
        private EConfigInterface[] m_C6 = new EConfigInterface[] { EConfigInterface.PinC6 };
        private EConfigInterface[] m_C7 = new EConfigInterface[] { EConfigInterface.PinC7 };
        #endregion
        #region accessor
        /// <summary>
        /// Get the Vcc
        /// </summary>
        public CVcc Vcc
        {
            get
            {
                // The object is built on first read and cached, so any state it keeps lasts for
                // this instance's life.
                if (m_Vcc == null) { m_Vcc = new CVcc(m_coupler, VCC_MAXI, VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1); }
                return m_Vcc;
            }
        }

        /// <summary>
        /// Get the frequence
        /// </summary>
        public CFrequency Frequency
        {
            get
            {
                if (m_frequency == null) { m_frequency = new CFrequency(m_coupler, FREQ_MAXI, FREQ_MINI, FREQ_STEP, FREQ_DEFAULT, m_C3); }
                return m_frequency;
            }
        }

        /// <summary>
        /// Get the default standard configuration
        /// </summary>
        public CStandardConfig DefaultStandard
        {
            get
            {
                if (m_standardConfig == null) { m_standardConfig = new CStandardConfig(m_coupler, GetStandardConfigValues(), STANDARD_DEFAULT, m_C1); }
                return m_standardConfig;
            }
        }

        /// <summary>
        /// Get the pull up resistor
        /// </summary>
        public CPuResistor PuResistorC7
        {
            get
            {
                if (m_PuResC7 == null) { m_PuResC7 = new CPuResistor(m_coupler, GetPullUpResistorC7(), PU_RES_C7_DEFAULT, m_C7); }
                return m_PuResC7;
            }
        }

        public CSwpTreshold SwpTreshold
        {
            get
            {
                if (m_swpTreshold == null) { m_swpTreshold = new CSwpTreshold(m_coupler, SWP_CURRENT_MAXI, SWP_CURRENT_MINI, SWP_STEP, SWP_CURRENT_DEFAULT, m_C6); }
                return m_swpTreshold;
            }
        }

        public CSwpoutputVoltage SwpOutputVoltage
        {
            get
            {
                // The default is STANDARD_DEFAULT, 0, which is the value of the "1.8V" entry of
                // GetVc6VoltageModeValues.
                if (m_outputVoltage == null) { m_outputVoltage = new CSwpoutputVoltage(m_coupler, GetVc6VoltageModeValues(), STANDARD_DEFAULT, m_C6); }
                return m_outputVoltage;
            }
        }

        public CSwpBaudrate SwpBaudrate
        {
            get
            {
                // The literal 1 passed as default is the value of the "212 kbits/s" entry; this
                // table has no "Default" label.
                if (m_swpBaudrate == null) { m_swpBaudrate = new CSwpBaudrate(m_coupler, GetSwpBaudrateValues(), 1, m_C6); }
                return m_swpBaudrate;
            }
        }
        #endregion
        #region method
        /// <summary>
        /// Return the pull up resistors available on the C7
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            var result = new CExtendedDictionary<string, int>();
            // "5 kΩ" reads VCC_DEFAULT (5000) and "None" reads FREQ_MINI (1000000), so changing
            // either constant changes this table too.
            result.Add("5 kΩ", VCC_DEFAULT);
            result.Add("22 kΩ", PU_RES_C7_DEFAULT);
            result.Add("None", FREQ_MINI);
            return result;
        }

        /// <summary>
        /// Return the available swp Baudrates
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetSwpBaudrateValues()
        {
            var result = new CExtendedDictionary<string, int>();
            // Values 1 to 4 rise with the listed rate; 1 is the default passed by SwpBaudrate.
            result.Add("212 kbits/s", 1);
            result.Add("424 kbits/s", 2);
            result.Add("848 kbits/s", 3);
            result.Add("1696 kbits/s", 4);
            return result;
        }
        
        /// <summary>
        /// Return the swp Power mode availables
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetVc6VoltageModeValues()
        {
            var result = new CExtendedDictionary<string, int>();
            result.Add("1.8V", 0);
            result.Add("Vcc", 1);
            return result;
        }

        /// <summary>
        /// Return the Standard available in the coupler
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            var result = new CExtendedDictionary<string, int>();
            // STANDARD_DEFAULT, 0, is the value of "ISO".
            result.Add("ISO", 0);
            result.Add("EMV", 1);
            result.Add("GSM", 2);
            return result;
        }
        #endregion
    }
}
