using System;

namespace DALDETIA.SmartCard.FeliCa
{
    /// <summary>
    /// Answer to Read Without Encryption: IDm, Status Flag 1, Status Flag 2 and, on success, the
    /// number of blocks and the block data (16 bytes per block).
    /// </summary>
    public class FeliCaReadResponse : CFeliCaResponse
    {
        /// <summary>Size of a FeliCa block.</summary>
        private const int BLOCK_LENGTH = 16;

        /// <summary>
        /// Decodes the answer of the card.
        /// </summary>
        /// <param name="answer">Arguments of the coupler's reply: the answer bytes in hexadecimal.</param>
        public FeliCaReadResponse(string[] answer)
            : base(answer)
        {
            Blocks = new byte[0][];
            if (StatusFlag1 != 0 || Parameters.Length == 0)
            {
                return;
            }

            int nbBlocks = Parameters[0];
            if (Parameters.Length < 1 + nbBlocks * BLOCK_LENGTH)
            {
                throw new FormatException("The answer announces " + nbBlocks + " blocks but holds " + (Parameters.Length - 1) + " bytes of data");
            }

            byte[][] blocks = new byte[nbBlocks][];
            for (int i = 0; i < nbBlocks; i++)
            {
                blocks[i] = new byte[BLOCK_LENGTH];
                Array.Copy(Parameters, 1 + i * BLOCK_LENGTH, blocks[i], 0, BLOCK_LENGTH);
            }
            Blocks = blocks;
        }

        /// <summary>Gets the data of the blocks read, in the order of the block list.</summary>
        public byte[][] Blocks { get; private set; }
    }
}
