// Stand-in for the USB link of the DALDETIA4 device library (not the product): carries the text lines to the stand-in device over TCP.
using System;
using System.Globalization;
using System.Net.Sockets;
using System.Text;

namespace DALDETIA4.Commands.Communication.Usb
{
    /// <summary>
    /// There is no USB here: like the USB communicator, the link opens a TCP connection to
    /// 127.0.0.1 on the port named by the environment variable MPMODEL_USB_LOOPBACK_PORT, and
    /// exchanges the same text lines over it. Without the setting no device is found.
    /// </summary>
    public class UsbLink
    {
        #region Constants

        private const string LoopbackPortVariable = "MPMODEL_USB_LOOPBACK_PORT";
        private const string LoopbackAddress = "127.0.0.1";

        #endregion

        #region Fields

        private TcpClient m_client;
        private NetworkStream m_stream;

        #endregion

        #region Properties

        /// <summary>Serial number of the connected device, null when not connected.</summary>
        public string Serial { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Connects to the device with this serial number.
        /// </summary>
        /// <exception cref="InvalidOperationException">No device is configured.</exception>
        /// <exception cref="SocketException">The device cannot be reached.</exception>
        public void Connect(string serial)
        {
            int port;
            if (!int.TryParse(Environment.GetEnvironmentVariable(LoopbackPortVariable), NumberStyles.Integer,
                    CultureInfo.InvariantCulture, out port))
            {
                throw new InvalidOperationException("No USB device " + serial + " (" + LoopbackPortVariable + " is not set).");
            }
            Close();
            m_client = new TcpClient(LoopbackAddress, port);
            m_stream = m_client.GetStream();
            Serial = serial;
        }

        /// <summary>
        /// Sends one command line (terminated by "\r") and returns the answer line, without its
        /// terminator.
        /// </summary>
        /// <param name="command">Command, with or without its terminator.</param>
        /// <param name="timeout">Longest wait for the answer, in milliseconds.</param>
        /// <exception cref="InvalidOperationException">Not connected.</exception>
        /// <exception cref="System.IO.IOException">Timeout or lost connection.</exception>
        public string Exchange(string command, int timeout)
        {
            if (m_stream == null)
            {
                throw new InvalidOperationException("USB device not connected.");
            }
            byte[] line = Encoding.ASCII.GetBytes(command.TrimEnd('\r', '\n') + "\r");
            m_stream.Write(line, 0, line.Length);
            m_client.ReceiveTimeout = timeout;
            var answer = new StringBuilder();
            while (true)
            {
                int value = m_stream.ReadByte();
                if (value < 0)
                {
                    throw new System.IO.IOException("USB device disconnected.");
                }
                if (value == '\n')
                {
                    return answer.ToString().TrimEnd('\r');
                }
                answer.Append((char)value);
            }
        }

        /// <summary>
        /// Closes the connection, if any.
        /// </summary>
        public void Close()
        {
            if (m_client != null)
            {
                m_client.Close();
            }
            m_client = null;
            m_stream = null;
            Serial = null;
        }

        #endregion
    }
}
