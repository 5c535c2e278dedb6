/*
 * Describes the C3 contact coupler in two parts: fixed capability data (protocols, per-pin states,
 * measurement and forcing limits), and groups of interface objects built from the base class's
 * communication channels (ComIso, ComConfig, ComMeasure, ComTest, ComCouplerCommon). Each group
 * property builds its object on the first read and caches it in a field, so every later read
 * returns that same instance. The nested groups use the same pattern for their own members. A
 * caller therefore reaches a protocol, scope or test object through two lazy steps: group first,
 * then member. No object is built until something asks for it.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading;
using DALDETIA.Connect;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Scope;
using DALDETIA.Simulator;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Test.Leakage;
using DALDETIA.Test.OpenShort;
using DALDETIA.Test.Shmoo;

#endregion

namespace DALDETIA.Coupler
{
    /// <summary>
    ///     Derivation of CouplerType for the C3 implementation
    /// </summary>
    public class CC3 : CouplerContact, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        #region Public Fields

        /// <summary>
        ///     The device name
        /// </summary>
        public const String NAME = "C3";

        #endregion

        #region Variables & properties

        /// <summary>
        /// Limits shared by the current and voltage low-frequency measure objects in
        /// CScopeInterfaces. Delay runs from 0 to 20000000, sample period from 5 to 2560, and a
        /// capture holds at most 8192 samples. Units are decided by the receiving classes, not
        /// here.
        /// </summary>
        private const int MinDelayMeasure = 0x00;
        private const int MaxDelayMeasure = 20000000;
        private const int MaxSampleCount = 8192;
        private const int MinSamplePeriod = 5;
        private const int MaxSamplePeriod = 2560;
        /// <summary>
        /// Initial capacities for the measure pin lists. Each equals the seven pins actually added
        /// (C1 to C4, C6 to C8); C5 is never listed.
        /// </summary>
        private const int CurrentPinsNb = 7;
        private const int VoltagePinsNb = 7;
        /// <summary>
        /// Sample limit passed only to the SWP current measure object, which takes no delay or
        /// period limits.
        /// </summary>
        private const int MaxSampleSWP = 255;

        /// <summary>
        /// Both lists are created empty in the constructor. Nothing in this class adds to them, so
        /// their getters return empty lists unless other code fills them.
        /// </summary>
        private List<CLicense> _availableLicenses;
        private List<CouplerLed> _availableLeds;
        private CConfigInterfaces _configInterfaces;
        private CConnectInterfaces _connectInterfaces;

        
        /// <summary>
        /// Null until the first read of PinStateAvailable, which fills it once.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> _pinStateAvailable;
        /// <summary>
        /// Each interface group stays null until its property is first read; after that the same
        /// instance is reused for the coupler's lifetime.
        /// </summary>
        private CProtocolInterfaces _protocolInterfaces;
        private CScopeInterfaces _scopeInterfaces;
        private CTestInterfaces _testInterfaces;

        #endregion

        #region Constructor

        /// <summary>
        /// Hands the number, resource ID and communicator to the base class and creates only the
        /// empty license and LED lists. Every interface group is deferred to its property.
        /// </summary>
        public CC3(byte couplerNumber, int resourceID, MPModel.Interfaces.ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            _availableLicenses = new List<CLicense>() ;
            _availableLeds = new List<CouplerLed>() ;

          

        }
        #endregion

        #region Interfaces Configuration

        /// <summary>
        /// Exposed as object, so callers need the concrete nested type to use its members. The
        /// first read captures the ComIso and ComConfig instances current at that moment, plus this
        /// coupler.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                // The ?? assignment builds the group only when the field is null. A channel object
                // replaced in the base class after this point is not seen by the cached group.
                return _protocolInterfaces ?? (_protocolInterfaces = new CProtocolInterfaces(ComIso, ComConfig, this));
            }
        }

        internal override object ConfigInterfaces
        {
            get
            {
                // The configuration group gets this coupler; its physical parameters are built
                // from it.
                return _configInterfaces ?? (_configInterfaces = new CConfigInterfaces(this));
            }
        }

        internal override object ScopeInterfaces
        {
            get
            {
                // The scope group receives the ComMeasure channel, and this coupler, which it
                // stores but does not use in the shown code.
                return _scopeInterfaces ?? (_scopeInterfaces = new CScopeInterfaces(ComMeasure, this));
            }
        }

        internal override object TestInterfaces
        {
            get
            {
                // The test group needs only the ComTest channel; each test object is built from it
                // on demand.
                return _testInterfaces ?? (_testInterfaces = new CTestInterfaces(ComTest));
            }
        }

        internal override object ConnectInterfaces
        {
            get
            {
                // The connect group keeps only the coupler reference and builds its CCouplerCommon
                // from it.
                return _connectInterfaces ?? (_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this));
            }
        }


        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                // Re-creates an empty list if the field was ever set to null, so callers never
                // receive null.
                return _availableLicenses ?? (_availableLicenses = new List<CLicense>());
            }
        }

        /// <summary>
        ///     Retruns the available Leds for coupler type C3
        /// </summary>
        public override List<CouplerLed> AvailableLeds
        {
            get
            {
                // Same null guard as AvailableLicenses: an empty list is recreated rather than
                // returning null.
                return _availableLeds ?? (_availableLeds = new List<CouplerLed>());
            }
        }

        #endregion


        #region Public Properties

        /// <summary>
        ///     The coupler name
        /// </summary>
        public override String Name
        {
            get
            {
                return NAME;
            }
        }

        /// <summary>
        ///     The list of protocols supported by the coupler
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                // Builds a new list on every read, so a caller that edits the returned list does
                // not change what later reads return.
                var lp = new List<EProtocols>() { EProtocols.Iso7816, EProtocols.Swp, EProtocols.Usb };
                return lp;
            }
        }

        /// <summary>
        ///     The list of PIN states supported by the coupler
        /// </summary>
        /// <value>The state available for pin.</value>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                // Built once and then shared, so changes a caller makes to the dictionary or its
                // lists stay visible to every later reader. C5 has no entry, so reading EPin.C5
                // through the indexer throws KeyNotFoundException. TryGetValue or ContainsKey
                // avoids that.
                if (_pinStateAvailable == null)
                {
                    _pinStateAvailable = new Dictionary<EPin, List<EPinState>>();

                    // C1 offers Current but not FreqSource or Pwm. Its seven states differ from
                    // C2's only in Current standing where FreqSource is.
                    var l0 = new List<EPinState>()
                                 {
                                     EPinState.Closed, EPinState.Current, EPinState.Floated, EPinState.PulledDown,
                                     EPinState.Powered, EPinState.Supplied, EPinState.Voltage
                                 };

                    _pinStateAvailable.Add(EPin.C1, l0);
                    // l0 is pointed at a new list before each Add, so no two pins share a list
                    // instance. Editing one pin's states leaves the others unchanged.
                    l0 = new List<EPinState>()
                             {
                                 EPinState.Closed, EPinState.FreqSource, EPinState.Floated, EPinState.PulledDown,
                                 EPinState.Powered, EPinState.Supplied, EPinState.Voltage
                             };
                    _pinStateAvailable.Add(EPin.C2, l0);
                    l0 = new List<EPinState>()
                             {
                                 EPinState.Closed, EPinState.FreqSource, EPinState.Floated, EPinState.PulledDown,
                                 EPinState.Powered, EPinState.Supplied, EPinState.Voltage
                             };
                    _pinStateAvailable.Add(EPin.C3, l0);
                    // C4, C7 and C8 have the widest set, nine states, adding Current and Pwm to
                    // the FreqSource set of C2, C3 and C6.
                    l0 = new List<EPinState>()
                             {
                                 EPinState.Closed, EPinState.Current, EPinState.FreqSource, EPinState.Floated,
                                 EPinState.Pwm, EPinState.PulledDown, EPinState.Powered, EPinState.Supplied,
                                 EPinState.Voltage
                             };
                    _pinStateAvailable.Add(EPin.C4, l0);
                    l0 = new List<EPinState>()
                             {
                                 EPinState.Closed, EPinState.FreqSource, EPinState.Floated, EPinState.PulledDown,
                                 EPinState.Powered, EPinState.Supplied, EPinState.Voltage
                             };
                    _pinStateAvailable.Add(EPin.C6, l0);
                    l0 = new List<EPinState>()
                             {
                                 EPinState.Closed, EPinState.Current, EPinState.FreqSource, EPinState.Floated,
                                 EPinState.Pwm, EPinState.PulledDown, EPinState.Powered, EPinState.Supplied,
                                 EPinState.Voltage
                             };
                    _pinStateAvailable.Add(EPin.C7, l0);
                    l0 = new List<EPinState>()
                             {
                                 EPinState.Closed, EPinState.Current, EPinState.FreqSource, EPinState.Floated,
                                 EPinState.Pwm, EPinState.PulledDown, EPinState.Powered, EPinState.Supplied,
                                 EPinState.Voltage
                             };
                    _pinStateAvailable.Add(EPin.C8, l0);
                }
                return _pinStateAvailable;
            }
        }

        /// <summary>
        ///     Indicates whether access rights must be checked.
        /// </summary>
        public bool MustCheckAuth
        {
            get
            {
                // Always true for this coupler, so access rights are always checked.
                return true;
            }
        }

        /// <summary>
        ///     Check wether the Plug-In Script is enable or not
        /// </summary>
        public bool IsPluginScriptEnable
        {
            get
            {
                // Script plug-ins are always enabled for this coupler type.
                return true;
            }
        }

        /// <summary>
        ///     Check wether the Plug-In Test is enable or not for hardware couplers
        /// </summary>
        public bool IsPluginTestEnable
        {
            get
            {
                // Test plug-ins are always enabled for this coupler.
                return true;
            }
        }

        /// <summary>
        ///     Check wether the Plug-In Simulator is enable or not for simulator couplers
        /// </summary>
        public bool IsPluginSimulatorEnable
        {
            get
            {
                // Always false: per its summary, this flag is for simulator couplers, and C3
                // answers as hardware.
                return false;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        ///     Test if spy event is supported
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            // Clears any earlier text and reports every spy event as available, whatever the
            // argument.
            errorDescription = string.Empty;

            return true;
        }

        /// <summary>
        ///     Set Timeout for coupler commands
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            // Explicit interface implementation, so it is reachable only through an ICoupler
            // reference. It writes the Timeout property of the base class.
            Timeout = timeout;
        }



        #endregion Public Methods

        #region Nested type: CConfigInterfaces

        /// <summary>
        /// Fills the base class's m_coupler and m_params fields. Its parameters come from
        /// CC3PhysicalParams built for the same coupler.
        /// </summary>
        private class CConfigInterfaces : CAbstractConfigContact
        {
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                // Stores the coupler the configuration applies to.
                m_coupler = attachedCoupler;
                m_params = new CC3PhysicalParams(attachedCoupler);
            }
        }

        #endregion

 
        #region Nested type: CProtocolInterfaces

        /// <summary>
        /// Holds one lazily built object per protocol layer. The ISO 7816 layers, card detection
        /// and misc use the raw channels. LLC, SWP, USB and asynchronous layers are built from the
        /// coupler itself.
        /// </summary>
        private class CProtocolInterfaces
        {
            #region Variables & properties

            private readonly CComConfig _comConfig;
            private readonly CComIso _comIso;

            private readonly ICoupler _coupler;
            private CR7816 _r7816;
            private CR7816Ll _r7816Ll;
            private CRAsynchronous _rAsynchonous;
            private CRCardDetect _rCardDetect;
            private CRLlc _rLlc;
            private CRMisc _rMisc;
            private CRSwp _rSwp;
            private CRUsb _rUsb;

            private CRUsbLl _rUsbLl;

            #endregion

            #region Constructors and Destructors

            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                _comIso = comIso;
                _comConfig = comConfig;

                _coupler = coupler;
            }

            #endregion Constructors and Destructors

            #region Public Properties

            public CR7816 R7816
            {
                get
                {
                    // Needs both channels: ISO traffic plus configuration.
                    return _r7816 ?? (_r7816 = new CR7816(_comIso, _comConfig));
                }
            }

            /// <summary>
            ///     Gets the R7816 LL.
            /// </summary>
            /// <value>The R7816 LL.</value>
            public CR7816Ll R7816Ll
            {
                get
                {
                    // The low-level ISO 7816 layer needs only the ISO channel.
                    return _r7816Ll ?? (_r7816Ll = new CR7816Ll(_comIso));
                }
            }

            public CRLlc RLlc
            {
                get
                {
                    // LLC, like SWP and USB below, is built from the coupler rather than a single
                    // channel.
                    return _rLlc ?? (_rLlc = new CRLlc(_coupler));
                }
            }

            public CRSwp RSwp
            {
                get
                {
                    return _rSwp ?? (_rSwp = new CRSwp(_coupler));
                }
            }

            public CRUsb RUsb
            {
                get
                {
                    return _rUsb ?? (_rUsb = new CRUsb(_coupler));
                }
            }

            public CRUsbLl RUsbLl
            {
                get
                {
                    // Only this protocol object has a property set at creation: reset duration is
                    // marked programmable before the instance is cached.
                    return _rUsbLl ?? (_rUsbLl = new CRUsbLl(_coupler) { IsResetDurationProgrammable = true });
                }
            }

            public CRCardDetect RCardDetect
            {
                get
                {
                    // Card detection runs over the ISO channel, not the configuration channel.
                    return _rCardDetect ?? (_rCardDetect = new CRCardDetect(_comIso));
                }
            }

            public CRAsynchronous RAsynchronous
            {
                get
                {
                    return _rAsynchonous ?? (_rAsynchonous = new CRAsynchronous(_coupler));
                }
            }

            public CRMisc RMisc
            {
                get
                {
                    // Misc operations are built on the configuration channel alone.
                    return _rMisc ?? (_rMisc = new CRMisc(_comConfig));
                }
            }

            #endregion Public Properties
        }

        #endregion

        #region Nested type: CScopeInterfaces

        /// <summary>
        /// Exposes current, voltage and SWP current measurement objects configured with this
        /// coupler's pin set and the limits declared at class level.
        /// </summary>
        private class CScopeInterfaces
        {
            #region Constructors and Destructors

            #region Variables & properties

            /// <summary>
            /// C1 accepts four current ranges, CurrentRange100Ua through CurrentRange100Ma. Every
            /// other measurable pin accepts only CurrentRange10Ma and CurrentRange100Ma.
            /// </summary>
            private readonly ECurrentRange[] _c1Ranges;

            private readonly ECurrentRange[] _c2ToC8Ranges;

            private readonly CComMeasure _comMeasure;
            private readonly ICoupler _coupler;

            private CLowFreqMeasureCurrent _lowFreqMeasureCurrent;
            private CLowFreqMeasureSwpCurrent _lowFreqMeasureSwpCurrent;
            private CLowFreqMeasureVoltage _lowFreqMeasureVoltage;

            #endregion

            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler coupler)
            {
                _comMeasure = comMeasure;

                _coupler = coupler;

                // Arrays are built once per scope group and shared by each pin that uses them when
                // the range objects are created.
                _c1Ranges = new [] {ECurrentRange.CurrentRange100Ua, ECurrentRange.CurrentRange1Ma, 
                                        ECurrentRange.CurrentRange10Ma, ECurrentRange.CurrentRange100Ma};

                _c2ToC8Ranges = new[] { ECurrentRange.CurrentRange10Ma, ECurrentRange.CurrentRange100Ma };
            }
            #endregion Constructors and Destructors

            #region Public Properties

            public CLowFreqMeasureCurrent MeasureCurrent
            {
                get
                {
                    // The pin list is built in order C1 to C8 without C5, with C1 receiving its
                    // wider range set and the other six pins the two-range set.
                    if (_lowFreqMeasureCurrent == null)
                    {
                        var measurePins = new List<CMeasurePin>(CurrentPinsNb);
                        measurePins.Add(new CMeasurePin(EPin.C1, CScopeTools.CreateMultipleRange(_c1Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.C2, CScopeTools.CreateMultipleRange(_c2ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.C3, CScopeTools.CreateMultipleRange(_c2ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.C4, CScopeTools.CreateMultipleRange(_c2ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.C6, CScopeTools.CreateMultipleRange(_c2ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.C7, CScopeTools.CreateMultipleRange(_c2ToC8Ranges)));
                        measurePins.Add(new CMeasurePin(EPin.C8, CScopeTools.CreateMultipleRange(_c2ToC8Ranges)));

                        // Arguments go in order: channel, delay min and max, sample period min and
                        // max, sample count max, pins, then the shared trigger list.
                        _lowFreqMeasureCurrent = new CLowFreqMeasureCurrent(_comMeasure
                                                                            , MinDelayMeasure, MaxDelayMeasure,
                                                                            MinSamplePeriod, MaxSamplePeriod,
                                                                            MaxSampleCount,
                                                                            measurePins, CMeasureTrigger.MeasureTriggerList);
                        // The Icc monitor is turned off right after construction, before the
                        // object is cached and handed to any caller.
                        _lowFreqMeasureCurrent.IsIccMonitorEnable = false;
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
                        var measurePins = new List<CMeasurePin>(VoltagePinsNb);
                        // Voltage pins get null instead of a range object, since no current range
                        // applies. The pin list matches the current measure list.
                        measurePins.Add(new CMeasurePin(EPin.C1, null));
                        measurePins.Add(new CMeasurePin(EPin.C2, null));
                        measurePins.Add(new CMeasurePin(EPin.C3, null));
                        measurePins.Add(new CMeasurePin(EPin.C4, null));
                        measurePins.Add(new CMeasurePin(EPin.C6, null));
                        measurePins.Add(new CMeasurePin(EPin.C7, null));
                        measurePins.Add(new CMeasurePin(EPin.C8, null));

                        // Uses the same delay, period and sample limits and the same trigger list
                        // as the current measure.
                        _lowFreqMeasureVoltage = new CLowFreqMeasureVoltage(_comMeasure
                                                                            , MinDelayMeasure, MaxDelayMeasure,
                                                                            MinSamplePeriod, MaxSamplePeriod,
                                                                            MaxSampleCount,
                                                                            measurePins, CMeasureTrigger.MeasureTriggerList);
                    }
                    return _lowFreqMeasureVoltage;
                }
            }

            public CLowFreqMeasureSwpCurrent LowFreqMeasureSwpCurrent
            {
                get
                {
                    // SWP current measurement takes only the channel and the 255-sample limit.
                    return _lowFreqMeasureSwpCurrent ?? (_lowFreqMeasureSwpCurrent = new CLowFreqMeasureSwpCurrent(_comMeasure, MaxSampleSWP));
                }
            }

            #endregion Public Properties
        }

        #endregion

        #region Nested type: CSimulatorInterfaces

        private class CSimulatorInterfaces
        {
            #region Constructors and Destructors

            public CSimulatorInterfaces()
            {
            }

            #endregion Constructors and Destructors
        }

        #endregion


        #region Nested type: CConnectInterfaces

        private class CConnectInterfaces
        {
            #region Variables & properties

            /// <summary>
            /// Kept so CCouplerCommon can be built from the coupler on first access.
            /// </summary>
            private readonly ICoupler _coupler;
            private CCouplerCommon _couplerCommon;

            #endregion

            #region Constructors and Destructors

            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                _coupler = icoupler;
            }
            #endregion

            #region Public Properties

            public CCouplerCommon CouplerCommon
            {
                get
                {
                    // Built on the first read from the stored coupler and reused afterward.
                    return _couplerCommon ?? (_couplerCommon = new CCouplerCommon(_coupler));
                }
            }

            #endregion
        }

        #endregion


        #region Nested type: CTestInterfaces

        /// <summary>
        /// Exposes shmoo, parametric, open/short and leakage tests, all but shmoo driven through
        /// the ComTest channel.
        /// </summary>
        private class CTestInterfaces
        {
            #region Params

            /// <summary>
            /// Parametric forcing limits: voltage from -10000 to +10000, current from -5000 to
            /// +5000, and at most 200 samples. They are passed to CParametricTest in that order.
            /// </summary>
            private const int VForceMin = -10000;
            private const int VForceMax = +10000;
            private const int ForceMin = -5000;
            private const int IForceMax = +5000;
            private const int ParametricSampleNumberMax = 200;

            #endregion

            #region Variables & properties

            private readonly CComTest _comTest;
            private CLeakageMeasurementTest _leakageMeasurementTest;
            private COpenShortTest _openShortTest;
            private CParametricTest _paraTest;
            private CShmooTest _shmoo;

            #endregion

            #region Constructors and Destructors

            internal CTestInterfaces(CComTest comTest)
            {
                _comTest = comTest;
            }
            #endregion

            #region Public Properties

            public CShmooTest Shmoo
            {
                get
                {
                    // The shmoo test is built with no channel argument, unlike the other tests.
                    return _shmoo ?? (_shmoo = new CShmooTest());
                }
            }

            public CParametricTest ParametricTest
            {
                get
                {
                    // Limits are fixed at creation; changing the constants affects only groups
                    // created afterward.
                    return _paraTest ?? (_paraTest = new CParametricTest(_comTest, VForceMin, VForceMax,
                                                                         ForceMin, IForceMax,
                                                                         ParametricSampleNumberMax));
                }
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
                get
                {
                    // The pin list is built once, when the leakage test is first created, and then
                    // held by that test.
                    return _leakageMeasurementTest ?? (_leakageMeasurementTest = new CLeakageMeasurementTest(initializeLeakageTestPinList(), _comTest));
                }
            }

            /// <summary>
            ///     Initialize pin available for leakage measurement
            /// </summary>
            private List<EPin> initializeLeakageTestPinList()
            {
                // Leakage can be measured on six pins: C1 and C5 are excluded, unlike the measure
                // lists, which include C1. A new list is returned on each call, but caching means
                // only one call takes effect.
                var finitePinList = new List<EPin>() { EPin.C2, EPin.C3, EPin.C4, EPin.C6, EPin.C7, EPin.C8 };
                return finitePinList;
            }

            #endregion
        }

        #endregion
    }
}
