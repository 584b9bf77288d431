using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// One shared market data subscription in AppMain.PUB_oSubs, counted by the windows that asked
    /// for it. RealWatch is null while the exchange is not entitled; the subscription is made on
    /// the next request that finds it missing.
    /// </summary>
    public class Watch
    {
        private WatchInfo PRI_oWatch;
        private int PRI_iCount = 1;

        public Watch(WatchInfo oWatch)
        {
            PRI_oWatch = oWatch;
        }

        public WatchInfo RealWatch
        {
            get { return PRI_oWatch; }
        }

        public int Count
        {
            get { return PRI_iCount; }
            set { PRI_iCount = value; }
        }

        public void SetWatch(WatchInfo oWatch)
        {
            PRI_oWatch = oWatch;
        }
    }
}
