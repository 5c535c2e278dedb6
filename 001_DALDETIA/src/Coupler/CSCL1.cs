/*
 * Builds the SCL1 contactless coupler on top of the shared contactless base class and describes
 * what it can do. The constructor registers simulation interfaces. PrepareCoupler fills the base
 * class's trigger and resonance-frequency feature lists. The internal interface properties each
 * create a nested helper object on first read and keep it for later reads. These helpers hand back
 * protocol, configuration, scope, test and connect objects that are themselves created when first
 * needed. The limit and capability properties report fixed protocol lists, flags and command
 * tables for the sequencer, the simulator and card emulation.
 */
using System;
using System.Collections.Generic;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess; 
using DALDETIA.Connect;
using DALDETIA.Config;
using DALDETIA.Protocol;
using DALDETIA.Protocol.Simulator;
using DALDETIA.Protocol.Simulator.Contactless; 
using DALDETIA.Protocol.Simulator.Protocol;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Protocol.Sequencer.Protocol; 
using DALDETIA.Scope;
using DALDETIA.CyriRia.Enumeration;
using EPinState = DALDETIA.CyriRia.Enumeration.EPinState;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Test.Shmoo;
using DALDETIA.CyriRia.Enumeration.Simulation;
using CSimProtocol = DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol;
using ResonanceFrequency = DALDETIA.Test.ResonanceFrequency;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Abstract of SCL1 coupler.
    /// </summary>
    public class CSCL1 : CouplerType.CouplerContactless, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal, ISequencerLimits, ISimulatorLimits
    {
        /// <summary>Name of coupler</summary>
        public const string NAME = "SCL1";
        //interfaces
        private CProtocolInterfaces m_protocolInterfaces;
        /// <summary>
        /// These interface holders start as null. Each one is built the first time its matching
        /// property below is read, and that same instance is returned after that.
        /// </summary>
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        
        /// <summary>
        /// Stays null until AvailableLicenses finds a daughter board driver newer than 1.06 or a
        /// virtual coupler.
        /// </summary>
        private List<CLicense> m_available_licenses;
        /// <summary>
        /// Filled on first read of AvailableLeds. Nothing in this class adds entries to it.
        /// </summary>
        private List<CouplerLed> _availableLeds;

        /// <summary>Constructor</summary>
        public CSCL1(byte couplerNumber, int resourceID, MPModel.Interfaces.ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            // Registers three simulation interfaces, looked up from fixed values, as soon as the
            // coupler is built. This runs after the base constructor, which supplies
            // m_SimulatorInfo.
            this.m_SimulatorInfo.AddSimulationInterface(CSimProtocol.GetSimProtocolFromValue(65536u));
            this.m_SimulatorInfo.AddSimulationInterface(CSimProtocol.GetSimProtocolFromValue(131072u));
            this.m_SimulatorInfo.AddSimulationInterface(CSimProtocol.GetSimProtocolFromValue(262144u));
        }

        #region interfaces
        /// <summary>Get Protocol Interfaces</summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                // The protocol helper is given the coupler's ComConfig channel and the coupler
                // itself, and it passes them on to the objects it builds.
                if (m_protocolInterfaces == null)
                {
                    m_protocolInterfaces = new CProtocolInterfaces(this.ComConfig, this);
                }
                return m_protocolInterfaces;
            }
        }

        /// <summary>Get Config Interfaces</summary>
        internal override object ConfigInterfaces
        {
            get
            {
                // The configuration helper is built with only the coupler. It creates the SCL1
                // physical parameters in its own constructor.
                if (m_configInterfaces == null)
                {
                    m_configInterfaces = new CConfigInterfaces(this);
                }
                return m_configInterfaces;
            }
        }

        /// <summary>Get Scope Interfaces</summary>
        internal override object ScopeInterfaces
        {
            get
            {
                // The scope helper is built from the coupler's measurement channel.
                if (m_scopeInterfaces == null)
                    m_scopeInterfaces = new CScopeInterfaces(this.ComMeasure, this);
                return m_scopeInterfaces;
            }
        }

        /// <summary>Get Test Interfaces</summary>
        internal override object TestInterfaces
        {
            get
            {
                // The test helper is built from both the test and config channels of the coupler.
                if (m_testInterfaces == null)
                    m_testInterfaces = new CTestInterfaces(this.ComTest, this.ComConfig);
                return m_testInterfaces;
            }
        }

        /// <summary>Get Connect Interfaces</summary>
        internal override object ConnectInterfaces
        {
            get
            {
                // The connect helper is built from the coupler-common channel.
                if (m_connectInterfaces == null)
                    m_connectInterfaces = new CConnectInterfaces(this.ComCouplerCommon, this);
                return m_connectInterfaces;
            }
        }
        #endregion
        /// <summary>Return the list of available licenses</summary>
        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                if (m_available_licenses == null)
                {
                    // Example: a driver version of "1.07" passes the check and "1.06" does not.
                    // When neither the version nor IsVirtual passes, the field stays null. The
                    // check then runs again on every read, so a daughter board found later is
                    // still taken into account.
                    if ((this.DaughterBoard != null && this.DaughterBoard.Version.DriverVersion.CompareTo("1.06") > 0) || this.IsVirtual)
                    {
                        m_available_licenses = CLicense.GetLicensesForDevice(NAME);
                    }
                }
                // Returns null, not an empty list, when the license condition above was not met.
                return m_available_licenses;
            }
        }

        /// <summary>
        /// List of available Leds
        /// </summary>
        public override List<CouplerLed> AvailableLeds
        {
            // Null-coalescing assignment creates the empty list on the first read only. Later
            // reads return the same instance, so callers that add to it change the coupler's list.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }
        /// <summary>Get name of coupler</summary>
        public override string Name { get { return NAME; } }
        /// <summary>Get available protocol</summary>
        public List<EProtocols> Protocols
        {
            get
            {
                // A new list with only ISO 14443 is built on each read. Changing it does not
                // affect the coupler.
                return new List<EProtocols> { EProtocols.Iso14443 };
            }
        }

        /// <summary>
        /// Gets the available pin states sent to the Javacard
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            // Always null for this coupler. No pin-state table is offered.
            get { return null; }
        }

        /// <summary>
        /// Gets whether china-unionpay mode needs to check auth
        /// </summary>
        public bool MustCheckAuth
        {
            // Fixed at false, so no auth check is asked for.
            get { return false;}
        }
        /// <summary>
        /// Return true to indicates that the coupler supports plugin scripting feature.
        /// </summary>
        public bool IsPluginScriptEnable
        {
            get
            {
                // Scripting and test plugins are reported as supported, and the simulator plugin
                // below is not.
                return true;
            }
        }
        /// <summary>
        /// Return true to indicates that the coupler supports plugin test feature.
        /// </summary>
        public bool IsPluginTestEnable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Return true to indicates that the coupler supports plugin simulator feature.
        /// </summary>
        public bool IsPluginSimulatorEnable
        {
            get
            {
                return false;
            }
        }

        private CSequencerInfo m_sequencerInfos;
        /// <summary>
        /// Explicit implementation of ISequencerLimits, so it can be reached only through that
        /// interface. The command table is built once, on first read.
        /// </summary>
        CSequencerInfo ISequencerLimits.SequencerInfo
        {
            get
            {
                if (m_sequencerInfos == null)
                {
                    m_sequencerInfos = new CSequencerInfo();
                    // Sequencer commands are limited to ISO 14443 for the device named by Name.
                    m_sequencerInfos.AvailableCommands =
                        new CSeqAvailableCommands().GetListSeqCommand(new EProtocols[] { EProtocols.Iso14443 }, Name);
                }
                return m_sequencerInfos;
            }
        }

        private CSimulatorInfo m_simulatorInfos;
        /// <summary>
        /// Explicit ISimulatorLimits implementation, built once on first read like the sequencer
        /// info.
        /// </summary>
        CSimulatorInfo ISimulatorLimits.SimulatorInfo
        {
            get
            {
                if (m_simulatorInfos == null)
                {
                    m_simulatorInfos = new CSimulatorInfo();
                    m_simulatorInfos.AvailableCommands =
                        new CSimAvailableCommands().GetListSimCommand(Name, new EProtocols[] { EProtocols.Iso14443, EProtocols.Iso15693 });

                }
                return m_simulatorInfos;
            }
        }


        /// <summary>
        /// Explicit ICoupler member. It stores the value in the base class's Timeout property.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// Return true if the parameter 'spyEvent' is compatible with the device.
        /// </summary>
        /// <param name="spyEvent"></param>
        /// <param name="errorDescription">error information if spy not available</param>
        /// <returns></returns>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            // Every spy event is accepted, so the error text is always set to empty.
            errorDescription = string.Empty;
            return true;
        }

        /// <summary>
        /// Supported card emulation card types
        /// </summary>
        /// <returns>List of supported card emulation card types</returns>
        public override List<CClCardType> GetCardEmulationCardType()
        {
            // Starts from the base class's card types and appends the FeliCa and vicinity
            // sequencer types to that list.
            List<CClCardType> result = base.GetCardEmulationCardType();
            result.Add(CContactLessEFactory.TYPE_Felica_SEQUENCER);
            result.Add(CContactLessEFactory.TYPE_Vicinity_SEQUENCER);
            return result;
        }

        public override bool CardEmulationAvailable
        {
            get { return true; }
        }

        public override bool PrepareCoupler()
        {
            // Protocol features are set up before measurement features. Each call appends entries
            // without checking whether they are already present, and the method always returns
            // true.
            InitializeProtocolFeatures();
            InitializeMeasurementFeatures();
            return true;
        }

        private void InitializeMeasurementFeatures()
        {
            // Adds one resonance-frequency parameter set, built for the 11000 to 24000 steps
            // range.
            MeasurementFeatureSupported.ResonanceFrequencyParametersSupported.Add(ResonanceFrequency.MeasurementParametersBuilder.Build(ResonanceFrequency.EFrequencyRange.Range11000To24000Steps));
        }

        private void InitializeProtocolFeatures()
        {
            // Declares the RX-on, TX-on and TX-out triggers as available for contactless trigger
            // configuration.
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_RX_ON);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_TX_ON);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_TX_OUT);
        }

        /// <summary>Protocol Interfaces</summary>
        private class CProtocolInterfaces
        {
            protected CComConfig m_comConfig;
            protected ICoupler m_coupler;

            protected CRClCommon m_comClCommon;
            protected CContactlessSimulator m_simulator;
            protected CRMisc m_misc;

            /// <summary>
            /// Default, step, minimum and maximum for the trigger delay after TX. They are passed
            /// to CRMisc in that order, which differs from the order they are declared in here.
            /// </summary>
            private const int TRIG_DELAY_AFTER_TX_DEFAULT = 0;
            private const int TRIG_DELAY_AFTER_TX_MIN = 0;
            private const int TRIG_DELAY_AFTER_TX_MAX = 335000000;
            private const int TRIG_DELAY_AFTER_TX_STEP = 20;

            internal CProtocolInterfaces(CComConfig comConfig, ICoupler coupler)
            {
                this.m_comConfig = comConfig;
                this.m_coupler = coupler;
            }

            public CRMisc RMisc
            {
                get
                {
                    if (m_misc == null)
                    {
                        // The factory supplies the trigger-out and SCL1 trigger-configuration
                        // lists that CRMisc is built from.
                        CContactLessEFactory contactLessFactory = new CContactLessEFactory();
                        m_misc = new CRMisc(this.m_comConfig,
                                            contactLessFactory.ListTriggerOut12,
                                            contactLessFactory.ListTriggerConfigSCL1,
                                            TRIG_DELAY_AFTER_TX_DEFAULT, TRIG_DELAY_AFTER_TX_STEP,
                                            TRIG_DELAY_AFTER_TX_MIN, TRIG_DELAY_AFTER_TX_MAX);
                    }
                    return m_misc;
                }
            }

            public CContactlessSimulator Simulator
            {
                get
                {
                    if (m_simulator == null)
                    {
                        // The simulator and common contactless objects receive the coupler, not
                        // the config channel.
                        m_simulator = new CContactlessSimulator(m_coupler);
                    }
                    return m_simulator;
                }
            }

            public CRClCommon RComClCommon
            {
                get
                {
                    if (m_comClCommon == null)
                    {
                        m_comClCommon = new CRClCommon(m_coupler);
                    }
                    return m_comClCommon;
                }
            }
        }

        /// <summary>Configuration Interfaces</summary>
        private class CConfigInterfaces
        {
            protected ICoupler m_coupler;
            protected CContactLessPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                this.m_coupler = attachedCoupler;
                // Unlike the other helpers, this creates the physical parameters right away in the
                // constructor, so Antenna can read them without a null check.
                m_params = new CSCL1PhysicalParams(attachedCoupler);
            }

            #region Config interfaces
                        /// <summary>Antenna configuration</summary>
            public IConfigInterface Antenna
            {
                get
                {
                    // Looks up the antenna entry in the configuration table of the SCL1 physical
                    // parameters.
                    return m_params.Configuration[EConfigInterface.Antenna];
                }
            }
            #endregion
        }

        /// <summary>Scope Interfaces</summary>
        private class CScopeInterfaces
        {
            protected ICoupler m_coupler;
            private CSpy m_spy;
            private CComMeasure m_comMeasure;

            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_comMeasure = comMeasure;
            }

            public CSpy Spy
            {
                get
                {
                    if (m_spy == null)
                    {
                        // SIM_END is not supported in DB below 1.14
                        EClSpyEvent[] temp;
                        // Example: with no daughter board or a driver version of "1.14" or later,
                        // SIM_END is included. With "1.13" only PCD_START and ALL_SPY_TYPES are
                        // used. The event set is fixed when the spy is first built.
                        if (m_coupler.DaughterBoard == null ||
                            m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.14") >= 0)
                        {
                            temp = new EClSpyEvent[]
                                       {
                                           EClSpyEvent.PCD_START,
                                           EClSpyEvent.ALL_SPY_TYPES,
                                           EClSpyEvent.SIM_END
                                       };
                        }
                        else
                        {
                            temp = new EClSpyEvent[]
                                       {
                                           EClSpyEvent.PCD_START,
                                           EClSpyEvent.ALL_SPY_TYPES
                                       };
                        }

                        m_spy = new CSpy(m_comMeasure,temp, m_coupler);
                        // Marks the spy as working with a contactless simulator once it has been
                        // created.
                        m_spy.IsContactLessSimulator = true;
                    }
                    return m_spy;
                }
            }
        }

        /// <summary>Test Interfaces</summary>
        private class CTestInterfaces
        {
            private CComTest m_comTest;
            private CComConfig m_comConfig;
            private CShmooTest m_shmoo;

            internal CTestInterfaces(CComTest comTest, CComConfig comConfig)
            {
                this.m_comTest = comTest;
                this.m_comConfig = comConfig;
            }

            /// <summary>Shmoo test interface</summary>
            public CShmooTest Shmoo
            {
                get
                {
                    if (m_shmoo == null)
                    {
                        // The shmoo test object is created without any arguments, and the same
                        // instance is returned on later reads.
                        m_shmoo = new CShmooTest();
                    }
                    return m_shmoo;
                }
            }
        }

        /// <summary>Coupler common interface</summary>
        private class CConnectInterfaces
        {
            private CCouplerCommon m_couplerCommon;
            private CComCouplerCommon m_comCouplerCommon;
            private ICoupler m_coupler;

            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                this.m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;
            }

            /// <summary>Coupler common interface</summary>
            public CCouplerCommon CouplerCommon
            {
                get
                {
                    if (m_couplerCommon == null)
                    {
                        // Created from the coupler on first read, rather than from the stored
                        // coupler-common channel.
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }
                    return m_couplerCommon;
                }
            }
        }
    }
}
