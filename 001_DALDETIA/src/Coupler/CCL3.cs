/*
 * Describes one contactless coupler model to the rest of the library: its name, protocols,
 * licences, data rates, card-emulation types and feature flags. Five helper groups (protocol
 * readers, configuration parameters, scope, tests and connection) are created lazily on first read
 * of their object-typed properties and then reused for the life of the coupler. Answers that
 * depend on licences come from GetLicenses and from the daughter-board driver version string, and
 * virtual couplers skip the licence and version checks in several places. PrepareCoupler writes
 * this model's entries into the base class's feature-support tables, so those tables only show
 * them after it has run.
 */
namespace DALDETIA.Coupler
{
    using MPModel.Interfaces;
    using MPModel.DALDETIA;
    using MPModel.Tools.Enums;
    using DALDETIA.Accessories;
    using DALDETIA.Config;
    using DALDETIA.Connect;
    using DALDETIA.Coupler.CouplerType;
    using DALDETIA.Coupler.PhysicalParams;
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration;
    using DALDETIA.CyriRia.Enumeration.ContactLess;
    using DALDETIA.CyriRia.Enumeration.Simulation;
    using CSimProtocol = DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol;
    using DALDETIA.Protocol;
    using DALDETIA.Protocol.RFeliCa;
    using DALDETIA.Protocol.RMifare;
    using DALDETIA.Protocol.Simulator;
    using DALDETIA.Protocol.Simulator.Contactless;
    using DALDETIA.Protocol.Simulator.Protocol;
    using DALDETIA.SmartCard;
    using DALDETIA.Test;
    using DALDETIA.Test.RfFieldMeasurement;
    using DALDETIA.Test.ResonanceFrequency;
    using DALDETIA.Test.Shmoo;
    using DALDETIA.Tools;
    using System.Collections.Generic;

    /// <summary>
    /// Coupler model that adds this device's rates, card types, licences and helper groups on top
    /// of the shared contactless coupler base.
    /// </summary>
    public class CCL3 : CouplerContactless, ICoupler, ICouplerTS, ICouplerInternal, ISimulatorLimits
    {
        /// <summary>
        /// Used as the Name value and as the key for both the licence lookup and the simulator
        /// command lookup.
        /// </summary>
        public const string NAME = "CL3";

        #region fields

        /// <summary>
        /// Each of these five helper fields stays null until its matching property is first read,
        /// then holds that single instance.
        /// </summary>
        private CProtocolInterfaces _protocolInterfaces;
        private CConfigInterfaces _configInterfaces;
        private CScopeInterfaces _scopeInterfaces;
        private CTestInterfaces _testInterfaces;
        private CConnectInterfaces _connectInterfaces;
        private Dictionary<EPin, List<EPinState>> _pinStateAvailable; //definition of pin state available on each card
        /// <summary>
        /// Stays null until AvailableLicenses is first read, which then fills it through
        /// AddLicenses.
        /// </summary>
        private List<CLicense> _availableLicenses;
        private List<CouplerLed> _availableLeds;
        /// <summary>
        /// Set only by the explicit ISimulatorLimits property; it is a new object, separate from
        /// the m_SimulatorInfo filled in the constructor.
        /// </summary>
        private CSimulatorInfo _simulatorInfos;
        #endregion fields

        #region properties

        /// <summary>
        /// Gets the protocol interface.
        /// </summary>
        /// <value>
        /// The protocol interface.
        /// </value>
        internal override object ProtocolInterfaces => _protocolInterfaces ?? (_protocolInterfaces = new CProtocolInterfaces(ComIso, ComConfig, this));

        /// <summary>
        /// The configuration group takes the coupler itself so that its physical-parameter objects
        /// are built against this coupler.
        /// </summary>
        internal override object ConfigInterfaces => _configInterfaces ?? (_configInterfaces = new CConfigInterfaces(this));

        /// <summary>
        /// Gets the scope interface.
        /// </summary>
        /// <value>
        /// The scope interface.
        /// </value>
        internal override object ScopeInterfaces => _scopeInterfaces ?? (_scopeInterfaces = new CScopeInterfaces());

