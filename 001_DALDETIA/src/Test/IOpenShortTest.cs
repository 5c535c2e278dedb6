using System.Collections.Generic;
using DALDETIA.Test.OpenShort;

namespace DALDETIA.Test
{
  /// <summary>
  /// Interface for the open/short test configuration
  /// </summary>
  public interface IOpenShortTest
  {
    /// <summary>
    /// Do the open/short test from the defined configuration
    /// Test computes the CONTACT-SHUNT Automatically
    /// </summary>
    /// <param name="listPin">The list pin. EPin, Threshold (Vthreshold), CurrentType, Vfoption can not be null </param>
    /// <param name="VccCapacitor">The VCC capacitor value.</param>
    /// <param name="VppCapacitor">The VPP capacitor value.</param>
    /// <param name="Iforced">The force value Current value.</param>
    /// <returns>List of results</returns>
    List<COpenShortPinResult> DoOpenShortTest(List<COpenShortPinConfig> listPin, int VccCapacitor, int VppCapacitor, int Iforced);

    /// <summary>
    /// Do the open/short test on default parameters and from the defined configuration
    /// </summary>
    /// <param name="listPin">The list pin EPin, Threshold (Vthreshold), CurrentType, Vfoption can not be null</param>
    /// <param name="VccCapacitor">The VCC capacitor value.</param>
    /// <param name="VppCapacitor">The VPP capacitor value.</param>
    /// <param name="IForced">The force value Current value.</param>
    /// <returns>List of results</returns>
    List<COpenShortPinResult> DoOpenShortTestWithDefaultValue(List<COpenShortPinConfig> listPin, int VccCapacitor, int VppCapacitor, int IForced);

    /// <summary>
    /// Does the open short test Fixed current and Fixed thresholds.
    /// </summary>
    /// <param name="listPin">The pin list</param>
    /// <returns>List of results</returns>
    List<COpenShortPinResult> DoOpenShortTestFixedCurrentAndThresholds(List<COpenShortPinConfig> listPin);

    /// <summary>
    /// Gets a value indicating whether the Current is fixed.
    /// </summary>
    /// <value>
    ///   <c>true</c> if FixedCurrent is enabled otherwise, <c>false</c>.
    /// </value>
    bool IsFixed { get; }
  }
}
