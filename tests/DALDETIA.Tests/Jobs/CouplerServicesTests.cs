/*
 * Exercises the coupler services on a TCL3 placed in slot 1 of a StandIn device, from LEDs and
 * trigger I/O to thermometer reads. Tcl3 connects and returns the coupler, and Misc fetches its
 * IRMisc interface. Tests then call a service and check the lines in Device.Transcript or the
 * values decoded from replies. Device.Replies is set before the call whose answer it changes. The
 * wave-shape normalisation tests use no device and check point counts computed by
 * SignalNormalization.
 */
using System;
using System.Linq;
using DALDETIA.Accessories;
using DALDETIA.Config;
using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Misc;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RMisc;
using DALDETIA.SignalGeneration;
using MPModel.Enums;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// Coupler services (J34-J39) on a TCL3 (0xF6) in slot 1, through CManager and the stand-in device.
    /// </summary>
    public class CouplerServicesTests
    {
        /// <summary>
        /// The slot is written before Connect, so the connection sees a TCL3 in slot 1.
        /// </summary>
        private static ICoupler Tcl3(StandIn standIn)
        {
            standIn.Device.Slots[1] = (int)EMPCoupler.TCL3;
            return standIn.Connect().GetCoupler(EMPCoupler.TCL3);
        }

        private static IRMisc Misc(ICoupler coupler)
        {
            // The interface is cast directly, so the result is null if the coupler has no RMisc
            // interface.
            return (IRMisc)coupler.GetProtocolInterface(EProtocolInterface.RMisc);
        }

        [Fact]
        public void J34_LedIrqAndTriggerIo()
        {
            using (var standIn = new StandIn())
            {
                ICoupler tcl3 = Tcl3(standIn);
                IRMisc misc = Misc(tcl3);
                // AvailableLeds is on the CCoupler class, hence the cast. Single throws unless
                // exactly one LED is named "TRIG 2".
                CouplerLed trig2 = ((CCoupler)tcl3).AvailableLeds.Single(l => l.Name == "TRIG 2");

                misc.SetCouplerLed(trig2, ELedColor.Orange);
                misc.WriteOutput(2, 1);
                misc.WriteOutput1Contactless(3, 1);
                misc.WriteOutput3Contactless(0, 0);

                // The status comes from the default IRQG reply, decoded into a set of EPins flags.
                Assert.Equal(EPins.A0 | EPins.Osc, misc.IRQGet());
                Assert.Equal(1, misc.ReadInputOutput(2));
                Assert.Contains("LDC2 1 5 3", standIn.Device.Transcript);
                Assert.Contains("TTWR 1 2 1", standIn.Device.Transcript);
                Assert.Contains("TTRE 1 2", standIn.Device.Transcript);
                Assert.Contains("CLTO 1 3 1", standIn.Device.Transcript);
                Assert.Contains("CLT3 1 0 0", standIn.Device.Transcript);
            }
        }

        [Theory]
        [InlineData("04", EPins.DigMute | EPins.A1 | EPins.Osc | EPins.Iip | EPins.Chi | EPins.PotHi)]
        [InlineData("30", EPins.Iip)]
        [InlineData("C0", EPins.Chi | EPins.PotHi)]
        [InlineData("XYZ", (EPins)0)]
        public void J34_IrqStatusWordBits(string word, EPins expected)
        {
            using (var standIn = new StandIn())
            {
                IRMisc misc = Misc(Tcl3(standIn));
                // The reply is set after connecting but before IRQGet, which is enough because the
                // answer is read when IRQG is sent. The rows map hex words to flags: 0x30 gives
                // only Iip, while a non-hex word gives no flags instead of throwing.
                standIn.Device.Replies["IRQG"] = word;

                Assert.Equal(expected, misc.IRQGet());
            }
        }

        [Fact]
        public void J35_EmbeddedApplication()
        {
            using (var standIn = new StandIn())
            {
                IRMisc misc = Misc(Tcl3(standIn));
                var parameters = new EmbeddedApplicationParameters { ApplicationName = "demo.elf" };
                parameters.Arguments.Add("5");

                // The launch sends APGO with the application name followed by its arguments,
                // separated by spaces. An empty ReturnMessage is expected from the default reply.
                EmbeddedApplicationReturn result = misc.LaunchEmbeddedApplication(parameters);

                Assert.Equal(string.Empty, result.ReturnMessage);
                Assert.Equal("autostart.elf", misc.GetAutostartApplicationName());
                Assert.Contains("APGO 2 demo.elf 5", standIn.Device.Transcript);
                Assert.Contains("APGT 2", standIn.Device.Transcript);
                // A null parameter object throws ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => misc.LaunchEmbeddedApplication(null));
            }
        }

        [Fact]
        public void J36_RfPerturbationAndExternalRx()
        {
            using (var standIn = new StandIn())
            {
                ICoupler tcl3 = Tcl3(standIn);
                IRMisc misc = Misc(tcl3);
                var r14443 = (IR14443)tcl3.GetProtocolInterface(EProtocolInterface.R14443_TypeA);

                // The perturbation members are on the class, not on IRMisc.
                ((CRMisc)misc).AddRfPerturbation(new RfPerturbationParameters { PerturbationType = ERfPerturbation.Glitch, Amplitude = 5, Duration = 2000 });
                // The search sends BSER commands, and the default replies lead it to return 7. A
                // null parameter object is refused below.
                int best = misc.FindBestSetUpForExtRx(new AdjustRxParametersTypeA());
                // The gain 26 is sent as "XX02 1 28 0000001A": 26 is 0x1A, padded to eight hex
                // digits. GetExternalRxGain then returns 0x1A.
                r14443.SetExternalRxGain(26);

                Assert.Equal(7, best);
                Assert.Equal(0x1A, r14443.GetExternalRxGain());
                Assert.Contains("XX02 1 28 0000001A", standIn.Device.Transcript);
                Assert.Contains("DGGD 1 1 3 -950 1000 2000 0 0 0 0", standIn.Device.Transcript);
                Assert.Contains(standIn.Device.Transcript, l => l.StartsWith("BSER 1 1 "));
                Assert.Throws<ArgumentNullException>(() => misc.FindBestSetUpForExtRx(null));
            }
        }

        [Fact]
        public void J37_WaveShapeLoadedIntoPcd()
        {
            using (var standIn = new StandIn())
            {
                var parameters = new WaveShapeParameters();
                // Builds edges from default parameters, then normalises them for Type A at 106
                // kbit/s before loading them.
                WaveShapeReturn shape = SignalNormalization.NormalizedWaveShape(parameters,
                    SignalCreationTools.WaveShapeCreator(parameters), EClCardType.TypeA, EClDataRateTx.RF_106_KBIT_S);
                var r14443 = (IR14443)Tcl3(standIn).GetProtocolInterface(EProtocolInterface.R14443_TypeA);

                // The edge counts and the two parameter strings are sent in one CLSH line: counts
                // first, parameter strings last, as the two assertions below check.
                r14443.SetModulationShape(shape.FallingEdgeCount, shape.RisingEdgeCount, shape.FallingEdgeParameters, shape.RisingEdgeParameters);

                Assert.Equal(EClCardType.TypeA, shape.WaveformType);
                string line = standIn.Device.Transcript.Last();
                Assert.StartsWith("CLSH 1 " + shape.FallingEdgeCount + " " + shape.RisingEdgeCount + " ", line);
                Assert.EndsWith(shape.FallingEdgeParameters + " " + shape.RisingEdgeParameters, line);
            }
        }

        /// <summary>
        /// Normalisation keeps at most the points of one symbol: Type A splits it at the pause
        /// (held between 150 ns and half a symbol), Type B and F use the whole symbol less one.
        /// </summary>
        [Theory]
        [InlineData(EClCardType.TypeA, EClDataRateTx.RF_106_KBIT_S, 2.9e-6, 38, 90)]
        [InlineData(EClCardType.TypeA, EClDataRateTx.RF_106_KBIT_S, 9e-6, 63, 65)]
        [InlineData(EClCardType.TypeA, EClDataRateTx.RF_1695_KBIT_S, 2.9e-6, 7, 7)]
        [InlineData(EClCardType.TypeB, EClDataRateTx.RF_106_KBIT_S, 2.9e-6, 127, 127)]
        [InlineData(EClCardType.TypeF, EClDataRateTx.RF_212_KBIT_S, 2.9e-6, 31, 31)]
        public void J37_NormalisationPointCounts(EClCardType card, EClDataRateTx rate, double pause, int falling, int rising)
        {
            var parameters = new WaveShapeParameters { PauseTime = pause };
            WaveShapeReturn shape = SignalCreationTools.WaveShapeCreator(parameters);
            // Padding each edge with 200 copies of its first point makes it longer than one
            // symbol, so normalisation must cut it to the expected counts.
            shape.FallingEdge.AddRange(Enumerable.Repeat(shape.FallingEdge[0], 200));
            shape.RisingEdge.AddRange(Enumerable.Repeat(shape.RisingEdge[0], 200));
            // After normalisation the falling edge must end at the level where the rising edge
            // starts.
            double fallingEnd = shape.RisingEdge[0].Y;

            // Type A totals one symbol: 38+90 = 128 points at a 2.9 µs pause. A 9 µs pause is held
            // at half a symbol, giving 63+65 = 128. Type B at 106 kbit/s keeps 127 per edge, one
            // less than the symbol.
            shape = SignalNormalization.NormalizedWaveShape(parameters, shape, card, rate);

            Assert.Equal(falling, shape.FallingEdgeCount);
            Assert.Equal(rising, shape.RisingEdgeCount);
            Assert.Equal(fallingEnd, shape.FallingEdge.Last().Y);
        }

        [Fact]
        public void J37_UnknownDataRateIsRefused()
        {
            var parameters = new WaveShapeParameters();
            // Casting 100 to EClDataRateTx gives a rate the normaliser does not handle, so it
            // throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => SignalNormalization.NormalizedWaveShape(parameters,
                SignalCreationTools.WaveShapeCreator(parameters), EClCardType.TypeB, (EClDataRateTx)100));
        }

        [Fact]
        public void J38_Tcl3AntennaAndAntennaPanel()
        {
            using (var standIn = new StandIn())
            {
                var tcl3 = (CTCL3)Tcl3(standIn);
                // OpenResource comes before PrepareCoupler. Preparation reads the antenna part
                // number (EEER 1 8 1) and maps the default answer to Nfc_2489.
                tcl3.OpenResource();

                Assert.True(tcl3.PrepareCoupler());
                // Single throws unless the panel configuration (read with GCPA) holds exactly one
                // entry.
                var panel = Misc(tcl3).GetAntennaPanelConfiguration().Single();
                // Selecting the first load offered by the connected antenna sends the NF24 line
                // asserted below.
                Misc(tcl3).SelectLoadAntennaNfc(tcl3.CurrentConnectedAntenna.GetAvailableLoads().First());

                Assert.Equal(ETcl3Antenna.Nfc_2489, tcl3.CurrentConnectedAntenna);
                Assert.Equal(new object[] { 2, 50.5, -3.25, 13.56 }, new object[] { panel.NQ, panel.Real, panel.Imaginary, panel.Frequency });
                Assert.Contains("EEER 1 8 1", standIn.Device.Transcript);
                Assert.Contains("GCPA 1", standIn.Device.Transcript);
                Assert.Contains("NF24 1 82", standIn.Device.Transcript);
                // No coupler maps a configuration property to the 5x antenna panel.
                Assert.Null(tcl3.GetConfigInterface(EConfigInterface.AntennaPanel5x));
            }
        }

        [Fact]
        public void J38_UnknownAntennaPartNumberIsNoAntenna()
        {
            using (var standIn = new StandIn())
            {
                var tcl3 = (CTCL3)Tcl3(standIn);
                tcl3.OpenResource();
                // The reply is set after OpenResource but before PrepareCoupler, so only the
                // antenna detection sees it. An unmapped part number leaves NoAntenna.
                standIn.Device.Replies["EEER * 8 1"] = "9999";

                tcl3.PrepareCoupler();

                Assert.Equal(ETcl3Antenna.NoAntenna, tcl3.CurrentConnectedAntenna);
            }
        }

        /// <summary>
        /// The thermometer answers only through a VELNEZA command class: a TCL3 (0xF6) on a 300 board
        /// has none and reads nothing.
        /// </summary>
        [Fact]
        public void J39_ThermometerOnTcl3ReadsNothing()
        {
            using (var standIn = new StandIn())
            {
                // On a TCL3 in slot 1 with the default board, Open and GetTemperature send no TH
                // command and both outputs stay null.
                var thermometer = (IThermometer)Tcl3(standIn).GetProtocolInterface(EProtocolInterface.RThermometer);

                thermometer.Open();
                int? probe, ambient;
                thermometer.GetTemperature(out probe, out ambient);

                Assert.Null(probe);
                Assert.Null(ambient);
                Assert.DoesNotContain(standIn.Device.Transcript, l => l.StartsWith("TH"));
            }
        }

        [Fact]
        public void J39_ThermometerOnA500BoardReadsTemperaturesAndOffset()
        {
            using (var standIn = new StandIn())
            {
                // The HELO reply is replaced so the connection sees a 500 board, and the TCL3 sits
                // in slot 0 for this test.
                standIn.Device.Replies["HELO"] = "MP 500 1.00 2.00";
                standIn.Device.Slots[0] = (int)EMPCoupler.TCL3;
                var thermometer = (IThermometer)standIn.Connect().GetCoupler(EMPCoupler.TCL3).GetProtocolInterface(EProtocolInterface.RThermometer);

                thermometer.Open();
                int? probe, ambient;
                thermometer.GetTemperature(out probe, out ambient);
                // The offset setter sends THSO -3 and the getter reads it back with THGO. Close
                // sends THCL last, giving the order asserted below.
                thermometer.TemperatureOffset = -3;
                int offset = thermometer.TemperatureOffset;
                thermometer.Close();

                Assert.Equal(new int?[] { 31, 24, -3 }, new[] { probe, ambient, offset });
                Assert.Equal(new[] { "THOP", "THGT", "THSO -3", "THGO", "THCL" }, standIn.Device.Transcript.Where(l => l.StartsWith("TH")));
            }
        }
    }
}
