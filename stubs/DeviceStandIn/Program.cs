// Stand-in for the instrument (not the product): console entry; prints its port, runs until Ctrl+C or stdin closes.
using System;

namespace DeviceStandIn
{
    internal static class Program
    {
        /// <summary>Argument: the TCP port on 127.0.0.1 (none or 0 = any free port).</summary>
        private static void Main(string[] args)
        {
            using (var device = new CStandInDevice())
            {
                device.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
                Console.WriteLine("Stand-in for the instrument (not the product), listening on 127.0.0.1");
                Console.WriteLine(device.Port);
                Console.In.ReadToEnd();
            }
        }
    }
}
