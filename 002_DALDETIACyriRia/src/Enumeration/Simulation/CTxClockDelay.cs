/*
 * Holds one transmit clock-delay setting for simulation: a received-character count, a clock
 * delay, a byte buffer with its length, and a reserved value. The constructor and the TxBuffer
 * setter store copies of the buffer. The getter returns the stored array itself, so writing
 * through it changes this object.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace DALDETIA.CyriRia.Enumeration.Simulation
{
    public class CTxClockDelay
    {
        #region Fields

        private UInt32 _RXCharCount;
        private UInt32 _TXClockDelay;
        private Byte[] _TxBuffer;
        private UInt32 _TxBufferLen;
        private UInt32 _RFU;
        #endregion

        #region Constructor

        public CTxClockDelay(UInt32 l_RXCharCount, UInt32 l_TXClockDelay, Byte[] l_TxBuffer, UInt32 l_TxBufferLen, UInt32 l_RFU)
        {
            // Copies the buffer, so a null argument throws. The given length is stored as passed
            // and is not checked against the array length.
            _TxBuffer = l_TxBuffer.ToList().ToArray();
            _RXCharCount = l_RXCharCount;
            _TXClockDelay = l_TXClockDelay;
            _TxBufferLen = l_TxBufferLen;
            _RFU = l_RFU;
        }
        #endregion

        #region Accessors
        
        public UInt32 RXCharCount
        {
            get { return _RXCharCount; }
            set { _RXCharCount = value; }
        }

        public UInt32 TXClockDelay
        {
            get { return _TXClockDelay; }
            set { _TXClockDelay = value; }
        }

        public Byte[] TxBuffer
        {
            get { return _TxBuffer; }
            // Replaces the buffer with a copy of the value and sets TxBufferLen to its length.
            set { _TxBuffer = value.ToArray(); _TxBufferLen = (UInt32)value.Length; }
        }

        public UInt32 TxBufferLen
        {
            get { return _TxBufferLen; }
            set { _TxBufferLen = value; }
        }
        #endregion
    }
}
