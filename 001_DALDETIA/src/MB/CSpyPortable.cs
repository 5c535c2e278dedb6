using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;
using MPModel.Exceptions;
using MPModel.Enums;
using MPModel.Interfaces;
using MPModel.Conversions;
using DTO = DALDETIA4.Layers.Models;
using DALDETIA4.Layers.Devices;

namespace DALDETIA.MB
{
    /// <summary>
    /// This version is used with DALDETIA4
    /// </summary>
    public class CSpyPortable : IMB, IDeviceSDK4
    {
        /// <summary>
        /// Internal designation of the device.
        /// </summary>
        public const string DefaultName = "MP007";
        private bool _isConnected;
        private CMBVersion _version;
        /// <summary>
        /// Never assigned in the shown code, so Communicator and the couplers built from it receive
        /// null.
        /// </summary>
        private readonly ISynchCommunicator _communicator;
        private List<IDB> _dbList;
        private DTO.DeviceInfoLiences _info;
        private List<CLicense> _licenses;
        private readonly MP007FirmwareManager _firmwareManager;

        /// <summary>
        /// Creates the CSpyPortable class.
        /// </summary>
        /// <param name="communicator">Communicator instance to talk to the device.</param>
        /// <param name="serial">MP007 device serial</param>
        /// <exception cref="System.Exception">
        /// The resource of this module is locked by another application
        /// or
        /// MP007 doesn't respond
        /// </exception>
        public CSpyPortable(ISynchCommunicator communicator, string serial)
        {
            // Stays false after construction; CreateDbList builds no boards and Disconnect and
            // Reboot do nothing until IsConnected is set to true.
            _isConnected = false;

            //3 Create MP007
            Device = new DALDETIA4.Layers.Devices.Mp007();
            Device.InitializeInterfaces();

            //5 Get MP007 info
            try
            {
                // Any failure to connect is reported as the resource being locked, and the
                // original exception is dropped.
                Device.UsbConnect(serial);
            }
            catch (System.Exception)
            {
                throw new System.Exception("The resource of this module is locked by another application");
            }
            
            _info = Device.DeviceInfo();
            if (_info == null)
            {
                // Disconnect before throwing so the failed instance does not keep the USB
                // connection open.
                Device.Disconnect();
                throw new System.Exception("MP007 doesn't respond");
            }
            
            // The result is discarded, so _version stays null and the Version getter builds it
            // again later.
            CreateVersion();
            _firmwareManager = new MP007FirmwareManager(Device);
        }

        private CMBVersion CreateVersion()
        {
            var serialNumber = string.Empty;
            if (_info.SerialNumber != null)
            {
                // Each insert shifts the characters after it, so dots end up after the 3rd, 5th
                // and 7th original characters; "ABCDEFGHIJ" becomes "ABC.DE.FG.HIJ". The serial
                // needs at least 7 characters or Insert throws.
                serialNumber = _info.SerialNumber.Insert(3, ".");
                serialNumber = serialNumber.Insert(6, ".");
                serialNumber = serialNumber.Insert(9, ".");
            }

            var version = new CMBVersion
            {
                Family = "", 
                Reference = DefaultName, 
                SerialNumber = serialNumber, 
                FpgaVersionString = _info.VersionFPGA
            };

            //GetBoardId
            var boardId = Device.GetBoardId();

            //BoardId
            if (!string.IsNullOrEmpty(boardId))
            {
                version.BoardId = boardId;

                //525.58 2008.03.07 => F1
                byte[] hx = CHexTools.ConvertHexStringToBytes(boardId.Substring(4, 2));
                char[] ch = Encoding.UTF8.GetChars(hx);
                string id = new string(ch);
                if (id == "0") id = "";
                hx = CHexTools.ConvertHexStringToBytes(boardId.Substring(6, 2));
                ch = Encoding.UTF8.GetChars(hx);
                id +=  new String(ch);

                version.Identifier = "907" + boardId.Substring(0, 4) + id + "-" + boardId.Substring(8, 4);
            }

            return version;
        }

