/*
 * Updates the FPGA of an MP007 device and installs feature licenses on it, turning device traffic
 * into one 0–100 progress value. UpdateFirmware flashes each FPGA_MP007 file through the device.
 * Progress for that flash comes from USB messages published on MpEventAggregator, which the
 * constructor subscribes to. Outgoing upload progress lines fill the first 70 percent, and replies
 * to checksum, erase, write and validation orders fill the rest, with _step and _firstDataAddress
 * kept between replies to scale each phase. Every result goes out on Messenger.Default as a
 * FirmwareProgressMessage. ApplyLicenseUpdateFile decrypts each license with a key derived from
 * the serial number, checks it, and writes it to the device with an order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Timers;
using GalaSoft.MvvmLight.Messaging;
using MPModel.Messages;
using DALDETIA4.Commands.Communication;
using DALDETIA4.Commands.Communication.Messages;
using DALDETIA4.Commands.Communication.Usb;
using DALDETIA4.Commands.Remote;
using DALDETIA4.Commands.Remote.Results;
using DALDETIA4.Enums.Hardware.Flash;
using DALDETIA4.Enums.RemoteOrders;
using DALDETIA4.Layers.Devices;
using DALDETIA4.Tools;
using MPModel.Tools;

namespace DALDETIA.MB
{
    public class MP007FirmwareManager : IFirmwareManager
    {
        /// <summary>
        /// The phase weights add up to 100: upload covers 0–70, erase 70–80, write 80–90 and verify
        /// 90–100.
        /// </summary>
        private const int _UPLOAD_STEP_PERCENT = 70;
        private const int _ERASE_STEP_PERCENT = 10;
        private const int _WRITE_STEP_PERCENT = 10;
        private const int _VERIFY_STEP_PERCENT = 10;
        private const int _MAXIMUM_PERCENT = 100;
        private const int _MINIMUM_PERCENT = 100;

        private const string _UPLOAD_STEP_LABEL = "Uploading FPGA.";
        private const string _ERASE_STEP_LABEL = "Removing previous FPGA.";
        private const string _WRITE_STEP_LABEL = "Installing uploaded FPGA.";
        private const string _CHECK_STEP_LABEL = "Verifying FPGA integration.";

        private const string _INSTALLATION_PROGRESS = "Total progression";
        private const string _FINISH_MESSAGE = "FPGA correctly updated.";
        private const string _ERROR_MESSAGE = "An error has occurred during the FPGA update.";
        private const string _ERROR_TIMEOUT_MESSAGE = "A timeout has occurred during the FPGA update.";

        private DALDETIA4.Layers.Devices.AbstractDevice _device;
        private readonly IDisposable _usbQuestionSendSubscriber;
        private readonly IDisposable _usbResponseReceivedSubscriber;
        private readonly IDisposable _communicationErrorSubscriber;
        /// <summary>
        /// Started when the device reports that all bytes are uploaded, and stopped by the next
        /// non-null USB response.
        /// </summary>
        private Timer _timeouTimer = new System.Timers.Timer();
        public System.Timers.Timer _timer = new Timer();
        public DateTime startDate = DateTime.Now;

        public enum FPGAStep
        {
            NONE,
            DOWNLOAD,
            ERASE,
            WRITE,
            VERIFY,
            DONE
        }

        /// <summary>
        /// The phase whose first reply set _firstDataAddress; it starts at NONE. Changing phase
        /// resets the baseline, so erase, write and verify are each scaled against the first
        /// address they report.
        /// </summary>
        private FPGAStep _step;

        /// <summary>
        /// Address from the first reply of the current phase. Later addresses in that phase are
        /// shown as how far they have fallen from this value.
        /// </summary>
        private int _firstDataAddress;

        /// <summary>
        /// Subscribes the handlers on construction, so messages are relayed as soon as the object
        /// exists, before any update starts.
        /// </summary>
        public MP007FirmwareManager(DALDETIA4.Layers.Devices.AbstractDevice device)
        {
            _device = device;
            _usbQuestionSendSubscriber =
                MpEventAggregator.Subscribe<UsbQuestion>(UsbQuestionSent);
            _usbResponseReceivedSubscriber =
                MpEventAggregator.Subscribe<UsbResponse>(UsbResponseReceived);
            _communicationErrorSubscriber =
                MpEventAggregator.Subscribe<CommunicationErrorMessage>(ErrorMessageReceived);
            MpEventAggregator.Subscribe<FirmwareProgressMessage>(FirmwareProgressReceived);
        }

        public void DownloadApplication(string fileName, bool overwrite, int timeout = 0)
        {
            throw new NotImplementedException();
        }

        public void DeleteApplication(string moduleName, int timeout = 0)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns without doing anything if the device is missing or is not an Mp007. Only the
        /// FPGA_MP007 list is flashed, in list order. The first result with an error rethrows its
        /// exception, and the files after it are not flashed. Boot, system and driver slots are
        /// ignored.
        /// </summary>
        public void UpdateFirmware(FirmwareUpdateInfo updateInfo)
        {
            if (_device == null)
                return;
            var device = _device as DALDETIA4.Layers.Devices.Mp007;
            if (device == null)
                return;

            IEnumerable<string> filters = updateInfo.FpgaFiles.Keys;
            foreach (var filter in filters)
            {
                if (filter == "FPGA_MP007")
                {
                    foreach (var file in updateInfo.FpgaFiles[filter])
                    {
                        var result = device.Flash(file,
                            Mp007FlashTargets.Fpga, int.MaxValue);
                        if (result.HasError)
                            throw result.Error.Exception;
                    }
                }
            }

        }
        /// <summary>
        /// Key example: serial "1.23" loses its dots to become "123", whose ASCII bytes 0x31 0x32
        /// 0x33 give "31-32-33" from BitConverter and "313233" once the hyphens are removed. The
        /// device turns that string into the decryption key. Each license is decrypted only to be
        /// checked; the value written to the device is the original encrypted text. Names not
        /// listed in ELicenseNameMp007 are decrypted and then skipped.
        /// </summary>
        public void ApplyLicenseUpdateFile(string serialNumber, Dictionary<string, string> Licenses)
        {
            serialNumber = serialNumber.Replace(".", "");
            var seriaNumberByte = Encoding.ASCII.GetBytes(serialNumber);
            var serialNubmerHexa = BitConverter.ToString(seriaNumberByte, 0);
            var privateKey = _device.GenerateKey(serialNubmerHexa.Replace("-", ""));
            foreach (var licenseName in Licenses.Keys)
            {
                String licenceDecrypt = MpAes.Decrypt(Licenses[licenseName], privateKey);
                // The cases differ only in the license code checked and the first value given to
                // EECWOrder (64, 72, 80, 96 or 104). A failed send throws and stops the remaining
                // licenses.
                switch (licenseName)
                {
                    case ELicenseNameMp007.TelecomName:
                        // VerifLicence either returns true or throws, so a passing license is
                        // always sent and a bad one aborts the whole loop.
                        if (this.VerifLicence(licenceDecrypt, serialNumber, "4390"))
                        {
                            var order = new EECWOrder(64, 8, Licenses[licenseName]);
                            var result = order.Send(_device, false);
                            if (result.HasError)
                            {
                                throw new Exception("Error when sending license(s)");
                            }
                        }
                        break;
                    case ELicenseNameMp007.NfcForumName:
                        if (this.VerifLicence(licenceDecrypt, serialNumber, "4391"))
                        {
                            var order = new EECWOrder(72, 8, Licenses[licenseName]);
                            var result = order.Send(_device, false);
                            if (result.HasError)
                            {
                                throw new Exception("Error when sending license(s)");
                            }
                        }
                        break;
                    case ELicenseNameMp007.EmvProfileName:
                        if (this.VerifLicence(licenceDecrypt, serialNumber, "4392"))
                        {

                            var order = new EECWOrder(80, 8, Licenses[licenseName]);
                            var result = order.Send(_device, false);
                            if (result.HasError)
                            {
                                throw new Exception("Error when sending license(s)");
                            }
                        }
                        break;
                    case ELicenseNameMp007.ContactName:
                        if (this.VerifLicence(licenceDecrypt, serialNumber, "4416"))
                        {
                            var order = new EECWOrder(96, 8, Licenses[licenseName]);
                            var result = order.Send(_device, false);
                            if (result.HasError)
                            {
                                throw new Exception("Error when sending license(s)");
                            }
                        }
                        break;
                    case ELicenseNameMp007.ExpertModeName:
                        if (this.VerifLicence(licenceDecrypt, serialNumber, "4395"))
                        {
                            var order = new EECWOrder(104, 8, Licenses[licenseName]);
                            var result = order.Send(_device, false);
                            if (result.HasError)
                            {
                                throw new Exception("Error when sending license(s)");
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Callers must use these dictionary keys exactly, because switch matching on strings is
        /// case sensitive.
        /// </summary>
        private static class ELicenseNameMp007
        {
            public const string EmvProfileName = "EMVCo";
            public const string NfcForumName = "NFC";
            public const string ExpertModeName = "ExpertMode";
            public const string TelecomName = "Telecom";
            public const string ContactName = "Contact";
        }

        /// <summary>
        /// The decrypted text must hold the serial number minus its first three characters at
        /// positions 0–7, and codeLicense at positions 16–19. For example, serial "XYZ12345678"
        /// requires the text to start with "12345678". If the serial minus its first three
        /// characters is not exactly eight characters long, the first check can never pass. Text
        /// shorter than 20 characters, or a serial shorter than 3, makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private bool VerifLicence(String licenseDecrypt, String serialNumber, String codeLicense)
        {
            if (licenseDecrypt.Substring(0, 8) != serialNumber.Substring(3))
            { throw new Exception("Corrupted license, wrong serial number"); }
            if (licenseDecrypt.Substring(16, 4) != codeLicense)
            { throw new Exception("Corrupted license, Wrong license code"); }
            return true;
        }

        private void UsbQuestionSent(UsbQuestion message)
        {
            if (message != null && !String.IsNullOrEmpty(message.Message))
            {
                string[] tokens = message.Message.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length > 2 && tokens[0].Equals("upload", StringComparison.OrdinalIgnoreCase) &&
                    tokens[1].Equals("progress", StringComparison.OrdinalIgnoreCase))
                {
                    var percentString = tokens[2].Split(new[] { "%" }, StringSplitOptions.RemoveEmptyEntries);
                    if (percentString.Length > 0)
                    {
                        int percent = (int)Convert.ToDouble(percentString[0], System.Globalization.CultureInfo.InvariantCulture);
                        Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = new string[] { _UPLOAD_STEP_LABEL }, ProgressValue = percent * _UPLOAD_STEP_PERCENT / 100 });
                    }
                }
                // Matches only when the whole message is exactly this text, with the same case.
                if (message.Message == "All bytes successfully uploaded")
                {
                    _timeouTimer.Start();
                }
            }
        }

        /// <summary>
        /// Any non-null response stops the timeout timer first. Replies to BeginUpload, and replies
        /// with fewer than two data items, are ignored; for the rest, the second data item is
        /// parsed as hex.
        /// </summary>
        private void UsbResponseReceived(UsbResponse response)
        {
            if (response != null)
            {
                _timeouTimer.Stop();
                AbstractRemoteResult result = AbstractRemoteResult.ParseMessage(response);
                if (result != null && result.RemoteOrder != RemoteOrders.BeginUpload && result.Data != null && result.Data.Count > 1)
                {
                    string addressHex = result.Data[1];
                    int address = 0;
                    switch (result.RemoteOrder)
                    {
                        case RemoteOrders.VerifyChecksum:
                            // The checksum reply must parse to zero, which moves progress to 70
                            // under the erase label. Any other value, including -1 for text that
                            // is not hex, throws from inside this handler.
                            if (this.HexaDataToInt(addressHex) == 0)
                            {
                                Messenger.Default.Send(new FirmwareProgressMessage
                                {
                                    ResultArgs = new string[] { _ERASE_STEP_LABEL },
                                    ProgressValue = _UPLOAD_STEP_PERCENT
                                });
                            }
                            else
                                throw new Exception("Error checksum");

                            break;
                        case RemoteOrders.ProcessValidation:
                            // Verify example: a first reply of 0x400 = 1024 sets the baseline and
                            // shows 0, which is sent as 90. A later 256 gives 100 - 25 = 75, sent
                            // as 75*10/100 + 90 = 97. Address 0 gives 100, which sends 100 with no
                            // label. If the first address is 0, the phase stays at 90 until the
                            // phase changes.
                            address = this.HexaDataToInt(addressHex);
                            if (address >= 0)
                            {
                                if (_step != FPGAStep.VERIFY)
                                {
                                    _step = FPGAStep.VERIFY;
                                    _firstDataAddress = address;
                                }
                                address = (_firstDataAddress > 0) ?
                                    _MAXIMUM_PERCENT - 100 * address / _firstDataAddress
                                    : 0;
                                if (address < 100)
                                {
                                    Messenger.Default.Send(new FirmwareProgressMessage
                                    {
                                        ResultArgs = new string[]{_CHECK_STEP_LABEL},
                                        ProgressValue = address * _VERIFY_STEP_PERCENT / 100
                                            + _UPLOAD_STEP_PERCENT + _ERASE_STEP_PERCENT + _WRITE_STEP_PERCENT
                                    });
                                }
                                else
                                {
                                    Messenger.Default.Send(new FirmwareProgressMessage
                                    {
                                        ProgressValue = _MAXIMUM_PERCENT
                                    });
                                }
                            }
                            break;
                        case RemoteOrders.Erase:
                            // Scaled the same way within 70–80: with a baseline of 512, a later
                            // 128 gives 100 - 25 = 75, sent as 75*10/100 + 70 = 77, and address 0
                            // gives 80.
                            address = this.HexaDataToInt(addressHex);
                            if (address >= 0)
                            {
                                if (_step != FPGAStep.ERASE)
                                {
                                    _step = FPGAStep.ERASE;
                                    _firstDataAddress = address;
                                }
                                address = (_firstDataAddress > 0) ?
                                    100 - 100 * address / _firstDataAddress
                                    : 0;
                                Messenger.Default.Send(new FirmwareProgressMessage
                                {
                                    ResultArgs = new string[] { _ERASE_STEP_LABEL },
                                    ProgressValue = address * _ERASE_STEP_PERCENT / 100 + _UPLOAD_STEP_PERCENT
                                });
                            }
                            break;
                        case RemoteOrders.Write:
                            // Scaled the same way within 80–90: the first address shows 80 and
                            // address 0 shows 90.
                            address = this.HexaDataToInt(addressHex);
                            if (address >= 0)
                            {
                                if (_step != FPGAStep.WRITE)
                                {
                                    _step = FPGAStep.WRITE;
                                    _firstDataAddress = address;
                                }
                                address = (_firstDataAddress > 0) ?
                                    100 - 100 * address / _firstDataAddress
                                    : 0;
                                Messenger.Default.Send(new FirmwareProgressMessage
                                {
                                    ResultArgs = new string[] { _WRITE_STEP_LABEL },
                                    ProgressValue = address * _WRITE_STEP_PERCENT / 100
                                        + _UPLOAD_STEP_PERCENT + _ERASE_STEP_PERCENT
                                });
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the whole string as hex digits in either case: "1F" gives 1, then 1*16 + 15 = 31.
        /// It returns -1 for null, empty or non-hex input. Callers skip -1 through their address
        /// &gt;= 0 checks, or treat it as a checksum failure.
        /// </summary>
        private int HexaDataToInt(string hexaData)
        {
            int value = -1; //Error if value is not parsed
            if (!String.IsNullOrEmpty(hexaData) && System.Text.RegularExpressions.Regex.IsMatch(hexaData, @"\A\b[0-9a-fA-F]+\b\Z"))
            {
                value = 0;
                for (int i = 0; i < hexaData.Length; i++)
                {
                    value *= 16;
                    switch (hexaData[i])
                    {
                        case '0':
                            break;
                        case '1':
                            value++;
                            break;
                        case '2':
                            value += 2;
                            break;
                        case '3':
                            value += 3;
                            break;
                        case '4':
                            value += 4;
                            break;
                        case '5':
                            value += 5;
                            break;
                        case '6':
                            value += 6;
                            break;
                        case '7':
                            value += 7;
                            break;
                        case '8':
                            value += 8;
                            break;
                        case '9':
                            value += 9;
                            break;
                        case 'a':
                        case 'A':
                            value += 10;
                            break;
                        case 'b':
                        case 'B':
                            value += 11;
                            break;
                        case 'c':
                        case 'C':
                            value += 12;
                            break;
                        case 'd':
                        case 'D':
                            value += 13;
                            break;
                        case 'e':
                        case 'E':
                            value += 14;
                            break;
                        case 'f':
                        case 'F':
                            value += 15;
                            break;
                    }
                }
            }
            return value;
        }

        private void ErrorMessageReceived(CommunicationErrorMessage errorMessage)
        {
        }
        /// <summary>
        /// Forwards messages from MpEventAggregator to Messenger.Default unchanged, so
        /// Messenger.Default listeners receive them along with the progress this class sends
        /// itself.
        /// </summary>
        private void FirmwareProgressReceived(FirmwareProgressMessage message)
        {
            Messenger.Default.Send(message);
        }
    }
}
