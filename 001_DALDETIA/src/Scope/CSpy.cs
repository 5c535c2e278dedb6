/*
 * Wraps a measurement channel and its coupler into a spy recorder that captures spy events either
 * to a log file or into a stream. The constructors choose wired or contactless behaviour and seed
 * a shared CSpyConfig, which the properties, SetSpyConfig and the StartSpy overloads read and
 * update. A capture runs as StartSpy (trigger output, filtering, log clock, event mask, OpenLog,
 * then the download start) and ends with StopSpy or StopDownloadTo. _isPending and
 * _isPendingStartDownloadTo record what is running, so stop calls return early when nothing was
 * started. For contactless couplers other than TCL3 and PT1NFC, the raw download goes to a .log
 * file that StopDownloadTo converts into the requested .mplog file, and channel callbacks reach
 * Callback subscribers only while SpyChars is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alphaleonis.Win32.Filesystem;
using MPModel.Exceptions;
using MPModel.Interfaces.Io;
using DALDETIA.MB;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Scope.Spy;
using DALDETIA.SmartCard;
using DALDETIA.Tools;

namespace DALDETIA.Scope
{
    /// <summary>
    /// Implementation of <see cref="ISpy"/> interface.
    /// </summary>
    public class CSpy : ISpy, MPModel.DALDETIA.ISpyTS
    {
        #region Default Config
        /// <summary>
        /// Signature of the Callback event; OnCallback passes the channel's sender and arguments to
        /// it unchanged.
        /// </summary>
        public delegate void CallbackEventHandler(object sender, System.EventArgs e);

        /// <summary>
        /// Subscriber list for Callback, changed only through the lock-free add and remove
        /// accessors and read once per OnCallback.
        /// </summary>
        private CallbackEventHandler _callback;

        /// <summary>
        /// Starting values for the fields and for the CSpyConfig built by the private constructor;
        /// the wired StartSpy branches always send DefaultClockDivider to the channel.
        /// </summary>
        const ESpyClockMode DefaultClockMode = ESpyClockMode.Normal10Ns;
        const EClockDivider DefaultClockDivider = EClockDivider.Div1;
        /// <summary>
        /// Default wired event mask; the wired constructor intersects it with the OR of the
        /// available events, so available events ORing to 0x3 give a configured mask of 0x1FF &amp;
        /// 0x3 = 0x3.
        /// </summary>
        const ESpyEvents DefaultEventMask = (ESpyEvents)0x1FF;
        /// <summary>
        /// Default contactless event mask, stored in ClEvents as is by the contactless constructor,
        /// without any intersection.
        /// </summary>
        const EClSpyEvent DefaultClEventMask = (EClSpyEvent)0x1FFF;
        const bool DefaultExternalSpyEnabled = false;
        #endregion

        #region Fields
        /// <summary>
        /// Hardware measurement channel that every capture call goes through; the constructor
        /// subscribes OnCallback to its Callback event.
        /// </summary>
        private CComMeasure _comMeasure;
        /// <summary>
        /// May be null; Mode and the external spy step of StartSpy change the clock mode only when
        /// it is set.
        /// </summary>
        private CComConfig _comConfig;
        private ESpyClockMode _clockMode;
        private EClockDivider _clockDivider;
        private ESpyEvents _eventMask;
        /// <summary>
        /// _mplogFilename is the file the caller asked for and _logFile is where the channel
        /// writes: the same path, a .log variant for contactless conversion, or null for stream
        /// captures.
        /// </summary>
        private string _mplogFilename;
        private string _logFile;
        /// <summary>
        /// Stays null after the contactless constructors, which makes SetVccMeas and SetIccMeas
        /// return at once.
        /// </summary>
        private ESpyEvents[] _availableEvents;
        private EClSpyEvent[] _availableClEvents;
        /// <summary>
        /// Only stored and returned by ConvertToMpLog; the conversion in StopDownloadTo depends on
        /// the coupler and the kind of capture, not on this flag.
        /// </summary>
        private bool _isConvert2Mplog;
        private EMode _mode;
        /// <summary>
        /// The analog measurement settings are copied from the config at construction and kept
        /// apart from it afterwards; SetVccMeas and SetIccMeas send these values, not the config's.
        /// </summary>
        private int _vccAnalog;
        private int _iccAnalog;
        private ECurrentRange _iccAnaRange;
        private bool _externalSpyEnabled;
        private bool _isNoiseFilteringSupported;
        /// <summary>
        /// Copied from the channel in StopDownloadTo after each download ends, whether ending
        /// succeeded or threw.
        /// </summary>
        private bool _isOverrun;
        /// <summary>
        /// _isPending is set by every StartSpy that opens the log and is cleared by StopSpy;
        /// _isPendingStartDownloadTo is set only when a download really began, and it gates
        /// StopDownloadTo.
        /// </summary>
        private bool _isPending;
        private bool _isPendingStartDownloadTo;
        /// <summary>
        /// True only when the wired available events include CHAR_TIME, as the wired constructor
        /// decides.
        /// </summary>
        private bool _isTriggerFrameSupported;
        private ESpyTriggerOut[] _triggerOutAvailable;
        /// <summary>
        /// Fixed list of three frame delay types, the same for every instance whatever the coupler.
        /// </summary>
        private ESpyTriggerOutFrameDelayType[] _triggerOutFrameDelayTypeAvailable = new[]
        {ESpyTriggerOutFrameDelayType.AsyncFramePattern, ESpyTriggerOutFrameDelayType.ManualTransition,ESpyTriggerOutFrameDelayType.SyncFramePattern};

        /// <summary>
        /// Coupler object of the device.
        /// </summary>
        private ICoupler _coupler;

        /// <summary>
        /// Tri-state: null means start-on-trigger is not available on this coupler; otherwise it
        /// holds the requested setting that is passed to OpenLog.
        /// </summary>
        private bool? _startOnTrigIn = null;
        private bool _vhbrEventsSupported;

        /// <summary>
        /// Paths of converted .mplog files, collected by StopDownloadTo when KeepTraceFileNames is
        /// on.
        /// </summary>
        private List<string> _traceFileNames = new List<string>();
        /// <summary>
        /// Shared configuration that properties read through and that the StartSpy overloads take
        /// trigger and flag settings from; replacing it through SpyConfig changes all of these at
        /// once.
        /// </summary>
        private CSpyConfig _config;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor with no mask of events available.
        /// </summary>
        /// <param name="comMeasure"> Instance of <see cref="CComMeasure"/> object</param>
        private CSpy(CComMeasure comMeasure, ICoupler coupler, bool startOnTrigInAvailable)
        {
            // Common setup for the wired and the contactless constructors; the fields and the new
            // config start from the Default constants.
            _clockMode = DefaultClockMode;
            _clockDivider = DefaultClockDivider;
            _eventMask = DefaultEventMask;
            _coupler = coupler;
            _comMeasure = comMeasure;
            _config = new CSpyConfig()
            {
                ClockDivider = DefaultClockDivider,
                TimeUnit = DefaultClockMode,
                ExternalSpyEnabled = DefaultExternalSpyEnabled
            };
            // The trigger start setting is kept only when the coupler supports it, taking its
            // first value from the fresh config, so StartOnTriggerAvailable can test for null.
            if (startOnTrigInAvailable)
                _startOnTrigIn = _config.StartOnTrigIn;
            else
                _startOnTrigIn = null;

            _vhbrEventsSupported = false;
            // From here on, every callback raised by the channel reaches OnCallback, which filters
            // on SpyChars.
            comMeasure.Callback += OnCallback;
        }

        /// <summary>
        /// Constructor with mask of events available.
        /// </summary>
        /// <param name="comMeasure"></param>
        /// <param name="availableEvents"></param>
        public CSpy(CComMeasure comMeasure, ESpyEvents[] availableEvents, ESpyTriggerOut[] triggerOutAvailable,
            ICoupler coupler, bool startOnTrigInAvailable, CComConfig comConfig)
            : this(comMeasure, coupler, startOnTrigInAvailable)
        {
            // Wired constructor: the available events decide which features are supported, then
            // the event mask and the analog settings are seeded.
            _availableEvents = availableEvents;
            // CHAR_TIME among the available events is the only test for enabling both noise
            // filtering and trigger frames; a null array disables both.
            if (_availableEvents != null && _availableEvents.Any(t => t.Equals(ESpyEvents.CHAR_TIME)))
            {
                IsNoiseFilteringSupported = true;
                _isTriggerFrameSupported = true;
            }
            else
            {
                IsNoiseFilteringSupported = false;
                _isTriggerFrameSupported = false;
            }
            _comConfig = comConfig;
            // Worked case: available events 0x1 and 0x4 give a mask of 0x5, and 0x1FF & 0x5 keeps
            // 0x5; a null array gives 0 and so an empty event mask.
            ESpyEvents spyEventsToConfigure = GetMaskEventsFromArray(_availableEvents);
            _config.Events = (ESpyEvents)((int)DefaultEventMask & (int)spyEventsToConfigure);
            _config.IsContactLess = false;
            // Snapshot of the analog defaults; later changes through VccAnalogValue,
            // IccAnalogValue or IccAnalogRange do not flow back into the config.
            _vccAnalog = _config.VccAnalog.Value;
            _iccAnalog = _config.IccAnalog.Value;
            _iccAnaRange = _config.IccAnalog.Range;
            _triggerOutAvailable = triggerOutAvailable;
        }

        /// <summary>
        /// Resolves to the five-argument overload below with start-on-trigger unavailable, which in
        /// turn passes a null comConfig.
        /// </summary>
        public CSpy(CComMeasure comMeasure, ESpyEvents[] availableEvents, ESpyTriggerOut[] triggerOutAvailable, ICoupler coupler)
            : this(comMeasure, availableEvents, triggerOutAvailable, coupler, false)
        {
        }

        /// <summary>
        /// Same as the full wired constructor, without a comConfig, so Mode and the external spy
        /// step never change the clock mode.
        /// </summary>
        public CSpy(CComMeasure comMeasure, ESpyEvents[] availableEvents, ESpyTriggerOut[] triggerOutAvailable, ICoupler coupler, bool startOnTrigInAvailable)
            : this(comMeasure, availableEvents, triggerOutAvailable, coupler, startOnTrigInAvailable, null)
        {
        }

        /// <summary>
        /// Same as the full wired constructor with start-on-trigger unavailable.
        /// </summary>
        public CSpy(CComMeasure comMeasure, ESpyEvents[] availableEvents, ESpyTriggerOut[] triggerOutAvailable,
            CComConfig comConfig, ICoupler coupler)
            : this(comMeasure, availableEvents, triggerOutAvailable, coupler, false, comConfig)
        {
        }

        /// <summary>
        /// Contactless constructor: AvailableEvents stays null, the contactless event mask starts
        /// from DefaultClEventMask and noise filtering is off.
        /// </summary>
        public CSpy(CComMeasure comMeasure, EClSpyEvent[] availableEvents, ICoupler coupler, bool startOnTrigInAvailable, bool vhbrEventsSupported)
            : this(comMeasure, coupler, startOnTrigInAvailable)
        {
            _availableClEvents = availableEvents;
            _config.ClEvents = DefaultClEventMask;
            _config.TimeUnit = DefaultClockMode;
            _config.IsContactLess = true;
            _config.IsContactLessSimulator = false;
            _isNoiseFilteringSupported = false;
            _vhbrEventsSupported = vhbrEventsSupported;
        }

        /// <summary>
        /// VHBR support defaults to off.
        /// </summary>
        public CSpy(CComMeasure comMeasure, EClSpyEvent[] availableEvents, ICoupler coupler, bool startOnTrigInAvailable)
            : this(comMeasure, availableEvents, coupler, startOnTrigInAvailable, false)
        {
        }

        /// <summary>
        /// Start-on-trigger and VHBR support both default to off.
        /// </summary>
        public CSpy(CComMeasure comMeasure, EClSpyEvent[] availableEvents, ICoupler coupler)
            : this(comMeasure, availableEvents, coupler, false, false)
        {
        }
        #endregion

        #region ISpy members

        /// <summary>
        /// Setting this replaces the object that IsContactLess, ClkModeAvailable, SetSpyConfig and
        /// the StartSpy overloads read, but not the analog and clock fields kept apart from it.
        /// </summary>
        public CSpyConfig SpyConfig
        {
            get { return _config; }
            set { _config = value; }
        }

        /// <summary>
        /// List of applicative events available (read from parameters).
        /// </summary>
        public ESpyEvents[] AvailableEvents
        {
            get { return _availableEvents; }
            set { _availableEvents = value; }
        }

        /// <summary>
        /// List of contactless events available (read from parameters).
        /// </summary>
        public EClSpyEvent[] AvailableClEvents
        {
            get
            {
                return _availableClEvents;
            }
            set
            {
                _availableClEvents = value;
            }
        }

        public ESpyTriggerOutFrameDelayType[] TriggerOutFrameDelayTypeAvailable
        {
            get { return _triggerOutFrameDelayTypeAvailable; }
        }

        public ESpyTriggerOut[] TriggerOutAvailable
        {
            get { return _triggerOutAvailable; }
        }

        /// <summary>
        /// True when the coupler was built with start-on-trigger support, whatever the current
        /// setting is.
        /// </summary>
        public bool StartOnTriggerAvailable
        {
            get { return _startOnTrigIn != null; }
        }

        public bool VhbrEventsAvailable
        {
            get { return _vhbrEventsSupported; }
        }

        /// <summary>
        /// Reads false when unsupported; the setter is ignored in that case, so the null marker
        /// survives.
        /// </summary>
        public bool StartOnTriggerIn
        {
            get
            {
                if (_startOnTrigIn == null)
                    return false;
                return _startOnTrigIn.Value;
            }
            set
            {
                if (_startOnTrigIn != null)
                    _startOnTrigIn = value;
            }
        }

        /// <summary>
        /// Cancel a running spy. 
        /// </summary>
        /// <param name="timeoutMs">Maximum waiting time to stop the spy, -1 infinite</param>
        public virtual void CancelSpy(int timeoutMs)
        {
            // Only a spy started by StartSpy is stopped; otherwise this returns without touching
            // the channel.
            if (_isPending)
                StopSpy(timeoutMs);
        }

        /// <summary>
        /// Indicate whether the coupler measure is the spy channel of a T=CL coupler or not.
        /// </summary>
        public bool IsContactLess
        {
            get { return _config.IsContactLess; }
            set { _config.IsContactLess = value; }
        }

        /// <summary>
        /// Indicate whether the coupler measure is the spy channel of a T=CL coupler or not.
        /// </summary>
        public bool IsContactLessSimulator
        {
            get { return _config.IsContactLessSimulator; }
            set { _config.IsContactLessSimulator = value; }
        }

        /// <summary>
        /// Set by the wired constructor; when true, the wired StartSpy branches write the noise
        /// filtering parameter to the channel.
        /// </summary>
        public bool IsNoiseFilteringSupported
        {
            get
            {
                return _isNoiseFilteringSupported;
            }
            set
            {
                _isNoiseFilteringSupported = value;
            }
        }

        public bool IsTriggerFrameSupported
        {
            get
            {
                return _isTriggerFrameSupported;
            }
            set
            {
                _isTriggerFrameSupported = value;
            }
        }

        /// <summary>
        /// Clock Mode of the compare
        /// </summary>
        public ESpyClockMode ClockMode
        {
            // Only stored; StartSpy selects the log clock from the config's TimeUnit, not from
            // this value.
            get { return _clockMode; }
            set { _clockMode = value; }
        }

        /// <summary>
        /// Clock Divider of the compare (between 1/2 and 1/128)
        /// </summary>
        public EClockDivider ClockDivider
        {
            // Only stored; the wired StartSpy branches send DefaultClockDivider instead.
            get { return _clockDivider; }
            set { _clockDivider = value; }
        }

        /// <summary>
        /// Mask of spy events
        /// </summary>
        public ESpyEvents EventMask
        {
            // Only stored; the event mask that StartSpy opens the log with comes from the config's
            // Events.
            get { return _eventMask; }
            set { _eventMask = value; }
        }


        /// <summary>
        /// Activate the External Spy Measure in SetMode. (value in config file).
        /// </summary>
        public bool ExternalSpyEnabled
        {
            get { return _externalSpyEnabled; }
            // Only enabling is pushed to the channel; setting false just records it, and
            // SetSpyModeExternal is the call that sends false.
            set
            {
                _externalSpyEnabled = value;
                if (_externalSpyEnabled)
                {
                    if (_comMeasure != null)
                        _comMeasure.SetSpyMode(_externalSpyEnabled);
                }
            }
        }

        /// <summary>
        /// Set the application mode of the device
        /// <para> Wired / Contactless / ContactlessSimulator </para>
        /// </summary>
        public EMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                // The clock mode goes to the hardware only for a real coupler with a comConfig;
                // with a virtual coupler it is just recorded.
                _mode = value;
                _config.Mode = value;
                if (_comConfig != null && _coupler != null && !_coupler.IsVirtual)
                    _comConfig.SetClockMode(value);
            }
        }

        public bool ClkModeAvailable
        {
            get { return _config.ClkModeAvailable; }
            set { _config.ClkModeAvailable = value; }
        }

        /// <summary>
        /// Activate or désactivate the conversion of Mommy log into Mplog if binary mode was activated
        /// </summary>
        public bool ConvertToMpLog
        {
            get
            {
                return _isConvert2Mplog;
            }
            set
            {
                _isConvert2Mplog = value;
            }
        }

        public int VccAnalogValue
        {
            get { return _vccAnalog; }
            set { _vccAnalog = value; }
        }

        public int IccAnalogValue
        {
            get { return _iccAnalog; }
            set { _iccAnalog = value; }
        }

        public ECurrentRange IccAnalogRange
        {
            get { return _iccAnaRange; }
            set { _iccAnaRange = value; }
        }
        /// <summary>
        /// Reflects the channel's state at the end of the last StopDownloadTo.
        /// </summary>
        public bool IsOverrun
        {
            get { return _isOverrun; }
        }

        /// <summary>
        /// Return a list of name for the current spy measures.
        /// </summary>
        public List<string> TraceFileNames
        {
            // Returns the live list; ClearTraceFileNames replaces it, so a list fetched earlier
            // keeps its old entries.
            get { return _traceFileNames; }
        }

        /// <summary>
        /// Indicated whether a spy has been started
        /// </summary>
        public bool IsPending
        {
            get { return _isPending; }
        }

        public bool IsPendingStartDownloadTo
        {
            get { return _isPendingStartDownloadTo; }
        }
        /// <summary>
        /// Liste de spyEvents selon le niveau 1,2,3.
        /// </summary>
        /// <param name="spyLevel"></param>
        /// <returns></returns>
        public List<CSpyEvents> GetListeSpyEvents(EPin pin, ESpyLevel spyLevel)
        {
            // Filters the global event list by pin and level: an event passes when one of its pins
            // equals pin, or when it is not tied to a specific pin, and its level matches.
            List<CSpyEvents> listeEv = new List<CSpyEvents>();
            bool equal;
            foreach (CSpyEvents ev in CSpyEventList.ListeSpyEvents)
            {
                equal = false;
                if (ev.Pin != null)
                {
                    foreach (EPin evPin in ev.Pin)
                    {
                        if (pin == evPin)
                            equal = true;
                    }
                }
                if (equal || !ev.SpecifiedPin)
                {
                    // On couplers named TC1, TC2 or TC2Spy the events listed below are dropped; on
                    // any other coupler every event of the level is kept.
                    if (ev.SpyLevel == spyLevel)
                        if (!(_coupler.Name == "TC1" || _coupler.Name == "TC2" || _coupler.Name == "TC2Spy")
                            || !(ev.SpyEvent == ESpyEvents.CHAR_15111COMET ||
                                ev.SpyEvent == ESpyEvents.CHAR_15111SIM ||
                                ev.SpyEvent == ESpyEvents.CHAR_15111BEEP ||
                                ev.SpyEvent == ESpyEvents.CHAR_15111LOCK ||
                                 ev.SpyEvent == ESpyEvents.CHAR_JCOP ||
                                  ev.SpyEvent == ESpyEvents.CARD_PARTS ||
                                   ev.SpyEvent == ESpyEvents.CHAR_1443C ||
                                    ev.SpyEvent == ESpyEvents.CHAR_15111EMDREF ||
                                    ev.SpyEvent == ESpyEvents.USER_OP ||
                                    ev.SpyEvent == (ESpyEvents)0x1000000))
                            listeEv.Add(ev);
                }
            }
            return listeEv;
        }
        /// <summary>
        /// Retourne l'hexadécimal associé au label.
        /// </summary>
        /// <param name="label"> Label de l'événement</param>
        public ESpyEvents GetSpyEventForLabel(string label)
        {
            // Returns the first event whose label matches exactly and case-sensitively; First
            // throws InvalidOperationException when no label matches.
            CSpyEvents[] listeEv = CSpyEventList.ListeSpyEvents;
            return (listeEv.First(s => s.Label.Equals(label)).SpyEvent);
        }

        /// <summary>
        /// Configure the spy properties from a given configuration.
        /// </summary>
        /// <param name="config">A instance of a class that implements the<see cref="CSpyConfig"/> class.</param>
        public virtual void SetSpyConfig(CSpyConfig config)
        {
            // A null config changes nothing; only the fields copied below are taken over, and
            // settings such as ClEvents, noise filtering or trigger frame parameters keep their
            // current values.
            if (config == null)
                return;
            _config.KeepTraceFileNames = config.KeepTraceFileNames;
            _config.SpyChars = config.SpyChars;
            // SpyChars also goes to the channel at once, so character callbacks follow it without
            // waiting for StartSpy.
            _comMeasure.SpyChars = config.SpyChars;
            _config.TimeUnit = config.TimeUnit;
            _config.TriggerOut = config.TriggerOut;
            _config.StartBitCount = config.StartBitCount;
            _config.Events = config.Events;
        }

        /// <summary>
        /// Start the spy log with a timeout between RESET_RISING and RESET_FALLING events.
        /// </summary>
        /// <param name="logFilename">File name of the log file.</param>
        /// <param name="eventCount">select the maximum number of events for downloading, 0 for no limit.
        /// </param>
        public void StartDownloadTo(string logFilename, long eventCount)
        {
            // The limit goes to the channel before the download starts so that it applies to this
            // download; 0 means no limit.
            _comMeasure.SetLogEventLimit(eventCount);
            StartDownloadTo(logFilename);
        }

        /// <summary>
        /// Start the spy download to a log file.
        /// </summary>
        /// <param name="logFilename">File name of the log file.</param>
        public virtual void StartDownloadTo(string logFilename)
        {
            StartDownloadTo(logFilename, _config);
        }

        /// <summary>
        /// Start the spy download to a log file.
        /// </summary>
        /// <param name="logFilename">File name of the log file.</param>
        /// <param name="config">Configuration used.</param>
        public virtual void StartDownloadTo(string logFilename, CSpyConfig config)
        {
            // Starts only the download, and so pairs with StartSpy(logFilename, config, false),
            // which opens the log without downloading.
            _config.KeepTraceFileNames = config.KeepTraceFileNames;
            _mplogFilename = logFilename;
            _logFile = logFilename;
            string mpdatFileName = logFilename + ".mpdat";
            // A leftover .mpdat file next to the target is removed first, for example
            // run.mplog.mpdat for run.mplog.
            if (File.Exists(mpdatFileName)) File.Delete(mpdatFileName);
            // For contactless captures outside TCL3 and PT1NFC, the channel writes a raw file
            // (run.mplog becomes run.log) that StopDownloadTo later converts into the .mplog name.
            if (IsContactLess && _coupler.Name != "TCL3" && _coupler.Name != "PT1NFC")
            {
                _logFile = logFilename.Replace(".mplog", ".log");
            }
            // Errors stay hidden while the download runs and are shown again by StopDownloadTo.
            _comMeasure.HideErrors = true;
            _comMeasure.StartDownloadTo(_logFile);
            _isPendingStartDownloadTo = true;
        }

        /// <summary>
        /// Stop the previously started spy log download.
        /// </summary>
        /// <param name="timeoutMs">Maximum waiting time to stop the spy, -1 infinite</param>
        /// <returns></returns>
        public virtual bool StopDownloadTo(int timeoutMs)
        {
            // Nothing to stop unless a download was started, so repeated calls return false.
            if (!_isPendingStartDownloadTo)
                return false;
            bool res;
            try
            {
                // The log is flushed before the end so the last events are written; streaming and
                // non-streaming couplers finish through different channel calls.
                _comMeasure.FlushLog();
                if (IsStreamingAvailable)
                {
                    res = _comMeasure.EndDownloadStreaming(timeoutMs);
                }
                else
                {
                    res = _comMeasure.EndDownload(timeoutMs);
                }
            }
            finally
            {
                // The finally block clears the pending flag and restores error reporting even when
                // ending throws; the exception still propagates to the caller.
                _isPendingStartDownloadTo = false;
                _comMeasure.HideErrors = false;
                _isOverrun = _comMeasure.IsOverrun;
            }

            // Conversion is needed only for the raw-log couplers, and only when the download
            // succeeded and went to a file (a stream capture leaves _logFile null).
            if (IsContactLess && res && !IsStreamingAvailable && _logFile != null && _coupler.Name != "TCL3" && _coupler.Name != "PT1NFC")
            {
                FileInfo mylogFile = new FileInfo(_logFile);
                long fileSize = mylogFile.Length;

                // An empty raw file counts as a failure and is not converted.
                if (fileSize == 0)
                {
                    return false;
                }

                // Any non-zero converter result is reported as a failure, and the file name is not
                // recorded.
                int ret = CConvertLogToMPlog.ConvertLogToMplog(_logFile, _mplogFilename);
                if (ret != 0)
                {
                    return false;
                }
                if (_config.KeepTraceFileNames)
                {
                    _traceFileNames.Add(_mplogFilename);
                }
            }

            return res;
        }

        /// <summary>
        /// Uses the shared config and starts the download at once.
        /// </summary>
        public virtual void StartSpy(string logFilename)
        {
            StartSpy(logFilename, _config);
        }


        public virtual void StartSpy()
        {
            // SDK4 route: starts the spy on the motherboard device directly when it implements
            // IDeviceSDK4 and otherwise does nothing; no pending flags are set here.
            IDeviceSDK4 device = _coupler.DaughterBoard.MotherBoard as IDeviceSDK4;
            if (device != null)
            {
                device.Device.StartSpy();
            }
        }

        /// <summary>
        /// Start the spy log with a timeout 
        /// </summary>
        /// <param name="logFilename"></param>
        /// <param name="eventCount">Represent the maximum number of events for downloading, 0 for no limit</param>
        public virtual void StartSpy(string logFilename, long eventCount)
        {
            StartSpy(logFilename, _config, eventCount);
        }

        /// <summary>
        /// Start the spy log with a timeout between RESET_RISING and RESET_FALLING events
        /// </summary>       /// <param name="logFilename"></param>
        /// <param name="config">Configuration</param>
        /// <param name="eventCount">Represent the maximum number of events for downloading, 0 for no limit</param>
        public virtual void StartSpy(string logFilename, CSpyConfig config, long eventCount)
        {
            // The event limit is set before the log is opened and the download started.
            _comMeasure.SetLogEventLimit(eventCount);
            StartSpy(logFilename, config);
        }


        /// <summary>
        /// Send an user event to the spy module. 
        /// </summary>
        /// <param name="userEvent">defined by the user</param>
        public virtual void SetUserEvent(int userEvent)
        {
            // Passes the value straight to the channel, which records it among the spied events.
            _comMeasure.SetUserEvent(userEvent);
        }

        /// <summary>
        /// Start a spy download with spy configuration.
        /// </summary>
        /// <param name="logFilename"></param>
        /// <param name="config">Configuration</param>
        public virtual void StartSpy(string logFilename, CSpyConfig config)
        {
            StartSpy(logFilename, config, true);
        }
        /// <summary>
        /// Start a spy download with spy configuration.
        /// </summary>
        /// <param name="logFilename">Log file name</param>
        /// <param name="config">Configuration</param>
        /// <param name="startDownload">If true the method will start the download.</param>
        public virtual void StartSpy(string logFilename, CSpyConfig config, bool startDownload)
        {
            // Main setup shared by the file-based overloads; the order is trigger output and
            // filtering, then log clock and event mask, then OpenLog, and only then the download.
            _config.SpyChars = config.SpyChars;
            _comMeasure.SpyChars = config.SpyChars;

            _mplogFilename = logFilename;
            _logFile = logFilename;
            if (!IsContactLess)
            {
                try
                {
                    // Trigger settings come from _config, which SetSpyConfig fills, not from the
                    // config argument; the four frame-based modes go through TriggerOutFrame with
                    // delay, pattern and mask, and any other mode uses TriggerOut with the start
                    // bit count.
                    if (_config.TriggerOut == ESpyTriggerOut.TRIG_OUT_SYNC_FRAME_PATTERN ||
                        _config.TriggerOut == ESpyTriggerOut.TRIG_OUT_ASYNC_FRAME_PATTERN ||
                         _config.TriggerOut == ESpyTriggerOut.TRIG_OUT_MANUAL ||
                         _config.TriggerOut == ESpyTriggerOut.TRIG_OUT_SELECTIVE)
                    {
                        _comMeasure.TriggerOutFrame(_config.TriggerOut, 1, _config.TriggerOutFrameDelayType, _config.TriggerOutFrameDelay, _config.TriggerOutFramePattern, _config.TriggerOutFrameMask);
                    }
                    else
                    {
                        _comMeasure.TriggerOut(_config.TriggerOut, _config.StartBitCount);
                    }
                }
                catch (Exception)
                {
                    //API craches with error code 3 but works anyway
                }

                try
                {
                     
                    // The filtering parameter is written only on couplers that support it, as 1
                    // when enabled and 0 otherwise; a failure here does not stop the capture.
                    if (_isNoiseFilteringSupported)
                    {
                        if (_config.NoiseFilteringEnabled)
                        {
                            _comMeasure.SetSpyParameters(ESpySpecificParameter.SPY_PARAM_NOISE_FILTERING, 1, 0, 0);
                        }
                        else
                        {
                            _comMeasure.SetSpyParameters(ESpySpecificParameter.SPY_PARAM_NOISE_FILTERING, 0, 0, 0);
                        }
                    }
                    
                }
                catch (Exception e)
                {
                    var msg = e.Message;
                }

                // The log clock follows the argument's TimeUnit, while the divider is always
                // DefaultClockDivider.
                _comMeasure.SelectLogClock(config.TimeUnit);
                _comMeasure.SetClkDiv(DefaultClockDivider);
                var spyEvents = config.Events;
                // SKIPPED is forced into the mask whenever the coupler offers it, even when the
                // config leaves it out.
                foreach (var spyEvent in AvailableEvents)
                {
                    if (spyEvent == ESpyEvents.SKIPPED)
                        spyEvents = spyEvents | ESpyEvents.SKIPPED;
                }

                // When start-on-trigger is unsupported, OpenLog is told not to wait for the
                // trigger.
                if (_startOnTrigIn != null)
                    _comMeasure.OpenLog(spyEvents, _startOnTrigIn.Value);
                else
                    _comMeasure.OpenLog(spyEvents, false);
                // With startDownload false, the log is open but nothing is written until
                // StartDownloadTo is called.
                if (startDownload)
                {
                    _comMeasure.StartDownloadTo(_mplogFilename);
                }

                // With the external spy enabled, the ContactLess clock mode is sent again only
                // when the device already reports it.
                if (_externalSpyEnabled && _comConfig != null)
                {
                    if (_comConfig.GetClockMode() == EMode.ContactLess)
                    {
                        _comConfig.SetClockMode(EMode.ContactLess);
                    }
                }
            }
            else
            {
                try
                {
                    // In the contactless branch, a channel error with code 1 from SelectLogClock
                    // is tolerated; any other error ends StartSpy before any flag is set.
                    _comMeasure.SelectLogClock(config.TimeUnit);
                }
                catch (CMP300Exception e)
                {
                    if (e.ErrorCode != 1)
                        throw;
                }
                // The simulator's card types are set up before the log opens; the fixed strings
                // are passed through as they stand.
                if (_config.IsContactLessSimulator) //CL simulator 
                {
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14K_B_PRECONFIG, "00000106");
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14K_B_SSW_PRECONFIG, "00000106");
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14A_VHBR_RANDOM, "00000004");
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14A_VHBR_FIXED, "00000005");
                }

                // Protocol masks are applied only when some are configured, and before OpenLog, as
                // ApplyMaskCl requires.
                if (config.ClProtocolMask != null && config.ClProtocolMask.Mask.Count > 0)
                {
                    ApplyMaskCl(config);
                }

                if (_startOnTrigIn != null)
                    _comMeasure.OpenLog(config.ClEvents, _startOnTrigIn.Value);
                else
                    _comMeasure.OpenLog(config.ClEvents, false);
                // Outside TCL3 and PT1NFC, the raw download goes to the .log variant that
                // StopDownloadTo converts; a blank name is left as it is.
                if (!String.IsNullOrWhiteSpace(logFilename) && _coupler.Name != "TCL3" && _coupler.Name != "PT1NFC")
                {
                    _logFile = logFilename.Replace(".mplog", ".log");    
                }
                if (startDownload)
                {
                    _comMeasure.StartDownloadTo(_logFile);
                }
            }
            // _isPending is set even without a download, so StopSpy can still close the log later.
            _isPendingStartDownloadTo = startDownload;
            _isPending = true;
        }

        /// <summary>
        /// Start the spy download to a stream.
        /// </summary>
        /// <param name="stream">Log file stream.</param>
        /// <param name="config">Configuration used.</param>
        public virtual void StartSpy(System.IO.Stream stream, CSpyConfig config)
        {
            // Stream variant: same configuration steps as the file variant, but the channel writes
            // into the caller's stream.
            if (stream == null)
            {
                throw new InvalidOperationException("Unable to Start Spy. Stream was not created.");
            }
            _config.KeepTraceFileNames = config.KeepTraceFileNames;
            _config.SpyChars = config.SpyChars;
            _comMeasure.SpyChars = config.SpyChars;
            if (!IsContactLess)
            {
                try
                {
                    if (_config.TriggerOut == ESpyTriggerOut.TRIG_OUT_SYNC_FRAME_PATTERN ||
                        _config.TriggerOut == ESpyTriggerOut.TRIG_OUT_ASYNC_FRAME_PATTERN ||
                         _config.TriggerOut == ESpyTriggerOut.TRIG_OUT_MANUAL ||
                         _config.TriggerOut == ESpyTriggerOut.TRIG_OUT_SELECTIVE)
                    {
                        _comMeasure.TriggerOutFrame(_config.TriggerOut, 1, _config.TriggerOutFrameDelayType, _config.TriggerOutFrameDelay, _config.TriggerOutFramePattern, _config.TriggerOutFrameMask);
                    }
                    else
                    {
                        _comMeasure.TriggerOut(_config.TriggerOut, _config.StartBitCount);
                    }
                }
                catch (Exception e)
                {
                    var msg = e.Message;
                }
                //API craches with error code 3 but works anyway

                try
                {

                    // Here the filtering parameter follows support only, 1 on supporting couplers
                    // and 0 elsewhere, without reading NoiseFilteringEnabled.
                    if (_isNoiseFilteringSupported)
                    {
                        _comMeasure.SetSpyParameters(ESpySpecificParameter.SPY_PARAM_NOISE_FILTERING, 1, 0, 0);
                    }
                    else
                    {
                        _comMeasure.SetSpyParameters(ESpySpecificParameter.SPY_PARAM_NOISE_FILTERING, 0, 0, 0);
                    }

                }
                catch (Exception)
                {
                }

                _comMeasure.SelectLogClock(config.TimeUnit);
                _comMeasure.SetClkDiv(DefaultClockDivider);
                var spyEvents = config.Events;
                // As in the file variant, SKIPPED joins the mask whenever the coupler offers it.
                if (AvailableEvents.Contains(ESpyEvents.SKIPPED))
                    spyEvents = spyEvents | ESpyEvents.SKIPPED;

                if (_startOnTrigIn != null)
                    _comMeasure.OpenLog(spyEvents, _startOnTrigIn.Value);
                else
                    _comMeasure.OpenLog(spyEvents, false);

                if (_externalSpyEnabled && _comConfig != null)
                {
                    if (_comConfig.GetClockMode() == EMode.ContactLess)
                    {
                        _comConfig.SetClockMode(EMode.ContactLess);
                    }
                }
            }
            else
            {
                try
                {
                    _comMeasure.SelectLogClock(config.TimeUnit);
                }
                catch (CMP300Exception e)
                {
                    if (e.ErrorCode != 1)
                        throw;
                }
                if (_config.IsContactLessSimulator) //CL simulator 
                {
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14K_B_PRECONFIG, "00000106");
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14K_B_SSW_PRECONFIG, "00000106");
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14A_VHBR_RANDOM, "00000004");
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14A_VHBR_FIXED, "00000005");
                }

                if (config.ClProtocolMask != null && config.ClProtocolMask.Mask.Count > 0)
                {
                    ApplyMaskCl(config);
                }
                if (_startOnTrigIn != null)
                    _comMeasure.OpenLog(config.ClEvents, _startOnTrigIn.Value);
                else
                    _comMeasure.OpenLog(config.ClEvents, false);
            }
            // A null _logFile makes StopDownloadTo skip the contactless file conversion.
            _logFile = null;
            _comMeasure.StartDownloadIntoStream(stream);
            _isPendingStartDownloadTo = true;
            _isPending = true;
        }

        /// <summary>
        /// Start a spy download with spy configuration.
        /// </summary>
        /// <param name="config">Configuration</param>
        /// <param name="resetEvent">Reset event used to signal the end of the measure.</param>
        public void StartSpy(CSpyConfig config, System.Threading.ManualResetEvent resetEvent)
        {
            // Same setup as the stream variant; the channel is handed resetEvent for its download,
            // and no log file is involved.
            _config.KeepTraceFileNames = config.KeepTraceFileNames;
            _config.SpyChars = config.SpyChars;
            _comMeasure.SpyChars = config.SpyChars;
            if (!IsContactLess)
            {
                try
                {
                    if (_config.TriggerOut == ESpyTriggerOut.TRIG_OUT_SYNC_FRAME_PATTERN ||
                        _config.TriggerOut == ESpyTriggerOut.TRIG_OUT_ASYNC_FRAME_PATTERN ||
                        _config.TriggerOut == ESpyTriggerOut.TRIG_OUT_MANUAL ||
                        _config.TriggerOut == ESpyTriggerOut.TRIG_OUT_SELECTIVE)
                    {
                        _comMeasure.TriggerOutFrame(_config.TriggerOut, 1, _config.TriggerOutFrameDelayType, _config.TriggerOutFrameDelay, _config.TriggerOutFramePattern, _config.TriggerOutFrameMask);
                    }
                    else
                    {
                        _comMeasure.TriggerOut(_config.TriggerOut, _config.StartBitCount);
                    }
                }
                catch (Exception e)
                {
                    var msg = e.Message;
                }
                //API craches with error code 3 but works anyway

                try
                {
                    if (_isNoiseFilteringSupported)
                    {
                        _comMeasure.SetSpyParameters(ESpySpecificParameter.SPY_PARAM_NOISE_FILTERING, 1, 0, 0);
                    }
                    else
                    {
                        _comMeasure.SetSpyParameters(ESpySpecificParameter.SPY_PARAM_NOISE_FILTERING, 0, 0, 0);
                    }
                }
                catch (Exception)
                {
                }

                _comMeasure.SelectLogClock(config.TimeUnit);
                _comMeasure.SetClkDiv(DefaultClockDivider);
                var spyEvents = config.Events;
                if (AvailableEvents.Contains(ESpyEvents.SKIPPED))
                    spyEvents = spyEvents | ESpyEvents.SKIPPED;

                if (_startOnTrigIn != null)
                    _comMeasure.OpenLog(spyEvents, _startOnTrigIn.Value);
                else
                    _comMeasure.OpenLog(spyEvents, false);

                if (_externalSpyEnabled && _comConfig != null)
                {
                    if (_comConfig.GetClockMode() == EMode.ContactLess)
                    {
                        _comConfig.SetClockMode(EMode.ContactLess);
                    }
                }
            }
            else
            {
                try
                {
                    _comMeasure.SelectLogClock(config.TimeUnit);
                }
                catch (CMP300Exception e)
                {
                    if (e.ErrorCode != 1)
                        throw;
                }
                if (_config.IsContactLessSimulator) //CL simulator 
                {
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14K_B_PRECONFIG, "00000106");
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14K_B_SSW_PRECONFIG, "00000106");
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14A_VHBR_RANDOM, "00000004");
                    _comMeasure.ConfigureSpyCardType(SpyCardConfigurationType.SPYCARD_TYPE_14A_VHBR_FIXED, "00000005");
                }

                if (config.ClProtocolMask != null && config.ClProtocolMask.Mask.Count > 0)
                {
                    ApplyMaskCl(config);
                }
                if (_startOnTrigIn != null)
                    _comMeasure.OpenLog(config.ClEvents, _startOnTrigIn.Value);
                else
                    _comMeasure.OpenLog(config.ClEvents, false);
            }
            // As with the stream variant, clearing _logFile keeps StopDownloadTo from converting
            // anything.
            _logFile = null;
            _comMeasure.StartDownloadIntoStream(resetEvent);
            _isPendingStartDownloadTo = true;
            _isPending = true;
        }
        /// <summary>
        /// Indicate whether the streaming spy is available or not.
        /// </summary>
        public bool IsStreamingAvailable
        {
            // Reads and writes the coupler's own flag, which decides how StopSpy and
            // StopDownloadTo end a capture.
            get { return _coupler.StreamingSpyAvailable; }
            set { _coupler.StreamingSpyAvailable = value; }
        }

        public virtual bool StopSpy()
        {
            // SDK4 route paired with StartSpy(); it returns true only when the device implements
            // IDeviceSDK4.
            IDeviceSDK4 device = _coupler.DaughterBoard.MotherBoard as IDeviceSDK4;
            if (device != null)
            {
                device.Device.StopSpy();
                return true;
            }
            return false;
        }

        public virtual bool StopSpy(int timeoutMs)
        {
            // Delegates to the two-argument overload with stopDownload true.
            return StopSpy(timeoutMs, true);
        }

        public virtual bool StopSpy(int timeoutMs, bool stopDownload)
        {
            // Returns false without touching the channel unless StartSpy ran.
            if (!_isPending)
                return false;
            try
            {
                // Streaming couplers return the channel's stop result directly; only the
                // non-streaming path below clears _isPending.
                if (IsStreamingAvailable)
                {
                    return _comMeasure.StopDownladStreaming();
                }

                // The log is stopped and the pending flag cleared before the download is finished,
                // so a failing StopDownloadTo still leaves the spy marked as stopped.
                _comMeasure.StopLog();
                _isPending = false;
                return StopDownloadTo(timeoutMs);
            }
            catch
            {
                // Any exception becomes false, and the spy is marked as stopped.
                _isPending = false;
                return false;
            }
        }

        /// <summary>
        /// Stops the channel log without changing either pending flag; errors are swallowed.
        /// </summary>
        public void StopLog()
        {
            try
            {
                _comMeasure.StopLog();
            }
            catch { }
        }

        public void ClearTraceFileNames()
        {
            // A new list rather than Clear, so lists already handed out keep their entries.
            _traceFileNames = new List<string>();
        }

        /// <summary>
        /// Set the External Spy Measure in Mode spy. false =pull-up implémentation, true = else
        /// </summary>
        /// <param name="mode"></param>
        public virtual void SetSpyModeExternal(bool mode)
        {
            _comMeasure.SetSpyMode(mode);
        }

        public virtual void SetVccMeas(CSpyConfig config)
        {
            // Nothing to do without wired events, as after the contactless constructors.
            if (AvailableEvents == null)
                return;
            foreach (var ev in AvailableEvents)
            {
                // Only couplers offering VCC_GLOBAL are touched: the stored step is sent when the
                // config's Events include VCC_GLOBAL, and 0 otherwise.
                if (ev == ESpyEvents.VCC_GLOBAL)
                {
                    var isAnalogMeasureOn = config.Events & ESpyEvents.VCC_GLOBAL;
                    if (isAnalogMeasureOn == ESpyEvents.VCC_GLOBAL)
                    {
                        _comMeasure.VccSpyStepSelect(0, _vccAnalog);
                    }
                    else
                    {
                        _comMeasure.VccSpyStepSelect(0, 0);
                    }
                }
            }
        }

        public virtual void SetIccMeas(CSpyConfig config)
        {
            if (AvailableEvents == null)
                return;
            foreach (var ev in AvailableEvents)
            {
                // Same rule for ICC_ANALOG: the stored range and value are sent when the config
                // enables it, and zeros otherwise.
                if (ev == ESpyEvents.ICC_ANALOG)
                {
                    var isAnalogMeasureOn = config.Events & ESpyEvents.ICC_ANALOG;
                    if (isAnalogMeasureOn == ESpyEvents.ICC_ANALOG)
                    {
                        _comMeasure.IccSpyStepSelect(0, _iccAnaRange, _iccAnalog);
                    }
                    else
                    {
                        _comMeasure.IccSpyStepSelect(0, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the mode to the channel and returns its result unchanged.
        /// </summary>
        public int SetSioMonitor(int mode)
        {
            return _comMeasure.SetSioMonitor(mode);
        }
        /// <summary>
        /// Passes the direction string to the channel and returns its array unchanged.
        /// </summary>
        public int[] SelectSioDirection(string charDirection)
        {
            return _comMeasure.SelectSioDirection(charDirection);
        }

        public event CallbackEventHandler Callback
        {
            add
            {
                // Lock-free add: the current list is combined with the handler and swapped in with
                // CompareExchange, and if another thread changed _callback in the meantime, the
                // swap returns a different value and the loop retries with it.
                var loc = _callback;
                CallbackEventHandler comparand, sum;
                do
                {
                    comparand = loc;
                    sum = (CallbackEventHandler)Delegate.Combine(comparand, value);
                    loc = System.Threading.Interlocked.CompareExchange(ref _callback, sum, comparand);
                } while (loc != comparand);
            }
            remove
            {
                // Same retry loop for removal; removing a handler that is not subscribed leaves
                // the list as it was.
                CallbackEventHandler loc = _callback;
                CallbackEventHandler comparand, sum;
                do
                {
                    comparand = loc;
                    sum = (CallbackEventHandler)(Delegate.Remove(comparand, value));
                    loc = System.Threading.Interlocked.CompareExchange(ref _callback, sum, comparand);
                } while (loc != comparand);
            }
        }

        public void OnCallback(object sender, System.EventArgs e)
        {

            // Copying to a local keeps a concurrent unsubscribe from nulling the delegate between
            // the check and the call; events are dropped while SpyChars is off.
            var temp = _callback;
            if (temp != null && _config.SpyChars)
            {
                temp(sender, e);
            }
        }

        public void SelectAllClProtocolEvents()
        {
            // Changes the current config's mask, which ApplyMaskCl sends when a StartSpy uses this
            // config.
            _config.ClProtocolMask.SelectAllEvents();
        }

        public List<CClProtocolSpiedEvents> GetClProtocolEvents()
        {
            // Returns the live list, so edits to it change the config's mask.
            return _config.ClProtocolMask.Mask;
        }

        public void SelectAllClVhbrEvents()
        {
            // Changes the current config's VHBR mask, which ApplyMaskCl sends together with the
            // protocol mask.
            _config.ClVhbrMask.SelectAllEvents();
        }

        public List<CClProtocolSpiedEvents> GetClVhbrEvents()
        {
            // Returns the live VHBR list, so edits to it change the config's mask.
            return _config.ClVhbrMask.Mask;
        }

        public void ApplyMaskCl(CSpyConfig config)
        {
            // Sends the protocol and VHBR masks only to a real, connected coupler; on a virtual or
            // disconnected one, nothing happens.
            if (_coupler != null && !_coupler.IsVirtual && _coupler.IsConnected)
            {
                // Apply on the coupler. Cannot apply after 'SpyOpen()' call.
                _comMeasure.SpyProtSelect(
                    config.ClProtocolMask.GetHexaMask(config.ClProtocolMask.Mask),
                    config.ClVhbrMask.GetHexaMask(config.ClVhbrMask.Mask));
            }
        }

        /// <summary>
        /// Computes the events mask from the array of events.
        /// </summary>
        /// <param name="spyEvents">Array of spy events.</param>
        /// <returns>Events mask.</returns>
        public static ESpyEvents GetMaskEventsFromArray(ESpyEvents[] spyEvents)
        {
            // ORs every entry into one mask, so 0x1 and 0x4 give 0x5; a null or empty array gives
            // 0.
            var spyEvent = (ESpyEvents)0;
            if (spyEvents != null)
            {
                spyEvent = spyEvents.Aggregate(spyEvent, (current, t) => current | t);
            }
            return spyEvent;
        }

        #endregion

        /// <summary>
        /// Manager for Io devices
        /// </summary>
        public INetIoManager IoManager { get; set; }

        /// <summary>
        /// API_ChangeSpyParameters with CC_TPDU_MEMORY_SIZE
        /// </summary>
        /// <param name="memorySize"></param>
        public void ChangeSpyMemorySize(ESpyMemorySize memorySize)
        {
            // The enum value is cast and sent as the parameter's number.
            _comMeasure.SpyChangeParameters(ESpyParamType.ChangeSpyBufferSizeAllocation, (uint)memorySize);
        }

        /// <summary>
        /// API_ChangeSpyParameters with spy block size parameter
        /// </summary>
        /// <param name="size"></param>
        public void ChangeSpyBlockSize(uint size)
        {
            // The size goes to the channel unchanged as the block size parameter.
            _comMeasure.SpyChangeParameters(ESpyParamType.ChangeSpyBlockSize, size);
        }

        /// <summary>
        /// API_ChangeSpyParameters with CC_ACTIVATED_EMVCO_SPY_TIMINGS
        /// </summary>
        /// <param name="activated"></param>
        public void ActivateEmvcoSpyTimings(bool activated)
        {
            // Convert.ToUInt32 sends 1 for true and 0 for false.
            _comMeasure.SpyChangeParameters(ESpyParamType.ActivateEmvcoSpyTimings, Convert.ToUInt32(activated));
        }

        /// <summary>
        /// API_SetVpSpyStep
        /// </summary>
        /// <param name="stepMv"></param>
        public void SetVpSpyStep(uint stepMv)
        {
            // Passes the step in millivolts straight to the channel.
            _comMeasure.SetVpSpyStep(stepMv);
        }
    }
}
