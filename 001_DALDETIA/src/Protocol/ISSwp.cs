/*
 * Defines an SWP channel. It has S2 timing settings, mode and timeout properties, read-only IO
 * values and lifecycle calls. It sends frames or LLC PDUs, receives frames, sends raw bits and
 * waits for an event.
 */
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.PLlc;

namespace DALDETIA.Protocol
{
    //! Interface ISSwp
    public interface ISSwp
    {
        int TransfertMode { get; set; }

        int BlockingMode { get; set; }

        int Timeout { get; set; }

        int IOStatus { get; }

        int IORead { get; }

        int IOWrite { get; }

        int S2Delay { get; set; }

        int S2BitDuration { get; set; }

        int S2ResumeTime { get; set; }

        //! Permet d'ouvrir un canal sur le périphérique
        void Open();

        //! Ferme le canal sur le périphérique
        void Close();

        void Activate();

        void Deactivate();

        void SendFrame(CFrame frame);

        void SendFrame(CLpdu frame);

        CFrame ReceiveFrame();

        /// <summary>
        /// Unlike IRSwp.SendBits, this takes a byte array with separate length and bit counts.
        /// </summary>
        void SendBits(byte[] buffer, int length, int nbBits);

        int WaitEvent(int timeout);
    }
}
