namespace DALDETIA.SmartCard.P14443_3.TypeVicinity
{
    /// <summary>
    /// Answer to READ SINGLE BLOCK (ISO 15693-3): flags, the block security status when
    /// the option flag was set, then the block data; Data holds both.
    /// </summary>
    public class ReadSingleBlockResponse : CVicinityResponse
    {
        /// <summary>
        /// Builds the answer for the block read.
        /// </summary>
        /// <param name="blockNumber">Number of the block read.</param>
        public ReadSingleBlockResponse(byte blockNumber)
            : this((int)blockNumber)
        {
        }

        /// <summary>
        /// Builds the answer for the block read.
        /// </summary>
        /// <param name="blockNumber">Number of the block read.</param>
        protected ReadSingleBlockResponse(int blockNumber)
        {
            BlockNumber = blockNumber;
        }

        /// <summary>Gets the number of the block read.</summary>
        public int BlockNumber { get; private set; }
    }
}
