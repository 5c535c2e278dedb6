/*
 * Holds the settings for an ISO 7816-3 card simulation: cold and warm ATR bytes, a parity error
 * mode and a retry count. These sit on top of the event list kept by the base class, with a shared
 * Default built from constant values.
 */
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.HLSimulator.Deprecated
{
    public class CHL7816_3SimParameter : CHLSimParameter
    {
        private byte[] m_WarmATR;
        private byte[] m_ColdATR;
        private CParityErrorMode m_parityErrorMode;
        private byte m_TransmissionRetries;

        /// <summary>
        /// Arrays are stored by reference and nothing is checked, so null or empty ATRs pass
        /// straight through.
        /// </summary>
        public CHL7816_3SimParameter(byte[] coldATR, byte[] warmATR, CSimEvent[] events, CParityErrorMode errMode, byte retries)
            : base(events)
        {
            this.m_ColdATR = coldATR;
            this.m_WarmATR = warmATR;
            this.m_parityErrorMode = errMode;
            this.m_TransmissionRetries = retries;
        }

        public byte[] WarmATR
        {
          get { return m_WarmATR; }
          set { m_WarmATR = value; }
        }

        public byte[] ColdATR
        {
          get { return m_ColdATR; }
          set { m_ColdATR = value; }
        }

        public CParityErrorMode ParityErrorMode
        {
            get { return m_parityErrorMode; }
            set { m_parityErrorMode = value; }
        }

        public byte Retries
        {
            get { return m_TransmissionRetries; }
            set { m_TransmissionRetries = value; }
        }

        private static readonly byte[] DEFAULT_WARM_ATR = new byte[] { 0x3B, 0x00 };
        private static readonly byte[] DEFAULT_COLD_ATR = new byte[] { 0x3B, 0x00 };

        private static readonly CParityErrorMode DEFAULT_ERROR_MODE = CParityErrorMode.ERRMODE_ON;
 
        private static readonly byte DEFAULT_RETRY = 3;

        private static readonly CSimEvent[] DEFAULT_EVENTS = new[]{
            CSimEvent.SIM_EVT_ISO_POWER_OFF,
            CSimEvent.SIM_EVT_ISO_ATR_SENT,
            CSimEvent.SIM_EVT_ISO_APDU_RECEIVED,
            CSimEvent.SIM_EVT_ISO_RAPDU_SENT,
            CSimEvent.SIM_EVT_ISO_ACK_REQUEST,
            CSimEvent.SIM_EVT_ISO_APDU_HEADER_RECEIVED,
            CSimEvent.SIM_EVT_ISO_PPS_REQUEST
        };
        /// <summary>
        /// Static initializers run in textual order, so this line must stay below the DEFAULT_
        /// fields, or it would receive their default values instead. It is one shared instance
        /// whose ATR properties return the DEFAULT_ arrays themselves, so changes made through it
        /// reach every user of Default.
        /// </summary>
        public static CHL7816_3SimParameter Default = new CHL7816_3SimParameter(DEFAULT_COLD_ATR, DEFAULT_WARM_ATR, DEFAULT_EVENTS, DEFAULT_ERROR_MODE, DEFAULT_RETRY);

    }
}
