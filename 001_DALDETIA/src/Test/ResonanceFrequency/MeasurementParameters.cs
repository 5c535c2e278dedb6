/*
 * Holds the frequency range in kHz for a resonance measurement, with lists of allowed power and
 * step values and their defaults. Only code in this assembly can create one, and the constructor
 * throws ArgumentException unless the minimum is below the maximum.
 */
using System;
using System.Collections.Generic;

namespace DALDETIA.Test.ResonanceFrequency
{
  public class MeasurementParameters
  {
	internal MeasurementParameters(int minimumFrequencykHz, int maximumFrequencykHz, bool isSetupMandatory)
	{
	  if (minimumFrequencykHz >= maximumFrequencykHz)
		throw new ArgumentException("The minimum frequency shall be less than the maximum frequency",
									"minimumFrequencykHz");

	  MinimumFrequencykHz = minimumFrequencykHz;
	  MaximumFrequencykHz = maximumFrequencykHz;
	  IsSetupMandatory = isSetupMandatory;

	  // Both lists start empty, so ranges without power or step choices expose empty lists rather
	  // than null.
	  AvailablePowerdBmList = new List<int>();
	  AvailableStepkHzList = new List<double>();
	}

	public int MinimumFrequencykHz { get; set; }
	public int MaximumFrequencykHz { get; set; }

	public List<int> AvailablePowerdBmList { get; set; }
	public int DefaultPowerValue { get; set; }

	public List<double> AvailableStepkHzList { get; set; }
	public double DefaultStepValue { get; set; }

	public bool IsSetupMandatory { get; set; }

	public string RangeLabel
	{
	  get { return string.Format("[{0} to {1}] kHz", MinimumFrequencykHz, MaximumFrequencykHz); }
	}
  }
}
