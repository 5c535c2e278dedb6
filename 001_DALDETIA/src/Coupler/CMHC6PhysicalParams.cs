/*
 * Describes one coupler model's contact-interface parameters as configuration objects: a ranged
 * supply setting on C1, a ranged frequency on C3, a C7 pull-up choice and a standard choice on C1.
 * Each getter builds its object on first read and returns that same instance on later reads. It
 * builds the object from class constants or a label-to-value table, plus the target pin array and
 * the stored coupler.
 */
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    class CMHC6PhysicalParams : CContactPhysicalParams
    {
        #region constructor
        internal CMHC6PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }
        #endregion
        #region attribute
        /// <summary>
        /// The range 0 to 6000 in steps of 5 gives 1200 steps; the default 5000 lies on that grid
        /// at step 1000.
        /// </summary>
        private const int VCC_MAXI = 6000;
        private const int VCC_MINI = 0;
        private const int VCC_STEP = 5;
        private const int VCC_DEFAULT = 5000;

        /// <summary>
        /// The range 10000 to 10000000 in steps of 10000 gives 999 steps; the default 5000000 sits
        /// 499 steps above the minimum.
        /// </summary>
        private const int FREQ_MAXI = 10000000;
        private const int FREQ_MINI = 10000;
        private const int FREQ_STEP = 10000;
        private const int FREQ_DEFAULT = 5000000;

        /// <summary>
        /// Equals the "20 kOhms" entry of GetPullUpResistorC7, which reads this constant, so the
        /// default stays one of the listed values.
        /// </summary>
        private const int PU_RES_C7_DEFAULT = 20000;
        /// <summary>
        /// This is the value of the "ISO" entry in GetStandardConfigValues.
        /// </summary>
        private const int STANDARD_DEFAULT = 0;


        private ICoupler m_coupler;
        private CVcc m_Vcc;
        private CFrequency m_frequency;
        private CPuResistor m_PuResC7;
        private CStandardConfig m_standardConfig;

        /// <summary>
        /// Intern values
        /// </summary>
        private EConfigInterface[] m_C1 = new EConfigInterface[] { EConfigInterface.PinC1 };
        /// <summary>
        /// m_C1 above is passed to both Vcc and DefaultStandard, so those two objects share one
        /// array instance.
        /// </summary>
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
                // The object is created on first read and cached, so any state it keeps lasts as
                // long as this instance.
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

        public CStandardConfig DefaultStandard
        {
            get
            {
                if (m_standardConfig == null) { m_standardConfig = new CStandardConfig(m_coupler, GetStandardConfigValues(), STANDARD_DEFAULT, m_C1); }
                return m_standardConfig;
            }
        }

        public CPuResistor PuResistorC7
        {
            get
            {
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
            result.Add("3.9 kOhms", 3900);
            result.Add("6.8 kOhms", 6800);
            result.Add("10 kOhms", 10000);
            result.Add("20 kOhms",PU_RES_C7_DEFAULT);
            result.Add("None", 1000000);
            return result;
        }
        /// <summary>
        /// Return the standard available
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            var result = new CExtendedDictionary<string, int>();
            result.Add("ISO", 0);
            result.Add("EMV", 1);
            result.Add("GSM", 2);
            return result;
        }
        #endregion
    }
}
