/*
 * Runs S11 measurements through CComTest, using generic cable compensation with amplitude and step
 * support. Starting a measurement records fmin and step, which later turn the downloaded curves
 * into frequency-stamped results.
 */
using System;
using MPModel.Enums;
using MPModel.Exceptions;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.Test.ResonanceFrequency
{
	public class S11Test : CResonanceFrequencyTest, IS11Test
	{
		private int _currentStartFrequency;

		public S11Test(CComTest comTest)
			: base(comTest, true, true, EClCableCompensationMethod.Generic)
		{
			_currentStartFrequency = 11000000;
			// Set through Step, which accepts it because step support is on; _step becomes 5000.
			Step = 5000;
		}

		public void S11StartMeasurement(int fmin, int fmax, int step, int power)
		{
			ComTest.S11StartMeasurement(fmin, fmax, step, power);
			_currentStartFrequency = fmin;
			Step = step;
			Amplitude = power;
		}

		public List<S11Result> GetCompleteS11Results()
		{
			var frequencyResult = ComTest.GetMeasureS11(ES11Type.DbResult);
			var rResult = ComTest.GetMeasureS11(ES11Type.ResistanceResult);
			var reactanceResult = ComTest.GetMeasureS11(ES11Type.ReactanceResult);

			// The dB, resistance and reactance curves must be equally long, otherwise CMPException
			// is thrown.
			if (frequencyResult.Count != rResult.Count || frequencyResult.Count != reactanceResult.Count)
				throw new CMPException(EErrorCode.CParameter,"S11Test","GetS11Results",(Exception) null,"Invalid values downloaded (curves count are not equal)");

			var result = new List<S11Result>();
			// Sample i's frequency is the recorded start plus i steps: with fmin 11000000 and step
			// 5000, sample 2 is 11010000.
			for (int i = 0; i < frequencyResult.Count; i++)
				result.Add(new S11Result
				{
					DbValue = frequencyResult[i],
					Frequency = _currentStartFrequency + (i * Step.Value),
					Impedance = new System.Numerics.Complex(rResult[i], reactanceResult[i])
				});

			return result;
		}

		/// <summary>
		/// Uses ids 34, 35 and 36 instead of the base defaults.
		/// </summary>
		public bool DoS11CableCompensation(EClCableCompensationStep step)
		{
			return DoResonanceFrequencyCableCompensation(step, 34, 35, 36);
		}
	}
}
