using System;
using System.Linq;
using DALDETIA.CyriRia;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// J61: the board's auxiliary serial port, reached as a caller does with
    /// new CComMotherBoard(mb.Communicator).
    /// </summary>
    public class AuxiliaryPortTests
    {
        [Fact]
        public void J61_AuxiliaryPortIsOpenedWrittenReadAndClosed()
        {
            using (var standIn = new StandIn())
            {
                // "CAFE" comes back as the bytes 0xCA, 0xFE. The next test sets no replies, and
                // there the read times out before any PORB is sent.
                standIn.Device.Replies["POES * 1"] = "2";
                standIn.Device.Replies["PORB"] = "CAFE";
                var board = new CComMotherBoard(standIn.Connect().Communicator);

                board.OpenAuxiliaryPort(115200);
                board.WriteOnAuxiliaryPort(new byte[] { 0x01, 0xAB }, 1000);
                byte[] read = board.ReadOnAuxiliaryPort(2, 1000);
                board.CloseAuxiliaryPort();

                Assert.Equal(new byte[] { 0xCA, 0xFE }, read);
                // Skip(1) drops the HELO sent on connect, which is the only line when nothing else
                // is sent (see the last test). Every line uses port 3. The write sends its count
                // and hex data ("2 01AB"). The read polls POES before it issues PORB.
                Assert.Equal(new[] { "RMOP 3 0 3", "POIN 3 3 10", "POTB 3 2 01AB", "POES 3 2", "POES 3 1", "PORB 3 2", "RMCL 3 0" },
                    standIn.Device.Transcript.Skip(1));
            }
        }

        [Fact]
        public void ReadingBytesThatNeverArriveTimesOutOnTheReadPath()
        {
            using (var standIn = new StandIn())
            {
                var board = new CComMotherBoard(standIn.Connect().Communicator);

                var error = Assert.Throws<MPModel.Exceptions.CMPException>(() => board.ReadOnAuxiliaryPort(2, 50));

                // The message prefix shows that the timeout is raised by ReadOnAuxiliaryPort
                // itself, after 50 ms with no data, and not by a failed exchange.
                Assert.Equal((int)MPModel.Enums.EErrorCode.CommunicationTimeOut, error.ErrorCode);
                Assert.StartsWith("CComMotherBoard.ReadOnAuxiliaryPort", error.Message);
                Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("PORB"));
            }
        }

        [Fact]
        public void WrongBaudRateAndEmptyDataAreRefusedBeforeAnythingIsSent()
        {
            using (var standIn = new StandIn())
            {
                var board = new CComMotherBoard(standIn.Connect().Communicator);

                // A baud rate of 1234 is refused as out of range. Empty data gives
                // ArgumentNullException, not ArgumentException.
                Assert.Throws<ArgumentOutOfRangeException>(() => board.OpenAuxiliaryPort(1234));
                Assert.Throws<ArgumentNullException>(() => board.WriteOnAuxiliaryPort(new byte[0], 100));
                Assert.Equal(new[] { "HELO" }, standIn.Device.Transcript);
            }
        }
    }
}
