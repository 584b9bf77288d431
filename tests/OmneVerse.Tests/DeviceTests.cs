using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.prideren.omne.callbacks;
using com.prideren.omne.om;
using Xunit;

namespace OmneVerse.Tests
{
    public class CountingTimerCB : OMStdTimerCB
    {
        internal static int s_iFired;

        public override void OMcall(String sDeviceName, object oContext)
        {
            Interlocked.Increment(ref s_iFired);
        }
    }

    /// <summary>
    /// Records "device|first field 0" for every NM message a stream or queue hands it.
    /// </summary>
    public class RecordingStreamCB : OMStdStreamCB
    {
        internal static Queue s_oSeen = Queue.Synchronized(new Queue());

        public override void OMcall(String sDeviceName, OMMessage oReadMsg, object oContext)
        {
            OMNM oNm = new OMNM(oReadMsg);
            for (bool b = oNm.OMfirst(); b; b = oNm.OMnext())
            {
                s_oSeen.Enqueue(sDeviceName + "|" + oNm.OMgetDataString(0, 0));
            }
        }

        internal static string Next(int iMs)
        {
            DateTime oEnd = DateTime.Now.AddMilliseconds(iMs);
            while (DateTime.Now < oEnd)
            {
                if (s_oSeen.Count > 0)
                {
                    return (string)s_oSeen.Dequeue();
                }
                Thread.Sleep(10);
            }
            return null;
        }

        internal static string NextNot(string sText, int iMs)
        {
            string s;
            while ((s = Next(iMs)) != null && s.EndsWith("|" + sText))
            {
            }
            return s;
        }
    }

    [Collection("verse")]
    public class DeviceTests
    {
        const string CB_ENC = "callbacks_encyclopaedia";

        static OMNEVerse NewVerse()
        {
            TestLicence.Grant();
            // no admin connector or client; the log goes out as datagrams to this machine
            OMNEVerse oVerse = new OMNEVerse("device_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            OMEnc oEnc = oVerse.OMgetCallbackEnc(CB_ENC);
            oEnc.OMaddPageRef("counting_timer_cb", typeof(CountingTimerCB).FullName);
            oEnc.OMaddPageRef("recording_stream_cb", typeof(RecordingStreamCB).FullName);
            RecordingStreamCB.s_oSeen.Clear();
            return oVerse;
        }

        static OMMessage Msg(string sText)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(0, sText);
            return oNm.OMwriteMsg();
        }

        static int OpenConnector(OMNEVerse oVerse, string sName)
        {
            oVerse.OMaddConnector(sName, "127.0.0.1:0", null, CB_ENC, null, "connector_callback",
                                  "recording_stream_cb", "", "", 1, null);
            oVerse.OMopenConnector(sName);
            oVerse.OMenableConnector(sName);
            OMDeviceInfo oInfo = oVerse.OMgetDeviceInState(sName, OMStatus.DEVICE_STATE_ANY, OMDeviceInfo.CONNECTOR_DEVICE, false);
            return ((OMConnectorMeters)oInfo.OMgetDeviceMeters()).OMgetLocalAddress().OMgetPort();
        }

        // An HTTP CONNECT proxy on this machine for one connection; it ends when either side closes.
        static int StartProxy()
        {
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            Thread oThread = new Thread(() =>
            {
                try
                {
                    using (TcpClient oIn = oListener.AcceptTcpClient())
                    {
                        oListener.Stop();
                        NetworkStream oInStream = oIn.GetStream();
                        string sHdr = "";
                        int b;
                        while (!sHdr.EndsWith("\r\n\r\n") && (b = oInStream.ReadByte()) >= 0)
                        {
                            sHdr += (char)b;
                        }
                        string[] asTarget = sHdr.Split(' ')[1].Split(':');
                        using (TcpClient oOut = new TcpClient(asTarget[0], int.Parse(asTarget[1])))
                        {
                            byte[] abOk = Encoding.ASCII.GetBytes("HTTP/1.0 200 Connection established\r\n\r\n");
                            oInStream.Write(abOk, 0, abOk.Length);
                            NetworkStream oOutStream = oOut.GetStream();
                            Thread oBack = new Thread(() => { try { oOutStream.CopyTo(oInStream); } catch (Exception) { } });
                            oBack.IsBackground = true;
                            oBack.Start();
                            oInStream.CopyTo(oOutStream);
                        }
                    }
                }
                catch (Exception)
                {
                }
            });
            oThread.IsBackground = true;
            oThread.Start();
            return ((IPEndPoint)oListener.LocalEndpoint).Port;
        }