        /// <summary>
        /// The test group shares the test and configuration channels with every test object it
        /// creates.
        /// </summary>
        internal override object TestInterfaces => _testInterfaces ?? (_testInterfaces = new CTestInterfaces(ComTest, ComConfig));

        /// <summary>
        /// ComCouplerCommon is passed along, but the connect group only keeps the coupler
        /// reference.
        /// </summary>
        internal override object ConnectInterfaces => _connectInterfaces ?? (_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this));

        /// <summary>
        /// Gets the available licences .
        /// </summary>
        /// <value>
        /// The available license.
        /// </value>
        internal override List<CLicense> AvailableLicenses
        {
            // The list is built once by AddLicenses, and later reads return the same list,
            // including any removals made there.
            get
            {
                if (_availableLicenses == null)
                {
                    AddLicenses();
                }
                return _availableLicenses;
            }
        }

        public override List<CouplerLed> AvailableLeds => _availableLeds ?? (_availableLeds = new List<CouplerLed>());

        public override string Name => NAME;

        /// <summary>
        /// Each read returns a new list of three protocols, so callers may change it without
        /// touching the coupler.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                List<EProtocols> list = new List<EProtocols>()
                                        {
                                            EProtocols.Iso14443,
                                            EProtocols.Iso15693,
                                            EProtocols.NFC
                                        };
                return list;
            }
        }

        /// <summary>
        /// Always reports no pin-state table for this contactless model.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable => null;

        /// <summary>
        /// Builds a new dictionary on every read that maps the Advanced and Nominal modes to their
        /// display names.
        /// </summary>
        public override Dictionary<EClImpedanceMeasurementMode, string> AvailableImpedanceTestModes => new Dictionary<EClImpedanceMeasurementMode, string>
                                                                                                      {
                                                                                                          { EClImpedanceMeasurementMode.Advanced, EnumTypeConverter.GetDisplayName(EClImpedanceMeasurementMode.Advanced) },
                                                                                                          { EClImpedanceMeasurementMode.Nominal, EnumTypeConverter.GetDisplayName(EClImpedanceMeasurementMode.Nominal) }
                                                                                                      };

        /// <summary>
        /// Fixed capability flags: authentication checks are always required, and script and test
        /// plugins are enabled while the simulator plugin is not.
        /// </summary>
        public bool MustCheckAuth => true;

        public bool IsPluginScriptEnable => true;

        public bool IsPluginTestEnable => true;

        public bool IsPluginSimulatorEnable => false;

        #endregion properties

        #region Constructors

        public CCL3(byte couplerNumber, int resourceId, ISynchCommunicator communicator)
            : base(couplerNumber, resourceId, communicator)
        {
            // Registers one simulation protocol on the base class's simulator info as soon as the
            // coupler is built.
            m_SimulatorInfo.AddSimulationInterface(CSimProtocol.GetSimProtocolFromValue(524288u));
        }

        #endregion Constructors

        #region ISimulatorLimits

        CSimulatorInfo ISimulatorLimits.SimulatorInfo
        {
            // Lazily builds a separate simulator info whose command list is looked up by this
            // coupler's name for ISO 14443 and ISO 15693 only.
            get { return _simulatorInfos ?? (_simulatorInfos = new CSimulatorInfo() { AvailableCommands = new CSimAvailableCommands().GetListSimCommand(Name, EProtocols.Iso14443, EProtocols.Iso15693) }); }
        }

        #endregion

        #region methods

        /// <summary>
        /// Explicit interface member that only stores the value in the base Timeout property.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// Accepts every spy event and clears the error text so that no stale message is left for
        /// the caller.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            errorDescription = string.Empty;
            return true;
        }

        private void AddLicenses()
        {
            // Starts from the licences registered for this device name, then removes the two below
            // in the cases tested.
            _availableLicenses = CLicense.GetLicensesForDevice(NAME);

            // Because IsVirtual is tested first, a virtual coupler never reads DaughterBoard; a
            // real one loses the advanced-measurement licence when the driver version string
            // compares equal to or above "1.08". The comparison is done on strings, not numbers.
            if (IsVirtual || (_availableLicenses.Contains(CLicense.LICENSE_ADVANCED_MEAS_CL3) && DaughterBoard.Version.DriverVersion.CompareTo("1.08") >= 0))
                _availableLicenses.Remove(CLicense.LICENSE_ADVANCED_MEAS_CL3);

            // Same pattern for VHBR, but with a strict greater-than, so a driver reporting exactly
            // "1.08" keeps this licence while it loses the one above.
            if (IsVirtual || (_availableLicenses.Contains(CLicense.LICENSE_VHBR) && DaughterBoard.Version.DriverVersion.CompareTo("1.08") > 0))
                _availableLicenses.Remove(CLicense.LICENSE_VHBR);
        }

        public override List<EClDataRateTx> GetAllowedDataRateTx()
        {
            // Takes the base list and always appends the three higher transmit rates, with no
            // licence or version check.
            List<EClDataRateTx> allowedDataRate = base.GetAllowedDataRateTx();
            allowedDataRate.Add(EClDataRateTx.DataRateTx1695);
            allowedDataRate.Add(EClDataRateTx.DataRateTx3390);
            allowedDataRate.Add(EClDataRateTx.DataRateTx6780);

            return allowedDataRate;
        }

        public override List<EClDataRateRx> GetAllowedDataRateRx()
        {
            // The receive side adds the three higher rates only in the case tested below.
            List<EClDataRateRx> allowedDataRate = base.GetAllowedDataRateRx();

            List<CLicense> licences = GetLicenses();

            // Any one condition is enough: the VHBR licence, a virtual coupler, or a driver
            // version string above "1.08". For example, a real coupler without the licence on
            // driver "1.09" still gets the rates.
            if ((licences != null && licences.Contains(CLicense.LICENSE_VHBR)) || IsVirtual || DaughterBoard.Version.DriverVersion.CompareTo("1.08") > 0)
            {
                allowedDataRate.Add(EClDataRateRx.DataRateRx1695);
                allowedDataRate.Add(EClDataRateRx.DataRateRx3390);
                allowedDataRate.Add(EClDataRateRx.DataRateRx6780);
            }

            return allowedDataRate;
        }

        public override List<CClCardType> GetCardEmulationCardType()
        {
            // Extends the base emulation types with three FeliCa sequencer types, the vicinity
            // sequencer and NFC Tag 1.
            List<CClCardType> cardTypeList = base.GetCardEmulationCardType();

            cardTypeList.Add(CContactLessEFactory.TYPE_Felica_SEQUENCER);
            cardTypeList.Add(CContactLessEFactory.TYPE_Felica_212_SEQUENCER);
            cardTypeList.Add(CContactLessEFactory.TYPE_Felica_424_SEQUENCER);
            cardTypeList.Add(CContactLessEFactory.TYPE_Vicinity_SEQUENCER);
            cardTypeList.Add(CContactLessEFactory.TYPE_NFC_Tag1);

            return cardTypeList;
        }

        public override bool CardEmulationAvailable
        {
            get
            {
                // Card emulation depends only on the TCL2 simulator licence; a null licence list
                // gives false.
                List<CLicense> licences = GetLicenses();

                if (licences != null && licences.Contains(CLicense.LICENSE_SIMULATOR_TCL2))
                    return true;
                else
                    return false;
            }
        }

        public override bool CardEmulationSequencerWaitTrigInAvailable => false;

        public override bool PrepareCoupler()
        {
            // Unlike the other licence checks, this list is used without a null test.
            List<CLicense> licenses = GetLicenses();

            // Sets the external receive flag for every instance, whatever its licences.
            RfGenerationFeatureSupported.RxExternSupported = true;

            // VOV and carrier-frequency measurements are switched on only for couplers that hold
            // the simulator licence.
            if (licenses.Contains(CLicense.LICENSE_SIMULATOR_TCL2))
            {
                MeasurementFeatureSupported.VovMeasurementAvalaible = true;
                MeasurementFeatureSupported.RfCarrierFrequencyMeasurementAvailable = true;
            }

            // Each call appends one more resonance-frequency parameter set for the
            // 11000-to-24000-steps range, and the method always reports success.
            MeasurementFeatureSupported.ResonanceFrequencyParametersSupported.Add(MeasurementParametersBuilder.Build(EFrequencyRange.Range11000To24000Steps));

            return true;
        }

        public override bool ObsoleteDualAntennaAvailable => true;

        #endregion methods

        #region interfaces
        /// <summary>
        /// Holds the protocol reader objects; each reader is created on first read and shares the
        /// coupler's configuration channel, communicator and coupler number.
        /// </summary>
        private sealed class CProtocolInterfaces
        {
            private readonly CComConfig _comConfig;
            private readonly ICoupler _coupler;
            private CR14443_TypeB _typeB;
            private CR14443_TypeA _typeA;
            private CRMifare _mifare;
            private CRFeliCa _felica;
            private readonly CComIso _comIso;
            private CRClCommon _comClCommon;
            private CR15693 _vicinity;
            private CRNfc _nfc;
            private CR7816 _r7816;
            private CRMisc _rMisc;
            private CRCardDetect _rCardDetect;
            private CRAsynchronous _rAsynchonous;
            private CContactlessSimulator _simulator;
            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                _comIso = comIso;
                _comConfig = comConfig;
                _coupler = coupler;
            }

            public CContactlessSimulator Simulator
            {
                get
                {
                    // On a real coupler the licence is checked on every read, before the cached
                    // instance is returned, so a missing licence gives null even after creation;
                    // virtual couplers and a null coupler skip the check.
                    if (_coupler != null && !_coupler.IsVirtual)
                    {
                        List<CLicense> licences = _coupler.GetLicenses();

                        if (licences == null || !licences.Contains(CLicense.LICENSE_SIMULATOR_TCL2))
                            return null;
                    }
                    // The simulator is created once with OpenChannelRequired set and reused
                    // afterwards.
                    return _simulator ?? (_simulator = new CContactlessSimulator(_coupler) { OpenChannelRequired = true });
                }
            }

            /// <summary>
            /// Asynchronous, ISO 7816 and card-detect readers are not offered by this coupler and
            /// always read as null.
            /// </summary>
            public CRAsynchronous RAsynchronous => null;

            public CR7816 R7816 => null;

            public CRMisc RMisc => _rMisc ?? (_rMisc = new CRMisc(_comConfig));

            public CRCardDetect RCardDetect => null;

            public CR14443_TypeB RtypeB => _typeB ?? (_typeB = new CR14443_TypeB(_comConfig, _coupler.Communicator, _coupler.CouplerNumber));

            /// <summary>
            /// The common contactless reader receives the whole coupler rather than the separate
            /// channel arguments.
            /// </summary>
            public CRClCommon RComClCommon => _comClCommon ?? (_comClCommon = new CRClCommon(_coupler));

            public CR14443_TypeA RtypeA => _typeA ?? (_typeA = new CR14443_TypeA(_comConfig, _coupler.Communicator, _coupler.CouplerNumber));

            public CRMifare RMifare => _mifare ?? (_mifare = new CRMifare(_comConfig, _coupler.Communicator, _coupler.CouplerNumber));

            public CRFeliCa RFelica => _felica ?? (_felica = new CRFeliCa(_comConfig, _coupler.Communicator, _coupler.CouplerNumber));

            public CR15693 RVicinity => _vicinity ?? (_vicinity = new CR15693(_comConfig, _coupler.Communicator, _coupler.CouplerNumber));

            public CRNfc RNfc => _nfc ?? (_nfc = new CRNfc(_comConfig, _coupler.Communicator, _coupler.CouplerNumber));
        }

        /// <summary>
        /// Builds both the contactless and the contact physical-parameter objects as soon as the
        /// group is created, and exposes contactless entries by key.
        /// </summary>
        private sealed class CConfigInterfaces
        {
            private readonly CContactLessPhysicalParams _paramsCL;
            private readonly CContactPhysicalParams _params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                _paramsCL = new CCL3PhysicalParamsContactless(attachedCoupler);
                _params = new CCL3PhysicalParamsContact(attachedCoupler);
            }

            #region ContactLess

            /// <summary>
            /// Each property looks up its entry in the contactless configuration table on every
            /// read, with no caching here.
            /// </summary>
            public IConfigInterface Antenna => _paramsCL.Configuration[EConfigInterface.Antenna];

            public IConfigInterface TypeA => _paramsCL.Configuration[EConfigInterface.TypeA];

            public IConfigInterface TypeB => _paramsCL.Configuration[EConfigInterface.TypeB];

            public IConfigInterface Felica => _paramsCL.Configuration[EConfigInterface.Felica];

            public IConfigInterface Vicinity => _paramsCL.Configuration[EConfigInterface.Vicinity];

            #endregion ContactLess
        }

        /// <summary>
        /// Empty group: this coupler offers no scope interfaces.
        /// </summary>
        private sealed class CScopeInterfaces
        {
            public CScopeInterfaces()
            {
            }
        }

        /// <summary>
        /// Holds the measurement tests; each is created on first read and reused, and the
        /// channel-based ones share the stored test and configuration channels.
        /// </summary>
        private sealed class CTestInterfaces
        {
            /// <summary>
            /// Instruction text shown with the RF field measurement test; it is passed to that
            /// test's constructor.
            /// </summary>
            private const string Tcl3Help = "VELNEZA CL3 is able to measure an external RF field and its own RF field.\r\n" +
                                            "1) Select either Calibration coil 1 (e.g. 907-2475 antenna) or Calibration coil 2 according to the coil used.\r\n" +
                                            "2) Connect the coil to ANALOG IN connector using a 50cm coaxial cable\r\n" +
                                            "3) Position the coil on the antenna of the contactless reader.";

            private CImpedanceMeasurementTest _impMeasureTest;
            private CResonanceFrequencyTest _resonanceFrequency;
            private CLoadModulationAmplitudeTest _loadModulationAmplitude;
            private readonly CComTest _comTest;
            private readonly CComConfig _comConfig;
            private CShmooTest _shmoo;
            private CRfFieldMeasurement _rfFieldMeasurement;

            internal CTestInterfaces(CComTest comTest, CComConfig comConfig)
            {
                _comTest = comTest;
                _comConfig = comConfig;
            }

            private List<EPin> InitializeLeakageTestPinList()
            {
                // Returns a new list of six contact pins, with C4 absent.
                List<EPin> pinEList = new List<EPin>() { EPin.C1, EPin.C2, EPin.C3, EPin.C5, EPin.C6, EPin.C7 };

                return pinEList;
            }

            #region Retrieve DALDETIA

            #region Test
            /// <summary>
            /// Shmoo is the only test here built without the communication channels.
            /// </summary>
            public CShmooTest Shmoo => _shmoo ?? (_shmoo = new CShmooTest());
          
            #region V4
            /// <summary>
            /// Impedance testing uses the system cable-compensation method with an SMB-SMA cable
            /// type.
            /// </summary>
            public CImpedanceMeasurementTest ImpedanceTest => _impMeasureTest ?? (_impMeasureTest = new CImpedanceMeasurementTest(_comTest, _comConfig, EClCableCompensationMethod.System, false, true, ECableType.SmbSma));

            /// <summary>
            /// Resonance frequency uses additive cable compensation, unlike the system method used
            /// for impedance.
            /// </summary>
            public CResonanceFrequencyTest ResonanceFrequencyTest => _resonanceFrequency ?? (_resonanceFrequency = new CResonanceFrequencyTest(_comTest, true, true, EClCableCompensationMethod.Additive));

            public CLoadModulationAmplitudeTest LoadModulationAmplitudeTest => _loadModulationAmplitude ?? (_loadModulationAmplitude = new CLoadModulationAmplitudeTest(_comTest, _comConfig));

            public CRfFieldMeasurement RfFieldMeasurementTest => _rfFieldMeasurement ?? (_rfFieldMeasurement = new CRfFieldMeasurement(_comTest, true, Tcl3Help, false));

            #endregion V4
            #endregion Test

            #endregion Retrieve DALDETIA
        }

        private sealed class CConnectInterfaces
        {
            private CCouplerCommon _couplerCommon;
            private readonly ICoupler _coupler;
            /// <summary>
            /// Only the coupler is stored; the common-communication argument is not kept.
            /// </summary>
            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                _coupler = icoupler;
            }

            /// <summary>
            /// The common connection object is built from the coupler on first read and reused
            /// afterwards.
            /// </summary>
            public CCouplerCommon CouplerCommon => _couplerCommon ?? (_couplerCommon = new CCouplerCommon(_coupler));
        }

        #endregion !interfaces
    }
}
