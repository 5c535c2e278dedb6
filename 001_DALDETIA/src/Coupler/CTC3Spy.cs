/*
 * Models a spy coupler named TC3Spy: it groups its features into protocol, configuration, scope,
 * test and connect interface objects, and each group is created on first access to the matching
 * overridden property and then reused. The licence list and the set of spy events depend on
 * whether the coupler is virtual, on its licences and on the daughter-board driver version,
 * compared as ordinal strings. The scope group is the centre of the class: building it switches a
 * real device's measurement channel into spy mode, and its Spy property builds the spy and opens
 * the SWP interface. IsAvailableSpyEvent only checks events once ScopeInterfaces and its Spy have
 * been read; before that it accepts every event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MPModel.Interfaces;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using EPinState = DALDETIA.CyriRia.Enumeration.EPinState;
using DALDETIA.Protocol;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Scope;
using DALDETIA.SmartCard;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Exposes the coupler through several interfaces, but the sequencer-limit part carries no data
    /// because SequencerInfo returns null.
    /// </summary>
    public class CTC3Spy : CCoupler, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal, ISequencerLimits
    {
        #region Constants

        /// <summary>
        /// Used both as the coupler name and as the device key for looking up licences.
        /// </summary>
        public const string NAME = "TC3Spy";

        /// <summary>
        /// Delay bounds shared by the low-frequency measures and the burst measure.
        /// </summary>
        private const int MinDelayMeasure = 0;
        private const int MaxDelayMeasure = 20000000;
        private const int MaxSampleCount = 8192;

        /// <summary>
        /// Sample-period bounds for the low-frequency measures only, because the burst measure uses
        /// its own bounds declared in CScopeInterfaces.
        /// </summary>
        private const int MinSamplePeriod = 5;
        private const int MaxSamplePeriod = 2560;

        /// <summary>
        /// Initial capacities of the seven-pin current and voltage lists built in CScopeInterfaces.
        /// </summary>
        private const int SlowCurrentPinsNb = 7;
        private const int SlowVoltagePinsNb = 7;

        private const int BurstCurrentPinsNb = 4;
        private const int BurstVoltagePinsNb = 4;

        #endregion

        /// <summary>
        /// Each interface group is null until its property is first read, then kept for the
        /// lifetime of this coupler.
        /// </summary>
        private CProtocolInterfaces _protocolInterfaces;
        private CConfigInterfaces _configInterfaces;
        private CScopeInterfaces _scopeInterfaces;
        private CTestInterfaces _testInterfaces;
        private CConnectInterfaces _connectInterfaces;

        /// <summary>
        /// Starts empty and gains no entries in this class.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> _pinStateAvailable;
        /// <summary>
        /// Cached licence list, filtered once on first read of AvailableLicenses.
        /// </summary>
        private List<CLicense> _availableLicenses;
        private List<CouplerLed> _availableLeds;

        public CTC3Spy(Byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
        }

        #region Override properties

        internal override object ProtocolInterfaces
        {
            // Passes this coupler's ComConfig so that the protocol group can build its CRMisc on
            // demand.
            get { return _protocolInterfaces ?? (_protocolInterfaces = new CProtocolInterfaces(this, ComConfig)); }
        }

        internal override object ConfigInterfaces
        {
            get { return _configInterfaces ?? (_configInterfaces = new CConfigInterfaces(this)); }
        }

        internal override object ScopeInterfaces
        {
            // The first read has a hardware side effect, because the constructor switches
            // ComMeasure into spy mode when the coupler is not virtual.
            get { return _scopeInterfaces ?? (_scopeInterfaces = new CScopeInterfaces(ComMeasure, this)); }
        }

        internal override object TestInterfaces
        {
            get { return _testInterfaces ?? (_testInterfaces = new CTestInterfaces()); }
        }

        internal override object ConnectInterfaces
        {
            get { return _connectInterfaces ?? (_connectInterfaces = new CConnectInterfaces(this)); }
        }

        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                // The filter runs only once, so a driver version read later does not change the
                // cached list.
                if(_availableLicenses == null)
                {
                    // Starts from every licence registered for the "TC3Spy" device, and the steps
                    // below only remove entries.
                    _availableLicenses = CLicense.GetLicensesForDevice(NAME);

                    //Remove EXT_SPY driver if version is not updated
                    if(DaughterBoard == null || string.Compare(DaughterBoard.Version.DriverVersion, "1.04", StringComparison.Ordinal) <= 0)
                        if(!IsVirtual)
                            _availableLicenses.Remove(CLicense.LICENSE_EXT_SPY);

                    //Remove I2C driver if version is not updated
                    if(DaughterBoard == null || string.Compare(DaughterBoard.Version.DriverVersion, "1.11", StringComparison.Ordinal) <= 0)
                        if(!IsVirtual)
                            _availableLicenses.Remove(CLicense.LICENSE_I2C);
                }

                return _availableLicenses;
            }
        }

        public override List<CouplerLed> AvailableLeds
        {
            // Returns an empty list created once, because this coupler declares no LEDs.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

        public override string Name
        {
            get { return NAME; }
        }

        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get { return _pinStateAvailable ?? (_pinStateAvailable = new Dictionary<EPin, List<EPinState>>()); }
        }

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
            get { return false; }
        }

        public bool IsPluginSimulatorEnable
        {
            get { return false; }
        }

        public List<EProtocols> Protocols
        {
            // A new list is built on each read, so callers that change it do not affect later
            // reads.
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Swp }; }
        }

        #endregion
        #region Explicit properties

        CSequencerInfo ISequencerLimits.SequencerInfo
        {
            // Returns null, so callers of the sequencer limits must handle a missing value.
            get { return null; }
        }

        #endregion

        #region Public methods

        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// This method checks if a spy event is available for the device with the basic license
        /// </summary>
        /// <param name="spyEvent">The spy event to test</param>
        /// <param name="errorDescription">Error description</param>
        /// <returns>Returns TRUE if the spy event is available</returns>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            // Starts as available, so if the scope group, its spy or the spy's event list has not
            // been created yet, the event is accepted with an empty description.
            bool isAvailable = true;
            errorDescription = string.Empty;

            if(_scopeInterfaces != null && _scopeInterfaces.Spy != null && _scopeInterfaces.Spy.AvailableEvents != null)
            {
                // Matches against the event list the spy was built with, which comes from
                // GetAvailableSpyEvents.
                bool spyEventIsAvailable = _scopeInterfaces.Spy.AvailableEvents.Any(t => t == spyEvent);

                //Check if the spy event is available
                if(!spyEventIsAvailable)
                {
                    isAvailable = false;

                    // For the external I2C write event the message depends on the driver version.
                    // At "1.11" or above it is the minimum-version message with the current
                    // version, and below that it is the no-licence message for LICENSE_I2C. Any
                    // other missing event gets the generic resource message.
                    if(spyEvent == ESpyEvents.EvtExtI2cWrite)
                    {
                        errorDescription = string.Compare(DaughterBoard.Version.DriverVersion, "1.11", StringComparison.Ordinal) >= 0
                                               ? CLicense.GetLicenceVersionMinMessage(
                                                   CLicense.LICENSE_I2C, Name, DaughterBoard.Version.DriverVersion)
                                               : CLicense.GetNoLicenceMessage(CLicense.LICENSE_I2C, Name);
                    }
                    else
                        errorDescription = CResources.SpyEventNotAvailable;
                }
            }

            return isAvailable;
        }

        #endregion

        #region Inner class

        #region Protocol

        /// <summary>
        /// Lazily builds the SWP protocol object and the misc protocol object, each once per
        /// instance.
        /// </summary>
        class CProtocolInterfaces
        {
            private readonly ICoupler _coupler;
            private readonly CComConfig _comConfig;

            // ReSharper disable once InconsistentNaming
            private CRSwp _rSwp;

            private CRMisc _misc;

            /// <summary>
            /// Keeps the coupler for CRSwp and the com configuration for CRMisc, and creates
            /// neither object until it is read.
            /// </summary>
            internal CProtocolInterfaces(ICoupler coupler, CComConfig comConfig)
            {
                _coupler = coupler;
                _comConfig = comConfig;
            }

            public CRSwp RSwp
            {
                get { return _rSwp ?? (_rSwp = new CRSwp(_coupler)); }
            }

            public CRMisc RMisc
            {
                get { return _misc ?? (_misc = new CRMisc(_comConfig)); }
            }
        }

        #endregion

        #region Config

        /// <summary>
        /// Exposes the C3, C6 and C7 pin configurations from one set of physical parameters.
        /// </summary>
        class CConfigInterfaces
        {
            private readonly CContactPhysicalParams _params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                // The parameters are created once per group, so every pin property reads from the
                // same PinConfiguration dictionary.
                _params = new CTC3SpyPhysicalParams(attachedCoupler);
            }

            public IConfigInterface PinC3
            {
                // Indexes PinConfiguration by the matching EConfigInterface key, and each of the
                // three properties reads one entry.
                get { return _params.PinConfiguration[EConfigInterface.PinC3]; }
            }

            public IConfigInterface PinC6
            {
                get { return _params.PinConfiguration[EConfigInterface.PinC6]; }
            }

            public IConfigInterface PinC7
            {
                get { return _params.PinConfiguration[EConfigInterface.PinC7]; }
            }
        }

        #endregion

        #region Scope

        /// <summary>
        /// Builds the measurement objects and the spy for this coupler, each on first read of its
        /// property.
        /// </summary>
        class CScopeInterfaces
        {
            /// <summary>
            /// Burst sample-period bounds, which replace the coupler-level MinSamplePeriod and
            /// MaxSamplePeriod for the burst measure only.
            /// </summary>
            private const int MinBurstSamplePeriod = 20;
            private const int MaxBurstSamplePeriod = 5100;

            /// <summary>
            /// Range tables and burst settings read once from the shared tool classes when the
            /// group is created, and reused by every measure built later.
            /// </summary>
            private readonly ECurrentRange[] _c1Ranges = CScopeTools.SetC1Ranges;
            private readonly ECurrentRange[] _c6Ranges = CScopeTools.SetC6Ranges;
            private readonly ECurrentRange[] _c6BurstRanges = CScopeTools.SetBurstC6Ranges;
            private readonly ECurrentRange[] _otherRanges = CScopeTools.SetCxRanges;
            private readonly int[] _burstSampleNb = CScopeTools.GetBurstSampleCounts;
            private readonly int[] _burstPeriod = CScopeTools.GetBurstPeriods;
            private readonly CBurstSampleCount[] _burstSampleCount = CBurstSampleCountList.BurstSampleCountList;
            private readonly EMeasureTrigger[] _burstTrigger = CMeasureTrigger.MeasureTriggerBurstWriteTpdu;
            private readonly ESpyTriggerOut[] _burstTriggerOut = CMeasureTrigger.SpyTriggerOutWriteTpdu;

            private readonly CComMeasure _comMeasure;
            private CLowFreqMeasureCurrent _lowFreqMeasureCurrent;
            private CLowFreqMeasureVoltage _lowFreqMeasureVoltage;
            private CBurstMeasure _burstMeasure;
            private CSpy _spy;
            private readonly ICoupler _coupler;

            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                _coupler = attachedCoupler;

                _comMeasure = comMeasure;

                // A real coupler is put into spy mode here, so the measurement channel is in that
                // mode before any measure or spy object below is built.
                if(_coupler != null && !_coupler.IsVirtual)
                    comMeasure.SetSpyMode(true);
            }

            public CLowFreqMeasureCurrent MeasureCurrent
            {
                get
                {
                    if(_lowFreqMeasureCurrent == null)
                    {
                        // Seven pins, C1 to C4 and C6 to C8, with no C5. C1 and C6 get their own
                        // current ranges and the rest share the generic table.
                        List<CMeasurePin> measureList = new List<CMeasurePin>(SlowCurrentPinsNb)
                                                            {
                                                                new CMeasurePin(EPin.C1, CScopeTools.CreateMultipleRange(_c1Ranges)),
                                                                new CMeasurePin(EPin.C2, CScopeTools.CreateMultipleRange(_otherRanges)),
                                                                new CMeasurePin(EPin.C3, CScopeTools.CreateMultipleRange(_otherRanges)),
                                                                new CMeasurePin(EPin.C4, CScopeTools.CreateMultipleRange(_otherRanges)),
                                                                new CMeasurePin(EPin.C6, CScopeTools.CreateMultipleRange(_c6Ranges)),
                                                                new CMeasurePin(EPin.C7, CScopeTools.CreateMultipleRange(_otherRanges)),
                                                                new CMeasurePin(EPin.C8, CScopeTools.CreateMultipleRange(_otherRanges))
                                                            };

                        // Current measures use the SWP/USB trigger list, while the voltage measure
                        // below uses the general trigger list.
                        _lowFreqMeasureCurrent = new CLowFreqMeasureCurrent(_comMeasure, MinDelayMeasure, MaxDelayMeasure, MinSamplePeriod, MaxSamplePeriod, MaxSampleCount, measureList, CMeasureTrigger.MeasureTriggerSwpUsbList);
                    }

                    return _lowFreqMeasureCurrent;
                }
            }

            public CLowFreqMeasureVoltage LowFreqMeasureVoltage
            {
                get
                {
                    if(_lowFreqMeasureVoltage == null)
                    {
                        // Voltage pins take no current range, so each is created with null.
                        List<CMeasurePin> measureList = new List<CMeasurePin>(SlowVoltagePinsNb)
                                                            {
                                                                new CMeasurePin(EPin.C1, null), new CMeasurePin(EPin.C2, null),
                                                                new CMeasurePin(EPin.C3, null), new CMeasurePin(EPin.C4, null),
                                                                new CMeasurePin(EPin.C6, null), new CMeasurePin(EPin.C7, null),
                                                                new CMeasurePin(EPin.C8, null)
                                                            };

                        // Same delay, period and count limits as the current measure, with a
                        // different trigger list.
                        _lowFreqMeasureVoltage = new CLowFreqMeasureVoltage(_comMeasure, MinDelayMeasure, MaxDelayMeasure, MinSamplePeriod, MaxSamplePeriod, MaxSampleCount, measureList, CMeasureTrigger.MeasureTriggerList);
                    }

                    return _lowFreqMeasureVoltage;
                }
            }

            public CBurstMeasure BurstMeasure
            {
                get
                {
                    if(_burstMeasure == null)
                    {
                        // Burst current covers four pins, C1, C4, C6 and C8, and C6 uses the
                        // burst-specific range table instead of its low-frequency one.
                        CMeasurePin[] burstCurrentList =
                            {
                                new CMeasurePin(EPin.C1, CScopeTools.CreateMultipleRange(_c1Ranges)),
                                new CMeasurePin(EPin.C4, CScopeTools.CreateMultipleRange(_otherRanges)),
                                new CMeasurePin(EPin.C6, CScopeTools.CreateMultipleRange(_c6BurstRanges)),
                                new CMeasurePin(EPin.C8, CScopeTools.CreateMultipleRange(_otherRanges))
                            };

                        // Burst voltage uses the same four pins with no ranges.
                        CMeasurePin[] burstVoltageList =
                            {
                                new CMeasurePin(EPin.C1, null), new CMeasurePin(EPin.C4, null),
                                new CMeasurePin(EPin.C6, null), new CMeasurePin(EPin.C8, null)
                            };

                        // The burst measure gets its own sample-count and period tables, the
                        // write-TPDU triggers and the 20 to 5100 period bounds.
                        _burstMeasure = new CBurstMeasure(_comMeasure, MinDelayMeasure, MaxDelayMeasure, _burstSampleNb,
                                                          _burstPeriod, _burstTrigger, _burstTriggerOut, burstCurrentList, burstVoltageList,
                                                          MinBurstSamplePeriod, MaxBurstSamplePeriod, _burstSampleCount);
                    }

                    return _burstMeasure;
                }
            }

            public CSpy Spy
            {
                get
                {
                    if(_spy == null)
                    {
                        // New lists are filled from the burst arrays so that adding I2C entries
                        // never changes the shared arrays.
                        List<EMeasureTrigger> spyTrigger = new List<EMeasureTrigger>();
                        List<ESpyTriggerOut> spyTriggerOut = new List<ESpyTriggerOut>();

                        spyTrigger.AddRange(_burstTrigger);
                        spyTriggerOut.AddRange(_burstTriggerOut);

                        if ((_coupler != null) && (!_coupler.IsVirtual))
                        {
                            List<CLicense> licenses = _coupler.GetLicenses();
                            // Only a real coupler that holds the I2C licence and has a driver
                            // version ordinally greater than "1.11R01" gets the four I2C entries,
                            // so "1.12" qualifies and "1.11R01" does not.
                            if (licenses != null && licenses.Contains(CLicense.LICENSE_I2C) &&
                                string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.11R01", StringComparison.Ordinal) > 0)
                            {
                                spyTrigger.Add(EMeasureTrigger.MeasureTriggerExtI2cWrite);
                                spyTrigger.Add(EMeasureTrigger.MeasureTriggerExtI2cWriteNAck);
                                spyTrigger.Add(EMeasureTrigger.MeasureTriggerExtI2cRead);
                                spyTrigger.Add(EMeasureTrigger.MeasureTriggerExtI2cReadNAck);

                                // The four I2C trigger outputs are passed to CSpy through
                                // spyTriggerOut.
                                spyTriggerOut.Add(ESpyTriggerOut.EvtExtI2cWrite);
                                spyTriggerOut.Add(ESpyTriggerOut.EvtExtI2cWriteNAck);
                                spyTriggerOut.Add(ESpyTriggerOut.EvtExtI2cRead);
                                spyTriggerOut.Add(ESpyTriggerOut.EvtExtI2cReadNAck);
                            }
                        }

                        // The extended spy, with the extra true argument, is chosen with no
                        // daughter board, on a virtual coupler, or with a driver version above
                        // "1.16". For example, "1.17" takes this branch and "1.16" takes the
                        // other.
                        if ((_coupler != null) && (_coupler.DaughterBoard == null || _coupler.IsVirtual || string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.16", StringComparison.Ordinal) > 0))
                        {
                            _spy = new CSpy(_comMeasure, GetAvailableSpyEvents().ToArray(), spyTriggerOut.ToArray(), _coupler, true);
                        }
                        else
                        {
                            // No not enough memory on DB for the new SPY in board version <= 1.16
                            _spy = new CSpy(_comMeasure, GetAvailableSpyEvents().ToArray(), spyTriggerOut.ToArray(), _coupler);
                        }

                        // Only a real coupler enables the external spy and opens SWP. If the
                        // protocol interface is not an IRSwp, the cast gives null and Open is
                        // skipped.
                        if((_coupler != null) && (!_coupler.IsVirtual))
                        {
                            _spy.ExternalSpyEnabled = true;
                            IRSwp rSwp = _coupler.GetProtocolInterface(EProtocolInterface.RSwp) as IRSwp;
                            if (rSwp != null)
                            {
                                rSwp.Open();
                            }
                        }
                    }

                    return _spy;
                }
            }

            /// <summary>
            /// Builds the spy event list. It has a fixed set of SWP, ISO 7816, timeout and debug
            /// events, and adds EvtExtI2cWrite when the coupler is virtual or has the I2C licence
            /// with a driver version of "1.11" or above.
            /// </summary>
            private List<ESpyEvents> GetAvailableSpyEvents()
            {
                List<ESpyEvents> availableSpyEvents = new List<ESpyEvents>
                                                     {
                                                         ESpyEvents.EvtSwpRx, ESpyEvents.EvtSwpTx,
                                                         ESpyEvents.EvtSwpAtr, ESpyEvents.EvtSwpAts,
                                                         ESpyEvents.EvtSwpS2RReq, ESpyEvents.EvtSwpS2RSof, ESpyEvents.EvtSwpS2REof,
                                                         ESpyEvents.EvtSwpS2RCrc, ESpyEvents.EvtSwpR2SFrame,
                                                         ESpyEvents.EvtSwpR2SSof, ESpyEvents.EvtSwpR2SEof,
                                                         ESpyEvents.EvtSwpS2RFrame,
                                                         ESpyEvents.EvtStart7816,
                                                         ESpyEvents.EvtOpenClk, ESpyEvents.EvtOpenIo,
                                                         ESpyEvents.EvtTimeout, ESpyEvents.EvtStop7816,
                                                         ESpyEvents.EvtSwpHwAtr,
                                                         ESpyEvents.EvtDebugRx
                                                     };

                // Licences are fetched before the virtual check, but a virtual coupler enables I2C
                // whatever they contain.
                List<CLicense> licences = _coupler.GetLicenses();
                bool extI2CAvailable = false;

                if (_coupler.IsVirtual)
                    extI2CAvailable = true;
                else if (licences != null)
                    if (licences.Contains(CLicense.LICENSE_I2C) &&
                        (string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.11", StringComparison.Ordinal) >= 0))
                        extI2CAvailable = true;

                //Check if license to activate external I2C is present
                if (extI2CAvailable)
                    availableSpyEvents.Add(ESpyEvents.EvtExtI2cWrite);

                // Returns a new list on each call, which Spy turns into the array given to CSpy.
                return availableSpyEvents;
            }
        }

        #endregion

        #region Test

        /// <summary>
        /// Holds no members, so TestInterfaces exposes no test features for this coupler.
        /// </summary>
        class CTestInterfaces
        {
            public CTestInterfaces()
            {
            }
        }

        #endregion

        #region Connect
        /// <summary>
        /// Gives the connect group one shared CCouplerCommon built from this coupler.
        /// </summary>
        class CConnectInterfaces
        {
            private CCouplerCommon _couplerCommon;

            private readonly ICoupler _coupler;
            internal CConnectInterfaces(ICoupler icoupler)
            {
                _coupler = icoupler;
            }

            public CCouplerCommon CouplerCommon
            {
                get
                {
                    // Creates the common object on first read and returns the same instance after
                    // that.
                    return _couplerCommon ?? (_couplerCommon = new CCouplerCommon(_coupler));
                }
            }
        }
        #endregion

        #endregion
    }
}
