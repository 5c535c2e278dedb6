/*
 * Reads version data of one coupler from the device on first use and caches it in fields. Each
 * getter treats a null, empty or zero backing field as unread and only then calls a query method.
 * That method reaches the device through the motherboard communication object, and only while the
 * communicator reports a connection; otherwise the field stays unread, the getter returns null or
 * zero, and the next read tries again. GetCouplerInfo fills driver version, module ID, module
 * config and FPGA revision in one call, so reading any of them caches the others. HardVersion is
 * composed from SerialNumber and HardRevision, and setters overwrite the cache, so setting an
 * unread value forces a new query.
 */
using System.Globalization;
using System.Text;
using MPModel.Interfaces;
using DALDETIA.CyriRia;

namespace DALDETIA
{
    /// <summary>
    /// Version information of a coupler board, read from the device on demand.
    /// </summary>
    public class CDBVersion
    {
        #region Private Members
        /// <summary>
        /// The mimevia code serial number.
        /// </summary>
        private const int MimeviaCodeSerialNumber = 907;

        /// <summary>
        /// The unknown id.
        /// </summary>
        private const string UnknownId = "xxxx";

        /// <summary>
        /// The m_driver version.
        /// </summary>
        private string _driverVersion;

        /// <summary>
        /// The m_hard revision.
        /// </summary>
        private string _hardRevision;

        /// <summary>
        /// The m_hard version.
        /// </summary>
        private string _hardVersion;

        /// <summary>
        /// The m_fpga version.
        /// </summary>
        private int _fpgaVersion;

        /// <summary>
        /// The m_Fpga revision.
        /// </summary>
        private int? _fpgaRevision;

        /// <summary>
        /// The m_module id.
        /// </summary>
        private int _moduleID;

        /// <summary>
        /// The m_serial number.
        /// </summary>
        private string _serialNumber;

        #endregion

        #region Internal Methods

        #region Public Properties
        public string DriverVersion
        {
            get
            {
                // An empty string counts as unread, so a device that reports an empty driver
                // version is queried again on each read.
                if (string.IsNullOrEmpty(_driverVersion))
                {
                    GetCouplerInfo();
                }

                return _driverVersion;
            }

            set
            {
                _driverVersion = value;
            }
        }

        public string HardRevision
        {
            get
            {
                if (string.IsNullOrEmpty(_hardRevision))
                {
                    // This stays null while disconnected, which also keeps HardVersion from being
                    // composed.
                    GetHardwareRevision();
                }

                return _hardRevision;
            }

            set
            {
                _hardRevision = value;
            }
        }

        public string HardVersion
        {
            get
            {
                // The composed string is cached only when both parts were read; if either is null,
                // null is returned and the next read retries.
                if (string.IsNullOrEmpty(_hardVersion))
                {
                    string serialNumber = SerialNumber;
                    string hardRevision = HardRevision;

                    if (serialNumber != null && hardRevision != null)
                    {
                        var stringBuilder = new StringBuilder();
                        // Example: serial "123456789012" and revision "B" give "907" + "1234" +
                        // "B" + "-" + "56789012", that is "9071234B-56789012".
                        stringBuilder.Append(MimeviaCodeSerialNumber.ToString(CultureInfo.InvariantCulture));

                        stringBuilder.Append(serialNumber.Length >= 4 ? SerialNumber.Substring(0, 4) : UnknownId);
                        stringBuilder.Append(hardRevision.Length > 0 ? HardRevision : "x");
                        stringBuilder.Append("-");

                        // The suffix depends on the serial length: 12 or more takes the eight
                        // characters after the first four and drops the rest, 8 to 11 takes four
                        // ("12345678" gives "5678"), and anything shorter gives "xxxx".
                        if (serialNumber.Length >= 12)
                        {
                            stringBuilder.Append(SerialNumber.Substring(4, 8));
                        }
                        else if (serialNumber.Length >= 8)
                        {
                            stringBuilder.Append(SerialNumber.Substring(4, 4));
                        }
                        else
                        {
                            stringBuilder.Append(UnknownId);
                        }

                        _hardVersion = stringBuilder.ToString();
                    }
                }

                return _hardVersion;
            }

            set
            {
                _hardVersion = value;
            }
        }

        public double FpgaVersion
        {
            get
            {
                // Module config is the integer part and the revision is the fraction: config 3
                // with revision 5 gives 3.5, and with revision 12 gives 3.12.
                return (ModuleConfig) + (FpgaRevision < 10 ? FpgaRevision / 10d : FpgaRevision / 100d);
            }
        }

        public int ModuleConfig
        {
            get
            {
                // Zero counts as unread, so a module config of 0 causes a query on every read.
                if (_fpgaVersion == 0)
                {
                    GetCouplerInfo();
                }

                return _fpgaVersion;
            }

            set
            {
                _fpgaVersion = value;
            }
        }

        public int FpgaRevision
        {
            get
            {
                // The nullable field lets a revision of 0 count as read; before any successful
                // query this returns 0.
                if (_fpgaRevision == null)
                {
                    GetCouplerInfo();
                }

                return _fpgaRevision ?? 0;
            }

            set
            {
                _fpgaRevision = value;
            }
        }

        public int ModuleID
        {
            get
            {
                // As with ModuleConfig, an ID of 0 is queried again on each read.
                if (_moduleID == 0)
                {
                    GetCouplerInfo();
                }

                return _moduleID;
            }

            set
            {
                _moduleID = value;
            }
        }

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

            set
            {
                _serialNumber = value;
            }
        }

        #endregion

        #region Communication
        /// <summary>
        /// Asks for the coupler information
        /// </summary>
        private void GetCouplerInfo()
        {
             // Without a connected communicator nothing is sent and all four fields keep their
             // previous values.
             if (_communicator != null && _communicator.IsConnected)
             {
                 SCouplerInfo result = _comMB.GetCouplerInfo(_couplerNumber);
                 _driverVersion = result.CouplerDriverVersion;
                 _moduleID = result.ModuleID;
                 _fpgaVersion = result.ModuleConfig;
                 _fpgaRevision = result.FpgaRevision;           
             }
        }

        /// <summary>
        /// Asks for the serial number.
        /// </summary>
        private void GetSerialNumber()
        {
             if (_communicator != null && _communicator.IsConnected)
             {
                 long result = _comMB.GetCouplerSerialNumber(_couplerNumber);
                 // The numeric serial is stored as invariant-culture decimal text, which is the
                 // form HardVersion slices by position.
                 _serialNumber = result.ToString(CultureInfo.InvariantCulture);
             }
        }

        /// <summary>
        /// Asks for the hardware revision
        /// </summary>
        private void GetHardwareRevision()
        {
             if (_communicator != null && _communicator.IsConnected)
             {
                 _hardRevision = _comMB.GetCouplerRevision(_couplerNumber);
             }
        }

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// The m_communicator.
        /// </summary>
        private readonly ISynchCommunicator _communicator;

        /// <summary>
        /// The m_com mother board.
        /// </summary>
        private readonly CComMotherBoard _comMB;

        /// <summary>
        /// The m_coupler number.
        /// </summary>
        private readonly byte _couplerNumber;
      #endregion

        /// <summary>
        /// Builds its own motherboard communication object over the given communicator, and the
        /// coupler number is passed with each query to address one coupler. The revision starts
        /// null so the first FpgaRevision read queries the device.
        /// </summary>
        internal CDBVersion(ISynchCommunicator communicator, byte couplerNumber)
        {
            _communicator = communicator;
            _comMB = new CComMotherBoard(communicator);
            _couplerNumber = couplerNumber;
            _fpgaRevision = null;
        }
    }
}
