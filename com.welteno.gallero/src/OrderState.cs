namespace com.welteno.gallero
{
	/// <summary>
	/// State of an order in the order book.
	/// </summary>
	public enum OrderState
	{
	}
}
