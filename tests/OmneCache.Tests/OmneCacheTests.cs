using System.Collections;
using System.Text;
using com.prideren.omne.cache;
using com.prideren.omne.om;
using Xunit;

namespace OmneCache.Tests
{
    public class OmneCacheTests
    {
        private static OMNM Nm(params string[] asPairs)
        {
            OMNM oNm = new OMNM();
            for (int i = 0; i < asPairs.Length; i += 2)
            {
                oNm.OMaddData(int.Parse(asPairs[i]), asPairs[i + 1]);
            }
            return oNm;
        }

        // A watch's cache keeps each symbol's fields, hands back only what changed, then forgets it.
        [Fact]
        public void KeepsKeyedUpdatesReportsChangesAndClearsThem()
        {
            var oCache = new com.prideren.omne.cache.OmneCache(new int[] { 10100 });

            Assert.True(oCache.update(Nm("10100", "IBM", "6", "100", "22", "99")));
            Assert.True(oCache.update(Nm("10100", "MSFT", "6", "50")));
            Assert.Equal(2, oCache.changedCount());

            oCache.clearChanged();
            Assert.Equal(0, oCache.changedCount());

            // the same value again is no change; a new price is
            Assert.True(oCache.update(Nm("10100", "IBM", "6", "100")));
            Assert.Equal(0, oCache.changedCount());
            Assert.True(oCache.update(Nm("10100", "IBM", "6", "101")));

            IList oChanged = oCache.getChanged();
            Assert.Equal(1, oChanged.Count);
            OMNM oDiff = (OMNM)oChanged[0];
            Assert.Equal("IBM", oDiff.OMgetDataString(10100, 0));
            Assert.Equal("101", oDiff.OMgetDataString(6, 0));
            Assert.Equal(0, oDiff.OMgetFieldCount(22));
        }

        // An entry cleared by its keys and changed again is listed once.
        [Fact]
        public void EntryClearedByKeysAndChangedAgainIsListedOnce()
        {
            var oCache = new com.prideren.omne.cache.OmneCache(new int[] { 10100 });

            oCache.update(Nm("10100", "IBM", "6", "100"));
            Assert.True(oCache.clearChanged(new string[] { "IBM" }));
            oCache.update(Nm("10100", "IBM", "6", "101"));

            Assert.Equal(1, oCache.changedCount());
            Assert.Equal(1, oCache.getChanged().Count);
        }

        [Fact]
        public void UpdateWithoutAllKeysIsRefused()
        {
            var oCache = new com.prideren.omne.cache.OmneCache(new int[] { 10100, 10101 });

            Assert.False(oCache.update(Nm("10100", "IBM", "6", "100")));
            Assert.Equal(0, oCache.changedCount());
            Assert.Null(oCache.getChanged(new string[] { "IBM" }));
        }

        // Extra fields ride along with a change even when they did not change themselves.
        [Fact]
        public void ChangedEntryCarriesTheExtraFields()
        {
            var oCache = new com.prideren.omne.cache.OmneCache(new int[] { 10100 });
            oCache.addFlds(new int[] { 22 });

            oCache.update(Nm("10100", "IBM", "6", "100", "22", "99"));
            oCache.clearChanged();
            oCache.update(Nm("10100", "IBM", "6", "102"));

            OMNM oDiff = oCache.getChanged(new string[] { "IBM" });
            Assert.Equal("102", oDiff.OMgetDataString(6, 0));
            Assert.Equal("99", oDiff.OMgetDataString(22, 0));
        }

        [Fact]
        public void RejectsFieldIdsOutOfRange()
        {
            Assert.Throws<OMException>(() => new com.prideren.omne.cache.OmneCache(new int[] { 70000 }));
            Assert.Throws<OMException>(() => new com.prideren.omne.cache.OmneCache(0, new int[] { 1 }));
        }

        // The console's cache pages find the registered cache by name, show it and clear it.
        [Fact]
        public void RegisteredCacheAnswersItsThreePages()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = new OMNEVerse("cache_tests", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                             null, null, null, null, true, false, false, false, false);
            try
            {
                var oCache = new com.prideren.omne.cache.OmneCache(new int[] { 10100 });
                oCache.register(oVerse, "quotes");
                oCache.update(Nm("10100", "IBM", "6", "100"));

                StringBuilder oInfo = new StringBuilder();
                oVerse.OMrunPage("0 1 display_cache_info 23002 1 quotes", oInfo);
                Assert.Contains("Modified keys : 1", oInfo.ToString());

                StringBuilder oChanged = new StringBuilder();
                oVerse.OMrunPage("0 1 display_cache_changed 23002 1 quotes", oChanged);
                Assert.Contains("IBM", oChanged.ToString());

                oVerse.OMrunPage("0 1 clear_cache_changed 23002 1 quotes", new StringBuilder());
                Assert.Equal(0, oCache.changedCount());

                Assert.Throws<OMException>(() => oVerse.OMrunPage("0 1 clear_cache_changed 23002 1 nothing", new StringBuilder()));
            }
            finally
            {
                oVerse.OMshutdown();
            }
        }
    }
}
