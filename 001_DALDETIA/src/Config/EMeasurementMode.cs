/*
 * Measurement mode switch, encoded as 0x01 for ON and 0x00 for OFF.
 */
namespace DALDETIA.Config
{
	public enum EMeasurementMode
	{
#pragma warning disable 1591
    ON = 0x01,
    OFF = 0x00
#pragma warning restore 1591
	}
}
