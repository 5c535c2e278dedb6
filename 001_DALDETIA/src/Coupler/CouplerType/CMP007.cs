/*
 * Describes a contactless coupler model: it offers the Iso14443 and NFC protocols, no contact pin
 * table and no test group, and builds its scope, connect, protocol and config groups lazily on
 * first access. Licences come from two sources: a virtual coupler uses the device list from
 * CLicense.GetLicensesForDevice, while a real one reads them from a CSpyPortable mother board
 * reached through its daughter board. The scope group's Spy calls GetLicenses itself on first read
 * and caches its event set, so later licence changes do not alter that spy.
 */
namespace DALDETIA.Coupler.CouplerType
{
    using DALDETIA.Config;
    using DALDETIA.Connect;
    using DALDETIA.DB;
    using DALDETIA.MB;
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration;
    using DALDETIA.CyriRia.Enumeration.ContactLess;
    using DALDETIA.Protocol;
    using DALDETIA.Scope;
    using DALDETIA.SmartCard;
    using MPModel.Tools;
    using MPModel.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class CMP007 : CCoupler, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        /// <summary>
        /// Name and AvailableLicenses repeat this same text as literals instead of using the
        /// constant.
        /// </summary>
        public const string NAME = "MP007";
        private CScopeInterfaces _scopeInterfaces;
        private CConnectInterfaces _connectInterfaces;
        private CConfigInterfaces _configInterfaces;
        private CProtocolInterfaces _protocolInterfaces;
        /// <summary>
        /// Starts null and is filled lazily by AvailableLicenses.
        /// </summary>
        private List<CLicense> _available_licenses;

        public CMP007(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
        }

        /// <summary>
        /// Variant that also forwards a simulator resource ID to the base constructor.
        /// </summary>
        public CMP007(byte couplerNumber, int resourceID, int SimulatorResourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, SimulatorResourceID, communicator)
        {
        }

        /// <summary>
        /// This flag and AdvancedSpyFeature have private setters and are never assigned in this
        /// class, so both read false.
        /// </summary>
        public bool CardEmulationSequencerWaitTrigInAvailable { get; private set; }

