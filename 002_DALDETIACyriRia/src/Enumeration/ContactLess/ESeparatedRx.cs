namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public enum ESeparatedRx
    {
        /// <summary>
        /// Numbering starts at 1, so zero names no connector.
        /// </summary>
        Tx_Rx = 1, //TX/Rx SMA connector
        Analog_IN = 2 //Analog_In SMA connector
    }
}
