using System;
using MPModel.Tools;

namespace MPModel.Exceptions
{
    /// <summary>
    /// Error reporting helpers.
    /// </summary>
    public static class CErrorTools
    {
        /// <summary>
        /// Writes an exception to the error trace (see <see cref="CFileTools.TraceError(Exception)"/>).
        /// </summary>
        public static void TraceError(Exception exception)
        {
            CFileTools.TraceError(exception);
        }
    }
}
