using System.Collections.Generic;

using MPModel.Interfaces;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RFeliCa;
using DALDETIA.Protocol.RMifare;
using DALDETIA.SmartCard;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Proxy class to manipulate the MCL1 coupler
    /// </summary>
    public class CMCL1 : CouplerType.CouplerContactless, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        /// <summary>
        /// Name of the coupler
        /// </summary>
        public const string NAME = "MCL1";

        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;

        private List<CLicense> m_available_licenses = new List<CLicense>();
        private List<CouplerLed> _availableLeds = new List<CouplerLed>();

        /// <summary>
        /// CMCL1 constructor
        /// </summary>
        /// <param name="couplerNumber">Number of the coupler</param>
        /// <param name="resourceID">The resourceId of the coupler</param>
        /// <param name="communicator">Interface with the serial com port</param>
        public CMCL1(byte couplerNumber,int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber,resourceID, communicator)
        {
        }

        #region Get Interfaces
        /// <summary>
        /// Built once on first read and cached. This coupler has no ISO contact channel, so only
        /// ComConfig and the coupler itself are passed.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                // Create object only if it is necessary
                if (m_protocolInterfaces == null)
                {
                    m_protocolInterfaces = new CProtocolInterfaces(this.ComConfig, this);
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
                    // Captures ComTest and ComConfig on first access; the helper exposes no test
                    // members.
                    m_testInterfaces = new CTestInterfaces(this.ComTest, this.ComConfig);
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
                    m_connectInterfaces = new CConnectInterfaces(this.ComCouplerCommon, this);
                }

                return m_connectInterfaces;
            }
        }
        #endregion

        /// <summary>
        /// Method to get the name of the coupler
        /// </summary>
        public override string Name
        {
            get { return NAME; }
        }

        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses; }
        }

        public override List<CouplerLed> AvailableLeds
        { 
            // The field is initialised when it is declared, so the fallback only applies if
            // something has set it to null.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

        /// <summary>
        /// Method to get the list of protocols available on the MCL1 coupler
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                List<EProtocols> listProtocol;

                // A new list is built on every read. Only the two contactless families are listed
                // here, even though Mifare and FeliCa helpers are also offered.
                listProtocol = new List<EProtocols>() { EProtocols.Iso14443, EProtocols.Iso15693 };

                return listProtocol;
            }
        }


        /// <summary>
        /// Dictionary of the pins associated to the list of the state available for this pin
        /// </summary>
        /// <remarks> this property is used for two main things:</remarks>
        /// <remarks> - check the value of the pin state from the UDP</remarks>
        /// <remarks> - write the action and the condition in a sceenSetting</remarks>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                // This contactless coupler has no contact pins, so callers must check for null
                // before looking up pin states.
                return null;
            }
        }
        public bool MustCheckAuth
        {
            get { return true; }
        }
        
        public bool IsPluginScriptEnable
        {
            get { return true; }
        }

        /// <summary>
        /// Unlike the contact coupler, the test plugin is turned off here.
        /// </summary>
        public bool IsPluginTestEnable
        {
            get { return false; }
        }

        public bool IsPluginSimulatorEnable
        {
            get { return false; }
        }

        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// Every spy event is reported as available, and the error description is always cleared to
        /// empty.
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
            private CComConfig m_comConfig;
            private ICoupler m_coupler;
            private CR14443_TypeB m_typeB;
            private CR14443_TypeA m_typeA;
            private CRMifare m_mifare;
            private CRFeliCa m_felica;
            private CRClCommon m_comClCommon;
            private CR15693 m_Vicinity;

            internal CProtocolInterfaces(CComConfig comConfig, ICoupler coupler)
            {
                m_comConfig = comConfig;
                m_coupler = coupler;
            }

            public CR14443_TypeB RtypeB
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_typeB == null)
                    {
                        m_typeB = new CR14443_TypeB(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_typeB;
                }
            }

            /// <summary>
            /// The common contactless helper takes the whole coupler instead of the communicator
            /// and number.
            /// </summary>
            public CRClCommon RComClCommon
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_comClCommon == null)
                    {
                        m_comClCommon = new CRClCommon(m_coupler);
                    }

                    return m_comClCommon;
                }
            }

            public CR15693 RVicinity
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_Vicinity == null)
                    {
                        m_Vicinity = new CR15693(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_Vicinity;
                }
            }

            public CR14443_TypeA RtypeA
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_typeA == null)
                    {
                        m_typeA = new CR14443_TypeA(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_typeA;
                }
            }

            public CRMifare RMifare
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_mifare == null)
                    {
                        m_mifare = new CRMifare(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_mifare;
                }
            }

            public CRFeliCa RFelica
            {
                get
                {
                    // Create object only if it is necessary
                    if (m_felica == null)
                    {
                        m_felica = new CRFeliCa(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_felica;
                }
            }
        }

        /// <summary>
        /// Config interfaces
        /// </summary>
        private class CConfigInterfaces
        {
            protected ICoupler m_coupler;
            protected CContactLessPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                // The field is typed as the contactless base class, but it always holds the
                // MCL1-specific parameters.
                m_params = new CMCL1PhysicalParams(attachedCoupler);
            }

            /// <summary>
            /// get the configuration Antenna
            /// </summary>
            public IConfigInterface Antenna
            {
                get { return m_params.Configuration[EConfigInterface.Antenna]; }
            }

            public IConfigInterface TypeA
            {
                get { return m_params.Configuration[EConfigInterface.TypeA]; }
            }

            public IConfigInterface TypeB
            {
                get { return m_params.Configuration[EConfigInterface.TypeB]; }
            }

            public IConfigInterface Felica
            {
                get { return m_params.Configuration[EConfigInterface.Felica]; }
            }

            public IConfigInterface Vicinity
            {
                get { return m_params.Configuration[EConfigInterface.Vicinity]; }
            }
        }

        /// <summary>
        /// Scope interfaces
        /// </summary>
        private class CScopeInterfaces
        {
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
            private CComConfig m_comConfig;

            internal CTestInterfaces(CComTest comTest, CComConfig comConfig)
            {
                m_comTest = comTest;
                m_comConfig = comConfig;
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
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }

                    return m_couplerCommon;
                }
            }
        }
    }
}
