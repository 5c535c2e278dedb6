/*
 * Runs a high-level NFC target simulator on a coupler. It forwards get and send calls to one
 * contactless communicator, builds transmit filters from hex patterns, and turns simulator events
 * into .NET events. Starting is two steps: InitStartSimulator opens the simulator resource and
 * applies parameters, then StartSimulatorNoInit starts the protocol, with or without a timeout.
 * m_StartSequence is the shared state: it is set when the resource opens and reset to STOPPED on
 * any start failure or on stop. StopSimulator uses it to decide whether hardware teardown is still
 * needed.
 */
using System;
using System.Linq;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.Simulation;
using DALDETIA.CyriRia.Enumeration.ContactLess.Simulation;
using MPModel.Exceptions;

namespace DALDETIA.HLSimulator.Deprecated
{
    /// <summary>
    /// The start and stop methods and Handle override CHLSimulator, and each calls its base version
    /// first (StopSimulator, Handle, ApplyParameters), so the generic simulator state is updated
    /// before the NFC-specific work runs.
    /// </summary>
    public class CHLNFCSimulator : CHLSimulator, IHLNFCSimulator
    {

        // Variables
        private CComContactlessSimulatorHighLevelMode m_comSimulatorContactLess;
        /// <summary>
        /// Receives every event that passes the SimulatorParams.Events filter in Handle, before the
        /// matching typed .NET event is raised.
        /// </summary>
        private CHLSimEventDispatcher m_NFCDispatcher;
        /// <summary>
        /// Only ever set to RESSOURCE_OPENED (after the resource opens) or STOPPED. Any value other
        /// than STOPPED makes StopSimulator call SimStop and release the channel and resource.
        /// </summary>
        private CHLNFCSimulator.SIMNFC_STATE m_StartSequence;

        /// <summary>
        /// Handle calls this with the payload returned by GetDEP_REQ and ignores the int it
        /// returns.
        /// </summary>
        public delegate int FrameReceivedHandler(byte[] receivedFrame);

        // Events
        public event SimpleNotificationHandler OnSimSENS_REQ;
        /// <summary>
        /// Each of these parameterless events is raised by Handle for exactly one received or sent
        /// simulator event, and only when at least one handler is attached.
        /// </summary>
        public event SimpleNotificationHandler OnSimALL_REQ;
        public event SimpleNotificationHandler OnSimSDD_REQ;
        public event SimpleNotificationHandler OnSimSEL_REQ;
        public event SimpleNotificationHandler OnSimPOL_REQ;
        public event SimpleNotificationHandler OnSimSLP_REQ;
        public event SimpleNotificationHandler OnSimATR_REQ;
        public event SimpleNotificationHandler OnSimDEP_REQ;
        /// <summary>
        /// Raised before OnSimDEP_REQ when user data is received, carrying the bytes GetDEP_REQ
        /// returns at that moment.
        /// </summary>
        public event FrameReceivedHandler OnSimDEP_REQ_Data;
        /// <summary>
        /// Raised on SIM_EVT_CL_NFC_UDATA_SENT, that is, after the simulator has sent user data.
        /// </summary>
        public event SimpleNotificationHandler OnSimDEP_RES;
        public event SimpleNotificationHandler OnSimTIMEOUT_EXTENSION;
        public event SimpleNotificationHandler OnSimATTENTION;
        public event SimpleNotificationHandler OnSimACK;
        public event SimpleNotificationHandler OnSimACK_SENT;
        public event SimpleNotificationHandler OnSimNACK;
        public event SimpleNotificationHandler OnSimDSL_REQ;
        public event SimpleNotificationHandler OnSimDSL_RES_SENT;
        public event SimpleNotificationHandler OnSimRLS_REQ;
        public event SimpleNotificationHandler OnSimRLS_RES_SENT;
        public event SimpleNotificationHandler OnSimPSL_REQ;
        public event SimpleNotificationHandler OnSimERROR;
        public event SimpleNotificationHandler OnSimFRAME;

