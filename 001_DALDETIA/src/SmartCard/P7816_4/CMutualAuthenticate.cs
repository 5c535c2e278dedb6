namespace DALDETIA.SmartCard.P7816_4
{
    /// <summary>
    /// MUTUAL AUTHENTICATE command (ISO 7816-4): 00 82 00 00 with the authentication data, ne
    /// bytes expected in return.
    /// </summary>
    public class CMutualAuthenticate : CCApdu
    {
        /// <summary>
        /// Builds a MUTUAL AUTHENTICATE command.
        /// </summary>
        /// <param name="data">Authentication data of the terminal.</param>
        /// <param name="ne">Expected length of the card's authentication data.</param>
        public CMutualAuthenticate(byte[] data, int ne)
            : base(0x00, 0x82, 0x00, 0x00, data, ne)
        {
        }
    }
}
