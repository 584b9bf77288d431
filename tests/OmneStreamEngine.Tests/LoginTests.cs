/*
 * Starts a stub server on a free loopback port and builds a verse. For each of two passwords, it
 * builds a stream engine aimed at that port, adds a request format and a login watch, and only
 * then calls start(). The watch callback must receive an ack whose reply code matches the
 * password. LoginSeen is handed to the engine as watch callback, connection listener and heartbeat
 * listener. It queues each notification for the test thread and counts CONNECT_EXIT connection
 * events. The server and verse are shut down in a finally block, so they close even when an
 * assertion fails.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using stubs.server;
using Xunit;

namespace OmneStreamEngine.Tests
{
    class LoginSeen : WatchCb, OMConnectionListener, com.prideren.omne.omnechannel.HeartbeatListener
    {
        /// <summary>
        /// A blocking queue lets the test wait with TryTake and a time-out while notifications are
        /// added from the engine's side.
        /// </summary>
        internal readonly BlockingCollection<Tuple<OMNM, OMRequest, object>> PRI_oSeen = new BlockingCollection<Tuple<OMNM, OMRequest, object>>();
        /// <summary>
        /// Only statusChange increments this, and the test expects exactly 1 by the time the ack
        /// has arrived.
        /// </summary>
        internal int PRI_iOpened;

        public void statusChange(OMConnectionEvent oEvent)
        {
            if (oEvent.getType() == (int)com.prideren.omne.omnechannel.OMChannelEvent.CONNECT_EXIT)
            {
                PRI_iOpened++;
            }
        }

        /// <summary>
        /// Left empty: it is there so the same object can be passed to enableHeartbeat.
        /// </summary>
        public void quietChannel(long lLastMsgRcvd, com.prideren.omne.omnechannel.OmneChannel oChannel, object oContext)
        {
        }

        public void notify(OMNM oNm, int iType, WatchInfo oWatch, object oContext)
        {
            // The value queued is OMcopy's result, not the notified message itself; a null message
            // stays null. The watch's request object and the context are stored with it.
            PRI_oSeen.Add(Tuple.Create(oNm == null ? null : oNm.OMcopy(), oWatch.getRqObj(), oContext));
        }
    }

    public class LoginTests
    {
        // 007's login (OmneConnDetails.LoginRequest): the request format and the login watch are
        // added before start(), the ack reaches the watch's callback once the channel opens, with
        // the source in 32760 echoed and an empty response code (CommonImpls.doInitialCheck's -1);
        // a wrong password comes back as a reply error code (its 0).
        [Fact]
        public void The_login_watch_added_before_start_gets_the_ack()
        {
            // Binding to port 0 lets the OS pick a free port. The listener is stopped at once so
            // the stub server can bind that port for "order".
            TcpListener oFree = new TcpListener(IPAddress.Loopback, 0);
            oFree.Start();
            int iPort = ((IPEndPoint)oFree.LocalEndpoint).Port;
            oFree.Stop();

            ServerData oData = ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(LoginTests).Assembly.Location), "server.tbl"));
            // Ports are cleared so the table's own ports are dropped and only the chosen "order"
            // port is served.
            oData.Ports.Clear();
            oData.SetPort("order", iPort);
            stubs.server.Server oServer = new stubs.server.Server(oData);
            oServer.Quiet = true;
            oServer.Start();

            TestLicence.Grant();
            OMNEVerse oVerse = new OMNEVerse("login_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            try
            {
                // Each pass builds and stops its own engine: "demo" must give reply code 0,
                // "wrong" a nonzero code.
                foreach (string sPwd in new[] { "demo", "wrong" })
                {
                    string sMd5;
                    using (MD5 oMd5 = MD5.Create())
                    {
                        // BitConverter.ToString gives uppercase hex pairs joined by dashes, and
                        // that string is passed as the second login value.
                        sMd5 = BitConverter.ToString(oMd5.ComputeHash(Encoding.UTF8.GetBytes(sPwd)));
                    }
                    com.prideren.omne.ose.OmneStreamEngine oEngine =
                        new com.prideren.omne.ose.OmneStreamEngine(oVerse, "Order_" + sPwd, false, "127.0.0.1:" + iPort, "system", 1, true);
                    oEngine.getOmneChannel().setRecoveryTrace(3, 3600);
                    LoginSeen oSeen = new LoginSeen();
                    oEngine.setConnectionListener(oSeen);
                    oEngine.enableHeartbeat(oSeen, 50000);
                    // Six field ids here and six login values below; the format must exist before
                    // addLoginWatch uses it.
                    RqInfo oInfo = oEngine.addRqInfo(new int[] { 31003, 30004, 32760, 10999, 31804, 30002 }, "client_login");
                    oEngine.addLoginWatch(oInfo, new string[] { "demo", sMd5, "src1", "src1", "17.109.0.0", "Welteno Trader Pro" },
                                          oSeen, "Login_Order");
                    oEngine.start();

                    Tuple<OMNM, OMRequest, object> t;
                    // Waits at most 10000 ms for the first notification.
                    Assert.True(oSeen.PRI_oSeen.TryTake(out t, 10000), "no login ack");
                    Assert.Equal("Login_Order", t.Item3);
                    Assert.Equal("src1", t.Item1.OMgetDataString(32760, 0));
                    Assert.Equal(1, oSeen.PRI_iOpened);
                    // doInitialCheck: 32766 neither "0" nor no-data ("7"), then the first reply's code
                    Assert.True(t.Item1.OMgetFieldCount(32766) > 0);
                    Assert.DoesNotContain(t.Item1.OMgetDataString(32766, 0), new[] { "0", "7" });
                    // The login request carries exactly one reply, whose code decides success.
                    Assert.Equal(1, t.Item2.OMgetRpCount());
                    if (sPwd == "demo")
                    {
                        Assert.Equal("demo", t.Item1.OMgetDataString(31003, 0));
                        Assert.Equal(0, t.Item2.OMgetRp(0).OMgetRpCode());
                    }
                    else
                    {
                        Assert.NotEqual(0, t.Item2.OMgetRp(0).OMgetRpCode());
                    }
                    // Each engine is stopped before the next pass starts a new one on the same
                    // port.
                    oEngine.stop();
                }
            }
            finally
            {
                oServer.Stop();
                oVerse.OMshutdown();
            }
        }
    }
}
