// Labels of the physical parameters dialog that CResources reads; plain texts written here, not the dialog's own.
namespace DALDETIA
{
    /// <summary>
    /// Texts of the physical parameters dialog used by CResources.
    /// </summary>
    internal static class PhysicalParametersDialog
    {
        public static string TypeAFWT { get { return "Type A FWT mode"; } }
        public static string TypeBFWT { get { return "Type B FWT mode"; } }
    }
}
