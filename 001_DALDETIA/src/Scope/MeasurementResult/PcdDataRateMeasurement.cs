using System;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.Scope.MeasurementResult
{
  /// <summary>
  /// Measurement result for <see cref="DALDETIA.MPCom.CComMeasure.PcdDataRateMeasurement"/>
  /// </summary>
  public class PcdDataRateMeasurement : AnalogueMeasurementResult
  {
    /// <summary>
    /// <see cref="CComMeasure.CUSTOM_MEAS_PARAM_PCD_DATARATE"/>
    /// </summary>
    public const int SCINFC_MEASTYPE_PCD_DATARATE = 3;

    #region Unit, Title amd description
    private const string Unit = "kbit/s";

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the PCD data rate in kbit/s
    /// </summary>
    public int PcdDataRate { get; set; }

    #endregion

    #region Methods
    /// <summary>
    /// Gets the measurement result formatted as a string <see cref="Name"/> = <see cref="PcdDataRate"/> in kbit/s
    /// </summary>
    /// <returns>Formatted measurement value</returns>
    public override string GetResultFormatted()
    {
      // The raw value is already in kbit/s, so there is no scaling; it is only widened to double
      // to match the other results' formatting.
      double convertedValue = PcdDataRate;
      return String.Format("{0} = {1} {2}", this.Name, convertedValue, Unit);
    }
    #endregion

    #region ICommunicationSummaryItems Members
    private const string MeasName = "PCD Data Rate (kbit/s)";
    private const string MeasDescription = "Perform the PCD data rate measurement and returns the result in kbit/s.\r\nThis measurement requires the card emulation channel to be activated";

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
    /// Should always returns the value of <see cref="SCINFC_MEASTYPE_PCD_DATARATE"/>
    /// <seealso cref="MeasurementResult.Parameter"/>
    /// </summary>
    public override int Parameter
    {
      // This number identifies the data rate measurement type; it must stay 3 to match the
      // measurement constant it refers to.
      get { return SCINFC_MEASTYPE_PCD_DATARATE; }
    }

    #endregion

    #region IMeasurementResult Members
    /// <summary>
    /// Sets the measurements based on the result received from the remote
    /// </summary>
    /// <param name="results"></param>
    public override void SetResult(List<int> results)
    {
      // A null or empty reply gives a rate of 0, so a missing result cannot be told apart from a
      // measured 0 kbit/s.
      if (results == null || results.Count == 0)
      {
        PcdDataRate = 0;
        return;
      }
      // Only the first value is used; any further values are ignored.
      PcdDataRate = results[0];
    }
    #endregion
  }
}
