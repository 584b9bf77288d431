using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.prideren.omne.om;
using com.prideren.welteno.plugin;
using Xunit;

namespace OmneStreamEngine.Tests
{
    class Door : PluginLoginCb, PluginDisconnectCb
    {
        internal readonly Queue PRI_oLeft = Queue.Synchronized(new Queue());
        internal string PRI_sDevice;

        public int handleLogin(string sDv, OMNM oNm, object oCtx)
        {
            PRI_sDevice = sDv;
            return "trader".Equals(oNm.OMgetDataString(OMFieldIds.MNM_TEXT, 0)) ? 0 : 1;
        }

        public int handleDisconnect(string sDv, object oCtx)
        {
            PRI_oLeft.Enqueue(sDv);
            return 0;
        }
    }

    /// <summary>
    /// An outside plug-in: a client stream to the ElneVo connector, read on its own thread.
    /// </summary>
    class Plugin
    {
        internal readonly OMClientStream PRI_oSock;
        internal readonly Queue PRI_oIn = Queue.Synchronized(new Queue());
        internal readonly ManualResetEvent PRI_oClosed = new ManualResetEvent(false);

        internal Plugin(int iPort, string sConnector)
        {
            PRI_oSock = new OMClientStream("127.0.0.1", iPort, null, 0, "plugin", sConnector, 6, 1);
            Thread oThread = new Thread(Read);
            oThread.IsBackground = true;
            oThread.Start();
        }

        void Read()
        {
            try
            {
                OMMessage oMsg;
                while ((oMsg = PRI_oSock.OMgetMessage()) != null)
                {
                    OMNM oNm = new OMNM(oMsg);
                    for (bool b = oNm.OMfirst(); b; b = oNm.OMnext())
                    {
                        PRI_oIn.Enqueue(oNm.OMcopy());
                    }
                }
            }
            catch (Exception)
            {
            }
            PRI_oClosed.Set();
        }

        internal void Send(params string[] asPairs)
        {
            OMNM oNm = new OMNM();
            for (int i = 0; i < asPairs.Length; i += 2)
            {
                oNm.OMaddData(int.Parse(asPairs[i]), asPairs[i + 1]);
            }
            PRI_oSock.OMputBuf(oNm.OMwriteBuf());
        }

        internal OMNM Next()
        {
            return (OMNM)ElneVoTests.Wait(PRI_oIn);
        }
    }

    public class ElneVoTests : IDisposable
    {
        readonly OMNEVerse PRI_oVerse;
        readonly QuoteServer PRI_oServer;
        readonly com.prideren.omne.ose.OmneStreamEngine PRI_oEngine;
        readonly ElneVo PRI_oHost;
        readonly Door PRI_oDoor = new Door();
        readonly int PRI_iPort = FreePort();

