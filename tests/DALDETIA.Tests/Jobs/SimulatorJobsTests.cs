/*
 * Drives contactless simulator jobs from a CManager connection down to a StandIn device and checks
 * the exact command lines the device receives. Most tests put a coupler's resource id on slot 1
 * through Coupler, mark the transcript length once setup traffic is done, run simulator calls, and
 * compare only the later lines through Sent. Canned replies are written to Device.Replies before
 * the calls that read them, so a test picks scenario ids, event words, rule ids or driver
 * versions. Regions cover the low-level action-list simulator, sequencer scenarios, high-level ISO
 * 14443 card emulation, the deprecated simulators manager and the internal-test context command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.Simulation;
using DALDETIA.HLSimulator.Deprecated;
using DALDETIA.Protocol;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Protocol.Simulator;
using DALDETIA.Protocol.Simulator.Contactless;
using DALDETIA.Protocol.Simulator.Contactless.Action;
using DALDETIA.Protocol.Simulator.Contactless.HighLevelMode;
using DALDETIA.Simulators.Enums;
using DALDETIA.Simulators.LLSimulators;
using MPModel.Enums;
using MPModel.Exceptions;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// J29-J32 (contactless simulators) and J60 (internal tests), from CManager to the stand-in.
    /// </summary>
    public class SimulatorJobsTests
    {
        /// <summary>
        /// Protocol descriptors looked up once from their constant values; Iso14443 and Nfc are the
        /// keys the tests pass to simulators and managers.
        /// </summary>
        private static readonly CSimProtocol Iso14443 = CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL);
        private static readonly CSimProtocol Nfc = CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_NFC_PROTOCOL);

        /// <summary>Connects with the given coupler on slot 1 and returns it.</summary>
        private static ICoupler Coupler(StandIn standIn, int resourceId)
        {
            // The slot is written before Connect, so the GetCoupler call that follows finds this
            // resource id on slot 1; the same id, cast to EMPCoupler, selects the coupler.
            standIn.Device.Slots[1] = resourceId;
            return standIn.Connect().GetCoupler((EMPCoupler)resourceId);
        }

        private static string[] Sent(StandIn standIn, int from)
        {
            // Keeps only the lines sent after index from. Example: with 12 lines at the mark and
            // 18 now, the last 6 are returned, so connection and interface-opening traffic never
            // enters the comparison.
            return standIn.Device.Transcript.Skip(from).ToArray();
        }

        #region J29 contactless simulator, low level

        /// <summary>
        /// Both cases run the same action list; the only transcript difference is the CHOP 1 2 /
        /// CHCL 1 pair that TCL2 wraps around the simulation.
        /// </summary>
        [Theory]
        [InlineData(0xC8, false)] // SCL1: no channel
        [InlineData(0x7A, true)]  // TCL2: channel opened around the simulation
        public void J29_SimulatorRunsAnActionList(int resourceId, bool channel)
        {
            using (var standIn = new StandIn())
            {
                // The SCO2 reply is the scenario id in hex: "1A" is returned as 26 and then
                // repeated as "1A" in every SCA2, SCE2 and SCC2 line.
                standIn.Device.Replies["SCO2"] = "1A";
                var sim = (CContactlessSimulator)Coupler(standIn, resourceId).GetProtocolInterface(EProtocolInterface.ContactlessSimulator);
                // Marked after the interface is fetched, so opening the interface is not part of
                // the compared lines.
                int from = standIn.Device.Transcript.Length;

                int id = sim.OpenSimulatorAndChannel();
                sim.AddToSimulator(id, new CClUserEvent { UserEvent = EUserEvent.User_Event_3 });
                sim.AddToSimulator(id, new CClSequenceError());
                sim.ExecuteSimulator(id, 5);
                // IsIdle is read between execute and close, which is why SCS2 sits between SCE2
                // and SCC2 in the expected list.
                bool idle = sim.IsIdle;
                sim.CloseSimulatorAndChannel(id);

                Assert.Equal(26, id);
                Assert.True(idle);
                Assert.Contains(ESimAction.ChangeDataRateVicinityCl, sim.AvailableCommands);
                // User event 3 encodes as "25 3", a default sequence error as "32 0 1 1", and the
                // timeout 5 reaches SCE2 unchanged.
                var expected = new List<string> { "SCO2 1 0", "SCA2 1 1A 25 3", "SCA2 1 1A 32 0 1 1", "SCE2 1 1A 5", "SCS2 1", "SCC2 1 1A" };
                if (channel)
                {
                    // The channel open has to come before SCO2 and the close after SCC2, hence
                    // Insert(0) and Add.
                    expected.Insert(0, "CHOP 1 2");
                    expected.Add("CHCL 1");
                }
                Assert.Equal(expected, Sent(standIn, from));
            }
        }

        [Theory]
        [InlineData(0x6B)] // CL3
        [InlineData(0xF6)] // TCL3
        public void J29_SimulatorIsRefusedWithoutCardEmulationLicence(int resourceId)
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = Coupler(standIn, resourceId);
                int from = standIn.Device.Transcript.Length;

                // CL3 and TCL3 both return null here; the transcript shows the licence query EECL
                // on slot 1 with value 6 and no scenario open after it.
                Assert.Null(coupler.GetProtocolInterface(EProtocolInterface.ContactlessSimulator));
                Assert.Contains("EECL 1 6", Sent(standIn, from));
                Assert.DoesNotContain(Sent(standIn, from), line => line.StartsWith("SCO2"));
            }
        }

        /// <summary>
        /// Each case pairs an action with the Command text it produces; the method is static so
        /// MemberData can enumerate it.
        /// </summary>
        public static IEnumerable<object[]> ActionCases()
        {
            // Type A exchange with both CRCs and Synchro: command 22, then the flags, the PCD
            // length 16 with its hex frame, and the PICC length 5 with its response.
            yield return new object[] { new CClExchange { PcdCrc = CClExchange.EPcdCrc.EXCHANGE_PCDCRC, PiccCrc = CClExchange.EPiccCrc.EXCHANGE_PICCCRC, PcdFrameTypeNew = CContactLessEFactory.TYPE_A_SEQUENCER, Synchro = true, PcdFrameLength = 16, PcdFrameExpected = "9320", PiccFrameLength = 5, PiccResponse = "0102030404" }, "22 2 2 1 1 16 9320 5 0102030404" };
            // An empty answer is sent as "0" without CRC; a wait for the trigger replaces the PCD length.
            yield return new object[] { new CClExchange { PcdCrc = CClExchange.EPcdCrc.EXCHANGE_PCDCRC, PiccCrc = CClExchange.EPiccCrc.EXCHANGE_PICCCRC, PcdFrameTypeNew = CContactLessEFactory.TYPE_B_SEQUENCER, PcdFrameExpected = "", PiccResponse = "", PiccWaitTrigger = true }, "22 1 1 2 0 1000001 0 0 0" };
            // Byte 4 and sequence 2 appear as given; SEQUENCE_ERROR_E is written as 7.
            yield return new object[] { new CClSequenceError { ByteNumber = 4, SequenceNumber = 2, SequencerError = CClSequenceError.ESequenceError.SEQUENCE_ERROR_E }, "32 4 2 7" };
            // HCR init writes the time, then the single SE byte as two hex digits.
            yield return new object[] { new CClHcrInit { Time = 50, SE_Message = new byte[] { 0xA5 } }, "44 50 A5" };
        }

        [Theory]
        [MemberData(nameof(ActionCases))]
        public void J29_ActionsEncodeTheirSimulatorLine(ISimulatorAction action, string expected)
        {
            // Command is read through ISimulatorAction, the text that follows "SCA2 <slot> <id>"
            // on the device line.
            Assert.Equal(expected, action.Command);
        }

        [Theory]
        [InlineData("1.02", "26 3 1")]    // older TCL3 driver: plain trigger out
        [InlineData("1.11", "65 3 1 1")]  // from driver 1.11 the trigger configuration is sent
        public void J29_TriggerOutFollowsTheTcl3DriverVersion(string driver, string expected)
        {
            using (var standIn = new StandIn())
            {
                // The HEHM reply carries the driver version in its middle field; the trigger
                // action reads it from the coupler it is built with. Example: "1.02" gives the
                // plain "26 3 1", "1.11" adds the configuration field and uses command 65.
                standIn.Device.Replies["HEHM"] = "3 " + driver + " 5";
                ICoupler coupler = Coupler(standIn, 0xF6);
                ISimulatorAction trigger = new CClTriggerOut(coupler) { TriggerOut = CClTriggerOut.ETriggerOut.T3, TriggerValue = 1 };

                Assert.Equal(expected, trigger.Command);
            }
        }

        /// <summary>
        /// The milliseconds become whole seconds: 2500 gives 2, while 300 gives 1 instead of 0; -1
        /// passes unchanged, and 0 leaves the sequence open, so no SCC2 is sent.
        /// </summary>
        [Theory]
        [InlineData(2500, "SCE2 1 1 2", true)]   // milliseconds become whole seconds
        [InlineData(300, "SCE2 1 1 1", true)]    // but not 0, which has its own meaning
        [InlineData(-1, "SCE2 1 1 -1", true)]    // infinite passes unchanged
        [InlineData(0, "SCE2 1 1 0", false)]     // 0: the sequence stays open
        public void J29_SequenceRunConvertsTheTimeoutAndClosesUnlessZero(int timeoutMs, string execute, bool closed)
        {
            using (var standIn = new StandIn())
            {
                // SCL1 is used so no channel lines surround the simulation.
                var sim = (IContactlessSimulator)Coupler(standIn, 0xC8).GetProtocolInterface(EProtocolInterface.ContactlessSimulator);
                int from = standIn.Device.Transcript.Length;

                // The array overload opens, adds, executes and closes by itself; with no SCO2
                // reply set the scenario id in these lines is 1, and a default user event encodes
                // as "25 0".
                sim.ExecuteSimulator(new ISimulatorAction[] { new CClUserEvent() }, timeoutMs);

                var expected = new List<string> { "SCO2 1 0", "SCA2 1 1 25 0", execute };
                if (closed)
                {
                    expected.Add("SCC2 1 1");
                }
                Assert.Equal(expected, Sent(standIn, from));
            }
        }

        /// <summary>A host finds each simulator action class by the action the coupler lists.</summary>
        [Fact]
        public void J29_SimulatorActionsAreFoundUnderTheirOwnAction()
        {
            // Builds a lookup from each CSimActionAttribute.Action to the classes that declare it
            // directly, across the assembly of CClParityError; Assert.Single then fails if an
            // action has no class or more than one.
            var registered = typeof(CClParityError).Assembly.GetTypes()
                .SelectMany(type => type.GetCustomAttributes(typeof(CSimActionAttribute), false).Cast<CSimActionAttribute>().Select(attribute => new { attribute.Action, type }))
                .ToLookup(entry => entry.Action, entry => entry.type);

            Assert.Equal(typeof(CClParityError), Assert.Single(registered[ESimAction.ParityErrorCl]));
            Assert.Equal(typeof(FeliCaBitCoding), Assert.Single(registered[ESimAction.FeliCaBitCoding]));
            Assert.Equal(typeof(FeliCaDutyCycle), Assert.Single(registered[ESimAction.FeliCaDutyCycle]));
        }

        [Fact]
        public void J29_SeMessageOfMoreThanOneByteIsRejected()
        {
            var action = new CClHcrInit();

            // The two-byte message throws and the field keeps its default, so Command still ends
            // with byte 00 after the default time 50.
            Assert.Throws<ArgumentException>(() => action.SE_Message = new byte[] { 1, 2 });
            Assert.Equal("44 50 00", ((ISimulatorAction)action).Command);
        }

        #endregion

        #region J30 scenario simulator

        /// <summary>
        /// Two Type A requests: REQA of 7 bits expecting a two-byte answer and waiting for RX; HLTA
        /// of 16 bits with CRC, a 300 ms RX wait and an empty expected response.
        /// </summary>
        private static Scenario TwoRequests()
        {
            return new Scenario
            {
                new Request { Name = "REQA", TimeCode = 1, Content = new byte[] { 0x26 }, NbBits = 7, PCDFrameType = PCDFrameType.TYPE_A, WaitRX = true, ExpectedResponse = new Response(new byte[] { 0x04, 0x00 }, false) },
                new Request { Name = "HLTA", TimeCode = 2, Content = new byte[] { 0x50, 0x00 }, NbBits = 16, HasCRC = true, PCDFrameType = PCDFrameType.TYPE_A, WaitRXTimeout = 300, ExpectedResponse = Response.GetEmptyResponse(2) },
            };
        }

        [Fact]
        public void J30_PiccScenarioIsReplayed()
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = Coupler(standIn, 0x7A);
                int from = standIn.Device.Transcript.Length;
                // true drives the PICC side (NF01, channel, SCO2 family); the PCD side below uses
                // false and the SCOP family.
                var sim = new LowLevelSimulator(coupler, true);
                var progress = new List<int>();
                // Progress is reported per replayed request, so two requests give 50 then 100.
                sim.ProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);

                // Creation opens the scenario, the add step sends one line per request, and
                // execute runs it; the state is read before closing, because closing changes it.
                sim.CreateSequencerScenario(TwoRequests());
                sim.AddRequestsToSequencerScenario();
                sim.ExecuteSequencerScenario(3000);
                SimulatorExecutionState executed = sim.CurrentState;
                sim.CloseSequencerScenario();

                Assert.Equal(SimulatorExecutionState.ExecutionTerminatedSuccessfully, executed);
                Assert.Null(sim.ExecutionError);
                Assert.Equal(1, sim.CurrentScenario.ScenarioId);
                Assert.Equal(new[] { 50, 100 }, progress);
                // On this side the 3000 ms timeout is sent to SCE2 as given, and each request line
                // carries its expected response data.
                Assert.Equal(new[]
                {
                    "NF01 1 1 2 106", "CHOP 1 2", "SCO2 1 0",
                    "SCA2 1 1 22 1 1 1 1 7 26 2 0400 0",
                    "SCA2 1 1 22 2 1 1 0 16 5000 0 0 0",
                    "SCE2 1 1 3000", "SCC2 1 1", "CHCL 1",
                }, Sent(standIn, from));
            }
        }

        [Fact]
        public void J30_PcdSideSendsBitCountAndNoWaitTimeout()
        {
            using (var standIn = new StandIn())
            {
                // The SCOP reply "2B" is the scenario id that every later SCAD, SCEX and SCCL line
                // repeats.
                standIn.Device.Replies["SCOP"] = "2B";
                ICoupler coupler = Coupler(standIn, 0xC8);
                int from = standIn.Device.Transcript.Length;
                var sim = new LowLevelSimulator(coupler, false);

                sim.CreateSequencerScenario(TwoRequests());
                sim.AddRequestsToSequencerScenario();
                sim.ExecuteSequencerScenario(3000);
                // Dispose closes the open scenario, which is where SCCL 1 2B comes from.
                sim.Dispose();

                Assert.Equal(new[]
                {
                    "SCOP 1 2 0",
                    "SCAD 1 2B 22 1 7 26 1 0",
                    "SCAD 1 2B 22 2 16 5000 2 300",
                    "SCEX 1 2B 0", "SCCL 1 2B",
                }, Sent(standIn, from));
            }
        }

        [Fact]
        public void J30_NonHexScenarioIdFailsTheCreation()
        {
            using (var standIn = new StandIn())
            {
                // "ZZ" cannot be parsed as hex, so creation throws FormatException and the
                // simulator stays at NoScenario.
                standIn.Device.Replies["SCOP"] = "ZZ";
                var sim = new LowLevelSimulator(Coupler(standIn, 0xC8), false);

                Assert.Throws<FormatException>(() => sim.CreateSequencerScenario(TwoRequests()));
                Assert.Equal(SimulatorExecutionState.NoScenario, sim.CurrentState);
            }
        }

        [Fact]
        public void J30_EmptyScenarioIsRejectedBeforeAnyCommand()
        {
            using (var standIn = new StandIn())
            {
                var sim = new LowLevelSimulator(Coupler(standIn, 0x7A), true);
                int from = standIn.Device.Transcript.Length;

                // An empty scenario is refused by an ArgumentException raised before anything is
                // sent.
                Assert.Throws<ArgumentException>(() => sim.CreateSequencerScenario(new Scenario()));
                Assert.Empty(Sent(standIn, from));
            }
        }

        [Fact]
        public void J30_SavedScenarioKeepsItsRequestsSourceAndStatistics()
        {
            // A unique temp name per run keeps parallel runs apart; the finally block deletes the
            // file.
            string path = Path.Combine(Path.GetTempPath(), "scenario-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                Scenario scenario = TwoRequests();
                scenario.SourceLogFileFullPath = Path.Combine(Path.GetTempPath(), "source.log");
                scenario.Statistics.NbReplays = 3;
                // Save and load go through Alphaleonis FileInfo; the round trip must keep request
                // order, names, content bytes, expected responses, their emptiness, the source
                // path and the replay count.
                Scenario.SaveScenario(scenario, new Alphaleonis.Win32.Filesystem.FileInfo(path));
                Scenario loaded = Scenario.LoadScenario(new Alphaleonis.Win32.Filesystem.FileInfo(path));

                Assert.Equal(new[] { "REQA", "HLTA" }, loaded.Select(r => r.Name));
                Assert.Equal(scenario.SourceLogFileFullPath, loaded.SourceLogFileFullPath);
                Assert.Equal(3, loaded.Statistics.NbReplays);
                Assert.Equal(new byte[] { 0x50, 0x00 }, loaded[1].Content);
                Assert.Equal(new byte[] { 0x04, 0x00 }, loaded[0].ExpectedResponse.Content);
                Assert.True(loaded[1].ExpectedResponse.IsEmpty);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData(3, 1, 2, 100.0 / 3, 200.0 / 3)]
        [InlineData(4, 4, 0, 100.0, 0.0)]
        [InlineData(0, 0, 0, 0.0, 0.0)] // no replay: no division
        public void J30_StatisticsCountAndShareTheReplays(int replays, int successful, int failed, double successPercent, double failedPercent)
        {
            // FailedReplays is derived as replays minus successes, and both percentages are shares
            // of NbReplays. Example: 3 replays with 1 success give 2 failed, 33.33 and 66.67; with
            // 0 replays both percentages are 0.
            var statistics = new ScenarioStatistics { NbReplays = replays, SuccessfulReplays = successful };

            Assert.Equal(failed, statistics.FailedReplays);
            // The properties are converted to double and compared to 10 decimal places.
            Assert.Equal(successPercent, (double)statistics.SuccessFulReplaysPercent, 10);
            Assert.Equal(failedPercent, (double)statistics.FailedReplaysPercent, 10);
        }

        #endregion

        #region J31 high-level ISO 14443-4 card emulation

        [Fact]
        public void J31_TypeACardAnswersAnApdu()
        {
            using (var standIn = new StandIn())
            {
                // Event word 00000004 is decoded as APDU received; 10000 is the value that recurs
                // in the SWAT, SMW2 and SMP2 lines. The SMAR reply 5 is the rule id, sent back
                // later in SMRR.
                standIn.Device.Replies["SMW2"] = "00000004 10000";
                standIn.Device.Replies["SMAR"] = "5";
                var card = (I14443Simulator_TypeA)Coupler(standIn, 0x7A).GetProtocolInterface(EProtocolInterface.ContactlessSimulatorHighLevelMode_TypeA);
                I14443Simulator sim = card;
                int from = standIn.Device.Transcript.Length;

                // The SAIP line inserts a 0 after the ATQA and the ATS byte count before the ATS:
                // "0578807002" is 5 bytes.
                card.Set14443AInitParameters("0400", "01020304", "20", "0578807002");
                // The two awaited events are combined into the SWAT mask 100004: APDU bit 0x4
                // together with RATS bit 0x100000, followed by the 2000 ms timeout.
                sim.WaitNStart(Iso14443, new[] { CSimEvent.SIM_EVT_CL_14443_APDU_RECEIVED, CSimEvent.SIM_EVT_CL_14443_RATS_RECEIVED }, true, 2000);
                // The rule's event is written in decimal: RATS 0x100000 appears as 1048576 in the
                // SMAR line.
                string rule = sim.SimAddRule(Iso14443, CSimEvent.SIM_EVT_CL_14443_RATS_RECEIVED, 0, 4, -1, 0, 0, 0, 0, "0", 0, "");
                CSimEvent evt = sim.WaitForSimEvent(CSimEvent.SIM_EVT_CL_14443_APDU_RECEIVED, 2000);
                // GetAPDU sends SMG2; the device reply yields the header and an empty body.
                string[] apdu = sim.GetAPDU();
                sim.SendRAPDU("9000", "");
                sim.SimRemoveRule(Iso14443, rule);
                sim.Stop();

                // Assert.Same holds because events are compared as shared CSimEvent instances.
                Assert.Same(CSimEvent.SIM_EVT_CL_14443_APDU_RECEIVED, evt);
                Assert.Equal(new[] { "00A40400", "" }, apdu); // stand-in reply "4 00A40400 0 00": no body
                Assert.False(sim.IsSimuPending);
                Assert.Equal(new[]
                {
                    "SAIP 1 0400 0 01020304 20 5 0578807002",
                    "SWAT 1 10000 100004 1 2000",
                    "SMAR 1 65536 1048576 0 4 -1 0 0 0 0 0 0 ",
                    "SMW2 1 2000 10000", "SMG2 1", "SMSR 1 9000", "SMRR 1 65536 5", "SMP2 1 10000",
                }, Sent(standIn, from));
            }
        }

        /// <summary>
        /// The same event word decodes differently per card type: 00008000 is REQA for Type A and
        /// nothing for Type B; 20000000 is ATTRIB for Type B.
        /// </summary>
        [Theory]
        [InlineData(true, "00008000", "SIM_EVT_CL_14443_REQA_RECEIVED")]
        [InlineData(true, "00000200", "SIM_EVT_CL_FIELD_POWER_ON")]
        [InlineData(false, "00008000", null)] // a Type A bit means nothing to the Type B card
        [InlineData(false, "20000000", "SIM_EVT_CL_14443_ATTRIB_RECEIVED")]
        [InlineData(true, null, null)]        // 0186: no event within the timeout
        public void J31_EventWordIsDecodedForTheCardType(bool typeA, string eventWord, string expected)
        {
            using (var standIn = new StandIn())
            {
                if (eventWord != null)
                {
                    standIn.Device.Replies["SMW2"] = eventWord + " 10000";
                }
                ICoupler coupler = Coupler(standIn, 0x7A);
                int from = standIn.Device.Transcript.Length;
                var sim = (IClSimulator)coupler.GetProtocolInterface(typeA
                    ? EProtocolInterface.ContactlessSimulatorHighLevelMode_TypeA
                    : EProtocolInterface.ContactlessSimulatorHighLevelMode_TypeB);

                // One wait sends a single SMW2 with 100 as its timeout, which is why only the last
                // line is checked.
                CSimEvent evt = sim.WaitSimEvent(100);

                // evt is null when no event decodes, so Label is read through ?.
                Assert.Equal(expected, evt?.Label);
                Assert.Equal("SMW2 1 100 10000", Sent(standIn, from).Last());
            }
        }

        [Fact]
        public void J31_CascadeLevel2RulesCarryTheUidCheckBytes()
        {
            using (var standIn = new StandIn())
            {
                var card = (I14443Simulator_TypeA)Coupler(standIn, 0xF6).GetProtocolInterface(EProtocolInterface.ContactlessSimulatorHighLevelMode_TypeA);
                int from = standIn.Device.Transcript.Length;

                // Seven UID bytes produce seven SMAR rules, all on slot 1 with the value 65536.
                card.SetAnticollisionCascadeLevel2("01", "02", "03", "04", "05", "06", "07");

                string[] rules = Sent(standIn, from);
                Assert.Equal(7, rules.Length);
                Assert.All(rules, rule => Assert.StartsWith("SMAR 1 65536 ", rule));
                // BCC = 88 ^ 01 ^ 02 ^ 03 = 88 on level 1, 04 ^ 05 ^ 06 ^ 07 = 00 on level 2.
                Assert.Contains("CCCC93708801020388C", rules[4]);
                Assert.Contains("CCCC95700405060700C", rules[6]);
                // REQA answers the double-size ATQA as WUPA does; each ANTICOLLISION answers with the UID and its BCC.
                Assert.EndsWith(" 4 4403", rules[0]);
                Assert.EndsWith(" 4 4403", rules[1]);
                Assert.EndsWith(" 10 8801020388", rules[3]);
                Assert.EndsWith(" 10 0405060700", rules[5]);
                // Rule data: mask half and data half of 516 hex characters each.
                string data = rules[4].Split(' ')[11];
                Assert.Equal(1032, data.Length);
                Assert.StartsWith("00000007FFFFFFFFFFFFFFC", data);
            }
        }

        [Fact]
        public void J31_WaitWithoutTimeLeftFailsWithoutPolling()
        {
            using (var standIn = new StandIn())
            {
                var sim = (I14443Simulator_TypeB)Coupler(standIn, 0x7A).GetProtocolInterface(EProtocolInterface.ContactlessSimulatorHighLevelMode_TypeB);
                int from = standIn.Device.Transcript.Length;

                // A timeout of 0 throws a plain Exception naming the awaited event, and no SMW2 is
                // sent.
                Exception error = Assert.Throws<Exception>(() => sim.WaitForSimEvent(CSimEvent.SIM_EVT_CL_14443_ATTRIB_RECEIVED, 0));

                Assert.Contains("expected event : SIM_EVT_CL_14443_ATTRIB_RECEIVED", error.Message);
                Assert.Empty(Sent(standIn, from));
            }
        }

        #endregion

        #region J32 deprecated high-level simulators manager

        [Fact]
        public void J32_ManagerRunsTheNfcSimulatorLoop()
        {
            using (var standIn = new StandIn())
            using (var sensReq = new ManualResetEventSlim())
            {
                // Word 02000000 is decoded as an NFC SENS_REQ, which fires OnSimSENS_REQ on the
                // manager's loop.
                standIn.Device.Replies["SMW2"] = "02000000 80000";
                ICoupler coupler = Coupler(standIn, 0x7A);
                int from = standIn.Device.Transcript.Length;

                IHLSimulatorsManager manager = coupler.GetSimulatorsManager();
                var nfc = (CHLNFCSimulator)manager.GetSimulatorInterface(Nfc);
                // The handler runs on the manager's thread, so it only sets the event and returns
                // 0; the test thread waits up to 5 s for it.
                nfc.OnSimSENS_REQ += () => { sensReq.Set(); return 0; };
                manager.StartSimulators();
                bool seen = sensReq.Wait(5000);
                manager.StopSimulators();

                Assert.True(seen);
                string[] sent = Sent(standIn, from);
                // NFC parameters are sent first with SNIP, then SMS2 subscribes with mask
                // FFFFFFFF, then the loop polls with SMW2 every 1000 ms.
                Assert.Equal("SNIP 1 0 106 0000 0400 40 8 0000000000000000 17 D501000000000000000000000000000E00", sent[0]);
                Assert.Equal("SMS2 1 80000 FFFFFFFF", sent[1]); // every NFC event: the 32 bits of the event word
                Assert.Equal("SMW2 1 1000 80000", sent[2]);
                // StopSimulators always ends the traffic with SMP2.
                Assert.Equal("SMP2 1 80000", sent.Last());
            }
        }

        [Fact]
        public void J32_ManagerStartsTheIso14443SimulatorOnScl1()
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = Coupler(standIn, 0xC8);
                int from = standIn.Device.Transcript.Length;

                IHLSimulatorsManager manager = coupler.GetSimulatorsManager();
                manager.StartSimulators();
                // The loop polls on its own thread, so SpinUntil waits up to 5 s for the first
                // SMW2 before stopping.
                bool polled = SpinWait.SpinUntil(() => Sent(standIn, from).Contains("SMW2 1 1000 10000"), 5000);
                manager.StopSimulators();
                // The simulator's own worker stops it and closes the channel once it sees the cancel.
                bool closed = SpinWait.SpinUntil(() => Sent(standIn, from).Last() == "CHCL 1", 10000);

                Assert.True(polled);
                Assert.True(closed);
                Assert.IsType<CHL14443Simulator>(manager.GetSimulatorInterface(Iso14443));
                // Starting the ISO 14443 simulator on SCL1 sends SWAT first, with its mask and a
                // 5000 ms timeout.
                Assert.Equal("SWAT 1 10000 402BC 0 5000", Sent(standIn, from)[0]);
                Assert.Contains("SMP2 1 10000", Sent(standIn, from));
            }
        }

        [Fact]
        public void J32_ManagerStopsAPausedLoop()
        {
            using (var standIn = new StandIn())
            {
                var manager = (CHLSimulatorsManager)Coupler(standIn, 0x7A).GetSimulatorsManager();
                int from = standIn.Device.Transcript.Length;
                // A 100 ms timeout makes each SMW2 return quickly, so pause and stop take effect
                // soon.
                manager.Timeout = 100;
                manager.StartSimulators();
                bool polled = SpinWait.SpinUntil(() => Sent(standIn, from).Contains("SMW2 1 100 80000"), 5000);
                // After the pause request, the sleep lets the running wait return and the loop
                // settle into its pause before stop is called.
                manager.PauseSimulatorLoop(true);
                Thread.Sleep(500); // the current wait returns, then the loop waits in its pause

                // Stop runs on a task with a 5 s limit, so a stop that hung on the paused loop
                // would fail the test instead of blocking it.
                bool stopped = System.Threading.Tasks.Task.Run(() => manager.StopSimulators()).Wait(5000);

                Assert.True(polled);
                Assert.True(stopped);
                Assert.Equal("SMP2 1 80000", Sent(standIn, from).Last());
            }
        }

        [Fact]
        public void J32_LoopOfAManagerWithoutSimulatorEnds()
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = Coupler(standIn, 207);
                // FeliCa is listed on the coupler, but the manager builds no simulator for it.
                coupler.SimulatorInfo.AddSimulationInterface(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_FELICA_PROTOCOL)); // listed, but builds no simulator
                var manager = (CHLSimulatorsManager)coupler.GetSimulatorsManager();

                // SimulatorLoop is called on the test thread, so the test only goes on if the loop
                // returns without simulators.
                manager.SimulatorLoop(); // what StartSimulators runs on its thread, where a throw ends the process
                manager.StopSimulators();

                Assert.Null(manager.GetSimulatorInterface(Nfc));
            }
        }

        [Fact]
        public void J32_ProtocolListedTwiceGivesOneSimulator()
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = Coupler(standIn, 0x7A);
                // TCL2 already offers NFC, so this lists the protocol a second time; the manager
                // still builds a single NFC simulator.
                coupler.SimulatorInfo.AddSimulationInterface(Nfc);

                IHLSimulatorsManager manager = coupler.GetSimulatorsManager();

                Assert.IsType<CHLNFCSimulator>(manager.GetSimulatorInterface(Nfc));
            }
        }

        [Fact]
        public void J32_ToggleOfAProtocolWithoutSimulatorIsRefused()
        {
            using (var standIn = new StandIn())
            {
                IHLSimulatorsManager manager = Coupler(standIn, 0x7A).GetSimulatorsManager();
                int from = standIn.Device.Transcript.Length;

                // This manager has no ISO 14443 simulator, so the toggle throws CMPException with
                // NO_SUCH_SIMULATOR and sends nothing.
                var error = Assert.Throws<CMPException>(() => manager.ToggleSimulatorInterface(Iso14443, true));

                Assert.Equal((int)EErrorCode.NO_SUCH_SIMULATOR, error.ErrorCode);
                Assert.Null(manager.GetSimulatorInterface(Iso14443));
                Assert.Empty(Sent(standIn, from));
            }
        }

        #endregion

        #region J60 internal tests

        [Fact]
        public void J60_TestCaseContextIsSentToTheSimulator()
        {
            using (var standIn = new StandIn())
            {
                // CL2 is picked by its EMPCoupler value without setting a slot first.
                var coupler = (CCoupler)standIn.Connect().GetCoupler(EMPCoupler.CL2);
                int from = standIn.Device.Transcript.Length;

                // The context line holds the test-case id, the number 3 and each remark wrapped in
                // quote marks.
                coupler.GetInternalTestInterface().SendContextToSimulator("TC_42", 3, new[] { "first try", "field on" });

                Assert.Equal(new[] { "SIMULATIONCONTEXT TC_42 3 \"first try\" \"field on\"" }, Sent(standIn, from));
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("  ")]
        [InlineData("TC 42")] // spaces need quote marks
        public void J60_BadTestCaseIdIsRejectedBeforeSending(string testCaseId)
        {
            using (var standIn = new StandIn())
            {
                var coupler = (CCoupler)standIn.Connect().GetCoupler(EMPCoupler.CL2);
                int from = standIn.Device.Transcript.Length;

                // ThrowsAny accepts subclasses, so a null id can fail with ArgumentNullException;
                // in every case nothing reaches the device.
                Assert.ThrowsAny<ArgumentException>(() => coupler.GetInternalTestInterface().SendContextToSimulator(testCaseId, 1, null));
                Assert.Empty(Sent(standIn, from));
            }
        }

        #endregion
    }
}
