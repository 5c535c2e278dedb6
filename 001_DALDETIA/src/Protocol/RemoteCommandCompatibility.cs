/*
 * Compatibility result plus two board versions; IsCompatible starts true, so only an explicit
 * false marks a mismatch.
 */
namespace DALDETIA.Protocol
{
    public class RemoteCommandCompatibility
    {
        public RemoteCommandCompatibility()
        {
            IsCompatible = true;
        }

        public bool IsCompatible { get; set; }

        public CDBVersion DaughterboardVersion { get; set; }
        public CMBVersion MoterboardVersion { get; set; }
    }

    
}
