using System;
using System.Collections.Generic;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	/// <summary>
	/// A price level the user has orders at, with the market by order queue there: the orders
	/// ahead of and behind the user's first order (the interested order). -1 means not known.
	/// </summary>
	public class MBOPrice
	{
		public string sPriceAPI;
		public double dPriceAPI;
		/// <summary>
		/// "B" or "S".
		/// </summary>
		public string sSide;
		/// <summary>
		/// Exchange order id of each of the user's orders at this price, to its basket id.
		/// </summary>
		public Dictionary<string, string> oExchOrderIds = new Dictionary<string, string>();
		public KeyedCollectionEx<string, MBOOrder> oMBOOrders = new KeyedCollectionEx<string, MBOOrder>(oOrder => oOrder.sKey);
		public List<NewNewOrderBook.MBOCache> oCachedMsgs = new List<NewNewOrderBook.MBOCache>();
		public WatchInfo oWatch1;
		public DateTime oRqTime;
		public string sLastRRSeqNo;
		public bool bRRGot;
		public bool bOneRRGot;
		public bool bRemoved;

		public string sInterestedKey;
		public int iInterestedIndex = -1;
		public int iInterestedPos;
		public int iQty;
		public int iTotalQty;
		public int iImpQty;
		public int iQtyAhead = -1;
		public int iQtyBack;
		public int iOrdersAhead = -1;
		public int iOrdersBack = -1;

		/// <summary>
		/// Quantity ahead of the interested order, empty while it is not known.
		/// </summary>
		public string GetQtyAhead()
		{
			return iQtyAhead < 0 ? String.Empty : iQtyAhead.ToString();
		}

		/// <summary>
		/// Orders ahead of the interested order, empty while it is not known.
		/// </summary>
		public string GetOrdersAhead()
		{
			return iOrdersAhead < 0 ? String.Empty : iOrdersAhead.ToString();
		}
	}
}
