/*
 * Defines a reader-side SWP channel. It has blocking, timeout, activation time and transfer mode
 * settings, channel locking, read-only IO values and resume timings. Its calls send bits, frames,
 * LLC PDUs or frames with an explicit CRC string, then receive, flush, use the stopwatch and
 * trigger anti-tearing.
 */
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.PLlc;

namespace DALDETIA.Protocol
{
    //! Interface IRSWP
    public interface IRSwp
    {
        int BlockingMode { get; set; }

        //! Timeout associated to the command ReceiveFrame
        int Timeout { get; set; }

        int ActivationTime { get; set; }

        void SetActivationTime(int time, EUnit unit);

        int TransferMode { get; set; }

        EChannelIdentifier Locked { get; }

        void Lock(EChannelIdentifier protocolBlocked, ELockStatus status, int delay, EUnit unit);

        ELockStatus Status { get; }

        int IOStatus { get; }

        int IORead { get; }

        int IOWrite { get; }

        // HLR
        int ResumeP2 { get; set; }

        // IFD sent activation time
        // HSR
        int ResumeP3 { get; set; }

        void Open();

        void Close();

        void Activate();

        void Deactivate();

        void SendBits(CFrame frame, int nbBits);

        void SendFrame(CFrame frame);

        void SendFrame(CLpdu frame);

        void SendFrameCRC(CFrame frame, string CRC);

        CFrame ReceiveFrame();

        void IoActivate();

        void IoDeactivate();

        void Flush(ESwpFlushFlag flag);

        /// <summary>
        /// Takes an EStopWatch mode from Protocol.R7816Ll and returns an int.
        /// </summary>
        int StopWatch(Protocol.R7816Ll.EStopWatch param);

        void AntiTearing(uint tearingTime);
    }
}
