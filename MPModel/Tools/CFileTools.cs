using System;
using System.Diagnostics;
using System.IO;

namespace MPModel.Tools
{
    /// <summary>
    /// File helpers and error logging; errors go to the trace listeners (System.Diagnostics.Trace).
    /// </summary>
    public static class CFileTools
    {
        #region METHODS

        /// <summary>
        /// Writes an error message to the trace.
        /// </summary>
        public static void TraceError(string message)
        {
            Trace.TraceError(message);
        }

        /// <summary>
        /// Writes an exception, with its inner exceptions and stack, to the trace.
        /// </summary>
        public static void TraceError(Exception exception)
        {
            Trace.TraceError(exception == null ? "null exception" : exception.ToString());
        }

        /// <summary>
        /// Creates the directory of a file path when it does not exist.
        /// </summary>
        public static void CreateDirectoryIfNecessary(string filePath)
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Makes an existing file writable again by clearing its read-only, hidden and system
        /// attributes. A file held open by another process stays held.
        /// </summary>
        public static void UnlockFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.SetAttributes(filePath, FileAttributes.Normal);
            }
        }

        #endregion
    }
}
