// Stand-in for the MP007 device of the DALDETIA4 device library (not the product): reaches the stand-in device through UsbLink.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using DALDETIA4.Commands.Communication;
using DALDETIA4.Commands.Communication.Messages;
using DALDETIA4.Enums.Hardware.Flash;
using DALDETIA4.Enums.RemoteOrders;
using DALDETIA4.Interfaces.Communication;
using DALDETIA4.Tools;

namespace DALDETIA4.Layers.Devices
{
    /// <summary>
    /// The portable spy board MP007.
    /// </summary>
    public class Mp007 : AbstractDevice
    {
        #region Constants

        /// <summary>Bytes uploaded by one Write order.</summary>
        private const int BlockSize = 256;

        #endregion

        #region Methods

        /// <summary>
        /// Flashes an image file into a target. The orders are sent in turn, each answered by
        /// "Order XXXX …": BeginUpload (target, size), Write (offset, hex data) for each block of
        /// 256 bytes with an "upload progress N%" message after each, "All bytes successfully
        /// uploaded", VerifyChecksum (sum of the bytes, hex), Erase and ProcessValidation (target).
        /// </summary>
        /// <param name="fileName">Image file.</param>
        /// <param name="target">Part to flash.</param>
        /// <param name="timeout">Longest wait for each answer, in milliseconds.</param>
        /// <returns>The answer to the last order, or the first error: a failed exchange, an
        /// unreadable file, or an answer whose status is not 0000.</returns>
        public ICommunicationResult Flash(string fileName, Mp007FlashTargets target, int timeout)
        {
            byte[] image;
            try
            {
                image = File.ReadAllBytes(fileName);
            }
            catch (Exception exception)
            {
                return new CommunicationResult(exception);
            }

            string targetValue = ((int)target).ToString(CultureInfo.InvariantCulture);
            ICommunicationResult result = SendOrder(RemoteOrders.BeginUpload, targetValue + " " + image.Length, timeout);
            uint checksum = 0;
            for (int offset = 0; offset < image.Length && !result.HasError; offset += BlockSize)
            {
                int count = Math.Min(BlockSize, image.Length - offset);
                var data = new StringBuilder(2 * count);
                for (int i = offset; i < offset + count; i++)
                {
                    data.Append(image[i].ToString("X2", CultureInfo.InvariantCulture));
                    checksum += image[i];
                }
                result = SendOrder(RemoteOrders.Write, offset.ToString("X8", CultureInfo.InvariantCulture) + " " + data, timeout);
                MpEventAggregator.Publish(new UsbQuestion(string.Format(CultureInfo.InvariantCulture,
                    "upload progress {0}%", 100L * (offset + count) / image.Length)));
            }
            if (result.HasError)
            {
                return result;
            }
            MpEventAggregator.Publish(new UsbQuestion("All bytes successfully uploaded"));

            result = SendOrder(RemoteOrders.VerifyChecksum, checksum.ToString("X8", CultureInfo.InvariantCulture), timeout);
            if (!result.HasError)
            {
                result = SendOrder(RemoteOrders.Erase, targetValue, timeout);
            }
            if (!result.HasError)
            {
                result = SendOrder(RemoteOrders.ProcessValidation, targetValue, timeout);
            }
            return result;
        }

        /// <summary>
        /// Sends one order; an answer whose status is not 0000 gives a result with an error.
        /// </summary>
        private ICommunicationResult SendOrder(RemoteOrders order, string arguments, int timeout)
        {
            ICommunicationResult result = SendCommand(order + " " + arguments, timeout);
            if (result.HasError)
            {
                return result;
            }
            string[] fields = result.GetResult().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int status;
            if (fields.Length < 2 || !int.TryParse(fields[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out status)
                || status != 0)
            {
                return new CommunicationResult(new IOException(order + " refused by the device: " + result.GetResult()));
            }
            return result;
        }

        #endregion
    }
}
