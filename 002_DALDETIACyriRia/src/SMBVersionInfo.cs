/*
 * Holds a motherboard's version strings plus debug and recovery flags. The flags are derived once,
 * at construction, from the system version text. After that, each property reads or writes its
 * field with no further processing.
 */
using System;

namespace DALDETIA.CyriRia
{
	public struct SMBVersionInfo
	{
		private string _deviceFamily;
		private string _deviceReference;
		private string _residentSoftVersion;
		private string _systemSoftVersion;
		private bool _isDebug;
		private bool _isRecoveryMode;

		public SMBVersionInfo(string deviceFamily, string deviceReference, string residentSoftVersion, string systemSoftVersion)
		{
			_deviceFamily = deviceFamily;
			_deviceReference = deviceReference;
			_residentSoftVersion = residentSoftVersion;
			// TrimEnd strips any run of trailing '.', 'D', 'B' or 'G' characters, in any order, so
			// "1.2.DBG" becomes "1.2" and "1.0D" also becomes "1.0".
			_systemSoftVersion = systemSoftVersion.TrimEnd(new char[] { '.', 'D', 'B', 'G' });
			// The debug flag is tested on the untrimmed argument, so only an exact ".DBG" suffix
			// sets it.
			_isDebug = systemSoftVersion.EndsWith(".DBG");
			_isRecoveryMode = false;
		}

		public SMBVersionInfo(string deviceFamily, string deviceReference, string residentSoftVersion, string systemSoftVersion, bool recoveryMode)
			: this(deviceFamily, deviceReference, residentSoftVersion, systemSoftVersion)
		{
			_isRecoveryMode = recoveryMode;
		}

		public string DeviceFamily
		{
			get { return _deviceFamily; }
			set { _deviceFamily = value; }
		}

		public string DeviceReference
		{
			get { return _deviceReference; }
			set { _deviceReference = value; }
		}

		public string ResidentSoftVersion
		{
			get { return _residentSoftVersion; }
			set { _residentSoftVersion = value; }
		}

		public string SystemSoftVersion
		{
			get { return _systemSoftVersion; }
			set { _systemSoftVersion = value; }
		}

		public bool IsDebug
		{
			get { return _isDebug; }
			set { _isDebug = value; }
		}

		public bool IsRecoveryMode
		{
			get { return _isRecoveryMode; }
			set { _isRecoveryMode = value; }
		}
	}
}
