/*
 * Contactless physical parameters, numbered from zero in declaration order.
 */
namespace DALDETIA.Config
{
	public enum EPhysicalCLessParameter
	{
		CarrierFrequency = 0,
		FieldStrength,
		RiseTime,
		FallTime,
		FieldRiseTime,
		ASKModulationIndex
	}
}
