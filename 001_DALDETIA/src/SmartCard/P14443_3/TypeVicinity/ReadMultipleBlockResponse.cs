using System;

namespace DALDETIA.SmartCard.P14443_3.TypeVicinity
{
    /// <summary>
    /// Answer to READ MULTIPLE BLOCKS (ISO 15693-3): flags, then for each block its
    /// security status (when the option flag was set) and its data. Blocks holds the part of
    /// each block.
    /// </summary>
    public class ReadMultipleBlockResponse : CVicinityResponse
    {
        /// <summary>
        /// Builds the answer for the blocks read.
        /// </summary>
        /// <param name="firstBlockNumber">Number of the first block read.</param>
        /// <param name="nbBlocks">Number of blocks read.</param>
        public ReadMultipleBlockResponse(byte firstBlockNumber, int nbBlocks)
            : this((int)firstBlockNumber, nbBlocks)
        {
        }

        /// <summary>
        /// Builds the answer for the blocks read.
        /// </summary>
        /// <param name="firstBlockNumber">Number of the first block read.</param>
        /// <param name="nbBlocks">Number of blocks read.</param>
        protected ReadMultipleBlockResponse(int firstBlockNumber, int nbBlocks)
        {
            FirstBlockNumber = firstBlockNumber;
            NbBlocks = nbBlocks;
            Blocks = new byte[0][];
        }

        /// <summary>Gets the number of the first block read.</summary>
        public int FirstBlockNumber { get; private set; }

        /// <summary>Gets the number of blocks read.</summary>
        public int NbBlocks { get; private set; }

        /// <summary>Gets the part of each block, in block order.</summary>
        public byte[][] Blocks { get; private set; }

        /// <summary>
        /// Splits the parameters into NbBlocks parts of equal size.
        /// </summary>
        protected override void DecodeParameters(byte[] parameters)
        {
            if (NbBlocks <= 0 || parameters.Length % NbBlocks != 0)
            {
                throw new FormatException("The answer (" + parameters.Length + " bytes) does not hold " + NbBlocks + " blocks of equal size");
            }

            int size = parameters.Length / NbBlocks;
            byte[][] blocks = new byte[NbBlocks][];
            for (int i = 0; i < NbBlocks; i++)
            {
                blocks[i] = new byte[size];
                Array.Copy(parameters, i * size, blocks[i], 0, size);
            }
            Blocks = blocks;
        }
    }
}
