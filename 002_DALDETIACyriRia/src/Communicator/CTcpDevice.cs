using System;
using System.Collections.Generic;

using MPModel.Enums;

namespace DALDETIA.CyriRia.Communicator
{
    /// <summary>
    /// It represents a tcp device.
    /// </summary>
    public class CTcpDevice : CMimeviaDevice, IComparable
    {
        #region FIELDS

        /// <summary>
        /// The transport label for this kind of device.
        /// </summary>
        public const string Type = "TCP/IP";

        /// <summary>
        /// IP of the device.
        /// </summary>
        private readonly string _ip;
        /// <summary>
        /// Serial of the device.
        /// </summary>
        private readonly string _serial;

        #endregion

        #region Properties

        /// <summary>
        /// If true, Ip conflict encountered for this device.
        /// </summary>
        public bool IpConflictDetected { get; set; }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="CTcpDevice"/> class.
        /// </summary>
        /// <param name="ip">Ip of the device.</param>
        /// <param name="serial">Serial of the device.</param>
        /// <param name="idResourceList">List of resources of the device.</param>
        public CTcpDevice(string ip, string serial, List<string> idResourceList)
        {
            // The two constructors are the same except that this one passes a null allocation
            // list, so every coupler is reported as unreserved.
            _ip = ip;
            _serial = serial;
            _idResourceList = idResourceList;

            // The lists must exist before SetCouplers runs, because it only appends to them.
            _couplerNumberList = new List<int>();
            _couplerNameList   = new List<EMPCoupler>();
            _couplerAllocatedList = new List<bool>();

            SetCouplers(idResourceList, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CTcpDevice"/> class.
        /// </summary>
        /// <param name="ip">Ip of the device.</param>
        /// <param name="serial">Serial of the device.</param>
        /// <param name="idResourceList">List of resources of the device.</param>
        /// <param name="allocList">List of locked couplers.</param>
        public CTcpDevice(string ip, string serial, List<string> idResourceList, List<string> allocList)
        {
            _ip = ip;
            _serial = serial;
            _idResourceList = idResourceList;

            _couplerNumberList = new List<int>();
            _couplerNameList = new List<EMPCoupler>();
            _couplerAllocatedList = new List<bool>();

            SetCouplers(idResourceList, allocList);
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Get the Ip.
        /// </summary>
        public string Ip { get { return _ip; } }
        /// <summary>
        /// Get the serial.
        /// </summary>
        public override string Serial { get { return _serial; } }

        #endregion

        #region METHODS

        /// <summary>
        /// Comparation methods.
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>Comparation code.</returns>
        int IComparable.CompareTo(object obj)
        {
            var sb = (CTcpDevice)obj;
            return string.CompareOrdinal(_ip, sb.Ip);
        }

        #endregion
    }
}
