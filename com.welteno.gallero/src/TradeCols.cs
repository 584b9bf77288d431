namespace com.welteno.gallero
{
	/// <summary>
	/// Positions of the named fields of a TradeRecord (a closed round trip: entry fill and exit
	/// fill). TradeRecord.PUB_iFieldMapBRD fills them from the message.
	/// </summary>
	public enum TradeCols
	{
		TRADE_TRANSACTION_TYPE = 2,
		ENTRY_PRICE = 4,
		EXIT_PRICE = 5,
		ENTER_SECS = 14,
		ENTER_MSECS = 15,
		EXIT_SECS = 16,
		EXIT_MSECS = 17,
		VOLUME = 18,
		PNL = 21,
		ROUTING_KEY = 22,
		COMMISSION = 24,
		TRADE_ID = 27,
		EXCH_MSG_DT = 28,
		TICKS_MADE = 37,
		TRADE_TYPE = 38
	}
}
