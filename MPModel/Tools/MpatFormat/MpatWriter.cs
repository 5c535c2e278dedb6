using System.Globalization;
using System.IO;

namespace MPModel.Tools.MpatFormat
{
    /// <summary>
    /// Writes signals to text files: a first line "MPAT &lt;version&gt; &lt;sampling rate&gt;",
    /// then one line "&lt;time&gt; &lt;value&gt;" a point (invariant culture, round-trip format).
    /// </summary>
    public static class MpatWriter
    {
        /// <summary>
        /// Writes the signal to the file, replacing it.
        /// </summary>
        public static void WriteSignalInFile(string filePath, Signal signal, EMpatVersion version)
        {
            using (var writer = new StreamWriter(filePath, false))
            {
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "MPAT {0} {1}", (int)version, signal.Characteristics.SamplingRate));
                foreach (var point in signal.Points)
                {
                    writer.WriteLine(point.X.ToString("R", CultureInfo.InvariantCulture) + " " + point.Y.ToString("R", CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
