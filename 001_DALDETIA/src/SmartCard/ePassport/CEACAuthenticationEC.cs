using System;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Elliptic curve domain parameters over a prime field (BSI TR-03111): y² = x³ + a·x + b mod
    /// p, base point G of order n, cofactor f.
    /// </summary>
    public abstract class CEACAuthenticationEC : CEACAuthentication
    {
        /// <summary>Gets or sets the curve coefficient a.</summary>
        public byte[] A { get; set; }

        /// <summary>Gets or sets the curve coefficient b.</summary>
        public byte[] B { get; set; }

        /// <summary>Gets or sets the cofactor f.</summary>
        public byte[] F { get; set; }

        /// <summary>Gets or sets the x coordinate of the base point G.</summary>
        public byte[] G_X { get; set; }

        /// <summary>Gets or sets the y coordinate of the base point G.</summary>
        public byte[] G_Y { get; set; }

        /// <summary>Gets or sets the order n of the base point.</summary>
        public byte[] N { get; set; }

        /// <summary>Gets the curve built by TransformValuesInBigNumber.</summary>
        protected ECCurve Curve { get; private set; }

        /// <summary>Gets the base point G.</summary>
        protected ECPoint BasePoint { get; private set; }

        /// <summary>Gets the order n.</summary>
        protected BigInteger Order { get; private set; }

        /// <summary>Gets the cofactor f.</summary>
        protected BigInteger Cofactor { get; private set; }

        /// <summary>
        /// Builds the curve and its base point from the parameters.
        /// </summary>
        public override void TransformValuesInBigNumber()
        {
            BigInteger p = ToBigInteger(P, "p");
            Order = ToBigInteger(N, "n");
            Cofactor = F == null ? BigInteger.One : ToBigInteger(F, "f");
            Curve = new FpCurve(p, ToBigInteger(A, "a"), ToBigInteger(B, "b"), Order, Cofactor);
            BasePoint = CreatePoint(G_X, G_Y, "G");
            if (P_Size == 0)
            {
                P_Size = (p.BitLength + 7) / 8;
            }
        }

        /// <summary>
        /// Builds a point of the curve and checks that it lies on it.
        /// </summary>
        protected ECPoint CreatePoint(byte[] x, byte[] y, string name)
        {
            if (Curve == null)
            {
                throw new InvalidOperationException("TransformValuesInBigNumber must be called first");
            }
            ECPoint point = Curve.CreatePoint(ToBigInteger(x, name + ".x"), ToBigInteger(y, name + ".y"));
            if (!point.IsValid())
            {
                throw new ArgumentException("Point " + name + " is not on the curve");
            }
            return point;
        }
    }
}
