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

		/// <summary>
		/// Runs the request's page from the channel's encyclopaedia (see OmneChannel.setEnc) and
		/// sends what the page writes back on the channel.
		/// </summary>
		public override void OMhandleRequest(string sDeviceName, string sRequest, OMNM oReadNm, object oContext)
		{
			if (PRO_oPageEnc == null)
			{
				return;
			}
			OMMessage oWriteMsg = new OMMessage();
			PRO_oPageEnc.OMrunPage(sDeviceName, sRequest, oReadNm, oWriteMsg, "english");
			if (oWriteMsg.OMgetMsgLen() > 0)
			{
				PRO_oChannel.sendRawMsg(oWriteMsg);
			}
		}
	}
}
