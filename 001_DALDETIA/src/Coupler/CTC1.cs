/*
 * Describes the TC1 contact coupler to the rest of the library. It holds fixed limits for measure
 * delays, sample periods and counts, burst tables, sequencer wait and glitch ranges, and
 * parametric force ranges. Nested holder classes build protocol, config, scope, test and connect
 * objects from the base class's communication channels. Each holder, and each object inside it, is
 * created on the first read of its property and then kept, so later reads return the same instance
 * and the arguments given at that first read stay fixed. The coupler also reports constant
 * capability flags, the pin states allowed in scripting and the sequencer limits, which are
 * likewise built once and cached.
 */
using MPModel.DALDETIA;
using DALDETIA.Scope;
using DALDETIA.Connect;
using DALDETIA.SmartCard;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System.Collections.Generic;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Test.Shmoo;
using MPModel.Interfaces;
using System.Runtime.Serialization;
using DALDETIA.Test;
using DALDETIA.Test.OpenShort;
using DALDETIA.Test.Leakage;
using DALDETIA.Coupler;
using EPinState = DALDETIA.CyriRia.Enumeration.EPinState;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Coupler class for TC1. All capability data is fixed in code; the only state is the cached
    /// holders, the license and led lists and the two pin-state tables.
    /// </summary>
    [DataContract]
    public class CTC1 : CCoupler, ICoupler, ICouplerTS, ICouplerInternal, ISequencerLimits
    {
        /// <summary>
        /// Returned by Name, which is passed to GetListSeqCommand together with the protocol list
        /// when the sequencer info is built.
        /// </summary>
        public const string NAME = "TC1";

        // Delay limits
        private const int MIN_DELAY_MEASURE = 0;
        /// <summary>
        /// Upper bound passed, with MIN_DELAY_MEASURE, to the low-frequency current measurer, the
        /// voltage measurer and the burst measurer, so all three share the range 0 to 20000000.
        /// </summary>
        private const int MAX_DELAY_MEASURE = 20000000;

        // Low freq measure constants
        private const int MAX_SAMPLE_COUNT = 8192;

        /// <summary>
        /// MIN_SAMPLE_PERIOD and MAX_SAMPLE_PERIOD bound the period of both low-frequency
        /// measurers; the smaller period gives the higher rate.
        /// </summary>
        private const int MIN_SAMPLE_PERIOD = 5;	        // 20K samples/sec
        private const int MAX_SAMPLE_PERIOD = 2560;	        // 0.390625K samples/sec

        // Burst measure constants
        private const int SLOW_CURRENT_PINS_NB = 7;
        /// <summary>
        /// These are list capacities for the seven slow pins added in MeasureCurrent and
        /// LowFreqMeasureVoltage, and array lengths for the burst pin arrays.
        /// </summary>
        private const int SLOW_VOLTAGE_PINS_NB = 7;
        /// <summary>
        /// The single burst current slot is filled with C1 in BurstMeasure.
        /// </summary>
        private const int BURST_CURRENT_PINS_NB = 1;
        /// <summary>
        /// Zero length, so the burst voltage array is passed empty and no voltage pin is offered
        /// for bursts.
        /// </summary>
        private const int BURST_VOLTAGE_PINS_NB = 0;

        //Sequencer Variables
        private const double SEQ_WAIT_TIME_CLK_MAXI =  1E9;
        /// <summary>
        /// Wait range in clock cycles copied into SequencerInfo: 1 up to 1E9 in steps of 1.
        /// </summary>
        private const double SEQ_WAIT_TIME_CLK_MINI = 1;
        private const double SEQ_WAIT_TIME_CLK_STEP = 1.0;

        /// <summary>
        /// Wait range in nanoseconds: 20 up to 2E10 (20 seconds) in steps of 20. For example, 20,
        /// 40 and 60 ns lie on that step grid while 30 ns does not.
        /// </summary>
        private const double SEQ_WAIT_TIME_NS_MAXI = 20000000000.0;
        private const double SEQ_WAIT_TIME_NS_MINI = 20;
        private const double SEQ_WAIT_TIME_NS_STEP = 20;

        /// <summary>
        /// Vcc glitch bounds, 20 to 10000. SequencerInfo receives no Vcc glitch step from this
        /// class.
        /// </summary>
        private const int SEQ_GLITCH_VCC_DURATION_MAXI = 10000;
        private const int SEQ_GLITCH_VCC_DURATION_MINI = 20;

        /// <summary>
        /// Clock glitch bounds. SEQ_GLITCH_CLOCK_DURATION_MINI is also used as the clock glitch
        /// step in SequencerInfo, which gives steps of 20 from 20 up to 650000.
        /// </summary>
        private const int SEQ_GLITCH_CLOCK_DURATION_MAXI = 650000;
        private const int SEQ_GLITCH_CLOCK_DURATION_MINI = 20;


        #region Interfaces management

        /// <summary>
        /// holder object for Protocol Interfaces
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;

        /// <summary>
        /// holder object for Config Interfaces
        /// </summary>
        private CConfigInterfaces m_configInterfaces;

        /// <summary>
        /// holder object for Scope Interfaces
        /// </summary>
        private CScopeInterfaces m_scopeInterfaces;

        /// <summary>
        /// holder object for Test Interfaces
        /// </summary>
        private CTestInterfaces m_testInterfaces;

        /// <summary>
        /// holder object for Connect Interfaces
        /// </summary>
        private CConnectInterfaces m_connectInterfaces;

        /// <summary>
        /// get protocols interface
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
                    // Built on first read with the base ComIso and ComConfig references and this
                    // coupler. Those references are captured here, and the holder creates its own
                    // objects from them lazily.
                    m_protocolInterfaces = new CProtocolInterfaces(ComIso, ComConfig, this);
                }
                return m_protocolInterfaces;
            }
        }

        /// <summary>
        /// get config interface
        /// </summary>
        internal override object ConfigInterfaces
        {
            get
            {
                // Built once with this coupler; the holder's constructor binds the TC1 physical
                // parameters to it.
                if (m_configInterfaces == null)
                {
                    m_configInterfaces = new CConfigInterfaces(this);
                }
                return m_configInterfaces;
            }
        }

        /// <summary>
        /// Holds lazily built protocol objects. Each property creates its object on first read from
        /// the references stored by the constructor and returns that same object afterwards. R7816
        /// takes the ISO and config channels; R7816Ll and RCardDetect take the ISO channel; RMisc
        /// takes the config channel; Sequencer, RUsb, RUsbLl and RAsynchronous take the coupler
        /// itself.
        /// </summary>
        private class CProtocolInterfaces
        {
            private CComIso m_comIso;
            private CComConfig m_comConfig;
            private ICoupler m_coupler;
            private CR7816 m_R7816;
            private CR7816Ll m_R7816Ll;
            private CContactSequencer m_sequencer;
            private CRUsb m_RUsb;
            private CRUsbLl m_RUsbLl;
            private CRCardDetect m_RCardDetect;
            private CRAsynchronous m_RAsynchonous;
            private CRMisc m_misc;

            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                m_comIso = comIso;
                m_comConfig = comConfig;
                m_coupler = coupler;
            }

            public CR7816 R7816
            {
                get
                {
                    if (m_R7816 == null)
                    {
                        m_R7816 = new CR7816(m_comIso, m_comConfig);
                    }
                    return m_R7816;
                }
            }

            public CR7816Ll R7816Ll
            {
                get
                {
                    if (m_R7816Ll == null)
                    {
                        m_R7816Ll = new CR7816Ll(m_comIso);
                    }
                    return m_R7816Ll;
                }
            }

            public CContactSequencer Sequencer
            {
                get
                {
                    if (m_sequencer == null)
                    {
                        // m_coupler is the CTC1 instance passed in by ProtocolInterfaces, which
                        // also implements ISequencerLimits.
                        m_sequencer = new CContactSequencer(m_coupler);
                    }
                    return m_sequencer;
                }
            }

            public CRUsb RUsb
            {
                get
                {
                    if (m_RUsb == null)
                    {
                        m_RUsb = new CRUsb(m_coupler);
                    }
                    return m_RUsb;
                }
            }

            public CRUsbLl RUsbLl
            {
                get
                {
                    if (m_RUsbLl == null)
                    {
                        m_RUsbLl = new CRUsbLl(m_coupler);
                        // The flag is set once, when the object is created. A later change made
                        // through the cached instance persists, because this getter never sets it
                        // again.
                        m_RUsbLl.IsResetDurationProgrammable = true;
                    }
                    return m_RUsbLl;
                }
            }

            public CRCardDetect RCardDetect
            {
                get
                {
                    if (m_RCardDetect == null)
                    {
                        m_RCardDetect = new CRCardDetect(m_comIso);
                    }
                    return m_RCardDetect;
                }
            }

            public CRAsynchronous RAsynchronous
            {
                get
                {
                    if (m_RAsynchonous == null)
                    {
                        m_RAsynchonous = new CRAsynchronous(m_coupler);
                    }
                    return m_RAsynchonous;
                }
            }

            public CRMisc RMisc
            {
                get
                {
                    if (m_misc == null)
                    {
                        m_misc = new CRMisc(m_comConfig);
                    }
                    return m_misc;
                }
            }
        }

        /// <summary>
        /// Config holder whose only work is to assign the m_coupler and m_params fields, pairing
        /// the owning coupler with a CTC1PhysicalParams built for it.
        /// </summary>
        private class CConfigInterfaces : CAbstractConfigContact
        {
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_params = new CTC1PhysicalParams(attachedCoupler);
            }
        }

        /// <summary>
        /// get scope interface
        /// </summary>
        internal override object ScopeInterfaces
        {
            get
            {
                if (m_scopeInterfaces == null)
                {
                    // Built on first read with the base ComMeasure channel; every scope object
                    // below uses that same channel.
                    m_scopeInterfaces = new CScopeInterfaces(ComMeasure, this);
                }
                return m_scopeInterfaces;
            }
        }

        /// <summary>
        /// Holds the measurement objects built from the measure channel and the fixed range,
        /// period, trigger and event tables below. BurstMeasure and Spy receive the same
        /// BURST_TRIGGER_OUT array instance, so a change to its element made through one is seen by
        /// the other.
        /// </summary>
        private class CScopeInterfaces
        {
            private CComMeasure m_comMeasure;
            private CLowFreqMeasureCurrent m_lowFreqMeasureCurrent;
            private CLowFreqMeasureVoltage m_lowFreqMeasureVoltage;
            private CBurstMeasure m_burstMeasure;
            private CSpy m_spy;
            private ICoupler m_coupler;

            /// <summary>
            /// C1 accepts five current ranges, from I20mA up to I200A. This set is used for the
            /// slow current pin C1 and for the single burst current pin.
            /// </summary>
            private ECurrentRange[] C1_RANGES = new ECurrentRange[] {   ECurrentRange.I20mA,
                                                                        ECurrentRange.I200mA,
                                                                        ECurrentRange.I1A,
			ECurrentRange.I10A,
			ECurrentRange.I200A };
            /// <summary>
            /// Pins C2, C3 and C5 to C8 accept only the two highest ranges, I10A and I200A.
            /// </summary>
            private ECurrentRange[] C2_TO_C8_RANGES = new ECurrentRange[] {     ECurrentRange.I10A,
                                                                                ECurrentRange.I200A };

            /// <summary>
            /// Burst sample counts as powers of two: 65536, 131072, 262144 and 524288.
            /// </summary>
            private int[] BURST_SAMPLE_NB = new int[] { 1 << 16, 1 << 17, 1 << 18, 1 << 19 };
            /// <summary>
            /// Seven burst period choices, passed unchanged to CBurstMeasure.
            /// </summary>
            private int[] BURST_PERIOD = new int[] { 40, 100, 200, 400, 1000, 2000, 4000 };
            /// <summary>
            /// Burst triggers. Clock, IO, C7, C6, C5 and C3 each appear alone and paired with an
            /// IccRun form, Rst is paired with RstChgIccLow, and the list ends with four Icc-only
            /// triggers.
            /// </summary>
            private EMeasureTrigger[] BURST_TRIGGER = new EMeasureTrigger[] {	EMeasureTrigger.Rst,
			                                                                    EMeasureTrigger.RstChgIccLow,
			                                                                    EMeasureTrigger.Clock,
			                                                                    EMeasureTrigger.ClockIccRun,
			                                                                    EMeasureTrigger.IO,
			                                                                    EMeasureTrigger.IOIccRun,
			                                                                    EMeasureTrigger.C7,
			                                                                    EMeasureTrigger.C7IccRun,
			                                                                    EMeasureTrigger.C6,
			                                                                    EMeasureTrigger.C6IccRun,
			                                                                    EMeasureTrigger.C5,
			                                                                    EMeasureTrigger.C5IccRun,
			                                                                    EMeasureTrigger.C3,
			                                                                    EMeasureTrigger.C3IccRun,
			                                                                    EMeasureTrigger.IccH,
			                                                                    EMeasureTrigger.IccDeltaH,
			                                                                    EMeasureTrigger.IccRun,
			                                                                    EMeasureTrigger.IccDeltaRun };

            /// <summary>
            /// One-element array whose element stays at the enum's default value. It is shared by
            /// the burst measurer and the spy.
            /// </summary>
            private ESpyTriggerOut[] BURST_TRIGGER_OUT = new ESpyTriggerOut[1];

            /// <summary>
            /// The eleven events passed to CSpy. IsAvailableSpyEvent on the coupler accepts any
            /// event, whether or not it is in this list.
            /// </summary>
            private ESpyEvents[] SPY_EVENTS = new ESpyEvents[]  {
                                                                    ESpyEvents.IccH,
			                                                        ESpyEvents.IccDeltaLow,
			                                                        ESpyEvents.IccDeltaHigh,
			                                                        ESpyEvents.SatC1,
			                                                        ESpyEvents.SatC2,
			                                                        ESpyEvents.SatC3,
			                                                        ESpyEvents.SatC6,
			                                                        ESpyEvents.SatC7IO,
			                                                        ESpyEvents.SatSlowC4Bat,
			                                                        ESpyEvents.SatSlowC8Clk,
			                                                        ESpyEvents.SatSlowC5Gnd
                                                                };

            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_comMeasure = comMeasure;
            }

            public CLowFreqMeasureCurrent MeasureCurrent
            {
                get
                {
                    // First read builds seven pins in the order C1, C2, C3, C5, C6, C7, C8, with
                    // C1 given its wider range set.
                    if (m_lowFreqMeasureCurrent == null)
                    {
                        List<CMeasurePin> measurablePins = new List<CMeasurePin>(SLOW_CURRENT_PINS_NB);
                        measurablePins.Add(new CMeasurePin(EPin.C1, CScopeTools.CreateMultipleRange(C1_RANGES)));
                        measurablePins.Add(new CMeasurePin(EPin.C2, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurablePins.Add(new CMeasurePin(EPin.C3, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurablePins.Add(new CMeasurePin(EPin.C5, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurablePins.Add(new CMeasurePin(EPin.C6, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurablePins.Add(new CMeasurePin(EPin.C7, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurablePins.Add(new CMeasurePin(EPin.C8, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        // Uses the same delay, period and count limits as the voltage measurer and
                        // the shared trigger list from CMeasureTrigger.
                        m_lowFreqMeasureCurrent = new CLowFreqMeasureCurrent(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE, MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, measurablePins, CMeasureTrigger.MeasureTriggerList);
                        // Icc monitoring is switched on only for the current measurer; the voltage
                        // measurer is left as constructed.
                        m_lowFreqMeasureCurrent.IsIccMonitorEnable = true;
                    }
                    return m_lowFreqMeasureCurrent;
                }
            }

            public CLowFreqMeasureVoltage LowFreqMeasureVoltage
            {
                get
                {
                    if (m_lowFreqMeasureVoltage == null)
                    {
                        List<CMeasurePin> measurablePins = new List<CMeasurePin>(SLOW_VOLTAGE_PINS_NB);
                        // Voltage pins carry null instead of a range set, on the same seven pins
                        // as the current measurer.
                        measurablePins.Add(new CMeasurePin(EPin.C1, null));
                        measurablePins.Add(new CMeasurePin(EPin.C2, null));
                        measurablePins.Add(new CMeasurePin(EPin.C3, null));
                        measurablePins.Add(new CMeasurePin(EPin.C5, null));
                        measurablePins.Add(new CMeasurePin(EPin.C6, null));
                        measurablePins.Add(new CMeasurePin(EPin.C7, null));
                        measurablePins.Add(new CMeasurePin(EPin.C8, null));
                        m_lowFreqMeasureVoltage = new CLowFreqMeasureVoltage(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE, MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, measurablePins, CMeasureTrigger.MeasureTriggerList);
                    }
                    return m_lowFreqMeasureVoltage;
                }
            }

            public CBurstMeasure BurstMeasure
            {
                get
                {
                    if (m_burstMeasure == null)
                    {
                        // Zero-length array, so the burst measurer receives no voltage pins.
                        CMeasurePin[] burstVoltagePins = new CMeasurePin[BURST_VOLTAGE_PINS_NB];
                        CMeasurePin[] burstCurrentPins = new CMeasurePin[BURST_CURRENT_PINS_NB];
                        // The only burst current pin is C1, with the same five ranges as the slow
                        // C1 pin.
                        burstCurrentPins[0] = new CMeasurePin(EPin.C1, CScopeTools.CreateMultipleRange(C1_RANGES));
                        m_burstMeasure = new CBurstMeasure(this.m_comMeasure,
                                                                   MIN_DELAY_MEASURE,
                                                                   MAX_DELAY_MEASURE,
                                                                   BURST_SAMPLE_NB,
                                                                   BURST_PERIOD,
                                                                   BURST_TRIGGER,
                                                                   this.BURST_TRIGGER_OUT,
                                                                   burstCurrentPins,
                                                                   burstVoltagePins);
                    }
                    return m_burstMeasure;
                }
            }

            public CSpy Spy
            {
                get
                {
                    if (m_spy == null)
                    {
                        // Gets the same measure channel as the other scope objects, plus the
                        // coupler reference kept by this holder.
                        m_spy = new CSpy(m_comMeasure, SPY_EVENTS, BURST_TRIGGER_OUT, m_coupler);
                    }
                    return m_spy;
                }
            }
        }

        /// <summary>
        /// get test interface
        /// </summary>
        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                {
                    // Built once with the base ComTest channel.
                    m_testInterfaces = new CTestInterfaces(ComTest);
                }
                return m_testInterfaces;
            }
        }

        /// <summary>
        /// Holds the test objects, each built once on first read from the test channel. Shmoo is
        /// the exception: it is constructed with no arguments.
        /// </summary>
        private class CTestInterfaces
        {
            private CComTest m_comTest;
            private CParametricTest m_paraTest;
            private COpenShortTest m_openShortTest;
            private CLeakageMeasurementTest m_leakageMeasurementTest;
            private CShmooTest m_shmoo;

            /// <summary>
            /// Force limits given to CParametricTest: voltage from -10000 to 10000, current from
            /// -5000 to 5000, and at most 200 samples.
            /// </summary>
            private const int V_FORCE_MIN = -10000;
            private const int V_FORCE_MAX = 10000;
            private const int I_FORCE_MIN = -5000;
            private const int I_FORCE_MAX = 5000;
            private const int PARAMETRIC_SAMPLE_NUMBER_MAX = 200;

            internal CTestInterfaces(CComTest comTest)
            {
                m_comTest = comTest;
            }
            /// <summary>
            /// Shmoo Test Parameters (Container)
            /// </summary>
            public CShmooTest Shmoo
            {
                get
                {
                    if (m_shmoo == null)
                    {
                        m_shmoo = new CShmooTest();
                    }
                    return m_shmoo;
                }
            }
            /// <summary>
            /// ParametricTest Parameters
            /// </summary>
            public CParametricTest ParametricTest
            {
                get
                {
                    if (m_paraTest == null)
                    {
                        m_paraTest = new CParametricTest(m_comTest, V_FORCE_MIN, V_FORCE_MAX, I_FORCE_MIN, I_FORCE_MAX, PARAMETRIC_SAMPLE_NUMBER_MAX);
                    }
                    return m_paraTest;
                }
            }
            /// <summary>
            /// OpenShortTest Parameters
            /// </summary>
            public COpenShortTest OpenShortTest
            {
                get
                {
                    if (m_openShortTest == null)
                    {
                        m_openShortTest = new COpenShortTest(m_comTest);
                    }
                    return m_openShortTest;
                }
            }
            /// <summary>
            /// Leakage Measurement Test Configuration
            /// </summary>
            public CLeakageMeasurementTest LeakageMeasurementTest
            {
                get
                {
                    if (m_leakageMeasurementTest == null)
                    {
                        // The pin list is built here only once, because the test object is cached
                        // along with it.
                        m_leakageMeasurementTest = new CLeakageMeasurementTest(initializeLeakageTestPinList(), m_comTest);
                    }
                    return m_leakageMeasurementTest;
                }
            }

            /// <summary>
            /// Returns a new list of the five leakage pins C2, C3, C5, C7 and C8; C1 and C6 are not
            /// in it.
            /// </summary>
            private List<EPin> initializeLeakageTestPinList()
            {
                List<EPin> result = new List<EPin>() { EPin.C2, EPin.C3, EPin.C5, EPin.C7, EPin.C8 };
                return result;
            }
        }

        /// <summary>
        /// get connect interface
        /// </summary>
        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                {
                    // Built once with the base ComCouplerCommon channel and this coupler.
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                }
                return m_connectInterfaces;
            }
        }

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
                    // Built once from the coupler reference alone.
                    if (m_couplerCommon == null)
                    {
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }
                    return m_couplerCommon;
                }
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// couplerNumber, resourceID and communicator go to the base class. Every holder starts
        /// null and is built on first use.
        /// </summary>
        public CTC1(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            // Starts empty and nothing in this class adds to it, so AvailableLicenses returns this
            // same list as long as no caller changes it.
            m_available_licenses = new List<CLicense>();
        }

        #endregion

        #region ICoupler Members

        /// <summary>
        /// Get coupler name
        /// </summary>
        public override string Name
        {
            get
            {
                return NAME;
            }
        }

        public List<EProtocols> Protocols
        {
            get
            {
                // Returns a new list on each read, so a caller can change its copy without
                // affecting later reads. The sequencer command list, by contrast, is requested for
                // Iso7816 only.
                return new List<EProtocols>() { EProtocols.Iso7816, EProtocols.Usb };
            }
        }


        List<CLicense> m_available_licenses;
        /// <summary>
        /// Get license availables
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses; }
        }

        /// <summary>
        /// Pin state Available for sequencer scripting language.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                // Built once on first read. Later reads return the same dictionary and lists, so a
                // caller that edits them changes what every later caller sees.
                if (m_pinStateAvailable == null)
                {
                    // Holds seven entries: C1, C2, C3 and C5 to C8. Reading any other pin through
                    // the indexer throws KeyNotFoundException, so callers need TryGetValue or
                    // ContainsKey for pins outside this set.
                    Dictionary<EPin, List<EPinState>> result = new Dictionary<EPin, List<EPinState>>();
                    // C1 allows seven states, including Low but not Input.
                    List<EPinState> c1Pin = new List<EPinState>();
                    c1Pin.Add(EPinState.HighZ);
                    c1Pin.Add(EPinState.Low);
                    c1Pin.Add(EPinState.ClocStopKeepHigh);
                    c1Pin.Add(EPinState.Clock);
                    c1Pin.Add(EPinState.ClockStopKeepLow);
                    c1Pin.Add(EPinState.Undefined);
                    c1Pin.Add(EPinState.High);
                    result.Add(EPin.C1, c1Pin);

                    // C2 and C3 each allow the same seven states: Input but no Low and no
                    // ClockStopKeepState. Each pin gets its own list object.
                    List<EPinState> c2Pin = new List<EPinState>();
                    c2Pin.Add(EPinState.HighZ);
                    c2Pin.Add(EPinState.Input);
                    c2Pin.Add(EPinState.ClocStopKeepHigh);
                    c2Pin.Add(EPinState.Clock);
                    c2Pin.Add(EPinState.ClockStopKeepLow);
                    c2Pin.Add(EPinState.Undefined);
                    c2Pin.Add(EPinState.High);
                    result.Add(EPin.C2, c2Pin);

                    List<EPinState> c3Pin = new List<EPinState>();
                    c3Pin.Add(EPinState.HighZ);
                    c3Pin.Add(EPinState.Input);
                    c3Pin.Add(EPinState.ClocStopKeepHigh);
                    c3Pin.Add(EPinState.Clock);
                    c3Pin.Add(EPinState.ClockStopKeepLow);
                    c3Pin.Add(EPinState.Undefined);
                    c3Pin.Add(EPinState.High);
                    result.Add(EPin.C3, c3Pin);

                    // C5 to C8 each allow all nine states, Low, Input and ClockStopKeepState
                    // included.
                    List<EPinState> c5Pin = new List<EPinState>();
                    c5Pin.Add(EPinState.HighZ);
                    c5Pin.Add(EPinState.Low);
                    c5Pin.Add(EPinState.Input);
                    c5Pin.Add(EPinState.ClocStopKeepHigh);
                    c5Pin.Add(EPinState.ClockStopKeepState);
                    c5Pin.Add(EPinState.Clock);
                    c5Pin.Add(EPinState.ClockStopKeepLow);
                    c5Pin.Add(EPinState.Undefined);
                    c5Pin.Add(EPinState.High);
                    result.Add(EPin.C5, c5Pin);

                    List<EPinState> c6Pin = new List<EPinState>();
                    c6Pin.Add(EPinState.HighZ);
                    c6Pin.Add(EPinState.Low);
                    c6Pin.Add(EPinState.Input);
                    c6Pin.Add(EPinState.ClocStopKeepHigh);
                    c6Pin.Add(EPinState.ClockStopKeepState);
                    c6Pin.Add(EPinState.Clock);
                    c6Pin.Add(EPinState.ClockStopKeepLow);
                    c6Pin.Add(EPinState.Undefined);
                    c6Pin.Add(EPinState.High);
                    result.Add(EPin.C6, c6Pin);

                    List<EPinState> c7Pin = new List<EPinState>();
                    c7Pin.Add(EPinState.HighZ);
                    c7Pin.Add(EPinState.Low);
                    c7Pin.Add(EPinState.Input);
                    c7Pin.Add(EPinState.ClocStopKeepHigh);
                    c7Pin.Add(EPinState.ClockStopKeepState);
                    c7Pin.Add(EPinState.Clock);
                    c7Pin.Add(EPinState.ClockStopKeepLow);
                    c7Pin.Add(EPinState.Undefined);
                    c7Pin.Add(EPinState.High);
                    result.Add(EPin.C7, c7Pin);

                    List<EPinState> c8Pin = new List<EPinState>();
                    c8Pin.Add(EPinState.HighZ);
                    c8Pin.Add(EPinState.Low);
                    c8Pin.Add(EPinState.Input);
                    c8Pin.Add(EPinState.ClocStopKeepHigh);
                    c8Pin.Add(EPinState.ClockStopKeepState);
                    c8Pin.Add(EPinState.Clock);
                    c8Pin.Add(EPinState.ClockStopKeepLow);
                    c8Pin.Add(EPinState.Undefined);
                    c8Pin.Add(EPinState.High);
                    result.Add(EPin.C8, c8Pin);

                    m_pinStateAvailable = result;
                }
                return m_pinStateAvailable;
            }
        }

        #region ICoupler Members
        /// <summary>
        /// Backing field for PinStateAvailable; it stays null until the first read.
        /// </summary>
        Dictionary<EPin, List<EPinState>> m_pinStateAvailable;


        /// <summary>
        /// This coupler never needs the activation phase.
        /// </summary>
        public bool MustCheckAuth
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// give the cardEmulation state.
        /// </summary>
        public bool IsPluginScriptEnable
        {
            // These plugin flags are constants: script on, test on (below) and simulator off.
            get
            {
                return true;
            }
        }
        /// <summary>
        /// give the Parametric And openShort State
        /// </summary>
        public bool IsPluginTestEnable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// give the Scope state
        /// </summary>
        public bool IsPluginSimulatorEnable
        {
            get
            {
                return false;
            }
        }


        #endregion

        #region ISequencerLimits Members

        CSequencerInfo m_sequencerInfos;
        CSequencerInfo ISequencerLimits.SequencerInfo
        {
            get
            {
                // Built once on first read. Because the property is an explicit interface member,
                // it can only be read through an ISequencerLimits reference.
                if (m_sequencerInfos == null)
                {

                    m_sequencerInfos = new CSequencerInfo();
                    // The command list is requested for the Iso7816 protocol only, together with
                    // this coupler's name.
                    m_sequencerInfos.AvailableCommands = new DALDETIA.Protocol.Sequencer.Protocol.CSeqAvailableCommands().GetListSeqCommand(new EProtocols[] { EProtocols.Iso7816, }, this.Name);
                    m_sequencerInfos.ClkMaxi = SEQ_WAIT_TIME_CLK_MAXI;
                    m_sequencerInfos.ClkMini = SEQ_WAIT_TIME_CLK_MINI;
                    m_sequencerInfos.ClkStep = SEQ_WAIT_TIME_CLK_STEP;
                    m_sequencerInfos.NsMaxi = SEQ_WAIT_TIME_NS_MAXI;
                    m_sequencerInfos.NsMini = SEQ_WAIT_TIME_NS_MINI;
                    m_sequencerInfos.NsStep = SEQ_WAIT_TIME_NS_STEP;
                    m_sequencerInfos.GlitchClockTimeMax = SEQ_GLITCH_CLOCK_DURATION_MAXI;
                    m_sequencerInfos.GlitchClockTimeMin = SEQ_GLITCH_CLOCK_DURATION_MINI;
                    // The clock glitch step reuses the minimum, so with a minimum of 20 the
                    // allowed durations run 20, 40, 60 and so on.
                    m_sequencerInfos.GlitchClockTimeStep = SEQ_GLITCH_CLOCK_DURATION_MINI;
                    m_sequencerInfos.GlitchVccTimeMax = SEQ_GLITCH_VCC_DURATION_MAXI;
                    m_sequencerInfos.GlitchVccTimeMin = SEQ_GLITCH_VCC_DURATION_MINI;
                    // One array instance shared by C1, C2 and C5 to C8, holding Off, Low and
                    // HighImpedance. A change to it through any of these pins shows on all six.
                    DALDETIA.Protocol.Sequencer.EPinState[] pLow = new DALDETIA.Protocol.Sequencer.EPinState[]  {DALDETIA.Protocol.Sequencer.EPinState.Off,
                                                            DALDETIA.Protocol.Sequencer.EPinState.Low,
                                                            DALDETIA.Protocol.Sequencer.EPinState.HighImpedance};
                    // Capacity 8 covers the seven entries. C3 alone also gets the clock states
                    // ClockApplied, ClockResume, ClockStopHigh and ClockStopLow.
                    Dictionary<EPin, DALDETIA.Protocol.Sequencer.EPinState[]> pinStateAvailable = new Dictionary<EPin, DALDETIA.Protocol.Sequencer.EPinState[]>(8)    {
                                                                                                                        {EPin.C1, pLow},
                                                                                                                        {EPin.C2, pLow},
                                                                                                                        {EPin.C3, new DALDETIA.Protocol.Sequencer.EPinState[]   {DALDETIA.Protocol.Sequencer.EPinState.Off,
                                                                                                                                                    DALDETIA.Protocol.Sequencer.EPinState.Low,
                                                                                                                                                    DALDETIA.Protocol.Sequencer.EPinState.HighImpedance,
                                                                                                                                                    DALDETIA.Protocol.Sequencer.EPinState.ClockApplied,
                                                                                                                                                    DALDETIA.Protocol.Sequencer.EPinState.ClockResume,
                                                                                                                                                    DALDETIA.Protocol.Sequencer.EPinState.ClockStopHigh,
                                                                                                                                                    DALDETIA.Protocol.Sequencer.EPinState.ClockStopLow}
                                                                                                                        }, 
                                                                                                                        {EPin.C5, pLow},
                                                                                                                        {EPin.C6, pLow},
                                                                                                                        {EPin.C7, pLow},
                                                                                                                        {EPin.C8, pLow},
                                                                                                                    };
                    m_sequencerInfos.PinStateAvailable = pinStateAvailable;
                }
                return m_sequencerInfos;
            }
        }


        #endregion
        #endregion

        #region ICouplerInternal Members
        void ICoupler.SetTimeout(int timeout)
        {
            // Explicit ICoupler member, reachable only through an ICoupler reference; it forwards
            // the value to the Timeout property.
            Timeout = timeout;
        }

        /// <summary>
        /// Accepts every event and sets errorDescription to empty, so callers never get an error
        /// text from this coupler. SPY_EVENTS is not consulted.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            //All Spy events are available
            errorDescription = string.Empty;
            return true;
        }

        /// <summary>
        /// List of leds
        /// </summary>
        private List<CouplerLed> _availableLeds;

        public override List<CouplerLed> AvailableLeds
        {
            // Created empty on first read and cached with ??, so every read returns the same list
            // and anything a caller adds to it stays there.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }
        #endregion
    }
}
