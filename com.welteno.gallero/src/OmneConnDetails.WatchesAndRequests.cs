/*
 * Manages watches and one-off requests on the class's stream engines: PRI_oBrdOStreamEngine,
 * PRI_oRMSOStreamEngine, PRI_oIntOStreamEngine, PRI_oHisOStreamEngine, PRI_oIndOStreamEngine,
 * PRI_oRepOStreamEngine and PRI_oEvtOStreamEngine. Subscription methods register a watch and hand
 * it back through an out parameter. Send methods build an OMNM whose field 0 holds the request
 * name, add parameter key/value pairs, and pass it to an engine only while getConnectionStatus()
 * is 1. Ping keeps one cached probe request per connection type in static fields and shares the
 * static PUB_iMark timing mark. Every int-returning method gives 1 on success and 0 otherwise, and
 * logs any OMException it catches instead of throwing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.welteno.gallero;

namespace com.welteno.gallero
{
    public partial class OmneConnDetails : Phoenix, WatchCb, RqCb, IUpdateSettings
    {
        /// <summary>
        /// Registers a broadcast watch with a single selector field, iExtraField, whose value slot
        /// is left null. The request info comes from addRqInfo on the aiFields and sRequest pair,
        /// and the watch is built from it with watch-info value 3. No connection check is made
        /// here. Polling is switched on only when the build is not aggregated, the caller did not
        /// pass bDoNotPoll, and the global Polled option is set.
        /// </summary>
        public int SubscribeToBrd(int[] aiFields, string[] asValues, int iExtraField
            , WatchCb oWatcherObj, string sRequest, Object oContext, out WatchInfo oWatch, bool bDoNotPoll = false)
        {
            // Set first so that a failure before addWatch leaves the caller holding null. If
            // setPolled throws after the watch is created, oWatch stays set even though 0 is
            // returned.
            oWatch = null;
            try
            {
                RqInfo oRqInfo = PRI_oBrdOStreamEngine.addRqInfo(aiFields, sRequest);
                // The selector name array has length 1 and the value array is a fresh string[1],
                // so the one selector value is null.
                oRqInfo.setSelectors(new int[] { iExtraField }, new string[1]);
                oWatch = PRI_oBrdOStreamEngine.addWatch(oRqInfo, asValues, 3, oWatcherObj, oContext, false, true);

                //Only Phoenix polls
                if (!ConfiguationSettings.IS_AGGREGATED && !bDoNotPoll && AppMain.PUB_oGlobalOptions.Polled)
                    PRI_oBrdOStreamEngine.setPolled(oWatch);
                // Reaching this line means addWatch and the optional setPolled call both finished
                // without an OMException.
                return 1;
            }
            catch (OMException e)
            {
                // The exception is logged with addToLog, not the silent variant used by the
                // unsubscribe and remove methods, and the method returns 0.
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Builds a broadcast watch that can be widened by extra selector pairs and can also be
        /// muxed. The order of steps matters: the watch is created, then expanded, then activated,
        /// and only after that given its mux fields. Muxing depends on the same condition that the
        /// simpler overloads use to decide on polling, and it also needs aiMuxerFields to be
        /// non-null.
        /// </summary>
        public int SubscribeToBrd(int[] aiFields, string[] asValues, int iExtraField, int[] aiExtraSelectorFields, string[] asExtraSelectorValues
            , int[] aiMuxerFields, WatchCb oWatcherObj, string sRequest, Object oContext, out WatchInfo oWatch)
        {
            oWatch = null;
            try
            {
                // Holds the polling condition. It is passed to addWatch and also gates the mux
                // setup after activation.
                Boolean bMux = false;
                RqInfo oRqInfo = PRI_oBrdOStreamEngine.addRqInfo(aiFields, sRequest);

                //Only Phoenix polls
                if (!ConfiguationSettings.IS_AGGREGATED && AppMain.PUB_oGlobalOptions.Polled)
                    bMux = true;

                oRqInfo.setSelectors(new int[] { iExtraField }, new string[1]);
                // This longer addWatch overload takes bMux as one of its arguments. The watch is
                // not activated here; activateWatch runs later, after every expandWatch call.
                oWatch = PRI_oBrdOStreamEngine.addWatch(oRqInfo, asValues, 3, oWatcherObj, oContext, false, 0, false, 0, true, bMux, false);

                // When aiFields is null the whole expansion step is skipped, even if extra
                // selector pairs were supplied. When it is not null, asValues,
                // aiExtraSelectorFields and asExtraSelectorValues must be non-null.
                // asExtraSelectorValues must also be at least as long as aiExtraSelectorFields.
                if (aiFields != null)
                {
                    // The expanded arrays are one slot longer than the base arrays. That last slot
                    // is rewritten on every pass of the loop below.
                    int[] aiFieldsExpanded = new int[aiFields.Length + 1];
                    aiFields.CopyTo(aiFieldsExpanded, 0);

                    string[] asValuesExpanded = new string[asValues.Length + 1];
                    asValues.CopyTo(asValuesExpanded, 0);

                    // Example: aiFields {A,B}, asValues {a,b}, extra fields {X,Y} and values {x,y}
                    // lead to expandWatch being called with {A,B,X}/{a,b,x} and then
                    // {A,B,Y}/{a,b,y}. The same two array objects are passed on each call.
                    for (int i = 0; i < aiExtraSelectorFields.Length; i++)
                    {
                        aiFieldsExpanded[aiFieldsExpanded.Length - 1] = aiExtraSelectorFields[i];
                        asValuesExpanded[asValuesExpanded.Length - 1] = asExtraSelectorValues[i];

                        PRI_oBrdOStreamEngine.expandWatch(oWatch, aiFieldsExpanded, asValuesExpanded);
                    }
                }

                // Activation happens after all expansions. With an empty aiExtraSelectorFields,
                // the watch is activated with only its base fields.
                PRI_oBrdOStreamEngine.activateWatch(oWatch);

                // Mux fields are attached after activation. The base aiFields are added as mux
                // fields alongside aiMuxerFields.
                if (bMux && aiMuxerFields != null)
                {
                    oWatch.setMux(aiMuxerFields);
                    oWatch.addMuxFlds(aiFields);
                }

                return 1;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Variant of the broadcast subscription in which the caller supplies the full selector
        /// name and value arrays. It also accepts optional interest fields. Polling follows the
        /// same three-part condition as the first overload.
        /// </summary>
        public int SubscribeToBrd(int[] aiFields, string[] asValues, int[] iExtraFields, string[] sExtraFields, WatchCb oWatcherObj
            , string sRequest, Object oContext, out WatchInfo oWatch, int[] iInterestingFields = null
            , string[] sInterestingFields = null, bool bDoNotPoll = false)
        {
            oWatch = null;
            try
            {
                RqInfo oRqInfo = PRI_oBrdOStreamEngine.addRqInfo(aiFields, sRequest);
                oRqInfo.setSelectors(iExtraFields, sExtraFields);
                // Interest fields are set only when iInterestingFields is non-null.
                // sInterestingFields is passed exactly as given, even if it is null.
                if (iInterestingFields != null)
                    oRqInfo.setInterestFields(iInterestingFields, sInterestingFields);

                // The watch is created from oRqInfo after its selectors and interest fields are
                // set, so it is built with them in place.
                oWatch = PRI_oBrdOStreamEngine.addWatch(oRqInfo, asValues, 3, oWatcherObj, oContext, false, true);


                //Only Phoenix polls
                if (!bDoNotPoll && !ConfiguationSettings.IS_AGGREGATED && AppMain.PUB_oGlobalOptions.Polled)
                    PRI_oBrdOStreamEngine.setPolled(oWatch);

                return 1;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Same as the first overload, but it never calls setPolled, whatever the global options
        /// say.
        /// </summary>
        public int SubscribeToBrdU(int[] aiFields, string[] asValues, int iExtraField, WatchCb oWatcherObj, string sRequest, Object oContext, out WatchInfo oWatch)
        {
            oWatch = null;
            try
            {
                RqInfo oRqInfo = PRI_oBrdOStreamEngine.addRqInfo(aiFields, sRequest);
                oRqInfo.setSelectors(new int[] { iExtraField }, new string[1]);
                oWatch = PRI_oBrdOStreamEngine.addWatch(oRqInfo, asValues, 3, oWatcherObj, oContext, false, true);
                return 1;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Broadcast subscription with no selectors. Its watch-info value defaults to 1 instead of
        /// the 3 used by the other overloads, and the caller may override it.
        /// </summary>
        public int SubscribeToBrd(int[] aiFields, string[] asValues, WatchCb oWatcherObj, string sRequest, Object oContext, out WatchInfo oWatch, int iWatchInfo = 1)
        {
            oWatch = null;
            try
            {
                RqInfo oRqInfo = PRI_oBrdOStreamEngine.addRqInfo(aiFields, sRequest);
                oWatch = PRI_oBrdOStreamEngine.addWatch(oRqInfo, asValues, iWatchInfo, oWatcherObj, oContext, false, true);
                return 1;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Sends at most one load-reference-data request per market record, through the INT channel
        /// with CommonRRStub.PRI_oRqcb as the callback.
        /// </summary>
        public void RqLoadRefData(String sToken)
        {
            try
            {
                MarketRecord oRecord;

                // Reference data is requested at most once per record. The flag is set before the
                // request is sent and cleared again if the send fails, so a later call can retry. A
                // token not in the store sends nothing.
                if (AppMain.PUB_oMarketStore.Contains(sToken, out oRecord))
                    if (oRecord.LoadedRefData == false)
                        oRecord.LoadedRefData = true;
                    else
                        return;
                else
                    return;

                // Field 0 carries the LOAD_REF_DATA request name. Field 10100 gets the record's
                // value at index 1 and field 10101 gets its value at index 0.
                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, ClientRequests.LOAD_REF_DATA);
                oMnm.OMaddData(10100, oRecord.Get(1));
                oMnm.OMaddData(10101, oRecord.Get(0));
                // The request goes through putINTRequest. If the channel is down or the send fails,
                // the request is not sent and LoadedRefData is cleared so a later call can retry.
                if (putINTRequest(oMnm, CommonRRStub.PRI_oRqcb, null) == 0)
                    oRecord.LoadedRefData = false;
            }
            catch (OMException e)
            {
                // An OMException thrown while building the message is caught here and leaves
                // LoadedRefData set to true. putINTRequest catches its own OMException and reports
                // it through its return value instead.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Registers an RMS watch straight from field and value arrays, with no RqInfo step, no
        /// selectors and no polling. No connection check is made before addWatch.
        /// </summary>
        public int SubscribeToRMS(int[] aiFields, string[] asValues, WatchCb oWatcherObj, Object oContext, out WatchInfo oWatch)
        {
            oWatch = null;
            try
            {
                // Every flag and number after oContext is fixed, so all RMS watches from this
                // method are created the same way.
                oWatch = PRI_oRMSOStreamEngine.addWatch(aiFields, asValues, oWatcherObj, oContext, false, 0, true, false, true, false);
                return 1;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Removes an RMS watch. It returns 0 if the engine was never created or is not connected
        /// (status other than 1), and in that case the watch is left in place.
        /// </summary>
        public int UnSubscribeToRMS(WatchInfo oWatch)
        {
            try
            {
                // The engine may be null when this connection was never set up, so it is checked
                // before any call on it.
                if (PRI_oRMSOStreamEngine == null)
                    return 0;

                if (PRI_oRMSOStreamEngine.getConnectionStatus() == 1)
                {
                    // A watch the engine does not hold is skipped, and the method still returns 1.
                    // That makes a repeated unsubscribe of the same watch harmless.
                    if (PRI_oRMSOStreamEngine.containsWatch(oWatch))
                        PRI_oRMSOStreamEngine.removeWatch(oWatch);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                // Unsubscribe errors are logged with addToLogSilent, where the subscribe methods
                // use addToLog.
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same pattern as UnSubscribeToRMS, applied to PRI_oBrdOStreamEngine: a null or
        /// disconnected engine returns 0, and a watch the engine does not hold still returns 1.
        /// </summary>
        public int UnSubscribeToBrd(WatchInfo oWatch)
        {
            try
            {
                if (PRI_oBrdOStreamEngine == null)
                    return 0;

                if (PRI_oBrdOStreamEngine.getConnectionStatus() == 1)
                {
                    if (PRI_oBrdOStreamEngine.containsWatch(oWatch))
                        PRI_oBrdOStreamEngine.removeWatch(oWatch);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same unsubscribe pattern on PRI_oHisOStreamEngine.
        /// </summary>
        public int UnSubscribeToHis(WatchInfo oWatch)
        {
            try
            {
                if (PRI_oHisOStreamEngine == null)
                    return 0;

                if (PRI_oHisOStreamEngine.getConnectionStatus() == 1)
                {
                    if (PRI_oHisOStreamEngine.containsWatch(oWatch))
                        PRI_oHisOStreamEngine.removeWatch(oWatch);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same unsubscribe pattern on PRI_oIntOStreamEngine.
        /// </summary>
        public int UnSubscribeToInt(WatchInfo oWatch)
        {
            try
            {
                if (PRI_oIntOStreamEngine == null)
                    return 0;

                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    if (PRI_oIntOStreamEngine.containsWatch(oWatch))
                        PRI_oIntOStreamEngine.removeWatch(oWatch);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same unsubscribe pattern on PRI_oIndOStreamEngine.
        /// </summary>
        public int UnSubscribeToInd(WatchInfo oWatch)
        {
            try
            {
                if (PRI_oIndOStreamEngine == null)
                    return 0;

                if (PRI_oIndOStreamEngine.getConnectionStatus() == 1)
                {
                    if (PRI_oIndOStreamEngine.containsWatch(oWatch))
                        PRI_oIndOStreamEngine.removeWatch(oWatch);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Sends or resends a probe request on the Order, RMS or Price connection and records the
        /// send time in PUB_iMark. One probe per connection is cached in PRI_oOrderRequest,
        /// PRI_oRMSRequest and PRI_oPriceRequest. A cached probe is reused while the engine still
        /// holds it; otherwise a new probe is sent and cached. Any exception, including one from a
        /// null engine, ends in the bare catch and returns 0.
        /// </summary>
        public static int Ping(RqCb oRqCb, ConnectionType oConnection)
        {
            try
            {
                OmneStreamEngine oOse = null;
                OMRequest oRq = null;

                // Each case pairs an engine with its cached probe field. Order uses the INT
                // engine, RMS the RMS engine, and Price the broadcast engine.
                switch (oConnection)
                {
                    case ConnectionType.Order:
                        oOse = PRI_oIntOStreamEngine;
                        oRq = PRI_oOrderRequest;
                        // A probe is rebuilt when none has been cached yet or when the engine no
                        // longer contains it. The ref argument lets SendRqAndMeasure store the new
                        // request in the static field.
                        if (oRq == null || !oOse.containsRq(oRq))
                            return SendRqAndMeasure(oOse, oRqCb, ref PRI_oOrderRequest);
                        break;
                    case ConnectionType.RMS:
                        oOse = PRI_oRMSOStreamEngine;
                        oRq = PRI_oRMSRequest;
                        if (oRq == null || !oOse.containsRq(oRq))
                            return SendRqAndMeasure(oOse, oRqCb, ref PRI_oRMSRequest);
                        break;
                    case ConnectionType.Price:
                        oOse = PRI_oBrdOStreamEngine;
                        oRq = PRI_oPriceRequest;
                        if (oRq == null || !oOse.containsRq(oRq))
                            return SendRqAndMeasure(oOse, oRqCb, ref PRI_oPriceRequest);
                        break;
                    // Connection types other than these three are not probed, and the method
                    // returns 0.
                    default:
                        return 0;
                }

                // This point is reached only when a cached probe is still held by the engine. If
                // the engine is not connected, nothing is sent and 0 is returned.
                if (oOse.getConnectionStatus() == 1)
                {
                    // The mark is taken right before resendRq so that it matches this send.
                    // PUB_iMark is a single static value, so a ping on one connection overwrites
                    // the mark left by another.
                    PUB_iMark = StopWatch.MarkStart();
                    oOse.resendRq(oRq);
                    return 1;
                }
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds a probe message whose only data is field 0 set to "are_you_there", sends it, and
        /// writes the returned request into the caller's static cache field. When the engine is not
        /// connected, oRq is left unchanged, so a stale or null cache stays as it was and 0 is
        /// returned.
        /// </summary>
        private static int SendRqAndMeasure(OmneStreamEngine oOse, RqCb oRqCb, ref OMRequest oRq)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, "are_you_there");
                if (oOse.getConnectionStatus() == 1)
                {
                    // The timing mark is taken before addRqDontStore, just as it is on the resend
                    // path.
                    PUB_iMark = StopWatch.MarkStart();
                    oRq = oOse.addRqDontStore(oMnm, oRqCb, null);
                    // Outgoing messages are written to the request/response log only while
                    // LogRR.PUB_bIsOn is set. Every send method in this file checks the same flag.
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Sends a caller-built message on the engine chosen by oConnection, using the same Order,
        /// RMS and Price mapping as Ping. The sent request is returned through oRequest. It stays
        /// null when the type is not recognised, the engine is not connected, or an OMException
        /// occurs.
        /// </summary>
        public int putGeneralRequest(OMNM oMnm, RqCb oRqCb, Object oContext
            , ConnectionType oConnection, out OMRequest oRequest)
        {
            oRequest = null;
            try
            {
                OmneStreamEngine oOse = null;
                switch (oConnection)
                {
                    case ConnectionType.Order:
                        oOse = PRI_oIntOStreamEngine;
                        break;
                    case ConnectionType.RMS:
                        oOse = PRI_oRMSOStreamEngine;
                        break;
                    case ConnectionType.Price:
                        oOse = PRI_oBrdOStreamEngine;
                        break;
                    default:
                        return 0;
                }

                // Only OMException is caught here. Any other exception, such as one from a null
                // engine, goes back to the caller.
                if (oOse.getConnectionStatus() == 1)
                {
                    oRequest = oOse.addRqDontStore(oMnm, oRqCb, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Sends a caller-built message on the INT engine with addRqDontStore and does not return
        /// the request. It differs from putINTRequestAndStore only in using addRqDontStore instead
        /// of addRq.
        /// </summary>
        public int putINTRequest(OMNM oMnm, RqCb oWatcherObj, Object oContext)
        {
            try
            {
                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcherObj, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Same as putINTRequest(OMNM, ...), except the message is passed to the engine's addRq.
        /// </summary>
        public int putINTRequestAndStore(OMNM oMnm, RqCb oWatcherObj, Object oContext)
        {
            try
            {
                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oIntOStreamEngine.addRq(oMnm, oWatcherObj, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Builds a HIS request from oReqInfo: field 0 holds the request name, then each
        /// parameter's PUB_iMnmIdKey and PUB_sValue are added in list order. The message is sent
        /// only while the HIS engine is connected.
        /// </summary>
        public int putHISRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext, out OMRequest oRequest)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                // Every element of PUB_oRequestParams must be an OmneRequestParams. The cast is
                // not guarded, and only OMException is caught.
                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];
                    oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                }

                if (PRI_oHisOStreamEngine.getConnectionStatus() == 1)
                {
                    oRequest = PRI_oHisOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                // oRequest is assigned on each exit path, which the out parameter requires. The
                // caller gets null whenever 0 is returned.
                oRequest = null;
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                oRequest = null;
                return 0;
            }
        }

        /// <summary>
        /// Sends the removal to the broadcast engine when IsDifferentUser() is true, and to the INT
        /// engine otherwise. It returns whatever the chosen remove method returns.
        /// </summary>
        public int removeBrdIntRequest(OMRequest oReqest)
        {
            try
            {
                if (IsDifferentUser())
                    return removeBrdRequest(oReqest);
                else
                    return removeINTRequest(oReqest);
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Removes a request from the broadcast engine. It returns 0 only when the engine is not
        /// connected. A null request, or one the engine does not hold, still returns 1 with nothing
        /// removed.
        /// </summary>
        public int removeBrdRequest(OMRequest oReqest)
        {
            try
            {
                if (PRI_oBrdOStreamEngine.getConnectionStatus() == 1)
                {
                    if (oReqest != null)
                    {
                        if (PRI_oBrdOStreamEngine.containsRq(oReqest))
                            PRI_oBrdOStreamEngine.removeRq(oReqest);
                        oReqest = null;
                    }
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same remove pattern on the HIS engine.
        /// </summary>
        public int removeHisRequest(OMRequest oReqest)
        {
            try
            {
                if (PRI_oHisOStreamEngine.getConnectionStatus() == 1)
                {
                    if (oReqest != null)
                    {
                        if (PRI_oHisOStreamEngine.containsRq(oReqest))
                            PRI_oHisOStreamEngine.removeRq(oReqest);

                        oReqest = null;
                    }
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same remove pattern on the INT engine.
        /// </summary>
        public int removeINTRequest(OMRequest oReqest)
        {
            try
            {
                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    if (oReqest != null)
                    {
                        if (PRI_oIntOStreamEngine.containsRq(oReqest))
                            PRI_oIntOStreamEngine.removeRq(oReqest);
                        oReqest = null;
                    }
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same remove pattern on the IND engine.
        /// </summary>
        public int removeINDRequest(OMRequest oReqest)
        {
            try
            {
                if (PRI_oIndOStreamEngine.getConnectionStatus() == 1)
                {
                    if (oReqest != null)
                    {
                        if (PRI_oIndOStreamEngine.containsRq(oReqest))
                            PRI_oIndOStreamEngine.removeRq(oReqest);
                        oReqest = null;
                    }
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same remove pattern on the REP engine.
        /// </summary>
        public int removeREPRequest(OMRequest oReqest)
        {
            try
            {
                if (PRI_oRepOStreamEngine.getConnectionStatus() == 1)
                {
                    if (oReqest != null)
                    {
                        if (PRI_oRepOStreamEngine.containsRq(oReqest))
                            PRI_oRepOStreamEngine.removeRq(oReqest);
                        oReqest = null;
                    }
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same remove pattern on the EVT engine, with an extra early return of 0 when that engine
        /// was never created.
        /// </summary>
        public int removeEVTRequest(OMRequest oReqest)
        {
            try
            {
                if (PRI_oEvtOStreamEngine == null)
                    return 0;

                if (PRI_oEvtOStreamEngine.getConnectionStatus() == 1)
                {
                    if (oReqest != null)
                    {
                        if (PRI_oEvtOStreamEngine.containsRq(oReqest))
                            PRI_oEvtOStreamEngine.removeRq(oReqest);
                        oReqest = null;
                    }
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Same remove pattern on the RMS engine.
        /// </summary>
        public int removeRMSRequest(OMRequest oReqest)
        {
            try
            {
                if (PRI_oRMSOStreamEngine.getConnectionStatus() == 1)
                {
                    if (oReqest != null)
                    {
                        if (PRI_oRMSOStreamEngine.containsRq(oReqest))
                            PRI_oRMSOStreamEngine.removeRq(oReqest);
                        oReqest = null;
                    }
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        /// <summary>
        /// Builds a message from oReqInfo in the same way as putHISRequest and sends it on the INT
        /// engine with addRqDontStore. The request handle is not returned.
        /// </summary>
        public int putINTRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];
                    oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                }

                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Builds the message the same way as putINTRequest(OmneRequestInfo, ...) but passes it to
        /// the INT engine's addRq.
        /// </summary>
        public int putINTRequestAndStore(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];
                    oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                }

                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oIntOStreamEngine.addRq(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Builds the message from oReqInfo and sends it on the REP engine. A null REP engine
        /// counts the same as a disconnected one and returns 0.
        /// </summary>
        public int putREPRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];
                    oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                }

                if (PRI_oRepOStreamEngine != null && PRI_oRepOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oRepOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Builds the message from oReqInfo and sends it on the IND engine without returning the
        /// request.
        /// </summary>
        public int putINDRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];
                    oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                }

                if (PRI_oIndOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oIndOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Same as the previous IND overload, but it also returns the sent request through
        /// oRequest, or null on any failure.
        /// </summary>
        public int putINDRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext, out OMRequest oRequest)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];
                    oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                }

                if (PRI_oIndOStreamEngine.getConnectionStatus() == 1)
                {
                    oRequest = PRI_oIndOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                oRequest = null;
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                oRequest = null;
                return 0;
            }
        }

        /// <summary>
        /// INT-engine counterpart of the IND overload that returns the sent request through
        /// oRequest. oRequest is null whenever 0 is returned.
        /// </summary>
        public int putINTRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext, out OMRequest oRequest)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];
                    oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                }

                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    oRequest = PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                oRequest = null;
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                oRequest = null;
                return 0;
            }
        }

        /// <summary>
        /// Builds the message from oReqInfo and sends it on the INT engine, with one difference in
        /// how a parameter is added. A parameter with key 54019 and an empty value is added with
        /// OMaddField, which passes only the key. Every other parameter, including a non-empty
        /// 54019, is added as a key/value pair.
        /// </summary>
        public int SecurityRMSRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];

                    // The special case depends on both conditions: the key must be exactly 54019
                    // and MainFrame.IsEmpty must report the value as empty.
                    if (temp.PUB_iMnmIdKey == 54019
                        && MainFrame.IsEmpty(temp.PUB_sValue))
                    {
                        oMnm.OMaddField(temp.PUB_iMnmIdKey);
                    }
                    else
                    {
                        oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                    }
                }

                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Builds the message from oReqInfo and sends it on the broadcast engine, returning the
        /// sent request through oRequest. oRequest is null when the engine is not connected or an
        /// OMException occurs.
        /// </summary>
        public int putBRDRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext, out OMRequest oRequest)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];
                    oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                }

                if (PRI_oBrdOStreamEngine.getConnectionStatus() == 1)
                {
                    oRequest = PRI_oBrdOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                oRequest = null;
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                oRequest = null;
                return 0;
            }
        }

        /// <summary>
        /// Sends to the broadcast engine when IsDifferentUser() is true and to the INT engine
        /// otherwise, using the overloads that return no request handle. It mirrors the routing
        /// used by removeBrdIntRequest.
        /// </summary>
        public int putBRDINTRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext)
        {
            try
            {
                if (IsDifferentUser())
                    return putBRDRequest(oReqInfo, oWatcher, oContext);
                else
                    return putINTRequest(oReqInfo, oWatcher, oContext);
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Broadcast-engine send that builds the message the same way but does not return the
        /// request. putBRDINTRequest routes here when IsDifferentUser() is true.
        /// </summary>
        public int putBRDRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, Object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList oParamList = oReqInfo.PUB_oRequestParams;

                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (Int32 i = 0; i < oParamList.Count; i++)
                {
                    OmneRequestParams temp = (OmneRequestParams)oParamList[i];
                    oMnm.OMaddData(temp.PUB_iMnmIdKey, temp.PUB_sValue);
                }

                // As with the other send methods, a disconnected engine returns 0 and nothing is
                // sent.
                if (PRI_oBrdOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oBrdOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, true);
                    return 1;
                }
                return 0;
            }
            catch (OMException e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }
    }
}
