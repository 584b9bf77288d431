/*
 * Delivers each message read from a channel into the channel's named queue instead of handing it
 * straight to the application. Before enqueuing, it can suspend channel input when the bytes
 * queued but not yet consumed exceed the memory threshold; the stream callback resumes input once
 * that backlog reaches zero. After enqueuing, it tracks byte and message backlogs against high and
 * low water marks and traces only when a mark is crossed.
 */
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.omnechannel
       {

	 public class omnechannel_queue_callback : OMStdStreamCB 
	 {
	     public omnechannel_queue_callback()
	    {
	    }
	    
	     //lint -esym(528, omnechannel_queue_callback::OMcall)
	     //lint -esym(715, omnechannel_queue_callback::OMcall)
	     public override void OMcall(string sDeviceName, 
					    OMMessage oReadMsg, 
					    object oContext)
	    {	
	 	OmneChannel oChannel = (OmneChannel)oContext;
		// Receipt time is stamped here because the stream callback skips it for queued channels.
		oChannel.PRO_oLastMsgRcpt = System.DateTime.Now;

		OMQueueMeters oQueueMeters;
		long          lMemUsage;

		//--------------------------------------
		//	do we have a flow control 
		//	limit and are we over it?
		//--------------------------------------
		if (oChannel.PRO_iFlowControl == OMFlowControl.QUEUE_MEM)
		{
		long lFlowLimit; 

		   // The store lock keeps the backlog figures and the suspend decision consistent with the
		   // resume check in the stream callback, which takes the same lock.
		   lock(oChannel.PRO_oMsgStoreLock) {
		      lFlowLimit = oChannel.PRO_lMemThreshold;
		      lMemUsage  = oChannel.PRO_oQueueMeters.OMgetBytesQueued() -
				       oChannel.PRO_oQueueMeters.OMgetBytesConsumed();
		      if (lMemUsage > lFlowLimit)
		      {
			 OMMisc.OMtrace("disabling channel input (flow control) for  " + oChannel.PRO_sChannel + " , " +
					lMemUsage.ToString() + " bytes behind.");
		         // The current message is still enqueued below; suspension affects only later
		         // reads.
		         oChannel.suspendInput();
		      }	
		   }
		}
		try
		{
		    oChannel.PRO_oVerse.OMaddToQueue(oChannel.PRO_sQueue, 
						    oReadMsg);
		
		   //--------------------------------------
		   //  look for high water marks
		   //--------------------------------------
		   if (oChannel.PRO_lHiMarkBytes != -1)
		   {
		      // A high mark of -1 disables byte tracking. The flag gives hysteresis: with marks of
		      // 1000 and 200 bytes, the trace fires once on reaching 1000 and again only after the
		      // backlog falls to 200.
		      oQueueMeters  = oChannel.PRO_oQueueMeters;
		      lMemUsage     = oQueueMeters.OMgetBytesQueued() -
				      oQueueMeters.OMgetBytesConsumed();
		      
		      if (oChannel.PRO_bHiMarkBytes)
		      {
			 if (lMemUsage <= oChannel.PRO_lLoMarkBytes)
			 {
			    OMMisc.OMtrace(oChannel.PRO_sChannel + " low water mark : " +
					   lMemUsage.ToString() + " bytes.");
			    oChannel.PRO_bHiMarkBytes = false;
			 }
		      }
		      else 
		      {
			 if (lMemUsage >= oChannel.PRO_lHiMarkBytes)
			 {
			    OMMisc.OMtrace(oChannel.PRO_sChannel + " high water mark : " +
					   lMemUsage.ToString() + " bytes.");
			    oChannel.PRO_bHiMarkBytes = true;
			 }
		      }
		   }
		   if (oChannel.PRO_lHiMarkMsgs != -1)
		   {
		      // Message-count marks work the same way, using queued and consumed message counts
		      // instead of bytes.
		      oQueueMeters  = oChannel.PRO_oQueueMeters;
		      lMemUsage     = oQueueMeters.OMgetQueued() -
				      oQueueMeters.OMgetConsumed();
		      
		      if (oChannel.PRO_bHiMarkMsgs)
		      {
			 if (lMemUsage <= oChannel.PRO_lLoMarkMsgs)
			 {
			    OMMisc.OMtrace(oChannel.PRO_sChannel + " low water mark : " +
					   lMemUsage.ToString() + " messages.");
			    oChannel.PRO_bHiMarkMsgs = false;
			 }
		      }
		      else 
		      {
			 if (lMemUsage >= oChannel.PRO_lHiMarkMsgs)
			 {
			    OMMisc.OMtrace(oChannel.PRO_sChannel + " high water mark : " +
					   lMemUsage.ToString() + " messages.");
			    oChannel.PRO_bHiMarkMsgs = true;
			 }
		      }
		   }		
		} 
		catch (OMException e)
		{
		   // Error 11 is swallowed only while no current transport is set. With a transport set,
		   // and for every other error, the exception propagates to the caller.
		   if (11 == e.OMgetLastError())
		   {
		     // if this is a push not a pull we must know?
		     if (null != oChannel.PRO_sCurTransport) 
		     {
		       throw e;
		     }
		   }
		   else
		   {
		      throw e;
		   }
		}
	    }
       } // end of the omnechannel_queue_callback class
} // end of scope omnechannel  
