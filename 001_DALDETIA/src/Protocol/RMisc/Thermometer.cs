using DALDETIA.Coupler;
using DALDETIA.CyriRia;

namespace DALDETIA.Protocol.RMisc
{
  /// <summary>
  /// Coupler thermometer
  /// 
  /// Warning : this feature is only available on VELNEZA or later couplers.
  /// Try to use this class on other couplers has no effect and throws no exception.
  /// </summary>
  public class Thermometer : IThermometer
  {

    /// <summary>
    /// This is null when the coupler has no VELNEZA motherboard communication layer. Every member
    /// checks for null and then does nothing, or returns null or 0.
    /// </summary>
    private readonly ComVELNEZA _comVelneza;

    /// <summary>
    /// Constructor of <see cref="Thermometer" />
    /// </summary>
    /// <param name="attacherCoupler">The coupler attached to this thermometer</param>
    internal Thermometer(ICoupler attacherCoupler)
    {
      _comVelneza = GetComVelneza(attacherCoupler);
    }

    /// <summary>
    /// Computes the communication layer specially designed for <c>VELNEZA</c>'s commands
    /// </summary>
    /// <param name="coupler">Attached coupler</param>
    /// <returns>A communication class specially designed <c>VELNEZA</c>'s commands</returns>
    private static ComVELNEZA GetComVelneza(ICoupler coupler)
    {
      // Both casts use "as", so a coupler that is not internal, or a motherboard that is not a
      // ComVELNEZA, gives null instead of throwing. A coupler on a 500 board reaches the
      // board's VELNEZA commands over the board's communicator.
      return ((coupler as ICouplerInternal)?.ComMotherboard) as ComVELNEZA
        ?? (coupler?.DaughterBoard?.MotherBoard is CMP500 mb ? new ComVELNEZA(mb.Communicator) : null);
    }

    /// <summary>
    /// Launch the thermometer. Always returns success.
    /// </summary>
    public void Open()
    {
      _comVelneza?.ThermometerOpen();
    }

    /// <summary>
    /// Stops the thermometer. Always returns success.
    /// </summary>
    public void Close()
    {
      _comVelneza?.ThermometerClose();
    }

    /// <summary>
    /// Gets the latest measured temperatures of both probe and ambient temperatures.
    /// </summary>
    /// <param name="probeTemperature">latest probe temperature in degree Celsius, null if the thermometer has never started or
    ///   is currently stopped</param>
    /// <param name="ambientTemperature">latest ambient temperature in degree Celsius, null if the thermometer has never started or
    ///   is currently stopped</param>
    public void GetTemperature(out int? probeTemperature, out int? ambientTemperature)
    {
      if (_comVelneza == null)
      {
        probeTemperature = null;
        ambientTemperature = null;
        return;
      }
      _comVelneza.GetTemperature(out probeTemperature, out ambientTemperature);
    }

    /// <summary>
    /// Gets or sets the offset of the temperature probe in °C. It compensates systematic error of the probe.
    /// </summary>
    /// Warning: this value must be calibrated at the factory.
    /// It can be updated manually only in special cases.
    /// If this value is changed by mistake, the probe may not function correctly anymore unless you put the right value back.
    public int TemperatureOffset
    {
      // Returns 0 when there is no VELNEZA layer, which cannot be told apart from a real offset of
      // 0.
      get => _comVelneza?.GetTemperatureOffet() ?? 0;
      // On couplers without an VELNEZA layer the value is silently discarded.
      set => _comVelneza?.SetTemperatureOffet(value);
    }
  }

}
