using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Request/reply callback that knows the channel it serves; the channel links itself in with
	/// setChannel when it is created with a callback of this type.
	/// </summary>
	public class OmneChannelRqRpCB : OMStdRqRpCB
	{
		protected internal OmneChannel PRO_oChannel;

		public OmneChannelRqRpCB()
		{
		}

		public virtual void setChannel(OmneChannel oChannel)
		{
			PRO_oChannel = oChannel;
		}
	}
}
