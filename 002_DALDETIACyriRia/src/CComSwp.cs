/*
 * Drives one coupler of a connected device through a line-based text protocol. Each public method
 * builds an ASCII command line, sends it with SendString on the shared communicator and blocks for
 * the reply. The line holds a four-letter command, the coupler number and space-separated
 * arguments, and ends in a carriage return. Every reply goes through CParser.Parse, and its error
 * code goes to CErrorManager.ManageErrorCode before any answer field is read. Query methods then
 * pick fields from the parsed arguments and fall back to a fixed value when the reply has fewer
 * fields than expected.
 */
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration;
using MPModel.Conversions;
using MPModel.Exceptions;
using MPModel.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DALDETIA.CyriRia
{
	public class CComSwp
	{
	#region Constants
		/// <summary>
		/// Placed between the command, the coupler number and every argument, so arguments
		/// themselves must not contain spaces.
		/// </summary>
		private const string SEPARATOR = " ";
		/// <summary>
		/// Terminates each command line; for example, Open on coupler 3 sends "SWOP 3\r".
		/// </summary>
		private const string END_LINE = "\r";
		/// <summary>
		/// Requested read length for ReadFrame, sent through CHexTools.IntToHex rather than as
		/// decimal.
		/// </summary>
		private const int MAX_FRAME_SIZE = 30;
	#endregion

	#region Attributes
		/// <summary>
		/// Single communicator shared by every call; each method does exactly one SendString round
		/// trip on it.
		/// </summary>
		private ISynchCommunicator m_device;
		/// <summary>
		/// Written into every command as its first argument, in decimal because a byte concatenates
		/// with its decimal text.
		/// </summary>
		private byte m_couplerNumber;
	#endregion

		public CComSwp(ISynchCommunicator connectedDevice, byte couplerNumber)
		{
			m_device = connectedDevice;
			m_couplerNumber = couplerNumber;
		}

		public void Open()
		{
			string strCommand = "SWOP";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "Open");
		}

		public void Close()
		{
			string strCommand = "SWCL";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "Close");
		}

		public void On()
		{
			string strCommand = "SWON";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "On");
		}

		public void Off()
		{
			string strCommand = "SWOF";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "Off");
		}

		public void IoActivate()
		{
			string strCommand = "SWAC";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "IoActivate");
		}

		public void IoDeactivate()
		{
			string strCommand = "SWDA";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "IoDeactivate");
		}

		public void Reset(int duration, int timeUnit)
		{
			string strCommand = "SWRS";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "Reset");
		}

		/// <summary>
		/// With coupler 3 and cmd 5 this sends "SWST 3 5\r". The status is the second reply
		/// argument, hex-decoded; if the reply has fewer than two arguments, -1 is returned.
		/// </summary>
		public int Status(int cmd)
		{
			string strCommand = "SWST";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + cmd + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "Status");
			string[] oResponseArgs = pr.GetArgs();
			int iStatus = -1;
			if (oResponseArgs.Length > 1)
			{
				iStatus = CHexTools.HexToInt(oResponseArgs[1]);
			}
			return iStatus;
		}

		public void LockChannel(EChannelIdentifier channel, ELockStatus status)
		{
			string strCommand = "IOCT";
			// Both enum values are cast to int, so the device receives their numeric values in
			// decimal, not their names.
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + (int)channel + SEPARATOR + (int)status + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComIso", "LockChannel");
		}

		public void SynchronizeData(int delay, int unit)
		{
			string strCommand = "IOSY";
			// The three fields before delay and the two after unit are always zero; with coupler
			// 3, delay 10 and unit 2 the line is "IOSY 3 0 0 0 10 2 0 0\r".
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + 0 + SEPARATOR + 0 + SEPARATOR + 0 + SEPARATOR + delay + SEPARATOR + unit + SEPARATOR + 0 + SEPARATOR + 0 + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "SynchronizeData");
		}

		/// <summary>
		/// All three values are sent in decimal in the order paramType, value, AddInf; for example,
		/// 1, 20, 0 on coupler 3 gives "SWCP 3 1 20 0\r".
		/// </summary>
		public void ChangeParameters(int paramType, int value, int AddInf)
		{
			List<string> param = new List<string>();
			string s0 = Convert.ToString(paramType);
			param.Add(s0);
			string s1 = Convert.ToString(value);
			param.Add(s1);
            string s2 = Convert.ToString(AddInf);
            param.Add(s2);
			StringBuilder sCom = new StringBuilder("SWCP" + SEPARATOR + m_couplerNumber);
			foreach (string s in param)
			{
				sCom.Append(SEPARATOR + s);
			}
			sCom.Append(END_LINE);
			string sr = m_device.SendString(Convert.ToString(sCom));
			CParseResult pr = CParser.Parse(sr);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComLlc", "ChangeParameters");
		}

		/// <summary>
		/// Reads the first reply argument as hexadecimal, so "1F" returns 31. A null or empty
		/// argument list, or text that is not hex, raises CMPException with SWP_NOT_SUPPORTED. Only
		/// the detail text tells the two cases apart.
		/// </summary>
		public virtual int GetParameters(int paramType)
		{
			string strCommand = "SWGP";
            string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "GetProtocolParameters. ParamType = " + paramType);
			string[] oResponseArgs = pr.GetArgs();
			if (oResponseArgs != null && oResponseArgs.Length > 0)
			{
				string s0 = oResponseArgs[0];
				int n = 0;
				// NumberStyles.HexNumber accepts no "0x" prefix and no sign, so such replies take
				// the parse-error path.
				if (Int32.TryParse(s0, NumberStyles.HexNumber, null, out n))
				{
					return n;
				}
				throw new CMPException(MPModel.Enums.EErrorCode.SWP_NOT_SUPPORTED, "ComSwp", "GetProtocolParameters. ParamType = " + paramType, null, "Parse error");
			}
			throw new CMPException(MPModel.Enums.EErrorCode.SWP_NOT_SUPPORTED, "ComSwp", "GetProtocolParameters. ParamType = " + paramType, null, "Unexpected answer");
		}

		/// <summary>
		/// The frame is the second reply argument, decoded from hex into bytes. If the reply
		/// carries fewer than two arguments, null is returned rather than an empty array.
		/// </summary>
		public byte[] ReadFrame()
		{
			string strCommand = "SWRD";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + CHexTools.IntToHex(MAX_FRAME_SIZE) + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "ReadFrame");
			string[] oResultArgs = pr.GetArgs();
			byte[] bFrame = null;
			if (oResultArgs.Length > 1)
			{
				bFrame = CHexTools.ConvertHexStringToBytes(oResultArgs[1]);
			}
			return bFrame;
		}

		/// <summary>
		/// Only the first length bytes of buffer are sent, so length larger than buffer.Length
		/// throws IndexOutOfRangeException while the string is built. The byte count is sent
		/// through IntToHex, followed by the bytes as one hex string.
		/// </summary>
		public void SendFrame(byte[] buffer, int length)
		{
			List<string> param = new List<string>();
			string s0 = CHexTools.IntToHex(length);
			param.Add(s0); 
			StringBuilder sb = new StringBuilder(length * 2);
			for (int i = 0; i < length; i++)
			{
				// "X2" gives two uppercase hex digits per byte, so {0x0A, 0xFF} becomes "0AFF".
				sb.Append(buffer[i].ToString("X2"));
			}
			param.Add(sb.ToString());
			StringBuilder sCom = new StringBuilder("SWWR" + SEPARATOR + m_couplerNumber);
			foreach (string s in param)
			{
				sCom.Append(SEPARATOR + s);
			}
			sCom.Append(END_LINE);
			string sr = m_device.SendString(Convert.ToString(sCom));
			CParseResult pr = CParser.Parse(sr);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "SendFrame");
		}

		/// <summary>
		/// Builds the same length and hex payload as SendFrame under a different command, then
		/// appends CRC exactly as given. The caller must supply it already formatted, without
		/// spaces.
		/// </summary>
		public void SendFrameCRC(byte[] buffer, int length, string CRC)
		{
			List<string> param = new List<string>();
			string s0 = CHexTools.IntToHex(length);
			param.Add(s0); 
			StringBuilder sb = new StringBuilder(length * 2);
			for (int i = 0; i < length; i++)
			{
				sb.Append(buffer[i].ToString("X2"));
			}
			param.Add(sb.ToString());
			StringBuilder sCom = new StringBuilder("SWWC" + SEPARATOR + m_couplerNumber);
			foreach (string s in param)
			{
				sCom.Append(SEPARATOR + s);
			}
			sCom.Append(SEPARATOR + CRC);
			sCom.Append(END_LINE);
			string sr = m_device.SendString(Convert.ToString(sCom));
			CParseResult pr = CParser.Parse(sr);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "SendFrameCRC");
		}

		public void SimulatorStart(int maskEvent)
		{
			string strCommand = "SMST";
			// The event mask is hex-encoded through IntToHex, unlike the decimal arguments of most
			// other commands.
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + CHexTools.IntToHex(maskEvent) + END_LINE;

			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "SimulatorStart");
		}

		public void SimulatorStop()
		{
			string strCommand = "SMSP";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "SimulatorStop");
		}

		/// <summary>
		/// The device is told to wait up to timeout, so the communicator read timeout is raised by
		/// the same amount for this one call and then restored. For example, 1000 plus a timeout of
		/// 500 gives 1500 during the call and 1000 again afterwards. The timeout must be in the
		/// same unit as ReadTimeout for this sum to cover the wait.
		/// </summary>
		public int WaitEvent(int timeout)
		{
			string strCommand = "SMWE";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + timeout + END_LINE;
			int saveReadTimeOut = m_device.ReadTimeout;
			m_device.ReadTimeout = m_device.ReadTimeout + timeout;

			string strResult = m_device.SendString(strCommandToSend);
			// Restored before parsing, so a reply carrying an error code still leaves the original
			// timeout in place.
			m_device.ReadTimeout = saveReadTimeOut;
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "WaitEvent");
			string[] oResultArgs = pr.GetArgs();
			int iResult = 0;
			// The event value is read only when the reply holds exactly one argument; any other
			// count returns 0.
			if (oResultArgs.Length == 1)
			{
				iResult = CHexTools.HexToInt(oResultArgs[0]);
			}
			return iResult;
		}

		/// <summary>
		/// nbBits is sent in decimal ahead of the hex payload. The payload always holds length
		/// whole bytes, so the device decides which bits of the last byte count.
		/// </summary>
		public void SendBits(byte[] buffer, int length, int nbBits)
		{
			List<string> param = new List<string>();
			param.Add(Convert.ToString(nbBits));
			StringBuilder sb = new StringBuilder(length * 2);
			for (int i = 0; i < length; i++)
			{
				sb.Append(buffer[i].ToString("X2"));
			}
			param.Add(sb.ToString());
			StringBuilder sCom = new StringBuilder("SWWB" + SEPARATOR + m_couplerNumber);
			foreach (string s in param)
			{
				sCom.Append(SEPARATOR + s);
			}
			sCom.Append(END_LINE);
			string sr = m_device.SendString(Convert.ToString(sCom));
			CParseResult pr = CParser.Parse(sr);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "SendBits");
		}

		public void Flush(ESwpFlushFlag flag)
		{
			string strCommand = "SWFL";
			// The flag enum is sent as its numeric value in decimal.
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + (int)flag + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "Flush");
		}

		/// <summary>
		/// Unlike the other queries, the first reply argument is parsed as decimal with the current
		/// culture, so a hex value throws FormatException. An empty argument array throws
		/// IndexOutOfRangeException, and only a null array returns 0.
		/// </summary>
		public int StopWatch(int param)
		{
			string strCommand = "TSSW";
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + param + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "StopWatch");
			string[] oResponseArgs = pr.GetArgs();
			if (oResponseArgs != null)
			{
				return Int32.Parse(oResponseArgs[0]);
			}
			return 0;
		}

		public void AntiTearing(uint clockCount)
		{
			string strCommand = "TSTR";
			// clockCount is a uint and is written in decimal, so values above int.MaxValue are
			// sent unchanged.
			string strCommandToSend = strCommand + SEPARATOR + m_couplerNumber + SEPARATOR + clockCount + END_LINE;
			string strResult = m_device.SendString(strCommandToSend);
			CParseResult pr = CParser.Parse(strResult);
			CErrorManager.ManageErrorCode(pr.ErrorCode, "ComSwp", "AntiTearing");
		}
	}
}
