/*
 * One S11 sample: frequency, dB value and complex impedance.
 */
using System.Numerics;

namespace DALDETIA.Test.ResonanceFrequency
{
	public class S11Result
	{
		public int Frequency { get; set; }

		public double DbValue { get; set; }

		public Complex Impedance { get; set; }
	}
}
