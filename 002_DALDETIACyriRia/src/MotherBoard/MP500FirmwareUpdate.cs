/*
 * Exchanges license files and firmware images with a connected device over a synchronous text
 * command channel, and turns an S-record file into a length-prefixed binary image. Each public
 * method checks the connection, sends a four-letter command, parses the reply with CParser and
 * hands its error code to CErrorManager. It then streams raw bytes with SendRawData or
 * ReceiveRawData, and sends an empty string to read the status reply that follows. The header
 * command must be accepted before any raw bytes move. SendFirmware swaps the communicator's
 * timeouts only for the length of the transfer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GalaSoft.MvvmLight.Messaging;
using MPModel.Conversions;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using MPModel.Messages;
using DALDETIA.CyriRia.Communicator;
using File = Alphaleonis.Win32.Filesystem.File;

namespace DALDETIA.CyriRia.MotherBoard
{
    /// <summary>
    /// Holds one communicator for its lifetime, and each public method rejects a null or
    /// disconnected device before touching any file.
    /// </summary>
    public class MP500FirmwareUpdate
    {
        private readonly ISynchCommunicator _device;

        public MP500FirmwareUpdate(ISynchCommunicator connectedDevice)
        {
            _device = connectedDevice;
        }

        /// <summary>
        /// WICO returns the context size as its first argument. A positive size starts a raw read
        /// of exactly that many bytes with WICO 0000, and the bytes are written to fileName before
        /// the closing status is read. An existing file is deleted only when overwrite is true.
        /// </summary>
        public void GetLicenseContextFile(string fileName, bool overwrite = false)
        {
            if (_device == null || !_device.IsConnected)
            {
                throw new CMPException(EErrorCode.eDeviceReadError, "MP500FirmwareManager", "GetLicenseContextFile");
            }

            if (File.Exists(fileName))
            {
                if (overwrite)
                {
                    File.Delete(fileName);
                }
                else
                {
                    throw new CMPException(EErrorCode.eFileAlreadyExist, "MP500FirmwareManager", "GetLicenseContextFile");
                }
            }

            var command = "WICO\r";
            var response = _device.SendString(command);
            var respHandler = CParser.Parse(response);
            CErrorManager.ManageErrorCode(respHandler.ErrorCode, "MP500FirmwareManager", "GetLicenseContextFile");

            var args = respHandler.GetArgs();

            // With no arguments, or a first argument that is not a decimal integer,
            // contextFileSize stays 0 and the check further down throws eMiscUnexpectedError.
            int contextFileSize = 0;
            if (args.Length > 0 && Int32.TryParse(args[0], out contextFileSize))
            {
                if (contextFileSize > 0)
                {
                    command = "WICO 0000\r";
                    // No answer is awaited because the next bytes on the channel are the file
                    // content, not a reply line.
                    _device.SendStringWithoutAnswer(command);
                    var buf = _device.ReceiveRawData(contextFileSize);

                    File.WriteAllBytes(fileName, buf);

                    // An empty send issues no new command and only reads the status line that
                    // follows the raw data.
                    response = _device.SendString(String.Empty);
                    respHandler = CParser.Parse(response);
                    CErrorManager.ManageErrorCode(respHandler.ErrorCode, "MP500FirmwareManager", "GetLicenseContextFile");
                }
                else
                {
                    // A size of 0 or less leads to a WIER query, and its error code is checked
                    // after negation.
                    command = "WIER\r";
                    response = _device.SendString(command);
                    respHandler = CParser.Parse(response);
                    CErrorManager.ManageErrorCode(-respHandler.ErrorCode, "MP500FirmwareManager", "GetLicenseContextFile");
                }
            }

            // Tests for exactly 0, which covers both an unparsable reply and a zero size.
            if (contextFileSize == 0)
            {
                throw new CMPException(EErrorCode.eMiscUnexpectedError, "MP500FirmwareManager", "GetLicenseContextFile");
            }

        }

        /// <summary>
        /// WIUP announces the file length in hexadecimal (300 bytes gives WIUP 12C). The raw bytes
        /// are sent only after that header is accepted, and an empty send then collects the final
        /// status.
        /// </summary>
        public void ApplyLicenseUpdateFile(string fileName)
        {
            if (_device == null || !_device.IsConnected)
            {
                throw new CMPException(EErrorCode.eDeviceReadError, "MP500FirmwareManager", "ApplyLicenseUpdateFile");
            }

            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Firmware update failed", fileName);
            }

            var buf = File.ReadAllBytes(fileName);
            var command = String.Format("WIUP {0}\r", buf.Length.ToString("X"));
            var response = _device.SendString(command);
            
            var respHandler = CParser.Parse(response);
            CErrorManager.ManageErrorCode(respHandler.ErrorCode, "MP500FirmwareManager", "ApplyLicenseUpdateFile");

            _device.SendRawData(buf);
            response = _device.SendString(String.Empty);
            respHandler = CParser.Parse(response);
            
            // If the final status check throws, that exception is discarded and WIER is queried.
            // The method throws only if the negated WIER code is rejected, and that error is
            // reported under the name GetLicenseContextFile.
            try{
                CErrorManager.ManageErrorCode(respHandler.ErrorCode, "MP500FirmwareManager", "ApplyLicenseUpdateFile");
            }
            catch{
                response = _device.SendString("WIER\r");
                respHandler = CParser.Parse(response);
                CErrorManager.ManageErrorCode(-respHandler.ErrorCode, "MP500FirmwareManager", "GetLicenseContextFile");
            }
        }

        /// <summary>
        /// FMP2 announces the image length in hexadecimal together with an MD5 digest. A positive
        /// timeout replaces both channel timeouts during the transfer only.
        /// </summary>
        public void SendFirmware(string fileName, string md5, int? timeout)
        {
            if (_device == null || !_device.IsConnected)
            {
                throw new CMPException(EErrorCode.eDeviceReadError, "MP500FirmwareManager", "SendFirmware");
            }

            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Firmware update failed", fileName);
            }

            var buf = File.ReadAllBytes(fileName);
            if (String.IsNullOrEmpty(md5))
            {
                using (var md5Hash = MD5.Create())
                {
                    var data = md5Hash.ComputeHash(buf);

                    // Create a new Stringbuilder to collect the bytes and create a string.
                    var sBuilder = new StringBuilder();
                    // Loop through each byte of the hashed data
                    // and format each one as a hexadecimal string.
                    foreach (var t in data)
                    {
                        // x2 gives two lowercase digits per byte, so the 16 digest bytes become 32
                        // characters.
                        sBuilder.Append(t.ToString("x2"));
                    }

                    md5 = sBuilder.ToString();
                }
            }

            var command = String.Format("FMP2 {0} {1}\r", buf.Length.ToString("X"), md5);

            var response = _device.SendString(command);
            var respHandler = CParser.Parse(response);
            CErrorManager.ManageErrorCode(respHandler.ErrorCode, "MP500FirmwareManager", "SendFirmware");

            // A null, zero or negative timeout leaves the channel timeouts unchanged. The
            // originals are still captured so that finally can restore them.
            int localTimeout = timeout.HasValue ? timeout.Value : 0;
            var readTimeout = _device.ReadTimeout;
            var writeTimeout = _device.WriteTimeout;
            if (localTimeout > 0)
            {
                _device.ReadTimeout = localTimeout;
                _device.WriteTimeout = localTimeout;
            }

            try
            {
                int progress = 0;
                _device.SendRawData(buf);

                bool inProgress;
                // Each empty send reads one progress reply. After FMP2 0000 and spaces are
                // stripped, the last token is parsed as a percentage and published through the
                // MvvmLight messenger. A failed parse sets progress back to 0, because TryParse
                // writes 0 on failure. The loop ends only when progress reaches 100 or more, or
                // when an error check throws.
                do
                {
                    response = _device.SendString(String.Empty);
                    respHandler = CParser.Parse(response);
                    CErrorManager.ManageErrorCode(respHandler.ErrorCode, "MP500FirmwareManager", "SendFirmware");

                    var progressMsg = response.Split(new[] { "FMP2 0000", " " }, StringSplitOptions.RemoveEmptyEntries);
                    // A reply ending in FMP2 0000 carries the closing status along with the
                    // progress value, so no extra reply needs to be read.
                    inProgress = !response.Trim(new[] { ' ', '\r', '\n' }).EndsWith("FMP2 0000");
                    if (progressMsg.Length > 0)
                    {
                        if (int.TryParse(progressMsg[progressMsg.Length - 1], out progress))
                        {
                            Messenger.Default.Send(new FirmwareProgressMessage
                            {
                                ProgressValue = progress
                            });
                        }
                    }
                }
                while (progress < 100);

                // A value above 100 returns here without reading any closing reply.
                if (progress != 100)
                {
                    return;
                }

                // The closing reply's arguments are published before its error code is checked, so
                // listeners receive them even when the check throws.
                if (inProgress)
                {
                    response = _device.SendString(String.Empty);
                    respHandler = CParser.Parse(response);
                    var progressMsg = respHandler.GetArgs();
                    Messenger.Default.Send(new FirmwareProgressMessage
                                          {
                                              ResultArgs = progressMsg,
                                              ProgressValue = progress
                                          });

                    CErrorManager.ManageErrorCode(respHandler.ErrorCode, "MP500FirmwareManager", "SendFirmware");
                }
            }
            finally
            {
                // Restores the timeouts under the same condition that replaced them.
                if (localTimeout > 0)
                {
                    _device.ReadTimeout = readTimeout;
                    _device.WriteTimeout = writeTimeout;
                }
            }
        }
    }

    /// <summary>
    /// Layout: 4-byte big-endian size, 4-byte big-endian start address, the data with 0xFF filling
    /// any gaps between records, 4 zero bytes, then a 2-byte big-endian checksum.
    /// </summary>
    internal static class ExtendedBinary
    {
        /// <summary>
        /// Returns null on any exception, for example a record lying outside the computed range or
        /// an unreadable file, and also when no address range was found.
        /// </summary>
        internal static byte[] ConvertToExtendedBinary(string fileName)
        {
            byte[] result;
            try
            {
                int startAddress;
                int endAddress;
                List<Tuple<int, byte[]>> dataLines;
                AnalyseSrecFile(fileName, out startAddress, out endAddress, out dataLines);
                // An empty range has already been reset to 0..0, so this test fails and the method
                // returns null.
                if (startAddress < endAddress && dataLines != null)
                {
                    // The end address is inclusive, so records covering 0x1000 through 0x10FF give
                    // a size of 0x100.
                    int size = endAddress + 1 - startAddress;
                    // The 14 extra bytes are the 8-byte header, 4 zero bytes and 2 checksum bytes.
                    var buffer = Enumerable.Repeat((byte)0xFF, size + 8 + 4 + 2).ToArray<byte>();
                    buffer[3] = (byte)(size & 0xff);
                    buffer[2] = (byte)((size >> 8) & 0xff);
                    buffer[1] = (byte)((size >> 16) & 0xff);
                    buffer[0] = (byte)((size >> 24) & 0xff);
                    buffer[7] = (byte)(startAddress & 0xff);
                    buffer[6] = (byte)((startAddress >> 8) & 0xff);
                    buffer[5] = (byte)((startAddress >> 16) & 0xff);
                    buffer[4] = (byte)((startAddress >> 24) & 0xff);
                    foreach (Tuple<int, byte[]> current in dataLines)
                    {
                        Array.Copy(current.Item2, 0, buffer, 8 + (current.Item1 - startAddress), current.Item2.Length);
                    }
                    // Clears 5 bytes starting at size+8, and the fifth is then overwritten by the
                    // high byte of the checksum.
                    Array.Clear(buffer, size + 8, 5);
                    // A 16-bit sum of the header and data that wraps on overflow. For example,
                    // bytes 0x01, 0xFF and 0x03 sum to 0x0103, stored as 0x01 then 0x03.
                    ushort checksum = 0;
                    for (int i = 0; i < size + 8; i++)
                    {
                        checksum += buffer[i];
                    }
                    buffer[size + 8 + 4] = (byte)((checksum & 0xff00) >> 8);
                    buffer[size + 8 + 5] = (byte)(checksum & 0x00ff);
                    result = buffer;
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Reads S1, S2 and S3 records, whose addresses are 2, 3 and 4 bytes long. It tracks the
        /// lowest record address and the highest last data address, and collects each record's
        /// address together with its data bytes. Any other record type keeps addressLength at 0 and
        /// is skipped.
        /// </summary>
        private static void AnalyseSrecFile(string fileName, out int startAddress, out int endAddress, out List<Tuple<int, byte[]>> dataLines)
        {
            startAddress = int.MaxValue;
            endAddress = int.MinValue;
            dataLines = new List<Tuple<int, byte[]>>();
            using (TextReader textReader = File.OpenText(fileName))
            {
                for (string line = textReader.ReadLine(); line != null; line = textReader.ReadLine())
                {
                    if (line.Length > 2)
                    {
                        int addressLength = 0;
                        int byteCount = 0;
                        int address = 0;
                        switch (line.Substring(0, 2))
                        {
                            case "S1":
                                addressLength = 2;
                                break;
                            case "S2":
                                addressLength = 3;
                                break;
                            case "S3":
                                addressLength = 4;
                                break;
                        }
                        if (addressLength > 0 && int.TryParse(line.Substring(4, addressLength * 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address))
                        {
                            startAddress = Math.Min(address, startAddress);
                        }
                        // The count covers the address, the data and one checksum byte. An S1
                        // record with count 0x13 at address 0x1000 therefore holds 16 data bytes,
                        // ending at 0x100F.
                        if (addressLength > 0 && int.TryParse(line.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byteCount))
                        {
                            endAddress = Math.Max(address + byteCount - addressLength - 2, endAddress);
                        }
                        if (byteCount > 0)
                        {
                            // The data length is the count minus the address bytes and the
                            // checksum byte, doubled to get hex characters, so the record's
                            // trailing checksum is left out.
                            string hexString = line.Substring(4 + 2 * addressLength, 2 * (byteCount - addressLength - 1));
                            dataLines.Add(new Tuple<int, byte[]>(address, CHexTools.ConvertHexStringToBytes(hexString)));
                        }
                    }
                }
                textReader.Close();
            }
            // This also catches a file with no S1–S3 records, where start stays at int.MaxValue.
            if (endAddress <= startAddress)
            {
                endAddress = 0;
                startAddress = 0;
            }
        }
    }
}
