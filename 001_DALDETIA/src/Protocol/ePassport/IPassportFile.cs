
namespace DALDETIA.Protocol.ePassport
{
    /// <summary>
    /// Returns the raw bytes of the whole file.
    /// </summary>
    public interface IPassportFile
    {
        /// <summary>
        /// Get all the raw content of the passport file for saving in a file or custom loading purposes.
        /// </summary>
        /// <returns>Raw bytes</returns>
        byte[] GetCompleteData();
    }
}
