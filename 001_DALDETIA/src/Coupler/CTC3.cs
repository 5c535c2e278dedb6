/*
 * Describes one contact coupler's capabilities and builds, on first use, the objects through which
 * callers reach its protocol, configuration, measurement, test and connection functions. CTC3
 * keeps one instance of each private nested container and creates it on the first read of the
 * matching property, passing in the communication objects it inherits; most containers then create
 * their own handlers the same way. What the coupler offers depends on its licences, on whether it
 * is virtual, and on the daughter board's DriverVersion string, compared ordinally with fixed
 * strings such as "1.11" or "1.22". Licences, pin states and sequencer limits are cached on first
 * read and then reflect that moment's board and licence state, while Protocols is rebuilt on every
 * call.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using MPModel.Interfaces;
using DALDETIA.Connect;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Protocol.Sequencer.Protocol;
using DALDETIA.Scope;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Test.Leakage;
using DALDETIA.Test.OpenShort;
using DALDETIA.Test.Shmoo;
using EPinState = DALDETIA.CyriRia.Enumeration.EPinState;
using SeqPinState = DALDETIA.Protocol.Sequencer.EPinState;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// TC3 coupler
    /// </summary>
    public class CTC3 : CouplerType.CouplerContact, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal, ISequencerLimits
    {
        /// <summary>
        /// Device name
        /// </summary>
        public const string NAME = "TC3";

        #region Members

        /// <summary>
        /// Backing fields for the five interface containers; each stays null until its property is
        /// first read and is then reused for the life of the coupler.
        /// </summary>
        private CProtocolInterfaces _protocolInterfaces;
        private CConfigInterfaces _configInterfaces;
        private CScopeInterfaces _scopeInterfaces;
        private CTestInterfaces _testInterfaces;
        private CConnectInterfaces _connectInterfaces;

        /// <summary>
        /// Caches filled on first access; once set, they are returned unchanged even if licences or
        /// the daughter board change later.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> _pinStateAvailable;
        private List<CLicense> _availableLicenses;
        private List<CouplerLed> _availableLeds;
        private CSequencerInfo _sequencerInfos;

        #endregion

        #region Constantes

        /// <summary>
        /// Delay bounds in nanoseconds; the maximum, 300,000,000 ns, is 0.3 s and is passed as the
        /// upper delay bound to every low-frequency and burst measure built below.
        /// </summary>
        private const int MinDelayMeasure = 0; // In ns
        private const int MaxDelayMeasure = 300000000; // In ns

        /// <summary>
        /// Limits for the low-frequency current and voltage measures: up to 8192 samples and a
        /// sample period up to 2560; the pin counts only size the initial list capacities.
        /// </summary>
        private const int MaxSampleCount = 8192;
        private const int MinSamplePeriod = 5;
        private const int MaxSamplePeriod = 2560;
        private const int SlowCurrentPinsNb = 7;
        private const int SlowVoltagePinsNb = 7;
        private const int BurstCurrentPinsNb = 4;
        private const int BurstVoltagePinsNb = 4;
        private const int MaxSampleSWP = 255;

        /// <summary>
        /// Sequencer wait time counted in clocks: from 1 to 1,000,000,000 in steps of 1, copied
        /// into the sequencer limits below.
        /// </summary>
        private const double SeqWaitTimeClkMaxi = 1000000000; //specification
        private const double SeqWaitTimeClkMini = 1; //specification
        private const double SeqWaitTimeClkStep = 1;

        /// <summary>
        /// Sequencer wait time in nanoseconds: from 20 ns to 20,000,000,000 ns (20 s) in steps of
        /// 20 ns.
        /// </summary>
        private const double SeqWaitTimeNsMaxi = 20000000000; //specification
        private const double SeqWaitTimeNsMini = 20; //specification
        private const double SeqWaitTimeNsStep = 20;

        /// <summary>
        /// Glitch duration bounds for the sequencer: Vcc glitches 20 to 10,000, clock glitches 20
        /// to 650,000, in the same unit the sequencer limits use.
        /// </summary>
        private const int SeqGlitchVccDurationMaxi = 10000;
        private const int SeqGlitchVccDurationMini = 20;
        private const int SeqGlitchClockDurationMaxi = 650000;
        private const int SeqGlitchClockDurationMini = 20;

        #endregion

        #region Constructor

        /// <summary>
        /// TC3 ctor
        /// </summary>
        /// <param name="couplerNumber">Number of the coupler</param>
        /// <param name="resourceID">Id of the device's Resource</param>
        /// <param name="communicator"></param>/// 
        public CTC3(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
        }

        #endregion

        #region ICouplerInternal

        /// <summary>
        /// Exposed as object, so callers cast it to the nested container type; the container wraps
        /// the ISO and config channels together with this coupler.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            // Built once with ComIso, ComConfig and this coupler; later reads return the same
            // instance, so handlers created inside it are shared by all callers.
            get { return _protocolInterfaces ?? (_protocolInterfaces = new CProtocolInterfaces(ComIso, ComConfig, this)); }
        }

        internal override object ConfigInterfaces
        {
            get { return _configInterfaces ?? (_configInterfaces = new CConfigInterfaces(this)); }
        }

        /// <summary>
        /// Creating the scope container also switches the device's spy mode off for a real coupler,
        /// so the first read of this property talks to the hardware.
        /// </summary>
        internal override object ScopeInterfaces
        {
            get { return _scopeInterfaces ?? (_scopeInterfaces = new CScopeInterfaces(ComMeasure, this)); }
        }

        internal override object TestInterfaces
        {
            // The test container only needs the test channel; its individual tests are also built
            // on first use.
            get { return _testInterfaces ?? (_testInterfaces = new CTestInterfaces(ComTest)); }
        }

        internal override object ConnectInterfaces
        {
            get { return _connectInterfaces ?? (_connectInterfaces = new CConnectInterfaces(this)); }
        }

        /// <summary>
        /// Starts from the licences known for the device name and strips those the daughter board's
        /// driver cannot support; the result is cached after the first read.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                // Only the first read does this work; the same list object is returned afterwards,
                // so callers that modify it modify the cache.
                if (_availableLicenses == null)
                {
                    _availableLicenses = CLicense.GetLicensesForDevice(NAME);

                    // Ordinal string comparison: "1.04" or any lower string, such as "1.03",
                    // counts as too old for the external spy licence, while "1.05" keeps it.
                    if (DaughterBoard == null || string.Compare(DaughterBoard.Version.DriverVersion, "1.04", System.StringComparison.Ordinal) <= 0)
                    {
                        // A virtual coupler keeps every licence regardless of the board; a real
                        // coupler with no daughter board loses all three licences tested here.
                        if (!IsVirtual)
                            _availableLicenses.Remove(CLicense.LICENSE_EXT_SPY);
                    }
                    // Same rule for I2C: a driver at "1.11" or below drops it, "1.12" keeps it.
                    // Note that ordinal comparison ranks "1.2" above "1.11" because '2' follows
                    // '1'.
                    if (DaughterBoard == null || string.Compare(DaughterBoard.Version.DriverVersion, "1.11", System.StringComparison.Ordinal) <= 0)
                    {
                        if (!IsVirtual)
                            _availableLicenses.Remove(CLicense.LICENSE_I2C);
                    }
                    // Analog IO needs a driver string above "1.14"; for example "1.15" keeps
                    // LICENSE_IO_ANALOG and "1.14" removes it.
                    if (DaughterBoard == null || string.Compare(DaughterBoard.Version.DriverVersion, "1.14", System.StringComparison.Ordinal) <= 0)
                    {
                        if (!IsVirtual)
                            _availableLicenses.Remove(CLicense.LICENSE_IO_ANALOG);
                    }
                }
                return _availableLicenses;
            }
        }

        /// <summary>
        /// Returns an empty list created on first read; nothing in this class adds LEDs to it.
        /// </summary>
        public override List<CouplerLed> AvailableLeds
        {
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

        #endregion

        #region ICoupler

        public override string Name
        {
            get { return NAME; }
        }

        /// <summary>
        /// Maps each pin to the pin states allowed for it, built once and cached.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                if (_pinStateAvailable == null)
                {
                    _pinStateAvailable = new Dictionary<EPin, List<EPinState>>();
                    // I1 allows High but not Low; the list below for I2 and I3 allows Low but not
                    // High.
                    var pin123AvailableStates = new List<EPinState>
                    {
                        EPinState.Off,
                        EPinState.High,
                        EPinState.Resume,
                        EPinState.Suspend,
                        EPinState.Stop,
                        EPinState.ClockToggle,
                        EPinState.Instant
                    };
                    _pinStateAvailable.Add(EPin.I1, pin123AvailableStates);
                    var pin567AvailableStates = new List<EPinState>
                    {
                        EPinState.Off,
                        EPinState.Low,
                        EPinState.Resume,
                        EPinState.Suspend,
                        EPinState.Stop,
                        EPinState.ClockToggle,
                        EPinState.Instant
                    };
                    // I2 holds the original list and I3 and NoneWithDwPRaw get copies, so every
                    // pin owns a separate list instance and editing one pin's states leaves the
                    // others unchanged.
                    _pinStateAvailable.Add(EPin.I2, pin567AvailableStates);
                    _pinStateAvailable.Add(EPin.I3, new List<EPinState>(pin567AvailableStates));
                    var pin4AvailableStates = new List<EPinState>
                    {
                        EPinState.Off,
                        EPinState.High,
                        EPinState.Low,
                        EPinState.Resume,
                        EPinState.PullUp,
                        EPinState.Suspend,
                        EPinState.Stop,
                        EPinState.ClockToggle,
                        EPinState.Instant
                    };
                    // I4, NoneWithPuDl and NoneWithPuDh are the pins that also accept PullUp and
                    // both High and Low.
                    _pinStateAvailable.Add(EPin.I4, pin4AvailableStates);
                    _pinStateAvailable.Add(EPin.NoneWithDwPRaw, new List<EPinState>(pin567AvailableStates));
                    var pin8123AvailableStates = new List<EPinState>
                    {
                        EPinState.Off,
                        EPinState.High,
                        EPinState.Low,
                        EPinState.Resume,
                        EPinState.PullUp,
                        EPinState.Suspend,
                        EPinState.Stop,
                        EPinState.ClockToggle,
                        EPinState.Instant
                    };
                    _pinStateAvailable.Add(EPin.NoneWithPuDl, pin8123AvailableStates);
                    _pinStateAvailable.Add(EPin.NoneWithPuDh, new List<EPinState>(pin8123AvailableStates));
                }
                return _pinStateAvailable;
            }
        }

        /// <summary>
        /// Fixed capability flags: authentication is checked, script and test plug-ins are enabled,
        /// and the simulator plug-in is not.
        /// </summary>
        public bool MustCheckAuth { get { return true; } }
        public bool IsPluginScriptEnable { get { return true; } }
        public bool IsPluginTestEnable { get { return true; } }
        public bool IsPluginSimulatorEnable { get { return false; } }

        /// <summary>
        /// Rebuilt on each call, so it reflects current licences; five protocols are always listed
        /// and Spi is appended only when the conditions below hold.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                var result = new List<EProtocols>
                {
                    EProtocols.Iso7816,
                    EProtocols.Swp,
                    EProtocols.Usb,
                    EProtocols.InterchipUSB,
                    EProtocols.I2c
                };

                // Spi needs a driver string of "1.22" or higher by ordinal comparison, or no
                // daughter board at all.
                if (DaughterBoard == null || string.Compare(DaughterBoard.Version.DriverVersion, "1.22", System.StringComparison.Ordinal) >= 0)
                {
                    // A virtual coupler never gets Spi from this check, because the licence lookup
                    // happens only on the real-coupler path.
                    if (!IsVirtual)
                    {
                        var licenses = GetLicenses();
                        if (licenses != null && licenses.Contains(CLicense.LICENSE_SPI))
                        {
                            result.Add(EProtocols.Spi);
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Explicit interface implementation that simply forwards the value to the inherited
        /// Timeout property.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// Reports whether the spy supports the given event and, when it does not, fills
        /// errorDescription with a message for the user.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            bool available = true;
            errorDescription = string.Empty;
            // Reads the backing field rather than the ScopeInterfaces property, so if the scope
            // container or its spy has not been built yet every event is reported as available
            // with an empty description.
            if (_scopeInterfaces != null && _scopeInterfaces.Spy != null &&
                _scopeInterfaces.Spy.AvailableEvents != null)
            {
                if (!_scopeInterfaces.Spy.AvailableEvents.Any(t => t == spyEvent))
                {
                    available = false;
                    // For the I2C start event the message depends on the driver: at "1.11" or
                    // above it reports a minimum-version message built from the current version,
                    // below it reports that the I2C licence is missing.
                    if (spyEvent == ESpyEvents.I2CStart)
                    {
                        errorDescription = string.Compare(DaughterBoard.Version.DriverVersion, "1.11", System.StringComparison.Ordinal) >= 0
                                               ? CLicense.GetLicenceVersionMinMessage(CLicense.LICENSE_I2C, Name, DaughterBoard.Version.DriverVersion)
                                               : CLicense.GetNoLicenceMessage(CLicense.LICENSE_I2C, Name);
                    }
                    else
                    {
                        // Any other unsupported event gets the generic not-available text.
                        errorDescription = CResources.SpyEventNotAvailable;

                    }
                }
            }
            return available;
        }

        /// <summary>
        /// Extends the base list of pins the sequencer may drive by adding Vpp for a virtual
        /// coupler or a driver string of "1.08" or higher; the base list is modified and returned
        /// as is.
        /// </summary>
        public override List<EPin> GetSequencerContactAvailable()
        {
            var availableCnt = base.GetSequencerContactAvailable();
            if (IsVirtual || string.Compare(DaughterBoard.Version.DriverVersion, "1.08", System.StringComparison.Ordinal) >= 0)
                availableCnt.Add(EPin.Vpp);
            return availableCnt;
        }

        #endregion

        #region Classes imbriquées

        /// <summary>
        /// Holds the protocol handlers, each created on first read from the channel or coupler it
        /// needs and then reused.
        /// </summary>
        private class CProtocolInterfaces
        {
            #region Members

            private readonly CComIso _comIso;
            private readonly CComConfig _comConfig;
            private readonly ICoupler _coupler;

            /// <summary>
            /// All null until their property is first read; RI2c and RSpi stay null while their
            /// licence or driver checks fail and are retried on each read.
            /// </summary>
            private CR7816 _r7816;
            private CR7816Ll _r7816Ll;
            private CRLlc _rLlc;
            private CRSwp _rSwp;
            private CRI2c _ri2C;
            private CRSpi _rSpi;
            private CContactSequencer _sequencer;
            private CRUsb _rUsb;
            private CRUsbLl _rUsbLl;
            private CRUsbIC _rUsbIc;
            private CRCardDetect _rCardDetect;
            private CRAsynchronous _rAsynchonous;
            private CRMisc _misc;

            #endregion

            #region Constructor

            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                _comIso = comIso;
                _comConfig = comConfig;
                _coupler = coupler;
            }

            #endregion

            #region Properties

            /// <summary>
            /// The ISO 7816 handlers use the raw ISO channel (and config channel for the high-level
            /// one), while most others are built from the coupler itself.
            /// </summary>
            public CR7816 R7816 { get { return _r7816 ?? (_r7816 = new CR7816(_comIso, _comConfig)); } }
            public CR7816Ll R7816Ll { get { return _r7816Ll ?? (_r7816Ll = new CR7816Ll(_comIso)); } }
            public CRLlc RLlc { get { return _rLlc ?? (_rLlc = new CRLlc(_coupler)); } }
            public CRSwp RSwp { get { return _rSwp ?? (_rSwp = new CRSwp(_coupler)); } }

            /// <summary>
            /// Returns null rather than throwing when I2C is not usable, so callers must check the
            /// result.
            /// </summary>
            public CRI2c RI2c
            {
                get
                {
                    // Requires no daughter board or a driver string of "1.11" or higher; "1.10"
                    // therefore yields null.
                    if (_coupler.DaughterBoard == null || string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.11", System.StringComparison.Ordinal) >= 0)
                    {

                        // A real coupler also needs LICENSE_I2C in its current licence list; a
                        // virtual one skips the licence check.
                        if (_coupler != null && !_coupler.IsVirtual)
                        {
                            var licenses = _coupler.GetLicenses();
                            if (licenses == null || !licenses.Contains(CLicense.LICENSE_I2C))
                            {
                                return null;
                            }
                        }
                        // Once created, the handler is cached, but the version and licence checks
                        // above still run on every read and can return null later.
                        return _ri2C ?? (_ri2C = new CRI2c(_coupler));
                    }
                    return null;
                }
            }

            /// <summary>
            /// Same pattern as RI2c with a minimum driver string of "1.22" and LICENSE_SPI.
            /// </summary>
            public CRSpi RSpi
            {
                get
                {
                    if (_coupler.DaughterBoard == null || string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.22", System.StringComparison.Ordinal) >= 0)
                    {
                        if (_coupler != null && !_coupler.IsVirtual)
                        {
                            var licenses = _coupler.GetLicenses();
                            if (licenses == null || !licenses.Contains(CLicense.LICENSE_SPI))
                            {
                                return null;
                            }
                        }
                        return _rSpi ?? (_rSpi = new CRSpi(_coupler));
                    }
                    return null;
                }
            }

            public CContactSequencer Sequencer { get { return _sequencer ?? (_sequencer = new CContactSequencer(_coupler)); } }
            public CRUsb RUsb { get { return _rUsb ?? (_rUsb = new CRUsb(_coupler)); } }
            public CRUsbLl RUsbLl { get { return _rUsbLl ?? (_rUsbLl = new CRUsbLl(_coupler)); } }
            /// <summary>
            /// Unlike the other handlers, this getter also writes to the cached object on every
            /// read.
            /// </summary>
            public CRUsbIC RUsbIC
            {
                get
                {
                    if (_rUsbIc == null)
                    {
                        _rUsbIc = new CRUsbIC(_coupler);
                    }
                    // VccMax is forced back to 3600 each time the property is read, so a value set
                    // by a caller lasts only until the next read.
                    _rUsbIc.VccMax = 3600;
                    return _rUsbIc;
                }
            }

            public CRCardDetect RCardDetect { get { return _rCardDetect ?? (_rCardDetect = new CRCardDetect(_comIso)); } }
            public CRAsynchronous RAsynchronous { get { return _rAsynchonous ?? (_rAsynchonous = new CRAsynchronous(_coupler)); } }
            public CRMisc RMisc { get { return _misc ?? (_misc = new CRMisc(_comConfig)); } }
            
            #endregion
        }

        /// <summary>
        /// Configuration container for this coupler: it stores the coupler and its physical
        /// parameter object in the base class fields when constructed, not lazily.
        /// </summary>
        private class CConfigInterfaces : CAbstractConfigContact
        {
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                // The parameter object is the TC3-specific one and is bound to the same coupler.
                m_params = new CTC3PhysicalParams(attachedCoupler);                
            }
        }

        /// <summary>
        /// Builds the measurement and spy objects with this coupler's pin lists, current ranges,
        /// sample limits and trigger sets.
        /// </summary>
        private class CScopeInterfaces
        {
            #region Members

            /// <summary>
            /// Sample period bounds used only for the burst measure, wider than the low-frequency
            /// limits at class level.
            /// </summary>
            private const int MinBurstSamplePeriod = 20;
            private const int MaxBurstSamplePeriod = 5100;

            /// <summary>
            /// Current range sets per pin: I1 gets five ranges, NoneWithDwPRaw gets two for slow
            /// measures and only Type_7 in burst mode, the remaining pins get Type_4 and Type_5.
            /// </summary>
            private readonly ECurrentRange[] _c1Ranges;
            private readonly ECurrentRange[] _c6Ranges;
            private readonly ECurrentRange[] _c6BurstRanges;
            private readonly ECurrentRange[] _otherRanges;
            private readonly int[] _burstSampleNb;
            private readonly int[] _burstPeriod;
            private readonly CBurstSampleCount[] _burstSampleCount;

            private readonly EMeasureTrigger[] _burstTrigger;
            private readonly ESpyTriggerOut[] _burstTriggerOut;

            private readonly CComMeasure _comMeasure;
            private CLowFreqMeasureCurrent _lowFreqMeasureCurrent;
            private CLowFreqMeasureVoltage _lowFreqMeasureVoltage;
            private CLowFreqMeasureSwpCurrent _lowFreqMeasureSwpCurrent;
            private CBurstMeasure _burstMeasure;
            private CSpy _spy;
            private readonly ICoupler _coupler;            
            #endregion

            #region Constructor

            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                _c1Ranges = new[]
                                {
                                    ECurrentRange.Type_1, ECurrentRange.Type_2, ECurrentRange.Type_3,
                                    ECurrentRange.Type_4, ECurrentRange.Type_5
                                };
                _c6Ranges = new[] { ECurrentRange.Type_4, ECurrentRange.Type_5 };
                _c6BurstRanges = new[] { ECurrentRange.Type_7 };
                _otherRanges = new[] { ECurrentRange.Type_4, ECurrentRange.Type_5 };
                // Allowed burst sample counts (65,536 to 524,288, each double the previous) and
                // burst periods passed as is to the burst measure.
                _burstSampleNb = new[] { 65536, 131072, 262144, 524288 };
                _burstPeriod = new[] { 40, 100, 200, 400, 1000, 2000, 4000 };
                // Taken from a shared list rather than built here.
                _burstSampleCount = CBurstSampleCountList.BurstSampleCountList;

                // Base burst trigger set; I2C triggers are appended later when the coupler
                // qualifies.
                _burstTrigger = new[]
                                    {
                                        EMeasureTrigger.I1, EMeasureTrigger.I1_Fall, EMeasureTrigger.I1_Pulse1,
                                        EMeasureTrigger.I1_Pulse2, EMeasureTrigger.I2, EMeasureTrigger.I2_Fall,
                                        EMeasureTrigger.I2_Pulse1, EMeasureTrigger.I2_Pulse2, EMeasureTrigger.I3,
                                        EMeasureTrigger.I3_Fall, EMeasureTrigger.I3_Pulse1, EMeasureTrigger.I3_Pulse2,
                                        EMeasureTrigger.I4, EMeasureTrigger.I4_Fall, EMeasureTrigger.I4_Pulse1,
                                        EMeasureTrigger.I4_Pulse2, EMeasureTrigger.I5, EMeasureTrigger.I5_Fall,
                                        EMeasureTrigger.I5_Pulse1, EMeasureTrigger.I5_Pulse2, EMeasureTrigger.I5_Pulse3,
                                        EMeasureTrigger.I1_Post_Clock, EMeasureTrigger.I1_Pre_Clock,
                                        EMeasureTrigger.I1_Clock_Glitch, EMeasureTrigger.I1_VCC_Glitch,
                                        EMeasureTrigger.I1_PPS_Limit, EMeasureTrigger.I1_PPS_Limit_Bidirectional,
                                        EMeasureTrigger.I1_VPP, EMeasureTrigger.I1_Post_Clock_Postponed,
                                        EMeasureTrigger.I1_Pre_Clock_Postponed,
                                        EMeasureTrigger.I1_Clock_Glitch_Postponed,
                                        EMeasureTrigger.I1_VCC_Glitch_Postponed,
                                        EMeasureTrigger.I1_PPS_Limit_Postponed,
                                        EMeasureTrigger.I1_PPS_Limit_Bidirectional_Postponed,
                                        EMeasureTrigger.I1_VPP_Postponed, EMeasureTrigger.I4_USB_VBUS,
                                        EMeasureTrigger.I1_ClockRst, EMeasureTrigger.I1_ClockRst_Postponed,
                                        EMeasureTrigger.I1_RstHigh, EMeasureTrigger.I1_RstHigh_Postponed,
                                        EMeasureTrigger.I1_ClockStop
                                    };

                // Base trigger-out set shared by the burst measure and the spy; each of them
                // copies it into its own list before adding I2C entries.
                _burstTriggerOut = new[]
                                       {
                                           ESpyTriggerOut.I1, ESpyTriggerOut.I1_Fall, ESpyTriggerOut.I1_Pulse1,
                                           ESpyTriggerOut.I1_Pulse2, ESpyTriggerOut.I2, ESpyTriggerOut.I2_Fall,
                                           ESpyTriggerOut.I2_Pulse1, ESpyTriggerOut.I2_Pulse2, ESpyTriggerOut.I1_VCC_Glitch,
                                           ESpyTriggerOut.I1_VPP, ESpyTriggerOut.I1_Post_Clock,
                                           ESpyTriggerOut.I1_Post_Clock_Postponed, ESpyTriggerOut.I1_Pre_Clock,
                                           ESpyTriggerOut.I1_Pre_Clock_Postponed, ESpyTriggerOut.I1_Clock_Glitch,
                                           ESpyTriggerOut.I1_Clock_Glitch_Postponed, ESpyTriggerOut.I1_PPS_Limit,
                                           ESpyTriggerOut.I1_PPS_Limit_Bidirectional, ESpyTriggerOut.I1_RstHigh,
                                           ESpyTriggerOut.I1_ClockStop, ESpyTriggerOut.I1_ClockRst,
                                           ESpyTriggerOut.I1_ClockRst_Postponed
                                       };

                // The coupler may be null here; every later use in this class except
                // GetAvailableSpyEvents checks for that.
                _coupler = attachedCoupler;
                _comMeasure = comMeasure;
                // Spy mode is turned off only on a real coupler, and any exception from that call
                // is discarded so construction always completes.
                try
                {
                    if (_coupler != null && !_coupler.IsVirtual)
                    {
                        comMeasure.SetSpyMode(false);
                    }
                }
                catch { }
            }

            #endregion

            #region Properties

            /// <summary>
            /// Low-frequency current measure over seven pins, built once with the pin ranges above.
            /// </summary>
            public CLowFreqMeasureCurrent MeasureCurrent
            {
                get
                {
                    // Each pin gets its own range object from CScopeTools, created from the range
                    // arrays defined in the constructor.
                    if (_lowFreqMeasureCurrent == null)
                    {
                        //creation de la liste des pins
                        var measurePins = new List<CMeasurePin>(SlowCurrentPinsNb)
                        {
                            new CMeasurePin(EPin.I1, CScopeTools.CreateMultipleRange(_c1Ranges)),
                            new CMeasurePin(EPin.I2, CScopeTools.CreateMultipleRange(_otherRanges)),
                            new CMeasurePin(EPin.I3, CScopeTools.CreateMultipleRange(_otherRanges)),
                            new CMeasurePin(EPin.I4, CScopeTools.CreateMultipleRange(_otherRanges)),
                            new CMeasurePin(EPin.NoneWithDwPRaw, CScopeTools.CreateMultipleRange(_c6Ranges)),
                            new CMeasurePin(EPin.NoneWithPuDl, CScopeTools.CreateMultipleRange(_otherRanges)),
                            new CMeasurePin(EPin.NoneWithPuDh, CScopeTools.CreateMultipleRange(_otherRanges))
                        };
                        // Passes 0 and MaxDelayMeasure as the delay bounds, 5 and MaxSamplePeriod
                        // as the sample period bounds, MaxSampleCount samples, and the SWP/USB
                        // trigger list; ICC monitoring is switched on.
                        _lowFreqMeasureCurrent = new CLowFreqMeasureCurrent(_comMeasure, 0, MaxDelayMeasure, 5,
                                                                            MaxSamplePeriod, MaxSampleCount, measurePins,
                                                                            CMeasureTrigger.MeasureTriggerSwpUsbList) { IsIccMonitorEnable = true };
                    }
                    return _lowFreqMeasureCurrent;
                }
            }

            public CLowFreqMeasureVoltage LowFreqMeasureVoltage
            {
                get
                {
                    if (_lowFreqMeasureVoltage == null)
                    {
                        // Same seven pins as the current measure but with no range objects, since
                        // voltage measures take null ranges here.
                        var measurePins = new List<CMeasurePin>(SlowVoltagePinsNb)
                        {
                            new CMeasurePin(EPin.I1, null),
                            new CMeasurePin(EPin.I2, null),
                            new CMeasurePin(EPin.I3, null),
                            new CMeasurePin(EPin.I4, null),
                            new CMeasurePin(EPin.NoneWithDwPRaw, null),
                            new CMeasurePin(EPin.NoneWithPuDl, null),
                            new CMeasurePin(EPin.NoneWithPuDh, null)
                        };
                        _lowFreqMeasureVoltage = new CLowFreqMeasureVoltage(_comMeasure, 0, MaxDelayMeasure, 5,
                                                                            MaxSamplePeriod, MaxSampleCount, measurePins,
                                                                            CMeasureTrigger.MeasureTriggerSwpUsbList);
                    }
                    return _lowFreqMeasureVoltage;
                }
            }

            public CLowFreqMeasureSwpCurrent LowFreqMeasureSwpCurrent
            {
                // SWP current measure limited to MaxSampleSWP, 255 samples.
                get { return _lowFreqMeasureSwpCurrent ?? (_lowFreqMeasureSwpCurrent = new CLowFreqMeasureSwpCurrent(_comMeasure, MaxSampleSWP)); }
            }

            /// <summary>
            /// Burst measure over four pins, built once; its trigger sets depend on licences and
            /// the driver version at first read.
            /// </summary>
            public CBurstMeasure BurstMeasure
            {
                get
                {
                    if (_burstMeasure == null)
                    {
                        // Pins with their burst ranges; the array below lists the same pins in the
                        // same order with null ranges.
                        var burstMeasurePins = new[]
                                                   {
                                                       new CMeasurePin(EPin.I1, CScopeTools.CreateMultipleRange(_c1Ranges)),
                                                       new CMeasurePin(EPin.I4, CScopeTools.CreateMultipleRange(_otherRanges)),
                                                       new CMeasurePin(EPin.NoneWithDwPRaw, CScopeTools.CreateMultipleRange(_c6BurstRanges)),
                                                       new CMeasurePin(EPin.NoneWithPuDh, CScopeTools.CreateMultipleRange(_otherRanges))
                                                   };
                        // Parallel to burstMeasurePins, index for index; keep both arrays in step
                        // when adding or removing a pin.
                        var burstMeasurePinEquiv = new[]
                                                       {
                                                           new CMeasurePin(EPin.I1, null),
                                                           new CMeasurePin(EPin.I4, null),
                                                           new CMeasurePin(EPin.NoneWithDwPRaw, null),
                                                           new CMeasurePin(EPin.NoneWithPuDh, null)
                                                       };
                        var triggers = new List<EMeasureTrigger>();
                        var triggerOut = new List<ESpyTriggerOut>();
                        triggers.AddRange(_burstTrigger);
                        triggerOut.AddRange(_burstTriggerOut);
                        // A virtual coupler never gets the I2C triggers here, because they are
                        // added only on the real-coupler path.
                        if (_coupler != null && !_coupler.IsVirtual)
                        {
                            var licenses = _coupler.GetLicenses();
                            // Needs LICENSE_I2C and a driver string ordinally above "1.11R01":
                            // "1.11" and "1.11R01" fail, "1.11R02" and "1.12" pass.
                            if (licenses != null && licenses.Contains(CLicense.LICENSE_I2C) && string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.11R01", System.StringComparison.Ordinal) > 0)
                            {
                                triggers.Add(EMeasureTrigger.I2C_Start);
                                triggers.Add(EMeasureTrigger.I2C_StartStop);
                                triggers.Add(EMeasureTrigger.I2C_Read);
                                triggers.Add(EMeasureTrigger.I2C_Write);

                                triggerOut.Add(ESpyTriggerOut.I2C_Start);
                                triggerOut.Add(ESpyTriggerOut.I2C_StartStop);
                                triggerOut.Add(ESpyTriggerOut.I2C_Read);
                                triggerOut.Add(ESpyTriggerOut.I2C_Write);
                            }
                        }
                        // The trigger lists are copied to arrays, so later changes to licences do
                        // not affect the cached burst measure.
                        _burstMeasure = new CBurstMeasure(_comMeasure, 0, MaxDelayMeasure, _burstSampleNb,
                                                          _burstPeriod, triggers.ToArray(),
                                                          triggerOut.ToArray(),
                                                          burstMeasurePins,
                                                          burstMeasurePinEquiv,
                                                          MinBurstSamplePeriod, MaxBurstSamplePeriod,
                                                          _burstSampleCount);
                    }
                    return _burstMeasure;
                }
            }

            /// <summary>
            /// Spy built once with the available spy events and trigger outputs, using the same I2C
            /// rule as the burst measure.
            /// </summary>
            public CSpy Spy
            {
                get
                {
                    if (_spy == null)
                    {
                        var triggerOut = new List<ESpyTriggerOut>();
                        triggerOut.AddRange(_burstTriggerOut);
                        if (_coupler != null && !_coupler.IsVirtual)
                        {
                            var licenses = _coupler.GetLicenses();
                            // Identical condition to the burst measure, so both expose the same
                            // I2C trigger outputs.
                            if (licenses != null && licenses.Contains(CLicense.LICENSE_I2C) && string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.11R01", System.StringComparison.Ordinal) > 0)
                            {
                                triggerOut.Add(ESpyTriggerOut.I2C_Start);
                                triggerOut.Add(ESpyTriggerOut.I2C_StartStop);
                                triggerOut.Add(ESpyTriggerOut.I2C_Read);
                                triggerOut.Add(ESpyTriggerOut.I2C_Write);
                            }
                        }
                        // The extra true argument is passed when there is no daughter board, the
                        // coupler is virtual, or the driver string is above "1.16"; "1.16" itself
                        // takes the other constructor.
                        if (_coupler != null && (_coupler.DaughterBoard == null || _coupler.IsVirtual 
                            || string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.16", System.StringComparison.Ordinal) > 0))
                        {
                            _spy = new CSpy(_comMeasure, GetAvailableSpyEvents().ToArray(), triggerOut.ToArray(), _coupler, true);
                        }
                        else
                        {                        
                            _spy = new CSpy(_comMeasure, GetAvailableSpyEvents().ToArray(), triggerOut.ToArray(), _coupler);
                        }
                    }
                    return _spy;
                }
            }

            /// <summary>
            /// Lists the spy events this coupler supports, adding I2C and DWP events according to
            /// licences and driver version.
            /// </summary>
            private List<ESpyEvents> GetAvailableSpyEvents()
            {
                // The I4 entry combines the I4Fall and I4Rise flags into one value; I4Fall is not
                // listed on its own.
                var spyEvents = new List<ESpyEvents>                            
                                {
                                    ESpyEvents.None,
                                    ESpyEvents.I1Fall,
                                    ESpyEvents.I1Rise,
                                    ESpyEvents.I2Fall,
                                    ESpyEvents.I2Rise,
                                    ESpyEvents.I3Fall,
                                    ESpyEvents.I3Rise,
                                    ESpyEvents.I4Fall | ESpyEvents.I4Rise,
                                    ESpyEvents.I4Rise,
                                    ESpyEvents.I1VCCGlitch,
                                    ESpyEvents.I1VPP,
                                    ESpyEvents.I1ClockGlitch,
                                    ESpyEvents.I1PrePostClockFalling,
                                    ESpyEvents.I1PrePostClockHighTouched,
                                    ESpyEvents.I1PrePostClockLowTouched,
                                    ESpyEvents.I1PrePostClockRising,
                                    ESpyEvents.I1PPsClockEvent,
                                    ESpyEvents.I1ResetHigh,
                                    ESpyEvents.I1ResetClockStopLow

                                };
                // Unlike the other members of this class, _coupler is used here without a null
                // check.
                List<CLicense> licenses = _coupler.GetLicenses();                
                bool i2cSpyEventAvailable = false;
                bool dwpLicence = false;
                // A virtual coupler enables both optional events without looking at licences.
                if (_coupler.IsVirtual)
                {
                    i2cSpyEventAvailable = true;
                    dwpLicence = true;
                }
                else
                {
                    // I2C start needs LICENSE_I2C and a driver string of "1.11" or higher, a lower
                    // bar than the "1.11R01" used for the I2C triggers.
                    if (licenses != null && licenses.Contains(CLicense.LICENSE_I2C) && string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.11", System.StringComparison.Ordinal) >= 0)
                    {
                        i2cSpyEventAvailable = true;
                    }

                    if (licenses != null && licenses.Contains(CLicense.LICENSE_DWP))
                        dwpLicence = true;
                }
                if (i2cSpyEventAvailable)
                    spyEvents.Add(ESpyEvents.I2CStart);

                if (dwpLicence)
                {
                    // The event is added only if not already present, so the list holds it at most
                    // once.
                    if (spyEvents.All(s => s != ESpyEvents.I5DWReady))
                        spyEvents.Add(ESpyEvents.I5DWReady);
                }                
                return spyEvents;
            }
            #endregion
        }

        /// <summary>
        /// Holds the test objects, each created on first read over the same test channel.
        /// </summary>
        private class CTestInterfaces
        {            
            #region Members

            /// <summary>
            /// Parametric test limits: forced voltage from -10,000 to 10,000, forced current from
            /// -5,000 to 5,000, and at most 200 samples, passed to the parametric test constructor.
            /// </summary>
            private const int VForceMin = -10000;
            private const int VForceMax = 10000;
            private const int ForceMin = -5000;
            private const int ForceMax = 5000;
            private const int ParametricSampleNumberMax = 200;
            
            private readonly CComTest _comTest;
            private CCapacitanceMeasurementTest _capaMeasTest;
            private CParametricTest _paraTest;
            private COpenShortTest _openShortTest;
            private CLeakageMeasurementTest _leakageMeasurementTest;
            private CShmooTest _shmoo;

            #endregion

            #region Constructor

            internal CTestInterfaces(CComTest comTest)
            {
                _comTest = comTest;
            }

            #endregion

            #region Properties
            
            public CShmooTest Shmoo
            {
                get { return _shmoo ?? (_shmoo = new CShmooTest()); }
            }

            public CCapacitanceMeasurementTest CapacitanceTest
            {
                get { return _capaMeasTest ?? (_capaMeasTest = new CCapacitanceMeasurementTest(_comTest)); }
            }

            public CParametricTest ParametricTest
            {
                // The limits are fixed at creation; the cached test keeps them for its lifetime.
                get { return _paraTest ?? (_paraTest = new CParametricTest(_comTest, VForceMin, VForceMax, ForceMin, ForceMax, ParametricSampleNumberMax)); }
            }

            public COpenShortTest OpenShortTest
            {
                get
                {
                    return _openShortTest ?? (_openShortTest = new COpenShortTest(_comTest));
                    
                }
            }

            public CLeakageMeasurementTest LeakageMeasurementTest
            {
                get { return _leakageMeasurementTest ?? (_leakageMeasurementTest = new CLeakageMeasurementTest(initializeLeakageTestPinList(), _comTest)); }
            }

            /// <summary>
            /// Pins used by the leakage test: every measured pin except I1.
            /// </summary>
            private List<EPin> initializeLeakageTestPinList()
            {
                // A new list is returned on each call, but it is called only when the leakage test
                // is first created.
                var leakageTestPins = new List<EPin>() { EPin.I2, EPin.I3, EPin.I4, EPin.NoneWithDwPRaw, EPin.NoneWithPuDl, EPin.NoneWithPuDh };
                return leakageTestPins;
            }        

            #endregion
        }

        /// <summary>
        /// Holds the common connection object, created on first read from the coupler.
        /// </summary>
        private class CConnectInterfaces
        {
            #region Members

            private CCouplerCommon _couplerCommon;
            private readonly ICoupler _coupler;

            #endregion

            #region Constructor
            internal CConnectInterfaces(ICoupler icoupler)
            {
                _coupler = icoupler;
            }
            #endregion

            #region Properties

            public CCouplerCommon CouplerCommon
            {
                get { return _couplerCommon ?? (_couplerCommon = new CCouplerCommon(_coupler)); }
            }
            #endregion
        }
        #endregion

        #region ISequencerLimits Members

        /// <summary>
        /// Describes what the sequencer may do on this coupler: the command set, wait and glitch
        /// timing limits, and the pin states per pin; computed once and cached.
        /// </summary>
        CSequencerInfo ISequencerLimits.SequencerInfo
        {
            get
            {
                if (_sequencerInfos == null)
                {
                    _sequencerInfos = new CSequencerInfo();
                    // The I2C command set is included for a virtual coupler, or when the RI2c
                    // interface is obtainable and a daughter board with driver string "1.13" or
                    // higher is present; otherwise only SWP and ISO 7816 commands.
                    if ((GetProtocolInterface(EProtocolInterface.RI2c) != null && DaughterBoard != null
                         && string.Compare(DaughterBoard.Version.DriverVersion, "1.13", System.StringComparison.Ordinal) >= 0) || IsVirtual)
                    {
                        _sequencerInfos.AvailableCommands =
                            new CSeqAvailableCommands().GetListSeqCommand(new[]
                                                                          {
                                                                              EProtocols.Swp,
                                                                              EProtocols.Iso7816,
                                                                              EProtocols.I2c
                                                                          }, Name);
                    }
                    else
                    {
                        _sequencerInfos.AvailableCommands =
                            new CSeqAvailableCommands().GetListSeqCommand(new[]
                                                                          {
                                                                              EProtocols.Swp,
                                                                              EProtocols.Iso7816
                                                                          }, Name);
                    }
                    // Wait limits come from the class constants: 1 to 1,000,000,000 clocks in
                    // steps of 1, or 20 to 20,000,000,000 ns in steps of 20.
                    _sequencerInfos.ClkMaxi = SeqWaitTimeClkMaxi;
                    _sequencerInfos.ClkMini = SeqWaitTimeClkMini;
                    _sequencerInfos.ClkStep = SeqWaitTimeClkStep;
                    _sequencerInfos.NsMaxi = SeqWaitTimeNsMaxi;
                    _sequencerInfos.NsMini = SeqWaitTimeNsMini;
                    _sequencerInfos.NsStep = SeqWaitTimeNsStep;
                    _sequencerInfos.GlitchClockTimeMax = SeqGlitchClockDurationMaxi;
                    _sequencerInfos.GlitchClockTimeMin = SeqGlitchClockDurationMini;
                    // The clock glitch step equals its minimum, 20; no step is set for the Vcc
                    // glitch.
                    _sequencerInfos.GlitchClockTimeStep = SeqGlitchClockDurationMini;
                    _sequencerInfos.GlitchVccTimeMax = SeqGlitchVccDurationMaxi;
                    _sequencerInfos.GlitchVccTimeMin = SeqGlitchVccDurationMini;

                    // This array is shared by I1, I2 and NoneWithDwPRaw in the dictionary below,
                    // so changing it changes the allowed states of all three.
                    var states = new[]
                                     {
                                         SeqPinState.Off,
                                         SeqPinState.Low,
                                         SeqPinState.HighImpedance
                                     };
                    // Uses the sequencer's own pin-state enum, distinct from the one in
                    // PinStateAvailable; I3 is the only pin with clock states, and I4,
                    // NoneWithPuDl and NoneWithPuDh accept PullUp.
                    var dic = new Dictionary<EPin, SeqPinState[]>(8)
                                  {
                                      {EPin.I1, states},
                                      {EPin.I2, states},
                                      {
                                          EPin.I3,
                                          new[]
                                              {
                                                  SeqPinState.Off,
                                                  SeqPinState.High,
                                                  SeqPinState.HighImpedance,
                                                  SeqPinState.ClockApplied,
                                                  SeqPinState.ClockResume,
                                                  SeqPinState.ClockStopHigh,
                                                  SeqPinState.ClockStopLow
                                              }
                                      },
                                      {
                                          EPin.I4,
                                          new[]
                                              {
                                                  SeqPinState.Off,
                                                  SeqPinState.Low,
                                                  SeqPinState.High,
                                                  SeqPinState.HighImpedance,
                                                  SeqPinState.PullUp
                                              }
                                      },
                                      {EPin.NoneWithDwPRaw, states},
                                      {
                                          EPin.NoneWithPuDl,
                                          new[]
                                              {
                                                  SeqPinState.Off,
                                                  SeqPinState.Low,
                                                  SeqPinState.High,
                                                  SeqPinState.HighImpedance,
                                                  SeqPinState.PullUp
                                              }
                                      },
                                      {
                                          EPin.NoneWithPuDh,
                                          new[]
                                              {
                                                  SeqPinState.Off,
                                                  SeqPinState.Low,
                                                  SeqPinState.High,
                                                  SeqPinState.HighImpedance,
                                                  SeqPinState.PullUp
                                              }
                                      }
                                  };
                    // Assigned last, after every limit is set; the object is then returned
                    // unchanged on later reads.
                    _sequencerInfos.PinStateAvailable = dic;
                }
                return _sequencerInfos;
            }
        }
        #endregion
    }
}
