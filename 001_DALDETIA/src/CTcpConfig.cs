using MPModel.Interfaces;
using DALDETIA.CyriRia;

namespace DALDETIA
{
    /*MP300 dedicated API*/

    /// <summary>
    /// CTcpConfig class allows getting, setting and managing network configuration.
    /// Reading values of the CTcpConfig class properties will trigger a communication with the mother board.
    /// </summary>
    public class CTcpConfig
    {
        #region Constructor

        /// <summary>
        /// Constructor of CTcpConfig class.
        /// CTcpConfig objects are created and embedded into the CDB class. Therefore do not need to create a CDB object, but will be available from CDB object.
        /// </summary>
        /// <param name="communicator">Object of CCommuncatorMb class that implements ICommunicator interface.</param>
        public CTcpConfig(ISynchCommunicator communicator)
        {
            m_communicator = communicator;
            m_comMB = new CComMotherBoard(m_communicator);
        }

        #endregion public

        #region Variables membres

        private ISynchCommunicator m_communicator;
        private CComMotherBoard m_comMB;
        private string m_gatewayAddress;
        private string m_IPAddress;
        private string m_MACAddress;
        private string m_subNetworkMask;

        #endregion

        #region Properties

        /// <summary>
        /// Gets network gateway address.
        /// Reading value of this property will trigger a MP300 request if the value is null. 
        /// </summary>
        public string GatewayAddress
        {
            // Gateway, IP and mask come from one request, so an empty value in any of them
            // refreshes all three.
            get
            {
                // Null or empty means "not read yet". While disconnected, the property keeps
                // returning null without error.
                if (m_gatewayAddress == null || m_gatewayAddress.Length == 0)
                {
                    GetInfos();
                }
                return m_gatewayAddress;
            }
        }
        /// <summary>
        /// Gets network IP address.
        /// Reading value of this property will trigger a MP300 request if the value is null. 
        /// </summary>
        public string IPAddress
        {
            get
            {
                if (m_IPAddress == null || m_IPAddress.Length == 0)
                {
                    GetInfos();
                }
                return m_IPAddress;
            }
        }

        /// <summary>
        /// Gets network subnetwork mask.
        /// Reading value of this property will trigger a MP300 request if the value is null. 
        /// </summary>
        public string SubNetworkMask
        {
            get
            {
                if (m_subNetworkMask == null || m_subNetworkMask.Length == 0)
                {
                    GetInfos();
                }
                return m_subNetworkMask;
            }
        }

        /// <summary>
        /// Gets network MAC address.
        /// MAC address are generally set in MP300 by production line before delivery.
        /// Reading value of this property will trigger a MP300 request if the value is null. 
        /// </summary>
        public string MACAddress
        {
            get
            {
                // The MAC address uses its own request, separate from the other network addresses.
                if (m_MACAddress == null || m_MACAddress.Length == 0)
                {
                    GetMacAddress();
                }
                return m_MACAddress;
            }
        }
        #endregion Properties

        #region Méthodes

        private void GetInfos()
        {
            // Without a live connection, the cached values are left unchanged.
            if ((m_communicator != null && m_communicator.IsConnected))
            {
                SNetworkAddress networkAddress = m_comMB.GetNetworkAddress();
                m_IPAddress = networkAddress.IPAddress;
                m_gatewayAddress = networkAddress.GatewayAddress;
                m_subNetworkMask = networkAddress.SubNetworkMask;
            }
        }

        private void GetMacAddress()
        {
            if ((m_communicator != null && m_communicator.IsConnected))
            {
                m_MACAddress = m_comMB.GetMACAddress();
            }
        }

        /// <summary>
        /// Sets IP addresses.
        /// </summary>
        /// <param name="IPAddress">String representation of IPv4 address.</param>
        /// <param name="gateway">String representation of gateway network IPv4 address</param>
        /// <param name="subNetMask">String representation of subnetwork mask IPv4 address.</param>
        public void SetTcpAddresses(string IPAddress, string gateway, string subNetMask)
        {
            // When disconnected, the call is silently ignored, with no error.
            if ((m_communicator != null && m_communicator.IsConnected))
            {
                // The device method takes the mask before the gateway, which is the reverse of
                // this method's parameter order.
                m_comMB.SetNetworkAddress(IPAddress, subNetMask, gateway);
            }
        }
        #endregion Méthodes
    }
}
