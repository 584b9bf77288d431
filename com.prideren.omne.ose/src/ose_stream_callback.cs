/*
 * Channel callback for the stream protocol. OMhandleResponse routes replies by the key in the last
 * instance of field 32760: first to a pending watch request, then to another pending request, and
 * otherwise to an abort if the message carries a resume request. An "mnm" block carries nested
 * messages, which are unpacked and handled one at a time after addRspFlds gives each the outer
 * header fields. OMhandleElse delivers unsolicited messages to subscribe-all watches and then to
 * matching watches, passing the engine's sequence number. Both handlers do nothing once the engine
 * has stopped or been cleaned.
 */
namespace com.prideren.omne.ose;
////////////////////////////////////////
using OMException = com.prideren.omne.om.OMException;
using OMField = com.prideren.omne.om.OMField;
using OMNM = com.prideren.omne.om.OMNM;
using OMRequest = com.prideren.omne.om.OMRequest;
using OmneChannelRqRpCB = com.prideren.omne.omnechannel.OmneChannelRqRpCB;

using System;
using System.Collections;



/// <summary> The response callback for the OMStream protocol.
/// 
/// </summary>
public class ose_stream_callback:OmneChannelRqRpCB
{

    
    ////////////////////////////////////////
    public ose_stream_callback()
    {
    }
    
