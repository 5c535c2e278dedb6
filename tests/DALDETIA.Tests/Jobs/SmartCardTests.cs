using System;
using System.Collections.Generic;
using System.Linq;
using DALDETIA.Protocol;
using DALDETIA.SmartCard.P7816_3;
using DALDETIA.SmartCard.P7816_4;
using MPModel.Enums;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// Rules of the smart-card library the exchange jobs rest on: command APDUs on the wire and
    /// responses back, BER-TLV headers, PPS frames.
    /// </summary>
    public class SmartCardTests
    {
        /// <summary>
        /// How a command APDU goes on the wire (CLSA) and how the reply becomes data + SW: Lc and
        /// Le are left out when absent, and extended lengths carry the marker bit 30.
        /// </summary>
        [Theory]
        [InlineData("00A4040C", "A0000002471001", 0, "CLSA 1 00A4040C 07 A0000002471001")]
        [InlineData("00B00000", null, 4, "CLSA 1 00B00000 04")]
        [InlineData("00D60000", "0102", 0x200, "CLSA 1 00D60000 40000002 0102 40000200")]
        public void ApduFraming(string header, string data, int ne, string line)
        {
            byte[] h = Hex(header);
            using (var standIn = new StandIn())
            {
                standIn.Device.Replies["CLSA"] = "6282 03 AABBCC";
                var reader = (IR14443)standIn.Connect().GetCoupler(EMPCoupler.CL2).GetProtocolInterface(EProtocolInterface.R14443_TypeA);

                CRApdu response = reader.SendAPDU(new CCApdu(h[0], h[1], h[2], h[3], data == null ? null : Hex(data), ne));

                Assert.Equal(line, standIn.Device.Transcript.Last());
                Assert.Equal("AABBCC", ToHex(response.DataOut));
                Assert.Equal("6282", response.SW);
            }
        }

        /// <summary>BER-TLV headers as the passport files carry them.</summary>
        [Theory]
        [InlineData("600B5F01", 1, 1, 11, 1)]
        [InlineData("5F1F03414243", 2, 1, 3, 1)]
        [InlineData("7F618201000102", 2, 3, 256, 1)]
        [InlineData("8701AA00009902", 1, 1, 1, 2)]
        [InlineData("6080", 0, 0, 0, 0)]
        public void TlvHeaders(string bytes, int tagLength, int lengthSize, int lengthValue, int count)
        {
            List<CDataObjectTLV> list = CDataObjectTLV.GetDOList(Hex(bytes));
            Assert.Equal(count, list.Count);
            if (count > 0)
            {
                Assert.Equal(new[] { tagLength, lengthSize, lengthValue }, new[] { list[0].TagLength, list[0].LengthSize, list[0].LengthValue });
            }
        }

        /// <summary>PPS: PPSS added when absent, PPS1..3 read as PPS0 announces, PCK recomputed.</summary>
        [Theory]
        [InlineData("FF1194", "FF11947A")]
        [InlineData("1194", "FF11947A")]
        [InlineData("FF7094020155", "FF7094020118")]
        [InlineData("3094", null)]
        public void PpsFrames(string request, string frame)
        {
            if (frame == null)
            {
                Assert.Throws<ArgumentException>(() => new CPps(Hex(request)));
                return;
            }
            Assert.Equal(frame, new CPps(Hex(request)).ToString());
        }

        private static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        private static string ToHex(IEnumerable<byte> bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
