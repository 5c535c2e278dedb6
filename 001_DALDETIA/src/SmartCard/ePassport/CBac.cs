using System;
using System.Security.Cryptography;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Keys and cryptography of Basic Access Control (ICAO 9303 part 11 §4.3, §9.8): two-key
    /// triple DES in CBC mode with a zero IV for encryption, ISO 9797-1 MAC algorithm 3 for the
    /// MAC. The access keys (Kenc, Kmac) come from the MRZ, the session keys (KSenc, KSmac) from
    /// the mutual authentication.
    /// </summary>
    public class CBac : IProtectionProtocol
    {
        #region Constants
        /// <summary>Size of a DES block and of a DES key.</summary>
        protected const int BLOCK_SIZE = 8;
        #endregion

        #region Fields
        private readonly byte[] m_kencA = new byte[BLOCK_SIZE];
        private readonly byte[] m_kencB = new byte[BLOCK_SIZE];
        private readonly byte[] m_kmacA = new byte[BLOCK_SIZE];
        private readonly byte[] m_kmacB = new byte[BLOCK_SIZE];
        private readonly byte[] m_ksencA = new byte[BLOCK_SIZE];
        private readonly byte[] m_ksencB = new byte[BLOCK_SIZE];
        private readonly byte[] m_ksmacA = new byte[BLOCK_SIZE];
        private readonly byte[] m_ksmacB = new byte[BLOCK_SIZE];
        #endregion

        #region Keys
        /// <summary>Gets the first half of the access encryption key; filled in place.</summary>
        public byte[] Kenc_a { get { return m_kencA; } }
        /// <summary>Gets the second half of the access encryption key; filled in place.</summary>
        public byte[] Kenc_b { get { return m_kencB; } }
        /// <summary>Gets the first half of the access MAC key; filled in place.</summary>
        public byte[] Kmac_a { get { return m_kmacA; } }
        /// <summary>Gets the second half of the access MAC key; filled in place.</summary>
        public byte[] Kmac_b { get { return m_kmacB; } }
        /// <summary>Gets the first half of the session encryption key; filled in place.</summary>
        public byte[] KSenc_a { get { return m_ksencA; } }
        /// <summary>Gets the second half of the session encryption key; filled in place.</summary>
        public byte[] KSenc_b { get { return m_ksencB; } }
        /// <summary>Gets the first half of the session MAC key; filled in place.</summary>
        public byte[] KSmac_a { get { return m_ksmacA; } }
        /// <summary>Gets the second half of the session MAC key; filled in place.</summary>
        public byte[] KSmac_b { get { return m_ksmacB; } }
        #endregion

        #region IProtectionProtocol
        /// <summary>
        /// Gets or sets the Send Sequence Counter (8 bytes); null until the session keys are set.
        /// </summary>
        public byte[] SSC { get; set; }

        /// <summary>
        /// Gets KSenc (16 bytes) followed by KSmac (16 bytes); null while SSC is not set.
        /// </summary>
        public byte[] SessionKeys
        {
            get
            {
                if (SSC == null)
                {
                    return null;
                }
                return Concat(Concat(m_ksencA, m_ksencB), Concat(m_ksmacA, m_ksmacB));
            }
        }

        /// <summary>
        /// Enciphers data with triple DES (CBC, zero IV, no padding).
        /// </summary>
        public byte[] EncryptData(byte[] data, bool sessionKeys)
        {
            return TripleDes(data, sessionKeys ? Concat(m_ksencA, m_ksencB) : Concat(m_kencA, m_kencB), true);
        }

        /// <summary>
        /// Deciphers data with triple DES (CBC, zero IV, no padding).
        /// </summary>
        public byte[] DecryptData(byte[] data, bool sessionKeys)
        {
            return TripleDes(data, sessionKeys ? Concat(m_ksencA, m_ksencB) : Concat(m_kencA, m_kencB), false);
        }

        /// <summary>
        /// Computes the retail MAC (ISO 9797-1 MAC algorithm 3 with DES): DES-CBC with key a over
        /// all blocks, then the last result deciphered with key b and enciphered with key a.
        /// </summary>
        public byte[] CalculateMAC(byte[] data, bool sessionKeys)
        {
            if (data == null || data.Length == 0 || data.Length % BLOCK_SIZE != 0)
            {
                throw new ArgumentException("The MAC is computed on padded data (a multiple of 8 bytes)", "data");
            }
            byte[] keyA = sessionKeys ? m_ksmacA : m_kmacA;
            byte[] keyB = sessionKeys ? m_ksmacB : m_kmacB;

            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.None;
                byte[] block = new byte[BLOCK_SIZE];
                using (ICryptoTransform encryptA = des.CreateEncryptor(keyA, null))
                {
                    for (int offset = 0; offset < data.Length; offset += BLOCK_SIZE)
                    {
                        for (int i = 0; i < BLOCK_SIZE; i++)
                        {
                            block[i] ^= data[offset + i];
                        }
                        block = encryptA.TransformFinalBlock(block, 0, BLOCK_SIZE);
                    }
                    using (ICryptoTransform decryptB = des.CreateDecryptor(keyB, null))
                    {
                        block = decryptB.TransformFinalBlock(block, 0, BLOCK_SIZE);
                    }
                    return encryptA.TransformFinalBlock(block, 0, BLOCK_SIZE);
                }
            }
        }

        /// <summary>
        /// Adds the padding (80 then 00 up to a multiple of 8 bytes) to the first length bytes of
        /// data, or, when encrypt is false, removes it.
        /// </summary>
        public byte[] AddPadding(byte[] data, int length, bool encrypt)
        {
            if (encrypt)
            {
                byte[] padded = new byte[(length / BLOCK_SIZE + 1) * BLOCK_SIZE];
                Array.Copy(data, padded, length);
                padded[length] = 0x80;
                return padded;
            }

            int end = length - 1;
            while (end >= 0 && data[end] == 0x00)
            {
                end--;
            }
            if (end < 0 || data[end] != 0x80)
            {
                throw new CryptographicException("The deciphered data does not end with the padding 80 00..00");
            }
            byte[] unpadded = new byte[end];
            Array.Copy(data, unpadded, end);
            return unpadded;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Sets the session keys from a key seed (ICAO 9303 part 11 §9.7.1): KSenc is the first 16
        /// bytes of SHA-1(seed || 00000001), KSmac of SHA-1(seed || 00000002), parity adjusted.
        /// </summary>
        /// <param name="seed">Key seed.</param>
        protected void DeriveSessionKeys(byte[] seed)
        {
            byte[] enc = DeriveKey(seed, 1);
            byte[] mac = DeriveKey(seed, 2);
            Array.Copy(enc, 0, m_ksencA, 0, BLOCK_SIZE);
            Array.Copy(enc, BLOCK_SIZE, m_ksencB, 0, BLOCK_SIZE);
            Array.Copy(mac, 0, m_ksmacA, 0, BLOCK_SIZE);
            Array.Copy(mac, BLOCK_SIZE, m_ksmacB, 0, BLOCK_SIZE);
        }

        /// <summary>
        /// Returns the first 16 bytes of SHA-1(seed || counter), parity adjusted.
        /// </summary>
        private static byte[] DeriveKey(byte[] seed, byte counter)
        {
            byte[] input = Concat(seed, new byte[] { 0x00, 0x00, 0x00, counter });
            byte[] key = new byte[2 * BLOCK_SIZE];
            Array.Copy(CHash.HashDataSHA_1(input), key, key.Length);
            CAbstractProtectionProtocol.AdjustParity(key);
            return key;
        }

        /// <summary>
        /// Runs two-key triple DES in CBC mode with a zero IV.
        /// </summary>
        private static byte[] TripleDes(byte[] data, byte[] key, bool encrypt)
        {
            using (TripleDES tdes = TripleDES.Create())
            {
                tdes.Mode = CipherMode.CBC;
                tdes.Padding = PaddingMode.None;
                byte[] iv = new byte[BLOCK_SIZE];
                using (ICryptoTransform transform = encrypt ? tdes.CreateEncryptor(key, iv) : tdes.CreateDecryptor(key, iv))
                {
                    return transform.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }

        /// <summary>
        /// Returns a followed by b.
        /// </summary>
        protected static byte[] Concat(byte[] a, byte[] b)
        {
            byte[] result = new byte[a.Length + b.Length];
            Array.Copy(a, result, a.Length);
            Array.Copy(b, 0, result, a.Length, b.Length);
            return result;
        }
        #endregion
    }
}
