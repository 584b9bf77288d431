namespace com.welteno.gallero
{
	/// <summary>
	/// Kind of an order shown in the order book: a plain order, a quote side, an unconfirmed OCO
	/// leg, or a bracket exit (target or stop, buy or sell).
	/// </summary>
	public enum OBOrderType
	{
		Normal,
		Regular,
		BidQuote,
		AskQuote,
		UnConfirmedOCO,
		BracketExitTargetBuy,
		BracketExitTargetSell,
		BracketExitStopBuy,
		BracketExitStopSell
	}
}
