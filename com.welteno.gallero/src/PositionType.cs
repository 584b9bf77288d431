namespace com.welteno.gallero
{
	/// <summary>
	/// Sign of a position's net quantity; Flat is a position closed out during the day.
	/// </summary>
	public enum PositionType
	{
		Zero,
		Positive,
		Negative,
		Flat
	}
}
