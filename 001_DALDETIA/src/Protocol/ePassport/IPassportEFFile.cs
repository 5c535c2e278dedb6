
namespace DALDETIA.Protocol.ePassport
{    
    /// <summary>
    /// An EF file adds selection through SELECT and reports progress while it loads.
    /// </summary>
    public interface IPassportEFFile : IPassportFile
    {
        /// <summary>
        /// This event is raised during file loading.
        /// </summary>
        event CLogProgressEventArgs.LogProgressEventHandler LogProgress;

        /// <summary>
        /// Select a file through SELECT APDU.
        /// </summary>
        void SelectFile();
    }
}
