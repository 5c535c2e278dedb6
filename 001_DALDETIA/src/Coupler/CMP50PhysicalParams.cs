/*
 * Supplies another coupler model's contact-interface parameters with a lazily cached pattern:
 * ranged supply and frequency objects, a C7 pull-up choice and a standard choice. Getters create
 * each object once and hand back the cached instance afterwards. Each is built from constants or a
 * label-to-value table, the target pin array and the coupler stored by the constructor.
 */
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    class CMP50PhysicalParams : CContactPhysicalParams
    {
        #region constructor
        internal CMP50PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }
        #endregion
        #region attribute
        /// <summary>
        /// The range 1000 to 7500 in steps of 10 gives 650 steps; the default 5000 is 400 steps
        /// above the minimum.
        /// </summary>
        private const int VCC_MAXI = 7500;
        private const int VCC_MINI = 1000;
        private const int VCC_STEP = 10;
        private const int VCC_DEFAULT = 5000;

        /// <summary>
        /// The range 1000000 to 10000000 in steps of 100000 gives 90 steps; the default 5000000 is
        /// 40 steps above the minimum.
        /// </summary>
        private const int FREQ_MAXI = 10000000;
        private const int FREQ_MINI = 1000000;
        private const int FREQ_STEP = 100000;
        private const int FREQ_DEFAULT = 5000000;

        private const int PU_RES_C7_DEFAULT = 20000;
        private const int STANDARD_DEFAULT = 0;


        private ICoupler m_coupler;
        private CVcc m_Vcc;
        private CFrequency m_frequency;
        private CPuResistor m_PuResC7;

        /// <summary>
        /// Intern values
        /// </summary>
        private EConfigInterface[] m_C1 = new EConfigInterface[] { EConfigInterface.PinC1 };
        private EConfigInterface[] m_C3 = new EConfigInterface[] { EConfigInterface.PinC3 };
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
        /// Get the default standard parameter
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
        /// This is the backing store for DefaultStandard, declared as an auto-property rather than
        /// a field. It starts null, so the getter's null test still triggers creation on first
        /// read.
        /// </summary>
        private CStandardConfig m_standardConfig { get; set; }

        /// <summary>
        /// Get the pull up resistor
        /// </summary>
        public CPuResistor PuResistorC7
        {
            get {
                if (m_PuResC7 == null) { m_PuResC7 = new CPuResistor(m_coupler, GetPullUpResistorC7(), PU_RES_C7_DEFAULT, m_C7); }
                return m_PuResC7; 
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
            // Entry values reuse other constants: "5 kOhms" reads VCC_DEFAULT (5000) and "None"
            // reads FREQ_MINI (1000000), so editing either constant also changes this table. "20
            // kOhms" reads PU_RES_C7_DEFAULT, keeping the default in the list.
            result.Add("5 kOhms", VCC_DEFAULT);
            result.Add("20 kOhms", PU_RES_C7_DEFAULT);
            result.Add("None", FREQ_MINI);
            return result;
        }

        /// <summary>
        /// Return the standard available
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            var result = new CExtendedDictionary<string, int>();
            // STANDARD_DEFAULT, 0, is the value of the "ISO" entry.
            result.Add("ISO", 0);
            result.Add("EMV", 1);
            result.Add("GSM", 2);
            return result;
        }

        #endregion
    }
}
