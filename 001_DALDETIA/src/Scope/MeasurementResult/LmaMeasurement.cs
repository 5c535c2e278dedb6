using System;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.Scope.MeasurementResult
{
  /// <summary>
  /// Load modulation amplitude result, stored in µVpp and shown in Vpp. It is type 0.
  /// </summary>
  public class LmaMeasurement : AnalogueMeasurementResult
  {
    #region Class constants
    /// <summary>
    /// <see cref="MPCom.CComMeasure.CUSTOM_MEAS_PARAM_PICC_LMA"/>
    /// </summary>
    public const int SCINFC_MEASTYPE_PICC_LMA = 0;
    #endregion
    
   

    #region Unit, Title amd description
    private const string Unit = "Vpp";
    private const string LmaName = "PICC LMA (Vpp)";
    private const string LmaDescription = "Perform Load Modulation Amplitude measurement and returns the result in Volt peak-to-peak, according to EMVCo specification.";
    #endregion

    #region Public properties
    /// <summary>
    /// The raw value from the remote is in µVpp; GetResultFormatted scales it down.
    /// </summary>
    public int Lma { get; set; }

    #endregion

    #region Methods
    /// <summary>
    /// Gets the measurement result formatted as a string LMA = <see cref="Lma"/> in Vpp
    /// </summary>
    /// <returns>Formatted measurement value</returns>
    public override string GetResultFormatted()
    {
      // Example: 15000 µVpp divided by 1e6 gives 0.015 Vpp after rounding to 3 decimals.
      double convertedValue = Math.Round(Lma/1000000.0, 3);
      return String.Format("{0} = {1} {2}", this.Name, convertedValue, Unit);
    }
    #endregion

    #region ICommunicationSummaryItems Members
    

    /// <summary>
    /// Gets the measurement description
    /// <seealso cref="ICommunicationSummaryItems.Description"/>
    /// </summary>
    public override string Description
    {
      get { return LmaDescription; }
    }

    /// <summary>
    /// Gets the measurement type name
    /// <seealso cref="ICommunicationSummaryItems.Name"/>
    /// </summary>
    public override string Name
    {
      get { return LmaName; }
    }

    /// <summary>
    /// Gets the measurement type.
    /// Should always returns the value of <see cref="SCINFC_MEASTYPE_PICC_LMA"/>
    /// <seealso cref="MeasurementResult.Parameter"/>
    /// </summary>
    public override int Parameter
    {
      get { return SCINFC_MEASTYPE_PICC_LMA; }
    }
    #endregion

    #region IMeasurementResult Members
    /// <summary>
    /// Sets the measurements based on the result received from the remote
    /// </summary>
    /// <param name="results"></param>
    public override void SetResult(List<int> results)
    {
      // A null or empty reply sets Lma to 0 instead of throwing.
      if (results == null || results.Count == 0)
      {
        Lma = 0;
        return;
      }
      Lma = results[0];
    }
    #endregion
  }
}
