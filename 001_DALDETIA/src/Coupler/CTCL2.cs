/*
 * Describes a contactless coupler to the rest of the layer: its name, protocols, data rates, card
 * emulation types, licenses and feature flags. It also hands out groups of protocol,
 * configuration, scope, test and connection objects through nested helper classes. Each interface
 * accessor builds its helper on first read and caches it in a field, so later reads share one
 * object and its cached sub-objects. PrepareCoupler fills the inherited feature-support objects,
 * and for a physical board its choices depend on the daughter board's driver version. Results from
 * GetLicenses decide the VHBR receive rates, card emulation, the spy event list and whether the RF
 * field test is offered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using MPModel.Interfaces;
using MPModel.DALDETIA;

using DALDETIA.Accessories;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.DB;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.Simulation;
using CSimProtocol = DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RFeliCa;
using DALDETIA.Scope;
using DALDETIA.Test;
using DALDETIA.Test.ResonanceFrequency;
using DALDETIA.Test.RfFieldMeasurement;
using DALDETIA.Test.Shmoo;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    /// <summary>
    ///     The Class represents the TCL2 coupler.
    /// </summary>
    public class CTCL2 : CouplerContactless, ICoupler, ICouplerTS, ICouplerInternal, DALDETIA.Protocol.Sequencer.ISequencerLimits, DALDETIA.Protocol.Simulator.ISimulatorLimits
    {
        /// <summary>
        /// The name returned by Name, and the key passed to the license lookup and to the sequencer
        /// and simulator command list builders.
        /// </summary>
        public const string NAME = "TCL2";

        /// <summary>
        /// Driver version thresholds for InitializeProtocolFeatures, each passed as the first
        /// argument of CVersionComparer.CompareCouplerDriverVersion against the board's driver
        /// version.
        /// </summary>
        private const string Driver1_28 = "1.28";
        private const string Driver1_29 = "1.29";

        /// <summary>
        /// Cache fields for the lazily built helper objects; each stays null until its accessor is
        /// first read.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Stays null until AvailableLicenses finds a qualifying board or a virtual coupler.
        /// </summary>
        private List<CLicense> m_available_licenses;
        private List<CouplerLed> _availableLeds;

        /// <summary>
        ///     Store sequencer information.
        /// </summary>
        private DALDETIA.Protocol.Sequencer.CSequencerInfo m_sequencerInfos;

        /// <summary>
        ///     Store simulator information.
        /// </summary>
        private DALDETIA.Protocol.Simulator.CSimulatorInfo m_simulatorInfos;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CTCL2" /> class.
        /// </summary>
        /// <param name="couplerNumber">Number of the coupler.</param>
        /// <param name="resourceID">Id used to instanciate the coupler.</param>
        /// <param name="communicator">Communicator.</param>
        public CTCL2(byte couplerNumber, int resourceID, ISynchCommunicator communicator) : base(couplerNumber, resourceID, communicator)
        {
            // Initialize simulator list for TCL2
            m_SimulatorInfo.AddSimulationInterface(CSimProtocol.GetSimProtocolFromValue(524288u));
        }

        #region interface accessor

        /// <summary>
        /// Builds the protocol helper once, then returns it typed as object, so callers cast it to
        /// reach the reader, sequencer and simulator properties.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
                    // The helper keeps these references and builds its protocol objects from them
                    // later, on each property's first read.
                    m_protocolInterfaces = new CProtocolInterfaces(ComContactlessSimulatorHighLevelMode, ComConfig, this);
                }

                return m_protocolInterfaces;
            }
        }

        /// <summary>
        /// Built once from this coupler; the helper creates the TCL2 physical parameters in its
        /// constructor.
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
        /// Scope helper built once; its Spy event list is fixed at the Spy property's first read.
        /// </summary>
        internal override object ScopeInterfaces
        {
            get
            {
                if (m_scopeInterfaces == null)
                {
                    m_scopeInterfaces = new CScopeInterfaces(ComMeasure, this);
                }

                return m_scopeInterfaces;
            }
        }

        /// <summary>
        /// Test helper built once; it holds the test and config channels and this coupler for the
        /// license check in the RF field test.
        /// </summary>
        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                {
                    m_testInterfaces = new CTestInterfaces(ComTest, ComConfig, this);
                }

                return m_testInterfaces;
            }
        }

        /// <summary>
        /// Connection helper built once from the common coupler channel and this coupler.
        /// </summary>
        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                {
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                }

                return m_connectInterfaces;
            }
        }

        /// <summary>
        /// The license list is only loaded when the condition holds; otherwise the field stays null
        /// and the condition is tested again on the next read.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                if (m_available_licenses == null)
                {
                    // This is a plain string CompareTo, not CVersionComparer, so the order follows
                    // string rules rather than numeric parts. A virtual coupler always gets the
                    // list.
                    if ((DaughterBoard != null && DaughterBoard.Version.DriverVersion.CompareTo("1.03") > 0)
                        || IsVirtual)
                    {
                        // Set the available license for typical product
                        m_available_licenses = CLicense.GetLicensesForDevice(NAME);
                    }
                }

                // May return null for a physical board whose driver version does not pass the
                // check or that has no daughter board.
                return m_available_licenses;
            }
        }

        #endregion

        #region ICouplerChild

        /// <summary>
        ///     Gets the available leds.
        /// </summary>
        /// <value>
        ///     The available leds.
        /// </value>
        public override List<CouplerLed> AvailableLeds
        {
            get
            {
                // Created empty on first read and cached; nothing in this class adds LEDs to it.
                return _availableLeds ?? (_availableLeds = new List<CouplerLed>());
            }
        }

        #endregion

        #region ICoupler

        /// <summary>
        /// Always the NAME constant, also used as the key for the command lists and licenses.
        /// </summary>
        public override string Name
        {
            get
            {
                return NAME;
            }
        }

        /// <summary>
        ///     Gets the protocols.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                // A new list is built on each read, so a caller changing it does not affect later
                // reads.
                return new List<EProtocols> {EProtocols.Iso14443, EProtocols.NFC, EProtocols.Iso15693};
            }
        }

        /// <summary>
        ///     Gets the Pin state available for the current coupler.
        /// </summary>
        /// <returns>
        ///     A dictionary containing as code the type of pin and as value a list of pin state.
        /// </returns>
        public Dictionary<SmartCard.EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                // Always null; callers must handle the null rather than expect an empty
                // dictionary.
                return null;
            }
        }

        /// <summary>
        /// These four flags are constant true and do not depend on licenses or driver version.
        /// </summary>
        public bool MustCheckAuth
        {
            get
            {
                return true;
            }
        }

        public bool IsPluginScriptEnable
        {
            get
            {
                return true;
            }
        }

        public bool IsPluginTestEnable
        {
            get
            {
                return true;
            }
        }

        public bool IsPluginSimulatorEnable
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region CCouplerContactless

        /// <summary>
        /// Appends the three high Tx rates to whatever the base returns, with no license check,
        /// unlike the receive side.
        /// </summary>
        public override List<EClDataRateTx> GetAllowedDataRateTx()
        {
            var datarates = base.GetAllowedDataRateTx();
            datarates.Add(EClDataRateTx.ClDataRateTx1695);
            datarates.Add(EClDataRateTx.ClDataRateTx3390);
            datarates.Add(EClDataRateTx.ClDataRateTx6780);

            return datarates;
        }

        /// <summary>
        /// Receive rates start from the base list; the three high rates are added only when the
        /// VHBR license is present.
        /// </summary>
        public override List<EClDataRateRx> GetAllowedDataRateRx()
        {
            var datarates = base.GetAllowedDataRateRx();

            // Licenses are read on every call, so the result follows the license list at call
            // time.
            var licenses = GetLicenses();
            // A null license list counts as no VHBR, so only the base rates come back.
            if (licenses != null && licenses.Contains(CLicense.LICENSE_VHBR))
            {
                datarates.Add(EClDataRateRx.ClDataRateTx1695);
                datarates.Add(EClDataRateRx.ClDataRateTx3390);
                datarates.Add(EClDataRateRx.ClDataRateTx6780);
            }

            return datarates;
        }

        #endregion

        #region ISequencerLimits

        /// <summary>
        /// Explicit implementation, reachable only through ISequencerLimits. Built once; the
        /// command list covers only Iso14443 and Iso15693, even though Protocols also lists NFC.
        /// </summary>
        DALDETIA.Protocol.Sequencer.CSequencerInfo DALDETIA.Protocol.Sequencer.ISequencerLimits.SequencerInfo
        {
            get
            {
                if (m_sequencerInfos == null)
                {
                    // Set list of supported command in sequencer.
                    m_sequencerInfos = new DALDETIA.Protocol.Sequencer.CSequencerInfo
                                       {
                                           AvailableCommands =
                                               new DALDETIA.Protocol.Sequencer.Protocol.CSeqAvailableCommands().GetListSeqCommand(
                                                       new[]
                                                       {
                                                           EProtocols.Iso14443, EProtocols.Iso15693
                                                       }, Name)
                                       };
                }

                return m_sequencerInfos;
            }
        }

        #endregion

        #region ISimulatorLimits

        /// <summary>
        /// Explicit implementation, reachable only through ISimulatorLimits. Built once for the
        /// same two protocols; GetListSimCommand takes the name first, the reverse of the sequencer
        /// builder's argument order.
        /// </summary>
        DALDETIA.Protocol.Simulator.CSimulatorInfo DALDETIA.Protocol.Simulator.ISimulatorLimits.SimulatorInfo
        {
            get
            {
                if (m_simulatorInfos == null)
                {
                    // Set list of supported command in simulator.
                    m_simulatorInfos = new DALDETIA.Protocol.Simulator.CSimulatorInfo
                                       {
                                           AvailableCommands =
                                               new DALDETIA.Protocol.Simulator.Protocol.CSimAvailableCommands().GetListSimCommand(
                                                       Name,
                                                       new[] {EProtocols.Iso14443, EProtocols.Iso15693})
                                       };
                }

                return m_simulatorInfos;
            }
        }

        #endregion

        /// <summary>
        /// Explicit ICoupler member; only stores the value in the inherited Timeout property.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// Every spy event is reported as available, and the error text is always cleared to an
        /// empty string.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            errorDescription = string.Empty;
            return true;
        }

        /// <summary>
        /// Adds the FeliCa, Vicinity and NFC Tag1 sequencer card types to the base list.
        /// </summary>
        public override List<CClCardType> GetCardEmulationCardType()
        {
            var listOfCardType = base.GetCardEmulationCardType();

            listOfCardType.Add(CContactLessEFactory.TYPE_Felica_SEQUENCER);
            listOfCardType.Add(CContactLessEFactory.TYPE_Felica_212_SEQUENCER);
            listOfCardType.Add(CContactLessEFactory.TYPE_Felica_424_SEQUENCER);
            listOfCardType.Add(CContactLessEFactory.TYPE_Vicinity_SEQUENCER);
            listOfCardType.Add(CContactLessEFactory.TYPE_NFC_Tag1);

            return listOfCardType;
        }

        /// <summary>
        /// True only when the license list exists and contains the TCL2 simulator license; it is
        /// checked again on every read.
        /// </summary>
        public override bool CardEmulationAvailable
        {
            get
            {
                var licence = GetLicenses();
                return licence != null && licence.Contains(CLicense.LICENSE_SIMULATOR_TCL2);
            }
        }

        /// <summary>
        /// Same pattern as CardEmulationAvailable, keyed on the VHBR license.
        /// </summary>
        public override bool VhbrAvailable
        {
            get
            {
                var licence = GetLicenses();
                return licence != null && licence.Contains(CLicense.LICENSE_VHBR);
            }
        }

        /// <summary>
        /// A virtual coupler, a missing daughter board or a closed connection falls back to the
        /// base list. So does a protocol lookup that does not yield a CRMisc.
        /// </summary>
        public override List<DbFpga> GetAllFpgas()
        {
            if (IsVirtual || DaughterBoard == null || !IsConnected)
            {
                return base.GetAllFpgas();
            }

            var fpgas = new List<DbFpga>();

            // The misc interface serves only as a check here; its value is not read after the null
            // test.
            var misc = GetProtocolInterface(EProtocolInterface.RMisc) as CRMisc;
            if (misc == null)
            {
                return base.GetAllFpgas();
            }

            // Both entries show the same ModuleConfig value, formatted with the invariant culture.
            // For example, ModuleConfig 5 gives "5" for both, and -1 gives "N/A" for both.
            fpgas.Add(new DbFpga {Name = "FPGA 1", Version = DaughterBoard.Version.ModuleConfig < 0 ? "N/A" : DaughterBoard.Version.ModuleConfig.ToString(CultureInfo.InvariantCulture)});
            fpgas.Add(new DbFpga {Name = "FPGA NO_DET", Version = DaughterBoard.Version.ModuleConfig < 0 ? "N/A" : DaughterBoard.Version.ModuleConfig.ToString(CultureInfo.InvariantCulture)});

            return fpgas;
        }

        #region unknown features

        /// <summary>
        /// Constant capability flags of this coupler; none depends on version or license.
        /// </summary>
        public override bool Tcl2Based
        {
            get
            {
                return true;
            }
        }

        public override bool ActiveModeAvailable
        {
            get
            {
                return true;
            }
        }

        public override bool ObsoleteDualAntennaAvailable
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IConfigPage

        /// <summary>
        /// Protocol features are set before measurement features. The method always returns true,
        /// and no check here prevents a second call from repeating the Add calls.
        /// </summary>
        public override bool PrepareCoupler()
        {
            InitializeProtocolFeatures();
            InitializeMeasurementFeatures();
            return true;
        }

        private void InitializeMeasurementFeatures()
        {
            // Registers one resonance frequency parameter set, built for the 11000-to-24000 steps
            // range.
            MeasurementFeatureSupported.ResonanceFrequencyParametersSupported.Add(MeasurementParametersBuilder.Build(EFrequencyRange.Range11000To24000Steps));
        }

        private void InitializeProtocolFeatures()
        {
            // RF generation capabilities; the maximum RF field value is given as 150 percent.
            RfGenerationFeatureSupported.RfFieldPowerPerThousandSupported = true;
            RfGenerationFeatureSupported.MaximumRfFieldValuePercentSupported = 150;
            RfGenerationFeatureSupported.CollisionAvoidancePerThousandSupported = true;
            RfGenerationFeatureSupported.RxExternSupported = true;

            // The four trigger sources this coupler offers for contactless triggers.
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_DELAY_AFTER_TX);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_RX_ON);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_TX_ON);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_TX_OUT);

            // A virtual coupler gets every sequencer and high-level feature without any version
            // check. PowerLevelIndication is only ever set on this virtual path.
            if (IsVirtual)
            {
                SetProtocol14443ToVirtualProduct();
                SetProtocolVicinityToVirtualProduct();
            }
            else
            {
                // On the physical path DaughterBoard is read without a null check, so a physical
                // coupler needs its daughter board set before PrepareCoupler runs. This threshold
                // enables the Type A and Vicinity sequencer features together.
                if (CVersionComparer.CompareCouplerDriverVersion(Driver1_28, DaughterBoard.Version.DriverVersion) >= 0)
                {
                    // Specify that the sequencer for Type A is available on this coupler.
                    Protocol14443FeatureSupported.DynamicUidSequencerReader = true;
                    Protocol14443FeatureSupported.AutoSwtxSequencerReader = true;

                    // Specify that the sequencer for Vicinity (15693) is available on this coupler.
                    ProtocolVicinityFeatureSupported.EofVicinityReaderSequencer = true;
                }

                // A separate test against the second threshold controls only the Vicinity
                // high-level commands, independent of the first test.
                if (CVersionComparer.CompareCouplerDriverVersion(Driver1_29, DaughterBoard.Version.DriverVersion) >= 0)
                {
                    ProtocolVicinityFeatureSupported.HighLevelCommands = true;
                }
            }
        }

        /// <summary>
        /// Type A flags for the virtual product; the physical path sets the same two sequencer
        /// flags but not PowerLevelIndication.
        /// </summary>
        private void SetProtocol14443ToVirtualProduct()
        {
            Protocol14443FeatureSupported.PowerLevelIndication = true;
            Protocol14443FeatureSupported.DynamicUidSequencerReader = true;
            Protocol14443FeatureSupported.AutoSwtxSequencerReader = true;
        }

        /// <summary>
        /// Vicinity flags for the virtual product, the same pair the physical path sets across its
        /// two version checks.
        /// </summary>
        private void SetProtocolVicinityToVirtualProduct()
        {
            ProtocolVicinityFeatureSupported.EofVicinityReaderSequencer = true;
            ProtocolVicinityFeatureSupported.HighLevelCommands = true;
        }

        #endregion

        #region class CProtocolInterfaces

        /// <summary>
        /// Holds the reader, sequencer and simulator objects for this coupler. Each property
        /// creates its object on first read and then returns the same instance. Reader objects take
        /// the config channel plus the coupler's communicator and number. The sequencer, simulator
        /// and common object take the coupler itself, and the high-level simulators take the
        /// high-level simulator channel.
        /// </summary>
        private class CProtocolInterfaces
        {
            /// <summary>
            /// Trigger delay settings passed to CRMisc: default 0, range 0 to 335000000, step 20.
            /// </summary>
            private const int TRIG_DELAY_AFTER_TX_DEFAULT = 0;
            private const int TRIG_DELAY_AFTER_TX_MIN = 0;
            private const int TRIG_DELAY_AFTER_TX_MAX = 335000000;
            private const int TRIG_DELAY_AFTER_TX_STEP = 20;

            // Available protocols
            private CComConfig m_comConfig;
            /// <summary>
            /// Its Communicator and CouplerNumber are read when each reader object is first built,
            /// and those values stay with the cached object.
            /// </summary>
            private ICoupler m_coupler;
            private CR14443_TypeB m_typeB;
            private CR14443_TypeA m_typeA;
            private DALDETIA.Protocol.RMifare.CRMifare m_mifare;
            private CRFeliCa m_felica;
            private CComContactlessSimulatorHighLevelMode m_comHighLevelSimulator;
            private CRClCommon m_comClCommon;
            private DALDETIA.Protocol.Sequencer.Contactless.CContactlessSequencer m_sequencer;
            private CRNfc m_nfc;
            private CR15693 m_Vicinity;
            private DALDETIA.Protocol.Simulator.Contactless.HighLevelMode.C14443Simulator_TypeA m_HighLevelMoveSimulator_TypeA;
            private DALDETIA.Protocol.Simulator.Contactless.HighLevelMode.C14443Simulator_TypeB m_HighLevelMoveSimulator_TypeB;
            private DALDETIA.Protocol.Simulator.Contactless.CContactlessSimulator m_simulator;
            private CRMisc m_misc;

            internal CProtocolInterfaces(CComContactlessSimulatorHighLevelMode comHighLevelSimulator, CComConfig comConfig, ICoupler coupler)
            {
                m_comHighLevelSimulator = comHighLevelSimulator;
                m_comConfig = comConfig;
                m_coupler = coupler;
            }

            public CRMisc RMisc
            {
                get
                {
                    if (m_misc == null)
                    {
                        var des = new CContactLessEFactory();
                        // The constants are passed as default, step, min and max, which is not
                        // their declaration order. The factory supplies the trigger-out list and
                        // the TCL2 trigger configuration list.
                        m_misc = new CRMisc(m_comConfig, des.ListTriggerOut123, des.ListTriggerConfigTCL2, TRIG_DELAY_AFTER_TX_DEFAULT, TRIG_DELAY_AFTER_TX_STEP, TRIG_DELAY_AFTER_TX_MIN, TRIG_DELAY_AFTER_TX_MAX);
                    }

                    return m_misc;
                }
            }

            public DALDETIA.Protocol.Sequencer.Contactless.CContactlessSequencer Sequencer
            {
                get
                {
                    if (m_sequencer == null)
                    {
                        m_sequencer = new DALDETIA.Protocol.Sequencer.Contactless.CContactlessSequencer(m_coupler);
                    }

                    return m_sequencer;
                }
            }

            public DALDETIA.Protocol.Simulator.Contactless.CContactlessSimulator Simulator
            {
                get
                {
                    if (m_simulator == null)
                    {
                        // The simulator is created with OpenChannelRequired set to true, and the
                        // flag is not changed here afterwards.
                        m_simulator = new DALDETIA.Protocol.Simulator.Contactless.CContactlessSimulator(m_coupler)
                        {
                            OpenChannelRequired = true
                        };
                    }

                    return m_simulator;
                }
            }

            public DALDETIA.Protocol.Simulator.Contactless.HighLevelMode.C14443Simulator_TypeA HighLevelMoveSimulator_TypeA
            {
                get
                {
                    if (m_HighLevelMoveSimulator_TypeA == null)
                    {
                        // Both high-level simulators share the single high-level simulator channel
                        // given to this helper.
                        m_HighLevelMoveSimulator_TypeA = new DALDETIA.Protocol.Simulator.Contactless.HighLevelMode.C14443Simulator_TypeA(m_comHighLevelSimulator);
                    }

                    return m_HighLevelMoveSimulator_TypeA;
                }
            }

            public DALDETIA.Protocol.Simulator.Contactless.HighLevelMode.C14443Simulator_TypeB HighLevelMoveSimulator_TypeB
            {
                get
                {
                    if (m_HighLevelMoveSimulator_TypeB == null)
                    {
                        m_HighLevelMoveSimulator_TypeB = new DALDETIA.Protocol.Simulator.Contactless.HighLevelMode.C14443Simulator_TypeB(m_comHighLevelSimulator);
                    }

                    return m_HighLevelMoveSimulator_TypeB;
                }
            }

            public CR14443_TypeB RtypeB
            {
                get
                {
                    if (m_typeB == null)
                    {
                        // The communicator and coupler number are captured at first read; the
                        // cached object keeps them for later calls.
                        m_typeB = new CR14443_TypeB(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_typeB;
                }
            }

            public CRClCommon RComClCommon
            {
                get
                {
                    if (m_comClCommon == null)
                    {
                        // Unlike the reader objects, this takes only the coupler.
                        m_comClCommon = new CRClCommon(m_coupler);
                    }

                    return m_comClCommon;
                }
            }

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

            public DALDETIA.Protocol.RMifare.CRMifare RMifare
            {
                get
                {
                    if (m_mifare == null)
                    {
                        m_mifare = new DALDETIA.Protocol.RMifare.CRMifare(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_mifare;
                }
            }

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

            public CRNfc RNfc
            {
                get
                {
                    if (m_nfc == null)
                    {
                        m_nfc = new CRNfc(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_nfc;
                }
            }

            public CR15693 RVicinity
            {
                get
                {
                    if (m_Vicinity == null)
                    {
                        m_Vicinity = new CR15693(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_Vicinity;
                }
            }
        }

        #endregion

        #region class CConfigInterfaces

        /// <summary>
        /// Creates one TCL2 physical-parameter object in its constructor, and each property returns
        /// the entry stored under its key in that object's Configuration.
        /// </summary>
        private class CConfigInterfaces
        {
            protected ICoupler m_coupler;
            protected CContactLessPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_params = new CTCL2PhysicalParams(attachedCoupler);
            }

            public IConfigInterface Antenna
            {
                get
                {
                    // All five properties read the same m_params instance, so every caller sees
                    // one shared configuration per coupler.
                    return m_params.Configuration[EConfigInterface.Antenna];
                }
            }

            public IConfigInterface TypeA
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.TypeA];
                }
            }

            public IConfigInterface TypeB
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.TypeB];
                }
            }

            public IConfigInterface Felica
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.Felica];
                }
            }

            public IConfigInterface Vicinity
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.Vicinity];
                }
            }
        }

        #endregion

        #region class CScopeInterfaces

        /// <summary>
        /// Exposes the spy built for this coupler, with an event list chosen once from licenses and
        /// driver version.
        /// </summary>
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
                        EClSpyEvent[] events;
                        // A physical coupler without the VHBR license gets all three events,
                        // including RmwCmd, and returns at once without checking the driver
                        // version.
                        if (m_coupler != null && !m_coupler.IsVirtual)
                        {
                            var licences = m_coupler.GetLicenses();

                            // A null license list is treated like a list without VHBR.
                            if (licences == null || !licences.Contains(CLicense.LICENSE_VHBR))
                            {
                                events = new[]
                                         {
                                             EClSpyEvent.ClErrorCodeOnly, EClSpyEvent.ClAll,
                                             EClSpyEvent.RmwCmd
                                         };
                                m_spy = new CSpy(m_comMeasure, events, m_coupler);
                                return m_spy;
                            }
                        }

                        // Without a daughter board, or with a driver version from "1.10" up to but
                        // not including "10.00", RmwCmd is offered; other versions get only the
                        // two Cl events. The versions are compared part by part as numbers, so
                        // "9.00" sorts below "10.00".
                        if (m_coupler.DaughterBoard == null || (CVersionComparer.CompareCouplerDriverVersion("1.10", m_coupler.DaughterBoard.Version.DriverVersion) >= 0 && CVersionComparer.CompareCouplerDriverVersion("10.00", m_coupler.DaughterBoard.Version.DriverVersion) < 0))
                        {
                            // Only virtual couplers and physical ones holding the VHBR license
                            // reach this version test.
                            events = new[] {EClSpyEvent.ClErrorCodeOnly, EClSpyEvent.ClAll, EClSpyEvent.RmwCmd};
                        }
                        else
                        {
                            events = new[] {EClSpyEvent.ClErrorCodeOnly, EClSpyEvent.ClAll};
                        }

                        // The spy is cached, so licenses and driver version at first read fix its
                        // event list for the life of this helper.
                        m_spy = new CSpy(m_comMeasure, events, m_coupler);
                    }

                    return m_spy;
                }
            }
        }

        #endregion

        #region class CTestInterfaces

        /// <summary>
        /// Builds the measurement tests on first read with fixed cable settings. The RF field test
        /// is withheld on a physical coupler holding the VHBR license.
        /// </summary>
        private class CTestInterfaces
        {
            /// <summary>
            /// Help text handed to the RF field measurement test; the steps tell the user how to
            /// connect the coil to the ANT FIELD connector.
            /// </summary>
            private const string Tcl2Help = "MP300 TCL2 is able to measure its own RF field.\r\n" +
                                            "1) Connect a calibration coil (e.g. 907-2153 antenna) to ANT FIELD connector\r\n" +
                                            "2) Position the coil on the Transmission antenna (e.g. 907-2215 antenna).";

            private CImpedanceMeasurementTest _impMeasureTest;
            private CResonanceFrequencyTest _resonanceFrequency;
            private CRfFieldMeasurement _rfFieldMeasurement;
            private CShmooTest _shmoo;
            private readonly CComTest _comTest;
            private readonly CComConfig _comConfig;
            private readonly ICoupler _coupler;

            internal CTestInterfaces(CComTest comTest, CComConfig comConfig, ICoupler attachedCoupler)
            {
                _comTest = comTest;
                _comConfig = comConfig;
                _coupler = attachedCoupler;
            }

            public CShmooTest Shmoo
            {
                get
                {
                    if (_shmoo == null)
                    {
                        // The shmoo test takes no channel or coupler.
                        _shmoo = new CShmooTest();
                    }

                    return _shmoo;
                }
            }

            public CImpedanceMeasurementTest ImpedanceTest
            {
                get
                {
                    if (_impMeasureTest == null)
                    {
                        // Impedance uses automatic cable compensation and the SmbSma cable type;
                        // the resonance test below uses no compensation.
                        _impMeasureTest = new CImpedanceMeasurementTest(_comTest, _comConfig, EClCableCompensationMethod.CableCompensationAutomatic, false, false, ECableType.SmbSma);
                    }

                    return _impMeasureTest;
                }
            }

            public CResonanceFrequencyTest ResonanceFrequencyTest
            {
                get
                {
                    if (_resonanceFrequency == null)
                    {
                        _resonanceFrequency = new CResonanceFrequencyTest(_comTest, false, false, EClCableCompensationMethod.CableCompensationNone);
                    }

                    return _resonanceFrequency;
                }
            }


            /// <summary>
            /// Returns null for a physical coupler with the VHBR license, so callers must check for
            /// null. The license is checked on every read, before any cached test is returned.
            /// </summary>
            public CRfFieldMeasurement RfFieldMeasurementTest
            {
                get
                {
                    if (_coupler != null && !_coupler.IsVirtual)
                    {
                        var licences = _coupler.GetLicenses();
                        if (licences != null && licences.Contains(CLicense.LICENSE_VHBR))
                        {
                            return null;
                        }
                    }

                    // The test is created on the first read that passes the license check and
                    // reused afterwards.
                    return _rfFieldMeasurement ?? (_rfFieldMeasurement = new CRfFieldMeasurement(_comTest, false, Tcl2Help));
                }
            }
        }

        #endregion

        #region class CConnectInterfaces

        /// <summary>
        /// Provides the common coupler object, built on first read from the coupler reference.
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
                        // Built from the coupler alone; the common channel passed to the
                        // constructor is stored in m_comCouplerCommon but not used in this
                        // construction.
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }

                    return m_couplerCommon;
                }
            }
        }

        #endregion
    }
}
