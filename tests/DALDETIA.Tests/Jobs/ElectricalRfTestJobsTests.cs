/*
 * Drives each electrical and RF test interface of the coupler layer against a StandIn device and
 * checks both the decoded results and the exact command lines the device received. The Test helper
 * writes the coupler's resource id into slot 3 (CC2 keeps its default slot 2), connects, and casts
 * the interface fetched for an ETestInterface value. After then cuts the device transcript at the
 * first command of interest, so lines sent while connecting are ignored. Canned answers come from
 * Device.Replies, which several tests overwrite before fetching the interface to drive refusal and
 * malformed-reply paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Test.Impedance;
using DALDETIA.Test.Leakage;
using DALDETIA.Test.OpenShort;
using DALDETIA.Test.ResonanceFrequency;
using DALDETIA.Test.RfFieldMeasurement;
using DALDETIA.Test.Shmoo;
using DALDETIA.Test.ViewMeter;
using DALDETIA.Tools;
using MPModel.Enums;
using MPModel.Exceptions;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// J48-J58: electrical and RF tests reached with ICoupler.GetTestInterface, on the stand-in.
    /// Contact couplers: CC2 (default slot 2), CC1 and CTC3; contactless: CCL3, CTCL2, CTCL3, CMT1
    /// put in slot 3.
    /// </summary>
    public class ElectricalRfTestJobsTests
    {
        /// <summary>
        /// Each id is used twice: as the slot content held by the StandIn device and, cast to
        /// EMPCoupler, as the key GetCoupler looks up; J51 shows CC2's id, 207, echoed back in the
        /// RMOP command.
        /// </summary>
        private const int CC1 = 0xC9, CC2 = 207, CTC3 = 0x83, CCL3 = 0x6B, CTCL2 = 0x7A, CTCL3 = 0xF6, CMT1 = 0xD2;

        /// <summary>Connects, gets the coupler of that resource id (slot 3 unless it is CC2) and its test interface.</summary>
        private static T Test<T>(StandIn standIn, int resourceId, ETestInterface test) where T : class
        {
            // The slot is written before Connect is called; CC2 stays in its default slot 2, which
            // is why its commands carry 2 as the slot field and every other coupler's commands
            // carry 3.
            if (resourceId != CC2)
            {
                standIn.Device.Slots[3] = resourceId;
            }
            // The cast throws InvalidCastException when the returned object does not implement T,
            // so a wrong ETestInterface mapping fails the test at this line rather than later.
            return (T)standIn.Connect().GetCoupler((EMPCoupler)resourceId).GetTestInterface(test);
        }

        private static string[] After(StandIn standIn, string word)
        {
            // Returns the transcript from the first line starting with word through to the end, or
            // an empty array when no line matches; tests compare the whole tail, so any extra
            // command after it breaks the assertion.
            return standIn.Device.Transcript.SkipWhile(line => !line.StartsWith(word)).ToArray();
        }

        #region One test a job

        [Fact]
        public void J48_ParametricTestForcesTheDefaultPinAndReturnsTheMeasures()
        {
            using (var standIn = new StandIn())
            {
                var test = Test<IParametricTest>(standIn, CC2, ETestInterface.ParametricTest);

                // The canned reply gives 150, 300 and 450 for the forced 100, 200 and 300; the
                // tolerance theory below checks its bounds against these same values.
                var result = test.DoParametricTest(new CParametricTestConfig { XArray = new[] { 100, 200, 300 } });

                Assert.Equal(new[] { 150, 300, 450 }, result.MeasuredValues);
                Assert.True(result.IsSuccessful);
                // CLK (C3) is mask 4; TestBreakdown (V=f(I)) forward is definition 0.
                Assert.Equal("TPFO 2 4 0 3 100 200 300", standIn.Device.Transcript.Last());
            }
        }

        [Fact]
        public void J49_OpenShortTestReadsOneStateAndMeasureAPin()
        {
            using (var standIn = new StandIn())
            {
                var test = Test<IOpenShortTest>(standIn, CC2, ETestInterface.OpenShortTest);

                // The default config holds eight pins, one per result below; the three numbers
                // pass unchanged to the end of the TSO4 line.
                var results = test.DoOpenShortTest(new COpenShortTestConfig().m_listPinConfig, 10, 20, 30);

                // Measures decide the states: 4000 at index 2 comes back open, 50 at index 5
                // short, and the six at 600 ok.
                Assert.Equal(new[] { 600, 600, 4000, 600, 600, 50, 600, 600 }, results.Select(r => r.measure));
                Assert.Equal(EOpenShortPinState.open, results[2].state);
                Assert.Equal(EOpenShortPinState.SHORT, results[5].state);
                Assert.Equal(6, results.Count(r => r.state == EOpenShortPinState.ok));
                Assert.Equal(EPin.PIN_IO, results[6].pin);
                // Each threshold field is one four-digit hex word repeated eight times, once per
                // pin; TSO4 also carries the FF pin mask and is sent right after CPCP.
                string vdh = string.Concat(Enumerable.Repeat("05DC", 8)), vdl = string.Concat(Enumerable.Repeat("012C", 8));
                Assert.Equal(new[] { "CPCP 2 32 4 1", "TSO4 2 FF " + vdh + " " + vdl + " 10 20 30" }, After(standIn, "CPCP"));
            }
        }

        [Fact]
        public void J50_LeakageOffsetCompensationSendsThePinMask()
        {
            using (var standIn = new StandIn())
            {
                var test = Test<ILeakageMeasurementTest>(standIn, CC1, ETestInterface.LeakageMesurementTest);

                // The two pins go out as one mask value in a single CTOC command, and
                // ClearOffsetCompensation then sends CVCO with only the slot.
                test.DoOffsetCompensation(new[] { EPin.Rst, EPin.Io });
                test.ClearOffsetCompensation();

                // The supply contact is not offered for the leakage test.
                Assert.False(test.IsAvailableLeakageTestEPin(EPin.Vcc));
                Assert.Equal(new[] { "CTOC 3 42", "CVCO 3" }, After(standIn, "CTOC"));
            }
        }

        [Fact]
        public void J51_ShmooIsReachedThroughTheTestInterfaceTable()
        {
            using (var standIn = new StandIn())
            {
                // Only the interface is fetched here, yet it already sends RMOP with CC2's id and
                // slot followed by RSTH, so getting the Shmoo interface talks to the device.
                Assert.IsType<CShmooTest>(Test<IShmooTest>(standIn, CC2, ETestInterface.Shmoo));
                Assert.Equal(new[] { "RMOP 207 2 0", "RSTH 2" }, After(standIn, "RMOP"));
            }
        }

        [Fact]
        public void J52_ImpedanceMeasureGivesTheComplexImpedance()
        {
            using (var standIn = new StandIn())
            {
                var test = Test<IImpedanceMeasurementTest>(standIn, CCL3, ETestInterface.ImpedanceMesurementTest);

                // GetInstanceFromDictionary turns the raw reply values into a typed result; the
                // theory below shows the real and imaginary parts arrive in tenths of an ohm.
                var result = ImpedanceTestResult.GetInstanceFromDictionary(test.DoImpedanceMeasureTest(100, EClImpedanceMeasurementMode.Advanced));

                Assert.Equal(new ComplexNumber<decimal>(12.5m, -3.8m), result.ComplexValue);
                Assert.Equal(12.5m, result.ResistorOhms);
                Assert.Equal(3089m, result.CapacitancePicoF);
                Assert.Equal(1306, result.VoltageMilliV);
                Assert.Equal(100, result.CurrentIntensityMilliA);
                // The field is set to the 100 passed in, which also comes back as
                // CurrentIntensityMilliA, before the CLGI read, and set back to 0 after it.
                Assert.Equal(new[] { "CLFS 3 1 100", "CLGI 3 3 0", "CLFS 3 1 0" }, After(standIn, "CLFS"));
            }
        }

        [Fact]
        public void J53_ResonanceSweepReturnsMinimumAndMaximumFrequency()
        {
            using (var standIn = new StandIn())
            {
                var test = Test<IResonanceFrequencyTest>(standIn, CCL3, ETestInterface.ResonanceFrequency);

                // Amplitude is kept on the test object and carried into both REFS commands as the
                // 5 after the first flag.
                test.Amplitude = 5;
                test.DoResonanceFrequencySetUp(11000, 24000, false);

                Assert.Equal(new[] { 13560000, 14100000 }, test.DoResonanceFrequencyTest(11000, 24000));
                // Setup and sweep share the REFS command; only the field after the slot differs, 1
                // for the setup and 0 for the sweep, and the returned array is the reply's minimum
                // then maximum.
                Assert.Equal(new[] { "REFS 3 1 5 50 0 11000 24000", "REFS 3 0 5 50 0 11000 24000" }, After(standIn, "REFS"));
            }
        }

        [Fact]
        public void J54_S11ResultsJoinTheThreeCurvesPointByPoint()
        {
            using (var standIn = new StandIn())
            {
                var test = Test<IS11Test>(standIn, CTCL3, ETestInterface.S11);

                // Start 13000000, stop 13010000 and step 5000 give three points, 13000000,
                // 13005000 and 13010000, which is how many entries each curve holds.
                test.S11StartMeasurement(13000000, 13010000, 5000, 0);
                // Results are built by reading the three curves with S1GM 0, 1 and 2 and joining
                // entry i of each into one result.
                var results = test.GetCompleteS11Results();

                Assert.Equal(new[] { 13000000, 13005000, 13010000 }, results.Select(r => r.Frequency));
                Assert.Equal(new[] { -25.37, -46.02, -28.42 }, results.Select(r => r.DbValue));
                Assert.Equal(new Complex(48.1, 3.2), results[2].Impedance);
                Assert.Equal(new[] { "S1SM 3 13000000 13010000 5000 0 0", "S1GM 3 0", "S1GM 3 1", "S1GM 3 2" }, After(standIn, "S1SM"));
            }
        }

        [Fact]
        public void J55_LoadModulationAmplitudeMeasure()
        {
            using (var standIn = new StandIn())
            {
                var test = Test<ILoadModulationAmplitudeTest>(standIn, CCL3, ETestInterface.LoadModulationAmplitude);

                // LM01 carries the flag as 1, then the 50 and a trailing 0; start, stop and get
                // then send LM02, LM03 and LM04 with just the slot.
                test.LMACableCompensation(true, 50);
                test.LMAStartMeasure();
                test.LMAStopMeasure();
                // The LM04 reply fills Average, Maximum, Minimum and MaximumAmplitude;
                // LoadModulationAmplitudeNeedsFiveValues shows that four values are refused.
                var result = test.LMAGetMeasure();

                Assert.Equal(new[] { 120, 150, 90, 200 }, new[] { result.Average, result.Maximum, result.Minimum, result.MaximumAmplitude });
                Assert.Equal(new[] { "LM01 3 1 50 0", "LM02 3", "LM03 3", "LM04 3" }, After(standIn, "LM01"));
            }
        }

        [Fact]
        public void J56_RfFieldStrengthCarrierFrequencyAndVov()
        {
            using (var standIn = new StandIn())
            {
                // CTCL2 hides this test only when the VHBR licence is present; the stand-in grants none.
                var test = Test<IRfFieldMeasurement>(standIn, CTCL2, ETestInterface.RfFieldMeasurementTest);

                // CalCoil1 goes out as 1 in CLGF; the 1 Hz resolution becomes 4 in RFFR with the
                // 1000 unchanged, and GVOV appends a 0 after the 100.
                Assert.Equal(1500, test.GetRfFieldMeasurement(ECalibrationCoil.CalCoil1));
                Assert.Equal(13560000u, test.GetRfFrequency(ERfFrequencyResolution.RESOLUTION_1HZ, 1000));
                Assert.Equal(850u, test.GetVovMeasurement(100));
                Assert.Equal(new[] { "CLGF 3 1", "RFFR 3 4 1000", "GVOV 3 100 0" }, After(standIn, "CLGF"));
            }
        }

        /// <summary>No coupler builds the view meter: a caller builds it on the board's communicator.</summary>
        [Fact]
        public void J57_ViewMeterBuiltByTheCallerMeasuresAndReadsTheValues()
        {
            using (var standIn = new StandIn())
            {
                IMB mb = standIn.Connect();
                // The connected board's communicator is wrapped in a CComTest built with 1, and
                // that 1 reappears as the first field of every CH, FT and related command below.
                var viewMeter = new CViewMeterTest(new CComTest(mb.Communicator, 1), 40);

                viewMeter.SetSpyMode();
                // FTST 1 1 4 ends with the 1 and the 4 passed here.
                viewMeter.InitializeViewMeterTest(1, 4);

                // The count 3 is sent as FTGM 1 3 and three values come back.
                Assert.Equal(new[] { 120, 0, 95 }, viewMeter.DoViewMeterTest(3));
                // Each Retrieve call reads with one MHGD command and returns its reply as an
                // eight-digit hex string.
                Assert.Equal("00230045", viewMeter.RetrievePiccPcdValues());
                Assert.Equal("00000004", viewMeter.RetrieveGainValue());
                Assert.Equal(new[] { "CHCL 1", "CHOP 1 1", "FTST 1 1 4", "FTGM 1 3", "MHGD F0050130", "MHGD F00500D0" }, After(standIn, "CHCL"));
            }
        }

        [Fact]
        public void J58_CapacitanceMeasure()
        {
            using (var standIn = new StandIn())
            {
                var test = Test<ICapacitanceMeasurementTest>(standIn, CTC3, ETestInterface.CapacitanceMesurementTest);

                // CAME is sent with a trailing 0, and the reply is read as a single integer.
                Assert.Equal(470, test.DoCapacitanceMeasurementTest());
                Assert.Equal("CAME 3 0", standIn.Device.Transcript.Last());
            }
        }

        #endregion

        #region Rules and error paths

        /// <summary>The configured contact becomes the pin mask of TPFO; a value that is no contact is refused before sending.</summary>
        [Theory]
        [InlineData(EPin.C1, "1")]
        [InlineData(EPin.Io, "64")]
        [InlineData(EPin.C8, "128")]
        [InlineData(EPin.PinTrigg0, null)]
        public void ParametricPinBecomesThePinMask(EPin pin, string mask)
        {
            using (var standIn = new StandIn())
            {
                var test = Test<IParametricTest>(standIn, CC2, ETestInterface.ParametricTest);
                // In TPFO the field after the mask becomes 3 for this mode and direction, where
                // J48's default gives 0, followed by the point count 1 and the single value 10.
                var config = new CParametricTestConfig(pin, new[] { 10 }, EParametricTestMode.ForceVoltage_MeasureCurrent)
                {
                    Direction = EParametricTestDirection.LastToFirstPoint
                };

                // PinTrigg0 is not a card contact and has no mask bit, so the call throws BadEPin
                // and no TPFO line is ever sent.
                if (mask == null)
                {
                    Assert.Equal((int)EErrorCode.BadEPin, Assert.Throws<CMPException>(() => test.DoParametricTest(config)).ErrorCode);
                    Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("TPFO"));
                }
                else
                {
                    // C1 gives 1 and C8 gives 128, so each contact owns one bit of the mask sent
                    // right after the slot.
                    test.DoParametricTest(config);
                    Assert.Equal("TPFO 2 " + mask + " 3 1 10", standIn.Device.Transcript.Last());
                }
            }
        }

        /// <summary>Bounds are inclusive; tolerance arrays that don't match the forced values are refused.</summary>
        [Theory]
        [InlineData(new[] { 150, 300, 450 }, new[] { 150, 300, 450 }, new int[0])]
        [InlineData(new[] { 100, 301, 0 }, new[] { 200, 400, 449 }, new[] { 1, 2 })]
        [InlineData(new[] { 0, 0 }, new[] { 500, 500 }, null)]
        public void ParametricToleranceChecking(int[] minimum, int[] maximum, int[] failed)
        {
            using (var standIn = new StandIn())
            {
                var test = Test<IParametricTest>(standIn, CC2, ETestInterface.ParametricTest);
                var config = new CParametricTestConfig
                {
                    XArray = new[] { 100, 200, 300 },
                    MiniTolerance = minimum,
                    MaxiTolerance = maximum,
                    ToleranceCheckingEnabled = true
                };

                // Two-entry tolerance arrays against three forced values are refused with
                // MODEL_ERROR_EMPTY_STRING before any result is built.
                if (failed == null)
                {
                    Assert.Equal((int)EErrorCode.MODEL_ERROR_EMPTY_STRING, Assert.Throws<CMPException>(() => test.DoParametricTest(config)).ErrorCode);
                    return;
                }
                var result = test.DoParametricTest(config);
                // Bounds are checked against the measured 150, 300, 450: in the second row index 0
                // lies within 100-200, index 1 fails as 300 is below 301 and index 2 as 450 is
                // above 449; equal bounds in the first row pass.
                Assert.Equal(failed, result.FailedIndices);
                Assert.Equal(failed.Length == 0, result.IsSuccessful);
            }
        }

        [Fact]
        public void OpenShortWithFixedThresholdsReadsTheStatesFirstAndNoMeasures()
        {
            using (var standIn = new StandIn())
            {
                // The canned state reply is what decides the pin states; with fixed current and
                // thresholds no measure is taken, so every measure stays 0.
                standIn.Device.Replies["TSCO"] = "DE00000000000000";
                var test = Test<IOpenShortTest>(standIn, CC2, ETestInterface.OpenShortTest);
                var pins = new COpenShortTestConfig().m_listPinConfig;
                // Untesting the second pin clears its bit: J49's FF mask becomes FD in TSCO, and
                // that pin's result keeps IsTested false.
                pins[1].IsTested = false;

                var results = test.DoOpenShortTestFixedCurrentAndThresholds(pins);

                Assert.Equal(EOpenShortPinState.open, results[0].state);
                Assert.False(results[1].IsTested);
                Assert.All(results, r => Assert.Equal(0, r.measure));
                Assert.Equal("TSCO 2 FD", standIn.Device.Transcript.Last());
            }
        }

        /// <summary>Tenths of ohm to ohms; a non-negative reactance is an inductance (ohms / 85.2).</summary>
        [Theory]
        [InlineData(125, -38, "12.5", "-3.8", null)]
        [InlineData(852, 1704, "85.2", "170.4", "2.0")]
        [InlineData(0, 0, "0", "0", "0")]
        public void ImpedanceResultConvertsTenthsAndInductance(int real, int imaginary, string ohms, string reactance, string inductance)
        {
            var values = new Dictionary<string, int>
            {
                { CImpedanceMeasurementTest.RealPartResultKey, real },
                { CImpedanceMeasurementTest.ImaginaryPartResultKey, imaginary }
            };

            // Tenths are divided by ten: 852 and 1704 become 85.2 and 170.4 ohms; the reactance is
            // non-negative, so Inductance is 170.4 / 85.2 = 2.0, and zero reactance also counts as
            // inductance, giving 0, while -3.8 leaves it null.
            var result = ImpedanceTestResult.GetInstanceFromDictionary(values);

            Assert.Equal(new ComplexNumber<decimal>(decimal.Parse(ohms), decimal.Parse(reactance)), result.ComplexValue);
            Assert.Equal(inductance != null, result.IsInductance);
            // Inductance is rounded to six places before comparing, because the division by 85.2
            // can leave a long decimal.
            Assert.Equal(inductance == null ? (decimal?)null : decimal.Parse(inductance), result.Inductance.HasValue ? Math.Round(result.Inductance.Value, 6) : (decimal?)null);
            // The dictionary has no voltage key, so VoltageMilliV stays null rather than 0.
            Assert.Null(result.VoltageMilliV);
        }

        [Fact]
        public void ImpedanceReplyWithoutSixValuesGivesNoResultAndTheFieldGoesBackToZero()
        {
            using (var standIn = new StandIn())
            {
                // CLGI answers with only two values, fewer than the six a full reply holds, so the
                // measure returns an empty dictionary.
                standIn.Device.Replies["CLGI * 3 0"] = "125 -38";
                var test = Test<IImpedanceMeasurementTest>(standIn, CCL3, ETestInterface.ImpedanceMesurementTest);

                Assert.Empty(test.DoImpedanceMeasureTest(100, EClImpedanceMeasurementMode.Advanced));
                // An empty dictionary still gives a result, with a null ComplexValue, instead of
                // throwing.
                Assert.Null(ImpedanceTestResult.GetInstanceFromDictionary(new Dictionary<string, int>()).ComplexValue);
                // Even after the short reply the field is switched back to 0 as the last command.
                Assert.Equal("CLFS 3 1 0", standIn.Device.Transcript.Last());
            }
        }

        /// <summary>
        /// Each coupler's compensation method picks a branch: CCL3 and CTCL2 compensate in one step on
        /// the real cable, CTCL3 step by step on the internal reference, CMT1 has none.
        /// </summary>
        [Theory]
        [InlineData(CCL3, EClCableCompensationStep.ROpen, "CLIC 3 3 2 0 0 0")]
        [InlineData(CTCL2, EClCableCompensationStep.Storage, "CLIC 3 3 2 0 0 0")]
        [InlineData(CTCL3, EClCableCompensationStep.ROffsetShort, "CLIC 3 5 1 1 500 -3")]
        [InlineData(CTCL3, EClCableCompensationStep.Storage, "CLIC 3 6 1 0 0 0")]
        [InlineData(CTCL3, EClCableCompensationStep.Impedance50Ohms, null)]
        [InlineData(CMT1, EClCableCompensationStep.ROpen, null)]
        public void ImpedanceCableCompensationFollowsTheCouplersMethod(int resourceId, EClCableCompensationStep step, string command)
        {
            using (var standIn = new StandIn())
            {
                var test = Test<IImpedanceMeasurementTest>(standIn, resourceId, ETestInterface.ImpedanceMesurementTest);

                // Refused steps throw ArgumentException before any CLIC is sent: Impedance50Ohms
                // is not part of CTCL3's method and CMT1 has no compensation at all.
                if (command == null)
                {
                    Assert.Throws<ArgumentException>(() => test.DoCableCompensationProcedure(step));
                    Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("CLIC"));
                    return;
                }
                // CCL3 and CTCL2 send the same CLIC 3 3 2 line whatever the step, while CTCL3's
                // steps map to their own codes, 5 for ROffsetShort and 6 for Storage, and only the
                // offset-short step carries extra values.
                Assert.True(test.DoCableCompensationProcedure(step));
                Assert.Equal(command, standIn.Device.Transcript.Last());
            }
        }

        /// <summary>
        /// Resonance compensation uses CLIC with its own step codes, 15 for PhaseAdaptation on CCL3
        /// and 16 for SaveCompensationValue on CTCL3, while InitialState on CTCL2 is refused with
        /// ArgumentException.
        /// </summary>
        [Theory]
        [InlineData(CCL3, EClCableCompensationStep.PhaseAdaptation, "CLIC 3 15 1 1 500 -3")]
        [InlineData(CTCL3, EClCableCompensationStep.SaveCompensationValue, "CLIC 3 16 1 0 0 0")]
        [InlineData(CTCL2, EClCableCompensationStep.InitialState, null)]
        public void ResonanceCableCompensationFollowsTheCouplersMethod(int resourceId, EClCableCompensationStep step, string command)
        {
            using (var standIn = new StandIn())
            {
                var test = Test<IResonanceFrequencyTest>(standIn, resourceId, ETestInterface.ResonanceFrequency);

                if (command == null)
                {
                    Assert.Throws<ArgumentException>(() => test.DoResonanceFrequencyCableCompensation(step));
                    return;
                }
                Assert.True(test.DoResonanceFrequencyCableCompensation(step));
                Assert.Equal(command, standIn.Device.Transcript.Last());
            }
        }

        /// <summary>Without the Qi licence a CTCL3 offers only the 11-24 MHz sweep range.</summary>
        [Fact]
        public void ResonanceRangesOfferedWithoutTheQiLicence()
        {
            using (var standIn = new StandIn())
            {
                // The coupler is built without the Test helper, so slot 3 is filled by hand, and
                // OpenResource and PrepareCoupler are called before MeasurementFeatureSupported is
                // read.
                standIn.Device.Slots[3] = CTCL3;
                var coupler = (CouplerContactless)standIn.Connect().GetCoupler((EMPCoupler)CTCL3);
                coupler.OpenResource();
                coupler.PrepareCoupler();

                var range = Assert.Single(coupler.MeasurementFeatureSupported.ResonanceFrequencyParametersSupported);

                Assert.Equal("[11000 to 24000] kHz", range.RangeLabel);
                Assert.Equal(new double[] { 5, 10, 20, 50 }, range.AvailableStepkHzList);
                // Enumerable.Range(-16, 27) is the 27 whole values from -16 through 10 dBm.
                Assert.Equal(Enumerable.Range(-16, 27), range.AvailablePowerdBmList);
                Assert.True(range.IsSetupMandatory);
            }
        }

        /// <summary>A sweep reply needs a minimum and a maximum frequency (error 507); flag 1 corrects the first.</summary>
        [Theory]
        [InlineData("13560000 14100000", 1, new[] { 13892200, 14100000 })]
        [InlineData("13560000", 0, new int[0])]
        public void ResonanceSweepReplyChecksAndCorrection(string reply, int flag, int[] expected)
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["REFR"] = reply;
                standIn.Device.Replies["REFS"] = reply;
                var test = Test<IResonanceFrequencyTest>(standIn, CCL3, ETestInterface.ResonanceFrequency);

                // With flag 1 the first frequency, 13560000, is replaced by 13892200 and the
                // maximum is kept; a one-value reply makes this call return an empty array instead
                // of throwing.
                Assert.Equal(expected, test.DoResonanceFrequencyTest(11000, 24000, flag));
                if (expected.Length == 0)
                {
                    // The NoCatch variant lets the same short reply surface as a CMP300Exception
                    // carrying error 507.
                    Assert.Equal(507, Assert.Throws<CMP300Exception>(() => test.DoResonanceFrequencyTestNoCatch(11000, 24000, false)).ErrorCode);
                }
            }
        }

        [Theory]
        [InlineData("S1GM * 1", "3", EErrorCode.S11LMODataFileNotFound)]
        [InlineData("S1GM * 2", "3 -2.5 0.5", EErrorCode.CParameter)]
        public void S11RefusesMissingOrUnequalCurves(string row, string reply, EErrorCode error)
        {
            using (var standIn = new StandIn())
            {
                // In the first row curve 1 replies with no values after its leading field; in the
                // second, curve 2 gets two values while the other curves hold three, and the
                // mismatch is refused.
                standIn.Device.Replies[row] = reply;
                var test = Test<IS11Test>(standIn, CTCL3, ETestInterface.S11);

                Assert.Equal((int)error, Assert.Throws<CMPException>(() => test.GetCompleteS11Results()).ErrorCode);
            }
        }

        [Fact]
        public void LoadModulationAmplitudeNeedsFiveValues()
        {
            using (var standIn = new StandIn())
            {
                // Four values, one fewer than the five the parser needs, raise INTERNAL_ERROR
                // instead of a partial result.
                standIn.Device.Replies["LM04"] = "120 150 90 200";
                var test = Test<ILoadModulationAmplitudeTest>(standIn, CCL3, ETestInterface.LoadModulationAmplitude);

                Assert.Equal((int)EErrorCode.INTERNAL_ERROR, Assert.Throws<CMPException>(() => test.LMAGetMeasure()).ErrorCode);
            }
        }

        /// <summary>A reading the device leaves out, or one that is no number, counts as 0.</summary>
        [Fact]
        public void MissingOrUnreadableMeasuresCountAsZero()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["GVOV"] = "n/a";
                standIn.Device.Replies["CAME"] = "";
                // Two couplers sit in slots 3 and 4 of one board, so the Test helper, which only
                // fills slot 3, is not used.
                standIn.Device.Slots[3] = CCL3;
                standIn.Device.Slots[4] = CTC3;
                var mb = standIn.Connect();
                var rf = (IRfFieldMeasurement)mb.GetCoupler((EMPCoupler)CCL3).GetTestInterface(ETestInterface.RfFieldMeasurementTest);
                var capacitance = (ICapacitanceMeasurementTest)mb.GetCoupler((EMPCoupler)CTC3).GetTestInterface(ETestInterface.CapacitanceMesurementTest);

                // The non-numeric GVOV reply and the empty CAME reply both come back as 0 rather
                // than raising an exception.
                Assert.Equal(0u, rf.GetVovMeasurement(100));
                Assert.Equal(0, capacitance.DoCapacitanceMeasurementTest());
            }
        }

        #endregion
    }
}
