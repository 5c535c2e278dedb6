/*
 * Describes one coupler model to the rest of the driver: fixed capability flags, the single
 * Iso7816 protocol, and the states each contact pin may take. It also builds groups of interface
 * objects that the base CCoupler hands out through its ConfigInterfaces, ConnectInterfaces,
 * ProtocolInterfaces, ScopeInterfaces and TestInterfaces properties. Each group, and each object
 * inside a group, is created on first access and then cached, so repeated reads return the same
 * instance. The groups are built from the base class's channels (ComIso, ComConfig, ComTest,
 * ComCouplerCommon) as they stand at that first access.
 */
namespace DALDETIA.Coupler
{
    using DALDETIA.Connect;
    using DALDETIA.DB;
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration;
    using DALDETIA.Protocol;
    using DALDETIA.SmartCard;
    using MPModel.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// None of this class's own fields carries [DataMember], so DataContractSerializer writes none
    /// of them.
    /// </summary>
    [DataContract]
    public class CMHC6 : CCoupler, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        /// <summary>
        /// Holds the same text that the Name property returns, although Name uses the literal
        /// rather than this constant.
        /// </summary>
        private const string NAME = "MHC6";
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Filled on the first read of PinStateAvailable and then shared with every caller.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;
        /// <summary>
        /// Created empty in the constructor and returned as-is by AvailableLicenses, so every
        /// caller receives this same list instance.
        /// </summary>
        private List<CLicense> m_available_licenses;

        /// <summary>
        /// Only the licence list is created here; every interface group and the pin table stay null
        /// until first read.
        /// </summary>
        public CMHC6(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            this.m_available_licenses = new List<CLicense>();
        }

