using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using System.Linq;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.Coupler;
using DALDETIA.MB;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Tools;

namespace DALDETIA
{
    /// <summary>
    /// New toolkit mother board definition.
    /// </summary>
    public class CMP500 : IMB
    {
        /// <summary>
        /// Name.
        /// </summary>
        public const string DefaultName = "VELNEZA";
        /// <summary>
        /// The maximum number of daughter board connected per mother board.
        /// </summary>
        private const int NbHeadByMbMaxi = 1;
        /// <summary>
        /// The Product Code of a VELNEZA Slim (lowercase letter "s") with an associated Housing Module ID.
        /// </summary>
        private const string Mp500SlimProductCode = "9072529"; // full string contains Housing Module ID
        /// <summary>
        /// The Module ID of a old VELNEZA housing, needed to discriminate with a VELNEZA Slim.
        /// </summary>
        private const int OldHousingModuleId = 9;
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
        private readonly MP500FirmwareManager _firmwareManager;

        /// <summary>
        /// Communicator.
        /// </summary>
        [Import(typeof(ISynchCommunicator))]
        private readonly ISynchCommunicator _communicator;

        /// <summary>
        /// Communication object with motherboard.
        /// </summary>
        private readonly CComMotherBoard _comMb;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CMP500(ISynchCommunicator communicator, CComMotherBoard comMB)
        {
            // Starts disconnected; the daughter board list is built on the first DBList read after
            // IsConnected becomes true.
            _isConnected = false;
            _communicator = communicator;
            _comMb = comMB;
            _firmwareManager = new MP500FirmwareManager(this, _comMb);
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
        public ReadOnlyCollection<IDB> DBList
        {
            get
            {
                if (_dbList == null) 
                    CreateDbList();
                // Null when not connected at first read; the lookups below then find nothing.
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
            // Keyed by coupler serial number so that slots sharing one serial number merge into a
            // single daughter board.
            var uniqueDbList = new Dictionary<long, CDBbasic>();
            if (_isConnected)
            {
                for (byte i = 0; i < NbHeadByMbMaxi; i++)
                {
                    int resourceId = _comMb.GetResourceID(i);
                    
                    // -1 marks an empty slot.
                    if (resourceId != -1)
                    {
                        var couplerResourceId = resourceId;
                        long couplerSerialNumber = _comMb.GetCouplerSerialNumber(i);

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
                    // The "as" cast leaves null for couplers without ICouplerInternal, and the
                    // else branch throws for those.
                    foreach (ICouplerInternal couplerInternal in newDb.CouplerList.Where(coupler => coupler != null).Select(coupler => coupler as ICouplerInternal))
                    {
                        if (couplerInternal != null)
                        {
                            couplerInternal.SetDB(newDb);
                        }
                        else
                        {
                            throw new CMPException(EErrorCode.Generic, "CMP500", "CreateDBList", null, "Coupler created doesn't implement ICouplerInternal");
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
                // Only non-null, connected couplers are visited.
                foreach (ICoupler coupler in _dbList.SelectMany(db => db.CouplerList.Where(coupler => coupler != null && coupler.IsConnected)))
                {
                    if (!connectionLost)
                        _comMb.CloseResource(coupler.ResourceID, coupler.CouplerNumber);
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
            if (_isConnected && _comMb != null && _communicator != null)
            {
                // Unlike the other models, this closes the communicator directly and never calls
                // DisconnectCouplers, so no coupler has its number reset.
                _comMb.Reboot();

                _communicator.Close();
                _isConnected = false;
            }
        }
        
        /// <summary>
        /// Dump the MB EEPROM
        /// </summary>
        /// <returns></returns>
        public string EepromDump()
        {
            if (_isConnected && _comMb != null && _communicator != null)
            {
                return _comMb.EepromDump();
            }
            return String.Empty;
        }

        public bool IsInCts()
        {
            // Short-circuits to false while disconnected, so the board is not queried.
            return _isConnected && _comMb != null && _communicator != null && _comMb.IsInCts();
        }

        public bool IsInPremiumCts()
        {
            return _isConnected && _comMb != null && _communicator != null && _comMb.IsInPremiumCts();
        }

        public List<CDirectory> EmbeddedModules()
        {
            if (_isConnected && _comMb != null && _communicator != null)
            {
                return _comMb.EmbeddedModules();
            }
            return null;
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
                return _comMb.SendCommandWithoutLog(command);
            }
            return _comMb.SendCommand(command);
        }

        public bool GetRackMode()
        {
            // Reports false while disconnected rather than querying the board.
            return _isConnected && _comMb != null && _communicator != null && _comMb.GetRackMode();
        }

        public void SetRackMode(bool autoIp)
        {                     
            if (_isConnected && _comMb != null && _communicator != null)
            {
                _comMb.SetRackMode(autoIp);
            }
        }

        public uint GetTickCount()
        {
            if (_isConnected && _comMb != null && _communicator != null)
            {
                return _comMb.GetTickCount();
            }
            return 0;
        }

        public double? GetTemperature()
        {
            if (_isConnected && _comMb != null && _communicator != null)
            {
                return _comMb.GetTemperature();
            }
            return null;
        }

        public void SetCpuLedColor(ELedColor color)
        {
            if (_isConnected && _comMb != null && _communicator != null)
            {
                _comMb.SetCpuLedColor(color);
            }
        }

        public void SetAuxLedColor(ELedColor color)
        {
            if (_isConnected && _comMb != null && _communicator != null)
            {
                _comMb.SetAuxLedColor(color);
            }
        }

        public bool LicenseContextFileAvailable()
        {
            // Always true for this model, connected or not.
            return true;
        }

        public bool IsLicenseValidityAvailable()
        {
            // Returns false when the system version is no newer than "1.02R05" by
            // CompareCouplerDriverVersion ordering. Reading Version may create it on first use.
            if (CVersionComparer.CompareCouplerDriverVersion("1.02R05", Version.SystemVersion) <= 0)
            {
                return false;
            }
            return true;
        }

        public bool Slim
        {
            get
            {
                // Tested against the raw field, so this never triggers a daughter board list
                // build.
                if (_dbList == null || _dbList.Count == 0)
                {
                    // If there's no DB, check the MB identifier
                    if (Version == null || Version.Identifier == null)
                    {
                        return false;
                    }
                    // The identifier prefix is matched with the culture-sensitive StartsWith
                    // overload.
                    return Version.Identifier.StartsWith(Mp500SlimProductCode);
                }
                
                // If there's a DB, check the housing module ID in the housing serial number
                // This is then more robust to Scalechange than simply taking the detailed product code of the MB
                if (_dbList[0].Version == null)
                {
                    return false;
                }
                // Any housing module ID other than OldHousingModuleId (9) counts as Slim; for
                // example a module ID of 10 gives true.
                return _dbList[0].Version.ModuleID != OldHousingModuleId;
            }
        }

        /// <summary>
        /// Downloads a file from the computer running the VELNEZA Toolkit to the VELNEZA.
        /// </summary>
        /// <param name="sourceFilePath">The path to the file on the computer running the VELNEZA Toolkit.</param>
        /// <param name="destinationFilePath">The destination path on the VELNEZA.</param>
        /// <param name="overwrite">If true and <paramref name="destinationFilePath"/> identifies an existing file, DownloadClientFile overwrites the file. If false, the download operation fails.</param>
        public void DownloadClientFile(string sourceFilePath, string destinationFilePath, bool overwrite)
        {
            if (_isConnected && _comMb != null && _communicator != null)
            {
                _comMb.DownloadClientFile(sourceFilePath, destinationFilePath, overwrite);
            }
        }

        /// <summary>
        /// Uploads a file from the VELNEZA to the computer running the VELNEZA Toolkit.
        /// </summary>
        /// <param name="sourceFilePath">The path to the file on the VELNEZA.</param>
        /// <param name="destinationFilePath">The destination path on the computer running the VELNEZA Toolkit.</param>
        public void UploadClientFile(string sourceFilePath, string destinationFilePath)
        {
            if (_isConnected && _comMb != null && _communicator != null)
            {
                _comMb.UploadClientFile(sourceFilePath, destinationFilePath);
            }
        }

        /// <summary>
        /// Get the error log created by a target when the VELNEZA terminates abnormally.
        /// </summary>
        /// <returns>Error log of a target</returns>
        public string GetErrorLog()
        {
            // Null when the communication object is not a ComVELNEZA, so the log methods below then
            // return an empty string.
            var mp500Com = _comMb as ComVELNEZA;

            if (_isConnected && mp500Com != null && _communicator != null)
            {
                return mp500Com.GetErrorLog();
            }

            return String.Empty;
        }

        /// <summary>
        /// Get the log of the VELNEZA's start-application process.
        /// </summary>
        /// <returns>Log of the VELNEZA's start-application process. The log contains any error messages.</returns>
        public string GetStartApplicationLog()
        {
            var mp500Com = _comMb as ComVELNEZA;

            if (_isConnected && mp500Com != null && _communicator != null)
            {
                return mp500Com.GetStartApplicationLog();
            }

            return String.Empty;
        }

        /// <summary>
        /// Get the log for the MP500s start-embedded application process.
        /// </summary>
        /// <returns>Logs text for the VELNEZA start-embedded application process, if errors are present.</returns>
        public string GetStartEmbeddedApplicationLog()
        {
            var mp500Com = _comMb as ComVELNEZA;

            if (_isConnected && mp500Com != null && _communicator != null)
            {
                return mp500Com.GetStartEmbeddedApplicationLog();
            }

            return String.Empty;
        }
    }
}
