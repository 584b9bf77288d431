using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.prideren.omne.om;
using zombo;
using Xunit;

namespace ZomboCom.Tests
{
    class Inbox : ZomboCb
    {
        internal readonly Queue PRI_oMsgs = Queue.Synchronized(new Queue());

        public void call(string sDv, OMNM oNm)
        {
            PRI_oMsgs.Enqueue(oNm.OMgetDataString(6, 0));
        }

        public void call(string sDv, byte[] ayArr)
        {
            PRI_oMsgs.Enqueue("raw:" + Encoding.ASCII.GetString(ayArr));
        }

        internal string Next()
        {
            DateTime oEnd = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < oEnd)
            {
                if (PRI_oMsgs.Count > 0)
                {
                    return (string)PRI_oMsgs.Dequeue();
                }
                Thread.Sleep(10);
            }
            return null;
        }
    }

    public class ZomboTests
    {
        static int FreePort()
        {
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return iPort;
        }

        static OMNM Text(string sText)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(6, sText);
            return oNm;
        }

        static bool Until(Func<bool> oTest)
        {
            DateTime oEnd = DateTime.Now.AddSeconds(5);
            while (!oTest() && DateTime.Now < oEnd)
            {
                Thread.Sleep(20);
            }
            return oTest();
        }

        static int Named(ZomboHub oHub, string sName)
        {
            int iCount = 0;
            foreach (object oName in oHub.listDevices())
            {
                iCount += sName.Equals(oName) ? 1 : 0;
            }
            return iCount;
        }

        // A process that registers its name again while its old link is still up keeps the name
        // once the old link closes.
        [Fact]
        public void ANameRegisteredAgainStaysWithTheNewClientWhenTheOldLinkCloses()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = new OMNEVerse("zombo_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            try
            {
                int iPort = FreePort();
                Inbox oHubIn = new Inbox(), oDeskIn = new Inbox();
                ZomboHub oHub = new ZomboHub(oVerse, "hub", iPort, oHubIn);
                OMClientStream oOld = new OMClientStream("127.0.0.1", iPort, null, 0, "desk", "hub", 6, 1);
                OMNM oName = new OMNM();
                oName.OMaddData(0, "zombocom_set_name");
                oName.OMaddData(10000, "desk");
                oOld.OMputBuf(oName.OMwriteBuf());
                Assert.True(Until(() => Named(oHub, "desk") == 1));
                zombo.ZomboCom oDesk = new zombo.ZomboCom("hub", "desk", iPort, oDeskIn);
                Assert.True(Until(() => Named(oHub, "desk") == 2));

                oOld.OMcloseStream();
                Assert.True(Until(() => oHub.listDevices().Count == 1));
                oHub.sendRaw("desk", Encoding.ASCII.GetBytes("still here"));
                Assert.Equal("raw:still here", oDeskIn.Next());

                oHub.close();
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }

        // CompareMD's processes talk through the hub the first one starts.
        [Fact]
        public void TwoClientsExchangeAMessageAndARawBlockThroughTheHubAndGetItsBroadcast()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = new OMNEVerse("zombo_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            try
            {
                int iPort = FreePort();
                Inbox oHubIn = new Inbox(), oAliceIn = new Inbox(), oBobIn = new Inbox();
                ZomboHub oHub = new ZomboHub(oVerse, "hub", iPort, oHubIn);
                zombo.ZomboCom oAlice = new zombo.ZomboCom("hub", "alice", iPort, oAliceIn);
                zombo.ZomboCom oBob = new zombo.ZomboCom("hub", "bob", iPort, oBobIn);

                DateTime oEnd = DateTime.Now.AddSeconds(5);
                while (DateTime.Now < oEnd && !(oHub.listDevices().Contains("alice") && oHub.listDevices().Contains("bob")))
                {
                    Thread.Sleep(20);
                }
                Assert.True(oHub.listDevices().Contains("bob"));

                OMNM oToBob = Text("hello bob");
                oToBob.OMaddData(0, "zombocom_send");
                oToBob.OMaddData(OMFieldIds.MNM_DEVICE_NAME, "bob");
                oAlice.send(oToBob);
                Assert.Equal("hello bob", oBobIn.Next());

                oAlice.sendRaw(Encoding.ASCII.GetBytes("block"));
                Assert.Equal("raw:block", oHubIn.Next());
                oHub.sendRaw("alice", Encoding.ASCII.GetBytes("back"));
                Assert.Equal("raw:back", oAliceIn.Next());

                Assert.Equal(2, oHub.broadcast(Text("to all")));
                Assert.Equal("to all", oAliceIn.Next());
                Assert.Equal("to all", oBobIn.Next());

                oHub.close();
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }
    }
}
