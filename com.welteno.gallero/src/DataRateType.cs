namespace com.welteno.gallero
{
	/// <summary>
	/// The three data rate meters (5, 10 and 30 second periods).
	/// </summary>
	public enum DataRateType
	{
		Rate1,
		Rate2,
		Rate3
	}
}
