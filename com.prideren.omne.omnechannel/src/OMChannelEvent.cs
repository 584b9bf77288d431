namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Connection event types the channel hands to its OMConnectionListener.
	/// </summary>
	public enum OMChannelEvent
	{
		CONNECT_EXIT = 2,	// channel opened
		CONNECT_ENTRY = 3,	// channel closing
		CONNECT_BROKEN = 4	// transport broken, recovery starts
	}
}
