/*
 * Implements a coupler that reports its name, supported protocols, plugin flags, licenses, LEDs
 * and the states each contact pin can take, and hands out grouped helper objects for protocols,
 * configuration, measurement, tests and connection. Each group is a private nested class built on
 * first read of the matching overridden property and then reused. Each group wraps either a
 * communication object taken from the base class (ComIso with ComConfig, ComMeasure, ComTest,
 * ComCouplerCommon) or this coupler itself. Inside each group the individual helpers are again
 * created on first access, so each helper object is constructed only when a caller first reaches
 * it. The measurement and test groups pass this model's fixed limits and pin lists into the
 * generic helper constructors.
 */
using System.Collections.Generic;
using MPModel.Interfaces;
using DALDETIA.Connect;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Scope;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Test.Leakage;
using DALDETIA.Test.OpenShort;
using DALDETIA.Test.Shmoo;
using MPModel.DALDETIA;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Implements four coupler interfaces on top of CCoupler; ICoupler.SetTimeout is implemented
    /// explicitly, so it is reachable only through an ICoupler reference.
    /// </summary>
    public class CC2 : CCoupler, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        /// <summary>
        /// Cached group objects, one per overridden *Interfaces property; each stays null until
        /// that property is first read and is reused afterwards.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;

        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;

        /// <summary>
        /// Public constant returned by Name, so other code can compare a coupler's Name against it
        /// without an instance.
        /// </summary>
        public const string NAME = "C2";

        /// <summary>
        /// Built on first read of PinStateAvailable; after that the same dictionary is returned on
        /// every read.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;

        /// <summary>
        /// Timing and sampling limits shared by the current and voltage measurement helpers in
        /// CScopeInterfaces, passed as delay min/max, sample period min/max and maximum sample
        /// count, in that constructor order.
        /// </summary>
        private const int MIN_DELAY_MEASURE = 0;
        private const int MAX_DELAY_MEASURE = 20000000;
        private const int MAX_SAMPLE_COUNT = 8192;
        private const int MIN_SAMPLE_PERIOD = 5;
        private const int MAX_SAMPLE_PERIOD = 2560;
        /// <summary>
        /// Starts empty and is returned by reference from AvailableLicenses, so entries a caller
        /// adds end up in this coupler's list.
        /// </summary>
        List<CLicense> m_available_licenses;
        /// <summary>
        /// Starts empty in the constructor; AvailableLeds also recreates it if it is ever null.
        /// </summary>
        private List<CouplerLed> _availableLeds;

        /// <summary>
        /// Initial capacities for the current and voltage pin lists in CScopeInterfaces, matching
        /// the seven pins each list receives; a List grows past its capacity, so these values
        /// affect allocation only, not which pins are measured.
        /// </summary>
        const int CURRENT_PINS_NB = 7;
        const int VOLTAGE_PINS_NB = 7;




        /// <summary>
        /// Passes the identifiers and communicator to CCoupler and creates the empty license and
        /// LED lists; none of the interface groups is created here.
        /// </summary>
        public CC2(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            m_available_licenses = new List<CLicense>();
            _availableLeds=new List<CouplerLed>();
        }

        #region ICoupler Member

        // Protocols -----------------------------------------------------
        internal override object ProtocolInterfaces
        {
            // Built from the ISO and config communication objects plus this coupler; returned as
            // object, and the concrete type is private to CC2.
            get
            {
                if (m_protocolInterfaces == null)
                {
                    m_protocolInterfaces = new CProtocolInterfaces(ComIso, ComConfig, this);
                }
                return m_protocolInterfaces;
            }
        }

        // Configuration -------------------------------------------------
        internal override object ConfigInterfaces
        {
            // The config group receives only this coupler; the physical-parameter object it holds
            // is created in its own constructor.
            get
            {
                if (m_configInterfaces == null)
                {
                    m_configInterfaces = new CConfigInterfaces(this);
                }
                return m_configInterfaces;
            }
        }

        // Scope ---------------------------------------------------------
        internal override object ScopeInterfaces
        {
            // Scope helpers need only the measurement communication object, so this group is built
            // from ComMeasure alone.
            get
            {
                if (m_scopeInterfaces == null)
                {
                    m_scopeInterfaces = new CScopeInterfaces(ComMeasure);
                }
                return m_scopeInterfaces;
            }
        }

        /// <summary>
        /// The test group wraps ComTest; each test helper inside it is created on its own first
        /// access, not when the group is built.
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

        // Connection -------------------------------------------
        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                {
                    // The connect group receives both the common communication object and this
                    // coupler.
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                }
                return m_connectInterfaces;
            }
        }

        #endregion

        #region Identification Methods
        public override string Name
        {
            get { return NAME; }
        }

        #endregion

        // License
        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses; }
        }

        public override List<CouplerLed> AvailableLeds
        {
            // The ?? branch both creates and stores a new list, so later reads return that same
            // instance instead of a fresh one each time.
            get { return _availableLeds ?? (_availableLeds= new List<CouplerLed>()); }
        }

        public List<EProtocols> Protocols
        {
            // A new list is built on every read, so changing the returned list has no effect on
            // what the next caller sees.
            get { return new List<EProtocols>() { EProtocols.Iso7816,EProtocols.Usb}; }
        }

        /// <summary>
        /// Fixed capability flags for this model: script and test plugins report true, the
        /// simulator plugin reports false.
        /// </summary>
        public bool IsPluginScriptEnable
        {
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

        /// <summary>
        /// Returns true on every read; the value does not depend on any state of the coupler.
        /// </summary>
        public bool MustCheckAuth
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Maps seven pins to the states they accept; PIN_GND has no entry, so reading it through
        /// the indexer throws KeyNotFoundException. VCC allows LOW but not SERIAL or INPUT; RST and
        /// CLK allow SERIAL but not LOW or INPUT; AUX1, VPP, IO and AUX2 allow all nine states used
        /// here. The returned dictionary and its lists are the cached objects, so edits made by a
        /// caller persist for every later reader.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get 
            {
                if (m_pinStateAvailable == null)
                {
                    Dictionary<EPin, List<EPinState>> pinStateAvailable = new Dictionary<EPin, List<EPinState>>();

                    List<EPinState> listAvailablePinStaterc2 = new List<EPinState>();
                    listAvailablePinStaterc2.Add(EPinState.UNPOWERED);
                    listAvailablePinStaterc2.Add(EPinState.LOW);
                    listAvailablePinStaterc2.Add(EPinState.HIGH);
                    listAvailablePinStaterc2.Add(EPinState.SELECTED);
                    listAvailablePinStaterc2.Add(EPinState.OPEN);
                    listAvailablePinStaterc2.Add(EPinState.SHORT_TO_VCC);
                    listAvailablePinStaterc2.Add(EPinState.SHORT_TO_GND);
                    pinStateAvailable.Add(EPin.PIN_VCC, listAvailablePinStaterc2);

                    List<EPinState> listAvailablePinStaterc3 = new List<EPinState>();
                    listAvailablePinStaterc3.Add(EPinState.UNPOWERED);
                    listAvailablePinStaterc3.Add(EPinState.SERIAL);
                    listAvailablePinStaterc3.Add(EPinState.HIGH);
                    listAvailablePinStaterc3.Add(EPinState.SELECTED);
                    listAvailablePinStaterc3.Add(EPinState.OPEN);
                    listAvailablePinStaterc3.Add(EPinState.SHORT_TO_VCC);
                    listAvailablePinStaterc3.Add(EPinState.SHORT_TO_GND);
                    pinStateAvailable.Add(EPin.PIN_RST, listAvailablePinStaterc3);

                    List<EPinState> listAvailablePinStaterc4 = new List<EPinState>();
                    listAvailablePinStaterc4.Add(EPinState.UNPOWERED);
                    listAvailablePinStaterc4.Add(EPinState.SERIAL);
                    listAvailablePinStaterc4.Add(EPinState.HIGH);
                    listAvailablePinStaterc4.Add(EPinState.SELECTED);
                    listAvailablePinStaterc4.Add(EPinState.OPEN);
                    listAvailablePinStaterc4.Add(EPinState.SHORT_TO_VCC);
                    listAvailablePinStaterc4.Add(EPinState.SHORT_TO_GND);
                    pinStateAvailable.Add(EPin.PIN_CLK, listAvailablePinStaterc4);

                    List<EPinState> listAvailablePinStaterc5 = new List<EPinState>();
                    listAvailablePinStaterc5.Add(EPinState.UNPOWERED);
                    listAvailablePinStaterc5.Add(EPinState.LOW);
                    listAvailablePinStaterc5.Add(EPinState.SERIAL);
                    listAvailablePinStaterc5.Add(EPinState.HIGH);
                    listAvailablePinStaterc5.Add(EPinState.INPUT);
                    listAvailablePinStaterc5.Add(EPinState.SELECTED);
                    listAvailablePinStaterc5.Add(EPinState.OPEN);
                    listAvailablePinStaterc5.Add(EPinState.SHORT_TO_VCC);
                    listAvailablePinStaterc5.Add(EPinState.SHORT_TO_GND);
                    pinStateAvailable.Add(EPin.PIN_AUX1, listAvailablePinStaterc5);

                    List<EPinState> listAvailablePinStaterc6 = new List<EPinState>();
                    listAvailablePinStaterc6.Add(EPinState.UNPOWERED);
                    listAvailablePinStaterc6.Add(EPinState.LOW);
                    listAvailablePinStaterc6.Add(EPinState.SERIAL);
                    listAvailablePinStaterc6.Add(EPinState.HIGH);
                    listAvailablePinStaterc6.Add(EPinState.INPUT);
                    listAvailablePinStaterc6.Add(EPinState.SELECTED);
                    listAvailablePinStaterc6.Add(EPinState.OPEN);
                    listAvailablePinStaterc6.Add(EPinState.SHORT_TO_VCC);
                    listAvailablePinStaterc6.Add(EPinState.SHORT_TO_GND);
                    pinStateAvailable.Add(EPin.PIN_VPP, listAvailablePinStaterc6);

                    List<EPinState> listAvailablePinStaterc7 = new List<EPinState>();
                    listAvailablePinStaterc7.Add(EPinState.UNPOWERED);
                    listAvailablePinStaterc7.Add(EPinState.LOW);
                    listAvailablePinStaterc7.Add(EPinState.SERIAL);
                    listAvailablePinStaterc7.Add(EPinState.HIGH);
                    listAvailablePinStaterc7.Add(EPinState.INPUT);
                    listAvailablePinStaterc7.Add(EPinState.SELECTED);
                    listAvailablePinStaterc7.Add(EPinState.OPEN);
                    listAvailablePinStaterc7.Add(EPinState.SHORT_TO_VCC);
                    listAvailablePinStaterc7.Add(EPinState.SHORT_TO_GND);
                    pinStateAvailable.Add(EPin.PIN_IO, listAvailablePinStaterc7);

                    List<EPinState> listAvailablePinStaterc8 = new List<EPinState>();
                    listAvailablePinStaterc8.Add(EPinState.UNPOWERED);
                    listAvailablePinStaterc8.Add(EPinState.LOW);
                    listAvailablePinStaterc8.Add(EPinState.SERIAL);
                    listAvailablePinStaterc8.Add(EPinState.HIGH);
                    listAvailablePinStaterc8.Add(EPinState.INPUT);
                    listAvailablePinStaterc8.Add(EPinState.SELECTED);
                    listAvailablePinStaterc8.Add(EPinState.OPEN);
                    listAvailablePinStaterc8.Add(EPinState.SHORT_TO_VCC);
                    listAvailablePinStaterc8.Add(EPinState.SHORT_TO_GND);
                    pinStateAvailable.Add(EPin.PIN_AUX2, listAvailablePinStaterc8);

                    // Assigned only after all seven entries are added; Dictionary.Add throws on a
                    // duplicate key, which would leave the field null and cause the build to run
                    // again on the next read.
                    m_pinStateAvailable = pinStateAvailable;

                }

                return m_pinStateAvailable; 
            }
        }

        /// <summary>
        /// Forwards to the Timeout property, which is not defined in this class; no range check is
        /// done here.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// Reports every spy event as available for this model: errorDescription is cleared and the
        /// result is true whatever spyEvent is.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            errorDescription = string.Empty;
            return true;
        }

        #region Private classes

        // Protocol interface
        private class CProtocolInterfaces
        {
            /// <summary>
            /// Communication objects and coupler handed in by CC2.ProtocolInterfaces; each protocol
            /// helper below takes only the subset it needs.
            /// </summary>
            private CComIso m_comIso;
            private CComConfig m_comConfig;
            private ICoupler m_coupler;

            /// <summary>
            /// Each protocol helper stays null until its property is first read, then the same
            /// instance is returned on later reads.
            /// </summary>
            private CR7816 m_R7816;
            private CR7816Ll m_R7816Ll;
            private CRUsb m_RUsb;
            private CRUsbLl m_RUsbLl;
            private CRAsynchronous m_RAsynchonous;
            private CRMisc m_RMisc;
            private CRCardDetect m_RCardDetect;

            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                m_comIso = comIso;
                m_comConfig = comConfig;
                m_coupler = coupler;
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

            public CR7816 R7816
            {
                get
                {
                    if (m_R7816 == null)
                    {
                        // The ISO 7816 helper is the only one in this group given both the ISO and
                        // the config communication objects.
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

            public CRUsb RUsb
            {
                get
                {
                    if (m_RUsb == null)
                    {
                        // The USB helpers and the asynchronous helper are built from the coupler
                        // rather than from a communication object.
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
                        // Set once, right after creation, so every caller of RUsbLl sees the reset
                        // duration as programmable on this coupler.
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

        }

        // Configuration interface
        private class CConfigInterfaces : CAbstractConfigContact
        {
            /// <summary>
            /// Fills m_coupler and m_params, fields inherited from CAbstractConfigContact, with
            /// this coupler and a CC2PhysicalParams built for it.
            /// </summary>
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_params = new CC2PhysicalParams(attachedCoupler);
            }
        }

        // Scope interface
        private class CScopeInterfaces
        {
            private CComMeasure m_comMeasure;

            private CLowFreqMeasureCurrent m_lowFreqMeasureCurrent;
            private CLowFreqMeasureVoltage m_lowFreqMeasureVoltage;

            /// <summary>
            /// Current ranges per pin: VCC gets ranges C1 to C4, every other measured pin only C3
            /// and C4.
            /// </summary>
            private ECurrentRange[] m_C1Ranges = new ECurrentRange[] { ECurrentRange.C1, ECurrentRange.C2, ECurrentRange.C3, ECurrentRange.C4 };
            private ECurrentRange[] m_C2ToC8Ranges = new ECurrentRange[] { ECurrentRange.C3, ECurrentRange.C4 };


            internal CScopeInterfaces(CComMeasure comMeasure)
            {
                m_comMeasure = comMeasure;
            }

            /// <summary>
            /// Builds the seven-pin current measurement on first read, VCC with four ranges and
            /// RST, CLK, AUX1, VPP, IO and AUX2 with two each; GND is not in the list.
            /// </summary>
            public CLowFreqMeasureCurrent MeasureCurrent
            {
                get
                {
                    if (m_lowFreqMeasureCurrent == null)
                    {


                        List<CMeasurePin> pinListCurMeasure = new List<CMeasurePin>(CURRENT_PINS_NB);
                        pinListCurMeasure.Add(new CMeasurePin(EPin.PIN_VCC, CScopeTools.CreateMultipleRange(m_C1Ranges)));
                        pinListCurMeasure.Add(new CMeasurePin(EPin.PIN_RST, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinListCurMeasure.Add(new CMeasurePin(EPin.PIN_CLK, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinListCurMeasure.Add(new CMeasurePin(EPin.PIN_AUX1, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinListCurMeasure.Add(new CMeasurePin(EPin.PIN_VPP, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinListCurMeasure.Add(new CMeasurePin(EPin.PIN_IO, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        pinListCurMeasure.Add(new CMeasurePin(EPin.PIN_AUX2, CScopeTools.CreateMultipleRange(m_C2ToC8Ranges)));
                        

                        m_lowFreqMeasureCurrent = new CLowFreqMeasureCurrent(m_comMeasure,
                                                  MIN_DELAY_MEASURE, MAX_DELAY_MEASURE,
                                                  MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT,
                                                  pinListCurMeasure, CMeasureTrigger.MeasureTriggerList);
                        // Cleared after construction, so the ICC monitor starts off whatever the
                        // constructor set it to.
                        m_lowFreqMeasureCurrent.IsIccMonitorEnable = false;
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
                        // Same seven pins as the current list but with null ranges; delay, sample
                        // and trigger settings are identical to those of the current helper.
                        List<CMeasurePin> pinListVoltMeasure = new List<CMeasurePin>(VOLTAGE_PINS_NB);
                        pinListVoltMeasure.Add(new CMeasurePin(EPin.PIN_VCC, null));
                        pinListVoltMeasure.Add(new CMeasurePin(EPin.PIN_RST, null));
                        pinListVoltMeasure.Add(new CMeasurePin(EPin.PIN_CLK, null));
                        pinListVoltMeasure.Add(new CMeasurePin(EPin.PIN_AUX1, null));
                        pinListVoltMeasure.Add(new CMeasurePin(EPin.PIN_VPP, null));
                        pinListVoltMeasure.Add(new CMeasurePin(EPin.PIN_IO, null));
                        pinListVoltMeasure.Add(new CMeasurePin(EPin.PIN_AUX2, null));

                        m_lowFreqMeasureVoltage = new CLowFreqMeasureVoltage(m_comMeasure,
                                                  MIN_DELAY_MEASURE, MAX_DELAY_MEASURE,
                                                  MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT,
                                                  pinListVoltMeasure, CMeasureTrigger.MeasureTriggerList);
                    }
                    return m_lowFreqMeasureVoltage;
                }
            }
        }

        // Test interface
        private class CTestInterfaces
        {
            /// <summary>
            /// Bounds passed to CParametricTest as force voltage min/max, force current min/max and
            /// maximum sample number, in that constructor order; both force ranges are symmetric
            /// around zero.
            /// </summary>
            private const int V_FORCE_MIN = -10000;
            private const int V_FORCE_MAX = 10000;
            private const int I_FORCE_MIN = -5000;
            private const int I_FORCE_MAX = 5000;
            private const int PARAMETRIC_SAMPLE_NUMBER_MAX = 200;

            private CComTest m_comTest;
            private CParametricTest m_paraTest;
            private COpenShortTest m_openShortTest;
            private CLeakageMeasurementTest m_leakageMeasurementTest;
            private CShmooTest m_shmoo;

            internal CTestInterfaces(CComTest comTest)
            {
                m_comTest = comTest;
            }

            /// <summary>
            /// The shmoo helper is created without the test communication object, unlike the other
            /// three helpers in this group.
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

            public CParametricTest ParametricTest
            {
                get
                {
                    if (m_paraTest == null)
                    {
                        m_paraTest = new CParametricTest(m_comTest, V_FORCE_MIN, V_FORCE_MAX,
                                                         I_FORCE_MIN, I_FORCE_MAX, PARAMETRIC_SAMPLE_NUMBER_MAX);
                    }
                    return  m_paraTest;
                }
            }

            public COpenShortTest OpenShortTest
            {
                get 
                {
                    if (m_openShortTest == null)
                    {
                        // Built with the one-argument constructor, so IsFixed on this helper
                        // reports false.
                        m_openShortTest = new COpenShortTest(m_comTest);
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
                        // The pin list is built only when the helper is first created; later reads
                        // reuse the helper and its list.
                        m_leakageMeasurementTest = new CLeakageMeasurementTest(initializeLeakageTestPinList(), m_comTest);
                    }
                    return m_leakageMeasurementTest;
                }
            }

            /// <summary>
            /// Leakage is measured on six pins; VCC, which appears in the scope and pin-state
            /// tables, is left out.
            /// </summary>
            private List<EPin> initializeLeakageTestPinList()
            {
                List<EPin> pinList = new List<EPin>();
                pinList.Add(EPin.PIN_RST);
                pinList.Add(EPin.PIN_CLK);
                pinList.Add(EPin.PIN_AUX1);
                pinList.Add(EPin.PIN_VPP);
                pinList.Add(EPin.PIN_IO);
                pinList.Add(EPin.PIN_AUX2);
                return pinList;
            }


        }

        // Connect interface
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

            /// <summary>
            /// Built from the coupler alone on first read and reused afterwards.
            /// </summary>
            public CCouplerCommon CouplerCommon
            {
                get
                {
                    if (m_couplerCommon == null)
                    {
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }
                    return m_couplerCommon;
                }
            }
        }
        #endregion

    }
}
