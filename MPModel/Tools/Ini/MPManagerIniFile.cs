using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MPModel.Tools.Ini
{
    /// <summary>
    /// Options of the spy helper, read once from the "Key=Value" lines of an ini file
    /// (MPMODEL_INI_FILE, by default MPManager.ini beside the assembly; section lines are
    /// skipped). A missing file or key gives false, and 0 for the trace level.
    /// </summary>
    public sealed class MPManagerIniFile
    {
        #region FIELDS

        private const string IniFileVariable = "MPMODEL_INI_FILE";
        private const string DefaultIniFileName = "MPManager.ini";

        private static readonly Lazy<MPManagerIniFile> m_instance = new Lazy<MPManagerIniFile>(() => new MPManagerIniFile());

        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region CONSTRUCTORS

        private MPManagerIniFile()
        {
            var path = Environment.GetEnvironmentVariable(IniFileVariable);
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultIniFileName);
            }
            if (!File.Exists(path))
            {
                return;
            }
            foreach (var line in File.ReadAllLines(path))
            {
                var text = line.Trim();
                var separator = text.IndexOf('=');
                if (separator > 0 && !text.StartsWith(";") && !text.StartsWith("["))
                {
                    m_values[text.Substring(0, separator).Trim()] = text.Substring(separator + 1).Trim();
                }
            }
        }

        #endregion

        #region PROPERTIES

        /// <summary>The options read from the ini file.</summary>
        public static MPManagerIniFile Instance
        {
            get { return m_instance.Value; }
        }

        /// <summary>Shows the spy helper's window (minimised).</summary>
        public bool DisplaySpyProcessWindow
        {
            get { return GetBool("DisplaySpyProcessWindow"); }
        }

        /// <summary>Debug mode: longer waits and the helper's debug option.</summary>
        public bool DebugMode
        {
            get { return GetBool("DebugMode"); }
        }

        /// <summary>Trace level given to the spy helper.</summary>
        public int SpyProcessTraceLevel
        {
            get
            {
                string value;
                int level;
                return m_values.TryGetValue("SpyProcessTraceLevel", out value)
                       && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out level) ? level : 0;
            }
        }

        /// <summary>The spy helper logs to its console instead of a file.</summary>
        public bool RedirectLogToConsole
        {
            get { return GetBool("RedirectLogToConsole"); }
        }

        /// <summary>The spy helper also dumps the raw data into a file.</summary>
        public bool DumpDataIntoFile
        {
            get { return GetBool("DumpDataIntoFile"); }
        }

        #endregion

        #region METHODS

        private bool GetBool(string key)
        {
            string value;
            bool flag;
            return m_values.TryGetValue(key, out value) && bool.TryParse(value, out flag) && flag;
        }

        #endregion
    }
}
