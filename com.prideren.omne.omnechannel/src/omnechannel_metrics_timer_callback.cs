/*
 * Publishes per-interval traffic statistics for a channel each time its metrics timer fires. Each
 * call measures the seconds since the previous tick and subtracts the meter snapshot taken at that
 * tick from the channel's current interval meters. It then logs two network messages: one carries
 * the raw deltas plus pending input and output, and the other carries the same deltas divided by
 * the elapsed seconds. The snapshot and tick time are then replaced, so each call reports only
 * what happened since the one before; the snapshot is kept per callback object, so calls on one
 * instance share it.
 */
using com.prideren.omne.om;
using com.prideren.omne.callbacks;
using System;

namespace com.prideren.omne.omnechannel
       {

	 public class omnechannel_metrics_timer_callback : OMStdTimerCB 
	 {
	     /// <summary>
	     /// Meters taken at the end of the previous call; starts as an empty meter set, so the
	     /// first report subtracts nothing.
	     /// </summary>
	     protected OmneChannelMeters PRO_oPrevMeters;
	     /// <summary>
	     /// Time of the previous report; unset until the first call assigns it.
	     /// </summary>
	     protected DateTime          PRO_oLastTick;
	     /// <summary>
	     /// True until the first call, which has no previous tick and so measures from the meters'
	     /// creation instead.
	     /// </summary>
	     protected bool	         PRO_bFirstTime;
	     
	 	//lint -esym(528, omnechannel_metrics_timer_callback::omnechannel_metrics_timer_callback)
	    public omnechannel_metrics_timer_callback()
	    {
	       PRO_oPrevMeters   = new OmneChannelMeters();
	       PRO_bFirstTime    = true;
	    }
	    
	     //lint -esym(528, omnechannel_metrics_timer_callback::OMcall)
	     //lint -esym(715, omnechannel_metrics_timer_callback::OMcall)
	     public override void OMcall(string sDeviceName, object oContext)
	    {	 DateTime  oNow, oZero;
	         double    dSecsSinceLast, dRate;
		 long      lCur, lPrev;
		 OMNM      oNmStats = new OMNM();
		 OMNM      oNmRates = new OMNM();
		 
	 	OmneChannel oChannel = (OmneChannel)oContext;
		 
		 //--------------------------------------
		 //	first, compute how much time has
		 //	passed since we last logged metrics
		 //--------------------------------------
		 if (PRO_bFirstTime) {
		    oNow = DateTime.Now;
		    PRO_bFirstTime    = false;
		    // On the first call the interval is the meters' whole lifetime, which matches the
		    // empty snapshot subtracted below.
		    dSecsSinceLast = oChannel.PRO_oMeters.OMelapsedSinceCreation();
		    PRO_oLastTick = DateTime.Now;
		 }
		 else {
		    oNow = DateTime.Now;
		    dSecsSinceLast = oNow.Subtract(PRO_oLastTick).TotalMilliseconds / 1000;
		 }
		 // Guards the rate divisions below, where a zero interval would otherwise give infinite
		 // rates.
		 if (dSecsSinceLast == 0) {
		    dSecsSinceLast = 1e-08;
		 }

		 //--------------------------------------
		 //	if we are tracing our raw meters,
		 //	do so in English.
		 //--------------------------------------
		 if (oChannel.PRO_bTraceMeters) {
		    // Queue meters are traced only for channels that deliver into a queue.
		    if (oChannel.PRO_sQueue != null) {
		       OMMisc.OMtrace("\n                   channel : " + oChannel.PRO_sChannel + "\n" +
(oChannel.getQueueMeters().ToString() + "\n")); 
		    }   
		    OMMisc.OMtrace("\n                   channel : " + oChannel.PRO_sChannel + "\n" +
(oChannel.PRO_oMeters.ToString() + "\n")); 
		 }
		 //--------------------------------------
		 //	now publish the rates etc . . .
		 //--------------------------------------
		 oNmStats.OMaddData(30003, oChannel.PRO_oVerse.OMgetUniqueName());
		 // Both messages carry the same identifying fields and interval length, so a reader can
		 // pair each count with its rate.
		 oNmRates.OMaddData(30003, oChannel.PRO_oVerse.OMgetUniqueName());
		 oNmStats.OMaddData(23000, oChannel.PRO_sChannel);
		 oNmRates.OMaddData(23000, oChannel.PRO_sChannel);
		 oNmStats.OMaddData(10123, OMMisc.OMgetProcCategory());
		 oNmRates.OMaddData(10123, OMMisc.OMgetProcCategory());

		 oNmStats.OMaddData(31227, 
				       OMMisc.OMfmtDbl(dSecsSinceLast, 2));
		 oNmRates.OMaddData(31227, 
				       OMMisc.OMfmtDbl(dSecsSinceLast, 2));

		 // Converts the previous tick to Unix time in whole seconds: ticks are 100-nanosecond
		 // units, so dividing by 10000 gives milliseconds and dividing by 1000 again gives
		 // seconds.
		 oZero = new DateTime(1970, 1, 1, 0, 0, 0);
		 long lx1970Tics = oZero.Ticks;
		 long lxAdjusted = PRO_oLastTick.ToUniversalTime().Ticks - lx1970Tics;
		 long lUnixtime  = lxAdjusted / 10000;
		 lUnixtime /= 1000;

		 oNmStats.OMaddData(31222, Convert.ToString(lUnixtime));
		 oNmRates.OMaddData(31222, Convert.ToString(lUnixtime));
		 try
		 {
		    // A failure to read the pending count is reported as zero rather than abandoning the
		    // report.
		    lCur = oChannel.getPendingInput();
		 }
		 catch (OMException)
		 {
		    lCur = 0;
		 }
		 oNmStats.OMaddData(31210, Convert.ToString(lCur));
		 try
		 {
		    lCur = oChannel.getPendingOutput();
		 }
		 catch (OMException)
		 {
		    lCur = 0;
		 }
		 oNmStats.OMaddData(31211, Convert.ToString(lCur));

		 // Each block below reports one counter's growth since the snapshot, plus its rate. For
		 // example, 500 logical reads over 10.0 seconds give a count of 500 and a rate of 50.00.
		 // The long is promoted to double before dividing, so the rate keeps its fraction.
		 lCur  = oChannel.PRO_oMeters.OMgetLogicalReads();
		 lPrev = PRO_oPrevMeters.OMgetLogicalReads();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60113, Convert.ToString(lCur));
		 oNmRates.OMaddData(60213,
				    OMMisc.OMfmtDbl(dRate, 2));

		 lCur  = oChannel.PRO_oMeters.getMsgsRcvd();
		 lPrev = PRO_oPrevMeters.getMsgsRcvd();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60100, Convert.ToString(lCur));
		 oNmRates.OMaddData(60200,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.OMgetBytesRecv();
		 lPrev = PRO_oPrevMeters.OMgetBytesRecv();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60114, Convert.ToString(lCur));
		 oNmRates.OMaddData(60214,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getRqsRcvd();
		 lPrev = PRO_oPrevMeters.getRqsRcvd();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60104, Convert.ToString(lCur));
		 oNmRates.OMaddData(60204,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getImplicitRqsRcvd();
		 lPrev = PRO_oPrevMeters.getImplicitRqsRcvd();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60107, Convert.ToString(lCur));
		 oNmRates.OMaddData(60207,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getRpsRcvd();
		 lPrev = PRO_oPrevMeters.getRpsRcvd();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60101, Convert.ToString(lCur));
		 oNmRates.OMaddData(60201,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getElseRcvd();
		 lPrev = PRO_oPrevMeters.getElseRcvd();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60108, Convert.ToString(lCur));
		 oNmRates.OMaddData(60208,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getEmptyRcvd();
		 lPrev = PRO_oPrevMeters.getEmptyRcvd();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60119, Convert.ToString(lCur));
		 oNmRates.OMaddData(60217,
				    OMMisc.OMfmtDbl(dRate, 2));
		 

		 // The sent-side counters follow the same count-and-rate pattern as the received ones.
		 lCur  = oChannel.PRO_oMeters.OMgetLogicalWrites();
		 lPrev = PRO_oPrevMeters.OMgetLogicalWrites();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60300, Convert.ToString(lCur));
		 oNmRates.OMaddData(60400,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getMsgsSent();
		 lPrev = PRO_oPrevMeters.getMsgsSent();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60301, Convert.ToString(lCur));
		 oNmRates.OMaddData(60401,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.OMgetBytesSent();
		 lPrev = PRO_oPrevMeters.OMgetBytesSent();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60314, Convert.ToString(lCur));
		 oNmRates.OMaddData(60412,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getRqsSent();
		 lPrev = PRO_oPrevMeters.getRqsSent();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60311, Convert.ToString(lCur));
		 oNmRates.OMaddData(60409,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getImplicitRqsSent();
		 lPrev = PRO_oPrevMeters.getImplicitRqsSent();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60122, Convert.ToString(lCur));
		 oNmRates.OMaddData(60415,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getRpsSent();
		 lPrev = PRO_oPrevMeters.getRpsSent();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60308, Convert.ToString(lCur));
		 oNmRates.OMaddData(60406,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getElseSent();
		 lPrev = PRO_oPrevMeters.getElseSent();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60316, Convert.ToString(lCur));
		 oNmRates.OMaddData(60414,
				    OMMisc.OMfmtDbl(dRate, 2));
		 
		 lCur  = oChannel.PRO_oMeters.getEmptySent();
		 lPrev = PRO_oPrevMeters.getEmptySent();
		 lCur -= lPrev;
		 dRate = lCur / dSecsSinceLast;
		 oNmStats.OMaddData(60315, Convert.ToString(lCur));
		 oNmRates.OMaddData(60413,
				    OMMisc.OMfmtDbl(dRate, 2));

		 //--------------------------------------
		 //  save prev meters and timestamp
		 //--------------------------------------
		 OMMisc.OMlogNet(oNmStats);
		 OMMisc.OMlogNet(oNmRates);
		 // A new meter object built from the live meters becomes the baseline for the next call's
		 // deltas.
		 PRO_oPrevMeters  = new OmneChannelMeters(oChannel.PRO_oMeters);
		 // oNow was read at the start of this call, so time spent building and logging the report
		 // falls into the next interval.
		 PRO_oLastTick = oNow;
	    }
       } 
 }
