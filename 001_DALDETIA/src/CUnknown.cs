namespace DALDETIA
{
    using System.Collections.Generic;
    using DALDETIA.Connect;
	using DALDETIA.CyriRia;
	using DALDETIA.CyriRia.Enumeration;
	using DALDETIA.Protocol;
    using DALDETIA.SmartCard;
	using MPModel.Enums;
	using MPModel.Exceptions;
	using MPModel.Interfaces;
	using MPModel.DALDETIA;
    using Coupler;
    using Scope;
    using Config;
    using Test;

    /// <summary>
    /// Coupler whose type could not be identified.
    /// </summary>
    public class CUnknown : CCoupler, ICoupler, ICouplerTS, ICouplerInternal
    {
        #region Private Members

        /// <summary>
        /// The kmodule_ unknown.
        /// </summary>
        public const string NAME = "??";

        #endregion

        #region Private Members

        /// <summary>
        /// The m_protocol interfaces.
        /// </summary>
        private CUnknown.CProtocolInterfaces m_protocolInterfaces;

        /// <summary>
        /// The m_config interfaces.
        /// </summary>
        private CUnknown.CConfigInterfaces m_configInterfaces;

        /// <summary>
        /// The m_scope interfaces.
        /// </summary>
        private CUnknown.CScopeInterfaces m_scopeInterfaces;

        /// <summary>
        /// The m_test interfaces.
        /// </summary>
        private CUnknown.CTestInterfaces m_testInterfaces;

        /// <summary>
        /// The m_connect interfaces.
        /// </summary>
        private CUnknown.CConnectInterfaces m_connectInterfaces;

        /// <summary>
        /// The m_pin state available.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;

        /// <summary>
        /// The m_available_licenses.
        /// </summary>
        private List<CLicense> m_available_licenses;
        private List<CouplerLed> _availableLeds;
        public override List<CouplerLed> AvailableLeds
        {
            // Never returns null; a new empty list is made if none exists.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

        /// <summary>
        /// The name.
        /// </summary>
        private string _name = "??";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CUnknown"/> class.
        /// </summary>
        /// <param name="couplerNumber">The coupler number.</param>
        /// <param name="resourceID">The resource id.</param>
        /// <param name="communicator">The communicator.</param>
        public CUnknown(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            m_available_licenses = new List<CLicense>();
            _availableLeds = new List<CouplerLed>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the protocol interfaces.
        /// </summary>
        /// <value>The protocol interfaces.</value>
        internal override object ProtocolInterfaces
        {
            // Each interface holder is made on first read and reused after that.
            get
            {
                if (m_protocolInterfaces == null)
                {
                    m_protocolInterfaces = new CUnknown.CProtocolInterfaces(this);
                }

                return m_protocolInterfaces;
            }
        }

        /// <summary>
        /// Gets the config interfaces.
        /// </summary>
        /// <value>The config interfaces.</value>
        internal override object ConfigInterfaces
        {
            get
            {
                if (m_configInterfaces == null)
                {
                    m_configInterfaces = new CUnknown.CConfigInterfaces(this);
                }

                return m_configInterfaces;
            }
        }

        /// <summary>
        /// Gets the scope interfaces.
        /// </summary>
        /// <value>The scope interfaces.</value>
        internal override object ScopeInterfaces
        {
            get
            {
                if (m_scopeInterfaces == null)
                {
                    m_scopeInterfaces = new CUnknown.CScopeInterfaces();
                }

                return m_scopeInterfaces;
            }
        }

        /// <summary>
        /// Gets the test interfaces.
        /// </summary>
        /// <value>The test interfaces.</value>
        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                {
                    m_testInterfaces = new CUnknown.CTestInterfaces();
                }

                return m_testInterfaces;
            }
        }

        /// <summary>
        /// Gets the connect interfaces.
        /// </summary>
        /// <value>The connect interfaces.</value>
        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                {
                    // The coupler-common object inside is made on its own first read, not here.
                    m_connectInterfaces = new CUnknown.CConnectInterfaces(ComCouplerCommon, this);
                }

                return m_connectInterfaces;
            }
        }

        /// <summary>
        /// Gets the available licenses.
        /// </summary>
        /// <value>The available licenses.</value>
        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Overrides the name.
        /// </summary>
        public void OverrideName(string name)
        {
            // Takes any value, null included, and Name returns it unchanged.
            _name = name;
        }

        /// <summary>
        /// A new list on every read, so changing it has no effect on this coupler.
        /// </summary>
        public List<EProtocols> Protocols { get { return new List<EProtocols> { EProtocols.None }; } }


        /// <summary>
        /// Gets the available states of each pin.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                if (m_pinStateAvailable == null)
                {
                    // Stays empty: no pin states are listed for an unknown coupler.
                    m_pinStateAvailable = new Dictionary<EPin, List<EPinState>>();
                }

                return m_pinStateAvailable;
            }
        }

        /// <summary>
        /// Fixed values for this type: auth check and script plugin on, test and simulator plugins
        /// off.
        /// </summary>
        public bool MustCheckAuth
        {
            get { return true; }
        }

        public bool IsPluginScriptEnable
        {
            get { return true; }
        }

        public bool IsPluginTestEnable
        {
            get { return false; }
        }

        public bool IsPluginSimulatorEnable
        {
            get { return false; }
        }

        #endregion

        #region Public Methods

        void ICoupler.SetTimeout(int timeout)
        {
            // The explicit implementation routes the interface call to the base Timeout.
            Timeout = timeout;
        }
        #endregion

		public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
		{
			// Every spy event is reported as available, with an empty error text.
			errorDescription = string.Empty;
			return true;
		}

        #region Private Classes

        /// <summary>
        /// 
        /// name:CProtocolInterfaces
        /// version:(1) All protocols obtain references
        /// Description : to store the protocol interface of the current coupler
        /// Used By : CouplerCommons
        /// </summary>
        private class CProtocolInterfaces
        {
            #region Fields

            /// <summary>
            /// The m_coupler.
            /// </summary>
            private ICoupler m_coupler;

            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="CProtocolInterfaces"/> class.
            /// </summary>
            /// <param name="attachedCoupler">The attached coupler.</param>
            internal CProtocolInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
            }
            #endregion
        }

        /// <summary>
        /// 
        /// name:CConfigInterfaces
        /// version:(1) All Configuration obtain references
        /// Description : to store the configuration interface of the current coupler
        /// Used By : CouplerCommons
        /// </summary>
        private class CConfigInterfaces
        {
            #region Fields

            /// <summary>
            /// The m_coupler.
            /// </summary>
            protected ICoupler m_coupler;
            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="CConfigInterfaces"/> class.
            /// </summary>
            /// <param name="attachedCoupler">The attached coupler.</param>
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
            }

            #endregion
        }

        /// <summary>
        /// 
        /// name:CScopeInterfaces
        /// version:(1) All Scope obtain references
        /// Description : to store the Scope interface of the current coupler
        /// Used By : CouplerCommons
        /// </summary>
        private class CScopeInterfaces
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="CScopeInterfaces"/> class.
            /// </summary>
            internal CScopeInterfaces()
            {
            }
            #endregion
        }

        /// <summary>
        /// 
        /// name:CTestInterfaces
        /// version:(1) All Testing obtain references
        /// Description : to store the Testing interface of the current coupler
        /// Used By : CouplerCommons
        /// </summary>
        private class CTestInterfaces
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="CTestInterfaces"/> class.
            /// </summary>
            internal CTestInterfaces()
            {
            }
            #endregion
        }

        /// <summary>
        /// 
        /// name:CConnectInterfaces
        /// version:(1) all connections available obtain references
        /// Description : to store the connection interface of the current coupler
        /// Used By : CouplerCommons
        /// </summary>
        private class CConnectInterfaces
        {
            #region Private Members

            /// <summary>
            /// The m_coupler common.
            /// </summary>
            private CCouplerCommon m_couplerCommon;

            /// <summary>
            /// The m_com coupler common.
            /// </summary>
            private CComCouplerCommon m_comCouplerCommon;

            /// <summary>
            /// The m_coupler.
            /// </summary>
            private ICoupler m_coupler;

            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="CConnectInterfaces"/> class.
            /// </summary>
            /// <param name="comCouplerCommon">The com coupler common.</param>
            /// <param name="icoupler">The icoupler.</param>
            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;

            }
            #endregion

            #region Public Properties

            /// <summary>
            /// Gets the coupler common.
            /// </summary>
            /// <value>The coupler common.</value>
            public CCouplerCommon CouplerCommon
            {
                get
                {
                    // Made on first read from the owning coupler and reused after that.
                    if (m_couplerCommon == null)
                    {
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }

                    return m_couplerCommon;
                }
            }
            #endregion
        }

        #endregion
    }
}
