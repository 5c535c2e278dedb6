/*
 * Builds one coupler on top of CCoupler by grouping its features into five private helper objects:
 * protocol, config, scope, test and connect. Each helper is created on first request through an
 * internal property and then cached for the life of the coupler. The helpers receive the channels
 * the base class exposes (ComIso, ComConfig, ComTest, ComCouplerCommon) or the coupler itself.
 * They in turn build their own protocol and test objects lazily, so none of those objects exists
 * until something asks for it. The class also answers capability queries with fixed data: the
 * supported protocols, the states each contact pin accepts, feature flags and spy-event
 * availability. Its own constructor only forwards its arguments to the base and prepares an empty
 * license list.
 */
namespace DALDETIA.Coupler
{
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration;
    using MPModel.Interfaces;
    using DALDETIA.Connect;
    using DALDETIA.Protocol;
    using DALDETIA.Scope;
    using DALDETIA.SmartCard;
    using DALDETIA.Tools;
    using DALDETIA.Test;
    using DALDETIA.Test.Leakage;
    using DALDETIA.Test.OpenShort;
    using DALDETIA.Test.Shmoo;
    using DALDETIA.Test.ViewMeter;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Under a data contract, only members marked as data members are serialized; none of the
    /// fields declared in this class carry that mark, so the cached helpers below are not part of
    /// the serialized form.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class CTPC1 : CCoupler, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        #region Interfaces associees au coupleur

        //-------------------------------------------------------------------------
        /// <summary>
        /// List de methodes de reference a une propriete du CCoupler.
        /// </summary>
        //-------------------------------------------------------------------------
        private class CProtocolInterfaces
        {
            #region Private Fields

            /// <summary>
            /// Each protocol object starts null and is built by its property on first read; after
            /// that the same instance is returned, so any setting made on it persists across calls.
            /// </summary>
            private DALDETIA.Protocol.CR7816 m_R7816;
            private DALDETIA.Protocol.CR7816Ll m_R7816Ll;
            private DALDETIA.Protocol.CRUsb m_RUsb;
            private DALDETIA.Protocol.CRUsbLl m_RUsbLl;
            private DALDETIA.Protocol.CRMmcTarget m_RMmcTarget;
            private DALDETIA.Protocol.CRAsynchronous m_RAsynchonous;
            private DALDETIA.Protocol.CRMisc m_RMisc;
            private DALDETIA.Protocol.CRCardDetect m_RCardDetect;

            /// <summary>
            /// Passed to the protocol objects that take the whole coupler rather than a single
            /// channel: USB, USB low level, asynchronous and MMC target.
            /// </summary>
            private ICoupler m_coupler;

            /// <summary>
            /// The ISO 7816 objects and card detection use m_comIso, the miscellaneous object uses
            /// m_comConfig, and only CR7816 is built from both.
            /// </summary>
            private DALDETIA.CyriRia.CComIso m_comIso;
            private DALDETIA.CyriRia.CComConfig m_comConfig;

            #endregion Private Fields

            #region Internal Constructors

            /// <summary>
            /// Only stores the references; no protocol object is created here, so a protocol that
            /// is never requested is never constructed.
            /// </summary>
            internal CProtocolInterfaces(DALDETIA.CyriRia.CComIso comIso, DALDETIA.CyriRia.CComConfig comConfig, ICoupler coupler)
            {
                m_comIso = comIso;
                m_comConfig = comConfig;
                m_coupler = coupler;
            }

            #endregion Internal Constructors

            #region Public Properties

            /// <summary>
            /// The first read builds CR7816 from both channels; later reads return that cached
            /// instance.
            /// </summary>
            public DALDETIA.Protocol.CR7816 R7816
            {
                get
                {
                    if (m_R7816 == null)
                        m_R7816 = new DALDETIA.Protocol.CR7816(m_comIso, m_comConfig);
                    return m_R7816;
                }
            }

            public DALDETIA.Protocol.CR7816Ll R7816Ll
            {
                get
                {
                    if (m_R7816Ll == null)
                        m_R7816Ll = new DALDETIA.Protocol.CR7816Ll(m_comIso);
                    return m_R7816Ll;
                }
            }

            public DALDETIA.Protocol.CRUsb RUsb
            {
                get
                {
                    if (m_RUsb == null)
                        m_RUsb = new DALDETIA.Protocol.CRUsb(m_coupler);
                    return m_RUsb;
                }
            }

