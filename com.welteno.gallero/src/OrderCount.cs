using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// Tag of an order book orders, stops or touched cell: the working quantities at that price by
    /// kind and side (plain, bracket entry and exit, OCO, quotes, hidden), the orders that make
    /// them up, and which sides the cell text shows.
    /// </summary>
    public class OrderCount
    {
        public SortedList<string, OBOrderType> oOrders = new SortedList<string, OBOrderType>();

        public long iBuy;
        public long iSell;
        public long iBuyBr;
        public long iSellBr;
        public long iBuyBrEntryOCO;
        public long iSellBrEntryOCO;
        public long iBuyBrExit;
        public long iSellBrExit;
        public long iOBuy;
        public long iOSell;
        public long iOBuyBr;
        public long iOSellBr;
        public long iOBuyBrSansO;
        public long iOSellBrSansO;
        public long iOCOBuy;
        public long iOCOSell;
        public long iBuyQ;
        public long iSellQ;
        public long iHidden;

        public bool bBuy;
        public bool bSell;
    }
}
