/*
 * Checks that ComplexNumber<double> equality compares both the real and the imaginary part, and
 * that comparing with a string of similar text gives false instead of throwing.
 */
using DALDETIA.Test.Impedance;
using Xunit;

namespace DALDETIA.Tests
{
    public class ComplexNumberTests
    {
        [Fact]
        public void EqualsComparesRealAndImaginaryParts()
        {
            Assert.Equal(new ComplexNumber<double>(1.5, -2), new ComplexNumber<double>(1.5, -2));
            Assert.NotEqual(new ComplexNumber<double>(1.5, -2), new ComplexNumber<double>(1.5, 2));
            Assert.False(new ComplexNumber<double>(1.5, -2).Equals("1.5 + -2 i"));
        }
    }
}
