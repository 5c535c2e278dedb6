/*
 * Exposes a CSimulatorInfo, to code inside this assembly only, since the interface is internal.
 */
namespace DALDETIA.Protocol.Simulator
{
    internal interface ISimulatorLimits
    {
        CSimulatorInfo SimulatorInfo { get; }
    }
}
