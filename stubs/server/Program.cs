// Stands in for the trading back end and the licence server that 007 (Welteno Trader Pro) logs in
// to, which can't be had: one process listening on this machine, speaking OMNM over TCP with 003's
// message and stream classes. It starts no OMNEVerse, and as the licence server it always refuses.
//
//   mono StandInServer.exe [--data <file>] [--address <ip>] [--port <link>=<number>]...
//                          [--tick <ms>] [--seconds <n>] [--quiet]
//
// links: licence, order, rms, price, history, repository, eventtrade, indicator, sink. Defaults
// come from server.tbl beside the program (data/server.tbl): 127.0.0.1, licence 7100, sinks
// 7101-7104, order 7105, price 7106, rms 7107, history 7108, repository 7109, indicator 7110 (TLS
// with the certificate STANDIN_CERTIFICATE names, see makecert.sh), as 007's omneconfig.tbl and
// omneconfig.lsa name them. It runs until stopped (Ctrl+C) or for the given seconds.
using System;
using System.IO;
using System.Threading;

namespace stubs.server
{
    public class Program
    {
        public static int Main(string[] args)
        {
            string sData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.tbl");
            int iSeconds = 0;
            bool bQuiet = false;

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    sData = args[++i];
                }
            }

            ServerData oData;
            try
            {
                oData = ServerData.Load(sData);
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--data":
                            i++;
                            break;
                        case "--address":
                            oData.Address = args[++i];
                            break;
                        case "--port":
                            string[] a = args[++i].Split('=');
                            oData.SetPort(a[0], Int32.Parse(a[1]));
                            break;
                        case "--tick":
                            oData.TickMs = Int32.Parse(args[++i]);
                            break;
                        case "--seconds":
                            iSeconds = Int32.Parse(args[++i]);
                            break;
                        case "--quiet":
                            bQuiet = true;
                            break;
                        default:
                            throw new ArgumentException("unknown argument " + args[i]);
                    }
                }
            }
            catch (Exception oEx)
            {
                Console.Error.WriteLine(oEx.Message);
                Console.Error.WriteLine("usage: StandInServer.exe [--data <file>] [--address <ip>] [--port <link>=<number>]... [--tick <ms>] [--seconds <n>] [--quiet]");
                return 2;
            }

            Server oServer = new Server(oData);
            oServer.Quiet = bQuiet;
            ManualResetEvent oStop = new ManualResetEvent(false);
            Console.CancelKeyPress += (o, e) => { e.Cancel = true; oStop.Set(); };

            oServer.Start();
            if (iSeconds > 0)
            {
                oStop.WaitOne(iSeconds * 1000);
            }
            else
            {
                oStop.WaitOne();
            }
            oServer.Stop();
            return 0;
        }
    }
}
