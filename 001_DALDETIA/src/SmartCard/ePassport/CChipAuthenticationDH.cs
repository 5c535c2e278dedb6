using System;
using System.Collections.Generic;
using Org.BouncyCastle.Math;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Chip Authentication with Diffie-Hellman (BSI TR-03110 v1.11 §4.1): the chip's domain
    /// parameters p, g and static public key come from EF.DG14; the terminal draws an ephemeral
    /// key pair, the shared secret is PK_chip ^ x mod p.
    /// </summary>
    public class CChipAuthenticationDH : CEACAuthentication
    {
        #region Fields
        private BigInteger m_p;
        private BigInteger m_g;
        private BigInteger m_chipPublicKey;
        private BigInteger m_ephemeralPrivateKey;
        private byte[] m_ephemeralPublicKey;
        #endregion

        /// <summary>Gets or sets the generator g.</summary>
        public byte[] G { get; set; }

        /// <summary>Gets or sets the chip's static public key.</summary>
        public byte[] PublicKey { get; set; }

        /// <summary>
        /// Converts p, g and the chip's public key into numbers.
        /// </summary>
        public override void TransformValuesInBigNumber()
        {
            m_p = ToBigInteger(P, "p");
            m_g = ToBigInteger(G, "g");
            m_chipPublicKey = ToBigInteger(PublicKey, "PublicKey");
            if (P_Size == 0)
            {
                P_Size = (m_p.BitLength + 7) / 8;
            }
        }

        /// <summary>
        /// Draws x in [1, p - 2] and computes the ephemeral public key g ^ x mod p.
        /// </summary>
        public override void GenerateEphemeralKey()
        {
            CheckParameters();
            m_ephemeralPrivateKey = RandomBelow(m_p.Subtract(BigInteger.One));
            m_ephemeralPublicKey = ToBytes(m_g.ModPow(m_ephemeralPrivateKey, m_p), P_Size);
        }

        /// <summary>
        /// Returns 91 L followed by the ephemeral public key.
        /// </summary>
        public override byte[] GetSetKatData()
        {
            CheckEphemeralKey();
            return BuildSetKatData(m_ephemeralPublicKey);
        }

        /// <summary>
        /// Returns PK_chip ^ x mod p on the size of p.
        /// </summary>
        public override byte[] GenerateSharedSecret()
        {
            CheckEphemeralKey();
            return ToBytes(m_chipPublicKey.ModPow(m_ephemeralPrivateKey, m_p), P_Size);
        }

        /// <summary>
        /// Gets the SHA-1 hash of the ephemeral public key (compression for DH).
        /// </summary>
        public override IEnumerable<byte> HashPCD_Ephemeral
        {
            get
            {
                CheckEphemeralKey();
                return CHash.HashDataSHA_1(m_ephemeralPublicKey);
            }
        }

        private void CheckParameters()
        {
            if (m_p == null)
            {
                throw new InvalidOperationException("TransformValuesInBigNumber must be called first");
            }
        }

        private void CheckEphemeralKey()
        {
            if (m_ephemeralPrivateKey == null)
            {
                throw new InvalidOperationException("GenerateEphemeralKey must be called first");
            }
        }
    }
}
