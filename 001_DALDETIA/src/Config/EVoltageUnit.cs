/*
 * Unit codes for voltage values: 0x00 millivolts, 0x01 percent of Vcc.
 */
namespace DALDETIA.Config
{
	public enum EVoltageUnit
	{
		#pragma warning disable 1591
    MilliVolt = 0x00,
    PercentOfVcc = 0x01
	#pragma warning restore 1591
	}
}
