using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Digests;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Hash functions of the passport protocols.
    /// </summary>
    public static class CHash
    {
        /// <summary>Returns the SHA-1 hash (20 bytes) of data.</summary>
        public static byte[] HashDataSHA_1(byte[] data)
        {
            using (SHA1 sha = SHA1.Create())
            {
                return sha.ComputeHash(data);
            }
        }

        /// <summary>Returns the SHA-224 hash (28 bytes) of data.</summary>
        public static byte[] HashDataSHA_224(byte[] data)
        {
            Sha224Digest digest = new Sha224Digest();
            digest.BlockUpdate(data, 0, data.Length);
            byte[] hash = new byte[digest.GetDigestSize()];
            digest.DoFinal(hash, 0);
            return hash;
        }

        /// <summary>Returns the SHA-256 hash (32 bytes) of data.</summary>
        public static byte[] HashDataSHA_256(byte[] data)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(data);
            }
        }
    }
}