        public override List<CouplerLed> AvailableLeds
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Loads the device licences once, but only when a daughter board is present or the coupler
        /// is virtual. With neither, it returns null and tries again on the next read. For example,
        /// a real coupler read before a daughter board is set gets null, and the first read after
        /// that loads and caches the list.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                if ((this._available_licenses == null) && ((base.DaughterBoard != null) || base.IsVirtual))
                {
                    this._available_licenses = CLicense.GetLicensesForDevice("MP007");
                }
                return this._available_licenses;
            }
        }

        public bool AdvancedSpyFeature { get; private set; }

        public bool HasCouplerResourceCheckDisabled { get; set; }

        public override string Name
        {
            get
            {
                return "MP007";
            }
        }

        /// <summary>
        /// Returns null rather than an empty table, so callers must check for null before looking
        /// up a pin.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// A fresh two-item list is built on every read.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                return new List<EProtocols> { EProtocols.Iso14443, EProtocols.NFC };
            }
        }

        public bool MustCheckAuth
        {
            get
            {
                return true;
            }
        }

        internal override object ConfigInterfaces
        {
            get
            {
                if (this._configInterfaces == null)
                {
                    this._configInterfaces = new CConfigInterfaces(this);
                }
                return this._configInterfaces;
            }
        }

        internal override object ConnectInterfaces
        {
            get
            {
                if (this._connectInterfaces == null)
                {
                    this._connectInterfaces = new CConnectInterfaces(this);
                }
                return this._connectInterfaces;
            }
        }

        internal override object ProtocolInterfaces
        {
            get
            {
                if (this._protocolInterfaces == null)
                {
                    this._protocolInterfaces = new CProtocolInterfaces(base.ComConfig, this);
                }
                return this._protocolInterfaces;
            }
        }

        internal override object ScopeInterfaces
        {
            get
            {
                if (this._scopeInterfaces == null)
                {
                    this._scopeInterfaces = new CScopeInterfaces(base.ComMeasure, this);
                }
                return this._scopeInterfaces;
            }
        }

        /// <summary>
        /// This coupler has no test group, so callers receive null.
        /// </summary>
        internal override object TestInterfaces
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// A virtual coupler, or one without a daughter board, yields one default-constructed
        /// DbFpga. Otherwise the single entry carries the mother board's FPGA version string.
        /// </summary>
        public override List<DbFpga> GetAllFpgas()
        {
            if (base.IsVirtual || (base.DaughterBoard == null))
            {
                return new List<DbFpga> { new DbFpga() };
            }
            return new List<DbFpga> { new DbFpga { Version = base.DaughterBoard.MotherBoard.Version.FpgaVersionString } };
        }

        /// <summary>
        /// A virtual coupler returns AvailableLicenses, which may be null. For a real one, the held
        /// list is replaced only when the mother board is a CSpyPortable, and remaining times are
        /// updated afterwards. Any exception, including one raised by a missing daughter board, is
        /// traced and swallowed, so the caller gets whatever list was held before, which may be
        /// stale or null.
        /// </summary>
        public virtual List<CLicense> GetLicenses()
        {
            if (base.IsVirtual)
            {
                return this.AvailableLicenses;
            }
            try
            {
                CSpyPortable motherBoard = base.DaughterBoard.MotherBoard as CSpyPortable;
                if (motherBoard != null)
                {
                    base._licensesList = motherBoard.Licenses;
                }
                this.UpdateLicenseRemainingTime();
            }
            catch (Exception exception)
            {
                CFileTools.TraceError(exception);
            }
            return base._licensesList;
        }

        /// <summary>
        /// Every spy event is reported as unavailable, and errorDescription keeps the value the
        /// caller passed in.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            return false;
        }

        public bool IsPluginScriptEnable
        {
            get
            {
                return true;
            }
        }

        public bool IsPluginSimulatorEnable
        {
            get
            {
                return false;
            }
        }

        public bool IsPluginTestEnable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the list last stored by GetLicenses without refreshing it, so the answer is only
        /// as current as the latest GetLicenses call.
        /// </summary>
        public bool LicensePresent(CLicense license)
        {
            return _licensesList.Contains(license);
        }


        /// <summary>
        /// Returns every trigger signal except eSignalTriggerApp, in the order Enum.GetValues gives
        /// (sorted by underlying value), in a new list on each call.
        /// </summary>
        public override List<ESignalTriggerMp007> GetTypeTriggerMp007()
        {
            List<ESignalTriggerMp007> list = new List<ESignalTriggerMp007>(Enum.GetValues(typeof(ESignalTriggerMp007)) as ESignalTriggerMp007[]);
            list.Remove(ESignalTriggerMp007.eSignalTriggerApp);
            return list;
        }

        /// <summary>
        /// Returns every frame-type trigger, unfiltered, in a new list on each call.
        /// </summary>
        public override List<EFrameTypeTriggerMp007> GetFrameTypeTriggerMp007()
        {
            List<EFrameTypeTriggerMp007> list = new List<EFrameTypeTriggerMp007>(Enum.GetValues(typeof(EFrameTypeTriggerMp007)) as EFrameTypeTriggerMp007[]);
            return list;
        }


        /// <summary>
        /// Public here, unlike CMHC6's explicit ICoupler implementation, so it can also be called
        /// on a CMP007-typed variable; it writes the inherited Timeout.
        /// </summary>
        public void SetTimeout(int timeout)
        {
            this.Timeout = timeout;
        }

        public List<CClCardType> GetCardEmulationCardType()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Holds the measure channel and the coupler, and builds the spy from both on first read.
        /// </summary>
        private class CScopeInterfaces
        {
            private CSpy _spy;
            protected ICoupler _coupler;
            private CComMeasure _comMeasure;

            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                this._coupler = attachedCoupler;
                this._comMeasure = comMeasure;
            }

            /// <summary>
            /// Built once and cached, so the event set depends on the licences and driver version
            /// seen at that first read. A real coupler whose licences are null or lack LICENSE_VHBR
            /// gets FRAME, SOF_EGT and PCD_ANTICOLLISION_ENABLED and leaves through the early
            /// return.
            /// </summary>
            public CSpy Spy
            {
                get
                {
                    if (this._spy == null)
                    {
                        EClSpyEvent[] eventAvailable;
                        if ((this._coupler != null) && !this._coupler.IsVirtual)
                        {
                            List<CLicense> licenses = this._coupler.GetLicenses();
                            if ((licenses == null) || !licenses.Contains(CLicense.LICENSE_VHBR))
                            {
                                eventAvailable = new EClSpyEvent[] { EClSpyEvent.FRAME, EClSpyEvent.SOF_EGT, EClSpyEvent.PCD_ANTICOLLISION_ENABLED };
                                this._spy = new CSpy(this._comMeasure, eventAvailable, this._coupler);
                                return this._spy;
                            }
                        }
                        // This branch is reached with VHBR, or when the coupler is virtual.
                        // Anticollision events need no daughter board, or a driver from 1.10 up to
                        // but not including 10.00. The check compares the versions part by part as
                        // numbers, so for example "9.00" sorts below "10.00".
                        if ((this._coupler.DaughterBoard == null) || ((Tools.CVersionComparer.CompareCouplerDriverVersion("1.10", this._coupler.DaughterBoard.Version.DriverVersion) >= 0) && (Tools.CVersionComparer.CompareCouplerDriverVersion("10.00", this._coupler.DaughterBoard.Version.DriverVersion) < 0)))
                        {
                            eventAvailable = new EClSpyEvent[] { EClSpyEvent.FRAME, EClSpyEvent.SOF_EGT, EClSpyEvent.PCD_ANTICOLLISION_ENABLED };
                        }
                        else
                        {
                            // Outside the driver range, PCD_ANTICOLLISION_ENABLED is dropped and
                            // only FRAME and SOF_EGT remain.
                            eventAvailable = new EClSpyEvent[] { EClSpyEvent.FRAME, EClSpyEvent.SOF_EGT };
                        }
                        this._spy = new CSpy(this._comMeasure, eventAvailable, this._coupler);
                        // Only spies built on this path have ClkModeAvailable set to false; the
                        // early return above leaves whatever value CSpy gives it.
                        this._spy.ClkModeAvailable = false;
                    }
                    return this._spy;
                }
            }
        }

        /// <summary>
        /// Same lazy CCouplerCommon holder as on the contact coupler, but built from the coupler
        /// alone, with no communication channel.
        /// </summary>
        private class CConnectInterfaces
        {
            private CCouplerCommon _couplerCommon;
            private ICoupler _coupler;

            internal CConnectInterfaces(ICoupler icoupler)
            {
                this._coupler = icoupler;
            }

            public CCouplerCommon CouplerCommon
            {
                get
                {
                    if (this._couplerCommon == null)
                    {
                        this._couplerCommon = new CCouplerCommon(this._coupler);
                    }
                    return this._couplerCommon;
                }
            }
        }

        private class CProtocolInterfaces
        {
            /// <summary>
            /// The default and minimum are both 0, matching the literal zeros passed to CRMisc
            /// below. The range 0 to 335000000 in steps of 20 holds 16,750,001 values, since
            /// 335000000 is exactly 16,750,000 steps of 20.
            /// </summary>
            private const int TRIG_DELAY_AFTER_TX_DEFAULT = 0;
            private const int TRIG_DELAY_AFTER_TX_MIN = 0;
            private const int TRIG_DELAY_AFTER_TX_MAX = 335000000;
            private const int TRIG_DELAY_AFTER_TX_STEP = 20;
            private CComConfig _comConfig;
            private ICoupler _coupler;
            private CRClCommon _comClCommon;
            private CRMisc _misc;

            internal CProtocolInterfaces(CComConfig comConfig, ICoupler coupler)
            {
                this._comConfig = comConfig;
                this._coupler = coupler;
            }

            public CRMisc RMisc
            {
                get
                {
                    if (this._misc == null)
                    {
                        CContactLessEFactory factory = new CContactLessEFactory();
                        // A new factory supplies the two trigger lists; CRMisc is built once per
                        // group and reused on later reads.
                        this._misc = new CRMisc(this._comConfig, factory.ListTriggerOut123, factory.ListTriggerConfigACL1, 0, TRIG_DELAY_AFTER_TX_STEP, 0, TRIG_DELAY_AFTER_TX_MAX);
                    }
                    return this._misc;
                }
            }

            /// <summary>
            /// Built from the coupler itself rather than from comConfig, once per group.
            /// </summary>
            public CRClCommon RComClCommon
            {
                get
                {
                    if (this._comClCommon == null)
                    {
                        this._comClCommon = new CRClCommon(this._coupler);
                    }
                    return this._comClCommon;
                }
            }
        }

        /// <summary>
        /// Stores only the coupler and exposes no pin configuration members.
        /// </summary>
        private class CConfigInterfaces
        {
            protected CContactLessPhysicalParams _params;
            protected ICoupler _coupler;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                this._coupler = attachedCoupler;
            }
        }
    }
}
