/*
 * Implements a contactless coupler whose capabilities depend on the daughter-board driver version,
 * its licenses and whether it is virtual. The coupler exposes five groups of helper objects
 * through overridden properties typed as object: protocol, config, scope, test and connect. Each
 * group, and most helpers inside a group, is built on first read and then reused from a field. The
 * scope helpers decide which spy events and burst-measure triggers are offered, and the VHBR
 * license also adds data rates. The spy-stream methods reach the spy through the cached scope
 * group, so ScopeInterfaces must have been read before they are called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using EPinState = DALDETIA.CyriRia.Enumeration.EPinState;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Protocol.Sequencer.Protocol;
using DALDETIA.Protocol.Simulator;
using DALDETIA.Protocol.Simulator.Protocol;
using DALDETIA.Scope;
using DALDETIA.Test.Shmoo;
using MPModel.Interfaces;
using MPModel.DALDETIA;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Capabilities come either from fixed values or from license and daughter-board checks. These
    /// checks are repeated on each call, except where a result is stored in a field.
    /// </summary>
    public class CACL1 : CouplerContactless, ICoupler, ICouplerTS, ICouplerInternal, ISequencerLimits, ISimulatorLimits
    {
        /// <summary>
        /// Declared with new, so it hides the base class constant. It is used both as this
        /// coupler's Name and as the key for looking up its licenses and its sequencer and
        /// simulator command lists.
        /// </summary>
        public new const string NAME = "ACL1";

        #region ProtocolInterfaces

        /// <summary>
        /// Built once from ComConfig and this coupler, then returned as the same instance on later
        /// reads.
        /// </summary>
        internal override object ProtocolInterfaces
        {
            get
            {
                if (m_protocolInterfaces == null)
                {
                    m_protocolInterfaces = new CProtocolInterfaces(ComConfig, this);
                }
                return m_protocolInterfaces;
            }
        }

        private CProtocolInterfaces m_protocolInterfaces;

        /// <summary>
        /// Holds the miscellaneous and common contactless protocol helpers, each created on first
        /// access.
        /// </summary>
        private class CProtocolInterfaces
        {

            /// <summary>
            /// The trigger delay after transmit runs from 0 up to 335000000 in steps of 20 and
            /// defaults to 0. RMisc passes these values to CRMisc in the order default, step, min,
            /// max, which differs from the order in which they are declared here.
            /// </summary>
            private const int TRIG_DELAY_AFTER_TX_DEFAULT = 0;
            private const int TRIG_DELAY_AFTER_TX_MIN = 0;
            private const int TRIG_DELAY_AFTER_TX_MAX = 335000000;
            private const int TRIG_DELAY_AFTER_TX_STEP = 20;

            private readonly CComConfig m_comConfig;
            private readonly ICoupler m_coupler;

            private CRClCommon m_comClCommon;
            private CRMisc m_misc;

            internal CProtocolInterfaces(CComConfig comConfig, ICoupler coupler)
            {
                m_comConfig = comConfig;
                m_coupler = coupler;
            }


            /// <summary>
            /// On first read, a fresh CContactLessEFactory provides the trigger-out list and the
            /// ACL1 trigger configuration list given to CRMisc. The factory is not kept after
            /// construction.
            /// </summary>
            public CRMisc RMisc
            {
                get
                {
                    if (m_misc == null)
                    {
                        var ioA = new CContactLessEFactory();
                        m_misc = new CRMisc(m_comConfig, ioA.ListTriggerOut123, ioA.ListTriggerConfigACL1,
                            TRIG_DELAY_AFTER_TX_DEFAULT, TRIG_DELAY_AFTER_TX_STEP, TRIG_DELAY_AFTER_TX_MIN,
                            TRIG_DELAY_AFTER_TX_MAX);
                    }
                    return m_misc;
                }
            }

            /// <summary>
            /// Built from the coupler alone, without the communication config.
            /// </summary>
            public CRClCommon RComClCommon
            {
                get
                {
                    return m_comClCommon ?? (m_comClCommon = new CRClCommon(m_coupler));
                }
            }
        }

        #endregion

        #region ConfigInterfaces

        /// <summary>
        /// Created once with this coupler; the physical parameters inside it are built at that
        /// moment.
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

        private CConfigInterfaces m_configInterfaces;


        /// <summary>
        /// Wraps the ACL1 physical parameters and exposes only the antenna entry of their
        /// configuration table.
        /// </summary>
        private class CConfigInterfaces
        {
            protected readonly ICoupler m_coupler;

            protected readonly CContactLessPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                // The concrete ACL1 parameter type is stored under its base type
                // CContactLessPhysicalParams, so only base members are reachable through this
                // field.
                m_params = new CACL1PhysicalParams(attachedCoupler);
            }

            /// <summary>
            /// Looks up the antenna configuration in the parameter table on every read, without
            /// caching it.
            /// </summary>
            public IConfigInterface Antenna
            {
                get { return m_params.Configuration[EConfigInterface.Antenna]; }
            }
        }
        #endregion

        #region ScopeInterfaces

        /// <summary>
        /// Reading this property is what sets _scopeInterfaces. GetSpyStream and StopSpyStream use
        /// that field directly, so this property must be read first.
        /// </summary>
        internal override object ScopeInterfaces
        {
            get
            {
                if (_scopeInterfaces == null)
                {
                    _scopeInterfaces = new CScopeInterfaces(ComMeasure, this);
                }
                return _scopeInterfaces;
            }
        }

        private CScopeInterfaces _scopeInterfaces;


        /// <summary>
        /// Chooses spy events and burst-measure trigger lists by comparing the daughter-board
        /// DriverVersion strings character by character. For example, "1.1" counts as greater than
        /// "1.05", because '1' is greater than '0' at the third character.
        /// </summary>
        private class CScopeInterfaces
        {
            protected readonly ICoupler m_coupler;

            private CSpy m_spy;
            private readonly CComMeasure m_comMeasure;
            private CBurstClMeasure m_burstClMeasure;

            /// <summary>
            /// Basic list of 8 triggers, used when the driver version is above "1.02" but not above
            /// "1.04".
            /// </summary>
            private readonly ERfMeasureTrigger[] RF_TRIGGER = new[]
                    {
                        ERfMeasureTrigger.ACL_FWT,
                        ERfMeasureTrigger.ACL_SOF,
                        ERfMeasureTrigger.ACL_EOF,
                        ERfMeasureTrigger.ACL_RESPONSE_TIMEOUT,
                        ERfMeasureTrigger.ACL_GLOBAL_TIMEOUT,
                        ERfMeasureTrigger.ACL_INVALID_SOF,
                        ERfMeasureTrigger.ACL_START_BIT_ERROR,
                        ERfMeasureTrigger.ACL_FAILED
                    };

            /// <summary>
            /// Holds 30 triggers, and its first 8 are RF_TRIGGER in the same order. It adds the
            /// extended list, command, VCD, bit, TX/RX and field on/off triggers.
            /// </summary>
            private readonly ERfMeasureTrigger[] RF_TRIGGER_EXTENDED = new[]
                    {
                        ERfMeasureTrigger.ACL_FWT,
                        ERfMeasureTrigger.ACL_SOF,
                        ERfMeasureTrigger.ACL_EOF,
                        ERfMeasureTrigger.ACL_RESPONSE_TIMEOUT,
                        ERfMeasureTrigger.ACL_GLOBAL_TIMEOUT,
                        ERfMeasureTrigger.ACL_INVALID_SOF,
                        ERfMeasureTrigger.ACL_START_BIT_ERROR,
                        ERfMeasureTrigger.ACL_FAILED,
                        ERfMeasureTrigger.ACL_EXT_LIST_BEGIN,
                        ERfMeasureTrigger.ACL_EXT_SP_SILENCE,
                        ERfMeasureTrigger.ACL_EXT_TREND,
                        ERfMeasureTrigger.ACL_EXT_DTREND,

                        ERfMeasureTrigger.ACL_CMD_BEGIN,
                        ERfMeasureTrigger.ACL_CMD_EOF,
                        ERfMeasureTrigger.ACL_CMD_SOF2,
                        ERfMeasureTrigger.ACL_CMD_SOF1,

                        ERfMeasureTrigger.ACL_VCD_SOF1,
                        ERfMeasureTrigger.ACL_VCD_BEGIN,
                        ERfMeasureTrigger.ACL_VCD_EOF,
                        ERfMeasureTrigger.ACL_VCD_SOF2,

                        ERfMeasureTrigger.ACL_BIT_EOF,
                        ERfMeasureTrigger.ACL_BIT_EOF2,
                        ERfMeasureTrigger.ACL_BIT_SOF,
                        ERfMeasureTrigger.ACL_BIT_SOF2,

                        ERfMeasureTrigger.ACL_TX_BEGIN,
                        ERfMeasureTrigger.ACL_TX_END,
                        ERfMeasureTrigger.ACL_RX_BEGIN,
                        ERfMeasureTrigger.ACL_RX_END,
                        ERfMeasureTrigger.ACL_FIELD_ON,
                        ERfMeasureTrigger.ACL_FIELD_OFF,
                    };

            /// <summary>
            /// Holds 42 triggers and begins with the same 12 as RF_TRIGGER_EXTENDED. The VACL VHBR
            /// counterparts are placed after each matching ACL group.
            /// </summary>
            private readonly ERfMeasureTrigger[] RF_TRIGGER_EXTENDED_VHBR = new[]
                    {
                        ERfMeasureTrigger.ACL_FWT,
                        ERfMeasureTrigger.ACL_SOF,
                        ERfMeasureTrigger.ACL_EOF,
                        ERfMeasureTrigger.ACL_RESPONSE_TIMEOUT,
                        ERfMeasureTrigger.ACL_GLOBAL_TIMEOUT,
                        ERfMeasureTrigger.ACL_INVALID_SOF,
                        ERfMeasureTrigger.ACL_START_BIT_ERROR,
                        ERfMeasureTrigger.ACL_FAILED,
                        ERfMeasureTrigger.ACL_EXT_LIST_BEGIN,
                        ERfMeasureTrigger.ACL_EXT_SP_SILENCE,
                        ERfMeasureTrigger.ACL_EXT_TREND,
                        ERfMeasureTrigger.ACL_EXT_DTREND,
                        ERfMeasureTrigger.VACL_VHBR_LIST_BEGIN,
                        ERfMeasureTrigger.VACL_VHBR_SP_SILENCE,
                        ERfMeasureTrigger.VACL_VHBR_TREND,

                        ERfMeasureTrigger.ACL_CMD_BEGIN,
                        ERfMeasureTrigger.ACL_CMD_EOF,
                        ERfMeasureTrigger.ACL_CMD_SOF2,
                        ERfMeasureTrigger.ACL_CMD_SOF1,
                        ERfMeasureTrigger.VACL_VHBR_CMD_BEGIN,
                        ERfMeasureTrigger.VACL_VHBR_CMD_EOF,
                        ERfMeasureTrigger.VACL_VHBR_CMD_SOF,

                        ERfMeasureTrigger.ACL_VCD_SOF1,
                        ERfMeasureTrigger.ACL_VCD_BEGIN,
                        ERfMeasureTrigger.ACL_VCD_EOF,
                        ERfMeasureTrigger.ACL_VCD_SOF2,
                        ERfMeasureTrigger.VACL_VHBR_SOF,
                        ERfMeasureTrigger.VACL_VHBR_EOF,
                        ERfMeasureTrigger.VACL_VHBR_SOF2,

                        ERfMeasureTrigger.ACL_BIT_EOF,
                        ERfMeasureTrigger.ACL_BIT_EOF2,
                        ERfMeasureTrigger.ACL_BIT_SOF,
                        ERfMeasureTrigger.ACL_BIT_SOF2,
                        ERfMeasureTrigger.VACL_VHBR_BIT_EOF,
                        ERfMeasureTrigger.VACL_VHBR_BIT_EOF2,
                        ERfMeasureTrigger.VACL_VHBR_BIT_SOF,

                        ERfMeasureTrigger.ACL_TX_BEGIN,
                        ERfMeasureTrigger.ACL_TX_END,
                        ERfMeasureTrigger.ACL_RX_BEGIN,
                        ERfMeasureTrigger.ACL_RX_END,
                        ERfMeasureTrigger.ACL_FIELD_ON,
                        ERfMeasureTrigger.ACL_FIELD_OFF,
                    };


            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_comMeasure = comMeasure;
            }

            /// <summary>
            /// A virtual coupler gets the VHBR trigger list, with no license or version check. In
            /// that branch a new CBurstClMeasure replaces the cached one on every read.
            /// </summary>
            public CBurstClMeasure BurstClMeasure
            {
                get
                {
                    if (m_coupler.IsVirtual)
                    {
						m_burstClMeasure = new CBurstClMeasure(m_comMeasure, RF_TRIGGER_EXTENDED_VHBR);
						return m_burstClMeasure;
                    }

                    // A physical coupler needs a non-null license list containing the analog
                    // license and a daughter board whose driver version is ordinally above "1.02".
                    // Otherwise this returns null, and callers must handle that.
                    var lLicense = m_coupler.GetLicenses();
                    if ((lLicense != null)
                        &&
                        lLicense.Contains(CLicense.LICENSE_CL_ANALOG)
                        &&
                        ((m_coupler.DaughterBoard != null) &&
                         (String.Compare(m_coupler.DaughterBoard.Version.DriverVersion, "1.02",
                                         StringComparison.Ordinal) > 0)
                            )
                        )
                    {
                        // The trigger list is fixed by the first successful read. License or
                        // version changes made after that do not rebuild the measure object.
                        if (m_burstClMeasure == null)
                        {
                            // Above "1.05" the choice depends on the VHBR license. For example,
                            // "1.06" with the VHBR license gets 42 triggers, and without it gets
                            // 30.
                            if (String.Compare(m_coupler.DaughterBoard.Version.DriverVersion, "1.05",
                                               StringComparison.Ordinal) > 0)
                            {
                                if (lLicense.Contains(CLicense.LICENSE_VHBR))
                                {
                                    m_burstClMeasure = new CBurstClMeasure(m_comMeasure, RF_TRIGGER_EXTENDED_VHBR);
                                }
                                else
                                {
                                    m_burstClMeasure = new CBurstClMeasure(m_comMeasure, RF_TRIGGER_EXTENDED);
                                }
                            }
                            else if (String.Compare(m_coupler.DaughterBoard.Version.DriverVersion, "1.04",
                                                    StringComparison.Ordinal) > 0)
                            {
                                // This branch covers versions above "1.04" but not above "1.05".
                                // For example, "1.05" gets the 30-entry extended list.
                                m_burstClMeasure = new CBurstClMeasure(m_comMeasure, RF_TRIGGER_EXTENDED);
                            }
                            else
                            {
                                // Versions above "1.02" up to "1.04", such as "1.03", get the
                                // 8-entry basic list.
                                m_burstClMeasure = new CBurstClMeasure(m_comMeasure, RF_TRIGGER);
                            }
                        }
                        return m_burstClMeasure;
                    }
                    // Nothing is cached on this path, so a later read checks the licenses and
                    // version again.
                    return null;
                }
            }

            /// <summary>
            /// The spy is built once, on first read. Its event list, its constructor overload and
            /// the VHBR event selection all depend on the daughter board, the licenses and whether
            /// the coupler is virtual.
            /// </summary>
            public CSpy Spy
            {
                get
                {
                    if (m_spy == null)
                    {

                        // The list includes the analog event when there is no daughter board or
                        // its driver version is "1.01" or later. Older versions get only the first
                        // two events.
                        EClSpyEvent[] lSpys;

                        if ((m_coupler.DaughterBoard == null) ||
                            (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.01") >= 0))
                        {
                            lSpys = new[]
                                    {
                                        EClSpyEvent.NO_COLISION, // always the first
                                        EClSpyEvent.CL_COMMON_EVENT, // always the second
                                        EClSpyEvent.CLA_ANALOG_EVENT // Always the third
                                    };
                        }
                        else
                        {
                            lSpys = new[]
                                    {
                                        EClSpyEvent.NO_COLISION, // always the first
                                        EClSpyEvent.CL_COMMON_EVENT, // always the second
                                        // NO analog event for this version
                                    };
                        }
                        // With no daughter board, or a driver version of "1.05" or later, the spy
                        // is built with the extra true flag. Older versions use the three-argument
                        // constructor.
                        var lLicense = m_coupler.GetLicenses();
                        if ((m_coupler.DaughterBoard == null) || (String.Compare(m_coupler.DaughterBoard.Version.DriverVersion,"1.05", StringComparison.Ordinal) >= 0 ) ) 
                        {
                            // The second true flag is passed only for a virtual coupler, or when
                            // the driver version is strictly above "1.05" and the VHBR license is
                            // present. With no daughter board and a non-virtual coupler, the spy
                            // gets a single true flag.
                            if (m_coupler.IsVirtual || ((m_coupler.DaughterBoard != null) && (String.Compare(m_coupler.DaughterBoard.Version.DriverVersion, "1.05",
                                                StringComparison.Ordinal) > 0)))
                            {
                                // A virtual coupler gets the VHBR flag even when the license list
                                // is null.
                                if (((lLicense != null) && lLicense.Contains(CLicense.LICENSE_VHBR)) || m_coupler.IsVirtual)
                                {
                                    m_spy = new CSpy(m_comMeasure, lSpys, m_coupler, true, true);
                                }
                                else
                                {
                                    m_spy = new CSpy(m_comMeasure, lSpys, m_coupler, true);
                                }
                            }
                            else
                            {
                                m_spy = new CSpy(m_comMeasure, lSpys, m_coupler, true);
                            } 
                        
                        }
                        else//old driver
                        {
                            // Drivers older than "1.05", such as "1.04", get the three-argument
                            // spy.
                            m_spy = new CSpy(m_comMeasure, lSpys, m_coupler);
                        }

                        // This setup runs only when the spy is first created. It disables clock
                        // mode and selects every contactless protocol event.
                        m_spy.ClkModeAvailable = false;
                        m_spy.SelectAllClProtocolEvents();
                        // VHBR events are selected only on the same condition that gave the spy
                        // its second true flag: a virtual coupler, or a driver above "1.05" with
                        // the VHBR license.
                        if ( (( m_coupler.DaughterBoard != null) && ( m_coupler.DaughterBoard.Version.DriverVersion.CompareTo(
                                        "1.05") > 0))
                                        ||
                            m_coupler.IsVirtual)
                        {
                            if (((lLicense != null) && lLicense.Contains(CLicense.LICENSE_VHBR)) || m_coupler.IsVirtual)
                            {
                            m_spy.SelectAllClVhbrEvents();
                        }
                    }
                    }

                    return m_spy;
                }
            }
        }
        #endregion

        #region TestInterfaces

        /// <summary>
        /// Built once from ComTest and ComConfig.
        /// </summary>
        internal override object TestInterfaces
        {
            get
            {
                if (m_testInterfaces == null)
                {
                    m_testInterfaces = new CTestInterfaces(ComTest, ComConfig);
                }
                return m_testInterfaces;
            }
        }

        private CTestInterfaces m_testInterfaces;


        private class CTestInterfaces
        {
            private readonly CComTest m_comTest;
            private readonly CComConfig m_comConfig;

            private CShmooTest m_shmoo;

            internal CTestInterfaces(CComTest comTest, CComConfig comConfig)
            {
                m_comTest = comTest;
                m_comConfig = comConfig;
            }

            public CShmooTest Shmoo
            {
                // The shmoo test object is created on first read without arguments and reused
                // afterwards.
                get { return m_shmoo ?? (m_shmoo = new CShmooTest()); }
            }
        }
        #endregion

        #region ConnectInterfaces

        /// <summary>
        /// Built once from ComCouplerCommon and this coupler.
        /// </summary>
        internal override object ConnectInterfaces
        {
            get
            {
                if (m_connectInterfaces == null)
                {
                    m_connectInterfaces = new CConnectInterfaces(ComCouplerCommon, this);
                }
                return m_connectInterfaces;
            }
        }
        private CConnectInterfaces m_connectInterfaces;

        private class CConnectInterfaces
        {
            private CCouplerCommon m_couplerCommon;
            private readonly CComCouplerCommon m_comCouplerCommon;
            private readonly ICoupler m_coupler;

            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon,ICoupler icoupler)
            {
                m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;
            }

            public CCouplerCommon CouplerCommon
            {
                get
                {
                    // CCouplerCommon is built from the coupler alone on first read and cached.
                    return m_couplerCommon ?? (m_couplerCommon = new CCouplerCommon(m_coupler));
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Coupler number, resource ID and communicator are passed unchanged to the contactless
        /// base class.
        /// </summary>
        public CACL1(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
            // Marks this coupler as supporting the advanced spy features.
            AdvancedSpyFeature = true;
        }

    #endregion

        #region Licences

        /// <summary>
        /// Licenses for this device are fetched once, keyed by the NAME constant, and cached for
        /// later reads.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses ?? (m_available_licenses = CLicense.GetLicensesForDevice(NAME)); }
        }
        private List<CLicense> m_available_licenses;

        #endregion

        /// <summary>
        /// This coupler declares no LEDs; the cached list stays empty unless a caller adds to it.
        /// </summary>
        public override List<CouplerLed> AvailableLeds
        {
            get
            {
                return _availableLeds ?? (_availableLeds = new List<CouplerLed>());
            }
        }

        private List<CouplerLed> _availableLeds;

        #region Name

        public override string Name
        {
            get
            {
                return NAME;
            }
        }

        #endregion


        #region Protocols

        /// <summary>
        /// A new empty list is returned on every read, so anything a caller adds to it is not kept.
        /// </summary>
        public List<EProtocols> Protocols
        {
            get
            {
                var lReturn = new List<EProtocols>();
                return lReturn;
            }
        }

        #endregion

        #region PinState

        /// <summary>
        /// Returns null rather than an empty dictionary, so callers must check for null before
        /// using it.
        /// </summary>
        public Dictionary<SmartCard.EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region Check authentication

        public bool MustCheckAuth
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ADPlugin

        /// <summary>
        /// Script plugins are enabled; test and simulator plugins are disabled.
        /// </summary>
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

        #endregion

        #region ISequencerLimits

        /// <summary>
        /// Explicit interface implementation, reachable only through ISequencerLimits. The command
        /// list for ISO 14443 and this coupler's name is built on first read and cached.
        /// </summary>
        CSequencerInfo ISequencerLimits.SequencerInfo
        {
            get
            {
                if (m_sequencerInfos == null)
                {
                    m_sequencerInfos = new CSequencerInfo();

                    m_sequencerInfos.AvailableCommands = new CSeqAvailableCommands().
                        GetListSeqCommand( new []{ EProtocols.Iso14443 }, Name );
                }
                return m_sequencerInfos;
            }
        }


        private CSequencerInfo m_sequencerInfos;

        #endregion

        #region ISimulatorLimits

        /// <summary>
        /// Explicit implementation of ISimulatorLimits. It caches simulator commands for ISO 14443
        /// and ISO 15693, and passes the name first, unlike the sequencer call.
        /// </summary>
        CSimulatorInfo ISimulatorLimits.SimulatorInfo
        {
            get
            {

                if (m_simulatorInfos == null)
                {
                    m_simulatorInfos = new CSimulatorInfo();                    
                    m_simulatorInfos.AvailableCommands = new CSimAvailableCommands().
                        GetListSimCommand( Name, new[] { EProtocols.Iso14443, EProtocols.Iso15693 } );
                }
                return m_simulatorInfos;
            }
        }
        private CSimulatorInfo m_simulatorInfos;


        #endregion

        #region ICouplerTS

        /// <summary>
        /// Explicit ICoupler implementation that stores the value in the Timeout property.
        /// </summary>
        void ICoupler.SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        #endregion


        #region Spy

        #region Is Spy event available

        /// <summary>
        /// Known specific spy event for this coupler's firmware version.
        /// Currently Not use. To work with spy event use CSpy class in a coupler  scop feature.
        /// </summary>
        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent,
            ref string errorDescription)
        {
            // Every event is reported as available, with an empty error description, whatever
            // spyEvent is passed.
            errorDescription = String.Empty;
            return true;
        }

        /// <summary>
        /// Starts from the base class transmit rates and appends the three VHBR 848 kbit rates only
        /// when the VHBR license is present. A null license list leaves the base list unchanged.
        /// </summary>
        public override List<DALDETIA.CyriRia.Enumeration.ContactLess.EClDataRateTx> GetAllowedDataRateTx()
        {
            List<EClDataRateTx> lTxList = base.GetAllowedDataRateTx();
            List<CLicense> lLicense = GetLicenses();
            if ((lLicense != null) && (lLicense.Contains(CLicense.LICENSE_VHBR)))
            {
                lTxList.Add(EClDataRateTx.EClDataRateTxTRANSCEIVE_VHBR_848KB_1695);
                lTxList.Add(EClDataRateTx.EClDataRateTxTRANSCEIVE_VHBR_848KB_3390);
                lTxList.Add(EClDataRateTx.EClDataRateTxTRANSCEIVE_VHBR_848KB_6780);                
            }
            return lTxList;
        }

        /// <summary>
        /// Mirrors GetAllowedDataRateTx for receive rates, using the same license check and the
        /// same three VHBR rates.
        /// </summary>
        public override List<EClDataRateRx> GetAllowedDataRateRx()
        {
            List<EClDataRateRx> lRxList = base.GetAllowedDataRateRx();
            List<CLicense> lLicense = GetLicenses();
            if ((lLicense != null) && (lLicense.Contains(CLicense.LICENSE_VHBR)))
            {
                lRxList.Add(EClDataRateRx.EclDataRateRxTRANSCEIVE_VHBR_848KB_1695);
                lRxList.Add(EClDataRateRx.EclDataRateRxTRANSCEIVE_VHBR_848KB_3390);
                lRxList.Add(EClDataRateRx.EclDataRateRxTRANSCEIVE_VHBR_848KB_6780);                
            }
            return lRxList;            
        }

        /// <summary>
        /// The license list is fetched again on every read, so the result follows the current
        /// licenses. It is false when that list is null.
        /// </summary>
        public override bool VhbrAvailable
        {
            get
            {
                List<CLicense> lLicense = GetLicenses();
                return (lLicense != null) && (lLicense.Contains(CLicense.LICENSE_VHBR));
            }
        }

        /// <summary>
        /// A plain flag backed by _streamingSpyAvailable, which starts as false. Nothing in this
        /// class reads it except this getter.
        /// </summary>
        public override bool StreamingSpyAvailable {
            get { return _streamingSpyAvailable; }
            set { _streamingSpyAvailable = value; }
        }

        /// <summary>
        /// Reading Spy creates the spy if needed, and the stream comes from its IoManager. This
        /// requires ScopeInterfaces to have been read so that _scopeInterfaces is set.
        /// </summary>
        public override Stream GetSpyStream()
        {
            return _scopeInterfaces.Spy.IoManager.ReadStream;
        }

        /// <summary>
        /// Disposes the spy's IoManager and clears it, so a second call finds null and returns
        /// without doing anything.
        /// </summary>
        public override void StopSpyStream() {
            if(_scopeInterfaces.Spy.IoManager == null)
            {
                return;            
            }
            _scopeInterfaces.Spy.IoManager.Dispose();
            _scopeInterfaces.Spy.IoManager = null;
        }

        private bool _streamingSpyAvailable = false;

        #endregion
        #endregion
    }
}
