using com.prideren.omne.om;

namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// The user callback and context of a channel timer, kept in the channel's timer map under the
	/// timer name.
	/// </summary>
	public class TimerPair
	{
		protected internal OMTimerCallback PRO_oCallback;
		protected internal object PRO_oContext;

		public TimerPair(OMTimerCallback oCallback, object oContext)
		{
			PRO_oCallback = oCallback;
			PRO_oContext = oContext;
		}
	}
}
