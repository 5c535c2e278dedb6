/*
 * Describes the C1 coupler: its name, its supported protocols (ISO 7816 and USB), its feature
 * flags, the states each pin may take and the per-pin ranges used for measurement. Five private
 * groups (protocol, config, scope, test and connect) are exposed through base-class overrides as
 * untyped objects. Each group is created on first read from one of the ComIso, ComConfig,
 * ComMeasure, ComTest or ComCouplerCommon channels, or from the coupler itself, and is then
 * reused. Each group also builds its own members lazily. Both scope measurements share one set of
 * delay, sample-period and sample-count limits taken from the constants.
 */
using System;
using System.Collections.Generic;
using MPModel.Interfaces;
using MPModel.DALDETIA;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using System.Runtime.Serialization;
using DALDETIA.Protocol;
using DALDETIA.Scope;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Test.Leakage;
using DALDETIA.Test.OpenShort;
using DALDETIA.Test.Shmoo;

namespace DALDETIA.Coupler
{
    [DataContract]
    public class CC1 : CCoupler, ICoupler, ICouplerTS, ICouplerInternal
    {
        /// <summary>
        /// These delay bounds, sample-period bounds and the maximum sample count are passed
        /// unchanged to both low-frequency measurement objects in CScopeInterfaces, and their units
        /// are whatever those classes expect.
        /// </summary>
        private const int MIN_DELAY_MEASURE   = 0;
        private const int MAX_DELAY_MEASURE   = 20000000;
        private const int MAX_SAMPLE_COUNT    = 8192;
        private const int MIN_SAMPLE_PERIOD   = 5;
        private const int MAX_SAMPLE_PERIOD   = 2560;
        /// <summary>
        /// Initial capacities of the current and voltage pin lists; each matches the seven entries
        /// added in MeasureCurrent and LowFreqMeasureVoltage.
        /// </summary>
        private const int CURRENT_PINS_NB     = 7;
        private const int VOLTAGE_PINS_NB     = 7;
        /// <summary>
        /// Returned by Name; being a public const, it can be compared against without an instance.
        /// </summary>
        public const string NAME = "C1";

        /// <summary>
        /// Interface groups, each null until its accessor below first builds it.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Built on the first read of PinStateAvailable and kept for the lifetime of the coupler.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;
        /// <summary>
        /// Only the reference is readonly; the list itself is mutable and is handed out as-is by
        /// AvailableLicenses.
        /// </summary>
        private readonly List<CLicense> m_available_licenses;
        private List<CouplerLed> _availableLeds;

        #region Constructor

        /// <summary>
        /// Hands the number, resource ID and communicator to CCoupler. The licence list starts
        /// empty and nothing else is set here, because the interface groups are created on demand.
        /// </summary>
        public CC1(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            m_available_licenses = new List<CLicense>()
            {
            };
        }

        #endregion

        #region Coupler interface accessors

        /// <summary>
        /// Builds the protocol group on first read from the ISO and config channels plus this
        /// coupler, which lets the USB readers reach the coupler directly; later reads return the
        /// same instance.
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

        /// <summary>
        /// The config group needs only the coupler, from which it derives the C1 physical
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
        /// The scope group talks to the hardware only through the measurement channel.
        /// </summary>
        internal override object ScopeInterfaces
        {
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
        /// The test group talks to the hardware only through the test channel.
        /// </summary>
        internal override Object TestInterfaces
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
        /// Passes the common channel and this coupler to the connect group.
        /// </summary>
        internal override Object ConnectInterfaces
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
        #endregion

        public override string Name
        {
            get { return NAME; }
        }

        /// <summary>
        /// Returns the same empty list on every read, so an Add by one caller is seen by every
        /// later caller.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                return m_available_licenses;
            }

        }

        /// <summary>
        /// Creates an empty list on first read through the ?? assignment, and later reads return
        /// that same instance.
        /// </summary>
        public override List<CouplerLed> AvailableLeds
        {
            get
            {
                return _availableLeds ?? (_availableLeds = new List<CouplerLed>() { });
            }
        }

