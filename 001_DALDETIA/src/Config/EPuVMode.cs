/*
 * Pull-up voltage mode codes: Vcc is 0x01 and PullUpVoltage is 0x00.
 */
namespace DALDETIA.Config
{
	public enum EPuVMode
	{
#pragma warning disable 1591
    Vcc = 0x01,
    PullUpVoltage = 0x00
#pragma warning restore 1591
	}
}
