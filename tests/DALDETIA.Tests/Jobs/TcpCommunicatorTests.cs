/*
 * Exercises the TCP communicator against a loopback listener that the test itself plays as the
 * board. The constructor starts the listener, opens the communicator on the listener's port and
 * accepts the resulting socket, so each test begins with a live link. Tests queue the board's
 * replies before sending a command, then check the returned line and, through Received, what the
 * board got. The last tests cover the hex helpers used to build and read command texts.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MPModel.Communication;
using MPModel.Conversions;
using MPModel.Enums;
using MPModel.Exceptions;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// The rules every job rests on in the TCP communicator (reply matching, raw bytes on the
    /// command stream, timeouts), against a loopback board the test plays itself, and the
    /// hexadecimal conversions of the command texts.
    /// </summary>
    public sealed class TcpCommunicatorTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
        /// opening the communicator.
        /// </summary>
        private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly CTcpComSynch m_communicator = new CTcpComSynch(true);
        private readonly Socket m_board;

        public TcpCommunicatorTests()
        {
            m_listener.Start();
            m_communicator.Open(new CTcpSettings("127.0.0.1", ((IPEndPoint)m_listener.LocalEndpoint).Port));
            // AcceptSocket blocks until Open has connected, so Start, Open and Accept must run in
            // this order.
            m_board = m_listener.AcceptSocket();
        }

        public void Dispose()
        {
            m_communicator.Close();
            m_board.Close();
            m_listener.Stop();
        }

        /// <summary>What the board received so far, as text.</summary>
        private string Received()
        {
            var buffer = new byte[4096];
            // With nothing sent, the one-second limit makes Receive throw instead of hanging; a
            // single Receive call may return only part of what was sent.
            m_board.ReceiveTimeout = 1000;
            return Encoding.ASCII.GetString(buffer, 0, m_board.Receive(buffer));
        }

        [Fact]
        public void TheReplyIsTheFirstLineOfTheCommandsWord()
        {
            // The CPGV line is skipped because its word differs from GTRI; the leftover ERR# line
            // then answers HELO, so an ERR# line is taken as the reply to any command.
            m_board.Send(Encoding.ASCII.GetBytes("CPGV 0000 1\r\nGTRI 0000 206\r\nERR# 0012\r\n"));

            Assert.Equal("GTRI 0000 206\r", m_communicator.SendString("GTRI 1"));
            Assert.Equal("GTRI 0000 206", m_communicator.LastReceivedAnswer);
            Assert.Equal("GTRI 1\r", Received());
            Assert.Equal("ERR# 0012\r", m_communicator.SendString("HELO\r"));
        }

        [Fact]
        public void RawBytesTravelOnTheCommandStream()
        {
            byte[] payload = { 0x0A, 0x0D, 0x00, 0x41 };
            // The payload holds LF and CR bytes, so it must be read by byte count, not as lines.
            m_board.Send(Encoding.ASCII.GetBytes("DLCF 0000 4\r\n").Concat(payload).Concat(Encoding.ASCII.GetBytes("DLCF 0000\r\n")).ToArray());

            Assert.Equal("DLCF 0000 4\r", m_communicator.SendString("DLCF a.bin\r"));
            Assert.Equal(payload, m_communicator.ReceiveRawData(4));
            Assert.Equal("DLCF 0000\r", m_communicator.SendString(string.Empty));

            // Drains the command text already sent, so the next Received sees only the raw
            // payload.
            Received();
            m_communicator.SendRawData(payload);
            Assert.Equal(Encoding.ASCII.GetString(payload), Received());
        }

        [Theory]
        [InlineData(false, EErrorCode.RESPONSE_TIMEOUT, true)]
        [InlineData(true, EErrorCode.COMMUNICATION_PORT_NOT_FOUND, false)]
        public void NoReplyIsATimeoutAndALostBoardClosesTheLink(bool boardCloses, EErrorCode expected, bool stillConnected)
        {
            m_communicator.ReadTimeout = 200;
            if (boardCloses)
            {
                // A closed board stream gives COMMUNICATION_PORT_NOT_FOUND and drops the link,
                // while mere silence gives RESPONSE_TIMEOUT and keeps it.
                m_board.Shutdown(SocketShutdown.Send);
            }

            var error = Assert.Throws<CMPException>(() => m_communicator.SendString("TIGT"));

            Assert.Equal((int)expected, error.ErrorCode);
            Assert.Equal(stillConnected, m_communicator.IsConnected);
        }

        [Fact]
        public void HexConversionsFollowTheCommandText()
        {
            Assert.Equal("0AFF", CHexTools.ConvertBytesToHexString(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("0A FF", CHexTools.ConvertBytesToHexStringWithSpaces(new byte[] { 0x0A, 0xFF }));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, CHexTools.ConvertHexStringToBytes("0aFF"));
            Assert.Equal("AB", CHexTools.ConvertHexString("4142"));
            Assert.Equal(26, CHexTools.HexToInt("1A"));
            // IntToHex pads to 8 digits; LongToHex adds no padding.
            Assert.Equal("0000001A", CHexTools.IntToHex(26));
            Assert.Equal("1A", CHexTools.LongToHex(26));
            // Measurement samples: 8 digits a little-endian int32; a value written highest byte first.
            Assert.Equal(1000, BitConverter.ToInt32(CHexTools.ConvertHexStringToBytes("E8030000", true), 0));
            // With false, the bytes 00 00 03 E8 come back reversed as E8 03 00 00, which
            // BitConverter on a little-endian host reads as 1000.
            Assert.Equal(1000, BitConverter.ToInt32(CHexTools.ConvertHexStringToBytes("000003E8", false), 0));
        }

        [Theory]
        [InlineData("ABC")]
        [InlineData("0G")]
        public void MalformedHexIsRefused(string text)
        {
            // Both an odd digit count and a non-hex digit are refused with FormatException.
            Assert.Throws<FormatException>(() => CHexTools.ConvertHexStringToBytes(text));
        }
    }
}
