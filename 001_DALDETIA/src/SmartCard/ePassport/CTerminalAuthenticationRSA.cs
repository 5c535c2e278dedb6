using System;
using Org.BouncyCastle.Math;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Terminal Authentication with RSA (BSI TR-03110 v1.11 §4.2, PKCS #1 v1.5 signature): the
    /// hash is wrapped in its DigestInfo, padded with 00 01 FF..FF 00 to the size of the modulus
    /// and raised to the private exponent.
    /// </summary>
    public class CTerminalAuthenticationRSA : CEACAuthentication
    {
        #region DigestInfo prefixes (PKCS #1 v2.2 §9.2)
        private static readonly byte[] SHA1_PREFIX = { 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x0E, 0x03, 0x02, 0x1A, 0x05, 0x00, 0x04, 0x14 };
        private static readonly byte[] SHA224_PREFIX = { 0x30, 0x2D, 0x30, 0x0D, 0x06, 0x09, 0x60, 0x86, 0x48, 0x01, 0x65, 0x03, 0x04, 0x02, 0x04, 0x05, 0x00, 0x04, 0x1C };
        private static readonly byte[] SHA256_PREFIX = { 0x30, 0x31, 0x30, 0x0D, 0x06, 0x09, 0x60, 0x86, 0x48, 0x01, 0x65, 0x03, 0x04, 0x02, 0x01, 0x05, 0x00, 0x04, 0x20 };
        #endregion

        private BigInteger m_n;
        private BigInteger m_d;

        /// <summary>Gets or sets the modulus n.</summary>
        public byte[] N { get; set; }

        /// <summary>Gets or sets the size of n in bytes, leading zero bytes aside.</summary>
        public int N_FieldSize { get; set; }

        /// <summary>Gets or sets the public exponent e.</summary>
        public byte[] E { get; set; }

        /// <summary>Gets or sets the private exponent d.</summary>
        public byte[] D { get; set; }

        /// <summary>Gets or sets the prime q.</summary>
        public byte[] Q { get; set; }

        /// <summary>Gets or sets d mod (p - 1).</summary>
        public byte[] Dmp1 { get; set; }

        /// <summary>Gets or sets d mod (q - 1).</summary>
        public byte[] Dmq1 { get; set; }

        /// <summary>Gets or sets q^-1 mod p.</summary>
        public byte[] Iqmp { get; set; }

        /// <summary>
        /// Converts n and d into numbers.
        /// </summary>
        public override void TransformValuesInBigNumber()
        {
            m_n = ToBigInteger(N, "n");
            m_d = ToBigInteger(D, "d");
            if (N_FieldSize == 0)
            {
                N_FieldSize = (m_n.BitLength + 7) / 8;
            }
        }

        /// <summary>
        /// Signs the hash (SHA-1, SHA-224 or SHA-256, told by its length) with RSASSA-PKCS1-v1_5.
        /// </summary>
        /// <param name="hash">Hash of the data to sign.</param>
        public override byte[] GetSignature(byte[] hash)
        {
            if (m_n == null)
            {
                throw new InvalidOperationException("TransformValuesInBigNumber must be called first");
            }

            byte[] prefix;
            switch (hash.Length)
            {
                case 20: prefix = SHA1_PREFIX; break;
                case 28: prefix = SHA224_PREFIX; break;
                case 32: prefix = SHA256_PREFIX; break;
                default: throw new ArgumentException("Unknown hash of " + hash.Length + " bytes", "hash");
            }

            int size = N_FieldSize;
            int digestInfoLength = prefix.Length + hash.Length;
            if (size < digestInfoLength + 11)
            {
                throw new ArgumentException("The RSA modulus is too short for the hash", "hash");
            }

            // EM = 00 01 FF..FF 00 DigestInfo
            byte[] em = new byte[size];
            em[1] = 0x01;
            for (int i = 2; i < size - digestInfoLength - 1; i++)
            {
                em[i] = 0xFF;
            }
            Array.Copy(prefix, 0, em, size - digestInfoLength, prefix.Length);
            Array.Copy(hash, 0, em, size - hash.Length, hash.Length);

            return ToBytes(new BigInteger(1, em).ModPow(m_d, m_n), size);
        }
    }
}
