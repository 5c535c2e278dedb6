// Stand-in for a device of the DALDETIA4 device library (not the product): reaches the stand-in device through UsbLink.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DALDETIA4.Commands.Communication;
using DALDETIA4.Commands.Communication.Messages;
using DALDETIA4.Commands.Communication.Usb;
using DALDETIA4.Interfaces.Communication;
using DALDETIA4.Layers.Models;
using DALDETIA4.Tools;

namespace DALDETIA4.Layers.Devices
{
    /// <summary>
    /// A device on the USB link: sends the text commands of the board ("WORD args") and reads its
    /// answers ("WORD XXXX data", XXXX = hexadecimal status). Each command sent is published as a
    /// <see cref="UsbQuestion"/> and each answer as a <see cref="UsbResponse"/>. The device holds
    /// no licence and gives no licence key.
    /// </summary>
    public abstract class AbstractDevice
    {
        #region Fields

        private UsbLink m_link;

        #endregion

        #region Constructors

        protected AbstractDevice()
        {
            ComTimeout = 5000;
        }

        #endregion

        #region Properties

        /// <summary>Longest wait for an answer, in milliseconds.</summary>
        public int ComTimeout { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the USB link; called once before <see cref="UsbConnect"/>.
        /// </summary>
        public void InitializeInterfaces()
        {
            m_link = new UsbLink();
        }

        /// <summary>
        /// Connects to the device with this serial number.
        /// </summary>
        /// <exception cref="InvalidOperationException">No device is configured.</exception>
        public void UsbConnect(string serial)
        {
            m_link.Connect(serial);
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Disconnect()
        {
            if (m_link != null)
            {
                m_link.Close();
            }
        }

        /// <summary>
        /// Sends a command and returns the answer line, or the error that prevented the exchange.
        /// A status other than 0000 in the answer is not an error here: the caller reads it.
        /// </summary>
        public ICommunicationResult SendCommand(string command)
        {
            return SendCommand(command, ComTimeout);
        }

        /// <summary>
        /// Reads the identity of the device: serial number ("EEGS 1", hex-encoded ASCII) and FPGA
        /// version (second field of "HEHM 0"). The device holds no licence, so the licence list is
        /// empty.
        /// </summary>
        /// <returns>The identity, or null when the device does not answer.</returns>
        public DeviceInfoLiences DeviceInfo()
        {
            List<string> serial = Ask("EEGS 1");
            List<string> module = Ask("HEHM 0");
            if (serial == null || serial.Count == 0 || module == null)
            {
                return null;
            }
            return new DeviceInfoLiences
            {
                SerialNumber = DecodeHexText(serial[0]),
                VersionFPGA = module.Count > 1 ? module[1] : string.Empty,
                LicenseList = new List<string>()
            };
        }

        /// <summary>
        /// Reads the board identifier ("EEGS 5").
        /// </summary>
        /// <returns>The identifier, or null when the device gives none.</returns>
        public string GetBoardId()
        {
            List<string> answer = Ask("EEGS 5");
            return answer != null && answer.Count > 0 ? answer[0] : null;
        }

        /// <summary>
        /// Starts the spy and its download over USB ("LGBD 0 00000001 USB:102").
        /// </summary>
        /// <exception cref="Exception">The exchange failed.</exception>
        public void StartSpy()
        {
            ThrowOnError(SendCommand("LGBD 0 00000001 USB:102"));
        }

        /// <summary>
        /// Stops the spy download ("LGED 0").
        /// </summary>
        /// <exception cref="Exception">The exchange failed.</exception>
        public void StopSpy()
        {
            ThrowOnError(SendCommand("LGED 0"));
        }

        /// <summary>
        /// Refuses: no licence key is given here.
        /// </summary>
        /// <exception cref="NotSupportedException">Always.</exception>
        public string GenerateKey(string serialNumberHex)
        {
            throw new NotSupportedException("No licence key is available for this device.");
        }

        /// <summary>
        /// Sends a command with the given answer timeout.
        /// </summary>
        protected ICommunicationResult SendCommand(string command, int timeout)
        {
            try
            {
                MpEventAggregator.Publish(new UsbQuestion(command.TrimEnd('\r', '\n')));
                string answer = m_link.Exchange(command, timeout);
                MpEventAggregator.Publish(new UsbResponse(answer));
                return new CommunicationResult(answer);
            }
            catch (Exception exception)
            {
                return new CommunicationResult(exception);
            }
        }

        /// <summary>
        /// Sends a command and returns the data fields of its answer; null when the exchange failed
        /// or the status is not 0000.
        /// </summary>
        protected List<string> Ask(string command)
        {
            ICommunicationResult result = SendCommand(command);
            if (result.HasError)
            {
                return null;
            }
            var fields = new List<string>(result.GetResult().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            int status;
            if (fields.Count < 2 || !int.TryParse(fields[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out status)
                || status != 0)
            {
                return null;
            }
            return fields.GetRange(2, fields.Count - 2);
        }

        private static void ThrowOnError(ICommunicationResult result)
        {
            if (result.HasError)
            {
                throw result.Error.Exception;
            }
        }

        /// <summary>
        /// Decodes hex-encoded ASCII ("414243" is "ABC"); text that is not hex is returned as is.
        /// </summary>
        private static string DecodeHexText(string hex)
        {
            if (hex.Length % 2 != 0)
            {
                return hex;
            }
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                {
                    return hex;
                }
            }
            return Encoding.ASCII.GetString(bytes);
        }

        #endregion
    }
}
