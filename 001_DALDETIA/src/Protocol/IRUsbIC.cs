namespace DALDETIA.Protocol
{
    //! Interface IRUsbIC
    public interface IRUsbIC
    {
        //! Permet d'ouvrir un canal sur le périphérique
        void Open();

        //! Ferme le canal sur le périphérique
        void Close();

        /// <summary>
        /// Only Open, Close and VccMax are offered here; there is no activate or send call.
        /// </summary>
        int VccMax { get; set; }
    }
}
