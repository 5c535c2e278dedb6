using System;
using System.Globalization;
using DALDETIA4.Commands.Communication;
using DALDETIA4.Interfaces.Communication;
using DALDETIA4.Layers.Devices;

namespace DALDETIA4.Commands.Remote
{
    /// <summary>
    /// Writes a value into the device memory: "EECW offset length value".
    /// </summary>
    public class EECWOrder
    {
        #region Fields

        private readonly int m_offset;
        private readonly int m_length;
        private readonly string m_value;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the order.
        /// </summary>
        /// <param name="offset">Offset of the memory slot.</param>
        /// <param name="length">Length of the memory slot, in bytes.</param>
        /// <param name="value">Value to write.</param>
        public EECWOrder(int offset, int length, string value)
        {
            m_offset = offset;
            m_length = length;
            m_value = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sends the order to the device. A failed exchange, or an answer whose status is not
        /// 0000, gives a result with an error.
        /// </summary>
        /// <param name="device">Device to write to.</param>
        /// <param name="shouldLog">Not used: the order is always sent and its answer always read.</param>
        public ICommunicationResult Send(AbstractDevice device, bool shouldLog)
        {
            string command = string.Format(CultureInfo.InvariantCulture, "EECW {0} {1} {2}", m_offset, m_length, m_value);
            ICommunicationResult result = device.SendCommand(command);
            if (result.HasError)
            {
                return result;
            }
            string[] fields = (result.GetResult() ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int status;
            if (fields.Length < 2 || !int.TryParse(fields[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out status)
                || status != 0)
            {
                return new CommunicationResult(new InvalidOperationException("EECW refused by the device: " + result.GetResult()));
            }
            return result;
        }

        #endregion
    }
}
