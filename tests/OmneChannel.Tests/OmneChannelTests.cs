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

    /// <summary>
    /// A main callback that falls behind: it holds the queue's thread until the gate opens.
    /// </summary>
    public class SlowInbox : OmneChannelRqRpCB
    {
        internal static readonly ManualResetEvent s_oGate = new ManualResetEvent(false);
        internal static int s_iSeen;

        public override void OMhandleElse(string sDeviceName, OMNM oReadNm, object oContext)
        {
            s_oGate.WaitOne(10000);
            Interlocked.Increment(ref s_iSeen);
        }
    }

    class Quiet : HeartbeatListener
    {
        internal readonly Queue PRI_oHeard = Queue.Synchronized(new Queue());

        public void quietChannel(long lLastMsgRcvd, com.prideren.omne.omnechannel.OmneChannel oChannel, object oContext)
        {
            PRI_oHeard.Enqueue(new object[] { lLastMsgRcvd, oChannel });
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
        internal readonly TcpListener PRI_oListener;
        internal readonly Queue PRI_oRequests = Queue.Synchronized(new Queue());
        internal OMServerStream PRI_oStream;

        internal EchoPeer(int iPort = 0)
        {
            PRI_oListener = new TcpListener(IPAddress.Loopback, iPort);
            PRI_oListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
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
                        else if (oNm.OMgetFieldCount(OMFieldIds.MNM_REQUEST) > 0)
                        {
                            PRI_oRequests.Enqueue(oNm.OMgetDataString(OMFieldIds.MNM_REQUEST, 0));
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

        static bool Until(Func<bool> oTest)
        {
            DateTime oEnd = DateTime.Now.AddSeconds(10);
            while (!oTest() && DateTime.Now < oEnd)
            {
                Thread.Sleep(10);
            }
            return oTest();
        }

        static OMNEVerse Verse()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = new OMNEVerse("channel_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            OMEnc oCallbacks = oVerse.OMgetCallbackEnc("callbacks_encyclopaedia");
            oCallbacks.OMaddPageRef("channel_inbox", typeof(ChannelInbox).FullName);
            oCallbacks.OMaddPageRef("slow_inbox", typeof(SlowInbox).FullName);
            OmneChannelGenerator.setOmneVerse(oVerse);
            OmneChannelGenerator.setQueued(true);
            OmneChannelGenerator.setServiceCB("channel_inbox");
            OmneChannelGenerator.setFlowControl(com.prideren.omne.omnechannel.OmneChannel.NO_FLOW_CONTROL);
            OmneChannelGenerator.setQueueThreshold(0);
            OmneChannelGenerator.setEncoding(1);
            return oVerse;
        }

        static string Page(OMNEVerse oVerse, string sRq)
        {
            System.Text.StringBuilder oShown = new System.Text.StringBuilder();
            oVerse.OMrunPage(sRq, oShown);
            return oShown.ToString();
        }

        // the wire form of a message holding one text, as an admin client puts it in MNM_TEXT
        static string Encoded(string sText)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(OMFieldIds.MNM_TEXT, sText);
            OMMessage oMsg = oNm.OMwriteMsg();
            return System.Text.Encoding.ASCII.GetString(oMsg.OMgetData(), 0, oMsg.OMgetMsgLen());
        }

        // a channel of this name over the peer, as the generator's settings make it
        static com.prideren.omne.omnechannel.OmneChannel Channel(string sName, EchoPeer oPeer)
        {
            return OmneChannelGenerator.createOmneChannel(sName, "127.0.0.1:" + oPeer.Port, "system");
        }

        static void Close(com.prideren.omne.omnechannel.OmneChannel oChannel, EchoPeer oPeer)
        {
            oChannel.closeChannel();
            oChannel.clean();
            oPeer.Drop();
        }

        static void Say(com.prideren.omne.omnechannel.OmneChannel oChannel, string sText)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(OMFieldIds.MNM_TEXT, sText);
            oChannel.sendMsg(oNm);
        }

        // The stream engine's channel: opened over a client device, it sends to the peer and hands
        // the replies to its callback.
        [Fact]
        public void OpensOverAClientDeviceSendsAndReceives()
        {
            OMNEVerse oVerse = Verse();
            try
            {
                EchoPeer oPeer = new EchoPeer();
                com.prideren.omne.omnechannel.OmneChannel oChannel = Channel("feed", oPeer);
                Assert.Same(oChannel, oVerse.OMfetchObject("feed:OmneChannel"));

                EventLog oLog = new EventLog();
                oChannel.setConnectionListener(oLog);
                oChannel.openChannel();
                Assert.Equal(2, Next(oLog.PRI_oTypes));
                Assert.Equal(com.prideren.omne.omnechannel.OmneChannel.OPEN, oChannel.getStatus());

                Say(oChannel, "hello");
                Assert.Equal("echo hello", Next(ChannelInbox.s_oTexts));
                Assert.Same(oChannel, ChannelInbox.s_oChannel);
                Assert.True(oChannel.getMeters().getMsgsSent() >= 1);
                Assert.Equal(1, oChannel.getMeters().getElseRcvd());

                // a posted event runs once with its context and is gone afterwards
                Alarm oAlarm = new Alarm();
                string sEvent = oChannel.postEvent(oAlarm, 20, "ring");
                Assert.Equal("ring", Next(oAlarm.PRI_oRung));
                Thread.Sleep(50);
                Assert.Throws<OMException>(() => oChannel.cancelEvent(sEvent));

                Close(oChannel, oPeer);
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        // A broken peer is reported (CONNECT_BROKEN) and the channel recovers: it reopens on its own
        // once the peer listens again, reports the open and carries messages again.
        [Fact]
        public void RecoversAfterThePeerDrops()
        {
            OMNEVerse oVerse = Verse();
            try
            {
                EchoPeer oPeer = new EchoPeer();
                com.prideren.omne.omnechannel.OmneChannel oChannel = Channel("again", oPeer);
                EventLog oLog = new EventLog();
                oChannel.setConnectionListener(oLog);
                oChannel.setRecoverFreq(100);
                oChannel.openChannel();
                Assert.Equal(2, Next(oLog.PRI_oTypes));

                int iPort = oPeer.Port;
                oPeer.Drop();
                Assert.Equal(4, Next(oLog.PRI_oTypes));
                Assert.Equal(com.prideren.omne.omnechannel.OmneChannel.IN_RECOVERY, oChannel.getStatus());

                EchoPeer oBack = new EchoPeer(iPort);
                Assert.Equal(2, Next(oLog.PRI_oTypes));
                Assert.Equal(com.prideren.omne.omnechannel.OmneChannel.OPEN, oChannel.getStatus());
                Say(oChannel, "back");
                Assert.Equal("echo back", Next(ChannelInbox.s_oTexts));
                string sInfo = Page(oVerse, "0 1 display_channel_info 23000 1 again");
                Assert.Contains("Transport disconnect count : 1", sInfo);
                Assert.Contains("Transport open count : 2", sInfo);

                Close(oChannel, oBack);
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        // The feed's switch to its other connect point: with two devices listed, the channel reopens
        // on the device asked for, not on the first one left in its list.
        [Fact]
        public void SwitchingTheTransportReopensOnTheNewDevice()
        {
            OMNEVerse oVerse = Verse();
            try
            {
                EchoPeer oOld = new EchoPeer(), oNew = new EchoPeer();
                com.prideren.omne.omnechannel.OmneChannel oChannel = Channel("swap", oOld);
                oChannel.addDevice("127.0.0.1:9");
                oChannel.setInitRecoverFreq(60000);
                oChannel.setRecoverFreq(60000);
                oChannel.openChannel();
                Say(oChannel, "first");
                Assert.Equal("echo first", Next(ChannelInbox.s_oTexts));

                oChannel.switchTransport("127.0.0.1:" + oNew.Port);
                Say(oChannel, "moved");
                Assert.Equal("echo moved", Next(ChannelInbox.s_oTexts));

                Close(oChannel, oNew);
                oOld.Drop();
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        // With heartbeat on, an idle channel sends the heartbeat request; a peer that never answers
        // is reported to the heartbeat listener as a quiet channel.
        [Fact]
        public void HeartbeatsAndReportsAQuietPeer()
        {
            OMNEVerse oVerse = Verse();
            try
            {
                EchoPeer oPeer = new EchoPeer();
                com.prideren.omne.omnechannel.OmneChannel oChannel = Channel("beat", oPeer);
                Quiet oQuiet = new Quiet();
                oChannel.setHeartbeatListener(oQuiet);
                oChannel.openChannel();
                oChannel.enableHeartbeat(300);

                object[] aoHeard = (object[])Next(oQuiet.PRI_oHeard);
                Assert.NotNull(aoHeard);
                Assert.True((long)aoHeard[0] >= 300);
                Assert.Same(oChannel, aoHeard[1]);
                Assert.Contains("are_you_there", oPeer.PRI_oRequests.ToArray());

                oChannel.disableHeartbeat();
                Close(oChannel, oPeer);
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        // A throttled queued channel whose reader falls behind suspends its input past the limit and
        // resumes it once the queue is drained; the water marks set through the console are traced
        // as the queue crosses them.
        [Fact]
        public void ThrottlesAtTheLimitAndTracesTheWaterMarks()
        {
            OMNEVerse oVerse = Verse();
            System.IO.TextWriter oOut = Console.Out;
            System.IO.StringWriter oTrace = new System.IO.StringWriter();
            try
            {
                EchoPeer oPeer = new EchoPeer();
                OmneChannelGenerator.setServiceCB("slow_inbox");
                OmneChannelGenerator.setFlowControl(com.prideren.omne.omnechannel.OmneChannel.THROTTLED_FLOW_CONTROL);
                OmneChannelGenerator.setQueueThreshold(200);
                com.prideren.omne.omnechannel.OmneChannel oChannel = Channel("slow", oPeer);
                oChannel.openChannel();
                Page(oVerse, "0 1 set_channel_high_watermark_msgs 23000 1 slow 24000 1 3");
                Page(oVerse, "0 1 set_channel_low_watermark_msgs 23000 1 slow 24000 1 1");
                Console.SetOut(System.IO.TextWriter.Synchronized(oTrace));

                for (int i = 0; i < 20; i++)
                {
                    Say(oChannel, "item " + i);
                }
                Assert.True(Until(() => Page(oVerse, "0 1 display_channel_info 23000 1 slow").Contains("Input suspended : yes")));
                Assert.Contains("slow high water mark : 3 messages.", oTrace.ToString());

                SlowInbox.s_oGate.Set();
                Assert.True(Until(() => SlowInbox.s_iSeen == 20));
                Assert.Contains("Input suspended : no", Page(oVerse, "0 1 display_channel_info 23000 1 slow"));
                Say(oChannel, "one more");
                Assert.True(Until(() => oTrace.ToString().Contains("slow low water mark : ")));

                Close(oChannel, oPeer);
            }
            finally
            {
                Console.SetOut(oOut);
                SlowInbox.s_oGate.Set();
                oVerse.OMshutdown();
            }
        }

        // Encoding 2 (deflate): the channel's frames reach the peer deflated and the replies come back.
        [Fact]
        public void ACompressedChannelDeflatesItsFrames()
        {
            OMNEVerse oVerse = Verse();
            try
            {
                EchoPeer oPeer = new EchoPeer();
                OmneChannelGenerator.setEncoding(2);
                com.prideren.omne.omnechannel.OmneChannel oChannel = Channel("zip", oPeer);
                oChannel.openChannel();
                string sLong = new string('z', 5000);
                Say(oChannel, sLong);
                Assert.Equal("echo " + sLong, Next(ChannelInbox.s_oTexts));
                Assert.True(oPeer.PRI_oStream.OMgetMeters().OMgetLargestLogicalRcvd() < 1000);
                Assert.Contains("Encoding : compressed (deflate)", Page(oVerse, "0 1 display_channel_info 23000 1 zip"));

                Close(oChannel, oPeer);
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        // Every channel page of the console, run on a live channel: each answers without an internal
        // fault and the channel shows what the pages set.
        [Fact]
        public void EveryChannelPageRunsOnALiveChannel()
        {
            OMNEVerse oVerse = Verse();
            try
            {
                EchoPeer oPeer = new EchoPeer();
                com.prideren.omne.omnechannel.OmneChannel oChannel = Channel("desk", oPeer);
                string sCh = " 23000 1 desk";
                string[] asPages = {
                    "open_channel" + sCh,
                    "send_channel_data" + sCh + " 20008 1 " + Encoded("paged"),
                    "display_channel_meters" + sCh,
                    "display_channel_rates" + sCh,
                    "add_channel_transport" + sCh + " 10000 1 127.0.0.1:9",
                    "remove_channel_transport" + sCh + " 10000 1 127.0.0.1:9",
                    "change_channel_recover_frequency" + sCh + " 10012 1 3",
                    "change_channel_init_recover_frequency" + sCh + " 10012 1 0.5",
                    "enable_channel_throttling" + sCh + " 31207 1 100000",
                    "set_channel_high_watermark_bytes" + sCh + " 24000 1 5000",
                    "set_channel_low_watermark_bytes" + sCh + " 24000 1 1000",
                    "set_channel_high_watermark_msgs" + sCh + " 24000 1 50",
                    "set_channel_low_watermark_msgs" + sCh + " 24000 1 10",
                    "enable_channel_heartbeat" + sCh + " 10012 1 60",
                    "set_heartbeat_request" + sCh + " 0 1 still_there",
                    "enable_channel_broadcast" + sCh,
                    "enable_tracing_channel_meters" + sCh,
                    "set_channel_recovery_trace" + sCh + " 24000 2 2 5",
                    "set_channel_env_key" + sCh + " 24000 1 system",
                    "set_input_clone" + sCh + " 10000 1 clone_in",
                    "set_output_clone" + sCh + " 10000 1 clone_out",
                    "set_channel_enc" + sCh + " 10013 1 pages_encyclopaedia",
                    "suspend_channel_input" + sCh,
                    "display_channel_info" + sCh,
                    "resume_channel_input" + sCh,
                    "send_self_data 10000 1 desk 20008 1 " + Encoded("self"),
                    "display_open_messages" + sCh,
                    "display_close_messages" + sCh,
                    "clear_open_messages" + sCh,
                    "clear_close_messages" + sCh,
                    "unset_channel_enc" + sCh,
                    "unset_input_clone" + sCh,
                    "unset_output_clone" + sCh,
                    "clear_channel_recovery_trace" + sCh,
                    "disable_tracing_channel_meters" + sCh,
                    "disable_channel_broadcast" + sCh,
                    "disable_channel_heartbeat" + sCh,
                    "disable_channel_throttling" + sCh,
                    "reset_channel_meters" + sCh,
                    "close_channel" + sCh,
                };
                System.Collections.Generic.Dictionary<string, string> oShown = new System.Collections.Generic.Dictionary<string, string>();
                foreach (string sRq in asPages)
                {
                    string sPage = sRq.Split(' ')[0];
                    try
                    {
                        oShown[sPage] = Page(oVerse, "0 1 " + sRq);
                    }
                    catch (OMException oE)
                    {
                        Assert.True(false, sPage + ": " + oE.OMgetErrorText());
                    }
                    if (sPage == "send_channel_data")
                    {
                        Assert.Equal("echo paged", Next(ChannelInbox.s_oTexts));
                    }
                }
                Assert.Equal(40, oShown.Count);

                Assert.Equal("self", Next(ChannelInbox.s_oTexts));
                string sInfo = oShown["display_channel_info"];
                Assert.Contains("State : open", sInfo);
                Assert.Contains("Input suspended : yes", sInfo);
                Assert.Contains("Throttled : yes", sInfo);
                Assert.Contains("Queue threshold : 100000 bytes", sInfo);
                Assert.Contains("Heartbeat request : still_there", sInfo);
                Assert.Contains("Heartbeat interval : 60 seconds", sInfo);
                Assert.Contains("High water mark (bytes) : 5000 bytes", sInfo);
                Assert.Contains(" Low water mark (msgs) : 10 msgs", sInfo);
                Assert.Contains("Recover freq : 3 seconds", sInfo);
                Assert.Contains("Trace filtering : 2 of every 5", sInfo);
                Assert.Contains("Input clone device : clone_in", sInfo);
                Assert.Contains("Channel transports : 1", sInfo);
                Assert.Contains("Else messages received :              1", oShown["display_channel_meters"]);
                Assert.Contains("Data messages read/sec :", oShown["display_channel_rates"]);
                Assert.Equal(com.prideren.omne.omnechannel.OmneChannel.CLOSED, oChannel.getStatus());

                oChannel.clean();
                oPeer.Drop();
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }
    }
}
