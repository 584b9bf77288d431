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

        internal string Next(int iSeconds = 10)
        {
            DateTime oEnd = DateTime.Now.AddSeconds(iSeconds);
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

    class Late : RqCb
    {
        internal readonly Queue PRI_oTimedOut = Queue.Synchronized(new Queue());

        public void notify(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oNM == null)
            {
                PRI_oTimedOut.Enqueue(oRq);
            }
        }
    }

    public class OmneStreamEngineTests : IDisposable
    {
        readonly OMNEVerse PRI_oVerse;
        readonly QuoteServer PRI_oServer;
        readonly com.prideren.omne.ose.OmneStreamEngine PRI_oEngine;
        readonly Replies PRI_oReplies = new Replies();

        // Gallero's engines: a verse, an engine named "prices" connected to the back end.
        public OmneStreamEngineTests()
        {
            TestLicence.Grant();
            PRI_oVerse = new OMNEVerse("ose_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                       null, null, null, null, true, false, false, false, false);
            PRI_oServer = new QuoteServer();
            PRI_oEngine = new com.prideren.omne.ose.OmneStreamEngine(PRI_oVerse, "prices", PRI_oServer.Address, false);
            PRI_oEngine.start();
            Until(() => PRI_oEngine.getConnectionStatus() == com.prideren.omne.ose.OmneStreamEngine.CONNECTED);
        }

        public void Dispose()
        {
            try
            {
                PRI_oEngine.stop();
            }
            finally
            {
                PRI_oServer.Stop();
                PRI_oVerse.OMshutdown();
            }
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

        string Page(string sRq)
        {
            System.Text.StringBuilder oShown = new System.Text.StringBuilder();
            PRI_oVerse.OMrunPage(sRq, oShown);
            return oShown.ToString();
        }

        // the next request the back end got, by name
        OMNM Got(string sRq)
        {
            DateTime oEnd = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < oEnd)
            {
                if (PRI_oServer.PRI_oRequests.Count > 0)
                {
                    OMNM oNm = (OMNM)PRI_oServer.PRI_oRequests.Dequeue();
                    if (oNm.OMgetDataString(OMFieldIds.MNM_REQUEST, 0) == sRq)
                    {
                        return oNm;
                    }
                }
                else
                {
                    Thread.Sleep(10);
                }
            }
            return null;
        }

        WatchInfo WatchIBM()
        {
            RqInfo oInfo = PRI_oEngine.addRqInfo(new int[] { OMFieldIds.MNM_SYMBOL }, "snapshot");
            WatchInfo oWatch = PRI_oEngine.addWatch(oInfo, new string[] { "IBM" }, WatchInfo.WATCH_IMAGE_AND_UPDATES, PRI_oReplies, "watch", false, true);
            Assert.Equal("watch:" + OMConstants.OM_NOTIFY_IMAGE + ":100", PRI_oReplies.Next());
            Assert.Equal("watch:" + OMConstants.OM_NOTIFY_UPDATE + ":101", PRI_oReplies.Next());
            return oWatch;
        }

        // Gallero's engines: connect to the back end, ask for a quote, and watch a symbol's image
        // and updates.
        [Fact]
        public void ConnectsAsksAndKeepsAnImageAndUpdatesWatch()
        {
            Assert.Equal(com.prideren.omne.ose.OmneStreamEngine.CONNECTED, PRI_oEngine.getConnectionStatus());

            OMNM oRq = new OMNM();
            oRq.OMaddData(OMFieldIds.MNM_REQUEST, "get_quote");
            oRq.OMaddData(OMFieldIds.MNM_SYMBOL, "IBM");
            PRI_oEngine.addRq(oRq, PRI_oReplies, "quote");
            Assert.Equal("quote:100", PRI_oReplies.Next());

            WatchIBM();

            // saved watches load back with their request format and keys
            string sFile = System.IO.Path.GetTempFileName();
            try
            {
                PRI_oEngine.saveWatches(sFile);
                IList oLoaded = PRI_oEngine.loadWatches(sFile, PRI_oReplies, "loaded");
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
            Assert.Contains("Device : " + PRI_oServer.Address, Page("0 1 display_streamengine_info 23001 1 prices"));
        }

        // A second engine under the running engine's name is refused; the running engine stays
        // registered under its name and keeps answering.
        [Fact]
        public void ASecondEngineWithTheSameNameLeavesTheFirstRunning()
        {
            Assert.Throws<OMException>(() => new com.prideren.omne.ose.OmneStreamEngine(PRI_oVerse, "prices", PRI_oServer.Address, false));
            Assert.Same(PRI_oEngine, PRI_oVerse.OMfetchObject("prices:" + OMPrimal.OMCLASS_OMNESTREAMENGINE));

            OMNM oRq = new OMNM();
            oRq.OMaddData(OMFieldIds.MNM_REQUEST, "get_quote");
            oRq.OMaddData(OMFieldIds.MNM_SYMBOL, "IBM");
            PRI_oEngine.addRq(oRq, PRI_oReplies, "quote");
            Assert.Equal("quote:100", PRI_oReplies.Next());
        }

        // Enabling all watches enables the disabled ones and passes over those already enabled.
        [Fact]
        public void EnablingAllWatchesPassesOverTheEnabledOnes()
        {
            WatchIBM();
            WatchInfo oIdle = PRI_oEngine.addWatch(new int[] { OMFieldIds.MNM_SYMBOL }, new string[] { "MSFT" }, PRI_oReplies, "idle", false, 0, false, false, false, false);
            PRI_oEngine.enableAllWatches();
            Assert.True(oIdle.isEnabled());
        }

        // Fields 32000 to 32767 are kept for the session: a watch or a finder's subscription on
        // any of them is refused, not only on the upper bound.
        [Fact]
        public void AWatchOnAReservedSessionFieldIsRefused()
        {
            Assert.Throws<OMException>(() => PRI_oEngine.addWatch(new int[] { 32000 }, new string[] { "x" }, PRI_oReplies, "rsvd", true));
            Assert.Throws<OMException>(() => PRI_oEngine.getWatchFinder(null, WatchInfo.WATCH_IMAGE).addSubscription(new int[] { 32500 }, new string[] { "x" }));
        }

        // A request the back end never answers is handed back to its callback as a time-out (no
        // message) and is no longer pending.
        [Fact]
        public void ARequestWithNoReplyTimesOut()
        {
            Late oLate = new Late();
            OMNM oRq = new OMNM();
            oRq.OMaddData(OMFieldIds.MNM_REQUEST, "no_such_request");
            OMRequest oSent = PRI_oEngine.addRq(oRq, oLate, 200, "late");
            Assert.True(Until(() => oLate.PRI_oTimedOut.Count > 0));
            Assert.Same(oSent, oLate.PRI_oTimedOut.Dequeue());
        }

        // Removing a watch cancels its subscription at the back end and stops its updates.
        [Fact]
        public void ARemovedWatchGetsNoMoreUpdates()
        {
            WatchInfo oWatch = WatchIBM();
            PRI_oEngine.removeWatch(oWatch);
            OMNM oCancel = Got("unsubscribe");
            Assert.NotNull(oCancel);
            Assert.Equal("IBM", oCancel.OMgetDataString(OMFieldIds.MNM_SYMBOL, 0));

            PRI_oServer.Push("IBM", "102");
            Assert.Null(PRI_oReplies.Next(1));
            Assert.Empty(PRI_oEngine.getWatchList());
        }

        // A polled watch keeps its updates merged until it is polled: not while polling is held
        // back, then all at once on poll_now, and by the engine's poll timer once released.
        [Fact]
        public void APolledWatchDeliversWhenPolled()
        {
            WatchInfo oWatch = WatchIBM();
            Page("0 1 inhibit_polling 23001 1 prices");
            Page("0 1 set_watch_polled 23001 1 prices 53005 1 0");
            PRI_oServer.Push("IBM", "102");
            PRI_oServer.Push("IBM", "103");
            Assert.Null(PRI_oReplies.Next(1));

            Page("0 1 poll_now 23001 1 prices");
            Assert.Equal("watch:" + OMConstants.OM_NOTIFY_UPDATE + ":103", PRI_oReplies.Next());
            Assert.Null(PRI_oReplies.Next(1));

            Page("0 1 disinhibit_polling 23001 1 prices");
            PRI_oServer.Push("IBM", "104");
            Assert.Equal("watch:" + OMConstants.OM_NOTIFY_UPDATE + ":104", PRI_oReplies.Next());

            Page("0 1 set_watch_async 23001 1 prices 53005 1 0");
            PRI_oServer.Push("IBM", "105");
            Assert.Equal("watch:" + OMConstants.OM_NOTIFY_UPDATE + ":105", PRI_oReplies.Next());
        }

        // A filter attached to a watch discards the updates that match its key; the others pass.
        [Fact]
        public void AFilterDiscardsTheUpdatesItMatches()
        {
            WatchInfo oWatch = WatchIBM();
            FilterInfo oFilter = PRI_oEngine.addFilter();
            oFilter.add(new int[] { 6 }, new string[] { "999" });
            oWatch.attachFilter(oFilter);

            PRI_oServer.Push("IBM", "999");
            PRI_oServer.Push("IBM", "102");
            Assert.Equal("watch:" + OMConstants.OM_NOTIFY_UPDATE + ":102", PRI_oReplies.Next());
            Assert.Null(PRI_oReplies.Next(1));

            Assert.Throws<OMException>(() => PRI_oEngine.removeFilter(oFilter));
            // detached from all and attached again, the filter still counts its watch
            oFilter.detachAll();
            oWatch.attachFilter(oFilter);
            Assert.Throws<OMException>(() => PRI_oEngine.removeFilter(oFilter));
            oWatch.detachFilter(oFilter);
            PRI_oEngine.removeFilter(oFilter);
            PRI_oServer.Push("IBM", "999");
            Assert.Equal("watch:" + OMConstants.OM_NOTIFY_UPDATE + ":999", PRI_oReplies.Next());
        }

        // A service the engine registers is announced to the back end, which then sends the
        // engine requests for it: the engine runs the service's page and answers; unregistering
        // withdraws it.
        [Fact]
        public void ARegisteredServiceIsAnnouncedAndServed()
        {
            PRI_oEngine.registerSrvc("describe", "OseStdPage", com.prideren.omne.ose.OmneStreamEngine.FORWARD_ROUND_ROBIN);
            OMNM oReg = Got("register");
            Assert.NotNull(oReg);
            Assert.Equal("describe", oReg.OMgetDataString(OMFieldIds.MNM_LEX_REF, 0));
            Assert.Equal("2", oReg.OMgetDataString(OMFieldIds.MNM_RULE, 0));

            PRI_oServer.Ask("describe");
            Assert.True(Until(() => { lock (PRI_oServer.PRI_oTexts) { return PRI_oServer.PRI_oTexts.ToString().Contains("OmneStreamEngine : OmneStreamEngine[prices]"); } }));

            PRI_oEngine.unregisterSrvc("describe");
            Assert.Equal("describe", Got("unregister").OMgetDataString(OMFieldIds.MNM_LEX_REF, 0));
        }

        // Every engine page: the console's, run through the verse on an engine with a watch, and the
        // engine's own (quiet mode, ok) that the back end sends it. Each answers without an
        // internal fault and the engine shows what they set.
        [Fact]
        public void EveryEnginePageRuns()
        {
            WatchIBM();
            PRI_oEngine.addWatch(new int[] { OMFieldIds.MNM_SYMBOL }, new string[] { "MSFT" }, PRI_oReplies, "idle", false, 0, true, false, false, false);
            string sFile = System.IO.Path.GetTempFileName();
            string sE = " 23001 1 prices";
            string[] asPages = {
                "display_streamengine_info" + sE,
                "display_request_key_info" + sE,
                "display_filter_info" + sE,
                "display_watch_info" + sE + " 20001 1 all 24000 1 yes",
                "display_watch_meters" + sE,
                "display_else_counters" + sE,
                "reset_else_counters" + sE,
                "reset_watch_meters" + sE,
                "set_watch_polled" + sE + " 53005 1 0",
                "set_watch_async" + sE + " 53005 1 0",
                "set_all_watches_polled" + sE,
                "set_all_watches_async" + sE,
                "display_request_info" + sE + " 20001 1 all",
                "display_callout_info" + sE,
                "disable_watch" + sE + " 53005 1 0",
                "enable_watch" + sE + " 53005 1 0",
                "disable_all_watches" + sE,
                "enable_all_watches" + sE,
                "activate_watch" + sE + " 53005 1 1",
                "activate_all_watches" + sE,
                "enable_streamengine_tracing" + sE + " 24000 1 30",
                "disable_auto_resumption" + sE,
                "enable_auto_resumption" + sE,
                "display_requests_pending_resumption" + sE + " 20001 1 all",
                "resume_suspended_request" + sE + " 24000 1 none",
                "abort_suspended_request" + sE + " 24000 1 none",
                "save_watch_requests" + sE + " 30000 1 " + sFile + " 24000 1 both",
                "save_watches" + sE + " 30000 1 " + sFile,
                "display_subscriptions" + sE,
                "display_filter_subscriptions" + sE,
                "inhibit_polling" + sE,
                "disinhibit_polling" + sE,
                "poll_now" + sE,
                "register_service" + sE + " 10016 1 describe 10017 1 ok 10025 1 forward_all_and_cascade",
                "unregister_service" + sE + " 10016 1 describe",
                "set_streamengine_env_key" + sE + " 24000 1 desk",
            };
            System.Collections.Generic.Dictionary<string, string> oShown = new System.Collections.Generic.Dictionary<string, string>();
            try
            {
                foreach (string sRq in asPages)
                {
                    string sPage = sRq.Split(' ')[0];
                    try
                    {
                        oShown[sPage] = Page("0 1 " + sRq);
                    }
                    catch (OMException oE)
                    {
                        // no suspended request has that key: refused, not failed
                        Assert.True(sPage.EndsWith("_suspended_request") && oE.OMgetLastError() == 7, sPage + ": " + oE.OMgetErrorText());
                        oShown[sPage] = "";
                    }
                }
                // the watches saved by the console load back
                Assert.Equal(2, PRI_oEngine.loadWatches(sFile, PRI_oReplies, "loaded").Count);
            }
            finally
            {
                System.IO.File.Delete(sFile);
            }
            Assert.Equal(36, oShown.Count);
            Assert.Contains("IBM", oShown["display_watch_info"]);
            Assert.Contains("IBM", oShown["display_subscriptions"]);
            Assert.Equal("3", Got("register").OMgetDataString(OMFieldIds.MNM_RULE, 0));
            Assert.NotNull(Got("unregister"));
            Assert.Equal("desk", PRI_oEngine.getEnvKey());

            // the engine's own pages, asked for by the back end
            PRI_oServer.Ask("enable_quiet_mode");
            Assert.True(Until(() => PRI_oEngine.inQuietMode()));
            PRI_oServer.Ask("disable_quiet_mode");
            Assert.True(Until(() => !PRI_oEngine.inQuietMode()));
            PRI_oEngine.registerSrvc("nothing", "ok", com.prideren.omne.ose.OmneStreamEngine.FORWARD_ALL);
            PRI_oServer.Ask("nothing");
            Assert.True(Until(() => PRI_oEngine.getEnc().OMgetCallCount("nothing", true) == 1));
        }
    }
}
