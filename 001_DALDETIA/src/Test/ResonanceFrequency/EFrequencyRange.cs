namespace DALDETIA.Test.ResonanceFrequency
{
  /// <summary>
  /// Defines the frequency resolution to use with the S11 measurement.
  /// </summary>
  public enum EFrequencyRange
  {
    /// <summary>
    /// Range between 11 and 24 MHz.
    /// </summary>
    Range11000To24000 = 0,
    /// <summary>
    /// Range between 11 and 24 MHz, with configurable step.
    /// </summary>
    Range11000To24000Steps = 1,
    /// <summary>
    /// Range between 700 kHz and 1.3 MHz, with configurable step.
    /// </summary>
    Range700To1300Steps = 2
  }
}
