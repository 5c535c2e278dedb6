/*
 * Models the MP60 coupler on top of CouplerContactless, exposing protocol, configuration, scope,
 * test and connect helper groups through lazily created nested objects. Each group is built on the
 * first read of its property and cached. Within the protocol, test and connect groups, each
 * individual helper is likewise created once and then shared by all callers. Protocol helpers are
 * built either from the base class's ComIso and ComConfig channels or from this coupler itself,
 * which is passed down so they reach the same device. The coupler also publishes its name,
 * supported protocols, a cached table of allowed states per card pin, and fixed plugin and
 * authentication flags.
 */
using System.Collections.Generic;

using MPModel.Interfaces;
using DALDETIA.CyriRia.Enumeration;

using DALDETIA.Connect;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.Scope;
using DALDETIA.Test;
using DALDETIA.Test.Shmoo;
using DALDETIA.Config;
using DALDETIA.Protocol;
using DALDETIA.SmartCard;

using MPCom = DALDETIA.CyriRia;


namespace DALDETIA.Coupler
{
    /// <summary>
    /// MP60 coupler class.
    /// </summary>
    /// <seealso cref="DALDETIA.Coupler.CouplerType.CouplerContactless"/>
    /// <seealso cref="MPModel.DALDETIA.ICouplerTS"/>
    /// <seealso cref="DALDETIA.Coupler.ICouplerInternal"/>
    public class CMP60 : CouplerContactless, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        /// <summary>
        /// Coupler name.
        /// </summary>
        public const string NAME = "MP60";

        /// <summary>
        /// Each of these five group fields stays null until its matching property is first read,
        /// and then holds the shared instance.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Pin-state table built once by PinStateAvailable and returned by reference afterwards.
        /// </summary>
        private Dictionary<SmartCard.EPin, List<EPinState>> m_pinStateAvailable;

        #region Interfaces
        /// <summary>
        /// Holds nine protocol helpers, each created on first access and then reused; helpers built
        /// from the coupler rather than from a channel receive the whole coupler so they can reach
        /// its other services.
        /// </summary>
        private class CProtocolInterfaces
        {
            private CComIso m_comIso;
            private CComConfig m_comConfig;
            /// <summary>
            /// The owning coupler, passed to CRLlc, CRSwp, CRUsb, CRUsbLl, CRUsbIC and
            /// CRAsynchronous when they are built.
            /// </summary>
            private ICoupler m_coupler;

