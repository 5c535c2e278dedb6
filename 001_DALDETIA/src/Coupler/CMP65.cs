using System.Collections.Generic;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RFeliCa;
using DALDETIA.Protocol.RMifare;
using DALDETIA.SmartCard;
using DALDETIA.Test.Shmoo;
using MPModel.Interfaces;
using ICoupler = DALDETIA.ICoupler;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// This class contains specific  interface of MP65 coupler
    /// </summary>
    public class CMP65 : CouplerContactless, ICoupler
    {
        /// <summary>
        /// The name of the MP65 coupler interface
        /// </summary>
        public const string NAME = "MP65";

        #region internal class for interface of the coupler

        /// <summary>
        /// This class contains  all the interface of Protocol of MP65 coupler
        /// </summary>
        private class CProtocolInterfaces
        {
            /// <summary>
            /// sequencer command coupler
            /// </summary>
            private CComIso m_comIso;

            /// <summary>
            /// Common coupler  command object
            /// </summary>
            private CComConfig m_comConfig;

            /// <summary>
            /// The coupler on which throw errors.
            /// </summary>
            private ICoupler m_coupler;

            /// <summary>
            /// iso 7816 protocol interface
            /// </summary>
            private CR7816 m_R7816;

            /// <summary>
            /// iso 7816 low level protocol interface
            /// </summary>
            private CR7816Ll m_R7816Ll;

            /// <summary>
            ///  Llc  protocol interface
            /// </summary>
            private CRLlc m_RLlc;

            /// <summary>
            ///  Swp  protocol interface
            /// </summary>
            private CRSwp m_RSwp;

            /// <summary>
            ///  Usb  protocol interface
            /// </summary>
            private CRUsb m_RUsb;

            /// <summary>
            ///  Usb low level protocol interface
            /// </summary>
            private CRUsbLl m_RUsbLl;

            /// <summary>
            ///  Usb inter chip protocol interface
            /// </summary>
            private CRUsbIC m_RUsbIc;

            /// <summary>
            ///  miscellanous  low level protocol interface
            /// </summary>
            private CRMisc m_misc;

            /// <summary>
            /// card detect protocol interface
            /// </summary>
            private CRCardDetect m_RCardDetect;

            /// <summary>
            ///  Asynchronous  protocol interface
            /// </summary>
            private CRAsynchronous m_RAsynchonous;

            /// <summary>
            /// Initializes a new instance of the CProtocolInterfaces class.
            /// </summary>
            /// <param name="comIso">communication command object</param>
            /// <param name="comConfig">coupler common communication command object</param>
            /// <param name="coupler">Coupler automaton instance.</param>
            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                // The constructor only stores its arguments. Every protocol handler is built
                // later, on first access to its property, so a coupler that never uses a protocol
                // never creates its handler.
                m_comIso = comIso;
                m_comConfig = comConfig;
                m_coupler = coupler;
            }

            /// <summary>
            /// Common protocol access
            /// </summary>
            public CRMisc RMisc
            {
                // Created on first read and cached. Every later read returns the same CRMisc, so
                // state set on it by one caller is seen by all others.
                get
                {
                    if (m_misc == null)
                    {
                        // The miscellaneous handler is given only the common configuration command
                        // object, not the sequencer command object.
                        m_misc = new CRMisc(m_comConfig);
                    }

                    return m_misc;
                }
            }

            /// <summary>
            /// 7816 protocol access
            /// </summary>
            public CR7816 R7816
            {
                get
                {
                    // The 7816 handler is the only one here built with both the sequencer command
                    // object and the common configuration command object.
                    if (m_R7816 == null)
                    {
                        m_R7816 = new CR7816(m_comIso, m_comConfig);
                    }

                    return m_R7816;
                }
            }

            /// <summary>
            /// Low-level 7816 protocol access
            /// </summary>
            public CR7816Ll R7816Ll
            {
                get
                {
                    if (m_R7816Ll == null)
                    {
                        // The low-level 7816 handler is given only the sequencer command object.
                        m_R7816Ll = new CR7816Ll(m_comIso);
                    }

                    return m_R7816Ll;
                }
            }

            /// <summary>
            /// Llc protocol access
            /// </summary>
            public CRLlc RLlc
            {
                get
                {
                    if (m_RLlc == null)
                    {
                        // From here on, the handlers take the coupler itself rather than a command
                        // object, so they reach it through the ICoupler passed to the constructor.
                        m_RLlc = new CRLlc(m_coupler);
                    }

                    return m_RLlc;
                }
            }

            /// <summary>
            /// Swp protocol access
            /// </summary>
            public CRSwp RSwp
            {
                get
                {
                    if (m_RSwp == null)
                    {
                        m_RSwp = new CRSwp(m_coupler);
                    }

                    return m_RSwp;
                }
            }

            /// <summary>
            /// Usb protocol access
            /// </summary>
            public CRUsb RUsb
            {
                get
                {
                    if (m_RUsb == null)
                    {
                        m_RUsb = new CRUsb(m_coupler);
                    }

                    return m_RUsb;
                }
            }

            /// <summary>
            /// Low-level Usb protocol access
            /// </summary>
            public CRUsbLl RUsbLl
            {
                get
                {
                    if (m_RUsbLl == null)
                    {
                        m_RUsbLl = new CRUsbLl(m_coupler);
                    }

                    return m_RUsbLl;
                }
            }

            /// <summary>
            /// USBIC protocol access
            /// </summary>
            public CRUsbIC RUsbIC
            {
                get
                {
                    // The handler is created and cached on first access.
                    if (m_RUsbIc == null)
                    {
                        m_RUsbIc = new CRUsbIC(m_coupler);
                        // VccMax is set only here, once, when the handler is created. A value a
                        // caller assigns later stays in place, because later reads return the
                        // cached instance without resetting it.
                        m_RUsbIc.VccMax = 3600;
                    }

                    return m_RUsbIc;
                }
            }
            
            /// <summary>
            /// Low-level CardDetect  protocol access
            /// </summary>
            public CRCardDetect RCardDetect
            {
                get
                {
                    if (m_RCardDetect == null)
                    {
                        // Card detection is built on the sequencer command object, like the 7816
                        // handlers, not on the coupler.
                        m_RCardDetect = new CRCardDetect(m_comIso);
                    }
                    return m_RCardDetect;
                }
            }

            /// <summary>
            /// Asynchronous protocol access
            /// </summary>
            public CRAsynchronous RAsynchronous
            {
                get
                {
                    if (m_RAsynchonous == null)
                    {
                        // The field name is spelled m_RAsynchonous while the property is
                        // RAsynchronous. Both refer to the same cached handler.
                        m_RAsynchonous = new CRAsynchronous(m_coupler);
                    }

                    return m_RAsynchonous;
                }
            }
        }

        /// <summary>
        /// This class contains all the interface of Physical of MP65 coupler
        /// </summary>
        private class CConfigInterfaces
        {
            /// <summary>
            /// The coupler on which throw errors.
            /// </summary>
            protected ICoupler m_coupler;

            /// <summary>
            /// field for _params management
            /// </summary>
            protected CContactPhysicalParams m_params;

            /// <summary>
            /// Initializes a new instance of the CConfigInterfaces class.
            /// </summary>
            /// <param name="attachedCoupler">Coupler automaton instance.</param>
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                // The physical parameters are built eagerly in the constructor, unlike the
                // protocol handlers, so every pin property below reads from one shared parameter
                // object.
                m_coupler = attachedCoupler;
                // The concrete MP65 parameter type is stored through its contact base type. The
                // pin properties only use what that base type exposes.
                m_params = new CMP65PhysicalParams(attachedCoupler);
            }

            /// <summary>
            /// Gets PinC1 physical interface
            /// </summary>
            public IConfigInterface PinC1
            {
                get
                {
                    // Each pin property is a lookup in the parameter object's pin configuration.
                    // Only C1, C3, C6 and C7 are exposed here, even though PinStateAvailable lists
                    // more pins.
                    return m_params.PinConfiguration[EConfigInterface.PinC1];
                }
            }

            /// <summary>
            /// Gets PinC3 physical interface
            /// </summary>
            public IConfigInterface PinC3
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC3];
                }
            }

            /// <summary>
            /// Gets PinC6 physical interface
            /// </summary>
            public IConfigInterface PinC6
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC6];
                }
            }

            /// <summary>
            /// Gets PinC7 physical interface
            /// </summary>
            public IConfigInterface PinC7
            {
                get
                {
                    return m_params.PinConfiguration[EConfigInterface.PinC7];
                }
            }
        }

        /// <summary>
        /// This class contains all the interface of Scope of the MP65 coupler
        /// </summary>
        private class CScopeInterfaces
        {
            /// <summary>
            /// Initializes a new instance of the CScopeInterfaces class.
            /// </summary>
            public CScopeInterfaces()
            {
            }
        }

        /// <summary>
        /// This class contains all the interface of Test of the MP65 coupler
        /// </summary>
        private class CTestInterfaces
        {
            /// <summary>
            /// shmoo interface
            /// </summary>
            private CShmooTest m_shmoo;

            /// <summary>
            /// Gets Shmoo interface
            /// </summary>
            public CShmooTest Shmoo
            {
                get
                {
                    // The shmoo test object takes no arguments, so it does not depend on this
                    // coupler's state. It is still created once and reused.
                    if (m_shmoo == null)
                    {
                        m_shmoo = new CShmooTest();
                    }

                    return m_shmoo;
                }
            }

            /// <summary>
            /// Initializes a new instance of the CTestInterfaces class.
            /// </summary>
            public CTestInterfaces()
            {
            }
        }

        /// <summary>
        /// This class contains all the interface of Connection to a MP65 coupler
        /// </summary>
        private class CConnectInterfaces
        {
            /// <summary>
            /// The object handling open, close, and basic commands.
            /// </summary>
            private CCouplerCommon m_couplerCommon;
            
            /// <summary>
            /// common coupler interface
            /// </summary>
            private CComCouplerCommon m_comCouplerCommon;
            
            /// <summary>
            /// COUPLER
            /// </summary>
            private ICoupler m_coupler;

            /// <summary>
            /// Initializes a new instance of the CConnectInterfaces class.
            /// </summary>
            /// <param name="comCouplerCommon">Operation to check communications proper functioning with the coupler</param>
            /// <param name="icoupler">A coupler from the CMP65 class.</param>
            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                // The communication command object is stored, but CouplerCommon is built from the
                // coupler alone.
                m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;
            }

            /// <summary>
            /// Attribute that gives access to the common coupler handling object (für open, close, init).
            /// </summary>
            public CCouplerCommon CouplerCommon
            {
                get
                {
                    // Created once on first access. Later reads return the same object used for
                    // open, close and init.
                    if (m_couplerCommon == null)
                    {
                        m_couplerCommon = new CCouplerCommon(m_coupler);
                    }

                    return m_couplerCommon;
                }
            }
        }
        #endregion

        #region attributes
        /// <summary>
        /// protocol interfaces
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;

        /// <summary>
        /// physical interfaces
        /// </summary>
        private CConfigInterfaces m_configInterfaces;

        /// <summary>
        /// scope interfaces
        /// </summary>
        private CScopeInterfaces m_scopeInterfaces;

        /// <summary>
        /// test interfaces
        /// </summary>
        private CTestInterfaces m_testInterfaces;
        /// <summary>
        /// The connection interfaces are created lazily, like the other interface groups above.
        /// </summary>
        private CConnectInterfaces m_connectInterfaces;
        /// <summary>
        /// Stays null until PinStateAvailable is first read. After that it holds the table built
        /// there.
        /// </summary>
        private Dictionary<EPin, List<EPinState>> m_pinStateAvailable;
        /// <summary>
        /// Set to an empty list in the constructor and never filled in this class.
        /// </summary>
        private List<CLicense> m_available_licenses;

        /// <summary>
        /// Set in the constructor. AvailableLeds can also recreate it if it is ever set back to
        /// null.
        /// </summary>
        private List<CouplerLed> _availableLeds;
        #endregion attributes
       
        /// <summary>
        /// Initializes a new instance of the CMP65 class.
        /// </summary>
        /// <param name="couplerNumber">The coupler number used at the DLL level to identify and reference
        /// the coupler.</param>
        /// <param name="resourceID">The resource ID associated with the coupler.</param>
        /// <param name="communicator">The communicator to use to get the response after the command is executed.</param>
        public CMP65(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            // Both lists start empty. The properties hand out these same instances, so items a
            // caller adds are visible to every later caller.
            m_available_licenses = new List<CLicense>();
            _availableLeds = new List<CouplerLed>();
      }
        #region Automaton properties

        /// <summary>
        /// Output property of the CProtocolInterface object.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                // Built on first access and cached. ComIso and ComConfig are read from the base
                // class only at that moment, so the handlers keep whatever objects those held
                // then.
                if (m_protocolInterfaces == null)
                {
                    m_protocolInterfaces = new CProtocolInterfaces(this.ComIso, this.ComConfig, this);
                }

                return m_protocolInterfaces;
            }
        }

        /// <summary>
        /// Output property of the CConfigInterface object.
        /// </summary>
        internal override object ConfigInterfaces
        {
            get
            {
                if (m_configInterfaces == null)
                {
                    // The config group builds its physical parameters in its own constructor, so
                    // the first read here also creates the MP65 parameter object.
                    m_configInterfaces = new CConfigInterfaces(this);
                }

                return m_configInterfaces;
            }
        }

        /// <summary>
        /// Output property of the CScopeInterface object.
        /// </summary>
        internal override object ScopeInterfaces
        {
            get
            {
                // The scope group holds nothing, but it is still cached so that callers always get
                // the same instance.
                if (m_scopeInterfaces == null)
                {
                    m_scopeInterfaces = new CScopeInterfaces();
                }

                return m_scopeInterfaces;
            }
        }

        /// <summary>
        /// Output property of the CTestInterface object.
        /// </summary>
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


        /// <summary>
        /// Output property of the CConnectInterface object.
        /// </summary>
        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                {
                    // ComCouplerCommon is read once, when the group is created, and is not
                    // refreshed afterwards.
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                }

                return m_connectInterfaces;
            }
        }

        /// <summary>
        /// Get the list of possible commands for this coupler
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            // Returns the live list rather than a copy. In this class it stays empty unless a
            // caller adds to it.
            get { return m_available_licenses; }
        }

        /// <summary>
        /// Get the list of possible LED commands for this coupler
        /// </summary>
        public override List<CouplerLed> AvailableLeds
        {
            // The constructor already sets this list, so the fallback only runs if the field has
            // been cleared. It then returns an empty list rather than null.
            get { return _availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

        /// <summary>
        /// This property gets the name of this coupler.
        /// </summary>
        /// <value>The name of the coupler.</value>
        public override string Name
        {
            get
            {
                return CMP65.NAME;
            }
        }

        /// <summary>
        /// This property returns the protocols supported by the MP65 coupler.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                // A new list is built on every read. Callers may change the returned list without
                // affecting other callers or later reads.
                return new List<EProtocols> 
                { 
                    EProtocols.Iso7816, 
                    EProtocols.Swp, 
                    EProtocols.Usb,
                    EProtocols.InterchipUSB
                };
            }
        }

        /// <summary>
        /// This property gives the possible state for each smartcard pin.
        /// </summary>
        public Dictionary<EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                // The table is built once, on first read, and cached. Callers share the same
                // dictionary and lists, so any change they make is seen by every later reader.
                if (this.m_pinStateAvailable == null)
                {
                    // The table is filled into a local dictionary and stored in the field only at
                    // the end, so the field is never seen half filled.
                    Dictionary<EPin, List<EPinState>> pinStateAvailable = new Dictionary<EPin, List<EPinState>>();

                    // Pin C5 gets no entry, so looking it up in the dictionary's indexer throws
                    // KeyNotFoundException. Use TryGetValue for a pin that may be missing.
                    List<EPinState> C1States = new List<EPinState>();
                    C1States.Add(EPinState.Low);
                    // C1 and C7 are the only pins that offer PullUp. C1 has no Output state.
                    C1States.Add(EPinState.PullUp);
                    C1States.Add(EPinState.Activation7816);
                    pinStateAvailable.Add(EPin.C1, C1States);

                    List<EPinState> C2States = new List<EPinState>();
                    C2States.Add(EPinState.Low);
                    C2States.Add(EPinState.Output);
                    C2States.Add(EPinState.Activation7816);
                    pinStateAvailable.Add(EPin.C2, C2States);

                    List<EPinState> C3States = new List<EPinState>();
                    C3States.Add(EPinState.Low);
                    C3States.Add(EPinState.Output);
                    C3States.Add(EPinState.Activation7816);
                    pinStateAvailable.Add(EPin.C3, C3States);

                    // C2, C3, C4, C6 and C8 share the same three states: Low, Output and
                    // Activation7816.
                    List<EPinState> C4States = new List<EPinState>();
                    C4States.Add(EPinState.Low);
                    C4States.Add(EPinState.Output);
                    C4States.Add(EPinState.Activation7816);
                    pinStateAvailable.Add(EPin.C4, C4States);

                    List<EPinState> C6States = new List<EPinState>();
                    C6States.Add(EPinState.Low);
                    C6States.Add(EPinState.Output);
                    C6States.Add(EPinState.Activation7816);
                    pinStateAvailable.Add(EPin.C6, C6States);

                    // C7 has the largest set, and it is the only pin that offers SignalOut.
                    List<EPinState> C7States = new List<EPinState>();
                    C7States.Add(EPinState.Low);
                    C7States.Add(EPinState.PullUp);
                    C7States.Add(EPinState.Output);
                    C7States.Add(EPinState.Activation7816);
                    C7States.Add(EPinState.SignalOut);
                    pinStateAvailable.Add(EPin.C7, C7States);

                    List<EPinState> C8States = new List<EPinState>();
                    C8States.Add(EPinState.Low);
                    C8States.Add(EPinState.Output);
                    C8States.Add(EPinState.Activation7816);
                    pinStateAvailable.Add(EPin.C8, C8States);

                    // The field is assigned only after every pin has been added.
                    this.m_pinStateAvailable = pinStateAvailable;
                }

                return this.m_pinStateAvailable;
            }
        }

        /// <summary>
        /// This property tells if the authentication needs to be checked.
        /// </summary>
        public bool MustCheckAuth
        {
            get
            {
                // Always true for this coupler.
                return true;
            }
        }

        /// <summary>
        /// This property tells the use window if the Edition window is enable.
        /// </summary>
        public bool IsPluginScriptEnable
        {
            get
            {
                // Always true. The summary text is the same as on IsPluginTestEnable, but this
                // property returns the script flag.
                return true;
            }
        }

        /// <summary>
        /// This property tells the use window if the Edition window is enable.
        /// </summary>
        public bool IsPluginTestEnable
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Always false for this coupler, while the script and test flags are true.
        /// </summary>
        public bool IsPluginSimulatorEnable
        {
            get { return false; }
        }

        #endregion Automaton properties

        #region Automaton methods
        /// <summary>
        /// This method sets the communication timeout
        /// </summary>
        /// <param name="timeout">The timeout in ms.</param>
        void ICoupler.SetTimeout(int timeout)
        {
            // This is an explicit interface implementation, so it can only be called through an
            // ICoupler reference, not through a CMP65 variable. The value is stored as is, with no
            // check on its range.
            this.Timeout = timeout;
        }

        /// <summary>
        /// Tells if a spy event is available with this coupler
        /// </summary>
        /// <param name="spyEvent">The ESpyEvent enumeration value.</param>
        /// <param name="errorDescription">If false, it contains the error description.
        /// Unused if the return value is true.</param>
        /// <returns>Returns true if the spy event is available for this coupler.</returns>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            // Every spy event is reported as available, whatever its value. The description is
            // cleared every time, so a caller never sees text left over from an earlier call.
            errorDescription = string.Empty;
            return true;
        }

        #endregion Automaton methods


    }

}
