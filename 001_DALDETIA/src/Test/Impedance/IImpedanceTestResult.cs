namespace DALDETIA.Test.Impedance
{
  /// <summary>
  /// Interface for the impedance test result, allow to tune the complex decimal type.
  /// </summary>
  public interface IImpedanceTestResult
  {
    /// <summary>
    /// Gets the complex value tenth.
    /// It is the value of the complex number coded as "long" /10
    /// </summary>
    /// <value>
    /// The complex value tenth.
    /// </value>
    IComplexNumber<int> ComplexValueTenth { get; set; }

    /// <summary>
    /// Gets the complex value.
    /// convert the given int complex number to decimal complex number
    /// </summary>
    /// <value>
    /// The complex value.
    /// </value>
    IComplexNumber<decimal> ComplexValue { get; }

    /// <summary>
    /// Gets a value indicating whether this instance is inductance.
    /// Compare the imaginary value to 0. Return TRUE if &lt;0 (inductance case) else return FALSE (capacity case)
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is inductance; otherwise, <c>false</c>.
    /// </value>
    bool IsInductance { get; }

    /// <summary>
    /// Gets or sets the resistor ohms tenth.
    /// </summary>
    /// <value>
    /// The resistor ohms tenth.
    /// </value>
    int? ResistorOhmsTenth { get; set; }

    /// <summary>
    /// Gets the resistor ohms.
    /// The nullable decimal value for the resistor
    /// </summary>
    /// <value>
    /// The resistor ohms.
    /// </value>
    decimal? ResistorOhms { get; }

    /// <summary>
    /// Gets or sets the capacitance pico f tenth.
    /// </summary>
    /// <value>
    /// The capacitance pico f tenth.
    /// </value>
    int? CapacitancePicoFTenth { get; set; }

    /// <summary>
    /// Gets the inductance.
    /// compute the inductance using the frequency and capacitance pico f value.
    /// If the capacitance is null the returned value is null
    /// </summary>
    /// <value>
    /// The inductance.
    /// </value>
    decimal? Inductance { get; }

    /// <summary>
    /// Gets the capacitance pico f.
    /// computes the capacitance pico f value inversing the inductance value.
    /// if not a capacitance value, returns a null value
    /// </summary>
    /// <value>
    /// The capacitance pico f.
    /// </value>
    decimal? CapacitancePicoF { get; }

    /// <summary>
    /// Gets or sets the voltage milli v   .
    /// </summary>
    /// <value>
    /// The voltage milli V.
    /// </value>
    int? VoltageMilliV { get; set; }

    /// <summary>
    /// Gets or sets the current intensity milli A.
    /// </summary>
    /// <value>
    /// The current intensity milli A.
    /// </value>
    int? CurrentIntensityMilliA { get; set; }
  }
}
