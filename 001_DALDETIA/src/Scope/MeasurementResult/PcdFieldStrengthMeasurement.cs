using System;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.Scope.MeasurementResult
{
  /// <summary>
  /// Measurement result for <see cref="DALDETIA.MPCom.CComMeasure.PcdFieldStrengthMeasurement"/>
  /// </summary>
  public class PcdFieldStrengthMeasurement : AnalogueMeasurementResult
  {
 /// <summary>
 /// <see cref="CComMeasure.CUSTOM_MEAS_PARAM_PCD_FIELD_STRENGTH"/>
 /// </summary>
    public const int SCINFC_MEASTYPE_PCD_FIELD_STRENGTH = 1;

    #region Unit, Title amd description
    /// <summary>
    /// The stored value is in µVpp, but the output is shown in Vpp after dividing by 1e6.
    /// </summary>
    private const string Unit = "Vpp";
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the field strength measurement in µVpp
    /// </summary>
    public int FieldStrength { get; set; }

    #endregion

    #region Methods
    /// <summary>
    /// Gets the measurement result formatted as a string <see cref="Name"/> = <see cref="FieldStrength"/> in Vpp
    /// </summary>
    /// <returns>Formatted measurement value</returns>
    public override string GetResultFormatted()
    {
      // Example: 2345678 µVpp becomes 2.345678 and is rounded to 2.346 Vpp.
      double convertedValue = Math.Round(FieldStrength/1000000.0, 3);
      return String.Format("{0} = {1} {2}", this.Name, convertedValue, Unit);
    }
    #endregion

    #region ICommunicationSummaryItems Members
    private const string MeasName = "RF field strength (Vpp)";
    private const string MeasDescription = "Perform RF field strength measurement and returns the result in Volt peak-to-peak.\r\nThis measurement requires the card emulation channel to be activated";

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

    /// <summary>
    /// Gets the measurement type.
    /// Should always returns the value of <see cref="SCINFC_MEASTYPE_PCD_FIELD_STRENGTH"/>
    /// <seealso cref="MeasurementResult.Parameter"/>
    /// </summary>
    public override int Parameter
    {
      get { return SCINFC_MEASTYPE_PCD_FIELD_STRENGTH; }
    }
    #endregion

    #region IMeasurementResult Members
    /// <summary>
    /// Sets the measurements based on the result received from the remote
    /// </summary>
    /// <param name="results"></param>
    public override void SetResult(List<int> results)
    {
      // A null or empty reply gives 0 µVpp, the same result as a real zero reading.
      if (results == null || results.Count == 0)
      {
        FieldStrength = 0;
        return;
      }
      // Only the first value is the field strength; anything after it is ignored.
      FieldStrength = results[0];
    }
    #endregion

  }
}
