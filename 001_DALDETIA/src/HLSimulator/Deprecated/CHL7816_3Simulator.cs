using System;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

using DALDETIA;
using DALDETIA.Config;
using DALDETIA.CyriRia.Enumeration.Simulation;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard.P7816_3;
using DALDETIA.SmartCard.P7816_4;
using MPModel.Exceptions;
using System.Linq;

namespace DALDETIA.HLSimulator.Deprecated
{
    /// <summary>
    /// Handle communication and events for Simulation in high level mode for the 7816-3 protocol.
    /// The specificity of high level mode is the library handles itself communication and protocol level.
    /// You can observe some events such as the ATR sent, the PPS request, the APDU header and the ACK request.
    /// You can set parameter about such as ATR, parity error mode and retries
    /// The Stack Simulator object can receive event wich will be triggered by
    /// SIM_EVT_ISO_ATR_SENT
    /// SIM_EVT_ISO_PPS_REQUEST
    /// SIM_EVT_ISO_APDU_HEADER_RECEIVED
    /// SIM_EVT_ISO_ACK_REQUEST
    /// <see cref="DALDETIA.HLSimulator.Deprecated.CHLSimulator"/>
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Element from library")]
    [SuppressMessage("Microsoft.Readability", "CA1804:RemoveUnusedLocals", MessageId = "config",
        Justification = "Protocol before MP 3.5.80")]
    [SuppressMessage("Microsoft.Readability", "CA1823:AvoidUnusedPrivateFields", MessageId = "StartSequence",
        Justification = "Protocol before MP 3.5.80")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
        Justification = "Too heavy change for little benefit")]
    public class CHL7816_3Simulator : CHLSimulator, IHL7816_3Simulator
    {
        #region Members
        /// <summary>
        /// Link to low level communication object
        /// <see cref="DALDETIA.MPCom.CComContactSimulatorHighLevelMode"/>
        /// </summary>
        CComContactSimulatorHighLevelMode m_comSimulatorContact;
        /// <summary>
        /// Dispatcher of the 7816-3 simulator events
        /// </summary>
        CHLSimEventDispatcher m_7816_3Dispatcher;
        /// <summary>
        /// Configuration object to set physical parameter like clock mode
        /// </summary>
        IConfigInterface m_Config;
        /// <summary>
        /// State internal to help in the control and the flow of the simulator initialization sequence
        /// </summary>
        SIM7816_3_STATE m_StartSequence;
        /// <summary>
        /// Listeners of the ATR sent notification
        /// </summary>
        SimpleNotificationHandler m_SimATRSentHandlers;
        /// <summary>
        /// Listeners of the PPS request notification
        /// </summary>
        PPSReceivedHandler m_SimPPSRequestHandlers;
        /// <summary>
        /// Listeners of the APDU header notification
        /// </summary>
        APDUHeaderHandler m_SimAPDUHeaderHandlers;
        /// <summary>
        /// Listeners of the ACK request notification
        /// </summary>
        ACKRequestHandler m_SimAckRequestHandlers;

        #endregion

        #region Constructor

        /// <summary>
        /// Create the 7816-3 simulator on the given coupler
        /// </summary>
        /// <param name="coupler"></param>
        public CHL7816_3Simulator(ICoupler coupler)
            : base(coupler)
        {
            ComSimulator = new CComContactSimulatorHighLevelMode(coupler.Communicator, coupler.CouplerNumber);
            SimulatorProtocol = CSimProtocol.GetSimProtocolFromValue(2u);
            // Default parameters are used until the caller replaces them, and they are applied on
            // each start.
            SimulatorParams = CHL7816_3SimParameter.Default;
            m_7816_3Dispatcher = new CHLSimEventDispatcher();
            // The contact-specific reference aliases ComSimulator so the high level calls below
            // need no repeated cast.
            m_comSimulatorContact = (CComContactSimulatorHighLevelMode)ComSimulator;
            // The state starts at STOPPED, and StartSimulator uses it to know what to close when a
            // step fails.
            m_StartSequence = SIM7816_3_STATE.STOPPED;
        }
        #endregion // Constructor


        /// <summary>
        /// Notification when the simulator send the ature response
        /// Usefull when reader don't want to follow PPS because ClockMode Auto 
        /// when ClockMode is Auto we do not receive the PPS request
        /// so we emulate the sequence by sending the SimPPSRequest when receiving the 
        /// atr sent notitifaction
        /// </summary>
        public event SimpleNotificationHandler OnSimATRSent
        {
            add
            {
                SimpleNotificationHandler comparand;
                SimpleNotificationHandler _SimATRSentHandlers = m_SimATRSentHandlers;
                do
                {
                    comparand = _SimATRSentHandlers;
                    var value2 = (SimpleNotificationHandler)Delegate.Combine(comparand, value);
                    // Delegate.Combine builds a new invocation list and never changes the old one,
                    // so the swap succeeds only if no other thread replaced the list since it was
                    // read; otherwise the loop retries with the newer list and no subscriber is
                    // lost.
                    _SimATRSentHandlers = Interlocked.CompareExchange(ref m_SimATRSentHandlers, value2, comparand);
                }
                while (_SimATRSentHandlers != comparand);
            }
            remove
            {
                SimpleNotificationHandler comparand;
                SimpleNotificationHandler _SimATRSentHandlers = m_SimATRSentHandlers;
                do
                {
                    comparand = _SimATRSentHandlers;
                    // Removing a handler that was never added returns the same list, so the
                    // exchange succeeds at once and nothing changes.
                    var value2 = (SimpleNotificationHandler)Delegate.Remove(comparand, value);
                    // When the last handler is removed the field becomes null, which is why Handle
                    // checks for null before every invocation.
                    _SimATRSentHandlers = Interlocked.CompareExchange(ref m_SimATRSentHandlers, value2, comparand);
                }
                while (_SimATRSentHandlers != comparand);
            }
        }

        /// <summary>
        /// Notification when the simulator receive the ppsRequest
        /// </summary>
        public event PPSReceivedHandler OnSimPPSRequest
        {
            add
            {
                PPSReceivedHandler comparand;
                PPSReceivedHandler _SimPPSRequestHandlers = m_SimPPSRequestHandlers;
                do
                {
                    comparand = _SimPPSRequestHandlers;
                    var value2 = (PPSReceivedHandler)Delegate.Combine(comparand, value);
                    _SimPPSRequestHandlers = Interlocked.CompareExchange(ref m_SimPPSRequestHandlers, value2, comparand);
                }
                while (_SimPPSRequestHandlers != comparand);
            }
            remove
            {
                PPSReceivedHandler comparand;
                PPSReceivedHandler _SimPPSRequestHandlers = m_SimPPSRequestHandlers;
                do
                {
                    comparand = _SimPPSRequestHandlers;
                    var value2 = (PPSReceivedHandler)Delegate.Remove(comparand, value);
                    _SimPPSRequestHandlers = Interlocked.CompareExchange(ref m_SimPPSRequestHandlers, value2, comparand);
                }
                while (_SimPPSRequestHandlers != comparand);
            }
        }

        /// <summary>
        /// Notification when the simulator receive an APDU header
        /// </summary>
        public event APDUHeaderHandler OnSimAPDUHeader
        {
            add
            {
                APDUHeaderHandler comparand;
                APDUHeaderHandler _SimAPDUHeaderHandlers = m_SimAPDUHeaderHandlers;
                do
                {
                    comparand = _SimAPDUHeaderHandlers;
                    var value2 = (APDUHeaderHandler)Delegate.Combine(comparand, value);
                    _SimAPDUHeaderHandlers = Interlocked.CompareExchange(ref m_SimAPDUHeaderHandlers, value2, comparand);
                }
                while (_SimAPDUHeaderHandlers != comparand);
            }
            remove
            {
                APDUHeaderHandler comparand;
                APDUHeaderHandler _SimAPDUHeaderHandlers = m_SimAPDUHeaderHandlers;
                do
                {
                    comparand = _SimAPDUHeaderHandlers;
                    var value2 = (APDUHeaderHandler)Delegate.Remove(comparand, value);
                    _SimAPDUHeaderHandlers = Interlocked.CompareExchange(ref m_SimAPDUHeaderHandlers, value2, comparand);
                }
                while (_SimAPDUHeaderHandlers != comparand);
            }
        }
        /// <summary>
        /// Notification when the simulator receive an request for ACK
        /// </summary>
        public event ACKRequestHandler OnSimAckRequest
        {
            add
            {
                ACKRequestHandler comparand;
                ACKRequestHandler _SimAckRequestHandlers = m_SimAckRequestHandlers;
                do
                {
                    comparand = _SimAckRequestHandlers;
                    var value2 = (ACKRequestHandler)Delegate.Combine(comparand, value);
                    _SimAckRequestHandlers = Interlocked.CompareExchange(ref m_SimAckRequestHandlers, value2, comparand);
                }
                while (_SimAckRequestHandlers != comparand);
            }
            remove
            {
                ACKRequestHandler comparand;
                ACKRequestHandler _SimAckRequestHandlers = m_SimAckRequestHandlers;
                do
                {
                    comparand = _SimAckRequestHandlers;
                    var value2 = (ACKRequestHandler)Delegate.Remove(comparand, value);
                    _SimAckRequestHandlers = Interlocked.CompareExchange(ref m_SimAckRequestHandlers, value2, comparand);
                }
                while (_SimAckRequestHandlers != comparand);
            }
        }

        /// <summary>
        /// Create the APDU
        /// </summary>
        /// <returns></returns>
        CCApdu BuildAPDU()
        {
            // This array is replaced at once by the header returned below.
            var apduHeader = new byte[5];
            apduHeader = m_comSimulatorContact.GetAPDUHeader();
            // The five header bytes map in order to CLA, INS, P1, P2 and P3, for example bytes 00
            // A4 04 00 07 give CLA 00, INS A4, P1 04, P2 00 and P3 07.
            var apdu = new CCApdu
            {
                Cla = apduHeader[0],
                Ins = apduHeader[1],
                P1 = apduHeader[2],
                P2 = apduHeader[3],
                P3 = apduHeader[4]
            };
            return apdu;
        }
        /// <summary>
        /// Initialize and start the  simulator using default timeout, that's send the 
        /// Atr automatically
        /// </summary>
        public override void StartSimulator()
        {
            base.StartSimulator();
            try
            {
                Coupler.OpenSimulatorResource();
                m_StartSequence = SIM7816_3_STATE.RESSOURCE_OPENED;
            }
            catch (CMPException ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }

            // m_Config must be set before ApplyParameters runs, since ApplyParameters reads the
            // clock mode parameter through it.
            m_Config = Coupler.GetConfigInterface(EConfigInterface.PinC3);

            // Initialize and send default atr
            try
            {
                m_comSimulatorContact.OpenIso7816();
                m_StartSequence = SIM7816_3_STATE.ISO_OPENED;
                // Parameters are applied after the ISO layer is open, because they go through that
                // layer; a failure here rolls back both the ISO layer and the resource.
                ApplyParameters();
            }
            catch (CMPException ex)
            {
                // Only close the ISO 7816 layer if OpenIso7816 got through; if OpenIso7816 itself
                // threw, the state is still RESSOURCE_OPENED and only the resource is released.
                if (m_StartSequence == SIM7816_3_STATE.ISO_OPENED)
                {
                    m_comSimulatorContact.CloseIso7816();
                }
                // The simulator resource is released on every failure path so a later
                // StartSimulator can open it again.
                Coupler.CloseSimulatorResource();
                m_StartSequence = SIM7816_3_STATE.STOPPED;
                throw ex;
            }

            try
            {
                ((CComSimulatorHighLevelMode)m_comSimulatorContact).SimStart(SimulatorProtocol, SimulatorParams.Events);
            }
            catch (CMPException ex)
            {
                m_comSimulatorContact.CloseIso7816();
                Coupler.CloseSimulatorResource();
                m_StartSequence = SIM7816_3_STATE.STOPPED;
                throw ex;
            }
        }

        /// <summary>
        /// Initialize and start the  simulator, the timeout is ignored and kept
        /// for compatibility purpose
        /// </summary>
        /// <param name="timeout">timeout in msec</param>
        public override void StartSimulator(int timeout)
        {
            // The timeout is dropped and the same sequence as the parameterless overload runs.
            this.StartSimulator();
        }

        /// <summary>
        /// Stop the simulator
        /// </summary>
        public override void StopSimulator()
        {
            // Teardown runs in the reverse order of StartSimulator: stop the simulation, close ISO
            // 7816, then release the resource.
            base.StopSimulator();
            ((CComSimulatorHighLevelMode)m_comSimulatorContact).SimStop(this.SimulatorProtocol);
            m_comSimulatorContact.CloseIso7816();
            this.Coupler.CloseSimulatorResource();
        }
        /// <summary>
        /// Send a PPS response to a reader
        /// </summary>
        /// <param name="Pps">pps frame</param>
        public void SendPPSResponse(CPps Pps)
        {
            // A null frame is passed on as null rather than throwing.
            if (Pps != null)
            {
                ComSimulator.SendPPSResponse(Pps.LimitedData);
            }
            else
            {
                ComSimulator.SendPPSResponse(null);
            }
        }

        /// <summary>
        /// Send acknoledgment to a reader
        /// </summary>
        /// <param name="AckByte"></param>
        public void TransmitAck(byte AckByte)
        {
            m_comSimulatorContact.TransmitAck(AckByte);
        }

        /// <summary>
        /// set the number of bytes to receive
        /// </summary>
        /// <param name="BytesCount"></param>
        public void SetBytesCountToReceive(int BytesCount)
        {
            // Negative counts wrap when cast to uint, so -1 becomes 4294967295.
            m_comSimulatorContact.SetNbBytesToReceive((uint)BytesCount);
        }

        /// <summary>
        /// Retreive APDU header from the puce
        /// </summary>
        /// <returns></returns>
        public byte[] GetAPDUHeader()
        {
            return m_comSimulatorContact.GetAPDUHeader();
        }
        

        #region Deprecated objects that use different paradigme as the rest

        /// <summary>
        /// Apply the specific parameter CHL7816_3SimParameter in addition
        /// of basic call for 7816_3
        /// </summary>
        internal override void ApplyParameters()
        {
            base.ApplyParameters();
            // CHLParams is null if SimulatorParams is not a CHL7816_3SimParameter, and the calls
            // below would then throw NullReferenceException.
            var CHLParams = SimulatorParams as CHL7816_3SimParameter;
            // Set clock mode
            var ptr = m_Config.GetPhysicalParameter(EPhysicalParameter.ClockMode);
            // The clock mode is forced to 2 on every apply, whatever the parameters hold.
            ptr.ActualValue = 2;
            m_comSimulatorContact.IOSetErrorMode(CHLParams.ParityErrorMode);
            m_comSimulatorContact.SetNbRetransmission(CHLParams.Retries);
            // the datam given by the user does not include size tag
            m_comSimulatorContact.SetColdATR(CHLParams.ColdATR, (short)CHLParams.ColdATR.Length);
            m_comSimulatorContact.SetWarmATR(CHLParams.WarmATR, (short)CHLParams.WarmATR.Length);
        }

        /// <summary>
        /// Implementation of internal Simulator notification transfert and dispatches 
        /// corresponding Simulator event
        /// </summary>
        /// <param name="Event"></param>
        internal override void Handle(CSimEvent Event)
        {
            base.Handle(Event);
            // is expected event from application
            if (!SimulatorParams.Events.Contains(Event))
            {
                return;
            }
            // dispatch the event
            m_7816_3Dispatcher.Dispatch(Event);

            if (Event.Equals(CSimEvent.SIM_EVT_ISO_ATR_SENT))
            {
                // ATR has been sent, for Auto Clock mode 
                if (m_SimATRSentHandlers != null)
                {
                    // This fires even when no speed negotiation follows, so listeners can emulate
                    // that step when the reader skips it.
                    m_SimATRSentHandlers();
                }
            }
            else if (Event.Equals(CSimEvent.SIM_EVT_ISO_PPS_REQUEST))
            {
                // Notify listenners
                if (m_SimPPSRequestHandlers != null)
                {
                    // retreive PPS request from the puce
                    var rawPps = ComSimulator.GetPPSRequest();
                    var pps = new CPps(rawPps);
                    m_SimPPSRequestHandlers(pps);
                }
            }
            else if (Event.Equals(CSimEvent.SIM_EVT_ISO_APDU_HEADER_RECEIVED))
            {
                // Notify listenners APDU header is received
                if (m_SimAPDUHeaderHandlers != null)
                {
                    // A fresh APDU is built from the current header for each notification; the
                    // header must hold at least five bytes, or indexing throws.
                    var apdu = BuildAPDU();
                    m_SimAPDUHeaderHandlers(apdu);
                }
            }
            else if (Event.Equals(CSimEvent.SIM_EVT_ISO_ACK_REQUEST))
            {
                // Notify listenners ACK is requested
                if (m_SimAckRequestHandlers != null)
                {
                    // An acknowledge request carries the same five-byte header, so the same
                    // builder is reused.
                    var apdu = BuildAPDU();
                    m_SimAckRequestHandlers(apdu);
                }
            }
        }
        #endregion

        /// <summary>
        /// Internal state to help in the control and the flow of the simulator initialization and 
        /// sendind sequence
        /// </summary>
        private enum SIM7816_3_STATE
        {
            /// <summary>
            /// The states are reached in this order during start; every failure returns to STOPPED.
            /// </summary>
            STOPPED,
            RESSOURCE_OPENED,
            ISO_OPENED,
            SIM_STARTED
        }

    }
}
