using System.IO;
using MPModel.Interfaces;

namespace MPSpy.Business.SpyObjects
{
    /// <summary>
    /// Context of one spy download: where the records go and who reads them from the device.
    /// </summary>
    public class CThreadDataClient
    {
        /// <summary>Spy log file of a download to file.</summary>
        public string LogFilename { get; set; }

        /// <summary>Reads the records sent by the device.</summary>
        public ISpyDownloader SpyDownloader { get; set; }

        /// <summary>True for a download into a caller's stream.</summary>
        public bool StreamingSpyEnabled { get; set; }

        /// <summary>Stream the records are written to.</summary>
        public Stream WriteStream { get; set; }
    }
}
