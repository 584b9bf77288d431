namespace com.welteno.gallero
{
	/// <summary>
	/// Whether a subscription count goes up (Subscribe, Add) or down (UnSubscribe).
	/// </summary>
	public enum WatchNature
	{
		Subscribe,
		UnSubscribe,
		Add
	}
}
