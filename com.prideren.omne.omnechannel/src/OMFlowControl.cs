namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Flow control modes as the callbacks compare them with PRO_iFlowControl.
	/// </summary>
	public class OMFlowControl
	{
		public const int QUEUE_MEM = OmneChannel.THROTTLED_FLOW_CONTROL;
	}
}
