using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
using Xunit;

namespace OmneChannel.Tests
{
    /// <summary>
    /// The channel's main callback: keeps the text of every message the channel hands it.
    /// </summary>
    public class ChannelInbox : OmneChannelRqRpCB
    {
        internal static readonly Queue s_oTexts = Queue.Synchronized(new Queue());
        internal static object s_oChannel;

        public override void OMhandleElse(string sDeviceName, OMNM oReadNm, object oContext)
        {
            if (oReadNm.OMgetFieldCount(OMFieldIds.MNM_TEXT) > 0)
            {
                s_oChannel = PRO_oChannel;
                s_oTexts.Enqueue(oReadNm.OMgetDataString(OMFieldIds.MNM_TEXT, 0));
            }
        }
    }

    class Alarm : OMTimerCallback
    {
        internal readonly Queue PRI_oRung = Queue.Synchronized(new Queue());

        public void OMcall(string sDeviceName, object oContext)
        {
            PRI_oRung.Enqueue(oContext);
        }
    }

    class EventLog : OMConnectionListener
    {
        internal readonly Queue PRI_oTypes = Queue.Synchronized(new Queue());

        public void statusChange(OMConnectionEvent oEvent)
        {
            PRI_oTypes.Enqueue(oEvent.getType());
        }
    }

    /// <summary>
    /// A peer on this machine built from the core's server stream: echoes every text it gets.
    /// </summary>
    class EchoPeer
    {
        internal readonly TcpListener PRI_oListener = new TcpListener(IPAddress.Loopback, 0);
        internal OMServerStream PRI_oStream;

        internal EchoPeer()
        {
            PRI_oListener.Start();
            Thread oThread = new Thread(Run);
            oThread.IsBackground = true;
            oThread.Start();
        }

        internal int Port
        {
            get { return ((IPEndPoint)PRI_oListener.LocalEndpoint).Port; }
        }

        void Run()
        {
            try
            {
                PRI_oStream = new OMServerStream(PRI_oListener.AcceptSocket(), new string[] { "peer" }, "peer",
                                                  OMTags.OM_AUTH_MERGE, OMTags.OM_ENCODED_BIN);
                OMMessage oMsg;
                while ((oMsg = PRI_oStream.OMgetMessage()) != null)
                {
                    OMNM oNm = new OMNM(oMsg);
                    for (bool b = oNm.OMfirst(); b; b = oNm.OMnext())
                    {
                        if (oNm.OMgetFieldCount(OMFieldIds.MNM_TEXT) > 0)
                        {
                            OMNM oEcho = new OMNM();
                            oEcho.OMaddData(OMFieldIds.MNM_TEXT, "echo " + oNm.OMgetDataString(OMFieldIds.MNM_TEXT, 0));
                            PRI_oStream.OMputBuf(oEcho.OMwriteBuf());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        internal void Drop()
        {
            PRI_oStream.OMcloseStream();
            PRI_oListener.Stop();
        }
    }

    public class OmneChannelTests
    {
        static object Next(Queue oQueue)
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

        // The stream engine's channel: opened over a client device, it sends to the peer and hands
        // the replies to its callback; a broken peer is reported to the connection listener.
        [Fact]
        public void OpensOverAClientDeviceSendsAndReceivesAndReportsTheBreak()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = new OMNEVerse("channel_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            try
            {
                oVerse.OMgetCallbackEnc("callbacks_encyclopaedia").OMaddPageRef("channel_inbox", typeof(ChannelInbox).FullName);
                EchoPeer oPeer = new EchoPeer();

                OmneChannelGenerator.setOmneVerse(oVerse);
                OmneChannelGenerator.setQueued(true);
                OmneChannelGenerator.setServiceCB("channel_inbox");
                com.prideren.omne.omnechannel.OmneChannel oChannel =
                    OmneChannelGenerator.createOmneChannel("feed", "127.0.0.1:" + oPeer.Port, "system");
                Assert.Same(oChannel, oVerse.OMfetchObject("feed:OmneChannel"));

                EventLog oLog = new EventLog();
                oChannel.setConnectionListener(oLog);
                oChannel.setRecoverFreq(100);
                oChannel.openChannel();
                Assert.Equal(2, Next(oLog.PRI_oTypes));
                Assert.Equal(com.prideren.omne.omnechannel.OmneChannel.OPEN, oChannel.getStatus());

                OMNM oNm = new OMNM();
                oNm.OMaddData(OMFieldIds.MNM_TEXT, "hello");
                oChannel.sendMsg(oNm);
                Assert.Equal("echo hello", Next(ChannelInbox.s_oTexts));
                Assert.Same(oChannel, ChannelInbox.s_oChannel);
                Assert.True(oChannel.getMeters().getMsgsSent() >= 1);
                Assert.Equal(1, oChannel.getMeters().getElseRcvd());

                // the console's channel pages find the channel by name
                System.Text.StringBuilder oShown = new System.Text.StringBuilder();
                oVerse.OMrunPage("0 1 display_channel_meters 23000 1 feed", oShown);
                Assert.Contains("Else messages received :              1", oShown.ToString());

                // a posted event runs once with its context and is gone afterwards
                Alarm oAlarm = new Alarm();
                string sEvent = oChannel.postEvent(oAlarm, 20, "ring");
                Assert.Equal("ring", Next(oAlarm.PRI_oRung));
                Thread.Sleep(50);
                Assert.Throws<OMException>(() => oChannel.cancelEvent(sEvent));

                oPeer.Drop();
                Assert.Equal(4, Next(oLog.PRI_oTypes));
                Assert.Equal(com.prideren.omne.omnechannel.OmneChannel.IN_RECOVERY, oChannel.getStatus());

                oChannel.closeChannel();
                oChannel.clean();
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }
    }
}
