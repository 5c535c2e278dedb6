using System;
using System.Globalization;
using System.Text.RegularExpressions;
using MPModel.Conversions;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA
{
    /// <summary>
    /// CMBVersion class allows getting, setting and managing mother board information.
    /// Reading values of the CMBVersion class properties will trigger a communication with the mother board.
    /// </summary>
    public class CMBVersion
    {
        #region Constructors

        /// <summary>
        /// Constructor of CMBVersion class.
        /// </summary>
        /// <param name="communicator">Object of CCommntorMB that implements ICommunicator interface.</param>
        internal CMBVersion(ISynchCommunicator communicator)
        {
            // The motherboard command object shares this communicator, so queries fail or are
            // skipped together with the connection.
            _communicator = communicator;
            _comMB = new CComMotherBoard(_communicator);
        }
        /// <summary>
        /// Without a communicator, every lazy getter skips its request and returns only what was
        /// set through the setters.
        /// </summary>
        internal CMBVersion()
        {
            
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets and sets mother board version.
        /// Reading value of this property will trigger a mp300 request if the value is null.
        /// <remarks>
        /// If calling a set method no internal verification are made. Value is stored internally to avoid sending multiple request.
        /// </remarks>
        /// </summary>
        public string BootVersion
        {
            get
            {
                // A null or empty value means "not read yet", so a device that really reports an
                // empty string is queried again on every read.
                if (string.IsNullOrEmpty(_bootVersion))
                {
                    GetMP300Version();
                }
                return _bootVersion;
            }
            set { _bootVersion = value; }
        }

        public byte? CpldVersion
        {
            get
            {
                // On a "500" reference these hardware versions are not reported and null is
                // returned. The check uses the cached reference without reading it first, so
                // before any version request the device is queried as usual.
                if (_reference == "500")
                    return null;

                // Zero is treated as "not read yet" like null, so a genuine zero version triggers
                // a new request on every read.
                if (_cpldVersion == 0 || _cpldVersion == null)
                    GetCpldFpgaCpu();
                return _cpldVersion;
            }
            set { _cpldVersion = value; }
        }

        /// <summary>
        /// Gets and sets CPU version.
        /// Reading value of this property will trigger a mp300 request if the value is null.
        /// <remarks>
        /// If calling a set method no internal verification are made. Value is stored internally to avoid sending multiple request.
        /// </remarks>
        /// </summary>
        public string CPUVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_cpuVersion))
                {
                    GetCpldFpgaCpu();
                }
                return _cpuVersion;
            }
            set { _cpuVersion = value; }
        }

        /// <summary>
        /// Gets and sets mother board family.
        /// Reading value of this property will trigger a mp300 request if the value is null.
        /// <remarks>
        /// If calling a set method no internal verification are made. Value is stored internally to avoid sending multiple request.
        /// </remarks>
        /// </summary>
        public string Family
        {
            get
            {
                if (string.IsNullOrEmpty(_family))
                {
                    GetMP300Version();
                }
                return _family;
            }
            set { _family = value; }
        }
        public byte? FpgaVersion
        {
            get
            {
                if (_reference == "500")
                    return null;

                if (_fpgaVersion == 0 || _fpgaVersion == null)
                    GetCpldFpgaCpu();
                return _fpgaVersion;
            }
            set { _fpgaVersion = value; }
        }

        /// <summary>
        /// Unlike the other properties, this one holds only what was assigned and never queries the
        /// device.
        /// </summary>
        public string FpgaVersionString
        {
            get
            {
                return _fpgaVersionString;
            }
            set { _fpgaVersionString = value; }
        }

        /// <summary>
        /// Gets and sets mother board product version.
        /// Reading value of this property will trigger a mp300 request if the value is null.
        /// <remarks>
        /// If calling a set method no internal verification are made. Value is stored internally to avoid sending multiple request.
        /// </remarks>
        /// </summary>
        public string ProductVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_productVersion))
                {
                    GetProductVersion();
                }
                return _productVersion;
            }
            set { _productVersion = value; }
        }

        /// <summary>
        /// Gets and sets mother board reference.
        /// Reading value of this property will trigger a mp300 request if the value is not correct.
        /// (There is no way to specify if the value is null or not initialized, therefore it is possible that values are not correct and cannot detect.)
        /// <remarks>
        /// If calling a set method no internal verification are made. Value is stored internally to avoid sending multiple request.
        /// </remarks>
        /// </summary>
        public string Reference
        {
            get
            {
                if (string.IsNullOrEmpty(_reference))
                {
                    GetMP300Version();
                }
                return _reference;
            }
            set { _reference = value; }
        }

        /// <summary>
        /// Gets and sets mother board serial number.
        /// Reading value of this property will trigger a mp300 request if the value is null.
        /// <remarks>
        /// If calling a set method no internal verification are made. Value is stored internally to avoid sending multiple request.
        /// Serial number is processed before send in getter, string smaller than 8 char will trigger an error, and return an incorrect mb serial number
        /// </remarks>
        /// </summary>
        public string SerialNumber
        {
            get
            {
                if (string.IsNullOrEmpty(_serialNumber))
                {
                    GetSerialNumber();
                }
                return _serialNumber;
            }
            set { _serialNumber = value; }
        }
        /// <summary>
        /// Holds the serial after cleanup but before the dots are inserted.
        /// </summary>
        public string UnformatedSerialNumber
        {
            get
            {
                if (string.IsNullOrEmpty(_unformatedSerialNumber))
                {
                    GetSerialNumber();
                }
                return _unformatedSerialNumber;
            }
            set { _unformatedSerialNumber = value; }
        }

        /// <summary>
        /// Holds the raw converted hex string before any filtering, including a terminator and
        /// padding if present.
        /// </summary>
        public string EntierSerialNumber
        {
            get
            {
                if (string.IsNullOrEmpty(_entierSerialNumber))
                {
                    GetSerialNumber();
                }
                return _entierSerialNumber;
            }
            set { _entierSerialNumber = value; }
        }

        /// <summary>
        /// Plain stored value with no device request.
        /// </summary>
        public string BoardId { get; set; }

        public string Identifier
        {
            get
            {
                if (string.IsNullOrEmpty(_identifier))
                {
                    GetIdentifier();
                }
                return _identifier;
            }
            set { _identifier = value; }
        }

        public string StackVersion
        {
            get
            {
                if (_reference == "500")
                    return null;

                if (string.IsNullOrEmpty(_stackVersion))
                    GetStackVersion();
                return _stackVersion;
            }
            set { _stackVersion = value; }
        }
        public string SystemVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_systemVersion))
                {
                    GetMP300Version();
                }
                return _systemVersion;
            }
            set { _systemVersion = value; }
        }

        public string KernelVersion
        {
            get
            {
                // Only null triggers a request here. A non-500 board stores an empty string, so
                // the empty value stays cached and is not fetched again.
                if (_kernelVersion == null)
                {
                    GetMP300Version();
                }
                return _kernelVersion;
            }
            set { _kernelVersion = value; }
        }

        public string RootfsDate
        {
            get
            {
                if (_rootFsDate == null)
                {
                    GetMP300Version();
                }
                return _rootFsDate;
            }
            set { _rootFsDate = value; }
        }

        /// <summary>
        /// This value is set only by the "500" path. On other boards it stays null and every read
        /// sends the version request again.
        /// </summary>
        public string KernelRevision
        {
            get
            {
                if (_kernelRevision == null)
                {
                    GetMP300Version();
                }
                return _kernelRevision;
            }
            set { _kernelRevision = value; }
        }        

        public string Q7CpuIdentifier
        {
            get
            {
                if (_q7CpuIdent == null)
                {
                    GetMP300Version();
                }
                return _q7CpuIdent;
            }
            set { _q7CpuIdent = value; }
        }

        public string Q7CpuRevision
        {
            get
            {
                if (_q7CpuRevision == null)
                {
                    GetMP300Version();
                }
                return _q7CpuRevision;
            }
            set { _q7CpuRevision = value; }
        }

        public bool RecoveryMode
        {
            get
            {
                // Recovery mode comes from the same reply as the reference, so an empty reference
                // is used as the "not read yet" marker.
                if (string.IsNullOrEmpty(_reference))
                {
                    GetMP300Version();
                }
                return _recoveryMode;
            }
            set { _recoveryMode = value; }
        }

        public bool SystemDebug { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads the Q7 module details that "500" boards report separately from the main version
        /// reply. The CPU serial and revision are formatted as lowercase hex without a prefix.
        /// </summary>
        private void GetMP500Version()
        {
            SQ7Info deviceVersion = _comMB.GetQ7Version();
            _bootVersion = deviceVersion.BootLoaderVersion;
            _rootFsDate = deviceVersion.RootFSDate;
            _kernelVersion = deviceVersion.KernelVersion;
            _kernelRevision = deviceVersion.KernelRevision;
            _q7CpuIdent = deviceVersion.CpuSerial.ToString("x");
            _q7CpuRevision = deviceVersion.CpuRevision.ToString("x");
        }

        /// <summary>
        /// One request fills family, reference, recovery mode, system version and debug flag. The
        /// reference then decides where the boot and kernel fields come from.
        /// </summary>
        private void GetMP300Version()
        {
            // When disconnected, the method does nothing and the fields keep their previous
            // values, possibly null.
            if ((_communicator != null && _communicator.IsConnected))
            {
                SMBVersionInfo reqResult = _comMB.GetVersion();
                _family = reqResult.DeviceFamily;
                _reference = reqResult.DeviceReference;
                _recoveryMode = reqResult.IsRecoveryMode;
                // The reference must be stored before this test, because later getters use the
                // cached "500" value to return null for CPLD, FPGA and stack.
                if (_reference == "500")
                {
                    GetMP500Version();
                }
                else
                {
                    _bootVersion = reqResult.ResidentSoftVersion;
                    // Empty strings mark these fields as read so that the null-checking getters do
                    // not send another request.
                    _rootFsDate = string.Empty;
                    _kernelVersion = string.Empty;
                    _q7CpuIdent = string.Empty;
                    _q7CpuRevision = string.Empty;
                }
                _systemVersion = reqResult.SystemSoftVersion;
                SystemDebug = reqResult.IsDebug;
            }
        }

        private void GetCpldFpgaCpu()
        {
            if ((_communicator != null && _communicator.IsConnected))
            {
                SCpuHardVersion reqResult = _comMB.GetHardConfig();
                _cpuVersion = reqResult.CpuID.ToString(CultureInfo.InvariantCulture);
                // Both values are cast to byte, so anything above 255 keeps only its low 8 bits.
                _cpldVersion = (byte)reqResult.CpldVersion;
                _fpgaVersion = (byte)reqResult.HardConfig;
            }
        }

        private void GetSerialNumber()
        {
            if ((_communicator != null && _communicator.IsConnected))
            {
                var reqResultSN = _comMB.GetSerialNumber();
                // The conversion result is stored unchanged as the entire serial number before
                // cleanup.
                string serialNumber = CHexTools.ConvertHexString(reqResultSN);
                _entierSerialNumber = serialNumber;
                // Removes every character outside 7-bit ASCII so that later lengths and insert
                // positions count only plain characters.
                serialNumber = Regex.Replace(serialNumber, @"[^\u0000-\u007F]", string.Empty);
                int indexTerminaison = -1;
                // Drops everything from the first NUL onward, so padding after the terminator is
                // ignored.
                if ((indexTerminaison = serialNumber.IndexOf('\0')) != -1)
                {
                    serialNumber = serialNumber.Substring(0, indexTerminaison);
                }
                serialNumber = serialNumber.Replace("\n", "").Replace("\r", "");
                _unformatedSerialNumber = serialNumber;
                // A serial longer than 8 characters gets dots after the 3rd, 5th and 7th original
                // characters, for example "ABCDEFGHIJ" becomes "ABC.DE.FG.HIJ". Each insert
                // position accounts for the dots already inserted.
                if (serialNumber.Length > 8)
                {
                    serialNumber = serialNumber.Insert(3, ".");
                    serialNumber = serialNumber.Insert(6, ".");
                    serialNumber = serialNumber.Insert(9, ".");
                }
                else
                {
                    // A serial of 8 characters or fewer is traced as an error, not thrown, and
                    // replaced by a zero placeholder in the same dotted layout. The unformatted
                    // value keeps the short string.
                    Exception exception = new CMP300Exception("Invalid Serial Number: " + serialNumber, "CMBVersion", "GetSerialNumber", Environment.StackTrace);
                    serialNumber = "000.00.00.0000";
                    CErrorTools.TraceError(exception);
                }
                _serialNumber = serialNumber;
            }
        }

        private void GetIdentifier()
        {
            if ((_communicator != null && _communicator.IsConnected))
            {
                _identifier = _comMB.GetIdentifier();
            }
        }

        private void GetStackVersion()
        {
            if ((_communicator != null && _communicator.IsConnected))
            {
                _stackVersion = _comMB.GetStackVersion();
            }
        }

        private void GetProductVersion()
        {
            if ((_communicator != null && _communicator.IsConnected))
            {
                _productVersion = _comMB.GetProductVersion();
            }
        }

        #endregion Methods

        #region Fields

        /// <summary>
        /// Read-only and set once, so the class never switches to another connection.
        /// </summary>
        private readonly ISynchCommunicator _communicator;
        private readonly CComMotherBoard _comMB;
        private string _bootVersion;
        private string _rootFsDate;
        private byte? _cpldVersion;
        private string _cpuVersion;
        private string _family;
        private byte? _fpgaVersion;
        private string _productVersion;
        private string _reference;
        private string _serialNumber;
        private string _unformatedSerialNumber;
        private string _identifier;
        private string _stackVersion;
        private string _systemVersion;
        private string _kernelVersion;
        private string _kernelRevision;
        private string _q7CpuIdent;
        private string _q7CpuRevision;
        private bool _recoveryMode;
        private string _fpgaVersionString;
        private string _entierSerialNumber;
        #endregion Fields
    }
}
