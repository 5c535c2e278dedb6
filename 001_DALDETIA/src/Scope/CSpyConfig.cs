/*
 * Holds the settings of a spy capture, such as clock divider, event masks, sensitivities, trigger
 * options and display flags, and reports edits through one PropertyChanged event that carries a
 * property name. The constructor loads most settings from the private default constants. It also
 * wires the two contactless protocol masks so that their own change events are re-raised by this
 * object, with this object as sender. Setters fall into three groups. Most raise the event only
 * when the value actually changes, and some raise it on every assignment. SpyChars,
 * KeepTraceFileNames, TriggerRemote, ClkModeAvailable and SelectedLabelPinC6 raise nothing, so
 * listeners never learn of edits to them.
 */
using System;
using System.Xml.Serialization;
using MPModel.DALDETIA;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Scope.Spy;
using DALDETIA.Tools;

namespace DALDETIA.Scope
{
    #region CSpyConfigCL

    public class CSpyConfig : ISpyConfigTS
    {
        /// <summary>
        /// These defaults are copied into the fields by the constructor, so changing one changes
        /// what a new instance starts with but leaves instances already built untouched.
        /// </summary>
        private const EClockDivider DEFAULT_CLOCK_DIVIDER = EClockDivider.Div_8192;
        private const ESpyClockMode DEFAULT_CLOCK_MODE = ESpyClockMode.Cycle;
        private const bool DEFAULT_EXTERNAL_SPY_ENABLED = true;
        private const int DEFAULT_ISO_SENSITIVITY = 50;
        private const int DEFAULT_S2DETECTION_THRESHOLD = 300;
        private const ESpyEvents DEFAULT_EVENT_MASK = ESpyEvents.ALL;
        private const EMode DEFAULT_MODE = EMode.Local;
        private const EClSpyEvent DEFAULT_EVENT_CL = EClSpyEvent.ALL;
        private const ESpyTriggerOut DEFAULT_TRIGGER_OUT = ESpyTriggerOut.Unused;
        private const int DEFAULT_START_BIT_COUNT = 0;
        private const ESpyTriggerOutFrameDelayType DEFAULT_FRAME_DELAY_TYPE = ESpyTriggerOutFrameDelayType.Disabled;
        private const int DEFAULT_FRAME_DELAY = 0;
        private const string DEFAULT_FRAME_PATTERN = "";
        private const string DEFAULT_FRAME_MASK = "";
        private EClockDivider m_clockDivider;
        /// <summary>
        /// Backs TimeUnit; its type is ESpyClockMode and it starts from DEFAULT_CLOCK_MODE, which
        /// is Cycle.
        /// </summary>
        private ESpyClockMode m_timeUnit;
        private ESpyEvents m_events;
        private EClSpyEvent m_clEvents;
        private CClProtocolSpiedMask m_clProtocolMask;
        private CClVhbrProtocolSpiedMask _clVhbrMask;
        private int m_isoSensitivity;
        /// <summary>
        /// Backs SwpSensitivity and starts from DEFAULT_S2DETECTION_THRESHOLD, 300, while
        /// IsoSensitivity starts at 50.
        /// </summary>
        private int m_SwpSensitivity;
        private bool m_externalSpyEnabled;
        private ESpyTriggerOut m_TriggerOut;
        private int m_startBitCount;
        private ESpyTriggerOutFrameDelayType m_TriggerOutFrameDelayType;
        private int m_TriggerOutFrameDelay;
        private string m_TriggerOutFramePattern;
        private string m_TriggerOutFrameMask;
        private bool m_noiseFilteringEnabled;
        private EMode m_mode;
        private bool m_isContactLess;
        private bool m_isContactLessSimulator;
        private CVccAnalog m_vccAnalog;
        private CIccAnalog m_iccAnalog;
        private bool _startOnTrigIn;

        private bool m_spyChars;

        /// <summary>
        /// Indicate if the trace file name has to be the same as the file open for playing.
        /// </summary>
        private bool m_KeepTraceFileNames;

