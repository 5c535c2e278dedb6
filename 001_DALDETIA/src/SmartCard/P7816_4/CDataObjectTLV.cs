using System;
using System.Collections.Generic;

namespace DALDETIA.SmartCard.P7816_4
{
    /// <summary>
    /// BER-TLV data object (ISO 7816-4 §5.2): tag, length and value. The bytes may arrive in
    /// several parts (AddBytesList); until all LengthValue bytes are there the object is not
    /// complete and Value holds the bytes received so far.
    /// </summary>
    public class CDataObjectTLV
    {
        #region Fields
        /// <summary>Encoded bytes received: tag, length, then value.</summary>
        private readonly List<byte> m_bytes = new List<byte>();

        /// <summary>Number of tag bytes; 0 while the tag is not decoded.</summary>
        private int m_tagLength;

        /// <summary>Number of length bytes; 0 while the length is not decoded.</summary>
        private int m_lengthSize;

        /// <summary>Length of the value announced by the length field.</summary>
        private int m_lengthValue;
        #endregion

        #region Properties
        /// <summary>Gets the number of bytes of the tag.</summary>
        public int TagLength
        {
            get { return m_tagLength; }
        }

        /// <summary>Gets the number of bytes of the length field (1 to 4).</summary>
        public int LengthSize
        {
            get { return m_lengthSize; }
        }

        /// <summary>Gets the length of the value given by the length field.</summary>
        public int LengthValue
        {
            get { return m_lengthValue; }
        }

        /// <summary>Gets the length of the whole encoded object: tag, length field and value.</summary>
        public int CompleteTagLength
        {
            get { return m_tagLength + m_lengthSize + m_lengthValue; }
        }

        /// <summary>Gets whether exactly the whole object (tag, length and value) has been received.</summary>
        public bool IsComplete
        {
            get { return m_lengthSize > 0 && m_bytes.Count == CompleteTagLength; }
        }

        /// <summary>
        /// Gets the value bytes received: every byte after the length field.
        /// </summary>
        public byte[] Value
        {
            get
            {
                int header = m_tagLength + m_lengthSize;
                if (m_lengthSize == 0 || m_bytes.Count <= header)
                {
                    return new byte[0];
                }
                return m_bytes.GetRange(header, m_bytes.Count - header).ToArray();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Appends received bytes to the object and decodes the tag and length once they are there.
        /// </summary>
        /// <param name="bytes">Encoded bytes, following the ones already added.</param>
        public void AddBytesList(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }
            m_bytes.AddRange(bytes);
            if (m_lengthSize == 0)
            {
                byte[] all = m_bytes.ToArray();
                DecodeHeader(all, 0, all.Length, out m_tagLength, out m_lengthSize, out m_lengthValue);
            }
        }

        /// <summary>
        /// Returns the encoded object (tag, length field and value) as far as it was received.
        /// </summary>
        public byte[] GetCompleteDataObject()
        {
            int count = Math.Min(m_bytes.Count, CompleteTagLength);
            return m_bytes.GetRange(0, count).ToArray();
        }

        /// <summary>
        /// Tells whether the tag of the object is the given one.
        /// </summary>
        /// <param name="tag">Tag bytes, e.g. { 0x7F, 0x21 }.</param>
        public bool TagEquals(byte[] tag)
        {
            if (tag == null || tag.Length != m_tagLength)
            {
                return false;
            }
            for (int i = 0; i < tag.Length; i++)
            {
                if (m_bytes[i] != tag[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tells whether the tag of the object is the given one.
        /// </summary>
        /// <param name="tag">Tag as a number, e.g. 0x30 or 0x7F21.</param>
        public bool TagEquals(int tag)
        {
            int value = 0;
            for (int i = 0; i < m_tagLength; i++)
            {
                value = (value << 8) | m_bytes[i];
            }
            return m_tagLength > 0 && value == tag;
        }

        /// <summary>
        /// Splits a byte string into the data objects it holds. Padding bytes 00 and FF between
        /// objects are skipped. The last object is incomplete when the bytes stop before its end.
        /// </summary>
        /// <param name="data">Encoded data objects.</param>
        /// <returns>The objects found, in order; empty when no header can be decoded.</returns>
        public static List<CDataObjectTLV> GetDOList(byte[] data)
        {
            List<CDataObjectTLV> list = new List<CDataObjectTLV>();
            if (data == null)
            {
                return list;
            }

            int offset = 0;
            while (offset < data.Length)
            {
                if (data[offset] == 0x00 || data[offset] == 0xFF)
                {
                    offset++;
                    continue;
                }

                int tagLength, lengthSize, lengthValue;
                if (!DecodeHeader(data, offset, data.Length - offset, out tagLength, out lengthSize, out lengthValue))
                {
                    break;
                }

                int count = Math.Min(tagLength + lengthSize + lengthValue, data.Length - offset);
                CDataObjectTLV dataObject = new CDataObjectTLV();
                byte[] part = new byte[count];
                Array.Copy(data, offset, part, 0, count);
                dataObject.AddBytesList(part);
                list.Add(dataObject);
                offset += count;
            }
            return list;
        }

        /// <summary>
        /// Decodes only the tag and length of the first data object of data.
        /// </summary>
        /// <param name="data">Encoded data, starting with a data object.</param>
        /// <returns>An object without value, or null when the header cannot be decoded.</returns>
        public static CDataObjectTLV GetOnlyTagAndLength(byte[] data)
        {
            int tagLength, lengthSize, lengthValue;
            if (data == null || !DecodeHeader(data, 0, data.Length, out tagLength, out lengthSize, out lengthValue))
            {
                return null;
            }

            CDataObjectTLV header = new CDataObjectTLV();
            byte[] part = new byte[tagLength + lengthSize];
            Array.Copy(data, part, part.Length);
            header.AddBytesList(part);
            return header;
        }

        /// <summary>
        /// Decodes a BER-TLV tag (subsequent tag bytes while b8 is set, after a first byte whose
        /// bits 5..1 are all set) and length (short form, or 81/82/83 followed by 1 to 3 bytes).
        /// </summary>
        /// <returns>false when count bytes from offset do not hold the whole header.</returns>
        private static bool DecodeHeader(byte[] data, int offset, int count, out int tagLength, out int lengthSize, out int lengthValue)
        {
            tagLength = 0;
            lengthSize = 0;
            lengthValue = 0;
            if (count < 2)
            {
                return false;
            }

            int tag = 1;
            if ((data[offset] & 0x1F) == 0x1F)
            {
                while (tag < count && (data[offset + tag] & 0x80) != 0)
                {
                    tag++;
                }
                tag++;
            }
            if (tag >= count)
            {
                return false;
            }

            byte first = data[offset + tag];
            int size = 1;
            int value = first;
            if (first > 0x80)
            {
                int lengthBytes = first & 0x7F;
                if (lengthBytes > 3 || tag + 1 + lengthBytes > count)
                {
                    return false;
                }
                size = 1 + lengthBytes;
                value = 0;
                for (int i = 1; i <= lengthBytes; i++)
                {
                    value = (value << 8) | data[offset + tag + i];
                }
            }
            else if (first == 0x80)
            {
                return false;
            }

            tagLength = tag;
            lengthSize = size;
            lengthValue = value;
            return true;
        }
        #endregion
    }
}
