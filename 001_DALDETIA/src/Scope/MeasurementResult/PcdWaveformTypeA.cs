using System;

namespace DALDETIA.Scope.MeasurementResult
{
  /// <summary>
  /// Base class for PCD waveform measurement for Type A
  /// </summary>
  public abstract class PcdWaveformTypeA : PcdWaveformMeasurement
  {
    #region Properties
    /// <summary>
    /// Gets or sets the t1 value in ns
    /// </summary>
    public int T1 { get; set; }
    #endregion
  }
}
