namespace DALDETIA.Test
{
  /// <summary>
  /// Interface for the parametric test configuration
  /// </summary>
  public interface IParametricTest
  {
    /// <summary>
    /// Gets the Vmin .
    /// </summary>
    /// <value>
    /// The minimum Vcc voltage .
    /// </value>
    int Vmin { get; }

    /// <summary>
    /// Gets the Vmax .
    /// </summary>
    /// <value>
    /// The maximum Vcc voltage.
    /// </value>
    int Vmax { get; }

    /// <summary>
    /// Gets the min current.
    /// </summary>
    /// <value>
    /// The min current.
    /// </value>
    int Imin { get; }

    /// <summary>
    /// Gets the max current.
    /// </summary>
    /// <value>
    /// The max current.
    /// </value>
    int Imax { get; }

    /// <summary>
    /// Gets the sample nb maximum.
    /// </summary>
    /// <value>
    /// The sample nb maximum.
    /// </value>
    int SampleNbMax { get; }

    /// <summary>
    /// Do the parametric test with the given parameters in the config
    /// </summary>
    /// <param name="config">Selected config</param>
    /// <returns>Result comming from mpcom to be parsed</returns>
    CParametricTestResult DoParametricTest(CParametricTestConfig config);
  }
}