        /// <summary>
        /// When enabled in review mode, the external spied messages are display in the same axis
        /// as the OS spied messages. The time stamps are also in sync.
        /// </summary>
        private bool m_superimpose;

        /// <summary>
        /// Backs SelectedLabelPinC6; it starts null and its setter raises no event.
        /// </summary>
        private string _selectedLabelPinC6;

        /// <summary>
        /// Except for _selectedFrameTypeTrigger, the constructor does not set the trigger and
        /// display fields from here down, so they start false, null or at their enum's zero value.
        /// </summary>
        private bool _triggerEnableMp007;
        private string _triggerFrame;
        private bool _startSpyTrigger;
        private ESignalTriggerMp007 _selectedSignalTrigger;
        private EFrameTypeTriggerMp007 _selectedFrameTypeTrigger;
        private bool _singleModeTrigger;
        private bool _isoDisplay;
        private bool _swpDisplay;
        private bool _lowLevelDisplay;

        /// <summary>
        /// Assigns fields directly instead of going through the properties, so construction raises
        /// no PropertyChanged; Superimpose and StartOnTrigIn are not assigned and start false.
        /// </summary>
        public CSpyConfig()
        {
            m_clockDivider = DEFAULT_CLOCK_DIVIDER;
            m_timeUnit = DEFAULT_CLOCK_MODE;
            m_events = DEFAULT_EVENT_MASK;
            m_isoSensitivity = DEFAULT_ISO_SENSITIVITY;
            m_SwpSensitivity = DEFAULT_S2DETECTION_THRESHOLD;
            m_externalSpyEnabled = DEFAULT_EXTERNAL_SPY_ENABLED;
            m_clEvents = DEFAULT_EVENT_CL;
            m_mode = DEFAULT_MODE;
            m_TriggerOut = DEFAULT_TRIGGER_OUT;
            m_startBitCount = DEFAULT_START_BIT_COUNT;
            m_TriggerOutFrameDelayType = DEFAULT_FRAME_DELAY_TYPE;
            m_TriggerOutFrameDelay = DEFAULT_FRAME_DELAY;
            m_TriggerOutFramePattern = DEFAULT_FRAME_PATTERN;
            m_TriggerOutFrameMask = DEFAULT_FRAME_MASK;
            m_noiseFilteringEnabled = false;
            m_isContactLess = false;
            m_isContactLessSimulator = false;
            m_vccAnalog = new CVccAnalog();
            m_iccAnalog = new CIccAnalog();
            m_spyChars = false;
            m_KeepTraceFileNames = false;
            m_clProtocolMask = new CClProtocolSpiedMask();
            // Subscribing here means a change inside the default mask reaches this object's
            // listeners even though the mask was never assigned through ClProtocolMask.
            m_clProtocolMask.PropertyChanged += m_clProtocolMask_PropertyChanged;
            _clVhbrMask = new CClVhbrProtocolSpiedMask();
            _clVhbrMask.PropertyChanged += _clVhbrMask_PropertyChanged;
            ClkModeAvailable = true; //Default setting is CC number of clocks and not Time.

            // Set on the field, so no event is raised; SelectedSignalTrigger is left at its enum's
            // zero value.
            _selectedFrameTypeTrigger = EFrameTypeTriggerMp007.Frame;
        }

        /// <summary>
        /// parameter indicate if the spy record will start at the beginning of a frame with the trigger
        /// </summary>
        public bool StartOnTrigIn
        {
            get { return _startOnTrigIn; }
            set
            {
                // Not guarded: every assignment raises StartOnTrigIn, even when the value is
                // unchanged, unlike the guarded setters below.
                _startOnTrigIn = value;
                OnPropertyChanged(new CStringEventArgs("StartOnTrigIn"));
            }
        }
        public bool SpyChars
        {
            get { return m_spyChars; }
            // No event is raised, so PropertyChanged listeners are not told when this flag
            // changes.
            set { m_spyChars = value; }
        }

        public bool Superimpose
        {
            get { return m_superimpose; }
            set
            {
                // The guard makes repeated assignments silent: setting true twice starting from
                // false raises exactly one event.
                if (m_superimpose != value)
                {
                    m_superimpose = value;
                    OnPropertyChanged(new CStringEventArgs("Superimpose"));
                }
            }
        }

