using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.prideren.omne.callbacks;
using com.prideren.omne.om;
using Xunit;

namespace OmneVerse.Tests
{
    /// <summary>
    /// Answers every request but "silent" with the text "answer to" its name.
    /// </summary>
    public class AnsweringCB : OMStdRqRpCB
    {
        public override void OMhandleRequest(String sDeviceName, String sRequest, OMNM oReadNm, object oContext)
        {
            if (sRequest == "silent")
            {
                return;
            }
            OMRspCtx oRc = new OMRspCtx(oReadNm);
            OMNM oRp = new OMNM();
            oRp.OMaddData(OMFieldIds.MNM_TEXT, "answer to " + sRequest);
            oRc.OMfinishRsp(PRO_oVerse, oRp, sDeviceName, 0);
            PRO_oVerse.OMsendMessage(sDeviceName, oRp.OMwriteMsg());
        }
    }

    class ReplyObserver : Observer
    {
        internal readonly ManualResetEvent PRI_oTold = new ManualResetEvent(false);
        internal object PRI_oArg;

        public void update(Observable oRq, object oArg)
        {
            PRI_oArg = oArg;
            PRI_oTold.Set();
        }
    }

    [CollectionDefinition("verse", DisableParallelization = true)]
    public class VerseCollection
    {
    }

    [Collection("verse")]
    public class VerseTests
    {
        internal static int FreePort()
        {
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return iPort;
        }

        // the log server: a UDP socket of this machine that takes the verse's log packets
        static readonly UdpClient PRI_oLogServer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

        internal static OMNEVerse NewVerse()
        {
            string sLogger = "127.0.0.1:" + ((IPEndPoint)PRI_oLogServer.Client.LocalEndPoint).Port;

            return new OMNEVerse("127.0.0.1:" + FreePort(), "", "", sLogger, "test", "log_net", null, null,
                                 null, null, null, null, false, true, false, false, false);
        }

        /// <summary>
        /// A licence server of this machine that refuses every request once, with code 13.
        /// </summary>
        static int RefusingLicenceServer()
        {
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            Thread oThread = new Thread(() =>
            {
                try
                {
                    OMServerStream oStream = new OMServerStream(oListener.AcceptSocket(), "licence", 1);
                    OMNM oRq = new OMNM(oStream.OMgetMessage());
                    OMNM oRp = new OMNM();
                    new OMRspCtx(oRq).OMfinishRsp(null, oRp, "licence", 13);
                    oStream.OMputMessage(oRp.OMwriteMsg());
                    oStream.OMcloseStream();
                }
                finally
                {
                    oListener.Stop();
                }
            });
            oThread.IsBackground = true;
            oThread.Start();
            return ((IPEndPoint)oListener.LocalEndpoint).Port;
        }

        [Fact]
        public void A_verse_fails_with_error_13_when_the_licence_server_refuses()
        {
            TestLicence.Withdraw();
            // gallero's licence step: the server address in the environment, then a table
            OMMisc.OMsetEnv("MML_LIC_SRVR_ADDR", "127.0.0.1:" + RefusingLicenceServer());
            try
            {
                new OMTbl();

                OMException oE = Assert.Throws<OMException>(() => NewVerse());
                Assert.Equal(13, oE.OMgetFirstError());

                // a server that cannot be reached fails the table with error 1
                OMMisc.OMsetEnv("MML_LIC_SRVR_ADDR", "127.0.0.1:" + FreePort());
                Assert.Equal(1, Assert.Throws<OMException>(() => new OMTbl()).OMgetLastError());
            }
            finally
            {
                OMMisc.OMunsetEnv("MML_LIC_SRVR_ADDR");
            }
        }

        [Fact]
        public void A_licensed_verse_starts_its_admin_connector_and_shuts_down()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = NewVerse();
            try
            {
                Assert.NotNull(oVerse.OMgetDeviceInState(oVerse.OMgetAdminName(), OMStatus.DEVICE_OPEN,
                                                         OMDeviceInfo.CONNECTOR_DEVICE, false));
            }
            finally
            {
                oVerse.OMshutdown();
            }
            Assert.Null(oVerse.OMgetDeviceInState(oVerse.OMgetAdminName(), OMStatus.DEVICE_STATE_ANY,
                                                  OMDeviceInfo.ANY_DEVICE, false));
        }
    
        [Fact]
        public void A_request_gets_its_reply_through_the_request_handler_and_times_out_without_one()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = NewVerse();
            try
            {
                oVerse.OMgetCallbackEnc("callbacks_encyclopaedia").OMaddPageRef("answer_cb", typeof(AnsweringCB).FullName);
                oVerse.OMaddConnector("srv", "127.0.0.1:0", null, "callbacks_encyclopaedia", null, "connector_callback",
                                      "answer_cb", "", "", 1, null);
                oVerse.OMopenConnector("srv");
                oVerse.OMenableConnector("srv");
                int iPort = ((OMConnectorMeters)oVerse.OMgetDeviceInState("srv", OMStatus.DEVICE_STATE_ANY,
                    OMDeviceInfo.CONNECTOR_DEVICE, false).OMgetDeviceMeters()).OMgetLocalAddress().OMgetPort();
                oVerse.OMaddClient("cl", "127.0.0.1:" + iPort, null, null, null, "callbacks_encyclopaedia",
                                   "request_handler_callback", null, null, null, null, "system", 1000, null, 1);
                oVerse.OMopenClient("cl");
                oVerse.OMenableInput("cl");
                oVerse.OMenableOutput("cl");

                OMNM oRqNm = new OMNM();
                oRqNm.OMaddData(0, "get_time");
                OMRequest oRq = new OMRequest(oRqNm, true, true, false, null);
                ReplyObserver oObserver = new ReplyObserver();
                oRq.addObserver(oObserver);
                oVerse.OMsendRequest("cl", 5000, oRq);

                Assert.True(oObserver.PRI_oTold.WaitOne(5000));
                Assert.True(oRq.OMisDone());
                Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
                Assert.Equal("answer to get_time", ((OMNM)oObserver.PRI_oArg).OMgetDataString(OMFieldIds.MNM_TEXT, 0));

                oRqNm = new OMNM();
                oRqNm.OMaddData(0, "silent");
                OMRequest oSilent = new OMRequest(oRqNm, true, true, false, null);
                oObserver = new ReplyObserver();
                oSilent.addObserver(oObserver);
                oVerse.OMsendRequest("cl", 300, oSilent);

                Assert.False(oObserver.PRI_oTold.WaitOne(100));
                Assert.True(oObserver.PRI_oTold.WaitOne(5000));
                Assert.Null(oObserver.PRI_oArg);
                Assert.False(oSilent.OMisDone());
                Assert.Equal(0, ((request_handler_callback)oVerse.OMgetCallback("cl")).OMgetRqList().OMgetTotalCount());
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        // A request asking for its time but carrying no time stamp is answered under its name, with
        // the time.
        [Fact]
        public void A_reply_to_a_request_asking_for_its_time_without_time_stamps_carries_the_time()
        {
            OMNM oRq = new OMNM();
            oRq.OMaddData(0, "get_time");
            oRq.OMaddData(OMTags.OM_RQTIME, "0");
            OMNM oRp = new OMNM();
            new OMRspCtx(oRq).OMfinishRsp(null, oRp, "cl", 0);
            Assert.Equal("get_time", oRp.OMgetDataString(OMFieldIds.MNM_RESPONSE, 0));
            Assert.Equal(1, oRp.OMgetFieldCount(OMTags.OM_RQTIME));
        }
    }
}
