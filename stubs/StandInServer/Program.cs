// Starts the stand-in server of the outside services: StandInServer.exe PORT [DATA_FOLDER]
// (HTTP on PORT, SMTP on PORT + 1, received mail written to DATA_FOLDER/mail).
using System;
using System.IO;
using System.Threading;

namespace StandInServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: StandInServer.exe PORT [DATA_FOLDER]");
                return 2;
            }
            var dataFolder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            using (var server = new Server(port, dataFolder))
            using (var smtp = new SmtpReceiver(port + 1, Path.Combine(dataFolder, "mail")))
            {
                server.Start();
                smtp.Start();
                Console.WriteLine("Stand-in server on http://127.0.0.1:" + port + "/ and smtp on port " + (port + 1) + ", data from " + dataFolder);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
