namespace DALDETIA.SmartCard.FeliCa
{
    /// <summary>
    /// Answer to Write Without Encryption: IDm, Status Flag 1 and Status Flag 2.
    /// </summary>
    public class FeliCaWriteResponse : CFeliCaResponse
    {
        /// <summary>
        /// Decodes the answer of the card.
        /// </summary>
        /// <param name="answer">Arguments of the coupler's reply: the answer bytes in hexadecimal.</param>
        public FeliCaWriteResponse(string[] answer)
            : base(answer)
        {
        }
    }
}
