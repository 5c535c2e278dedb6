/*
 * Lists a configuration interface's supported physical parameters and hands out each one by its
 * enum.
 */
using System.Collections.ObjectModel;

namespace DALDETIA.Config
{
	public interface IConfigInterface
	{
		ReadOnlyCollection<EPhysicalParameter> PhysicalParameterCollection { get; }
		IPhysicalParameter GetPhysicalParameter(EPhysicalParameter physicalParameter);
		EConfigInterface EnumType { get; }
	}
}
