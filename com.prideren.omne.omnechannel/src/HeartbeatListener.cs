namespace com.prideren.omne.omnechannel
{
    using com.prideren.omne.om;
	/// <summary>
	/// Callback for a channel that has been quiet too long; it receives the channel itself and the
	/// caller's context object.
	/// </summary>
	public interface HeartbeatListener
	{
        /// <summary>
		/// Called when this channel has been waiting for a data message beyond the 
		/// defined timeout
		/// </summary>
        /// <param name="lLastMsgRcvd">long</param>
        /// <param name="oChannel">com.prideren.omne.omnechannel.OmneChannel</param>
        /// <param name="oContext">object</param>
		void quietChannel (long lLastMsgRcvd, OmneChannel oChannel, object oContext);
	} // end interface Heartbeat callback
} // end namespace com.prideren.omne.omnechannel
