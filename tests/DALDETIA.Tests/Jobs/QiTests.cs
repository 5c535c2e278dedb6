using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DALDETIA.Accessories.Qi;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;
using DALDETIA.Protocol;
using DALDETIA.Protocol.RQiBaseStation;
using DALDETIA.Protocol.RQiMobileDevice;
using MPModel.Enums;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// J40-J43, Qi test on the couplers that offer it (TCL3 0xF6, PT1 0xF7). The stand-in grants no
    /// licence, so every Qi interface is refused after the LICENSE_QI (19) query; MPZ reading and the
    /// antenna and modulator conversions run without it.
    /// </summary>
    public class QiTests
    {
        private const int Tcl3 = 0xF6;
        private const int Pt1 = 0xF7;
        private const int Slot = 3;

        private static ICoupler QiCoupler(StandIn standIn, int resourceId)
        {
            standIn.Device.Slots[Slot] = resourceId;
            return standIn.Connect().GetCoupler((EMPCoupler)resourceId);
        }

        private static string WriteMpz(string content)
        {
            string path = Path.Combine(Path.GetTempPath(), "qi-" + Guid.NewGuid().ToString("N") + ".mpz");
            File.WriteAllText(path, content.Replace('|', '\n'));
            return path;
        }

        [Fact]
        public void J40_BaseStation_IsRefusedWithoutQiLicence()
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = QiCoupler(standIn, Tcl3);

                Assert.IsType<CTCL3>(coupler);
                Assert.Null(coupler.GetProtocolInterface(EProtocolInterface.RQiBaseStation));
                Assert.Contains("EECL " + Slot + " 19", standIn.Device.Transcript);
                Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("QBOP"));
            }
        }

        [Fact]
        public void J41_MobileDevice_IsRefusedAndQiFeatureKeepsDefaultTprList()
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = QiCoupler(standIn, Tcl3);

                Assert.Null(coupler.GetProtocolInterface(EProtocolInterface.RQiMobileDevice));
                // The features are read once the resource is open.
                coupler.PrepareCoupler();
                Assert.Contains("EECL " + Slot + " 19", standIn.Device.Transcript);
                Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("QMOP"));
                // Without the licence, the 15 W thermal TPR is not added to the default list.
                var tprs = ((CouplerContactless)coupler).QiFeatureSupported.SupportedTprList;
                Assert.Equal(15, tprs.Count);
                Assert.DoesNotContain(EQiTPR.TPRThermal15W, tprs);
            }
        }

        [Fact]
        public void J42_Calibrator_IsRefusedOnPt1WithoutQiLicence()
        {
            using (var standIn = new StandIn())
            {
                ICoupler coupler = QiCoupler(standIn, Pt1);

                Assert.IsType<CPT1>(coupler);
                Assert.Null(coupler.GetProtocolInterface(EProtocolInterface.RQiCalibrator));
                Assert.Contains("EECL " + Slot + " 19", standIn.Device.Transcript);
                Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("QCOP"));
            }
        }

        [Fact]
        public void J42_WrongInput_CouplerWithoutQi_GivesNoCalibratorAndAsksNoLicence()
        {
            using (var standIn = new StandIn())
            {
                // Slot 1 holds a contactless CL2, which has no Qi interface.
                ICoupler coupler = standIn.Connect().GetCoupler((EMPCoupler)206);

                Assert.Null(coupler.GetProtocolInterface(EProtocolInterface.RQiCalibrator));
                Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("EECL"));
            }
        }

        [Fact]
        public void J43_UpdateQiAntennasParameters_ReadsMpzThenStopsAtLicenceRefusal()
        {
            string mpz = WriteMpz("# accessory|[CoilTPT#CAL]|z=1 2 3 4 5 6 7 8|[ParamTPT#CAL]|l=1200");
            try
            {
                using (var standIn = new StandIn())
                {
                    var coupler = (CTCL3)QiCoupler(standIn, Tcl3);

                    // The base-station interface is refused (null), so the wrapper's Open fails on it.
                    Assert.Throws<NullReferenceException>(() => coupler.UpdateQiAntennasParameters(mpz, EQiDevice.TptConnectionUnit));
                    Assert.Contains("EECL " + Slot + " 19", standIn.Device.Transcript);
                    Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("QBOP") || line.StartsWith("CVS2") || line.StartsWith("QBLP"));
                }
            }
            finally
            {
                File.Delete(mpz);
            }
        }

        [Fact]
        public void J43_WrongInput_MissingMpzFile_ThrowsBeforeAnyQiCommand()
        {
            using (var standIn = new StandIn())
            {
                var coupler = (CTCL3)QiCoupler(standIn, Tcl3);
                int sent = standIn.Device.Transcript.Length;

                Assert.Throws<FileNotFoundException>(() => coupler.UpdateQiAntennasParameters("/nonexistent/antennas.mpz", EQiDevice.TprConnectionUnit));
                Assert.Equal(sent, standIn.Device.Transcript.Length);
            }
        }

        /// <summary>
        /// One MPZ section per case; expected = "type antenna values", or "" when the section is
        /// skipped. Loss sections give Ax..Dy, Param sections Lp or Ls/Ls'.
        /// </summary>
        [Theory]
        [InlineData("[CoilTPR#1C]|z=1 2 3 4 5 6 7 8", "Coil TPR1C 1 2 3 4 5 6 7 8")]
        [InlineData("[WireTPT#MP1]|z=0.5 -1.25", "Wire TPT2_MP1 0.5 -1.25 0 0 0 0 0 0")]
        [InlineData("[CoilTPR#1A/3/4]|z=1|z=9 8", "Coil TPR1A_3_4 9 8 0 0 0 0 0 0")]
        [InlineData("[ParamTPT#CAL]|l=1200|q=7", "Param TPTCAL Lp=1200 q=7")]
        [InlineData("[ParamTPR#1B/F]|l=20 30", "Param TPR1B_1F Ls=20/30 q=0")]
        [InlineData("[CoreTPR#1C]|z=1 2", "")]
        [InlineData("[SecondaryToolTPR#1C]|z=1 2", "")]
        [InlineData("[CoilTPR#99]|z=1 2", "")]
        [InlineData("[Unknown]|z=1 2", "")]
        [InlineData("[CoilTPR#1C]", "")]
        public void MpzReader_ParsesSections(string mpzContent, string expected)
        {
            string mpz = WriteMpz(mpzContent);
            try
            {
                var parameters = new MpzReader().Read(mpz);

                Assert.Equal(expected, string.Join(";", parameters.Select(Describe)));
            }
            finally
            {
                File.Delete(mpz);
            }
        }

        private static string Describe(AbstractMpzParameter p)
        {
            string text = p.ParameterType + " " + p.Antenna;
            if (p.LossCoefficients != null)
            {
                var c = p.LossCoefficients;
                return text + " " + string.Join(" ", new[] { c.Ax, c.Ay, c.Bx, c.By, c.Cx, c.Cy, c.Dx, c.Dy }
                    .Select(v => v.ToString(CultureInfo.InvariantCulture)));
            }
            var a = p.AntennaParameter;
            return text + (a.ApplyLp ? " Lp=" + a.Lp : "") + (a.ApplyLsLsp ? " Ls=" + a.Ls + "/" + a.LsPrime : "") + " q=" + a.QFactor;
        }

        /// <summary>
        /// Antenna index and type index sent in CVS2 / QBLP / QMLS: TPR antennas are type 0x7D, TPT
        /// antennas 0x79; the indexes are shared between antennas. An antenna without an index is
        /// refused.
        /// </summary>
        [Theory]
        [InlineData(EQiCalAntenna.TPR1A_3_4, 0u, 0x7Du)]
        [InlineData(EQiCalAntenna.TPR5_6_7, 7u, 0x7Du)]
        [InlineData(EQiCalAntenna.TPRCAL, 0xCu, 0x7Du)]
        [InlineData(EQiCalAntenna.TPRTHERMAL15W, 0x12u, 0x7Du)]
        [InlineData(EQiCalAntenna.TPTCAL, 1u, 0x79u)]
        [InlineData(EQiCalAntenna.TPT2_MP1, 1u, 0x79u)]
        public void CalAntenna_IndexAndType(EQiCalAntenna antenna, uint index, uint type)
        {
            Assert.Equal(index, antenna.IndexAntenna());
            Assert.Equal(type, antenna.IndexType());
            Assert.Equal(antenna, EQiCalAntennaExtension.GetAntenna(antenna.Name()));
        }

        /// <summary>
        /// Wrong inputs the conversions refuse: a TPT (J40) or TPR (J41) outside the enum, an
        /// antenna without an index, an unknown antenna name.
        /// </summary>
        [Fact]
        public void QiConversions_WrongInput_IsRefused()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => ((EQiTPT)7).Name());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((EQiTPR)0x7F).Name());
            Assert.Throws<ArgumentOutOfRangeException>(() => EQiCalAntenna.AntennaTPT.IndexType());
            Assert.Throws<ArgumentOutOfRangeException>(() => EQiCalAntennaExtension.GetAntenna("TPR#42"));
        }

        /// <summary>
        /// Modulator switches combine as parallel capacitors (sum) and parallel resistors (sum of
        /// conductances); the label lists them in enum order, each once.
        /// </summary>
        [Theory]
        [InlineData(new[] { EQiModulationCircuits.SW3, EQiModulationCircuits.SW1 }, "SW1 | SW3", 116.0, 76.744)]
        [InlineData(new[] { EQiModulationCircuits.SW1, EQiModulationCircuits.SW2, EQiModulationCircuits.SW1 }, "SW1 | SW2", 141.0, 132.0)]
        [InlineData(new[] { EQiModulationCircuits.RCM }, "RCM", 0.0, 60.0)]
        [InlineData(new EQiModulationCircuits[0], "", 0.0, 0.0)]
        public void ModulatorCircuitSwitches_Combine(EQiModulationCircuits[] circuits, string label, double capacitance, double resistance)
        {
            var switches = new QiModulatorCircuitSwitches();
            foreach (var circuit in circuits)
            {
                switches.AddCircuit(circuit);
            }

            Assert.Equal(label, switches.Label);
            Assert.Equal(capacitance, switches.Capacitance, 3);
            Assert.Equal(resistance, switches.Resistance, 3);
        }
    }
}
