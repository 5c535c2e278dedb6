/*
 * Holds an IP address, gateway and subnet mask as plain strings with no format checking. The
 * constructor takes the IP address first, then the gateway, then the mask, which differs from the
 * field order.
 */
using System;

namespace DALDETIA.CyriRia
{
	[CLSCompliant(true)]
	public struct SNetworkAddress
	{
		private string m_gatewayAddress;
		private string m_IPAddress;
		private string m_subNetworkMask;

		public SNetworkAddress(string IPAddress, string gatewayAddress, string subNetworkMask)
		{
			m_gatewayAddress = gatewayAddress;
			m_IPAddress = IPAddress;
			m_subNetworkMask = subNetworkMask;
		}

		public string GatewayAddress
		{
			get { return m_gatewayAddress; }
			set { m_gatewayAddress = value; }
		}

		public string IPAddress
		{
			get { return m_IPAddress; }
			set { m_IPAddress = value; }
		}

		public string SubNetworkMask
		{
			get { return m_subNetworkMask; }
			set { m_subNetworkMask = value; }
		}
	}
}
