using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.omnechannel
       {

	 /// <summary>
	 /// Timer callback that reports a silent peer to the heartbeat listener and sends a transport
	 /// level heartbeat once the channel has been idle long enough.
	 /// </summary>
	 public class omnechannel_heartbeat_timer_callback : OMStdTimerCB 
	 {
	     private const int APPROX_TRANSIT_TIME=1000;
	     public omnechannel_heartbeat_timer_callback()
	    {
		    // empty constructor
	    }
	     public override void OMcall(string sDeviceName, object oContext)
	    {	OMNM      oHbNm;
		System.DateTime loCurTime;
		System.TimeSpan loSinceLastRead, loSinceLastSend;
		long        lToDeadLine, lSinceLast, lSinceLastSend;
		long        lSecs, lSecsRemaind;
		long        lQuartDead;
		bool        bWasSent;
		
	 	OmneChannel oChannel = (OmneChannel)oContext;
		// The sent flag is read and cleared before the lock is tried, so a tick that cannot get
		// the lock still forgets the previous send.
		bWasSent = oChannel.PRO_bHeartbeatSent;
		oChannel.PRO_bHeartbeatSent = false;
		// A busy channel skips this tick instead of waiting.
		if (! oChannel.getLock(false))
		{
		   return;
		}
		if ((oChannel.getStatus() != OMchannelStatus.OPEN)) {
		   oChannel.putLock();
		   return;
		}
		    // we use DateTime because it gives the UTC date and time when calling
		    // ToUniversalTime 
		loCurTime = System.DateTime.Now;
		loSinceLastRead = loCurTime.Subtract(oChannel.PRO_oLastMsgRcpt);
		loSinceLastSend = loCurTime.Subtract(oChannel.PRO_oLastMsgSent);
		lSinceLastSend = (long)loSinceLastSend.TotalMilliseconds;
		lSinceLast = (long)loSinceLastRead.TotalMilliseconds;
		// Despite the name this is half the interval; with an interval of 10000 ms a heartbeat
		// goes out after 9000 ms of idle time.
		lQuartDead = oChannel.PRO_lHeartBeatInterval / 2;
		if (lQuartDead == 0)
		{
		   lQuartDead = 1;  // to avoid div by zero
		}
		// The larger of the two idle times is used, so the check goes by whichever direction has
		// been quiet longer.
		if (lSinceLastSend > lSinceLast)
		   lToDeadLine = lSinceLastSend;
		else 
		   lToDeadLine = lSinceLast;
	
		try
		{
		// Call into the Heartbeat quieting listener to let it know that a heartbeat
		// expired and nothing was heard back from the peer. 
			if (bWasSent && lToDeadLine >= oChannel.PRO_lHeartBeatInterval && oChannel.PRO_oHeartBeatListener != null)
			{
			   oChannel.PRO_oHeartBeatListener.quietChannel(lToDeadLine,    // millis since last heartbeat sent + heartbeat response
								  oChannel,
								  oChannel.PRO_oContext);
			}
			//  send interval is at half time out interval, so if we are beyond 3/4 out send
			 // APPROX_TRANSIT_TIME is 1 sec, allowing for time to get to other box before it times out
		if (lToDeadLine >= (lQuartDead - APPROX_TRANSIT_TIME))
		   {
			     // construct NM transport level heartbeat request and send
			 oHbNm = new OMNM();
			 // Ticks from 0001-01-01 to 1970-01-01 are removed and the rest divided by 10000 to
			 // get Unix milliseconds; 1500 ms gives 1 second and 500000 microseconds.
			 long lMillisInJava = (loCurTime.ToUniversalTime().Ticks - 621355968000000000L) / 10000;
				 lSecs       = lMillisInJava / 1000;
				 lSecsRemaind = (lMillisInJava % 1000) * 1000;
			 oHbNm.OMaddData(0, oChannel.PRO_sHeartBeatRq);
			 oHbNm.OMaddData(32752, System.Convert.ToString(lSecs));
			 oHbNm.OMaddData(32752, System.Convert.ToString(lSecsRemaind));

			 oHbNm.OMaddField(32753);

			 // Direct the sendMsg to avoid frmt calls and transaction numbers

			 oChannel.sendMsg(oHbNm);
			 oChannel.PRO_bHeartbeatSent = true;
		   }
	  }
	  catch (System.Exception)
	  {
	     // keep going,  shouldn't happen anyhow
	  }
	  finally
	  {
	     // The lock is released on every path, including when sending throws.
	     oChannel.putLock();
	  }
           return;
	  }
       }     
    }
