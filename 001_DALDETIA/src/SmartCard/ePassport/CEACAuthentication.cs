using System;
using System.Collections.Generic;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Parameters and computations of an EAC authentication (BSI TR-03110 v1.11): Chip
    /// Authentication (DH, ECDH) on the chip's domain parameters, or Terminal Authentication
    /// (RSA, ECDSA) with the terminal's private key. The parameters are set as big-endian bytes,
    /// then turned into numbers by TransformValuesInBigNumber before any computation.
    /// </summary>
    public abstract class CEACAuthentication
    {
        /// <summary>Random source of the ephemeral keys and signatures.</summary>
        protected static readonly SecureRandom Random = new SecureRandom();

        /// <summary>Gets or sets the prime p (DH modulus, curve field, or RSA prime p).</summary>
        public byte[] P { get; set; }

        /// <summary>Gets or sets the size of p in bytes, leading zero bytes aside.</summary>
        public int P_Size { get; set; }

        /// <summary>
        /// Converts the parameters set as bytes into numbers.
        /// </summary>
        public abstract void TransformValuesInBigNumber();

        /// <summary>
        /// Chip Authentication: generates the terminal's ephemeral key pair.
        /// </summary>
        public virtual void GenerateEphemeralKey()
        {
            throw new NotSupportedException(GetType().Name + " is not a Chip Authentication");
        }

        /// <summary>
        /// Chip Authentication: returns the data of MSE:Set KAT, the ephemeral public key in
        /// DO'91'.
        /// </summary>
        public virtual byte[] GetSetKatData()
        {
            throw new NotSupportedException(GetType().Name + " is not a Chip Authentication");
        }

        /// <summary>
        /// Chip Authentication: returns the shared secret of the ephemeral private key and the
        /// chip's static public key.
        /// </summary>
        public virtual byte[] GenerateSharedSecret()
        {
            throw new NotSupportedException(GetType().Name + " is not a Chip Authentication");
        }

        /// <summary>
        /// Chip Authentication: gets the compressed ephemeral public key signed in Terminal
        /// Authentication.
        /// </summary>
        public virtual IEnumerable<byte> HashPCD_Ephemeral
        {
            get { throw new NotSupportedException(GetType().Name + " is not a Chip Authentication"); }
        }

        /// <summary>
        /// Terminal Authentication: signs a hash with the terminal's private key.
        /// </summary>
        /// <param name="hash">Hash of the data to sign.</param>
        public virtual byte[] GetSignature(byte[] hash)
        {
            throw new NotSupportedException(GetType().Name + " is not a Terminal Authentication");
        }

        #region Helpers
        /// <summary>
        /// Reads big-endian unsigned bytes as a number.
        /// </summary>
        protected static BigInteger ToBigInteger(byte[] value, string name)
        {
            if (value == null)
            {
                throw new InvalidOperationException("Parameter " + name + " is not set");
            }
            return new BigInteger(1, value);
        }

        /// <summary>
        /// Writes a number as big-endian unsigned bytes on exactly size bytes.
        /// </summary>
        protected static byte[] ToBytes(BigInteger value, int size)
        {
            byte[] bytes = value.ToByteArrayUnsigned();
            if (bytes.Length >= size)
            {
                return bytes;
            }
            byte[] result = new byte[size];
            Array.Copy(bytes, 0, result, size - bytes.Length, bytes.Length);
            return result;
        }

        /// <summary>
        /// Returns a random number in [1, max - 1].
        /// </summary>
        protected static BigInteger RandomBelow(BigInteger max)
        {
            BigInteger value;
            do
            {
                value = new BigInteger(max.BitLength, Random);
            }
            while (value.SignValue <= 0 || value.CompareTo(max) >= 0);
            return value;
        }

        /// <summary>
        /// Returns the data of MSE:Set KAT: 91 L ephemeral public key.
        /// </summary>
        protected static byte[] BuildSetKatData(byte[] publicKey)
        {
            byte[] length = CEPassportSecureMessaging.EncodeLength(publicKey.Length);
            byte[] data = new byte[1 + length.Length + publicKey.Length];
            data[0] = 0x91;
            Array.Copy(length, 0, data, 1, length.Length);
            Array.Copy(publicKey, 0, data, 1 + length.Length, publicKey.Length);
            return data;
        }
        #endregion
    }
}
