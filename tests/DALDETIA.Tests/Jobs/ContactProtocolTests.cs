/*
 * Runs the contact-interface jobs end to end: each test puts a coupler resource id in slot 2 of a
 * StandIn device, connects through CManager, casts the protocol interface it needs and compares
 * the command lines sent with the expected transcript. Sent trims the transcript to the lines
 * after the coupler's last reset (RSTH 2), which drops the connection and probing lines. Some
 * tests instead build communicators such as CComIso or the simulator classes directly on the
 * board's communicator with coupler number 2, and the Rules region checks encodings (APDU length
 * fields, PPS, sequencer commands, MMC labels) and input refusals. Replies are set before
 * connecting, because the StandIn answers each command from Device.Replies.
 */
using System;
using System.Linq;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.Simulation;
using DALDETIA.Protocol;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Simulator;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.P7816_3;
using DALDETIA.SmartCard.P7816_4;
using DALDETIA.SmartCard.PHcp;
using MPModel.Enums;
using MPModel.Exceptions;
using Xunit;
using PinState = DALDETIA.CyriRia.Enumeration.EPinState;
using SeqPinState = DALDETIA.Protocol.Sequencer.EPinState;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// Contact-interface jobs (J12-J21, J33) run from CManager on a contact coupler of the
    /// stand-in device (slot 2), and the rules they rest on.
    /// </summary>
    public class ContactProtocolTests
    {
        /// <summary>Puts the coupler resourceId in slot 2, connects and returns the coupler.</summary>
        private static ICoupler Coupler(StandIn standIn, int resourceId)
        {
            // Slot 2 must be set before Connect, because the board reads its slots while
            // connecting; every command below therefore carries coupler number 2.
            standIn.Device.Slots[2] = resourceId;
            return standIn.Connect().GetCoupler((EMPCoupler)resourceId);
        }

        /// <summary>The command lines received since the coupler was last opened (RSTH).</summary>
        private static string[] Sent(StandIn standIn)
        {
            string[] lines = standIn.Device.Transcript;
            // If no "RSTH 2" was sent, LastIndexOf returns -1, so the +1 turns it into 0 and the
            // whole transcript is returned.
            return lines.Skip(Array.LastIndexOf(lines, "RSTH 2") + 1).ToArray();
        }

        private static CFrame Frame(params byte[] bytes)
        {
            var frame = new CFrame();
            // Writes every given byte starting at offset 0 of a new frame.
            frame.WriteData(0, bytes, bytes.Length);
            return frame;
        }

        #region Jobs

        [Fact]
        public void J12_Iso7816ExchangeFromPowerOnToPowerOff()
        {
            using (var standIn = new StandIn())
            {
                // These replies must be set before Coupler connects; the ISSA reply "9000 2 0102"
                // gives status 9000 and two data bytes, 01 and 02.
                standIn.Device.Replies["ISON"] = "0 3B8F8001";
                standIn.Device.Replies["ISSA"] = "9000 2 0102";
                standIn.Device.Replies["CPPG"] = "0 FF1011FE";
                ICoupler coupler = Coupler(standIn, 207);
                var iso = (IR7816)coupler.GetProtocolInterface(EProtocolInterface.R7816);
                var detect = (IRCardDetect)coupler.GetProtocolInterface(EProtocolInterface.RCardDetect);

                Assert.Equal(ECardStatus.Present, detect.Status);
                iso.Open();
                iso.Activate();
                // PPSS is left out of the request; the board's reply "FF1011FE" is decoded into
                // the returned CPps, whose PPS1 is 0x11.
                CPps pps = iso.SendPPS(new CPps(new byte[] { 0x10, 0x11 }));
                CRApdu response = iso.SendFrame(new CCApdu(0x00, 0xB0, 0x00, 0x00, null, 2));
                iso.Deactivate();
                iso.Close();

                Assert.Equal("3B8F8001", iso.Atr.ToString());
                Assert.Equal(0x11, pps.PPS1.GetAtrByte());
                Assert.Equal(new byte[] { 1, 2 }, response.Data);
                Assert.Equal("9000", response.SW);
                // CPDT comes first because Status asks the coupler for card presence; the read
                // APDU with Ne 2 goes out as "00B00000 02".
                Assert.Equal(new[] { "CPDT 2", "ISOP 2", "ISON 2 0", "CPPG 2 10110000 1", "ISSA 2 00B00000 02", "ISOF 2", "ISCL 2" }, Sent(standIn));
            }
        }

        [Fact]
        public void J13_PinsAreWrittenAndReadInAsynchronousMode()
        {
            using (var standIn = new StandIn())
            {
                var pins = (IRAsynchronous)Coupler(standIn, 207).GetProtocolInterface(EProtocolInterface.RASynchronous);

                pins.ActivateModeAsynchronous(true);
                // The mode switch has to come first: CPMS precedes the pin write, and the value is
                // read back with CPRP.
                pins.PinWrite(EPin.Rst, PinState.High);

                Assert.Equal(PinState.High, pins.PinRead(EPin.Rst));
                Assert.Equal(new[] { "CPMS 2 2", "CPWP 2 1 4", "CPRP 2 1" }, Sent(standIn));
            }
        }

        [Fact]
        public void J14_SwpMasterSendsAndReceivesAFrame()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["SWRD"] = "2 A1B2";
                var swp = (IRSwp)Coupler(standIn, 0x43).GetProtocolInterface(EProtocolInterface.RSwp);

                swp.Open();
                swp.Activate();
                swp.SendFrame(Frame(0x0A, 0xFF));
                CFrame received = swp.ReceiveFrame();
                swp.Deactivate();
                swp.Close();

                Assert.Equal("A1B2", received.ToString());
                string[] sent = Sent(standIn);
                Assert.Equal("SWOP 2", sent[0]);
                // Only the first and the last five lines are checked, because opening and
                // activating SWP may send settings in between; SWWR carries the length 00000002
                // ahead of the two data bytes 0AFF.
                Assert.Equal(new[] { "SWON 2", "SWWR 2 00000002 0AFF", "SWRD 2 0000001E", "SWOF 2", "SWCL 2" }, sent.Skip(sent.Length - 5));
            }
        }

        [Fact]
        public void J15_SwpSlaveIsRefusedWithoutTheUsbLicence()
        {
            using (var standIn = new StandIn())
            {
                // Without the licence the interface is null, and the transcript shows that licence
                // 3 was asked for with EECL.
                Assert.Null(Coupler(standIn, 0xE8).GetProtocolInterface(EProtocolInterface.SSwp));
                Assert.Contains("EECL 2 3", standIn.Device.Transcript);
            }
        }

        [Fact]
        public void J16_HcpFramesGoOverShdlcAndAFrameIsRead()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["LLRD"] = "3 818001";
                var llc = (IRLlc)Coupler(standIn, 0x43).GetProtocolInterface(EProtocolInterface.RLlc);
                var hcp = new CHcp();
                // Two HCP bytes; on the wire they follow the length 00000002 in the LLWS line.
                hcp.WriteData(0, new byte[] { 0x81, 0x50 }, 2);

                llc.Activate();
                llc.SendFrames(new[] { hcp });
                CFrame received = llc.ReceiveFrame(ELlcProtocol.SHDLC);
                llc.Deactivate();

                Assert.Equal("818001", received.ToString());
                string[] sent = Sent(standIn);
                Assert.Equal("LLOP 2 0", sent[0]);
                // Both LLCP lines are checked with Contains because their position among the setup
                // lines is not fixed.
                Assert.Contains("LLCP 2 14 10 2", sent);
                Assert.Contains("LLCP 2 15 10 2", sent);
                Assert.Equal(new[] { "LLON 2", "LLWS 2 0 1 000000028150", "LLRD 2 0 0000001E", "LLOF 2", "LLCL 2" }, sent.Skip(sent.Length - 5));
            }
        }

        /// <summary>The established state has its own status id, after the IO read state (5).</summary>
        [Fact]
        public void J16_LinkEstablishedIsReadUnderItsOwnStatus()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["LLST"] = "1";
                var llc = (CRLlc)Coupler(standIn, 0x43).GetProtocolInterface(EProtocolInterface.RLlc);
                llc.Activate();

                // LinkEstablished asks with status id 6 (LLST 2 6) and gives the "1" reply as 1.
                Assert.Equal(1, llc.LinkEstablished);
                Assert.Equal("LLST 2 6", Sent(standIn).Last());
            }
        }

        [Theory]
        [InlineData(EProtocolInterface.RI2c, "EECL 2 8")]
        [InlineData(EProtocolInterface.RSpi, "EECL 2 14")]
        public void J17_J18_I2cAndSpiAreRefusedWithoutTheirLicence(EProtocolInterface key, string licenceAsked)
        {
            using (var standIn = new StandIn())
            {
                // A daughter-board driver recent enough for both, so that the licence is asked.
                standIn.Device.Replies["HEHM"] = "3 1.22 5";

                Assert.Null(Coupler(standIn, 0x83).GetProtocolInterface(key));
                Assert.Contains(licenceAsked, standIn.Device.Transcript);
            }
        }

        [Fact]
        public void J19_UsbCardExchangesAnApduAndIcUsbOpens()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["UBON"] = "0 3B00";
                // A reply made only of a status word gives an empty Data, as the assertions below
                // check.
                standIn.Device.Replies["UBS2"] = "6A82";
                ICoupler coupler = Coupler(standIn, 0x83);
                var usb = (IRUsb)coupler.GetProtocolInterface(EProtocolInterface.RUsb);
                var icUsb = (IRUsbIC)coupler.GetProtocolInterface(EProtocolInterface.RUsbIc);

                // IC-USB is opened before the USB card and closed after it, so UIOP and UICL
                // bracket the UB lines.
                icUsb.Open();
                usb.Open();
                usb.Activate();
                CRApdu response = usb.SendFrame(new CCApdu(0x00, 0xA4, 0x04, 0x00, new byte[] { 0xA0, 0x00 }, 0));
                usb.Deactivate();
                usb.Close();
                icUsb.Close();

                Assert.Equal("3B00", usb.Atr.ToString());
                Assert.Equal("6A82", response.SW);
                Assert.Empty(response.Data);
                Assert.Equal(new[] { "UIOP 2", "UBOP 2", "UBON 2", "UBS2 2 00A40400 02 A000", "UBOF 2", "UBCL 2", "UICL 2" }, Sent(standIn));
            }
        }

        [Fact]
        public void J20_MmcTargetIsInitialisedAndAnswersACommand()
        {
            using (var standIn = new StandIn())
            {
                // The three MMIT words become Ocr, Cid and Csd, in that order.
                standIn.Device.Replies["MMIT"] = "80FF8000 1501004D 002E0032";
                standIn.Device.Replies["MMSC"] = "0 00000900";
                standIn.Device.Replies["MMGA"] = "1";
                var mmc = (IRMmcTarget)Coupler(standIn, 0xE4).GetProtocolInterface(EProtocolInterface.RMmcTarget);

                mmc.Open();
                mmc.Init(400);
                string answer = mmc.SendCommand("13", "00010000", "6");
                int address = mmc.GetRelativeAddress();
                mmc.Off();
                mmc.Close();

                Assert.Equal(new[] { "80FF8000", "1501004D", "002E0032" }, new[] { mmc.Ocr, mmc.Cid, mmc.Csd });
                Assert.Equal("00000900", answer);
                Assert.Equal(1, address);
                // MMIT carries the 400 passed to Init, and MMSC carries the command, argument and
                // third field exactly as given.
                Assert.Equal(new[] { "MMOP 2", "MMIT 2 0 400", "MMSC 2 0 13 00010000 6", "MMGA 2 0", "MMOF 2 0", "MMCL 2" }, Sent(standIn));
            }
        }

        [Fact]
        public void J21_ContactSequenceIsBuiltRunAndPolled()
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = Coupler(standIn, 0xCD);
                var sequencer = (IContactSequencer)coupler.GetProtocolInterface(EProtocolInterface.ContactSequencer);
                // A CPinState built with the coupler is added to the sequence with coupler number
                // 2, as the SEAD lines show.
                var pin = new CPinState(coupler) { Pin = EPin.Vcc, State = SeqPinState.On };

                sequencer.ExecuteSequence(new ISequenceAction[] { pin, new CExchgReceive() }, 2500);

                Assert.True(sequencer.IsIdle);
                Assert.Contains(ESeqAction.Contact, sequencer.AvailableCommands);
                // 2500 ms is sent as 2 whole seconds in SEEX; since the timeout is not 0 the
                // sequence is closed with SECL, and IsIdle polls with SEST.
                Assert.Equal(new[] { "SEOP 2", "SEAD 2 1 CONTACT 9 4 1", "SEAD 2 1 EXCHG RECEIVE 1", "SEEX 2 1 2", "SECL 2 1", "SEST 2" }, Sent(standIn));
            }
        }

        /// <summary>
        /// Nothing hands the simulators to a caller (CSC1.CSimulatorInterfaces is never built), so the
        /// caller builds them on the board's communicator, as CSC1 would.
        /// </summary>
        [Theory]
        [InlineData(false, "ISOP 2", "SMS2 2 0002 1FFFFFF", "SMW2 2 100 0002", "SMP2 2 0002", "ISCL 2")]
        [InlineData(true, "SWOP 2", "SMS2 2 0001 00FE", "SMW2 2 100 0001", "SMP2 2 0001", "SWCL 2")]
        public void J33_ContactCardSimulatorRunsOnTheSimulatorCoupler(bool swp, string open, string start, string wait, string stop, string close)
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Slots[2] = 0xE8;
                // The simulator talks to coupler 2 over the board's communicator, and slot 2 holds
                // the simulator resource set just above.
                var com = new CComContactSimulatorHighLevelMode(standIn.Connect().Communicator, 2);
                ISimulator simulator = swp ? (ISimulator)new CSwpSimulator(com, CSimEvent.SwpEventList) : new CIsoSimulator(com, CSimEvent.IsoEventList);

                simulator.OpenSimulatorRessource();
                simulator.Open();
                // IsOpen is captured here because it must be true while open and false once Close
                // has run.
                bool openAfterOpen = simulator.IsOpen;
                simulator.StartSimulator(new CSimulatorConfig { Events = simulator.AvailableEvents });
                simulator.WaitSimEvent(100);
                simulator.StopSimulator(100);
                simulator.Close();
                simulator.CloseSimulatorRessource();

                Assert.True(openAfterOpen);
                Assert.False(simulator.IsOpen);
                // The comparison starts at the first RMOP, skipping the connection; the open and
                // close commands differ between the ISO and SWP simulators.
                Assert.Equal(new[] { "RMOP 488 2 0", open, start, wait, stop, close, "RMCL 488 2" }, standIn.Device.Transcript.SkipWhile(l => !l.StartsWith("RMOP")));
            }
        }

        #endregion

        #region Rules

        /// <summary>ISO 7816-4 cases 1 to 4, extended lengths and the "no Lc" flag, as ISSA fields.</summary>
        [Theory]
        [InlineData(null, 0, false, "ISSA 2 00A40000")]
        [InlineData(null, 256, false, "ISSA 2 00A40000 100")]
        [InlineData("3F00", 0, false, "ISSA 2 00A40000 02 3F00")]
        [InlineData("3F00", 16, false, "ISSA 2 00A40000 02 3F00 10")]
        [InlineData("3F00", 300, false, "ISSA 2 00A40000 40000002 3F00 4000012C")]
        [InlineData("3F00", 16, true, "ISSA 2 00A40000 20000002 3F00 10")]
        public void ApduCasesSetTheLengthFields(string data, int ne, bool noLc, string expected)
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["ISSA"] = "6A82";
                var iso = (IR7816)Coupler(standIn, 207).GetProtocolInterface(EProtocolInterface.R7816);
                // A null command gives case 1 or 2 (no Lc field); a non-null one gives case 3 or 4
                // with Lc 02.
                byte[] command = data == null ? null : new byte[] { 0x3F, 0x00 };

                // Ne 256 goes as hex 100; Ne 300 (hex 12C) no longer fits a short field, so both
                // Lc and Le switch to the 4000xxxx form; NoLc turns Lc into 20000002.
                CRApdu response = iso.SendFrame(new CCApdu(0x00, 0xA4, 0x00, 0x00, command, ne) { NoLc = noLc });

                Assert.Equal("6A82", response.SW);
                Assert.Empty(response.Data);
                Assert.Equal(new[] { expected }, Sent(standIn));
            }
        }

        [Fact]
        public void AtrIsEmptyWhenThePowerOnReplyCarriesNone()
        {
            using (var standIn = new StandIn())
            {
                // Power-on reply with a status and no ATR field.
                standIn.Device.Replies["ISON"] = "0";
                var iso = (IR7816)Coupler(standIn, 207).GetProtocolInterface(EProtocolInterface.R7816);

                iso.Activate();

                Assert.Equal(0, iso.Atr.NBBytes);
            }
        }

        /// <summary>PPSS may be left out, PPS0 bits 5-7 announce PPS1-PPS3, PCK makes the XOR of the frame zero.</summary>
        [Theory]
        [InlineData("1011", "FF1011FE", true, false)]
        [InlineData("FF1011FE", "FF1011FE", true, false)]
        [InlineData("00", "FF00FF", false, false)]
        [InlineData("70112233", "FF701122338F", true, true)]
        public void PpsIsDecodedAndItsCheckByteComputed(string bytes, string frame, bool pps1, bool pps2)
        {
            // Worked check bytes: FF xor 10 xor 11 = FE; for PPS0 70 (bits 5-7 set, so PPS1 to
            // PPS3 follow) FF^70^11^22^33 = 8F; for a bare PPS0 of 00 the check byte is FF.
            var pps = new CPps(Hex(bytes));

            Assert.Equal(frame, pps.ToString());
            Assert.Equal(pps1, pps.PPS1Present);
            Assert.Equal(pps2, pps.PPS2Present);
        }

        [Theory]
        [InlineData("FF")]
        [InlineData("3011")]
        public void PpsShorterThanPps0AnnouncesIsRefused(string bytes)
        {
            // "FF" has no PPS0 after PPSS; "3011" announces PPS1 and PPS2 with PPS0 30 but
            // supplies only PPS1.
            Assert.Throws<ArgumentException>(() => new CPps(Hex(bytes)));
        }

        /// <summary>
        /// Each action builds its Command text from its own properties, so no coupler is needed;
        /// for example a non-blocking Off on PinTrigg0 gives "CONTACT 8 0 1".
        /// </summary>
        public static TheoryData<ISequenceAction, string> Actions => new TheoryData<ISequenceAction, string>
        {
            { new CPinState { Pin = EPin.PinC1, State = SeqPinState.On }, "CONTACT 0 1 1" },
            { new CPinState { Pin = EPin.PinReset, State = SeqPinState.On }, "CONTACT 1 4 1" },
            { new CPinState { Pin = EPin.PinTrigg0, State = SeqPinState.Off, Mode = EExecutionMode.NotBlocking }, "CONTACT 8 0 1" },
            { new CWaitTime { NsValue = 100 }, "WAIT TIME 100 1" },
            { new CActivationCold(), "ACTIVATION COLD 400 0" },
            { new CExchgI2cSend { Address = 80, Characters = "01" }, "EXCHG I2C_SEND 80 01" },
            { new CParameterBitSampling { AllBitsEnabled = false, BitsSampling = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 } }, "PARAMETER BITSAMPLING 1 2 3 4 5 6 7 8 9 10" },
        };

        [Theory]
        [MemberData(nameof(Actions))]
        public void SequencerActionsAreEncoded(ISequenceAction action, string expected)
        {
            Assert.Equal(expected, action.Command);
        }

        /// <summary>The timeout goes in whole seconds, at least one; -1 waits forever; 0 leaves the sequence open.</summary>
        [Theory]
        [InlineData(-1, "SEEX 2 1 4294967295", true)]
        [InlineData(999, "SEEX 2 1 1", true)]
        [InlineData(0, "SEEX 2 1 0", false)]
        public void SequenceTimeoutIsSentInSecondsAndZeroKeepsItOpen(int timeoutMs, string execute, bool closed)
        {
            using (var standIn = new StandIn())
            {
                var sequencer = (IContactSequencer)Coupler(standIn, 0xCA).GetProtocolInterface(EProtocolInterface.ContactSequencer);

                // An empty sequence isolates the timeout: -1 becomes 4294967295, the all-ones
                // unsigned value; 999 ms rounds to the minimum of 1 second; 0 sends 0 and leaves
                // the sequence without SECL.
                sequencer.ExecuteSequence(new ISequenceAction[0], timeoutMs);

                Assert.Equal(closed ? new[] { "SEOP 2", execute, "SECL 2 1" } : new[] { "SEOP 2", execute }, Sent(standIn));
            }
        }

        /// <summary>The clock stop goes as the clock stop command (CPCS), not as the convention's (CPSC).</summary>
        [Fact]
        public void ClockStopIsSentAsAClockStop()
        {
            using (var standIn = new StandIn())
            {
                // CComIso is built straight on the board communicator for coupler 2, so only the
                // ClockStop line follows the connection.
                new CComIso(standIn.Connect().Communicator, 2).ClockStop(10, 20, 1);

                Assert.Equal("CPCS 2 10 20 1", standIn.Device.Transcript.Last());
            }
        }

        /// <summary>Every lock status reaches the coupler; only the temporary lock also synchronises (IOSY).</summary>
        [Theory]
        [InlineData("J12", ELockStatus.Disabled, "IOCT 2 1 2")]
        [InlineData("J14", ELockStatus.Disabled, "IOCT 2 1 2")]
        [InlineData("J16", ELockStatus.Enabled, "IOCT 2 1 1")]
        public void UnlockAndFinalLockReachTheCoupler(string job, ELockStatus status, string expected)
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = Coupler(standIn, 0x43);
                switch (job)
                {
                    // Disabled is sent as mode 2 and Enabled as mode 1 in IOCT, and neither is
                    // followed by IOSY.
                    case "J12": ((IR7816Ll)coupler.GetProtocolInterface(EProtocolInterface.R7816Ll)).Lock(EChannelIdentifier.Iso, status, 0, EUnit.clock); break;
                    case "J14": ((IRSwp)coupler.GetProtocolInterface(EProtocolInterface.RSwp)).Lock(EChannelIdentifier.Iso, status, 0, EUnit.clock); break;
                    default: ((IRLlc)coupler.GetProtocolInterface(EProtocolInterface.RLlc)).Lock(EChannelIdentifier.Iso, status, 0, EUnit.clock); break;
                }

                Assert.Equal(new[] { expected }, Sent(standIn));
            }
        }

        /// <summary>
        /// One harmless wrong input per job that the code checks: refused before anything is sent
        /// (J20: an MMC reply whose stated length does not match its data).
        /// </summary>
        [Theory]
        [InlineData("J12", 207, EErrorCode.ParameterOutOfRange)]
        [InlineData("J14", 0x43, EErrorCode.ERR_NULL_PARAMETER)]
        [InlineData("J16", 0x43, EErrorCode.ParameterOutOfRange)]
        [InlineData("J19", 207, EErrorCode.InvalidParameter)]
        [InlineData("J20", 0xE4, EErrorCode.MPOSException_BadRcvDataLenght)]
        [InlineData("J21", 0xCA, EErrorCode.COM_NOT_SUPPORTED)]
        public void WrongInputIsRefused(string job, int resourceId, EErrorCode expected)
        {
            using (var standIn = new StandIn())
            {
                // The MMRD reply states a length of 02 but carries a single byte, AB; it only
                // matters for the J20 case.
                standIn.Device.Replies["MMRD"] = "0 02 AB";
                ICoupler coupler = Coupler(standIn, resourceId);
                Action call;
                switch (job)
                {
                    case "J12": call = () => ((IR7816)coupler.GetProtocolInterface(EProtocolInterface.R7816)).SendFrame((CCApdu)null); break;
                    case "J14": call = () => ((IRSwp)coupler.GetProtocolInterface(EProtocolInterface.RSwp)).SendFrame((CFrame)null); break;
                    case "J16": call = () => ((IRLlc)coupler.GetProtocolInterface(EProtocolInterface.RLlc)).SendFrames(ELlcProtocol.SHDLC, null); break;
                    case "J19": call = () => ((IRUsb)coupler.GetProtocolInterface(EProtocolInterface.RUsb)).SendFrame(null); break;
                    case "J20": call = () => ((IRMmcTarget)coupler.GetProtocolInterface(EProtocolInterface.RMmcTarget)).ReceiveData("17", "0", "2"); break;
                    // A CPinState without a pin is refused as COM_NOT_SUPPORTED by AddToSequence.
                    default: call = () => ((IContactSequencer)coupler.GetProtocolInterface(EProtocolInterface.ContactSequencer)).AddToSequence(1, new CPinState { State = SeqPinState.Low }); break;
                }

                var error = Assert.Throws<CMPException>(call);

                Assert.Equal((int)expected, error.ErrorCode);
                // J20 is refused only after its reply arrives, so MMRD is sent once; every other
                // case is refused before it sends anything.
                Assert.Equal(job == "J20" ? new[] { "MMRD 2 0 17 0 2" } : new string[0], Sent(standIn));
            }
        }

        /// <summary>The MMC and SD catalogues send each command as the number its label names.</summary>
        [Fact]
        public void MmcCatalogueCommandsCarryTheNumberOfTheirLabel()
        {
            var catalogue = CMmcCommand.MmcCommandTypeList.Concat(CMmcCommand.SdCommandTypeList).Concat(CMmcCommand.SdReadCommandTypeList).Concat(CMmcCommand.SdWriteCommandTypeList);

            // TrimStart strips any run of the letters A, C, M and D, so a label such as "CMD13" or
            // "ACMD13" must end in the command's Value, 13.
            Assert.All(catalogue, command => Assert.Equal(command.Label.TrimStart('A', 'C', 'M', 'D'), command.Value.ToString()));
        }

        /// <summary>A host finds a sequencer action class by its category and action.</summary>
        [Fact]
        public void SequencerActionsAreFoundUnderTheirOwnCategoryAndAction()
        {
            // Scans the assembly that defines CActivationWarm for CSeqActionAttribute and keys
            // each class by "Category/Action"; Assert.Single then also proves that no two classes
            // share a key.
            var registered = typeof(CActivationWarm).Assembly.GetTypes()
                .SelectMany(type => type.GetCustomAttributes(typeof(CSeqActionAttribute), false).Cast<CSeqActionAttribute>().Select(attribute => new { Key = attribute.Category + "/" + attribute.Action, type }))
                .ToLookup(entry => entry.Key, entry => entry.type);

            Assert.Equal(typeof(CActivationWarm), Assert.Single(registered["Activation/ActivationWarm"]));
            Assert.Equal(typeof(CParameterClockSource), Assert.Single(registered["Parameter/ClockSource"]));
            Assert.Single(registered["Parameter/ParityIn"]);
            Assert.Single(registered["Parameter/ClockStop"]);
            Assert.Equal(typeof(CExchgSwpSend), Assert.Single(registered["DataExchange/SwpSend"]));
        }

        private static byte[] Hex(string hex)
        {
            // Two characters make one byte, so an odd trailing character is ignored, e.g. "1011"
            // gives 0x10, 0x11.
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        #endregion
    }
}