        /// <summary>
        /// The four capability flags are constants: scripts and tests enabled, simulator disabled,
        /// authentication check required.
        /// </summary>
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
                return true;
            }
        }

        public bool MustCheckAuth
        {
            get
            {
                return true;
            }
        }

        public override string Name
        {
            get
            {
                return "MHC6";
            }
        }

        /// <summary>
        /// Built once on first read and cached, so a caller that edits one of the lists changes it
        /// for every later reader. Seven pins are keyed (C1 to C4 and C6 to C8). There is no PinC5
        /// key, so indexing with EPin.PinC5 throws KeyNotFoundException and TryGetValue returns
        /// false.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                if (this.m_pinStateAvailable == null)
                {
                    Dictionary<EPin, List<EPinState>> dictionary = new Dictionary<EPin, List<EPinState>>();
                    // PinC1 differs from the others: it has no Undefined or Hi entry and starts
                    // with Ios, giving six states instead of seven.
                    List<EPinState> valueC1 = new List<EPinState> { EPinState.Ios, EPinState.Io, EPinState.Fall, EPinState.IsoOut, EPinState.IsoTxTimer1, EPinState.IsoTxTimer2 };
                    dictionary.Add(EPin.PinC1, valueC1);
                    // PinC2, C3, C4, C6 and C8 share the same seven states in the same order, but
                    // each pin gets its own list instance, so editing one leaves the others
                    // unchanged.
                    List<EPinState> valueC2 = new List<EPinState>();
                    valueC2.Add(EPinState.Undefined);
                    valueC2.Add(EPinState.Hi);
                    valueC2.Add(EPinState.Io);
                    valueC2.Add(EPinState.Fall);
                    valueC2.Add(EPinState.IsoOut);
                    valueC2.Add(EPinState.IsoTxTimer1);
                    valueC2.Add(EPinState.IsoTxTimer2);
                    dictionary.Add(EPin.PinC2, valueC2);
                    List<EPinState> valueC3 = new List<EPinState>();
                    valueC3.Add(EPinState.Undefined);
                    valueC3.Add(EPinState.Hi);
                    valueC3.Add(EPinState.Io);
                    valueC3.Add(EPinState.Fall);
                    valueC3.Add(EPinState.IsoOut);
                    valueC3.Add(EPinState.IsoTxTimer1);
                    valueC3.Add(EPinState.IsoTxTimer2);
                    dictionary.Add(EPin.PinC3, valueC3);
                    List<EPinState> valueC4 = new List<EPinState>();
                    valueC4.Add(EPinState.Undefined);
                    valueC4.Add(EPinState.Hi);
                    valueC4.Add(EPinState.Io);
                    valueC4.Add(EPinState.Fall);
                    valueC4.Add(EPinState.IsoOut);
                    valueC4.Add(EPinState.IsoTxTimer1);
                    valueC4.Add(EPinState.IsoTxTimer2);
                    dictionary.Add(EPin.PinC4, valueC4);
                    List<EPinState> valueC6 = new List<EPinState>();
                    valueC6.Add(EPinState.Undefined);
                    valueC6.Add(EPinState.Hi);
                    valueC6.Add(EPinState.Io);
                    valueC6.Add(EPinState.Fall);
                    valueC6.Add(EPinState.IsoOut);
                    valueC6.Add(EPinState.IsoTxTimer1);
                    valueC6.Add(EPinState.IsoTxTimer2);
                    dictionary.Add(EPin.PinC6, valueC6);
                    // PinC7 is the only pin besides C1 that offers Ios, placed after Io, so it
                    // lists eight states.
                    List<EPinState> valueC7 = new List<EPinState>();
                    valueC7.Add(EPinState.Undefined);
                    valueC7.Add(EPinState.Hi);
                    valueC7.Add(EPinState.Io);
                    valueC7.Add(EPinState.Ios);
                    valueC7.Add(EPinState.Fall);
                    valueC7.Add(EPinState.IsoOut);
                    valueC7.Add(EPinState.IsoTxTimer1);
                    valueC7.Add(EPinState.IsoTxTimer2);
                    dictionary.Add(EPin.PinC7, valueC7);
                    List<EPinState> valueC8 = new List<EPinState>();
                    valueC8.Add(EPinState.Undefined);
                    valueC8.Add(EPinState.Hi);
                    valueC8.Add(EPinState.Io);
                    valueC8.Add(EPinState.Fall);
                    valueC8.Add(EPinState.IsoOut);
                    valueC8.Add(EPinState.IsoTxTimer1);
                    valueC8.Add(EPinState.IsoTxTimer2);
                    dictionary.Add(EPin.PinC8, valueC8);
                    this.m_pinStateAvailable = dictionary;
                }
                return this.m_pinStateAvailable;
            }
        }

        /// <summary>
        /// A new single-item list is built on each read, so a caller may modify it without
        /// affecting later reads.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                List<EProtocols> list = new List<EProtocols>();
                list.Add(EProtocols.Iso7816);
                return list;
            }
        }

        public override List<CouplerLed> AvailableLeds
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                return this.m_available_licenses;
            }
        }

        /// <summary>
        /// Each group below is created on first read, stored in its field and returned typed as
        /// object; later reads return the stored instance.
        /// </summary>
        internal override object ConfigInterfaces
        {
            get
            {
                if (this.m_configInterfaces == null)
                {
                    this.m_configInterfaces = new CConfigInterfaces(this);
                }
                return this.m_configInterfaces;
            }
        }

        internal override object ConnectInterfaces
        {
            get
            {
                if (this.m_connectInterfaces == null)
                {
                    // ComCouplerCommon is read from the base at first access and kept; if the base
                    // property changes later, this cached group keeps the old reference.
                    this.m_connectInterfaces = new CConnectInterfaces(base.ComCouplerCommon, this);
                }
                return this.m_connectInterfaces;
            }
        }

        internal override object ProtocolInterfaces
        {
            get
            {
                if (this.m_protocolInterfaces == null)
                {
                    // Both channels are captured now, and the R7816 and R7816Ll objects created
                    // later inside the group reuse these captured references.
                    this.m_protocolInterfaces = new CProtocolInterfaces(base.ComIso, base.ComConfig);
                }
                return this.m_protocolInterfaces;
            }
        }

        internal override object ScopeInterfaces
        {
            get
            {
                if (this.m_scopeInterfaces == null)
                {
                    this.m_scopeInterfaces = new CScopeInterfaces();
                }
                return this.m_scopeInterfaces;
            }
        }

        internal override object TestInterfaces
        {
            get
            {
                if (this.m_testInterfaces == null)
                {
                    this.m_testInterfaces = new CTestInterfaces(base.ComTest);
                }
                return this.m_testInterfaces;
            }
        }

        /// <summary>
        /// Every spy event is reported as available: the description is reset to empty and true is
        /// returned whatever spyEvent is.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            errorDescription = string.Empty;
            return true;
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an ICoupler reference
        /// and not through a CMHC6-typed variable; it writes the inherited Timeout.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            base.Timeout = timeout;
        }

        /// <summary>
        /// Wraps physical parameters built for this coupler and exposes the configuration of pins
        /// C1, C3 and C7 only, each looked up in PinConfiguration by its EConfigInterface key.
        /// </summary>
        private class CConfigInterfaces
        {
            protected CContactPhysicalParams m_params;
            protected ICoupler m_coupler;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                this.m_coupler = attachedCoupler;
                // Created once per group; because ConfigInterfaces caches the group, this happens
                // once per coupler.
                this.m_params = new CMHC6PhysicalParams(attachedCoupler);
            }

            public DALDETIA.Config.IConfigInterface PinC1
            {
                get
                {
                    return this.m_params.PinConfiguration[DALDETIA.Config.EConfigInterface.PinC1];
                }
            }

            public DALDETIA.Config.IConfigInterface PinC3
            {
                get
                {
                    return this.m_params.PinConfiguration[DALDETIA.Config.EConfigInterface.PinC3];
                }
            }

            public DALDETIA.Config.IConfigInterface PinC7
            {
                get
                {
                    return this.m_params.PinConfiguration[DALDETIA.Config.EConfigInterface.PinC7];
                }
            }
        }

        /// <summary>
        /// Hands out a single CCouplerCommon, built from the coupler on first read and reused
        /// afterwards.
        /// </summary>
        private class CConnectInterfaces
        {
            private CCouplerCommon m_couplerCommon;
            private ICoupler m_coupler;
            private CComCouplerCommon m_comCouplerCommon;

            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                this.m_comCouplerCommon = comCouplerCommon;
                this.m_coupler = icoupler;
            }

            public CCouplerCommon CouplerCommon
            {
                get
                {
                    if (this.m_couplerCommon == null)
                    {
                        this.m_couplerCommon = new CCouplerCommon(this.m_coupler);
                    }
                    return this.m_couplerCommon;
                }
            }
        }

        /// <summary>
        /// Keeps the two channels and creates each protocol object on first read: R7816 receives
        /// both comIso and comConfig, while R7816Ll receives only comIso.
        /// </summary>
        private class CProtocolInterfaces
        {
            private CComIso m_comIso;
            private CComConfig m_comConfig;
            private CR7816 m_R7816;
            private CR7816Ll m_R7816Ll;

            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig)
            {
                this.m_comIso = comIso;
                this.m_comConfig = comConfig;
            }

            public CR7816 R7816
            {
                get
                {
                    if (this.m_R7816 == null)
                    {
                        this.m_R7816 = new CR7816(this.m_comIso, this.m_comConfig);
                    }
                    return this.m_R7816;
                }
            }

            public CR7816Ll R7816Ll
            {
                get
                {
                    if (this.m_R7816Ll == null)
                    {
                        this.m_R7816Ll = new CR7816Ll(this.m_comIso);
                    }
                    return this.m_R7816Ll;
                }
            }
        }

        private class CScopeInterfaces
        {
        }

        /// <summary>
        /// Creates the shmoo test on first read and caches it; the shmoo is constructed with no
        /// arguments.
        /// </summary>
        private class CTestInterfaces
        {
            private DALDETIA.Test.Shmoo.CShmooTest m_shmoo;
            private CComTest m_comTest;

            internal CTestInterfaces(CComTest comTest)
            {
                this.m_comTest = comTest;
            }

            public DALDETIA.Test.Shmoo.CShmooTest Shmoo
            {
                get
                {
                    if (this.m_shmoo == null)
                    {
                        this.m_shmoo = new DALDETIA.Test.Shmoo.CShmooTest();
                    }
                    return this.m_shmoo;
                }
            }
        }
    }
}
