using System.Collections;
using com.prideren.zenderix;

namespace com.welteno.gallero
{
    /// <summary>
    /// One order book delta taken from the book keeper under its lock: the changed bid and ask
    /// rows and the trade before and after the change.
    /// </summary>
    public class AMessage
    {
        public IList bids;
        public IList asks;
        public RackEntry oPrevTrade;
        public RackEntry oTrade;
    }
}
