using System;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Terminal Authentication with ECDSA (BSI TR-03110 v1.11 §4.2, TR-03111): the hash is signed
    /// with the terminal's private key SK; the signature is r followed by s, each on the size of n.
    /// </summary>
    public class CTerminalAuthenticationECDSA : CEACAuthenticationEC
    {
        private ECPrivateKeyParameters m_privateKey;

        /// <summary>Gets or sets the terminal's private key.</summary>
        public byte[] SK { get; set; }

        /// <summary>Gets or sets the x coordinate of the terminal's public key (from its certificate).</summary>
        public byte[] PrivateKey_X { get; set; }

        /// <summary>Gets or sets the y coordinate of the terminal's public key (from its certificate).</summary>
        public byte[] PrivateKey_Y { get; set; }

        /// <summary>
        /// Builds the curve and the private key.
        /// </summary>
        public override void TransformValuesInBigNumber()
        {
            base.TransformValuesInBigNumber();
            ECDomainParameters domain = new ECDomainParameters(Curve, BasePoint, Order, Cofactor);
            m_privateKey = new ECPrivateKeyParameters(ToBigInteger(SK, "SK"), domain);
        }

        /// <summary>
        /// Signs the hash with ECDSA and returns r || s.
        /// </summary>
        /// <param name="hash">Hash of the data to sign.</param>
        public override byte[] GetSignature(byte[] hash)
        {
            if (m_privateKey == null)
            {
                throw new InvalidOperationException("TransformValuesInBigNumber must be called first");
            }

            ECDsaSigner signer = new ECDsaSigner();
            signer.Init(true, new ParametersWithRandom(m_privateKey, Random));
            BigInteger[] rs = signer.GenerateSignature(hash);

            int size = (Order.BitLength + 7) / 8;
            byte[] signature = new byte[2 * size];
            Array.Copy(ToBytes(rs[0], size), 0, signature, 0, size);
            Array.Copy(ToBytes(rs[1], size), 0, signature, size, size);
            return signature;
        }
    }
}
