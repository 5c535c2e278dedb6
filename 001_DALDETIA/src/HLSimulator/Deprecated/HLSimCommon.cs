/*
 * Defines the contracts of the high-level card simulators. A base simulator raises power and APDU
 * notification events, can be started or stopped, and sends R-APDUs. Per-protocol sub-interfaces
 * add events and calls, or, for NFC, FeliCa, Vicinity and SWP LLC, nothing at all. A manager
 * interface starts and stops the simulators together, and it hands out, enables or attaches a
 * logger to a single simulator chosen by a CSimProtocol value. The event signatures come from the
 * delegates in HLSimInputs.
 */
using System;
using DALDETIA.HLSimulator.Tools;
using DALDETIA.SmartCard.P7816_3;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.HLSimulator.Deprecated
{
    /// <summary>
    /// Values are explicit, 0 to 4, so reordering the members does not change any stored number.
    /// </summary>
    public enum ESimulatorInterface
    {
        ISO7816_3 = 0,
        SWP_LLC = 1,
        ISO14443_4 = 2,
        FELICA = 3,
        VICINITY = 4,
    }
    //============================================================================
    public interface IHLSimulator
    {
        #region SimulatorEvents

        /// <summary>
        /// APDUReceivedHandler returns int; when several handlers subscribe, invoking the event
        /// yields only the last handler's return value.
        /// </summary>
        event APDUReceivedHandler OnSimAPDUReceived;
        event SimpleNotificationHandler OnSimAPDUResponseSent;
        event SimpleNotificationHandler OnSimPowerOn;
        event SimpleNotificationHandler OnSimPowerOff;

        #endregion
        //============================================================================
        #region Simulator main functions

        void StartSimulator();

        void StartSimulator(int timeout);

        void StartSimulatorNoInit();

        void StartSimulatorNoInit(int timeout);

        void InitStartSimulator();

        void StopSimulator();

        void SendRAPDU(CRApdu rAPDU);

        #endregion
        //============================================================================
        #region Simulator parameters functions
        DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol SimulatorProtocol { get; }
        CHLSimParameter SimulatorParameters { get; }
        #endregion

    }
    //============================================================================
    public interface IHL14443Simulator : IHLSimulator
    {
        #region SimulatorEvents

        /// <summary>
        /// Uses the standard EventHandler&lt;T&gt; pattern, unlike the int-returning delegates of
        /// the base events.
        /// </summary>
        event EventHandler<ProtocolEventReceivedArgs> EventReceived;

        #endregion
    }

    public interface IHLSimulatorsManager
    {
        void Init();
        void StartSimulators();
        void StartSimulators(int timeout);
        void StopSimulators();

        /// <summary>
        /// Selects by CSimProtocol and returns the base IHLSimulator, which callers cast to a
        /// protocol sub-interface to reach its extra members.
        /// </summary>
        IHLSimulator GetSimulatorInterface(DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol protocol);
        void ToggleSimulatorInterface(DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol protocol, bool bEnable);
        void AssignLoggerToSimInterface(DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol protocol, CHLSimulatorLogger logger);
        void ToggleSimulatorLogger(DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol protocol, bool bEnable);
    }

    //============================================================================
    public interface IHL7816_3Simulator : IHLSimulator
    {
        #region SimulatorEvents

        event SimpleNotificationHandler OnSimATRSent;

        event PPSReceivedHandler OnSimPPSRequest;
        event APDUHeaderHandler OnSimAPDUHeader;
        event ACKRequestHandler OnSimAckRequest;
        #endregion

        #region Simu specific functions

        void SendPPSResponse(CPps Pps);
        void TransmitAck(byte AckByte);
        void SetBytesCountToReceive(int BytesCount);
        byte[] GetAPDUHeader();
        #endregion
    }

    //============================================================================
    public interface IHLNFCSimulator : IHLSimulator
    {
    }

    /// <summary>
    /// These marker interfaces add no members and only let callers tell simulator kinds apart by
    /// type.
    /// </summary>
    public interface IHLFelicaSimulator : IHLSimulator
    {
    }

    public interface IHLVicinitySimulator : IHLSimulator
    {
    }

    public interface IHLSWPLLCSimulator : IHLSimulator
    {
    }
}
