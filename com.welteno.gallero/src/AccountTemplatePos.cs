namespace com.welteno.gallero
{
	/// <summary>
	/// Fields of one account of an account template (AccountTemplateData).
	/// </summary>
	public enum AccountTemplatePos
	{
		AccountKey,
		AccountId,
		FCMId,
		IBId,
		Quantity
	}
}
