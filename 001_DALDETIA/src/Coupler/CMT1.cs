/*
 * Represents one coupler model that drives both contactless and contact smart-card traffic, and
 * reports what it can do. Callers reach its features through five helper groups: protocol,
 * configuration, scope, test and connect. Each group is created on first access and then cached
 * for the life of the coupler. Each group receives communication channels inherited from the base
 * class, such as ComIso, ComConfig and ComTest, and passes them on to its own members, which are
 * also built on first use. The remaining members return fixed capability answers, a fixed
 * pin-state table, and a resonance-frequency range that is registered when PrepareCoupler runs.
 */
using System.Collections.Generic;
using MPModel.Interfaces;
using MPModel.DALDETIA;
using DALDETIA.Accessories;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.Coupler.PhysicalParams;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RFeliCa;
using DALDETIA.Protocol.RMifare;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Test.Shmoo;

namespace DALDETIA.Coupler
{
    public class CMT1 : CouplerContactless, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerContactless
    {
        /// <summary>
        /// Value returned by Name; a constant, so it is compiled into any assembly that reads it.
        /// </summary>
        public const string NAME = "MT1";  

        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Stays null until PinStateAvailable is first read, which fills it and keeps it.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;
        /// <summary>
        /// Readonly and created empty in the constructor, and nothing in this class adds to it.
        /// AvailableLicenses returns this same instance, so anything a caller adds stays in it.
        /// </summary>
        private readonly List<CLicense> m_available_licenses;

        /// <summary>
        /// Not readonly, so AvailableLeds re-creates it if it has been set to null.
        /// </summary>
        private List<CouplerLed> _availableLeds;

        #region Constructor

        /// <summary>
        /// Only the two lists are built here. The helper groups wait until their first read, so the
        /// base channels such as ComIso are not used during construction.
        /// </summary>
        public CMT1(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            this.m_available_licenses = new List<CLicense>();
            _availableLeds = new List<CouplerLed>();
        }

        #endregion

