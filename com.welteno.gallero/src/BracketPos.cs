namespace com.welteno.gallero
{
	/// <summary>
	/// Fields of a bracket template level (BracketData): the target and stop legs and the
	/// template-wide trailing, break-even and to-market settings.
	/// </summary>
	public enum BracketPos
	{
		Type,
		TargetQty,
		TargetTks,
		StopQty,
		StopTks,
		TrailingField,
		TrStpTrigTicks,
		BrField,
		BrTicks,
		BrTrigTicks,
		StopReversal,
		TargetMktAfter,
		StopLimEnabled,
		TargetToMkt,
		StopToMktOnRej,
		TargetMktSSM,
		TargetMktUsecs,
		StopMktSSM,
		StopMktUsecs
	}
}