        public bool KeepTraceFileNames
        {
            get { return m_KeepTraceFileNames; }
            // Stored silently, like SpyChars.
            set { m_KeepTraceFileNames = value; }
        }

        #region properties
        public EClockDivider ClockDivider
        {
            get { return m_clockDivider; }
            set
            {
                if (m_clockDivider != value)
                {
                    m_clockDivider = value;
                    OnPropertyChanged(new CStringEventArgs("ClockDivider"));
                }
            }

        }

        public ESpyClockMode TimeUnit
        {
            get { return m_timeUnit; }
            set
            {
                if (m_timeUnit != value)
                {
                    m_timeUnit = value;
                    OnPropertyChanged(new CStringEventArgs("TimeUnit"));
                }
            }

        }

        public ESpyEvents Events
        {
            get { return m_events; }
            set
            {
                if (m_events != value)
                {
                    m_events = value;
                    OnPropertyChanged(new CStringEventArgs("Events"));
                }
            }
        }


        public EClSpyEvent ClEvents
        {
            get { return m_clEvents; }
            set
            {
                if (m_clEvents != value)
                {
                    m_clEvents = value;
                    OnPropertyChanged(new CStringEventArgs("ClEvents"));
                }
            }
        }


        public CClProtocolSpiedMask ClProtocolMask
        {
            get { return m_clProtocolMask; }
            set
            {
                if (m_clProtocolMask != value)
                {
                    // The old mask is unhooked first so that later edits to it no longer surface
                    // here. Null is accepted on either side and simply leaves no subscription,
                    // after which the getter returns null.
                    if (m_clProtocolMask != null) m_clProtocolMask.PropertyChanged -= m_clProtocolMask_PropertyChanged;
                    m_clProtocolMask = value;
                    if (m_clProtocolMask != null) m_clProtocolMask.PropertyChanged += m_clProtocolMask_PropertyChanged;
                    // The name sent here is the property name, whereas edits made inside the mask
                    // are forwarded with the mask's own argument.
                    OnPropertyChanged(new CStringEventArgs("ClProtocolMask"));
                }
            }
        }
        public CClVhbrProtocolSpiedMask ClVhbrMask
        {
            get { return _clVhbrMask; }
            set
            {
                if (_clVhbrMask != value)
                {
                    if (_clVhbrMask != null) _clVhbrMask.PropertyChanged -= _clVhbrMask_PropertyChanged;
                    _clVhbrMask = value;
                    if (_clVhbrMask != null) _clVhbrMask.PropertyChanged += _clVhbrMask_PropertyChanged;
                    // The name sent is CVhbrMask, so a listener filtering by name must match that
                    // exact string for this property.
                    OnPropertyChanged(new CStringEventArgs("CVhbrMask"));
                }
            }
        }

        /// <summary>
        /// Any int is stored; no range check is made here, and it defaults to 50.
        /// </summary>
        public int IsoSensitivity
        {
            get { return m_isoSensitivity; }
            set
            {
                if (m_isoSensitivity != value)
                {
                    m_isoSensitivity = value;
                    OnPropertyChanged(new CStringEventArgs("IsoSensitivity"));
                }
            }
        }

        /// <summary>
        /// Any int is stored; no range check is made here, and it defaults to 300.
        /// </summary>
        public int SwpSensitivity
        {
            get { return m_SwpSensitivity; }
            set
            {
                if (m_SwpSensitivity != value)
                {
                    m_SwpSensitivity = value;
                    OnPropertyChanged(new CStringEventArgs("SwpSensitivity"));
                }
            }
        }

        public bool ExternalSpyEnabled
        {
            get { return m_externalSpyEnabled; }
            set
            {
                if (m_externalSpyEnabled != value)
                {
                    m_externalSpyEnabled = value;
                    OnPropertyChanged(new CStringEventArgs("ExternalSpyEnabled"));
                }
            }
        }

