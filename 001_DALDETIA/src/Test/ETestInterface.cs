namespace DALDETIA.Test
{
  /// <summary>
  /// Enumeration that lists all the UI interfaces.
  /// </summary>
  public enum ETestInterface
  {
    /// <summary>
    /// Shmoo.
    /// </summary>
    Shmoo = 0,

    /// <summary>
    /// Parametric test.
    /// </summary>
    ParametricTest = 1,

    /// <summary>
    /// Open/Short test.
    /// </summary>
    OpenShortTest = 2,

    /// <summary>
    /// Leakage measurement test.
    /// </summary>
    LeakageMesurementTest = 3,

    /// <summary>
    /// Impedance measurement test.
    /// </summary>
    ImpedanceMesurementTest = 4,

    /// <summary>
    /// Resonance frequency.
    /// </summary>
    ResonanceFrequency = 5,

    /// <summary>
    /// RF field measurement test.
    /// </summary>
    RfFieldMeasurementTest = 6,

    /// <summary>
    /// ViewMeter.
    /// </summary>
    ViewMeter = 7,

    /// <summary>
    /// Load modulation amplitude.
    /// </summary>
    LoadModulationAmplitude = 8,

    /// <summary>
    /// Capacitance measurement test.
    /// </summary>
    CapacitanceMesurementTest = 9,

	/// <summary>
	/// S11 Measurement
	/// </summary>
	S11 = 10
  }
}
