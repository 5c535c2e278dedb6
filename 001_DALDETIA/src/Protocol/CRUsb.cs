using DALDETIA.Coupler;

namespace DALDETIA.Protocol
{
    using DALDETIA.Config;
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration;
    using DALDETIA.SmartCard.P7816_3;
    using DALDETIA.SmartCard.P7816_4;

    /// <summary>
    /// This class is a Remote USB action container.
    /// </summary>
    public class CRUsb : IRUsb
    {

        #region Protected Members

        private const uint DEFAULT_CONFIG_PARAM = 3;
        private const uint DEFAULT_INTERFACE_PARAM = 4;
        private const uint INTERFACE_IN_OPERATION = 6;
        private const uint ACTIVATION_DELAY = 7;
        private const uint HZ_STATE_ON_ACTIVATION = 9;

        private CComUsb m_comUsb;

        private CAtr m_atr;

        #endregion


        #region Constructors and destructor

        /// <summary>
        /// Public constructor from a coupler instance
        /// </summary>
        /// <param name="attachedCoupler">Coupler instance</param>
        internal CRUsb(ICoupler attachedCoupler)
        {
            // The coupler passed in must also implement ICouplerInternal; the cast result is not
            // checked, so any other coupler fails with a null reference inside GetComUsb.
            m_comUsb = GetComUsb(attachedCoupler);
        }

        /// <summary>
        /// Get the CComUsb instance.
        /// </summary>
        /// <param name="coupler">ICoupler</param>
        /// <returns>CComUsb instance</returns>
        private CComUsb GetComUsb(ICoupler coupler)
        {
            ICouplerInternal couplerInternal = coupler as ICouplerInternal;
            return new CComUsb(couplerInternal.Communicator, coupler.CouplerNumber);
        }
        #endregion

        #region Public properties management

        /// <summary>
        /// Get the card ATR when USB is activated
        /// </summary>
        public CAtr Atr
        {
            // Stays null until Activate has run, and keeps the answer-to-reset of the last
            // activation even after Deactivate.
            get { return m_atr; }
        }


        /// <summary>
        /// Get or set the config  of card ISO Driver
        /// </summary>
        public uint DefaultConfig
        {
            // Each protocol property reads and writes the driver directly by parameter index, so
            // every get and set is a round trip to the hardware.
            get { return m_comUsb.GetProtocolParameters(DEFAULT_CONFIG_PARAM); }

            set { m_comUsb.ChangeProtocolParameters(DEFAULT_CONFIG_PARAM, value); }
        }

        /// <summary>
        /// Get or set hte interface of card ISO Driver 
        /// </summary>
        public uint DefaultInterface
        {
            get { return m_comUsb.GetProtocolParameters(DEFAULT_INTERFACE_PARAM); }

            set { m_comUsb.ChangeProtocolParameters(DEFAULT_INTERFACE_PARAM, value); }
        }

        /// <summary>
        /// Get or set the state of card ISO Driver pin on CMM activation 
        /// </summary>
        public uint HzStateOnActivation
        {
            get { return m_comUsb.GetProtocolParameters(HZ_STATE_ON_ACTIVATION); }

            set { m_comUsb.ChangeProtocolParameters(HZ_STATE_ON_ACTIVATION, value); }
        }

        /// <summary>
        /// Get or set the state of card ISO Driver alternate interface 
        /// </summary>
        public uint DefaultAltInterface
        {
            get { return m_comUsb.GetProtocolParameters(INTERFACE_IN_OPERATION); }

            set { m_comUsb.ChangeProtocolParameters(INTERFACE_IN_OPERATION, value); }
        }

        /// <summary>
        /// Get or set the delay for activation 
        /// </summary>
        public uint ActivationDelay
        {
            get { return m_comUsb.GetProtocolParameters(ACTIVATION_DELAY); }

            set { m_comUsb.ChangeProtocolParameters(ACTIVATION_DELAY, value); }
        }
        #endregion


        #region Methods


        /// <summary>
        /// Open communication with USB driver
        /// </summary>
        public void Open()
        {
            m_comUsb.Open();
        }

        /// <summary>
        /// Close communication with USB driver
        /// </summary>
        public void Close()
        {
            m_comUsb.Close();
        }

        /// <summary>
        /// Activate USB_IO
        /// </summary>
        public void Activate()
        {
            // Powers the card on and stores its answer-to-reset; call Open first so the USB
            // channel exists.
            m_atr = new CAtr(m_comUsb.UsbOnCmm());
        }

        /// <summary>
        /// Dectivate USB_IO
        /// </summary>
        public void Deactivate()
        {
            m_comUsb.UsbOffCmm();
        }

        /// <summary>
        /// Set the USB suspend state
        /// </summary>
        /// <param name="state">suspend state</param>
        public void UsbSuspend(EState state)
        {
            m_comUsb.UsbSuspend(state);
        }

        /// <summary>
        /// Send a command to card using USB protocol T=2
        /// </summary>
        /// <param name="frame">frame to be sent to card</param>
        /// <returns></returns>
        public CRApdu SendFrame(CCApdu frame)
        {
            // Returns null when the driver gives back no data, so callers must check the reply
            // before using it.
            CRApdu reply = null;

            if (frame == null)
            {
                // A null frame is rejected before anything reaches the USB driver.
                throw new MPModel.Exceptions.CMPException(MPModel.Enums.EErrorCode.InvalidParameter, "CRUsb", "CRApdu SendFrame(CCApdu)", null);
            }

            // Every APDU field goes to the driver as it is, including the NoLc and NoLe flags that
            // leave out the length bytes.
            byte[] data = m_comUsb.UsbSendApdu(frame.Cla, frame.Ins, frame.P1, frame.P2, frame.Lc, frame.Command, frame.Ne, frame.NoLc, frame.NoLe);

            if (data != null)
            {
                reply = new CRApdu();
                // The raw reply bytes are written from offset zero, so the whole answer, status
                // word included, lands in the reply APDU.
                reply.WriteData(0, data, data.Length);
            }

            return reply;
        }

        #endregion

    }
}
