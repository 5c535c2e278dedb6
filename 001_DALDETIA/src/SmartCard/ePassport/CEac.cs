using System;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Keys of Extended Access Control (BSI TR-03110 v1.11 / ICAO 9303): after Chip Authentication
    /// the secure messaging goes on with triple DES keys derived from the shared secret, the Send
    /// Sequence Counter starting again at zero.
    /// </summary>
    public class CEac : CBac
    {
        /// <summary>
        /// Replaces the session keys of the first access by keys derived from the shared secret
        /// of Chip Authentication: KSenc = KDF(K, 1), KSmac = KDF(K, 2), SSC = 0.
        /// </summary>
        /// <param name="firstAccessSessionKeys">Session keys of the first access (BAC); Chip
        /// Authentication runs under them, so they must be established.</param>
        /// <param name="sharedSecret">Shared secret K of Chip Authentication.</param>
        public void EacComputeSessionKeys(byte[] firstAccessSessionKeys, byte[] sharedSecret)
        {
            if (firstAccessSessionKeys == null)
            {
                throw new InvalidOperationException("The first access (BAC) must be performed before Chip Authentication");
            }
            if (sharedSecret == null || sharedSecret.Length == 0)
            {
                throw new ArgumentException("The shared secret is empty", "sharedSecret");
            }

            DeriveSessionKeys(sharedSecret);
            SSC = new byte[BLOCK_SIZE];
        }

        /// <summary>
        /// Tells whether two big-endian unsigned numbers are equal, leading zero bytes aside.
        /// </summary>
        /// <param name="first">First number.</param>
        /// <param name="second">Second number.</param>
        /// <returns>false when one of them is null.</returns>
        public bool CompareBigNumber(byte[] first, byte[] second)
        {
            if (first == null || second == null)
            {
                return false;
            }

            int i = 0;
            int j = 0;
            while (i < first.Length && first[i] == 0x00)
            {
                i++;
            }
            while (j < second.Length && second[j] == 0x00)
            {
                j++;
            }
            if (first.Length - i != second.Length - j)
            {
                return false;
            }
            for (; i < first.Length; i++, j++)
            {
                if (first[i] != second[j])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
