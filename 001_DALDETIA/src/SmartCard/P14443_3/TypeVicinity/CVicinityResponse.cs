using System;
using System.Collections.Generic;

namespace DALDETIA.SmartCard.P14443_3.TypeVicinity
{
    /// <summary>
    /// Response of a vicinity card (ISO 15693-3): a flags byte, then the error code when bit 1
    /// of the flags is set, else the parameters of the answer. Decode reads the answer as the
    /// coupler returns it: the response bytes in hexadecimal, in one or several arguments.
    /// </summary>
    public abstract class CVicinityResponse
    {
        /// <summary>Error flag of the response flags.</summary>
        private const byte ERROR_FLAG = 0x01;

        #region Properties
        /// <summary>Gets the response flags.</summary>
        public byte Flags { get; private set; }

        /// <summary>Gets whether the card answered with an error.</summary>
        public bool IsError
        {
            get { return (Flags & ERROR_FLAG) != 0; }
        }

        /// <summary>Gets the error code of the card; 0 when the card answered without error.</summary>
        public byte ErrorCode { get; private set; }

        /// <summary>Gets the parameters of the answer, after the flags; empty on error.</summary>
        public byte[] Data { get; private set; }
        #endregion

        /// <summary>
        /// Builds an empty response.
        /// </summary>
        protected CVicinityResponse()
        {
            Data = new byte[0];
        }

        /// <summary>
        /// Decodes the answer of the card.
        /// </summary>
        /// <param name="answer">Arguments of the coupler's reply: the response bytes in hexadecimal.
        /// Null or empty when the card did not answer.</param>
        public void Decode(string[] answer)
        {
            List<byte> bytes = CHexArguments.ToBytes(answer);

            Flags = 0;
            ErrorCode = 0;
            Data = new byte[0];
            if (bytes.Count == 0)
            {
                return;
            }

            Flags = bytes[0];
            if (IsError)
            {
                ErrorCode = bytes.Count > 1 ? bytes[1] : (byte)0;
                return;
            }

            Data = bytes.GetRange(1, bytes.Count - 1).ToArray();
            DecodeParameters(Data);
        }

        /// <summary>
        /// Decodes the parameters of an answer without error. Nothing to do by default.
        /// </summary>
        /// <param name="parameters">Bytes after the flags.</param>
        protected virtual void DecodeParameters(byte[] parameters)
        {
        }
    }
}
