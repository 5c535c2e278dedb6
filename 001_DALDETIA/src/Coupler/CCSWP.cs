/*
 * Defines one coupler variant, the one the factory builds for resource ID 0xE0, and a factory that
 * turns a resource ID into coupler objects. CCSWP hands out five groups of interfaces (protocol,
 * config, scope, test and connect) through properties. Each property builds its nested helper on
 * first read from a communication channel or from the coupler itself, then reuses it. Each helper
 * builds its own sub-objects lazily in the same way. Fixed tables give the protocols, the pin
 * states per contact, and the limits and ranges used by the scope and test helpers.
 * CCouplerFactory.CreateCoupler switches on the resource ID and returns a list holding one or two
 * coupler objects, falling back to CUnknown.
 */
using System;
using System.Collections.Generic;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Scope;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Connect;
using DALDETIA.Test.OpenShort;
using DALDETIA.Test.Leakage;
using DALDETIA.Test.Shmoo;
using MPModel.Interfaces;


namespace DALDETIA.Coupler
{
    /// <summary>
    /// Combines the CCoupler base with several coupler interfaces; Protocols, PinStateAvailable and
    /// the plugin flags are plain public properties, while SetTimeout is implemented explicitly for
    /// ICoupler only.
    /// </summary>
    public class CCSWP : CCoupler, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        /// <summary>
        /// Returned by Name; CCouplerFactory creates this class for resource ID 0xE0.
        /// </summary>
        public const string NAME = "CSWP";

        /// <summary>
        /// Delay, sample count and sample period limits are passed unchanged to both the current
        /// and the voltage measure objects; the units are not stated here.
        /// </summary>
        private const int MIN_DELAY_MEASURE = 0;
        private const int MAX_DELAY_MEASURE = 20000000;
        private const int MAX_SAMPLE_COUNT = 8192;
        private const int MIN_SAMPLE_PERIOD = 5;
        private const int MAX_SAMPLE_PERIOD = 2560;
        /// <summary>
        /// Initial capacities of the current and voltage pin lists; each list then receives exactly
        /// seven pins, C1 to C8 without C5.
        /// </summary>
        private const int CURRENT_PINS_NB = 7;
        private const int VOLTAGE_PINS_NB = 7;
        /// <summary>
        /// Sample limit given only to the SWP current measure, kept apart from MAX_SAMPLE_COUNT
        /// used by the other two measures.
        /// </summary>
        private const int MAX_SAMPLE_SWP = 255;

        /// <summary>
        /// Each helper field stays null until its property is first read, then holds the one
        /// instance used for the life of this coupler.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Filled once, by the first read of PinStateAvailable.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;
        /// <summary>
        /// Starts empty in the constructor and nothing in this class adds to it; AvailableLicenses
        /// returns this same list instance, so a caller that fills it changes what later callers
        /// see.
        /// </summary>
        private List<CLicense> m_available_licenses;

        /// <summary>
        /// Created in the constructor; AvailableLeds re-creates it if it is ever found null.
        /// </summary>
        private List<CouplerLed> _availableLeds;

        /// <summary>
        /// Hands the identifiers and communicator to the CCoupler base; the two lists are created
        /// here so the license and LED properties do not start out null.
        /// </summary>
        public CCSWP(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            m_available_licenses = new List<CLicense>();
            _availableLeds = new List<CouplerLed>();
        }

