using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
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
    /// New toolkit mother board definition.
    /// </summary>
    internal class CMP65 : IMB
    {
        #region Private members
        /// <summary>
        /// Name.
        /// </summary>
        private const string DefaultName = "MP65";
        /// <summary>
        /// Number of head slots scanned when building the daughter board list; with 1, only slot 0
        /// is ever queried.
        /// </summary>
        private const int NbHeadByMbMaxi = 1;
        /// <summary>
        /// Connection state.
        /// </summary>
        private bool _isConnected;
        /// <summary>
        /// Daughter board list.
        /// </summary>
        private List<IDB> _dbList;
        /// <summary>
        /// MB version.
        /// </summary>
        private CMBVersion _version;
        /// <summary>
        /// TCP configuration.
        /// </summary>
        private CTcpConfig _tcpConfig;

        /// <summary>
        /// Firmware manager.
        /// </summary>
        private readonly MP300FirmwareManager _firmwareManager;

        /// <summary>
        /// Communicator.
        /// </summary>
        [Import(typeof(ISynchCommunicator))]
        private readonly ISynchCommunicator _communicator;

        /// <summary>
        /// Communication object with motherboard.
        /// </summary>
        private readonly CComMotherBoard _comMB;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public CMP65(ISynchCommunicator communicator, CComMotherBoard comMB)
        {
            _isConnected = false;
            _communicator = communicator;
            _comMB = comMB;
            // Created once and shared, so GetFirmwareManager always returns the same instance.
            _firmwareManager = new MP300FirmwareManager(this, _comMB);
        }
        
        /// <summary>
        /// MB communicator.
        /// </summary>
        public ISynchCommunicator Communicator
        {
            get { return _communicator; }
        }

        /// <summary>
        /// MB name
        /// </summary>
        public string Name
        {
            get { return DefaultName; }
        }

        /// <summary>
        /// Indicates if the MB is connected
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        /// <summary>
        /// List of DB inserted in the MB
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDB> DBList
        {
            get
            {
                // The list is built once, on first read; a read made while disconnected leaves it
                // null and the next read tries again.
                if (_dbList == null)
                    CreateDbList();

                // Null when not connected at first read; the LINQ lookups below then find nothing.
                return _dbList == null ? null : _dbList.AsReadOnly();
            }
        }
         
        /// <summary>
        /// MB version
        /// </summary>
        public CMBVersion Version
        {
            get { return _version ?? (_version = new CMBVersion(_communicator)); }
            set { _version = value; }
        }

        /// <summary>
        /// TCP configuration
        /// </summary>
        public CTcpConfig TcpConfig
        {
            get { return _tcpConfig ?? (_tcpConfig = new CTcpConfig(_communicator)); }
        }

        /// <summary>
        /// Create the list of DB connected
        /// </summary>
        private void CreateDbList()
        {
            // Keyed by coupler serial number so that slots with the same serial number make up one
            // daughter board.
            var uniqueDbList = new Dictionary<long, CDBbasic>();
            if (_isConnected)
            {
                for (byte i = 0; i < NbHeadByMbMaxi; i++)
                {
                    int resourceID = _comMB.GetResourceID(i);
                    // -1 marks an empty slot.
                    if (resourceID != -1)
                    {
                        var couplerResourceId = resourceID;
                        long couplerSerialNumber = _comMB.GetCouplerSerialNumber(i);

                        // The first slot seen for a serial number sets the board resource ID.
                        if (!uniqueDbList.ContainsKey(couplerSerialNumber))
                        {
                            uniqueDbList.Add(couplerSerialNumber, new CDBbasic(couplerSerialNumber, couplerResourceId));
                        }

                        var newCouplerList = CCouplerFactory.CreateCoupler(i, couplerResourceId, _communicator);
                        foreach (ICoupler coupler in newCouplerList)
                        {
                            uniqueDbList[couplerSerialNumber].CouplerList.Add(coupler);
                        }
                    }
                }

                _dbList = new List<IDB>(uniqueDbList.Count);
                foreach (IDB newDb in uniqueDbList.Values.Select(dbBasic => CDBFactory.CreateDB(dbBasic.SerialNumber, dbBasic.ResourceID, this, dbBasic.CouplerList, _communicator)))
                {
                    // The "as" cast turns couplers without ICouplerInternal into null, which the
                    // else branch rejects; null couplers were already filtered out before the
                    // cast.
                    foreach (ICouplerInternal couplerInternal in newDb.CouplerList.Where(coupler => coupler != null).Select(coupler => coupler as ICouplerInternal))
                    {
                        if (couplerInternal != null)
                        {                            
                            couplerInternal.SetDB(newDb);
                        }
                        else
                        {
                            // Throws partway through the loop, leaving _dbList holding only the
                            // boards added so far.
                            throw new CMPException(EErrorCode.Generic, "CMP65", "CreateDBList", null, "Coupler created doesn't implement ICouplerInternal");
                        }
                    }

                    _dbList.Add(newDb);
                }
            }
        }

        /// <summary>
        /// Disconnect couplers of all daughter boards
        /// </summary>
        /// <param name="connectionLost">Indicates if the connection between the jig and mb has been lost</param>
        public void DisconnectCouplers(bool connectionLost)
        {
            if (_isConnected && _dbList != null)
            {
                // Only connected couplers are visited, so when the connection is lost the coupler
                // number is reset once per connected coupler.
                foreach (ICoupler coupler in _dbList.SelectMany(db => db.CouplerList.Where(coupler => coupler != null && coupler.IsConnected)))
                {
                    if (!connectionLost)
                        _comMB.CloseResource(coupler.ResourceID, coupler.CouplerNumber);
                    else
                        Communicator.UpdateCouplerNumber(-1, String.Empty);
                }
            }
        }

        /// <summary>
        /// Create new firmware manager.
        /// </summary>
        /// <returns></returns>
        public IFirmwareManager GetFirmwareManager()
        {
            return _firmwareManager;
        }

        /// <summary>
        /// Get coupler from its type
        /// </summary>
        /// <param name="mpCoupler">Type of coupler</param>
        /// <returns></returns>
        public ICoupler GetCoupler(EMPCoupler mpCoupler)
        {
            // Returns the first match across all boards, in list order.
            return (DBList ?? Enumerable.Empty<IDB>()).SelectMany(db => db.CouplerList.Where(coupler => coupler != null && coupler.ResourceID == (int)mpCoupler)).FirstOrDefault();
        }

        /// <summary>
        /// Get coupler from its id
        /// </summary>
        /// <param name="couplerNumber">Coupler number</param>
        /// <returns></returns>
        public ICoupler GetCoupler(Byte couplerNumber)
        {
            return (DBList ?? Enumerable.Empty<IDB>()).SelectMany(db => db.CouplerList.Where(coupler => coupler != null && coupler.CouplerNumber == couplerNumber)).FirstOrDefault();
        }

        /// <summary>
        /// Get daughter board from its type
        /// </summary>
        /// <param name="mpDaughterBoard">Type of daughter board</param>
        /// <returns></returns>
        public IDB GetDB(EMPCoupler mpDaughterBoard)
        {
            return (DBList ?? Enumerable.Empty<IDB>()).FirstOrDefault(db => db.ResourceID == (int)mpDaughterBoard);
        }

        /// <summary>
        /// Disconnect the MB and all couplers.
        /// </summary>
        /// <param name="connectionLost">Indicates if the connection between the jig and mb has been lost</param>
        public void Disconnect(bool connectionLost)
        {
            if (_isConnected && _communicator != null)
            {
                // Couplers are closed while the communicator is still open.
                DisconnectCouplers(connectionLost);
                _communicator.Close();
                _isConnected = false;
            }
        }

        /// <summary>
        /// Reboot the MB
        /// </summary>
        public void Reboot()
        {
            if (_isConnected && _comMB != null && _communicator != null)
            {
                _comMB.Reboot();
                // The reboot drops the link, so the disconnect runs as connection-lost and sends
                // nothing more to the board.
                Disconnect(true);
            }
        }

        /// <summary>
        /// Dump the MB EEPROM
        /// </summary>
        /// <returns></returns>
        public string EepromDump()
        {
            if (_isConnected && _comMB != null && _communicator != null)
            {
                return _comMB.EepromDump();
            }
            return String.Empty;
        }

        public bool IsInCts()
        {
            return false;
        }

        public bool IsInPremiumCts()
        {
            return false;
        }

        public List<CDirectory> EmbeddedModules()
        {
            if (_isConnected && _comMB != null && _communicator != null)
            {
                return _comMB.EmbeddedModules();
            }
            return null;
        }

        public void DownloadApplication(String fileName, bool overwrite, int timeout = 0)
        {
            if (_isConnected && _comMB != null && _communicator != null)
            {
                _comMB.DownloadSrecApplication(fileName, overwrite, timeout);
            }
        }

        public void DeleteApplication(String moduleName, int timeout = 0)
        {
            if (_isConnected && _comMB != null && _communicator != null)
            {
                _comMB.DeleteApplication(moduleName, timeout);
            }
        }

        /// <summary>
        /// Send application command.
        /// </summary>
        /// <param name="command">Command.</param>
        /// <returns>Return of command.</returns>
        public string SendCommand(string command)
        {
            return SendCommand(command, true);
        }

        public bool IsAddLicenseAvailable()
        {
            return false;
        }

        /// <summary>
        /// Send application command.
        /// </summary>
        /// <param name="command">Command.</param>
        /// <param name="shouldLog">TRUE if the command should be logged in operation logger</param>
        /// <returns>Return of command.</returns>
        public string SendCommand(string command, bool shouldLog)
        {
            // The SendCommand overloads do not check the connection state.
            if (!shouldLog)
            {
                return _comMB.SendCommandWithoutLog(command);
            }
            return _comMB.SendCommand(command);
        }

        public bool GetRackMode()
        {
            return false;
        }

        public void SetRackMode(bool autoIp)
        {
        }
        
        public uint GetTickCount()
        {
            if (_isConnected && _comMB != null && _communicator != null)
            {
                return _comMB.GetTickCount();
            }
            return 0;
        }

        public double? GetTemperature()
        {
            return null;
        }

        public void SetCpuLedColor(ELedColor color)
        {
        }

        public void SetAuxLedColor(ELedColor color)
        {
        }

        public bool LicenseContextFileAvailable()
        {
            return false;
        }

        public bool IsLicenseValidityAvailable()
        {
            return false;
        }
    }
}
