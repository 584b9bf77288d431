namespace com.welteno.gallero
{
	/// <summary>
	/// Fields of a drip order (DripOrder): how many child orders, how much, how often, and when
	/// it starts and ends.
	/// </summary>
	public enum DripDataPos
	{
		DripId,
		Status,
		NumOrders,
		TotalQty,
		Interval,
		LimitField,
		LimitTicks,
		StartMode,
		StartSSM,
		StartSsboe,
		StartUsecs,
		EndMode,
		EndSSM,
		EndSsboe,
		EndUsecs,
		EnableAfter,
		Remarks
	}
}
