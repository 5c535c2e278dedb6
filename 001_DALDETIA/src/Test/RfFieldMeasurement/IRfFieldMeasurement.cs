using DALDETIA.Annotations;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Test.RfFieldMeasurement
{
  /// <summary>
  /// Interface for the Rf Field measurement configuration
  /// </summary>
  public interface IRfFieldMeasurement
  {
    /// <summary>
    /// Do the Rf field measurement
    /// </summary>
    /// <returns>Result</returns>
    int GetRfFieldMeasurement(ECalibrationCoil calibrationCoil);

    /// <summary>
    /// Gets a value indicating whether [calibration coil can be selected] such as the resolution of the rf frequency.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [calibration coil can be selected]; otherwise, <c>false</c>.
    /// </value>
    [UsedImplicitly]
    bool CalibrationCoilCanBeSelected { get; }

    /// <summary>
    /// Gets a value indicating whether [Rf field measurement selected].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [Rf field measurement selected]; otherwise, <c>false</c>.
    /// </value>
    [UsedImplicitly]
    bool RfFieldMeasurementSelected { get; }

    /// <summary>
    /// Gets the help for the connection.
    /// </summary>
    /// <value>
    /// The connection help.
    /// </value>
    [UsedImplicitly]
    string ConnectionHelp {get;}

    /// <summary>
    /// Gets the RF frequency.
    /// </summary>
    /// <param name="resolution">The frequency resolution.</param>
    /// <param name="timeout">The time out in second.</param>
    /// <returns>The instant rf frequency in Hz.</returns>
    [UsedImplicitly]
    uint GetRfFrequency( ERfFrequencyResolution resolution, int timeout );
  
    /// <summary>
    /// Gets the Voltage Of Vcc measurement.
    /// </summary>
    /// <param name="duration">Measurement time out (in milliseconds).</param>
    /// <returns>The Vcc voltage in mV, or <code>uint.MaxValue</code> if an
    /// error has been encountered</returns>
    uint GetVovMeasurement(uint duration);
  }
}
