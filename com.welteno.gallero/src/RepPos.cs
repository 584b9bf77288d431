namespace com.welteno.gallero
{
	/// <summary>
	/// Positions of an agreement's fields in its Data&lt;string, RepPos&gt;. The ...D fields hold
	/// the matching time as a dd-MMM-yyyy date.
	/// </summary>
	public enum RepPos
	{
		Id,
		Title,
		Agreement,
		Format,
		Mandatory,
		SsboeInForceD,
		SsboePubD,
		SsboeAcc,
		SsboeAccD,
		Acceptance,
		UsageCapacity,
		AcceptRequest
	}
}
