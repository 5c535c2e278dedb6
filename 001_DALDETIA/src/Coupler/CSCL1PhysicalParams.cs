/*
 * Exposes a coupler's contactless physical parameters: a communication-channel choice from a fixed
 * name-to-value map, and modulation amplitude and angle as integer ranges. Each is built on its
 * first read and then returned from a cache field. All three receive the coupler given to the
 * constructor and the same single-entry antenna interface set, and none depends on the coupler's
 * state at read time.
 */
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Config.PhysicalParameter.ContactLess;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    class CSCL1PhysicalParams : CContactLessPhysicalParams
    {
        /// <summary>
        /// The angle range runs from 0 to 360 inclusive in steps of 1, which gives 361 positions,
        /// with default 0.
        /// </summary>
        const int MODULATION_ANGLE_MAXI = 360;
        const int MODULATION_ANGLE_MINI = 0;
        const int MODULATION_ANGLE_DEFAULT = 0;
        const int MODULATION_ANGLE_STEP = 1;

        const int MODULATION_AMPLITUDE_MAXI = 400;
        const int MODULATION_AMPLITUDE_MINI = 0;
        const int MODULATION_AMPLITUDE_DEFAULT = 0;
        const int MODULATION_AMPLITUDE_STEP = 1;

        const int SENSITIVITY_THRESHOLD_MAXI = 100;
        const int SENSITIVITY_THRESHOLD_MINI = 0;
        const int SENSITIVITY_THRESHOLD_DEFAULT = 50;
        const int SENSITIVITY_THRESHOLD_STEP = 1;

        /// <summary>
        /// Equals the value that GetCommunicationChannelValues gives to "Spy Only".
        /// </summary>
        const int COMMUNICATION_CHANNEL_DEFAULT = 1;

        private CCommunicationChannel m_CommunicationChannel;
        
        private CModulationAmplitude m_modulationAmplitude;

        private CModulationAngle m_modulationAngle;

        ICoupler m_coupler;

        /// <summary>
        /// One array shared by all three settings, so each of them applies to the antenna
        /// interface.
        /// </summary>
        EConfigInterface[] m_GeneralConfig = new EConfigInterface[] { EConfigInterface.Antenna };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="coupler">Coupler</param>
        internal CSCL1PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        public CCommunicationChannel CommunicationChannel
        {
            get
            {
                if (m_CommunicationChannel == null)
                {
                    // The value map is only built here, once, because the result is cached.
                    m_CommunicationChannel = new CCommunicationChannel(m_coupler, GetCommunicationChannelValues(), COMMUNICATION_CHANNEL_DEFAULT, m_GeneralConfig);
                }
                return m_CommunicationChannel;
            }
        }

        public CModulationAmplitude Amplitude
        {
            get
            {
                if (m_modulationAmplitude == null)
                {
                    // Arguments go as maximum, minimum, step, default: 0 to 400 in steps of 1,
                    // default 0.
                    m_modulationAmplitude = new CModulationAmplitude(m_coupler, MODULATION_AMPLITUDE_MAXI, MODULATION_AMPLITUDE_MINI, MODULATION_AMPLITUDE_STEP, MODULATION_AMPLITUDE_DEFAULT, m_GeneralConfig);
                }
                return m_modulationAmplitude;
            }
        }

        public CModulationAngle Angle
        {
            get
            {
                if (m_modulationAngle == null)
                {
                    m_modulationAngle = new CModulationAngle(m_coupler, MODULATION_ANGLE_MAXI, MODULATION_ANGLE_MINI, MODULATION_ANGLE_STEP, MODULATION_ANGLE_DEFAULT, m_GeneralConfig);
                }
                return m_modulationAngle;
            }
        }

        #region Methods

        /// <summary>
        /// The values are 1, 2 and 4 rather than consecutive, so they cannot be taken as positions
        /// in the map.
        /// </summary>
        private CExtendedDictionary<string, int> GetCommunicationChannelValues()
        {
            CExtendedDictionary<string, int> m_Return = new CExtendedDictionary<string, int>();

            m_Return.Add("Spy Only", 1);
            m_Return.Add("Spy and Simulation ISO/FeliCa", 2);
            m_Return.Add("Spy and Simulation Vicinity", 4);

            return m_Return;
        }

        #endregion
    }
}