        // Methods
        public CHLNFCSimulator(ICoupler coupler)
            : base(coupler)
        {
            // Builds the communicator from the coupler's Communicator and CouplerNumber. Every
            // later hardware call in this class goes through it.
            this.ComSimulator = new CComContactlessSimulatorHighLevelMode(coupler.Communicator, coupler.CouplerNumber);
            // The same protocol object is passed to SimStart, WaitNStart, SimStop and AddFilter.
            this.SimulatorProtocol = CSimProtocol.GetSimProtocolFromValue(524288u);
            // SetMuteOnFrame and SetCrcOnFrame cast SimulatorParams straight to
            // CHLNFCSimParameter. If it were replaced with another type, those casts would throw
            // InvalidCastException.
            SimulatorParams = CHLNFCSimParameter.Default();
            m_NFCDispatcher = new CHLSimEventDispatcher();
            // Typed reference to the same object stored in ComSimulator, so both names refer to
            // one communicator.
            this.m_comSimulatorContactLess = (CComContactlessSimulatorHighLevelMode)ComSimulator;
            m_StartSequence = SIMNFC_STATE.STOPPED;
        }




        /// <summary>
        /// If InitStartSimulator throws, the exception propagates and the start call is never made.
        /// </summary>
        public override void StartSimulator()
        {
            this.InitStartSimulator();
            this.StartSimulatorNoInit();
        }

        /// <summary>
        /// Same as the parameterless overload, but starts through WaitNStart with the given
        /// timeout.
        /// </summary>
        public override void StartSimulator(int timeout)
        {
            this.InitStartSimulator();
            this.StartSimulatorNoInit(timeout);
        }



        /// <summary>
        /// On a CMPException the teardown runs in reverse order of setup: channel first (only in
        /// Mode 1), then the resource. The state is reset so a later StopSimulator does not repeat
        /// it. The exception is then rethrown.
        /// </summary>
        public override void StartSimulatorNoInit()
        {
            try
            {
                m_comSimulatorContactLess.SimStart(SimulatorProtocol, SimulatorParams.Events);
            }
            catch (CMPException e)
            {
                CloseChannel();
                Coupler.CloseSimulatorResource();
                m_StartSequence = SIMNFC_STATE.STOPPED;
                throw e;
            }
        }

        public override void StartSimulatorNoInit(int timeout)
        {
            try
            {
                // Failure handling matches the untimed start. A timeout surfacing as CMPException
                // tears everything down the same way.
                m_comSimulatorContactLess.WaitNStart(SimulatorProtocol, SimulatorParams.Events, false, timeout);
            }
            catch (CMPException e)
            {
                CloseChannel();
                Coupler.CloseSimulatorResource();
                m_StartSequence = SIMNFC_STATE.STOPPED;
                throw e;
            }
        }

        /// <summary>
        /// base.StopSimulator always runs. The hardware teardown is guarded by the state, so a
        /// second call, or a call after a failed start, does not send SimStop again.
        /// </summary>
        public override void StopSimulator()
        {
            base.StopSimulator();
            if (m_StartSequence != SIMNFC_STATE.STOPPED)
            {
                m_comSimulatorContactLess.SimStop(SimulatorProtocol);
                CloseChannel();
                Coupler.CloseSimulatorResource();
                m_StartSequence = SIMNFC_STATE.STOPPED;
            }
        }




        /// <summary>
        /// Forwards to the communicator and returns nothing to the caller.
        /// </summary>
        public void GetSimLastError()
        {
            m_comSimulatorContactLess.GetSimLastError();
        }

        /// <summary>
        /// These getters return the communicator's byte arrays unchanged. GetDEP_REQ is also what
        /// feeds OnSimDEP_REQ_Data in Handle.
        /// </summary>
        public byte[] GetATR_REQ()
        {
            return m_comSimulatorContactLess.GetATR_REQ();
        }

        public byte[] GetUser_Data()
        {
            return m_comSimulatorContactLess.GetNFC_UserData();
        }

