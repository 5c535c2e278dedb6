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
        /// <param name="nbAdditionalBlocks">Number of blocks read after the first one, as sent in the command.</param>
        public ExtendedReadMultipleBlockResponse(ushort firstBlockNumber, ushort nbAdditionalBlocks)
            : base((int)firstBlockNumber, nbAdditionalBlocks + 1)
        {
        }
    }
}
