/*
 * Reads probe and ambient temperatures as nullable ints, with an adjustable offset.
 */
namespace DALDETIA.Protocol.RMisc
{
    //! Interface IRThermometer
    public interface IThermometer
    {
        void Open();

        void Close();

        void GetTemperature(out int? probeTemperature, out int? ambientTemperature);

        int TemperatureOffset { get; set; }
    }
}
