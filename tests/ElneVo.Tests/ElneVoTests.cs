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

        public int handleLogin(string sDv, OMNM oNm, object oCtx)
        {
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

    public class ElneVoTests
    {
        internal static object Wait(Queue oQueue)
        {
            DateTime oEnd = DateTime.Now.AddSeconds(10);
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

        // Gallero's market plug-in port: a plug-in logs in, subscribes through the engine and gets
        // the updates; leaving is reported to the disconnect handler.
        [Fact]
        public void APluginLogsInSubscribesAndGetsUpdates()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = new OMNEVerse("elnevo_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            QuoteServer oServer = new QuoteServer();
            oServer.PRI_bUpdateOnSubscribe = true;
            try
            {
                com.prideren.omne.ose.OmneStreamEngine oEngine =
                    new com.prideren.omne.ose.OmneStreamEngine(oVerse, "prices", oServer.Address, false);
                oEngine.start();

                ElneVo oHost = new ElneVo(oVerse);
                Door oDoor = new Door();
                oHost.setLoginHandler(oDoor, null);
                oHost.setDisconnectHandler(oDoor, null);
                int iPort = FreePort();
                oHost.setEngine(oEngine, "mkt", "mkt_plugin", "127.0.0.1:" + iPort, null, 1);
                oHost.startEngine("mkt");

                Plugin oPlugin = new Plugin(iPort, "mkt_plugin");
                oPlugin.Send("0", "welteno_login", "20008", "trader", "32760", "1");
                OMNM oLogin = oPlugin.Next();
                Assert.Equal("welteno_login", oLogin.OMgetDataString(OMFieldIds.MNM_RESPONSE, 0));
                // an empty response code is success
                Assert.Equal("", oLogin.OMgetDataString(OMFieldIds.MNM_RESPONSE_CODE, 0));

                oPlugin.Send("0", "subscribe", Convert.ToString(OMFieldIds.MNM_SYMBOL), "IBM");
                OMNM oUpdate = oPlugin.Next();
                Assert.Equal("IBM", oUpdate.OMgetDataString(OMFieldIds.MNM_SYMBOL, 0));
                Assert.Equal("101", oUpdate.OMgetDataString(6, 0));

                // any other request goes through the engine and its reply comes back to the plug-in
                oPlugin.Send("0", "get_quote", Convert.ToString(OMFieldIds.MNM_SYMBOL), "IBM", "32760", "7");
                OMNM oQuote = oPlugin.Next();
                Assert.Equal("get_quote", oQuote.OMgetDataString(OMFieldIds.MNM_RESPONSE, 0));
                Assert.Equal("100", oQuote.OMgetDataString(6, 0));
                Assert.Equal("7", oQuote.OMgetDataString(OMFieldIds.MNM_USER_MSG, oQuote.OMgetFieldCount(OMFieldIds.MNM_USER_MSG) - 1));

                oPlugin.PRI_oSock.OMcloseStream();
                Assert.NotNull(Wait(oDoor.PRI_oLeft));

                oHost.stop();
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