        public bool NoiseFilteringEnabled
        {
            get { return m_noiseFilteringEnabled; }
            set
            {
                if (m_noiseFilteringEnabled != value)
                {
                    m_noiseFilteringEnabled = value;
                    OnPropertyChanged(new CStringEventArgs("NoiseFilteringEnabled"));
                }
            }
        }

        public EMode Mode
        {
            get { return m_mode; }
            set
            {
                if (m_mode != value)
                {
                    m_mode = value;
                    OnPropertyChanged(new CStringEventArgs("Mode"));
                }
            }
        }

        public bool IsContactLess
        {
            get { return m_isContactLess; }
            set
            {
                if (m_isContactLess != value)
                {
                    m_isContactLess = value;
                    OnPropertyChanged(new CStringEventArgs("IsContactLess"));
                }
            }
        }

        public bool IsContactLessSimulator
        {
            get { return m_isContactLessSimulator; }
            set
            {
                if (m_isContactLessSimulator != value)
                {
                    m_isContactLessSimulator = value;
                    OnPropertyChanged(new CStringEventArgs("IsContactLessSimulator"));
                }
            }
        }

        /// <summary>
        /// Replacing the object raises VccAnalog on every assignment, and null is stored as given.
        /// Edits to Max, Min, Value or Activate on the held CVccAnalog raise nothing, as that class
        /// has no event.
        /// </summary>
        public CVccAnalog VccAnalog
        {
            get { return m_vccAnalog; }
            set
            {
                m_vccAnalog = value;
                OnPropertyChanged(new CStringEventArgs("VccAnalog"));
            }
        }

        public CIccAnalog IccAnalog
        {
            get { return m_iccAnalog; }
            set
            {
                m_iccAnalog = value;
                OnPropertyChanged(new CStringEventArgs("IccAnalog"));
            }
        }

        /// <summary>
        /// Not guarded, so assigning the current value still raises TriggerOut.
        /// </summary>
        public ESpyTriggerOut TriggerOut
        {
            get { return m_TriggerOut; }
            set
            {
                m_TriggerOut = value;
                OnPropertyChanged(new CStringEventArgs("TriggerOut"));
            }
        }

        /// <summary>
        /// Starts at 0; any int is stored and only a different value raises the event.
        /// </summary>
        public int StartBitCount
        {
            get { return m_startBitCount; }
            set
            {
                if (m_startBitCount != value)
                {
                    m_startBitCount = value;
                    OnPropertyChanged(new CStringEventArgs("StartBitCount"));
                }
            }
        }
        public bool LowLevelDisplay
        {
            get { return _lowLevelDisplay; }
            set
            {
                _lowLevelDisplay = value;
                OnPropertyChanged(new CStringEventArgs("LowLevelDisplay"));
            }
        }
        public bool IsoDisplay
        {
            get { return _isoDisplay; }
            set
            {
                _isoDisplay = value;
                OnPropertyChanged(new CStringEventArgs("IsoDisplay"));
            }
        }
        public bool SwpDisplay
        {
            get { return _swpDisplay; }
            set
            {
                _swpDisplay = value;
                OnPropertyChanged(new CStringEventArgs("SwpDisplay"));
            }
        }

        /// <summary>
        /// Auto-property with no event and no default value; it starts null.
        /// </summary>
        public string TriggerRemote { get; set; }
        public bool TriggerEnableMp007
        {
            get { return _triggerEnableMp007; }
            set
            {
                _triggerEnableMp007 = value;
                // The event carries TriggerEnableMP007 with a capital P, so name matching must use
                // that spelling.
                OnPropertyChanged(new CStringEventArgs("TriggerEnableMP007"));
            }
        }
        public string TriggerFrame
        {
            get { return _triggerFrame; }
            set
            {
                _triggerFrame = value;
                OnPropertyChanged(new CStringEventArgs("TriggerFrame"));
            }
        }
        public bool StartSpyTrigger
        {
            get { return _startSpyTrigger; }
            set
            {
                _startSpyTrigger = value;
                OnPropertyChanged(new CStringEventArgs("StartSpyTrigger"));
            }
        }
        public ESignalTriggerMp007 SelectedSignalTrigger
        {
            get { return _selectedSignalTrigger; }
            set
            {
                _selectedSignalTrigger = value;
                OnPropertyChanged(new CStringEventArgs("SelectedSignalTrigger"));
            }
        }
        public EFrameTypeTriggerMp007 SelectedFrameTypeTrigger
        {
            get { return _selectedFrameTypeTrigger; }
            set
            {
                _selectedFrameTypeTrigger = value;
                OnPropertyChanged(new CStringEventArgs("SelectedFrameTypeTrigger"));
            }
        }
        public bool SingleModeTrigger
        {
            get { return _singleModeTrigger; }
            set
            {
                _singleModeTrigger = value;
                OnPropertyChanged(new CStringEventArgs("SingleModeTrigger"));
            }
        }

