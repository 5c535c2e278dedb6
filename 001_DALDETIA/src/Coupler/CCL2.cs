using System;
using System.Collections.Generic;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RFeliCa;
using DALDETIA.Protocol.RMifare;
using DALDETIA.SmartCard;
using DALDETIA.Test.Shmoo;
using MPModel.Interfaces;
using ICoupler = DALDETIA.ICoupler;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// This class contains specific  interface of CL2 coupler
    /// </summary>
    public class CCL2 : CouplerContactless, ICoupler
    {
        /// <summary>
        /// The name of the CL2 coupler interface
        /// </summary>
        public const string NAME = "CL2";

        #region internal class for interface of the coupler

        /// <summary>
        /// This class contains  all the interface of Protocol of CL2 coupler
        /// </summary>
        private class CProtocolInterfaces
        {
            /// <summary>
            /// Communication command object.
            /// </summary>
            private CComConfig m_comConfig;

            /// <summary>
            /// The coupler on which throw errors.
            /// </summary>
            private ICoupler m_coupler;

            /// <summary>
            /// TypeB protocol interface
            /// </summary>
            private CR14443_TypeB m_typeB;

            /// <summary>
            /// TypeA protocol interface
            /// </summary>
            private CR14443_TypeA m_typeA;

            /// <summary>
            /// Mifare protocol interface
            /// </summary>
            private CRMifare m_mifare;

            /// <summary>
            /// Felica protocol interface
            /// </summary>
            private CRFeliCa m_felica;

            /// <summary>
            /// ContactLess protocol interface
            /// </summary>
            private CRClCommon m_comClCommon;

            /// <summary>
            /// Vicinity handler, returned by RVicinity. Like the others, it is created on first
            /// access.
            /// </summary>
            private CR15693 m_Vicinity;

            /// <summary>
            /// Initializes a new instance of the CProtocolInterfaces class.
            /// </summary>
            /// <param name="comConfig">Object handling open, close, and basic commands</param>
            /// <param name="coupler">Coupler automaton instance.</param>
            internal CProtocolInterfaces(CComConfig comConfig, ICoupler coupler)
            {
                // Only the configuration command object and the coupler are stored. Every handler
                // is built from these when it is first accessed.
                m_comConfig = comConfig;
                m_coupler = coupler;
            }

            /// <summary>
            /// Gets TypeB protocol access
            /// </summary>
            public CR14443_TypeB RtypeB
            {
                get
                {
                    if (m_typeB == null)
                    {
                        // Communicator and CouplerNumber are read from the coupler once, when the
                        // handler is created. A handler already built keeps the values it was
                        // given.
                        m_typeB = new CR14443_TypeB(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_typeB;
                }
            }

            /// <summary>
            /// Gets ContactLess protocol access
            /// </summary>
            public CRClCommon RComClCommon
            {
                get
                {
                    if (m_comClCommon == null)
                    {
                        // The common contactless handler takes the coupler itself, unlike the
                        // per-protocol handlers, which take the command object, communicator and
                        // coupler number.
                        m_comClCommon = new CRClCommon(m_coupler);
                    }

                    return m_comClCommon;
                }
            }
            /// <summary>
            /// Gets Vicinity protocol access
            /// </summary>
            public CR15693 RVicinity
            {
                get
                {
                    if (m_Vicinity == null)
                    {
                        // The 15693 handler follows the same construction as the 14443 handlers,
                        // so it also keeps the communicator and number it had when first accessed.
                        m_Vicinity = new CR15693(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_Vicinity;
                }
            }


            /// <summary>
            /// Gets TypeA protocol access
            /// </summary>
            public CR14443_TypeA RtypeA
            {
                get
                {
                    if (m_typeA == null)
                    {
                        m_typeA = new CR14443_TypeA(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_typeA;
                }
            }
            /// <summary>
            /// Gets Mifare protocol access
            /// </summary>
            public CRMifare RMifare
            {
                get
                {
                    if (m_mifare == null)
                    {
                        // Mifare and FeliCa handlers use the same three construction arguments and
                        // are cached in the same way.
                        m_mifare = new CRMifare(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_mifare;
                }
            }
            /// <summary>
            /// Gets Felica protocol access
            /// </summary>
            public CRFeliCa RFelica
            {
                get
                {
                    if (m_felica == null)
                    {
                        m_felica = new CRFeliCa(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_felica;
                }
            }


        }


        /// <summary>
        /// This class contains  all the interface of Physical of CL2 coupler
        /// </summary>
        private class CConfigInterfaces
        {
            /// <summary>
            /// The coupler on which throw errors.
            /// </summary>
            protected ICoupler m_coupler;

            /// <summary>
            /// field for _params management
            /// </summary>
            protected CContactLessPhysicalParams m_params;

            /// <summary>
            /// Initializes a new instance of the CConfigInterfaces class.
            /// </summary>
            /// <param name="attachedCoupler">Coupler automaton instance.</param>
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                // The physical parameters are built eagerly, so every configuration property reads
                // from one shared parameter object.
                m_coupler = attachedCoupler;
                // The concrete CL2 parameter type is stored through its contactless base type.
                // Lookups go through Configuration, not PinConfiguration as on the contact
                // coupler.
                m_params = new CCL2PhysicalParams(attachedCoupler);
            }

            /// <summary>
            /// Gets antenna physical interface
            /// </summary>
            public IConfigInterface Antenna
            {
                get
                {
                    // Antenna, TypeA, TypeB and Felica are the only configuration entries exposed
                    // by this group.
                    return m_params.Configuration[EConfigInterface.Antenna];
                }
            }

            /// <summary>
            /// Gets TypeA physical interface
            /// </summary>
            public IConfigInterface TypeA
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.TypeA];
                }
            }

            /// <summary>
            /// Gets TypeB physical interface
            /// </summary>
            public IConfigInterface TypeB
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.TypeB];
                }
            }
            /// <summary>
            /// Gets Felica physical interface
            /// </summary>
            public IConfigInterface Felica
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.Felica];
                }
            }
        }

        /// <summary>
        /// This class contains  all the interface of Scope of CL2 coupler
        /// </summary>
        private class CScopeInterfaces
        {
            /// <summary>
            /// Initializes a new instance of the CScopeInterfaces class.
            /// </summary>
            public CScopeInterfaces()
            {
            }
        }

        /// <summary>
        /// This class contains all the interface of Test of the CL2 coupler
        /// </summary>
        private class CTestInterfaces
        {
            /// <summary>
            /// Communication command test object.
            /// </summary>
            private CComTest m_comTest;

            /// <summary>
            /// Object handling open, close, and basic commands
            /// </summary>
            private CComConfig m_comConfig;

            /// <summary>
            /// shmoo interface
            /// </summary>
            private CShmooTest m_shmoo;

            /// <summary>
            /// Initializes a new instance of the CTestInterfaces class.
            /// </summary>
            /// <param name="comTest">communication test object</param>
            /// <param name="comConfig">Object handling open, close, and basic commands</param>
            internal CTestInterfaces(CComTest comTest, CComConfig comConfig)
            {
                // The test and configuration command objects are stored when the group is
                // constructed. Shmoo is built without them.
                this.m_comTest = comTest;
                this.m_comConfig = comConfig;
            }

            /// <summary>
            /// Gets Shmoo Test interface
            /// </summary>
            public CShmooTest Shmoo
            {
                get
                {
                    if (m_shmoo == null)
                    {
                        // The shmoo object is created on first access and reused afterwards.
                        m_shmoo = new CShmooTest();
                    }

                    return m_shmoo;
                }
            }
        }

        /// <summary>
        /// This class contains all the interface of Connection to a CL2 coupler
        /// </summary>
        private class CConnectInterfaces
        {
            /// <summary>
            /// The object handling open, close, and basic commands.
            /// Asynchronous command of CL2.
            /// </summary>
            private CCouplerCommon m_couplerCommon;

            /// <summary>
            /// common coupler interface
            /// </summary>
            private CComCouplerCommon m_comCouplerCommon;

            /// <summary>
            /// CL2 COUPLER
            /// </summary>
            private ICoupler m_coupler;

            /// <summary>
            /// Initializes a new instance of the CConnectInterfaces class.
            /// </summary>
            /// <param name="comCouplerCommon">Operation to check communications proper functioning with the coupler</param>
            /// <param name="icoupler">A coupler from the CCL2 class.</param>
            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                // As on the contact coupler, the stored command object is not used to build
                // CouplerCommon.
                m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;
            }

            /// <summary>
            /// Attribute that gives access to the common coupler handling object (für open, close, init).
            /// </summary>
            public CCouplerCommon CouplerCommon
            {
                get
                {
                    if (m_couplerCommon == null)
                    {
                        // Created once. All callers share the same open, close and init handler.
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }

                    return m_couplerCommon;
                }
            }

        }
        #endregion

        #region attributes
        /// <summary>
        /// protocol interfaces
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;

        /// <summary>
        /// physical interfaces
        /// </summary>
        private CConfigInterfaces m_configInterfaces;

        /// <summary>
        /// scope interfaces
        /// </summary>
        private CScopeInterfaces m_scopeInterfaces;

        /// <summary>
        /// test interfaces
        /// </summary>
        private CTestInterfaces m_testInterfaces;
        /// <summary>
        /// The connection interfaces are created lazily, like the other groups.
        /// </summary>
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Set to an empty list in the constructor and never filled in this class.
        /// </summary>
        private List<CLicense> m_available_licenses;

        private List<CouplerLed> _availableLeds; 
        #endregion attributes

        /// <summary>
        /// Initializes a new instance of the CCL2 class.
        /// </summary>
        /// <param name="couplerNumber">The coupler number used at the DLL level to identify and reference
        /// the coupler.</param>
        /// <param name="resourceID">The resource ID associated with the coupler.</param>
        /// <param name="communicator">The communicator to use to get the response after the command is executed.</param>
        public CCL2(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            // Both lists start empty. The properties return these same instances.
            m_available_licenses = new List<CLicense>();
            _availableLeds = new List<CouplerLed>();
        }

        #region Automaton properties
        
        /// <summary>
        /// Output property of the CProtocolInterface object.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
                    // Unlike the contact coupler, no sequencer command object is passed. The
                    // contactless handlers need only ComConfig and the coupler.
                    m_protocolInterfaces = new CProtocolInterfaces(this.ComConfig, this);
                }

                return m_protocolInterfaces;
            }
        }

        /// <summary>
        /// Output property of the CConfigInterface object.
        /// </summary>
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

        /// <summary>
        /// Output property of the CScopeInterface object.
        /// </summary>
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

        /// <summary>
        /// Output property of the CTestInterface object.
        /// </summary>
        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                {
                    // ComTest and ComConfig are read only when the group is first created.
                    m_testInterfaces = new CTestInterfaces(this.ComTest, this.ComConfig);
                }

                return m_testInterfaces;
            }
        }

        /// <summary>
        /// Output property of the CConnectInterface object.
        /// </summary>
        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                {
                    // ComCouplerCommon is read once, at creation.
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                }

                return m_connectInterfaces;
            }
        }

        /// <summary>
        /// This property gets the name of this coupler.
        /// </summary>
        /// <value>The name of the coupler.</value>
        public override string Name
        {
            get
            {
                return CCL2.NAME;
            }
        }

        /// <summary>
        /// Get the list of possible commands for this coupler
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            // Returns the live list, which stays empty unless a caller adds to it.
            get { return m_available_licenses; }
        }

        /// <summary>
        /// Get the list of possible LED commands for this coupler
        /// </summary>
        public override List<CouplerLed> AvailableLeds
        {
            // The fallback only runs if the field has been cleared. It then returns an empty list
            // rather than null.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

        /// <summary>
        /// This property returns the protocols supported by the CL2 coupler.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                // A new list is built on every read, so changing it affects no other caller.
                return new List<EProtocols>
                {
                    EProtocols.Iso14443, 
                    EProtocols.Iso15693
                };

            }
        }

        /// <summary>
        /// This property gives the possible state for each smartcard pin. It is null because Contactless can not use Smartcard.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            // Always null for this coupler, unlike the contact coupler's table, so callers must
            // check for null before indexing into it.
            get { return null; }
        }
        /// <summary>
        /// This property tells if the authentication needs to be checked.
        /// </summary>
        public bool MustCheckAuth
        {
            get
            {
                // Always true for this coupler.
                return true;
            }
        }

        /// <summary>
        /// This property tells the use window if the Edition window is enable.
        /// </summary>
        public bool IsPluginScriptEnable
        {
            get
            {
                // Always true. The summary is shared with IsPluginTestEnable, but this is the
                // script flag.
                return true;
            }
        }

        /// <summary>
        /// This property tells the use window if the Edition window is enable.
        /// </summary>
        public bool IsPluginTestEnable
        {
            get
            {
                return true;
            }
        }
       
        /// <summary>
        /// Always false, while the script and test flags are true.
        /// </summary>
        public bool IsPluginSimulatorEnable
        {
            get { return false; }
        }
        #endregion Automaton properties

        #region Automaton methods
        /// <summary>
        /// This method sets the communication timeout
        /// </summary>
        /// <param name="timeout">The timeout in ms.</param>
        void ICoupler.SetTimeout(int timeout)
        {
            // Reachable only through an ICoupler reference. The value is stored without any range
            // check.
            this.Timeout = timeout;
        }

        /// <summary>
        /// Tells if a spy event is available with this coupler
        /// </summary>
        /// <param name="spyEvent">The ESpyEvent enumeration value.</param>
        /// <param name="errorDescription">If false, it contains the error description.
        /// Unused if the return value is true.</param>
        /// <returns>Returns true if the spy event is available for this coupler.</returns>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            // Every spy event is reported as available, and the description is always cleared.
            errorDescription = string.Empty;
            return true;
        }

        #endregion Automaton methods


    }
}