        /// <summary>
        /// Typed as object, so callers must cast; the protocol helper gets the ISO and config
        /// channels plus this coupler, which its LLC, SWP, USB and asynchronous readers are built
        /// from.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
                    m_protocolInterfaces = new CProtocolInterfaces(this.ComIso, this.ComConfig, this);
                }
                return m_protocolInterfaces;
            }
        }

        /// <summary>
        /// The config helper receives only this coupler, from which it builds the CSWP physical
        /// parameters.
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
        /// The scope helper uses only the measure channel.
        /// </summary>
        internal override object ScopeInterfaces
        {
            get
            {
                if (m_scopeInterfaces == null)
                {
                    m_scopeInterfaces = new CScopeInterfaces(this.ComMeasure);
                }
                return m_scopeInterfaces;
            }
        }

        /// <summary>
        /// The test helper uses only the test channel.
        /// </summary>
        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                {
                    m_testInterfaces = new CTestInterfaces(this.ComTest);
                }
                return m_testInterfaces;
            }
        }

        /// <summary>
        /// The connect helper gets the common channel and this coupler; only the coupler is used
        /// when CouplerCommon is built.
        /// </summary>
        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                {
                    m_connectInterfaces = new CConnectInterfaces(this.ComCouplerCommon, this);
                }
                return m_connectInterfaces;
            }
        }

        #region properties

        public override String Name
        {
            // Always the NAME constant.
            get { return NAME; }
        }

        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                return m_available_licenses;
            }
        }

        public override List<CouplerLed> AvailableLeds
        {
            get 
            {
                // The ??= pattern stores a new empty list if the field is null, so every caller
                // gets a list it can add to.
                return _availableLeds ?? (_availableLeds = new List<CouplerLed>());
            }
        }



        public List<EProtocols> Protocols
        {
            // Builds a fresh list on each read, so a caller that changes the result does not
            // affect the next caller; the order is ISO 7816, SWP, USB.
            get { return new List<EProtocols>() { EProtocols.Iso7816, EProtocols.Swp, EProtocols.Usb }; }
        }

        /// <summary>
        /// Maps each contact to the pin states it accepts. The dictionary is built on the first
        /// read and the same instance is returned afterwards, so changes a caller makes to it
        /// persist.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                if (m_pinStateAvailable == null)
                {
                    // Seven keys are added: C1, C2, C3, C4, C6, C7 and C8. C5 has no entry, so
                    // indexing it throws KeyNotFoundException and TryGetValue returns false.
                    Dictionary<EPin, List<EPinState>> available = new Dictionary<EPin, List<EPinState>>();
                    // C1 accepts Low but neither Usb nor Z, which makes seven states in all.
                    List<EPinState> c1 = new List<EPinState>();

                    c1.Add(EPinState.Compare);
                    c1.Add(EPinState.Low);
                    c1.Add(EPinState.HighImpedance);
                    c1.Add(EPinState.Swp);
                    c1.Add(EPinState.High);
                    c1.Add(EPinState.Scope);
                    c1.Add(EPinState.Spy);
                    available.Add(EPin.C1, c1);

                    // C2 has Usb instead of Low, and also has no Z.
                    List<EPinState> c2 = new List<EPinState>();

                    c2.Add(EPinState.Compare);
                    c2.Add(EPinState.Usb);
                    c2.Add(EPinState.HighImpedance);
                    c2.Add(EPinState.Swp);
                    c2.Add(EPinState.High);
                    c2.Add(EPinState.Scope);
                    c2.Add(EPinState.Spy);
                    available.Add(EPin.C2, c2);

                    // C3 has the same seven states as C2.
                    List<EPinState> c3 = new List<EPinState>();

                    c3.Add(EPinState.Compare);
                    c3.Add(EPinState.Usb);
                    c3.Add(EPinState.HighImpedance);
                    c3.Add(EPinState.Swp);
                    c3.Add(EPinState.High);
                    c3.Add(EPinState.Scope);
                    c3.Add(EPinState.Spy);
                    available.Add(EPin.C3, c3);

                    // C4 is one of three contacts, with C7 and C8, that accept all nine states,
                    // including Low, Usb and Z.
                    List<EPinState> c4 = new List<EPinState>();

                    c4.Add(EPinState.Compare);
                    c4.Add(EPinState.Low);
                    c4.Add(EPinState.Usb);
                    c4.Add(EPinState.HighImpedance);
                    c4.Add(EPinState.Z);
                    c4.Add(EPinState.Swp);
                    c4.Add(EPinState.High);
                    c4.Add(EPinState.Scope);
                    c4.Add(EPinState.Spy);
                    available.Add(EPin.C4, c4);

                    // C6 matches C2 and C3.
                    List<EPinState> c6 = new List<EPinState>();

                    c6.Add(EPinState.Compare);
                    c6.Add(EPinState.Usb);
                    c6.Add(EPinState.HighImpedance);
                    c6.Add(EPinState.Swp);
                    c6.Add(EPinState.High);
                    c6.Add(EPinState.Scope);
                    c6.Add(EPinState.Spy);
                    available.Add(EPin.C6, c6);

                    // C7 matches C4.
                    List<EPinState> c7 = new List<EPinState>();

                    c7.Add(EPinState.Compare);
                    c7.Add(EPinState.Low);
                    c7.Add(EPinState.Usb);
                    c7.Add(EPinState.HighImpedance);
                    c7.Add(EPinState.Z);
                    c7.Add(EPinState.Swp);
                    c7.Add(EPinState.High);
                    c7.Add(EPinState.Scope);
                    c7.Add(EPinState.Spy);
                    available.Add(EPin.C7, c7);

                    // C8 matches C4 and C7.
                    List<EPinState> c8 = new List<EPinState>();

                    c8.Add(EPinState.Compare);
                    c8.Add(EPinState.Low);
                    c8.Add(EPinState.Usb);
                    c8.Add(EPinState.HighImpedance);
                    c8.Add(EPinState.Z);
                    c8.Add(EPinState.Swp);
                    c8.Add(EPinState.High);
                    c8.Add(EPinState.Scope);
                    c8.Add(EPinState.Spy);
                    available.Add(EPin.C8, c8);

                    // Stored only after all seven lists are added, so a partly filled dictionary
                    // is never cached.
                    m_pinStateAvailable = available;
                }
                return m_pinStateAvailable;
            }
        }

        public bool MustCheckAuth
        {
            get
            {
                // Constant true for this coupler.
                return true;
            }
        }
        #endregion
        #region method
        public bool IsPluginScriptEnable
        {
            // Script and test plugins report enabled; the simulator plugin below reports disabled.
            get { return true; }
        }

        public bool IsPluginTestEnable
        {
            get { return true; }
        }

        public bool IsPluginSimulatorEnable
        {
            get { return false; }
        }


        void ICoupler.SetTimeout(int timeout)
        {
            // Explicit implementation, so it is reachable only through an ICoupler reference; it
            // copies the value into Timeout unchanged.
            this.Timeout = timeout;
        }

        public override bool IsAvailableSpyEvent(DALDETIA.CyriRia.ESpyEvents spyEvent, ref string errorDescription)
        {
            // Accepts every spy event: errorDescription is cleared and true is returned whatever
            // the argument.
            errorDescription = String.Empty;
            return true;
        }
        #endregion

        #region private class
        /// <summary>
        /// Holds the channels and the coupler, and builds each protocol reader on first read. R7816
        /// takes the ISO and config channels; R7816Ll and RCardDetect take the ISO channel; RMisc
        /// takes the config channel. The LLC, SWP, USB, low-level USB and asynchronous readers take
        /// the coupler.
        /// </summary>
        private class CProtocolInterfaces
        {
            #region private attributes

            private CComIso m_comIso;
            private CComConfig m_comConfig;
            private ICoupler m_coupler;
            private CR7816 m_R7816;
            private CR7816Ll m_R7816Ll;
            private CRLlc m_RLlc;
            private CRSwp m_RSwp;
            private CRUsb m_RUsb;
            private CRUsbLl m_RUsbLl;
            private CRCardDetect m_RCardDetect;
            private CRMisc m_RMisc;
            private CRAsynchronous m_RAsynchonous;

            #endregion

            //--------------------------------------------------------------------------

            #region Builder

            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                // Only stores the references; no reader is built until its property is read.
                this.m_comIso = comIso;
                this.m_comConfig = comConfig;
                this.m_coupler = coupler;
            }

            #endregion

            //--------------------------------------------------------------------------

            #region Property

            public CR7816 R7816
            {

                get
                {
                    // Built from both the ISO and the config channels, unlike the low-level
                    // reader, which takes the ISO channel alone.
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

            public CRLlc RLlc
            {
                get
                {
                    if (m_RLlc == null)
                    {
                        m_RLlc = new CRLlc(this.m_coupler);
                    }
                    return m_RLlc;
                }
            }

            public CRSwp RSwp
            {
                get
                {
                    if (m_RSwp == null)
                    {
                        m_RSwp = new CRSwp(this.m_coupler);
                    }
                    return m_RSwp;
                }
            }

            public CRUsb RUsb
            {
                get
                {
                    if (m_RUsb == null)
                    {
                        m_RUsb = new CRUsb(this.m_coupler);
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
                        // The reader is marked as having a programmable reset duration before it
                        // is cached, so every caller sees the flag already set.
                        m_RUsbLl = new CRUsbLl(this.m_coupler);
                        m_RUsbLl.IsResetDurationProgrammable = true;
                    }
                    return m_RUsbLl;
                }
            }

            public CRMisc RMisc
            {
                get
                {
                    if (m_RMisc == null)
                    {
                        m_RMisc = new CRMisc(m_comConfig);
                    }
                    return m_RMisc;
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
                        // Built from the coupler, like the SWP, LLC and USB readers.
                        m_RAsynchonous = new CRAsynchronous(this.m_coupler);
                    }
                    return m_RAsynchonous;
                }
            }
            #endregion
        }

        /// <summary>
        /// Gives the abstract contact config base its coupler and a CCSWPPhysicalParams built for
        /// that same coupler; both fields are set in this constructor.
        /// </summary>
        private class CConfigInterfaces : CAbstractConfigContact
        {
            #region Builder

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                this.m_coupler = attachedCoupler;
                this.m_params = new CCSWPPhysicalParams(attachedCoupler);
            }

            #endregion
        }

        /// <summary>
        /// Builds the three measure objects on demand, all from one measure channel.
        /// </summary>
        private class CScopeInterfaces
        {
            #region private attributes

            private CComMeasure m_comMeasure;
            private CLowFreqMeasureCurrent m_lowFreqMeasureCurrent;
            private CLowFreqMeasureVoltage m_lowFreqMeasureVoltage;
            private CLowFreqMeasureSwpCurrent m_lowFreqMeasureSwpCurrent;

            /// <summary>
            /// Current ranges: C1 can switch among four ranges, from 1 mA to 3 A, while C2 to C8
            /// share only the two highest, 225 mA and 3 A.
            /// </summary>
            private ECurrentRange[] m_C1Ranges = { ECurrentRange._1mA, ECurrentRange._20mA, ECurrentRange._225mA, ECurrentRange._3A };
            private ECurrentRange[] m_C2ToC8Ranges = { ECurrentRange._225mA, ECurrentRange._3A };

            #endregion

            internal CScopeInterfaces(CComMeasure comMeasure)
            {
                this.m_comMeasure = comMeasure;
            }

            #region properties

            public CLowFreqMeasureCurrent MeasureCurrent
            {
                get
                {
                    // Pin order is C1, C2, C3, C4, C6, C7, C8. The voltage measure below uses the
                    // same limits and trigger list; only the ranges differ.
                    if (m_lowFreqMeasureCurrent == null)
                    {
                        List<CMeasurePin> pinList = new List<CMeasurePin>(CURRENT_PINS_NB);
                        // C1 gets the four-range set, and every other pin gets the two-range set.
                        pinList.Add(new CMeasurePin(EPin.C1, CScopeTools.CreateMultipleRange(m_C1Ranges)));
                        pinList.Add(new CMeasurePin(EPin.C2, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinList.Add(new CMeasurePin(EPin.C3, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinList.Add(new CMeasurePin(EPin.C4, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinList.Add(new CMeasurePin(EPin.C6, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinList.Add(new CMeasurePin(EPin.C7, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinList.Add(new CMeasurePin(EPin.C8, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));

                        // The trigger list is the shared CMeasureTrigger.MeasureTriggerList, the
                        // same one passed to the voltage measure.
                        m_lowFreqMeasureCurrent = new CLowFreqMeasureCurrent(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE,
                            MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, pinList, CMeasureTrigger.MeasureTriggerList);
                    }
                    return m_lowFreqMeasureCurrent;
                }
            }

            public CLowFreqMeasureVoltage LowFreqMeasureVoltage
            {
                get
                {
                    // Voltage pins carry no range object, so null is passed for each of the seven.
                    if (m_lowFreqMeasureVoltage == null)
                    {
                        List<CMeasurePin> pinList = new List<CMeasurePin>(VOLTAGE_PINS_NB);
                        pinList.Add(new CMeasurePin(EPin.C1, null));
                        pinList.Add(new CMeasurePin(EPin.C2, null));
                        pinList.Add(new CMeasurePin(EPin.C3, null));
                        pinList.Add(new CMeasurePin(EPin.C4, null));
                        pinList.Add(new CMeasurePin(EPin.C6, null));
                        pinList.Add(new CMeasurePin(EPin.C7, null));
                        pinList.Add(new CMeasurePin(EPin.C8, null));

                        m_lowFreqMeasureVoltage = new CLowFreqMeasureVoltage(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE,
                            MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, pinList, CMeasureTrigger.MeasureTriggerList);
                    }
                    return m_lowFreqMeasureVoltage;
                }
            }

            public CLowFreqMeasureSwpCurrent LowFreqMeasureSwpCurrent
            {
                get
                {
                    // Takes only the channel and the SWP sample limit; no pin list, delay or
                    // period limits are given.
                    if (m_lowFreqMeasureSwpCurrent == null)
                    {
                        m_lowFreqMeasureSwpCurrent = new CLowFreqMeasureSwpCurrent(this.m_comMeasure, MAX_SAMPLE_SWP);
                    }
                    return m_lowFreqMeasureSwpCurrent;
                }
            }

            #endregion
        }

        /// <summary>
        /// Builds each test object on demand from one test channel, with fixed force and sample
        /// limits for the parametric test.
        /// </summary>
        private class CTestInterfaces
        {
            #region Constant

            /// <summary>
            /// Force limits are symmetric around zero: plus or minus 10000 for voltage and plus or
            /// minus 5000 for current. Their units are not stated here.
            /// </summary>
            private const int V_FORCE_MIN = -10000;
            private const int V_FORCE_MAX = 10000;
            private const int I_FORCE_MIN = -5000;
            private const int I_FORCE_MAX = 5000;
            private const int PARAMETRIC_SAMPLE_NUMBER_MAX = 200;

            #endregion

            #region private attributes

            private CComTest m_comTest;
            private CParametricTest m_paraTest;
            private COpenShortTest m_openShortTest;
            private CLeakageMeasurementTest m_leakageMeasurementTest;
            private CShmooTest m_shmoo;
            #endregion

            //--------------------------------------------------------------------------

            #region Builder
            internal CTestInterfaces(CComTest comTest)
            {
                // Stores the channel only; no test is built yet.
                this.m_comTest = comTest;
            }
            #endregion

            //--------------------------------------------------------------------------

            #region public methodes

            public CShmooTest Shmoo
            {
                get
                {
                    // The shmoo test is built without the test channel, unlike the other three
                    // tests.
                    if (m_shmoo == null)
                    {
                        m_shmoo = new CShmooTest();
                    }
                    return m_shmoo;
                }
            }

            public CParametricTest ParametricTest
            {
                get
                {
                    if (m_paraTest == null)
                    {
                        // The limits are fixed at creation, including 200 as the sample number
                        // maximum.
                        m_paraTest = new CParametricTest(this.m_comTest, V_FORCE_MIN, V_FORCE_MAX, I_FORCE_MIN, I_FORCE_MAX, PARAMETRIC_SAMPLE_NUMBER_MAX);
                    }
                    return m_paraTest;
                }
            }

            public COpenShortTest OpenShortTest
            {
                get
                {
                    if (m_openShortTest == null)
                    {
                        m_openShortTest = new COpenShortTest(this.m_comTest);
                    }
                    return m_openShortTest;
                }
            }

            public CLeakageMeasurementTest LeakageMeasurementTest
            {
                get
                {
                    if (m_leakageMeasurementTest == null)
                    {
                        // The pin list is made once, when the leakage test is first built.
                        m_leakageMeasurementTest = new CLeakageMeasurementTest(initializeLeakageTestPinList(), this.m_comTest);
                    }
                    return m_leakageMeasurementTest;
                }
            }
            #endregion

            #region Private Methods

            private List<EPin> initializeLeakageTestPinList()
            {
                // Leakage is measured on six contacts, C2, C3, C4, C6, C7 and C8; C1 and C5 are
                // left out.
                return new List<EPin>() { EPin.C2, EPin.C3, EPin.C4, EPin.C6, EPin.C7, EPin.C8 };
            }
            #endregion
        }

        /// <summary>
        /// Exposes the common coupler object, created on first read.
        /// </summary>
        private class CConnectInterfaces
        {
            private CCouplerCommon m_couplerCommon;
            private CComCouplerCommon m_comCouplerCommon;
            private ICoupler m_coupler;

            #region Builder

            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                this.m_comCouplerCommon = comCouplerCommon;
                this.m_coupler = icoupler;
            }

            #endregion

            #region properties

            public CCouplerCommon CouplerCommon
            {

                get
                {
                    if (m_couplerCommon == null)
                    {
                        // Built from the coupler alone; the channel stored by the constructor is
                        // not passed here.
                        m_couplerCommon = new CCouplerCommon(this.m_coupler);
                    }
                    return m_couplerCommon;
                }
            }

            #endregion
        }

        #endregion

    }

    /// <summary>
    /// Maps a resource ID to the coupler objects that handle it.
    /// </summary>
    public static class CCouplerFactory
    {
        /// <summary>
        /// Indicates if the connected coupler is a simulated one
        /// </summary>

        const Int32 Simulator = 0x100;

        /// <summary>
        /// Creates the coupler.
        /// </summary>
        /// <param name="couplerNumber">The coupler number.</param>
        /// <param name="resourceID">The resource ID.</param>
        /// <returns></returns>
        public static List<ICoupler> CreateCoupler(Byte couplerNumber, Int32 resourceID, ISynchCommunicator communicator)
        {
            // The result holds one coupler for most IDs and two for TC2 and TC3; because of the
            // default branch it is never empty.
            List<ICoupler> returnValue = new List<ICoupler>();

            // Each case is a constant device ID. Simulator is a const, so expressions such as 0xE8
            // | Simulator are valid case labels.
            switch (resourceID)
            {
                // MP50 Device Id

                case 0xD1:
                    returnValue.Add(new CMP50(couplerNumber, resourceID, communicator));
                    break;

                // MP60 Device Id

                case 0x3C:
                    returnValue.Add(new CMP60(couplerNumber, resourceID, communicator));
                    break;

                // MP65 Device Id

                case 0x41:
                    returnValue.Add(new CMP65(couplerNumber, resourceID, communicator));
                    break;

                // MP007 Device Id

                case 0x07:
                    returnValue.Add(new CouplerType.CMP007(couplerNumber, resourceID, communicator));
                    break;
                // TPC1 Device Id

                case 0xD0:
                    returnValue.Add(new CTPC1(couplerNumber, resourceID, communicator));
                    break;

                // MHC6 Device Id

                case 0xCC:
                    returnValue.Add(new CMHC6(couplerNumber, resourceID, communicator));
                    break;

                // C1 Device Id

                case 0xC9:
                    returnValue.Add(new CC1(couplerNumber, resourceID, communicator));
                    break;

                // C2 Device Id

                case 0xCF:
                    returnValue.Add(new CC2(couplerNumber, resourceID, communicator));
                    break;

                // CSWP Device Id

                case 0xE0:
                    returnValue.Add(new CCSWP(couplerNumber, resourceID, communicator));
                    break;

                // TC1 Device Id

                case 0xCA:
                    returnValue.Add(new CTC1(couplerNumber, resourceID, communicator));
                    break;

                // TC2 Device Id

                case 0xCD:
                    returnValue.Add(new CTC2(couplerNumber, resourceID, communicator));
                    // TC2 yields a main coupler and a spy coupler built from the same number, ID
                    // and communicator, in that order; TC3 below does the same.
                    returnValue.Add(new CTC2Spy(couplerNumber, resourceID, communicator));
                    break;

                // TC3 Device Id

                case 0x83:
                    returnValue.Add(new CTC3(couplerNumber, resourceID, communicator));
                    returnValue.Add(new CTC3Spy(couplerNumber, resourceID, communicator));
                    break;

                // MC1 Device Id
                case 0xE4:
                    returnValue.Add(new CMC1(couplerNumber, resourceID, communicator));
                    break;

                // SC1 Device Id
                case 0xE8:
                // 0xE8 | 0x100 is 0x1E8, so both 0xE8 and 0x1E8 reach CSC1. The third argument is
                // 0x1E8 in either case, because OR-ing an ID that already has the bit leaves it
                // unchanged.
                case 0xE8 | Simulator:
                    returnValue.Add(new CSC1(couplerNumber, resourceID, (resourceID | Simulator), communicator));
                    break;

                // SC2 Device Id
                case 0xEC:
                // Same pattern for SC2: 0xEC and 0x1EC both pass 0x1EC as the third argument.
                case 0xEC | Simulator:
                    returnValue.Add(new CSC2(couplerNumber, resourceID, (resourceID | Simulator), communicator));
                    break;

                // CL2 Device Id
                case 0xCE:
                    returnValue.Add(new CCL2(couplerNumber, resourceID, communicator));
                    break;
                
                // CL3 Device Id
                case 0x6B:
                    returnValue.Add(new CCL3(couplerNumber, resourceID, communicator));
                    break;

                // TCL1 Device Id
                case 0x78:
                    returnValue.Add(new CTCL1(couplerNumber, resourceID, communicator));
                    break;

                // TCL2 Device Id
                case 0x7A:
                    returnValue.Add(new CTCL2(couplerNumber, resourceID, communicator));
                    break;

                // TCL3 Device Id
                case 0xF6:
                    returnValue.Add(new CouplerType.CTCL3(couplerNumber, resourceID, communicator));
                    break;

                // SCL1 Device Id
                case 0xC8:
                    returnValue.Add(new CSCL1(couplerNumber, resourceID, communicator));
                    break;

                // MT1 Device Id
                case 0xD2:
                    returnValue.Add(new CMT1(couplerNumber, resourceID, communicator));
                    break;

                // MT2 Device Id
                case 0x71:
                    returnValue.Add(new CMT2(couplerNumber, resourceID, communicator));
                    break;
                // C3 Device Id
                case 0x43:
                    returnValue.Add(new CC3(couplerNumber, resourceID, communicator));
                    break;
                // MCL1 Device Id
                case 0xF0:
                    returnValue.Add(new CMCL1(couplerNumber, resourceID, communicator));
                    break;

                // PT1 Device Id
                case 0xF7:
                    returnValue.Add(new CouplerType.CPT1(couplerNumber, resourceID, communicator));
                    break;

                // ACL1 Device Id
                case 0x100:
                    // The value 0x100 alone is matched here as its own ID for CACL1; it is
                    // distinct from 0x1E8 and 0x1EC.
                    returnValue.Add(new CACL1(couplerNumber, resourceID, communicator));
                    break;

                // MX1
                case 0xD3:
                    returnValue.Add(new CMX1(couplerNumber, resourceID, communicator));
                    break;

                // All other devices
                default:
                    // Any ID not listed, including any other value with the 0x100 bit set, gets a
                    // CUnknown built from the same arguments.
                    returnValue.Add(new CUnknown(couplerNumber, resourceID, communicator));
                    break;
            }
            return returnValue;
        }
    }
}
