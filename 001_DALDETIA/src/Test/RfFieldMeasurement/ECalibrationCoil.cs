namespace DALDETIA.Test.RfFieldMeasurement
{
  /// <summary>
  /// Internal device's calibration coils
  /// </summary>
  public enum ECalibrationCoil
  {
    /// <summary>Defines the first calibration coil.</summary>
    CalCoil1 = 1,
    /// <summary>Defines the second calibration coil.</summary>
    CalCoil2 = 2,
  }
}