        private List<CLicense> CreateLicense()
        {
            var licenses = new List<CLicense>();

            if (_info == null || _info.LicenseList == null)
                return licenses;

            foreach (var lic in _info.LicenseList)
            {
                // Needs licence strings of at least 20 characters; characters 16-19 choose the
                // licence, and unknown codes are skipped.
                switch (lic.Substring(16, 4))
                {
                    case "4390":
                        licenses.Add(CLicense.LICENSE_TELECOM_MP007);
                        break;
                    case "4391":
                        licenses.Add(CLicense.LICENSE_NFC_MP007);
                        break;
                    case "4392":
                        licenses.Add(CLicense.LICENSE_EMVCO_MP007);
                        break;
                    case "4407":
                        licenses.Add(CLicense.LICENSE_WIRELESS_CHARGING_MP007);
                        break;
                    case "4416":
                        licenses.Add(CLicense.LICENSE_CONTACT_MP007);
                        break;
                    case "4395":
                        licenses.Add(CLicense.LICENSE_EXPERT_MODE_MP007);
                        break;
                }
            }
            return licenses;
        }

        #region IMB Membres

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return DefaultName; }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is connected.
        /// </summary>
        /// <value><c>true</c> if this instance is connected; otherwise, <c>false</c>.</value>
        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        /// <summary>
        /// Gets the communicator.
        /// </summary>
        /// <value>The communicator.</value>
        public ISynchCommunicator Communicator
        {
            get { return _communicator; }
        }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        public AbstractDevice Device { get; set; }

        /// <summary>
        /// Gets or sets the version of the device.
        /// </summary>
        /// <value>The version.</value>
        public CMBVersion Version
        {
            // Built on first read and cached; the setter can replace it, and setting null makes
            // the next read rebuild it.
            get { return _version ?? (_version = CreateVersion()); }
            set { _version = value; }
        }

        /// <summary>
        /// Gets the daughter boards list of the device.
        /// </summary>
        /// <value>The daughter boards list.</value>
        public ReadOnlyCollection<IDB> DBList
        {
            get
            {
                if (_dbList == null)
                    CreateDbList();

                // Stays null while not connected, so the next read tries to build the list again.
                return _dbList == null ? null : _dbList.AsReadOnly();
            }
        }
        private void CreateDbList()
        {
            var dbBasics = new Dictionary<long, CDBbasic>();

            if (_isConnected)
            {
                // Always one board, with 0x7 used as both its index and its resource ID.
                var toUse = (int) 0x7;
                var index = (int) toUse;
                if (!dbBasics.ContainsKey(index))
                {
                    dbBasics.Add(index, new CDBbasic(index, toUse));
                }
                var couplers = CCouplerFactory.CreateCoupler(0, toUse, _communicator);
                foreach (var iCoupler in couplers)
                {
                    dbBasics[index].CouplerList.Add(iCoupler);
                }
                
                _dbList = new List<IDB>(dbBasics.Count);
                foreach (var db in dbBasics.Values.Select(dbBasic => CDBFactory.CreateDB(dbBasic.SerialNumber, 
                        dbBasic.ResourceID, this, dbBasic.CouplerList, _communicator)))
                {
                    // Null couplers are skipped; a non-null coupler that is not an
                    // ICouplerInternal becomes null here and throws below.
                    foreach (var iCouplerInternal in from coupler in db.CouplerList where coupler != null select coupler as ICouplerInternal)
                    {
                        if (iCouplerInternal != null)
                            iCouplerInternal.SetDB(db);
                        else
                            throw new CMPException(EErrorCode.COUPLERSDK_IMPLEMENTATION,
                                "CSpyPortable", "CreateDBList", null,
                                "Coupler created doesn't implement ICouplerInternal");
                    }
                    // The list is assigned before it is filled, so a throw above leaves it partly
                    // built and the getter will not rebuild it.
                    _dbList.Add(db);
                }                
            }
        }

        /// <summary>
        /// Disconnects the specified connection lost.
        /// </summary>
        /// <param name="connectionLost">if set to <c>true</c> [connection lost].</param>
        public void DisconnectCouplers(bool connectionLost)
        {
            // The connectionLost flag is ignored, and _isConnected is not changed.
            this.Device.Disconnect();
        }

        /// <summary>
        /// Gets the firmware manager.
        /// </summary>
        /// <returns></returns>
        public IFirmwareManager GetFirmwareManager()
        {
            return _firmwareManager;
        }

        /// <summary>
        /// Gets the coupler.
        /// </summary>
        /// <param name="mpCoupler">The mp coupler.</param>
        /// <returns></returns>
        public ICoupler GetCoupler(EMPCoupler mpCoupler)
        {
            // DBList is null while not connected; then no coupler is found.
            return (this.DBList ?? Enumerable.Empty<IDB>()).SelectMany(db => db.CouplerList.Where(coupler => coupler != null 
                && coupler.ResourceID == (int) mpCoupler)).FirstOrDefault();
        }
        /// <summary>
        /// Gets the coupler.
        /// </summary>
        /// <param name="couplerNumber">The coupler number.</param>
        /// <returns></returns>
        public ICoupler GetCoupler(byte couplerNumber)
        {
            return (this.DBList ?? Enumerable.Empty<IDB>()).SelectMany(db => db.CouplerList.Where(coupler => coupler != null 
                && coupler.CouplerNumber == couplerNumber)).FirstOrDefault();
        }
        /// <summary>
        /// Gets the Daughter board.
        /// </summary>
        /// <param name="mpDaughterBoard">The mp daughter board.</param>
        public IDB GetDB(EMPCoupler mpDaughterBoard)
        {
            return null;
        }