        /// <summary>
        /// On the first read, the current ComIso and ComConfig references are stored in the group.
        /// If the base class later swaps a channel, the cached group keeps the old one. Later reads
        /// return the same instance.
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
                    // The configuration group builds its contactless and contact parameter objects
                    // in its own constructor, so they are created on this first read.
                    m_configInterfaces = new CConfigInterfaces(this);
                }
                return m_configInterfaces;
            }
        }

        internal override object ScopeInterfaces
        {
            get
            {
                if (m_scopeInterfaces == null)
                {
                    // The scope group has no members, so this always returns an empty placeholder
                    // object.
                    m_scopeInterfaces = new CScopeInterfaces();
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
                    // The test group holds ComTest and ComConfig and builds its individual tests
                    // only when they are read.
                    m_testInterfaces = new CTestInterfaces(ComTest, ComConfig);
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
                    // Hands over ComCouplerCommon together with this coupler.
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                }
                return m_connectInterfaces;
            }
        }

        /// <summary>
        /// Returns the shared list itself, not a copy.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses; }
        }

        public override List<CouplerLed> AvailableLeds
        {
            // Re-creates an empty list and keeps it if the field was nulled, so callers never
            // receive null.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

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
                // A new list is built on every read, so changing the returned list has no effect
                // on later reads. It names three protocols: two contactless and one contact.
                return new List<EProtocols>() { EProtocols.Iso14443,EProtocols.Iso15693, EProtocols.Iso7816 };
            }
        }
        
        /// <summary>
        /// The table is built once and then shared, so changes to the returned dictionary or to its
        /// lists persist. It has seven keys, C1 to C8 without C5. Looking up C5 with the dictionary
        /// indexer throws KeyNotFoundException.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                if (m_pinStateAvailable == null)
                {
                    m_pinStateAvailable = new Dictionary<EPin, List<EPinState>>();

                    // C1 allows Low, where C2, C3, C4, C6 and C8 allow VccLow in its place.
                    List<EPinState> pinState = new List<EPinState>();
                    pinState.Add(EPinState.High);
                    pinState.Add(EPinState.Low);
                    pinState.Add(EPinState.Floating);
                    m_pinStateAvailable.Add(EPin.C1, pinState);

                    // The same variable is pointed at a fresh list before each pin. Reusing one
                    // list would give every pin the same shared states.
                    pinState = new List<EPinState>();
                    pinState.Add(EPinState.High);
                    pinState.Add(EPinState.VccLow);
                    pinState.Add(EPinState.Floating);
                    m_pinStateAvailable.Add(EPin.C2, pinState);

                    pinState = new List<EPinState>();
                    pinState.Add(EPinState.High);
                    pinState.Add(EPinState.VccLow);
                    pinState.Add(EPinState.Floating);
                    m_pinStateAvailable.Add(EPin.C3, pinState);

                    pinState = new List<EPinState>();
                    pinState.Add(EPinState.High);
                    pinState.Add(EPinState.VccLow);
                    pinState.Add(EPinState.Floating);
                    m_pinStateAvailable.Add(EPin.C4, pinState);

                    pinState = new List<EPinState>();
                    pinState.Add(EPinState.High);
                    pinState.Add(EPinState.VccLow);
                    pinState.Add(EPinState.Floating);
                    m_pinStateAvailable.Add(EPin.C6, pinState);

                    // C7 has the widest set: five states, including VRef1_8.
                    pinState = new List<EPinState>();
                    pinState.Add(EPinState.High);
                    pinState.Add(EPinState.Low);
                    pinState.Add(EPinState.VccLow);
                    pinState.Add(EPinState.Floating);
                    pinState.Add(EPinState.VRef1_8);
                    m_pinStateAvailable.Add(EPin.C7, pinState);

                    pinState = new List<EPinState>();
                    pinState.Add(EPinState.High);
                    pinState.Add(EPinState.VccLow);
                    pinState.Add(EPinState.Floating);
                    m_pinStateAvailable.Add(EPin.C8, pinState);
                }
                return m_pinStateAvailable;
            }
        }

        /// <summary>
        /// Constant true, whatever the coupler's state.
        /// </summary>
        public bool MustCheckAuth
        {
            get { return true; }
        }

        #region ICouplerTS Members

        /// <summary>
        /// The three plugin flags are constants: script and test are on, simulator is off.
        /// </summary>
        public bool IsPluginScriptEnable { get { return true; } }

        public bool IsPluginTestEnable { get { return true; } }

        public bool IsPluginSimulatorEnable { get { return false; } }

        /// <summary>
        /// An explicit interface implementation, so it can only be called through an ICoupler
        /// reference. It just sets the inherited Timeout.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        #endregion

        #region ICoupler Members


        /// <summary>
        /// Accepts every spy event and always clears errorDescription to an empty string.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            errorDescription = string.Empty;
            return true;
        }

        public System.Collections.Generic.List<CClCardType> GetCardEmulationCardType()
        {
            // A new empty list on each call: no card emulation types are offered.
            return new System.Collections.Generic.List<CClCardType>() { };
        }

        public bool CardEmulationSequencerWaitTrigInAvailable
        {
            get { return false; }
        }

        public bool AdvancedSpyFeature
        {
            get { return false; }
        }

        public bool ObsoleteDualAntennaAvailable
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Each call appends one more resonance-frequency parameter set for the 11000-to-24000
        /// steps range. Calling it twice leaves two entries. It always returns true.
        /// </summary>
        public override bool PrepareCoupler()
        {

            MeasurementFeatureSupported.ResonanceFrequencyParametersSupported.Add(Test.ResonanceFrequency.MeasurementParametersBuilder.Build(
                    Test.ResonanceFrequency.EFrequencyRange.Range11000To24000Steps));

            return true;
        }
        #region Nested Classes

        /// <summary>
        /// Groups the per-protocol handlers. Each is built on its first read from the stored
        /// channels, or from the coupler's Communicator and CouplerNumber as they are at that
        /// moment, and then reused.
        /// </summary>
        private class CProtocolInterfaces
        {
            private CComConfig m_comConfig;
            private ICoupler m_coupler;
            private CR14443_TypeB m_typeB;
            private CR14443_TypeA m_typeA;
            private CRMifare m_mifare;
            private CRFeliCa m_felica;
            private CComIso m_comIso;
            private CRClCommon m_comClCommon;
            private CR15693 m_Vicinity;
            private CR7816 m_R7816;
            private CRAsynchronous m_RAsynchonous;
            private CRMisc m_RMisc;
            private CRCardDetect m_RCardDetect;

            /// <summary>
            /// Only stores the references; no handler is created here.
            /// </summary>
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
                        // Needs only the coupler, not a communication channel.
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
                        // The contact 7816 handler works through ComIso and ComConfig, not the
                        // Communicator.
                        m_R7816 = new CR7816(m_comIso, m_comConfig);
                    }
                    return m_R7816;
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
                        // Card detection uses ComIso alone.
                        m_RCardDetect = new CRCardDetect(m_comIso);
                    }
                    return m_RCardDetect;
                }
            }

            public CR14443_TypeB RtypeB
            {
                get
                {
                    if (m_typeB == null)
                    {
                        // Type B, Type A, Mifare, FeliCa and Vicinity all share one build pattern:
                        // ComConfig plus the coupler's Communicator and CouplerNumber.
                        m_typeB = new CR14443_TypeB(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }
                    return m_typeB;
                }
            }

            public CRClCommon RComClCommon
            {
                get
                {
                    if (m_comClCommon == null)
                    {
                        // Like RAsynchronous, built from the coupler reference only.
                        m_comClCommon = new CRClCommon(m_coupler);
                    }
                    return m_comClCommon;
                }
            }

            public CR14443_TypeA RtypeA
            {
                get
                {
                    if (m_typeA == null)
                    {
                        m_typeA = new CR14443_TypeA(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }
                    return m_typeA;
                }
            }

            public CRMifare RMifare
            {
                get
                {
                    if (m_mifare == null)
                    {
                        m_mifare = new CRMifare(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }
                    return m_mifare;
                }
            }

            public CRFeliCa RFelica
            {
                get
                {
                    if (m_felica == null)
                    {
                        m_felica = new CRFeliCa(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }
                    return m_felica;
                }
            }

            public CR15693 RVicinity
            {
                get
                {
                    if (m_Vicinity == null)
                    {
                        m_Vicinity = new CR15693(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }
                    return m_Vicinity;
                }
            }

        }

        /// <summary>
        /// Both parameter objects are created eagerly when the group is constructed. Each property
        /// below does a fresh lookup on every read and caches nothing.
        /// </summary>
        private class CConfigInterfaces
        {
            protected ICoupler m_coupler;
            protected CContactLessPhysicalParams m_paramsCL;
            protected CContactPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                // The contactless parameters back Antenna, TypeA, TypeB, Felica and Vicinity. The
                // contact parameters back the pin properties.
                m_paramsCL = new CMT1PhysicalParamsContactless(attachedCoupler);
                m_params = new CMT1PhysicalParamsContact(attachedCoupler);
            }

            public IConfigInterface Antenna
            {
                get
                {
                    return m_paramsCL.Configuration[EConfigInterface.Antenna];
                }
            }

            public IConfigInterface TypeA
            {
                get
                {
                    return m_paramsCL.Configuration[EConfigInterface.TypeA];
                }
            }

            public IConfigInterface TypeB
            {
                get
                {
                    return m_paramsCL.Configuration[EConfigInterface.TypeB];
                }
            }

            public IConfigInterface Felica
            {
                get
                {
                    return m_paramsCL.Configuration[EConfigInterface.Felica];
                }
            }

            public IConfigInterface Vicinity
            {
                get
                {
                    return m_paramsCL.Configuration[EConfigInterface.Vicinity];
                }
            }

            /// <summary>
            /// Only C1, C3 and C7 are exposed as pin configurations, although PinStateAvailable
            /// lists seven pins.
            /// </summary>
            public IConfigInterface PinC1
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC1];
                }
            }

            public IConfigInterface PinC3
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC3];
                }
            }


            public IConfigInterface PinC7
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC7];
                }
            }
        }

        private class CScopeInterfaces
        {
            public CScopeInterfaces()
            {

            }
        }

        /// <summary>
        /// Holds the test channels and builds each test object on its first read.
        /// </summary>
        private class CTestInterfaces
        {
            /// <summary>
            /// Returns a new list on each call of six pins: every pin in the state table except C1.
            /// </summary>
            private List<EPin> initializeLeakageTestPinList()
            {
                return new System.Collections.Generic.List<EPin>() { EPin.C2, EPin.C3, EPin.C4, EPin.C6, EPin.C7, EPin.C8 };
            }

            private CImpedanceMeasurementTest m_impMeasureTest;
            private CResonanceFrequencyTest m_resonanceFrequency;
            private CComTest m_comTest;
            private CComConfig m_comConfig;
            private CShmooTest m_shmoo;

            internal CTestInterfaces(CComTest comTest, CComConfig comConfig)
            {
                m_comTest = comTest;
                m_comConfig = comConfig;
            }

            public DALDETIA.Test.Shmoo.CShmooTest Shmoo
            {
                get
                {
                    if (m_shmoo == null)
                    {
                        // Unlike the other tests, it takes no channel.
                        m_shmoo = new DALDETIA.Test.Shmoo.CShmooTest();
                    }
                    return m_shmoo;
                }
            }

            public CImpedanceMeasurementTest ImpedanceTest
            {
                get
                {
                    if (m_impMeasureTest == null)
                    {
                        // Fixed setup: no cable compensation and an SmbSma cable type. The two
                        // boolean arguments are passed as false.
                        m_impMeasureTest = new CImpedanceMeasurementTest(m_comTest, m_comConfig, EClCableCompensationMethod.NoCompensation, false, false, ECableType.SmbSma);
                    }
                    return m_impMeasureTest;
                }
            }

            public CResonanceFrequencyTest ResonanceFrequencyTest
            {
                get
                {
                    if (m_resonanceFrequency == null)
                    {
                        // Uses ComTest only, with no cable compensation and both flags false.
                        m_resonanceFrequency = new CResonanceFrequencyTest(m_comTest, false, false, EClCableCompensationMethod.NoCompensation);
                    }
                    return m_resonanceFrequency;
                }
            }


        }

        private class CConnectInterfaces
        {
            private CCouplerCommon m_couplerCommon;
            private CComCouplerCommon m_comCouplerCommon;
            private ICoupler m_coupler;

            /// <summary>
            /// The CouplerCommon property below is built from the coupler reference alone.
            /// </summary>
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
                        // Built once from the coupler and reused on later reads.
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }
                    return m_couplerCommon;
                }
            }

        }

        #endregion
    }
}
