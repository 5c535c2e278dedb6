using System;
using System.Collections.Generic;

namespace DALDETIA.SmartCard.FeliCa
{
    /// <summary>
    /// Common part of the answers to the FeliCa commands without encryption: IDm (8 bytes),
    /// Status Flag 1 and Status Flag 2 (00 00 when the command succeeded). The coupler returns the
    /// answer bytes in hexadecimal, in one or several arguments.
    /// </summary>
    public abstract class CFeliCaResponse
    {
        /// <summary>Size of the card identifier.</summary>
        private const int IDM_LENGTH = 8;

        /// <summary>
        /// Decodes the answer of the card.
        /// </summary>
        /// <param name="answer">Arguments of the coupler's reply.</param>
        protected CFeliCaResponse(string[] answer)
        {
            List<byte> bytes = CHexArguments.ToBytes(answer);
            if (bytes.Count < IDM_LENGTH + 2)
            {
                throw new FormatException("A FeliCa answer holds the IDm and two status flags (" + bytes.Count + " bytes received)");
            }

            Idm = bytes.GetRange(0, IDM_LENGTH).ToArray();
            StatusFlag1 = bytes[IDM_LENGTH];
            StatusFlag2 = bytes[IDM_LENGTH + 1];
            Parameters = bytes.GetRange(IDM_LENGTH + 2, bytes.Count - IDM_LENGTH - 2).ToArray();
        }

        /// <summary>Gets the identifier of the card.</summary>
        public byte[] Idm { get; private set; }

        /// <summary>Gets Status Flag 1: 00 on success, else the location of the error.</summary>
        public byte StatusFlag1 { get; private set; }

        /// <summary>Gets Status Flag 2: 00 on success, else the error code.</summary>
        public byte StatusFlag2 { get; private set; }

        /// <summary>Gets the bytes after the status flags.</summary>
        protected byte[] Parameters { get; private set; }
    }
}
