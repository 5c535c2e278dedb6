/*
 * Runs board-level and coupler-session jobs through CManager, IMB and ICoupler against a StandIn
 * device, which answers each command line from Device.Replies and Device.Slots and records it in
 * Device.Transcript. Most tests check two things: the values the API returns, and the exact
 * command lines the board received, in order. CManager.ConnectCount and CManager.ConnectionString
 * are static and shared by every test, so counts are compared against a baseline read at the
 * start. The USB tests route the communicator to the StandIn port through a process-wide
 * environment variable and clear it in a finally block.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MPModel.Enums;
using MPModel.Exceptions;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// Board and session jobs run from CManager against the stand-in device: connect and
    /// disconnect (J01), board identity and status (J03), network and rack settings (J04),
    /// reboot, LEDs and raw commands (J05), getting a coupler and driving its session (J09).
    /// </summary>
    public class BoardSessionTests
    {
        /// <summary>The command lines the stand-in received after the first <paramref name="mark"/> ones.</summary>
        private static string[] SentSince(StandIn standIn, int mark)
        {
            // Skip past the end yields an empty array, so a mark equal to the transcript length
            // gives no lines.
            return standIn.Device.Transcript.Skip(mark).ToArray();
        }

        #region J01 connect and disconnect

        [Fact]
        public void GetMBThenDisconnectCountsTheBoardAndClosesItsOpenCoupler()
        {
            using (var standIn = new StandIn())
            {
                // ConnectCount is static and other tests may already have moved it, so the check
                // is relative to this baseline, e.g. 4 before, 5 after GetMB, 4 again after
                // Disconnect.
                int count = CManager.ConnectCount;
                IMB mb = standIn.Connect();
                Assert.Equal("MP300", mb.Name);
                Assert.Equal(count + 1, CManager.ConnectCount);
                // The connection string is the port, a colon, then the address.
                Assert.Equal(standIn.Device.Port + ":127.0.0.1", CManager.ConnectionString);
                // Connecting to the board itself sends only HELO; no coupler is probed until one
                // is asked for.
                Assert.Equal(new[] { "HELO" }, standIn.Device.Transcript);

                // CL2 is coupler number 1 here, so the close command Disconnect sends for it ends
                // in "1".
                mb.GetCoupler(EMPCoupler.CL2).OpenResource();
                CManager.Disconnect(mb);

                Assert.False(mb.IsConnected);
                Assert.Equal(count, CManager.ConnectCount);
                Assert.Equal("RMCL 206 1", standIn.Device.Transcript.Last());
            }
        }

        [Fact]
        public void ConnectCouplerFindsTheCouplerByTypeAndByNumber()
        {
            using (var standIn = new StandIn())
            {
                // Each ConnectCoupler call opens its own connection, which is why HELO appears
                // twice in the transcript.
                ICoupler byType = CManager.ConnectCoupler(new CTcpConnection("127.0.0.1", standIn.Device.Port), EMPCoupler.C2);
                ICoupler byNumber = CManager.ConnectCoupler(new CTcpConnection("127.0.0.1", standIn.Device.Port), (byte)1);

                Assert.Equal("C2", byType.Name);
                Assert.Equal(2, byType.CouplerNumber);
                Assert.Equal("CL2", byNumber.Name);
                // The lookup by type probes number 1 (GTRI 1, EECS 1 3) before it reaches number
                // 2, where C2 sits.
                Assert.Equal(new[] { "HELO", "GTRI 1", "EECS 1 3", "GTRI 2", "EECS 2 3" }, standIn.Device.Transcript.Take(5));
                Assert.Equal(2, standIn.Device.Transcript.Count(line => line == "HELO"));
            }
        }

        [Fact]
        public void AutoConnectCouplerReopensTheCouplerWithThatNumber()
        {
            using (var standIn = new StandIn())
            {
                var settings = ConnectionSettingsFactory.CreateTCPSettings("127.0.0.1", standIn.Device.Port, 1000);
                ICoupler coupler = CManager.AutoConnectCoupler(2, false, false, settings, out var errors);

                Assert.Empty(errors);
                Assert.Equal("C2", coupler.Name);
                Assert.True(coupler.IsConnected);
                // The first 13 lines belong to connecting and probing the couplers; only the open
                // (RMOP) and the reset (RSTH) of coupler 2 follow them.
                Assert.Equal(new[] { "RMOP 207 2 0", "RSTH 2" }, SentSince(standIn, 13));
            }
        }

        /// <summary>
        /// Each failure is added to the errors list and null is returned, instead of an exception
        /// being thrown: an address that does not resolve, a coupler number the board lacks, and
        /// the relative lookup of index 2.
        /// </summary>
        [Theory]
        [InlineData("board.local", 2, false, "physical Connection ERROR")]
        [InlineData("127.0.0.1", 7, false, "connect Coupler ERROR")]
        [InlineData("127.0.0.1", 2, true, "connect Coupler ERROR")]
        public void AutoConnectCouplerListsWhatFailed(string address, int index, bool relative, string expected)
        {
            using (var standIn = new StandIn())
            {
                var settings = ConnectionSettingsFactory.CreateTCPSettings(address, standIn.Device.Port, 1000);
                ICoupler coupler = CManager.AutoConnectCoupler(index, relative, true, settings, out var errors);

                Assert.Null(coupler);
                Assert.Equal(new[] { expected }, errors);
                // None of these cases gets as far as opening a coupler.
                Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("RMOP"));
            }
        }

        [Fact]
        public void AutoConnectCouplerOpensTheSerialPortTheSettingsName()
        {
            // No serial line here: the port opened must be the one named in the settings
            // (/dev/null, refused as not a terminal), not the address.
            Exception expected = Record.Exception(() => new SerialPort("/dev/null").Open());
            // The address is a reachable loopback one, so only the port name can explain the
            // failure; Record.Exception above captures the platform's own error for /dev/null so
            // that the inner message can be compared with it.
            var settings = ConnectionSettingsFactory.CreateRS232Settings("127.0.0.1", "/dev/null", 115200, Parity.None, 8, StopBits.One);

            var error = Assert.Throws<CMPException>(() => CManager.AutoConnectCoupler(0, true, false, settings, out _));

            // The serial failure is wrapped in a CMPException with this code, and the platform
            // exception is kept as InnerException.
            Assert.Equal((int)EErrorCode.COMMUNICATION_PORT_NOT_FOUND, error.ErrorCode);
            Assert.Equal(expected.Message, error.InnerException.Message);
        }

        [Fact]
        public void GetMBOverUsbTalksThroughTheUsbCommunicator()
        {
            using (var standIn = new StandIn())
            {
                // The variable is process-wide, so it must be cleared in finally or later USB
                // tests would dial a port that is already closed.
                Environment.SetEnvironmentVariable("MPMODEL_USB_LOOPBACK_PORT", standIn.Device.Port.ToString());
                try
                {
                    IMB mb = CManager.GetMB(new CUsbConnection("ABC0000001"));

                    // USB connections report "USB:" followed by the serial given to
                    // CUsbConnection, with no port.
                    Assert.Equal("USB:ABC0000001", CManager.ConnectionString);
                    Assert.Equal("CL2", mb.GetCoupler((byte)1).Name);
                    Assert.Equal(new[] { "HELO", "GTRI 1", "EECS 1 3" }, standIn.Device.Transcript.Take(3));
                    CManager.Disconnect(mb);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MPMODEL_USB_LOOPBACK_PORT", null);
                }
            }
        }

        [Fact]
        public void GetMBSpyReadsThePortableSpyThroughItsDeviceLibrary()
        {
            using (var standIn = new StandIn())
            {
                Environment.SetEnvironmentVariable("MPMODEL_USB_LOOPBACK_PORT", standIn.Device.Port.ToString());
                try
                {
                    int count = CManager.ConnectCount;
                    // The spy path sends no HELO: it starts with EEGS 1, HEHM 0 and EEGS 5, as the
                    // transcript check below shows.
                    IMB mb = CManager.GetMBSpy(new CUsbConnection("M07.15.37.0001"), false);

                    Assert.Equal("MP007", mb.Name);
                    Assert.Equal("USB:M07.15.37.0001", CManager.ConnectionString);
                    Assert.Equal("ABC.00.00.001", mb.Version.SerialNumber);
                    Assert.Equal("9070525F1-5800", mb.Version.Identifier);
                    Assert.Equal("MP007", mb.GetCoupler(EMPCoupler.MotherBoardMp007).Name);
                    Assert.Equal(new[] { "EEGS 1", "HEHM 0", "EEGS 5" }, standIn.Device.Transcript.Take(3));
                    CManager.Disconnect(mb);
                    // A second Disconnect of the same board must not push ConnectCount below the
                    // baseline.
                    CManager.Disconnect(mb);

                    Assert.False(mb.IsConnected);
                    Assert.Equal(count, CManager.ConnectCount);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MPMODEL_USB_LOOPBACK_PORT", null);
                }
            }
        }

        [Theory]
        [InlineData("GetMB", EErrorCode.NullParameterFound)]
        [InlineData("GetMBSpy", EErrorCode.NullParameterFound)]
        [InlineData("ConnectCouplerByType", EErrorCode.NullParameterFound)]
        [InlineData("ConnectCouplerByNumber", EErrorCode.NullParameterFound)]
        [InlineData("Disconnect", EErrorCode.NullParameterFound)]
        [InlineData("MalformedAddress", EErrorCode.IpAddressFormatIncorrect)]
        [InlineData("NoBoard", EErrorCode.CommunicatorBadAssignation)]
        public void WrongConnectionGivesItsError(string call, EErrorCode expected)
        {
            // Binds an ephemeral loopback port and releases it at once, so that connecting to
            // closedPort is refused and the NoBoard case reaches the communicator-assignment
            // error.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Action[] calls =
            {
                () => CManager.GetMB(null),
                () => CManager.GetMBSpy(null, false),
                () => CManager.ConnectCoupler(null, EMPCoupler.C2),
                () => CManager.ConnectCoupler(null, (byte)1),
                () => CManager.Disconnect(null),
                () => new CTcpConnection("127.0.0.256", 1234),
                () => CManager.ConnectCoupler(new CTcpConnection("127.0.0.1", closedPort), EMPCoupler.C2),
            };
            // Each name must sit at the same index as its call above; a name missing from this
            // array makes IndexOf return -1, and the indexing throws before Assert.Throws runs.
            string[] names = { "GetMB", "GetMBSpy", "ConnectCouplerByType", "ConnectCouplerByNumber", "Disconnect", "MalformedAddress", "NoBoard" };

            var error = Assert.Throws<CMPException>(calls[Array.IndexOf(names, call)]);

            Assert.Equal((int)expected, error.ErrorCode);
        }

        #endregion

        #region J03 board identity and status

        [Fact]
        public void BoardIdentityAndStatusAreReadFromTheBoard()
        {
            using (var standIn = new StandIn())
            {
                IMB mb = standIn.Connect();
                // Reading Version issues HEHW, HEST and a lowercase helo, followed by EEGS 1 and
                // EEGS 5, as the transcript at the end of the test shows.
                CMBVersion version = mb.Version;

                Assert.Equal(new object[] { "MP", "300", "1.00", "2.00", false },
                    new object[] { version.Family, version.Reference, version.BootVersion, version.SystemVersion, version.SystemDebug });
                Assert.Equal(new object[] { "3", (byte?)1, (byte?)64, "1.0", "1.0.0" },
                    new object[] { version.CPUVersion, version.CpldVersion, version.FpgaVersion, version.StackVersion, version.ProductVersion });
                Assert.Equal("ABC.00.00.001", version.SerialNumber);
                Assert.Equal("9070525F1-58000001", version.Identifier);
                Assert.Equal("00", mb.EepromDump());
                Assert.False(mb.IsInCts());
                Assert.True(mb.GetTickCount() > 0);
                Assert.Equal(25.0, mb.GetTemperature());
                // The mark of 1 skips the connection's HELO; each later call adds its own command,
                // ending with TIGT for the tick count and TEMP for the temperature.
                Assert.Equal(new[] { "HELO", "HEHW", "HEST", "helo", "EEGS 1", "EEGS 5", "EEMR 0 896", "EEMR 71 1", "TIGT", "TEMP" },
                    SentSince(standIn, 1));
            }
        }

        [Theory]
        [InlineData("0", false, false)]
        [InlineData("1256", true, false)]
        [InlineData("1257", true, true)]
        [InlineData("1404", true, true)]
        public void CtsModesFollowTheFeatureCode(string featureCode, bool cts, bool premiumCts)
        {
            using (var standIn = new StandIn())
            {
                // The CTS modes are read from the reply to EEMR 71 1: "0" gives neither mode,
                // "1256" plain CTS only, and "1257" and "1404" both modes.
                standIn.Device.Replies["EEMR 71 1"] = featureCode;
                IMB mb = standIn.Connect();

                Assert.Equal(cts, mb.IsInCts());
                Assert.Equal(premiumCts, mb.IsInPremiumCts());
            }
        }

        [Theory]
        [InlineData("MP 300 1.00 2.00.DBG", "MP300")]
        [InlineData("MP 500 1.00 2.00", "VELNEZA")]
        [InlineData("MP 60 1.00 2.00", "MP60")]
        [InlineData("MP 65 1.00 2.00", "MP65")]
        [InlineData("MPRFA1 1.00 2.00", null)]
        [InlineData("MP 999 1.00 2.00", null)]
        public void TheBoardReferenceChoosesTheBoard(string hello, string expectedName)
        {
            using (var standIn = new StandIn())
            {
                // The HELO reply decides which board class is built; a ".DBG" suffix on the system
                // version sets SystemDebug while SystemVersion keeps "2.00", and a reference "500"
                // gives a board named VELNEZA.
                standIn.Device.Replies["HELO"] = hello;
                if (expectedName == null)
                {
                    var error = Assert.Throws<CMPException>(() => standIn.Connect());
                    // Unknown references such as "999", and the MPRFA1 form, are refused with
                    // VALUE_NOT_MANAGED.
                    Assert.Equal((int)EErrorCode.VALUE_NOT_MANAGED, error.ErrorCode);
                    return;
                }

                IMB mb = standIn.Connect();

                Assert.Equal(expectedName, mb.Name);
                if (expectedName == "MP300")
                {
                    Assert.Equal("2.00", mb.Version.SystemVersion);
                    Assert.True(mb.Version.SystemDebug);
                }
            }
        }

        #endregion

        #region J04 network and rack settings

        [Fact]
        public void NetworkAndRackSettingsAreReadAndWritten()
        {
            using (var standIn = new StandIn())
            {
                IMB mb = standIn.Connect();
                CTcpConfig config = mb.TcpConfig;

                Assert.Equal(new[] { "127.0.0.1", "255.0.0.0", "0.0.0.0", "00:11:22:33:44:55" },
                    new[] { config.IPAddress, config.SubNetworkMask, config.GatewayAddress, config.MACAddress });
                // The arguments are address, gateway, mask, but NMPA carries address, mask,
                // gateway, as the transcript below shows.
                config.SetTcpAddresses("10.0.0.2", "10.0.0.1", "255.255.255.0");
                Assert.False(mb.GetRackMode());
                mb.SetRackMode(true);
                Assert.True(mb.GetRackMode());
                // Rack mode is read with EEGC 0 2 and written with EESC 0 2 1, and the getter asks
                // the board again each time rather than caching.
                Assert.Equal(new[] { "NMGA", "EEGS 2", "NMPA 10.0.0.2 255.255.255.0 10.0.0.1", "EEGC 0 2", "EESC 0 2 1", "EEGC 0 2" },
                    SentSince(standIn, 1));

                // A fresh connection reads back the addresses the StandIn device stored from NMPA.
                CTcpConfig reread = standIn.Connect().TcpConfig;
                Assert.Equal(new[] { "10.0.0.2", "255.255.255.0", "10.0.0.1" },
                    new[] { reread.IPAddress, reread.SubNetworkMask, reread.GatewayAddress });
            }
        }

        [Fact]
        public void MissingNetworkAddressIsRefused()
        {
            using (var standIn = new StandIn())
            {
                IMB mb = standIn.Connect();

                // A null gateway is refused with CommandArgumentIsWrong before NMPA is sent.
                var error = Assert.Throws<CMPException>(() => mb.TcpConfig.SetTcpAddresses("10.0.0.2", null, "255.255.255.0"));

                Assert.Equal((int)EErrorCode.CommandArgumentIsWrong, error.ErrorCode);
                Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("NMPA"));
            }
        }

        #endregion

        #region J05 reboot, LEDs, raw commands

        [Fact]
        public void RawCommandLedAndRebootReachTheBoard()
        {
            using (var standIn = new StandIn())
            {
                IMB mb = standIn.Connect();

                // The string holds a backslash followed by "r", not a carriage return, yet the
                // board receives plain "TEMP"; the raw reply carries 250 where GetTemperature
                // reports 25.0.
                Assert.Equal("TEMP 0000 250", mb.SendCommand("TEMP\\r").Trim());
                mb.SetCpuLedColor(ELedColor.Green);
                // The MP300 passes on red, orange and green only.
                mb.SetCpuLedColor(ELedColor.Black);
                // Reboot sends REBO and leaves the board disconnected.
                mb.Reboot();

                Assert.False(mb.IsConnected);
                // Only one LDON is sent, because the Black request is dropped.
                Assert.Equal(new[] { "TEMP", "LDON 1 2", "REBO" }, SentSince(standIn, 1));
            }
        }

        [Fact]
        public void ADisconnectedBoardSendsNothing()
        {
            using (var standIn = new StandIn())
            {
                IMB mb = standIn.Connect();
                CManager.Disconnect(mb);

                mb.Reboot();
                mb.SetCpuLedColor(ELedColor.Red);

                // On a disconnected board, calls return defaults (0 ticks, a null temperature) and
                // send nothing after the original HELO.
                Assert.Equal(0u, mb.GetTickCount());
                Assert.Null(mb.GetTemperature());
                Assert.Equal(new[] { "HELO" }, standIn.Device.Transcript);
            }
        }

        /// <summary>While disconnected a board has no list of daughter boards: the lookups find nothing.</summary>
        [Theory]
        [InlineData("MP 300 1.00 2.00")]
        [InlineData("MP 500 1.00 2.00")]
        [InlineData("MP 60 1.00 2.00")]
        [InlineData("MP 65 1.00 2.00")]
        public void ADisconnectedBoardFindsNoCoupler(string hello)
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["HELO"] = hello;
                IMB mb = standIn.Connect();
                CManager.Disconnect(mb);

                // All three lookups give null for each of the four board kinds in the theory.
                Assert.Null(mb.GetCoupler(EMPCoupler.CL2));
                Assert.Null(mb.GetCoupler((byte)1));
                Assert.Null(mb.GetDB(EMPCoupler.CL2));
            }
        }

        #endregion

        #region J09 coupler session

        [Fact]
        public void CouplerSessionOpensResetsAbortsAndCloses()
        {
            using (var standIn = new StandIn())
            {
                IMB mb = standIn.Connect();
                ICoupler coupler = mb.GetCoupler(EMPCoupler.CL2);
                // Coupler number 2 is C2, while CL2, used for the session, is number 1.
                Assert.Equal("C2", mb.GetCoupler((byte)2).Name);
                // The mark taken here leaves the connection and probing lines out of the session
                // check.
                int mark = standIn.Device.Transcript.Length;

                coupler.OpenResource();
                coupler.ResetHard();
                coupler.ResetCommunication();
                coupler.Abort();
                coupler.CloseResource();

                Assert.False(coupler.IsConnected);
                // ResetHard sends RSTH 1; ResetCommunication sends RSTH 1, HELO and then reopens
                // with RMOP in a different mode; Abort sends ABOR 1; CloseResource sends RMCL and
                // clears IsConnected.
                Assert.Equal(new[] { "RMOP 206 1 0", "RSTH 1", "RSTH 1", "HELO", "RMOP 206 1 3", "ABOR 1", "RMCL 206 1" },
                    SentSince(standIn, mark));
            }
        }

        [Fact]
        public void AbsentCouplerIsNullAndAClosedOneIsNotReset()
        {
            using (var standIn = new StandIn())
            {
                // Slots 0 and 1 are overridden, and the slot that holds C2 is left as the StandIn
                // has it.
                standIn.Device.Slots[0] = (int)EMPCoupler.MP50;
                standIn.Device.Slots[1] = (int)EMPCoupler.MP2X;
                IMB mb = standIn.Connect();

                Assert.Null(mb.GetCoupler(EMPCoupler.TC3));
                // C2 is found, but it was never opened, so ResetHard sends no RSTH.
                mb.GetCoupler(EMPCoupler.C2).ResetHard();

                // A laboratory product in slot 1: the motherboard (slot 0) is not listed.
                Assert.Equal(new[] { (int)EMPCoupler.MP2X, (int)EMPCoupler.C2 }, mb.DBList.Select(db => db.ResourceID));
                // Slot 0 is never probed with GTRI, which matches its absence from DBList.
                Assert.DoesNotContain("GTRI 0", standIn.Device.Transcript);
                Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("RSTH"));
            }
        }

        #endregion
    }
}
