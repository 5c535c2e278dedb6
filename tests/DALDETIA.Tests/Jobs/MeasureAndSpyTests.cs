/*
 * Drives the scope and spy features of couplers through CManager against a StandIn device, and
 * separately feeds framed spy records to the static SpyDataFactory from memory. Most tests follow
 * the same path: they write coupler codes into device slots, connect, fetch a scope interface, and
 * set canned replies or files keyed by command name. They then call the interface and check both
 * the decoded result and the command lines the device logged in its Transcript. A refused licence
 * shows up as a null interface or as a feature reported unavailable. The record tests must call
 * SpyDataFactory.Initialize first and Clean last, because the factory keeps its state statically.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Scope;
using DALDETIA.Scope.Burst;
using DALDETIA.Scope.MeasurementResult;
using DALDETIA.SmartCard;
using DALDETIA.Tools;
using DALDETIA.Tools.ExtEventArgs;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using MPSpy.Business.Enums;
using MPSpy.Business.SpyObjects;
using MPSpy.Business.SpyObjects.SpyObjects;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// Scope jobs (J44-J47) through CManager and the stand-in device, and the spy records.
    /// Contact couplers: TC3 (0x83) in slot 1; contactless: TCL3 (0xF6) in slot 1.
    /// </summary>
    public class MeasureAndSpyTests
    {
        /// <summary>
        /// Slots are written before Connect, so the board reports the requested coupler; other
        /// slots must also be set before this call, as J46_LicencesRefused does for slot 2.
        /// </summary>
        private static ICoupler Coupler(StandIn standIn, EMPCoupler type)
        {
            standIn.Device.Slots[1] = (int)type;
            return standIn.Connect().GetCoupler(type);
        }

        private static T Scope<T>(StandIn standIn, EMPCoupler type, EScopeInterface scope)
        {
            // This is a plain cast, so a null interface from a refused licence passes through as
            // null, and a wrong T fails with InvalidCastException.
            return (T)Coupler(standIn, type).GetScopeInterface(scope);
        }

        #region J44 low-frequency sampling

        [Fact]
        public void J44_CurrentVoltageAndSwpSampling()
        {
            using (var standIn = new StandIn())
            {
                // Replies are looked up by command name when that command is sent. Samples are 8
                // hex digits with the lowest byte first, so 64000000 is 0x64 = 100 and C8000000 is
                // 0xC8 = 200.
                standIn.Device.Replies["ICGM"] = "150 64000000C8000000";
                // By the same rule, E40C0000 is 0x0CE4 = 3300 and FBFFFFFF, read as a signed
                // 32-bit value, is -5.
                standIn.Device.Replies["IVGM"] = "1647 E40C0000FBFFFFFF";
                standIn.Device.Replies["ICGC"] = "1500";
                ICoupler tc3 = Coupler(standIn, EMPCoupler.TC3);
                var current = (ILowFreqMeasureCurrent)tc3.GetScopeInterface(EScopeInterface.LowFreqMeasureCurrent);
                var voltage = (ILowFreqMeasureVoltage)tc3.GetScopeInterface(EScopeInterface.LowFreqMeasureVoltage);

                // The ICSM line checked below ends with Delay, SampleNb and SamplePeriod in that
                // order (10 2 100), and C7_RISING_EDGE goes out as 00000006 under the 8-hex-digit
                // trigger rule.
                current.StartMeasure(new CMeasureConfig { Pin = EPin.C1, Range = ECurrentRange.Type_1, Trigger = EMeasureTrigger.C7_RISING_EDGE, Delay = 10, SampleNb = 2, SamplePeriod = 100 });

                Assert.Equal(new[] { 100, 200 }, current.GetMeasurements());
                // The voltage interface reads its own IVGM reply even though only the current
                // measure was started.
                Assert.Equal(new[] { 3300, -5 }, voltage.GetMeasurements());
                // The sample count 4 is sent in ICGC 1 4 0 43, and the single reply field comes
                // back as the result.
                Assert.Equal(1500, current.GetCurrent(EPin.C1, ECurrentRange.Type_1, 4));
                Assert.Contains("ICSM 1 0 43 00000006 10 2 100", standIn.Device.Transcript);
                Assert.Contains("ICGM 1", standIn.Device.Transcript);
                Assert.Contains("IVGM 1", standIn.Device.Transcript);
                Assert.Contains("ICGC 1 4 0 43", standIn.Device.Transcript);
                var swp = (ILowFreqMeasureSwpCurrent)tc3.GetScopeInterface(EScopeInterface.LowFreqMeasureSwpCurrent);
                // Only the sample count is sent (SWSM 1 8); the result's SampleNb echoes it.
                swp.StartMeasure(8);
                SSwpCurrentMeasurementResult swpResult = swp.GetMeasurements();
                Assert.Equal(new[] { 8, 120, 90, 150 }, new[] { swpResult.SampleNb, swpResult.Average, swpResult.Minimum, swpResult.Maximum });
                Assert.Contains("SWSM 1 8", standIn.Device.Transcript);
                // A burst-only "no contact" pin is no contact for a slow measure.
                Assert.Equal((int)EErrorCode.BadEPin, Assert.Throws<CMPException>(() => current.GetCurrent(EPin.MEAS_BURST_CURRENT_NONE, ECurrentRange.Type_1, 4)).ErrorCode);
            }
        }

        /// <summary>The trigger goes on the wire as 8 hex digits of its unsigned value.</summary>
        [Theory]
        [InlineData(EMeasureTrigger.NO_EVENT, "00000000")]
        [InlineData(EMeasureTrigger.C1_FALLING_EDGE, "00000009")]
        [InlineData(EMeasureTrigger.SWP_CLF_SOF, "00000021")]
        [InlineData(EMeasureTrigger.WAIT_C8_ON, "80008001")]
        [InlineData(EMeasureTrigger.WAIT_ISO_END_TX, "90110000")]
        public void J44_TriggerEncoding(EMeasureTrigger trigger, string wire)
        {
            using (var standIn = new StandIn())
            {
                // Each case runs on a fresh connection, so the last Transcript line is the IVSM
                // this measure sent.
                var voltage = Scope<ILowFreqMeasureVoltage>(standIn, EMPCoupler.TC3, EScopeInterface.LowFreqMeasureVoltage);

                voltage.StartMeasure(new CMeasureConfig { Pin = EPin.C3, Trigger = trigger, Delay = 0, SampleNb = 1, SamplePeriod = 50 });

                // Pin C3 goes out as 2. The trigger is printed unsigned, so WAIT_ISO_END_TX keeps
                // eight digits (90110000) with no minus sign even though its top bit is set.
                Assert.Equal("IVSM 1 2 " + wire + " 0 1 50", standIn.Device.Transcript.Last());
            }
        }

        /// <summary>
        /// Samples are 8 hex digits each, bytes lowest first; a reply without the two fields is refused.
        /// </summary>
        [Theory]
        [InlineData("7 FFFFFFFF00010000", new[] { -1, 256 })]
        [InlineData("0 ", new int[0])]
        [InlineData("12", null)]
        public void J44_SampleDecoding(string reply, int[] samples)
        {
            using (var standIn = new StandIn())
            {
                var current = Scope<ILowFreqMeasureCurrent>(standIn, EMPCoupler.TC3, EScopeInterface.LowFreqMeasureCurrent);
                // The reply is set after the interface is fetched, which works because it is only
                // read when GetMeasurements sends ICGM.
                standIn.Device.Replies["ICGM"] = reply;

                // A null expected array marks the refused case. "12" has a single field, whereas
                // "0 " has two fields with an empty sample string and so decodes to an empty
                // array.
                if (samples == null)
                {
                    Assert.Equal((int)EErrorCode.BadArgumentNumber, Assert.Throws<CMPException>(() => current.GetMeasurements()).ErrorCode);
                }
                else
                {
                    // In "7 FFFFFFFF00010000", FFFFFFFF is -1, and 00 01 00 00 with the lowest
                    // byte first is 0x100 = 256.
                    Assert.Equal(samples, current.GetMeasurements());
                }
            }
        }

        /// <summary>
        /// Slow-measure triggers follow the coupler: pin edges for all, SWP and USB ones only on TC3.
        /// </summary>
        [Theory]
        [InlineData(EMPCoupler.TC1, false)]
        [InlineData(EMPCoupler.TC3, true)]
        public void J44_TriggersFollowTheCoupler(EMPCoupler type, bool swpAndUsb)
        {
            using (var standIn = new StandIn())
            {
                var current = Scope<ILowFreqMeasureCurrent>(standIn, type, EScopeInterface.LowFreqMeasureCurrent);
                // Each entry carries its Value as a long, cast back to the enum to compare.
                var triggers = current.AvailableTriggers.Select(t => (EMeasureTrigger)t.Value).ToArray();

                Assert.Contains(EMeasureTrigger.C7_RISING_EDGE, triggers);
                Assert.Equal(swpAndUsb, triggers.Contains(EMeasureTrigger.SWP_CLF_SOF));
                Assert.Equal(swpAndUsb, triggers.Contains(EMeasureTrigger.USB_SYNC));
                // No trigger value may appear twice in the list.
                Assert.Equal(triggers.Length, triggers.Distinct().Count());
                // Labelled with the enum's own name, not an alias of the same value (A7R).
                Assert.Equal("C7_RISING_EDGE", current.AvailableTriggers.Single(t => t.Value == (long)EMeasureTrigger.C7_RISING_EDGE).Label);
            }
        }

        #endregion

        #region J45 contact burst

        [Fact]
        public void J45_ContactBurstArmed()
        {
            using (var standIn = new StandIn())
            {
                var burst = Scope<IBurstMeasure>(standIn, EMPCoupler.TC3, EScopeInterface.BurstMeasure);
                // Fields left unset keep their defaults, which is why the range goes on the wire
                // as CURRENT_RANGE_DEFAULT.
                var config = new CBurstConfig();
                config.GlobalConfig.Trigger = EMeasureTrigger.C1_RISING_EDGE;
                config.GlobalConfig.StartBitCount = 4;
                config.GlobalConfig.pinBurstVoltage = EPin.C7;
                config.GlobalConfig.pinBurstCurrent = EPin.C1;

                burst.StartBurstMeasure(config);

                // 262145 is 0x40001, so the start-bit count 4 sits from bit 16 upward.
                Assert.Equal("IMSB 1 6 0 " + (int)ECurrentRange.CURRENT_RANGE_DEFAULT + " 262145 0 0", standIn.Device.Transcript.Last());
                // The current-only burst puts the start-bit count in the same upper bits.
                burst.StartCurrentBurstMeasure(config);
                // The current-only burst sends the same packed 262145; the fields around it are
                // not set by this test.
                Assert.Equal("ICSB 1 0 262145 0 1 25000000 " + (int)ECurrentRange.CURRENT_RANGE_DEFAULT, standIn.Device.Transcript.Last());
                // A null config is refused with a CMPException code rather than a .NET
                // ArgumentNullException.
                Assert.Equal((int)EErrorCode.ARGUMENT_NULL, Assert.Throws<CMPException>(() => burst.StartBurstMeasure(null)).ErrorCode);
            }
        }

        #endregion

        #region J46 contactless burst and advanced analog measurement

        [Fact]
        public void J46_RfBurstAndAnalogueMeasurement()
        {
            using (var standIn = new StandIn())
            {
                var burst = Scope<IBurstClMeasure>(standIn, EMPCoupler.TCL3, EScopeInterface.BurstClMeasure);

                var config = new CBurstClConfig();
                config.GlobalConfig.RfTrigger = ERfMeasureTrigger.PCD_A_106_SOF;
                config.GlobalConfig.Delay = 20;
                // Delay 20 shows up as the third argument of the logged RFSM 1 1 20 0.
                burst.StartRfBurstMeasure(config);
                // The result object's class follows the measurement kind, so the field-strength
                // kind can be cast to PcdFieldStrengthMeasurement.
                var field = (PcdFieldStrengthMeasurement)burst.PerformAnalogueMeasurement(EAdvancedAnalogMeasurement.PcdRfFieldStrength,
                    EClCardType.TYPE_A, EClDataRateRx.RC_DATA_RATE_106, false, null);

                Assert.Equal(2500000, field.FieldStrength);
                // The expected VMGM line is built from the result's own Parameter, so the test
                // does not fix that number; the card type and rate go out as their int values.
                Assert.Contains("VMGM 1 " + field.Parameter + " " + (int)EClCardType.TYPE_A + " " + (int)EClDataRateRx.RC_DATA_RATE_106 + " 0 0", standIn.Device.Transcript);
                Assert.Contains("RFSM 1 1 20 0", standIn.Device.Transcript);
                // The waveform kind at the 1695 rate is refused with a .NET
                // ArgumentOutOfRangeException, not a CMPException.
                Assert.Throws<ArgumentOutOfRangeException>(() => burst.PerformAnalogueMeasurement(EAdvancedAnalogMeasurement.PcdWaveform,
                    EClCardType.TYPE_A, EClDataRateRx.RC_DATA_RATE_1695, false, null));
            }
        }

        /// <summary>
        /// Signal file: one sample a line in µV, at 135.6 MHz; turned into volts against time.
        /// An empty file is refused.
        /// </summary>
        [Fact]
        public void J46_SignalFileScaling()
        {
            using (var standIn = new StandIn())
            {
                var burst = Scope<TCL3BurstClMeasure>(standIn, EMPCoupler.TCL3, EScopeInterface.BurstClMeasure);
                // Files are served by command name; this one holds two lines of µV samples.
                standIn.Device.Files["VMGF"] = System.Text.Encoding.ASCII.GetBytes("1000\n-2500\n");

                // The 2 passed here is sent as the second argument of VMGF 1 2.
                var points = burst.DownloadSignalFile(2, null).Points;

                // Sample n, counted from 1, is placed at n / 135.6e6 seconds, so the first point
                // sits at about 7.37 ns.
                Assert.Equal(new[] { 1 / 135.6e6, 2 / 135.6e6 }, points.Select(p => p.X).ToArray());
                // Y is µV divided by 1e6, so 1000 becomes 0.001 V and -2500 becomes -0.0025 V;
                // rounding to 9 places hides floating-point error.
                Assert.Equal(new[] { 0.001, -0.0025 }, points.Select(p => Math.Round(p.Y, 9)).ToArray());
                Assert.Contains("VMGF 1 2", standIn.Device.Transcript);
                // With the entry removed the device has no bytes to serve, and the download
                // reports FileEmpty.
                standIn.Device.Files.Remove("VMGF");
                Assert.Equal((int)EErrorCode.FileEmpty, Assert.Throws<CMPException>(() => burst.DownloadSignalFile(2, null)).ErrorCode);
            }
        }

        /// <summary>The factory picks the result by card type and rate (waveform only).</summary>
        [Theory]
        [InlineData(EAdvancedAnalogMeasurement.PcdWaveform, EClCardType.TYPE_A, EClDataRateRx.RC_DATA_RATE_106, typeof(PcdWaveformTypeALowDataRate))]
        [InlineData(EAdvancedAnalogMeasurement.PcdWaveform, EClCardType.MIFARE, EClDataRateRx.RX_424KB, typeof(PcdWaveformTypeAHighDataRate))]
        [InlineData(EAdvancedAnalogMeasurement.PcdWaveform, EClCardType.ISO_IEC_14443_TYPE_B, EClDataRateRx.RC_DATA_RATE_106, typeof(PcdWaveformTypeB))]
        [InlineData(EAdvancedAnalogMeasurement.PcdWaveform, EClCardType.FELICA, EClDataRateRx.RX_212KB, typeof(PcdWaveformTypeF))]
        [InlineData(EAdvancedAnalogMeasurement.PcdWaveform, EClCardType.ISO_IEC_15693_TYPE_V, EClDataRateRx.RC_DATA_RATE_106, typeof(PcdWaveformTypeV))]
        [InlineData(EAdvancedAnalogMeasurement.PiccLoadModulationAmplitudeEmv, EClCardType.ISO_IEC_14443_TYPE_B, EClDataRateRx.RC_DATA_RATE_6780, typeof(LmaMeasurement))]
        [InlineData(EAdvancedAnalogMeasurement.PcdDataRate, EClCardType.TYPE_A, EClDataRateRx.RC_DATA_RATE_106, typeof(PcdDataRateMeasurement))]
        public void J46_FactoryChoosesTheResult(EAdvancedAnalogMeasurement measurement, EClCardType card, EClDataRateRx rate, Type expected)
        {
            // The factory is static and needs no device. TYPE_A at 106 maps to the low-rate class
            // and MIFARE at 424 to the high-rate type A class.
            Assert.IsType(expected, AdvancedMeasurementFactory.GetAnalogueMeasurementResult(measurement, card, rate));
        }

        /// <summary>Type A waveform: timings and voltages as sent, overshoot and ringing from µ units.</summary>
        [Fact]
        public void J46_WaveformScaling()
        {
            var result = (PcdWaveformTypeALowDataRate)AdvancedMeasurementFactory.GetAnalogueMeasurementResult(EAdvancedAnalogMeasurement.PcdWaveform, EClCardType.TYPE_A, EClDataRateRx.RC_DATA_RATE_106);

            // The list has 16 values. The first eight are copied unchanged into T1–T4 and V1–V4,
            // while the 120000 at index 11 and the 40000 at index 13 are in millionths.
            result.SetResult(new[] { 2500, 100, 300, 400, 1000, 50, 900, 1100, 0, 0, 0, 120000, 0, 40000, 0, 0 }.ToList());

            Assert.Equal(new double[] { 2500, 100, 300, 400, 1000, 50, 900, 1100 }, new double[] { result.T1, result.T2, result.T3, result.T4, result.V1, result.V2, result.V3, result.V4 });
            // 120000 / 1e6 = 0.12, compared to 9 decimal places; ringing works the same way, 40000
            // / 1e6 = 0.04.
            Assert.Equal(0.12, result.Overshoot, 9);
            Assert.Equal(0.04, result.Ringing, 9);
            // A three-value list is refused; the test does not pin down the exception type.
            Assert.ThrowsAny<Exception>(() => result.SetResult(new[] { 1, 2, 3 }.ToList()));
        }

        /// <summary>Behind a licence the stand-in never grants: CL analog (ACL1), advanced measurement (TCL3).</summary>
        [Fact]
        public void J46_LicencesRefused()
        {
            using (var standIn = new StandIn())
            {
                // This is set before Coupler connects, so the board sees ACL1 in slot 2 alongside
                // TCL3 in slot 1.
                standIn.Device.Slots[2] = (int)EMPCoupler.ACL1;
                ICoupler tcl3 = Coupler(standIn, EMPCoupler.TCL3);
                IMB mb = tcl3.DaughterBoard.MotherBoard;

                // The refused CL analog licence appears as a null interface rather than an
                // exception.
                Assert.Null(mb.GetCoupler(EMPCoupler.ACL1).GetScopeInterface(EScopeInterface.BurstClMeasure));
                // The features are read only after OpenResource and PrepareCoupler; by then the
                // transcript holds an EECL line that starts with 2.
                tcl3.OpenResource();
                tcl3.PrepareCoupler();
                var tcl3Features = ((DALDETIA.Coupler.CouplerType.CouplerContactless)tcl3).MeasurementFeatureSupported;
                Assert.False(tcl3Features.AdvancedAnalogMeasurementAvailable);
                Assert.Contains(standIn.Device.Transcript, l => l.StartsWith("EECL 2 "));
            }
        }

        #endregion

        #region J47 spy

        /// <summary>
        /// Capture to file: the device connects back to the address sent with LGBD and pushes its
        /// records, written to the file as received; with SpyChars the ISO event comes back as
        /// characters through the spy's callback.
        /// </summary>
        [Fact]
        public void J47_SpyCaptureToFile()
        {
            using (var standIn = new StandIn())
            {
                var spy = Scope<ISpy>(standIn, EMPCoupler.TC3, EScopeInterface.Spy);
                // The catcher is attached before StartSpy so the first callback cannot be missed.
                var received = new EventArgsCatcher((CSpy)spy);
                // The Guid keeps each run's file unique; the finally block deletes it even when an
                // assertion fails.
                string file = Path.Combine(Path.GetTempPath(), "i12-spy-" + Guid.NewGuid().ToString("N") + ".mplog");
                try
                {
                    // With SpyChars on, an ISO event is also reported as a CCharEvent through the
                    // callback, besides being written to the file.
                    spy.SpyConfig.SpyChars = true;
                    spy.StartSpy(file, spy.SpyConfig);

                    // StopSpy waits up to 5000 ms and returns true once the capture has ended,
                    // after which the file holds exactly the bytes the device pushed.
                    Assert.True(spy.StopSpy(5000));
                    Assert.Equal(standIn.Device.SpyCapture, File.ReadAllBytes(file));
                    // The first callback must carry a char event array holding exactly one event.
                    CCharEvent spied = ((CCharEventArrayEventArgs)received.Wait()).Events.Single();
                    Assert.Equal(ESpyDataType.IsoEvent, spied.Type);
                    Assert.Equal(new byte[] { 0x3B, 0x8F, 0x80, 0x01 }, spied.Data);
                    string lgbd = standIn.Device.Transcript.Single(l => l.StartsWith("LGBD "));
                    Assert.Matches(@"^LGBD 1 00000001 \d+:127\.0\.0\.1$", lgbd);
                    Assert.Contains("LGED 1", standIn.Device.Transcript);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// A log file that cannot be written: the download error goes to the message box (the
        /// trace here) and to the spy's callback as false.
        /// </summary>
        [Fact]
        public void J47_SpyFileErrorReportedThroughCallback()
        {
            using (var standIn = new StandIn())
            {
                var spy = Scope<ISpy>(standIn, EMPCoupler.TC3, EScopeInterface.Spy);
                var received = new EventArgsCatcher((CSpy)spy);
                spy.SpyConfig.SpyChars = true;

                // The temp directory path cannot be opened as a file, so the download fails and
                // the first callback carries false.
                spy.StartSpy(Path.GetTempPath(), spy.SpyConfig);

                Assert.False(((CBoolEventArgs)received.Wait()).Value);
                // The spy is still stopped so the background download ends before StandIn is
                // disposed.
                spy.StopSpy(2000);
            }
        }

        /// <summary>A contactless spy mask saved as XML comes back with each event's name and bit.</summary>
        [Fact]
        public void J47_ContactlessSpyMaskKeepsItsEventNames()
        {
            var mask = new DALDETIA.Scope.Spy.CClProtocolSpiedMask();
            mask.AddEvent(DALDETIA.Scope.Spy.CClProtocolSpiedMask.PCD_A_106);
            // XmlSerializer is built for the runtime type of the mask, so the round trip must
            // preserve both MaskName and MaskValue.
            var serializer = new System.Xml.Serialization.XmlSerializer(mask.GetType());
            var xml = new StringWriter();

            serializer.Serialize(xml, mask);
            var loaded = (DALDETIA.Scope.Spy.CClProtocolSpiedMask)serializer.Deserialize(new StringReader(xml.ToString()));

            Assert.Equal("PCD A 106", Assert.Single(loaded.Mask).MaskName);
            // PCD_A_106 must come back with bit 0x10, the same value it was added with.
            Assert.Equal(0x10u, loaded.Mask[0].MaskValue);
        }

        /// <summary>
        /// The helper-program path (StartSpy with a reset event) needs a spy helper program and a
        /// non-loopback address; neither is here, so it throws before LGBD.
        /// </summary>
        [Fact]
        public void J47_SpyHelperProgramMissing()
        {
            using (var standIn = new StandIn())
            {
                var spy = Scope<ISpy>(standIn, EMPCoupler.TC3, EScopeInterface.Spy);

                // This overload with a reset event takes the helper-program path; the test does
                // not fix the exception type.
                Assert.ThrowsAny<Exception>(() => spy.StartSpy(spy.SpyConfig, new ManualResetEvent(false)));
                // The failure happens before any spy command reaches the device.
                Assert.DoesNotContain(standIn.Device.Transcript, l => l.StartsWith("LGBD"));
            }
        }

        /// <summary>Keeps the first event arguments the spy's callback gives.</summary>
        private sealed class EventArgsCatcher
        {
            /// <summary>
            /// Set once the first arguments are stored, and waited on by Wait.
            /// </summary>
            private readonly ManualResetEventSlim m_done = new ManualResetEventSlim();
            private EventArgs m_args;

            public EventArgsCatcher(CSpy spy)
            {
                spy.Callback += (sender, e) =>
                {
                    // Later callbacks are ignored, so Wait always returns the first arguments
                    // received.
                    if (m_args == null)
                    {
                        m_args = e;
                        m_done.Set();
                    }
                };
            }

            public EventArgs Wait()
            {
                // The 5 s bound makes a callback that never comes fail the test instead of hanging
                // it.
                Assert.True(m_done.Wait(5000));
                return m_args;
            }
        }

        /// <summary>
        /// Streaming into the caller's stream (TCL3 with streaming on): the records go through
        /// SpyDataFactory; twice in a row, each stream gets the whole capture.
        /// </summary>
        [Fact]
        public void J47_SpyStreaming()
        {
            using (var standIn = new StandIn())
            {
                ICoupler tcl3 = Coupler(standIn, EMPCoupler.TCL3);
                var spy = (ISpy)tcl3.GetScopeInterface(EScopeInterface.Spy);
                // The flag is set after the spy is fetched but before StartSpy, which is where the
                // streaming path gets chosen.
                tcl3.StreamingSpyAvailable = true;

                for (int run = 0; run < 2; run++)
                {
                    // A fresh stream each run shows that the second capture also delivers every
                    // byte from the start.
                    var stream = new MemoryStream();
                    spy.StartSpy(stream, spy.SpyConfig);
                    var watch = Stopwatch.StartNew();
                    // A MemoryStream reports CanWrite false once closed, and the spy closing it is
                    // the end-of-capture signal; the 5 s cap stops the loop from spinning forever.
                    while (stream.CanWrite && watch.ElapsedMilliseconds < 5000)
                    {
                        Thread.Sleep(10);
                    }

                    // A stream download is ended with StopDownloadTo. ToArray still works on a
                    // closed MemoryStream.
                    Assert.True(spy.StopDownloadTo(2000));
                    Assert.Equal(standIn.Device.SpyCapture, stream.ToArray());
                }
                // A null stream is refused with InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => spy.StartSpy((Stream)null, spy.SpyConfig));
                // The stream reader is the application's INetIoManager, handed in through ISpy.IoManager.
                Assert.Throws<NullReferenceException>(() => tcl3.GetSpyStream());
            }
        }

        /// <summary>
        /// A stream capture on a coupler without streaming (TCL2) stops true with the whole capture
        /// in the stream; "all events" selects every protocol and VHBR event (SPPR).
        /// </summary>
        [Fact]
        public void J47_SpyStreamWithoutStreamingAndAllEvents()
        {
            using (var standIn = new StandIn())
            {
                var spy = Scope<CSpy>(standIn, EMPCoupler.TCL2, EScopeInterface.Spy);
                var stream = new MemoryStream();
                // Both selections end up as the two hex masks of the SPPR line checked below.
                spy.SelectAllClProtocolEvents();
                spy.SelectAllClVhbrEvents();

                spy.StartSpy(stream, spy.SpyConfig);
                // SpinUntil waits for the spy to close the stream, capped at 5 s, just as the
                // polling loop does in J47_SpyStreaming.
                SpinWait.SpinUntil(() => !stream.CanWrite, 5000);

                // StopSpy, not StopDownloadTo, ends this stream capture, and it still returns
                // true.
                Assert.True(spy.StopSpy(5000));
                Assert.Equal(standIn.Device.SpyCapture, stream.ToArray());
                Assert.Contains("SPPR 1 0FFFFFFF 0000FFFF", standIn.Device.Transcript);
            }
        }

        /// <summary>The portable spy board starts and stops its spy over USB through its device library.</summary>
        [Fact]
        public void J47_PortableBoardSpyStartAndStop()
        {
            using (var standIn = new StandIn())
            {
                // The variable points the USB connection at the StandIn port; the finally block
                // clears it so later tests in the process are not redirected.
                Environment.SetEnvironmentVariable("MPMODEL_USB_LOOPBACK_PORT", standIn.Device.Port.ToString());
                try
                {
                    IMB mb = CManager.GetMBSpy(new CUsbConnection("M07.15.37.0001"), false);
                    var spy = (ISpy)mb.GetCoupler(EMPCoupler.MotherBoardMp007).GetScopeInterface(EScopeInterface.Spy);

                    // Parameterless StartSpy and StopSpy on the portable board send LGBD and LGED
                    // addressed with 0 and a USB target instead of a host address.
                    spy.StartSpy();

                    Assert.True(spy.StopSpy());
                    // Only the last two transcript lines are compared, so commands sent while
                    // connecting do not matter.
                    Assert.Equal(new[] { "LGBD 0 00000001 USB:102", "LGED 0" }, standIn.Device.Transcript.Skip(standIn.Device.Transcript.Length - 2));
                    // Disconnect happens inside try, so the environment variable is cleared only
                    // after the board is released.
                    CManager.Disconnect(mb);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MPMODEL_USB_LOOPBACK_PORT", null);
                }
            }
        }

        [Fact]
        public void J47_SpyLicenceRefusedOnPt1()
        {
            using (var standIn = new StandIn())
            {
                // The PT1NFC spy sits behind a licence StandIn refuses, so the interface is null.
                Assert.Null(Scope<ISpy>(standIn, EMPCoupler.PT1NFC, EScopeInterface.Spy));
            }
        }

        #endregion

        #region Spy records

        /// <summary>Reads the records from bytes, as the device back channel gives them.</summary>
        private sealed class BytesDownloader : ISpyDownloader
        {
            /// <summary>
            /// Serves the bytes in order and never rewinds.
            /// </summary>
            private readonly MemoryStream m_data;

            public BytesDownloader(byte[] data)
            {
                m_data = new MemoryStream(data);
            }

            /// <summary>
            /// The socket members do nothing because the data already sits in memory;
            /// CreateSpySocket returns null.
            /// </summary>
            public string CreateSpySocket(object threadDataClient) { return null; }
            public void InitReceptionSocket(object threadDataClient) { }
            public void FreeSpySocket() { }
            public void FreeReceptionSocket() { }
            /// <summary>
            /// Both GetNextInt32 overloads read 4 bytes in machine byte order, the same order
            /// Record uses, so values round-trip; the worker, cancellation and error arguments are
            /// ignored.
            /// </summary>
            public int GetNextInt32(ref bool error, BackgroundWorker worker) { return BitConverter.ToInt32(Read(4), 0); }
            public byte[] GetData(bool cancellationPending, int count, BackgroundWorker worker, ref bool error) { return Read(count); }
            public int GetNextInt32(CancellationToken cancellationToken, bool endJob) { return BitConverter.ToInt32(Read(4), 0); }
            public byte[] GetData(CancellationToken cancellationToken, int count, bool endJob) { return Read(count); }

            private byte[] Read(int count)
            {
                var data = new byte[count];
                // MemoryStream.Read returns fewer bytes only at the end of the data. Throwing here
                // is how a stream without an end record surfaces in
                // SpyStreamWithoutEndRecordIsClosedWithOne.
                if (m_data.Read(data, 0, count) < count)
                {
                    throw new EndOfStreamException();
                }
                return data;
            }
        }

        /// <summary>
        /// Frames one record as a 4-byte type, a 4-byte payload length and then the payload;
        /// Record(1) with no payload is 8 bytes. In these tests type 2 is the header and type 1 the
        /// end record.
        /// </summary>
        private static byte[] Record(int type, params byte[] payload)
        {
            return BitConverter.GetBytes(type).Concat(BitConverter.GetBytes(payload.Length)).Concat(payload).ToArray();
        }

        /// <summary>
        /// Each record is written as received; reading goes on until the end record, which is
        /// written too; ISO and UART events are reported as characters when asked, user events not.
        /// </summary>
        [Theory]
        [InlineData(3, true)]
        [InlineData(4, true)]
        [InlineData(6, true)]
        [InlineData(5, false)]
        [InlineData(9, false)]
        public void SpyRecordsWrittenAsReceived(int eventType, bool reportedAsChars)
        {
            // A header with flag byte 0x03, one event with two payload bytes, and an end record.
            byte[] data = Record(2, 0x03).Concat(Record(eventType, 0x41, 0x42)).Concat(Record(1)).ToArray();
            // SpyChars on lets events that can be reported as characters set LastEventSpied.
            var callback = new SpyCallbackFunction { SpyChars = true };
            var output = new MemoryStream();
            var writer = new BinaryWriter(output);
            // Initialize binds the static factory to this callback and downloader; every
            // ProcessSpyRecord call below depends on it.
            SpyDataFactory.Initialize(callback, new BytesDownloader(data), "i12-pipe", CancellationToken.None);
            try
            {
                // The first call handles the header and the second the event; true means reading
                // goes on.
                Assert.True(SpyDataFactory.ProcessSpyRecord(writer, callback));
                Assert.True(SpyDataFactory.ProcessSpyRecord(writer, callback));
                Assert.Equal(reportedAsChars, callback.LastEventSpied != null);
                // The end record returns false after being written itself.
                Assert.False(SpyDataFactory.ProcessSpyRecord(writer, callback));
                // After a normal end, EnsureFinalize adds nothing, so the output equals the input
                // byte for byte.
                SpyDataFactory.EnsureFinalize(writer, callback, 0);

                Assert.Equal(data, output.ToArray());
            }
            finally
            {
                // Clean runs in finally so the static state from Initialize does not reach the
                // next test when an assertion fails.
                SpyDataFactory.Clean();
            }
        }

        [Fact]
        public void SpyStreamWithoutEndRecordIsClosedWithOne()
        {
            // A header with an empty payload and a type 7 event, but no end record.
            byte[] data = Record(2).Concat(Record(7, 1, 2, 3)).ToArray();
            var callback = new SpyCallbackFunction();
            var output = new MemoryStream();
            var writer = new BinaryWriter(output);
            SpyDataFactory.Initialize(callback, new BytesDownloader(data), "i12-pipe", CancellationToken.None);
            try
            {
                Assert.True(SpyDataFactory.ProcessSpyRecord(writer, callback));
                Assert.True(SpyDataFactory.ProcessSpyRecord(writer, callback));
                // The third read runs out of data, and BytesDownloader throws
                // EndOfStreamException.
                Assert.ThrowsAny<Exception>(() => SpyDataFactory.ProcessSpyRecord(writer, callback));
                // Since no end record arrived, EnsureFinalize writes one: Record(1), an 8-byte
                // type 1 with length 0.
                SpyDataFactory.EnsureFinalize(writer, callback, 0);

                Assert.Equal(data.Concat(Record(1)).ToArray(), output.ToArray());
            }
            finally
            {
                SpyDataFactory.Clean();
            }
        }

        /// <summary>Header flags: bit 0 byte-swapped events, bit 1 64-bit events; no payload, neither.</summary>
        [Theory]
        [InlineData(new byte[0], false, false)]
        [InlineData(new byte[] { 0x01 }, true, false)]
        [InlineData(new byte[] { 0x02 }, false, true)]
        [InlineData(new byte[] { 0x03, 0xFF }, true, true)]
        public void SpyHeaderFlags(byte[] payload, bool swapped, bool format64)
        {
            var header = new HeaderRecord();
            // Flags come from the first payload byte: 0x03 sets both bits and the trailing 0xFF is
            // ignored, while an empty payload sets neither.
            header.Init(new SpyData(2, payload.Length, payload), null);

            Assert.Equal(swapped, header.Swapped);
            Assert.Equal(format64, header.Is64BitsFileFormat());
        }

        #endregion
    }
}
