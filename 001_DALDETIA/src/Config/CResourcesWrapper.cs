
/*
 * Caches the EPP_Vol resource string once, on first use of the class.
 */
namespace DALDETIA.Config
{
    public static class CResourcesWrapper
    {
        static CResourcesWrapper()
        {
            EPP_Vol = CResources.EPP_Vol;
        }

        internal static string EPP_Vol { get; private set; }
    }
}
