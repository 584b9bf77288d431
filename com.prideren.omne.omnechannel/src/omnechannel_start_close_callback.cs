/*
 * Runs when a channel starts to close. It sends the channel's stored close buffer to the peer,
 * adds the close meters and close count, and calls the application's start-close callback. It then
 * queues a destroy request to the peer and tells the connection event handlers that closing has
 * begun. Metering mirrors the finish-open callback, feeding both the interval and lifetime meters.
 */
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.omnechannel
       {

	 public class omnechannel_start_close_callback : OMStdOpenCloseCB 
	 {
	     public omnechannel_start_close_callback()
	    {
		    // empty constructor
	    }
	    
	     public override void OMcall(string sDevice, 
						   object oContext)
	    {	
	 	OmneChannel oChannel = (OmneChannel)oContext;
		OmneChannelMeters oChannelMeters = new OmneChannelMeters();
		
		//--------------------------------------
		//  send the close buffer message.
		//--------------------------------------

		int iLen = oChannel.PRO_oCloseBuffer.OMgetCurLen();
		if (iLen > 0) {
		   // The close buffer goes out through OMsendMessage rather than the queue, and only when
		   // it is not empty; only the write count and largest size are updated here.
		   PRO_oVerse.OMsendMessage(sDevice, 
		                            new OMMessage(oChannel.PRO_oCloseBuffer));

		   oChannel.PRO_oMeters.OMincLogicalWrites();
		   oChannel.PRO_oLifeTimeMeters.OMincLogicalWrites();
		   if (iLen > oChannel.PRO_oMeters.OMgetLargestLogicalSent()) {
		      oChannel.PRO_oMeters.OMsetLargestLogicalSent(iLen);
		   }
		   if (iLen > oChannel.PRO_oLifeTimeMeters.OMgetLargestLogicalSent()) {
		      oChannel.PRO_oLifeTimeMeters.OMsetLargestLogicalSent(iLen);
		   }
		}
		// Close meters are added even when no close buffer was sent.
		oChannel.PRO_oMeters.accumulate(oChannel.PRO_oCloseMeters);
		oChannel.PRO_oLifeTimeMeters.accumulate(oChannel.PRO_oCloseMeters);
		oChannel.PRO_lTpCloseCount++;
		/*
		** execute the closing call back if one is specified.
		*/
		if (oChannel.PRO_oStrtClsCB != null) {
		   // The application callback runs before the destroy request is queued.
		   oChannel.PRO_oStrtClsCB.OMcall(sDevice, oChannel.PRO_oContext);
		}
		
		//--------------------------------------
		//  send an OM_CLOSING_DV to
		//  the peer device.
		//--------------------------------------
		OMMessage loClosingDv = OMMisc.OMcreateDestroyRequest();
		PRO_oVerse.OMqueueMessage(sDevice, loClosingDv);
		// The destroy request is measured after queuing, into a fresh meter set that is then added
		// to both the interval and the lifetime meters.
		oChannel.measure(loClosingDv, oChannelMeters);	
	
		oChannel.PRO_oMeters.accumulate(oChannelMeters);
		oChannel.PRO_oMeters.OMincLogicalWrites();
		oChannel.PRO_oLifeTimeMeters.accumulate(oChannelMeters);
		oChannel.PRO_oLifeTimeMeters.OMincLogicalWrites();
		if (loClosingDv.OMgetMsgLen() >
		    oChannel.PRO_oMeters.OMgetLargestLogicalSent()) 
		{
		   oChannel.PRO_oMeters.OMsetLargestLogicalSent((long)loClosingDv.OMgetMsgLen());
		}
		if (loClosingDv.OMgetMsgLen() >
		    oChannel.PRO_oLifeTimeMeters.OMgetLargestLogicalSent()) 
		{
		   oChannel.PRO_oLifeTimeMeters.OMsetLargestLogicalSent((long)loClosingDv.OMgetMsgLen());
		}
		if (OMMisc.OMisEnvYes("MML_TRACE_CHANNEL_EVENT")) {
		   OMMisc.OMtrace("connection closing on " + oChannel.PRO_sChannel);
		}
		// CONNECT_ENTRY marks the start of closing, as CONNECT_EXIT marks the end of opening.
		oChannel.notifyCaller(sDevice, (int)OMChannelEventOrigin.CLOSED, (int)OMChannelEvent.CONNECT_ENTRY);

	    }
       } // end of the omnechannel_start_close_callback class
} // end of scope omnechannel  
