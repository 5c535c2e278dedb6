namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Flush flag.
    /// </summary>
    public enum ESwpFlushFlag
    {
        /// <summary>
        /// Each value is a separate bit, so RxTx equals Rx | Tx (1 | 2 = 3).
        /// </summary>
        Rx = 1, //  0x01 : flush RX buffer
        Tx = 1 << 1, //  0x02 : flush TX buffer
        RxTx = 1 | (1 << 1) //  0x03 : flush RX and TX buffers
    }
}
