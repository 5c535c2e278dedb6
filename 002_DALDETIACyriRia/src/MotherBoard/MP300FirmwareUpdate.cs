using System;
using System.Globalization;
using Alphaleonis.Win32.Filesystem;
using System.Runtime.InteropServices;
using System.Threading;

using GalaSoft.MvvmLight.Messaging;
using MPModel.Interfaces;
using MPModel.Enums;
using MPModel.Messages;

using DALDETIA.CyriRia.Communicator;
using MPModel.Exceptions;
using System.Linq;

namespace DALDETIA.CyriRia.MotherBoard
{
	/// <summary>
	/// Sends firmware images to a connected main board. Every public method checks the link first,
	/// then issues a command, checks its reply, streams raw bytes, and reads one final reply.
	/// </summary>
	public class MP300FirmwareUpdate
	{
		/// <summary>
		/// A file whose first header word equals this mark is sent as it is. Any other file is
		/// rebuilt with ExtendedBinary before sending.
		/// </summary>
		private const uint MimeviaHeaderMark = 0xFFFF1980;

		/// <summary>
		/// Header length read from the start of FPGA and driver files. A file of this size or
		/// smaller is rejected before the header is copied, so Array.Copy never runs past the end.
		/// </summary>
		private const int EncryptedHeaderSize = 36;

		private const int OkErrorCode = 0;
		private const int NotConnectedErrorCode = 1;
		/// <summary>
		/// Error code returned by FMDM when the module is not yet on the board. It is tolerated so
		/// that a first-time install proceeds instead of failing.
		/// </summary>
		private const int ModuleNotFoundErrorCode = 309;

		private readonly ISynchCommunicator _device;

		/// <summary>
		/// Constructor 
		/// </summary>
		public MP300FirmwareUpdate(ISynchCommunicator connectedDevice)
		{
			_device = connectedDevice;
		}