    ////////////////////////////////////////
    public override void  OMhandleResponse(System.String sDeviceName, System.String sResponse, OMNM oReadNM, System.Object oContext)
    {
        OmneStreamEngine oVE = (OmneStreamEngine) oContext;
        OMRequest oWatchRq, oOtherRq;

        oWatchRq = null;
        oOtherRq = null;

        // WATCHES - we handle both data and internal watches in this same function. Internal watches will
        // have the internal suspension key field in the message.

        String sKey; 
        int iFields;
        // A message without field 32760 cannot be matched to any request and is dropped here,
        // before the stopped check.
        if ((iFields = oReadNM.OMgetFieldCount(32760)) > 0)
        {
            sKey = oReadNM.OMgetDataString(32760, iFields - 1);

            // check if engine has stopped or cleaned
            if ((bool) oVE.stopped() || oVE.cleaned())
            {
                return ;
            }

            // A key found among the watch requests is never also looked up among the other
            // requests, so watch handling takes priority.
            oWatchRq = (OMRequest) oVE.PRO_oWatchRqs[sKey];

            if (oWatchRq == null)
            {
                oOtherRq = (OMRequest) oVE.PRO_oOtherRqs[sKey];
            }
        }
        else
        {
            return ;
        }

        // WATCHES 

        String sBlockType;
        bool bDone = false;
        OMNM oBlockNM = null;
        bool bIsBlock = false;

        // A message with no block type field is handled as a single message, and "intrinsic" is
        // treated the same way; any type other than "mnm" or "intrinsic" is traced and dropped.
        if ((sBlockType = oReadNM.OMgetDataString(com.prideren.omne.om.OMFieldIds.MNM_BLOCK_TYPE, 0)) != null)
        {
            if (sBlockType.CompareTo("mnm") == 0)
            {
                OMField oField;

                if ((iFields = oReadNM.OMgetFieldCount(com.prideren.omne.om.OMFieldIds.MNM_BLOCK)) > 0)
                {
                    oField = oReadNM.OMgetData(com.prideren.omne.om.OMFieldIds.MNM_BLOCK, 0);

                    if ((oField.OMgetCurLen()) > 0)
                    {
                        // The block field's bytes are parsed as a nested message, whose entries
                        // are walked below with OMfirst and OMnext.
                        oBlockNM = new OMNM(oField.OMgetData());
                        bIsBlock = true;
                    }
                    else
                    {
                        oVE.trace(20, "empty mnm block");
                        return ;
                    }
                }
                else
                {
                    oVE.trace(20, "no mnm block");
                    return ;
                }
            }
            else if (sBlockType.CompareTo("intrinsic") != 0)
            {
                oVE.trace(20, "unknown block type " + sBlockType);
                return ;
            }
        }

        // Handle responses - deal with blocks differently from non blocks.

        if (oWatchRq != null)
        {
            // The nested entries are consumed only if the outer message was accepted. When the
            // request is done, the outer message, not the nested entries, is passed to
            // notifyImage.
            if (oWatchRq.OMconsume(oReadNM))
            {
                if (bIsBlock)
                {
                    bDone = oBlockNM.OMfirst();

                    while (bDone)
                    {
                        addRspFlds(oReadNM, oBlockNM);

                        oWatchRq.OMconsume(oBlockNM);

                        bDone = oBlockNM.OMnext();
                    }
                }

                if ((bool) oWatchRq.OMisDone())
                {
                    WatchInfo oWatch = (WatchInfo)oWatchRq.OMgetContext();

                    oWatch.notifyImage(oReadNM);

                    // notifyImage may delete the watch, in which case its timer and flash state
                    // are left alone.
                    if ((bool) oWatch.PRO_bDeleted)
                    {
                        return ;
                    }

                    // For a watch with a timeout, the request timer is removed from the callout
                    // once the image is complete. Error 11 from OMdelete ends handling without a
                    // flash, while error 7 lets handling go on to the flash check.
                    if ((bool) oWatch.PRO_bTimeOut)
                    {
                        try
                        {
                            oVE.PRO_oCallOut.OMdelete(oWatch.PRO_oRequest);
                        }
                        catch (OMException oExc)
                        {
                            int iErrCode;

                            iErrCode = oExc.OMgetLastError();
                            if (iErrCode == 11)
                            {
                                return ;
                            }
                            else if (iErrCode != 7)
                            {
                                // If it's not a NOT_FOUND exc, rethrow

                                throw oExc;
                            }
                        }
                    }

                    if ((bool) oWatch.PRO_bNotifyFlash)
                    {
                        handleFlash(oVE, oReadNM, oWatch);
                    }
                }
            }
            return ;
        }

        // OTHER RQS

        if (oOtherRq != null)
        {
            // A reply to a suspended request first has its suspension cleared through the engine
            // before the reply is processed.
            if (oOtherRq.OMisSuspended())
            {
                oVE.unsuspendRq(oOtherRq);
            }

            if (bIsBlock)
            {
                bDone = oBlockNM.OMfirst();

                while (bDone)
                {
                    addRspFlds(oReadNM, oBlockNM);

                    // Each nested entry goes through procRq separately, so a callback may fire
                    // once per entry.
                    procRq(oVE, oOtherRq, oBlockNM);

                    bDone = oBlockNM.OMnext();
                }
            }
            else
            {
                procRq(oVE, oOtherRq, oReadNM);
            }
            return ;
        }

        // ORPHANED SUSPENSIONS

        if (bIsBlock)
        {
            bDone = oBlockNM.OMfirst();

            while (bDone)
            {
                addRspFlds(oReadNM, oBlockNM);

                if ((bool) hasResumeRq(oVE, oBlockNM))
                {
                    sendAbort(oVE, oBlockNM);
                }

                bDone = oBlockNM.OMnext();
            }
        }
            // This is not a block; check if it has a resume rq, delegate to handler if it does
        else
        {
            if ((bool) hasResumeRq(oVE, oReadNM))
            {
                sendAbort(oVE, oReadNM);
            }
        }


        // It is tempting to start service restarts and recoveries when the Engine is ready to resume. However, this should not be done because the engine
        // might lose connections while waiting for restarts. This is what the application is for and thus they must unsuspend their rqs when they are ready to 
        // process results
    }

