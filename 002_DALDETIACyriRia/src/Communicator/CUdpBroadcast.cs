/*
 * Finds devices on the local Ethernet segments by UDP broadcast. GetDirectBroadcastAddresses picks
 * the usable IPv4 unicast addresses of Ethernet interfaces that are up. DoBroadcast binds a
 * UdpClient to each address in turn on the sender port, broadcasts a discovery command, waits
 * Timeout milliseconds, and parses every datagram already queued into a CTcpDevice. A static lock
 * makes concurrent DoBroadcast calls, from any instance, run one after another. Both ports are
 * read from CPersistentContext when an instance is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MPModel.Resources;
using MPModel.Tools;

namespace DALDETIA.CyriRia.Communicator
{
    public class CUdpBroadcast
    {
        private readonly int _senderPortNum = CPersistentContext.BroadcastSenderUdpPort;
        private readonly int _receiverPortNum = CPersistentContext.BroadcastReceiverUdpPort;
        /// <summary>
        /// Sent as ASCII, including the trailing NUL byte.
        /// </summary>
        private const string Command = "MP_DISCOVERY\0";
        private static readonly MpLockHelper LockHelper = new MpLockHelper();

        /// <summary>
        /// Milliseconds to wait after sending before the queued replies are read; 250 unless set
        /// otherwise.
        /// </summary>
        private int _timeout = 250;

        public CUdpBroadcast()
        {
        }

        public CUdpBroadcast(int timeout)
        {
            _timeout = timeout;
        }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        ///     Get direct broadcast address from UnicastIPAddressInformation which is child class of IPAddressInformation.
        ///     Internally broadcast address is derived with the binary OR of 1's complement of extended subnetwork mask taken from IPv4Mask AND'ed the IPv4 address
        ///     https://technet.microsoft.com/en-us/library/cc784585%28v=ws.10%29.aspx?f=255&MSPPError=-2147217396
        /// </summary>
        private static IEnumerable<UnicastIPAddressInformation> GetDirectBroadcastAddresses()
        {
            var addresses = new List<UnicastIPAddressInformation>();

            // With no network available, an empty list is returned without inspecting the
            // interfaces.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return addresses;
            }

            try
            {
                // Get IPv4 interfaces which are up and excludes loopback, tunnelling, ATM, PPP interfaces.
                IEnumerable<NetworkInterface> networkInterfaces = NetworkInterface.GetAllNetworkInterfaces().Where(ifce =>
                    ifce.Supports(NetworkInterfaceComponent.IPv4) && ifce.OperationalStatus == OperationalStatus.Up
                    && (ifce.NetworkInterfaceType == NetworkInterfaceType.Ethernet || ifce.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit
                    || ifce.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx || ifce.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT
                    || ifce.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet)
                    && ifce.NetworkInterfaceType != NetworkInterfaceType.Loopback);

                foreach (var networkInterface in networkInterfaces)
                {
                    IPInterfaceProperties properties = networkInterface.GetIPProperties();

                    if (properties == null)
                    {
                        continue;
                    }

                    foreach (var address in properties.UnicastAddresses)
                    {
                        if (address.IPv4Mask == null || address.Address == null)
                        {
                            continue;
                        }

                        // Only addresses whose duplicate detection has settled as Preferred are
                        // used, so tentative or duplicate addresses are skipped.
                        if (address.DuplicateAddressDetectionState != DuplicateAddressDetectionState.Preferred)
                        {
                            continue;
                        }

                        IPAddress currentAddress = address.Address;
                        if (currentAddress.IsIPv6LinkLocal
                            || currentAddress.IsIPv6Multicast
                            || currentAddress.IsIPv6SiteLocal
                            || currentAddress.IsIPv6Teredo
                            || currentAddress.Equals(IPAddress.Broadcast))
                        {
                            continue;
                        }

                        // The entry kept is the interface's own unicast address with its mask;
                        // DoBroadcast binds to this address, and the broadcast itself goes to
                        // 255.255.255.255.
                        addresses.Add(address);
                    }
                }
            }
            catch (Exception ex)
            {
                // An error while enumerating is logged, and the addresses gathered so far are
                // still returned.
                CFileTools.TraceError(ex);
            }

            return addresses;
        }

        public List<CTcpDevice> DoBroadcast()
        {
            using (LockHelper.Get())
            {
                var tcpDevices = new List<CTcpDevice>();

                IEnumerable<UnicastIPAddressInformation> directBroadcastAddresses = GetDirectBroadcastAddresses();

                // When no interface is usable, an empty list is returned rather than an exception.
                if (directBroadcastAddresses == null || !directBroadcastAddresses.Any())
                {
                    return tcpDevices;
                }

                foreach (UnicastIPAddressInformation directBroadcastAddress in directBroadcastAddresses)
                {
                    UdpClient udpClient = null;
                    try
                    {
                        // Binding to the interface address sends the broadcast out of that
                        // interface. If the port is already bound, the constructor throws and the
                        // catch below skips this interface.
                        udpClient = new UdpClient(new IPEndPoint(directBroadcastAddress.Address, _senderPortNum)) { EnableBroadcast = true };
                        var ep = new IPEndPoint(IPAddress.Broadcast, _senderPortNum);
                        // Receive overwrites rp with the endpoint each reply came from, so after a
                        // read rp.Address is the replying device's IP.
                        var rp = new IPEndPoint(IPAddress.Any, _receiverPortNum);

                        byte[] sendBytes = Encoding.ASCII.GetBytes(Command);
                        udpClient.Send(sendBytes, sendBytes.Length, ep);

                        // There is one fixed wait, after which only datagrams already queued are
                        // read; replies that arrive later are not seen by this call.
                        Thread.Sleep(_timeout);
                        while (udpClient.Available > 0)
                        {
                            byte[] receivedBytes = udpClient.Receive(ref rp);
                            // Replies are space-separated ASCII fields. The last field may carry a
                            // trailing NUL, which is stripped below.
                            string[] receivedParameter = Encoding.ASCII.GetString(receivedBytes).Split(' ');

                            //ComMpCcId PortCom HwVersion SwVersion SerialNumber MpType
                            if (receivedParameter.Length == 5)
                            {
                                var version = new List<string>
                                {
                                    receivedParameter[1], receivedParameter[2], receivedParameter[3],
                                    receivedParameter[4].Replace("\0", string.Empty)
                                };
                                tcpDevices.Add(new CTcpDevice(rp.Address.ToString(), receivedParameter[0], version));
                            }
                            else if (receivedParameter.Length == 9)
                            {
                                var version = new List<string>();
                                var versionCc = new List<string>();

                                version.Add(receivedParameter[1]); // ComMpCcId
                                version.Add(receivedParameter[2]); // PortCom
                                version.Add(receivedParameter[3]); // HwVersion
                                version.Add(receivedParameter[4]); // RomVersion

                                versionCc.Add(receivedParameter[5]); // HwVersion
                                versionCc.Add(receivedParameter[6]); // RomVersion
                                versionCc.Add(receivedParameter[7]); // DPLDVersion
                                versionCc.Add(receivedParameter[8].Replace("\0", string.Empty)); // HWVariant

                                tcpDevices.Add(new CTcpDevice(rp.Address.ToString(), receivedParameter[0], version, versionCc));
                            }
                        }

                        // This is recomputed over the whole list after each interface. A device is
                        // flagged when another device with a different Serial has the same Ip; the
                        // same Serial seen twice, for example through two interfaces, is not a
                        // conflict.
                        tcpDevices.ForEach(t => t.IpConflictDetected = tcpDevices.Where(x => x.Serial != t.Serial).Any(x => x.Ip == t.Ip));

                        udpClient.Close();
                    }
                    catch (Exception ex)
                    {
                        // A failure on one interface is dropped and the next interface is still
                        // tried; the client is closed on that path too.
                        ex.ToString();
                        if (udpClient != null)
                        {
                            udpClient.Close();
                        }
                    }
                }

                return tcpDevices;
            }
        }
    }
}
