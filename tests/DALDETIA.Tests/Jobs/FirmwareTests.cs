/*
 * Runs firmware, embedded-module and client-file transfers through IMB.GetFirmwareManager against
 * a StandIn device and checks the commands in its transcript and the bytes it stores per command
 * in Device.Files. Each test instance registers with MvvmLight's static default messenger in its
 * constructor, so FirmwareProgressMessage values land in m_progress, and unregisters in Dispose,
 * which also deletes every temp file recorded by Write. Images are built in memory, S-record text
 * by Srec and SrecApplication and a minimal ELF by Elf. ConnectBoard sets the HELO reply before
 * connecting, and the reference in it decides which board is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DALDETIA.MB;
using GalaSoft.MvvmLight.Messaging;
using MPModel.Exceptions;
using MPModel.Messages;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// J07: firmware update, embedded modules and client files through IMB.GetFirmwareManager() on
    /// boards 300 and 500 and on the portable board (its USB link reaches the same stand-in). The
    /// images are small ones made here; progress is read from MvvmLight's messenger.
    /// </summary>
    public class FirmwareTests : IDisposable
    {
        /// <summary>
        /// Written at offset 0 of a driver image, it marks the file as encrypted, and
        /// UpdateFirmware then uploads the bytes unchanged.
        /// </summary>
        private const uint EncryptedMark = 0xFFFF1980;
        private readonly List<string> m_files = new List<string>();
        /// <summary>
        /// Values are kept in arrival order; xUnit builds a new instance for each test, so the list
        /// starts empty every time.
        /// </summary>
        private readonly List<int> m_progress = new List<int>();

        public FirmwareTests()
        {
            // The registration goes on the shared Messenger.Default with this instance as the
            // recipient, which is exactly what Dispose removes.
            Messenger.Default.Register<FirmwareProgressMessage>(this, m => m_progress.Add(m.ProgressValue));
        }

        public void Dispose()
        {
            Messenger.Default.Unregister(this);
            // File.Delete does not throw for a path that was never created, such as a download
            // target when a test fails early.
            m_files.ForEach(File.Delete);
        }

        private string Write(byte[] content, string extension = ".bin")
        {
            // A GUID in N format keeps temp names from colliding between tests.
            string path = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N") + extension);
            File.WriteAllBytes(path, content);
            m_files.Add(path);
            return path;
        }

        /// <summary>S1 records (16-bit address, unchecked checksum 00) for each (address, data).</summary>
        private static byte[] Srec(params Tuple<int, byte[]>[] records)
        {
            var text = new StringBuilder("S0030000FC\n");
            foreach (var r in records)
            {
                // The count byte covers the two address bytes, the data and the checksum byte: 4
                // data bytes give 07.
                text.Append("S1").Append((r.Item2.Length + 3).ToString("X2")).Append(r.Item1.ToString("X4"))
                    .Append(BitConverter.ToString(r.Item2).Replace("-", "")).Append("00\n");
            }
            // Fixed S0 and S9 records wrap the data records; called with no records, as in the
            // refusal test, the file holds no data at all.
            return Encoding.ASCII.GetBytes(text.Append("S9030000FC\n").ToString());
        }

        private static Tuple<int, byte[]> Rec(int address, params byte[] data)
        {
            return Tuple.Create(address, data);
        }

        /// <summary>
        /// An application image of 112 bytes at 0x1000: module name at image offset 10, and the
        /// three big-endian size words at 82, 90 and 98 (256 + 32 + 16 = 0x130).
        /// </summary>
        private static byte[] SrecApplication(string moduleName)
        {
            // Bytes 82-85, 90-93 and 98-101 are the three big-endian words: byte 84 set to 1 gives
            // 0x100, byte 93 set to 0x20 gives 0x20 and byte 101 set to 0x10 gives 0x10, summing
            // to the 0x130 seen in FMPM.
            var image = new byte[112];
            Encoding.ASCII.GetBytes(moduleName).CopyTo(image, 10);
            image[84] = 1;
            image[93] = 0x20;
            image[101] = 0x10;
            // Seven 16-byte records at 0x1000, 0x1010 up to 0x1060 cover all 112 bytes with no
            // gap.
            return Srec(Enumerable.Range(0, 7).Select(i => Rec(0x1000 + 16 * i, image.Skip(16 * i).Take(16).ToArray())).ToArray());
        }

        /// <summary>
        /// A 32-bit little-endian ELF shared object with a .data section and a .symtab whose object
        /// symbol "Dir" points into .data, where the module name stands at offset 12.
        /// </summary>
        private static byte[] Elf(ushort machine, string moduleName)
        {
            var data = new byte[44];
            Encoding.ASCII.GetBytes(moduleName).CopyTo(data, 12);
            byte[] strtab = Encoding.ASCII.GetBytes("\0Dir\0");
            byte[] shstrtab = Encoding.ASCII.GetBytes("\0.data\0.symtab\0.strtab\0.shstrtab\0");
            // A symbol entry is 16 bytes; the first 16 stay zero as the null symbol and the
            // second, at offset 16, is Dir with value 0, the start of .data.
            var symtab = new byte[32];
            BitConverter.GetBytes(1).CopyTo(symtab, 16);          // name "Dir"
            BitConverter.GetBytes(44).CopyTo(symtab, 24);         // size
            symtab[28] = 0x11;                                     // global object
            BitConverter.GetBytes((ushort)1).CopyTo(symtab, 30);  // in .data
            // The first 52 bytes are reserved for the ELF header, filled in after the parts are
            // laid out; offsets records where each part starts.
            var body = new List<byte>(new byte[52]);
            var offsets = new List<int>();
            foreach (byte[] part in new[] { data, symtab, strtab, shstrtab })
            {
                offsets.Add(body.Count);
                body.AddRange(part);
            }
            int shoff = body.Count;
            // Each header is ten 32-bit words: name offset into .shstrtab (1, 7, 15, 23), type (1
            // progbits, 2 symtab, 3 strtab), flags, address, offset, size, link, info, alignment,
            // entry size. The symtab links to section 3 (.strtab), its info 1 marks where global
            // symbols start, and its entries are 16 bytes.
            var sections = new[]
            {
                new uint[10],
                new uint[] { 1, 1, 3, 0, (uint)offsets[0], 44, 0, 0, 4, 0 },
                new uint[] { 7, 2, 0, 0, (uint)offsets[1], 32, 3, 1, 4, 16 },
                new uint[] { 15, 3, 0, 0, (uint)offsets[2], (uint)strtab.Length, 0, 0, 1, 0 },
                new uint[] { 23, 3, 0, 0, (uint)offsets[3], (uint)shstrtab.Length, 0, 0, 1, 0 },
            };
            foreach (uint[] header in sections)
            {
                body.AddRange(header.SelectMany(BitConverter.GetBytes));
            }
            byte[] elf = body.ToArray();
            // Identification bytes: the magic, class 1 for 32-bit, data 1 for little-endian, and
            // version 1.
            new byte[] { 0x7F, (byte)'E', (byte)'L', (byte)'F', 1, 1, 1 }.CopyTo(elf, 0);
            var fields = new ushort[] { 3, machine };
            // e_type 3 (shared object) and e_machine go at offset 16; in the ELF machine list 40
            // is ARM and 3 is x86, the latter used as the wrong machine in the refusal test.
            Buffer.BlockCopy(fields, 0, elf, 16, 4);
            BitConverter.GetBytes(1).CopyTo(elf, 20);
            // e_shoff points past all the parts to the section header table.
            BitConverter.GetBytes(shoff).CopyTo(elf, 32);
            // e_ehsize 52, e_phentsize 32, e_phnum 0, e_shentsize 40, e_shnum 5 and e_shstrndx 4,
            // the index of .shstrtab.
            Buffer.BlockCopy(new ushort[] { 52, 32, 0, 40, 5, 4 }, 0, elf, 40, 12);
            return elf;
        }

        private static IMB ConnectBoard(StandIn standIn, string reference)
        {
            // With 500 as the reference, Connect yields a CMP500, which the Mp500 test casts to.
            standIn.Device.Replies["HELO"] = "MP " + reference + " 1.00 2.00";
            return standIn.Connect();
        }

        [Fact]
        public void J07_Mp300_UpdateFirmware_SendsEncryptedDriverAsIsWithHeaderSize()
        {
            var driver = new byte[64];
            BitConverter.GetBytes(EncryptedMark).CopyTo(driver, 0);
            // 0x1234 at offset 16 becomes the first FMPM field in hex, so the size comes from the
            // header rather than from the 64-byte file length.
            BitConverter.GetBytes(0x1234u).CopyTo(driver, 16);    // ExbSizeInMemory
            var info = new FirmwareUpdateInfo();
            info.AddFirmwareFile(FirmwareTypes.MP300Driver, "TC3", "", Write(driver));

            using (var standIn = new StandIn())
            {
                IMB mb = ConnectBoard(standIn, "300");
                mb.GetFirmwareManager().UpdateFirmware(info);

                Assert.Contains("FMDM DRIVER_MP300TC3", standIn.Device.Transcript);
                Assert.Contains(standIn.Device.Transcript, line => line.StartsWith("FMPM 1234 0 4 "));
                Assert.Equal(driver, standIn.Device.Files["FMPM"]);
                Assert.Equal(new[] { 30, 60, 100 }, m_progress);
            }
        }

        [Fact]
        public void J07_Mp300_Applications_ListDownloadSrecAndDelete()
        {
            string application = Write(SrecApplication("APP1"), ".srec");
            using (var standIn = new StandIn())
            {
                // The FMDR reply describes one module, and its date field is read day first.
                standIn.Device.Replies["FMDR"] = "1 2 APP1 MP 4096 10000 20000 100 05/03/2024 10:20:30 0 0 0 1.2";
                IMB mb = ConnectBoard(standIn, "300");

                var module = mb.EmbeddedModules().Single();
                mb.GetFirmwareManager().DownloadApplication(application, true);
                mb.GetFirmwareManager().DeleteApplication("APP1");

                Assert.Equal("APP1", module.Name);
                Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 30), module.Date);
                Assert.Contains(standIn.Device.Transcript, line => line.StartsWith("FMPM 130 0 4 "));
                // The download and the delete together account for the two FMDM APP1 lines.
                Assert.Equal(2, standIn.Device.Transcript.Count(line => line == "FMDM APP1"));
                // The upload is the rebuilt image: 8 header bytes for size and start, the 112
                // image bytes, then 6 trailing bytes of four zeros and a two-byte sum.
                Assert.Equal(8 + 112 + 6, standIn.Device.Files["FMPM"].Length);
            }
        }

        [Fact]
        public void J07_Mp500_FirmwareElfApplicationAndClientFiles()
        {
            byte[] firmware = Encoding.ASCII.GetBytes("firmware image");
            var info = new FirmwareUpdateInfo();
            info.AddFirmwareFile(FirmwareTypes.MP500Firmware, "VELNEZA", "", Write(firmware));
            byte[] elf = Elf(40, "ELFAPP");
            // The target is registered for deletion up front because DownloadClientFile creates
            // it, not Write.
            string received = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N"));
            m_files.Add(received);

            using (var standIn = new StandIn())
            {
                var mb = (CMP500)ConnectBoard(standIn, "500");
                mb.GetFirmwareManager().UpdateFirmware(info);
                // The ELF goes out whole, with its file length in hex as the FMPM size, and the
                // module name is read from the data the Dir symbol points to.
                mb.GetFirmwareManager().DownloadApplication(Write(elf, ".elf"), true);
                mb.UploadClientFile(Write(elf), "/user/app.elf");
                mb.DownloadClientFile("/user/app.elf", received, false);

                Assert.Contains("FMP2 E dc6f9e808a395298c3b395c9b972586f", standIn.Device.Transcript);
                Assert.Equal(firmware, standIn.Device.Files["FMP2"]);
                Assert.Contains(100, m_progress);
                Assert.Contains("FMDM ELFAPP", standIn.Device.Transcript);
                Assert.Contains(standIn.Device.Transcript, line => line.StartsWith("FMPM " + elf.Length.ToString("X") + " 0 4 "));
                Assert.Contains("UPCF /user/app.elf " + elf.Length.ToString("X"), standIn.Device.Transcript);
                Assert.Equal(elf, File.ReadAllBytes(received));
            }
        }

        [Fact]
        public void J07_PortableBoard_FlashesFpgaThroughItsUsbStandIn()
        {
            var fpga = new byte[300];
            // The only non-zero byte is 7, the value VerifyChecksum is expected to carry.
            fpga[0] = 7;
            var info = new FirmwareUpdateInfo();
            info.AddFirmwareFile(FirmwareTypes.Mp007Fpga, "MP007", "", Write(fpga));

            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["EEGS 5"] = "052546310012";
                // The variable routes the USB connection to the StandIn device's port, and the
                // finally block clears it so it does not outlive this test.
                Environment.SetEnvironmentVariable("MPMODEL_USB_LOOPBACK_PORT", standIn.Device.Port.ToString());
                try
                {
                    IMB mb = CManager.GetMBSpy(new CUsbConnection("M07000001"), false);
                    Assert.Equal("9070525F1-0012", mb.Version.Identifier);
                    mb.GetFirmwareManager().UpdateFirmware(info);

                    // Write lines are cut to 14 characters, keeping the command and the
                    // eight-digit offset: 300 bytes go out as 256 at offset 0 and the remaining 44
                    // at 0x100, and 256 of 300 over the 0-70 span is 59.7, reported as 59.
                    Assert.Equal(new[] { "BeginUpload 0 300", "Write 00000000", "Write 00000100", "VerifyChecksum 00000007", "Erase 0", "ProcessValidation 0" },
                        standIn.Device.Transcript.SkipWhile(line => !line.StartsWith("BeginUpload"))
                            .Select(line => line.StartsWith("Write") ? line.Substring(0, 14) : line));
                    // Upload 0-70 (256 then 300 of 300 bytes), checksum 70, erase 70-80, verify 90-100.
                    // Every manager built in the run stays subscribed (MP007FirmwareManager's
                    // constructor), so each value may come more than once.
                    Assert.Equal(new[] { 59, 70, 90 }, m_progress.Distinct());
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MPMODEL_USB_LOOPBACK_PORT", null);
                }
            }
        }

        /// <summary>
        /// S-record images are rebuilt as [size BE][start BE][image, gaps 0xFF][4 x 00][sum BE]
        /// before they are sent (system image: FMPR, no size in the command).
        /// </summary>
        [Theory]
        [InlineData("1000:AABBCCDD", "00000004 00001000 AABBCCDD 00000000 0322")]
        [InlineData("1000:AA|1003:BB", "00000004 00001000 AAFFFFBB 00000000 0377")]
        [InlineData("1002:BB|1000:AA", "00000003 00001000 AAFFBB 00000000 0277")]
        public void J07_SrecImage_IsRebuiltBeforeSending(string records, string expected)
        {
            // Each record is written as hex address, colon, hex data, and records are separated by
            // a bar.
            var recs = records.Split('|').Select(r => r.Split(':'))
                .Select(r => Rec(Convert.ToInt32(r[0], 16), MPModel.Conversions.CHexTools.ConvertHexStringToBytes(r[1]))).ToArray();
            var info = new FirmwareUpdateInfo();
            info.AddFirmwareFile(FirmwareTypes.MP300System, "MP300", "", Write(Srec(recs), ".srec"));

            using (var standIn = new StandIn())
            {
                ConnectBoard(standIn, "300").GetFirmwareManager().UpdateFirmware(info);

                Assert.Contains(standIn.Device.Transcript, line => line.StartsWith("FMPR D0000 30000 10030000 4 "));
                // The two-byte sum adds the size, start and image bytes: 0x04 + 0x10 + 0xAA + 0xBB
                // + 0xCC + 0xDD = 0x322; in the second row the gap is filled with FF, giving
                // 0x377; the third row's records arrive out of order and are placed by address,
                // size 3 from 0x1000.
                Assert.Equal(expected.Replace(" ", ""), BitConverter.ToString(standIn.Device.Files["FMPR"]).Replace("-", ""));
            }
        }

        /// <summary>
        /// Images the code refuses before any upload: an ELF for another machine, an S-record file
        /// without data, an FPGA file no longer than its 36-byte encrypted header.
        /// </summary>
        [Theory]
        [InlineData("500", "elf")]
        [InlineData("300", "srec")]
        [InlineData("300", "fpga")]
        public void J07_WrongImage_IsRefusedBeforeUpload(string board, string kind)
        {
            using (var standIn = new StandIn())
            {
                IFirmwareManager manager = ConnectBoard(standIn, board).GetFirmwareManager();
                if (kind == "elf")
                {
                    // Machine 3 does not match the board, so the ELF is refused.
                    Assert.Throws<CMPException>(() => manager.DownloadApplication(Write(Elf(3, "X86APP")), true));
                }
                else if (kind == "srec")
                {
                    // Srec with no records gives a file with nothing to load.
                    Assert.Throws<CMPException>(() => manager.DownloadApplication(Write(Srec()), true));
                }
                else
                {
                    var info = new FirmwareUpdateInfo();
                    // A 36-byte file is no longer than the encrypted header, so it holds nothing
                    // to flash.
                    info.AddFirmwareFile(FirmwareTypes.MP300Fpga, "TC3", "", Write(new byte[36]), 1000);
                    Assert.Throws<CMPException>(() => manager.UpdateFirmware(info));
                }

                // For every refused image, none of the upload or module commands reaches the
                // device.
                Assert.DoesNotContain(standIn.Device.Transcript, line => line.StartsWith("FMPM") || line.StartsWith("FMPF") || line.StartsWith("FMDM"));
            }
        }
    }
}