        public byte[] GetPSL_REQ()
        {
            return m_comSimulatorContactLess.GetNFC_PSL_REQ();
        }

        public byte[] GetDEP_REQ()
        {
            return m_comSimulatorContactLess.GetNFC_DEP_REQ();
        }

        public byte[] GetFRAME()
        {
            return m_comSimulatorContactLess.GetRawFrame();
        }

        public void SendNFC_RLS_RES(byte DID, string CRC)
        {
            m_comSimulatorContactLess.SendNFC_RLS_RES(DID, CRC);
        }

        /// <summary>
        /// The parameterless send overloads call the communicator's parameterless overloads,
        /// leaving DID and CRC to its defaults.
        /// </summary>
        public void SendNFC_RLS_RES()
        {
            m_comSimulatorContactLess.SendNFC_RLS_RES();
        }

        public void SendNFC_DEP_RES(byte PFB, string data, byte DID, byte NAD, string CRC)
        {
            m_comSimulatorContactLess.SendNFC_DEP_RES(PFB, data, DID, NAD, CRC);
        }

        /// <summary>
        /// Short overload: forwards only PFB and data. DID, NAD and CRC are left to the
        /// communicator.
        /// </summary>
        public void SendNFC_DEP_RES(byte PFB, string data)
        {
            m_comSimulatorContactLess.SendNFC_DEP_RES(PFB, data);
        }

        public void SendNFC_UserDataResponse(int dataLength, string data)
        {
            m_comSimulatorContactLess.SendNFC_UserDataResponse(dataLength, data);
        }

        public void SendNFC_TimeoutExtensionRequest(byte RTOX)
        {
            m_comSimulatorContactLess.SendNFC_TimeoutExtensionRequest(RTOX);
        }

        public void SendNFC_DSL_RES(byte DID, string CRC)
        {
            m_comSimulatorContactLess.SendNFC_DSL_RES(DID, CRC);
        }

        public void SendNFC_DSL_RES()
        {
            m_comSimulatorContactLess.SendNFC_DSL_RES();
        }

        public void SendNFC_PSL_RES(byte DID, string CRC)
        {
            m_comSimulatorContactLess.SendNFC_PSL_RES(DID, CRC);
        }

        public void SendNFC_PSL_RES()
        {
            m_comSimulatorContactLess.SendNFC_PSL_RES();
        }





        /// <summary>
        /// crc must be "" or exactly four hex characters, otherwise a generic Exception is thrown.
        /// A null crc passes the first test and then throws NullReferenceException at crc.Length.
        /// </summary>
        public void SetParamCRCATR_RES(bool crcForced, string crc)
        {
            if (crc != "" && crc.Length != 4) { throw new Exception("Wrong CRC length."); }

            CSimParameter simParam = null;
            // A forced CRC selects the FORCED parameter and anything else selects AUTO. The
            // ParamValue set below goes on whichever object was chosen.
            if (crcForced == true) { simParam = CSimParameter.SIM_SET_ATR_RES_CRC_FORCED; }
            else { simParam = CSimParameter.SIM_SET_ATR_RES_CRC_AUTO; }

            // if crc has correct length then build the string for the simulator 
            if (!String.IsNullOrEmpty(crc))
            {
                // Swaps the two bytes before parsing. For example "A1B2" becomes "B2A1" and parses
                // to 0xB2A1 = 45729. Non-hex characters make Int32.Parse throw FormatException.
                crc = crc.Substring(2) + crc.Substring(0, 2);
                int val = Int32.Parse(crc, System.Globalization.NumberStyles.AllowHexSpecifier);
                simParam.ParamValue = val;
            }
            else
            {
                // An empty crc sends 0 as the parameter value.
                simParam.ParamValue = 0;
            }
            m_comSimulatorContactLess.SetSimParameter(simParam);
        }




