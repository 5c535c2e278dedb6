namespace DALDETIA.Test
{
  /// <summary>
  /// Interface for the capacitance measurement test configuration.
  /// </summary>
  public interface ICapacitanceMeasurementTest
  {
    /// <summary>
    /// Do the capacitance measurement test with the given parameters in the view model
    /// </summary>
    /// <returns>The capacitance
    /// </returns>
    int DoCapacitanceMeasurementTest();
  }
}