            private CR7816 m_R7816;
            private CR7816Ll m_R7816Ll;
            private CRLlc m_RLlc;
            private CRSwp m_RSwp;
            private CRUsb m_RUsb;
            private CRUsbLl m_RUsbLl;
            private CRUsbIC m_RUsbIc;
            private CRCardDetect m_RCardDetect;
            private CRAsynchronous m_RAsynchonous;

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
                        m_R7816 = new CR7816(m_comIso, m_comConfig);
                    }
                    return m_R7816;
                }
            }
            /// <summary>
            /// The low-level 7816 helper needs only the ISO channel, unlike R7816, which also takes
            /// the configuration channel.
            /// </summary>
            public CR7816Ll R7816Ll
            {
                get
                {
                    if (m_R7816Ll == null)
                    {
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
                    }
                    return m_RUsbLl;
                }
            }
            public CRUsbIC RUsbIC
            {
                get
                {
                    if (m_RUsbIc == null)
                    {
                        m_RUsbIc = new CRUsbIC(m_coupler);
                    }

                    // VccMax is written on every read, not only after creation, so any other value
                    // a caller assigns is replaced with 3600 the next time RUsbIC is read.
                    m_RUsbIc.VccMax = 3600;

                    return m_RUsbIc;
                }
            }
            public CRCardDetect RCardDetect
            {
                get
                {
                    if (m_RCardDetect == null)
                    {
                        // Card detection is built on the ISO channel alone.
                        m_RCardDetect = new CRCardDetect(m_comIso);
                    }
                    return m_RCardDetect;
                }
            }
            public CRAsynchronous RAsynchronous
            {
                get
                {
                    if (m_RAsynchonous == null)
                    {
                        m_RAsynchonous = new CRAsynchronous(m_coupler);
                    }
                    return m_RAsynchonous;
                }
            }


        }

        /// <summary>
        /// Exposes pin configuration for C1, C3, C6 and C7, looking each one up in the MP60
        /// physical parameter set by its EConfigInterface key on every read.
        /// </summary>
        private class CConfigInterfaces
        {
            protected ICoupler m_coupler;

            protected CContactPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                // One CMP60PhysicalParams is created per group, and ConfigInterfaces caches the
                // group, so all pin properties share one parameter set for this coupler.
                m_params = new CMP60PhysicalParams(attachedCoupler);
            }

            public IConfigInterface PinC1
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC1];
                }
            }

            public IConfigInterface PinC3
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC3];
                }
            }

            public IConfigInterface PinC6
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC6];
                }
            }

            public IConfigInterface PinC7
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC7];
                }
            }
        }

        /// <summary>
        /// Empty group that holds no state or helpers; ScopeInterfaces only caches one instance of
        /// it.
        /// </summary>
        private class CScopeInterfaces
        {
            public CScopeInterfaces()
            { }
        }

        /// <summary>
        /// Holds the shmoo test helper, which is created on the first read of Shmoo and reused
        /// afterwards.
        /// </summary>
        private class CTestInterfaces
        {

            private CShmooTest m_shmoo;

            public CShmooTest Shmoo
            {
                get
                {
                    if (m_shmoo == null)
                    {
                        m_shmoo = new CShmooTest();
                    }
                    return m_shmoo;
                }
            }

        }

        private class CConnectInterfaces
        {
            private CCouplerCommon m_couplerCommon;
            private CComCouplerCommon m_comCouplerCommon;
            private ICoupler m_coupler;


            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;
            }

            /// <summary>
            /// Gets the coupler common.
            /// </summary>
            /// <value>
            /// The coupler common.
            /// </value>
            public CCouplerCommon CouplerCommon
            {
                get
                {
                    if (m_couplerCommon == null)
                    {
                        // Built from the coupler reference on first read and returned unchanged
                        // afterwards.
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }
                    return m_couplerCommon;
                }
            }
        }
        #endregion Interfaces
        //---------------------------------------------
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CMP60"/> class.
        /// </summary>
        /// <param name="couplerNumber">The coupler number.</param>
        /// <param name="resourceID">The resource identifier.</param>
        /// <param name="communicator">The communicator interface.</param>
        public CMP60(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            // Both lists start empty; AvailableLicenses and AvailableLeds hand out these same
            // objects, so entries a caller adds persist.
            m_available_licenses = new List<CLicense>();
            _availableLeds = new List<CouplerLed>();
        }
        #endregion Constructor
        //---------------------------------------------
        #region ICoupler
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
                    // Passing this coupler as well as its channels lets the coupler-based helpers
                    // built later reach the same device.
                    m_protocolInterfaces = new CProtocolInterfaces(ComIso, ComConfig, this);
                }
                return m_protocolInterfaces;
            }
        }

        internal override object ConfigInterfaces
        {
            get
            {
                if (m_configInterfaces == null)
                {
                    m_configInterfaces = new CConfigInterfaces(this);
                }
                return m_configInterfaces;
            }
        }

        internal override object ScopeInterfaces
        {
            get
            {
                if (m_scopeInterfaces == null)
                {
                    m_scopeInterfaces = new CScopeInterfaces();
                }
                return m_scopeInterfaces;
            }
        }

        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                {
                    m_testInterfaces = new CTestInterfaces();
                }
                return m_testInterfaces;
            }
        }

        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                {
                    // ComCouplerCommon is read from the base coupler at this point and kept in the
                    // group.
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                }
                return m_connectInterfaces;
            }
        }

        private List<CLicense> m_available_licenses;
        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses; }
        }

        private List<CouplerLed> _availableLeds;
        /// <summary>
        /// Returns the list created in the constructor, or stores and returns a new empty list if
        /// the field is null, so the result is never null.
        /// </summary>
        public override List<CouplerLed> AvailableLeds => _availableLeds ?? (_availableLeds = new List<CouplerLed>());


        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        /// <seealso cref="NAME"/>
        public override string Name => NAME;

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <value>
        /// The protocols.
        /// </value>
        public List<DALDETIA.Protocol.EProtocols> Protocols
        {
            // A new four-element list is built on every read, so changes a caller makes to it are
            // not seen by the next reader.
            get { return new List<DALDETIA.Protocol.EProtocols>() { DALDETIA.Protocol.EProtocols.Iso7816, DALDETIA.Protocol.EProtocols.Swp, DALDETIA.Protocol.EProtocols.Usb, DALDETIA.Protocol.EProtocols.InterchipUSB }; }
        }

        public Dictionary<SmartCard.EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                // Computed once; later reads return the same dictionary and lists, so edits made
                // through the result persist for all callers.
                if (m_pinStateAvailable == null)
                {

                    Dictionary<SmartCard.EPin, List<EPinState>> pinStateAvailable = new Dictionary<SmartCard.EPin, List<EPinState>>();

                    // C1 allows AUTO, HIGH_Z and FORCE_LOW, with no DEACTIVATED state.
                    List<EPinState> valueC1 = new List<EPinState>();
                    valueC1.Add(EPinState.AUTO);
                    valueC1.Add(EPinState.HIGH_Z);
                    valueC1.Add(EPinState.FORCE_LOW);

                    // Base set used by C2, C3, C4, C6 and C8: AUTO, DEACTIVATED and FORCE_LOW.
                    List<EPinState> valueAll = new List<EPinState>();
                    valueAll.Add(EPinState.AUTO);
                    valueAll.Add(EPinState.DEACTIVATED);
                    valueAll.Add(EPinState.FORCE_LOW);

                    // C7 alone has five states, adding HIGH_Z and FORCE_HIGH to the base set; for
                    // example PinStateAvailable[EPin.C7].Count is 5 while
                    // PinStateAvailable[EPin.C2].Count is 3.
                    List<EPinState> valueC7 = new List<EPinState>();
                    valueC7.Add(EPinState.AUTO);
                    valueC7.Add(EPinState.HIGH_Z);
                    valueC7.Add(EPinState.DEACTIVATED);
                    valueC7.Add(EPinState.FORCE_LOW);
                    valueC7.Add(EPinState.FORCE_HIGH);

                    // Every pin gets its own copy of a template list, so changing one pin's list
                    // leaves the others untouched; C5 has no entry, so looking it up with the
                    // indexer throws KeyNotFoundException.
                    pinStateAvailable.Add(EPin.C1, new List<EPinState>(valueC1));

                    pinStateAvailable.Add(EPin.C2, new List<EPinState>(valueAll));
                    pinStateAvailable.Add(EPin.C3, new List<EPinState>(valueAll));

                    pinStateAvailable.Add(EPin.C4, new List<EPinState>(valueAll));

                    pinStateAvailable.Add(EPin.C6, new List<EPinState>(valueAll));

                    pinStateAvailable.Add(EPin.C7, new List<EPinState>(valueC7));

                    pinStateAvailable.Add(EPin.C8, new List<EPinState>(valueAll));

                    m_pinStateAvailable = pinStateAvailable;
                }
                return m_pinStateAvailable;
            }
        }

        /// <summary>
        /// Fixed to true for every MP60 instance.
        /// </summary>
        public bool MustCheckAuth
        {
            get { return true; }
        }


        /// <summary>
        /// Fixed plugin flags: the script and test plugins are enabled and the simulator plugin is
        /// not; nothing in this class changes them.
        /// </summary>
        public bool IsPluginScriptEnable { get { return true; } }

        public bool IsPluginTestEnable { get { return true; } }

        public bool IsPluginSimulatorEnable { get { return false; } }


        #endregion ICoupler
        //---------------------------------------------
        #region ICouplerTS
        /// <summary>
        /// Sets the timeout.
        /// </summary>
        /// <param name="timeout">The timeout.</param>

        void ICoupler.SetTimeout(int timeout)
        {
            // Stores the value in the base coupler's Timeout property; because the implementation
            // is explicit, it is reachable only through an ICoupler reference.
            Timeout = timeout;
        }
        /// <summary>
        /// Tests if a spyEvent is available by this coupler.
        /// </summary>
        /// <param name="spyEvent">Spy event's instance.</param>
        /// <param name="errorDescription">Explanation of the reasons for which event is not available.</param>
        /// <returns>True if yes, false else.</returns>
        public override bool IsAvailableSpyEvent(MPCom.ESpyEvents spyEvent, ref string errorDescription)
        {
            // The ref argument is overwritten with the empty string and true is returned for every
            // spy event, so callers never receive an explanation from this coupler.
            errorDescription = string.Empty;
            return true;
        }
        #endregion ICouplerTS
        //---------------------------------------------
    }
}
