namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Where a connection event is raised; the values are the channel's EV_IN_* codes kept in
	/// PRO_iWhere while the listener runs.
	/// </summary>
	public enum OMChannelEventOrigin
	{
		TIMER_SALVAGER = OmneChannel.EV_IN_RECOVERY,
		CLOSED = OmneChannel.EV_IN_START_CLOSE,
		OPENED = OmneChannel.EV_IN_FINISH_OPEN
	}
}
