using System;
using DeviceStandIn;
using Xunit;

// CManager and the communicators keep static state (connection count, shared TCP links): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DALDETIA.Tests
{
    /// <summary>
    /// Starts the stand-in device on a free loopback port and connects to it the way a caller does:
    /// CManager.GetMB(new CTcpConnection("127.0.0.1", port)).
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public StandIn()
        {
            Device = new CStandInDevice();
            Device.Start();
        }

        public CStandInDevice Device { get; }

        public IMB Connect()
        {
            return CManager.GetMB(new CTcpConnection("127.0.0.1", Device.Port));
        }

        public void Dispose()
        {
            Device.Dispose();
        }
    }
}