        /// <summary>
        /// Builds two hex strings of equal length, preamble and pattern, byte by byte, and installs
        /// them as a suppress-transmit filter at the given index. At DataRate 106 with ACK_SENT,
        /// pattern is "F000D50740" and preamble is "FF00FFFFF0", giving 5 bytes.
        /// </summary>
        public void SetMuteOnFrame(CSimEvent simEvent, int index)
        {
            string preamble = "";
            string pattern = "";
            CClFilterTypeSuppTx result = null;
            int patternMaxLength = 0;

            // Set preamble
            if (((CHLNFCSimParameter)SimulatorParams).DataRate == 106)
            {
                preamble = "FF";
                pattern = "F0";
            }
            else
            {
                preamble = "FFFF";
                pattern = "B24D";
            }

            // Set [SOF, EGT]
            preamble += "00";
            // Adds one byte to both strings, keeping them the same length.
            pattern += "00";

            // Set pattern of filter
            if (simEvent == CSimEvent.SIM_EVT_CL_NFC_ACK_SENT)
            {
                // [CMD]
                preamble += "FFFFF0";
                pattern += "D50740";
            }
            else if (simEvent == CSimEvent.SIM_EVT_CL_NFC_NACK_SENT)
            {
                // [CMD]
                preamble += "FFFFF0";
                pattern += "D50750";
            }
            else if (simEvent == CSimEvent.SIM_EVT_CL_NFC_TARGET_PRESENT_SENT)
            {
                // [CMD]
                preamble += "FFFFF0";
                pattern += "D50780";
            }
            else if (simEvent == CSimEvent.SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_SENT)
            {
                // [CMD]
                preamble += "FFFFF0";
                pattern += "D50790";
            }
            else if (simEvent == CSimEvent.SIM_EVT_CL_NFC_UDATA_SENT)
            {
                // [CMD]
                preamble += "FFFFE0";
                pattern += "D50700";
            }
            else if (simEvent == CSimEvent.SIM_EVT_CL_NFC_ATR_RES_SENT)
            {
                // [CMD]
                preamble += "FFFF";
                pattern += "D501";
            }
            else
            {
                // Any other event is rejected here, before a filter object is built or sent.
                throw new Exception("Sim Event not supported");
            }


            // Byte count of the pattern: two hex characters per byte.
            patternMaxLength = pattern.Length / 2;

            // The index is passed through unchanged. Reusing an index is left to the communicator.
            result = new CClFilterTypeSuppTx(index, patternMaxLength, preamble, pattern);

            // Preamble and pattern are never empty here; an event with no branch has already been
            // rejected above.
            if (preamble != "" && pattern != "" && pattern != null)
            {
                m_comSimulatorContactLess.AddFilter(SimulatorProtocol, result, 1);
            }
            else
            {
                throw new Exception("Sim Event not supported");
            }
        }




        /// <summary>
        /// Same string construction as SetMuteOnFrame, but only ACK, user-data and ATR_RES events
        /// are accepted, and the CRC string is attached to the filter. Unlike SetParamCRCATR_RES,
        /// CRC is not length-checked here.
        /// </summary>
        public void SetCrcOnFrame(CSimEvent simEvent, int index, string CRC)
        {

            string preamble = "";
            string pattern = "";
            CClFilterTypeCrcTx result = null;
            int patternMaxLength = 0;

            // Set preamble
            if (((CHLNFCSimParameter)SimulatorParams).DataRate == 106)
            {
                // Same rule as in SetMuteOnFrame: DataRate exactly 106 gives a one-byte start, any
                // other rate a two-byte start.
                preamble = "FF";
                pattern = "F0";
            }
            else
            {
                preamble = "FFFF";
                pattern = "B24D";
            }

            // Set [SOF, EGT]
            preamble += "00";
            pattern += "00";

            // Set pattern of filter
            if (simEvent == CSimEvent.SIM_EVT_CL_NFC_ACK_SENT)
            {
                // [CMD]
                preamble += "FFFFF0";
                pattern += "D50740";
            }
            else if (simEvent == CSimEvent.SIM_EVT_CL_NFC_UDATA_SENT)
            {
                // [CMD]
                preamble += "FFFFE0";
                pattern += "D50700";
            }
            else if (simEvent == CSimEvent.SIM_EVT_CL_NFC_ATR_RES_SENT)
            {
                // [CMD]
                preamble += "FFFF";
                pattern += "D501";
            }
            else
            {
                // NACK, target-present and timeout-extension events are accepted by SetMuteOnFrame
                // but rejected here.
                throw new Exception("Sim Event not supported");
            }
            // For ATR_RES at DataRate 106 the pattern is "F000D501", so patternMaxLength is 4.
            patternMaxLength = pattern.Length / 2;

            // The CRC string is handed to the filter as given, with no byte swap as in
            // SetParamCRCATR_RES.
            result = new CClFilterTypeCrcTx(index, patternMaxLength, preamble, pattern, CRC);

            if (preamble != "" && pattern != "" && pattern != null)
            {
                m_comSimulatorContactLess.AddFilter(SimulatorProtocol, result, 1);
            }
            else
            {
                throw new Exception("Sim Event not supported");
            }

        }









