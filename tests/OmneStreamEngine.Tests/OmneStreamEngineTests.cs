using System;
using System.Collections;
using System.Threading;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xunit;

namespace OmneStreamEngine.Tests
{
    class Replies : RqCb, WatchCb
    {
        internal readonly Queue PRI_oSeen = Queue.Synchronized(new Queue());

        public void notify(OMRequest oRq, OMNM oNM, object oContext)
        {
            PRI_oSeen.Enqueue(oContext + ":" + (oNM == null ? "timeout" : oNM.OMgetDataString(6, 0)));
        }

        public void notify(OMNM oNM, int iType, WatchInfo oWatch, object oContext)
        {
            PRI_oSeen.Enqueue(oContext + ":" + iType + ":" + oNM.OMgetDataString(6, 0));
        }

        internal string Next()
        {
            DateTime oEnd = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < oEnd)
            {
                if (PRI_oSeen.Count > 0)
                {
                    return (string)PRI_oSeen.Dequeue();
                }
                Thread.Sleep(10);
            }
            return null;
        }
    }

    public class OmneStreamEngineTests
    {
        // Gallero's engines: connect to the back end, ask for a quote, and watch a symbol's image
        // and updates.
        [Fact]
        public void ConnectsAsksAndKeepsAnImageAndUpdatesWatch()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = new OMNEVerse("ose_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            QuoteServer oServer = new QuoteServer();
            try
            {
                com.prideren.omne.ose.OmneStreamEngine oEngine =
                    new com.prideren.omne.ose.OmneStreamEngine(oVerse, "prices", oServer.Address, false);
                oEngine.start();
                DateTime oEnd = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < oEnd && oEngine.getConnectionStatus() != com.prideren.omne.ose.OmneStreamEngine.CONNECTED)
                {
                    Thread.Sleep(20);
                }
                Assert.Equal(com.prideren.omne.ose.OmneStreamEngine.CONNECTED, oEngine.getConnectionStatus());

                Replies oReplies = new Replies();
                OMNM oRq = new OMNM();
                oRq.OMaddData(OMFieldIds.MNM_REQUEST, "get_quote");
                oRq.OMaddData(OMFieldIds.MNM_SYMBOL, "IBM");
                oEngine.addRq(oRq, oReplies, "quote");
                Assert.Equal("quote:100", oReplies.Next());

                RqInfo oInfo = oEngine.addRqInfo(new int[] { OMFieldIds.MNM_SYMBOL }, "snapshot");
                oEngine.addWatch(oInfo, new string[] { "IBM" }, WatchInfo.WATCH_IMAGE_AND_UPDATES, oReplies, "watch", false, true);
                Assert.Equal("watch:" + OMConstants.OM_NOTIFY_IMAGE + ":100", oReplies.Next());
                Assert.Equal("watch:" + OMConstants.OM_NOTIFY_UPDATE + ":101", oReplies.Next());

                // saved watches load back with their request format and keys
                string sFile = System.IO.Path.GetTempFileName();
                try
                {
                    oEngine.saveWatches(sFile);
                    IList oLoaded = oEngine.loadWatches(sFile, oReplies, "loaded");
                    Assert.Equal(1, oLoaded.Count);
                    WatchInfo oLoadedWatch = (WatchInfo)oLoaded[0];
                    Assert.Equal(WatchInfo.WATCH_IMAGE_AND_UPDATES, oLoadedWatch.getType());
                    Assert.Equal("IBM", oLoadedWatch.getKeys()[0].OMgetDataString());
                }
                finally
                {
                    System.IO.File.Delete(sFile);
                }

                // the console's engine pages find the engine by name
                System.Text.StringBuilder oShown = new System.Text.StringBuilder();
                oVerse.OMrunPage("0 1 display_streamengine_info 23001 1 prices", oShown);
                Assert.Contains("Device : " + oServer.Address, oShown.ToString());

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
