/*
 * Opens, tracks and closes connections to motherboards and their couplers. Each connect path opens
 * a synchronous communicator, reads the device reference through a version request and lets
 * CMBFactory build a matching motherboard. It then marks the board connected and raises a shared
 * static counter that Disconnect lowers again. AutoConnectCoupler chains these steps: it turns
 * ConnectionSettings into a TCP, USB or RS-232 connection, gets a motherboard, then picks a
 * coupler by sorted position or by coupler number and reopens its resource. Coupler failures there
 * are recorded as strings in an error list, and a forced second attempt is made only for two
 * device error codes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using MPModel.Communication;
using MPModel.Communication.Usb;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using MPModel.Tools;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.Tools;

namespace DALDETIA
{
    public static class CManager
    {
        #region Attributes

        /// <summary>
        /// Count of boards marked connected through this class, shared by all callers; raised on
        /// each successful connect and lowered only when Disconnect finds the board still
        /// connected.
        /// </summary>
        private static int _connectCount;
        private static string _connectionString = "";

        #endregion

        #region Public methods

        public static int ConnectCount
        {
            get
            {
                return _connectCount;
            }
        }

        public static string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// The motherboard command set is chosen from couplerType before the device reference is
        /// read, and the connection object's own communicator is opened and used. Any CMPException,
        /// including one from the reference read, is rethrown as CommunicatorBadAssignation with
        /// the original as inner exception; other exceptions pass through unchanged.
        /// </summary>
        public static ICoupler ConnectCoupler(IConnect connectionObject, EMPCoupler couplerType)
        {
            if (connectionObject == null)
            {
                throw new CMPException(EErrorCode.NullParameterFound, "CManager", "ConnectCoupler", null);
            }
            try
            {
                // Open communication with new coupler (old coupler might still be connected)
                connectionObject.Communicator.Open(connectionObject.Settings);
                var comMB = CMBFactory.CreateComMotherboard(couplerType, connectionObject.Communicator);
                var deviceReference = GetReference(comMB);
                var mb = CMBFactory.CreateMb(deviceReference, connectionObject.Communicator, comMB);
                mb.IsConnected = true;
                _connectCount++;

                var result = mb.GetCoupler(couplerType);

                return result;
            }
            catch (CMPException cmpEx)
            {
                throw new CMPException(EErrorCode.CommunicatorBadAssignation, "CManager", "ConnectCoupler", cmpEx);
            }
        }

        /// <summary>
        /// Since the coupler type is unknown here, a generic CComMotherBoard is used only to read
        /// the device reference, which then selects the typed command set and motherboard class.
        /// </summary>
        public static ICoupler ConnectCoupler(IConnect connectionObject, byte couplerNumber)
        {
            if (connectionObject == null)
            {
                throw new CMPException(EErrorCode.NullParameterFound, "CManager", "ConnectCoupler", null);
            }
            try
            {
                connectionObject.Communicator.Open(connectionObject.Settings);
                var comMB = new CComMotherBoard(connectionObject.Communicator);
                var deviceReference = GetReference(comMB);

                var typedComMB = CMBFactory.CreateComMotherboard(deviceReference, connectionObject.Communicator);
                IMB mb = CMBFactory.CreateMb(deviceReference, connectionObject.Communicator, typedComMB);
                mb.IsConnected = true;
                _connectCount++;

                return mb.GetCoupler(couplerNumber);


            }
            catch (CMPException cmpEx)
            {
                throw new CMPException(EErrorCode.CommunicatorBadAssignation, "CManager", "ConnectCoupler", cmpEx);
            }
        }

        /// <summary>
        /// Creates a fresh communicator instead of using connection.Communicator and opens it with
        /// the connection's settings; newTcpConnection only matters for TCP. A failure to open is
        /// not caught here, but any later failure closes the communicator before the exception is
        /// rethrown unchanged.
        /// </summary>
        public static IMB GetMB(IConnect connection, bool newTcpConnection)
        {
            if (connection == null)
            {
                throw new CMPException(EErrorCode.NullParameterFound, "CManager", "GetMB", null);
            }

            _connectionString = connection.ToString();
            var communicator = CreateSynchCommunicator(connection, newTcpConnection);
            communicator.Open(connection.Settings);

            CComMotherBoard comMB = new CComMotherBoard(communicator);
            string deviceReference;
            IMB mb;
            try
            {
                deviceReference = GetReference(comMB);

                var specificComMb = CMBFactory.CreateComMotherboard(deviceReference, communicator);

                mb = CMBFactory.CreateMb(deviceReference, communicator, specificComMb);
            }
            catch
            {
                communicator.Close();
                throw;
            }
            mb.IsConnected = true;
            _connectCount++;

            return mb;

        }

        /// <summary>
        /// Builds a CSpyPortable board without opening the communicator or reading a device
        /// reference. Its second argument is the settings text with every "USB:" substring removed.
        /// It still counts toward ConnectCount.
        /// </summary>
        public static IMB GetMBSpy(IConnect connection, bool newTcpConnection)
        {
            if (connection == null)
            {
                throw new CMPException(EErrorCode.NullParameterFound, "CManager", "GetMBSpy", null);
            }

            _connectionString = connection.ToString();
            var communicator = CreateSynchCommunicator(connection, newTcpConnection);



            IMB mb = new DALDETIA.MB.CSpyPortable(communicator, connection.Settings.ToString().Replace("USB:", ""));

            mb.IsConnected = true;
            _connectCount++;

            return mb;

        }
        public static IMB GetMB(IConnect connection)
        {
            return GetMB(connection, false);
        }
        #endregion

        /// <summary>
        /// Closes and reopens the communicator with its own current settings, then asks the device
        /// for its version again; the returned reference is discarded.
        /// </summary>
        public static void ResetMB(ISynchCommunicator communicator, CComMotherBoard comMB, IDB daughterBoard)
        {
            communicator.Close();
            communicator.Open(communicator.Settings);
            comMB = new CComMotherBoard(communicator);
            GetReference(comMB);
        }

        /// <summary>
        /// The reference string is what CMBFactory uses to choose the board classes.
        /// </summary>
        private static string GetReference(CComMotherBoard comMB)
        {
            return comMB.GetVersion().DeviceReference;
        }
        public static void Disconnect(IMB MBToDisconnect, bool connectionLost = false)
        {
            if (MBToDisconnect == null)
            {
                throw new CMPException(EErrorCode.NullParameterFound, "CManager", "Disconnect", null);
            }

            if (MBToDisconnect.IsConnected)
            {
                MBToDisconnect.Disconnect(connectionLost);
                _connectCount--;
            }
        }

        /// <summary>
        /// Compares the exact runtime type, so a class derived from one of the three connection
        /// types matches none of them and yields null.
        /// </summary>
        private static ISynchCommunicator CreateSynchCommunicator(IConnect connector, bool newConnection = false)
        {
            Type connectionType = connector.GetType();

            if (connectionType == typeof(CTcpConnection))
            {
                if (newConnection)
                {
                    return new CTcpComSynch(true);
                }
                return new CTcpComSynch();
            }
            else if (connectionType == typeof(CUsbConnection))
            {
                return new CUsbComSynch();
            }
            else if (connectionType == typeof(CRs232Connection))
            {
                return new CRs232ComSynch();
            }
            return null;
        }


        /// <summary>
        /// Connction automatique sur la voie spécifiée
        /// </summary>
        public static ICoupler AutoConnectCoupler(int couplerIndex, bool relativePosition, bool force,
                                                  ConnectionSettings settings, out List<string> errorList)
        {
            IConnect connection = null;
            ICoupler coupler = null;
            IMB mb = null;
            // When the method returns, errorList is empty if a coupler was obtained and otherwise
            // holds one message.
            errorList = new List<string>();

            List<string> internalErrorList = new List<string>();

            // An unparsable TCP address gives null here, but a TCP host that fails the ping makes
            // ConvertToIConnect throw, and that exception is not caught in this method.
            connection = ConvertToIConnect(settings);
            if (connection == null)
            {
                //Physical connection error
                errorList.Add("physical Connection ERROR");
            }
            else
            {
                mb = ConnectMB(connection);
                if (mb == null)
                {
                    errorList.Add("connect Motherboard ERROR");
                }
                else
                {
                    // The first attempt never forces; internalErrorList receives the reason codes
                    // tested below.
                    coupler = RequestConnectCoupler(mb, couplerIndex, relativePosition, false,
                                                    out internalErrorList);
                    if (coupler == null)
                    {
                        if (force)
                        {
                            // Only 3902 and 3901, recorded from a CMP300Exception error code in
                            // RequestConnectCoupler, lead to a forced retry; the generic "1" goes
                            // straight to an error.
                            if (internalErrorList.Contains(3902.ToString()) ||
                                internalErrorList.Contains(3901.ToString()))
                            {
                                // The first board is disconnected before a second motherboard
                                // connection is made for the forced attempt.
                                Disconnect(mb);
                                mb = ConnectMB(connection);
                                if (mb != null)
                                {
                                    coupler = RequestConnectCoupler(mb, couplerIndex, relativePosition,
                                                                    true, out internalErrorList);
                                }

                                if (coupler == null)
                                {
                                    errorList.Add("override connect Coupler ERROR");
                                    if (mb != null)
                                    {
                                        Disconnect(mb);
                                    }
                                }
                            }
                            else
                            {
                                errorList.Add("connect Coupler ERROR");
                                Disconnect(mb);
                            }
                        }
                        else
                        {
                            errorList.Add("connect Coupler ERROR");
                            Disconnect(mb);
                        }
                    }
                }
            }

            return coupler;
        }

        /// <summary>
        /// For TCP, the address must parse as an IP address and answer a ping within
        /// TcpPingTimeout. For USB, the address is split on spaces and only the first token is
        /// kept. For RS-232, the port and line parameters are copied. Any other connection type
        /// returns null.
        /// </summary>
        private static IConnect ConvertToIConnect(ConnectionSettings connectionSettings)
        {
            IConnect result = null;
            switch (connectionSettings.ConnectionType)
            {
                case EConnectionType.Tcp_Ip:
                    IPAddress address;
                    if (IPAddress.TryParse(connectionSettings.ConnectionAddress, out address))
                    {
                        CTcpConnection tcpConnection = new CTcpConnection(address, connectionSettings.TcpPort);
                        result = tcpConnection;

                        //avoid unnecessary connection timeout if tcp Ip is not present
                        if (!tcpConnection.IsMPDevicePresent(connectionSettings.TcpPingTimeout))
                        {
                            throw new CMPException(EErrorCode.CommunicatorBadAssignation, "CConnectionController", "ConvertToIConnect", null);
                        }
                    }

                    break;
                case EConnectionType.Usb:
                    string[] vidPidPidani = connectionSettings.ConnectionAddress.Split(' ');
                    result = new CUsbConnection(vidPidPidani[0]);
                    break;
                case EConnectionType.Serial_Rs232:
                    result = new CRs232Connection(connectionSettings.ComPort,
                                                  connectionSettings.BaudRate,
                                                  connectionSettings.Parity,
                                                  connectionSettings.DataBits,
                                                  connectionSettings.StopBits);
                    break;
            }
            return result;
        }

        private static IMB ConnectMB(IConnect connect)
        {
            return GetMB(connect);
        }

        /// <summary>
        /// Gathers couplers from every non-null daughter board, sorts them and turns couplerIndex
        /// into a list position. With relativePosition the index already is that position.
        /// Otherwise it is matched against CouplerNumber: with numbers 2, 5 and 7, index 5 gives
        /// position 1, while 4 gives error "1". On success the coupler's resource is closed and
        /// reopened.
        /// </summary>
        private static ICoupler RequestConnectCoupler(IMB mb, int couplerIndex, bool relativePosition,
                                                      bool overrideConnection, out List<string> internalErrorList)
        {
            ICoupler coupler = null;

            List<ICoupler> coupolerList = new List<ICoupler>();

            internalErrorList = new List<string>();

            if (mb != null && mb.DBList != null)
            {
                foreach (IDB daughterBoard in mb.DBList)
                {
                    if (daughterBoard != null && daughterBoard.CouplerList != null)
                    {
                        coupolerList.AddRange(daughterBoard.CouplerList);
                    }
                }
                coupolerList.Sort(CompareCouplerByCouplerNumber);
            }

            // Fails with "1" when there are no couplers or a relative index runs past the end,
            // e.g. three couplers and index 3.
            if (coupolerList == null || coupolerList.Count == 0 || (relativePosition && coupolerList.Count <= couplerIndex))
            {
                internalErrorList.Add("1");
                return null;
            }

            if (!relativePosition)
            {
                bool couplerNumberFound = false;
                int i = 0;
                foreach (ICoupler element in coupolerList)
                {
                    if (Convert.ToInt32(element.CouplerNumber) == couplerIndex)
                    {
                        couplerIndex = i;
                        couplerNumberFound = true;
                        break;
                    }
                    i++;
                }
                if (!couplerNumberFound)
                {
                    internalErrorList.Add("1");
                    return null;
                }
            }

            try
            {
                // The previous mode is saved so Release1_Force2 applies only to this reopen.
                EMPOpenMode oldOpenMode = coupolerList[couplerIndex].OpenMode;
                if (overrideConnection)
                {
                    coupolerList[couplerIndex].OpenMode = EMPOpenMode.Release1_Force2;
                }
                coupolerList[couplerIndex].CloseResource();
                coupolerList[couplerIndex].OpenResource();

                if (overrideConnection)
                {
                    coupolerList[couplerIndex].OpenMode = oldOpenMode;
                }
                coupler = coupolerList[couplerIndex];

            }
            catch (CMP300Exception mp300Ex)
            {
                // The device error code is stored as integer text so AutoConnectCoupler can test
                // it; the motherboard stays connected on this path.
                CFileTools.TraceError(mp300Ex);
                internalErrorList.Add(((int)mp300Ex.ErrorCode).ToString());
            }
            catch (CMPException cmpEx)
            {
                // Unlike the other handlers, this one also disconnects the motherboard.
                internalErrorList.Add("1");
                CFileTools.TraceError(cmpEx);
                Disconnect(mb);
            }
            catch (Exception ex)
            {
                internalErrorList.Add("1");
                CFileTools.TraceError(ex);
            }
            return coupler;
        }

        /// <summary>
        /// Returns false only when a CMPException is raised, which is traced; other exceptions
        /// propagate.
        /// </summary>
        public static bool DisconnectCoupler(ICoupler coupler)
        {
            bool result = true;
            try
            {
                coupler.CloseResource();
            }
            catch (CMPException cmpEx)
            {
                CFileTools.TraceError(cmpEx);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Used by List.Sort: nulls come first, then ascending CouplerNumber with Name as
        /// tie-breaker, e.g. (3,"B") before (3,"C") before (4,"A").
        /// </summary>
        private static int CompareCouplerByCouplerNumber(ICoupler x, ICoupler y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    // If x is null and y is null, they're equal. 
                    return 0;
                }

                // If x is null and y is not null, y is greater. 
                return -1;
            }

            // If x is not null and y is null, x is greater. 
            if (y == null)
                return 1;

            int retval;
            if (x.CouplerNumber == y.CouplerNumber)
            {
                retval = x.Name.CompareTo(y.Name);
            }
            else
            {
                retval = x.CouplerNumber.CompareTo(y.CouplerNumber);
            }
            return retval;
        }

    }
}
