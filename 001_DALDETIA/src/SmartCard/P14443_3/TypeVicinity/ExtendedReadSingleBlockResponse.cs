namespace DALDETIA.SmartCard.P14443_3.TypeVicinity
{
    /// <summary>
    /// Answer to EXTENDED READ SINGLE BLOCK (16-bit block number), laid out as READ SINGLE BLOCK.
    /// </summary>
    public class ExtendedReadSingleBlockResponse : ReadSingleBlockResponse
    {
        /// <summary>
        /// Builds the answer for the block read.
        /// </summary>
        /// <param name="blockNumber">Number of the block read.</param>
        public ExtendedReadSingleBlockResponse(ushort blockNumber)
            : base((int)blockNumber)
        {
        }
    }
}
