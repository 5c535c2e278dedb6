namespace DALDETIA.Test.Impedance
{
  /// <summary>
  /// Interface for complex numbers, allow to choose complex type
  /// </summary>
  /// <typeparam name="T">complex type</typeparam>
  public interface IComplexNumber<T> where T:struct 
  {
    /// <summary>
    /// Gets/Sets Real part of a complex number.
    /// </summary>
    T Real { get; set; }

    /// <summary>
    /// Gets/Sets Imaginary part of a complex number.
    /// </summary>
    T Imaginary { get; set; }

  }
}
