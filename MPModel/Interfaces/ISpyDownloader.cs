using System.ComponentModel;
using System.Threading;

namespace MPModel.Interfaces
{
    /// <summary>
    /// Back channel on which the board pushes spy records (int32 type, int32 length, then length
    /// bytes; integers little-endian) once told the target returned by
    /// <see cref="CreateSpySocket"/>.
    /// </summary>
    public interface ISpyDownloader
    {
        /// <summary>
        /// Opens the back channel and returns the target to send to the board ("port:ip").
        /// </summary>
        /// <param name="threadDataClient">Context of the download (not read by the channel).</param>
        string CreateSpySocket(object threadDataClient);

        /// <summary>Waits for the board to connect to the back channel.</summary>
        void InitReceptionSocket(object threadDataClient);

        /// <summary>Closes the back channel's listening side.</summary>
        void FreeSpySocket();

        /// <summary>Closes the board's connection to the back channel.</summary>
        void FreeReceptionSocket();

        /// <summary>Reads an int32; on failure or cancellation sets error and returns 0.</summary>
        int GetNextInt32(ref bool error, BackgroundWorker worker);

        /// <summary>Reads count bytes; on failure or cancellation sets error and returns null.</summary>
        byte[] GetData(bool cancellationPending, int count, BackgroundWorker worker, ref bool error);

        /// <summary>Reads an int32; throws on cancellation or failure. While endJob is true, no data
        /// within the read timeout is a failure too.</summary>
        int GetNextInt32(CancellationToken cancellationToken, bool endJob);

        /// <summary>Reads count bytes; throws as <see cref="GetNextInt32(CancellationToken, bool)"/>.</summary>
        byte[] GetData(CancellationToken cancellationToken, int count, bool endJob);
    }
}
