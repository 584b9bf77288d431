namespace com.welteno.gallero
{
	/// <summary>
	/// How an order row is shown (and coloured): by side while working, by outcome once done.
	/// </summary>
	public enum OrderType
	{
		None,
		Buy,
		Sell,
		SellShort,
		FilledBuy,
		FilledSell,
		Cancelled,
		Rejected,
		Failed,
		Stopped,
		PFBC,
		PFBR,
		PFBF,
		TUI
	}
}
