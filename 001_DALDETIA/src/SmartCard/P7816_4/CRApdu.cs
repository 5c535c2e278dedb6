using System;

namespace DALDETIA.SmartCard.P7816_4
{
    /// <summary>
    /// Response APDU (ISO 7816-4): response data followed by the status bytes SW1 SW2. The bytes
    /// are written as received through WriteData.
    /// </summary>
    public class CRApdu : CFrame
    {
        /// <summary>
        /// Gets the response data, without the status bytes.
        /// </summary>
        public new byte[] Data
        {
            get { return NBBytes < 2 ? new byte[0] : ReadData(0, NBBytes - 2); }
        }

        /// <summary>
        /// Gets the response data, without the status bytes.
        /// </summary>
        public byte[] DataOut
        {
            get { return Data; }
        }

        /// <summary>
        /// Gets the first status byte.
        /// </summary>
        public byte Sw1
        {
            get { return GetStatusByte(2); }
        }

        /// <summary>
        /// Gets the second status byte.
        /// </summary>
        public byte Sw2
        {
            get { return GetStatusByte(1); }
        }

        /// <summary>
        /// Gets the status word as four hexadecimal digits, e.g. "9000".
        /// </summary>
        public string SW
        {
            get { return Sw1.ToString("X2") + Sw2.ToString("X2"); }
        }

        /// <summary>
        /// Reads the byte at position NBBytes - fromEnd.
        /// </summary>
        private byte GetStatusByte(int fromEnd)
        {
            if (NBBytes < 2)
            {
                throw new InvalidOperationException("The response APDU holds no status word");
            }
            return ReadData(NBBytes - fromEnd, 1)[0];
        }
    }
}
