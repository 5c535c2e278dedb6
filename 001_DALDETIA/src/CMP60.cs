/*
 * Implements the motherboard interface for a board named "MP60", built on a communicator and a
 * CComMotherBoard. Most hardware calls run only while the board is connected and both objects are
 * present; otherwise they return a neutral value. The daughter-board list is built lazily by the
 * DBList getter, but only once the IsConnected setter has been set to true. All coupler and board
 * lookups go through that getter. Firmware management, CTS, rack mode, temperature, LEDs and
 * licensing are fixed stubs that return false, null or nothing.
 */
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
    internal class CMP60 : IMB
    {
        private const string DefaultName = "MP60";
        /// <summary>
        /// The probe loop in CreateDBList queries slot indexes 0 up to this value minus one, so
        /// with 1 only slot 0 is examined.
        /// </summary>
        private const int NbHeadByMBMaxi = 1;
        /// <summary>
        /// This flag is set from outside through IsConnected and cleared by Disconnect. It gates
        /// list building and nearly every hardware call.
        /// </summary>
        private bool _isConnected;

        /// <summary>
        /// Stays null until DBList is read while connected. After that it is never rebuilt or
        /// cleared, even by Disconnect.
        /// </summary>
        private List<IDB> m_DBList;

        private CMBVersion m_version;
        private CTcpConfig m_TcpConfig;

        /// <summary>
        /// The constructor also assigns this field, so it holds the passed communicator even
        /// without composition.
        /// </summary>
        [Import(typeof(ISynchCommunicator))]
        private ISynchCommunicator m_communicator;

        private CComMotherBoard _comMB;

        /// <summary>
        /// Constructor
        /// </summary>
        public CMP60(ISynchCommunicator communicator, CComMotherBoard comMB)
        {
            _isConnected = false;
            m_communicator = communicator;
            _comMB = comMB;
        }

        /// <summary>
        /// MB communicator.
        /// </summary>
        public ISynchCommunicator Communicator
        {
            get { return m_communicator; }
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
                // When not connected, CreateDBList leaves the field null, so each later read
                // retries until the board is connected.
                if (m_DBList == null) CreateDBList();
                // Null when not connected at first read; GetCoupler and GetDB then find nothing.
                return m_DBList == null ? null : m_DBList.AsReadOnly();
            }
        }

        /// <summary>
        /// MB version
        /// </summary>
        public CMBVersion Version
        {
            get
            {
                // Created on first read from the current communicator. The setter can replace it,
                // including with null, which triggers re-creation on the next read.
                if (m_version == null)
                    m_version = new CMBVersion(m_communicator);
                return m_version;
            }
            set { m_version = value; }
        }

        /// <summary>
        /// TCP configuration
        /// </summary>
        public CTcpConfig TcpConfig
        {
            get
            {
                if (m_TcpConfig == null)
                    m_TcpConfig = new CTcpConfig(m_communicator);
                return m_TcpConfig;
            }
        }

        /// <summary>
        /// Create the list of DB connected
        /// </summary>
        private void CreateDBList()
        {
            // Keyed by the serial number each slot reports, so slots sharing a serial merge into
            // one daughter board. For example, slots 0 and 1 both reporting 1234 would give one
            // entry holding both slots' couplers.
            var uniqueDbList = new Dictionary<long, CDBbasic>();
            if (_isConnected)
            {
                for (byte i = 0; i < NbHeadByMBMaxi; i++)
                {
                    int resourceID = _comMB.GetResourceID(i);
                    // A resource ID of -1 marks an empty slot, which contributes no board and no
                    // coupler.
                    if (resourceID != -1)
                    {
                        var couplerResourceId = resourceID;
                        long couplerSerialNumber = _comMB.GetCouplerSerialNumber(i);

                        if (!uniqueDbList.ContainsKey(couplerSerialNumber))
                        {
                            // Only the first slot seen with a given serial number sets the board's
                            // resource ID. Later slots with the same serial only append couplers.
                            uniqueDbList.Add(couplerSerialNumber, new CDBbasic(couplerSerialNumber, couplerResourceId));
                        }

                        var newCouplerList = CCouplerFactory.CreateCoupler(i, couplerResourceId, m_communicator);
                        foreach(ICoupler coupler in newCouplerList)
                        {
                            uniqueDbList[couplerSerialNumber].CouplerList.Add(coupler);
                        }
                    }
                }

                // Assigned even when no slot answered. A connected first read then yields an empty
                // list, and it is never retried.
                m_DBList = new List<IDB>(uniqueDbList.Count);
                foreach(CDBbasic dbBasic in uniqueDbList.Values)
                {
                    // Each board gets this motherboard as its parent and the couplers gathered for
                    // its serial number.
                    IDB newDb = CDBFactory.CreateDB(dbBasic.SerialNumber, dbBasic.ResourceID, this, dbBasic.CouplerList,
                                                    m_communicator);
                    foreach (var coupler in newDb.CouplerList)
                    {
                        if (coupler == null)
                        {
                            continue;
                        }

                        var couplerInternal = coupler as ICouplerInternal;

                        if (couplerInternal != null)
                        {
                            // Links each coupler back to its board before the board is added to
                            // the list.
                            couplerInternal.SetDB(newDb);
                        }
                        else
                        {
                            // Throwing here leaves m_DBList non-null and holding only the boards
                            // added so far. Later DBList reads then return that partial list
                            // without rebuilding.
                            throw new CMPException(EErrorCode.Generic, "CMP60", "CreateDBList", null, "Coupler created doesn't implement ICouplerInternal");
                        }
                    }

                    m_DBList.Add(newDb);
                }
            }
        }

        /// <summary>
        /// Disconnect couplers of all daughter boards
        /// </summary>
        /// <param name="connectionLost">Indicates if the connection between the jig and mb has been lost</param>
        public void DisconnectCouplers(bool connectionLost)
        {
            // Reads the field rather than DBList, so disconnecting never triggers a list build.
            if (IsConnected && m_DBList != null)
            {
                foreach (IDB db in m_DBList)
                {
                    foreach (ICoupler coupler in db.CouplerList)
                    {
                        // An explicit close is sent only for non-null, connected couplers and only
                        // when the link is still up.
                        if (!connectionLost && coupler != null && coupler.IsConnected)
                        {
                            _comMB.CloseResource(coupler.ResourceID, coupler.CouplerNumber);
                        }
                        else
                        {
                            // When connectionLost is true, every entry, null ones included, resets
                            // the communicator's coupler number to -1. When it is false, null or
                            // unconnected couplers do the same.
                            Communicator.UpdateCouplerNumber(-1, String.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create new firmware manager.
        /// </summary>
        /// <returns></returns>
        public IFirmwareManager GetFirmwareManager()
        {
            // This board has no firmware manager, so callers get null.
            return null;
        }

        /// <summary>
        /// Get coupler from its type
        /// </summary>
        /// <param name="mpCoupler">Type of coupler</param>
        /// <returns></returns>
        public ICoupler GetCoupler(EMPCoupler mpCoupler)
        {
            // Reading DBList may build the list; if it is still null, nothing is found.
            foreach (IDB db in DBList ?? Enumerable.Empty<IDB>())
            {
                foreach (ICoupler coupler in db.CouplerList)
                {
                    if (coupler != null && coupler.ResourceID == (int)mpCoupler)
                    {
                        return coupler;
                    }
                }
            }
            // Null when nothing matches or the list could not be built.
            return null;
        }

        /// <summary>
        /// Get coupler from its id
        /// </summary>
        /// <param name="couplerNumber">Coupler number</param>
        /// <returns></returns>
        public ICoupler GetCoupler(Byte couplerNumber)
        {
            foreach (IDB db in DBList ?? Enumerable.Empty<IDB>())
            {
                foreach (ICoupler coupler in db.CouplerList)
                {
                    if (coupler != null && coupler.CouplerNumber == couplerNumber)
                    {
                        return coupler;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get daughter board from its type
        /// </summary>
        /// <param name="mpDaughterBoard">Type of daughter board</param>
        /// <returns></returns>
        public IDB GetDB(EMPCoupler mpDaughterBoard)
        {
            foreach (IDB db in DBList ?? Enumerable.Empty<IDB>())
            {
                if (db.ResourceID == (int)mpDaughterBoard)
                {
                    return db;
                }
            }
            // Matches on the board's own resource ID, which is the one taken from the first slot
            // with that serial.
            return null;
        }

        /// <summary>
        /// Disconnect the MB and all couplers.
        /// </summary>
        /// <param name="connectionLost">Indicates if the connection between the jig and mb has been lost</param>
        public void Disconnect(bool connectionLost)
        {
            if (_isConnected && m_communicator != null)
            {
                // Couplers are released before the communicator is closed and the flag cleared.
                // When already disconnected, the whole method does nothing.
                DisconnectCouplers(connectionLost);
                m_communicator.Close();
                _isConnected = false;
            }
        }

        /// <summary>
        /// Reboot the MB
        /// </summary>
        public void Reboot()
        {
            if (_isConnected && _comMB != null && m_communicator != null)
            {
                _comMB.Reboot();
                // Passing true means no close request is sent to the rebooting board. Each coupler
                // only has its coupler number reset before the link closes.
                Disconnect(true);
            }
        }

        /// <summary>
        /// Dump the MB EEPROM
        /// </summary>
        /// <returns></returns>
        public string EepromDump()
        {
            if (_isConnected && _comMB != null && m_communicator != null)
            {
                return _comMB.EepromDump();
            }
            return String.Empty;
        }

        /// <summary>
        /// Always false for this board, whatever the connection state.
        /// </summary>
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
            if (_isConnected && _comMB != null && m_communicator != null)
            {
                return _comMB.EmbeddedModules();
            }
            return null;
        }

        /// <summary>
        /// The timeout is passed through unchanged, and 0 is its default. Nothing happens when not
        /// connected.
        /// </summary>
        public void DownloadApplication(String fileName, bool overwrite, int timeout=0)
        {
            if (_isConnected && _comMB != null && m_communicator != null)
            {
                _comMB.DownloadSrecApplication(fileName, overwrite, timeout); 
            }
        }

        public void DeleteApplication(String moduleName, int timeout = 0)
        {
            if (_isConnected && _comMB != null && m_communicator != null)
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
            // The one-argument overload always logs the command.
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
            // Unlike the other hardware calls, this sends the command without checking the
            // connection state or nulls.
            if (!shouldLog)
            {
                return _comMB.SendCommandWithoutLog(command);
            }
            return _comMB.SendCommand(command);
        }

        /// <summary>
        /// Rack mode is not supported here: the getter is always false and the setter ignores its
        /// argument.
        /// </summary>
        public bool GetRackMode()
        {
            return false;
        }
        
        public void SetRackMode(bool autoIp)
        {                
        }

        /// <summary>
        /// Returns 0 when not connected, which callers cannot tell apart from a real count of 0.
        /// </summary>
        public uint GetTickCount()
        {
            if (_isConnected && _comMB != null && m_communicator != null)
            {
                return _comMB.GetTickCount();
            }
            return 0;
        }

        /// <summary>
        /// Temperature is not available for this board, so callers always get null.
        /// </summary>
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

        /// <summary>
        /// Both licensing queries report false for this board.
        /// </summary>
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
