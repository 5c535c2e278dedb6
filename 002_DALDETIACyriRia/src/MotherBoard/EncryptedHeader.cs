/*
 * Lays out the 36-byte header of an encrypted data block as nine read-only 32-bit fields in
 * sequential order.
 */
using System.Runtime.InteropServices;

namespace DALDETIA.CyriRia.MotherBoard
{
    /// <summary>
    /// Header found at the start of an encrypted data block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, Size = 36)]
    internal struct EncryptedHeader
    {
        /// <summary>
        /// With Pack 4, each field sits at four times its index, for example ExbFileSize at byte
        /// offset 20.
        /// </summary>
        internal readonly uint HeaderMark;
        internal readonly uint HeaderVersion;
        internal readonly uint EncryptionType;
        internal readonly uint AdditionalMPData;
        internal readonly uint ExbSizeInMemory;
        internal readonly uint ExbFileSize;
        internal readonly uint Rfu1;
        internal readonly uint Rfu2;
        internal readonly uint Rfu3;
    }
}
