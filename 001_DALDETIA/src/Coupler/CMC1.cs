/*
 * Models the MC1 contact coupler and describes what it can do. It offers five groups of helper
 * objects: protocol, config, scope, test and connect. Each group is built the first time its
 * property is read, using the channels from the CCoupler base (ComIso, ComConfig, ComTest,
 * ComCouplerCommon), and the same instance is returned on every later read. Inside the protocol
 * group, each protocol handler is also built only when first read, so a handler that is never used
 * is never constructed. The class also reports fixed capabilities: four protocols, a table of
 * allowed states per pin built once, plugin flags, and spy events that are all accepted.
 */
using System.Collections.Generic;

using MPModel.Interfaces;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.SmartCard;
using DALDETIA.Test.Shmoo;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Proxy class to manipulate the MC1 coupler
    /// </summary>
    public class CMC1 : CCoupler, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        /// <summary>
        /// Name of the coupler
        /// </summary>
        public const string NAME = "MC1";

        /// <summary>
        /// Cached group for ProtocolInterfaces; it stays null until that property is first read.
        /// The four fields below work the same way for their own properties.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;

        /// <summary>
        /// Built on the first read of PinStateAvailable and kept for the coupler's lifetime.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;


        /// <summary>
        /// Starts empty and nothing in this class adds to it. AvailableLicenses returns this same
        /// list instance, so an entry added through that property is seen by every later caller.
        /// </summary>
        private List<CLicense> m_available_licenses = new List<CLicense>();
        /// <summary>
        /// Already set here, but AvailableLeds still rebuilds an empty list if the field is ever
        /// null.
        /// </summary>
        private List<CouplerLed> _availableLeds = new List<CouplerLed>();


        /// <summary>
        /// CMC1 constructor
        /// </summary>
        /// <param name="couplerNumber">Number of the coupler</param>
        /// <param name="resourceID">ResourceId of the coupler</param>
        /// <param name="communicator">Interface with the serial com port</param>
        public CMC1(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
        }

        #region Get Interfaces
        /// <summary>
        /// The property is typed as object so the nested CProtocolInterfaces type can stay private
        /// to CMC1 while the base class still exposes it.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
                    // The group gets the ISO and config channels for the handlers that talk on
                    // them directly, and this coupler for the handlers built from an ICoupler.
                    m_protocolInterfaces = new CProtocolInterfaces(this.ComIso, this.ComConfig, this);
                }

                return m_protocolInterfaces;
            }
        }

        internal override object ConfigInterfaces
        {
            get
            {
                // Create object only if it is necessary
                if (m_configInterfaces == null)
                {
                    // The config group wraps CMC1PhysicalParams for this coupler. See
                    // CConfigInterfaces below.
                    m_configInterfaces = new CConfigInterfaces(this);
                }

                return m_configInterfaces;
            }
        }

        internal override object ScopeInterfaces
        {
            get
            {
                // Create object only if it is necessary
                if (m_scopeInterfaces == null)
                {
                    // The scope group has no members. The instance only makes sure ScopeInterfaces
                    // returns a non-null object.
                    m_scopeInterfaces = new CScopeInterfaces();
                }

                return m_scopeInterfaces;
            }
        }

        internal override object TestInterfaces
        {
            get
            {
                // Create object only if it is necessary
                if (m_testInterfaces == null)
                {
                    // Only the test channel is passed. The MCL1 variant also passes the config
                    // channel.
                    m_testInterfaces = new CTestInterfaces(this.ComTest);
                }

                return m_testInterfaces;
            }
        }

        internal override object ConnectInterfaces
        {
            get
            {
                // Create object only if it is necessary
                if (m_connectInterfaces == null)
                {
                    // The connect group receives both the common channel and the coupler, but
                    // builds CCouplerCommon from the coupler alone.
                    m_connectInterfaces = new CConnectInterfaces(this.ComCouplerCommon, this);
                }

                return m_connectInterfaces;
            }
        }
        #endregion

        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses; }
        }

        public override List<CouplerLed> AvailableLeds
        {
            // Returns the field when it is set. If it is null, it stores a new empty list first,
            // so callers never get null.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }
         
        /// <summary>
        /// Method to get the list of protocols available on the MC1 coupler
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                List<EProtocols> listProtocol;

                // A new list is built on every read, so a caller can change the returned list
                // without affecting later reads. The order is Swp, Mmc, Iso7816, Usb.
                listProtocol = new List<EProtocols>() { EProtocols.Swp, EProtocols.Mmc, EProtocols.Iso7816, EProtocols.Usb };

                return listProtocol;
            }
        }


        /// <summary>
        /// Method to get the name of the coupler
        /// </summary>
        public override string Name
        {
            get { return NAME; }
        }

        /// <summary>
        /// Dictionary of the pins associated of the list of the state available for this pin
        /// </summary>
        /// <remarks> this property is used for two main things:</remarks>
        /// <remarks> - check the value of the pin state from the UDP</remarks>
        /// <remarks> - write the action and the condition in a sceenSetting</remarks>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                // The table is filled only on the first read. Later reads return the same
                // dictionary and lists, so a change a caller makes to them stays for all later
                // callers.
                if (m_pinStateAvailable == null)
                {
                    m_pinStateAvailable = new Dictionary<EPin, List<EPinState>>();

                    #region state for the Pin C1
                    // C1 allows only Undefined, High and Low. Unlike every other pin in this
                    // table, it has no Active or Inactive state.
                    List<EPinState> C1State = new List<EPinState>();
                    C1State.Add(EPinState.Undefined);
                    C1State.Add(EPinState.High);
                    C1State.Add(EPinState.Low);

                    m_pinStateAvailable.Add(EPin.C1, C1State);
                    #endregion

                    #region state for the Pin C2
                    // C2 allows five states in this order: Undefined, High, Active, Low, Inactive.
                    // Pins C3, C4, C6, C7 and C8 below use the same five states in the same order.
                    List<EPinState> C2State = new List<EPinState>();
                    C2State.Add(EPinState.Undefined);
                    C2State.Add(EPinState.High);
                    C2State.Add(EPinState.Active);
                    C2State.Add(EPinState.Low);
                    C2State.Add(EPinState.Inactive);
                   
                    m_pinStateAvailable.Add(EPin.C2, C2State);
                    #endregion

                    #region state for the Pin C3
                    List<EPinState> C3State = new List<EPinState>();
                    C3State.Add(EPinState.Undefined);
                    C3State.Add(EPinState.High);
                    C3State.Add(EPinState.Active);
                    C3State.Add(EPinState.Low);
                    C3State.Add(EPinState.Inactive);

                    m_pinStateAvailable.Add(EPin.C3, C3State);
                    #endregion

                    #region state for the Pin C4
                    List<EPinState> C4State = new List<EPinState>();
                    C4State.Add(EPinState.Undefined);
                    C4State.Add(EPinState.High);
                    C4State.Add(EPinState.Active);
                    C4State.Add(EPinState.Low);
                    C4State.Add(EPinState.Inactive);
                  

                    m_pinStateAvailable.Add(EPin.C4, C4State);
                    #endregion

                    #region state for the Pin C6
                    List<EPinState> C6State = new List<EPinState>();
                    C6State.Add(EPinState.Undefined);
                    C6State.Add(EPinState.High);
                    C6State.Add(EPinState.Active);
                    C6State.Add(EPinState.Low);
                    C6State.Add(EPinState.Inactive);

                    m_pinStateAvailable.Add(EPin.C6, C6State);
                    #endregion

                    #region state for the Pin C7
                    List<EPinState> C7State = new List<EPinState>();
                    C7State.Add(EPinState.Undefined);
                    C7State.Add(EPinState.High);
                    C7State.Add(EPinState.Active);
                    C7State.Add(EPinState.Low);
                    C7State.Add(EPinState.Inactive);

                    m_pinStateAvailable.Add(EPin.C7, C7State);
                    #endregion

                    #region state for the Pin C8
                    List<EPinState> C8State = new List<EPinState>();
                    C8State.Add(EPinState.Undefined);
                    C8State.Add(EPinState.High);
                    C8State.Add(EPinState.Active);
                    C8State.Add(EPinState.Low);
                    C8State.Add(EPinState.Inactive);

                    m_pinStateAvailable.Add(EPin.C8, C8State);
                    #endregion
                }
                // The table holds seven keys: C1 to C4 and C6 to C8. EPin.C5 has no entry, so
                // reading it with the indexer throws KeyNotFoundException. Use TryGetValue or
                // ContainsKey for pins that might not be present.
                return m_pinStateAvailable;
            }
        }

        public bool MustCheckAuth
        {
            // Always true for MC1, with no dependence on coupler state.
            get { return true; }
        }

            /// <summary>
            /// The three plugin flags are constants. Scripts and tests are enabled, and the
            /// simulator is not. MCL1 returns false for tests.
            /// </summary>
            public bool IsPluginScriptEnable
            {
                get { return true; }
            }

            public bool IsPluginTestEnable
            {
                get { return true; }
            }

            public bool IsPluginSimulatorEnable
            {
                get { return false; }
            }

            /// <summary>
            /// An explicit interface implementation, so it can only be called through an ICoupler
            /// reference. It just writes the Timeout property inherited from the base class.
            /// </summary>
            void ICoupler.SetTimeout(int timeout)
            {
                Timeout = timeout;
            }

        /// <summary>
        /// The spyEvent argument is never examined, so every event is reported as available.
        /// errorDescription is always reset to an empty string, even if the caller passed in text.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            errorDescription = string.Empty;
            return true;
        }

        /// <summary>
        /// Protocol interfaces
        /// </summary>
        private class CProtocolInterfaces
        {
            /// <summary>
            /// Channels and the coupler are captured at construction. The handler fields below stay
            /// null until their property is first read.
            /// </summary>
            private CComIso m_comIso;
            private CComConfig m_comConfig;
            private ICoupler m_coupler;
            private CR7816 m_R7816;
            private CR7816Ll m_R7816Ll;
            private CRLlc m_RLlc;
            private CRSwp m_RSwp;
            private CRUsb m_RUsb;
            private CRUsbLl m_RUsbLl;
            private CRMmcTarget m_RMmcTarget;
            private CRAsynchronous m_RAsynchonous;
            private CRMisc m_RMisc;

            private CRCardDetect m_RCardDetect;

            /// <summary>
            /// Stores the references only. No protocol handler is created here.
            /// </summary>
            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                m_comIso = comIso;
                m_comConfig = comConfig;
                m_coupler = coupler;
            }

            public CR7816 R7816
            {
                get
                {
                    if (m_R7816 == null)
                    {
                        // The ISO 7816 handler is the only one here that takes both the ISO and
                        // the config channels.
                        m_R7816 = new CR7816(m_comIso, m_comConfig);
                    }

                    return m_R7816;
                }
            }

            public CR7816Ll R7816Ll
            {
                get
                {
                    if (m_R7816Ll == null)
                    {
                        // The low-level 7816 handler uses only the ISO channel, as does
                        // RCardDetect below.
                        m_R7816Ll = new CR7816Ll(m_comIso);
                    }

                    return m_R7816Ll;
                }
            }

            public CRLlc RLlc
            {
                get
                {
                    if (m_RLlc == null)
                    {
                        // The LLC, SWP, USB, MMC target and asynchronous handlers are all built
                        // from the coupler itself rather than from a single channel.
                        m_RLlc = new CRLlc(m_coupler);
                    }

                    return m_RLlc;
                }
            }

            public CRSwp RSwp
            {
                get
                {
                    if (m_RSwp == null)
                    {
                        m_RSwp = new CRSwp(m_coupler);
                    }

                    return m_RSwp;
                }
            }

            public CRUsb RUsb
            {
                get
                {
                    if (m_RUsb == null)
                    {
                        m_RUsb = new CRUsb(m_coupler);
                    }

                    return m_RUsb;
                }
            }

            public CRUsbLl RUsbLl
            {
                get
                {
                    if (m_RUsbLl == null)
                    {
                        m_RUsbLl = new CRUsbLl(m_coupler);
                        // The flag is set only once, when the handler is created. Later reads
                        // return the same instance and do not reset the flag, so a value changed
                        // by a caller remains.
                        m_RUsbLl.IsResetDurationProgrammable = true;
                    }

                    return m_RUsbLl;
                }
            }

            public CRMmcTarget RMmcTarget
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_RMmcTarget == null)
                    {
                        m_RMmcTarget = new CRMmcTarget(m_coupler);
                    }

                    return m_RMmcTarget;
                }
            }

            public CRCardDetect RCardDetect
            {
                get
                {
                    if (m_RCardDetect == null)
                    {
                        // Card detection is built on the ISO channel.
                        m_RCardDetect = new CRCardDetect(m_comIso);
                    }

                    return m_RCardDetect;
                }
            }

            public CRAsynchronous RAsynchronous
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_RAsynchonous == null)
                    {
                        m_RAsynchonous = new CRAsynchronous(m_coupler);
                    }

                    return m_RAsynchonous;
                }
            }

            public CRMisc RMisc
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_RMisc == null)
                    {
                        // The misc handler is built on the config channel only.
                        m_RMisc = new CRMisc(m_comConfig);
                    }

                    return m_RMisc;
                }
            }

        }

        /// <summary>
        /// Config interfaces
        /// </summary>
        private class CConfigInterfaces: CAbstractConfigContact
        {
            /// <summary>
            /// Fills m_coupler and m_params, which this type inherits from CAbstractConfigContact,
            /// so the contact configuration logic in that base works on MC1 physical parameters.
            /// </summary>
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_params = new CMC1PhysicalParams(attachedCoupler);
            }
        }

        /// <summary>
        /// Scope interfaces
        /// </summary>
        private class CScopeInterfaces
        {
            /// <summary>
            /// An empty constructor for an empty type. See ScopeInterfaces.
            /// </summary>
            public CScopeInterfaces()
            {
            }
        }

        /// <summary>
        /// Test interfaces
        /// </summary>
        private class CTestInterfaces
        {
            private CComTest m_comTest;
            private CShmooTest m_shmoo;

            /// <summary>
            /// The test channel is stored when the group is created.
            /// </summary>
            internal CTestInterfaces(CComTest comTest)
            {
                m_comTest = comTest;
            }

            public CShmooTest Shmoo
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_shmoo == null)
                    {
                        // CShmooTest is created with no arguments, once, on the first read of
                        // Shmoo. Later reads return the same instance.
                        m_shmoo = new CShmooTest();
                    }

                    return m_shmoo;
                }
            }
        }

        /// <summary>
        /// Connect interfaces
        /// </summary>
        private class CConnectInterfaces
        {
            private CCouplerCommon m_couplerCommon;
            private CComCouplerCommon m_comCouplerCommon;
            private ICoupler m_coupler;

            /// <summary>
            /// Keeps the common channel and the coupler. CouplerCommon below is created lazily from
            /// the coupler alone.
            /// </summary>
            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;
            }

            public CCouplerCommon CouplerCommon
            {
                get
                {
                    if (m_couplerCommon == null)
                    {
                        // Built on the first read of CouplerCommon and returned on later reads.
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }

                    return m_couplerCommon;
                }
            }
        }

    }
}
