using System.Collections.Generic;
using DALDETIA.Accessories;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Test.Impedance;

namespace DALDETIA.Test
{
  /// <summary>
  /// Interface for the impedance measurement test configuration.
  /// </summary>
  public interface IImpedanceMeasurementTest
  {
    /// <summary>
    /// Gets the compensation method.
    /// </summary>
    /// <remarks>
    /// Available compensation methods :
    /// EL_MANUAL_CABLE_COMPENSATION,EL_PROG_HEADER_COMPENSATION and EL_AUTO_CALIBRATION_COMPENSATION
    /// </remarks>
    /// <value>
    /// The compensation method.
    /// </value>
    EClCableCompensationMethod CompensationMethod { get; }

    /// <summary>
    /// Gets a value indicating whether [supports auto calibration].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [supports auto calibration]; otherwise, <c>false</c>.
    /// </value>
    bool SupportAutoCalibration { get; }

    /// <summary>
    /// Gets a value indicating whether [supports programming head compensation].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [supports programming head compensation]; otherwise, <c>false</c>.
    /// </value>
    bool SupportProgrammingHeadCompensation { get; }

    /// <summary>
    /// Do the impedance measurement test with the given parameters in the view model
    /// </summary>
    /// <param name="level">Level of amplification</param>
    /// <param name="mode">Impedance Measure Mode</param>
    /// <returns>Test Results</returns>
    Dictionary<string,int> DoImpedanceMeasureTest ( int level, EClImpedanceMeasurementMode mode );
    
    /// <summary>
    /// Function to perform the cable length compensation
    /// </summary>
    /// <param name="step">specifies whether to start or stop (depending on its value) the cable compensation procedure</param>
    /// <returns>result of the cable length compensation</returns>
    bool DoCableCompensationProcedure(EClCableCompensationStep step);

    /// <summary>
    /// Store the given value as Programming Head Compensation
    /// </summary>
    /// <param name="value">impedance test result</param>
    /// <returns></returns>
    bool StoreProgrammingHeadCompensation(IImpedanceTestResult value);
      
    /// <summary>
    /// Do auto calibration procedure
    /// </summary>
    bool DoAutoCalibrationProcedure(int timeOutMs);

    /// <summary>
    /// cable to be used for cable compensation
    /// </summary>
    ECableType CompensationCable { get; }
  }
}
