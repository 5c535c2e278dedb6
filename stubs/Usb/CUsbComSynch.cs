// Stand-in for the USB driver link: carries the same text lines to the stand-in device over TCP loopback.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;

namespace MPModel.Communication.Usb
{
    /// <summary>
    /// USB communicator. No USB driver runs here: the lines go to 127.0.0.1 on the port named by
    /// the environment variable MPMODEL_USB_LOOPBACK_PORT, through a <see cref="CTcpComSynch"/>
    /// of its own; the devices listed are those named by MPMODEL_USB_DEVICES (comma-separated
    /// serial numbers).
    /// </summary>
    public class CUsbComSynch : ISynchCommunicator, ISpyDownloader
    {
        #region FIELDS

        private const string LoopbackPortVariable = "MPMODEL_USB_LOOPBACK_PORT";
        private const string DevicesVariable = "MPMODEL_USB_DEVICES";
        private const string LoopbackAddress = "127.0.0.1";

        private readonly CTcpComSynch m_link = new CTcpComSynch(true);
        private string m_settings;

        #endregion

        #region PROPERTIES

        /// <summary>Settings of the last open: "USB" or "USB:&lt;serial&gt;".</summary>
        public object Settings
        {
            get { return m_settings; }
        }

        public bool IsConnected
        {
            get { return m_link.IsConnected; }
        }

        public int ReadTimeout
        {
            get { return m_link.ReadTimeout; }
            set { m_link.ReadTimeout = value; }
        }

        public int WriteTimeout
        {
            get { return m_link.WriteTimeout; }
            set { m_link.WriteTimeout = value; }
        }

        public int NbRetryNoEndOfLine
        {
            get { return m_link.NbRetryNoEndOfLine; }
            set { m_link.NbRetryNoEndOfLine = value; }
        }

        public string LastReceivedAnswer
        {
            get { return m_link.LastReceivedAnswer; }
        }

        public int PortNumber
        {
            get { return m_link.PortNumber; }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Serial numbers of the devices named by MPMODEL_USB_DEVICES; none when it is not set.
        /// </summary>
        public static string[] EnumerateUsbDevices()
        {
            var devices = Environment.GetEnvironmentVariable(DevicesVariable) ?? string.Empty;
            var serials = devices.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < serials.Length; i++)
            {
                serials[i] = serials[i].Trim();
            }
            return serials;
        }

        /// <summary>
        /// Opens the link for the "USB[:serial]" settings, to the loopback port.
        /// </summary>
        public void Open(object settings)
        {
            m_settings = settings as string;
            int port;
            if (m_settings == null || !m_settings.StartsWith("USB", StringComparison.Ordinal))
            {
                throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CUsbComSynch", "Open", null, "settings are not \"USB[:serial]\"");
            }
            if (!int.TryParse(Environment.GetEnvironmentVariable(LoopbackPortVariable), NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                throw new CMPException(EErrorCode.DeviceNotConnected, "CUsbComSynch", "Open", null, LoopbackPortVariable + " is not set");
            }
            m_link.Open(new CTcpSettings(LoopbackAddress, port));
        }

        /// <summary>
        /// Driver control request (e.g. 64: release a blocked read). There is no driver here: the
        /// request is only traced.
        /// </summary>
        public void SendIoControl(int controlCode, int value, short couplerNumber, short parameter, byte[] data)
        {
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Usb - IoControl {0} {1} {2} {3}", controlCode, value, couplerNumber, parameter));
        }

        public void Close()
        {
            m_link.Close();
        }

        public void Abort()
        {
            m_link.Abort();
        }

        public void UpdateCouplerNumber(int resourceId, string couplerNumber)
        {
            m_link.UpdateCouplerNumber(resourceId, couplerNumber);
        }

        public string SendString(string message)
        {
            return m_link.SendString(message);
        }

        public string SendString(string message, string finalTag)
        {
            return m_link.SendString(message, finalTag);
        }

        public string SendString(string message, string finalTag, Action<string> sendLineAction)
        {
            return m_link.SendString(message, finalTag, sendLineAction);
        }

        public string SendStringWithNoLog(string message)
        {
            return m_link.SendStringWithNoLog(message);
        }

        public void SendStringWithoutAnswer(string message)
        {
            m_link.SendStringWithoutAnswer(message);
        }

        public void SendStringWithoutAnswerNoLock(string message)
        {
            m_link.SendStringWithoutAnswerNoLock(message);
        }

        public void SendRawData(byte[] data)
        {
            m_link.SendRawData(data);
        }

        public byte[] ReceiveRawData(int dataSize)
        {
            return m_link.ReceiveRawData(dataSize);
        }

        public string CreateSpySocket(object threadDataClient)
        {
            return m_link.CreateSpySocket(threadDataClient);
        }

        public void InitReceptionSocket(object threadDataClient)
        {
            m_link.InitReceptionSocket(threadDataClient);
        }

        public void FreeSpySocket()
        {
            m_link.FreeSpySocket();
        }

        public void FreeReceptionSocket()
        {
            m_link.FreeReceptionSocket();
        }

        public int GetNextInt32(ref bool error, BackgroundWorker worker)
        {
            return m_link.GetNextInt32(ref error, worker);
        }

        public byte[] GetData(bool cancellationPending, int count, BackgroundWorker worker, ref bool error)
        {
            return m_link.GetData(cancellationPending, count, worker, ref error);
        }

        public int GetNextInt32(CancellationToken cancellationToken, bool endJob)
        {
            return m_link.GetNextInt32(cancellationToken, endJob);
        }

        public byte[] GetData(CancellationToken cancellationToken, int count, bool endJob)
        {
            return m_link.GetData(cancellationToken, count, endJob);
        }

        #endregion
    }
}
