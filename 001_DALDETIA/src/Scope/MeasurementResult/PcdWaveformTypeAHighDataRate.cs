using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DALDETIA.Scope.MeasurementResult
{
  /// <summary>
  /// Type A high data rate result. It has 18 fixed values, but only indexes 0 to 12 are read, and
  /// Overshoot is at 12.
  /// </summary>
  public class PcdWaveformTypeAHighDataRate : PcdWaveformTypeA
  {
    #region Properties
    /// <summary>
    /// Gets or sets the t5 value in ns
    /// </summary>
    public int T5 { get; set; }
    /// <summary>
    /// Gets or sets the t6 value in ns
    /// </summary>
    public int T6 { get; set; }
    /// <summary>
    /// Gets or sets the V5 value in percent
    /// </summary>
    public double V5 { get; set; }
    /// <summary>
    /// Gets or sets the A value in percent
    /// </summary>
    public double A { get; set; }
    #endregion
    private const int ExpectedResultCount = 18;
    #region IMeasurementResult Members
    /// <summary>
    /// Sets the measurements based on the result received from the remote
    /// </summary>
    /// <param name="results">Collection of results</param>
    public override void SetResult(List<int> results)
    {
      int i = 0;
      CheckRemoteResponse(results, ExpectedResultCount);

      //Timings
      T1 = results[i++];
      T5 = results[i++];
      T6 = results[i++];
      //Voltages
      V1 = results[i++];
      V2 = results[i++];
      V3 = results[i++];
      V4 = results[i++];
      // V5 is stored as the raw integer, without the 1e-6 scaling used for A and Overshoot.
      V5 = results[i++];
      //Residual carrier
      A = results[i++] * 1e-6; //%

      //PCD Modulated Minimum
      i++;
      i++;
      i++;
      //Overshoot
      Overshoot = results[i++] * 1e-6; //V
    }

    /// <summary>
    /// Gets the measurement results formatted in a string
    /// </summary>
    /// <returns>Formatted measurement result</returns>
    public override string GetResultFormatted()
    {
      StringBuilder strBuilder = new StringBuilder();
      strBuilder.AppendLine(FormatTiming("t1", T1));
      strBuilder.AppendLine(FormatTiming("t5", T5));
      strBuilder.AppendLine(FormatTiming("t6", T6));
      strBuilder.AppendLine(FormatPercent("a", A));

      strBuilder.AppendLine(FormatPercent("Overshoot", Overshoot));
      return strBuilder.ToString();
    }
    #endregion
  }
}