            public DALDETIA.Protocol.CRUsbLl RUsbLl
            {
                get
                {
                    if (m_RUsbLl == null)
                    {
                        m_RUsbLl = new DALDETIA.Protocol.CRUsbLl(m_coupler);
                        // The flag is set once, right after construction and inside the null
                        // check; the cached instance keeps it, and a later change made by a caller
                        // is not undone on the next read.
                        m_RUsbLl.IsResetDurationProgrammable = true;
                    }
                    return m_RUsbLl;
                }
            }

            /// <summary>
            /// Built from the coupler reference, like RUsb, RUsbLl and RMmcTarget.
            /// </summary>
            public DALDETIA.Protocol.CRAsynchronous RAsynchronous
            {
                get
                {
                    if (m_RAsynchonous == null)
                        m_RAsynchonous = new DALDETIA.Protocol.CRAsynchronous(m_coupler);
                    return m_RAsynchonous;
                }
            }

            /// <summary>
            /// Of all the protocol objects, only this one is built from the configuration channel
            /// alone.
            /// </summary>
            public DALDETIA.Protocol.CRMisc RMisc
            {
                get
                {
                    if (m_RMisc == null)
                        m_RMisc = new DALDETIA.Protocol.CRMisc(m_comConfig);
                    return m_RMisc;
                }
            }

            public DALDETIA.Protocol.CRCardDetect RCardDetect
            {
                get
                {
                    if (m_RCardDetect == null)
                        m_RCardDetect = new DALDETIA.Protocol.CRCardDetect(m_comIso);
                    return m_RCardDetect;
                }
            }

            public DALDETIA.Protocol.CRMmcTarget RMmcTarget
            {
                get
                {
                    if (m_RMmcTarget == null)
                        m_RMmcTarget = new DALDETIA.Protocol.CRMmcTarget(m_coupler);
                    return m_RMmcTarget;
                }
            }

            #endregion Public Properties
        }

        //-------------------------------------------------------------------------
        /// <summary>
        /// List de methodes de reference a une scope du CCoupler.
        /// </summary>
        //-------------------------------------------------------------------------
        private class CScopeInterfaces
        {
            #region Public Constructors

            /// <summary>
            /// Holds no state and no members; ScopeInterfaces still hands out one cached instance
            /// of it.
            /// </summary>
            public CScopeInterfaces()
            {
            }

            #endregion Public Constructors
        }

        private class CConfigInterfaces : CAbstractConfigContact
        {
            #region Internal Constructors

            /// <summary>
            /// Fills the two fields the CAbstractConfigContact base works with: the coupler, and a
            /// CTPC1PhysicalParams built for that same coupler.
            /// </summary>
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_params = new CTPC1PhysicalParams(attachedCoupler);
            }

