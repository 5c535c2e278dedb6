using System;
using System.Globalization;
using DALDETIA;
using DALDETIA.Protocol;
using DALDETIA.SmartCard.P7816_4;
using MPModel.Enums;

namespace Example
{
    /// <summary>
    /// Does what a caller does: connects to the board at 127.0.0.1 on the port given as argument,
    /// prints its version and couplers, opens the contact coupler, sends one APDU and disconnects.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = int.Parse(args[0], CultureInfo.InvariantCulture);
            IMB mb = CManager.GetMB(new CTcpConnection("127.0.0.1", port));
            Console.WriteLine("Board {0} {1}, system {2}, serial {3}", mb.Name, mb.Version.Reference,
                mb.Version.SystemVersion, mb.Version.SerialNumber);
            foreach (IDB db in mb.DBList)
            {
                foreach (ICoupler c in db.CouplerList)
                {
                    Console.WriteLine("Coupler {0}: {1}", c.CouplerNumber, c.Name);
                }
            }

            ICoupler coupler = mb.GetCoupler(EMPCoupler.C2);
            coupler.OpenResource();
            var iso = (IR7816)coupler.GetProtocolInterface(EProtocolInterface.R7816);
            iso.Open();
            iso.Activate();
            CRApdu response = iso.SendFrame(new CCApdu(0x00, 0xA4, 0x04, 0x00, new byte[] { 0xA0, 0x00, 0x00, 0x00 }, 0));
            Console.WriteLine("SELECT on coupler {0}: SW {1}", coupler.CouplerNumber, response.SW);
            iso.Deactivate();
            iso.Close();

            CManager.Disconnect(mb);
            Console.WriteLine("Disconnected, {0} board(s) connected", CManager.ConnectCount);
        }
    }
}
