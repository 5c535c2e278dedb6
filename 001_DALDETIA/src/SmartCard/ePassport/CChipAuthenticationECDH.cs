using System;
using System.Collections.Generic;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Chip Authentication with elliptic curve Diffie-Hellman (BSI TR-03110 v1.11 §4.1, TR-03111
    /// ECKA): the terminal draws an ephemeral key d; the shared secret is the x coordinate of
    /// f·d·PK_chip.
    /// </summary>
    public class CChipAuthenticationECDH : CEACAuthenticationEC
    {
        #region Fields
        private ECPoint m_chipPublicKey;
        private BigInteger m_ephemeralPrivateKey;
        private ECPoint m_ephemeralPublicKey;
        #endregion

        /// <summary>Gets or sets the x coordinate of the chip's static public key.</summary>
        public byte[] PublicKey_X { get; set; }

        /// <summary>Gets or sets the y coordinate of the chip's static public key.</summary>
        public byte[] PublicKey_Y { get; set; }

        /// <summary>
        /// Builds the curve and the chip's public key point.
        /// </summary>
        public override void TransformValuesInBigNumber()
        {
            base.TransformValuesInBigNumber();
            m_chipPublicKey = CreatePoint(PublicKey_X, PublicKey_Y, "PublicKey");
        }

        /// <summary>
        /// Draws d in [1, n - 1] and computes the ephemeral public key d·G.
        /// </summary>
        public override void GenerateEphemeralKey()
        {
            if (BasePoint == null)
            {
                throw new InvalidOperationException("TransformValuesInBigNumber must be called first");
            }
            m_ephemeralPrivateKey = RandomBelow(Order);
            m_ephemeralPublicKey = BasePoint.Multiply(m_ephemeralPrivateKey).Normalize();
        }

        /// <summary>
        /// Returns 91 L 04 X Y, the uncompressed ephemeral public key.
        /// </summary>
        public override byte[] GetSetKatData()
        {
            CheckEphemeralKey();
            byte[] x = ToBytes(m_ephemeralPublicKey.AffineXCoord.ToBigInteger(), P_Size);
            byte[] y = ToBytes(m_ephemeralPublicKey.AffineYCoord.ToBigInteger(), P_Size);
            byte[] point = new byte[1 + x.Length + y.Length];
            point[0] = 0x04;
            Array.Copy(x, 0, point, 1, x.Length);
            Array.Copy(y, 0, point, 1 + x.Length, y.Length);
            return BuildSetKatData(point);
        }

        /// <summary>
        /// Returns the x coordinate of f·d·PK_chip on the size of p.
        /// </summary>
        public override byte[] GenerateSharedSecret()
        {
            CheckEphemeralKey();
            ECPoint shared = m_chipPublicKey.Multiply(Cofactor.Multiply(m_ephemeralPrivateKey)).Normalize();
            if (shared.IsInfinity)
            {
                throw new InvalidOperationException("The shared point is the point at infinity");
            }
            return ToBytes(shared.AffineXCoord.ToBigInteger(), P_Size);
        }

        /// <summary>
        /// Gets the x coordinate of the ephemeral public key (compression for ECDH).
        /// </summary>
        public override IEnumerable<byte> HashPCD_Ephemeral
        {
            get
            {
                CheckEphemeralKey();
                return ToBytes(m_ephemeralPublicKey.AffineXCoord.ToBigInteger(), P_Size);
            }
        }

        private void CheckEphemeralKey()
        {
            if (m_ephemeralPublicKey == null)
            {
                throw new InvalidOperationException("GenerateEphemeralKey must be called first");
            }
        }
    }
}
