namespace com.welteno.gallero
{
	/// <summary>
	/// Positions of the named fields of a TradeRecord (a closed round trip: entry fill and exit
	/// fill). TradeRecord.PUB_iFieldMapBRD fills them from the message.
	/// </summary>
	public enum TradeCols
	{
		TRADE_ID = 0,
		TRADE_TRANSACTION_TYPE = 3,
		ENTRY_PRICE = 5,
		EXIT_PRICE = 6,
		VOLUME = 11,
		ENTER_SECS = 14,
		ENTER_MSECS = 15,
		EXIT_SECS = 16,
		EXIT_MSECS = 17,
		TRADE_TYPE = 18,
		PNL = 21,
		ROUTING_KEY = 22,
		COMMISSION = 24,
		EXCH_MSG_DT = 28,
		TICKS_MADE = 37
	}
}
