using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol
{
    //! Interface IRSpi
    public interface IRSpi
    {
        #region Ispi Parameters

        /// <summary>
        /// ClockPolarity and ClockPhase together choose the SPI clock mode, given as two bools
        /// rather than a mode number.
        /// </summary>
        bool ClockPolarity { get; set; }

        bool ClockPhase { get; set; }

        #endregion

        #region Interface

        //! Permet d'ouvrir un canal sur le périphérique
        void Open();

        //! Ferme le canal sur le périphérique
        void Close();

        void Activate();

        void Deactivate();

        void SendFrame(CFrame frame);

        CFrame ReceiveFrame(int length);

        CFrame SendAndReceiveFrame(CFrame frame, int length);

        void ChangeParameters(ESpiParameter typeParam, int param, int param2);

        #endregion
    }
}
