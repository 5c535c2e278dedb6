/*
 * Describes an LLC channel. It has lock and status members, activation and SHDLC tuning values,
 * read-only capability values, and commands that send frames either paired with an ELlcProtocol or
 * as CHcp objects, singly or in arrays.
 */
using DALDETIA.CyriRia;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.PHcp;

namespace DALDETIA.Protocol
{
    //! Interface sur une channel LLC
    public interface IRLlc
    {
        EChannelIdentifier Locked { get; }

        /// <summary>
        /// Lock takes the channel to block, a status and a delay whose unit comes from EUnit;
        /// Locked and Status have no setters on this interface.
        /// </summary>
        void Lock(EChannelIdentifier protocolBlocked, ELockStatus status, int delay, EUnit unit);

        ELockStatus Status { get; }

        int ActEnable { get; set; }

        int ActTS2ResTimeout { get; set; }

        int ActTS2FrpTimeout { get; set; }

        int ActPowerMode { get; set; }

        int ActRetry { get; set; }

        // SHDLC
        int ShdlcWsi { get; set; }

        int ShdlcEc { get; set; }

        int ShdlcConnectTimeout { get; set; }

        int ShdlcNbConnectRetry { get; set; }

        int ShdlcTXTimeout { get; set; }

        int ShdlcNbTXRetry { get; set; }

        int ShdlcAckTimeout { get; set; }

        int ShdlcRXTimeout { get; set; }

        int RawRXTimeout { get; set; }

        int CltRXTimeout { get; set; }

        int ShdlcMode { get; set; }

        // Extended capability
        int SyncId { get; }

        int ExtendedCapability { get; }

        // Commands
        void Activate();
        void Deactivate();
        void Reset(ELlcProtocol protocol);
        /// <summary>
        /// Only the single-frame SendFrame overloads return a string array; the SendFrames batch
        /// variants return nothing.
        /// </summary>
        string[] SendFrame(ELlcProtocol protocol, CFrame frame);
        string[] SendFrame(CHcp frame);
        void SendFrames(ELlcProtocol protocol, CFrame[] frames);
        void SendFrames(CHcp[] frames);
        CFrame ReceiveFrame(ELlcProtocol protocol);

        int ShdlcWindowSize { get; }

        byte ShdlcEndpointCapabilities { get; }
    }
}
