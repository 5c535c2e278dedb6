/*
 * Builds ConnectionSettings for each connection type, with each helper choosing the constructor
 * overload that sets only the fields that type uses; fields left unset keep their defaults.
 */
using System.IO.Ports;

namespace DALDETIA
{
	/// <summary>
    /// Creates the connection settings for each connection type.
    /// </summary>
    public class ConnectionSettingsFactory
    {
        
        #region Factorys

        #region RS232

        public static ConnectionSettings CreateRS232Settings(string address, string port,
            int baudRate, Parity parity, int dataBitNumber, StopBits stopBitNumber)
        {
            // For serial settings the TCP port and ping timeout stay 0.
            return new ConnectionSettings(EConnectionType.Serial_Rs232, address, port,
                                          baudRate, parity, dataBitNumber, stopBitNumber);
        }
        #endregion

        #region USB

        public static ConnectionSettings CreateUSBSettings(string address)
        {
            // Only the type and address are set.
            return new ConnectionSettings(EConnectionType.Usb, address);
        }

        #endregion

        #region TCP

        public static ConnectionSettings CreateTCPSettings(string address, int port, int tcpPingTimeouts)
        {
            // The serial line fields stay at their defaults.
            return new ConnectionSettings(EConnectionType.Tcp_Ip, address, port, tcpPingTimeouts);
        }

        #endregion

        #endregion
    }
}
