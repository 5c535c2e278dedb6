using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MPModel.Interfaces;
using MPModel.Messages;
using MPModel.DALDETIA;
using DALDETIA.Accessories;
using DALDETIA.Accessories.Qi;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.DB;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using EPinState = DALDETIA.CyriRia.Enumeration.EPinState;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.Simulation;
using CSimProtocol = DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RFeliCa;
using DALDETIA.Protocol.RMifare;
using DALDETIA.Protocol.RMisc;
using DALDETIA.Protocol.RQiBaseStation;
using DALDETIA.Protocol.RQiCalibrator;
using DALDETIA.Protocol.RQiCommon;
using DALDETIA.Protocol.RQiMobileDevice;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Protocol.Sequencer.Contactless;
using DALDETIA.Protocol.Sequencer.Protocol;
using DALDETIA.Protocol.Simulator;
using DALDETIA.Protocol.Simulator.Contactless;
using DALDETIA.Protocol.Simulator.Contactless.HighLevelMode;
using DALDETIA.Protocol.Simulator.Protocol;
using DALDETIA.Scope;
using DALDETIA.Scope.Burst;
using DALDETIA.Scope.MeasurementResult;
using DALDETIA.SmartCard;
using DALDETIA.Tools;
using GalaSoft.MvvmLight.Messaging;
using MPModel.Tools;
using MPModel.Tools.Enums;
using DALDETIA.Test;
using DALDETIA.Test.ResonanceFrequency;
using DALDETIA.Test.RfFieldMeasurement;
using DALDETIA.Test.Shmoo;

namespace DALDETIA.Coupler.CouplerType
{
    /// <summary>
    /// Class CTCL3.
    /// </summary>
    public class CTCL3 : CouplerContactless, ICoupler, ICouplerTS, ISequencerLimits, ISimulatorLimits
    {
        #region Member variables

        # region Driver version, FPGA and minimum revision required for TCL3 enhanced fonctionality

        /// <summary>
        /// The min version command card emulation
        /// </summary>
        private const string MinVersionCmdCardEmulation = "1.04R5";

        /// <summary>
        /// Minimum driver version to support trigger characteristics in card emulation.
        /// </summary>
        private const string MinVersionTrigCharCe = "1.07R02";

        /// <summary>
        /// Minimum FPGA version to support trigger characteristics in card emulation.
        /// </summary>
        private const int MinVersionFpgaTrigCharCe = 10;

        /// <summary>
        /// Minimum driver version to support Vicinity waveform
        /// </summary>
        private const string MinVersionVicinityWf = "1.08R01";

        /// <summary>
        /// Minimum fpga to support vicinity waveform
        /// </summary>
        private const int MinFpgaVicinityWf = 11;

        /// <summary>
        /// Minimum driver to S11 availability
        /// </summary>
        private const string MinVersionDriverS11 = "1.10R02";

        /// <summary>
        /// The min version fpga s11
        /// </summary>
        private const int MinVersionFpgaS11 = 13;
        /// <summary>
        /// Minimum driver version that enables automatic S(WTX) handling in the 14443 reader
        /// sequencer; compared with CompareCouplerDriverVersion, which returns a non-negative value
        /// when the board driver is at least this version.
        /// </summary>
        private const string Driver1_01 = "1.01";

        /// <summary>
        /// Minimum driver version to support new waveform precision (1/1000), Minimum carrier and new dbmW amplitude settings 
        /// </summary>
        private const string Driver1_07 = "1.07";

        /// <summary>
        /// Minimum driver version for the Vicinity reader sequencer EOF feature and, together with
        /// the simulator licence, for RF carrier frequency measurement.
        /// </summary>
        private const string Driver1_08 = "1.08";

        /// <summary>
        /// Minimum driver version for dynamic UID in the 14443 reader sequencer.
        /// </summary>
        private const string Driver1_10 = "1.10";

        /// <summary>
        /// Not referenced in this class; the 1.11 threshold actually used is
        /// MinVersionDriverFielsPM, which holds the same text.
        /// </summary>
        private const string Driver1_11 = "1.11";

        /// <summary>
        /// The driver1 1 r04
        /// </summary>
        private const string Driver1_11R04 = "1.11R04";

        /// <summary>
        /// The driver1 12
        /// </summary>
        private const string Driver1_12 = "1.12";

        /// <summary>
        /// The driver1 13
        /// </summary>
        private const string Driver1_13 = "1.13";

        /// <summary>
        /// The driver1 16 r01
        /// </summary>
        private const string Driver1_16R01 = "1.16R01";

        /// <summary>
        /// The driver1 16 r07
        /// </summary>
        private const string Driver1_16R07 = "1.16R07";

        /// <summary>
        /// The driver 1_17
        /// </summary>
        private const string Driver1_17 = "1.17";

        /// <summary>
        /// The fpga 10
        /// </summary>
        private const int Fpga10 = 10;

        /// <summary>
        /// The fpga 14
        /// </summary>
        private const int Fpga14 = 14;

        /// <summary>
        /// The fpga 16
        /// </summary>
        private const int Fpga16 = 16;

        /// <summary>
        /// The minimum version15693 2016
        /// </summary>
        private const string MinVersion15693_2016 = "1.10R06";

        /// <summary>
        /// The minimum version fpga15693 2016
        /// </summary>
        private const int MinVersionFpga15693_2016 = 13;
        /// <summary>
        /// The minimum version fpga15693 2016
        /// </summary>
        private const int MinVersionFpgaRevision15693_2016 = 3;

        /// <summary>
        /// The fpga6
        /// </summary>
        private const int Fpga6 = 6;

        /// <summary>
        /// The fpga6 revision
        /// </summary>
        private const int Revision8 = 8;

        /// <summary>
        /// The minimum driver version Fiels PM
        /// </summary>
        private const string MinVersionDriverFielsPM = "1.11";
        /// <summary>
        /// The minimum version Fpga fiels PM
        /// </summary>
        private const int MinVersionFpgaFielsPM = 14;
        /// <summary>
        /// The fpga19 1
        /// </summary>
        private const double Fpga19_1 = 19.1;

        /// <summary>
        /// The fpga20
        /// </summary>
        private const double Fpga20 = 20.0;

        #endregion

        /// <summary>
        /// The name
        /// </summary>
        public const string NAME = "TCL3";

        /// <summary>
        /// The protocol interfaces
        /// </summary>
        private CProtocolInterfaces _protocolInterfaces;
        
        /// <summary>
        /// The configuration interfaces
        /// </summary>
        private CConfigInterfaces _configInterfaces;

        /// <summary>
        /// The scope interfaces
        /// </summary>
        private CScopeInterfaces _scopeInterfaces;

        /// <summary>
        /// The test interfaces
        /// </summary>
        private CTestInterfaces _testInterfaces;

        /// <summary>
        /// The connect interfaces
        /// </summary>
        private CConnectInterfaces _connectInterfaces;

        /// <summary>
        /// List available licenses
        /// </summary>
        private List<CLicense> _availableLicenses;

        /// <summary>
        /// The available leds
        /// </summary>
        private List<CouplerLed> _availableLeds;

        /// <summary>
        /// The current connected antenna type
        /// </summary>
        private ETcl3Antenna _currentConnectedAntenna;

        // Characteristics : 
        private const int TrigDelayAfterTxDefault = 0;
        /// <summary>
        /// Delay-after-Tx trigger bounds handed to CRMisc; a value set by the user is expected to
        /// lie between Min and Max in multiples of Step.
        /// </summary>
        private const int TrigDelayAfterTxMin = 0;
        /// <summary>
        /// 335000000 is a multiple of the step of 20, so the maximum is reachable from zero in
        /// whole steps.
        /// </summary>
        private const int TrigDelayAfterTxMax = 335000000;
        private const int TrigDelayAfterTxStep = 20;

        /// <summary>
        /// Information about commands
        /// </summary>
        private CSequencerInfo _sequencerInfos;

        /// <summary>
        /// Information about commands
        /// </summary>
        private CSimulatorInfo _simulatorInfos;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CTCL3"/> class.
        /// </summary>
        /// <param name="couplerNumber">The coupler number.</param>
        /// <param name="resourceId">The resource id.</param>
        /// <param name="communicator">The communicator.</param>
        public CTCL3(byte couplerNumber, int resourceId, ISynchCommunicator communicator)
            : base(couplerNumber, resourceId, communicator)
        {
            // Registers one extra simulation interface on top of those the base class sets up. The
            // value is passed through as it stands.
            m_SimulatorInfo.AddSimulationInterface(CSimProtocol.GetSimProtocolFromValue(524288u));
            // This coupler starts without the advanced spy feature.
            AdvancedSpyFeature = false;
            // Stays NoAntenna on a virtual coupler and until PrepareCoupler has read the antenna
            // EEPROM.
            _currentConnectedAntenna = ETcl3Antenna.NoAntenna;
            
        }
        #endregion

        #region Interface properties
        
