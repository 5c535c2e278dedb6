using System;
using System.Collections.Generic;
using DALDETIA4.Commands.Communication.Messages;
using DALDETIA4.Enums.RemoteOrders;

namespace DALDETIA4.Commands.Remote.Results
{
    /// <summary>
    /// Answer of the device to a remote order: "Order XXXX data…", the order name followed by the
    /// hexadecimal status and the data fields.
    /// </summary>
    public class AbstractRemoteResult
    {
        #region Constructors

        private AbstractRemoteResult(RemoteOrders remoteOrder, List<string> data)
        {
            RemoteOrder = remoteOrder;
            Data = data;
        }

        #endregion

        #region Properties

        /// <summary>Order the answer is for.</summary>
        public RemoteOrders RemoteOrder { get; private set; }

        /// <summary>Fields after the order name: the status first, then the data.</summary>
        public List<string> Data { get; private set; }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Reads an answer of the device; null when it is empty or is not the answer to a remote
        /// order.
        /// </summary>
        public static AbstractRemoteResult ParseMessage(UsbResponse response)
        {
            if (response == null || string.IsNullOrEmpty(response.Message))
            {
                return null;
            }
            string[] fields = response.Message.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            RemoteOrders order;
            if (fields.Length == 0 || !Enum.IsDefined(typeof(RemoteOrders), fields[0])
                || !Enum.TryParse(fields[0], out order))
            {
                return null;
            }
            return new AbstractRemoteResult(order, new List<string>(fields).GetRange(1, fields.Length - 1));
        }

        #endregion
    }
}
