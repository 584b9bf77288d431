using com.prideren.omne.om;

namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Channel meters: the stream meters (buffers and bytes) plus counts of the messages walked in
	/// them by kind - requests, implicit requests, responses, else and empty - and the largest
	/// message each way.
	/// </summary>
	public class OmneChannelMeters : OMStreamMeters
	{
		protected internal long PRO_lMsgsSent;
		protected internal long PRO_lMsgsRcvd;
		protected internal long PRO_lRqsSent;
		protected internal long PRO_lRqsRcvd;
		protected internal long PRO_lRpsSent;
		protected internal long PRO_lRpsRcvd;
		protected internal long PRO_lElseSent;
		protected internal long PRO_lElseRcvd;
		protected internal long PRO_lEmptySent;
		protected internal long PRO_lEmptyRcvd;
		protected internal long PRO_lImplicitRqsSent;
		protected internal long PRO_lImplicitRqsRcvd;
		protected internal long PRO_lLargestMsgSent;
		protected internal long PRO_lLargestMsgRcvd;

		public OmneChannelMeters() : base()
		{
		}

		/// <summary>
		/// A snapshot of the given meters, which the metrics timer keeps to work out the counts of
		/// the next interval.
		/// </summary>
		public OmneChannelMeters(OmneChannelMeters oMeters) : base()
		{
			accumulate(oMeters);
			PRO_lLogicalReads = oMeters.PRO_lLogicalReads;
			PRO_lLogicalWrites = oMeters.PRO_lLogicalWrites;
			OMsetLargestLogicalSent(oMeters.OMgetLargestLogicalSent());
			OMsetLargestLogicalRcvd(oMeters.OMgetLargestLogicalRcvd());
			PRO_oCreationTime = oMeters.PRO_oCreationTime;
			PRO_oResetTime = oMeters.PRO_oResetTime;
		}

		public long getMsgsSent() { return PRO_lMsgsSent; }
		public long getMsgsRcvd() { return PRO_lMsgsRcvd; }
		public long getRqsSent() { return PRO_lRqsSent; }
		public long getRqsRcvd() { return PRO_lRqsRcvd; }
		public long getRpsSent() { return PRO_lRpsSent; }
		public long getRpsRcvd() { return PRO_lRpsRcvd; }
		public long getElseSent() { return PRO_lElseSent; }
		public long getElseRcvd() { return PRO_lElseRcvd; }
		public long getEmptySent() { return PRO_lEmptySent; }
		public long getEmptyRcvd() { return PRO_lEmptyRcvd; }
		public long getImplicitRqsSent() { return PRO_lImplicitRqsSent; }
		public long getImplicitRqsRcvd() { return PRO_lImplicitRqsRcvd; }
		public long getLargestMsgSent() { return PRO_lLargestMsgSent; }
		public long getLargestMsgRcvd() { return PRO_lLargestMsgRcvd; }

		public void incMsgsSent() { PRO_lMsgsSent++; }
		public void incMsgsRcvd() { PRO_lMsgsRcvd++; }
		public void incRqsSent() { PRO_lRqsSent++; }
		public void incRqsRcvd() { PRO_lRqsRcvd++; }
		public void incRpsSent() { PRO_lRpsSent++; }
		public void incRpsRcvd() { PRO_lRpsRcvd++; }
		public void incElseSent() { PRO_lElseSent++; }
		public void incElseRcvd() { PRO_lElseRcvd++; }
		public void incEmptySent() { PRO_lEmptySent++; }
		public void incEmptyRcvd() { PRO_lEmptyRcvd++; }
		public void incImplicitRqsSent() { PRO_lImplicitRqsSent++; }
		public void incImplicitRqsRcvd() { PRO_lImplicitRqsRcvd++; }

		public void setLargestMsgSent(long lLen) { PRO_lLargestMsgSent = lLen; }
		public void setLargestMsgRcvd(long lLen) { PRO_lLargestMsgRcvd = lLen; }

		/// <summary>
		/// Adds the message counts and bytes of the given meters to these, and keeps the larger of
		/// each largest-message figure.
		/// </summary>
		public void accumulate(OmneChannelMeters oMeters)
		{
			PRO_lMsgsSent += oMeters.PRO_lMsgsSent;
			PRO_lMsgsRcvd += oMeters.PRO_lMsgsRcvd;
			PRO_lRqsSent += oMeters.PRO_lRqsSent;
			PRO_lRqsRcvd += oMeters.PRO_lRqsRcvd;
			PRO_lRpsSent += oMeters.PRO_lRpsSent;
			PRO_lRpsRcvd += oMeters.PRO_lRpsRcvd;
			PRO_lElseSent += oMeters.PRO_lElseSent;
			PRO_lElseRcvd += oMeters.PRO_lElseRcvd;
			PRO_lEmptySent += oMeters.PRO_lEmptySent;
			PRO_lEmptyRcvd += oMeters.PRO_lEmptyRcvd;
			PRO_lImplicitRqsSent += oMeters.PRO_lImplicitRqsSent;
			PRO_lImplicitRqsRcvd += oMeters.PRO_lImplicitRqsRcvd;
			OMincBytesSent(oMeters.OMgetBytesSent());
			OMincBytesRecv(oMeters.OMgetBytesRecv());
			if (oMeters.PRO_lLargestMsgSent > PRO_lLargestMsgSent) {
				PRO_lLargestMsgSent = oMeters.PRO_lLargestMsgSent;
			}
			if (oMeters.PRO_lLargestMsgRcvd > PRO_lLargestMsgRcvd) {
				PRO_lLargestMsgRcvd = oMeters.PRO_lLargestMsgRcvd;
			}
		}

		/// <summary>
		/// Clears every count and restarts the reset time.
		/// </summary>
		public void reset()
		{
			PRO_lMsgsSent = PRO_lMsgsRcvd = 0;
			PRO_lRqsSent = PRO_lRqsRcvd = 0;
			PRO_lRpsSent = PRO_lRpsRcvd = 0;
			PRO_lElseSent = PRO_lElseRcvd = 0;
			PRO_lEmptySent = PRO_lEmptyRcvd = 0;
			PRO_lImplicitRqsSent = PRO_lImplicitRqsRcvd = 0;
			PRO_lLargestMsgSent = PRO_lLargestMsgRcvd = 0;
			OMreset();
		}
	}
}
