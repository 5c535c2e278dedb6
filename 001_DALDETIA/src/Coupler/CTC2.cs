/*
 * Describes the TC2 coupler to the rest of the library: its name, protocols, per-pin states,
 * sequencer limits and feature flags. It also exposes five groups of helper objects: protocol,
 * config, scope, test and connect. Each group and each table is built on its first read and cached
 * in a field, so later reads return the same instance; Protocols is the one list rebuilt on every
 * read. The nested group classes are defined in the other parts of this partial class. The getters
 * here hand them the coupler's ComIso, ComConfig, ComMeasure, ComTest or ComCouplerCommon channel,
 * or the coupler itself.
 */
using System.Collections.Generic;
using MPModel.Interfaces;
using DALDETIA.Connect;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Scope;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Test.Leakage;
using DALDETIA.Test.OpenShort;
using DALDETIA.Test.Shmoo;
using DALDETIA.Tools;
using MPModel.DALDETIA;
using EPinState = DALDETIA.CyriRia.Enumeration.EPinState;
using SeqPinState = DALDETIA.Protocol.Sequencer.EPinState;

namespace DALDETIA.Coupler
{
    public partial class CTC2 : CCoupler, ICoupler, ICouplerTS, ICouplerInternal, ISequencerLimits
    {
        #region Public const definition
        /// <summary>
        /// Returned by Name, and also passed when the sequencer asks for its list of available
        /// commands.
        /// </summary>
        public const string NAME = "TC2";
        #endregion Public const definition

        #region Private const definition
        /// <summary>
        /// Delay range and slow-sampling limits that CScopeInterfaces passes to both low-frequency
        /// measures. The delay spans 0 to 20000000, the sample period 5 to 2560, and the sample
        /// count is capped at 8192.
        /// </summary>
        private const int MIN_DELAY_MEASURE = 0;
        private const int MAX_DELAY_MEASURE = 20000000;
        private const int MAX_SAMPLE_COUNT = 8192;
        private const int MIN_SAMPLE_PERIOD = 5;
        private const int MAX_SAMPLE_PERIOD = 2560;

        /// <summary>
        /// Used only as the initial capacities of the slow current and voltage pin lists, which
        /// each receive seven pins (Vcc, C1, C2, C3, C5, C6, C7); they do not cap the lists.
        /// </summary>
        private const int SLOW_CURRENT_PINS_NB = 7;
        private const int SLOW_VOLTAGE_PINS_NB = 7;

        /// <summary>
        /// Sizes of the burst pin arrays: one current slot, filled with Vcc, and a zero-length
        /// voltage array, so burst mode offers no voltage pin.
        /// </summary>
        private const int BURST_CURRENT_PINS_NB = 1;
        private const int BURST_VOLTAGE_PINS_NB = 0;

        ///////////////////////////////////////////////////////
        // SEQUENCER
        private const double SEQ_WAIT_TIME_CLK_MAXI = 1000000000;
        /// <summary>
        /// Wait-time limits copied into the Clk fields of SequencerInfo: 1 to 1000000000 in steps
        /// of 1.
        /// </summary>
        private const double SEQ_WAIT_TIME_CLK_MINI = 1;
        private const double SEQ_WAIT_TIME_CLK_STEP = 1;

        /// <summary>
        /// Limits for the Ns fields: 20 to 20000000000 in steps of 20, so a request of 50 falls
        /// between the valid values 40 and 60.
        /// </summary>
        private const double SEQ_WAIT_TIME_NS_MAXI = 20000000000;
        private const double SEQ_WAIT_TIME_NS_MINI = 20;
        private const double SEQ_WAIT_TIME_NS_STEP = 20;

        /// <summary>
        /// Glitch duration bounds. The clock glitch minimum of 20 also serves as its step, while no
        /// step is assigned for Vcc glitches.
        /// </summary>
        private const int SEQ_GLITCH_VCC_DURATION_MAXI = 10000;
        private const int SEQ_GLITCH_VCC_DURATION_MINI = 20;

        private const int SEQ_GLITCH_CLOCK_DURATION_MAXI = 650000;
        private const int SEQ_GLITCH_CLOCK_DURATION_MINI = 20;
        #endregion Private const definition

