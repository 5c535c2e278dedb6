namespace DALDETIA.Protocol
{
    //! Interface IRMmcMass
    public interface IRMmcMass
    {
        /// Indicates the voltage range in which the VCC must be.
        string Ocr { get; }

        /// Card Identification.
        string Cid { get; }

        //! Indicates how the contents of the card are accessed.
        string Csd { get; }

        //! Permet d'ouvrir un canal sur le périphérique
        void Open();

        //! Ferme le canal sur le périphérique
        void Close();

        //! Commande.
        string SendCommand(string commandIndex, string parameter, string answerLength);

        //! Commande avec donnees.
        string SendData(string commandIndex, string parameter, string answerLength, string data);

        //! Réception de donnees.
        string[] ReceiveData(string commandIndex, string parameter, string expectedLength);

        //! Reset for a card
        void Init(int frequency);

        //! Get the relative card address.
        int GetRelativeAddress();

        //! Turn off the power of the cards
        void Off();

        //! Change the RMMC interface parameters.
        void ChangeParameters(int TypeParam, int Param);

        //! Choose the buswidth for data transaction.
        void SelectBusWidth(int BusWidth);
    }
}
