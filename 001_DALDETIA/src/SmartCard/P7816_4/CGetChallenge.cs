namespace DALDETIA.SmartCard.P7816_4
{
    /// <summary>
    /// GET CHALLENGE command (ISO 7816-4): 00 84 00 00, no command data, Ne bytes of challenge
    /// expected.
    /// </summary>
    public class CGetChallenge : CCApdu
    {
        /// <summary>
        /// Builds a GET CHALLENGE command asking for an 8-byte challenge.
        /// </summary>
        public CGetChallenge()
            : base(0x00, 0x84, 0x00, 0x00, null, 8)
        {
        }
    }
}
