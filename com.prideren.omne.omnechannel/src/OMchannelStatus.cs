namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Channel status as getStatus returns it.
	/// </summary>
	public class OMchannelStatus
	{
		public const int OPEN = OmneChannel.OPEN;
	}
}
