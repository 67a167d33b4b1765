// Stand-in for the product's server, which can't be had: a small HttpListener program on
// 127.0.0.1 that answers every address the tool box's client code calls (sign-in, QR sign-in,
// the WCF tool methods, files), keeping its state in a data folder seeded from seed.json.
// Sign-in is a plain stand-in: names and passwords come from the seed file.
using System;
using System.Threading;

namespace ToolBoxServer
{
    public static class Program
    {
        /// <summary>
        /// ToolBoxServer.exe PORT DATA_FOLDER
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ToolBoxServer.exe PORT DATA_FOLDER");
                return 2;
            }
            var server = new ToolBoxServer(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("ToolBoxServer listening on " + server.BaseUrl + ", data in " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
