/*
 * Tests of coupler set-up that connect to a StandIn, drive a coupler, its parameters or the
 * firmware manager, and check both the returned values and the command lines recorded in
 * Device.Transcript. Device.Replies overrides the answer to a command pattern and Device.Slots
 * chooses what sits in a slot, so both are set before Connect is called. Many tests note the
 * transcript length as a mark once set-up is done, and then use Sent to look only at later lines,
 * so connection traffic is not counted. The static constructor points the embedded licence
 * directory at a temp folder before the first test of the class is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Connect;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.MB;
using DALDETIA.Protocol;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Resources;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// Coupler set-up jobs from CManager on the stand-in: identity and calibration date (J06),
    /// licences (J08), physical parameters (J10), configuration profiles (J11) and capabilities
    /// (J62), with the rules they rest on.
    /// </summary>
    public class CouplerSetupTests
    {
        /// <summary>
        /// Codes put into Device.Slots so that GetCoupler on that slot returns the matching
        /// coupler; the J08 and J62 tests cast the Cl3 one to CouplerContactless.
        /// </summary>
        private const int Cl3 = 107;
        private const int Tc3 = 131;

        /// <summary>
        /// Runs before the first instance of this class is created. The J08 catalogue check then
        /// looks for DevicesLicencesConfig.xml under whatever
        /// CPersistentContext.EmbeddedLicensesDirectory resolved to.
        /// </summary>
        static CouplerSetupTests()
        {
            // The licence catalogue is written there (read once, so only if nothing read it before).
            Environment.SetEnvironmentVariable("MPMODEL_EMBEDDEDLICENSESDIRECTORY", Path.Combine(Path.GetTempPath(), "DALDETIA.Tests.Licenses"));
        }

        /// <summary>Lines the stand-in received after the first <paramref name="from"/> ones.</summary>
        private static string[] Sent(StandIn standIn, int from)
        {
            // from is a Transcript.Length taken earlier, so only newer lines are returned. For
            // example, a mark of 10 on a 14-line transcript gives the last 4 lines.
            return standIn.Device.Transcript.Skip(from).ToArray();
        }

        /// <summary>
        /// Chains the two lookups. J62 shows that GetConfigInterface returns null for an interface
        /// the coupler lacks, so calling this on such an interface ends in a
        /// NullReferenceException.
        /// </summary>
        private static IPhysicalParameter Parameter(ICoupler coupler, EConfigInterface configInterface, EPhysicalParameter parameter)
        {
            return coupler.GetConfigInterface(configInterface).GetPhysicalParameter(parameter);
        }

        #region J06 identity, EEPROM, calibration date

        [Fact]
        public void J06_DaughterBoardIdentityEepromAndCalibrationDate()
        {
            using (var standIn = new StandIn())
            {
                // Connecting is what puts the first lines, HEHM and EECS among them, into the
                // transcript before any coupler call.
                IMB mb = standIn.Connect();
                IDB db = mb.GetDB(EMPCoupler.CL2);
                ICoupler coupler = mb.GetCoupler(EMPCoupler.CL2);

                // Version parts are checked as the driver string, the FPGA number and the hardware
                // string, each as parsed from the StandIn's default replies.
                Assert.Equal("1.02", db.Version.DriverVersion);
                Assert.Equal(3.5, db.Version.FpgaVersion);
                Assert.Equal("9072060A-00000001", db.Version.HardVersion);
                var common = (ICouplerCommon)coupler.GetConnectInterface(EConnectInterface.CouplerCommon);
                Assert.Equal(new DateTime(2021, 3, 15), common.GetCalibrationDate());
                Assert.Equal("00", common.EepromDump());

                Assert.Contains("HEHM 1", standIn.Device.Transcript);
                Assert.Contains("EECS 1 2", standIn.Device.Transcript);
                // Everything from the first RMOP line onward must be exactly these four commands
                // in this order. So the date read and the dump each send one EECR, and only after
                // the coupler interface is opened.
                Assert.Equal(new[] { "RMOP 206 1 0", "RSTH 1", "EECR 1 10 2", "EECR 1 0 1023" },
                    standIn.Device.Transcript.SkipWhile(line => !line.StartsWith("RMOP")));
            }
        }

        [Fact]
        public void J06_CalibrationDateWithWrongChecksumIsTheDefaultDate()
        {
            using (var standIn = new StandIn())
            {
                // The * matches any coupler number. These calibration bytes fail the checksum, so
                // GetCalibrationDate gives default(DateTime) rather than throwing.
                standIn.Device.Replies["EECR * 10 2"] = "0F031528";
                ICoupler coupler = standIn.Connect().GetCoupler(EMPCoupler.CL2);
                var common = (ICouplerCommon)coupler.GetConnectInterface(EConnectInterface.CouplerCommon);

                Assert.Equal(default(DateTime), common.GetCalibrationDate());
            }
        }

        #endregion

        #region J08 licences

        [Fact]
        public void J08_CouplerLicencesAreAskedOneByOneAndNoneIsGranted()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Slots[1] = Cl3;
                var coupler = (CouplerContactless)standIn.Connect().GetCoupler(1);
                // Licences are queried on the opened resource, so the mark is taken after
                // OpenResource and the opening traffic is excluded.
                coupler.OpenResource();
                int mark = standIn.Device.Transcript.Length;

                // The StandIn grants none of the queried licences. So card emulation stays off,
                // and the simulator protocol interface is null rather than present but unusable.
                Assert.Empty(coupler.GetLicenses());
                Assert.False(coupler.CardEmulationAvailable);
                Assert.Null(coupler.GetProtocolInterface(EProtocolInterface.ContactlessSimulator));

                // The CL3 candidates of the embedded catalogue: ISO, card emulation, VHBR, advanced measurement.
                Assert.Equal(new[] { "EECL 1 1", "EECL 1 6", "EECL 1 12", "EECL 1 21" }, Sent(standIn, mark).Where(l => l.StartsWith("EECL")));
                // The catalogue file is written into the directory set by the static constructor,
                // and that file is what drives the EECL list above.
                Assert.True(File.Exists(Path.Combine(CPersistentContext.EmbeddedLicensesDirectory, "DevicesLicencesConfig.xml")));
            }
        }

        [Fact]
        public void J08_BoardLicenceFilesAreRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), "DALDETIA.Tests.licence.bin");
            // Makes sure the path does not exist, since an existing target is refused earlier with
            // eFileAlreadyExist (next test).
            File.Delete(file);
            using (var standIn = new StandIn())
            {
                // With this HELO reply, GetFirmwareManager returns an MP500FirmwareManager, which
                // the cast requires.
                standIn.Device.Replies["HELO"] = "MP 500 1.00 2.00";
                IMB mb = standIn.Connect();
                var manager = (MP500FirmwareManager)mb.GetFirmwareManager();
                Assert.True(mb.LicenseContextFileAvailable());

                var error = Assert.ThrowsAny<CMPException>(() => manager.GetLicenseContextFile(file));
                // Both the context request and the update return error -3 after reaching the
                // device, unlike the existing-file case, which stops before WICO.
                Assert.Equal(-3, error.ErrorCode);
                File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
                error = Assert.ThrowsAny<CMPException>(() => manager.ApplyLicenseUpdateFile(file));
                Assert.Equal(-3, error.ErrorCode);

                // Each refused operation leaves its own command followed by a WIER line, in call
                // order.
                Assert.Equal(new[] { "WICO", "WIER", "WIUP 3", "WIER" }, standIn.Device.Transcript.Where(l => l.StartsWith("WI")));
            }
            File.Delete(file);
        }

        [Fact]
        public void J08_LicenceContextOntoAnExistingFileIsRefusedBeforeAnyCommand()
        {
            // GetTempFileName creates the file, so the path already exists when
            // GetLicenseContextFile is called.
            string file = Path.GetTempFileName();
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["HELO"] = "MP 500 1.00 2.00";
                var manager = (MP500FirmwareManager)standIn.Connect().GetFirmwareManager();

                var error = Assert.Throws<CMPException>(() => manager.GetLicenseContextFile(file));
                Assert.Equal((int)EErrorCode.eFileAlreadyExist, error.ErrorCode);
                // The existence check comes before any command, so WICO never reaches the device.
                Assert.DoesNotContain("WICO", standIn.Device.Transcript);
            }
            File.Delete(file);
        }

        /// <summary>
        /// Every listed device starts with licence 1. An unknown name still gets exactly that one
        /// instead of an empty list or an error.
        /// </summary>
        [Theory]
        [InlineData("CL3", new uint[] { 1, 6, 12, 21 })]
        [InlineData("TC3", new uint[] { 1, 7, 8, 14, 17, 24 })]
        [InlineData("PT1NFC", new uint[] { 1, 6, 12, 19, 21, 26 })]
        [InlineData("NoSuchDevice", new uint[] { 1 })]
        public void LicenceCatalogueGivesEachDeviceItsLicencesAndIsoToAll(string device, uint[] expected)
        {
            Assert.Equal(expected, CLicense.GetLicensesForDevice(device).Select(l => l.Value));
        }

        #endregion

        #region J10 physical parameters

        [Fact]
        public void J10_PhysicalParametersRoundTripThroughTheDevice()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Slots[3] = Tc3;
                // Slot 4 holds a TC1, which the test reaches through GetCoupler(4) to read the
                // pull-up resistor range.
                standIn.Device.Slots[4] = (int)EMPCoupler.TC1;
                IMB mb = standIn.Connect();
                IPhysicalParameter ask = Parameter(mb.GetCoupler(EMPCoupler.CL2), EConfigInterface.TypeB, EPhysicalParameter.ASKModulationB);
                IPhysicalParameter pullUpMode = Parameter(mb.GetCoupler(EMPCoupler.C2), EConfigInterface.PinC4, EPhysicalParameter.PullUpVoltageMode);
                IPhysicalParameter measurementMode = Parameter(mb.GetCoupler(3), EConfigInterface.PinC7, EPhysicalParameter.MeasurementMode);
                CParameterValue pullUpC7 = Parameter(mb.GetCoupler(4), EConfigInterface.PinC7, EPhysicalParameter.PullUpResistor).ParameterValues[0];
                // The mark is taken after all four parameters are fetched, so only the set and get
                // traffic below is inspected.
                int mark = standIn.Device.Transcript.Length;

                ask.ActualValue = 12;
                pullUpMode.ActualValue = 1;
                measurementMode.ActualValue = 0;
                pullUpC7.ActualValue = 20000;

                Assert.Equal(12, ask.ActualValue);
                Assert.Equal(1, pullUpMode.ActualValue);
                Assert.Equal(0, measurementMode.ActualValue);
                // The pull-up resistor value spans 5000 to 50000, so 20000 is accepted in range.
                Assert.Equal(new[] { 5000, 50000, 20000 }, new[] { pullUpC7.MiniValue, pullUpC7.MaxiValue, pullUpC7.ActualValue });
                // This follows the layout in the ContactlessSetCommandsCarryTheEnumNumbers
                // summary: coupler 1, card type 2, id 3, unit 0, value 12.
                Assert.Contains("CLSD 1 2 3 0 12", Sent(standIn, mark));
                Assert.Contains("CPCP 2 26 0 1", Sent(standIn, mark));
                Assert.Contains("MSST 3 0", Sent(standIn, mark));
                // The asserts above read the values in order: ask, then pull-up mode, then
                // measurement mode, then resistor. With CPGP as the final line, reading back the
                // measurement mode and the resistor value sends no command.
                Assert.Equal("CPGP 2 26", standIn.Device.Transcript.Last());
                Assert.Contains("CLGD 1 2 3", Sent(standIn, mark));
            }
        }

        /// <summary>A parameter's Name is its own label, the one CNameTools gives its type.</summary>
        [Theory]
        [InlineData(EConfigInterface.TypeA, EPhysicalParameter.TypeAFwt)]
        [InlineData(EConfigInterface.TypeB, EPhysicalParameter.TypeBFwt)]
        [InlineData(EConfigInterface.TypeB, EPhysicalParameter.TypeBStopBit848)]
        public void J10_ParametersAreNamedAfterThemselves(EConfigInterface configInterface, EPhysicalParameter parameter)
        {
            using (var standIn = new StandIn())
            {
                IPhysicalParameter element = Parameter(standIn.Connect().GetCoupler(EMPCoupler.CL2), configInterface, parameter);

                // Name is read by reflection from the runtime type and compared with the label
                // CNameTools gives the same enum value.
                Assert.Equal(CNameTools.GetPhysicalElementName(parameter), element.GetType().GetProperty("Name").GetValue(element));
            }
        }

        [Fact]
        public void J10_ClockSourceOutsideItsTwoValuesIsRejectedUnsent()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Slots[1] = Tc3;
                IPhysicalParameter clock = Parameter(standIn.Connect().GetCoupler(1), EConfigInterface.PinC3, EPhysicalParameter.ClockSource);

                // The rejected value throws InvalidIntegerParameter before anything is sent.
                var error = Assert.Throws<CMPException>(() => clock.ActualValue = 0);
                Assert.Equal((int)EErrorCode.InvalidIntegerParameter, error.ErrorCode);
                clock.ActualValue = 2;
                // Only the accepted value 2 reaches the device, so exactly one SVCS line exists.
                Assert.Equal(new[] { "SVCS 1 2" }, standIn.Device.Transcript.Where(l => l.StartsWith("SVCS")));
            }
        }

        /// <summary>
        /// The contactless parameters send their card type and parameter id as the enum numbers
        /// (the values added to the enums included): CLSD coupler cardType id unit value.
        /// </summary>
        [Theory]
        [InlineData(EConfigInterface.TypeB, EPhysicalParameter.TypeBBit0_106, "CLSD 1 2 13 0 7")]
        [InlineData(EConfigInterface.TypeB, EPhysicalParameter.TypeBBit3_106, "CLSD 1 2 16 0 7")]
        [InlineData(EConfigInterface.TypeB, EPhysicalParameter.TypeBBit6_106, "CLSD 1 2 19 0 7")]
        [InlineData(EConfigInterface.TypeB, EPhysicalParameter.TypeBBit6_424, "CLSD 1 2 47 0 7")]
        [InlineData(EConfigInterface.TypeB, EPhysicalParameter.TypeBSofLow106, "CLSD 1 2 10 0 7")]
        [InlineData(EConfigInterface.TypeB, EPhysicalParameter.TypeBEof212, "CLSD 1 2 37 0 7")]
        [InlineData(EConfigInterface.TypeA, EPhysicalParameter.TypeAPause848, "CLSD 1 1 9 0 7")]
        [InlineData(EConfigInterface.Felica, EPhysicalParameter.ASKModulationFelica, "CLSD 1 5 3 0 7")]
        [InlineData(EConfigInterface.Antenna, EPhysicalParameter.RiseTime, "CLSD 1 1 2 0 7|CLSD 1 2 2 0 7|CLSD 1 5 2 0 7|CLSD 1 4 2 0 7")]
        public void ContactlessSetCommandsCarryTheEnumNumbers(EConfigInterface configInterface, EPhysicalParameter parameter, string expected)
        {
            using (var standIn = new StandIn())
            {
                IPhysicalParameter element = Parameter(standIn.Connect().GetCoupler(EMPCoupler.CL2), configInterface, parameter);
                int mark = standIn.Device.Transcript.Length;

                element.ActualValue = 7;

                // Expected lines are joined with | in the inline data. Antenna RiseTime is sent
                // once per card type, in the order 1, 2, 5, 4.
                Assert.Equal(expected.Split('|'), Sent(standIn, mark).Where(l => l.StartsWith("CLSD")));
            }
        }

        [Theory]
        [InlineData(2500, "MilliVolt", "PercentOfVcc", 5000, 50)]
        [InlineData(30, "PercentOfVcc", "MilliVolt", 5000, 1500)]
        [InlineData(33, "PercentOfVcc", "MilliVolt", 1800, 594)]
        [InlineData(1234, "MilliVolt", "PercentOfVcc", 0, 0)]
        [InlineData(1800, "MilliVolt", "MilliVolt", null, 1800)]
        public void VoltageUnitConvertsBetweenMillivoltsAndPercentOfVcc(int value, string from, string to, object vcc, int expected)
        {
            // Worked rows: 2500 mV of a 5000 Vcc is 50%, 30% of 5000 is 1500, and 33% of 1800 is
            // 594. A Vcc of 0 gives 0 instead of a division error. Converting a unit to itself
            // returns the value unchanged and ignores a null Vcc.
            Assert.Equal(expected, new CUnitVoltage(from).Convert(value, from, to, vcc));
        }

        [Fact]
        public void PercentFollowsAMillivoltValueToTheNearestPercent()
        {
            var voh = new CParameterValue(5000, 0, 1, 0, "Voh", new CUnitVoltage("MilliVolt"), 0) { ActualValue = 1450 };

            // 1450 mV out of the 5000 given as the first constructor argument is 29 percent.
            Assert.Equal(29, voh.PercentValue);
        }

        /// <summary>
        /// "Volt" is not a unit the converter knows. The second row passes Vcc as a long: the same
        /// 5000 is accepted as an int elsewhere, so Vcc must be a boxed int.
        /// </summary>
        [Theory]
        [InlineData("MilliVolt", "Volt", 5000, EErrorCode.E_VALUE_UNEXPECTED)]
        [InlineData("MilliVolt", "PercentOfVcc", 5000L, EErrorCode.E_ARGUMENT_UNEXPECTED)]
        public void VoltageUnitRejectsUnknownUnitsAndAMissingVcc(string from, string to, object vcc, EErrorCode expected)
        {
            var error = Assert.Throws<CMPException>(() => new CUnitVoltage(from).Convert(100, from, to, vcc));
            Assert.Equal((int)expected, error.ErrorCode);
        }

        #endregion

        #region J11 configuration profile

        [Fact]
        public void J11_ProfileFileIsReadAppliedAndReadBack()
        {
            // The profile holds one TypeB and one PinC7 setting. It is saved to XML and loaded
            // back, so the applied values are the ones that survive the file round trip.
            var profile = new CConfig();
            profile.ActiveProtocols.Add(EProtocols.Iso14443);
            var typeB = new CConfigInterface(EConfigInterface.TypeB);
            typeB.ElecParamCollection.Add(new CPhysicalProperty(EPhysicalParameter.ASKModulationB, EConfigInterface.TypeB, 12, "%"));
            profile.ConfigInterfaceCollection.Add(typeB);
            profile.ActiveProtocols.Add(EProtocols.Iso7816);
            var pinC7 = new CConfigInterface(EConfigInterface.PinC7);
            pinC7.ElecParamCollection.Add(new CPhysicalProperty(EPhysicalParameter.MeasurementMode, EConfigInterface.PinC7, 0, null));
            profile.ConfigInterfaceCollection.Add(pinC7);
            string file = Path.Combine(Path.GetTempPath(), "DALDETIA.Tests.profile.xml");
            using (XmlWriter writer = XmlWriter.Create(file))
            {
                profile.SaveModel(writer);
            }

            CConfig loaded = CConfig.CreateConfigFromXml(file);
            File.Delete(file);
            using (var standIn = new StandIn())
            {
                standIn.Device.Slots[3] = Tc3;
                IMB mb = standIn.Connect();
                // The same profile is applied to the TC3 in slot 3 and then to CL2, and neither
                // call may throw. The transcript must hold the PinC7 setting for coupler 3 and the
                // TypeB one for CL2.
                loaded.Apply(mb.GetCoupler(3));
                ICoupler coupler = mb.GetCoupler(EMPCoupler.CL2);
                loaded.Apply(coupler);

                Assert.Contains("MSST 3 0", standIn.Device.Transcript);
                Assert.Contains("CLSD 1 2 3 0 12", standIn.Device.Transcript);
                Assert.Equal(12, Parameter(coupler, EConfigInterface.TypeB, EPhysicalParameter.ASKModulationB).ActualValue);
                // The last line is the read-back caused by the ActualValue getter on the line
                // before.
                Assert.Equal("CLGD 1 2 3", standIn.Device.Transcript.Last());
            }
        }

        [Fact]
        public void ProfileSavedIsReadBackWithItsValuesAndProtocols()
        {
            var profile = new CConfig();
            profile.ActiveProtocols.Add(EProtocols.Iso7816);
            var pin = new CConfigInterface(EConfigInterface.PinC1);
            pin.ElecParamCollection.Add(new CPhysicalProperty(EPhysicalParameter.Vcc, EConfigInterface.PinC1, 3000, "MilliVolt"));
            profile.ConfigInterfaceCollection.Add(pin);
            var text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                profile.SaveModel(writer);
            }

            // The round trip stays in memory through a StringWriter, and CreateConfigFromXml also
            // accepts an XmlReader.
            CConfig loaded = CConfig.CreateConfigFromXml(XmlReader.Create(new StringReader(text.ToString())));

            Assert.Equal(new List<EProtocols> { EProtocols.Iso7816 }, loaded.ActiveProtocols);
            // Both collections are indexed by their enum keys, so the lookup fails if loading
            // dropped the interface or the parameter.
            CPhysicalProperty vcc = loaded.ConfigInterfaceCollection[EConfigInterface.PinC1].ElecParamCollection[EPhysicalParameter.Vcc];
            Assert.Equal(3000, vcc.Value);
            Assert.Equal("MilliVolt", vcc.ActiveUnit);
        }

        [Fact]
        public void J11_ApplyWithoutCouplerIsAnArgumentError()
        {
            // A null coupler is caught as an Argument error code rather than as a
            // NullReferenceException.
            var error = Assert.Throws<CMPException>(() => new CConfig().Apply(null));
            Assert.Equal((int)EErrorCode.Argument, error.ErrorCode);
        }

        #endregion

        #region J62 capabilities

        [Fact]
        public void J62_ContactlessCapabilitiesFollowDriverAndLicences()
        {
            using (var standIn = new StandIn())
            {
                standIn.Device.Slots[1] = Cl3;
                var coupler = (CouplerContactless)standIn.Connect().GetCoupler(1);

                // The configuration interfaces come back in exactly this order.
                Assert.Equal(new List<EConfigInterface> { EConfigInterface.Antenna, EConfigInterface.TypeA, EConfigInterface.TypeB, EConfigInterface.Felica, EConfigInterface.Vicinity },
                    coupler.ConfigInterfaceCollection.ToList());
                Assert.Contains(EProtocolInterface.R14443_TypeB, coupler.ProtocolInterfaceCollection);
                Assert.Equal(new List<EConnectInterface> { EConnectInterface.CouplerCommon }, coupler.ConnectInterfaceCollection.ToList());
                Assert.Contains(EProtocols.Iso14443, ((ICoupler)coupler).Protocols);
                // All seven transmit rates are allowed. The receive side below is cut to the first
                // four because the VHBR licence is not granted.
                Assert.Equal(new[] { 106, 212, 424, 848, 1695, 3390, 6780 }, coupler.GetAllowedDataRateTx().Select(r => (int)r));
                // No VHBR licence and driver 1.02: no very high receive rates.
                Assert.Equal(new[] { 106, 212, 424, 848 }, coupler.GetAllowedDataRateRx().Select(r => (int)r));
                // PrepareCoupler is called on the opened resource. The measurement features read
                // next reflect the denied advanced-measurement licence: no Vov and one resonance
                // parameter.
                coupler.OpenResource();
                Assert.True(coupler.PrepareCoupler());
                Assert.False(coupler.MeasurementFeatureSupported.VovMeasurementAvalaible);
                Assert.Single(coupler.MeasurementFeatureSupported.ResonanceFrequencyParametersSupported);

                Assert.Contains("HEHM 1", standIn.Device.Transcript);
                Assert.Contains("EECL 1 6", standIn.Device.Transcript);
            }
        }

        [Fact]
        public void J62_InterfaceTheCouplerLacksIsNullAndOpensNothing()
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = standIn.Connect().GetCoupler(EMPCoupler.CL2);

                Assert.Null(coupler.GetConfigInterface(EConfigInterface.PinC1));
                Assert.Null(coupler.GetProtocolInterface(EProtocolInterface.R7816));
                // Asking for an absent interface returns null before any resource is opened, so no
                // RMOP line appears.
                Assert.DoesNotContain(standIn.Device.Transcript, l => l.StartsWith("RMOP"));
            }
        }

        #endregion
    }
}
