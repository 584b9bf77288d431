using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using stubs.server;
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// Test-only: grants the process licence by setting OMPrimal's protected flag.
    /// </summary>
    class TestGrant : OMPrimal
    {
        internal static void Grant()
        {
            PRO_bLicensed = true;
        }
    }

    class Seen : RqCb, WatchCb
    {
        internal readonly BlockingCollection<Tuple<object, int, OMNM, OMRequest>> PRI_oSeen = new BlockingCollection<Tuple<object, int, OMNM, OMRequest>>();

        public void notify(OMRequest oRq, OMNM oNm, object oContext)
        {
            PRI_oSeen.Add(Tuple.Create(oContext, 0, oNm.OMcopy(), oRq));
        }

        public void notify(OMNM oNm, int iType, WatchInfo oWatch, object oContext)
        {
            PRI_oSeen.Add(Tuple.Create(oContext, iType, oNm.OMcopy(), oWatch.getRqObj()));
        }

        private readonly List<Tuple<object, int, OMNM, OMRequest>> PRI_oKept = new List<Tuple<object, int, OMNM, OMRequest>>();

        /// <summary>
        /// The first notification of the context, in the order they came.
        /// </summary>
        internal Tuple<object, int, OMNM, OMRequest> Next(object oContext)
        {
            Tuple<object, int, OMNM, OMRequest> t = PRI_oKept.Find(x => oContext.Equals(x.Item1));
            while (t == null)
            {
                Assert.True(PRI_oSeen.TryTake(out t, 10000), "nothing for " + oContext);
                if (!oContext.Equals(t.Item1))
                {
                    PRI_oKept.Add(t);
                    t = null;
                }
            }
            PRI_oKept.Remove(t);
            return t;
        }

        /// <summary>
        /// 007's CommonImpls.doInitialCheck: 1 data, -1 the end of an answer, 0 an error.
        /// </summary>
        internal static int Check(OMNM oNm, OMRequest oRq)
        {
            if (oNm.OMgetFieldCount(32766) == 0)
            {
                return 1;
            }
            string s = oNm.OMgetDataString(32766, 0);
            if (s == "7" || s == "0")
            {
                return 1;
            }
            return oRq.OMgetRpCount() > 0 && oRq.OMgetRp(0).OMgetRpCode() != 0 ? 0 : -1;
        }
    }

    public class EngineTests
    {
        // 007's order link through a real stream engine: the login image, an order request answered
        // through RqCb as 007's handlers read it, and the order's fill reaching an update watch keyed
        // by the account.
        [Fact]
        public void The_stream_engine_logs_in_places_an_order_and_watches_it_fill()
        {
            TcpListener oFree = new TcpListener(IPAddress.Loopback, 0);
            oFree.Start();
            int iPort = ((IPEndPoint)oFree.LocalEndpoint).Port;
            oFree.Stop();

            ServerData oData = ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(EngineTests).Assembly.Location), "server.tbl"));
            oData.Ports.Clear();
            oData.SetPort("order", iPort);
            stubs.server.Server oServer = new stubs.server.Server(oData);
            oServer.Quiet = true;
            oServer.Start();

            TestGrant.Grant();
            OMNEVerse oVerse = new OMNEVerse("server_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            try
            {
                com.prideren.omne.ose.OmneStreamEngine oEngine =
                    new com.prideren.omne.ose.OmneStreamEngine(oVerse, "Order", false, "127.0.0.1:" + iPort, "system", 1, true);
                Seen oSeen = new Seen();
                string sPwd;
                using (MD5 oMd5 = MD5.Create())
                {
                    sPwd = BitConverter.ToString(oMd5.ComputeHash(Encoding.UTF8.GetBytes("demo")));
                }
                RqInfo oLogin = oEngine.addRqInfo(new int[] { 31003, 30004 }, "client_login");
                oEngine.start();
                DateTime oEnd = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < oEnd && oEngine.getConnectionStatus() != com.prideren.omne.ose.OmneStreamEngine.CONNECTED)
                {
                    System.Threading.Thread.Sleep(20);
                }
                // the login as a plain image watch once the channel is open (007's way, addLoginWatch
                // before start, is tested in OmneStreamEngine.Tests)
                oEngine.addWatch(oLogin, new string[] { "demo", sPwd }, WatchInfo.WATCH_IMAGE, oSeen, "Login_Order", false, true);

                var t = oSeen.Next("Login_Order");
                Assert.Equal(-1, Seen.Check(t.Item3, t.Item4));

                oEngine.addWatch(new int[] { 54008 }, new string[] { "A1001" }, oSeen, "orders", false, 0, true, false, true, false);
                OMNM oRq = new OMNM();
                oRq.OMaddData(0, "place_order");
                oRq.OMaddData(54008, "A1001");
                oRq.OMaddData(10101, "CME");
                oRq.OMaddData(10100, "NQZ6");
                oRq.OMaddData(12003, "S");
                oRq.OMaddData(12004, "1");
                oRq.OMaddData(12008, "M");
                oEngine.addRqDontStore(oRq, oSeen, "place");

                t = oSeen.Next("place");
                Assert.Equal(1, Seen.Check(t.Item3, t.Item4));
                string sId = t.Item3.OMgetDataString(10300, 0);
                Assert.NotNull(sId);
                t = oSeen.Next("place");
                Assert.Equal(-1, Seen.Check(t.Item3, t.Item4));

                do
                {
                    t = oSeen.Next("orders");
                } while (t.Item3.OMgetFieldCount(10311) == 0);
                Assert.Equal(OMConstants.OM_NOTIFY_UPDATE, t.Item2);
                Assert.Equal(sId, t.Item3.OMgetDataString(10300, 0));
                Assert.Equal("21480.25", t.Item3.OMgetDataString(10307, 0));

                oEngine.stop();
            }
            finally
            {
                oServer.Stop();
                oVerse.OMshutdown();
            }
        }
    }
}
