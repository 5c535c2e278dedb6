/*
 * Tests the library's BAC and secure-messaging code against a passport chip that the test computes
 * itself. Device.Computed routes each CLSA line to Chip.Answer, which derives its keys from the
 * MRZ at construction, sets the session keys and send sequence counter when it handles EXTERNAL
 * AUTHENTICATE, and only then can answer secure commands. The main test compares the library's
 * keys with fixed expected values and with the chip's own, then reads EF.COM and DG1. The other
 * tests cover a chip built from another MRZ, malformed MRZs, EAC without prior access, and a fixed
 * secure-messaging vector in which the counter advances by two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DALDETIA.Protocol;
using DALDETIA.Protocol.ePassport;
using DALDETIA.SmartCard.ePassport;
using DALDETIA.SmartCard.P7816_4;
using MPModel.Enums;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// J59: an electronic passport read over ISO 14443 through BAC secure messaging, and the
    /// rules it rests on (BAC keys, secure messaging, checked inputs). The chip is
    /// played by the test with its own cryptography (System.Security.Cryptography), not by the
    /// library's classes.
    /// </summary>
    public class EPassportTests
    {
        /// <summary>ICAO 9303 part 11 worked example: document L898902C, born 690806, expires 940623.</summary>
        private const string Mrz = "L898902C<369080619406236";

        [Fact]
        public void BacThenEfComAndDg1AreReadThroughSecureMessaging()
        {
            var chip = new Chip(Mrz);
            // Files are keyed by the file identifier in hex, as the decrypted SELECT data is
            // looked up in SecureAnswer.
            chip.Files["011E"] = Hex("600B5F0104303130375C026175");
            chip.Files["0101"] = Hex("611C5F1F19").Concat(Encoding.ASCII.GetBytes("P<UTOERIKSSON<<ANNA<MARIA")).ToArray();
            using (var standIn = new StandIn())
            {
                // Each CLSA line's arguments go to chip.Answer, and its return string becomes the
                // device reply.
                standIn.Device.Computed["CLSA"] = chip.Answer;
                var reader = (IR14443)standIn.Connect().GetCoupler(EMPCoupler.CL2).GetProtocolInterface(EProtocolInterface.R14443_TypeA);

                var bac = new CBacProtection();
                bac.PerformProtection(reader, new CBacProtectionArgs { MrzInformation = Mrz });
                var keys = (CBac)bac.ProtectionProtocol;
                Assert.Equal("AB94FDECF2674FDFB9B391F85D7F76F2", ToHex(keys.Kenc_a.Concat(keys.Kenc_b)));
                Assert.Equal("7962D9ECE03D1ACD4C76089DCE131543", ToHex(keys.Kmac_a.Concat(keys.Kmac_b)));
                // Agreement here means both sides derived the same session keys from the exchanged
                // randoms.
                Assert.Equal(ToHex(chip.SessionKeys), ToHex(keys.SessionKeys));

                Assert.Equal("600B5F0104303130375C026175", ToHex(new CEF_Com(keys, reader).GetCompleteData()));
                var dg1 = new CEF_DG1(keys, reader);
                // DG1 is the 5 header bytes plus the 25 ASCII name characters, 30 bytes in all.
                Assert.Equal(30, dg1.GetCompleteData().Length);
                Assert.Equal("P<UTOERIKSSON<<ANNA<MARIA", dg1.MRZ);

                string[] lines = standIn.Device.Transcript.Where(l => l.StartsWith("CLSA")).ToArray();
                Assert.Equal("CLSA 1 00A4040C 07 A0000002471001", lines[0]);
                Assert.Equal("CLSA 1 00840000 08", lines[1]);
                // 0x28 is 40 bytes: a 32-byte cryptogram plus an 8-byte MAC, with Le also 0x28 for
                // the chip's equal-sized answer.
                Assert.StartsWith("CLSA 1 00820000 28 ", lines[2]);
                Assert.EndsWith(" 28", lines[2]);
                // After the three plain BAC commands, every line uses CLA 0C, the secure-messaging
                // class that Chip.Answer sends to SecureAnswer.
                Assert.All(lines.Skip(3), l => Assert.StartsWith("CLSA 1 0C", l));
                // That is 3 plain lines plus 6 secure ones for the EF.COM and DG1 selects and
                // reads.
                Assert.Equal(9, lines.Length);
            }
        }

        [Fact]
        public void BacRejectsAChipThatDoesNotKnowTheMrz()
        {
            // Only the last check digit differs, so the chip's MAC keys differ. Its check of the
            // EXTERNAL AUTHENTICATE MAC fails, and it answers 6300, which must appear in the
            // thrown message.
            var chip = new Chip("L898902C<369080619406237");
            using (var standIn = new StandIn())
            {
                standIn.Device.Computed["CLSA"] = chip.Answer;
                var reader = (IR14443)standIn.Connect().GetCoupler(EMPCoupler.CL2).GetProtocolInterface(EProtocolInterface.R14443_TypeB);

                // Assert.Throws needs the exact type, so this expects a plain Exception and not a
                // subclass.
                Exception error = Assert.Throws<Exception>(() => new CBacProtection().PerformProtection(reader, new CBacProtectionArgs { MrzInformation = Mrz }));
                Assert.Contains("6300", error.Message);
            }
        }

        [Theory]
        [InlineData("L898902C<36908061940623")]
        [InlineData("")]
        public void BacChecksTheMrzBeforeAnyApdu(string mrz)
        {
            using (var standIn = new StandIn())
            {
                var reader = (IR14443)standIn.Connect().GetCoupler(EMPCoupler.CL2).GetProtocolInterface(EProtocolInterface.R14443_TypeA);

                // A 23-character MRZ and an empty one are both refused before anything is sent.
                Assert.Throws<ArgumentException>(() => new CBacProtection().PerformProtection(reader, new CBacProtectionArgs { MrzInformation = mrz }));
                Assert.DoesNotContain(standIn.Device.Transcript, l => l.StartsWith("CLSA"));
            }
        }

        [Fact]
        public void EacNeedsAnEstablishedFirstAccess()
        {
            Assert.Throws<ArgumentException>(() => new CEacProtection().PerformProtection(null, new CEacProtectionArgs()));
        }

        /// <summary>
        /// ICAO 9303 part 11 worked example of secure messaging: SELECT EF.COM wrapped with
        /// KSenc/KSmac and SSC 887022120C06C226, and the chip's answer unwrapped (SSC + 2).
        /// </summary>
        [Fact]
        public void SecureMessagingMatchesTheIcaoExample()
        {
            // The counter starts at C226. Wrapping the command raises it to C227, and unwrapping
            // the response raises it to C228.
            var bac = new CBac { SSC = Hex("887022120C06C226") };
            byte[] ksenc = Hex("979EC13B1CBFE9DCD01AB0FED307EAE5"), ksmac = Hex("F1CB1F1FB5ADF208806B89DC579DC1F8");
            Array.Copy(ksenc, bac.KSenc_a, 8);
            Array.Copy(ksenc, 8, bac.KSenc_b, 0, 8);
            Array.Copy(ksmac, bac.KSmac_a, 8);
            Array.Copy(ksmac, 8, bac.KSmac_b, 0, 8);

            var command = new CEPassportSecureMessaging(bac, 0xA4, 0x02, 0x0C, Hex("011E"), 0);
            Assert.Equal("0CA4020C" + "8709016375432908C044F68E08BF8B92D635FF24F8", ToHex(new[] { command.Cla, command.Ins, command.P1, command.P2 }.Concat(command.Command)));

            var response = new CEPassportSecureMessagingResponse(bac, Hex("990290008E08FA855A5D4C50A8ED"), 0x90, 0x00);
            Assert.Equal("9000", response.SW);
            Assert.Equal("887022120C06C228", ToHex(bac.SSC));

            // Replaying the same response now computes the MAC over C229. It no longer matches, so
            // the constructor throws CryptographicException.
            Assert.Throws<CryptographicException>(() => new CEPassportSecureMessagingResponse(bac, Hex("990290008E08FA855A5D4C50A8ED"), 0x90, 0x00));
        }

        #region The chip, played by the test

        /// <summary>
        /// A passport chip: BAC mutual authentication and secure messaging (ICAO 9303 part 11),
        /// SELECT by file identifier and READ BINARY on its files, answering the CLSA line.
        /// </summary>
        private sealed class Chip
        {
            /// <summary>
            /// The chip's random and key share are fixed, so the session keys and the transcript
            /// are the same on every run.
            /// </summary>
            private static readonly byte[] RndIcc = Hex("4608F91988702212");
            private static readonly byte[] Kicc = Hex("0B4F80323EB3191CB04970CB4052790B");
            private readonly byte[] m_kenc;
            private readonly byte[] m_kmac;
            private byte[] m_ksenc;
            private byte[] m_ksmac;
            private byte[] m_ssc;
            private byte[] m_selected;

            public Chip(string mrz)
            {
                // The key seed is the first 16 bytes of SHA-1 over the MRZ string; Derive with
                // counters 1 and 2 turns it into the encryption and MAC keys.
                byte[] seed = Sha1(Encoding.ASCII.GetBytes(mrz)).Take(16).ToArray();
                m_kenc = Derive(seed, 1);
                m_kmac = Derive(seed, 2);
            }

            public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

            public byte[] SessionKeys
            {
                // Before EXTERNAL AUTHENTICATE is handled, m_ksenc is null, so reading this throws
                // ArgumentNullException from Concat.
                get { return m_ksenc.Concat(m_ksmac).ToArray(); }
            }

            /// <summary>Arguments: coupler, header, [Lc, data], [Le]; reply: SW [length data].</summary>
            public string Answer(string[] args)
            {
                byte[] header = Hex(args[1]);
                // Data is present only when an Lc and data argument follow the header, so GET
                // CHALLENGE gets an empty array.
                byte[] data = args.Length >= 4 ? Hex(args[3]) : new byte[0];
                // CLA 0C marks secure messaging and needs the session state set up by the 0x82
                // branch.
                if (header[0] == 0x0C)
                {
                    return SecureAnswer(header, data);
                }
                switch (header[1])
                {
                    case 0x84:
                        return "9000 08 " + ToHex(RndIcc);
                    case 0x82:
                        // The 40-byte data is a 32-byte cryptogram followed by an 8-byte MAC over
                        // it under the MRZ MAC key.
                        byte[] eifd = data.Take(32).ToArray();
                        if (ToHex(Mac(m_kmac, eifd)) != ToHex(data.Skip(32)))
                        {
                            return "6300";
                        }
                        byte[] s = TripleDes(m_kenc, eifd, false);
                        byte[] rndIfd = s.Take(8).ToArray();
                        // The decrypted block holds the terminal random in bytes 0 to 7, the
                        // echoed chip random in bytes 8 to 15 (not checked here), and the terminal
                        // key share in bytes 16 to 31. Xoring that share with Kicc gives the
                        // session seed.
                        byte[] seed = s.Skip(16).Select((b, i) => (byte)(b ^ Kicc[i])).ToArray();
                        m_ksenc = Derive(seed, 1);
                        m_ksmac = Derive(seed, 2);
                        // The counter is the last 4 bytes of the chip random followed by the last
                        // 4 bytes of the terminal random.
                        m_ssc = RndIcc.Skip(4).Concat(rndIfd.Skip(4)).ToArray();
                        // The reply plaintext is the chip random, the terminal random and Kicc, 32
                        // bytes in all, so no padding is needed.
                        byte[] eicc = TripleDes(m_kenc, RndIcc.Concat(rndIfd).Concat(Kicc).ToArray(), true);
                        return "9000 28 " + ToHex(eicc.Concat(Mac(m_kmac, eicc)));
                    default:
                        // Any other plain command, such as the application SELECT, just succeeds.
                        return "9000";
                }
            }

            private string SecureAnswer(byte[] header, byte[] data)
            {
                // The counter is raised once for the command and again before the response is
                // MACed, so each exchange advances it by two.
                Increment(m_ssc);
                Dictionary<byte, byte[]> objects = Objects(data);
                // The MAC covers the counter, the padded header and all data except the trailing
                // 10 bytes (tag 8E, length 08 and the MAC). So the 8E object must come last.
                byte[] macInput = m_ssc.Concat(Pad(header)).Concat(data.Take(data.Length - 10)).ToArray();
                if (ToHex(Mac(m_ksmac, macInput)) != ToHex(objects[0x8E]))
                {
                    return "6988";
                }
                // The first byte of the 87 object is the padding indicator and is skipped before
                // decrypting.
                byte[] plain = objects.ContainsKey(0x87) ? Unpad(TripleDes(m_ksenc, objects[0x87].Skip(1).ToArray(), false)) : new byte[0];
                byte[] answer = new byte[0];
                if (header[1] == 0xA4)
                {
                    // An identifier missing from Files throws KeyNotFoundException out of the
                    // handler.
                    m_selected = Files[ToHex(plain)];
                }
                else
                {
                    // The READ BINARY offset is P1 and P2 as one big-endian number; the length is
                    // the first byte of the 97 object.
                    answer = m_selected.Skip((header[2] << 8) | header[3]).Take(objects[0x97][0]).ToArray();
                }

                Increment(m_ssc);
                byte[] reply = new byte[0];
                if (answer.Length > 0)
                {
                    byte[] cryptogram = TripleDes(m_ksenc, Pad(answer), true);
                    // The 87 length counts the cryptogram plus the 01 indicator byte.
                    reply = new byte[] { 0x87, (byte)(cryptogram.Length + 1), 0x01 }.Concat(cryptogram).ToArray();
                }
                reply = reply.Concat(Hex("99029000")).ToArray();
                // The response MAC covers the counter followed by the 87 and 99 objects built so
                // far.
                reply = reply.Concat(new byte[] { 0x8E, 0x08 }).Concat(Mac(m_ksmac, m_ssc.Concat(reply).ToArray())).ToArray();
                return "9000 " + reply.Length.ToString("X2") + " " + ToHex(reply);
            }

            /// <summary>Data objects with one-byte tags and short lengths.</summary>
            private static Dictionary<byte, byte[]> Objects(byte[] data)
            {
                var objects = new Dictionary<byte, byte[]>();
                // Each step jumps over the tag, the one length byte and the value. A repeated tag
                // keeps its last value.
                for (int i = 0; i < data.Length; i += 2 + data[i + 1])
                {
                    objects[data[i]] = data.Skip(i + 2).Take(data[i + 1]).ToArray();
                }
                return objects;
            }

            private static void Increment(byte[] counter)
            {
                // Big-endian increment: add 1 to the last byte and carry leftwards only while a
                // byte wraps to 0. For example, ...C2FF becomes ...C300.
                for (int i = counter.Length - 1; i >= 0 && ++counter[i] == 0; i--)
                {
                }
            }
        }

        private static byte[] Sha1(byte[] data)
        {
            using (SHA1 sha = SHA1.Create())
            {
                return sha.ComputeHash(data);
            }
        }

        /// <summary>Key = SHA-1(seed || 0000000c), first 16 bytes, DES parity bits set odd.</summary>
        private static byte[] Derive(byte[] seed, byte c)
        {
            // The low bit of each byte is set so the byte has an odd number of ones. For example,
            // 0x02 has one one in its upper seven bits, so its low bit stays 0.
            return Sha1(seed.Concat(new byte[] { 0, 0, 0, c }).ToArray()).Take(16)
                .Select(b => (byte)((b & 0xFE) | (Convert.ToString(b >> 1, 2).Count(x => x == '1') % 2 == 0 ? 1 : 0))).ToArray();
        }

        private static byte[] Pad(byte[] data)
        {
            // Always appends 0x80 and then zeros up to a multiple of 8. A 4-byte input becomes 8
            // bytes, and an 8-byte input becomes 16.
            return data.Concat(new byte[] { 0x80 }).Concat(new byte[7 - data.Length % 8]).ToArray();
        }

        private static byte[] Unpad(byte[] data)
        {
            // Cuts at the last 0x80. If there is none, LastIndexOf gives -1 and Take returns an
            // empty array.
            return data.Take(Array.LastIndexOf(data, (byte)0x80)).ToArray();
        }

        /// <summary>
        /// Zero IV with no padding, so the data must already be a multiple of 8 bytes; the 16-byte
        /// keys make this two-key triple DES.
        /// </summary>
        private static byte[] TripleDes(byte[] key, byte[] data, bool encrypt)
        {
            using (TripleDES des = TripleDES.Create())
            {
                des.Mode = CipherMode.CBC;
                des.Padding = PaddingMode.None;
                ICryptoTransform t = encrypt ? des.CreateEncryptor(key, new byte[8]) : des.CreateDecryptor(key, new byte[8]);
                return t.TransformFinalBlock(data, 0, data.Length);
            }
        }

        /// <summary>ISO 9797-1 MAC algorithm 3: DES-CBC with K1 over the padded data, then D(K2), E(K1).</summary>
        private static byte[] Mac(byte[] key, byte[] data)
        {
            byte[] padded = Pad(data);
            using (DES des = DES.Create())
            {
                des.Padding = PaddingMode.None;
                byte[] k1 = key.Take(8).ToArray();
                // DES.Create starts in CBC mode, so this is CBC with a zero IV; only the final
                // block is kept.
                byte[] last = des.CreateEncryptor(k1, new byte[8]).TransformFinalBlock(padded, 0, padded.Length).Skip(padded.Length - 8).ToArray();
                des.Mode = CipherMode.ECB;
                // The ECB steps take no IV, so null is passed.
                last = des.CreateDecryptor(key.Skip(8).ToArray(), null).TransformFinalBlock(last, 0, 8);
                return des.CreateEncryptor(k1, null).TransformFinalBlock(last, 0, 8);
            }
        }

        #endregion

        private static byte[] Hex(string hex)
        {
            // Two hex digits per byte; a trailing odd digit is ignored.
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        private static string ToHex(IEnumerable<byte> bytes)
        {
            // Upper-case pairs with no separators, the form the expected strings and the chip's
            // Files keys use.
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
