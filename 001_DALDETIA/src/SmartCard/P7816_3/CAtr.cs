namespace DALDETIA.SmartCard.P7816_3
{
    /// <summary>
    /// Answer To Reset of a card (ISO 7816-3 §8), kept as received.
    /// </summary>
    public class CAtr : CFrame
    {
        /// <summary>
        /// Builds the ATR from the bytes received after the reset.
        /// </summary>
        /// <param name="atr">ATR bytes (TS, T0, interface and historical bytes, TCK); null gives an empty ATR.</param>
        public CAtr(byte[] atr)
        {
            if (atr != null)
            {
                WriteData(0, atr, atr.Length);
            }
        }
    }
}
