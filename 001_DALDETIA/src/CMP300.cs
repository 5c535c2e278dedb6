using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.Coupler;
using DALDETIA.MB;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA
{
    /// <summary>
    /// Represents a Mother Board. Provides also generic mother board services.
    /// </summary>
    /// <remarks>At MP300 level, only one motherboard can be connected. Each CMB object built from this 
    /// class will represent the connected one.</remarks>
    public class CMP300 : IMB
    {
        private const string DefaultName = "MP300";

        #region constructors

        /// <summary>
        /// Initialise an MP300 mother board with its communication object. 
        /// </summary>
        /// <param name="communicator">Communication object with the mother board.</param>
        /// <param name="comMB">Com services for the motherboard</param>
        public CMP300(ISynchCommunicator communicator, CComMotherBoard comMB)
        {
            _isConnected = false;
            _communicator = communicator;
            _comMB = comMB;
            _firmwareManager = new MP300FirmwareManager(this, _comMB);
        }
        #endregion constructors

        #region properties



        public ISynchCommunicator Communicator
        {
            get { return _communicator; }
        }

        public string Name
        {
            get { return DefaultName; }
        }

        /// <summary>
        /// Gets or sets a boolean indicating whether the MP300 is connected or not.
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        /// <summary>
        /// Gets the list of coupler datasets contained in the Mb. The first dataset may be the motherboard one for 
        /// some specific applications.
        /// </summary>
        public ReadOnlyCollection<IDB> DBList
        {
            get
            {
                if (_dbList == null)
                {
                    CreateDbList();
                }
                if (_dbList == null)
                {
                    return null;
                }
                return _dbList.AsReadOnly();
            }
        }

        /// <summary>
        /// Get the CMBVersion instance associated to this CMB.
        /// </summary>
        /// <remarks>As the MP300 version is unique, this instance represent the only one MP300
        /// from the DALDETIA</remarks>
        public CMBVersion Version
        {
            // Created on first read and kept afterwards, so its lazily read values are cached for
            // the life of this board object.
            get { return _version ?? (_version = new CMBVersion(_communicator)); }
            set { _version = value; }
        }

        /// <summary>
        /// Gets the CTcpConfig instance associated to the CMB.
        /// </summary>
        /// <remarks>As the MP300 Ip configuration is unique, this instance represent the only one MP300
        /// Tcp configuration from the DALDETIA</remarks>
        public CTcpConfig TcpConfig
        {
            // Created once and reused, so its network values are cached after the first successful
            // read.
            get { return _tcpConfig ?? (_tcpConfig = new CTcpConfig(_communicator)); }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Returns the resource ID read at this index, or -1 when nothing is there. Couplers that
        /// share a board serial number are added to the same entry.
        /// </summary>
        private int DetectCoupler(byte couplerIndex, Dictionary<long, CDBbasic> dbList)
        {
            int resourceId = _comMB.GetResourceID(couplerIndex);
            if (resourceId != -1)
            {
                //detecting coupler
                int internalResourceId = resourceId;
                long couplerSerialNumber = _comMB.GetCouplerSerialNumber(couplerIndex);

                // Several indexes can report the same serial number. Only the first creates the
                // entry, and later ones add their couplers to it.
                if (!dbList.ContainsKey(couplerSerialNumber))
                {
                    dbList.Add(couplerSerialNumber, new CDBbasic(couplerSerialNumber, internalResourceId));
                }
                // The coupler factory may return several couplers for one index, and all of them
                // are attached to the board.
                IEnumerable<ICoupler> couplers = CCouplerFactory.CreateCoupler(couplerIndex, internalResourceId, _communicator);
                foreach (ICoupler couplerObj in couplers)
                {
                    dbList[couplerSerialNumber].CouplerList.Add(couplerObj);
                }

            }
            return resourceId;
        }

        private void CreateDbList()
        {
            // Keyed by board serial number, so boards stay unique even when they span several
            // indexes.
            var db1 = new Dictionary<long, CDBbasic>();

            // While disconnected, the list stays null, and DBList returns null and retries on the
            // next read.
            if (_isConnected)
            {
                //detecting coupler on index 1 to NbHeadByMBMaxi
                bool frontDongle = false;
                // Indexes 1 to 9 are scanned. Index 0 is the motherboard itself and is handled
                // afterwards.
                for (byte i = 1; i < NbHeadByMBMaxi; i++)
                {
                    int couplerId = DetectCoupler(i, db1);
                    // The flag holds if any scanned index is a laboratory product.
                    frontDongle |= IsLaboratoryProduct(couplerId);
                }
                //if not front dongle, detecting mother board
                //if front dongle detection mother board => moth board resource ID has priority
                if (!frontDongle)
                {
                    // The motherboard is probed only when the flag is false. When it is true,
                    // index 0 is not added to the list.
                    DetectCoupler(0, db1);
                }

                _dbList = new List<IDB>(db1.Count);
                foreach (IDB daughterBoard in db1.Values.Select(dbBasic => CDBFactory.CreateDB(dbBasic.SerialNumber, dbBasic.ResourceID, this, dbBasic.CouplerList, _communicator)))
                {
                    // Each coupler needs a reference to the board that owns it. A coupler that
                    // cannot take one stops the whole build with CAST_ERROR.
                    foreach (var internalCoupler in daughterBoard.CouplerList.Where(coupler => coupler != null).Select(s => s as ICouplerInternal))
                    {
                        if (internalCoupler != null)
                            internalCoupler.SetDB(daughterBoard);
                        else
                            throw new CMPException(EErrorCode.CAST_ERROR, "CMP300", "CreateDBList",
                                innerMessage: "Coupler created doesn't implement ICouplerInternal");
                    }
                    _dbList.Add(daughterBoard);
                }
            }
        }

        /// <summary>
        /// Disconnects mother board and all it components.
        /// </summary>
        /// <param name="connectionLost">Flag which indicates whether the disconnection occurred
        /// from a communication lost</param>
        public void DisconnectCouplers(bool connectionLost)
        {
            if (IsConnected && _dbList != null)
            {
                IEnumerable<ICoupler> couplers = from db in _dbList
                                                 from coupler in db.CouplerList
                                                 where coupler != null && coupler.IsConnected
                                                 select coupler;
                foreach (ICoupler coupler in couplers)
                {
                    // On a normal disconnect, each connected coupler is closed on the device.
                    // After a lost connection, only the communicator's coupler state is reset,
                    // since the device cannot be reached.
                    if (!connectionLost)
                        _comMB.CloseResource(coupler.ResourceID, coupler.CouplerNumber);
                    else
                        Communicator.UpdateCouplerNumber(-1, String.Empty);
                }
            }
        }

        /// <summary>
        /// Returns the coupler specifying by his DALDETIA Enum CoupleEnum.
        /// </summary>
        /// <param name="mpCoupler">DALDETIA Enum specifying the coupler type.</param>
        /// <returns>Returns the coupler specifying by his DALDETIA Enum CoupleEnum.</returns>
        public ICoupler GetCoupler(EMPCoupler mpCoupler)
        {
            // DBList may build the list first, and it can be null when disconnected: then no
            // coupler is found. The first matching coupler wins.
            return (from db in DBList ?? Enumerable.Empty<IDB>() from coupler in db.CouplerList where coupler != null && coupler.ResourceID == (int)mpCoupler select coupler).FirstOrDefault();
        }

        public DALDETIA.MB.IFirmwareManager GetFirmwareManager()
        {
            return _firmwareManager;
        }

        /// <summary>
        /// Returns the coupler specifying by its number.
        /// </summary>
        /// <param name="couplerNumber">Number allocated to the coupler.</param>
        /// <returns>Returns the coupler specifying by its number.</returns>
        public ICoupler GetCoupler(byte couplerNumber)
        {
            return (from db in DBList ?? Enumerable.Empty<IDB>() from coupler in db.CouplerList where coupler != null && coupler.CouplerNumber == couplerNumber select coupler).FirstOrDefault();
        }

        /// <summary>
        /// Returns the dataset specifying by its DALDETIA Enum MBProtocol.
        /// </summary>
        /// <param name="mpDaughterBoard">DALDETIA Enum specifying the dataset type.</param>
        /// <returns>Returns the dataset specifying by its DALDETIA Enum MBProtocol.</returns>
        public IDB GetDB(EMPCoupler mpDaughterBoard)
        {
            return (from db in DBList ?? Enumerable.Empty<IDB>() where db.ResourceID == (int) mpDaughterBoard select db).FirstOrDefault();
        }

        /// <summary>
        /// Close the Mother Board communication
        /// </summary>
        public void Disconnect(bool connectionLost)
        {
            if (IsConnected)
            {
                if (_communicator != null)
                {
                    // Couplers must be closed before the communicator is closed, because closing
                    // them sends device commands.
                    DisconnectCouplers(connectionLost);
                    _communicator.Close();
                    IsConnected = false;
                }
            }
        }

        /// <summary>
        /// Makes reboot of MP300
        /// </summary>
        public void Reboot()
        {
            if (IsConnected && _comMB != null && _communicator != null)
            {
                // The communicator is closed after the reboot command because the device drops the
                // link. The board must be reconnected afterwards.
                _comMB.Reboot();
                _communicator.Close();
                IsConnected = false;
            }
        }

        /// <summary>
        /// Performs an EEPROM dump including CBP description and serial number.
        /// </summary>
        /// <returns>returns a Sting representation of the dump.</returns>
        public String EepromDump()
        {
            if (IsConnected && _comMB != null && _communicator != null)
            {
                return _comMB.EepromDump();
            }
            return String.Empty;
        }

        /// <summary>
        /// Check if MP300 is in CTS mode or not.
        /// </summary>
        /// <returns>True if MP300 is in CTS mode.</returns>
        public bool IsInCts()
        {
            // Returns false when disconnected, not an error, so false does not prove the device is
            // outside CTS mode.
            return (IsConnected && _comMB != null && _communicator != null && _comMB.IsInCts());
        }

        public bool IsInPremiumCts()
        {
            return (IsConnected && _comMB != null && _communicator != null && _comMB.IsInPremiumCts());
        }

        /// <summary>
        /// Get embedded directory list.
        /// </summary>
        /// <returns>Returns an Array of CDirectory on smart module.</returns>
        public List<CDirectory> EmbeddedModules()
        {
            if (IsConnected && _comMB != null && _communicator != null)
            {
                return _comMB.EmbeddedModules();
            }
            return null;
        }

        public string SendCommand(string command)
        {
            return SendCommand(command, true);
        }

        public bool IsAddLicenseAvailable()
        {
            return false;
        }

        /// <summary>
        /// Unlike the other device calls, this one checks neither the connection state nor null
        /// objects.
        /// </summary>
        public string SendCommand(string command, bool shouldLog)
        {
            if (!shouldLog)
            {
                return _comMB.SendCommandWithoutLog(command);
            }
            else
            {
                return _comMB.SendCommand(command);
            }
        }

        public bool GetRackMode()
        {
            return (IsConnected && _comMB != null && _communicator != null && _comMB.GetRackMode());
        }

        public void SetRackMode(bool autoIp)
        {
            if (IsConnected && _comMB != null && _communicator != null)
            {
                _comMB.SetRackMode(autoIp);
            }
        }

        public uint GetTickCount()
        {
            if (IsConnected && _comMB != null && _communicator != null)
            {
                return _comMB.GetTickCount();
            }
            return 0;
        }

        /// <summary>
        /// Gets the mother board temperature. SPY+ device only.
        /// </summary>
        /// <returns></returns>
        public double? GetTemperature()
        {
            if (IsConnected && _comMB != null && _communicator != null)
            {
                return _comMB.GetTemperature();
            }
            return null;
        }

        public void SetCpuLedColor(ELedColor color)
        {
            if (IsConnected && _comMB != null && _communicator != null)
            {
                // Only red, orange and green are passed on. Any other color is silently ignored.
                switch (color)
                {
                    case ELedColor.Red:
                    case ELedColor.Orange:
                    case ELedColor.Green:
                        _comMB.SetCpuLedColor(color);
                        break;
                }
            }
        }

        public void SetAuxLedColor(ELedColor color)
        {
            // no led on MP300
        }
        #endregion methods

        #region attributes

        /// <summary>
        /// Flag that indicates communication status.
        /// </summary>
        private bool _isConnected;

        /// <summary>
        /// Cached daughter boards.
        /// </summary>
        private List<IDB> _dbList;

        /// <summary>
        /// Cached Version object for the mother board
        /// </summary>
        private CMBVersion _version;

        /// <summary>
        /// Cached Tcp Configuration object for the mother board
        /// </summary>
        private CTcpConfig _tcpConfig;

        private readonly MP300FirmwareManager _firmwareManager;
        /// <summary>
        /// Communication object with the mother board
        /// </summary>
        private readonly ISynchCommunicator _communicator;
        /// <summary>
        /// Communication object with the mother board
        /// </summary>
        private readonly CComMotherBoard _comMB;
        #endregion attributes

        /// <summary>
        /// Max total number of cartridges allowed by a motherboard.
        /// </summary>
        private const int NbHeadByMBMaxi = 10;

        public bool LicenseContextFileAvailable()
        {
            return false;
        }

        /// <summary>
        /// Resource IDs of the listed laboratory products. When one of these is on any scanned
        /// index, the motherboard entry is skipped.
        /// </summary>
        private bool IsLaboratoryProduct(int resource)
        {
            return (resource == (int)EMPCoupler.MP2X || resource == (int)EMPCoupler.MP2XSmartPin ||
                     resource == (int)EMPCoupler.SPYPlusPeripheralDaughterBoard ||
                     resource == (int)EMPCoupler.MP311 || resource == (int)EMPCoupler.MP313);
        }

        public bool IsLicenseValidityAvailable()
        {
            return false;
        }
    }
}