    ////////////////////////////////////////    
    public override void  OMhandleElse(System.String sDeviceName, OMNM oReadNM, System.Object oContext)
    {
        OmneStreamEngine oOse = (OmneStreamEngine) oContext;

        // check if engine has stopped or cleaned
        if ((bool) oOse.stopped() || oOse.cleaned())
        {
            return ;
        }

        // The sequence number rises once for every unsolicited message, even when nothing matches.
        // Filter watches record it as PRO_lLastProcSeqNum, and notifyWatch passes it to
        // notifyAsync.
        oOse.PRO_lSeqNum++;
        if (oOse.PRO_oFilters.Count > 0)
        {
            IList oFilterLists;
            // The subscription tables are locked only while matching; the watch callbacks below
            // run without these locks.
            lock (oOse.PRO_oFilterSubs)
            {
                oFilterLists = oOse.PRO_oFilterSubs.OMmatch(oReadNM);
            }
            for (int i = 0, iNoUsed1 = oFilterLists.Count; i < iNoUsed1; i++)
            {
                IList oFilterList = (IList) oFilterLists[i];
                for (int j = 0, iNoUsed2 = oFilterList.Count; j < iNoUsed2; j++)
                {
                    IList oWatchList = ((FilterInfo) oFilterList[j]).PRO_oWatchList;
                    for (int k = 0, iNoUsed3 = oWatchList.Count; k < iNoUsed3; k++)
                    {
                        ((WatchInfo) oWatchList[k]).PRO_lLastProcSeqNum = oOse.PRO_lSeqNum;
                    }
                }
            }
        }

        // First process subscribe all watches
        IList oSubAllList;
        lock (oOse.PRO_oSubAll)
        {
            // Subscribe-all watches are copied under the lock and are always notified before
            // matched watches, so a watch in both sets receives the message twice.
            oSubAllList = new System.Collections.ArrayList(oOse.PRO_oSubAll);
        }

        for (int i = 0; i < oSubAllList.Count; i++)
        {
            notifyWatch(oOse, (WatchInfo) oSubAllList[i], oReadNM);
        }

        // Get all matching watches
        IList oWatchLists;
        lock (oOse.PRO_oSubs)
        {
            oWatchLists = oOse.PRO_oSubs.OMmatch(oReadNM);
        }

        for (int i = 0; i < oWatchLists.Count; i++)
        {
            IList oWatchList = (IList) oWatchLists[i];

            // Make a copy of the watch list since it may change.
            WatchInfo[] oWatches = new WatchInfo[oWatchList.Count];
            oWatchList.CopyTo(oWatches, 0);

            for (int j = 0; j < oWatches.Length; j++)
            {
                notifyWatch(oOse, oWatches[j], oReadNM);
            }
        }
    }
    
    ////////////////////////////////////////
    protected void  notifyWatch(OmneStreamEngine oVE, WatchInfo oWatch, OMNM oReadNM)
    {

        // The watch is notified before any flash handling, and a watch deleted by its own
        // notification is not flashed.
        oWatch.notifyAsync(oReadNM, oVE.PRO_lSeqNum);

        if ((bool) oWatch.PRO_bDeleted)
        {
            return ;
        }

        if ((bool) oWatch.PRO_bNotifyFlash)
        {
            handleFlash(oVE, oReadNM, oWatch);
        }
    }

    /// <throws>  OMException </throws>
    ////////////////////////////////////////
    protected virtual void  handleFlash(OmneStreamEngine oVE, OMNM oReadNM, WatchInfo oWatch)
    {

        // Only a message that arrives while the flash is off starts a flash. It calls
        // notifyFlashOn and then, unless that deleted the watch, schedules the flasher for
        // PRO_lFlashInterval and records this message's time. Further messages while the flash is
        // on do nothing here.
        if (!oWatch.PRO_bFlashState)
        {
            oWatch.notifyFlashOn(oReadNM);

            if (!oWatch.PRO_bDeleted)
            {
                oVE.PRO_oCallOut.OMinsert(oWatch.PRO_oFlasher, oWatch, false, oWatch.PRO_lFlashInterval);
                // Ticks are converted to milliseconds (10000 ticks each). FlashHandler.update
                // compares the current time, computed the same way, against this value and turns
                // the flash off once more than PRO_lFlashInterval minus 10 ms has passed.
                oWatch.PRO_lLastMsg = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000L;
            }
        }
    }

