using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using DALDETIA.CyriRia.Communicator;
using MPModel.Enums;
using MPModel.Exceptions;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// J01 over USB and RS232, J02 discovery. The USB communicator's stand-in carries the lines to
    /// the stand-in device (MPMODEL_USB_LOOPBACK_PORT) and lists MPMODEL_USB_DEVICES. Mono's
    /// SerialPort cannot drive a pseudo-terminal (or any non-tty) and UDP discovery finds no
    /// interface under Mono, so those parts are tried up to where Mono stops them.
    /// </summary>
    public class ConnectionTests : IDisposable
    {
        private const string LoopbackPort = "MPMODEL_USB_LOOPBACK_PORT";
        private const string UsbDevices = "MPMODEL_USB_DEVICES";

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(LoopbackPort, null);
            Environment.SetEnvironmentVariable(UsbDevices, null);
        }

        [Fact]
        public void J01_Usb_ConnectsBoardAndCouplerThenDisconnects()
        {
            using (var standIn = new StandIn())
            {
                Environment.SetEnvironmentVariable(LoopbackPort, standIn.Device.Port.ToString());

                IMB mb = CManager.GetMB(new CUsbConnection("SN0001"));
                ICoupler coupler = mb.GetCoupler((EMPCoupler)207);
                CManager.Disconnect(mb);

                Assert.IsType<CMP300>(mb);
                Assert.Equal(2, coupler.CouplerNumber);
                Assert.False(mb.IsConnected);
                Assert.Equal("USB:SN0001", CManager.ConnectionString);
                Assert.Equal(new[] { "HELO", "GTRI 1", "EECS 1 3", "GTRI 2" }, standIn.Device.Transcript.Take(4));
            }
        }

        [Fact]
        public void J01_Usb_WrongInput_UnknownBoardReferenceIsRefused()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["HELO"] = "MP 999 1.00 2.00";
                Environment.SetEnvironmentVariable(LoopbackPort, standIn.Device.Port.ToString());

                var error = Assert.Throws<CMPException>(() => CManager.GetMB(new CUsbConnection("SN0001")));

                Assert.Equal((int)EErrorCode.VALUE_NOT_MANAGED, error.ErrorCode);
                Assert.Equal(new[] { "HELO" }, standIn.Device.Transcript);
            }
        }

        /// <summary>
        /// AutoConnectCoupler with RS232 settings opens the COM port the settings name (not the
        /// address). Mono's SerialPort refuses every non-tty, a pseudo-terminal included
        /// ("Inappropriate ioctl for device"); a missing port is refused too. Both are reported as
        /// COMMUNICATION_PORT_NOT_FOUND.
        /// </summary>
        [Theory]
        [InlineData("/dev/null", "Inappropriate ioctl for device")]
        [InlineData("/dev/no-such-serial-port", "No such file or directory")]
        public void J01_Rs232_AutoConnectOpensTheSettingsPort(string port, string reason)
        {
            var settings = ConnectionSettingsFactory.CreateRS232Settings("no-such-address", port, 115200, Parity.None, 8, StopBits.One);
            List<string> errors;

            var error = Assert.Throws<CMPException>(() => CManager.AutoConnectCoupler(0, false, false, settings, out errors));

            Assert.Equal((int)EErrorCode.COMMUNICATION_PORT_NOT_FOUND, error.ErrorCode);
            Assert.Contains(reason, error.InnerException.Message);
        }

        [Fact]
        public void J02_UsbEnumeration_ListsTheStandInDevices()
        {
            Environment.SetEnvironmentVariable(UsbDevices, "SN0001, SN0002");

            Assert.Equal(new[] { "SN0001", "SN0002" }, CUsbConnection.EnumerateMimeviaDevices());
        }

        /// <summary>
        /// Discovery reply slots (resource ids of slots A..D) and reservation masks (hex, one per
        /// slot) give the numbered coupler list: 240/211 in B or D is a triple module, 228 a
        /// four-coupler SIM module, 501 (MP65S) ends the list, a slot that is not a number is
        /// skipped.
        /// </summary>
        [Theory]
        [InlineData("206 207 0 0", null, "0 1 2 3", "206 207 0 0", "0000")]
        [InlineData("206 207 206 0", "1 0 1 0", "0 1 2 3", "206 207 206 0", "1010")]
        [InlineData("0 240 0 0", "0 5 0 0", "0 1 2 3 4", "240 240 240 0 0", "10100")]
        [InlineData("0 228 0 228", "3 1 2 0", "0 1 2 3 4 5 6 7", "228 228 228 228 228 228 228 228", "11100100")]
        [InlineData("501 207 206 0", null, "0", "501", "0")]
        [InlineData("x 207 0 0", "0 1 0 0", "1 2 3", "207 0 0", "100")]
        public void J02_DiscoveryReply_GivesCouplerList(string slots, string masks, string numbers, string names, string reserved)
        {
            var device = masks == null
                ? new CTcpDevice("10.0.0.2", "MP3.00.01.001", slots.Split(' ').ToList())
                : new CTcpDevice("10.0.0.2", "MP3.00.01.001", slots.Split(' ').ToList(), masks.Split(' ').ToList());

            Assert.Equal(numbers, string.Join(" ", device.CouplerNumberList));
            Assert.Equal(names, string.Join(" ", device.CouplerNameList.Select(name => (int)name)));
            Assert.Equal(reserved, string.Concat(device.CouplerAllocated.Select(a => a ? "1" : "0")));
        }
    }
}