        /// <summary>
        /// Licenses actually on the MB007.
        /// </summary>
        /// <value>The licences.</value>
        public List<CLicense> Licenses
        {
            // Built from the device info read in the constructor; call UpdateLicense to reread it
            // from the device.
            get { return _licenses ?? (_licenses = CreateLicense()); }
            set { _licenses = value; }
        }

        /// <summary>
        /// Gets the license.
        /// </summary>
        /// <returns></returns>
        public List<string> GetLicense()
        {
            if (_info == null)
            {
                _info = Device.DeviceInfo();
            }

            // May still return null if the device gives no info or no licence list.
            return _info.LicenseList;
        }
        /// <summary>
        /// Updates the license.
        /// </summary>
        public void UpdateLicense()
        {
            // Rereads the device info and rebuilds the licence list; the Version is not refreshed.
            _info = Device.DeviceInfo();
            //Update Licenses
            _licenses = CreateLicense();
        }
        /// <summary>
        /// Disconnects the specified MB007.
        /// </summary>
        /// <param name="connectionLost">If it is a gracefull closure.</param>
        public void Disconnect(bool connectionLost)
        {
            // Skipped while not connected.
            if (_isConnected && (Device != null))
            {
                Device.Disconnect();
                _isConnected = false;
            }
        }
        
        /// <summary>
        /// Sends a command form the remote control.
        /// </summary>
        /// <param name="remoteOrder">The remote order.</param>
        public void SendTrigRemote(string remoteOrder)
        {
            // Sends a trigger first, then the remote order as a separate command.
            SendCommand("TRIG 00000000");
            SendCommand(remoteOrder);
        }
        /// <summary>
        /// Mechanical reset of the device.
        /// </summary>
        public void Reboot()
        {
            if (_isConnected && (Device != null))
            {
                // The device is disconnected after the reboot command and marked as not connected.
                SendCommand("REBO");
                Device.Disconnect();
                this._isConnected = false;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string EepromDump()
        {
            return string.Empty;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsInCts()
        {
            return false;
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsInPremiumCts()
        {
            return false;
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public List<CDirectory> EmbeddedModules()
        {
            return null;
        }

        /// <summary>
        /// Sends the command to the device.
        /// </summary>
        /// <param name="command">The command to send as set in the documentation.</param>
        /// <returns>The answer to the command as a string.</returns>
        public string SendCommand(string command)
        {
            return Device.SendCommand(command).GetResult();
        }

        /// <summary>
        /// Defines if Add license is available for this kind of device
        /// </summary>
        /// <returns></returns>
        public bool IsAddLicenseAvailable()
        {
            return true;
        }


        /// <summary>
        /// Sends the command to the device and asks if the answer should be logged.
        /// </summary>
        /// <param name="command">The command to send as set in the documentation.</param>
        /// <param name="shouldLog">if set to <c>true</c> the answer is logged.</param>
        /// <returns>The answer to the command as a string.</returns>
        public string SendCommand(string command, bool shouldLog)
        {
            // The shouldLog flag is ignored; this behaves the same as SendCommand(command).
            return Device.SendCommand(command).GetResult();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool GetRackMode()
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="autoIp"></param>
        public void SetRackMode(bool autoIp)
        {
            
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public uint GetTickCount()
        {
            return 0;
        }

        
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public double? GetTemperature()
        {
            return null;
        }        
        
        /// <summary>
        /// Set CPU LED color.
        /// </summary>
        public void SetCpuLedColor(ELedColor color)
        {
            
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public Boolean LicenseContextFileAvailable()
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsLicenseValidityAvailable()
        {
            return true;
        }

        /// <summary>
        /// Set AUX LED color.
        /// </summary>
        public void SetAuxLedColor(ELedColor color)
        {

        }

        /// <summary>
        /// Gets the TCP configuration 
        /// </summary>
        public CTcpConfig TcpConfig
        {
            get { return null; }
        }


        #endregion
    }
}