    ////////////////////////////////////////
    protected virtual void  handleResumption(OmneStreamEngine oOse, OMRequest oRq)
    {

        OMNM oResumeRq = null;

        // Automatic resumption needs both the request's own flag and the engine's PRO_bAutoResume;
        // a resume is then sent only when getConnectionStatus returns 1 and a resume request
        // exists. Otherwise the request is kept in PRO_oResumableRqs under its suspension key for
        // a later resume.
        if (oRq.OMisAutoResuming() && oOse.PRO_bAutoResume)
        {
            if (oOse.getConnectionStatus() == 1)
            {
                if ((bool) oOse.shouldTrace(20))
                {
                    oOse.trace(20, "resuming : " + oRq);
                }

                // Request is auto resuming... resume now. The resume request MUST be fetched AFTER the
                // request has had OMconsume called for the result to update the suspension key with
                // values from the result.

                if ((oResumeRq = oRq.OMgetResumeRq()) != null)
                {
                    oOse.sendMsg(oResumeRq);
                }
            }
        }
        else
        {
            if (oOse.shouldTrace(20))
            {
                oOse.trace(20, "will resume later : " + oRq);
            }

            oOse.PRO_oResumableRqs[oRq.OMgetSuspKey()] = oRq;
        }
    }

    ////////////////////////////////////////
    protected void  addRspFlds(OMNM oFromNm, OMNM oToNm)
    {

        // Copies five header fields, including the 32760 key, from the outer reply into the nested
        // entry, so that entry carries them when it is consumed or checked for a resume request.
        oFromNm.OMcopyField(oToNm, 32767);
        oFromNm.OMcopyField(oToNm, 32765);
        oFromNm.OMcopyField(oToNm, 32761);
        oFromNm.OMcopyField(oToNm, 32760);
        oFromNm.OMcopyField(oToNm, 32747);
    }

    ////////////////////////////////////////
    protected virtual void  procRq(OmneStreamEngine oSe, OMRequest oRq, OMNM oNm)
    {

        if (oRq.OMconsume(oNm))
        {
            // A suspended request that does not pass auto-resumption through goes to
            // handleResumption, and its callback is not called for this message.
            if ((bool) oRq.OMisSuspended() && !(bool) oRq.OMpassThruAutoRes())
            {
                handleResumption(oSe, oRq);

                return ;
            }
            else
            {
                // Requests that store reply messages get their callback only when done; other
                // requests get one callback per consumed message.
                if ((bool) oRq.OMisDone() || !(bool) oRq.OMstoringRpMsgs())
                {
                    RqCb oCb = (RqCb) oRq.OMgetCbObj();
                    // Errors in callbacks are not propagated to where the call is initiated.
                    try
                    {
                        oCb.notify(oRq, oNm, oRq.OMgetContext());
                    }
                    catch (System.Exception oExc)
                    {
                    }

                    // After a callback, a request with a positive timeout has its timer removed
                    // from the callout; error 7 from OMdelete is ignored and any other error
                    // propagates.
                    if (oRq.OMgetTimeOut() > 0)
                    {
                        try
                        {
                            oSe.PRO_oCallOut.OMdelete(oRq);
                        }
                        catch (OMException oExc)
                        {
                            if (oExc.OMgetLastError() != 7)
                            {
                                throw oExc;
                            }
                        }
                    }
                }
            }
        }
    }

    ////////////////////////////////////////
    protected virtual bool  hasResumeRq(OmneStreamEngine oOse, OMNM oNm)
    {

        if (OMRequest.OMhasResumeRq(oNm) == true)
        {
            oOse.trace(20, "has orphaned resume rq : " + oNm);

            return true;
        }
        return false;
    }

    ////////////////////////////////////////
    protected virtual void  sendAbort(OmneStreamEngine oOse, OMNM oNm)
    {

        // Aborts are sent only when getConnectionStatus returns 1; otherwise the orphaned resume
        // request gets no answer.
        if (oOse.getConnectionStatus() == 1)
        {
            if ((bool) oOse.shouldTrace(20))
            {
                oOse.trace(20, "sending abort for orphaned rq : " + oNm);
            }

            oOse.sendMsg(OMRequest.OMgetAbortRq(oNm));
        }
    }
}
