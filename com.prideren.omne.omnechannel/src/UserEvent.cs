using System.Collections;
using com.prideren.omne.om;

namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// An event posted on a channel: the verse's call-out table notifies it once after its delay,
	/// and the channel's observer then runs its callback.
	/// </summary>
	public class UserEvent : Observable
	{
		protected internal string PRO_sEvent;
		protected internal OMTimerCallback PRO_oCallback;
		protected internal object PRO_oContext;
		protected internal IDictionary PRO_oEventMap;

		public UserEvent(string sEvent, OMTimerCallback oCallback, object oContext, IDictionary oEventMap)
		{
			PRO_sEvent = sEvent;
			PRO_oCallback = oCallback;
			PRO_oContext = oContext;
			PRO_oEventMap = oEventMap;
			// marked changed so the call-out's notification reaches the observer
			setChanged();
		}
	}
}