		/// <summary>
		/// Utility method for converting a buffer (byte array) to an EncryptedHeader structure.
		/// </summary>
		/// <param name="bytes">The buffer.</param>
		/// <returns>The EncryptedHeader structure.</returns>
		private static EncryptedHeader ByteArrayToEncryptedHeader(byte[] bytes)
		{
			// The buffer is pinned so its address stays fixed while Marshal copies it into the
			// struct. It is freed straight after, but the Free call is skipped if PtrToStructure
			// throws.
			var gcHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			var result = (EncryptedHeader)Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), typeof(EncryptedHeader));
			gcHandle.Free();
			return result;
		}

		private int GetHardwareRevision()
		{
			string response = _device.SendString("HEHW");
			// The revision is the third whitespace-separated token, in hex. A reply of "X Y 24"
			// gives 0x24 = 36.
			string[] parsedResponse = response.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			var hardwareRevision = 0;
			// A short or unparsable reply leaves the revision at 0. The UC1 and UC2 checks then
			// treat it as an old board.
			if (parsedResponse.Length > 2)
			{
				int.TryParse(parsedResponse[2], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hardwareRevision);
			}

			return hardwareRevision;
		}
		/// <summary>
		/// For all differents FPGA family, get the status which means if the FPGA is compatible with the hardware revision of the MB
		/// </summary>
		/// <returns>
		/// True when FPGA is designed for Hardware Revision 3. (Responses value from 68 to 73). <br/>
		/// False when FPGA is not designed for Hardware Revision 3 (67 responses). <br/>
		/// Null otherwise.
		/// </returns>
		private bool?[] FindAllNewC3()
		{
			// One slot per FPGA family index 0..5. A slot stays null when the reply is short, is
			// not hex, or is outside 67 and 68..73.
			var results = new bool?[6];
			for (int i = 0; i < results.Length; i++)
			{
				string response = _device.SendString("HEHM " + i);
				string[] parsedResponse = response.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

				if (parsedResponse.Length > 2)
				{
					int hardwareRevision;
					if (int.TryParse(parsedResponse[2], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hardwareRevision))
					{
						// 67 marks an FPGA that is not built for revision 3. 68..73 marks one that
						// is.
						if (hardwareRevision == 67)
						{
							results[i] = false;
						}
						else if (hardwareRevision >= 68 && hardwareRevision <= 73)
						{
							results[i] = true;
						}
					}
				}
			}

			return results;
		}



		/// <summary>
		/// Sends a FPGA file to the MB.
		/// </summary>
		/// <param name="fileName">FPGA file to send.</param>
		/// <param name="fpgaName">FPGA firmware family.</param>
		/// <param name="fpgaSize">Size of FPGA firmware in bytes.</param>
		/// <param name="timeout">Custom timeout for sending data.</param>
		public void SendFpgaFile(string fileName, string fpgaName, int fpgaSize, int? timeout)
		{
			if (_device == null || !_device.IsConnected)
			{
				throw new CMPException(EErrorCode.DeviceNotConnected, "MP300FirmwareManager", "SendFpgaFile");
			}

			bool isRetroCompatibilityPresent;

			// C3 variant selection. If every known family is new (true with no false), only the
			// "_C" image is sent. If new and old are mixed, the "_C" image is sent first by
			// recursion, and then this call goes on to send the plain image. The recursive call
			// cannot recurse again because its name is no longer "FPGA_MP300C3".
			if (fpgaName == "FPGA_MP300C3")
			{
				var foundAllNewC3 = FindAllNewC3();
				isRetroCompatibilityPresent = foundAllNewC3.Contains(true) && foundAllNewC3.Contains(false);

				if (!isRetroCompatibilityPresent && foundAllNewC3.Contains(true))
				{
					fpgaSize = 464196;
					// Example: dir\fpga.bin becomes dir\fpga_C.bin. The fixed size 464196 replaces
					// the caller's size for this variant.
					fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + "_C" + Path.GetExtension(fileName));
					fpgaName += "_C";
				}
				else if (isRetroCompatibilityPresent)
				{
					SendFpgaFile(Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + "_C" + Path.GetExtension(fileName)), fpgaName + "_C", 464196, timeout);
				}
			}
			else if (fpgaName == "FPGA_MP300UC1")
			{
				// UC1 is skipped on boards with revision 36 or higher, and UC2 on boards below 36.
				// Exactly one of the two is sent for a given board.
				if (GetHardwareRevision() >= 36)
				{
					return;
				}
			}
			else if (fpgaName == "FPGA_MP300UC2" && GetHardwareRevision() < 36)
			{
				return;
			}

			if (!File.Exists(fileName))
			{
				throw new System.IO.FileNotFoundException("Firmware FPGA update failed", fileName);
			}

			if (File.GetSize(fileName) <= EncryptedHeaderSize)
			{
				throw new CMPException(EErrorCode.InvalidFileSize, "MP300FirmwareManager", "SendFpgaFile");
			}

			var binaryContent = File.ReadAllBytes(fileName);

			byte[] encryptedHeaderBytes = new byte[EncryptedHeaderSize];
			Array.Copy(binaryContent, encryptedHeaderBytes, EncryptedHeaderSize);

			EncryptedHeader encryptedHeader = ByteArrayToEncryptedHeader(encryptedHeaderBytes);
			// [1] Demande de taille en mémoire 
			var isFileProtected = encryptedHeader.HeaderMark == MimeviaHeaderMark;

			// FMDM <FpgaName>
			var firstFpgaOrder = "FMDM " + fpgaName + "\r";
			var firstResponse = _device.SendString(firstFpgaOrder);
			var firstParseResult = CParser.Parse(firstResponse);
			// wait until MB stopped to send response for order FMDM
			Thread.Sleep(100);
			var firstResultArgs = firstParseResult.GetArgs();
			Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = firstResultArgs, ProgressValue = 30 });
			// FMDM deletes the old module. "Module not found" is not an error here, and any other
			// failure throws through CErrorManager.
			if (firstParseResult.ErrorCode != ModuleNotFoundErrorCode)
			{
				CErrorManager.ManageErrorCode(firstParseResult.ErrorCode, "MP300FirmwareManager", "SendFpgaFile");
			}

			byte[] binaryContentToSend;

			if (isFileProtected)
			{
				// File is encrypted : [exe file] + [size] + [mark]
				binaryContentToSend = binaryContent;
			}
			else
			{
				// Creation d'une exebinamp
				binaryContentToSend = ExtendedBinary.ConvertToExtendedBinary(fileName);

				if (binaryContentToSend == null)
				{
					throw new MPModel.Exceptions.CMPException("FPGA file " + fileName + " is malformed.", "MP300FirmwareManager", "SendFpgaFile");
				}
			}

			// FMPF <DataSize> <DataStart> <Protection> <PortNumber> <FpgaName>
			firstFpgaOrder = string.Format("FMPF {0} 0 4 {1} {2}\r", fpgaSize.ToString("X"), _device.PortNumber.ToString("X"), fpgaName);
			firstResponse = _device.SendString(firstFpgaOrder);
			firstParseResult = CParser.Parse(firstResponse);
			firstResultArgs = firstParseResult.GetArgs();
			Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = firstResultArgs, ProgressValue = 60 });
			CErrorManager.ManageErrorCode(firstParseResult.ErrorCode, "MP300FirmwareManager", "SendFpgaFile");

			// A null or non-positive timeout keeps the link's current timeouts. Otherwise they are
			// overridden only for the raw transfer and always restored in finally.
			var customTimeout = timeout ?? 0;
			var originalReadTimeout = _device.ReadTimeout;
			var originalWriteTimeout = _device.WriteTimeout;

			if (customTimeout > 0)
			{
				_device.ReadTimeout = customTimeout;
				_device.WriteTimeout = customTimeout;
			}

			try
			{
				// wait MP300 used to execute the FMPF command
				Thread.Sleep(100);
				_device.SendRawData(binaryContentToSend);

				// An empty send reads the board's final status after the raw data has been
				// written.
				firstResponse = _device.SendString(string.Empty);
				firstParseResult = CParser.Parse(firstResponse);
				firstResultArgs = firstParseResult.GetArgs();
				Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = firstResultArgs, ProgressValue = 100 });
				CErrorManager.ManageErrorCode(firstParseResult.ErrorCode, "MP300FirmwareManager", "SendFpgaFile");
			}
			finally
			{
				if (customTimeout > 0)
				{
					_device.ReadTimeout = originalReadTimeout;
					_device.WriteTimeout = originalWriteTimeout;
				}
			}
		}

		/// <summary>
		/// Sends a driver file to the MB.
		/// </summary>
		/// <param name="fileName">Driver file to send.</param>
		/// <param name="driverName">Driver name.</param>
		/// <param name="timeout">Custom timeout for sending data.</param>
		public void SendDriverFile(string fileName, string driverName, int? timeout)
		{
			if (_device == null || !_device.IsConnected)
			{
				throw new CMPException(EErrorCode.DeviceNotConnected, "MP300FirmwareManager", "SendDriverFile");
			}

			if (!File.Exists(fileName))
			{
				throw new System.IO.FileNotFoundException("Firmware driver update failed", fileName);
			}

			if (File.GetSize(fileName) <= EncryptedHeaderSize)
			{
				throw new CMPException(EErrorCode.InvalidFileSize, "MP300FirmwareManager", "SendDriverFile");
			}

			var binaryContent = File.ReadAllBytes(fileName);

			// [1] Demande de taille en mémoire

			var encryptedHeaderBytes = new byte[EncryptedHeaderSize];
			Array.Copy(binaryContent, encryptedHeaderBytes, EncryptedHeaderSize);

			var encryptedHeader = ByteArrayToEncryptedHeader(encryptedHeaderBytes);

			var isFileProtected = encryptedHeader.HeaderMark == MimeviaHeaderMark;

			var responseToSend = "FMDM " + driverName + "\r";
			var response = _device.SendString(responseToSend);
			var firstParseResult = CParser.Parse(response);
			string[] firstResultArgs = firstParseResult.GetArgs();
			Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = firstResultArgs, ProgressValue = 30 });
			if (firstParseResult.ErrorCode != ModuleNotFoundErrorCode)
			{
				CErrorManager.ManageErrorCode(firstParseResult.ErrorCode, "MP300FirmwareManager", "SendDriverFile");
			}

			uint sizeInMemory;
			byte[] binaryContentToSend;

			if (isFileProtected)
			{
				// File is encrypted : [exe file] + [size] + [mark]
				binaryContentToSend = binaryContent;
				// Protected files carry their in-memory size in the header. Unprotected ones have
				// it computed from the converted image.
				sizeInMemory = encryptedHeader.ExbSizeInMemory;
			}
			else
			{
				// crÈation d'une exebinary
				binaryContentToSend = ExtendedBinary.ConvertToExtendedBinary(fileName);

				if (binaryContentToSend == null)
				{
					throw new MPModel.Exceptions.CMPException("Driver file " + fileName + " is malformed.", "MP300FirmwareManager", "SendDriverFile");
				}

				// RÈcupÈration de la taille en mÈmoire
				sizeInMemory = ((uint)binaryContentToSend[90] << 24)
							 + ((uint)binaryContentToSend[91] << 16)
							 + ((uint)binaryContentToSend[92] << 8)
							 + binaryContentToSend[93]
							 + ((uint)binaryContentToSend[98] << 24)
							 + ((uint)binaryContentToSend[99] << 16)
							 + ((uint)binaryContentToSend[100] << 8)
							 + binaryContentToSend[101]
							 + ((uint)binaryContentToSend[106] << 24)
							 + ((uint)binaryContentToSend[107] << 16)
							 + ((uint)binaryContentToSend[108] << 8)
							 + binaryContentToSend[109];
			}

			// Send file size and file location

			responseToSend = string.Format("FMPM {0} 0 4 {1}\r", sizeInMemory.ToString("X"), _device.PortNumber.ToString("X"));
			response = _device.SendString(responseToSend);
			firstParseResult = CParser.Parse(response);
			firstResultArgs = firstParseResult.GetArgs();
			Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = firstResultArgs, ProgressValue = 60 });
			CErrorManager.ManageErrorCode(firstParseResult.ErrorCode, "MP300FirmwareManager", "SendDriverFile");

			var customTimeout = timeout ?? 0;
			var originalReadTimeout = _device.ReadTimeout;
			var originalWriteTimeout = _device.WriteTimeout;

			if (customTimeout > 0)
			{
				_device.ReadTimeout = customTimeout;
				_device.WriteTimeout = customTimeout;
			}

			try
			{
				_device.SendRawData(binaryContentToSend);

				// SERIAL NUMBER
				response = _device.SendString(string.Empty);
				firstParseResult = CParser.Parse(response);
				firstResultArgs = firstParseResult.GetArgs();
				Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = firstResultArgs, ProgressValue = 100 });
				CErrorManager.ManageErrorCode(firstParseResult.ErrorCode, "MP300FirmwareManager", "SendDriverFile");
			}
			finally
			{
				if (customTimeout > 0)
				{
					_device.ReadTimeout = originalReadTimeout;
					_device.WriteTimeout = originalWriteTimeout;
				}
			}
		}

		/// <summary>
		/// Sends a system file to the MB.
		/// </summary>
		/// <param name="fileName">System file to send.</param>
		/// <param name="recoverySystem"></param>
		/// <param name="timeout">Custom timeout for sending data.</param>
		public void SendSystem(string fileName, bool recoverySystem, int? timeout)
		{
			if (_device == null || !_device.IsConnected)
			{
				throw new CMPException(EErrorCode.DeviceNotConnected, "MP300FirmwareManager", "SendSystem");
			}

			if (!File.Exists(fileName))
			{
				throw new System.IO.FileNotFoundException("Firmware system update failed", fileName);
			}

			var binaryContent = ExtendedBinary.ConvertToExtendedBinary(fileName);

			if (binaryContent == null)
			{
				throw new CMPException("System file " + fileName + " is malformed.", "MP300FirmwareManager", "SendSystem");
			}

			// System images use fixed hex address and length arguments. The port number is sent in
			// hex.
			var responseToSend = string.Format("FMPR D0000 30000 10030000 4 {0}\r", _device.PortNumber.ToString("X"));
			var response = _device.SendString(responseToSend);
			var parseResult = CParser.Parse(response);
			string[] resultArgs = parseResult.GetArgs();
			Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = resultArgs, ProgressValue = 20 });
			CErrorManager.ManageErrorCode(parseResult.ErrorCode, "MP300FirmwareManager", "SendSystem");

			var customTimeout = timeout ?? 0;
			var originalReadTimeout = _device.ReadTimeout;
			var originalWriteTimeout = _device.WriteTimeout;

			if (customTimeout > 0)
			{
				_device.ReadTimeout = customTimeout;
				_device.WriteTimeout = customTimeout;
			}

			try
			{

				try
				{
					_device.SendRawData(binaryContent);

					// SERIAL NUMBER
					response = _device.SendString(string.Empty);
					parseResult = CParser.Parse(response);
					resultArgs = parseResult.GetArgs();
					Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = resultArgs, ProgressValue = 40 });
					CErrorManager.ManageErrorCode(parseResult.ErrorCode, "MP300FirmwareManager", "SendSystem");

					// Recovery mode writes the same image a second time through FMDM RECOVERY_SYS
					// and FMRR, after the main system is written.
					if (recoverySystem)
					{
						// RECOVERY SYSTEM DOWNLOAD.
						// FMDM <ParameterName>
						responseToSend = "FMDM RECOVERY_SYS\r";
						response = _device.SendString(responseToSend);
						parseResult = CParser.Parse(response);
						resultArgs = parseResult.GetArgs();
						Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = resultArgs, ProgressValue = 50 });
						if (parseResult.ErrorCode != ModuleNotFoundErrorCode)
						{
							CErrorManager.ManageErrorCode(parseResult.ErrorCode, "MP300FirmwareManager", "SendSystem");
						}

						// FMRR <DataStart> <Length> <Protection(4 = CRC)> <PortNumber>
						responseToSend = string.Format("FMRR D0000 10030000 4 {0}\r", _device.PortNumber.ToString("X"));
						response = _device.SendString(responseToSend);
						parseResult = CParser.Parse(response);
						resultArgs = parseResult.GetArgs();
						Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = resultArgs, ProgressValue = 65 });
						CErrorManager.ManageErrorCode(parseResult.ErrorCode, "MP300FirmwareManager", "SendSystem");

						// SEND SYSTEM FILE TO MICROPROCESSOR COM
						_device.SendRawData(binaryContent);

						// SERIAL NUMBER
						response = _device.SendString(string.Empty);
						parseResult = CParser.Parse(response);
						resultArgs = parseResult.GetArgs();
						Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = resultArgs, ProgressValue = 90 });
						CErrorManager.ManageErrorCode(parseResult.ErrorCode, "MP300FirmwareManager", "SendSystem");
					}

					// send progress message if everything went all fine
					Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = new string[1], ProgressValue = 100 });
				}
				catch (CMPException ex)
				{
					// on MP65, we often it seems that before we had the chance to read the return message containing the ErrorCode the device
					// has self-restarted/disconnected itself. Thus we simply handle this exception and do not crash the app, the SN, IMEI
					// etc. read is not NECESSARY after all.
					if (ex.ErrorCode != NotConnectedErrorCode)
					{
						// Only a NotConnected error is swallowed, because the board may restart
						// before its reply is read. Any other error is rethrown.
						throw;
					}
				}
			}
			finally
			{
				if (customTimeout > 0)
				{
					_device.ReadTimeout = originalReadTimeout;
					_device.WriteTimeout = originalWriteTimeout;
				}
			}
		}

		public void SendBoot(string fileName, int? timeout, bool isMp65)
		{
			if (_device == null || !_device.IsConnected)
			{
				throw new CMPException(EErrorCode.DeviceNotConnected, "MP300FirmwareManager", "SendBoot");
			}

			if (!File.Exists(fileName))
			{
				throw new System.IO.FileNotFoundException("Firmware boot update failed", fileName);
			}

			var binaryContent = File.ReadAllBytes(fileName);

			// The boot command ends with "\r\n", unlike the other commands, which end with "\r".
			var responseToSend = string.Format("FMPR 10000 0 0 1 {0}\r\n", _device.PortNumber.ToString("X"));
			var response = _device.SendString(responseToSend);
			var parseResult = CParser.Parse(response);
			string[] resultArgs = parseResult.GetArgs();
			Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = resultArgs, ProgressValue = 50 });
			CErrorManager.ManageErrorCode(parseResult.ErrorCode, "MP300FirmwareManager", "SendBoot");

			var customTimeout = timeout ?? 0;
			var originalReadTimeout = _device.ReadTimeout;
			var originalWriteTimeout = _device.WriteTimeout;

			if (customTimeout > 0)
			{
				_device.ReadTimeout = customTimeout;
				_device.WriteTimeout = customTimeout;
			}

			try
			{
				_device.SendRawData(binaryContent);

				// SERIAL NUMBER
				response = _device.SendString(string.Empty);
				parseResult = CParser.Parse(response);
				resultArgs = parseResult.GetArgs();
				Messenger.Default.Send(new FirmwareProgressMessage { ResultArgs = resultArgs, ProgressValue = 100 });
				CErrorManager.ManageErrorCode(parseResult.ErrorCode, "MP300FirmwareManager", "SendBoot");

				if (isMp65)
				{
					// old MB use to impose 1 second of timeout waiting for next order. New one dosnt'.
					// Then when we receive message from MB 1s after the last order (by joystick), we reset the serial port of the PC.
					// To avoid this behaviour, we need to check if a new order is send (by joystick)
					_device.ReadTimeout = 1;
					_device.WriteTimeout = 1;

					// With this fake return to line, we reset the timeout of the old MB
					// In new MB version, no impact on behaviour
					_device.SendString("\r\n");
					// Replies are read and discarded while they parse as OK or NotConnected. Any
					// other code, or an exception, stops the loop.
					while (parseResult.ErrorCode == OkErrorCode || parseResult.ErrorCode == NotConnectedErrorCode)
					{
						try
						{
							// SERIAL NUMBER
							response = _device.SendString(string.Empty);
							parseResult = CParser.Parse(response);
						}
						catch (CMPException)
						{
							// Timeout reached, jumping out of the loop.
							break;
						}
					}
				}
			}
			finally
			{
				// isMp65 also forces a restore, because the 1 ms timeouts were set even when no
				// custom timeout applied.
				if (customTimeout > 0 || isMp65)
				{
					_device.ReadTimeout = originalReadTimeout;
					_device.WriteTimeout = originalWriteTimeout;
				}
			}
		}
	}
}
