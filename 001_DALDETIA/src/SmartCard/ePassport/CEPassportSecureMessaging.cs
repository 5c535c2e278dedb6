using System;
using System.Collections.Generic;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Command APDU protected by secure messaging (ICAO 9303 part 11 §9.8.6): CLA with bits
    /// 0C set, data enciphered in DO'87', expected length in DO'97' and the MAC of the header,
    /// the data objects and the incremented Send Sequence Counter in DO'8E'.
    /// </summary>
    public class CEPassportSecureMessaging : CCApdu
    {
        /// <summary>CLA of a command with secure messaging (header authenticated).</summary>
        private const byte SM_CLA = 0x0C;

        /// <summary>
        /// Builds the protected command. The SSC of the protocol is incremented.
        /// </summary>
        /// <param name="protectionProtocol">Protocol holding the session keys and the SSC.</param>
        /// <param name="ins">Instruction byte.</param>
        /// <param name="p1">Parameter 1.</param>
        /// <param name="p2">Parameter 2.</param>
        /// <param name="data">Plain command data, or null.</param>
        /// <param name="ne">Expected length of the plain response data; 0 when none. Above 256 the
        /// extended form is used (65536 for 'all').</param>
        public CEPassportSecureMessaging(IProtectionProtocol protectionProtocol, byte ins, byte p1, byte p2, byte[] data, int ne)
            : base(SM_CLA, ins, p1, p2, Protect(protectionProtocol, ins, p1, p2, data, ne), ne > 0x100 ? 0x10000 : 0x100)
        {
        }

        /// <summary>
        /// Builds DO'87' (when data), DO'97' (when ne) and DO'8E'.
        /// </summary>
        private static byte[] Protect(IProtectionProtocol protocol, byte ins, byte p1, byte p2, byte[] data, int ne)
        {
            if (protocol == null)
            {
                throw new ArgumentNullException("protectionProtocol");
            }
            IncrementSSC(protocol);

            List<byte> objects = new List<byte>();
            if (data != null && data.Length > 0)
            {
                byte[] encrypted = protocol.EncryptData(protocol.AddPadding(data, data.Length, true), true);
                objects.Add(0x87);
                objects.AddRange(EncodeLength(encrypted.Length + 1));
                objects.Add(0x01);
                objects.AddRange(encrypted);
            }
            if (ne > 0)
            {
                objects.Add(0x97);
                if (ne > 0x100)
                {
                    objects.Add(0x02);
                    objects.Add((byte)(ne >> 8));
                    objects.Add((byte)ne);
                }
                else
                {
                    objects.Add(0x01);
                    objects.Add((byte)ne);
                }
            }

            byte[] header = protocol.AddPadding(new byte[] { SM_CLA, ins, p1, p2 }, 4, true);
            List<byte> macInput = new List<byte>(protocol.SSC);
            macInput.AddRange(header);
            macInput.AddRange(objects);
            byte[] mac = protocol.CalculateMAC(protocol.AddPadding(macInput.ToArray(), macInput.Count, true), true);

            objects.Add(0x8E);
            objects.Add(0x08);
            for (int i = 0; i < 8; i++)
            {
                objects.Add(mac[i]);
            }
            return objects.ToArray();
        }

        /// <summary>
        /// Adds 1 to the Send Sequence Counter (big-endian).
        /// </summary>
        internal static void IncrementSSC(IProtectionProtocol protocol)
        {
            byte[] ssc = protocol.SSC;
            if (ssc == null)
            {
                throw new InvalidOperationException("No session keys: the protection protocol must be performed first");
            }
            for (int i = ssc.Length - 1; i >= 0; i--)
            {
                if (++ssc[i] != 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Encodes a BER length (short form, or 81 / 82 followed by the length).
        /// </summary>
        internal static byte[] EncodeLength(int length)
        {
            if (length < 0x80)
            {
                return new[] { (byte)length };
            }
            if (length <= 0xFF)
            {
                return new byte[] { 0x81, (byte)length };
            }
            return new byte[] { 0x82, (byte)(length >> 8), (byte)length };
        }
    }
}
