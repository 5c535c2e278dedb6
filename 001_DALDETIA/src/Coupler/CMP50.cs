/*
 * Models the MP50 contact coupler on top of CCoupler, handing out lazily built groups of protocol,
 * configuration and test helpers and a fixed table of the states each card pin may be driven to.
 * Each helper group is created on the first read of its property, and the same instance is
 * returned afterwards, so all callers share it. The protocol group is built from the base class's
 * ComIso and ComConfig channels, and the configuration group from this coupler itself. The
 * pin-state table is also computed once, cached in two forms (lists and arrays), and returned by
 * reference on every later read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using MPModel.Interfaces;
using DALDETIA.CyriRia.Enumeration;

using DALDETIA.Connect;
using DALDETIA.CyriRia;
using DALDETIA.Test;
using DALDETIA.Test.Shmoo;
using DALDETIA.Config;
using DALDETIA.Protocol;
using DALDETIA.SmartCard;

using MPCom = DALDETIA.CyriRia;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// MP50 variant: it reports "MP50" through Name, starts with an empty licence list and always
    /// asks for authentication checks, since MustCheckAuth returns true.
    /// </summary>
    [DataContract]
    public class CMP50 : CCoupler, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal
    {
        private const string NAME = "MP50";


        /// <summary>
        /// Cached test helper group; null until TestInterfaces is first read, then reused.
        /// </summary>
        private CTestInterfaces m_testInterfaces;

        /// <summary>
        /// Cached protocol helper group; null until ProtocolInterfaces is first read, then reused.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;

        /// <summary>
        /// Cached configuration helper group, which holds one CMP50PhysicalParams for this coupler.
        /// </summary>
        private CConfigInterfaces m_configInterfaces;

        /// <summary>
        /// List form of the pin-state table, filled by PinStateAvailable at the same time as
        /// m_stateAvailable.
        /// </summary>
        private Dictionary<SmartCard.EPin, List<EPinState>> m_pinStateAvailable;
        #region Interfaces

        /// <summary>
        /// Groups the ISO 7816 protocol helper and keeps the communication channels it was given,
        /// so the helper is constructed only when first needed.
        /// </summary>
        private class CProtocolInterfaces
        {
            private CComIso m_comIso;
            private CComConfig m_comConfig;

            private CR7816 m_R7816;

            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig)
            {
                m_comIso = comIso;
                m_comConfig = comConfig;
            }
            public CR7816 R7816
            {
                get
                {
                    // The null check makes construction happen once; later reads return the same
                    // CR7816, so any state it holds is shared by every caller.
                    if (m_R7816 == null)
                    {
                        m_R7816 = new CR7816(m_comIso, m_comConfig);
                    }
                    return m_R7816;
                }
            }
        }

        /// <summary>
        /// Holds the shmoo test helper, which is created on the first read of Shmoo and reused
        /// afterwards.
        /// </summary>
        private class CTestInterfaces
        {

            private CShmooTest m_shmoo;

            public CShmooTest Shmoo
            {
                get
                {
                    if (m_shmoo == null)
                    {
                        m_shmoo = new CShmooTest();
                    }
                    return m_shmoo;
                }
            }

        }

        /// <summary>
        /// Exposes the configuration of pins C1, C3 and C7 by indexing the physical parameter set's
        /// PinConfiguration with the matching EConfigInterface key on every read.
        /// </summary>
        private class CConfigInterfaces
        {
            protected ICoupler m_coupler;

            protected CContactPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                // The parameter set is built once per group and bound to the same coupler, so
                // every pin property reads from one shared configuration.
                m_params = new CMP50PhysicalParams(attachedCoupler);
            }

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

        #endregion Interfaces
        //---------------------------------------------
        #region Constructor

        public CMP50(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            
            // Starts with no licences; AvailableLicenses returns this same list object, so entries
            // added to it are seen by later reads.
            m_available_licenses = new List<CLicense>();
        }

        #endregion Constructor
        //---------------------------------------------
        #region ICoupler

        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
                    // ComIso and ComConfig are read from the base coupler at this first access,
                    // and the group keeps them for its own later lazy construction.
                    m_protocolInterfaces = new CProtocolInterfaces(ComIso, ComConfig);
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
                    // Passing this coupler binds the physical parameters to the same device;
                    // because the group is cached, one parameter set serves all reads.
                    m_configInterfaces = new CConfigInterfaces(this);
                }
                return m_configInterfaces;
            }
        }

        internal override object ScopeInterfaces
        {
            get { throw new System.NotImplementedException(); }
        }

        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                {
                    m_testInterfaces = new CTestInterfaces();
                }
                return m_testInterfaces;
            }
        }

        internal override object ConnectInterfaces
        {
            get { throw new System.NotImplementedException(); }
        }

        public override string Name
        {
            get { return NAME; }
        }
        Dictionary<EPin, List<EPinState>> ICoupler.PinStateAvailable
        {
            get { return null; }
        }

        public List<DALDETIA.Protocol.EProtocols> Protocols { get; private set; }


        #endregion ICoupler
        //---------------------------------------------
        // ICouplerTS
        public override bool IsAvailableSpyEvent(MPCom.ESpyEvents spyEvent, ref string errorDescription)
        {
            throw new System.NotImplementedException();
        }

        private List<MPCom.Enumeration.CLicense> m_available_licenses;
        internal override List<MPCom.Enumeration.CLicense> AvailableLicenses
        {
            get { return m_available_licenses; }
        }

        public override List<CouplerLed> AvailableLeds
        {
            get { throw new System.NotImplementedException(); }
        }

        public Dictionary<SmartCard.EPin, EPinState[]> PinStateAvailable
        {
            get
            {
                // The cache test uses m_stateAvailable, so the table is built only while that
                // array form is still null.
                if (m_stateAvailable == null)
                {

                    Dictionary<SmartCard.EPin, List<EPinState>> pinStateAvailable = new Dictionary<SmartCard.EPin, List<EPinState>>();

                    // C1 gets six states, starting with STANDARD_HIGH_Z and without AUTO or
                    // DEACTIVATED.
                    List<EPinState> valueQ1 = new List<EPinState>();
                    valueQ1.Add(EPinState.STANDARD_HIGH_Z);
                    valueQ1.Add(EPinState.FORCE_LOW);
                    valueQ1.Add(EPinState.FORCE_BZ);
                    valueQ1.Add(EPinState.FORCE_BY);
                    valueQ1.Add(EPinState.STANDARD_FORCE_Z);
                    valueQ1.Add(EPinState.STANDARD_FORCE_A);


                    // Seven states for C2 and C3: AUTO and DEACTIVATED followed by the forced and
                    // standard-force states.
                    List<EPinState> valueAll = new List<EPinState>();
                    valueAll.Add(EPinState.AUTO);
                    valueAll.Add(EPinState.DEACTIVATED);
                    valueAll.Add(EPinState.FORCE_LOW);
                    valueAll.Add(EPinState.FORCE_BZ);
                    valueAll.Add(EPinState.FORCE_BY);
                    valueAll.Add(EPinState.STANDARD_FORCE_Z);
                    valueAll.Add(EPinState.STANDARD_FORCE_A);

                    // Eight states for C4, C6, C7 and C8: the C2/C3 set with FORCE_HIGH added
                    // after FORCE_LOW.
                    List<EPinState> valueForce = new List<EPinState>();
                    valueForce.Add(EPinState.AUTO);
                    valueForce.Add(EPinState.DEACTIVATED);
                    valueForce.Add(EPinState.FORCE_LOW);
                    valueForce.Add(EPinState.FORCE_HIGH);
                    valueForce.Add(EPinState.FORCE_BZ);
                    valueForce.Add(EPinState.FORCE_BY);
                    valueForce.Add(EPinState.STANDARD_FORCE_Z);
                    valueForce.Add(EPinState.STANDARD_FORCE_A);


                    // The table covers C1 to C8 except C5, so looking up EPin.C5 with the indexer
                    // throws KeyNotFoundException.
                    pinStateAvailable.Add(EPin.C1, valueQ1);

                    // C2 receives the template list itself while C3 gets a copy; in the same way
                    // C4 holds valueForce while C6, C7 and C8 hold copies.
                    pinStateAvailable.Add(EPin.C2, valueAll);

                    pinStateAvailable.Add(EPin.C3, new List<EPinState>(valueAll));

                    pinStateAvailable.Add(EPin.C4, valueForce);

                    pinStateAvailable.Add(EPin.C6, new List<EPinState>(valueForce));

                    pinStateAvailable.Add(EPin.C7, new List<EPinState>(valueForce));

                    pinStateAvailable.Add(EPin.C8, new List<EPinState>(valueForce));

                    m_pinStateAvailable = pinStateAvailable;

                    Dictionary<SmartCard.EPin, EPinState[]> stateAvailable = new Dictionary<SmartCard.EPin, EPinState[]>();
                    // Each list is turned into an array with ToArray, so the published arrays hold
                    // copies of the states; for example the C4 entry becomes an array of length 8.
                    foreach (KeyValuePair<SmartCard.EPin, List<EPinState>> entry in pinStateAvailable)
                    {
                        stateAvailable.Add(entry.Key, entry.Value.ToArray());
                    }
                    m_stateAvailable = stateAvailable;
                }
                return m_stateAvailable;
            }
        }

        /// <summary>
        /// Array form of the pin-state table returned by PinStateAvailable; null until that
        /// property is first read.
        /// </summary>
        private Dictionary<SmartCard.EPin, EPinState[]> m_stateAvailable { get; set; }

        public bool MustCheckAuth
        {
            get { return true; }
        }
        /// <summary>
        /// These three plugin flags have private setters that nothing in this class calls, so they
        /// read false.
        /// </summary>
        public bool IsPluginScriptEnable { get; private set; }

        public bool IsPluginTestEnable { get; private set; }

        public bool IsPluginSimulatorEnable { get; private set; }

        #region ICouplerTS
     
        void ICoupler.SetTimeout(int timeout)
        {
            // Stores the value in the base coupler's Timeout property; because the implementation
            // is explicit, it is reachable only through an ICoupler reference.
            Timeout = timeout;
        }
        #endregion ICouplerTS
        //---------------------------------------------
    }
}