        /// <summary>
        /// Starts at 0, and TriggerOutFrameDelayType starts at Disabled.
        /// </summary>
        public int TriggerOutFrameDelay
        {
            get { return m_TriggerOutFrameDelay; }
            set
            {
                if (m_TriggerOutFrameDelay != value)
                {
                    m_TriggerOutFrameDelay = value;
                    OnPropertyChanged(new CStringEventArgs("TriggerOutFrameDelay"));
                }
            }
        }
        public ESpyTriggerOutFrameDelayType TriggerOutFrameDelayType
        {
            get { return m_TriggerOutFrameDelayType; }
            set
            {
                if (m_TriggerOutFrameDelayType != value)
                {
                    m_TriggerOutFrameDelayType = value;
                    OnPropertyChanged(new CStringEventArgs("TriggerOutFrameDelayType"));
                }
            }
        }
        public string TriggerOutFramePattern
        {
            get { return m_TriggerOutFramePattern; }
            set
            {
                // String != compares by value, so assigning an equal string is silent. Null and
                // the empty default count as different, though, and raise the event.
                if (m_TriggerOutFramePattern != value)
                {
                    m_TriggerOutFramePattern = value;
                    OnPropertyChanged(new CStringEventArgs("TriggerOutFramePattern"));
                }
            }
        }
        public string TriggerOutFrameMask
        {
            get { return m_TriggerOutFrameMask; }
            set
            {
                // Same value comparison as TriggerOutFramePattern, and it also starts as an empty
                // string.
                if (m_TriggerOutFrameMask != value)
                {
                    m_TriggerOutFrameMask = value;
                    OnPropertyChanged(new CStringEventArgs("TriggerOutFrameMask"));
                }
            }
        }

        /// <summary>
        /// Plain auto-property that the constructor sets to true; changes to it are not announced.
        /// </summary>
        public bool ClkModeAvailable { get; set; }

        public string SelectedLabelPinC6
        {
            get { return _selectedLabelPinC6; }
            set
            {
                // Stored without raising PropertyChanged.
                _selectedLabelPinC6 = value;
            }
        }
        #endregion

        #region handlers
        /// <summary>
        /// Re-raises the VHBR mask's argument unchanged, with this object as sender, so listeners
        /// see the mask's own property name rather than ClVhbrMask.
        /// </summary>
        void _clVhbrMask_PropertyChanged(object sender, CStringEventArgs e)
        {
            OnPropertyChanged(e);
        }

        /// <summary>
        /// Forwards the protocol mask's argument in the same way, so a mask edit and a mask
        /// replacement arrive under different names.
        /// </summary>
        void m_clProtocolMask_PropertyChanged(object sender, CStringEventArgs e)
        {
            OnPropertyChanged(e);
        }
        #endregion

        #region interface
        /// <summary>
        /// Single notification channel for every announced setting, including forwarded mask edits;
        /// the argument carries the name.
        /// </summary>
        public event EventHandler<CStringEventArgs> PropertyChanged;

        /// <summary>
        /// Protected so that a derived class can announce its own names; it does nothing when no
        /// one has subscribed.
        /// </summary>
        protected void OnPropertyChanged(CStringEventArgs e)
        {
            // Copying the delegate to a local first means that an unsubscribe on another thread,
            // between the null check and the call, cannot leave a null to invoke.
            EventHandler<CStringEventArgs> handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
    #endregion
}