        /// <summary>
        /// A new list is built on each read, so a caller that changes it does not affect anyone
        /// else.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                return new List<EProtocols>()
                {
                    EProtocols.Iso7816,
                    EProtocols.Usb
                };
            }
        }

        /// <summary>
        /// Fixed capability flags: the authentication check and the script and test plugins are on,
        /// and the simulator plugin is off.
        /// </summary>
        public bool MustCheckAuth
        {
            get { return true; }
        }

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
        /// Maps each of seven pins to the states it may be driven to. Vcc, Rst and Clk allow seven
        /// states each. Vcc has HIGH but not ACTIVE_5V, Rst and Clk have ACTIVE_5V but not HIGH,
        /// and none of these three has ACTIVE_IO_5V. Vpp, Io, C6 and C7 allow all nine states. The
        /// dictionary and its lists are built once and the same objects are returned afterwards, so
        /// a caller that edits them changes what later callers see.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                if (this.m_pinStateAvailable == null)
                {
                    this.m_pinStateAvailable =
                        new Dictionary<EPin, List<EPinState>>()
                        {
                            {
                                EPin.Vcc, new List<EPinState>()
                                {
                                    EPinState.LOW,
                                    EPinState.HIGH,
                                    EPinState.ACTIVE_IO_VCC,
                                    EPinState.ACTIVE_IO_VPP,
                                    EPinState.ACTIVE_IO_DRIVE,
                                    EPinState.INACTIVE_PWM,
                                    EPinState.ACTIVE_PWM
                                }
                            },
                            {
                                EPin.Rst, new List<EPinState>()
                                {
                                    EPinState.LOW,
                                    EPinState.ACTIVE_5V,
                                    EPinState.ACTIVE_IO_VCC,
                                    EPinState.ACTIVE_IO_VPP,
                                    EPinState.ACTIVE_IO_DRIVE,
                                    EPinState.INACTIVE_PWM,
                                    EPinState.ACTIVE_PWM
                                }
                            },
                            {
                                EPin.Clk, new List<EPinState>()
                                {
                                    EPinState.LOW,
                                    EPinState.ACTIVE_5V,
                                    EPinState.ACTIVE_IO_VCC,
                                    EPinState.ACTIVE_IO_VPP,
                                    EPinState.ACTIVE_IO_DRIVE,
                                    EPinState.INACTIVE_PWM,
                                    EPinState.ACTIVE_PWM
                                }
                            },
                            {
                                EPin.Vpp, new List<EPinState>()
                                {
                                    EPinState.LOW,
                                    EPinState.HIGH,
                                    EPinState.ACTIVE_5V,
                                    EPinState.ACTIVE_IO_VCC,
                                    EPinState.ACTIVE_IO_5V,
                                    EPinState.ACTIVE_IO_VPP,
                                    EPinState.ACTIVE_IO_DRIVE,
                                    EPinState.INACTIVE_PWM,
                                    EPinState.ACTIVE_PWM
                                }
                            },
                            {
                                EPin.Io, new List<EPinState>()
                                {
                                    EPinState.LOW,
                                    EPinState.HIGH,
                                    EPinState.ACTIVE_5V,
                                    EPinState.ACTIVE_IO_VCC,
                                    EPinState.ACTIVE_IO_5V,
                                    EPinState.ACTIVE_IO_VPP,
                                    EPinState.ACTIVE_IO_DRIVE,
                                    EPinState.INACTIVE_PWM,
                                    EPinState.ACTIVE_PWM
                                }
                            },
                            {
                                EPin.C6, new List<EPinState>()
                                {
                                    EPinState.LOW,
                                    EPinState.HIGH,
                                    EPinState.ACTIVE_5V,
                                    EPinState.ACTIVE_IO_VCC,
                                    EPinState.ACTIVE_IO_5V,
                                    EPinState.ACTIVE_IO_VPP,
                                    EPinState.ACTIVE_IO_DRIVE,
                                    EPinState.INACTIVE_PWM,
                                    EPinState.ACTIVE_PWM
                                }
                            },
                            {
                                EPin.C7, new List<EPinState>()
                                {
                                    EPinState.LOW,
                                    EPinState.HIGH,
                                    EPinState.ACTIVE_5V,
                                    EPinState.ACTIVE_IO_VCC,
                                    EPinState.ACTIVE_IO_5V,
                                    EPinState.ACTIVE_IO_VPP,
                                    EPinState.ACTIVE_IO_DRIVE,
                                    EPinState.INACTIVE_PWM,
                                    EPinState.ACTIVE_PWM
                                }
                            }
                        };
                }
                return this.m_pinStateAvailable;
            }
        }

        #region Misc interface

        /// <summary>
        /// Explicit ICoupler implementation, reachable only through an ICoupler reference; it
        /// stores the value in the inherited Timeout property without any range check here.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            this.Timeout = timeout;
        }

        #endregion

        /// <summary>
        /// Clears errorDescription and reports every spy event as available, whatever value is
        /// passed.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            errorDescription = string.Empty;
            return true;
        }

        #region inner classes

        /// <summary>
        /// Holds the protocol readers, each created on first read and then reused. R7816 uses both
        /// the ISO and config channels, R7816Ll and RCardDetect use only the ISO channel, and RMisc
        /// uses the config channel. The two USB readers take the coupler instead of a channel.
        /// </summary>
        private class CProtocolInterfaces
        {
            private CComIso m_comIso;
            private CComConfig m_comConfig;
            private ICoupler m_coupler;
            private CR7816 m_R7816;
            private CR7816Ll m_R7816Ll;
            private CRUsb m_RUsb;
            private CRUsbLl m_RUsbLl;
            private CRCardDetect m_RCardDetect = null;
            private CRMisc m_RMisc = null;

            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                this.m_comIso = comIso;
                this.m_comConfig = comConfig;
                m_coupler = coupler;
            }

            public CR7816 R7816
            {
                get
                {
                    if (m_R7816 == null)
                    {
                        m_R7816 = new CR7816(this.m_comIso, this.m_comConfig);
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
                        m_R7816Ll = new CR7816Ll(this.m_comIso);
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
                        m_RUsbLl = new CRUsbLl(this.m_coupler);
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
                        m_RCardDetect = new CRCardDetect(this.m_comIso);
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
                        m_RMisc = new CRMisc(this.m_comConfig);
                    }
                    return m_RMisc;
                }
            }
        }

        /// <summary>
        /// List all accessible interfaces which manager the pin configuration.
        /// </summary>
        private class CConfigInterfaces : CAbstractConfigContact
        {
            /// <summary>
            /// Fills both base fields, so every pin property of CAbstractConfigContact is usable as
            /// soon as construction returns.
            /// </summary>
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_params = new CC1PhysicalParams(attachedCoupler);
            }
        }

        private class CScopeInterfaces
        {
            private CComMeasure m_comMeasure;
            private CLowFreqMeasureCurrent m_lowFreqMeasureCurrent;
            private CLowFreqMeasureVoltage m_lowFreqMeasureVoltage;

            /// <summary>
            /// The full four-range set, from nanoamp to amp, is used only for the first current
            /// pin; every other current pin gets only the milliamp and amp ranges.
            /// </summary>
            private ECurrentRange[] m_C1Ranges = new ECurrentRange[] { ECurrentRange.IccCurrentNanoAmpRange, ECurrentRange.IccCurrentMicroAmpRange, ECurrentRange.IccCurrentMilliAmpRange, ECurrentRange.IccCurrentAmpRange };
            private ECurrentRange[] m_C1ToC8Ranges = new ECurrentRange[] { ECurrentRange.IccCurrentMilliAmpRange, ECurrentRange.IccCurrentAmpRange };

            internal CScopeInterfaces(CComMeasure comMeasure)
            {
                m_comMeasure = comMeasure;
            }

            public CLowFreqMeasureCurrent MeasureCurrent
            {
                get 
                {
                    if (m_lowFreqMeasureCurrent == null)
                    {
                        // Pins are added in a fixed order with one range set each: the first Vcc
                        // entry takes the four-range set and the other six entries take the
                        // two-range set.
                        List<CMeasurePin> measurePins = new List<CMeasurePin>(CURRENT_PINS_NB);
                        measurePins.Add(new CMeasurePin(EPin.Vcc, CScopeTools.CreateMultipleRange(m_C1Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.Vcc, CScopeTools.CreateMultipleRange(m_C1ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.Clk, CScopeTools.CreateMultipleRange(m_C1ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.Vpp, CScopeTools.CreateMultipleRange(m_C1ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.Io, CScopeTools.CreateMultipleRange(m_C1ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.C6, CScopeTools.CreateMultipleRange(m_C1ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.C7, CScopeTools.CreateMultipleRange(m_C1ToC8Ranges)));
                        m_lowFreqMeasureCurrent = new CLowFreqMeasureCurrent(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE, MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, measurePins, CMeasureTrigger.MeasureTriggerList);
                        // The Icc monitor is switched off right after creation. Because this runs
                        // only once, a later change made by a caller is kept.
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
                        // Uses the same pin order as MeasureCurrent, but with no ranges, and the
                        // same delay and sample limits.
                        List<CMeasurePin> measurePins = new List<CMeasurePin>(VOLTAGE_PINS_NB);
                        measurePins.Add(new CMeasurePin(EPin.Vcc, null)); // no range for Vcc pin
                        measurePins.Add(new CMeasurePin(EPin.Vcc, null));
                        measurePins.Add(new CMeasurePin(EPin.Clk, null));
                        measurePins.Add(new CMeasurePin(EPin.Vpp, null));
                        measurePins.Add(new CMeasurePin(EPin.Io, null));
                        measurePins.Add(new CMeasurePin(EPin.C6, null));
                        measurePins.Add(new CMeasurePin(EPin.C7, null));
                        m_lowFreqMeasureVoltage = new CLowFreqMeasureVoltage(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE, MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, measurePins, CMeasureTrigger.MeasureTriggerList);
                    }
                    return m_lowFreqMeasureVoltage;
                }
            }
        }

        private class CTestInterfaces
        {
            /// <summary>
            /// Force limits and the maximum sample count handed to CParametricTest when it is first
            /// created; their units are the ones that class expects.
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
            /// Unlike the other tests, the shmoo test is built without the test channel.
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
                        m_paraTest = new CParametricTest(m_comTest, V_FORCE_MIN, V_FORCE_MAX, I_FORCE_MIN, I_FORCE_MAX,
                            PARAMETRIC_SAMPLE_NUMBER_MAX);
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
                        m_openShortTest = new COpenShortTest(m_comTest);
                    }
                    return m_openShortTest;
                }
            }

            /// <summary>
            /// Built once from the pin list returned below and the test channel.
            /// </summary>
            public CLeakageMeasurementTest LeakageMeasurementTest
            {
                get
                {
                    if (m_leakageMeasurementTest == null)
                    {
                        m_leakageMeasurementTest = new CLeakageMeasurementTest(this.initializeLeakageTestPinList(),
                            this.m_comTest);
                    }
                    return m_leakageMeasurementTest;
                }
            }

            /// <summary>
            /// Returns six pins with Vcc left out. A new list is created on each call, though the
            /// method runs only when the leakage test is first built.
            /// </summary>
            private List<EPin> initializeLeakageTestPinList()
            {
                return new List<EPin>()
                {
                    EPin.Rst,
                    EPin.Clk,
                    EPin.Vpp,
                    EPin.Io,
                    EPin.C6,
                    EPin.C7,
                };
            }
        }

        /// <summary>
        /// Holds the coupler-common object, which is built from the coupler on first read and then
        /// reused.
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
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }
                    return m_couplerCommon;
                }
            }
        }
        #endregion
    }
}
