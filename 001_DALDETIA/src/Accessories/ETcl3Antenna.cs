/*
 * Lists antenna choices, with NoAntenna fixed at zero as the default.
 */
namespace DALDETIA.Accessories
{
	public enum ETcl3Antenna
	{
		NoAntenna = 0,
		Emv_2570,
		Nfc_2489,
		Nfc_2581,
		IsoClass1_2521,
		IsoClass2_2522,
		IsoClass3_2523,
		IsoClass4_2524,
		IsoClass5_2525,
		IsoClass6_2526,
	}
}
