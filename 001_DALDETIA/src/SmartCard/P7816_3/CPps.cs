using System;

namespace DALDETIA.SmartCard.P7816_3
{
    /// <summary>
    /// Protocol and Parameters Selection request or response (ISO 7816-3 §9): PPSS (FF), PPS0,
    /// optional PPS1, PPS2 and PPS3 announced by bits 5, 6 and 7 of PPS0, then the check byte PCK.
    /// </summary>
    public class CPps : CFrame
    {
        #region Constants
        private const byte PPSS = 0xFF;
        private const byte PPS1_PRESENT = 0x10;
        private const byte PPS2_PRESENT = 0x20;
        private const byte PPS3_PRESENT = 0x40;
        #endregion

        #region Fields
        private readonly byte m_pps0;
        private readonly CFiDi m_pps1;
        private readonly byte m_pps2;
        private readonly byte m_pps3;
        #endregion

        /// <summary>
        /// Decodes a PPS. The leading PPSS byte (FF) may be left out.
        /// </summary>
        /// <param name="pps">PPS bytes as sent or received.</param>
        public CPps(byte[] pps)
        {
            if (pps == null)
            {
                throw new ArgumentNullException("pps");
            }

            int index = (pps.Length > 0 && pps[0] == PPSS) ? 1 : 0;
            if (index >= pps.Length)
            {
                throw new ArgumentException("A PPS holds at least PPS0", "pps");
            }

            m_pps0 = pps[index++];
            if ((m_pps0 & PPS1_PRESENT) != 0)
            {
                m_pps1 = new CFiDi(ReadByte(pps, ref index));
            }
            if ((m_pps0 & PPS2_PRESENT) != 0)
            {
                m_pps2 = ReadByte(pps, ref index);
            }
            if ((m_pps0 & PPS3_PRESENT) != 0)
            {
                m_pps3 = ReadByte(pps, ref index);
            }

            // The frame is kept as PPSS PPS0 [PPS1] [PPS2] [PPS3] PCK, PCK computed so that the
            // exclusive-or of all bytes is 00.
            byte[] frame = new byte[index + ((pps[0] == PPSS) ? 1 : 2)];
            frame[0] = PPSS;
            Array.Copy(pps, (pps[0] == PPSS) ? 1 : 0, frame, 1, frame.Length - 2);
            byte pck = 0;
            for (int i = 0; i < frame.Length - 1; i++)
            {
                pck ^= frame[i];
            }
            frame[frame.Length - 1] = pck;
            WriteData(0, frame, frame.Length);
        }

        #region Properties
        /// <summary>Gets PPS0: presence bits of PPS1..PPS3 and the protocol type T.</summary>
        public byte PPS0
        {
            get { return m_pps0; }
        }

        /// <summary>Gets whether PPS1 is present.</summary>
        public bool PPS1Present
        {
            get { return (m_pps0 & PPS1_PRESENT) != 0; }
        }

        /// <summary>Gets PPS1 (FI and DI); null when absent.</summary>
        public CFiDi PPS1
        {
            get { return m_pps1; }
        }

        /// <summary>Gets whether PPS2 is present.</summary>
        public bool PPS2Present
        {
            get { return (m_pps0 & PPS2_PRESENT) != 0; }
        }

        /// <summary>Gets PPS2 (SPU).</summary>
        public byte PPS2
        {
            get { return m_pps2; }
        }

        /// <summary>Gets whether PPS3 is present.</summary>
        public bool PPS3Present
        {
            get { return (m_pps0 & PPS3_PRESENT) != 0; }
        }

        /// <summary>Gets PPS3 (reserved for future use).</summary>
        public byte PPS3
        {
            get { return m_pps3; }
        }
        #endregion

        /// <summary>
        /// Reads the byte at index and moves past it.
        /// </summary>
        private static byte ReadByte(byte[] pps, ref int index)
        {
            if (index >= pps.Length)
            {
                throw new ArgumentException("PPS0 announces more bytes than the PPS holds", "pps");
            }
            return pps[index++];
        }
    }
}
