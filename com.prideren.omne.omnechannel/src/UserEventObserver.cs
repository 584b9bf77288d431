using com.prideren.omne.om;

namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Runs a fired user event: takes it out of its channel's event map, then calls its callback
	/// with the event name and context.
	/// </summary>
	public class UserEventObserver : Observer
	{
		public UserEventObserver()
		{
		}

		public void update(Observable oObs, object oArg)
		{
			UserEvent oEvent = (UserEvent)oObs;
			lock (oEvent.PRO_oEventMap.SyncRoot)
			{
				oEvent.PRO_oEventMap.Remove(oEvent.PRO_sEvent);
			}
			oEvent.PRO_oCallback.OMcall(oEvent.PRO_sEvent, oArg);
		}
	}
}
