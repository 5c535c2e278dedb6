using System;

namespace DALDETIA.Scope.MeasurementResult
{
  /// <summary>
  /// Measurement result for <see cref="DALDETIA.MPCom.CComMeasure.PcdWaveformMeasurement"/>
  /// </summary>
  public abstract class PcdWaveformMeasurement : AnalogueMeasurementResult
  {
    #region ICommunicationSummaryItems Members

    /// <summary>
    /// The same name and description are shared by every waveform type (A low and high rate, B, F,
    /// V).
    /// </summary>
    private const string MeasName = "PCD Waveform Measurement";
    private const string MeasDescription = "Perform the PCD waveform characteristics measurement.\r\nIn Type A low data rate: Perform t1, t2, t3, t4, t5, residual carrier, overshoot and ringing level measurement\r\nIn Type A high data rate: Perform t1, t5, t6, a and overshoot measurement\r\nIn Type B and F: Perform tf, tr, m, overshoot and undershoot measurement\r\nIn Type Vicinity (ASK 100%, 1 out of 4): Perform t1, t2, t3, t4, t5, overshoot\r\nThis measurement requires the card emulation channel to be activated";
    /// <summary>
    /// <see cref="CComMeasure.CUSTOM_MEAS_PARAM_PCD_WAVEFORM"/>
    /// </summary>
    public const int SCINFC_MEASTYPE_PCD_WAVEFORM = 2;

    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the V1 value (in mV)
    /// </summary>
    public int V1 { get; set; }
    /// <summary>
    /// Gets or sets the V2 value (in mV)
    /// </summary>
    public int V2 { get; set; }
    /// <summary>
    /// Gets or sets the V3 value (in mV)
    /// </summary>
    public int V3 { get; set; }
    /// <summary>
    /// Gets or sets the V4 value (in mV)
    /// </summary>
    public int V4 { get; set; }
    /// <summary>
    /// Gets or sets the overshoot value (in %)
    /// </summary>
    public double Overshoot { get; set; }
    /// <summary>
    /// Gets the measurement type.
    /// Should always returns the value of <see cref="SCINFC_MEASTYPE_PCD_WAVEFORM"/>
    /// <seealso cref="MeasurementResult.Parameter"/>
    /// </summary>
    public override int Parameter
    {
      // All waveform subclasses report 2 because the type is chosen by the subclass rather than by
      // this parameter.
      get { return SCINFC_MEASTYPE_PCD_WAVEFORM; }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Formats the timing in accordance with the timing unit.
    /// </summary>
    /// <param name="timingName">Name of the timing (i.e.; "t1", "tf")</param>
    /// <param name="timingValue">Value of the timing</param>
    /// <returns>Formatted timing</returns>
    protected string FormatTiming(string timingName, int timingValue)
    {
      // The value is printed as raw ns with no scaling, for example t1 = 2500 ns.
      return String.Format("{0} = {1} ns", timingName, timingValue);
    }

    /// <summary>
    /// Formats a percentage value rounded to two decimals.
    /// </summary>
    /// <param name="measurementName">Name of the measurement</param>
    /// <param name="value">Value of the measurement</param>
    /// <returns>Formatted percentage</returns>
    protected string FormatPercent(string measurementName, double value)
    {
      // The value is rounded to two decimals, for example 12.3456 is shown as 12.35 %. Subclasses
      // pass in values already scaled by 1e-6.
      return String.Format("{0} = {1} %", measurementName, Math.Round(value, 2));
    }
    #endregion

    #region ICommunicationSummaryItems Members
    /// <summary>
    /// Gets the measurement description
    /// <seealso cref="ICommunicationSummaryItems.Description"/>
    /// </summary>
    public override string Description
    {
      get { return MeasDescription; }
    }

    /// <summary>
    /// Gets the measurement type name
    /// <seealso cref="ICommunicationSummaryItems.Name"/>
    /// </summary>
    public override string Name
    {
      get { return MeasName; }
    }
    #endregion

  }
}
