using System;
using System.Globalization;
using System.Text;

namespace MPModel.Conversions
{
    /// <summary>
    /// Conversions between bytes, integers and the upper-case hexadecimal text of the device
    /// commands (two digits a byte, no separator).
    /// </summary>
    public static class CHexTools
    {
        #region METHODS

        /// <summary>
        /// Converts bytes to hexadecimal text, e.g. {0x0A, 0xFF} gives "0AFF"; no bytes (null) give "".
        /// </summary>
        public static string ConvertBytesToHexString(this byte[] data)
        {
            return data == null ? string.Empty : ConvertBytesToHexString(data, 0, data.Length);
        }

        /// <summary>
        /// Converts length bytes of data, from offset, to hexadecimal text.
        /// </summary>
        public static string ConvertBytesToHexString(this byte[] data, int offset, int length)
        {
            var text = new StringBuilder(length * 2);
            for (var i = offset; i < offset + length; i++)
            {
                text.Append(data[i].ToString("X2", CultureInfo.InvariantCulture));
            }
            return text.ToString();
        }

        /// <summary>
        /// Converts bytes to hexadecimal text with a space between bytes, e.g. "0A FF"; no bytes
        /// (null) give "".
        /// </summary>
        public static string ConvertBytesToHexStringWithSpaces(byte[] data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            var text = new StringBuilder(data.Length * 3);
            foreach (var value in data)
            {
                if (text.Length > 0)
                {
                    text.Append(' ');
                }
                text.Append(value.ToString("X2", CultureInfo.InvariantCulture));
            }
            return text.ToString();
        }

        /// <summary>
        /// Converts hexadecimal text to bytes, two digits a byte, e.g. "0AFF" gives {0x0A, 0xFF}.
        /// An odd number of digits, or a character that is not a hexadecimal digit, throws.
        /// </summary>
        public static byte[] ConvertHexStringToBytes(this string hexString)
        {
            if (hexString == null)
            {
                throw new ArgumentNullException("hexString");
            }
            if (hexString.Length % 2 != 0)
            {
                throw new FormatException("Odd number of hexadecimal digits: " + hexString);
            }
            var data = new byte[hexString.Length / 2];
            for (var i = 0; i < data.Length; i++)
            {
                data[i] = byte.Parse(hexString.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            }
            return data;
        }

        /// <summary>
        /// Converts hexadecimal text to bytes. When littleEndian is true the text holds the bytes
        /// lowest first and they keep the text's order; otherwise the text holds a value highest
        /// byte first and the bytes are reversed to give its little-endian form.
        /// </summary>
        public static byte[] ConvertHexStringToBytes(this string hexString, bool littleEndian)
        {
            var data = ConvertHexStringToBytes(hexString);
            if (!littleEndian)
            {
                Array.Reverse(data);
            }
            return data;
        }

        /// <summary>
        /// Converts hexadecimal text to the ASCII text it encodes, one character a byte,
        /// e.g. "4142" gives "AB".
        /// </summary>
        public static string ConvertHexString(string hexString)
        {
            return Encoding.ASCII.GetString(ConvertHexStringToBytes(hexString));
        }

        /// <summary>
        /// Parses hexadecimal text as a 32-bit integer, e.g. "1A" gives 26.
        /// </summary>
        public static int HexToInt(string hexString)
        {
            return int.Parse(hexString.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses hexadecimal text as a byte, e.g. "1A" gives 26.
        /// </summary>
        public static byte HexToByte(string hexString)
        {
            return byte.Parse(hexString.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats an integer as 8 hexadecimal digits, e.g. 26 gives "0000001A".
        /// </summary>
        public static string IntToHex(int value)
        {
            return value.ToString("X8", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a long as hexadecimal digits without padding, e.g. 26 gives "1A", the form in
        /// which the device returns identifiers.
        /// </summary>
        public static string LongToHex(long value)
        {
            return value.ToString("X", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
