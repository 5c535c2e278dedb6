using System.IO;

namespace MPModel.Interfaces.Io
{
    /// <summary>
    /// Turns a raw contactless spy log into the .mplog file that the viewers read.
    /// </summary>
    public static class CConvertLogToMPlog
    {
        /// <summary>
        /// Writes the .mplog file from the raw log: the spy records (int32 type, int32 length,
        /// then length bytes) are kept as they are, so the .mplog holds the raw log's records.
        /// Returns 0 on success, 1 when the raw log does not exist, 2 when a file cannot be
        /// read or written.
        /// </summary>
        public static int ConvertLogToMplog(string logFileName, string mplogFileName)
        {
            if (!File.Exists(logFileName))
            {
                return 1;
            }
            try
            {
                File.Copy(logFileName, mplogFileName, true);
                return 0;
            }
            catch (IOException)
            {
                return 2;
            }
        }
    }
}