        #region Attributes
        /// <summary>
        /// Cached helper groups, each created on the first read of the matching property below and
        /// then kept for the lifetime of this coupler.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;
        /// <summary>
        /// Static, so this list is shared by every CTC2 instance. Each constructor call assigns it
        /// a new empty list.
        /// </summary>
        private static List<CLicense> m_available_licenses;
        private List<CouplerLed> _availableLeds;
        #endregion Attributes
        /// <summary>
        /// Filled on the first read of ISequencerLimits.SequencerInfo.
        /// </summary>
        private CSequencerInfo m_sequencerInfos;
        #region Constructor
        public CTC2(byte couplerNumber, int resourceID, ISynchCommunicator communicator) :
            base(couplerNumber, resourceID, communicator)
        {
            m_available_licenses = new List<CLicense>();
            _availableLeds = new List<CouplerLed>();
        }
        #endregion Constructor

        #region Internal Methods
        /// <summary>
        /// Typed as object, but it always holds the private nested CProtocolInterfaces. That object
        /// is created once from ComIso, ComConfig and this coupler.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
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

        /// <summary>
        /// Constructing the scope group calls SetSpyMode(false) on a non-virtual coupler, so the
        /// first read of this property issues that call.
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
        /// The test helpers need only the ComTest channel.
        /// </summary>
        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                {
                    m_testInterfaces = new CTestInterfaces(ComTest);
                }
                return m_testInterfaces;
            }
        }

        /// <summary>
        /// The connect helpers receive the common-command channel and this coupler.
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
        /// Returns the shared static list itself rather than a copy, so a caller that adds to it
        /// changes what every instance reports.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                return m_available_licenses;
            }
        }
        #endregion Internal Methods

        #region Public Methods
        public override List<CouplerLed> AvailableLeds
        {
            get
            {
                // The constructor already creates this list; the ?? fallback creates a new one
                // only if the field is null.
                return _availableLeds ?? (_availableLeds = new List<CouplerLed>());
            }
        }

        public override string Name
        {
            get 
            {
                return NAME; 
            }
        }

        /// <summary>
        /// Builds a new list on each read containing ISO 7816 and USB. The sequencer command list,
        /// by contrast, is requested for ISO 7816 alone.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                List<EProtocols> protocols = new List<EProtocols>();
                protocols.Add(EProtocols.Iso7816);
                protocols.Add(EProtocols.Usb);
                return protocols;
            }
        }

        /// <summary>
        /// Built once and cached, so the same dictionary and lists come back on each read, and any
        /// edit by one caller is seen by later callers. C4 and C8 have no entry, so indexing with
        /// them throws KeyNotFoundException.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                if (m_pinStateAvailable == null)
                {
                    Dictionary<EPin, List<EPinState>> pinStateAvailable = new Dictionary<EPin, List<EPinState>>();

                    // Vcc offers Pulled but neither SetFromL11 nor SetFromL17.
                    List<EPinState> globalState = new List<EPinState>();
                    globalState.Add(EPinState.Off);
                    globalState.Add(EPinState.Pulled);                    
                    globalState.Add(EPinState.HighImpedance);
                    globalState.Add(EPinState.ClockStopHigh);
                    globalState.Add(EPinState.ClockStopLow);                    
                    globalState.Add(EPinState.ClockResume);
                    globalState.Add(EPinState.Clock);
                    pinStateAvailable.Add(EPin.Vcc, globalState);

                    // C1 and C2 share the same seven states: SetFromL11 instead of Pulled, and no
                    // SetFromL17.
                    List<EPinState> C1State = new List<EPinState>();
                    C1State.Add(EPinState.Off);
                    C1State.Add(EPinState.SetFromL11);
                    C1State.Add(EPinState.HighImpedance);
                    C1State.Add(EPinState.ClockStopHigh);
                    C1State.Add(EPinState.ClockStopLow);
                    C1State.Add(EPinState.ClockResume);
                    C1State.Add(EPinState.Clock);
                    pinStateAvailable.Add(EPin.C1, C1State);

                    List<EPinState> C2State = new List<EPinState>();
                    C2State.Add(EPinState.Off);
                    C2State.Add(EPinState.SetFromL11);
                    C2State.Add(EPinState.HighImpedance);
                    C2State.Add(EPinState.ClockStopHigh);
                    C2State.Add(EPinState.ClockStopLow);
                    C2State.Add(EPinState.ClockResume);
                    C2State.Add(EPinState.Clock);
                    pinStateAvailable.Add(EPin.C2, C2State);

                    // C3, C5, C6 and C7 each list all nine states. They are the only pins that
                    // offer both Pulled and the SetFromL11/SetFromL17 pair.
                    List<EPinState> C3State = new List<EPinState>();
                    C3State.Add(EPinState.Off);
                    C3State.Add(EPinState.Pulled);
                    C3State.Add(EPinState.SetFromL11);
                    C3State.Add(EPinState.HighImpedance);
                    C3State.Add(EPinState.SetFromL17);
                    C3State.Add(EPinState.ClockStopHigh);
                    C3State.Add(EPinState.ClockStopLow);
                    C3State.Add(EPinState.ClockResume);
                    C3State.Add(EPinState.Clock);
                    pinStateAvailable.Add(EPin.C3, C3State);

                    List<EPinState> C5State = new List<EPinState>();
                    C5State.Add(EPinState.Off);
                    C5State.Add(EPinState.Pulled);
                    C5State.Add(EPinState.SetFromL11);
                    C5State.Add(EPinState.HighImpedance);
                    C5State.Add(EPinState.SetFromL17);
                    C5State.Add(EPinState.ClockStopHigh);
                    C5State.Add(EPinState.ClockStopLow);
                    C5State.Add(EPinState.ClockResume);
                    C5State.Add(EPinState.Clock);
                    pinStateAvailable.Add(EPin.C5, C5State);

                    List<EPinState> C6State = new List<EPinState>();
                    C6State.Add(EPinState.Off);
                    C6State.Add(EPinState.Pulled);
                    C6State.Add(EPinState.SetFromL11);
                    C6State.Add(EPinState.HighImpedance);
                    C6State.Add(EPinState.SetFromL17);
                    C6State.Add(EPinState.ClockStopHigh);
                    C6State.Add(EPinState.ClockStopLow);
                    C6State.Add(EPinState.ClockResume);
                    C6State.Add(EPinState.Clock);
                    pinStateAvailable.Add(EPin.C6, C6State);

                    List<EPinState> C7State = new List<EPinState>();
                    C7State.Add(EPinState.Off);
                    C7State.Add(EPinState.Pulled);
                    C7State.Add(EPinState.SetFromL11);
                    C7State.Add(EPinState.HighImpedance);
                    C7State.Add(EPinState.SetFromL17);
                    C7State.Add(EPinState.ClockStopHigh);
                    C7State.Add(EPinState.ClockStopLow);
                    C7State.Add(EPinState.ClockResume);
                    C7State.Add(EPinState.Clock);
                    pinStateAvailable.Add(EPin.C7, C7State);

                    // The field is set only after every pin has been added, so it never holds a
                    // partly built table.
                    m_pinStateAvailable = pinStateAvailable;
                }
                return m_pinStateAvailable;
            }
        }

        /// <summary>
        /// Indication for the coupler behavior in the process of the subscription verification
        /// </summary>
        public bool MustCheckAuth
        {
            get
            {
                return true;
            }
        }

        // Returns the current value of the plug-in script functionality
        public bool IsPluginScriptEnable
        {
            get { return true; }
        }

        // Returns the current value of the plug-in test functionality
        public bool IsPluginTestEnable
        {
            get { return true; }
        }

        // Returns the current value of the plug-in simulator functionality
        public bool IsPluginSimulatorEnable
        {
            get { return false; }
        }
        /// <summary>
        /// Explicit interface member, reachable only through an ISequencerLimits reference. It is
        /// filled once on the first read and then cached.
        /// </summary>
        CSequencerInfo ISequencerLimits.SequencerInfo
        {
            get
            {
                if (m_sequencerInfos == null)
                {
                    m_sequencerInfos = new CSequencerInfo();
                    // Commands are requested for ISO 7816 only and keyed by this coupler's Name.
                    m_sequencerInfos.AvailableCommands = new Protocol.Sequencer.Protocol.CSeqAvailableCommands().GetListSeqCommand(new EProtocols[] { EProtocols.Iso7816 }, Name);
                    m_sequencerInfos.ClkMaxi = SEQ_WAIT_TIME_CLK_MAXI;
                    m_sequencerInfos.ClkMini = SEQ_WAIT_TIME_CLK_MINI;
                    m_sequencerInfos.ClkStep = SEQ_WAIT_TIME_CLK_STEP;
                    m_sequencerInfos.NsMaxi = SEQ_WAIT_TIME_NS_MAXI;
                    m_sequencerInfos.NsMini = SEQ_WAIT_TIME_NS_MINI;
                    m_sequencerInfos.NsStep = SEQ_WAIT_TIME_NS_STEP;
                    m_sequencerInfos.GlitchClockTimeMax = SEQ_GLITCH_CLOCK_DURATION_MAXI;
                    m_sequencerInfos.GlitchClockTimeMin = SEQ_GLITCH_CLOCK_DURATION_MINI;
                    // The clock glitch step equals the minimum of 20, so valid lengths are 20, 40,
                    // 60 and so on up to 650000.
                    m_sequencerInfos.GlitchClockTimeStep = SEQ_GLITCH_CLOCK_DURATION_MINI;
                    m_sequencerInfos.GlitchVccTimeMax = SEQ_GLITCH_VCC_DURATION_MAXI;
                    m_sequencerInfos.GlitchVccTimeMin = SEQ_GLITCH_VCC_DURATION_MINI;
                    // These use the sequencer's own pin-state enum (SeqPinState), not the states
                    // listed in PinStateAvailable. Vcc and C1 share one array instance. Only C2
                    // offers clock states, and only C5 offers PullUp.
                    SeqPinState[] pinVccC1 = new SeqPinState[] { SeqPinState.Off, SeqPinState.Low, SeqPinState.HighImpedance };
                    SeqPinState[] pinC2 = new SeqPinState[] { SeqPinState.Off, SeqPinState.Low, SeqPinState.HighImpedance, SeqPinState.ClockApplied, SeqPinState.ClockResume, SeqPinState.ClockStopHigh, SeqPinState.ClockStopLow };
                    SeqPinState[] pinC3 = new SeqPinState[] { SeqPinState.Off, SeqPinState.Low, SeqPinState.High, SeqPinState.HighImpedance };
                    SeqPinState[] pinC5 = new SeqPinState[] { SeqPinState.Off, SeqPinState.Low, SeqPinState.High, SeqPinState.HighImpedance, SeqPinState.PullUp };
                    SeqPinState[] pinC6 = new SeqPinState[] { SeqPinState.Off, SeqPinState.Low, SeqPinState.High, SeqPinState.HighImpedance };
                    SeqPinState[] pinC7 = new SeqPinState[] { SeqPinState.Off, SeqPinState.Low, SeqPinState.High, SeqPinState.HighImpedance };
                    // The capacity of 8 is only a hint; seven pins are added, and C4 and C8 get no
                    // entry.
                    m_sequencerInfos.PinStateAvailable = new Dictionary<EPin, SeqPinState[]>(8)
                {
                    {EPin.Vcc, pinVccC1},
                    {EPin.C1, pinVccC1},
                    {EPin.C2, pinC2},
                    {EPin.C3, pinC3},
                    {EPin.C5, pinC5},
                    {EPin.C6, pinC6},
                    {EPin.C7, pinC7}
                };
                }

                return m_sequencerInfos;
            }
        }

        #endregion Public Methods
        /// <summary>
        /// Explicit ICoupler member that stores the value in the inherited Timeout property without
        /// checking its range.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            this.Timeout = timeout;
        }

        /// <summary>
        /// Accepts every spy event, including ones missing from the scope's SPY_EVENTS list, and
        /// always sets errorDescription to an empty string.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            errorDescription = string.Empty;
            return true;
        }
    }
}
