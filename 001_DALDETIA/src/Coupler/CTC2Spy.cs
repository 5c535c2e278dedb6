/*
 * Describes a smart-card coupler named TC2Spy: its fixed capabilities, its limits for sequencing
 * and measurement, and the objects other code uses to drive it. The base class supplies the
 * communication channels (ComIso, ComConfig, ComMeasure, ComTest, ComCouplerCommon), and each
 * package accessor wraps some of them in a private nested interface class. Each nested class
 * builds its protocol, scope or connect object on the first read of the matching property and
 * caches it in a field, so later reads return the same instance. Limits are held as constants and
 * copied into the measurement and sequencer objects when those objects are first built. Reading
 * ScopeInterfaces for the first time on a non-virtual coupler also switches the measurement
 * channel into spy mode.
 */
using MPModel.Interfaces;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Coupler implementation that adds TC2Spy-specific limits and lazily built interface groups on
    /// top of CCoupler, and answers the sequencer-limits and coupler-capability interfaces.
    /// </summary>
    public class CTC2Spy : CCoupler, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal, Protocol.Sequencer.ISequencerLimits
    {
        /// <summary>
        /// Returned by Name, and passed from there to the sequencer command lookup, which receives
        /// it together with the protocol list.
        /// </summary>
        public const string NAME = "TC2Spy";

        /// <summary>
        /// Delay, sample-period and sample-count bounds, given unchanged to both the current and
        /// the voltage low-frequency measure objects when they are built.
        /// </summary>
        private const int MIN_DELAY_MEASURE = 0;
        private const int MAX_DELAY_MEASURE = 20000000; // 20ms
        private const int MAX_SAMPLE_COUNT = 8192;
        private const int MIN_SAMPLE_PERIOD = 5;
        private const int MAX_SAMPLE_PERIOD = 2560;
        /// <summary>
        /// Used only as initial list capacities; each matches the seven Add calls for C1, C2, C3,
        /// C4, C6, C7 and C8 in the measure accessors.
        /// </summary>
        private const int SLOW_CURRENT_PINS_NB = 7; // C1, C2, C3, C4, C6, C7, C8
        private const int SLOW_VOLTAGE_PINS_NB = 7; // C1, C2, C3, C4, C6, C7, C8
        private const int BURST_CURRENT_PINS_NB = 0;
        private const int BURST_VOLTAGE_PINS_NB = 0;

        /// <summary>
        /// Wait-time bounds copied once into the sequencer info: the CLK set runs from 1 to 1e9 in
        /// steps of 1, and the NS set runs from 20 to 2e10 in steps of 20.
        /// </summary>
        private const double SEQ_WAIT_TIME_CLK_MAXI = 1e+09;
        private const double SEQ_WAIT_TIME_CLK_MINI = 1d;
        private const double SEQ_WAIT_TIME_CLK_STEP = 1d;
        private const double SEQ_WAIT_TIME_NS_MAXI = 2e+10;
        private const double SEQ_WAIT_TIME_NS_MINI = 20d;
        private const double SEQ_WAIT_TIME_NS_STEP = 20d;
        /// <summary>
        /// Glitch duration bounds, copied into the sequencer info alongside the wait-time bounds.
        /// </summary>
        private const int SEQ_GLITCH_VCC_DURATION_MAXI = 10000;
        private const int SEQ_GLITCH_VCC_DURATION_MINI = 20;
        private const int SEQ_GLITCH_CLOCK_DURATION_MAXI = 650000;
        private const int SEQ_GLITCH_CLOCK_DURATION_MINI = 20;

        /// <summary>
        /// Cached interface groups; each stays null until the matching package accessor is read and
        /// is then reused.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;

        // Liste des signaux de sortie possibles par pin
        private Dictionary<SmartCard.EPin, List<EPinState>> m_pinStateAvailable;

        /// <summary>
        /// Starts empty and is returned by reference, so anything a caller adds becomes part of
        /// this coupler's licence list.
        /// </summary>
        private List<CLicense> m_available_licenses;
        private List<CouplerLed> _availableLeds; 

        /// <summary>
        /// Built on the first read of ISequencerLimits.SequencerInfo and returned unchanged after
        /// that.
        /// </summary>
        private Protocol.Sequencer.CSequencerInfo m_sequencerInfos;

        #region Constructors
        /// <summary>
        /// Hands the coupler number, resource id and communicator to the base class, then creates
        /// the empty licence and LED lists that the accessors return.
        /// </summary>
        public CTC2Spy(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            m_available_licenses = new List<CLicense>();
            _availableLeds= new List<CouplerLed>();
        }
        #endregion

        #region Package accessors
        /// <summary>
        /// Typed as object by the base contract, so callers must cast to the private
        /// CProtocolInterfaces shape or reach its members some other way. It is built on the first
        /// read from the base channels and this coupler.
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
        /// The first read has a side effect: the CScopeInterfaces constructor calls
        /// SetSpyMode(true) on ComMeasure when the coupler is not virtual.
        /// </summary>
        internal override object ScopeInterfaces
        {
            get
            {
                if (m_scopeInterfaces == null)
                {
                    m_scopeInterfaces = new CScopeInterfaces(ComMeasure, ComConfig, this);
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
                    // CTestInterfaces keeps no reference to ComTest, so this object exposes no
                    // members.
                    m_testInterfaces = new CTestInterfaces(ComTest);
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
                    // Gets both the common channel and this coupler, but the CouplerCommon it
                    // builds later uses only the coupler.
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                }
                return m_connectInterfaces;
            }
        }

        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                // Returns the live list, not a copy.
                return m_available_licenses;
            }
        }
        public override List<CouplerLed> AvailableLeds
        {
            get
            {
                // Recreates an empty list if the field has become null, so callers never receive
                // null.
                return _availableLeds?? (_availableLeds = new List<CouplerLed>());
            }
        }
        #endregion
        
        #region Public accessors
        public override string Name
        {
            get { return NAME; }
        }

        /// <summary>
        /// Created empty on the first read and filled only by callers. It is separate from the
        /// sequencer's PinStateAvailable, which uses the Sequencer EPinState type.
        /// </summary>
        public Dictionary<SmartCard.EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                if (m_pinStateAvailable == null)
                {
                    m_pinStateAvailable = new Dictionary<SmartCard.EPin, List<EPinState>>();
                }
                return m_pinStateAvailable;
            }
        }

        /// <summary>
        /// Fixed capability flags; every TC2Spy instance reports the same values.
        /// </summary>
        public bool MustCheckAuth { get { return true; } }

        public bool IsPluginScriptEnable { get { return true; } }

        public bool IsPluginTestEnable { get { return false; } }

        public bool IsPluginSimulatorEnable { get { return false; } }

        /// <summary>
        /// Builds a new empty list on each read, so anything a caller adds to the result is not
        /// kept.
        /// </summary>
        public List<Protocol.EProtocols> Protocols { get { return new List<Protocol.EProtocols>();} }

        /// <summary>
        /// Explicit interface implementation, reachable only through an ISequencerLimits reference.
        /// The first read fills every limit and the pin table, and later reads return the same
        /// object.
        /// </summary>
        Protocol.Sequencer.CSequencerInfo Protocol.Sequencer.ISequencerLimits.SequencerInfo
        {
            get
            {
                if (m_sequencerInfos == null)
                {
                    m_sequencerInfos = new Protocol.Sequencer.CSequencerInfo();
                    // Asks for the sequencer commands of the Swp and Iso7816 protocols, with Name
                    // passed alongside the protocol list.
                    m_sequencerInfos.AvailableCommands = new Protocol.Sequencer.Protocol.CSeqAvailableCommands().GetListSeqCommand(
                        new Protocol.EProtocols[] { Protocol.EProtocols.Swp, Protocol.EProtocols.Iso7816},
                        Name
                        );
                    m_sequencerInfos.ClkMaxi = SEQ_WAIT_TIME_CLK_MAXI;
                    m_sequencerInfos.ClkMini = SEQ_WAIT_TIME_CLK_MINI;
                    m_sequencerInfos.ClkStep = SEQ_WAIT_TIME_CLK_STEP;
                    m_sequencerInfos.NsMaxi = SEQ_WAIT_TIME_NS_MAXI;
                    m_sequencerInfos.NsMini = SEQ_WAIT_TIME_NS_MINI;
                    m_sequencerInfos.NsStep = SEQ_WAIT_TIME_NS_STEP;
                    m_sequencerInfos.GlitchClockTimeMax = SEQ_GLITCH_CLOCK_DURATION_MAXI;
                    m_sequencerInfos.GlitchClockTimeMin = SEQ_GLITCH_CLOCK_DURATION_MINI;
                    m_sequencerInfos.GlitchClockTimeStep = SEQ_GLITCH_CLOCK_DURATION_MINI;
                    m_sequencerInfos.GlitchVccTimeMax = SEQ_GLITCH_VCC_DURATION_MAXI;
                    m_sequencerInfos.GlitchVccTimeMin = SEQ_GLITCH_VCC_DURATION_MINI;

                    // A single array instance is shared by C1, C2, C4, C6, C7 and C8, so writing
                    // an element through one pin's entry changes it for all six.
                    Protocol.Sequencer.EPinState[] portPinStateAvailable = new Protocol.Sequencer.EPinState[]
                    {
                        Protocol.Sequencer.EPinState.Off,
                        default(Protocol.Sequencer.EPinState),
                        Protocol.Sequencer.EPinState.HighImpedance
                    };

                    // Capacity 8, but only seven pins are added. C5 has no entry, so looking it up
                    // with the indexer throws KeyNotFoundException, and TryGetValue returns false.
                    m_sequencerInfos.PinStateAvailable = new Dictionary<SmartCard.EPin, Protocol.Sequencer.EPinState[]>(8);
                    m_sequencerInfos.PinStateAvailable.Add(SmartCard.EPin.C1, portPinStateAvailable);
                    m_sequencerInfos.PinStateAvailable.Add(SmartCard.EPin.C2, portPinStateAvailable);
                    // C3 gets its own array: the three states shared by the other pins, followed
                    // by the clock states.
                    m_sequencerInfos.PinStateAvailable.Add(SmartCard.EPin.C3, new Protocol.Sequencer.EPinState[]
                                                                        {
                                                                            Protocol.Sequencer.EPinState.Off,
                                                                            default(Protocol.Sequencer.EPinState),
                                                                            Protocol.Sequencer.EPinState.HighImpedance,
                                                                            Protocol.Sequencer.EPinState.ClockApplied,
                                                                            Protocol.Sequencer.EPinState.ClockResume,
                                                                            Protocol.Sequencer.EPinState.ClockStopHigh,
                                                                            Protocol.Sequencer.EPinState.ClockStopLow
                                                                        }
                                                                    );
                    m_sequencerInfos.PinStateAvailable.Add(SmartCard.EPin.C4, portPinStateAvailable);
                    m_sequencerInfos.PinStateAvailable.Add(SmartCard.EPin.C6, portPinStateAvailable);
                    m_sequencerInfos.PinStateAvailable.Add(SmartCard.EPin.C7, portPinStateAvailable);
                    m_sequencerInfos.PinStateAvailable.Add(SmartCard.EPin.C8, portPinStateAvailable);

                }
                return m_sequencerInfos;
            }
        }
        #endregion

        #region Package methods
        /// <summary>
        /// Explicit ICoupler implementation that only stores the value in the base Timeout
        /// property.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// Returns true for any event and sets errorDescription to an empty string. It does not
        /// consult the SPY_EVENTS list given to CSpy.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            errorDescription = string.Empty;
            return true;
        }
        #endregion

        #region Private interface classes
        /// <summary>
        /// Holds the ISO, config and coupler references, and builds each protocol object on the
        /// first read of its property.
        /// </summary>
        private class CProtocolInterfaces
        {
            private CComIso m_comIso;
            private CComConfig m_comConfig;
            private ICoupler m_coupler;
            private Protocol.CR7816 m_R7816;
            private Protocol.CR7816Ll m_R7816Ll;
            private Protocol.CContactSequencer m_sequencer;
            private Protocol.CRUsb m_RUsb;
            private Protocol.CRUsbLl m_RUsbLl;
            private Protocol.CRCardDetect m_RCardDetect;
            private Protocol.CRAsynchronous m_RAsynchonous;
            private Protocol.CRMisc m_misc;

            /// <summary>
            /// Only stores the references. No protocol object exists until its property is read.
            /// </summary>
            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                m_comIso = comIso;
                m_comConfig = comConfig;
                m_coupler = coupler;
            }

            public Protocol.CR7816 R7816
            {
                get
                {
                    if (m_R7816 == null)
                    {
                        // The only protocol object built from both the ISO and the config
                        // channels.
                        m_R7816 = new Protocol.CR7816(m_comIso, m_comConfig);
                    }
                    return m_R7816;
                }
            }

            public Protocol.CR7816Ll R7816Ll
            {
                get
                {
                    if (m_R7816Ll == null)
                    {
                        // Built from the ISO channel alone, as is RCardDetect.
                        m_R7816Ll = new Protocol.CR7816Ll(m_comIso);
                    }
                    return m_R7816Ll;
                }
            }

            public Protocol.CContactSequencer Sequencer
            {
                get
                {
                    if (m_sequencer == null)
                    {
                        // The sequencer, both USB objects and the asynchronous object take the
                        // coupler itself rather than a channel.
                        m_sequencer = new Protocol.CContactSequencer(m_coupler);
                    }
                    return m_sequencer;
                }
            }

            public Protocol.CRUsb RUsb
            {
                get
                {
                    if (m_RUsb == null)
                    {
                        m_RUsb = new Protocol.CRUsb(m_coupler);
                    }
                    return m_RUsb;
                }
            }

            public Protocol.CRUsbLl RUsbLl
            {
                get
                {
                    if (m_RUsbLl == null)
                    {
                        m_RUsbLl = new Protocol.CRUsbLl(m_coupler);
                    }
                    return m_RUsbLl;
                }
            }

            public Protocol.CRCardDetect RCardDetect
            {
                get
                {
                    if (m_RCardDetect == null)
                    {
                        m_RCardDetect = new Protocol.CRCardDetect(m_comIso);
                    }
                    return m_RCardDetect;
                }
            }

            public Protocol.CRAsynchronous RAsynchronous
            {
                get
                {
                    if (m_RAsynchonous == null)
                    {
                        m_RAsynchonous = new Protocol.CRAsynchronous(m_coupler);
                    }
                    return m_RAsynchonous;
                }
            }

            public Protocol.CRMisc RMisc
            {
                get
                {
                    if (m_misc == null)
                    {
                        // Built from the config channel alone.
                        m_misc = new Protocol.CRMisc(m_comConfig);
                    }
                    return m_misc;
                }
            }
        }

        /// <summary>
        /// Configuration group for contact couplers. It fills the base class's m_coupler and
        /// m_params fields, so TC2Spy physical parameters are used.
        /// </summary>
        private class CConfigInterfaces : CAbstractConfigContact
        {
            #region Constructors
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_params = new CTC2SpyPhysicalParams(attachedCoupler);
            }
            #endregion
        }

        /// <summary>
        /// Scope group: it builds the current and voltage measure objects and the spy on the first
        /// read of each property, from the measure and config channels and the coupler.
        /// </summary>
        private class CScopeInterfaces
        {
            private CComMeasure m_comMeasure;
            private CComConfig m_comConfig;
            private Scope.CLowFreqMeasureCurrent m_lowFreqMeasureCurrent;
            private Scope.CLowFreqMeasureVoltage m_lowFreqMeasureVoltage;
            private Scope.CSpy m_spy;
            private ICoupler m_coupler;

            /// <summary>
            /// Current ranges offered for C1, listed from C25mA down to C2_5uA. They are turned
            /// into a multiple range when MeasureCurrent is first read.
            /// </summary>
            private ECurrentRange[] C1_RANGES = new ECurrentRange[] {
                ECurrentRange.C25mA,
                ECurrentRange.C2_5mA,
                ECurrentRange.C250uA,
                ECurrentRange.C25uA,
                ECurrentRange.C2_5uA
            };

            /// <summary>
            /// Shared by C2, C3, C4, C6, C7 and C8, which offer only the two smallest ranges of
            /// C1's list.
            /// </summary>
            private ECurrentRange[] C2_TO_C8_RANGES = new ECurrentRange[] {
                ECurrentRange.C25uA,
                ECurrentRange.C2_5uA
            };

            private int[] BURST_SAMPLE_NB = new int[] {
                65536,
                131072,
                262144,
                524288
            };

            private int[] BURST_PERIOD = new int[] {
                40,
                100,
                200,
                400,
                1000,
                2000,
                4000
            };

            private EMeasureTrigger[] BURST_TRIGGER = new EMeasureTrigger[] {
                EMeasureTrigger.C1_ForcingFalling_WithTransientDetector_WithGlitchFilter_HightoLowLevel,
                EMeasureTrigger.C1_ForcingRising_WithTransientDetector_WithGlitchFilter_HightoLowLevel,
                EMeasureTrigger.C1_ForcingFalling_WithTransientDetector_WithGlitchFilter_HightoLowLevel_ExternalFront_Enabled,
                EMeasureTrigger.C1_ForcingRising_WithTransientDetector_WithGlitchFilter_HightoLowLevel_ExternalFront_Enabled,
                EMeasureTrigger.C1_ForcingFalling_WithoutTransientDetector_WithoutGlitchFilter_HightoLowLevel,
                EMeasureTrigger.C1_ForcingRising_WithoutTransientDetector_WithoutGlitchFilter_HightoLowLevel,
                EMeasureTrigger.C1_ForcingFalling_WithoutTransientDetector_WithoutGlitchFilter_HightoLowLevel_ExternalFront_Enabled,
                EMeasureTrigger.C1_ForcingRising_WithoutTransientDetector_WithoutGlitchFilter_HightoLowLevel_ExternalFront_Enabled,
                EMeasureTrigger.C1_ForcingFalling_WithTransientDetector_WithGlitchFilter_LowtoHighLevel,
                EMeasureTrigger.C1_ForcingRising_WithTransientDetector_WithGlitchFilter_LowtoHighLevel,
                EMeasureTrigger.C1_ForcingFalling_WithTransientDetector_WithGlitchFilter_LowtoHighLevel_ExternalFront_Enabled,
                EMeasureTrigger.C1_ForcingRising_WithTransientDetector_WithGlitchFilter_LowtoHighLevel_ExternalFront_Enabled,
                EMeasureTrigger.C1_ForcingFalling_WithoutTransientDetector_WithoutGlitchFilter_LowtoHighLevel,
                EMeasureTrigger.C1_ForcingRising_WithoutTransientDetector_WithoutGlitchFilter_LowtoHighLevel,
                EMeasureTrigger.C1_ForcingFalling_WithoutTransientDetector_WithoutGlitchFilter_LowtoHighLevel_ExternalFront_Enabled,
                EMeasureTrigger.C1_ForcingRising_WithoutTransientDetector_WithoutGlitchFilter_LowtoHighLevel_ExternalFront_Enabled,
                EMeasureTrigger.ExternalTrigger_Falling,
                EMeasureTrigger.ExternalTrigger_Rising
            };

            /// <summary>
            /// One-element array whose only entry is the enum's default value; it is passed to CSpy
            /// as the trigger-out list.
            /// </summary>
            private ESpyTriggerOut[] BURST_TRIGGER_OUT = new ESpyTriggerOut[1];

            /// <summary>
            /// Twelve transition events handed to CSpy as the events this coupler can spy on.
            /// </summary>
            private ESpyEvents[] SPY_EVENTS = new ESpyEvents[] {
                ESpyEvents.TransitionClk,
                ESpyEvents.TransitionC1,
                ESpyEvents.TransitionC2,
                ESpyEvents.TransitionC3,
                ESpyEvents.TransitionC5,
                ESpyEvents.TransitionC6,
                ESpyEvents.TransitionC7,
                ESpyEvents.TransitionRST,
                ESpyEvents.TransitionI,
                ESpyEvents.TransitionSw1,
                ESpyEvents.TransitionLimitationI,
                ESpyEvents.TransitionAlimOff
            };

            #region Constructors
            /// <summary>
            /// Stores the channels and the coupler. For a non-null coupler that is not virtual, it
            /// turns on spy mode on the measure channel immediately, so this takes effect when
            /// ScopeInterfaces is first read.
            /// </summary>
            internal CScopeInterfaces(CComMeasure comMeasure, CComConfig comConfig, ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_comMeasure = comMeasure;
                m_comConfig = comConfig;
                if ((m_coupler != null) && (!m_coupler.IsVirtual))
                {
                    comMeasure.SetSpyMode(true);
                }
            }
            #endregion

            public Scope.CLowFreqMeasureCurrent MeasureCurrent
            {
                get
                {
                    if (m_lowFreqMeasureCurrent == null)
                    {
                        // On the first read, builds the seven measured pins and the current
                        // measure object, then caches it.
                        List<Scope.CMeasurePin> measurePins = new List<Scope.CMeasurePin>(SLOW_CURRENT_PINS_NB);

                        // C1 is the only pin given the five-range set; the six other pins each get
                        // a range built from C2_TO_C8_RANGES.
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C1, Scope.CScopeTools.CreateMultipleRange(C1_RANGES)));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C2, Scope.CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C3, Scope.CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C4, Scope.CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C6, Scope.CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C7, Scope.CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C8, Scope.CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));

                        // Receives the delay bounds 0 to MAX_DELAY_MEASURE, the sample period
                        // bounds 5 to 2560, at most 8192 samples, the pin list, and the shared
                        // trigger list from CMeasureTrigger.
                        m_lowFreqMeasureCurrent = new Scope.CLowFreqMeasureCurrent(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE, MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, measurePins, CMeasureTrigger.MeasureTriggerList);
                    }
                    return m_lowFreqMeasureCurrent;
                }
            }

            public Scope.CLowFreqMeasureVoltage LowFreqMeasureVoltage
            {
                get
                {
                    if (m_lowFreqMeasureVoltage == null)
                    {
                        // Same seven pins as the current measure, each given a null range.
                        List<Scope.CMeasurePin> measurePins = new List<Scope.CMeasurePin>(SLOW_VOLTAGE_PINS_NB);

                        // No threshold for voltage on C1, C2, C3, C4, C6, C7, C8
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C1, null));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C2, null));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C3, null));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C4, null));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C6, null));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C7, null));
                        measurePins.Add(new Scope.CMeasurePin(SmartCard.EPin.C8, null));

                        // Uses the same delay, period, count and trigger limits as the current
                        // measure, so both measure types accept the same acquisition settings.
                        m_lowFreqMeasureVoltage = new Scope.CLowFreqMeasureVoltage(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE, MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, measurePins, CMeasureTrigger.MeasureTriggerList);
                    }
                    return m_lowFreqMeasureVoltage;
                }
            }

            public Scope.CSpy Spy
            {
                get
                {
                    if (m_spy == null)
                    {
                        // Built from the measure channel, the twelve spy events, the one-element
                        // trigger-out array, the config channel and the coupler.
                        m_spy = new Scope.CSpy(m_comMeasure, SPY_EVENTS, BURST_TRIGGER_OUT, m_comConfig, m_coupler);

                        // For real coupler, activate external spy
                        if ((m_coupler != null) && (!m_coupler.IsVirtual))
                        {
                            // Applied only when the spy is first built, as is the Normal mode set
                            // next. A later read returns the same object with any changes callers
                            // have made since.
                            m_spy.ExternalSpyEnabled = true;
                        }

                        // Spy shall never be run in fast mode
                        m_spy.Mode = EMode.Normal;
                    }
                    return m_spy;
                }
            }
        }

        private class CTestInterfaces
        {
            #region Constructors
            internal CTestInterfaces(CComTest comTest)
            {
            }
            #endregion
        }

        /// <summary>
        /// Connect group, holding the channel and the coupler for the CouplerCommon object it
        /// builds on first read.
        /// </summary>
        private class CConnectInterfaces
        {
            private Connect.CCouplerCommon m_couplerCommon;

            private CComCouplerCommon m_comCouplerCommon;
            private ICoupler m_coupler;

            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;
            }

            public Connect.CCouplerCommon CouplerCommon
            {
                get
                {
                    if (m_couplerCommon == null)
                    {
                        // Built from the coupler only; the stored common channel is not passed on.
                        m_couplerCommon = new Connect.CCouplerCommon(m_coupler);
                    }
                    return m_couplerCommon;
                }
            }
        }

        #endregion
    }
}
