/*
 * Models the SC1 contact coupler: each constructor registers the Face simulation protocol, and
 * groups of protocol, pin configuration, measurement, test and connect interfaces are built on
 * first access and cached for the coupler's lifetime. Which burst triggers, spy trigger outputs,
 * spy events and licenses are offered depends on three inputs: the license list from GetLicenses,
 * whether the coupler is virtual, and the daughter board driver version string. Those inputs are
 * read when each cached object is first built. Later license or board changes are not picked up by
 * objects that already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using DALDETIA.Config;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.Simulation;
using CSimProtocol = DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol;
using DALDETIA.Connect;
using DALDETIA.Protocol;
using DALDETIA.Scope;
using DALDETIA.Simulator;
using DALDETIA.SmartCard;
using DALDETIA.SmartCardBase;

using MPModel.DALDETIA;
using MPModel.Interfaces;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// SC1 Coupler Class definition 
    /// </summary>
    public class CSC1 : CouplerType.CouplerContact,
                               ICoupler,
                               MPModel.DALDETIA.ICouplerTS,
                               ICouplerInternal
    {
        /// <summary>
        /// Coupler name definition
        /// </summary>
        public new const string NAME = "SC1";

        /// <summary>
        /// Minimum delay value for UART Spy measures. Unit : sample
        /// </summary>
        private const int MIN_DELAY_MEASURE = 0;

        /// <summary>
        /// Maximum delay value for UART Spy measures. Unit : sample
        /// </summary>
        private const int MAX_DELAY_MEASURE = 300000000;

        /// <summary>
        /// Maximum sample count available for UART spy events
        /// </summary>
        private const int MAX_SAMPLE_COUNT = 8192;

        /// <summary>
        /// Minimum sample period available for UART spy events (unit: 20ns)
        /// </summary>
        private const int MIN_SAMPLE_PERIOD = 5;

        /// <summary>
        /// Maximum sample period available for UART spy events (unit: 20ns)
        /// </summary>
        private const int MAX_SAMPLE_PERIOD = 20 * 128;

        /// <summary>
        /// Number of current pins measured simultaneously
        /// </summary>
        private const int BURST_CURRENT_PINS_NB = 3;

        /// <summary>
        /// Number of voltage pins measured simultaneously
        /// </summary>
        private const int BURST_VOLTAGE_PINS_NB = 3;



        /// <summary>
        /// Each of these interface holders stays null until its property below is first read; that
        /// property then creates it and returns the same instance on every later read.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Created empty on the first read of PinStateAvailable; nothing in this class adds entries
        /// to it.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;
        /// <summary>
        /// Stays null until AvailableLicenses is first read, at which point AddLicenses fills it.
        /// </summary>
        private List<CLicense> m_available_licenses;
        private List<CouplerLed> _availableLeds;


        /// <summary>
        /// Gets the available coupler LED list.
        /// </summary>
        /// <value>The available coupler LED list.</value>
        public override List<CouplerLed> AvailableLeds
        {
            // The null-coalescing assignment creates the empty list on the first read only, so
            // every caller shares and can modify the same list.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

        #region constructors


        /// <summary>
        /// SC1 Coupler class constructor
        /// </summary>
        /// <param name="couplerNumber">Coupler number</param>
        /// <param name="resourceID">Resource local identifier</param>
        public CSC1(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            // Registers the Face simulation protocol with the simulator information held by the
            // base class, so the coupler advertises this simulation interface from construction.
            m_SimulatorInfo.AddSimulationInterface(CSimProtocol.GetSimProtocolFromValue((uint)ESimProtocol.Face));
        }

        /// <summary>
        /// Creates a CSC1 coupler instance
        /// </summary>
        /// <param name="couplerNumber">Coupler number</param>
        /// <param name="resourceID">Resource local identifier</param>
        /// <param name="SimulatorResourceID">Simulator resource local identifier</param>
        public CSC1(byte couplerNumber, int resourceID, int SimulatorResourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, SimulatorResourceID, communicator)
        {
            // Performs the same Face registration as the other constructor; the only difference is
            // the simulator resource identifier passed to the base.
            m_SimulatorInfo.AddSimulationInterface(CSimProtocol.GetSimProtocolFromValue((uint)ESimProtocol.Face));
        }

        #endregion


        /// <summary>
        /// Returned as object, so callers must cast to the private nested type's members by other
        /// means; the instance is created once with the base class ComConfig.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
                    m_protocolInterfaces = new CProtocolInterfaces(this,ComConfig);
                }
                return m_protocolInterfaces;
            }
        }

        /// <summary>
        /// The configuration holder builds its pin table only when a pin property is first read,
        /// not when this property is.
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
        /// The scope holder computes its trigger lists in its constructor, so licenses and driver
        /// version are sampled at this first access.
        /// </summary>
        internal override object ScopeInterfaces
        {
            get
            {
                if (m_scopeInterfaces == null)
                {
                    // ComMeasure comes from the base class and is shared by the burst measure and
                    // spy created later.
                    m_scopeInterfaces = new CScopeInterfaces(ComMeasure, this);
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
                    // The test holder has no members, so this returns an empty object that is only
                    // created once.
                    m_testInterfaces = new CTestInterfaces();
                }
                return m_testInterfaces;
            }
        }

        internal override object ConnectInterfaces
        {
            get
            {
                // The connect holder keeps both the common communication channel and this coupler.
                if (m_connectInterfaces == null)
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                return m_connectInterfaces;
            }
        }

        /// <summary>
        /// Lazily computes the license list; the AddLicenses call happens on the first read only,
        /// provided it leaves the field non-null.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                if (m_available_licenses == null)
                    AddLicenses();
                return m_available_licenses;
            }
        }



        /// <summary>
        /// Name of the coupler
        /// </summary>
        public override string Name
        {
            get { return CSC1.NAME; }
        }

        /// <summary>
        /// List of protocol the SC1 can use
        /// </summary>
        public List<DALDETIA.Protocol.EProtocols> Protocols
        {
            get
            {
                // A new empty list is built on every call, so items a caller adds are not kept by
                // the coupler.
                List<DALDETIA.Protocol.EProtocols> listProtocol = new List<DALDETIA.Protocol.EProtocols>();
                return listProtocol;
            }
        }

        /// <summary>
        /// List of State available for cards pins 
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                if (m_pinStateAvailable == null)
                {
                    // Returns the same dictionary on every call after the first, so callers share
                    // its contents.
                    m_pinStateAvailable = new Dictionary<EPin, List<EPinState>>();
                }
                return m_pinStateAvailable;
            }
        }

        /// <summary>
        /// True if Coupler Must Check Authentification
        /// </summary>
        public bool MustCheckAuth
        {
            get
            {
                // Fixed to true for SC1; authentication checking is always required.
                return true;
            }
        }

        /// <summary>
        /// True if the script plugin is enabled for this coupler
        /// </summary>
        public bool IsPluginScriptEnable
        {
            get
            {
                // Of the three plugin flags, only the script plugin is enabled; the test and
                // simulator flags below are fixed to false.
                return true;
            }
        }

        /// <summary>
        /// True if the test plugin is enabled for this coupler
        /// </summary>
        public bool IsPluginTestEnable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True if the simulator plugin is enabled for this coupler
        /// </summary>
        public bool IsPluginSimulatorEnable
        {
            get
            {
                return false;
            }
        }

        #region soons to be removed items



        void ICoupler.SetTimeout(Int32 timeout)
        {
            // Explicit ICoupler implementation that stores the value in the inherited Timeout
            // property.
            Timeout = timeout;
        }

        /// <summary>
        /// Returns true with an empty description when the event is listed by the spy, or when no
        /// spy list can be checked. On false, it explains whether the event is license-bound or
        /// simply unsupported.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            // Starts as available, so the method answers true whenever the scope interfaces have
            // not been built yet.
            bool benefit = true;
            errorDescription = String.Empty;
            // Reading Spy here creates the CSpy on first access if the scope holder exists, which
            // also evaluates the spy event list against current licenses.
            if (m_scopeInterfaces != null && m_scopeInterfaces.Spy != null && m_scopeInterfaces.Spy.AvailableEvents != null)
            {
                bool found = false;
                // Linear search over the spy's event array; it stops at the first match.
                for (int i = 0; i < m_scopeInterfaces.Spy.AvailableEvents.Length; i++)
                {
                    if (m_scopeInterfaces.Spy.AvailableEvents[i] == spyEvent)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    benefit = false;
                    // These five events are exactly the ones GetAvailableSpyEvents adds only under
                    // the SWP license or for a virtual coupler. A missing one is therefore
                    // reported as a missing SWP license for this coupler name.
                    if (spyEvent == ESpyEvents.BaudRateVariation || spyEvent == ESpyEvents.UartError || spyEvent == ESpyEvents.SwpSlave ||
                        spyEvent == ESpyEvents.UartSpyManual || spyEvent == ESpyEvents.Uart)
                    {
                        errorDescription = CLicense.GetNoLicenceMessage(CLicense.LICENSE_SWP, Name);
                    }
                    else
                    {
                        // Any other absent event gets the generic not-available resource message.
                        errorDescription = CResources.SpyEventNotAvailable;
                    }
                }

            }
            return benefit;
        }
        #endregion

        #region Private members

        /// <summary>
        /// Adds the licenses to the list of available licenses
        /// </summary>
        private void AddLicenses()
        {
            // Starts from the device licenses for the SC1 name. The SWP license may then be
            // removed depending on the daughter board.
            m_available_licenses = CLicense.GetLicensesForDevice(NAME);
            // The check uses a string comparison of the driver version, not a numeric one. For
            // example, "1.04" compares at or below "1.05" and enters this branch, while "1.12R04"
            // compares above it and keeps SWP. A missing daughter board also enters the branch.
            if ((DaughterBoard == null) || (DaughterBoard.Version.DriverVersion.CompareTo("1.05") <= 0))
            {
                
                // A virtual coupler keeps the full device license list even with no board or an
                // old driver.
                if (IsVirtual)
                {
                    return;
                }
                else
                {
                    // A physical coupler with no board, or with a driver version at or below
                    // "1.05", loses the SWP license.
                    m_available_licenses.Remove(CLicense.LICENSE_SWP);
                }
            }
            
        }


        /// <summary>
        /// Manages Protocol interfaces
        /// </summary>
        private class CProtocolInterfaces
        {
            /// <summary>
            /// Holds the coupler for license checks and the configuration channel for the
            /// miscellaneous interface. The two protocol objects are created on demand.
            /// </summary>
            private ICoupler    m_coupler;
            private CRMisc      m_misc;
            private CSSwp       m_SSWP;
            private CComConfig  m_comConfig;

            internal CProtocolInterfaces(ICoupler attachedCoupler, CComConfig comConfig)
            {
                m_coupler = attachedCoupler;
                m_comConfig = comConfig;
            }

            /// <summary>
            /// The license test runs on every read, before the cache is consulted, so a previously
            /// created instance is hidden again if the license disappears.
            /// </summary>
            public CSSwp SSWP
            {
                get
                {
                    // A null or virtual coupler skips the license test and always gets the
                    // interface.
                    if ((m_coupler != null) && (!m_coupler.IsVirtual))
                    {
                        List<CLicense> licenses = m_coupler.GetLicenses();
                        // For a physical coupler this requires the USB license; a null license
                        // list also yields null.
                        if ((licenses == null) || (!licenses.Contains(CLicense.LICENSE_USB)))
                        {
                            return null;
                        }
                    }
                    if (m_SSWP == null)
                        m_SSWP = new CSSwp(m_coupler);
                    return m_SSWP;
                }
            }
            public CRMisc RMisc
            {
                get
                {
                    // Created once from the configuration channel with no license condition.
                    if (m_misc == null)
                        m_misc = new CRMisc(m_comConfig);
                    return m_misc;
                }
            }
        }

        /// <summary>
        /// Manages physical configuration interfaces
        /// </summary>
        private class CConfigInterfaces
        {
            protected ICoupler m_coupler;
            /// <summary>
            /// Typed as the contact base class, whose PinConfiguration builds the pin table by
            /// reflection over the SC1 parameter object on first access.
            /// </summary>
            protected CContactPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                // Only the parameter object is created here; the pin table is not sorted until a
                // pin property is read.
                m_params = new CSC1PhysicalParams(attachedCoupler);
            }


            /// <summary>
            /// Configuration interface of the pin C3
            /// </summary>
            public IConfigInterface PinC3
            {
                // The contact base always adds keys C1, C2, C3, C4, C6, C7 and C8 when sorting, so
                // this lookup and the ones below find their key. Only C3 to C8 are exposed by this
                // class.
                get { return m_params.PinConfiguration[(EConfigInterface.PinC3)]; }
            }

            /// <summary>
            /// Configuration interface of the pin C4
            /// </summary>
            public IConfigInterface PinC4
            {
                get { return m_params.PinConfiguration[(EConfigInterface.PinC4)]; }
            }

            /// <summary>
            /// Configuration interface of the pin C6
            /// </summary>
            public IConfigInterface PinC6
            {
                get { return m_params.PinConfiguration[(EConfigInterface.PinC6)]; }
            }

            /// <summary>
            /// Configuration interface of the pin C7
            /// </summary>
            public IConfigInterface PinC7
            {
                get { return m_params.PinConfiguration[(EConfigInterface.PinC7)]; }
            }

            /// <summary>
            /// Configuration interface of the pin C8
            /// </summary>
            public IConfigInterface PinC8
            {
                get { return m_params.PinConfiguration[(EConfigInterface.PinC8)]; }
            }
        }

        /// <summary>
        /// Manages coupler's measurement interfaces 
        /// </summary>
        private class CScopeInterfaces
        {
            /// <summary>
            /// Current ranges offered for pin C1 in burst measures; C1 has three ranges, whereas C6
            /// and C7 below have one each.
            /// </summary>
            private ECurrentRange[] C1_RANGES = new ECurrentRange[] { ECurrentRange._150nA,
                                                                          ECurrentRange._1uA, 
                                                                          ECurrentRange._25uA, 
                                                                          };
            private ECurrentRange[] C6_RANGES = new ECurrentRange[] { ECurrentRange._125mA };
            private ECurrentRange[] C7_RANGES = new ECurrentRange[] { ECurrentRange._125mA };

            /// <summary>
            /// Base trigger set available to every coupler. For a physical coupler, the constructor
            /// replaces this array with an extended copy.
            /// </summary>
            private EMeasureTrigger[] BURST_TRIGGER = new EMeasureTrigger[] {EMeasureTrigger.A1R,
                                                                                EMeasureTrigger.A1F,

                                                                                EMeasureTrigger.A2R,
                                                                                EMeasureTrigger.A2F,

                                                                                EMeasureTrigger.A3R,
                                                                                EMeasureTrigger.A3F,

                                                                                EMeasureTrigger.A4R,
                                                                                EMeasureTrigger.A4F,

                                                                                EMeasureTrigger.A6R,
                                                                                EMeasureTrigger.A6F,

                                                                                EMeasureTrigger.A7R,
                                                                                EMeasureTrigger.A7F,

                                                                                EMeasureTrigger.Uart1,
                                                                                EMeasureTrigger.Uart2,

                                                                                EMeasureTrigger.Swp,
                                                                                EMeasureTrigger.SwpUpdateOutIdle,

                                                                                EMeasureTrigger.SwpError,
                                                                                EMeasureTrigger.SwpUpdateOutContact
                                                                            };
            /// <summary>
            /// Base spy trigger outputs. The constructor may append SWP, slow Vcc and skimming
            /// entries, and the result is shared by both the burst measure and the spy.
            /// </summary>
            private ESpyTriggerOut[] BURST_TRIGGER_OUT = new ESpyTriggerOut[]{ ESpyTriggerOut.NoneProcessing,
                                                                                ESpyTriggerOut.A1R,
                                                                                ESpyTriggerOut.A2R,
                                                                                ESpyTriggerOut.A3R,
                                                                                ESpyTriggerOut.A4R,
                                                                                ESpyTriggerOut.A6R,
                                                                                ESpyTriggerOut.A7R,
                                                                                ESpyTriggerOut.A8R,
                                                                                ESpyTriggerOut.Uart1Frame,
                                                                                ESpyTriggerOut.Uart2Frame,
                                                                                ESpyTriggerOut.VccRise,
                                                                                ESpyTriggerOut.VccFall,
                                                                                ESpyTriggerOut.SkimmingRecordBusy,
                                                                                ESpyTriggerOut.SkimmingBusy,
                                                                                ESpyTriggerOut.IoError,
                                                                              };

            private CComMeasure m_comMeasure;
            private CBurstMeasure m_burstMeasure;
            private CSpy m_spy;
            private ICoupler m_coupler;

            /// <summary>
            /// Field initializers have already run when this body starts, so the base arrays can be
            /// copied before they are extended.
            /// </summary>
            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                // With a null or virtual coupler the base trigger arrays are kept unchanged and no
                // licenses are read.
                if ((attachedCoupler != null) && (!attachedCoupler.IsVirtual))
                {
                    List<EMeasureTrigger> availableTriggers = new List<EMeasureTrigger>();
                    List<ESpyTriggerOut> availableTriggerOut = new List<ESpyTriggerOut>();
                    List<CLicense> licenses = attachedCoupler.GetLicenses();

    
                    // Copies the base sets into lists so license- and version-dependent entries
                    // can be appended.
                    availableTriggers.AddRange(BURST_TRIGGER);
                    availableTriggerOut.AddRange(BURST_TRIGGER_OUT);

                    // The SWP license adds twelve trigger sources and nine trigger outputs.
                    if ((licenses != null && licenses.Contains(CLicense.LICENSE_SWP)) || attachedCoupler.IsVirtual)
                    {
                        availableTriggers.Add(EMeasureTrigger.UartError);
                        availableTriggers.Add(EMeasureTrigger.BaudRateLost);
                        availableTriggers.Add(EMeasureTrigger.SlaveSwpFrame);
                        availableTriggers.Add(EMeasureTrigger.SlaveSwpBeginMessage);
                        availableTriggers.Add(EMeasureTrigger.SlaveSwpEndMessage);
                        availableTriggers.Add(EMeasureTrigger.MasterSwpError);
                        availableTriggers.Add(EMeasureTrigger.SwpActivation);
                        availableTriggers.Add(EMeasureTrigger.SwpDeactivation);
                        availableTriggers.Add(EMeasureTrigger.MasterSwpFrame);
                        availableTriggers.Add(EMeasureTrigger.SlaveSwpError);
                        availableTriggers.Add(EMeasureTrigger.Uart1Error);
                        availableTriggers.Add(EMeasureTrigger.Uart2Error);

                        // Spy Events available with license SWP
                        availableTriggerOut.Add(ESpyTriggerOut.UartError);
                        availableTriggerOut.Add(ESpyTriggerOut.BaudRateLost);
                        availableTriggerOut.Add(ESpyTriggerOut.SwpBeginMessage);
                        availableTriggerOut.Add(ESpyTriggerOut.SwpEndOfMessage);
                        availableTriggerOut.Add(ESpyTriggerOut.SwpError);
                        availableTriggerOut.Add(ESpyTriggerOut.SwpActivation);
                        availableTriggerOut.Add(ESpyTriggerOut.SwpDeactivation);
                        availableTriggerOut.Add(ESpyTriggerOut.SwpSlaveFrame);
                        availableTriggerOut.Add(ESpyTriggerOut.SwpMasterFrame);
                    }
                    // A string comparison of the driver version against "1.12R04" decides whether
                    // skimming outputs are added. For example, "1.12R05" qualifies while "1.11"
                    // does not.
                    if ((attachedCoupler.DaughterBoard != null) && (attachedCoupler.DaughterBoard.Version.DriverVersion.CompareTo("1.12R04") >= 0))
                    {
                        if (licenses != null && licenses.Contains(CLicense.LICENSE_SWP))
                        {
                            // Slow Vcc outputs need both the newer driver and the SWP license.
                            availableTriggerOut.Add(ESpyTriggerOut.VccSlowOrder);
                            availableTriggerOut.Add(ESpyTriggerOut.VccSlowSynchro);
                        }
                        // These two outputs are appended even though the base array already lists
                        // them, so the resulting array can contain each twice.
                        availableTriggerOut.Add(ESpyTriggerOut.SkimmingBusy);
                        availableTriggerOut.Add(ESpyTriggerOut.SkimmingRecordBusy);
                    }
                    // Overwrites the instance arrays so that BurstMeasure and Spy, created later,
                    // receive the extended sets.
                    BURST_TRIGGER_OUT = availableTriggerOut.ToArray();
                    BURST_TRIGGER = availableTriggers.ToArray();

                }
                m_coupler = attachedCoupler;
                m_comMeasure = comMeasure;
            }

            public CBurstMeasure BurstMeasure
            {
                get
                {
                    // Built once; later calls return the same measure regardless of license
                    // changes.
                    if (m_burstMeasure == null)
                    {
                        // Three current pins, C1, C6 and C7, each given its own range set built
                        // from the arrays above.
                        CMeasurePin[] currentPins = new CMeasurePin[BURST_CURRENT_PINS_NB];
                        currentPins[0] = new CMeasurePin(EPin.C1, CScopeTools.CreateMultipleRange(C1_RANGES));
                        currentPins[1] = new CMeasurePin(EPin.C6, CScopeTools.CreateMultipleRange(C6_RANGES));
                        currentPins[2] = new CMeasurePin(EPin.C7, CScopeTools.CreateMultipleRange(C7_RANGES));

                        CMeasurePin[] voltagePins = new CMeasurePin[BURST_VOLTAGE_PINS_NB];
                        // The same three pins for voltage, passed with no range set.
                        voltagePins[0] = new CMeasurePin(EPin.C1, null);
                        voltagePins[1] = new CMeasurePin(EPin.C6, null);
                        voltagePins[2] = new CMeasurePin(EPin.C7, null);

                        // Delay bounds are the outer class constants, 0 to 300000000 samples, and
                        // the trigger arrays are whatever the constructor left in the fields.
                        m_burstMeasure = new CBurstMeasure(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE, null, null, BURST_TRIGGER, BURST_TRIGGER_OUT, currentPins, voltagePins);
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
                        // The spy event list is computed here, at first access, while the trigger
                        // outputs come from the array fixed at construction.
                        m_spy = new CSpy(m_comMeasure, GetAvailableSpyEvents().ToArray(), BURST_TRIGGER_OUT, m_coupler);
                    }
                    return m_spy;
                }
            }

            /// <summary>
            /// Returns the supported UART spy event list 
            /// </summary>
            /// <returns>the available Spy Events</returns>
            private List<ESpyEvents> GetAvailableSpyEvents()
            {
                // Events every SC1 offers regardless of license or board version.
                List<ESpyEvents> spyEvents = new List<ESpyEvents>()
                {
                    ESpyEvents.Uart1_OUT_Spy,
                    ESpyEvents.Uart2_OUT_Spy,

                    ESpyEvents.VccFall,
                    ESpyEvents.VccRise,

                    ESpyEvents.VccFast,
                    ESpyEvents.VccSlow,

                    ESpyEvents.IoErrorResponse,
                    ESpyEvents.IoBadTs,

                    ESpyEvents.OverCurrentFall,

                    ESpyEvents.QuickVccDownResponse,
                    ESpyEvents.QuickVccUpResponse,

                    ESpyEvents.QuickVccAndClockDownResponse,
                    ESpyEvents.QuickVccAndClockUpResponse,
                    ESpyEvents.IoVariationBeforeVccRising,
                };

                // Requires a non-null coupler, since it is dereferenced here without a check.
                List<CLicense> licenses = m_coupler.GetLicenses();
                // A virtual coupler is granted the SWP events even without a license. The scope
                // holder's trigger arrays, however, are left at their base values for a virtual
                // coupler.
                if ((licenses != null && licenses.Contains(CLicense.LICENSE_SWP)) || m_coupler.IsVirtual)
                {
                    // Spy Events available with license SWP
                    spyEvents.Add(ESpyEvents.UartError);
                    spyEvents.Add(ESpyEvents.BaudRateVariation);
                    spyEvents.Add(ESpyEvents.SwpSlave);
                    spyEvents.Add(ESpyEvents.UartSpyManual);
                    spyEvents.Add(ESpyEvents.Uart);
                } 

                // Card skimming is offered to a virtual coupler, or to a physical one whose driver
                // version string compares at or above "1.12R04".
                if ((m_coupler.IsVirtual)||(( m_coupler.DaughterBoard != null) && ( m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.12R04") >= 0 )))
                {
                    spyEvents.Add(ESpyEvents.CardSkimming);
                }


                // Returns a new list on each call; Spy converts it to an array once.
                return spyEvents;
            }
        }

        /// <summary>
        /// Manages couplers test interfaces
        /// </summary>
        private class CTestInterfaces
        {
            /// <summary>
            /// Exposes no interfaces; TestInterfaces returns an instance of this empty holder.
            /// </summary>
            internal CTestInterfaces()
            {
            }
        }

        /// <summary>
        /// Manages simulator interfaces 
        /// </summary>
        private class CSimulatorInterfaces
        {
            /// <summary>
            /// Both simulators share one high-level contact simulator channel and are created on
            /// first access.
            /// </summary>
            private CIsoSimulator m_IsoSimulator;
            private CSwpSimulator m_SwpSimulator;

            private CComContactSimulatorHighLevelMode m_comSimulator;

            internal CSimulatorInterfaces(CComContactSimulatorHighLevelMode comSimulator)
            {
                m_comSimulator = comSimulator;
            }

            public CIsoSimulator IsoSimulator
            {
                get
                {
                    if (m_IsoSimulator == null)
                    {
                        // The ISO simulator receives the ISO event list from CSimEvent.
                        m_IsoSimulator = new CIsoSimulator(m_comSimulator, CSimEvent.IsoEventList);
                    }
                    return m_IsoSimulator;
                }
            }


            public CSwpSimulator SwpSimulator
            {
                get
                {
                    if (m_SwpSimulator == null)
                    {
                        // The SWP simulator receives the SWP event list from CSimEvent, with the
                        // same channel as the ISO simulator.
                        m_SwpSimulator = new CSwpSimulator(m_comSimulator, CSimEvent.SwpEventList);
                    }
                    return m_SwpSimulator;
                }
            }

        }

        /// <summary>
        /// Manages connect interfaces
        /// </summary>
        private class CConnectInterfaces
        {
            CCouplerCommon m_couplerCommon;
          
            CComCouplerCommon m_comCouplerCommon;
            private ICoupler m_coupler;

            /// <summary>
            /// Stores the communication channel and the coupler; the common object below is built
            /// from the coupler alone.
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
                        // Created once on first read and reused afterwards.
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }
                    return m_couplerCommon;
                }
            }
        }


        #endregion
    }
}
