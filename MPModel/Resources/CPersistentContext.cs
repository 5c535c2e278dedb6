using System;
using System.Collections.Generic;
using System.IO;

namespace MPModel.Resources
{
    /// <summary>
    /// Settings of the library. Each value is read once: first from the environment variable
    /// MPMODEL_&lt;NAME&gt; (e.g. MPMODEL_REMOTETCPPORT), then from a "Name=Value" line of the
    /// settings file (MPMODEL_SETTINGS_FILE, by default MPModel.settings beside the assembly),
    /// else the default.
    /// </summary>
    public static class CPersistentContext
    {
        #region FIELDS

        private const string SettingsFileVariable = "MPMODEL_SETTINGS_FILE";
        private const string DefaultSettingsFileName = "MPModel.settings";
        private const string VariablePrefix = "MPMODEL_";

        private static readonly Lazy<Dictionary<string, string>> m_fileSettings =
            new Lazy<Dictionary<string, string>>(ReadSettingsFile);

        private static readonly Lazy<int> m_remoteTcpPort = new Lazy<int>(() => GetInt("RemoteTcpPort", 5000));
        private static readonly Lazy<int> m_broadcastSenderUdpPort = new Lazy<int>(() => GetInt("BroadcastSenderUdpPort", 5001));
        private static readonly Lazy<int> m_broadcastReceiverUdpPort = new Lazy<int>(() => GetInt("BroadcastReceiverUdpPort", 5002));
        private static readonly Lazy<string> m_spyExternalProgramName = new Lazy<string>(() => GetString("SpyExternalProgramName", "SpyHelper.exe"));
        private static readonly Lazy<string> m_spyPipeNameFormat = new Lazy<string>(() => GetString("SpyPipeNameFormat", "SpyPipe{0}"));
        private static readonly Lazy<string> m_embeddedLicensesDirectory = new Lazy<string>(() =>
            GetString("EmbeddedLicensesDirectory", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Licenses")));

        #endregion

        #region PROPERTIES

        /// <summary>TCP port of the board's command server.</summary>
        public static int RemoteTcpPort
        {
            get { return m_remoteTcpPort.Value; }
        }

        /// <summary>UDP port that discovery binds and broadcasts to.</summary>
        public static int BroadcastSenderUdpPort
        {
            get { return m_broadcastSenderUdpPort.Value; }
        }

        /// <summary>UDP port of the discovery replies.</summary>
        public static int BroadcastReceiverUdpPort
        {
            get { return m_broadcastReceiverUdpPort.Value; }
        }

        /// <summary>File name of the spy helper program, beside the assembly.</summary>
        public static string SpyExternalProgramName
        {
            get { return m_spyExternalProgramName.Value; }
        }

        /// <summary>Name of the spy helper's pipe; {0} is the process id.</summary>
        public static string SpyPipeNameFormat
        {
            get { return m_spyPipeNameFormat.Value; }
        }

        /// <summary>Directory of the licences description file; created when first read.</summary>
        public static string EmbeddedLicensesDirectory
        {
            get
            {
                Directory.CreateDirectory(m_embeddedLicensesDirectory.Value);
                return m_embeddedLicensesDirectory.Value;
            }
        }

        #endregion

        #region METHODS

        private static string GetString(string name, string defaultValue)
        {
            var value = Environment.GetEnvironmentVariable(VariablePrefix + name.ToUpperInvariant());
            if (string.IsNullOrEmpty(value) && !m_fileSettings.Value.TryGetValue(name, out value))
            {
                value = defaultValue;
            }
            return value;
        }

        private static int GetInt(string name, int defaultValue)
        {
            return int.Parse(GetString(name, defaultValue.ToString()), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the "Name=Value" lines of the settings file; blank lines and lines starting with
        /// '#' are skipped. A missing file gives no setting.
        /// </summary>
        private static Dictionary<string, string> ReadSettingsFile()
        {
            var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var path = Environment.GetEnvironmentVariable(SettingsFileVariable);
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultSettingsFileName);
            }
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var text = line.Trim();
                    var separator = text.IndexOf('=');
                    if (text.Length == 0 || text.StartsWith("#") || separator <= 0)
                    {
                        continue;
                    }
                    settings[text.Substring(0, separator).Trim()] = text.Substring(separator + 1).Trim();
                }
            }
            return settings;
        }

        #endregion
    }
}
