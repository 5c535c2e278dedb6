using System.Collections.Generic;

namespace DALDETIA.Test.ResonanceFrequency
{
	/// <summary>
	/// S11 test interface
	/// </summary>
	public interface IS11Test
	{
    /// <summary>
    /// Launch the measurement of the S11 parameter  in the given range by frequency step [for FWUD ReaderS].
    /// </summary>
    /// <param name="fmin">The minimum frequency not available for the 700k mode.</param>
    /// <param name="fmax">The maximum frequency not available for the 700k mode.</param>
    /// <param name="step">The step (in Hz) between two frequencies not available for the 700k Mode.</param>
    /// <param name="power">The power to be used during the measurement.</param>
    void S11StartMeasurement( int fmin, int fmax, int step, int power );

    /// <summary>
    /// Retrieves the result of the S11 measurement.
    /// </summary>
    /// <returns>List of frequencies and S11/Phase couples.</returns>
    List<S11Result> GetCompleteS11Results();
  	}
}
