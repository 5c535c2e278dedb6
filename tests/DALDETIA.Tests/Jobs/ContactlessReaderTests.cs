/*
 * Drives the contactless protocol interfaces of a StandIn device. Most tests put a coupler type in
 * slot 1, connect, fetch one protocol interface and run a job. They then compare the command lines
 * recorded in Device.Transcript, or values decoded from the replies, with expected strings. Canned
 * answers go into Device.Replies before the call that sends the matching command. Commands without
 * a set reply get the device's default answers, which the expected values here rely on. Two
 * theories check REQB frame building and ISO 15693 answer decoding, and a final theory checks one
 * refused input per job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALDETIA.CyriRia.CyriRiaExceptions;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.ContactLess.NFC;
using DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RFeliCa;
using DALDETIA.Protocol.RMifare;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Protocol.Sequencer.Contactless;
using DALDETIA.Protocol.Sequencer.Contactless.Action;
using DALDETIA.Scope;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.P14443_3.TypeVicinity;
using MPModel.Enums;
using MPModel.Exceptions;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// J22–J28: the contactless reader jobs, from CManager to a contactless coupler of the
    /// stand-in (CL2 on slot 1 unless a test puts another one there), and the rules they rest on.
    /// </summary>
    public class ContactlessReaderTests
    {
        /// <summary>
        /// Writes the coupler code into slot 1 before Connect, so the connection finds that coupler
        /// there. It then casts whatever GetProtocolInterface returns to T. When the coupler lacks
        /// the interface and T is an interface type, the null passes through the cast unchanged,
        /// which the J26–J28 refusal cases assert.
        /// </summary>
        private static T Reader<T>(StandIn standIn, EMPCoupler coupler, EProtocolInterface protocol)
        {
            standIn.Device.Slots[1] = (int)coupler;
            return (T)standIn.Connect().GetCoupler(coupler).GetProtocolInterface(protocol);
        }

        [Fact]
        public void J22_RfFieldOnLevelOff()
        {
            using (var standIn = new StandIn())
            {
                var field = Reader<IRClCommon>(standIn, EMPCoupler.CL2, EProtocolInterface.RClCommon);
                field.SetPowerOn();
                field.SetFieldLevel(80);
                field.SetPowerOff();

                // Skip(15) drops the first fifteen transcript lines, so the comparison covers only
                // the lines that follow them. Here those are the power-on, field-level and
                // power-off commands, in call order.
                Assert.Equal(new[] { "CLFS 1 3 0", "CLFS 1 1 80", "CLFS 1 1 0" }, standIn.Device.Transcript.Skip(15));
            }
        }

        [Fact]
        public void J23_TypeAActivationAndRfTests()
        {
            using (var standIn = new StandIn())
            {
                // These two replies stand in for the TEST answers, read as a bit count and hex
                // data. "16 0400" yields 16 bits with bytes 04 00, which both the TestRfResetCmd
                // answer and TestReqAReqB's LimitedData assert. "4 0A" yields the single byte 0A
                // checked after TestFdtPiccPcd.
                standIn.Device.Replies["TEST * 1"] = "16 0400";
                standIn.Device.Replies["TEST * 8"] = "4 0A";
                var typeA = Reader<IR14443_TypeA>(standIn, EMPCoupler.CL2, EProtocolInterface.R14443_TypeA);
                typeA.SetPowerOn();
                typeA.SelectCardType();
                Assert.Equal("0400", typeA.RequestA());
                // The anticollision UID and the RATS answer come from the device's default
                // replies, since none is set above.
                Assert.Equal(new[] { "01020304" }, typeA.AntiCollision());
                Assert.Equal(new[] { "0578807002" }, typeA.SendRATS());
                typeA.SelectDataRate(EClDataRateTx.TX_424KB, EClDataRateRx.RX_424KB);
                // A 7-bit frame holding 0x26 is passed. The recorded TEST line ends with that bit
                // count 7 and the hex byte 26, after the three timing arguments 10 5 20.
                CBitsFrame answer = typeA.TestRfResetCmd(10, 5, 20, new CBitsFrame(new byte[] { 0x26 }, 7));

                // TestReqAReqB is reached through the CR14443_Common class rather than
                // IR14443_TypeA, so the cast throws if the returned interface is another class.
                Assert.Equal(new byte[] { 0x04, 0x00 }, ((CR14443_Common)typeA).TestReqAReqB(5).LimitedData);
                Assert.Equal(new byte[] { 0x0A }, typeA.TestFdtPiccPcd(8, "30", "A2", 10).LimitedData);
                typeA.SetPowerOff();

                Assert.Equal(16, answer.BitsNumber);
                Assert.Equal(new byte[] { 0x04, 0x00 }, answer.Data);
                Assert.Equal(new[] { "CLFS 1 3 0", "CLTY 1 1", "REQA 1", "ATCA 1", "RATS 1", "CLDR 1 424 424", "TEST 1 18 10 5 20 7  26", "TEST 1 1 5", "TEST 1 8 8 30 8 A2 10", "CLFS 1 1 0" }, standIn.Device.Transcript.Skip(15));
            }
        }

        [Fact]
        public void J23_TypeBRequestOrWakeUpThenAttribWithThePupi()
        {
            using (var standIn = new StandIn())
            {
                // Only WUPB gets a custom answer. RequestB below uses the default ATQB, whose PUPI
                // 01020304 is asserted and used by the first ATTRIB. The later WakeUpB answer
                // replaces the stored ATQB, so the second ATTRIB carries AABBCCDD.
                standIn.Device.Replies["WUPB"] = "12 50AABBCCDD00000000007181";
                var typeB = Reader<IR14443_TypeB>(standIn, EMPCoupler.CL2, EProtocolInterface.R14443_TypeB);
                typeB.SelectCardType();
                // RequestB stores the ATQB it receives, and Attrib reads the PUPI from the last
                // stored ATQB. Without one, Attrib is refused, as the J23B case of
                // WrongInputIsRefused shows.
                CFrame atqb = typeB.RequestB(1, 0x00, false);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, typeB.ATQB.GetPUPI());
                Assert.Equal(12, atqb.NBBytes);
                Assert.Equal("00", typeB.Attrib(0x00, 0x08, 0x01, 0x00, null));
                typeB.WakeUpB(1);
                typeB.Attrib(0x00, 0x08, 0x01, 0x00, null);

                // Each ATTR frame is 9 bytes: 1D, the four PUPI bytes, then the four Attrib
                // arguments 00 08 01 00. The one-argument WakeUpB sends a WUPB command, while
                // RequestB sends RQBF with a 3-byte frame.
                Assert.Equal(new[] { "CLTY 1 2", "RQBF 1 3 050000", "ATTR 1 9 1D0102030400080100", "WUPB 1 1", "ATTR 1 9 1DAABBCCDD00080100" }, standIn.Device.Transcript.Skip(15));
            }
        }

        /// <summary>REQB / WUPB frames the library builds: AFI, extended bit, slot exponent, wake-up bit.</summary>
        [Theory]
        [InlineData(1, 0x00, false, false, "050000")]
        [InlineData(4, 0x10, false, false, "051002")]
        [InlineData(16, 0x00, true, false, "050014")]
        [InlineData(1, 0x00, false, true, "050008")]
        [InlineData(8, 0x00, true, true, "05001B")]
        public void ReqbFrames(int slots, byte afi, bool extended, bool wakeUp, string frame)
        {
            // Every row, including wake-up rows made through the three-argument WakeUpB overload,
            // expects an RQBF frame. Its bytes are 05, the AFI, then a parameter byte. That byte
            // holds the slot exponent (1→0, 4→2, 16→4, 8→3), plus 0x10 when extended and 0x08 for
            // wake-up. For example, 8 slots, extended and wake-up give 3+0x10+0x08 = 0x1B.
            using (var standIn = new StandIn())
            {
                var typeB = Reader<IR14443_TypeB>(standIn, EMPCoupler.CL2, EProtocolInterface.R14443_TypeB);
                if (wakeUp)
                {
                    typeB.WakeUpB(slots, afi, extended);
                }
                else
                {
                    typeB.RequestB(slots, afi, extended);
                }

                Assert.Equal("RQBF 1 3 " + frame, standIn.Device.Transcript.Last());
            }
        }

        /// <summary>
        /// Data rates offered per coupler, once its resource is open: the very high bit rates
        /// need the VHBR licence (asked with EECL, refused by the stand-in), except in
        /// transmission on TCL2 and CL3, and in reception on CL3 drivers newer than 1.08 (the
        /// stand-in reports 1.02).
        /// </summary>
        [Theory]
        [InlineData(EMPCoupler.CL2, 4, 4, false)]
        [InlineData(EMPCoupler.CL3, 7, 4, true)]
        [InlineData(EMPCoupler.TCL2, 7, 4, false)]
        [InlineData(EMPCoupler.TCL3, 4, 4, true)]
        public void DataRateLists(EMPCoupler type, int tx, int rx, bool asksLicences)
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Slots[1] = (int)type;
                var coupler = (CouplerContactless)standIn.Connect().GetCoupler(type);
                // The resource is opened before the lists are read, since the allowed rates are
                // only checked with it open.
                coupler.OpenResource();

                List<EClDataRateTx> txRates = coupler.GetAllowedDataRateTx();
                Assert.Equal(tx, txRates.Count);
                Assert.Equal(rx, coupler.GetAllowedDataRateRx().Count);
                // TX_6780KB is present exactly when the list grows past four entries, so the extra
                // transmission rates include the very high bit rates.
                Assert.Equal(tx > 4, txRates.Contains(EClDataRateTx.TX_6780KB));
                // Whether an EECL licence query was sent at all depends only on the coupler: true
                // for CL3 and TCL3, false for CL2 and TCL2 in these rows.
                Assert.Equal(asksLicences, standIn.Device.Transcript.Any(l => l.StartsWith("EECL 1 ")));
            }
        }

        /// <summary>CL analog: the analog burst measurement of an ACL1 needs its licence (refused).</summary>
        [Fact]
        public void ClAnalogMeasureIsRefusedWithoutItsLicence()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Slots[1] = (int)EMPCoupler.ACL1;
                ICoupler coupler = standIn.Connect().GetCoupler(EMPCoupler.ACL1);

                // The burst measurement interface comes back null because the licence query below
                // was refused.
                Assert.Null(coupler.GetScopeInterface(EScopeInterface.BurstClMeasure));
                Assert.Contains("EECL 1 10", standIn.Device.Transcript); // LICENSE_CL_ANALOG
            }
        }

        [Fact]
        public void J24_MifareRequestAndReadBlock()
        {
            using (var standIn = new StandIn())
            {
                var mifare = Reader<IRMifare>(standIn, EMPCoupler.CL2, EProtocolInterface.R14443_Mifare);
                mifare.SelectCardType();
                Assert.Equal(new[] { "00000001" }, mifare.MifareRequest("52"));
                Assert.Equal(new[] { "00112233445566778899AABBCCDDEEFF" }, mifare.MifareReadBlock("4"));

                // Only card-type selection, the request and the block read are sent; no field
                // power commands appear in this job.
                Assert.Equal(new[] { "CLTY 1 3", "MI03 1 52", "MI09 1 4" }, standIn.Device.Transcript.Skip(15));
            }
        }

        [Fact]
        public void J25_FelicaPollingThenReadWithTheIdm()
        {
            using (var standIn = new StandIn())
            {
                var felica = Reader<IRFeliCa>(standIn, EMPCoupler.CL2, EProtocolInterface.R14443_Felica);
                felica.FelicaPollingCommand("FFFF", "00", 1);
                // This overload takes no IDm. The FE06 line carries 0102030405060708, the IDm from
                // the default polling answer, so the polling command must run first.
                var read = felica.FeliCaReadWithoutEncryption(1, new[] { new byte[] { 0x09, 0x00 } }, 1, new[] { new byte[] { 0x80, 0x00 } });

                Assert.Equal(0, read.StatusFlag1);
                // The answer holds exactly one 16-byte block, and Single throws if more or fewer
                // are decoded.
                Assert.Equal("00112233445566778899AABBCCDDEEFF", string.Concat(read.Blocks.Single().Select(b => b.ToString("X2"))));
                Assert.Equal(new[] { "FEPL 1 FFFF 00 1", "FE06 1 0102030405060708 1 0900 1 8000" }, standIn.Device.Transcript.Skip(15));
            }
        }

        [Fact]
        public void J26_VicinityInventoryReadWriteLock()
        {
            using (var standIn = new StandIn())
            {
                var vicinity = Reader<IR15693>(standIn, EMPCoupler.CL2, EProtocolInterface.R15693);
                InventoryResponse inventory = vicinity.Inventory(EVicinityNumberOfSlots.OneSlotMode);
                ReadMultipleBlockResponse blocks = vicinity.ReadMultipleBlock(2, 1);
                WriteSingleBlockResponse write = vicinity.WriteSingleBlock(2, new byte[] { 1, 2, 3, 4 });
                LockSingleBlockResponse locked = vicinity.LockSingleBlock(2);

                // The UID is stored reversed from the wire order. A reply of 78563412000007E0, as
                // in the first VicinityAnswers row, gives E0 07 00 00 12 34 56 78.
                Assert.Equal(new byte[] { 0xE0, 0x07, 0x00, 0x00, 0x12, 0x34, 0x56, 0x78 }, inventory.Uid);
                Assert.Equal(new[] { new byte[] { 0x11, 0x22, 0x33, 0x44 }, new byte[] { 0x55, 0x66, 0x77, 0x88 } }, blocks.Blocks);
                Assert.False(write.IsError);
                // The default lock answer carries the error flag with code 0x12, while the write
                // answer carries none.
                Assert.True(locked.IsError);
                Assert.Equal(0x12, locked.ErrorCode);
                Assert.Equal(new[] { "VINV 1 1 0 00 0 00", "VRDM 1 00 2 1", "VWRS 1 00 4 2 01020304", "VLKS 1 00 2" }, standIn.Device.Transcript.Skip(15));
            }
        }

        /// <summary>ISO 15693 answers: flags, error code on the error flag, UID LSB first, block split.</summary>
        [Theory]
        [InlineData("00 00 78563412000007E0", false, 0, "00", 4)]
        [InlineData("01 0F", true, 0x0F, "", 2)]
        [InlineData("00 AABBCCDD", false, 0, "AABBCCDD", 1)]
        [InlineData("00 AABBCC", false, 0, null, 2)]
        [InlineData("", false, 0, "", 1)]
        public void VicinityAnswers(string answer, bool isError, byte errorCode, string data, int blocks)
        {
            // A blocks value of 4 selects an inventory decoder; any other value builds a
            // block-read decoder expecting that many blocks. In row "00 AABBCC", three data bytes
            // cannot split into two blocks, so decoding throws FormatException. A null data value
            // marks that case.
            CVicinityResponse response = blocks == 4 ? (CVicinityResponse)new InventoryResponse() : new ReadMultipleBlockResponse(0, blocks);
            string[] args = answer.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (data == null)
            {
                Assert.Throws<FormatException>(() => response.Decode(args));
                return;
            }

            response.Decode(args);
            Assert.Equal(isError, response.IsError);
            Assert.Equal(errorCode, response.ErrorCode);
            // Only the first data.Length/2 bytes are compared. An error answer ("01 0F") or an
            // empty answer therefore only needs no data check, and the inventory row checks just
            // the leading 00 byte.
            Assert.Equal(data, string.Concat(response.Data.Take(data.Length / 2).Select(b => b.ToString("X2"))));
        }

        [Fact]
        public void J27_NfcInitiatorThenTarget()
        {
            using (var standIn = new StandIn())
            {
                // A TCL2 is used because CL2 offers no NFC interface, as the J27 refusal case
                // asserts.
                var nfc = Reader<IRNfc>(standIn, EMPCoupler.TCL2, EProtocolInterface.NFC);
                nfc.NfcConfigure(EClNfcComMode.Passive, EClNfcComType.Initiator, EClDataRateTx.TX_106KB);
                Assert.Equal("0400", nfc.SensReq());
                // Reconfiguring switches the same interface from initiator at 106 kbit/s to target
                // at 212 kbit/s. Each NfcConfigure sends one NF01 line with both mode values and
                // the rate.
                nfc.NfcConfigure(EClNfcComMode.Passive, EClNfcComType.Target, EClDataRateTx.TX_212KB);
                CFrame received = nfc.WaitAndGetFrameAsTarget(100);
                nfc.SendFrameAsTarget(2, "D501");

                Assert.Equal(new byte[] { 0xD4, 0x00 }, received.LimitedData);
                Assert.Equal(new[] { "NF01 1 1 1 106", "NF02 1", "NF01 1 1 2 212", "NF20 1 100 0", "NF22 1 0 2 D501" }, standIn.Device.Transcript.Skip(15));
            }
        }

        /// <summary>
        /// The coupler is prepared as a host program does; the RF measure and voltmeter range
        /// actions need the advanced measurement licence (refused): they are left out, the rest of
        /// the sequence runs.
        /// </summary>
        [Fact]
        public void J28_SequenceWithRfFieldMeasureAndVoltmeterRange()
        {
            using (var standIn = new StandIn())
            {
                // The sequencer needs a TCL3. OpenResource and then PrepareCoupler must run before
                // fetching it, as a host program does.
                standIn.Device.Slots[1] = (int)EMPCoupler.TCL3;
                ICoupler coupler = standIn.Connect().GetCoupler(EMPCoupler.TCL3);
                coupler.OpenResource();
                Assert.True(coupler.PrepareCoupler());
                var sequencer = (IContactlessSequencer)coupler.GetProtocolInterface(EProtocolInterface.ContactlessSequencer);
                // Three actions are submitted with a 2000 limit. Only the RF field action, with
                // its 60, shows in the SCAD line. The measure and voltmeter range actions are
                // dropped after the refused licence query, and the rest still runs.
                sequencer.ExecuteSequence(new ISequenceAction[]
                {
                    new CClRfField { ParameterValue = 60 },
                    new StartRfMeasure { TriggerEvent = ERfMeasureTrigger.NONE, Delay = 5 },
                    new SelectVoltmeterRange { Range = EVoltRange.eHighVoltage },
                }, 2000);

                                Assert.Contains("EECL 1 21", standIn.Device.Transcript); // LICENSE_ADVANCED_MEAS
                // SkipWhile starts the comparison at the first SCOP line, so the preparation lines
                // before it are ignored. The sequence is opened, the action added, executed and
                // closed, in that order.
                Assert.Equal(new[] { "SCOP 1 2 0", "SCAD 1 1 20 60", "SCEX 1 1 2", "SCCL 1 1" }, standIn.Device.Transcript.SkipWhile(l => !l.StartsWith("SCOP")));
            }
        }

        /// <summary>One harmless wrong input per job, refused by the code.</summary>
        [Theory]
        [InlineData("J22")]
        [InlineData("J23A")]
        [InlineData("J23B")]
        [InlineData("J24")]
        [InlineData("J25")]
        [InlineData("J26")]
        [InlineData("J27")]
        [InlineData("J28")]
        public void WrongInputIsRefused(string job)
        {
            using (var standIn = new StandIn())
            {
                switch (job)
                {
                    case "J22": // a contact coupler has no RF field
                        // No slot is assigned in this case; the test asserts only that a C2
                        // coupler yields no RClCommon interface.
                        Assert.Null(standIn.Connect().GetCoupler(EMPCoupler.C2).GetProtocolInterface(EProtocolInterface.RClCommon));
                        break;
                    case "J23A":
                        var typeA = Reader<IR14443_TypeA>(standIn, EMPCoupler.CL2, EProtocolInterface.R14443_TypeA);
                        // A null APDU is refused with a CMPException whose ErrorCode equals
                        // FUNCTIONPARAMETERERROR.
                        Assert.Equal((int)EErrorCode.FUNCTIONPARAMETERERROR, Assert.Throws<CMPException>(() => typeA.SendAPDU(null)).ErrorCode);
                        break;
                    case "J23B": // ATTRIB before any ATQB: no PUPI to address
                        var typeB = Reader<IR14443_TypeB>(standIn, EMPCoupler.CL2, EProtocolInterface.R14443_TypeB);
                        Assert.Equal((int)EErrorCode.APPLICATION_ERROR, Assert.Throws<CMPException>(() => typeB.Attrib(0, 8, 1, 0, null)).ErrorCode);
                        break;
                    case "J24": // no card answered the request: the last error is read
                        // An all-zero MI03 answer counts as no card, so the library sends MI32 to
                        // read the last error. The "00 01" reply gives error 1, whose description
                        // becomes the exception message.
                        standIn.Device.Replies["MI03"] = "00000000";
                        standIn.Device.Replies["MI32"] = "00 01";
                        var mifare = Reader<IRMifare>(standIn, EMPCoupler.CL2, EProtocolInterface.R14443_Mifare);
                        Assert.Equal(CMifareErrorCode.GetErrorDescription(1), Assert.Throws<CMifareException>(() => mifare.MifareRequest("26")).Message);
                        Assert.Equal("MI32 1", standIn.Device.Transcript.Last());
                        break;
                    case "J25": // an answer announcing more blocks than it holds
                        // The answer announces 02 blocks but holds only one 16-byte block, so
                        // decoding throws FormatException.
                        standIn.Device.Replies["FE06"] = "0102030405060708 00 00 02 00112233445566778899AABBCCDDEEFF";
                        var felica = Reader<IRFeliCa>(standIn, EMPCoupler.CL2, EProtocolInterface.R14443_Felica);
                        Assert.Throws<FormatException>(() => felica.FeliCaReadWithoutEncryption("0102030405060708", 1, new[] { new byte[] { 0x09, 0x00 } }, 2, new[] { new byte[] { 0x80, 0x00 }, new byte[] { 0x80, 0x01 } }));
                        break;
                    case "J26": // TCL1 has no ISO 15693 reader
                        // The Reader cast passes the null through, so a coupler without the
                        // interface yields null rather than an exception.
                        Assert.Null(Reader<IR15693>(standIn, EMPCoupler.TCL1, EProtocolInterface.R15693));
                        break;
                    case "J27": // CL2 has no NFC
                        Assert.Null(Reader<IRNfc>(standIn, EMPCoupler.CL2, EProtocolInterface.NFC));
                        break;
                    case "J28": // CL2 has no sequencer
                        Assert.Null(Reader<IContactlessSequencer>(standIn, EMPCoupler.CL2, EProtocolInterface.ContactlessSequencer));
                        break;
                }
            }
        }
    }
}
