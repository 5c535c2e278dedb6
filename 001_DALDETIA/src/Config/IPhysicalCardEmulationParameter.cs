/*
 * Exposes a read-write IsCardEmulation flag for parameters that implement it.
 */
namespace DALDETIA.Config
{
	public interface IPhysicalCardEmulationParameter
	{
		bool IsCardEmulation { get; set; }
	}
}
