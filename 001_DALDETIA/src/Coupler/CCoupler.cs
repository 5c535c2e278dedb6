/*
 * Abstract base for one coupler on a motherboard. It shares one communicator, a coupler number and
 * a resource ID with a set of command helpers that are created on first use, and it tracks whether
 * the main and simulator resources are open. Subclasses provide container objects whose public
 * properties are scanned by reflection into enum-to-property dictionaries, one each for protocol,
 * config, scope, test and connect interfaces. Most Get*Interface calls open the resource before
 * reading the property, so callers receive an interface with the coupler already opened.
 * SendCommand normalizes line endings before text goes to the communicator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.HLSimulator.Deprecated;
using DALDETIA.MB;
using DALDETIA.CyriRia;
using static DALDETIA.CyriRia.ComDefine;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Protocol.InternalTests;
using DALDETIA.Scope;
using DALDETIA.Test;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Subclasses supply Name, the interface containers, licenses, LEDs and spy-event checks. The
    /// base class owns connection state, lazy helper creation and capability lookup.
    /// </summary>
    public abstract class CCoupler : ICouplerInternal
    {
        #region Fields

        /// <summary>
        /// Daughter board set through SetDB or DaughterBoard. IsVirtual is true only while this is
        /// null and the coupler is not connected.
        /// </summary>
        private IDB m_db;
        /// <summary>
        /// Assigned once, in the constructor, from CMBFactory. OpenResource and CloseResource do
        /// nothing when it is null.
        /// </summary>
        private readonly CComMotherBoard m_comMB;
        /// <summary>
        /// Cached separately from m_comSimulator, so ComContactlessSimulatorHighLevelMode and
        /// ComSimulator can hold two distinct helper instances.
        /// </summary>
        private CComContactlessSimulatorHighLevelMode m_CComContactlessSimulatorHighLevelMode;
        private CComAsynchronous m_comAsynchonous;
        private CComConfig m_comConfig;
        private CComCouplerCommon m_comCouplerCommon;
        private CComIso m_comIso;
        private CComMeasure m_comMeasure;
        private CComSimulatorHighLevelMode m_comSimulator;
        private CComTest m_comTest;
        protected CHLSimulatorInfo m_SimulatorInfo;
        protected CHLSimulatorsManager m_SimulatorsManager;
        protected List<CLicense> _licensesList;
        /// <summary>
        /// Filled by CreateConfigInterfaceList by matching property names. m_ConfigInterfaceList is
        /// a read-only snapshot of its keys, taken once.
        /// </summary>
        private Dictionary<EConfigInterface, PropertyInfo> m_ConfigDictionary;
        private ReadOnlyCollection<EConfigInterface> m_ConfigInterfaceList;
        private Dictionary<EConnectInterface, PropertyInfo> m_ConnectDictionary;
        private ReadOnlyCollection<EConnectInterface> m_ConnectInterfaceList;
        private Dictionary<EScopeInterface, PropertyInfo> m_ScopeDictionary;
        private ReadOnlyCollection<EScopeInterface> m_ScopeInterfaceList;
        /// <summary>
        /// Zero means there is no simulator resource, and OpenSimulatorResource and
        /// CloseSimulatorResource then do nothing.
        /// </summary>
        protected int m_SimulatorResourceID;
        private Dictionary<ETestInterface, PropertyInfo> m_TestDictionary;
        private ReadOnlyCollection<ETestInterface> m_TestInterfaceList;
        /// <summary>
        /// May be null. Timeout, NbRetryNoEndOfLine, ActiveProtocol, LastReceivedAnswer and
        /// SendCommand each fall back to a default or another path in that case.
        /// </summary>
        private ISynchCommunicator m_communicator;
        private Byte m_couplerNumber;
        /// <summary>
        /// Set by OpenResource and ResetCommunication. Cleared by CloseResource even when the close
        /// call throws.
        /// </summary>
        private Boolean m_isConnected;
        /// <summary>
        /// Tracks the simulator resource on its own. GetConfigInterface skips OpenResource while
        /// either this flag or m_isConnected is true.
        /// </summary>
        private Boolean m_isSimulatorConnected;
        /// <summary>
        /// Passed as an int to the motherboard when opening. MpOpenForMeasurement also suppresses
        /// the hard reset that OpenResource otherwise performs.
        /// </summary>
        private EMPOpenMode m_openMode;
        private Dictionary<EProtocolInterface, PropertyInfo> m_protocolDictionary;
        private ReadOnlyCollection<EProtocolInterface> m_protocolInterfaceList;
        protected int m_resourceID;

        #endregion

        #region Abstract

        /// <summary>
        /// Object whose public properties are scanned for protocol interfaces. A null value yields
        /// an empty protocol dictionary instead of an error.
        /// </summary>
        internal abstract object ProtocolInterfaces { get; }
        internal abstract object ConfigInterfaces { get; }
        internal abstract object ScopeInterfaces { get; }
        internal abstract object TestInterfaces { get; }
        internal abstract object ConnectInterfaces { get; }
        /// <summary>
        /// Returned as-is for a virtual coupler, and otherwise passed to
        /// ComCouplerCommon.GetLicenses as the set to check against the device.
        /// </summary>
        internal abstract List<CLicense> AvailableLicenses { get; }
        public abstract List<CouplerLed> AvailableLeds { get; }
        /// <summary>
        /// Returns whether the spy event is supported; on a negative answer errorDescription can
        /// carry the reason back through the ref parameter.
        /// </summary>
        public abstract bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription);

        #endregion

        public abstract string Name { get; }
        /// <summary>
        /// When true, IsCouplerResourceAllocated returns true without asking the device.
        /// </summary>
        public virtual bool HasCouplerResourceCheckDisabled { get; set; }

        #region Streaming Spy
        
        #region Public
        /// <summary>
        /// Defaults to false, and the setter discards the value; a subclass with streaming spy
        /// support overrides it.
        /// </summary>
        public virtual bool StreamingSpyAvailable { get { return false; } set { } }
        /// <summary>
        /// Default returns no stream; only overriding couplers provide one.
        /// </summary>
        public virtual Stream GetSpyStream()
        {
            return null;
        }
        public virtual void StopSpyStream()
        {
        }
        #endregion

        #endregion


        #region Constructor

        /// <summary>
        /// CoupleManager constructor.
        /// </summary>
        /// <param name="couplerNumber">Coupler number used.</param>
        /// <param name="resourceID">Coupler resource identifier.</param>
        /// <param name="communicator">
        /// Synchron Communicator between the soft and the reader.
        /// </param>
        public CCoupler(Byte couplerNumber, int resourceID, ISynchCommunicator communicator)
        {
            HasCouplerResourceCheckDisabled = false; 
            m_couplerNumber = couplerNumber;
            m_resourceID = resourceID;
            m_SimulatorResourceID = 0;
            m_communicator = communicator;
            m_openMode = EMPOpenMode.MpOpenModeDefault;
            // The motherboard helper uses the same communicator as every other helper here, so all
            // commands share one link.
            m_comMB = CMBFactory.CreateComMotherboard(resourceID, m_communicator);
            m_SimulatorInfo = new CHLSimulatorInfo();
            // The manager is given this coupler, but discovery is not run here;
            // GetSimulatorsManager runs Init on demand.
            m_SimulatorsManager = new CHLSimulatorsManager((ICoupler)this);
            // Null means the licenses have not been read yet; GetLicenses caches the first
            // non-null result.
            _licensesList=null;
            InitStreamingSpyAvailability();
        }

        /// <summary>
        /// CoupleManager constructor.
        /// </summary>
        /// <param name="couplerNumber">Coupler number used.</param>
        /// <param name="resourceID">Coupler resource identifier.</param>
        /// <param name="SimulatorResourceID">Coupler simulator resource identifier.</param>
        /// <param name="communicator">
        /// Synchron Communicator between the soft and the reader.
        /// </param>
        public CCoupler(Byte couplerNumber, int resourceID, int SimulatorResourceID, ISynchCommunicator communicator)
            : this(couplerNumber, resourceID, communicator)
        {
            // Runs after the three-argument constructor, so every other field is already set up
            // and only the simulator resource ID differs.
            m_SimulatorResourceID = SimulatorResourceID;
            _licensesList = null;
        }


        private void InitStreamingSpyAvailability()
        {
        }

        #endregion


        #region Internal Properties
        /// <summary>
        /// A coupler that was never opened and never given a daughter board counts as virtual.
        /// GetLicenses then returns AvailableLicenses and GetAllFpgas returns a default entry,
        /// without touching hardware.
        /// </summary>
        public bool IsVirtual { get { return !m_isConnected && m_db == null; } }
        /// <summary>
        /// Each read goes through GetSimulatorsManager, so it may start discovery and may return
        /// null.
        /// </summary>
        internal IHLSimulatorsManager SimulatorsManager { get { return GetSimulatorsManager(); } }
        public CHLSimulatorInfo SimulatorInfo { get { return m_SimulatorInfo; } }
        public EMPOpenMode OpenMode { get { return m_openMode; } set { m_openMode = value; } }
        public Boolean IsConnected { get { return m_isConnected; } set { m_isConnected = value; } }
        /// <summary>
        /// Reports the communicator's own link state, unlike IsConnected, which only reflects this
        /// class's open/close flag.
        /// </summary>
        public Boolean IsCouplerConnected { get { return m_communicator.IsConnected; } }
        public int ResourceID { get { return m_resourceID; } }
        public int SimulatorResourceID { get { return m_SimulatorResourceID; } }
        public Byte CouplerNumber { get { return m_couplerNumber; } set { m_couplerNumber = value; } }

        /// <summary>
        /// Maps to the communicator's read timeout; the getter returns 0 when there is no
        /// communicator.
        /// </summary>
        public int Timeout
        {
            get
            {
                if (m_communicator != null)
                    return m_communicator.ReadTimeout;
                return 0;
            }
            set
            {
                // Without a communicator, a coupler named "MP007" routes the timeout to the device
                // of a CSpyPortable motherboard. In every other case without a communicator the
                // value is dropped.
                if (m_communicator != null)
                    m_communicator.ReadTimeout = value;
                else if (Name == "MP007")  // MD07 case
                {
                    CSpyPortable spy = DaughterBoard.MotherBoard as CSpyPortable;
                    if (spy != null)
                        spy.Device.ComTimeout = value;
                }
            }
        }

        /// <summary>
        /// Forwarded to the communicator. Without one, the getter returns 0 and the setter does
        /// nothing.
        /// </summary>
        public int NbRetryNoEndOfLine
        {
            get
            {
                if (m_communicator != null)
                    return m_communicator.NbRetryNoEndOfLine;
                return 0;
            }
            set
            {
                if (m_communicator != null)
                    m_communicator.NbRetryNoEndOfLine = value;
            }
        }


        /// <summary>
        /// Queries the device through ComConfig each time and converts the internal enum. Without a
        /// communicator it reports Iso7816 and sends nothing.
        /// </summary>
        public EProtocols ActiveProtocol
        {
            get
            {
                if (m_communicator != null)
                {
                    EInternalProcotols internalProtocol = ComConfig.GetProtocol();
                    return ProtocolConversion.ConvertToProtocols(internalProtocol);
                }
                return EProtocols.Iso7816;
            }
        }
        public IDB DaughterBoard { get { return m_db; } set { m_db = value; } }

        public ISynchCommunicator Communicator { get { return m_communicator; } set { m_communicator = value; } }

        #endregion

        #region Internal Fields
        /// <summary>
        /// Created on first access from the communicator, coupler number and resource ID current at
        /// that moment. The setter lets a caller install a different instance.
        /// </summary>
        public CComConfig ComConfig
        {
            get
            {
                if (m_comConfig == null)
                    m_comConfig = new CComConfig(m_communicator, m_couplerNumber, m_resourceID);
                return m_comConfig;
            }
            set { m_comConfig = value; }
        }

        protected CComIso ComIso
        {
            get
            {
                if (m_comIso == null)
                    m_comIso = new CComIso(m_communicator, m_couplerNumber);
                return m_comIso;
            }
        }

        protected CComMeasure ComMeasure
        {
            get
            {
                if (m_comMeasure == null)
                    m_comMeasure = new CComMeasure(m_communicator, m_couplerNumber);
                return m_comMeasure;
            }
        }

        /// <summary>
        /// The variant is chosen once, on first access: a contact helper when Name is "SC1" or
        /// "SC2", a contactless helper for any other name.
        /// </summary>
        protected CComSimulatorHighLevelMode ComSimulator
        {
            get
            {
                if (m_comSimulator == null)
                {
                    if ((Name == "SC1") || (Name == "SC2"))
                        m_comSimulator = new CComContactSimulatorHighLevelMode(m_communicator, m_couplerNumber);
                    else
                        m_comSimulator = new CComContactlessSimulatorHighLevelMode(m_communicator, m_couplerNumber);
                }
                return m_comSimulator;
            }
        }

        protected CComTest ComTest
        {
            get
            {
                if (m_comTest == null)
                    m_comTest = new CComTest(m_communicator, m_couplerNumber);
                return m_comTest;
            }
        }

        protected CComAsynchronous ComAsynchronous
        {
            get
            {
                if (m_comAsynchonous == null)
                    m_comAsynchonous = new CComAsynchronous(m_communicator, m_couplerNumber);
                return m_comAsynchonous;
            }
        }

        /// <summary>
        /// Built through the overridable CreateCouplerCommon, so subclasses can supply a
        /// specialized helper while the caching stays here.
        /// </summary>
        public CComCouplerCommon ComCouplerCommon
        {
            get
            {
                if (m_comCouplerCommon == null)
                    m_comCouplerCommon = CreateCouplerCommon();
                return m_comCouplerCommon;
            }
        }

        protected virtual CComCouplerCommon CreateCouplerCommon()
        {
            return new CComCouplerCommon(m_communicator, m_couplerNumber, m_resourceID);
        }

        protected CComContactlessSimulatorHighLevelMode ComContactlessSimulatorHighLevelMode
        {
            get
            {
                if (m_CComContactlessSimulatorHighLevelMode == null)
                    m_CComContactlessSimulatorHighLevelMode = new CComContactlessSimulatorHighLevelMode(m_communicator, m_couplerNumber);
                return m_CComContactlessSimulatorHighLevelMode;
            }
        }

        /// <summary>
        /// Explicit implementation, so the motherboard helper is reachable only through an
        /// ICouplerInternal reference.
        /// </summary>
        CComMotherBoard ICouplerInternal.ComMotherboard { get { return m_comMB; } }

        #endregion

        #region Config

        /// <summary>
        /// True only when the device reports EDeviceMode.RFU1 as its star mode.
        /// </summary>
        public bool IsStarMode()
        {
            return ComConfig.GetDeviceStarMode() == EDeviceMode.RFU1;
        }

        /// <summary>
        /// Writes the mode first and then reboots through the same config helper; the reboot is
        /// issued after the write.
        /// </summary>
        public void SetMP300Mode()
        {
            ComConfig.SetDeviceStarMode(EDeviceMode.MP300);
            ComConfig.Reboot();
        }

        public bool IsCompatibilityMode()
        {
            return ComConfig.GetDeviceCompatibilityMode();
        }

        #endregion

        #region Protocols
        /// <summary>
        /// Properties that gives access to protocol interfaces supported by the target coupler
        /// </summary>
        public ReadOnlyCollection<EProtocolInterface> ProtocolInterfaceCollection
        {
            // The key list is built once and cached. If the dictionary does not exist yet it is
            // created first, so the first read scans ProtocolInterfaces without opening the
            // resource.
            get
            {
                if (m_protocolInterfaceList == null)
                {
                    if (m_protocolDictionary == null)
                    {
                        CreateProtocolInterfaceList();
                    }
                    List<EProtocolInterface> list = new List<EProtocolInterface>(m_protocolDictionary.Keys);
                    m_protocolInterfaceList = list.AsReadOnly();
                }
                return m_protocolInterfaceList;
            }
        }

        /// <summary>
        /// Fill the dictionnary of protocol interface containning only the interfaces supported.
        /// </summary>
        private void CreateProtocolInterfaceList()
        {
            // The dictionary is assigned before scanning, so later calls never rescan even when
            // the container was null and the result is empty.
            m_protocolDictionary = new Dictionary<EProtocolInterface, PropertyInfo>();

            if (ProtocolInterfaces != null)
            {
                Type type = ProtocolInterfaces.GetType();
                PropertyInfo[] properties = type.GetProperties();

                // For each public property, the declared property type is checked, not the runtime
                // type of its value. Its inherited interfaces are collected, plus the type itself
                // when it is an interface. For a property typed IB where IB extends IA, both IA
                // and IB are tested, and each recognized one maps to the same property.
                foreach (PropertyInfo item in properties)
                {
                    Type itemType = item.PropertyType;

                    List<Type> interfaceList = new List<Type>(itemType.GetInterfaces());
                    if (itemType.IsInterface)
                        interfaceList.Add(itemType);

                    foreach (Type InterfaceType in interfaceList)
                        if (CProtocolEnumTool.IsFunctionality(InterfaceType))
                        {
                            EProtocolInterface ProtocolInterface = CProtocolEnumTool.ConvertFromType(InterfaceType);
                            // Add throws if two properties resolve to the same enum value; in
                            // GetProtocolInterface that exception is caught.
                            m_protocolDictionary.Add(ProtocolInterface, item);
                        }
                }
            }
        }

        /// <summary>
        /// Return the protocol interface if it is supported.
        /// </summary>
        /// <param name="protocolInterface">Interface to get.</param>
        /// <returns>Interface to return or null.</returns>
        public Object GetProtocolInterface(EProtocolInterface protocolInterface)
        {
            // Any exception here, from building the dictionary, opening the resource or the
            // property getter, is printed to the console and traced together with its inner
            // exception. The caller gets null, the same result as an unsupported interface.
            try
            {
                if (m_protocolDictionary == null)
                    CreateProtocolInterfaceList();
                if (m_protocolDictionary.ContainsKey(protocolInterface))
                {
                    // Opened before the getter runs, so the returned interface can talk to an open
                    // coupler; OpenResource returns at once if already connected.
                    OpenResource();
                    return m_protocolDictionary[protocolInterface].GetValue(ProtocolInterfaces, null);
                }
                return null;
            }
            catch (Exception e)  { Console.WriteLine(e.Message + e.StackTrace);
                            CErrorTools.TraceError(e); if (e.InnerException != null) CErrorTools.TraceError(e.InnerException);
                return null; }
        }

        #endregion

        #region Configs
        /// <summary>
        /// Properties that gives access to configs interfaces supported by the target coupler
        /// </summary>
        public ReadOnlyCollection<EConfigInterface> ConfigInterfaceCollection
        {
            get
            {
                if (m_ConfigInterfaceList == null)
                {
                    if (m_ConfigDictionary == null)
                    {
                        CreateConfigInterfaceList();
                    }
                    List<EConfigInterface> list = new List<EConfigInterface>(m_ConfigDictionary.Keys);
                    m_ConfigInterfaceList = list.AsReadOnly();
                }
                return m_ConfigInterfaceList;
            }
        }

        /// <summary>
        ///  Fill the dictionnary of config interface containning only the interfaces supported.
        /// </summary>
        private void CreateConfigInterfaceList()
        {
            m_ConfigDictionary = new Dictionary<EConfigInterface, PropertyInfo>();
            // Config properties are matched by property name through CConfigEnumTool, not by
            // interface type. Names that convert to EConfigInterface.None are skipped.
            Type type = ConfigInterfaces.GetType();
            PropertyInfo[] properties = type.GetProperties();

            foreach (PropertyInfo item in properties)
            {
                String itemName = item.Name;
                EConfigInterface ConfigInterface = CConfigEnumTool.ConvertFromName(itemName);

                if (ConfigInterface != EConfigInterface.None)
                    m_ConfigDictionary.Add(ConfigInterface, item);
            }
        }

        /// <summary>
        /// Return the config interface if it is supported.
        /// </summary>
        /// <param name="ConfigInterface">Interface to get.</param>
        /// <returns>Interface to return or null. Null if is not configured.</returns>
        public IConfigInterface GetConfigInterface(EConfigInterface ConfigInterface)
        {
            IConfigInterface Result;

            if (m_ConfigDictionary == null)
                CreateConfigInterfaceList();
            if (m_ConfigDictionary.ContainsKey(ConfigInterface))
            {
                // Skips opening when the simulator resource is open, so a simulator-only session
                // can read config interfaces without opening the main resource.
                if (!m_isConnected && !m_isSimulatorConnected)
                {
                    OpenResource();
                }
                try
                {
                    // Null is also returned when the property value does not implement
                    // IConfigInterface, because of the "as" cast.
                    Result = m_ConfigDictionary[ConfigInterface].GetValue(ConfigInterfaces, null) as IConfigInterface;
                }
                catch (TargetInvocationException)
                {
                    // A getter that throws arrives wrapped in TargetInvocationException through
                    // reflection; it is turned into null here. Other exception types propagate.
                    Result = null;
                }
            }
            else
            {
                return null;
            }
            return Result;
        }


        
        #endregion
        #region Internal Test
        
        /// <summary>
        /// Cached after the first call to GetInternalTestInterface. It is not reset on close or
        /// reset.
        /// </summary>
        private IInternalTest _internalTestInterface;
        
        public IInternalTest GetInternalTestInterface()
        { 
             if (_internalTestInterface == null) 
                _internalTestInterface = CreateInternalTestInterface();
            return _internalTestInterface;
        }
        
        /// <summary>
        /// Subclasses override this to return a coupler-specific implementation; the default uses
        /// the shared communicator and coupler number.
        /// </summary>
        protected virtual IInternalTest CreateInternalTestInterface()
        {
            return new InternalTests(m_communicator, m_couplerNumber);
        }


        #endregion

        #region Scopes
        /// <summary>
        /// Properties that gives access to scope interfaces supported by the target coupler
        /// </summary>
        public ReadOnlyCollection<EScopeInterface> ScopeInterfaceCollection
        {
            get
            {
                if (m_ScopeInterfaceList == null)
                {
                    if (m_ScopeDictionary == null)
                    {
                        CreateScopeInterfaceList();
                    }
                    List<EScopeInterface> list = new List<EScopeInterface>(m_ScopeDictionary.Keys);
                    m_ScopeInterfaceList = list.AsReadOnly();
                }
                return m_ScopeInterfaceList;
            }
        }

        /// <summary>
        /// Fill the dictionnary of scope interface containning only the interfaces supported.
        /// </summary>
        private void CreateScopeInterfaceList()
        {
            try
            {
                // Same scan as for protocols: declared property types, their interfaces, and the
                // type itself if it is an interface, filtered by CScopeEnumTool.
                m_ScopeDictionary = new Dictionary<EScopeInterface, PropertyInfo>();
                Type type = ScopeInterfaces.GetType();
                PropertyInfo[] properties = type.GetProperties();

                foreach (PropertyInfo item in properties)
                {
                    Type itemType = item.PropertyType;

                    List<Type> interfaceList = new List<Type>(itemType.GetInterfaces());
                    if (itemType.IsInterface)
                        interfaceList.Add(itemType);

                    foreach (Type interfaceType in interfaceList)

                        if (CScopeEnumTool.IsFunctionality(interfaceType))
                        {
                            EScopeInterface ScopeInterface = CScopeEnumTool.ConvertFromType(interfaceType);
                            m_ScopeDictionary.Add(ScopeInterface, item);
                        }
                }
            }
            catch (Exception ex)
            {
                // On any failure, such as a null ScopeInterfaces or a duplicate enum key, the
                // partial dictionary is discarded so the next call rebuilds it from scratch. The
                // exception is then rethrown.
                m_ScopeDictionary = null;
                throw ex;
            }
        }

        /// <summary>
        ///  Return the scope interface if it is supported.
        /// </summary>
        /// <param name="scopeInterface">Interface to get.</param>
        /// <returns>Interface to return or null.</returns>
        public Object GetScopeInterface(EScopeInterface scopeInterface)
        {
            if (m_ScopeDictionary == null)
                CreateScopeInterfaceList();
            if (m_ScopeDictionary.ContainsKey(scopeInterface))
            {
                OpenResource();
                return m_ScopeDictionary[scopeInterface].GetValue(ScopeInterfaces, null);
            }
            return null;
        }

        #endregion

        #region Tests
        /// <summary>
        /// Properties that gives access to test interfaces supported by the target coupler
        /// </summary>
        public ReadOnlyCollection<ETestInterface> TestInterfaceCollection
        {
            get
            {
                if (m_TestInterfaceList == null)
                {
                    if (m_TestDictionary == null)
                    {
                        CreateTestInterfaceList();
                    }
                    List<ETestInterface> list = new List<ETestInterface>(m_TestDictionary.Keys);
                    m_TestInterfaceList = list.AsReadOnly();
                }
                return m_TestInterfaceList;
            }
        }

        /// <summary>
        /// Fill the dictionnary of test interface containning only the interfaces supported.
        /// </summary>
        private void CreateTestInterfaceList()
        {
            m_TestDictionary = new Dictionary<ETestInterface, PropertyInfo>();

            // A null test container leaves an empty dictionary. TestInterfaceCollection is then
            // empty and GetTestInterface returns null for every value.
            if (TestInterfaces == null)
                return;

            Type type = TestInterfaces.GetType();
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo item in properties)
            {
                Type itemType = item.PropertyType;
               
                List<Type> interfaceList = new List<Type>(itemType.GetInterfaces());
                if (itemType.IsInterface)
                    interfaceList.Add(itemType);
               
                foreach (Type interfaceType in interfaceList)
                   
                    if (CTestEnumTool.IsFunctionality(interfaceType))
                    {
                        ETestInterface TestInterface = CTestEnumTool.ConvertFromType(interfaceType);
                        m_TestDictionary.Add(TestInterface, item);
                    }
            }
        }

        /// <summary>
        /// Return the test interface if it is supported.
        /// </summary>
        /// <param name="testInterface">Interface to get.</param>
        /// <returns>Interface to return or null.</returns>
        public Object GetTestInterface(ETestInterface testInterface)
        {
            if (m_TestDictionary == null)
                CreateTestInterfaceList();
            if (m_TestDictionary.ContainsKey(testInterface))
            {
                OpenResource();
                return m_TestDictionary[testInterface].GetValue(TestInterfaces, null);
            }
            return null;
        }

        #endregion

        #region Connects
        /// <summary>
        /// Properties that gives access to connect interfaces supported by the target coupler
        /// </summary>
        public ReadOnlyCollection<EConnectInterface> ConnectInterfaceCollection
        {
            get
            {
                if (m_ConnectInterfaceList == null)
                {
                    if (m_ConnectDictionary == null)
                    {
                        CreateConnectInterfaceList();
                    }
                    List<EConnectInterface> list = new List<EConnectInterface>(m_ConnectDictionary.Keys);
                    m_ConnectInterfaceList = list.AsReadOnly();
                }
                return m_ConnectInterfaceList;
            }
        }

        /// <summary>
        /// Fill the dictionnary of connect interface containning only the interfaces supported.
        /// </summary>
        private void CreateConnectInterfaceList()
        {
            m_ConnectDictionary = new Dictionary<EConnectInterface, PropertyInfo>();
            // The connect container is scanned the same way as scopes, but there is no reset on
            // failure.
            Type type = ConnectInterfaces.GetType();
            PropertyInfo[] properties = type.GetProperties();

            foreach (PropertyInfo item in properties)
            {
                Type itemType = item.PropertyType;

                List<Type> interfaceList = new List<Type>(itemType.GetInterfaces());
                if (itemType.IsInterface)
                    interfaceList.Add(itemType);

                foreach (Type interfaceType in interfaceList)

                    if (CConnectEnumTool.IsFunctionality(interfaceType))
                    {
                        EConnectInterface Connectinterface = CConnectEnumTool.ConvertFromType(interfaceType);
                        m_ConnectDictionary.Add(Connectinterface, item);
                    }
            }
        }

        /// <summary> 
        /// Return the connect interface if it is supported.
        /// </summary>
        /// <param name="connectInterface">Interface to get.</param>
        /// <returns>Interface to return or null.</returns>
        public Object GetConnectInterface(EConnectInterface connectInterface)
        {
            if (m_ConnectDictionary == null)
                CreateConnectInterfaceList();
            if (m_ConnectDictionary.ContainsKey(connectInterface))
            {
                OpenResource();
                return m_ConnectDictionary[connectInterface].GetValue(ConnectInterfaces, null);
            }
            return null;
        }


        /// <summary>
        /// Return the Hl simulators manager
        /// </summary>
        /// <returns></returns>
        public IHLSimulatorsManager GetSimulatorsManager()
        {
            // Discovery runs only from the NotDiscovered state. The manager is returned only when
            // the state is Discovered afterwards; any other state gives null. A later call retries
            // only if the state is back to NotDiscovered.
            if (m_SimulatorsManager.Discovered == CHLSimulatorsManager.HlsimulatorDiscoveryState.NotDiscovered)
            {
                m_SimulatorsManager.Init();
            }
            return m_SimulatorsManager.Discovered == CHLSimulatorsManager.HlsimulatorDiscoveryState.Discovered ? m_SimulatorsManager : null;
        }

        #endregion

        #region Exchange
        /// <summary>
        /// Open Communication of the Coupler.
        /// </summary>
        public void OpenResource()
        {
            // Without a motherboard helper or a communicator, opening is silently skipped and
            // m_isConnected stays false.
            if (m_comMB == null || m_communicator == null)
            {
                return;
            }

            // Makes repeated calls cheap: every interface getter calls this, and only the first
            // call reaches the device.
            if (m_isConnected)
            {
                return;
            }

            m_comMB.OpenResource(m_resourceID, m_couplerNumber, (int)m_openMode);

            // Every open mode except MpOpenForMeasurement hard-resets the coupler right after
            // opening.
            if (m_openMode != EMPOpenMode.MpOpenForMeasurement)
                m_comMB.ResetHard(m_couplerNumber);

            // Set only after the open, and the reset when one is done, succeed. If either throws,
            // the flag stays false and the next call tries again.
            m_isConnected = true;
        }

        /// <summary>
        /// Open the simulator Communication of the Coupler.
        /// </summary>
        public void OpenSimulatorResource()
        {
            // Always opens the simulator resource in MpOpenForMultiUsage, whatever m_openMode is
            // set to.
            if (m_comMB != null && m_communicator != null && m_SimulatorResourceID != 0 && !m_isSimulatorConnected)
            {
                m_comMB.OpenResource(m_SimulatorResourceID, m_couplerNumber, (int)EMPOpenMode.MpOpenForMultiUsage);
                m_isSimulatorConnected = true;
            }
        }

        /// <summary>
        /// Close Communication of the Coupler.
        /// </summary>
        public void CloseResource()
        {
            if (m_comMB == null || m_communicator == null)
            {
                return;
            }

            if (!m_isConnected)
            {
                return;
            }
            try
            {
                m_comMB.CloseResource(m_resourceID, m_couplerNumber);
            }
            finally
            {
                // Cleared in finally, so a failing close still leaves the coupler marked closed
                // and a later OpenResource reopens it.
                m_isConnected = false;
            }
        }

        /// <summary>
        /// Close the simulator Communication of the Coupler.
        /// </summary>
        public void CloseSimulatorResource()
        {
            if (m_comMB != null && m_communicator != null && m_SimulatorResourceID != 0 && m_isSimulatorConnected)
            {
                try
                {
                    m_comMB.CloseResource(m_SimulatorResourceID, m_couplerNumber);
                }
                finally
                {
                    m_isSimulatorConnected = false;
                }
            }
        }

        /// <summary>
        /// Break the current communication of the coupler.
        /// </summary>
        public void Abort()
        {
            // The abort command goes to the motherboard only while connected.
            if (m_comMB != null && m_communicator != null && m_isConnected)
                m_comMB.Abort(m_couplerNumber);
            // Reading ComConfig creates the config helper if needed. AbordTempo is therefore set
            // whether or not the coupler is connected.
            if (ComConfig != null)
                ComConfig.AbordTempo = true;
        }

        /// <summary>
        /// If the RLlc protocol property holds a CRLlc, its m_isOpen flag is cleared so that object
        /// no longer reports itself open after a reset. Every exception is swallowed, including the
        /// one raised when the protocol dictionary has not been built yet, in which case nothing is
        /// reset.
        /// </summary>
        private void ResetInterfaces()
        {
            try
            {
                PropertyInfo prop;
                if (m_protocolDictionary.TryGetValue(EProtocolInterface.RLlc, out prop))
                {
                    CRLlc rf = null;
                    if (prop.GetValue(ProtocolInterfaces, null) is IRLlc)
                        rf = prop.GetValue(ProtocolInterfaces, null) as CRLlc;

                    if (rf != null) rf.m_isOpen = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reset Hard (Suspicious).
        /// </summary>
        public void ResetHard()
        {
            // No-op unless connected. Interface state is reset before the hard reset is sent.
            if (m_comMB == null || m_isConnected == false)
                return;

            ResetInterfaces();
            m_comMB.ResetHard(m_couplerNumber);
        }

        /// <summary>
        /// ResetCommunication.
        /// </summary>
        public void ResetCommunication()
        {
            // Cleared first, so if CManager.ResetMB or the reopen throws, the coupler stays marked
            // as not connected.
            m_isConnected = false;
            ResetInterfaces();
            CManager.ResetMB(m_communicator, m_comMB, m_db);
            // Reopens with the daughter board's ResourceID, not m_resourceID, and always in
            // MpOpenForMultiUsage mode.
            m_comMB.OpenResource(DaughterBoard.ResourceID, CouplerNumber, (int)EMPOpenMode.MpOpenForMultiUsage);
            m_isConnected = true;
        }

        /// <summary>
        /// Return the last command received.
        /// </summary>
        public String LastReceivedAnswer
        {
            get
            {
                // Without a communicator the answer is an empty string, not null.
                if (m_communicator != null)
                    return m_communicator.LastReceivedAnswer;
                return string.Empty;
            }
        }

        /// <summary>
        /// Set the Eeprom instance.
        /// </summary>
        /// <param name="db">Instance of coupler eeprom.</param>
        public void SetDB(IDB db)
        {
            m_db = db;
        }

        /// <summary>
        /// Send low level command.
        /// </summary>
        /// <param name="activate">True ask to activate.</param>
        public void SendCommandLowLevel(Boolean activate)
        {
            // Sends one of two fixed command strings depending on activate, through SendCommand,
            // which appends the line ending.
            SendCommand(activate ? "MHSD 0000001C 00018000" : "MHSD 0000001C 00000000");
        }


        /// <summary>
        /// Send config command.
        /// </summary>
        /// <param name="isoActivate">True ask to activate.</param>
        /// <param name="swpActivate">True ask to activate.</param>
        /// <param name="activate">True ask to activate.</param>
        public void SendCommandConfig(Boolean isoActivate, Boolean swpActivate, Boolean activate)
        {
            // Packs the three flags into bits: iso is 1, swp is 2, activate is 4. For iso true,
            // swp false and activate true, b is 5 and the text is "LGCS 0005", because D4 pads to
            // four digits.
            byte b = 0;
            b += (byte)(isoActivate ? 1 : 0);
            b += (byte)(swpActivate ? 2 : 0);
            b += (byte)(activate ? 4 : 0);

            SendCommand(String.Format("LGCS {0:D4}", Convert.ToInt32(b)));

            // The low-level command always follows the config command and uses the same activate
            // flag.
            SendCommandLowLevel(activate);
        }

        /// <summary>
        /// Send byte command.
        /// </summary>
        /// <param name="command">command to send.</param>
        /// <returns>Answer</returns>
        public String SendCommand(String command)
        {
            // A trailing literal backslash followed by the letter r, two characters, is replaced
            // by a real carriage return. A command ending in those two characters therefore ends
            // in "\r" afterwards.
            if (command.EndsWith(@"\r"))
            {
                command = command.Remove(command.Length - 2);
                command = command.Insert(command.Length, "\r");
            }
            if (m_communicator != null)
            {
                // Ensures exactly one CRLF terminator. "X\r\n" is sent as is, "X\r" gets "\n", and
                // "X" gets "\r\n". The communicator's reply string is returned.
                if (command.EndsWith("\r\n"))
                    return m_communicator.SendString(command);
                if (command.EndsWith("\r"))
                    return m_communicator.SendString(command + "\n");
                return m_communicator.SendString(command + "\r\n");
            }
            //  MD07
            else if (this is CMP007)
            {
                // Without a communicator, a CMP007 instance forwards the command to the portable
                // spy device unchanged, with no line ending added. Device errors come back as
                // "ERR#" followed by the exception message.
                CSpyPortable spy = DaughterBoard.MotherBoard as CSpyPortable;
                if (spy != null)
                {
                    DALDETIA4.Interfaces.Communication.ICommunicationResult ret = spy.Device.SendCommand(command); // MD07 action
                    if (ret.HasError)
                    {
                        return "ERR#" + ret.Error.Exception.Message;
                    }
                    else
                        return ret.GetResult();
                }
            }
            return "ERR# 0012\r\n";   // Invalid use of the command.
        }

        /// <summary>
        /// Return all coupler eeprom.
        /// </summary>
        /// <returns>Coupler eeprom.</returns>
        public String EepromDump()
        {
            // Returns an empty string when not connected, when there is no helper or communicator,
            // and when the dump throws, because the exception is discarded.
            String result = string.Empty;
            if (m_comMB != null &&
                m_communicator != null &&
                m_isConnected)
            {
                try
                {
                    result = ComCouplerCommon.EepromDump();
                }
                catch (Exception e)
                {
                    e.ToString();
                }
            }
            return result;
        }

        #endregion

        #region CouplerFeature

        /// <summary>
        /// Return all activated coupler license.
        /// </summary>
        /// <returns>Activated coupler license.</returns>
        public virtual List<CLicense> GetLicenses()
        {
            // Virtual couplers report AvailableLicenses without querying anything, and that list
            // is not cached.
            if (IsVirtual)
                return AvailableLicenses;

            // Once read, licenses are never re-queried; reconnecting does not refresh the cache.
            if (_licensesList != null)
                return _licensesList;

            if (m_comMB == null || m_communicator == null)
            {
                // Here and on the next check, _licensesList is still null at this point, so a
                // coupler that is not ready returns null.
                return _licensesList;
            }

            if (m_isConnected == false)
            {
                return _licensesList;
            }

            try
            {

                // If the device query throws, _licensesList stays null and null is returned. If
                // only UpdateLicenseRemainingTime throws, the list read from the device is kept
                // and returned.
                _licensesList = ComCouplerCommon.GetLicenses(AvailableLicenses);

                UpdateLicenseRemainingTime();


            }
            catch (Exception)
            {
            }

            return _licensesList;
        }

        /// <summary>
        /// virtual method, by default retrun empty list of type trigger
        /// </summary>
        /// <returns></returns>
        public virtual List<ESignalTriggerMp007> GetTypeTriggerMp007()
        {
            // Default trigger list is empty; couplers with triggers override it.
            return new List<ESignalTriggerMp007>();
        }

        /// <summary>
        /// virtual method, by default retrun empty list of frame type trigger
        /// </summary>
        /// <returns></returns>
        public virtual List<EFrameTypeTriggerMp007> GetFrameTypeTriggerMp007()
        {
            return new List<EFrameTypeTriggerMp007>();
        }



        /// <summary>
        /// Default gives every license uint.MaxValue remaining hours; overriding couplers can
        /// compute real values. Null or empty lists are left untouched.
        /// </summary>
        protected virtual void UpdateLicenseRemainingTime()
        {
            if (_licensesList == null || _licensesList.Count <= 0)
                return;

            foreach (DALDETIA.CyriRia.Enumeration.CLicense license in _licensesList)
            {
                license.LicenseRemainingHours = uint.MaxValue;
            }
        }


        /// <summary>
        /// Return all fpga Version
        /// </summary>
        /// <returns>Fpga Version.</returns>
        public virtual List<DALDETIA.DB.DbFpga> GetAllFpgas()
        {
            // Always returns a one-entry list. A default DbFpga is used for virtual couplers and
            // when no daughter board is set.
            if (IsVirtual) 
                return new List<DALDETIA.DB.DbFpga> { new DALDETIA.DB.DbFpga() };

            if (DaughterBoard == null) 
                return new List<DALDETIA.DB.DbFpga> { new DALDETIA.DB.DbFpga() };

            return new List<DALDETIA.DB.DbFpga> {new DALDETIA.DB.DbFpga 
            { 
                // A negative ModuleConfig yields "N/A". Otherwise both numbers are joined with a
                // dot in invariant culture, so ModuleConfig 3 and FpgaRevision 12 give "3.12".
                Version = (DaughterBoard.Version.ModuleConfig < 0) ? "N/A" : DaughterBoard.Version.ModuleConfig.ToString(System.Globalization.CultureInfo.InvariantCulture) + "." + DaughterBoard.Version.FpgaRevision.ToString(System.Globalization.CultureInfo.InvariantCulture)

            } };
        }

        #endregion

        #region Check Coupler Resource License

        public virtual bool IsCouplerResourceAllocated()
        {
            // Short-circuits, so the device is queried through ComConfig only when the check is
            // not disabled.
            return HasCouplerResourceCheckDisabled || ComConfig.IsCouplerResourceAllocated();
        }

        #endregion

        #region Prepare Coupler
        /// <summary>
        /// Function to prepare the coupler, using only this function (without call ConnectProcess)
        /// </summary>
        /// <returns></returns>
        public virtual bool PrepareCoupler()
        {
            // Default preparation does nothing and reports success; subclasses override it when
            // they need setup steps.
            return true;
        }

        #endregion
    }
}
