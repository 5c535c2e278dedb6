using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard.P7816_3;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.Protocol
{
    //! Interface IRUsb
    public interface IRUsb
    {
        CAtr Atr { get; }

        uint DefaultConfig { get; set; }

        uint DefaultInterface { get; set; }

        uint DefaultAltInterface { get; set; }

        uint ActivationDelay { get; set; }

        uint HzStateOnActivation { get; set; }

        //! Permet d'ouvrir un canal sur le périphérique
        void Open();

        //! Ferme le canal sur le périphérique
        void Close();

        void Activate();

        void Deactivate();

        /// <summary>
        /// Exchanges a whole command APDU for a response APDU, rather than raw frames as the other
        /// channels do.
        /// </summary>
        CRApdu SendFrame(CCApdu frame);

        void UsbSuspend(EState state);
    }
}
