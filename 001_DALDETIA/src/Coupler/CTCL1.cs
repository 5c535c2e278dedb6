/*
 * Defines a contactless coupler whose protocol, configuration, scope, test and connection helpers
 * live in five private holder classes. Each holder is created on the first read of its internal
 * override property from this coupler and its ComConfig, ComMeasure, ComTest or ComCouplerCommon
 * objects, then cached in a field so later reads share it. Inside the holders, most helper objects
 * are also built on first access and reused. PrepareCoupler fills the supported-feature sets. The
 * remaining members return fixed capabilities: ISO 14443 only, no pin states, authentication
 * checks required, and the scripts and tests plugins enabled but not the simulator.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Config;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using EPinState = DALDETIA.CyriRia.Enumeration.EPinState;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RFeliCa;
using DALDETIA.Protocol.RMifare;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Protocol.Sequencer.Contactless;
using DALDETIA.Scope;
using MPModel.Interfaces;

namespace DALDETIA.Coupler
{
    /// <summary>
    ///  Classe représentant un coupleur CTCL1
    /// </summary>
    public class CTCL1 : CouplerContactless, ICoupler, MPModel.DALDETIA.ICouplerTS, ICouplerInternal, ISequencerLimits
    {
        /// <summary>
        /// nom pour la classe factory
        /// </summary>
        public const string NAME = "TCL1";

        /// <summary>
        /// Holder caches, null until the first read of the matching internal property builds them.
        /// After that they are reused for the coupler's lifetime.
        /// </summary>
        private CProtocolInterfaces m_protocolInterfaces;
        private CConfigInterfaces m_configInterfaces;
        private CScopeInterfaces m_scopeInterfaces;
        private CTestInterfaces m_testInterfaces;
        private CConnectInterfaces m_connectInterfaces;

        /// <summary>
        /// Stays null until a read of AvailableLicenses meets the driver or virtual condition.
        /// Until then every read retests the condition.
        /// </summary>
        private List<CLicense> m_available_licenses;

        /// <summary>
        /// Constructeur
        /// </summary>
        public CTCL1(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
        }

        #region Private Class

        // Interfaces du protocoles
        private class CProtocolInterfaces
        {
            /// <summary>
            /// Trigger delay limits handed to CRMisc in the order min, step, default, max. The
            /// range runs from 0 to 335000000 in steps of 20, which is 16750000 steps.
            /// </summary>
            private const int TRIG_DELAY_AFTER_TX_DEFAULT = 0;
            private const int TRIG_DELAY_AFTER_TX_MIN = 0;
            private const int TRIG_DELAY_AFTER_TX_MAX = 335000000;
            private const int TRIG_DELAY_AFTER_TX_STEP = 20;

            /// <summary>
            /// Shared by every protocol object this holder builds, together with the owning coupler
            /// below.
            /// </summary>
            private CComConfig m_comConfig;
            private ICoupler m_coupler;
            private CR14443_TypeB m_typeB;
            private CR14443_TypeA m_typeA;
            private CRMifare m_mifare;
            private CRFeliCa m_felica;
            private CRClCommon m_comClCommon;
            private CContactlessSequencer m_sequencer;
            private CRMisc m_misc;

            // Constructeur
            internal CProtocolInterfaces(CComConfig comConfig, ICoupler coupler)
            {
                m_comConfig = comConfig;
                m_coupler = coupler;
            }

            /// <summary>
            /// Built on first read from the shared config, two lists taken from a new
            /// CContactLessEFactory (ListTriggerOut12 and ListTriggerConfigTCL2) and the trigger
            /// delay constants.
            /// </summary>
            public CRMisc RMisc
            {
                get
                {
                    if (m_misc == null)
                    {
                        // The factory is only used to supply the two lists and is not kept.
                        CContactLessEFactory factory = new CContactLessEFactory();

                        m_misc = new CRMisc(m_comConfig, factory.ListTriggerOut12, factory.ListTriggerConfigTCL2,
                                            TRIG_DELAY_AFTER_TX_MIN, TRIG_DELAY_AFTER_TX_STEP,
                                            TRIG_DELAY_AFTER_TX_DEFAULT, TRIG_DELAY_AFTER_TX_MAX);
                    }

                    return m_misc;
                }
            }

            /// <summary>
            /// The sequencer is built from the coupler alone, not from the shared config.
            /// </summary>
            public CContactlessSequencer Sequencer
            {
                get
                {
                    if (m_sequencer == null)
                    {
                        m_sequencer = new CContactlessSequencer(m_coupler);
                    }

                    return m_sequencer;
                }
            }

            // Récupération de l'objet CR14443_TypeB
            public CR14443_TypeB RtypeB
            {
                get
                {
                    if (m_typeB == null)
                    {
                        // Uses the coupler's Communicator and CouplerNumber as they are at first
                        // access. Because the instance is cached, later changes to them are not
                        // seen by this object.
                        m_typeB = new CR14443_TypeB(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_typeB;
                }
            }

            // Récupération de l'objet CComClCommon
            public CRClCommon RComClCommon
            {
                get
                {
                    if (m_comClCommon == null)
                    {
                        // Built from the coupler only, like the sequencer.
                        m_comClCommon = new CRClCommon(m_coupler);
                    }

                    return m_comClCommon;
                }
            }

            // Récupération de l'objet CR14443_TypeA
            public CR14443_TypeA RtypeA
            {
                get
                {
                    if (m_typeA == null)
                    {
                        // Built in the same way as the type B object, with the config,
                        // communicator and coupler number read once.
                        m_typeA = new CR14443_TypeA(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_typeA;
                }
            }

            public CRMifare RMifare
            {
                get
                {
                    if (m_mifare == null)
                    {
                        // Created on first read and cached, using the same three arguments as the
                        // ISO 14443 objects.
                        m_mifare = new CRMifare(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_mifare;
                }
            }

            public CRFeliCa RFelica
            {
                get
                {
                    if (m_felica == null)
                    {
                        // Created on first read and cached, using the same three arguments as the
                        // ISO 14443 objects.
                        m_felica = new CRFeliCa(m_comConfig, m_coupler.Communicator, m_coupler.CouplerNumber);
                    }

                    return m_felica;
                }
            }
        }

        // Interfaces de configuration
        private class CConfigInterfaces
        {
            protected ICoupler m_coupler;
            protected CContactLessPhysicalParams m_params;

            // Constructeur
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;

                // Uses the TCL1-specific physical parameters. The four properties below do not
                // cache their results and look up Configuration on every read.
                m_params = new CTCL1PhysicalParams(attachedCoupler);
            }

            /// <summary>
            /// Récupération de l'objet Config Antenn
            /// </summary>
            public IConfigInterface Antenna
            {
                get
                {
                    // Looked up by EConfigInterface key in the physical parameters' Configuration,
                    // as are the three properties that follow.
                    return m_params.Configuration[EConfigInterface.Antenna];
                }
            }

            /// <summary>
            /// Récupération de l'objet ConfigType A
            /// </summary>
            public IConfigInterface TypeA
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.TypeA];
                }
            }

            /// <summary>
            /// Récupération de l'objet Config Type B
            /// </summary>
            public IConfigInterface TypeB
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.TypeB];
                }
            }

            /// <summary>
            /// Récupération de l'objet Config Felica
            /// </summary>
            public IConfigInterface Felica
            {
                get
                {
                    return m_params.Configuration[EConfigInterface.Felica];
                }
            }
        }

        // Interfaces de l'observation
        private class CScopeInterfaces
        {
            private CSpy m_spy;

            private ICoupler m_coupler;

            private CComMeasure m_comMeasure;
            /// <summary>
            /// Spy events handed to CSpy when it is created: start of frame and all bits. The array
            /// is an instance field, so each holder has its own.
            /// </summary>
            private EClSpyEvent[] SPY_EVENTS = new EClSpyEvent[] { EClSpyEvent.eStartOfFrame, EClSpyEvent.eAllBits };

            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_comMeasure = comMeasure;
            }

            public CSpy Spy
            {
                get
                {
                    if (this.m_spy == null)
                    {
                        // Created once from the measure channel, the two events above and the
                        // coupler, then reused.
                        this.m_spy = new CSpy(this.m_comMeasure, this.SPY_EVENTS, this.m_coupler);
                    }

                    return this.m_spy;
                }
            }
        }

        // Interfaces de test
        private class CTestInterfaces
        {
            private DALDETIA.Test.CImpedanceMeasurementTest m_impMeasureTest;

            /// <summary>
            /// Représente l'interface de test de la fréquence de résonance du coupleur.
            /// </summary>
            private DALDETIA.Test.CResonanceFrequencyTest m_resonanceFrequency;

            private CComTest m_comTest;

            private CComConfig m_comConfig;

            private DALDETIA.Test.Shmoo.CShmooTest m_shmoo;

            /// <summary>
            /// Constructeur
            /// </summary>
            internal CTestInterfaces(CComTest comTest, CComConfig comConfig)
            {
                // Both channels are stored for the impedance test. The resonance test only uses
                // the test channel, and the Shmoo test uses neither.
                m_comTest = comTest;
                m_comConfig = comConfig;
            }

            public DALDETIA.Test.Shmoo.CShmooTest Shmoo
            {
                get
                {
                    if (m_shmoo == null)
                    {
                        // Needs none of the stored channels, so it can be created with no
                        // arguments.
                        m_shmoo = new DALDETIA.Test.Shmoo.CShmooTest();
                    }

                    return m_shmoo;
                }
            }

            /// <summary>
            /// Récupération de la classe de test d'impédance du coupler
            /// </summary>
            public DALDETIA.Test.CImpedanceMeasurementTest ImpedanceTest
            {
                get
                {
                    if (m_impMeasureTest == null)
                    {
                        // Created once with no cable compensation, both boolean options false and
                        // cable type SmbSma. These settings are fixed here and cannot be changed
                        // through this property.
                        m_impMeasureTest = new DALDETIA.Test.CImpedanceMeasurementTest(m_comTest, m_comConfig, EClCableCompensationMethod.eClNone, false, false, DALDETIA.Accessories.ECableType.SmbSma);
                    }

                    return m_impMeasureTest;
                }
            }

            /// <summary>
            /// Récupération de la classe du test de la fréquence de résonance du coupleur.
            /// </summary>
            public DALDETIA.Test.CResonanceFrequencyTest ResonanceFrequencyTest
            {
                get
                {
                    if (m_resonanceFrequency == null)
                    {
                        // Created once from the test channel, with both boolean options false and
                        // no cable compensation.
                        m_resonanceFrequency = new DALDETIA.Test.CResonanceFrequencyTest(m_comTest, false, false, EClCableCompensationMethod.eClNone);
                    }

                    return m_resonanceFrequency;
                }
            }
        }

        // Interface de connexion
        private class CConnectInterfaces
        {
            private DALDETIA.Connect.CCouplerCommon m_couplerCommon;

            private CComCouplerCommon m_comCouplerCommon;

            private ICoupler m_coupler;

            /// <summary>
            /// Constructeur
            /// </summary>
            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                this.m_comCouplerCommon = comCouplerCommon;
                this.m_coupler = icoupler;
            }

            /// <summary>
            /// Getteur CouplerCommon
            /// </summary>
            public DALDETIA.Connect.CCouplerCommon CouplerCommon
            {
                get
                {
                    if (m_couplerCommon == null)
                    {
                        // Built from the coupler alone on first read, then cached.
                        m_couplerCommon = new DALDETIA.Connect.CCouplerCommon(this.m_coupler);
                    }

                    return m_couplerCommon;
                }
            }
        }//end connectinterfaces
        #endregion
        internal override object ProtocolInterfaces
        {
            get
            {
                // Passes this coupler's ComConfig and the coupler itself. The result is typed as
                // object, so callers get the holder through this override.
                if (m_protocolInterfaces == null)
                    m_protocolInterfaces = new CProtocolInterfaces(this.ComConfig, this);
                return m_protocolInterfaces;
            }
        }

        internal override object ConfigInterfaces
        {
            get
            {
                // The configuration holder needs only the coupler, because it builds its own TCL1
                // physical parameters.
                if (m_configInterfaces == null)
                    m_configInterfaces = new CConfigInterfaces(this);
                return m_configInterfaces;
            }
        }

        internal override object ScopeInterfaces
        {
            get
            {
                // The scope holder is built from ComMeasure and the coupler.
                if (m_scopeInterfaces == null)
                    m_scopeInterfaces = new CScopeInterfaces(this.ComMeasure, this);
                return m_scopeInterfaces;
            }
        }

        internal override object TestInterfaces
        {
            get
            {
                // The test holder receives the test and configuration channels but not the
                // coupler.
                if (m_testInterfaces == null)
                    m_testInterfaces = new CTestInterfaces(this.ComTest, this.ComConfig);
                return m_testInterfaces;
            }
        }

        internal override object ConnectInterfaces
        {
            get
            {
                // The connection holder is built from ComCouplerCommon and the coupler.
                if (m_connectInterfaces == null)
                    m_connectInterfaces = new CConnectInterfaces(this.ComCouplerCommon, this);
                return m_connectInterfaces;
            }
        }

        internal override List<CLicense> AvailableLicenses
        {
            get
            {
                // The && binds tighter than ||, so licenses load when a daughter board exists with
                // a driver version above "1.14", or when the coupler is virtual. For example, with
                // no daughter board and IsVirtual false, this returns null and the check runs
                // again on the next read.
                if (m_available_licenses == null && (this.DaughterBoard != null && this.DaughterBoard.Version.DriverVersion.CompareTo("1.14") > 0 || IsVirtual))
                    m_available_licenses = CLicense.GetLicensesForDevice(NAME);
                return m_available_licenses;
            }
        }

        private List<CouplerLed> _availableLeds;

        /// <summary>
        /// Liste des couple LED disponible sur le coupleur
        /// </summary>
        public override List<CouplerLed> AvailableLeds
        {
            // Created empty on first read. Nothing in this class adds LEDs, so it stays empty
            // unless callers fill it.
            get { return this._availableLeds ?? (_availableLeds = new List<CouplerLed>()); }
        }

        /// <summary>
        /// nom du coupleur
        /// TCL1
        /// </summary>
        public override string Name
        {
            get
            {
                return NAME;
            }
        }
        /// <summary>
        /// protocol 14443 supporter
        /// </summary>
        public List<EProtocols> Protocols
        {
            // A new single-item list is returned on each read, so changes made by a caller do not
            // affect later reads.
            get { return new List<EProtocols> { EProtocols.Iso14443 }; }
        }

        /// <summary>
        /// Retourne les états des Pins disponibles.
        /// </summary>
        public Dictionary<SmartCard.EPin, List<EPinState>> PinStateAvailable
        {
            get
            {
                // Returns null rather than an empty dictionary, so callers must check for null
                // before using it.
                return null;
            }
        }

        /// <summary>
        /// Permet de savoir si l'on doit vérifier ou non les authentifications avext l'API sécurité.
        /// </summary>
        public bool MustCheckAuth
        {
            get { return true; }
        }

        /// <summary>
        /// Get the value indicating whether the specific functionalities of the scripts plugin are enabled or not.
        /// </summary>
        public bool IsPluginScriptEnable
        {
            get { return true; }
        }

        /// <summary>
        /// Get the value indicating whether the specific functionalities of the tests plugin are enabled or not.
        /// </summary>
        public bool IsPluginTestEnable
        {
            get { return true; }
        }

        /// <summary>
        /// Get the value indicating whether the specific functionalities of the simulator plugin are enabled or not.
        /// </summary>
        public bool IsPluginSimulatorEnable
        {
            get { return false; }
        }

        private CSequencerInfo m_sequencerInfos;

        /// <summary>
        /// Explicit interface member, reachable only through ISequencerLimits. It is built once
        /// with the sequencer commands available for ISO 14443 under this coupler's name, "TCL1".
        /// </summary>
        CSequencerInfo ISequencerLimits.SequencerInfo
        {
            get
            {
                if (m_sequencerInfos == null)
                {
                    m_sequencerInfos = new CSequencerInfo();
                    m_sequencerInfos.AvailableCommands = new DALDETIA.Protocol.Sequencer.Protocol.CSeqAvailableCommands().GetListSeqCommand(new EProtocols[] { EProtocols.Iso14443 }, this.Name);
                }
                return m_sequencerInfos;
            }
        }

        void ICoupler.SetTimeout(int timeout)
        {
            // Explicit ICoupler member that only forwards the value to the Timeout property.
            this.Timeout = timeout;
        }

        public override bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref string errorDescription)
        {
            // Every spy event is accepted, and the error text is always cleared to empty.
            errorDescription = string.Empty;
            return true;
        }

        public override bool ObsoleteDualAntennaAvailable
        {
            get
            {
                // Returns true unconditionally for this coupler.
                return true;
            }
        }

        public override bool PrepareCoupler()
        {
            // Fills the protocol features first and then the measurement features. The method
            // returns true in every case.
            this.InitializeProtocolFeatures();
            this.InitializeMeasurementFeatures();
            return true;
        }

        private void InitializeMeasurementFeatures()
        {
            // Registers a single resonance frequency parameter set, built for the range named
            // Range11000To24000Steps.
            MeasurementFeatureSupported.ResonanceFrequencyParametersSupported.Add(Test.ResonanceFrequency.MeasurementParametersBuilder.Build(Test.ResonanceFrequency.EFrequencyRange.Range11000To24000Steps));
        }

        private void InitializeProtocolFeatures()
        {
            // Marks external RX as supported in the RF generation feature set.
            RfGenerationFeatureSupported.RxExternSupported = true;
        }
    }//End class CTCL1
}//End namespace
