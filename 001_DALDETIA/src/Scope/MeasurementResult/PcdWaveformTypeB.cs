using System.Collections.Generic;
using System.Text;

namespace DALDETIA.Scope.MeasurementResult
{
  /// <summary>
  /// Handles the data for PCD waveform measurement for <see cref="DALDETIA.MPCom.CComMeasure.PcdWaveformTypeB"/>
  /// </summary>
  public class PcdWaveformTypeB : PcdWaveformMeasurement
  {
    #region Properties
    /// <summary>
    /// Gets or sets the tf value in ns
    /// </summary>
    public int Tf { get; set; }
    /// <summary>
    /// Gets or sets the tr value in ns
    /// </summary>
    public int Tr { get; set; }
    /// <summary>
    /// Gets or sets the m modulation index value in percent
    /// </summary>
    public double M { get; set; }
    /// <summary>
    /// Gets or sets the undershoot value in % of V
    /// </summary>
    public double Undershoot { get; set; }
    #endregion
    /// <summary>
    /// The fixed layout is 16 values, and the last one read (index 15) is Undershoot.
    /// </summary>
    private const int ExpectedResultCount = 16;
    #region IMeasurementResult Members
    /// <summary>
    /// Sets the measurements based on the result received from the remote
    /// </summary>
    /// <param name="results"></param>
    public override void SetResult(List<int> results)
    {
      int i = 0;
      CheckRemoteResponse(results, ExpectedResultCount);

      //Timings
      Tf = results[i++];
      Tr = results[i++];
      // Indexes 2 and 3 are not used by Type B/F and are skipped to keep positions aligned.
      i++;
      i++;
      //Voltages
      V1 = results[i++];
      V2 = results[i++];
      V3 = results[i++];
      V4 = results[i++];
      //modulation index
      M = results[i++] * 1e-6; //Vpp
      // The skips at indexes 9, 10 and 12 to 14 keep Overshoot at index 11 and Undershoot at index
      // 15; removing any of them shifts every later field.
      i++;
      i++;
      Overshoot = results[i++] * 1e-6; //V
      i++;
      i++;
      i++;
      Undershoot = results[i++] * 1e-6; //V
    }
    /// <summary>
    /// Gets the measurement results formatted in a string
    /// </summary>
    /// <returns>Formatted measurement result</returns>
    public override string GetResultFormatted()
    {
      StringBuilder strBuilder = new StringBuilder();
      strBuilder.AppendLine(FormatTiming("tf", Tf));
      strBuilder.AppendLine(FormatTiming("tr", Tr));
      strBuilder.AppendLine(FormatPercent("m", M));
      strBuilder.AppendLine(FormatPercent("Overshoot", Overshoot));
      strBuilder.AppendLine(FormatPercent("Undershoot", Undershoot));
      return strBuilder.ToString();
    }
    #endregion
  }
}
