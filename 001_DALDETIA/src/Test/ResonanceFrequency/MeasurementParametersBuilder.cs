/*
 * Maps each supported EFrequencyRange to its MeasurementParameters; any other value throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Linq;

namespace DALDETIA.Test.ResonanceFrequency
{
  internal static class MeasurementParametersBuilder
  {
	public static MeasurementParameters Build(EFrequencyRange range)
	{
	  switch (range)
	  {
		case EFrequencyRange.Range11000To24000:
		  return new MeasurementParameters(11000, 24000, true);

		case EFrequencyRange.Range11000To24000Steps:
		  // Enumerable.Range(-16, 27) yields -16 through 10 dBm, with defaults of 0 dBm and a 50
		  // kHz step.
		  return new MeasurementParameters(11000, 24000, true)
		  {
			AvailableStepkHzList = new double[] { 5, 10, 20, 50 }.ToList(),
			AvailablePowerdBmList = Enumerable.Range(-16, 27).ToList(),
			DefaultStepValue = 50,
			DefaultPowerValue = 0
		  };

		case EFrequencyRange.Range700To1300Steps:
		  // Range(-16, 7) gives -16 through -10 dBm; setup is not mandatory for this range.
		  return new MeasurementParameters(700, 1300, false)
		  {
			AvailableStepkHzList = new double[] { 0.5, 5, 10, 20 }.ToList(),
			AvailablePowerdBmList = Enumerable.Range(-16, 7).ToList(),
			DefaultStepValue = 20,
			DefaultPowerValue = -16
		  };
		default:
		  throw new ArgumentOutOfRangeException("range", range, null);
	  }
	}
  }
}
