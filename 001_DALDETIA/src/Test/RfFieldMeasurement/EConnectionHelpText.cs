namespace DALDETIA.Test.RfFieldMeasurement
{
  /// <summary>
  /// Help text for the abstract calibration coil self-configuration.
  /// </summary>
  public enum EConnectionHelpText
  {
    /// <summary>
    /// Using the SelfCalibration Board 1 .
    /// The COM wire is connected to the Calibration Board 1 and the Port is set to 3.
    /// The RF Frequency wire is connected to the Calibration Board 1 and the Port is set to 6.
    /// </summary>
    SelfCalibrationBoard1,
    /// <summary>
    /// Using the SelfCalibration Board 2.
    /// The COM wire is connected to the Calibration Board 2 and the Port is set to 3.
    /// The RF Frequency wire is connected to the Calibration Board 2 and the Port is set to 7.
    /// </summary>
    SelfCalibrationBoard2,
    /// <summary>
    /// Using an external SelfCalibration Board.
    /// The COM wire is connected to the Calibration Board to the port 3.
    /// The RF Frequency wire is connected to the Calibration Board to the port 5.
    /// </summary>
    SelfCalibrationExternal
  }
}
