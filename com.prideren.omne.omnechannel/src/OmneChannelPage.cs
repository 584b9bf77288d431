using com.prideren.omne.om;

namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Base of the channel's admin pages; the pages find their channel in the verse under
	/// "&lt;name&gt;:OmneChannel".
	/// </summary>
	public abstract class OmneChannelPage : OMPage
	{
		public OmneChannelPage() : base()
		{
			PRO_sCategory = "OmneChannel.NET";
		}
	}
}
