using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// Trades at one price gathered until the market profile is next updated. The four lists are
    /// parallel: one entry per trade, with its size also booked as bid size when the side is "B"
    /// and as ask size when it is "S".
    /// </summary>
    public class MPRealTime
    {
        public List<string> oSsboe = new List<string>();
        public List<long> oQty = new List<long>();
        public List<long> oBidQty = new List<long>();
        public List<long> oAskQty = new List<long>();

        public MPRealTime(string sSsboe, long iQty, string sSide)
        {
            Add(sSsboe, iQty, sSide);
        }

        public void Add(string sSsboe, long iQty, string sSide)
        {
            oSsboe.Add(sSsboe);
            oQty.Add(iQty);
            oBidQty.Add(sSide == "B" ? iQty : 0);
            oAskQty.Add(sSide == "S" ? iQty : 0);
        }
    }
}
