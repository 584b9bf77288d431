/*
 * Runs once a channel's transport has finished opening. It queues a device-info request and the
 * channel's stored open buffer to the peer, and adds their counts and sizes to both the interval
 * meters and the lifetime meters. It then hands control to the application's finish-open callback
 * and to the registered connection event handlers.
 */
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.omnechannel
       {

	 public class omnechannel_finish_open_callback : OMStdOpenCloseCB 
	 {
	    public omnechannel_finish_open_callback()
	    {
	    }
	    
	    public override void OMcall(string sDevice, 
						   object oContext)
	    {
	    // The context is cast without a check, so registering this callback with anything but an
	    // OmneChannel throws InvalidCastException on open.
	    OmneChannel oChannel = (OmneChannel)oContext;
	    OmneChannelMeters oChannelMeters = new OmneChannelMeters();
		
	    // Stamping receipt time at open gives the heartbeat timer a fresh baseline, so the time
	    // spent opening is not counted as peer silence.
	    oChannel.PRO_oLastMsgRcpt = System.DateTime.Now;
		
	    //--------------------------------------
	    //  send an OM_DEVICE_INFO_REQUEST to
	    //  the peer device.
	    //--------------------------------------

	    OMMessage loDevInfoRq = OMMisc.OMcreateDeviceInfoRequest(PRO_oVerse, sDevice);
	    // The request is measured into a fresh meter set so the same figures can be added once to
	    // the interval meters and once to the lifetime meters.
	    oChannel.measure(loDevInfoRq, oChannelMeters);
	    PRO_oVerse.OMqueueMessage(sDevice, loDevInfoRq);	
	
	    oChannel.PRO_oMeters.accumulate(oChannelMeters);
	    oChannel.PRO_oMeters.OMincLogicalWrites();
	    oChannel.PRO_oLifeTimeMeters.accumulate(oChannelMeters);
	    oChannel.PRO_oLifeTimeMeters.OMincLogicalWrites();
	    // Largest-sent marks only rise: a 120-byte request replaces a mark of 80 but leaves a mark
	    // of 300 as it is.
	    if (loDevInfoRq.OMgetMsgLen() >
		oChannel.PRO_oMeters.OMgetLargestLogicalSent()) 
	    {
	       oChannel.PRO_oMeters.OMsetLargestLogicalSent((long)loDevInfoRq.OMgetMsgLen());
	    }
	    if (loDevInfoRq.OMgetMsgLen() >
		oChannel.PRO_oLifeTimeMeters.OMgetLargestLogicalSent()) 
	    {
	       oChannel.PRO_oLifeTimeMeters.OMsetLargestLogicalSent((long)loDevInfoRq.OMgetMsgLen());
	    }
	    //--------------------------------------
	    //  send the open buffer message.
	    //--------------------------------------
	    oChannel.PRO_lTpOpenCount++;
	    // A successful open ends any recovery sequence, so the salvager's attempt count starts
	    // again from zero at the next break.
	    oChannel.PRO_iRecoverAttempts = 0;
	    int iLen = oChannel.PRO_oOpenBuffer.OMgetCurLen();
	    // An empty open buffer sends nothing and counts no logical write.
	    if (iLen > 0) {
		PRO_oVerse.OMqueueMessage(sDevice, 
		                          new OMMessage(oChannel.PRO_oOpenBuffer));

		oChannel.PRO_oMeters.OMincLogicalWrites();
		oChannel.PRO_oLifeTimeMeters.OMincLogicalWrites();
		if (iLen > oChannel.PRO_oMeters.OMgetLargestLogicalSent()) {
		   oChannel.PRO_oMeters.OMsetLargestLogicalSent(iLen);
		}
		if (iLen > oChannel.PRO_oLifeTimeMeters.OMgetLargestLogicalSent()) {
		   oChannel.PRO_oLifeTimeMeters.OMsetLargestLogicalSent(iLen);
		}
	    }
	    // The open meters are added whether or not the buffer was sent.
	    oChannel.PRO_oMeters.accumulate(oChannel.PRO_oOpenMeters);
	    oChannel.PRO_oLifeTimeMeters.accumulate(oChannel.PRO_oOpenMeters);
	    
		//--------------------------------------
		//  execute the call back if one is
		//  specified.
		//--------------------------------------
	    if (oChannel.PRO_oFnshOpnCB != null) {
		// The application's callback receives the application context rather than the channel.
		oChannel.PRO_oFnshOpnCB.OMcall(sDevice, oChannel.PRO_oContext);
	    }
	    if (OMMisc.OMisEnvYes("MML_TRACE_CHANNEL_EVENT")) {
		OMMisc.OMtrace("connection opened on " + oChannel.PRO_sChannel);
	    }
		// finally, notify any registered connection event handlers
	    oChannel.notifyCaller(sDevice, (int)OMChannelEventOrigin.OPENED, (int)OMChannelEvent.CONNECT_EXIT);
	    
	} // end of the OMcall member function.
     } // end of the omnechannel_finish_open_callback class
} // end of the com.prideren.omne.omnechannel namespace
