using DALDETIA.CyriRia;

namespace DALDETIA.Test
{
  /// <summary>
  /// Interface for the Load modulation amplitude measure
  /// </summary>
  public interface ILoadModulationAmplitudeTest
  {
    /// <summary>
    /// Perform the cable length compensation
    /// </summary>
    /// <param name="withAccessory">specify whether an accessory is connected or not</param>
    /// <param name="fieldStrength">field strength in mA</param>
    void LMACableCompensation(bool withAccessory, int fieldStrength);

    /// <summary>
    /// Start measurement
    /// </summary>
    void LMAStartMeasure();

    /// <summary>
    /// Stop measurement
    /// </summary>
    void LMAStopMeasure();

    /// <summary>
    /// Get LMA measure
    /// </summary>
    /// <returns></returns>
    CLMAMeasurementResult LMAGetMeasure();
  }
}
