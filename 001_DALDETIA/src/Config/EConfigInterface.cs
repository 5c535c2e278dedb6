/*
 * Pin codes count up from None = 0, with PinC6 pinned to 6; contactless codes sit near 0x80, so
 * AntennaPanel5x is 0x83.
 */
namespace DALDETIA.Config
{
	public enum EConfigInterface
	{
		None,
		PinC1,
		PinC2,
		PinC3,
		PinC4,
    PinC6 = 6,
    PinC7,
		PinC8,
		Antenna = 0x80,
    Vicinity = 0x81,

		#region C-less Configuration Interface

		TypeA = 0x7F,
		TypeB = 0x7E,
		Felica = 0x7D,

	  PcdAntenna = 0x82,
    AntennaPanel5x
		#endregion C-less Configuration Interface
	}
}
