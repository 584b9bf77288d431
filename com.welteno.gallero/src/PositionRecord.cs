using System;
using System.Collections.Generic;

namespace com.welteno.gallero
{
	/// <summary>
	/// Base object that stores POSITION data for one account and symbol (key: account key +
	/// token), with the trades that make it up.
	/// </summary>
	[Serializable]
	public class PositionRecord : BaseRecord
	{
		/// <summary>
		/// Positions of the fields other classes name (see PositionStore's field maps).
		/// </summary>
		public static class IConstants
		{
			public const int TICKER_SYMBOL = 0;
			public const int EXCHANGE = 2;
			public const int BUY_EXPOSURE = 3;
			public const int SELL_EXPOSURE = 6;
			public const int NETQTY = 9;
			public const int TOTAL_PNL = 12;
			public const int BUY_FILL_QTY = 21;
			public const int SELL_FILL_QTY = 23;
			public const int SYMBOL = 27;
			public const int BUY_ORDER_QTY = 33;
			public const int SELL_ORDER_QTY = 34;
			public const int CLASSFID = 35;
			public const int ACCOUNT_ID = 36;
			public const int OPENLONGOPTIONSVALUE = 50;
			public const int OPENSHORTOPTIONSVALUE = 51;
			public const int CLOSEDOPTIONSVALUE = 52;
			public const int TOTAL_COMMISSION = 53;
			public const int TOTAL_RESERVED_MARGIN = 54;
			public const int POSITION_RESERVED_MARGIN = 55;
			public const int ORDER_RESERVED_MARGIN = 56;
			public const int IMPLIED_NET_QTY = 57;
			public const int IMPLIED_MARGIN_GROSS = 58;
			public const int SMAC_OPEN_LEG_QTY = 70;
			public const int DAY_PNL = 76;
			public const int CPLOSS = 85;
		}

		private const int FIELD_COUNT = 86;

		[NonSerialized]
		private KeyedCollectionEx<String, TradeRecord> PRI_oTrades;

		public PositionRecord()
		{
			try
			{
				PRO_sData = new String[FIELD_COUNT];
				this.Init();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Null until the first trade is added.
		/// </summary>
		public KeyedCollectionEx<String, TradeRecord> GetTrades()
		{
			return PRI_oTrades;
		}

		public bool IsTradeExist(String sTradeId)
		{
			return PRI_oTrades != null && PRI_oTrades.Contains(sTradeId);
		}

		/// <summary>
		/// Adds the trade under its trade id. With bReplace a trade already there is replaced
		/// (a live update of it); otherwise the first copy is kept.
		/// </summary>
		public void AddTrade(TradeRecord oTrade, bool bReplace)
		{
			try
			{
				if (PRI_oTrades == null)
					PRI_oTrades = new KeyedCollectionEx<String, TradeRecord>(oRec => oRec.Get((int)TradeCols.TRADE_ID));
				String sTradeId = oTrade.Get((int)TradeCols.TRADE_ID);
				if (PRI_oTrades.Contains(sTradeId))
				{
					if (!bReplace)
						return;
					PRI_oTrades.Remove(sTradeId);
				}
				PRI_oTrades.Add(oTrade);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
