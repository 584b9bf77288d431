/*
 * Handles each raw read from a channel transport. It can copy the read to an input clone device,
 * updates the read meters, then walks the logical messages packed in the read. Each message is
 * classified, counted, and passed to heartbeat processing and to the application's message
 * callback. After the walk, an optional end-of-record callback learns how many messages the read
 * held. One parser object is reused for every read, so calls on one instance share its state.
 */
using com.prideren.omne.om;
using com.prideren.omne.callbacks;
using System;

namespace com.prideren.omne.omnechannel
       {

	 public class omnechannel_stream_callback : OMStdStreamCB 
	 {
	    /// <summary>
	    /// Reused across calls; each read either loads it with the message or resets it to empty.
	    /// </summary>
	    private OMNM PRI_oNM;

	    //lint -esym(528, omnechannel_stream_callback::omnechannel_stream_callback)
	    public omnechannel_stream_callback()
	    {
	         PRI_oNM = new OMNM();
	    }
	    
	    //lint -esym(528, omnechannel_stream_callback::OMcall)
	    //lint -esym(715, omnechannel_stream_callback::OMcall)
	    public override void OMcall(string sDevice, 
	    			            OMMessage oMsg,
					    object oContext)
	    {	 
	 	OmneChannel oChannel = (OmneChannel)oContext;
                bool more;
                int  iViewSize;
                // Count of logical messages found in this read, passed to the end-of-record
                // callback.
                long first = 0;
                long lastLen = 0;

	       
		 if (oChannel.PRO_sInputClone != null)
		 {
		    try
		    {
		        // An OMException from the clone send is ignored, so the read is still processed
		        // normally.
		        PRO_oVerse.OMsendMessage(oChannel.PRO_sInputClone, 
								oMsg);
		    }
		    catch (OMException)
		    {
		        // if there is an error, either the drive
		        // type is wrong, or the device is not started
		        // either way, simply go on
		    }
		 }
		 
                 if (!oChannel.PRO_bQueued) {
		 /*
	 	 **  we cannot update this timestamp in the
	         **  OMqueue callback because we may not be in that
		 **  context by the time we call the queue callback.
		 **  (do to possible message grouping)
		 */
		      oChannel.PRO_oLastMsgRcpt = System.DateTime.Now;
		 }


                // An empty read resets the parser instead of loading it, but still counts as a
                // logical read of zero bytes.
                if ((iViewSize = oMsg.OMgetMsgLen()) > 0) 
		{
		   PRI_oNM.OMsetMsg(oMsg);
		}
		else 
		{
		   /* 
                   ** Nothing to parse, but do last minute processing
		   */
		   PRI_oNM.OMreset();
		}
		lastLen = oMsg.OMgetMsgLen();
		oChannel.PRO_oMeters.OMincLogicalReads();
		oChannel.PRO_oMeters.OMincBytesRecv(iViewSize);
		oChannel.PRO_oLifeTimeMeters.OMincLogicalReads();
		oChannel.PRO_oLifeTimeMeters.OMincBytesRecv(iViewSize);
		if (iViewSize > oChannel.PRO_oMeters.OMgetLargestLogicalRcvd()) {
		   oChannel.PRO_oMeters.OMsetLargestLogicalRcvd(iViewSize);
		}
		if (iViewSize > oChannel.PRO_oLifeTimeMeters.OMgetLargestLogicalRcvd()) {
		   oChannel.PRO_oLifeTimeMeters.OMsetLargestLogicalRcvd(iViewSize);
		}

                // Each logical message is classified once. Any field 32767 counts it as an Rps;
                // otherwise a non-null first item in field 0 counts an Rqs and a null one an
                // implicit Rqs. Failing both, it counts as Else, and also as Empty when it has no
                // fields.
                more = PRI_oNM.OMfirst();
		while(more)
		{
		   first++;
		   oChannel.PRO_oMeters.incMsgsRcvd();
		   oChannel.PRO_oLifeTimeMeters.incMsgsRcvd();
		   if (PRI_oNM.OMgetFieldCount(32767) > 
		       0)
		   {
		     oChannel.PRO_oMeters.incRpsRcvd();
		     oChannel.PRO_oLifeTimeMeters.incRpsRcvd();
		   }
		   else if (PRI_oNM.OMgetFieldCount(0) > 
			      0)
		   {
		      if (PRI_oNM.OMgetDataItem(0,
						   0) != null)
		      {
			 oChannel.PRO_oMeters.incRqsRcvd();
			 oChannel.PRO_oLifeTimeMeters.incRqsRcvd();
		      }
		      else
		      {
			 oChannel.PRO_oMeters.incImplicitRqsRcvd();
			 oChannel.PRO_oLifeTimeMeters.incImplicitRqsRcvd();
		      }
		   }
		   else
		   {
		      oChannel.PRO_oMeters.incElseRcvd();
		      oChannel.PRO_oLifeTimeMeters.incElseRcvd();
		      if (PRI_oNM.OMgetNumberOfFields() == 0)
		      {
		        oChannel.PRO_oMeters.incEmptyRcvd();
		        oChannel.PRO_oLifeTimeMeters.incEmptyRcvd();
		      }
		   }
		   long lCurMsgLen = PRI_oNM.OMgetCurMsgLen();
		   if (lCurMsgLen > oChannel.PRO_oMeters.getLargestMsgRcvd()) {
		      oChannel.PRO_oMeters.setLargestMsgRcvd(lCurMsgLen);
		   }
		   if (lCurMsgLen > oChannel.PRO_oLifeTimeMeters.getLargestMsgRcvd()) {
		      oChannel.PRO_oLifeTimeMeters.setLargestMsgRcvd(lCurMsgLen);
		   }

		   // The more flag is set on the channel before the application callback runs.
		   oChannel.PRO_bMore = PRI_oNM.OMmore();
		   if (oChannel.PRO_iFlowControl == OMFlowControl.QUEUE_MEM) {
				// lock for SYNCHRONOUS PROCESSING QUEUE
		      lock(oChannel.PRO_oMsgStoreLock) {
		         // Input suspended by the queue callback's flow control resumes only when the
		         // queue backlog is exactly zero, checked under the same store lock.
		         if (oChannel.PRO_oQueueMeters.OMgetBytesQueued() -
			     oChannel.PRO_oQueueMeters.OMgetBytesConsumed() == 0
			     && oChannel.PRO_bSuspended) {
			    OMMisc.OMtrace("enabling channel input (flow control) for  " + oChannel.PRO_sChannel);
			    oChannel.resumeInput();
		         }	
		      }
		   }
		   
		 // trap any exceptions here
		 
                 PRI_oNM.OMdisableWalk();
		 // Walking is disabled while the heartbeat handler and the application callback run, and
		 // re-enabled before OMnext. Exceptions from either are logged, so the walk continues with
		 // the next message.
		 try {
		    oChannel.procHeartBeat(PRI_oNM);
		    oChannel.PRO_oNmCB.OMcall(sDevice,
					       PRI_oNM,
					       oChannel.PRO_oContext);
		 }
		 catch(Exception e)
		 {
		    OMMisc.OMlog(((Object)this) + "(" +
			       System.Threading.Thread.CurrentThread + ")" +
			       " Exception : " + e);
		 }
                 PRI_oNM.OMenableWalk();
		 more = PRI_oNM.OMnext();
		}	  

		if (oChannel.PRO_oEndOfRcdCB != null) {
		   try {
		       // Receives the message count and the read's total length; exceptions from it are
		       // logged, not rethrown.
		       oChannel.PRO_oEndOfRcdCB.endOfRcd(first,	lastLen, oChannel.PRO_oContext);
		   }
		      catch(Exception e)
		   {
		     OMMisc.OMlog(((Object)this) + "(" +
			       System.Threading.Thread.CurrentThread + ")" +
			       " Exception : " + e);
                    }
	        } 
	    }
       } 
}
