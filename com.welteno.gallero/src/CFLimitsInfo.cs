/*
 * Requests the clearing limits, then takes each reply from the connection and keeps a CF record
 * per key in the shared CFStore held on AppMain. RqGetFCMLimits puts the request with this object
 * as its callback, so every reply comes back through notify. notify sends data replies to
 * HandleData, which merges mapped message fields into the stored record. A result code of 0 or -1
 * ends the exchange: the request is removed, the store's supported flag is set, and
 * CompleteCFLimits is queued on the main frame's thread. Only the -1 path also subscribes for
 * later changes.
 */
using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Holds the FCM Limits Information
    /// </summary>
    [Serializable]
    public class CFLimitsInfo : RqCb
    {
        /// <summary>
        /// Request for FCM Limits
        /// </summary>
        /// <returns>Returns 1 if the request was successfully made. Returns 0 otherwise</returns>
        public int RqGetFCMLimits()
        {
            try
            {
                OmneRequestInfo oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = "show_clearing_limits";

                // Passing this as the callback is what routes every reply for the request to
                // notify.
                AppMain.PUB_oZenberixConn.putINTRequest(oInfo, this, null);

                return 1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // A failure only gets logged, so callers must check for 0 rather than expect an
                // exception.
                return 0;
            }
        }
        /// <summary>
        /// Handles the notification for the request.
        /// If the return code is 0 (unsupported) the CFStore is updated and the request is removed
        /// else the data is handled
        /// </summary>
        /// <param name="oOMReq">Reference to OMRequest</param>
        /// <param name="oMnm">Reference to OMNM</param>
        /// <param name="oContext">Reference to user context(ignore)</param>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            int retVal;
            string sErrorMsg;

            try
            {
                // The result code picks the branch below; only 0 and -1 end the request, and any
                // other value is treated as a data reply.
                retVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrorMsg);
                if (retVal == 0)
                {
                    AppMain.PUB_oZenberixConn.removeINTRequest(oOMReq);
                    AppMain.PUB_oCFStore.PUB_bSupported = false;
                    // BeginInvoke queues CompleteCFLimits on the main frame's thread without
                    // blocking this callback.
                    AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteCFLimits));
                }
                else if (retVal == -1)
                {
                    AppMain.PUB_oZenberixConn.removeINTRequest(oOMReq);
                    AppMain.PUB_oCFStore.PUB_bSupported = true;
                    // The subscription is made before CompleteCFLimits is queued, so the main
                    // frame is only signalled after it is in place.
                    SubscribeForCFLimits();
                    AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteCFLimits));
                }
                else
                {
                    HandleData(oMnm);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Subscribe for the changes 
        /// </summary>
        public static void SubscribeForCFLimits()
        {
            try
            {
                WatchInfo oInfo;

                // Each subscription fixes its first key to the login's sFCMID and leaves the later
                // keys null. The INT subscriptions go to the INT handler and the RMS ones to the
                // RMS handler.
                AppMain.PUB_oZenberixConn.SubscribeToInt(new int[2] { 54013, 53185 }, new string[2] { AppMain.PUB_oLoginDetails.sFCMID, null }, AppMain.PUB_oIntElseRoutineHandler, null, out oInfo);
                AppMain.PUB_oZenberixConn.SubscribeToInt(new int[2] { 54013, 56971 }, new string[2] { AppMain.PUB_oLoginDetails.sFCMID, null }, AppMain.PUB_oIntElseRoutineHandler, null, out oInfo);
                AppMain.PUB_oZenberixConn.SubscribeToRMS(new int[3] { 54013, 53184, 57007 }, new string[3] { AppMain.PUB_oLoginDetails.sFCMID, null, null }, AppMain.PUB_oRMSElseRoutineHandler, null, out oInfo);
                AppMain.PUB_oZenberixConn.SubscribeToRMS(new int[3] { 54013, 53184, 57008 }, new string[3] { AppMain.PUB_oLoginDetails.sFCMID, null, null }, AppMain.PUB_oRMSElseRoutineHandler, null, out oInfo);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Handles the Data for the FCM Limits request
        /// </summary>
        /// <param name="oMnm">Reference to OMNM</param>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                CFRecord oInfo;
                string sFCMID, sValue;
                int i, iCount;
                // In each row, column 1 is the message field to read and column 0 is the record
                // field it is stored under.
                int[,] iFieldMapRR = CFStore.PUB_iFieldMapRR;

                // A reply without field 53184 has no key, so it is dropped without touching the
                // store.
                if (oMnm.OMgetFieldCount(53184) > 0)
                {
                    sFCMID = oMnm.OMgetDataString(53184, 0);
                    // An existing record is reused, so fields missing from this reply keep their
                    // earlier values.
                    if (!AppMain.PUB_oCFStore.Contains(sFCMID, out oInfo))
                    {
                        oInfo = new CFRecord();
                    }
                }
                else
                    return;

                iCount = iFieldMapRR.GetLength(0);
                for (i = 0; i < iCount; i++)
                {
                    if (oMnm.OMgetFieldCount(iFieldMapRR[i, 1]) > 0)
                    {
                        sValue = oMnm.OMgetDataString(iFieldMapRR[i, 1], 0);
                        // Empty strings are skipped, so a blank field never clears a value already
                        // stored.
                        if (sValue.Length != 0)
                        {
                            oInfo.Set(iFieldMapRR[i, 0], sValue);
                        }
                    }
                }
                // The record goes back under the same key, whether it was found in the store or
                // newly made.
                AppMain.PUB_oCFStore.Add(sFCMID, oInfo);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