        [Fact]
        public void A_timer_fires_while_enabled_and_never_after_it_is_closed()
        {
            OMNEVerse oVerse = NewVerse();
            try
            {
                CountingTimerCB.s_iFired = 0;
                oVerse.OMaddTimer("tick", null, 30, CB_ENC, "counting_timer_cb", null, null, null);
                oVerse.OMopenTimer("tick");
                Thread.Sleep(100);
                Assert.Equal(0, CountingTimerCB.s_iFired);

                oVerse.OMenableTimer("tick");
                Thread.Sleep(250);
                oVerse.OMdisableTimer("tick");
                oVerse.OMcloseTimer("tick");
                int iFired = CountingTimerCB.s_iFired;
                Assert.InRange(iFired, 3, 10);

                Thread.Sleep(100);
                Assert.Equal(iFired, CountingTimerCB.s_iFired);
                Assert.Equal(OMStatus.DEVICE_CLOSED, oVerse.OMgetDeviceInState("tick", 8, 6, false).OMgetState());
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        [Fact]
        public void A_client_and_the_server_its_connector_accepts_exchange_messages_both_ways()
        {
            OMNEVerse oVerse = NewVerse();
            try
            {
                int iPort = OpenConnector(oVerse, "cn");
                oVerse.OMaddClient("cl", "127.0.0.1:" + iPort, null, null, null, CB_ENC, "recording_stream_cb",
                                   null, null, null, null, "system", 1000, null, 1);
                oVerse.OMopenClient("cl");
                oVerse.OMenableInput("cl");
                oVerse.OMenableOutput("cl");

                oVerse.OMsendMessage("cl", Msg("hello"));
                string sSeen = RecordingStreamCB.Next(5000);
                Assert.NotNull(sSeen);
                Assert.EndsWith("|hello", sSeen);
                string sServer = sSeen.Substring(0, sSeen.LastIndexOf('|'));
                Assert.StartsWith("cn:", sServer);

                oVerse.OMqueueMessage(sServer, Msg("back"));
                Assert.Equal("cl|back", RecordingStreamCB.Next(5000));

                // the client's close reaches the server, which the reaper then removes
                oVerse.OMdisableInput("cl");
                oVerse.OMdisableOutput("cl");
                oVerse.OMcloseClient("cl");
                Assert.Equal(OMStatus.DEVICE_CLOSED, oVerse.OMgetDeviceInState("cl", 8, 6, false).OMgetState());
                DateTime oEnd = DateTime.Now.AddSeconds(5);
                while (oVerse.OMgetDeviceInState(sServer, 8, 6, false) != null && DateTime.Now < oEnd)
                {
                    Thread.Sleep(20);
                }
                Assert.Null(oVerse.OMgetDeviceInState(sServer, 8, 6, false));
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        [Fact]
        public void A_broadcast_connector_is_listed_as_broadcast_and_a_broadcast_reaches_the_clients_it_accepted()
        {
            OMNEVerse oVerse = NewVerse();
            try
            {
                // a broadcast client that is listed but not open is passed over
                oVerse.OMaddBroadcastClient("off", "127.0.0.1:1", null, null, CB_ENC, "recording_stream_cb",
                                            null, null, null, null, 1000, null, 1);
                oVerse.OMaddBroadcastConnector("bc", "127.0.0.1:0", null, CB_ENC, null, "connector_callback",
                                               "recording_stream_cb", "", "", null);
                oVerse.OMopenConnector("bc");
                oVerse.OMenableConnector("bc");
                OMDeviceInfo oInfo = oVerse.OMgetDeviceInState("bc", OMStatus.DEVICE_STATE_ANY, OMDeviceInfo.CONNECTOR_DEVICE, false);
                Assert.True(oVerse.OMgetBroadcastDvList().Contains(oInfo));

                int iPort = ((OMConnectorMeters)oInfo.OMgetDeviceMeters()).OMgetLocalAddress().OMgetPort();
                oVerse.OMaddClient("cl", "127.0.0.1:" + iPort, null, null, null, CB_ENC, "recording_stream_cb",
                                   null, null, null, null, "system", 1000, null, 1);
                oVerse.OMopenClient("cl");
                oVerse.OMenableInput("cl");
                oVerse.OMenableOutput("cl");
                oVerse.OMsendMessage("cl", Msg("hello"));
                Assert.StartsWith("bc:", RecordingStreamCB.Next(5000));

                oVerse.OMsendBroadcastMessage(Msg("all"));
                Assert.Equal("cl|all", RecordingStreamCB.Next(5000));
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        [Fact]
        public void A_client_whose_server_goes_away_is_reopened_by_its_salvager()
        {
            OMNEVerse oVerse = NewVerse();
            try
            {
                int iPort = OpenConnector(oVerse, "cn");
                oVerse.OMaddClient("cl", "127.0.0.1:" + iPort, null, null, null, CB_ENC, "recording_stream_cb",
                                   null, null, null, "salvager_callback", "system", 100, null, 1);
                oVerse.OMopenClient("cl");
                oVerse.OMenableInput("cl");
                oVerse.OMenableOutput("cl");
                oVerse.OMsendMessage("cl", Msg("hello"));
                string sSeen = RecordingStreamCB.Next(5000);
                string sServer = sSeen.Substring(0, sSeen.LastIndexOf('|'));

                oVerse.OMdisableInput(sServer);
                oVerse.OMdisableOutput(sServer);
                oVerse.OMcloseServer(sServer);

                OMIODeviceInfo oClient = (OMIODeviceInfo)oVerse.OMgetDeviceInState("cl", 8, 6, false);
                DateTime oEnd = DateTime.Now.AddSeconds(5);
                Thread.Sleep(50);
                while (!(oClient.OMgetState() == OMStatus.DEVICE_OPEN && oClient.OMisInputEnabled()) && DateTime.Now < oEnd)
                {
                    Thread.Sleep(20);
                }
                Assert.Equal(2L, oClient.OMgetOpenCount());

                oVerse.OMsendMessage("cl", Msg("again"));
                sSeen = RecordingStreamCB.NextNot("destroy_device", 5000);
                Assert.EndsWith("|again", sSeen);
                Assert.NotEqual(sServer, sSeen.Substring(0, sSeen.LastIndexOf('|')));
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        [Fact]
        public void A_plain_client_stream_authenticates_to_a_connector_and_gets_replies_framed_by_length()
        {
            OMNEVerse oVerse = NewVerse();
            OMClientStream oPeer = null;
            try
            {
                int iPort = OpenConnector(oVerse, "hub");
                // authenticated with the connector's name, as zombo clients do
                oPeer = new OMClientStream("127.0.0.1", iPort, null, 0, "peer", "hub", OMTags.OM_PASS_NORMAL, 1);

                OMNM oTwo = new OMNM();
                oTwo.OMaddData(0, "one");
                OMByteBuffer oBuf = oTwo.OMwriteBuf();
                oTwo = new OMNM();
                oTwo.OMaddData(0, "two");
                oBuf.OMappend(oTwo.OMwriteBuf());
                oPeer.OMputBuf(oBuf);

                string sOne = RecordingStreamCB.Next(5000);
                Assert.EndsWith("|one", sOne);
                string sServer = sOne.Substring(0, sOne.LastIndexOf('|'));
                Assert.Equal(sServer + "|two", RecordingStreamCB.Next(5000));

                OMMessage oReply = Msg("reply");
                long lBefore = oPeer.OMgetMeters().OMgetBytesRecv();
                oVerse.OMsendMessage(sServer, oReply);
                OMMessage oGot = oPeer.OMgetMessage();
                Assert.Equal("reply", new OMNM(oGot).OMgetDataString(0, 0));
                Assert.Equal(lBefore + 4 + oReply.OMgetMsgLen(), oPeer.OMgetMeters().OMgetBytesRecv());
            }
            finally
            {
                if (oPeer != null)
                {
                    oPeer.OMcloseStream();
                }
                oVerse.OMshutdown();
            }
        }

        [Fact]
        public void A_client_stream_reaches_its_connector_through_a_proxy_also_when_connects_are_timed()
        {
            OMNEVerse oVerse = NewVerse();
            OMClientStream oPeer = null;
            try
            {
                int iPort = OpenConnector(oVerse, "hub");
                foreach (string sTimeOut in new string[] { "", "5000" })
                {
                    OMMisc.OMsetEnv("MML_DV_OPEN_TIMEOUT", sTimeOut);
                    oPeer = new OMClientStream("127.0.0.1", iPort, "127.0.0.1", StartProxy(), "peer", "hub", OMTags.OM_PASS_NORMAL, 1);
                    oPeer.OMputMessage(Msg("tunnelled"));
                    Assert.EndsWith("|tunnelled", RecordingStreamCB.Next(5000));
                    oPeer.OMcloseStream();
                    oPeer = null;
                }
            }
            finally
            {
                OMMisc.OMunsetEnv("MML_DV_OPEN_TIMEOUT");
                if (oPeer != null)
                {
                    oPeer.OMcloseStream();
                }
                oVerse.OMshutdown();
            }
        }

        [Fact]
        public void A_queue_holds_messages_while_disabled_drains_them_in_order_once_enabled_and_drop_empties_it()
        {
            OMNEVerse oVerse = NewVerse();
            try
            {
                oVerse.OMaddQueue("q", "recording_stream_cb");
                oVerse.OMopenQueue("q");
                oVerse.OMaddToQueue("q", Msg("first"));
                oVerse.OMaddToQueue("q", Msg("second"));
                Assert.Null(RecordingStreamCB.Next(150));

                oVerse.OMenableQueue("q");
                Assert.Equal("q|first", RecordingStreamCB.Next(3000));
                Assert.Equal("q|second", RecordingStreamCB.Next(3000));

                oVerse.OMdisableQueue("q");
                oVerse.OMaddToQueue("q", Msg("dropped"));
                oVerse.OMdropQueue("q");
                OMQueueMeters oMeters = ((OMQueueDeviceInfo)oVerse.OMgetDeviceInState("q", 8, 6, false)).OMgetQueueMeters();
                Assert.Equal(3, oMeters.OMgetQueued());
                Assert.Equal(0, oMeters.OMgetQueued() - oMeters.OMgetConsumed());
                oVerse.OMenableQueue("q");
                Assert.Null(RecordingStreamCB.Next(150));
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        [Fact]
        public void A_file_stream_reads_back_the_messages_written_to_it_then_ends()
        {
            string sFile = Path.GetTempFileName();
            try
            {
                OMFileStream oOut = new OMFileStream(OMStream.OMSTREAM_OUTFILE, sFile, "outfile");
                oOut.OMputMessage(Msg("a"));
                oOut.OMputMessage(Msg("b"));
                oOut.OMcloseStream();

                OMFileStream oIn = new OMFileStream(OMStream.OMSTREAM_INFILE, sFile, "infile");
                Assert.Equal("a", new OMNM(oIn.OMgetMessage()).OMgetDataString(0, 0));
                Assert.Equal("b", new OMNM(oIn.OMgetMessage()).OMgetDataString(0, 0));
                Assert.Null(oIn.OMgetMessage());
                oIn.OMcloseStream();
            }
            finally
            {
                File.Delete(sFile);
            }
        }
    }
}
