/*
 * Supplies the contact-interface parameters of a coupler model that also exposes SWP settings.
 * These are a ranged supply (C1), a ranged frequency (C3), a C7 pull-up choice, a standard choice
 * (C1), a ranged SWP threshold, an SWP baud-rate choice and an SWP output-voltage choice, the last
 * three all on C6. Each getter lazily creates its object and returns the cached instance on later
 * reads. It builds the object from constants or a table builder below, the matching pin array and
 * the stored coupler.
 */
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    class CMP60PhysicalParams : CContactPhysicalParams
    {
        #region constructor
        internal CMP60PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }
        #endregion
        #region attribute
        /// <summary>
        /// The range 0 to 6000 in steps of 5 gives 1200 steps, with the default 5000 at step 1000.
        /// </summary>
        private const int VCC_MAXI = 6000;
        private const int VCC_MINI = 0;
        private const int VCC_STEP = 5;
        private const int VCC_DEFAULT = 5000;

        /// <summary>
        /// The range 1000000 to 20000000 in steps of 10000 gives 1900 steps; the default 5000000 is
        /// 400 steps above the minimum.
        /// </summary>
        private const int FREQ_MAXI = 20000000;
        private const int FREQ_MINI = 1000000;
        private const int FREQ_STEP = 10000;
        private const int FREQ_DEFAULT = 5000000;

        /// <summary>
        /// This is the threshold range handed to CSwpTreshold; the default 300000 lies inside 1 to
        /// 1100000.
        /// </summary>
        private const int SWP_CURRENT_MAXI = 1100000;
        private const int SWP_CURRENT_MINI = 1;
        private const int SWP_STEP = 10;
        private const int SWP_CURRENT_DEFAULT = 300000;

        /// <summary>
        /// The range 1 to 4 matches the values in GetSwpBaudrateValues. The default 1 is the value
        /// shared by its "Default" and "212 kbits/s" entries.
        /// </summary>
        private const int SWP_BAUDRATE_MAXI = 4;
        private const int SWP_BAUDRATE_MINI = 1;
        private const int SWP_BAUDRATE_STEP = 1;
        private const int SWP_BAUDRATE_DEFAULT = 1;

        private const int PU_RES_C7_DEFAULT = 20000;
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
        private EConfigInterface[] m_C4 = new EConfigInterface[] { EConfigInterface.PinC4 };
        /// <summary>
        /// m_C6 is handed to SwpTreshold, SwpBaudrate and SwpOutputVoltage, so those three objects
        /// hold the same array instance. m_C1 is likewise shared by Vcc and DefaultStandard.
        /// </summary>
        private EConfigInterface[] m_C6 = new EConfigInterface[] { EConfigInterface.PinC6 };
        private EConfigInterface[] m_C7 = new EConfigInterface[] { EConfigInterface.PinC7 };
        private EConfigInterface[] m_C8 = new EConfigInterface[] { EConfigInterface.PinC8 };
        #endregion
        #region accessor
        /// <summary>
        /// Get the Vcc
        /// </summary>
        public CVcc Vcc
        {
            get
            {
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
        /// Get the default standard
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

        /// <summary>
        /// Get the swp Treshold
        /// </summary>
        public CSwpTreshold SwpTreshold
        {
            get
            {
                // Like the other getters, this creates its object once on first read; later reads
                // return the same object.
                if (m_swpTreshold == null) { m_swpTreshold = new CSwpTreshold(m_coupler, SWP_CURRENT_MAXI, SWP_CURRENT_MINI, SWP_STEP, SWP_CURRENT_DEFAULT, m_C6); }
                return m_swpTreshold; 
            }
        }

        /// <summary>
        /// Get the swp Baudrate
        /// </summary>
        public CSwpBaudrate SwpBaudrate
        {
            get
            {
                if (m_swpBaudrate == null) { m_swpBaudrate = new CSwpBaudrate(m_coupler, GetSwpBaudrateValues(), SWP_BAUDRATE_DEFAULT, m_C6); }
                return m_swpBaudrate;
            }
        }
        /// <summary>
        /// Get the swp Power mode
        /// </summary>
        public CSwpoutputVoltage SwpOutputVoltage
        {
            get
            {
                // The default passed is STANDARD_DEFAULT, 0, which is the "1.8V" entry of
                // GetVc6VoltageModeValues. Changing STANDARD_DEFAULT therefore also moves this
                // default.
                if (m_outputVoltage == null) { m_outputVoltage = new CSwpoutputVoltage(m_coupler, GetVc6VoltageModeValues(), STANDARD_DEFAULT, m_C6); }
                return m_outputVoltage;
            }
        }
        #endregion
        #region method
        /// <summary>
        /// Return the pull up value available on the C4, C6, C8
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC4C6C8()
        {
            // "20 kΩ" reads PU_RES_C7_DEFAULT (20000) and "None" reads FREQ_MINI (1000000), so
            // these values follow those constants.
            var result = new CExtendedDictionary<string, int>();
            result.Add("20 kΩ", PU_RES_C7_DEFAULT);
            result.Add("None", FREQ_MINI);
            return result;
        }

        /// <summary>
        /// Return the pull up resistors available on the C7
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            // Entry values reuse other constants, so editing those constants changes this table.
            // "5 kΩ" reads VCC_DEFAULT (5000), "20 kΩ" reads PU_RES_C7_DEFAULT (20000) and "None"
            // reads FREQ_MINI (1000000).
            var result = new CExtendedDictionary<string, int>();
            result.Add("5 kΩ", VCC_DEFAULT);
            result.Add("20 kΩ", PU_RES_C7_DEFAULT);
            result.Add("None", FREQ_MINI);
            return result;
        }

        /// <summary>
        /// Return the pull up voltage modes for VC4, VC6 and VC8
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpVoltageModeValues()
        {
            var result = new CExtendedDictionary<string, int>();
            // The "Vdd" value comes from STANDARD_DEFAULT, so it is 0 while that constant is 0.
            result.Add("Vcc", 1);
            result.Add("Vdd", STANDARD_DEFAULT);
            return result;
        }

        /// <summary>
        /// Return the available swp Baudrates
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetSwpBaudrateValues()
        {
            var result = new CExtendedDictionary<string, int>();
            // Both "Default" and "212 kbits/s" carry value 1, the same value SwpBaudrate passes as
            // SWP_BAUDRATE_DEFAULT.
            result.Add("Default",1);            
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
            // 0, the "ISO" entry, is the value passed as STANDARD_DEFAULT by DefaultStandard.
            result.Add("ISO", 0);
            result.Add("EMV", 1);
            result.Add("GSM", 2);            
            return result;
        }
        #endregion
    }
}
