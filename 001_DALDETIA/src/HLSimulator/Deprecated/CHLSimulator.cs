using System;
using System.Linq;
using DALDETIA.CyriRia.Enumeration.Simulation;
using DALDETIA.CyriRia.Enumeration.ContactLess.Simulation;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.HLSimulator.Deprecated
{
    /// <summary>
    /// Base high-level simulator. It filters events against the parameter list, runs the standard
    /// dispatcher, and then raises the power, APDU and response events.
    /// </summary>
    public class CHLSimulator : IHLSimulator
    {
        /// <summary>
        /// Parameters of the simulator
        /// </summary>
        protected CHLSimParameter SimulatorParams;

        public CSimProtocol SimulatorProtocol { get; protected set; }

        /// <summary>
        /// Configuration id of the simulator resource
        /// </summary>
        protected int ResourceId;

        /// <summary>
        /// Couplers descriptor
        /// </summary>
        protected ICoupler Coupler = null;

        /// <summary>
        /// Standard dispather for processing simu events
        /// </summary>
        private readonly CHLSimEventDispatcher _stdDispatcher;

        /// <summary>
        /// Determines if the simulator resource has been sucessfully opened
        /// </summary>
        private bool _simuResourceOpened;

        /// <summary>
        /// Gets the parameters of the simulator
        /// </summary>
        public CHLSimParameter SimulatorParameters
        {
            get { return SimulatorParams; }
            // Setting non-null parameters reapplies them at once; use
            // SetSimulatorParametersWithoutApply to skip that step.
            set
            {
                SimulatorParams = value;
                if (SimulatorParams != null)
                {
                    ApplyParameters();
                }
            }
        }
        internal protected CComSimulatorHighLevelMode ComSimulator { get; protected set; }


        #region Delegate handlers definition
        /// <summary>
        /// Event handler for received APDU event
        /// </summary>
        public event APDUReceivedHandler OnSimAPDUReceived;

        /// <summary>
        /// Event handler for sent response event
        /// </summary>
        public event SimpleNotificationHandler OnSimAPDUResponseSent;

        /// <summary>
        /// Event handler for simulator power on
        /// </summary>
        public event SimpleNotificationHandler OnSimPowerOn;

        /// <summary>
        /// Event handler for simulator power off 
        /// </summary>
        public event SimpleNotificationHandler OnSimPowerOff;
        #endregion

        #region Constructor
        /// <summary>
        /// Simple Constructor 
        /// </summary>
        public CHLSimulator()
        {
            _stdDispatcher = new CHLSimEventDispatcher();
        }

        /// <summary>
        /// Constructor with coupler passed in parameter
        /// </summary>
        public CHLSimulator(ICoupler coupler)
        {
            this.ResourceId = coupler.SimulatorResourceID;
            _stdDispatcher = new CHLSimEventDispatcher();
            _simuResourceOpened = false;
            Coupler = coupler;
        }
        #endregion

        #region Parametrage de la carte de simulation

        /// <summary>
        /// Registers the default 90 00 answer for received ISO APDUs, or removes it, so that it
        /// matches the flag.
        /// </summary>
        internal virtual void ApplyParameters()
        {
            if (SimulatorParams.IsDefaultBehaviorOnSimAPDUReceivedEnabled)
            {
                _stdDispatcher.AddForDispatch(CSimEvent.SIM_EVT_ISO_APDU_RECEIVED, DefaultSendRAPDU);
            }
            else
            {
                _stdDispatcher.CleanForDispatch(CSimEvent.SIM_EVT_ISO_APDU_RECEIVED);
            }
        }

        /// <summary>
        /// Sends status 90 00 with no data. The return value is always 0.
        /// </summary>
        internal int DefaultSendRAPDU(object obj)
        {
            ComSimulator.SendRapdu(new byte[] { 0x90, 0x00 }, null);
            return 0;
        }
        #endregion Parametrage de la carte de simulation

        #region Simulator controls
        /// <summary>
        /// process a simu event
        /// </summary>
        /// <param name="Event"></param>
        internal virtual void Handle(CSimEvent Event)
        {
            // Events missing from the parameter list are dropped, and no dispatcher or listener
            // sees them.
            if (SimulatorParams.Events.Contains(Event))
            {
                #region Conditions
                // The dispatcher runs before the listeners, so a default answer is already sent
                // when OnSimAPDUReceived fires.
                this._stdDispatcher.Dispatch(Event);
                if (Event.Equals(CSimEvent.SIM_EVT_ISO_POWER_OFF) ||
                    Event.Equals(CSimEvent.SIM_EVT_CL_FIELD_POWER_OFF) ||
                    Event.Equals(CSimEvent.SIM_EVT_SWP_POWER_OFF))
                {
                    if (OnSimPowerOff != null)
                    {
                        OnSimPowerOff();
                    }
                }
                else
                    if (Event.Equals(CSimEvent.SIM_EVT_SWP_POWER_ON) ||
                        Event.Equals(CSimEvent.SIM_EVT_CL_FIELD_POWER_ON))
                    {
                        if (OnSimPowerOn != null)
                        {
                            OnSimPowerOn();
                        }
                    }
                    else
                        if (Event.Equals(CSimEvent.SIM_EVT_ISO_APDU_RECEIVED) ||
                            Event.Equals(CSimEvent.SIM_EVT_CL_14443_APDU_RECEIVED))
                        {
                            if (OnSimAPDUReceived != null)
                            {
                                // Row 0 holds the header bytes (CLA, INS, P1, P2 and then the
                                // fifth byte), and row 1 holds the command data. The APDU is only
                                // read when a listener is attached.
                                byte[][] apduTable = ComSimulator.GetAPDU();
                                CCApdu apdu = new CCApdu(apduTable[0][0], apduTable[0][1],
                                                apduTable[0][2], apduTable[0][3], apduTable[1],
                                                apduTable[0][4]);
                                OnSimAPDUReceived(apdu);
                            }
                        }
                        else
                            if (Event.Equals(CSimEvent.SIM_EVT_ISO_RAPDU_SENT) ||
                                Event.Equals(CSimEvent.SIM_EVT_CL_14443_RAPDU_SENT))
                            {
                                if (this.OnSimAPDUResponseSent != null)
                                {
                                    OnSimAPDUResponseSent();
                                }
                            }
                #endregion Conditions
            }
        }

        /// <summary>
        /// start the simulator using default timeout
        /// </summary>
        public virtual void StartSimulator()
        {
            if (!_simuResourceOpened)
            {
                _simuResourceOpened = true;
            }
        }

        /// <summary>
        /// start the simulator using a given timeout
        /// </summary>
        /// <param name="timeout"></param>
        public virtual void StartSimulator(int timeout)
        {
            if (!_simuResourceOpened)
            {
                _simuResourceOpened = true;
            }
        }

        /// <summary>
        /// start the simulator without initialisation (deprecated since HL 7816-4 Protocol Simulator)
        /// </summary>
        public virtual void StartSimulatorNoInit()
        {
            StartSimulator();
        }

        /// <summary>
        /// start the simulator without initialisation (deprecated since HL 7816-4 Protocol Simulator)
        /// </summary>
        public virtual void StartSimulatorNoInit(int timeout)
        {
            StartSimulatorNoInit();
        }

        /// <summary>
        /// start the simulator (deprecated since HL 7816-4 Protocol Simulator)
        /// </summary>
        public virtual void InitStartSimulator()
        {
        }

        /// <summary>
        /// stops the simulator 
        /// </summary>
        public virtual void StopSimulator()
        {
            if (_simuResourceOpened)
            {
                _simuResourceOpened = false;
            }
        }

        /// <summary>
        /// Send a RAPDU
        /// </summary>
        /// <param name="rAPDU"></param>
        public void SendRAPDU(CRApdu rAPDU)
        {
            // The status word goes first as SW1 then SW2, and the response data travels as a
            // separate argument.
            byte[] rapdu = new byte[2];
            rapdu[0] = rAPDU.Sw1;
            rapdu[1] = rAPDU.Sw2;
            ComSimulator.SendRapdu(rapdu, rAPDU.DataOut);
        }

        /// <summary>
        /// Set simulator parameter
        /// </summary>
        /// <param name="simParameter"></param>
        public void SetSimParameter(CSimParameter simParameter)
        {
            if (simParameter != null)
            {
                ComSimulator.SetSimParameter(simParameter);
            }
        }

        /// <summary>
        /// The parameter object is looked up by type and its size and value are then set; the shown
        /// code has no null check on it.
        /// </summary>
        public void SetSimParameter(uint parameterType, int parameterSize, string parameterValue)
        {
            CSimParameter param = CSimParameter.GetFromType(parameterType);
            param.ParamSize = parameterSize;
            param.ParamValue = parameterValue;
            SetSimParameter(param);
        }

        /// <summary>
        /// The mask is built from every available event and sent as an 8-byte value, which matches
        /// a 64-bit long.
        /// </summary>
        public void SetEventsMask()
        {
            CSimParameter param = CSimParameter.SIM_SET_EVENTS_MASK;
            param.ParamSize = 8;
            param.ParamValue = SimulatorParams.GetMaskFromAvailableEvents();
            SetSimParameter(param);
        }
        #endregion Simulator controls

        #region Simulation rule controls
        /// <summary>
        /// Add a rule to the simulator database for the given protocol
        /// </summary>
        /// <param name="protocol"></param>
        /// <param name="simEvent"></param>
        /// <param name="timing"></param>
        /// <param name="timingUnit"></param>
        /// <param name="executionCounter"></param>
        /// <param name="rfu1"></param>
        /// <param name="rfu2"></param>
        /// <param name="ruleDataType"></param>
        /// <param name="ruleDataSize"></param>
        /// <param name="ruleDataBuffer"></param>
        /// <param name="remoteOrderSize"></param>
        /// <param name="remoteOrder"></param>
        /// <returns></returns>
        public string SimAddRule(CSimProtocol protocol, CSimEvent simEvent, int timing, int timingUnit,
                                    int executionCounter, int rfu1, int rfu2, int ruleDataType, int ruleDataSize,
                                    string ruleDataBuffer, int remoteOrderSize, string remoteOrder)
        {
            // An empty ID means that no rule was added because the protocol or the event was null.
            String ID = "";
            if (protocol != null && simEvent != null) 
            {
                ID = ComSimulator.SimAddRule(protocol, simEvent, timing, timingUnit, executionCounter, rfu1, rfu2, ruleDataType, ruleDataSize, ruleDataBuffer, remoteOrderSize, remoteOrder);
            }
            return ID;
        }

        /// <summary>
        /// Remove rule from the simulator database corresponding to to given protocol
        /// </summary>
        /// <param name="protocol"></param>
        /// <param name="ruleId"></param>
        public void SimRemoveRule(CSimProtocol protocol, String ruleId)
        {
            if (protocol != null)
            {
                ComSimulator.SimRemoveRule(protocol, ruleId);
            }
        }
        /// <summary>
        /// Create a simulator rule data buffer to provide to simulator rule adding
        /// </summary>
        /// <param name="param1">First integer param</param>
        /// <param name="buffer">Second optionnal buffer</param>
        /// <returns></returns>
        public string CreateRuleDataBuffer(int param1, string buffer)
        {
            const int dataMaxSize = 512;
            String spaces = new string('C', dataMaxSize + 3);
            
            String paramSizeBuffer = MPModel.Conversions.CHexTools.IntToHex(param1);
            String paramBuffer = new string('F', buffer.Length);
            String header = paramSizeBuffer + paramBuffer;
            // The padding is the tail of a string of 515 characters; for a 4-character hex value
            // and 10 buffer characters it is 515 - 13 = 502 characters.
            header += spaces.Substring(paramSizeBuffer.Length + paramBuffer.Length - 1); // fill
            String data = "CCCC" + buffer;
            // If buffer is longer than 512 characters, Substring throws.
            data += spaces.Substring(buffer.Length + 3); // fill

            return header + data;
        }
        #endregion Simulation rule controls

        public void AddFilter(CClFilterType filterType, int filterElements)
        {
            if (filterType != null)
            {
                ComSimulator.AddFilter(this.SimulatorProtocol, filterType, filterElements);
            }
        }

        /// <summary>
        /// The parameters are stored without calling ApplyParameters, so the default APDU answer is
        /// not updated until the next apply.
        /// </summary>
        public void SetSimulatorParametersWithoutApply(CHLSimParameter parameters)
        {
            this.SimulatorParams = parameters;
        }
    }
}