        /// <summary>
        /// Called from InitStartSimulator after the resource is open. The base parameters are
        /// applied before the NFC init parameters. If SimulatorParams is not a CHLNFCSimParameter,
        /// param is null and the call throws NullReferenceException.
        /// </summary>
        internal override void ApplyParameters()
        {
            base.ApplyParameters();
            CHLNFCSimParameter param = SimulatorParams as CHLNFCSimParameter;
            m_comSimulatorContactLess.SetNFCInitParameters(param.Mode, param.DataRate, param.MuteEvents, param.SensRes_Str, param.SelRes_Str, param.Nfcid_Length, param.Nfcid_Str, param.AtrRes_Length, param.AtrRes_Str);
        }







        /// <summary>
        /// Events missing from SimulatorParams.Events are neither dispatched nor raised here,
        /// though base.Handle still sees them. A listed event with no branch below, such as
        /// NACK_SENT, reaches only the dispatcher.
        /// </summary>
        internal override void Handle(CSimEvent Event)
        {
            base.Handle(Event);

            if (SimulatorParams.Events.Contains(Event))
            {
                // The dispatcher runs before the typed event for the same occurrence.
                m_NFCDispatcher.Dispatch(Event);

                // SIM_EVT_CL_NFC_SENS_REQ_RECEIVED
                if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_SENS_REQ_RECEIVED))
                {
                    if (OnSimSENS_REQ != null)
                    {
                        OnSimSENS_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_ALL_REQ_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_ALL_REQ_RECEIVED))
                {
                    if (OnSimALL_REQ != null)
                    {
                        OnSimALL_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_SDD_REQ_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_SDD_REQ_RECEIVED))
                {
                    if (OnSimSDD_REQ != null)
                    {
                        OnSimSDD_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_SLP_REQ_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_SLP_REQ_RECEIVED))
                {
                    if (OnSimSLP_REQ != null)
                    {
                        OnSimSLP_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_SEL_REQ_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_SEL_REQ_RECEIVED))
                {
                    if (OnSimSEL_REQ != null)
                    {
                        OnSimSEL_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_POLLING_REQUEST_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_POLLING_REQUEST_RECEIVED))
                {
                    if (OnSimPOL_REQ != null)
                    {
                        OnSimPOL_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_ATR_REQ_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_ATR_REQ_RECEIVED))
                {
                    if (OnSimATR_REQ != null)
                    {
                        OnSimATR_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_UDATA_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_UDATA_RECEIVED))
                {
                    // The data handler fires first, so it reads the payload before OnSimDEP_REQ
                    // handlers run.
                    if (OnSimDEP_REQ_Data != null)
                    {
                        OnSimDEP_REQ_Data(GetDEP_REQ());
                    }
                    if (OnSimDEP_REQ != null)
                    {
                        OnSimDEP_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_UDATA_SENT
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_UDATA_SENT))
                {
                    if (OnSimDEP_RES != null)
                    {
                        OnSimDEP_RES();
                    }
                }
                // SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_TIMEOUT_EXTENSION_RECEIVED))
                {
                    if (OnSimTIMEOUT_EXTENSION != null)
                    {
                        OnSimTIMEOUT_EXTENSION();
                    }
                }
                // SIM_EVT_CL_NFC_ATTENTION_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_ATTENTION_RECEIVED))
                {
                    if (OnSimATTENTION != null)
                    {
                        OnSimATTENTION();
                    }
                }
                // SIM_EVT_CL_NFC_DSL_REQ_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_DSL_REQ_RECEIVED))
                {
                    if (OnSimDSL_REQ != null)
                    {
                        OnSimDSL_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_DSL_RES_SENT
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_DSL_RES_SENT))
                {
                    if (OnSimDSL_RES_SENT != null)
                    {
                        OnSimDSL_RES_SENT();
                    }
                }
                // SIM_EVT_CL_NFC_RLS_REQ_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_RLS_REQ_RECEIVED))
                {
                    if (OnSimRLS_REQ != null)
                    {
                        OnSimRLS_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_RLS_RES_SENT
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_RLS_RES_SENT))
                {
                    if (OnSimRLS_RES_SENT != null)
                    {
                        OnSimRLS_RES_SENT();
                    }
                }
                // SIM_EVT_CL_NFC_PSL_REQ_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_PSL_REQ_RECEIVED))
                {
                    if (OnSimPSL_REQ != null)
                    {
                        OnSimPSL_REQ();
                    }
                }
                // SIM_EVT_CL_NFC_ACK_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_ACK_RECEIVED))
                {
                    if (OnSimACK != null)
                    {
                        OnSimACK();
                    }
                }
                // SIM_EVT_CL_NFC_ACK_SENT
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_ACK_SENT))
                {
                    if (OnSimACK_SENT != null)
                    {
                        OnSimACK_SENT();
                    }
                }
                // SIM_EVT_CL_NFC_NACK_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_NACK_RECEIVED))
                {
                    if (OnSimNACK != null)
                    {
                        OnSimNACK();
                    }
                }
                // SIM_EVT_CL_NFC_ERROR
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_ERROR))
                {
                    if (OnSimERROR != null)
                    {
                        OnSimERROR();
                    }
                }
                // SIM_EVT_CL_NFC_FRAME_RECEIVED
                else if (Event.Equals(CSimEvent.SIM_EVT_CL_NFC_FRAME_RECEIVED))
                {
                    if (OnSimFRAME != null)
                    {
                        OnSimFRAME();
                    }
                }
            }
        }




        /// <summary>
        /// base.StartSimulator runs first. The state changes only after OpenSimulatorResource
        /// succeeds, so an open failure leaves it as it was and propagates.
        /// </summary>
        public override void InitStartSimulator()
        {
            base.StartSimulator();
            try
            {
                Coupler.OpenSimulatorResource();
                m_StartSequence = SIMNFC_STATE.RESSOURCE_OPENED;
            }
            catch (CMPException e)
            {
                throw e;
            }

            try
            {
                // If applying parameters fails, only the resource is released and the state reset.
                // No channel has been opened yet at this point.
                ApplyParameters();
            }
            catch (CMPException e)
            {
                Coupler.CloseSimulatorResource();
                m_StartSequence = SIMNFC_STATE.STOPPED;
                throw e;
            }
        }





        /// <summary>
        /// Closes the channel only when the parameters are NFC parameters with Mode 1. In every
        /// other case this does nothing.
        /// </summary>
        private void CloseChannel()
        {
            CHLNFCSimParameter nfcParams = SimulatorParams as CHLNFCSimParameter;

            if ((nfcParams != null) && nfcParams.Mode == 1)
            {
                m_comSimulatorContactLess.CloseChannel();
            }

        }



        // Enum
        enum SIMNFC_STATE { STOPPED, RESSOURCE_OPENED, ISO_OPENED, SIM_STARTED };
    }
}
