/*
 * Wraps a set of text commands for one coupler over a synchronous communicator. They open, close
 * and switch the coupler, reset it and tune protocol parameters, read and write frames, query
 * window size, capabilities and status, lock a channel and synchronize data. Every method builds
 * one request line from a mnemonic, the coupler number and its arguments, then sends it with
 * SendString. The reply is parsed with CParser.Parse, and its error code goes to
 * CErrorManager.ManageErrorCode before any reply argument is used. The only shared state is the
 * device and coupler number set in the constructor; the code itself enforces no order of calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using MPModel.Interfaces;
using MPModel.Conversions;

using DALDETIA.CyriRia.Communicator;


namespace DALDETIA.CyriRia
{
    public class CComLlc
    {
        private const string SEPARATOR = " ";
        private const string END_LINE = "\r";
        /// <summary>
        /// Frame size sent by ReadFrame; it is converted with CHexTools.IntToHex before it goes
        /// into the request.
        /// </summary>
        private const int MAX_FRAME_SIZE = 30;

        private ISynchCommunicator m_device;
        private byte m_couplerNumber;

        public CComLlc(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            m_device = connectedDevice;
            m_couplerNumber = couplerNumber;
        }


        public void Open()
        {
            const string CMD_OPEN_COUPLER = "LLOP";
            // Open is the only command here that adds a fixed trailing 0 argument after the
            // coupler number.
            string request = CMD_OPEN_COUPLER + SEPARATOR + m_couplerNumber + " 0" + END_LINE;
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "Open");
        } //endOpen


        public void Close()
        {
            const string CMD_CLOSE_COUPLER = "LLCL";
            string request = CMD_CLOSE_COUPLER + SEPARATOR + m_couplerNumber + END_LINE;
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "Close");
        } //endClose


        public void On()
        {
            const string CMD_ON = "LLON";
            string request = CMD_ON + SEPARATOR + m_couplerNumber + END_LINE;
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "On");
        }//endOn


        public void Off()
        {
            const string CMD_OFF = "LLOF";
            string request = CMD_OFF + SEPARATOR + m_couplerNumber + END_LINE;
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "Off");
        } //endOff


        public void Reset(int protocol)
        {
            const string CMD_RESET = "LLRS";
            // The protocol is written in decimal, unlike frame lengths, which are sent as hex.
            string request = CMD_RESET + SEPARATOR + m_couplerNumber + SEPARATOR + Convert.ToString(protocol) + END_LINE;
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "Reset");
        } //endReset


        public void ChangeParameters(int paramType, int value, int timeUnit)
        {
            List<string> Arg = new List<string>();
            string tmpArg;

            tmpArg = Convert.ToString(paramType);
            Arg.Add(tmpArg);
            tmpArg = Convert.ToString(value);
            Arg.Add(tmpArg);
            tmpArg = Convert.ToString(timeUnit);
            Arg.Add(tmpArg);

            // The three values follow in decimal, in the order given: coupler 1 with paramType 2,
            // value 100 and timeUnit 1 gives "LLCP 1 2 100 1" plus the carriage return.
            StringBuilder sb = new StringBuilder("LLCP " + m_couplerNumber);

            foreach (string s in Arg)
            {
                sb.Append(" " + s);
            }
            sb.Append(END_LINE);

            string response = m_device.SendString(sb.ToString());
            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "ChangeParameters");
        } //endChangeParameters


        public int GetParameters(int paramType)
        {
            List<string> Parameters = new List<string>();
            string tmpArg;

            tmpArg = Convert.ToString(paramType);
            Parameters.Add(tmpArg);

            StringBuilder sb = new StringBuilder("LLGP " + m_couplerNumber);

            foreach (string s in Parameters)
            {
                sb.Append(" " + s);
            }
            sb.Append(END_LINE);

            string response = m_device.SendString(sb.ToString());
            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "GetParameters");

            // The value comes from the second reply argument and is decoded as hex; a reply with
            // fewer than two arguments gives 0.
            string[] args = parseResult.GetArgs();
            int result = 0;
            if (args.Length > 1)
            {
                result = CHexTools.HexToInt(args[1]);
            }
            return result;
        } //endGetParameters


        public byte[] ReadFrame(int protocol)
        {
            const string CMD_READ_FRAME = "LLRD";
            // MAX_FRAME_SIZE goes in hex form as the last argument, after the protocol in decimal.
            string request = CMD_READ_FRAME + SEPARATOR + m_couplerNumber + SEPARATOR + Convert.ToString(protocol) + SEPARATOR + CHexTools.IntToHex(MAX_FRAME_SIZE) + END_LINE;
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "ReadFrame");

            string[] args = parseResult.GetArgs();
            byte[] result = null;
            // The frame bytes come from the second reply argument; with fewer than two arguments
            // the method returns null, not an empty array.
            if (args.Length > 1)
            {
                result = CHexTools.ConvertHexStringToBytes(args[1]);
            }
            return result;
        } //endReadFrame


        public string[] SendFrame(int protocol, byte[] buffer, int length)
        {
            List<string> Args = new List<string>();
            // The length goes first in hex, then the data. Only the first length bytes of buffer
            // are sent, and a length larger than the buffer throws IndexOutOfRangeException before
            // anything is sent.
            string tmp = CHexTools.IntToHex(length);
            Args.Add(tmp);

            StringBuilder buf = new StringBuilder(length * 2);
            int n;
            for (n = 0; n < length; n++)
                buf.Append(buffer[n].ToString("X2"));
            Args.Add(buf.ToString());


            StringBuilder sb = new StringBuilder("LLWR " + m_couplerNumber + " " + Convert.ToString(protocol)); 

            foreach (string s in Args)
            {
                sb.Append(" " + s);
            }
            sb.Append(END_LINE);

            string response = m_device.SendString(sb.ToString());
            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "SendFrame");

            // Returns the reply arguments without decoding them.
            return parseResult.GetArgs();
        } //endSendFrame


        public void SendFrames(int protocol, int framesNumber, int[] framesSize, byte[][] buffer)
        {
            List<string> Args = new List<string>();
            // Each frame adds its size as eight uppercase hex digits followed by its data: size 2
            // with bytes {0x01, 0x02} gives 000000020102. A framesNumber larger than either array
            // throws IndexOutOfRangeException.
            for (int j = 0; j < framesNumber; j++)
            {
                StringBuilder frame = new StringBuilder(framesSize[j] * 2);
                string tmpN = framesSize[j].ToString("X8");
                Args.Add(tmpN);

                for (int i = 0; i < framesSize[j]; i++)
                    frame.Append(buffer[j][i].ToString("X2"));
                Args.Add(frame.ToString());
            }

            // The frame count is followed by one space and then all frame fields joined with no
            // separator. The fixed eight-digit size field is therefore what marks where each
            // frame's data ends.
            StringBuilder sb = new StringBuilder("LLWS " + m_couplerNumber + " " + Convert.ToString(protocol) + " " + Convert.ToString(framesNumber) + " ");

            foreach (string s in Args)
            {
                sb.Append(s);
            }
            sb.Append(END_LINE);

            string response = m_device.SendString(sb.ToString());
            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "SendFrames");

        } //endSendFrames


        public int GetWindowSize()
        {
            const string CMD_GET_WINDOW_SIZE = "LLGP";

            // Uses parameter type 4 through the same LLGP mnemonic as GetParameters. Here the
            // first reply argument is read as decimal, whereas GetParameters reads the second one
            // as hex.
            StringBuilder sb = new StringBuilder(CMD_GET_WINDOW_SIZE + " " + m_couplerNumber + " 4");
            sb.Append(END_LINE);

            string response = m_device.SendString(sb.ToString());

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "GetWindowSize");

            int result;
            // A missing or non-decimal first argument returns 0, so a real 0 cannot be told apart
            // from a failed parse.
            if (!(parseResult.GetArgs().Length > 0 && int.TryParse(parseResult.GetArgs()[0], out result)))
            {
                result = 0;
            }
            return result;
        } //endGetWindowSize


        public byte GetEndpointCapabilities()
        {
            const string CMD_GET_ENDPOINT_CAPABILITIES = "LLGP";

            StringBuilder sb = new StringBuilder(CMD_GET_ENDPOINT_CAPABILITIES + " " + m_couplerNumber + " 5");
            sb.Append(END_LINE);

            string response = m_device.SendString(sb.ToString());

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "GetEndpointCapabilities");

            byte result;
            // byte.TryParse also fails on values above 255, which likewise yields 0.
            if (!(parseResult.GetArgs().Length > 0 && byte.TryParse(parseResult.GetArgs()[0], out result)))
            {
                result = 0;
            }
            return result;
        } //endGetEndpointCapabilities

        
        public int GetStatus(int cmd)
        {
            List<string> Arg = new List<string>();
            string tmpArg;

            tmpArg = Convert.ToString(cmd);
            Arg.Add(tmpArg);

            StringBuilder sb = new StringBuilder("LLST " + m_couplerNumber);

            foreach (string s in Arg)
            {
                sb.Append(" " + s);
            }
            sb.Append(END_LINE);

            string response = m_device.SendString(sb.ToString());
            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "GetStatus");

            string[] args = parseResult.GetArgs();
            int result = 0;
            if (args.Length > 0)
            {
                // Convert.ToInt32 throws FormatException on non-decimal text instead of defaulting
                // to 0; only a reply with no arguments returns 0.
                result = Convert.ToInt32(args[0]);
            }
            return result;
        } //endGetStatus



        /// <summary>
        /// Locks or unlocks a channel.
        /// <para>Locked channel is unavailable for another device operations.</para>
        /// </summary>
        /// <param name="channel">Channel ID.</param>
        /// <param name="status">Locked or Unlocked.</param>
        public void LockChannel(EChannelIdentifier channel, ELockStatus status)
        {
            const string CMD_LOCK_CHANNEL = "IOCT";
            // Channel and status are sent as their underlying enum integers.
            string request = CMD_LOCK_CHANNEL + SEPARATOR + m_couplerNumber + SEPARATOR + (int)channel + SEPARATOR + (int)status + END_LINE;
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComIso", "LockChannel");
        } //endLockChannel


        public void SynchronizeData(int delay, int unit)
        {
            const string CMD_SYNCHRONIZE_DATA = "IOSY";
            // The command has eight arguments after the coupler number; only the fourth and fifth
            // carry delay and unit, and the rest are fixed at 0.
            string request = CMD_SYNCHRONIZE_DATA + SEPARATOR + m_couplerNumber + SEPARATOR + 0 + SEPARATOR + 0 + SEPARATOR + 0 + SEPARATOR + delay + SEPARATOR + unit + SEPARATOR + 0 + SEPARATOR + 0 + END_LINE;
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComLlc", "SynchronizeData");

        }
    } // endcCLLC
} // endnamespace
