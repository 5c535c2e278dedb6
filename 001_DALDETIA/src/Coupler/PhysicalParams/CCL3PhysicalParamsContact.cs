using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Config;
using DALDETIA.Tools;
namespace DALDETIA.Coupler.PhysicalParams
{
    /// <summary>
    /// Reduced contact parameters: only Vcc (up to 6000 mV) and the default standard, both keyed on
    /// C1.
    /// </summary>
    internal class CCL3PhysicalParamsContact : CContactPhysicalParams
    {
        #region Constants
        #region Vcc constants

        // Maximum Vcc : 6000 mV.
        private const int VCC_MAXI = 6000;
        // Minimum Vcc : 0 mV.
        private const int VCC_MINI = 0;
        // Delta Vcc  : 5 mV
        private const int VCC_STEP = 5;
        // Default Vcc : 5000 mV.
        private const int VCC_DEFAULT = 5000;
        #endregion

        #region Standard constant
        // Iso ( 0 ) | Emv ( 1) | Gsm ( 2)
        private const int STANDARD_DEFAULT = 0;
        #endregion
        #endregion

        #region Attributes
        /// <summary>
        /// Gives the coupler used for the communication.
        /// </summary>
        private ICoupler m_coupler;

        /// <summary>
        /// Gives the Vcc parameter.
        /// </summary>
        private CVcc m_Vcc;

        /// <summary>
        /// Gives the specifics for Standard config.
        /// </summary>
        private CStandardConfig m_standardConfig;
        #endregion

        #region SupportedInterfaces

        private EConfigInterface[] m_C1 = new[] { EConfigInterface.PinC1 };

        private EConfigInterface[] m_C3 = new EConfigInterface[] { EConfigInterface.PinC3 };

        /// <summary>
        /// C3 and C7 are declared here but not used by any property in this class.
        /// </summary>
        private EConfigInterface[] m_C7 = new EConfigInterface[] { EConfigInterface.PinC7 };
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Main creator of the CCL3PhysicalParamsContact class
        /// </summary>
        /// <param name="coupler">The communication used to communicate with the reader.</param>
        internal CCL3PhysicalParamsContact(ICoupler coupler)
            : base()
        {
            // Both lazy properties build their objects with this coupler.
            m_coupler = coupler;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gives the possiblity to manage VCC configuration.
        /// </summary>
        public CVcc Vcc
        {
            get
            {
                // Built on the first read and reused afterwards; two threads reading it for the
                // first time at once could each create one.
                if (m_Vcc == null)
                {
                    m_Vcc = new CVcc(m_coupler, VCC_MAXI, VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1);
                }

                return m_Vcc;
            }
        }

        /// <summary>
        /// Uses C1 like Vcc, with ISO (0) as the default.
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

        #endregion
        #region Private Methods

        /// <summary>
        /// A new dictionary is built on every call, and the values must include STANDARD_DEFAULT.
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
