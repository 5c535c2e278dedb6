/*
 * Static trace log: each non-empty line is stamped with the time of day to the millisecond and
 * appended to the file named by Filename. Before each append, the file is deleted if it has grown
 * beyond MAX_SIZE bytes, so it restarts rather than growing without end. I/O and other
 * SystemException errors are swallowed, so logging does not interrupt callers.
 */
using System;
using Alphaleonis.Win32.Filesystem;

namespace DALDETIA.CyriRia.Communicator
{
    [Obsolete("Use CTraceCom from MPModel.Communication")]
    public static class CTraceCom
    {
        private static bool m_enabled = true;
        private static string m_filename = "c:\\mpcom.log";
        private const long MAX_SIZE = 5000000;

        public static bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public static string Filename
        {
            get { return m_filename; }
            set { m_filename = value; }
        }

        public static void WriteLine(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            if (Enabled)
            {
                try
                {
                    ClearOldFile();

                    var time = DateTime.Now;
                    // For example, a call at 9:05:03.007 with "ABOR 1\r" writes "09:05:03.007 -
                    // ABOR 1" followed by CRLF; only the time of day is recorded.
                    var logText = time.Hour.ToString("00") + ":" + time.Minute.ToString("00") + ":" + time.Second.ToString("00") + "." + time.Millisecond.ToString("000") + " - " + line.Trim('\n', '\0', '\r') + "\r\n";

                    File.AppendAllText(m_filename, logText);
                }
                catch (System.IO.IOException)
                {
                }
                catch (SystemException)
                {
                }
            }
        }

        private static void ClearOldFile()
        {
            if (File.Exists(m_filename))
            {
                var fileInfo = new FileInfo(m_filename);
                // The size check runs before each append, so the file can end just above 5,000,000
                // bytes until the next write clears it.
                if (fileInfo.Length > MAX_SIZE)
                {
                    fileInfo.Delete();
                }
            }
        }
    }
}
