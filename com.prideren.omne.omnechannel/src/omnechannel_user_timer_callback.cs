/*
 * Dispatches a channel timer tick to the application callback registered under that timer's name,
 * while holding the channel's lock.
 */
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.omnechannel
       {

	 public class omnechannel_user_timer_callback : OMStdTimerCB 
	 {
	     public omnechannel_user_timer_callback()
	    {
	    }
	    
	     public override void OMcall(string sDeviceName, 
					    object oContext)
	    {
	 	OmneChannel oChannel = (OmneChannel)oContext;
		TimerPair   oTimerPair;

		// The lookup happens before the lock; if the lock cannot be taken at once, the tick is
		// dropped.
		oTimerPair = 
		    (TimerPair)oChannel.PRO_oTimerMap[sDeviceName];
		if (! oChannel.getLock(false)) {
                    return;
		}	
		try
		{
		    // An unregistered name extinguishes its timer; the finally block still releases the
		    // lock.
		    if (oTimerPair == null) {
			oChannel.extinguishTimer(sDeviceName);
			return;
		    }
		    oTimerPair.PRO_oCallback.OMcall(sDeviceName, 
					      oTimerPair.PRO_oContext);
		}
		catch(System.Exception)
		{
		   // throw away any exceptions.
		}
		finally
		{
		   oChannel.putLock();
		}
	    }
       }
}