        /// <summary>
        /// Each interface group is built on first access and then cached for the lifetime of the
        /// coupler. Later callers get the same instance, so state held inside it, such as the spy
        /// IO manager, is shared between them.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                return _protocolInterfaces ?? (_protocolInterfaces = new CProtocolInterfaces(ComContactlessSimulatorHighLevelMode, ComConfig, this));
            }
        }

        internal override object ConfigInterfaces
        {
            get
            {
                return _configInterfaces ?? (_configInterfaces = new CConfigInterfaces(this));
            }
        }

        internal override object ScopeInterfaces
        {
            get
            {
                // GetSpyStream and StopSpyStream read _scopeInterfaces directly, not through this
                // property, so ScopeInterfaces must have been read at least once before either is
                // called.
                return _scopeInterfaces ?? (_scopeInterfaces = new CScopeInterfaces(ComMeasure, this));
            }
        }

        internal override object TestInterfaces
        {
            get
            {
                return _testInterfaces ?? (_testInterfaces = new CTestInterfaces(ComTest, ComConfig));
            }
        }
        internal override object ConnectInterfaces
        {
            get
            {
                return _connectInterfaces ?? (_connectInterfaces = new CConnectInterfaces(this));
            }
        }

        /// <summary>
        /// Built on first read from the licence catalogue for this device name, then cached. It is
        /// not refreshed when the licences installed on the device change.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                if (_availableLicenses == null)
                {
                    AddLicenses();
                }
                return _availableLicenses;
            }
        }
        /// <summary>
        /// Gets the type of the current connected antenna.
        /// </summary>
        /// <value>The type of the current connected antenna.</value>
        public ETcl3Antenna CurrentConnectedAntenna
        {
            get
            {
                return _currentConnectedAntenna;
            }
        }
        /// <summary>
        /// Gets the leds available.
        /// </summary>
        /// <value>The leds available.</value>
        public override List<CouplerLed> AvailableLeds
        {
            get 
            {
                if (_availableLeds == null)
                {
                    AddLeds();
                }
                return _availableLeds;
            }
        }
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get { return NAME; }
        }
        /// <summary>
        /// Gets the protocols.
        /// </summary>
        /// <value>The protocols.</value>
        public List<EProtocols> Protocols
        {
            get
            {
                // A new list on every read, so callers may change it freely.
                var value = new List<EProtocols> { EProtocols.Iso14443, EProtocols.Iso15693, EProtocols.NFC, EProtocols.Qi};
                return value;
            }
        }

        /// <summary>
        /// Gets the pin state available.
        /// </summary>
        /// <value>The pin state available.</value>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            // Pin states do not apply to this coupler, so callers must expect null here instead of
            // an empty dictionary.
            get
            {
                // NOT SUPPORTED
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is advanced triggers available.
        /// </summary>
        /// <value><c>true</c> if this instance is advanced triggers available; otherwise, <c>false</c>.</value>
        public override bool IsAdvancedTriggersAvailable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Gets the available impedance test modes.
        /// </summary>
        /// <value>The available impedance test modes.</value>
        public override Dictionary<EClImpedanceMeasurementMode, string> AvailableImpedanceTestModes
        {
            get
            {
                // Only the two resistance modes are offered. A fresh dictionary is returned on
                // each read.
                var availableImpedanceTestModes = new Dictionary<EClImpedanceMeasurementMode, string>();
                availableImpedanceTestModes.Add(EClImpedanceMeasurementMode.ResistanceV, EnumTypeConverter.GetDisplayName(EClImpedanceMeasurementMode.ResistanceV));
                availableImpedanceTestModes.Add(EClImpedanceMeasurementMode.ResistanceI , EnumTypeConverter.GetDisplayName(EClImpedanceMeasurementMode.ResistanceI));
                return availableImpedanceTestModes;
            }
        }
        /// <summary>
        /// Determines whether [this instance] [must check auth].
        /// </summary>
        /// <returns><c>true</c> if [this instance] [must check auth]; otherwise, <c>false</c>.</returns>
        public bool MustCheckAuth
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether this instance is plugin script enable.
        /// </summary>
        /// <value><c>true</c> if this instance is plugin script enable; otherwise, <c>false</c>.</value>
        public bool IsPluginScriptEnable
        {
            get { return true; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is plugin test enable.
        /// </summary>
        /// <value><c>true</c> if this instance is plugin test enable; otherwise, <c>false</c>.</value>
        public bool IsPluginTestEnable
        {
            get { return true; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is plugin simulator enable.
        /// </summary>
        /// <value><c>true</c> if this instance is plugin simulator enable; otherwise, <c>false</c>.</value>
        public bool IsPluginSimulatorEnable
        {
            get { return true; }
        }
        #region ISequencerLimits Implementation

        /// <summary>
        /// Gets the Sequencer commands of the coupler
        /// </summary>
        /// <value>The sequencer infos.</value>
        CSequencerInfo ISequencerLimits.SequencerInfo
        {
            get
            {
                // Sequencer commands are limited to 14443 and 15693, even though Protocols also
                // lists NFC and Qi.
                return _sequencerInfos ?? (_sequencerInfos = new CSequencerInfo
                    {
                        AvailableCommands = new CSeqAvailableCommands().GetListSeqCommand(new[] { EProtocols.Iso14443, EProtocols.Iso15693 }, Name)
                    });
            }
        }
        #endregion

        #region ISimulatorLimits Implementation

        /// <summary>
        /// Gets the Simulator commands
        /// </summary>
        /// <value>The Simulator commands.</value>
        CSimulatorInfo ISimulatorLimits.SimulatorInfo
        {
            get
            {
                // Built once and then cached, so the feature flags tested below must already be
                // set by then. If this is read before PrepareCoupler has run
                // InitializeProtocolFeatures, the FeliCa and negative-modulation commands stay
                // missing for the life of this object.
                if (_simulatorInfos == null)
                {
                    _simulatorInfos = new CSimulatorInfo
                    {
                        AvailableCommands = new CSimAvailableCommands().GetListSimCommand(Name, new[] { EProtocols.Iso14443, EProtocols.Iso15693 })
                    };
                    // The FeliCa bit-coding and duty-cycle commands are added only when driver
                    // 1.07 and FPGA 10 were detected.
                    if (ProtocolFeliCaFeatureSupported.FeliCaDutyCycleAndBitCodingProgrammable)
                    {
                        _simulatorInfos.AvailableCommands.Add(ESimAction.FeliCaBitCoding);
                        _simulatorInfos.AvailableCommands.Add(ESimAction.FeliCaDutyCycle);
                    }
                    // Negative load modulation needs driver 1.16R01 and FPGA 19.1.
                    if (ContactlessCardEmulationFeatureSupported.NegativeLoadModulationAvailable)
                    {
                        _simulatorInfos.AvailableCommands.Add(ESimAction.DoNegativeModulation);
                    }
                }
                return _simulatorInfos;
            }
        }

        #endregion


        #endregion

        #region Interface Method


        /// <summary>
        /// Sets the timeout.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }


        /// <summary>
        /// Determines whether [is available spy event] [the specified spy event].
        /// </summary>
        /// <param name="spyEvent">The spy event.</param>
        /// <param name="errorDescription">The error description.</param>
        /// <returns><c>true</c> if [is available spy event] [the specified spy event]; otherwise, <c>false</c>.</returns>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            // Every spy event is reported as available, and the error text is always cleared.
            errorDescription = String.Empty;
            return true;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Adds the licenses.
        /// </summary>
        protected virtual void AddLicenses()
        {
            // May be overridden by derived coupler types that need a different licence set.
            _availableLicenses = CLicense.GetLicensesForDevice(Name);
        }
        /// <summary>
        /// Adds the leds.
        /// </summary>
        private void AddLeds()
        {
            // The second argument is the LED index sent to the device, so the order and the
            // numbers must match the front-panel hardware.
            _availableLeds = new List<CouplerLed>
                {
                    new CouplerLed("External Rx", 0),
                    new CouplerLed("Tx/Rx", 1),
                    new CouplerLed("AUX 1", 2),
                    new CouplerLed("AUX 2", 3),
                    new CouplerLed("TRIG 1", 4),
                    new CouplerLed("TRIG 2", 5),
                    new CouplerLed("TRIG 3", 6),
                };
        }
        #endregion

        #region Public methods
        public override List<EClDataRateTx> GetAllowedDataRateTx()
        {
            // The VHBR licence adds the three very-high bit rates to whatever the base class
            // allows. When licences are null or the licence is missing, the base list is returned
            // unchanged.
            var result = base.GetAllowedDataRateTx();
            List<CLicense> licences = GetLicenses();
            if (licences != null && licences.Contains(CLicense.LICENSE_VHBR))
            {
                result.Add(EClDataRateTx.Cl1695Kbit);
                result.Add(EClDataRateTx.Cl3390Kbit);
                result.Add(EClDataRateTx.Cl6780Kbit);
            }
            return result;
        }

        public override List<EClDataRateRx> GetAllowedDataRateRx()
        {
            var result = base.GetAllowedDataRateRx();
            List<CLicense> licences = GetLicenses();
            if (licences != null && licences.Contains(CLicense.LICENSE_VHBR))
            {
                result.Add(EClDataRateRx.Cl1695Kbit);
                result.Add(EClDataRateRx.Cl3390Kbit);
                result.Add(EClDataRateRx.Cl6780Kbit);
            }
            return result;
        }

        /// <summary>
        /// In card emulation, VHBR appends the predefined VHBR rate list in place of individual
        /// enum values.
        /// </summary>
        public override List<CClDataRateTx> GetAllowedDataRateCardEmulationTx()
        {
            var result = base.GetAllowedDataRateCardEmulationTx();
            List<CLicense> licence = GetLicenses();
            if (licence != null && licence.Contains(CLicense.LICENSE_VHBR))
            {
                result.AddRange(CClDataRateTxList.ListClVhbrDataRateTxCardEmulation);
            }
            return result;
        }
        public override List<CClDataRateRx> GetAllowedDataRateCardEmulationRx()
        {
            var result = base.GetAllowedDataRateCardEmulationRx();
            List<CLicense> licence = GetLicenses();
            if (licence != null && licence.Contains(CLicense.LICENSE_VHBR))
            {
                result.AddRange(CClDataRateRxList.ListClVhbrDataRateRxCardEmulation);
            }
            return result;
        }

        /// <summary>
        /// get available unit PiccResponse Time
        /// </summary>
        /// <returns></returns>
        public override List<EClUnit> GetAvailableUnitsPiccResponseTime()
        {
            // Response times can be entered in mus, ns or us; the order here is the order offered
            // to callers.
            return new List<EClUnit>{EClUnit.mus, EClUnit.ns, EClUnit.us};
        }
        /// <summary>
        /// Gets a value indicating whether [RF perturbations available].
        /// </summary>
        /// <value><c>true</c> if [RF perturbations available]; otherwise, <c>false</c>.</value>
        public override bool RfPerturbationsAvailable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [active mode available].
        /// </summary>
        /// <value><c>true</c> if [active mode available]; otherwise, <c>false</c>.</value>
        public override bool ActiveModeAvailable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [impedance measurement available].
        /// </summary>
        /// <value><c>true</c> if [impedance measurement available]; otherwise, <c>false</c>.</value>
        public override bool ImpedanceMeasurementAvailable
        {
            get
            {
                return true;
            }
        }
        #endregion
        /// <summary>
        /// Get a list of the card types supported by the coupler
        /// </summary>
        /// <returns>a list of blocks</returns>
        public override List<CClCardType> GetCardEmulationCardType()
        {
            var cardType = base.GetCardEmulationCardType();
            // On real hardware, FeliCa, Vicinity and NFC Tag1 emulation require FPGA config above
            // 6, or config 6 at revision 8 or later. Example: 6.7 is rejected, while 6.8 and 7.0
            // are accepted. A virtual coupler always gets these types.
            if (IsVirtual || DaughterBoard.Version.ModuleConfig > Fpga6 || (DaughterBoard.Version.ModuleConfig == Fpga6 && DaughterBoard.Version.FpgaRevision >= Revision8))
            {
                cardType.Add(CContactLessEFactory.TYPE_Felica_SEQUENCER);
                cardType.Add(CContactLessEFactory.TYPE_Felica_212_SEQUENCER);
                cardType.Add(CContactLessEFactory.TYPE_Felica_424_SEQUENCER);
                cardType.Add(CContactLessEFactory.TYPE_Vicinity_SEQUENCER);
                cardType.Add(CContactLessEFactory.TYPE_NFC_Tag1);
            }
            return cardType;
        }
        /// <summary>
        /// Gets a value indicating whether [card emulation available].
        /// </summary>
        /// <value><c>true</c> if [card emulation available]; otherwise, <c>false</c>.</value>
        public override bool CardEmulationAvailable
        {
            get
            {
                // Card emulation depends only on the simulator licence; no driver or FPGA version
                // is checked here. Null licences mean no card emulation.
                var licences = GetLicenses();
                if (licences != null)
                {
                    if (licences.Contains(CLicense.LICENSE_SIMULATOR_TCL2))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the available card emulation triggers.
        /// </summary>
        /// <returns>List&lt;ERfMeasureTrigger&gt;.</returns>
        public override List<ERfMeasureTrigger> GetAvailableCardEmulationTriggers()
        {
            List<ERfMeasureTrigger> availableTriggers = base.GetAvailableCardEmulationTriggers();
            // The character trigger phases need the simulator licence on every coupler. On
            // hardware they also need driver 1.07R02 and FPGA config 10. A virtual coupler skips
            // the version checks but not the licence check.
            if (!CardEmulationAvailable || (!IsVirtual && (CVersionComparer.CompareCouplerDriverVersion(MinVersionTrigCharCe, DaughterBoard.Version.DriverVersion) < 0 || DaughterBoard.Version.ModuleConfig < MinVersionFpgaTrigCharCe)))
            {
                return availableTriggers;
            }
            availableTriggers.Add(ERfMeasureTrigger.CharStartPhase);
            availableTriggers.Add(ERfMeasureTrigger.CharEofStartPhase);
            availableTriggers.Add(ERfMeasureTrigger.CharEofEndPhase);

            return availableTriggers;
        }

        /// <summary>
        /// Gets a value indicating whether [vhbr available].
        /// </summary>
        /// <value><c>true</c> if [vhbr available]; otherwise, <c>false</c>.</value>
        public override bool VhbrAvailable
        {
            get
            {
                var licences = GetLicenses();
                return licences != null && licences.Contains(CLicense.LICENSE_VHBR);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [streaming spy available].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [streaming spy available]; otherwise, <c>false</c>.
        /// </value>
        public override bool StreamingSpyAvailable { get; set; }

        /// <summary>
        /// Gets the spy stream.
        /// </summary>
        /// <returns>Stream.</returns>
        public override Stream GetSpyStream()
        {
            // Throws if ScopeInterfaces has never been read or if StopSpyStream has already
            // cleared the IO manager.
            return _scopeInterfaces.Spy.IoManager.ReadStream;
        }
         
        /// <summary>
        /// stop SpyStream
        /// </summary>
        public override void StopSpyStream()
        {
            // Calling this again after a stop does nothing; the manager is disposed and then
            // cleared so it is released only once.
            if (_scopeInterfaces.Spy.IoManager == null)
            {
                return;
            }
            _scopeInterfaces.Spy.IoManager.Dispose();
            _scopeInterfaces.Spy.IoManager = null;
        }

        #region Virtual method
        /// <summary>
        /// Get fpgas
        /// </summary>
        /// <returns>List of fpgas informations</returns>
        public override List<DbFpga> GetAllFpgas()
        {
            // Virtual or unattached couplers report one FPGA entry built with default values.
            if (IsVirtual || DaughterBoard == null)
                return new List<DbFpga> { new DbFpga() };
            return new List<DbFpga>
                {
                    new DbFpga
                    {
                        // A negative ModuleConfig means no FPGA version could be read. Otherwise
                        // the text is "config.revision", formatted without culture, for example 13
                        // and 3 give "13.3".
                        Version = DaughterBoard.Version.ModuleConfig < 0 ? "N/A" :  DaughterBoard.Version.ModuleConfig.ToString(CultureInfo.InvariantCulture) + "." + DaughterBoard.Version.FpgaRevision.ToString(CultureInfo.InvariantCulture)
                    }
                };
        }
        #endregion

        /// <summary>
        /// Updates the license remaining time.
        /// </summary>
        protected override void UpdateLicenseRemainingTime()
        {
            // Nothing to update when no licences are loaded.
            if (_licensesList == null || _licensesList.Count == 0)
            {
                return;
            }
            // When the motherboard reports licence validity, the remaining hours were already
            // filled in from the device and must not be overwritten.
            if ((DaughterBoard.MotherBoard.IsLicenseValidityAvailable()))
            {
                // remaining time is already set
                return;
            }
            foreach (CLicense licence in _licensesList)
            {
                // When the device cannot report validity, every licence is treated as unlimited,
                // using UInt32.MaxValue hours.
                licence.LicenseRemainingHours = UInt32.MaxValue;
            }
            return;

        }

        /// <summary>
        /// Gets a value indicating whether [NFC antenna is available].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [NFC mode are available]; otherwise, <c>false</c>.
        /// </value>
        public override bool NfcAntennaAvailable
        {
            get
            {
                List<CLicense> licence;
                // A virtual coupler always offers the NFC antenna. Hardware needs the simulator
                // licence and driver 1.04R5 or later.
                if (IsVirtual)
                {
                    return true;
                }

                licence = GetLicenses();

                if ((licence == null) || !licence.Contains(CLicense.LICENSE_SIMULATOR_TCL2) ||
                    CVersionComparer.CompareCouplerDriverVersion(MinVersionCmdCardEmulation, DaughterBoard.Version.DriverVersion) < 0)
                {
                    return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [TCL3 SLIM is available].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [TCL3 Slim are available]; otherwise, <c>false</c>.
        /// </value>
        public bool Tcl3Slim
        {
            get
            {

                // Slim is a property of an VELNEZA motherboard. No daughterboard, or any other
                // motherboard type, means not slim.
                if (DaughterBoard == null)
                {
                    return false;
                }
                var motherboard = DaughterBoard.MotherBoard as CMP500;
                if (motherboard == null || !motherboard.Slim)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the feature Analo-InImpedance is available.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the analog in impedance is selectable; otherwise, <c>false</c>.
        /// </value>
        public override bool AnalogInImpedanceSelectable
        {
            get
            {
                // Uses the same driver 1.07R02 and FPGA 10 thresholds as the card-emulation
                // trigger characteristics; the licence is not checked.
                if (!IsVirtual)
                {
                    if (CVersionComparer.CompareCouplerDriverVersion(MinVersionTrigCharCe, DaughterBoard.Version.DriverVersion) < 0 || DaughterBoard.Version.ModuleConfig < MinVersionFpgaTrigCharCe)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Creates a instance of CComCouplerCommon object.
        /// </summary>
        /// <returns>CComCouplerCommon. </returns>
        protected override CComCouplerCommon CreateCouplerCommon()
        {
            // The concrete class must be ComTcl3, because GetAntennaConnected casts
            // ComCouplerCommon to it.
            return new ComTcl3(Communicator, CouplerNumber, ResourceID);
        }


        /// <summary>
        /// Prepare the coupler to be use.
        /// </summary>
        /// <returns>true if the version of the tsboard is valid otherwise false</returns>
        public override bool PrepareCoupler()
        {
            // Feature flags are set first so that a virtual coupler, which returns early, still
            // gets its full feature set. This runs on every call and appends to the same feature
            // lists each time, so calling it more than once on one coupler adds duplicate entries.
            InitializeProtocolFeatures();
            if (IsVirtual)
            {
                return true;
            }
            // The antenna is read only on real hardware.
            GetAntennaConnected();
            // Only slim units switch the default resonance-frequency connector to PCB; other units
            // keep the default of S11Test. Always returns true.
            if (!Tcl3Slim)
            {
                return true;
            }
            ((CTestInterfaces) TestInterfaces).ResonanceFrequencyTest.DefaultResonanceFrequencyConnector(
                EResonanceFrequencyConnector.PCB);
            return true;
        }

        /// <summary>
        /// Gets the antenna connected.
        /// </summary>
        private void GetAntennaConnected()
        {
            try
            {
                // Any failure while reading the antenna part number, such as a missing EEPROM or a
                // communication error, is treated as no antenna instead of failing preparation.
                var partNumber = ((ComTcl3)ComCouplerCommon).ReadExternalEepromPartNumber();
                _currentConnectedAntenna = Tcl3Antenna.GetAntenna(partNumber);
            }
            catch (Exception)
            {
                _currentConnectedAntenna = ETcl3Antenna.NoAntenna;
            }
        }

        /// <summary>
        /// Determines whether [is ISO15693 2016 supported].
        /// </summary>
        /// <returns><c>true</c> if [is ISO15693 2016 supported]; otherwise, <c>false</c>.</returns>
        public override bool Iso15693_2016Supported()
        {
            if (!IsVirtual)
            {
                // Hardware needs driver 1.10R06 and an FPGA of at least 13.3. Example: 13.2 fails,
                // while 13.3 and 14.0 pass. A virtual coupler always supports the 2016 revision.
                if (CVersionComparer.CompareCouplerDriverVersion(MinVersion15693_2016, DaughterBoard.Version.DriverVersion) < 0 || DaughterBoard.Version.ModuleConfig < MinVersionFpga15693_2016 || ( DaughterBoard.Version.ModuleConfig == MinVersionFpga15693_2016 && DaughterBoard.Version.FpgaRevision < MinVersionFpgaRevision15693_2016))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Gets a value indicating whether TCL3 is TCL2-based.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if TCL3 is TCL2-based; otherwise, <c>false</c>.
        /// </value>
        public override bool Tcl2Based { get { return true; } }

        #region Private Methods
        /// <summary>
        /// Initializes the protocol feature.
        /// </summary>
        private void InitializeProtocolFeatures()
        {
            #region Measurement
            // These capabilities are set for every TCL3, whether virtual or real and whatever its
            // licences.
            MeasurementFeatureSupported.VdcMeasurementAvalaible = true;
            RfGenerationFeatureSupported.RxExternSupported = true;
            MeasurementFeatureSupported.SelectModulationGenerationAvalaible = true;
            MeasurementFeatureSupported.ModulationShapeAvalaible = true;
            MeasurementFeatureSupported.SupportedModulationGeneration = new List<EModulationGeneration>{EModulationGeneration.Ask, EModulationGeneration.Off};
            // A virtual coupler gets every feature, with no licence or version checks, then
            // returns. DaughterBoard is not touched on that path.
            if (IsVirtual)
            {
                SetProtocol14443ToVirtualProduct();
                SetProtocolFeliCaToVirtualProduct();
                SetProtocolVicinityToVirtualProduct();
                SetMeasurementToVirtualProduct();
                SetTriggersToVirtualProduct();
                SetRfGenerationFeatureToVirtualProduct();
                SetContactlessCardEmulationSupportedToVirtualProduct();
                SetQiFeatureToVirtualProduct();
                return;
            }
            // From here on, a real daughterboard and a non-null licence list are required; a null
            // list would throw.
            List<CLicense> licences = GetLicenses();
            if (licences.Contains(CLicense.LICENSE_ADVANCED_MEAS))
            {

                #region Advanced Measurements
                // Advanced analog measurement needs the advanced-measurement licence, driver 1.07
                // and FPGA config 10.
                if (CVersionComparer.CompareCouplerDriverVersion(Driver1_07, DaughterBoard.Version.DriverVersion) >= 0 &&
                    DaughterBoard.Version.ModuleConfig >= Fpga10)
                {
                    MeasurementFeatureSupported.AdvancedAnalogMeasurementAvailable = true;
                }
                // The measurement types and volt ranges are added only when the flag is set. This
                // tests the shared flag, not the version check just above.
                if (MeasurementFeatureSupported.AdvancedAnalogMeasurementAvailable)
                {
                    MeasurementFeatureSupported.SupportedAdvancedAnalogMeasurement.Add(EAdvancedAnalogMeasurement.PiccLoadModulationAmplitudeEmv);

                    if (licences.Contains(CLicense.LICENSE_SIMULATOR_TCL2))
                    {
                        MeasurementFeatureSupported.SupportedAdvancedAnalogMeasurement.Add(
                            EAdvancedAnalogMeasurement.PcdRfFieldStrength);
                        MeasurementFeatureSupported.SupportedAdvancedAnalogMeasurement.Add(
                            EAdvancedAnalogMeasurement.PcdWaveform);
                    }

                    // These ranges are appended, so repeated initialisation duplicates them. The
                    // virtual path replaces the whole list instead.
                    MeasurementFeatureSupported.SupportedVoltRange.Add(EVoltRange.VoltRangeAuto);
                    MeasurementFeatureSupported.SupportedVoltRange.Add(EVoltRange.VoltRangeTcl3_500mV);
                    MeasurementFeatureSupported.SupportedVoltRange.Add(EVoltRange.VoltRangeTcl3_1000mV);
                    MeasurementFeatureSupported.SupportedVoltRange.Add(EVoltRange.VoltRangeTcl3_2000mV);
                    MeasurementFeatureSupported.SupportedVoltRange.Add(EVoltRange.VoltRangeTcl3_5000mV);
                    MeasurementFeatureSupported.SupportedVoltRange.Add(EVoltRange.VoltRangeTcl3_10000mV);
                }
                // The advanced-measurement checks below are independent of each other; each is
                // gated only by its own driver and FPGA pair.
                if (CVersionComparer.CompareCouplerDriverVersion(Driver1_08, DaughterBoard.Version.DriverVersion) >= 0 && licences.Contains(CLicense.LICENSE_SIMULATOR_TCL2))
                {
                    MeasurementFeatureSupported.RfCarrierFrequencyMeasurementAvailable = true;
                }
                if (CVersionComparer.CompareCouplerDriverVersion(MinVersionVicinityWf, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= MinFpgaVicinityWf)
                {
                    MeasurementFeatureSupported.SupportedCardType.Add(EClCardType.Vicinity);
                }
                if (CVersionComparer.CompareCouplerDriverVersion(MinVersionDriverS11, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= MinVersionFpgaS11)
                {
                    MeasurementFeatureSupported.S11MeasurementAvailable = true;
                }
                // MinVersionDriverFielsPM and MinVersionFpgaFielsPM (1.11 and 14) gate several
                // unrelated features below, so changing them moves all of those features together.
                if (CVersionComparer.CompareCouplerDriverVersion(MinVersionDriverFielsPM, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= MinVersionFpgaFielsPM)
                {
                    MeasurementFeatureSupported.PiccDataRateMeasurementAvailable = true;
                    MeasurementFeatureSupported.RfCarrierFrequencyAutoAvailable = true;
                }
                if (CVersionComparer.CompareCouplerDriverVersion(Driver1_13, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= Fpga16)
                {
                    MeasurementFeatureSupported.VoltagePeakStepSupported = true;
                    MeasurementFeatureSupported.BurstInSequencerSupported = true;
                }
                #endregion
            }

            #endregion

            #region 14.443 Protocol
            // From here the protocol and RF-generation checks do not depend on the
            // advanced-measurement licence.
            if (CVersionComparer.CompareCouplerDriverVersion(Driver1_01, DaughterBoard.Version.DriverVersion) >= 0)
            {
                Protocol14443FeatureSupported.AutoSwtxSequencerReader = true;
            }
            #endregion

            #region FeliCa Protocol
            if (CVersionComparer.CompareCouplerDriverVersion(Driver1_07, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= Fpga10)
            {
                ProtocolFeliCaFeatureSupported.FeliCaDutyCycleAndBitCodingProgrammable = true;
            }
            #endregion

            #region Vicinity Protocol
            if (CVersionComparer.CompareCouplerDriverVersion(Driver1_08, DaughterBoard.Version.DriverVersion) >= 0)
            {
                ProtocolVicinityFeatureSupported.EofVicinityReaderSequencer = true;
            }
            // Found inside the Vicinity region, yet it sets a 14443 flag.
            if (CVersionComparer.CompareCouplerDriverVersion(Driver1_10, DaughterBoard.Version.DriverVersion) >= 0)
            {
                Protocol14443FeatureSupported.DynamicUidSequencerReader = true;
            }
            if (CVersionComparer.CompareCouplerDriverVersion(MinVersionDriverFielsPM, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= MinVersionFpgaFielsPM)
            {
                Protocol14443FeatureSupported.DeselectAndRNakManagement = true;
                Protocol14443FeatureSupported.PowerLevelIndication = true;
                Protocol14443FeatureSupported.TypeBMissingEofHandlingAvailable = true;
            }
            #endregion

            #region RF generation
            RfGenerationFeatureSupported.RfFieldPowerPerThousandSupported = true;
            // Field power in per-thousand steps, up to 200 percent.
            RfGenerationFeatureSupported.MaximumRfFieldValuePercentSupported = 200;
            if (CVersionComparer.CompareCouplerDriverVersion(MinVersionDriverFielsPM, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= MinVersionFpgaFielsPM)
            {
                RfGenerationFeatureSupported.RfFieldPowerMvSupported = true;
                // The millivolt setting goes up to 19000 mV, and only from driver 1.11 with FPGA
                // 14.
                RfGenerationFeatureSupported.MaximumRfFieldValueMvSupported = 19000;
            }
            if (CVersionComparer.CompareCouplerDriverVersion(MinVersionDriverFielsPM, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= MinVersionFpgaFielsPM)
            {
                RfGenerationFeatureSupported.ConfigRfFieldPowerPerThousandSupported = true;
            }
            RfGenerationFeatureSupported.CollisionAvoidancePerThousandSupported = true;
            if (CVersionComparer.CompareCouplerDriverVersion(Driver1_11R04, DaughterBoard.Version.DriverVersion) >= 0)
            {
                RfGenerationFeatureSupported.CommonConfigModulationSupported = true;
            }
            #endregion

            #region Vicinity Protocol
            if (CVersionComparer.CompareCouplerDriverVersion(Driver1_12, DaughterBoard.Version.DriverVersion) >= 0)
            {
                ProtocolVicinityFeatureSupported.HighLevelCommands = true;
            }
            #endregion

            #region RF generation
            if (CVersionComparer.CompareCouplerDriverVersion(Driver1_13, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= Fpga16)
            {
                RfGenerationFeatureSupported.CarrierSlopeMaintainLevelSupported = true;
                RfGenerationFeatureSupported.AccurateResetSupported = true;
            }
            #endregion

            #region Card emulation improvements
            // This threshold compares FpgaVersion as a double against 19.1, unlike the integer
            // ModuleConfig used elsewhere, so the FPGA revision counts here.
            if (CVersionComparer.CompareCouplerDriverVersion(Driver1_16R01, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.FpgaVersion >= Fpga19_1)
            {
                ContactlessCardEmulationFeatureSupported.NegativeLoadModulationAvailable = true;
            }
            #endregion

            #region S11 Test
            // The 11000 to 24000 resonance range is always offered; the 700 to 1300 range below
            // also needs the Qi licence and driver 1.16R07.
            MeasurementFeatureSupported.ResonanceFrequencyParametersSupported.Add((MeasurementParametersBuilder.Build(EFrequencyRange.Range11000To24000Steps)));
            #endregion
            if (licences.Contains(CLicense.LICENSE_QI))
            {
                #region Qi
                // The thermal 15 W TPR needs the Qi licence, driver 1.17 and FpgaVersion 20.0.
                if (CVersionComparer.CompareCouplerDriverVersion(Driver1_17, DaughterBoard.Version.DriverVersion) >= 0 )
                {
                    if (DaughterBoard.Version.FpgaVersion >= Fpga20)
                    {
                        QiFeatureSupported.SupportedTprList.Add(EQiTPR.TPRThermal15W);
                    }
                }
                if (CVersionComparer.CompareCouplerDriverVersion(Driver1_16R07, DaughterBoard.Version.DriverVersion) >= 0)
                {
                    MeasurementFeatureSupported.ResonanceFrequencyParametersSupported.Add((MeasurementParametersBuilder.Build(EFrequencyRange.Range700To1300Steps)));
                }
                #endregion
            }
            #region Triggers
            // Triggers are set after the licence-gated regions and use the same licence list.
            SetTriggersSupported(licences);
            #endregion

            #region SCC
            // No licence is needed; driver 1.17 with FPGA 20.0 enables inverted LMA rejection and
            // a programmable PCD pause threshold, for Type A only on hardware.
            if (CVersionComparer.CompareCouplerDriverVersion(Driver1_17, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.FpgaVersion >= Fpga20)
            {
                RfGenerationFeatureSupported.RejectionOfInvertedLmaSupported = true;
                ContactlessCardEmulationFeatureSupported.ProgrammablePcdPauseThresholdCardTypesAvailable.Add(EClCardType.Type10443A );
            }
            #endregion
        }
        /// <summary>
        /// Sets the qi features to virtual product.
        /// </summary>
        private void SetQiFeatureToVirtualProduct()
        {
            // The virtual product offers every gated feature at once; keep these methods in step
            // with the hardware checks when adding features.
            QiFeatureSupported.SupportedTprList.Add(EQiTPR.TPRThermal15W);
        }

        /// <summary>
        /// Sets the rf generation features to virtual product.
        /// </summary>
        private void SetRfGenerationFeatureToVirtualProduct()
        {
            RfGenerationFeatureSupported.RfFieldPowerPerThousandSupported = true;
            RfGenerationFeatureSupported.MaximumRfFieldValuePercentSupported = 200;
            RfGenerationFeatureSupported.RfFieldPowerMvSupported = true;
            RfGenerationFeatureSupported.MaximumRfFieldValueMvSupported = 19000;
            RfGenerationFeatureSupported.ConfigRfFieldPowerPerThousandSupported = true;
            RfGenerationFeatureSupported.CollisionAvoidancePerThousandSupported = true;
            RfGenerationFeatureSupported.CommonConfigModulationSupported = true;
            ProtocolVicinityFeatureSupported.HighLevelCommands = true;
            RfGenerationFeatureSupported.CarrierSlopeMaintainLevelSupported = true;
            RfGenerationFeatureSupported.AccurateResetSupported = true;
            RfGenerationFeatureSupported.RejectionOfInvertedLmaSupported = true;
        }
        /// <summary>
        /// Sets the triggers to virtual product.
        /// </summary>
        private void SetTriggersToVirtualProduct()
        {
            // The same list as on hardware when the simulator licence and driver 1.11 with FPGA 14
            // are all present.
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_DELAY_AFTER_TX);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_RX_ON);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_TX_ON);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_TX_OUT);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CARRIER);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_RF_FIELD_OFF);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_RF_FIELD_ON);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_SEQ_Z_DETECTED);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_TYPEB_DETECTED);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_FELICA_212_DETECTED);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_FELICA_424_DETECTED);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_VICINITY_DETECTED);
        }
        /// <summary>
        /// Sets the triggers supported.
        /// </summary>
        private void SetTriggersSupported(List<CLicense> licenses)
        {
            // The seven base triggers are always available on hardware. The card-emulation
            // detection triggers below need the simulator licence, and Vicinity detection also
            // needs driver 1.11 with FPGA 14.
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_DELAY_AFTER_TX);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_RX_ON);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_TX_ON);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_TX_OUT);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CARRIER);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_RF_FIELD_OFF);
            ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_RF_FIELD_ON);
            if (licenses.Contains(CLicense.LICENSE_SIMULATOR_TCL2))
            {
                ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_SEQ_Z_DETECTED);
                ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_TYPEB_DETECTED);
                ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_FELICA_212_DETECTED);
                ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_FELICA_424_DETECTED);
                if (CVersionComparer.CompareCouplerDriverVersion(MinVersionDriverFielsPM, DaughterBoard.Version.DriverVersion) >= 0 && DaughterBoard.Version.ModuleConfig >= MinVersionFpgaFielsPM)
                {
                    ContactlessTriggersFeatureSupported.TriggersAvailable.Add(CContactLessEFactory.TRIG_CE_VICINITY_DETECTED);
                }
            }
        }
        /// <summary>
        /// Sets the protocol1 4443 to virtual product.
        /// </summary>
        private void SetProtocol14443ToVirtualProduct()
        {
            Protocol14443FeatureSupported.TypeBMissingEofHandlingAvailable = true;
            Protocol14443FeatureSupported.DeselectAndRNakManagement = true;
            Protocol14443FeatureSupported.PowerLevelIndication = true;
            Protocol14443FeatureSupported.DynamicUidSequencerReader = true;
            Protocol14443FeatureSupported.AutoSwtxSequencerReader = true;
        }
        /// <summary>
        /// Sets the protocol vicinity to virtual product.
        /// </summary>
        private void SetProtocolVicinityToVirtualProduct()
        {
            ProtocolVicinityFeatureSupported.EofVicinityReaderSequencer = true;
            ProtocolVicinityFeatureSupported.HighLevelCommands = true;
        }
        /// <summary>
        /// Sets the protocol fe lica to virtual product.
        /// </summary>
        private void SetProtocolFeliCaToVirtualProduct()
        {
            ProtocolFeliCaFeatureSupported.FeliCaDutyCycleAndBitCodingProgrammable = true;
        }
        /// <summary>
        /// Sets the measurement to virtual product.
        /// </summary>
        private void SetMeasurementToVirtualProduct()
        {
            MeasurementFeatureSupported.PiccDataRateMeasurementAvailable = true;
            MeasurementFeatureSupported.RfCarrierFrequencyMeasurementAvailable = true;
            MeasurementFeatureSupported.S11MeasurementAvailable = true;
            MeasurementFeatureSupported.RfCarrierFrequencyAutoAvailable = true;
            MeasurementFeatureSupported.SupportedAdvancedAnalogMeasurement.Add(EAdvancedAnalogMeasurement.PiccLoadModulationAmplitudeEmv);
            MeasurementFeatureSupported.SupportedAdvancedAnalogMeasurement.Add(EAdvancedAnalogMeasurement.PcdRfFieldStrength);
            MeasurementFeatureSupported.SupportedAdvancedAnalogMeasurement.Add(EAdvancedAnalogMeasurement.PcdWaveform);
            MeasurementFeatureSupported.AdvancedAnalogMeasurementAvailable = true;
            // The virtual path replaces these lists, while the hardware path appends to the lists
            // from the base class.
            MeasurementFeatureSupported.SupportedCardType = new List<EClCardType>
                {
                    EClCardType.Type10443A,
                    EClCardType.Type10443B,
                    EClCardType.ViscinitySli,
                    EClCardType.Vicinity
                };
            MeasurementFeatureSupported.SupportedVoltRange = new List<EVoltRange>
                {
                    EVoltRange.VoltRangeAuto,
                    EVoltRange.VoltRangeTcl3_500mV,
                    EVoltRange.VoltRangeTcl3_1000mV,
                    EVoltRange.VoltRangeTcl3_2000mV,
                    EVoltRange.VoltRangeTcl3_5000mV,
                    EVoltRange.VoltRangeTcl3_10000mV
                };
            MeasurementFeatureSupported.VdcMeasurementAvalaible = true;
            MeasurementFeatureSupported.VoltagePeakStepSupported = true;
            MeasurementFeatureSupported.BurstInSequencerSupported = true;
            MeasurementFeatureSupported.ResonanceFrequencyParametersSupported.Add((MeasurementParametersBuilder.Build(EFrequencyRange.Range11000To24000Steps)));
            MeasurementFeatureSupported.ResonanceFrequencyParametersSupported.Add((MeasurementParametersBuilder.Build(EFrequencyRange.Range700To1300Steps)));
        }
        /// <summary>
        /// Sets the contactless card emulation supported to virtual product.
        /// </summary>
        private void SetContactlessCardEmulationSupportedToVirtualProduct()
        {
            ContactlessCardEmulationFeatureSupported.NegativeLoadModulationAvailable = true;
            // The virtual product allows the pause threshold for four card types; hardware allows
            // it only for Type A.
            ContactlessCardEmulationFeatureSupported.ProgrammablePcdPauseThresholdCardTypesAvailable.Add(EClCardType.Type10443A);
            ContactlessCardEmulationFeatureSupported.ProgrammablePcdPauseThresholdCardTypesAvailable.Add(EClCardType.Type10443B);
            ContactlessCardEmulationFeatureSupported.ProgrammablePcdPauseThresholdCardTypesAvailable.Add(EClCardType.ViscinitySli);
            ContactlessCardEmulationFeatureSupported.ProgrammablePcdPauseThresholdCardTypesAvailable.Add(EClCardType.Vicinity);
        }
        /// <summary>
        /// Updates the qi antennas parameters.
        /// </summary>
        /// <param name="mpzFile">The MPZ file.</param>
        /// <param name="connectedQiTester">The connected qi tester.</param>
        public void UpdateQiAntennasParameters(string mpzFile, EQiDevice connectedQiTester)
        {
            var mpzReader = new MpzReader();
            List<AbstractMpzParameter> datas = mpzReader.Read(mpzFile);
            // An unreadable or empty MPZ file leaves the device untouched and never opens the
            // wrapper.
            if (datas == null || datas.Count == 0)
            {
                return;
            }
            
            // A TPT connection unit (Rx tester) is driven as a base station; a TPR connection unit
            // (Tx tester) as a mobile device.
            var wrapper = new QiCommonWrapper(connectedQiTester ==EQiDevice.TptConnectionUnit ? EProtocolInterface.RQiBaseStation : EProtocolInterface.RQiMobileDevice, this);
            try
            {
                wrapper.Open(false);
                StoreParametersInEeprom(datas, wrapper);
            }
            finally
            {
                // The wrapper is closed even when a store fails part-way. Parameters written
                // before the failure stay in the EEPROM.
                wrapper.Close();
            }
        }
        /// <summary>
        /// Stores the parameters in eeprom.
        /// </summary>
        /// <param name="mpzParameters">The MPZ parameters.</param>
        /// <param name="qiWrapper">The qi wrapper.</param>
        private void StoreParametersInEeprom(List<AbstractMpzParameter> mpzParameters, QiCommonWrapper qiWrapper)
        {
            // Also guards the division used for the progress value below.
            if (mpzParameters.Count == 0)
            {
                return;
            }
            int current = 0;
            foreach (AbstractMpzParameter mpzParameter in mpzParameters)
            {
                current++;
                // Parameters of any other type are skipped but still advance the progress bar.
                if (mpzParameter.ParameterType == EQiAntennaMpzParameterType.Coil)
                {
                    qiWrapper.StoreCoilLossCoefficient(mpzParameter.Antenna, mpzParameter.LossCoefficients);
                }
                else if (mpzParameter.ParameterType == EQiAntennaMpzParameterType.Wire)
                {
                    qiWrapper.StoreCableLossCoefficient(mpzParameter.Antenna, mpzParameter.LossCoefficients);
                }
                else if (mpzParameter.ParameterType == EQiAntennaMpzParameterType.Param)
                {
                    qiWrapper.StoreAntennaInductance(mpzParameter.Antenna, mpzParameter.AntennaParameter);
                }
                // Progress as a whole percentage after each parameter, truncated. Example: the 1st
                // of 3 parameters gives 33, and the last always gives 100.
                Messenger.Default.Send(new SmallProgressBar { ProgressValue = (int)(((double)current / mpzParameters.Count) * 100) });
            }
        }
        #endregion
        #region Internal classes
        /// <summary>
        /// Class CProtocolInterfaces.
        /// </summary>
        private sealed class CProtocolInterfaces
        {
            /// <summary>
            /// The com configuration
            /// </summary>
            private readonly CComConfig _comConfig;
            /// <summary>
            /// The coupler
            /// </summary>
            private readonly ICoupler _coupler;
            /// <summary>
            /// The type B
            /// </summary>
            private CR14443_TypeB _typeB;
            /// <summary>
            /// The type A
            /// </summary>
            private CR14443_TypeA _typeA;
            /// <summary>
            /// The mifare
            /// </summary>
            private CRMifare _mifare;

            /// <summary>
            /// The COM High Level Simulator
            /// </summary>
            private readonly CComContactlessSimulatorHighLevelMode _comHighLevelSimulator;

            /// <summary>
            /// The com cl common
            /// </summary>
            private CRClCommon _comClCommon;

            /// <summary>
            /// The sequencer
            /// </summary>
            private CContactlessSequencer _sequencer;

            /// <summary>
            /// The vicinity
            /// </summary>
            private CR15693 _vicinity;

            /// <summary>
            /// The r misc
            /// </summary>
            private CRMisc _rMisc;
            /// <summary>
            /// The simulator
            /// </summary>
            private CContactlessSimulator _simulator;
            /// <summary>
            /// The felica (TCL2)
            /// </summary>
            private CRFeliCa _felica;
            /// <summary>
            /// The NFC
            /// </summary>
            private CRNfc _nfc;
            
            /// <summary>
            /// The qi mobile device
            /// </summary>
            private CRQiMobileDevice _qiMobileDevice;

            /// <summary>
            /// The qi base station protocol
            /// </summary>
            private CRQiBaseStation _qiBaseStation;
            /// <summary>
            /// The qi calibrator
            /// </summary>
            private QiCalibrator _qiCalibrator;
            
            /// <summary>
            /// The high level move simulator type A
            /// </summary>
            private C14443Simulator_TypeA _highLevelMoveSimulatorTypeA;
            /// <summary>
            /// The high level move simulator type B
            /// </summary>
            private C14443Simulator_TypeB _highLevelMoveSimulatorTypeB;
            /// <summary>
            /// The thermometer
            /// </summary>
            private Thermometer _thermometer;
            /// <summary>
            /// Initializes a new instance of the <see cref="CProtocolInterfaces" /> class.
            /// </summary>
            /// <param name="comHighLevelSimulator">The COM High Level Simulator.</param>
            /// <param name="comConfig">The com configuration.</param>
            /// <param name="coupler">The coupler.</param>
            internal CProtocolInterfaces(CComContactlessSimulatorHighLevelMode comHighLevelSimulator, CComConfig comConfig, ICoupler coupler)
            {
                _comHighLevelSimulator = comHighLevelSimulator;
                _comConfig = comConfig;
                _coupler = coupler;
                // Assigns the same field a second time; this has no effect.
                _comHighLevelSimulator = comHighLevelSimulator;
            }

            #region Properties

            /// <summary>
            /// Gets the r misc.
            /// </summary>
            /// <value>The r misc.</value>
            public CRMisc RMisc
            {
                get
                {
                    if (_rMisc == null)
                    {
                        CContactLessEFactory tclFactory = new CContactLessEFactory();
                        // The delay-after-Tx limits are the outer class constants, available here
                        // because the nested class can use them.
                        _rMisc = new CRMisc(_comConfig, tclFactory.ListTriggerOut123, tclFactory.ListTriggerConfigTCL2, TrigDelayAfterTxDefault, TrigDelayAfterTxStep, TrigDelayAfterTxMin, TrigDelayAfterTxMax);
                    }
                    return _rMisc;
                }
            }
            /// <summary>
            /// Gets the sequencer.
            /// </summary>
            /// <value>The sequencer.</value>
            public CContactlessSequencer Sequencer
            {
                get { return _sequencer ?? (_sequencer = new CContactlessSequencer(_coupler)); }
            }
            /// <summary>
            /// Gets the simulator.
            /// </summary>
            /// <value>The simulator.</value>
            public CContactlessSimulator Simulator
            {
                get
                {
                    // On hardware with a known board version, the simulator needs the simulator
                    // licence and returns null without it. Virtual couplers, and couplers without
                    // board version data, skip the licence check.
                    if ((_coupler != null)&& (!_coupler.IsVirtual) && (_coupler.DaughterBoard != null) &&
                        _coupler.DaughterBoard.Version != null)
                    {
                        var licences = _coupler.GetLicenses();
                        if ((licences == null) ||
                            (!licences.Contains(CLicense.LICENSE_SIMULATOR_TCL2)))
                        {
                            return null;
                        }
                    }

                    // The licence is checked on every read, but once built the instance is kept;
                    // losing the licence later makes this return null while the cached instance
                    // remains.
                    return _simulator ??
                           (_simulator =
                            new CContactlessSimulator(_coupler) { OpenChannelRequired = true });
                }
            }

            /// <summary>
            /// Gets the high level move simulator type A.
            /// </summary>
            /// <value>The high level move simulator type A.</value>
            public C14443Simulator_TypeA HighLevelMoveSimulator_TypeA
            {
                get { return _highLevelMoveSimulatorTypeA ?? (_highLevelMoveSimulatorTypeA = new C14443Simulator_TypeA(_comHighLevelSimulator)); }
            }

            /// <summary>
            /// Gets the high level move simulator type B.
            /// </summary>
            /// <value>The high level move simulator type B.</value>
            public C14443Simulator_TypeB HighLevelMoveSimulator_TypeB
            {
                get { return _highLevelMoveSimulatorTypeB ?? (_highLevelMoveSimulatorTypeB = new C14443Simulator_TypeB(_comHighLevelSimulator)); }
            }

            /// <summary>
            /// Gets the rtype b.
            /// </summary>
            /// <value>The rtype b.</value>
            public CR14443_TypeB RtypeB
            {
                get { return _typeB ?? (_typeB = new CR14443_TypeB(_comConfig, _coupler.Communicator, _coupler.CouplerNumber)); }
            }
            /// <summary>
            /// Gets the rcom cl common.
            /// </summary>
            /// <value>The rcom cl common.</value>
            public CRClCommon RComClCommon
            {
                get { return _comClCommon ?? (_comClCommon = new CRClCommon(_coupler)); }
            }
            /// <summary>
            /// Gets the rtype a.
            /// </summary>
            /// <value>The rtype a.</value>
            public CR14443_TypeA RtypeA
            {
                get { return _typeA ?? (_typeA = new CR14443_TypeA(_comConfig, _coupler.Communicator, _coupler.CouplerNumber)); }
            }
            /// <summary>
            /// Gets the r mifare.
            /// </summary>
            /// <value>The r mifare.</value>
            public CRMifare RMifare
            {
                get { return _mifare ?? (_mifare = new CRMifare(_comConfig, _coupler.Communicator, _coupler.CouplerNumber)); }
            }
            /// <summary>
            /// Gets the r felica.
            /// </summary>
            /// <value>The r felica.</value>
            public CRFeliCa RFelica
            {
                get { return _felica ?? (_felica = new CRFeliCa(_comConfig, _coupler.Communicator, _coupler.CouplerNumber)); }
            }
            /// <summary>
            /// Gets the r vicinity.
            /// </summary>
            /// <value>The r vicinity.</value>
            public CR15693 RVicinity
            {
                get { return _vicinity ?? (_vicinity = new CR15693(_comConfig, _coupler.Communicator, _coupler.CouplerNumber)); }
            }
            /// <summary>
            /// Gets the r NFC.
            /// </summary>
            /// <value>The r NFC.</value>
            public CRNfc RNfc
            {
                get { return _nfc ?? (_nfc = new CRNfc(_comConfig, _coupler.Communicator, _coupler.CouplerNumber)); }
            }

            /// <summary>
            /// Gets the r qi mobile device.
            /// </summary>
            /// <value>The r qi mobile device.</value>
            public CRQiMobileDevice RQiMobileDevice
            {
                get
                {
                    // The Qi interfaces return null on hardware without the Qi licence. A virtual
                    // coupler, or a null coupler, always gets one.
                    if (_coupler != null && (!_coupler.IsVirtual) )
                    {
                        List<CLicense> licences = _coupler.GetLicenses();
                        if (licences == null || !licences.Contains(CLicense.LICENSE_QI))
                        {
                            return null;
                        }
                    }
                    return _qiMobileDevice ?? (_qiMobileDevice = new CRQiMobileDevice(_coupler));
                }
            }

            /// <summary>
            /// Gets the r qi base station.
            /// </summary>
            /// <value>The r qi base station.</value>
            public CRQiBaseStation RQiBaseStation
            {
                get
                {
                    if (_coupler != null && (!_coupler.IsVirtual))
                    {
                        List<CLicense> licences = _coupler.GetLicenses();
                        if (licences == null || !licences.Contains(CLicense.LICENSE_QI))
                        {
                            return null;
                        }
                    }
                    return _qiBaseStation ?? (_qiBaseStation = new CRQiBaseStation(_coupler));
                }
            }

            /// <summary>
            /// Gets the r qi calibrator.
            /// </summary>
            /// <value>The r qi calibrator.</value>
            public QiCalibrator RQiCalibrator
            {
                get {
                    if (_coupler != null && (!_coupler.IsVirtual))
                    {
                        List<CLicense> licences = _coupler.GetLicenses();
                        if (licences == null || !licences.Contains(CLicense.LICENSE_QI))
                        {
                            return null;
                        }
                    }
                    return _qiCalibrator ?? (_qiCalibrator = new QiCalibrator(_coupler));
                }
            }

            /// <summary>
            /// Gets the r thermometer.
            /// </summary>
            /// <value>The r thermometer.</value>
            public Thermometer RThermometer
            {
                get { return _thermometer ?? (_thermometer = new Thermometer(_coupler)); }
            }
            #endregion
        }
        /// <summary>
        /// Class CConfigInterfaces.
        /// </summary>
        private sealed class CConfigInterfaces
        {
            #region Member variables

            /// <summary>
            /// The PARMS
            /// </summary>
            private readonly CContactLessPhysicalParams _params;
            /// <summary>
            /// The coupler
            /// </summary>
            private readonly ICoupler _coupler;

            #endregion
            /// <summary>
            /// Initializes a new instance of the <see cref="CConfigInterfaces"/> class.
            /// </summary>
            /// <param name="attachedCoupler">The attached coupler.</param>
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                // Physical parameters are TCL3-specific; each configuration getter below indexes
                // its Configuration map, which throws if the key is absent.
                _params = new CTCL3PhysicalParams(attachedCoupler);
                _coupler = attachedCoupler;

            }
            /// <summary>
            /// Gets the antenna handling.
            /// </summary>
            /// <value>The antenna handling.</value>
            public IConfigInterface Antenna
            {
                get
                {
                    return _params.Configuration[EConfigInterface.Antenna];
                }
            }
            /// <summary>
            /// Gets the type of the pcd antenna physical.
            /// </summary>
            /// <value>The type of the pcd antenna physical.</value>
            public IConfigInterface PcdAntenna
            {
                get
                {
                    return _params.Configuration[EConfigInterface.PcdAntenna];
                }
            }
            /// <summary>
            /// Gets the type A.
            /// </summary>
            /// <value>The type A.</value>
            public IConfigInterface TypeA { get { return _params.Configuration[EConfigInterface.TypeA]; } }
            /// <summary>
            /// Gets the type B.
            /// </summary>
            /// <value>The type B.</value>
            public IConfigInterface TypeB { get { return _params.Configuration[EConfigInterface.TypeB]; } }
            /// <summary>
            /// Gets the felica.
            /// </summary>
            /// <value>The felica.</value>
            public IConfigInterface Felica { get { return _params.Configuration[EConfigInterface.Felica]; } }
            /// <summary>
            /// Gets the vicinity.
            /// </summary>
            /// <value>The vicinity.</value>
            public IConfigInterface Vicinity { get { return _params.Configuration[EConfigInterface.Vicinity]; } }
            /// <summary>
            /// The test
            /// </summary>
            public Dictionary<string, IConfigInterface> test;
        }
        /// <summary>
        /// Class CScopeInterfaces.
        /// </summary>
        private sealed class CScopeInterfaces
        {
            /// <summary>
            /// The coupler
            /// </summary>
            private readonly ICoupler _coupler;
            /// <summary>
            /// The spy
            /// </summary>
            private CSpy _spy;
            
            /// <summary>
            /// The rf triggers
            /// </summary>
            private readonly ERfMeasureTrigger[] _rfTriggers = new[]
                                                                   {
                                                                       ERfMeasureTrigger.ERfMeasureTrigRise,
                                                                       ERfMeasureTrigger.ERfMeasureTrigFall,
                                                                       ERfMeasureTrigger.ERfMeasureTrigHigh,
                                                                       ERfMeasureTrigger.ERfMeasureTrigLow,
                                                                       ERfMeasureTrigger.ERfMeasureTrigEqu,
                                                                       ERfMeasureTrigger.ERfMeasureTrigLe,
                                                                       ERfMeasureTrigger.ERfMeasureTrigGe,
                                                                       ERfMeasureTrigger.ERfMeasureEOResponse
                                                                   };

            /// <summary>
            /// The rf triggers qi
            /// </summary>
            private readonly ERfMeasureTrigger[] _rfTriggersQi = new[]
                                                                     {
                                                                         ERfMeasureTrigger.ScopeSequencerEvent1,
                                                                         ERfMeasureTrigger.ScopeSequencerEvent2,
                                                                     };
            
            /// <summary>
            /// Gets the rf triggers.
            /// </summary>
            /// <returns>ERfMeasureTrigger[].</returns>
            private ERfMeasureTrigger[] GetRfTriggers()
            {
                List<ERfMeasureTrigger> rfTriggers = new List<ERfMeasureTrigger>(_rfTriggers);
                List<CLicense> licenses = _coupler.GetLicenses();
                // The Qi scope-sequencer events are added when the coupler is virtual or has the
                // Qi licence. This is evaluated once, when BurstClMeasure is first built.
                if (_coupler.IsVirtual || (licenses != null && licenses.Contains(CLicense.LICENSE_QI)))
                {
                    rfTriggers.AddRange(_rfTriggersQi);
                }
                return rfTriggers.ToArray();
            }

            /// <summary>
            /// The com measure
            /// </summary>
            private readonly CComMeasure _comMeasure;
            /// <summary>
            /// The burst cl measure
            /// </summary>
            private TCL3BurstClMeasure _burstClMeasure;

            /// <summary>
            /// Initializes a new instance of the <see cref="CScopeInterfaces" /> class.
            /// </summary>
            /// <param name="comMeasure">The com measure.</param>
            /// <param name="attachedCoupler">The attached coupler.</param>
            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                _coupler = attachedCoupler;
                _comMeasure = comMeasure;
            }

            #region Properties
            /// <summary>
            /// Gets the burst cl measure.
            /// </summary>
            /// <value>The burst cl measure.</value>
            public TCL3BurstClMeasure BurstClMeasure
            {
                get
                {
                    // Built once, so any later change in licences is not reflected in the trigger
                    // list.
                    return _burstClMeasure ??
                           (_burstClMeasure = new TCL3BurstClMeasure(_comMeasure, GetRfTriggers(),
                                _coupler == null ? null : _coupler.DaughterBoard));
                }
            }
            /// <summary>
            /// Gets the spy.
            /// </summary>
            /// <value>The spy.</value>
            public CSpy Spy
            {
                get
                {
                    if (_spy == null)
                    {
                        // The spy offers only error, all and PCD/PICC events, and clock mode is
                        // disabled.
                        EClSpyEvent[] eventsAvailables = { EClSpyEvent.EClErrEvent, EClSpyEvent.EClAll, EClSpyEvent.EClPcdPiccEvent };
                        _spy = new CSpy(_comMeasure, eventsAvailables, _coupler) { ClkModeAvailable = false };
                    }
                    return _spy;
                }
            }
            #endregion
        }
        /// <summary>
        /// Class CTestInterfaces.
        /// </summary>
        private sealed class CTestInterfaces
        {
            /// <summary>
            /// The imp measure test
            /// </summary>
            private CImpedanceMeasurementTest _impMeasureTest;
            /// <summary>
            /// The resonance frequency
            /// </summary>
            private S11Test _resonanceFrequency;
            /// <summary>
            /// The RF field measurement
            /// </summary>
            private CRfFieldMeasurement _rfFieldMeasurement;

            /// <summary>
            /// The com test
            /// </summary>
            private readonly CComTest _comTest;
            /// <summary>
            /// The com configuration
            /// </summary>
            private readonly CComConfig _comConfig;
            /// <summary>
            /// Unlike the other tests, this one is built without the communication objects.
            /// </summary>
            private CShmooTest _shmoo;

            /// <summary>
            /// Initializes a new instance of the <see cref="CTestInterfaces" /> class.
            /// </summary>
            /// <param name="comTest">The com test.</param>
            /// <param name="comConfig">The com configuration.</param>
            internal CTestInterfaces(CComTest comTest, CComConfig comConfig)
            {
                _comTest = comTest;
                _comConfig = comConfig;
            }

            #region properties
            /// <summary>
            /// Gets the shmoo.
            /// </summary>
            /// <value>The shmoo.</value>
            public CShmooTest Shmoo
            {
                get { return _shmoo ?? (_shmoo = new CShmooTest()); }
            }
            /// <summary>
            /// Gets the impedance test.
            /// </summary>
            /// <value>The impedance test.</value>
            public CImpedanceMeasurementTest ImpedanceTest
            {
                get
                {
                    // Calibration uses the CallibrationCd compensation method with an SMA-SMA
                    // cable; the two flags are passed through as they stand.
                    return _impMeasureTest ??
                           (_impMeasureTest = new CImpedanceMeasurementTest(_comTest, _comConfig,
                               EClCableCompensationMethod.CallibrationCd, false, true, ECableType.SmaSma));
                }
            }

            /// <summary>
            /// Gets the resonance Frequency test.
            /// </summary>
            /// <value>The resonance Frequency test.</value>
            public S11Test ResonanceFrequencyTest
            {
                get { return _resonanceFrequency ?? (_resonanceFrequency = new S11Test(_comTest)); }
            }


            /// <summary>
            /// Gets the rf field measurement test.
            /// </summary>
            /// <value>The rf field measurement test.</value>
            public CRfFieldMeasurement RfFieldMeasurementTest
            {
                // The help text below is shown to the user and refers to the ANALOG IN connector
                // and the calibration coils.
                get { return _rfFieldMeasurement ?? (_rfFieldMeasurement = new CRfFieldMeasurement(_comTest, true, Tcl3Help)); }
            }

            /// <summary>
            /// The TCL3 help
            /// </summary>
            private const string Tcl3Help = "VELNEZA TCL3 is able to measure an external RF field and its own RF field.\r\n" +
                                     "1) Select either Calibration coil 1 (e.g. 907-2475 antenna) or Calibration coil 2 according to the coil used.\r\n" +
                                     "2) Connect the coil to ANALOG IN connector using a 50cm coaxial cable\r\n" +
                                     "3) Position the coil on the antenna of the contactless reader.";
            #endregion
        }
        /// <summary>
        /// Class CConnectInterfaces.
        /// </summary>
        private sealed class CConnectInterfaces
        {
            /// <summary>
            /// The coupler common
            /// </summary>
            private CCouplerCommon _couplerCommon;

            /// <summary>
            /// The coupler that manage this set of interfaces
            /// </summary>
            private readonly ICoupler _coupler;

            /// <summary>
            /// Initializes a new instance of the <see cref="CConnectInterfaces"/> class.
            /// </summary>
            /// <param name="icoupler">The icoupler.</param>
            internal CConnectInterfaces(ICoupler icoupler)
            {
                _coupler = icoupler;
            }
            /// <summary>
            /// Common connection interface.
            /// </summary>
            /// <value>The coupler common.</value>
            public CCouplerCommon CouplerCommon
            {
                // Built on first access and cached.
                get { return _couplerCommon ?? (_couplerCommon = new CCouplerCommon(_coupler)); }
            }
        }
        #endregion
    }
}
