using System;

namespace DALDETIA.Test.Impedance
{
    /// <summary>
    /// Equality compares Real and Imaginary with any IComplexNumber of the same T, not just this
    /// class.
    /// </summary>
    public class ComplexNumber<T> : IComplexNumber<T> where T : struct
    {
        /// <summary>
        /// Real part
        /// </summary>
        public T Real { get; set; }

        /// <summary>
        /// Imaginary part
        /// </summary>
        public T Imaginary { get; set; }

        /// <summary>
        /// Initialize a new instance of ComplexNumber
        /// </summary>
        public ComplexNumber()
        {
            Real = default(T);
            Imaginary = default(T);
        }

        /// <summary>
        /// Initialize a new instance of ComplexNumber
        /// </summary>
        public ComplexNumber(T real, T imaginary)
        {
            Real = real;
            Imaginary = imaginary;
        }

        /// <summary>
        /// Compare to the passed in IComplexNumber of given generic type.
        /// </summary>
        public override bool Equals(object obj)
        {
            IComplexNumber<T> complex = obj as IComplexNumber<T>;
            if (complex != null)
            {
                return Real.Equals(complex.Real) && Imaginary.Equals(complex.Imaginary);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Uses the reference hash, so two equal instances usually hash differently; do not use
            // them as dictionary keys or in sets.
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0} + {1} i", Real, Imaginary);
        }
    }
}
