namespace DALDETIA.SmartCard.P14443_3.TypeVicinity
{
    /// <summary>
    /// Answer to EXTENDED READ MULTIPLE BLOCKS (16-bit block numbers), laid out as READ MULTIPLE
    /// BLOCKS.
    /// </summary>
    public class ExtendedReadMultipleBlockResponse : ReadMultipleBlockResponse
    {
        /// <summary>
        /// Builds the answer for the blocks read.
        /// </summary>
        /// <param name="firstBlockNumber">Number of the first block read.</param>
        /// <param name="nbBlocks">Number of blocks read.</param>
        public ExtendedReadMultipleBlockResponse(ushort firstBlockNumber, int nbBlocks)
            : base((int)firstBlockNumber, nbBlocks)
        {
        }
    }
}