            #endregion Internal Constructors
        }

        //-------------------------------------------------------------------------
        /// <summary>
        /// List de methodes de reference a un test du CCoupler.
        /// </summary>
        //-------------------------------------------------------------------------
        private class CTestInterfaces
        {
            #region Private Fields

            /// <summary>
            /// Bounds handed unchanged to CParametricTest in the order voltage min, voltage max,
            /// current min, current max, then the sample limit; each range is symmetric around
            /// zero, e.g. voltage from -10000 to 10000 and current from -5000 to 5000.
            /// </summary>
            private const int V_FORCE_MIN = -10000;
            private const int V_FORCE_MAX = 10000;
            private const int I_FORCE_MIN = -5000;
            private const int I_FORCE_MAX = 5000;
            private const int PARAMETRIC_SAMPLE_NUMBER_MAX = 200;

            /// <summary>
            /// Each test object is created by its property on first access and reused afterwards,
            /// so state kept inside it survives between calls.
            /// </summary>
            private CParametricTest m_paraTest;
            private COpenShortTest m_openShortTest;
            private CLeakageMeasurementTest m_leakageMeasurementTest;
            private CShmooTest m_shmoo;

            private DALDETIA.CyriRia.CComTest m_comTest;

            #endregion Private Fields

            #region Internal Constructors

            /// <summary>
            /// Keeps the test channel; the parametric, open-short and leakage tests are built on
            /// it, while the shmoo test is created without it.
            /// </summary>
            internal CTestInterfaces(DALDETIA.CyriRia.CComTest comTest)
            {
                m_comTest = comTest;
            }

            #endregion Internal Constructors

            #region Public Properties

            public CShmooTest Shmoo
            {
                get
                {
                    if (m_shmoo == null)
                        m_shmoo = new CShmooTest();
                    return m_shmoo;
                }
            }

            //=========================================================================
            /// <summary>
            /// Test Parameter  
            /// </summary>
            //=========================================================================
            public CParametricTest ParametricTest
            {
                get
                {
                    // The limits are passed only at creation, so the cached parametric test keeps
                    // the values it received on the first read.
                    if (m_paraTest == null)
                        m_paraTest = new CParametricTest(m_comTest, V_FORCE_MIN, V_FORCE_MAX, I_FORCE_MIN, I_FORCE_MAX, PARAMETRIC_SAMPLE_NUMBER_MAX);
                    return m_paraTest;
                }
            }

            //=========================================================================
            /// <summary>
            /// Test OpenShort
            /// </summary>
            //=========================================================================
            public COpenShortTest OpenShortTest
            {
                get
                {
                    if (m_openShortTest == null)
                        m_openShortTest = new COpenShortTest(m_comTest);
                    return m_openShortTest;
                }
            }

            public CLeakageMeasurementTest LeakageMeasurementTest
            {
                get
                {
                    if (m_leakageMeasurementTest == null)
                        m_leakageMeasurementTest = new CLeakageMeasurementTest(initializeLeakageTestPinList(), m_comTest);
                    return m_leakageMeasurementTest;
                }
            }

            #endregion Public Properties

            #region Private Methods

            /// <summary>
            /// Returns six pins, C2, C3, C4, C6, C7 and C8, leaving out C1 and C5; a fresh list is
            /// made on each call.
            /// </summary>
            private List<EPin> initializeLeakageTestPinList()
            {
                return new List<EPin>() { EPin.C2, EPin.C3, EPin.C4, EPin.C6, EPin.C7, EPin.C8 };
            }

            #endregion Private Methods
        }

        //-------------------------------------------------------------------------
        /// <summary>
        /// List de methodes de reference a la connexion associees au CCoupler.
        /// </summary>
        //-------------------------------------------------------------------------
        private class CConnectInterfaces
        {
            #region Private Fields

            /// <summary>
            /// Built from the coupler reference on the first read of CouplerCommon and reused after
            /// that.
            /// </summary>
            private CCouplerCommon m_couplerCommon;
            private ICoupler m_coupler;
            private DALDETIA.CyriRia.CComCouplerCommon m_comCouplerCommon;

            #endregion Private Fields

            #region Internal Constructors

            /// <summary>
            /// Receives the common channel and the coupler; both are only stored here.
            /// </summary>
            internal CConnectInterfaces(DALDETIA.CyriRia.CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;
            }

            #endregion Internal Constructors

            #region Public Properties

            public CCouplerCommon CouplerCommon
            {
                get
                {
                    if (m_couplerCommon == null)
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    return m_couplerCommon;
                }
            }

            #endregion Public Properties
        }

        #endregion Interfaces associees au coupleur

        #region Private Fields

        /// <summary>
        /// One helper of each kind per coupler, each null until its internal property is first
        /// read.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Built once by PinStateAvailable and shared with every caller afterwards.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;
        /// <summary>
        /// Created empty in the constructor so AvailableLicenses never returns null.
        /// </summary>
        private List<CLicense> m_available_licenses;
        private List<CouplerLed> _availableLeds;

        //-------------------------------------------------------------------------
        /// <summary>
        /// Nom du coupleur.
        /// </summary>
        //-------------------------------------------------------------------------
        private const string NAME = "PT1 NFC";

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Passes the coupler number, resource ID and communicator to CCoupler unchanged; the
        /// helpers are not built here but on demand.
        /// </summary>
        public CTPC1(Byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            m_available_licenses = new List<CLicense>();
        }

        #endregion Public Constructors

        #region Internal Properties

        /// <summary>
        /// Declared as object so the base class contract does not depend on the private helper
        /// type; the helper gets this coupler's ISO and configuration channels and the coupler
        /// itself.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                    m_protocolInterfaces = new CProtocolInterfaces(this.ComIso, this.ComConfig, this);
                return m_protocolInterfaces;
            }
        }

        /// <summary>
        /// The config helper is given the coupler, from which it builds its physical parameters.
        /// </summary>
        internal override object ConfigInterfaces
        {
            get
            {
                if (m_configInterfaces == null)
                    m_configInterfaces = new CConfigInterfaces(this);
                return m_configInterfaces;
            }
        }

        /// <summary>
        /// Returns the same empty scope helper on every read after the first.
        /// </summary>
        internal override object ScopeInterfaces
        {
            get
            {
                if (m_scopeInterfaces == null)
                    m_scopeInterfaces = new CScopeInterfaces();
                return m_scopeInterfaces;
            }
        }

        /// <summary>
        /// The test helper needs only the base class's test channel.
        /// </summary>
        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                    m_testInterfaces = new CTestInterfaces(this.ComTest);
                return m_testInterfaces;
            }
        }

        /// <summary>
        /// The connect helper gets the common channel and the coupler.
        /// </summary>
        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                    m_connectInterfaces = new CConnectInterfaces(this.ComCouplerCommon, this);
                return m_connectInterfaces;
            }
        }

        /// <summary>
        /// Returns the same list instance each time, so items added by one caller are seen by every
        /// later caller.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses; }
        }

        public override List<CouplerLed> AvailableLeds
        {
            // No LED is listed for this coupler; never null.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

        #endregion Internal Properties

        #region Public Properties

        /// <summary>
        /// A new list of four protocols (SWP, MMC, ISO 7816, USB) is built on every read, so a
        /// caller that edits it does not change what the next caller gets.
        /// </summary>
        public List<DALDETIA.Protocol.EProtocols> Protocols
        {
            get
            {
                return new List<DALDETIA.Protocol.EProtocols>() { DALDETIA.Protocol.EProtocols.Swp, 
                    DALDETIA.Protocol.EProtocols.Mmc, 
                    DALDETIA.Protocol.EProtocols.Iso7816, 
                    DALDETIA.Protocol.EProtocols.Usb };
            }
        }

        //-------------------------------------------------------------------------
        /// <summary>
        /// Retourne le nom du coupleur
        /// </summary>
        /// <returns>
        /// le nom du coupleur.
        /// </returns>
        //-------------------------------------------------------------------------
        public override string Name
        {
            get { return NAME; }
        }

        /// <summary>
        /// Maps seven contacts (C1 to C4 and C6 to C8) to the pin states each accepts; C5 has no
        /// entry, so looking it up with the indexer throws KeyNotFoundException while TryGetValue
        /// returns false.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                // The map is assembled in a local and stored only at the end, so an exception
                // partway through leaves the field null and the next read starts over instead of
                // returning a partial map.
                if (m_pinStateAvailable == null)
                {
                    Dictionary<EPin, List<EPinState>> pinStateAvailable = new Dictionary<EPin, List<EPinState>>();
                    // C1 gets seven states; unlike the other pins it has neither GpioPwmFunction
                    // nor GpioRstFunction.
                    List<EPinState> qStates = new List<EPinState>();
                    qStates.Add(EPinState.ConfigGpio);
                    qStates.Add(EPinState.SetGpio);
                    qStates.Add(EPinState.GpioPrimFunction);
                    qStates.Add(EPinState.GpioSecFunction);
                    qStates.Add(EPinState.SetExtRxTxSWP);
                    qStates.Add(EPinState.GpioSWPHWp);
                    qStates.Add(EPinState.GpioSWPHWm);
                    // Dictionary.Add throws ArgumentException if a pin is added twice, so each
                    // contact must appear only once.
                    pinStateAvailable.Add(EPin.C1, qStates);
                    // Pins C2 to C4 and C6 to C8 each get the same nine states (C1's seven plus
                    // GpioPwmFunction and GpioRstFunction), each pin in its own separate list.
                    List<EPinState> oc2Urststates = new List<EPinState>();
                    oc2Urststates.Add(EPinState.ConfigGpio);
                    oc2Urststates.Add(EPinState.SetGpio);
                    oc2Urststates.Add(EPinState.GpioPwmFunction);
                    oc2Urststates.Add(EPinState.GpioPrimFunction);
                    oc2Urststates.Add(EPinState.GpioRstFunction);
                    oc2Urststates.Add(EPinState.GpioSecFunction);
                    oc2Urststates.Add(EPinState.SetExtRxTxSWP);
                    oc2Urststates.Add(EPinState.GpioSWPHWp);
                    oc2Urststates.Add(EPinState.GpioSWPHWm);
                    pinStateAvailable.Add(EPin.C2, oc2Urststates);
                    List<EPinState> oc3states = new List<EPinState>();
                    oc3states.Add(EPinState.ConfigGpio);
                    oc3states.Add(EPinState.SetGpio);
                    oc3states.Add(EPinState.GpioPwmFunction);
                    oc3states.Add(EPinState.GpioPrimFunction);
                    oc3states.Add(EPinState.GpioRstFunction);
                    oc3states.Add(EPinState.GpioSecFunction);
                    oc3states.Add(EPinState.SetExtRxTxSWP);
                    oc3states.Add(EPinState.GpioSWPHWp);
                    oc3states.Add(EPinState.GpioSWPHWm);
                    pinStateAvailable.Add(EPin.C3, oc3states);
                    List<EPinState> oc4states = new List<EPinState>();
                    oc4states.Add(EPinState.ConfigGpio);
                    oc4states.Add(EPinState.SetGpio);
                    oc4states.Add(EPinState.GpioPwmFunction);
                    oc4states.Add(EPinState.GpioPrimFunction);
                    oc4states.Add(EPinState.GpioRstFunction);
                    oc4states.Add(EPinState.GpioSecFunction);
                    oc4states.Add(EPinState.SetExtRxTxSWP);
                    oc4states.Add(EPinState.GpioSWPHWp);
                    oc4states.Add(EPinState.GpioSWPHWm);
                    pinStateAvailable.Add(EPin.C4, oc4states);
                    List<EPinState> oc6states = new List<EPinState>();
                    oc6states.Add(EPinState.ConfigGpio);
                    oc6states.Add(EPinState.SetGpio);
                    oc6states.Add(EPinState.GpioPwmFunction);
                    oc6states.Add(EPinState.GpioPrimFunction);
                    oc6states.Add(EPinState.GpioRstFunction);
                    oc6states.Add(EPinState.GpioSecFunction);
                    oc6states.Add(EPinState.SetExtRxTxSWP);
                    oc6states.Add(EPinState.GpioSWPHWp);
                    oc6states.Add(EPinState.GpioSWPHWm);
                    pinStateAvailable.Add(EPin.C6, oc6states);
                    List<EPinState> oc7states = new List<EPinState>();
                    oc7states.Add(EPinState.ConfigGpio);
                    oc7states.Add(EPinState.SetGpio);
                    oc7states.Add(EPinState.GpioPwmFunction);
                    oc7states.Add(EPinState.GpioPrimFunction);
                    oc7states.Add(EPinState.GpioRstFunction);
                    oc7states.Add(EPinState.GpioSecFunction);
                    oc7states.Add(EPinState.SetExtRxTxSWP);
                    oc7states.Add(EPinState.GpioSWPHWp);
                    oc7states.Add(EPinState.GpioSWPHWm);
                    pinStateAvailable.Add(EPin.C7, oc7states);
                    List<EPinState> oc8states = new List<EPinState>();
                    oc8states.Add(EPinState.ConfigGpio);
                    oc8states.Add(EPinState.SetGpio);
                    oc8states.Add(EPinState.GpioPwmFunction);
                    oc8states.Add(EPinState.GpioPrimFunction);
                    oc8states.Add(EPinState.GpioRstFunction);
                    oc8states.Add(EPinState.GpioSecFunction);
                    oc8states.Add(EPinState.SetExtRxTxSWP);
                    oc8states.Add(EPinState.GpioSWPHWp);
                    oc8states.Add(EPinState.GpioSWPHWm);
                    pinStateAvailable.Add(EPin.C8, oc8states);
                    m_pinStateAvailable = pinStateAvailable;
                }
                // Every read after the first returns the same dictionary and lists, so changes
                // made by one caller are visible to all.
                return m_pinStateAvailable;
            }
        }

        /// <summary>
        /// These four flags are constants for this coupler: the authentication check, script
        /// plugins and test plugins are on, and the simulator plugin is off.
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

        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an ICoupler reference; it writes
        /// the value straight into the base Timeout with no range check.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            base.Timeout = timeout;
        }
        #endregion Public Methods

        #region Scope Interface

        /// <summary>
        /// Reports every spy event as available, whatever value is passed.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            // The error text is cleared to empty, so the caller never keeps an old message after
            // this check.
            errorDescription = string.Empty;
            return true;
        }

        #endregion Scope Inteface
    }
}