        // Gallero's market plug-in port: an ElneVo host with a login and a disconnect handler, its
        // connector "mkt" in front of an engine connected to the back end.
        public ElneVoTests()
        {
            TestLicence.Grant();
            PRI_oVerse = new OMNEVerse("elnevo_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                       null, null, null, null, true, false, false, false, false);
            PRI_oServer = new QuoteServer();
            PRI_oServer.PRI_bUpdateOnSubscribe = true;
            PRI_oEngine = new com.prideren.omne.ose.OmneStreamEngine(PRI_oVerse, "prices", PRI_oServer.Address, false);
            PRI_oEngine.start();

            PRI_oHost = new ElneVo(PRI_oVerse);
            PRI_oHost.setLoginHandler(PRI_oDoor, null);
            PRI_oHost.setDisconnectHandler(PRI_oDoor, null);
            PRI_oHost.setEngine(PRI_oEngine, "mkt", "mkt_plugin", "127.0.0.1:" + PRI_iPort, null, 1);
            PRI_oHost.startEngine("mkt");
        }

        public void Dispose()
        {
            try
            {
                PRI_oHost.stop();
                PRI_oEngine.stop();
            }
            finally
            {
                PRI_oServer.Stop();
                PRI_oVerse.OMshutdown();
            }
        }

        internal static object Wait(Queue oQueue, int iSeconds = 10)
        {
            DateTime oEnd = DateTime.Now.AddSeconds(iSeconds);
            while (DateTime.Now < oEnd)
            {
                if (oQueue.Count > 0)
                {
                    return oQueue.Dequeue();
                }
                Thread.Sleep(10);
            }
            return null;
        }

        static int FreePort()
        {
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return iPort;
        }

        string Page(string sRq)
        {
            System.Text.StringBuilder oShown = new System.Text.StringBuilder();
            PRI_oVerse.OMrunPage(sRq, oShown);
            return oShown.ToString();
        }

        Plugin LogIn()
        {
            Plugin oPlugin = new Plugin(PRI_iPort, "mkt_plugin");
            oPlugin.Send("0", "welteno_login", "20008", "trader", "32760", "1");
            OMNM oLogin = oPlugin.Next();
            Assert.Equal("welteno_login", oLogin.OMgetDataString(OMFieldIds.MNM_RESPONSE, 0));
            // an empty response code is success
            Assert.Equal("", oLogin.OMgetDataString(OMFieldIds.MNM_RESPONSE_CODE, 0));
            return oPlugin;
        }

        OMNM Subscribe(Plugin oPlugin)
        {
            oPlugin.Send("0", "subscribe", Convert.ToString(OMFieldIds.MNM_SYMBOL), "IBM");
            return oPlugin.Next();
        }

        // A plug-in logs in, subscribes through the engine and gets the updates; its other requests
        // go through the engine; leaving is reported to the disconnect handler.
        [Fact]
        public void APluginLogsInSubscribesAndGetsUpdates()
        {
            Plugin oPlugin = LogIn();
            OMNM oUpdate = Subscribe(oPlugin);
            Assert.Equal("IBM", oUpdate.OMgetDataString(OMFieldIds.MNM_SYMBOL, 0));
            Assert.Equal("101", oUpdate.OMgetDataString(6, 0));

            // any other request goes through the engine and its reply comes back to the plug-in
            oPlugin.Send("0", "get_quote", Convert.ToString(OMFieldIds.MNM_SYMBOL), "IBM", "32760", "7");
            OMNM oQuote = oPlugin.Next();
            Assert.Equal("get_quote", oQuote.OMgetDataString(OMFieldIds.MNM_RESPONSE, 0));
            Assert.Equal("100", oQuote.OMgetDataString(6, 0));
            Assert.Equal("7", oQuote.OMgetDataString(OMFieldIds.MNM_USER_MSG, oQuote.OMgetFieldCount(OMFieldIds.MNM_USER_MSG) - 1));

            oPlugin.PRI_oSock.OMcloseStream();
            Assert.NotNull(Wait(PRI_oDoor.PRI_oLeft));
        }

        // A login the handler refuses is answered with its code, the plug-in is put out and its
        // leaving reported; it gets no data.
        [Fact]
        public void ARefusedLoginIsAnsweredAndPutOut()
        {
            Plugin oPlugin = new Plugin(PRI_iPort, "mkt_plugin");
            oPlugin.Send("0", "subscribe", Convert.ToString(OMFieldIds.MNM_SYMBOL), "IBM");
            oPlugin.Send("0", "welteno_login", "20008", "intruder", "32760", "1");
            OMNM oLogin = oPlugin.Next();
            Assert.Equal("welteno_login", oLogin.OMgetDataString(OMFieldIds.MNM_RESPONSE, 0));
            Assert.Equal("1", oLogin.OMgetDataString(OMFieldIds.MNM_RESPONSE_CODE, 0));

            Assert.Equal(PRI_oDoor.PRI_sDevice, Wait(PRI_oDoor.PRI_oLeft));
            Assert.True(oPlugin.PRI_oClosed.WaitOne(10000));
            Assert.Empty(oPlugin.PRI_oIn);
            Assert.Empty(PRI_oEngine.getWatchList());
        }

        // Unsubscribing cancels the engine's watch at the back end and the updates stop.
        [Fact]
        public void UnsubscribingStopsTheUpdates()
        {
            Plugin oPlugin = LogIn();
            Assert.Equal("101", Subscribe(oPlugin).OMgetDataString(6, 0));

            oPlugin.Send("0", "unsubscribe", Convert.ToString(OMFieldIds.MNM_SYMBOL), "IBM");
            Assert.True(SpinWait.SpinUntil(() => PRI_oEngine.getWatchList().Count == 0, 10000));
            PRI_oServer.Push("IBM", "102");
            Assert.Null(Wait(oPlugin.PRI_oIn, 1));
        }

        // The console's ElneVo pages: each runs on a host with a logged-in plug-in and the host
        // shows what they did.
        [Fact]
        public void EveryElneVoPageRuns()
        {
            Plugin oPlugin = LogIn();
            string sDv = PRI_oDoor.PRI_sDevice;
            string sKey = " 30502 1 " + ElneVo.DEFAULT_KEY;
            string sMkt = sKey + " 24000 1 mkt";

            string sInfo = Page("0 1 display_elnevo_info" + sKey + " 20001 1 detail");
            Assert.Contains("mkt [U]", sInfo);
            Assert.Contains("(1 device)", sInfo);
            Assert.Contains("Login accepted  : true", Page("0 1 display_elnevo_device" + sKey + " 10000 1 " + sDv + " 20001 1 all"));

            Page("0 1 disable_elnevo_connector" + sMkt);
            Assert.Contains("mkt [-]", Page("0 1 display_elnevo_info" + sKey));
            Page("0 1 enable_elnevo_connector" + sMkt);
            Assert.Contains("mkt [U]", Page("0 1 display_elnevo_info" + sKey));

            Page("0 1 drop_elnevo_device" + sKey + " 10000 1 " + sDv);
            Assert.Equal(sDv, Wait(PRI_oDoor.PRI_oLeft));
            Assert.Contains("There is no PluginDevice " + sDv, Page("0 1 display_elnevo_device" + sKey + " 10000 1 " + sDv));

            Page("0 1 stop_elnevo_connector" + sMkt);
            Assert.Contains("mkt [D]", Page("0 1 display_elnevo_info" + sKey));
            Page("0 1 start_elnevo_connector" + sMkt);
            Assert.Contains("mkt [U]", Page("0 1 display_elnevo_info" + sKey));
            LogIn();

            Page("0 1 stop_elnevo" + sKey);
            Assert.Contains("mkt [D]", Page("0 1 display_elnevo_info" + sKey));
        }
    }
}
