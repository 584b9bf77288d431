namespace com.prideren.omne.omnechannel
{
    /// <summary>
	/// This interface has a single callback method, generally defined as an
	/// OmneMessage received by a direct OmneChannel (an Omne channel without a packet
	/// transport component). Each time a complete record is available on the
	/// channel, the OmneChannel will call its attached EndOfRecord callback object's 
	///endOfRcd method with the message/record available.
	/// </summary>
	public interface EndOfRecordCB
	{
        /// <summary>
		/// Use this to get the # of messages delivered by the channel just after this 
        /// message arrived
		/// </summary>
        /// <param name="lMsgs">long</param>
        /// <param name="lBytes">long</param>
        /// <param name="oContext">object</param>
        void endOfRcd (long lMsgs, long lBytes, object oContext);
	} // end interface EndOfRecord callback
} // end namespace com.prideren.omne.omnechannel
