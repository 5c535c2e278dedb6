using System.Collections.Generic;
using System;
using System.Text;

namespace DALDETIA.Scope.MeasurementResult
{
  /// <summary>
  /// Type A low data rate result: 15 fixed values, then the t5 count at index 15, then the t5
  /// values.
  /// </summary>
  public class PcdWaveformTypeALowDataRate : PcdWaveformTypeA
  {
    #region Properties
    /// <summary>
    /// Gets or sets the t2 value in ns
    /// </summary>
    public int T2 { get; set; }
    /// <summary>
    /// Gets or sets the t3 value in ns
    /// </summary>
    public int T3 { get; set; }
    /// <summary>
    /// Gets or sets the t4 value in ns
    /// </summary>
    public int T4 { get; set; }
    /// <summary>
    /// Gets or sets the Ringing value in uA
    /// </summary>
    public double Ringing { get; set; }
    /// <summary>
    /// Gets or sets the t5 values in ns
    /// </summary>
    public List<int> T5List { get; set; }
    #endregion
    private const int ExpectedResultCount = 16;

    #region Constructors
    public PcdWaveformTypeALowDataRate()
    {
      T5List = new System.Collections.Generic.List<int>();
    }
    #endregion
    #region IMeasurementResult Members
    /// <summary>
    /// Sets the measurements based on the result received from the remote
    /// </summary>
    /// <param name="results">Collection of results</param>
    public override void SetResult(List<int> results)
    {
      // The size is checked before the reads; 16 is the smallest reply that still holds the t5
      // count.
      CheckRemoteResponse(results, ExpectedResultCount);

      int i = 0;
      //Timings
      T1 = results[i++];
      T2 = results[i++];
      T3 = results[i++];
      T4 = results[i++];
      //Voltages
      V1 = results[i++];
      V2 = results[i++];
      V3 = results[i++];
      V4 = results[i++];
      //Residual carrier
      i++;
      i++;
      i++;
      //Overshoot
      Overshoot = results[i++] * 1e-6; //V
      i++;
      //Ringing
      Ringing = results[i++] * 1e-6; //A
      i++;
      //t5 count
      int t5Count = results[i++];

      // An announced t5 count larger than the values left is rejected before the loop, so it
      // cannot read past the end.
      if ((i + t5Count) > results.Count)
      {
        throw new System.ArgumentException("Incorrect number of t5 measurement. Expected: " + t5Count + " t5 values, Received: " + (results.Count - i));
      }
      //t5 values
      for (int j = 0; j < t5Count; j++)
      {
        // T5List is never cleared, so parsing again on the same object adds more entries to it.
        T5List.Add(results[i++]);
      }
    }

    /// <summary>
    /// Gets the measurement results formatted in a string
    /// </summary>
    /// <returns>Formatted measurement result</returns>
    public override string GetResultFormatted()
    {
      StringBuilder strBuilder = new StringBuilder();
      strBuilder.AppendLine(FormatTiming("t1", T1));
      strBuilder.AppendLine(FormatTiming("t2", T2));
      strBuilder.AppendLine(FormatTiming("t3", T3));
      strBuilder.AppendLine(FormatTiming("t4", T4));
      strBuilder.AppendLine(FormatPercent("Overshoot", Overshoot));
      // Ringing has been scaled by 1e-6 and is printed with a % suffix.
      strBuilder.AppendLine(FormatPercent("Ringing", Ringing));
      for (int i = 0; i < T5List.Count; i++)
      {
        strBuilder.AppendLine(FormatTiming("t5", T5List[i]));
      }
      return strBuilder.ToString();
    }
    #endregion
  }
}
