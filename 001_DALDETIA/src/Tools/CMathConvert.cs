using System;

namespace DALDETIA.Tools
{
    /// <summary>
    /// Numeric conversions used when building commands.
    /// </summary>
    public static class CMathConvert
    {
        #region Public Static Methods

        /// <summary>
        /// Converts a decimal to an int, rounded to the nearest integer (halves to even).
        /// </summary>
        /// <exception cref="OverflowException">The value is outside the int range.</exception>
        public static int ToInt32(decimal value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Mathematical modulo: the result has the sign of the divisor, so MathMod(-1, 256) is 255
        /// where -1 % 256 is -1.
        /// </summary>
        /// <exception cref="DivideByZeroException">modulus is 0.</exception>
        public static int MathMod(int value, int modulus)
        {
            int result = value % modulus;
            if (result != 0 && (result < 0) != (modulus < 0))
            {
                result += modulus;
            }
            return result;
        }

        #endregion
    }
}
