/*
 * Describes a TCP endpoint for the device. It holds an IP address and port and keeps a
 * CTcpSettings object, exposed as Settings, in step with them. It also owns a CTcpComSynch
 * communicator created at construction. IsMPDevicePresent lets callers check reachability by ping
 * before that communicator is opened.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using MPModel.Communication;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using MPModel.Resources;

namespace DALDETIA
{
    public class CTcpConnection : IConnect
    {
        #region Constructors

        /// <summary>
        /// The port comes from CPersistentContext.RemoteTcpPort, read once when the class is first
        /// initialized.
        /// </summary>
        public CTcpConnection(string ipAddress)
            : this(ipAddress, RemotePort)
        {
        }

        // Simple constructor using parameters
        public CTcpConnection(IPAddress ipAddress, int port)
        {
            _communicator = new CTcpComSynch();
            _tcpSettings = new CTcpSettings(ipAddress.ToString(), port);
            _port = port;
            _ipAddress = ipAddress;
        }

        /// <summary>
        /// Settings are built from the raw string before it is parsed. A null or malformed string
        /// is then rethrown as CMPException with NullParameterFound or IpAddressFormatIncorrect,
        /// and newTcpConnection selects the CTcpComSynch(true) constructor.
        /// </summary>
        public CTcpConnection(string ipString, int port, bool newTcpConnection = false)
        {
            _communicator = newTcpConnection? new CTcpComSynch(true): new CTcpComSynch();
            _tcpSettings = new CTcpSettings(ipString, port);
            try
            {
                _ipAddress = IPAddress.Parse(ipString);
                _port = port;
            }
            catch (ArgumentNullException argNullEx)
            {
                throw new CMPException(EErrorCode.NullParameterFound, "CTcpConnection", "Constructor", argNullEx);
            }
            catch (FormatException formatEx)
            {
                throw new CMPException(EErrorCode.IpAddressFormatIncorrect, "CTcpConnection", "Constructor", formatEx);
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Port for TCP connection
        /// </summary>
        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                // The new port is also written into _tcpSettings, so Settings reports it.
                _port = value;
                _tcpSettings.Port = _port;
            }
        }

        /// <summary>
        /// IpAddress for TCP connection
        /// </summary>
        public IPAddress IPAddress
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                _ipAddress = value;
                // The settings object keeps the address as text.
                _tcpSettings.IpAddress = _ipAddress.ToString();
            }
        }


        /// <summary>
        /// Object for TCP connection communication (transmission/reception)
        /// </summary>
        public ISynchCommunicator Communicator
        {
            get
            {
                return _communicator;
            }
        }

        public Object Settings
        {
            get
            {
                return _tcpSettings;
            }
        }

        /// <summary>
        /// Sends one ICMP echo to the settings address with the given timeout in milliseconds, a
        /// TTL of 30 and fragmentation disabled. It returns true only when the reply status is
        /// Success, and Ping.Send can throw PingException instead of returning a status.
        /// </summary>
        public bool IsMPDevicePresent(int timeout_ms)
        {
            CTcpSettings tcpSettings = _tcpSettings;
            if (tcpSettings != null)
            {
                using (var pingSender = new Ping())
                {
                    //aabbccdd
                    var ret = pingSender.Send(tcpSettings.IpAddress, timeout_ms, new byte[] { 0xAA, 0xBB, 0xCC, 0xDD }, new PingOptions(30, true));
                    return ret.Status == IPStatus.Success;
                }
            }
            return false;
        }

        public override string ToString()
        {
            // Without an address the text is empty; otherwise it is the port, a colon and the
            // address, the form CManager keeps as ConnectionString.
            if (_ipAddress == null)
            {
                return String.Empty;
            }
            return _port + ":" + _ipAddress;
        }
        #endregion

        #region Variables

        private readonly CTcpComSynch _communicator;
        private readonly CTcpSettings _tcpSettings;
        private static readonly int RemotePort = CPersistentContext.RemoteTcpPort;
        private IPAddress _ipAddress;
        private int _port;

        #endregion


    }
}
