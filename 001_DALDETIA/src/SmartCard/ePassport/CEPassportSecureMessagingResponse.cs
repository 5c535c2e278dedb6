using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Response APDU protected by secure messaging (ICAO 9303 part 11 §9.8.6): the MAC in DO'8E'
    /// is checked over the incremented Send Sequence Counter and the other data objects, DO'87' is
    /// deciphered and the status word is taken from DO'99'. The frame then holds the plain data
    /// followed by SW1 SW2, as a plain response APDU. A response without DO'8E' (an error status
    /// sent in plain) is kept as it is.
    /// </summary>
    public class CEPassportSecureMessagingResponse : CRApdu
    {
        /// <summary>
        /// Unprotects the response. The SSC of the protocol is incremented.
        /// </summary>
        /// <param name="protectionProtocol">Protocol holding the session keys and the SSC.</param>
        /// <param name="dataOut">Response data as received (the data objects).</param>
        /// <param name="sw1">SW1 as received.</param>
        /// <param name="sw2">SW2 as received.</param>
        /// <exception cref="CryptographicException">The MAC of the response is wrong.</exception>
        public CEPassportSecureMessagingResponse(IProtectionProtocol protectionProtocol, byte[] dataOut, byte sw1, byte sw2)
        {
            if (protectionProtocol == null)
            {
                throw new ArgumentNullException("protectionProtocol");
            }
            CEPassportSecureMessaging.IncrementSSC(protectionProtocol);

            byte[] plain = new byte[0];
            List<CDataObjectTLV> objects = CDataObjectTLV.GetDOList(dataOut);
            CDataObjectTLV mac = objects.FirstOrDefault(o => o.TagEquals(0x8E));
            if (mac != null)
            {
                List<byte> macInput = new List<byte>(protectionProtocol.SSC);
                foreach (CDataObjectTLV dataObject in objects.Where(o => o.TagEquals(0x87) || o.TagEquals(0x99)))
                {
                    macInput.AddRange(dataObject.GetCompleteDataObject());
                }
                byte[] expected = protectionProtocol.CalculateMAC(protectionProtocol.AddPadding(macInput.ToArray(), macInput.Count, true), true);
                if (!expected.Take(8).SequenceEqual(mac.Value))
                {
                    throw new CryptographicException("Secure messaging: the MAC of the response is not correct");
                }

                CDataObjectTLV encrypted = objects.FirstOrDefault(o => o.TagEquals(0x87));
                if (encrypted != null && encrypted.Value.Length > 1)
                {
                    byte[] cryptogram = encrypted.Value.Skip(1).ToArray();
                    byte[] padded = protectionProtocol.DecryptData(cryptogram, true);
                    plain = protectionProtocol.AddPadding(padded, padded.Length, false);
                }

                CDataObjectTLV status = objects.FirstOrDefault(o => o.TagEquals(0x99));
                if (status != null && status.Value.Length == 2)
                {
                    sw1 = status.Value[0];
                    sw2 = status.Value[1];
                }
            }

            byte[] frame = new byte[plain.Length + 2];
            Array.Copy(plain, frame, plain.Length);
            frame[plain.Length] = sw1;
            frame[plain.Length + 1] = sw2;
            WriteData(0, frame, frame.Length);
        }
    }
}
