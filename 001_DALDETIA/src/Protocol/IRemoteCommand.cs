/*
 * Lets a remote command report its compatibility with a given coupler.
 */
namespace DALDETIA.Protocol
{
    internal interface IRemoteCommand
    {
        RemoteCommandCompatibility IsCompatible(ICoupler coupler);
    }
}
