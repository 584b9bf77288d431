/*
 * Loads request codes from a table file, and manages watches, poll modes and timers on the
 * connection's stream engines. GetRequestsFromTbl fills the ClientRequests codes row by row from
 * gallero_enc_page_tbl.tbl. The Subscribe methods attach watches or counters to the Int, Evt, Rep,
 * His, Ind and Brd engines and report 1 or 0, logging OMException failures. Poll settings are
 * cached in PRI_ fields and compared against AppMain.PUB_oGlobalOptions, so a change reaches the
 * engine only once unless forced. Each timer handle has a running flag and moves from Add to Start
 * to Stop or Remove; the reset methods clear the subscription collections and stop the timers.
 */
using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace com.welteno.gallero {
    public partial class OmneConnDetails : Phoenix, WatchCb, RqCb, IUpdateSettings {

        /// <summary>
        /// Returns 1 after every ClientRequests code has been read from the table, and 0 if the
        /// file is missing, fails to load or any read throws. The two early failures show a message
        /// box; later failures are only logged.
        /// </summary>
        public int GetRequestsFromTbl() {
            try {

                // iOffset walks down the rows one per code, and iOffSet2 stays 0, so every code is
                // read from column 0 of its row.
                int iOffset = 0;
                int iOffSet2 = 0;
                // The path is the startup folder joined with a backslash and the file name. A
                // missing file returns before the table is touched, so ClientRequests keeps
                // whatever codes it held before.
                if (!File.Exists(Application.StartupPath + "\\gallero_enc_page_tbl.tbl")) {
                    AppMain.pMessage("Request file : gallero_enc_page_tbl.tbl does not exist in the target location: " + Application.StartupPath, MessageBoxIcon.Error);
                    return 0;
                }

                try {
                    // The table is cleared before loading so rows from an earlier load cannot
                    // remain. If the load then fails, the table stays empty, but no ClientRequests
                    // field is changed because the assignments below are never reached.
                    PRI_oOMTbl.OMclearTbl();
                    PRI_oOMTbl.OMloadTbl(Application.StartupPath + "\\gallero_enc_page_tbl.tbl");
                }
                catch {
                    AppMain.pMessage("Invalid request file : gallero_enc_page_tbl.tbl in the target location: " + Application.StartupPath, MessageBoxIcon.Error);
                    return 0;
                }

                // The order of these lines fixes which row each code comes from: CLIENT_LOGIN is
                // row 0, CLIENT_LOGOUT row 1, and so on down to CLNT_TICKTABLE_RQ at row 69 (70
                // rows in all). Inserting or removing a line shifts every later code by one row,
                // so this list and the table file must change together.
                ClientRequests.CLIENT_LOGIN = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLIENT_LOGOUT = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SHOW_ORD_HIST = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_PLACE_ORDER = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_MODIFY_ORDER = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_PULL_ALL_ORDER = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_PULL_ORDER = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_POSITIONS_EXIT = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_POS_EXIT_SINGL = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SHOW_ORDERS = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SHOW_POS = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_LS_ACCOUNTS_FCM	= PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_LS_ACCOUNTS_IB = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_LS_ACC_FOR_USR = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_LS_ACCOUNTS_USR	= PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_PWD_RESET = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_LIST_USERS	= PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_IB = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_FCM	= PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_CHANGE_PWD = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SEARCH_BTREE = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_ADMIN_BRDCAST = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_USERINFO = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_ACC_INFO = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SET_ACC_RMS_SETTING = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SET_PDT_RMS_SETTING = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_PDT_RMS_SETTING = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_ACC_RMS_SETTING = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_LOGIN_INFO = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_FCM_INFO = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_IB_INFO = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SHOW_FILLS = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_ORDER_PARAMS = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_ROTH_TRADES = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_MANUAL_CANCEL = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_CASH_ON_HAND = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SET_CASH_ON_HAND = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SET_CHECK_CASH_ON_HAND = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SET_USER_STATUS = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SHOW_OH_DATES = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SHOW_OH_SUMMARY = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SHOW_OH_DETAIL = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_POST_ORDER_TIME = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_IMAGE_RQ = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_GET_ORDER_BOOK = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_MRV_OPTION_SHOW_TREE_KOI = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_MRV_OPTION = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_OH_DATES = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_OH_SUMMARY = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_ANTISUBSCRIBE = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_UNANTISUBSCRIBE = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MAITRE_ADD_ACCOUNT = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MAITRE_MOD_ACCOUNT = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_SET_SETTINGS = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_GET_SETTINGS = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_GET_PRODUCTS = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_STRATEGY = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_STRATEGY_KOI = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MAITRE_ASSIGN_ACCOUNT = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MAITRE_REMOVE_ACCOUNT = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_SYNTHETIC = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_SYNTHETIC_KOI = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SUBMIT_OCO_ORDER = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_SET_BRACKET_TEMPLATE = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_GET_BRACKET_TEMPLATE_KOI = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_DELETE_BRACKET_TEMPLATE = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_SUBMIT_BRACKET_ORDER = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.LOAD_REF_DATA = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.MRV_SEARCH_SYM_BY_DESC = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);
                ClientRequests.CLNT_TICKTABLE_RQ = PRI_oOMTbl.OMgetItem(iOffset++, iOffSet2);

                // 1 is returned only after all 70 assignments complete. If an OMgetItem call
                // throws partway through, the codes before it keep their new values, the later
                // ones keep their old values, and the outer catch returns 0.
                return 1;
            }
            catch (Exception oEx) {
                // Logged silently rather than shown, unlike the missing-file and load failures
                // above, which show a message box.
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
                return 0;
            }
        }

        public void DisableRelogin() {
        }

        /// <summary>
        /// Returns 1 once the watches are removed and the subscription state and timers are reset,
        /// and 0 only if an exception escapes the outer block. With bRemoveWatches false, the
        /// engines are not asked to remove anything, but the collections are still cleared and the
        /// timers are still stopped.
        /// </summary>
        public int ResetOMNEEnvironment(bool bRemoveWatches = true) {
            try {
                LogIfEnabled("Resetting OMNE Environment...");
                if (bRemoveWatches) {
                    // Watches are removed per engine group. Int and RMS are skipped when orders
                    // are denied, and Brd and His when data is denied. Evt, Ind and Rep are always
                    // passed, and RemoveAllWatches ignores null engines.
                    if (!PRI_bDenyOrder) {
                        RemoveAllWatches(PRI_oIntOStreamEngine);
                        RemoveAllWatches(PRI_oRMSOStreamEngine);
                    }
                    if (!PRI_bDenyData) {
                        RemoveAllWatches(PRI_oBrdOStreamEngine);
                        RemoveAllWatches(PRI_oHisOStreamEngine);
                    }
                    RemoveAllWatches(PRI_oEvtOStreamEngine);
                    RemoveAllWatches(PRI_oIndOStreamEngine);
                    RemoveAllWatches(PRI_oRepOStreamEngine);
                }
                // Both subscription collections are emptied. Because SetBRDPoll iterates
                // PUB_oSubs, a later poll-mode change has no watches to switch until new
                // subscriptions are added.
                AppMain.PUB_oSubscriptionsList.Clear();
                AppMain.PUB_oSubs.Clear();
                // The adaptive flag and PRI_iMaxWait are put back to false and -1.
                PRI_bAdaptiveOn = false;
                PRI_iMaxWait = -1;

                // The stops share one try block, so the first stop that throws skips every stop
                // after it. The reset still logs success and returns 1.
                try {
                    LogIfEnabled("Stopping Tty Timer...");
                    Telemetry.Stop();
                    LogIfEnabled("Stopping BRD Timer...");
                    StopTimer();
                    LogIfEnabled("Stopping BRD Timer...");
                    StopTimer();
                    LogIfEnabled("Stopping CHT Timer...");
                    StopChartTimer();
                    LogIfEnabled("Stopping GEN Timer...");
                    StopGenTimer();
                    LogIfEnabled("Stopping Data Rates...");
                    DataRates.Stop();
                    LogIfEnabled("Stopping ELP Timer...");
                    StopElpTimer();
                    RemoveElpTimer();
                } catch { }

                LogIfEnabled("Reset OMNE Environment succeeded.");
                return 1;
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Removes the watches on one engine, but only when getConnectionStatus returns 1 or 3. Any
        /// other status or a null engine does nothing. Every exception is swallowed, so callers
        /// cannot tell whether removal happened.
        /// </summary>
        public static void RemoveAllWatches(OmneStreamEngine oOse) {
            try {
                if (oOse != null) {
                    if (AppMain.PUB_bEnableLogging) Log("Removing watches for: " + oOse.ToString());
                    int iStatus = oOse.getConnectionStatus();
                    if (iStatus == 1 || iStatus == 3)
                        oOse.removeAllWatches();
                    if (AppMain.PUB_bEnableLogging)
                        Log("Removing watches succeeded.");
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Clears the same subscription collections and flags and stops the same timers as
        /// ResetOMNEEnvironment. It leaves the watches on the engines, does not stop Telemetry and
        /// writes no log entries.
        /// </summary>
        public int ResetOMNEEnvironmentAlt() {
            try {
                AppMain.PUB_oSubscriptionsList.Clear();
                AppMain.PUB_oSubs.Clear();
                PRI_bAdaptiveOn = false;
                PRI_iMaxWait = -1;

                try {
                    StopTimer();
                    StopChartTimer();
                    StopGenTimer();
                    DataRates.Stop();
                    StopElpTimer();
                    RemoveElpTimer();
                } catch { }
                return 1;
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Only the Int engine's requests are removed. The method returns 1 only when that engine
        /// exists and its status is 1; otherwise it returns 0 whether or not anything was
        /// attempted.
        /// </summary>
        public int RemoveAllRequests() {
            try {
                if (PRI_oIntOStreamEngine != null) {
                    LogIfEnabled("Removing requests...");
                    if (PRI_oIntOStreamEngine.getConnectionStatus() == 1) {
                        PRI_oIntOStreamEngine.removeAllRqs();
                        LogIfEnabled("Removing requests succeeded.");
                        return 1;
                    }
                }
                return 0;
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Only OMException is caught, so the Int engine must be set before calling; a null engine
        /// raises NullReferenceException to the caller. A logged OMException also returns 0, so 0
        /// cannot be told apart from a real sequence number of 0.
        /// </summary>
        public long GetIntStreamSequenceNo() {
            try {
                return PRI_oIntOStreamEngine.getCurSeqNum();
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same contract as GetIntStreamSequenceNo, for the His engine: it must be non-null, and 0
        /// also means a logged OMException.
        /// </summary>
        public long GetHisStreamSequenceNo() {
            try {
                return PRI_oHisOStreamEngine.getCurSeqNum();
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// The Evt engine may be null here, and that case returns 0 without logging, the same value
        /// as an OMException failure.
        /// </summary>
        public long GetEvtStreamSequenceNo() {
            try {
                if (PRI_oEvtOStreamEngine == null)
                    return 0;
                return PRI_oEvtOStreamEngine.getCurSeqNum();
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same null handling as GetEvtStreamSequenceNo, for the Rep engine.
        /// </summary>
        public long GetRepStreamSequenceNo() {
            try {
                if (PRI_oRepOStreamEngine == null)
                    return 0;
                return PRI_oRepOStreamEngine.getCurSeqNum();
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// No null check: the Brd engine must be set, or NullReferenceException reaches the caller.
        /// </summary>
        public long GetBrdStreamSequenceNo() {
            try {
                return PRI_oBrdOStreamEngine.getCurSeqNum();
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same null-engine precondition as the Brd getter, for the Ind engine.
        /// </summary>
        public long GetIndStreamSequenceNo() {
            try {
                return PRI_oIndOStreamEngine.getCurSeqNum();
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same null-engine precondition as the Brd getter, for the RMS engine.
        /// </summary>
        public long GetRMSStreamSequenceNo() {
            try {
                return PRI_oRMSOStreamEngine.getCurSeqNum();
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Counts the Evt engine as up only for status 1. A null engine, any other status or an
        /// exception gives false. RemoveAllWatches also accepts status 3, so a status-3 engine has
        /// its watches removed but is not reported as up here.
        /// </summary>
        public bool IsEvtUp() {
            try {
                if (PRI_oEvtOStreamEngine == null)
                    return false;
                if (PRI_oEvtOStreamEngine.getConnectionStatus() == 1)
                    return true;
                return false;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Same rule as IsEvtUp, for the Ind engine.
        /// </summary>
        public bool IsIndUp() {
            try {
                if (PRI_oIndOStreamEngine == null)
                    return false;
                if (PRI_oIndOStreamEngine.getConnectionStatus() == 1)
                    return true;
                return false;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Adds a counter on the Brd engine limited by the field and value arrays. On success oEc
        /// holds it and the method returns 1; on OMException oEc stays null and the method returns
        /// 0.
        /// </summary>
        public int SubscribeToMeters(int[] aiFields, string[] sValues, out ElseCounter oEc) {
            oEc = null;
            try {
                oEc = PRI_oBrdOStreamEngine.addElseCounter(aiFields, sValues);
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// The meters of every message on the price connection.
        /// </summary>
        public int SubscribeToMeters(out ElseCounter oEc) {
            // oEc is set to null first so the out value is defined when addElseCounter throws.
            oEc = null;
            try {
                oEc = PRI_oBrdOStreamEngine.addElseCounter();
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Removes a counter made by either SubscribeToMeters overload. Failures go to the silent
        /// log, unlike the subscribe paths.
        /// </summary>
        public int UnsubscribeToMeters(ElseCounter oEc) {
            try {
                PRI_oBrdOStreamEngine.removeElseCounter(oEc);
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
                return 0;
            }
        }

        /// <summary>
        /// Adds a watch on the Int engine, with the callback and context passed straight to the
        /// engine. The flag arguments match those of the Evt, Rep, His, Ind and BrdU subscriptions.
        /// oWatch is null whenever 0 is returned.
        /// </summary>
        public int SubscribeToInt(int[] aiFields, string[] sValues, WatchCb oWatcherObj, object oContext, out WatchInfo oWatch) {
            oWatch = null;
            try {

                oWatch = PRI_oIntOStreamEngine.addWatch(aiFields, sValues, oWatcherObj, oContext,
                    false, 0, true, false, true, false);
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// A null Evt engine returns 0 without logging, the same result as a logged OMException.
        /// </summary>
        public int SubscribeToEvt(int[] aiFields, string[] sValues, WatchCb oWatcherObj, object oContext, out WatchInfo oWatch) {
            oWatch = null;
            try {
                if (PRI_oEvtOStreamEngine == null)
                    return 0;
                oWatch = PRI_oEvtOStreamEngine.addWatch(aiFields, sValues, oWatcherObj, oContext,
                    false, 0, true, false, true, false);
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same null handling as SubscribeToEvt, for the Rep engine.
        /// </summary>
        public int SubscribeToRep(int[] aiFields, string[] sValues, WatchCb oWatcherObj, object oContext, out WatchInfo oWatch) {
            oWatch = null;
            try {
                if (PRI_oRepOStreamEngine == null)
                    return 0;
                oWatch = PRI_oRepOStreamEngine.addWatch(aiFields, sValues, oWatcherObj, oContext,
                    false, 0, true, false, true, false);
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// No null check: the His engine must be set, or NullReferenceException escapes.
        /// </summary>
        public int SubscribeToHis(int[] aiFields, string[] sValues, WatchCb oWatcherObj, object oContext, out WatchInfo oWatch) {
            oWatch = null;
            try {
                oWatch = PRI_oHisOStreamEngine.addWatch(aiFields, sValues, oWatcherObj, oContext,
                    false, 0, true, false, true, false);
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// No null check: the Ind engine must be set, or NullReferenceException escapes.
        /// </summary>
        public int SubscribeToInd(int[] aiFields, string[] sValues, WatchCb oWatcherObj, object oContext, out WatchInfo oWatch) {
            oWatch = null;
            try {
                oWatch = PRI_oIndOStreamEngine.addWatch(aiFields, sValues, oWatcherObj, oContext,
                    false, 0, true, false, true, false);
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Brings one Brd watch into line with the cached PRI_bBRDPolled, not with the option
        /// itself, so the cache must already be in sync (SetBRDPoll does that). A watch already in
        /// the wanted mode is left untouched.
        /// </summary>
        public void SetBRDPollOpt(WatchInfo oWatch) {
            try {
                if (PRI_bBRDPolled) {

                    // The watch is switched to polled before its mux fields are set.
                    if (!oWatch.isPolled()) {
                        PRI_oBrdOStreamEngine.setPolled(oWatch);
                        try {
                            // A mux failure is only logged silently, and the watch stays polled.
                            oWatch.setMux(new int[] { 10100 });
                            oWatch.addMuxFlds(new int[] { 1026, 10101, 67 });
                        }
                        catch (OMException oEx) {
                            AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
                        }
                    }
                }
                else {

                    // The mux is cleared before the watch goes back to async. A failed clear is
                    // logged and does not stop the switch.
                    if (oWatch.isPolled()) {
                        try {
                            oWatch.clearMux();
                        }
                        catch (OMException oEx) {
                            AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
                        }
                        PRI_oBrdOStreamEngine.setAsync(oWatch);
                    }
                }
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Syncs the OB and CH poll settings, then the Brd poll mode and rate, from the global
        /// options. It returns at once when aggregated, so the OB and CH settings are not touched
        /// in that case either.
        /// </summary>
        public void SetBRDPoll(bool bForce = false) {
            try {                
                if(ConfiguationSettings.IS_AGGREGATED){
                    return;
                }
                SetOBPoll(bForce);
                SetCHPoll(bForce);

                // The cached flag acts as a change detector, and bForce re-applies it even when
                // nothing changed. Example: with the cache false and Polled true, the cache
                // becomes true and every watch in PUB_oSubs that isn't polled is set polled.
                if (PRI_bBRDPolled != AppMain.PUB_oGlobalOptions.Polled || bForce) {
                    PRI_bBRDPolled = AppMain.PUB_oGlobalOptions.Polled;
                    ICollection coll = AppMain.PUB_oSubs.Values;

                    if (PRI_bBRDPolled) {
                        // Each value in PUB_oSubs must be a Watch; foreach casts to it and throws
                        // on anything else. Only the RealWatch mode is changed here, and the mux
                        // fields are not set as in SetBRDPollOpt.
                        foreach (Watch oWatch in coll) {
                            if (!oWatch.RealWatch.isPolled())
                                PRI_oBrdOStreamEngine.setPolled(oWatch.RealWatch);
                        }
                    }
                    else {
                        foreach (Watch oWatch in coll) {
                            if (oWatch.RealWatch.isPolled()) {
                                PRI_oBrdOStreamEngine.setAsync(oWatch.RealWatch);
                            }

                        }
                    }
                    // The market store is told about the change only after every watch has been
                    // switched.
                    AppMain.PUB_oMarketStore.SetOptionBRDPoll();
                }
                // The rate is checked separately from the mode. Example: a cached 250 and an
                // option of 500 set the cache to 500 and call setPollFreq(500); equal values make
                // no call unless forced.
                if (PRI_iBRDPollFreq != AppMain.PUB_oGlobalOptions.PollFrequency || bForce) {
                    PRI_iBRDPollFreq = AppMain.PUB_oGlobalOptions.PollFrequency;
                    PRI_oBrdOStreamEngine.setPollFreq(PRI_iBRDPollFreq);
                }
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Caches the OB poll flag and sends a new OB rate to the OB timer. The flag itself is not
        /// sent to any engine here.
        /// </summary>
        public void SetOBPoll(bool bFore = false) {
            try {
                if (PRI_bOBPolled != AppMain.PUB_oGlobalOptions.PolledOB || bFore)
                    PRI_bOBPolled = AppMain.PUB_oGlobalOptions.PolledOB;
                // The cache is updated before SetTimerFreq, and its 0 result is ignored. If the OB
                // timer isn't registered or the Brd status isn't 1, the new rate is not sent again
                // on later calls unless bFore is true.
                if (PRI_iOBPollFreq != AppMain.PUB_oGlobalOptions.PollFrequencyOB || bFore) {
                    PRI_iOBPollFreq = AppMain.PUB_oGlobalOptions.PollFrequencyOB;
                    SetTimerFreq(PRI_sOBTimer, PRI_iOBPollFreq);
                }
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same as SetOBPoll, for the CH flag, rate and timer.
        /// </summary>
        public void SetCHPoll(bool bFore = false) {
            try {
                if (PRI_bCHPolled != AppMain.PUB_oGlobalOptions.PolledCH || bFore)
                    PRI_bCHPolled = AppMain.PUB_oGlobalOptions.PolledCH;
                if (PRI_iCHPollFreq != AppMain.PUB_oGlobalOptions.PollFrequencyCH || bFore) {
                    PRI_iCHPollFreq = AppMain.PUB_oGlobalOptions.PollFrequencyCH;
                    SetTimerFreq(PRI_sCHTimer, PRI_iCHPollFreq);
                }
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends the cached Brd rate to the engine without comparing it with the option.
        /// </summary>
        private void SetPollFreq() {
            try {
                PRI_oBrdOStreamEngine.setPollFreq(PRI_iBRDPollFreq);
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private bool IsWatchEqual(IList oList, int[] aiFields, string[] sValues) {
            try {
                WatchInfo oWatch;
                for (int i = 0; i < oList.Count; i++) {
                    oWatch = oList[i] as WatchInfo;
                }
                return false;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        

        /// <summary>
        /// Adds a Brd watch whose polled argument comes from the Polled option. Aggregated mode or
        /// bDoNotPoll forces it off, so these watches start async.
        /// </summary>
        public int SubscribeToBrd(int[] aiFields, string[] sValues, WatchCb oWatcherObj, object oContext, out WatchInfo oWatch, bool bDoNotPoll = false) {
            oWatch = null;
            try {
                Boolean bPolled;
                // Example: with IS_AGGREGATED false, bDoNotPoll false and Polled true, the watch
                // is added polled. Setting bDoNotPoll to true with the same options adds it
                // unpolled.
                if (ConfiguationSettings.IS_AGGREGATED || bDoNotPoll)
                    bPolled = false;
                else
                    bPolled = AppMain.PUB_oGlobalOptions.Polled;
                oWatch = PRI_oBrdOStreamEngine.addWatch(aiFields, sValues, oWatcherObj, oContext,
                    false, 0, true, bPolled, true, false);
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Like SubscribeToBrd, but the polled argument is always false, whatever the options or
        /// aggregation.
        /// </summary>
        public int SubscribeToBrdU(int[] aiFields, string[] sValues, WatchCb oWatcherObj, object oContext, out WatchInfo oWatch) {
            oWatch = null;
            try {
                oWatch = PRI_oBrdOStreamEngine.addWatch(aiFields, sValues, oWatcherObj, oContext,
                    false, 0, true, false, true, false);
                return 1;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Registers the general timer on the Brd engine, rate 1000, with this object as callback,
        /// but only when no handle exists. It returns 0 whether or not a timer was added.
        /// </summary>
        public int AddGenTimer() {
            try {
                if (PRI_sTimer == null) {
                    PRI_sTimer = PRI_oBrdOStreamEngine.addTimer(PRI_oGenTimer, 1000, this);
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Registers PRI_oAdjuster as the OB timer at the PollFrequencyOB rate. The running flag
        /// starts false because the timer is only added here; StartBrdTimer starts it.
        /// </summary>
        public int AddBrdTimer() {
            try {
                if (PRI_sOBTimer == null) {
                    PRI_sOBTimer = PRI_oBrdOStreamEngine.addTimer(PRI_oAdjuster, AppMain.PUB_oGlobalOptions.PollFrequencyOB, this);
                    PRI_bOBTimer = false;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }

        }

        /// <summary>
        /// Same as AddBrdTimer, for the chart timer at the PollFrequencyCH rate.
        /// </summary>
        public int AddCHTimer() {
            try {
                if (PRI_sCHTimer == null) {
                    PRI_sCHTimer = PRI_oBrdOStreamEngine.addTimer(PRI_oChartTimer, AppMain.PUB_oGlobalOptions.PollFrequencyCH, this);
                    PRI_bCHTimer = false;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }

        }

        /// <summary>
        /// The Elp timer is on the Int engine, not Brd. SetTimerFreq works only through the Brd
        /// engine, so it cannot change this timer's rate.
        /// </summary>
        public int AddElpTimer() {
            try {
                if (PRI_sElpTimer == null) {
                    PRI_sElpTimer = PRI_oIntOStreamEngine.addTimer(PRI_oElpTimer, 1000, this);
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Engine errors on removal are swallowed, and the handle and running flag are cleared
        /// either way. Returns 1 if there was a handle and 0 if there was none.
        /// </summary>
        public int RemoveBrdTimer() {
            try {
                if (PRI_sOBTimer != null) {
                    try {
                        PRI_oBrdOStreamEngine.removeTimer(PRI_sOBTimer);
                    }
                    catch {
                    }
                    PRI_sOBTimer = null;
                    PRI_bOBTimer = false;
                    return 1;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same as RemoveBrdTimer, for the chart timer handle.
        /// </summary>
        public int RemoveCHTimer() {
            try {
                if (PRI_sCHTimer != null) {
                    try {
                        PRI_oBrdOStreamEngine.removeTimer(PRI_sCHTimer);
                    }
                    catch {
                    }
                    PRI_sCHTimer = null;
                    PRI_bCHTimer = false;
                    return 1;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same as RemoveBrdTimer, for the Elp timer on the Int engine.
        /// </summary>
        public int RemoveElpTimer() {
            try {
                if (PRI_sElpTimer != null) {
                    try {
                        PRI_oIntOStreamEngine.removeTimer(PRI_sElpTimer);
                    }
                    catch {
                    }
                    PRI_sElpTimer = null;
                    PRI_bElpTimer = false;
                    return 1;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Adds the timer if needed, then starts it only if it isn't running. Example: the first
        /// call adds and starts it and returns 1; a second call finds the flag true and returns 0.
        /// </summary>
        public int StartBrdTimer() {
            try {
                if (PRI_sOBTimer == null)
                    AddBrdTimer();
                if (PRI_sOBTimer != null && !PRI_bOBTimer) {
                    PRI_oBrdOStreamEngine.startTimer(PRI_sOBTimer);
                    PRI_bOBTimer = true;
                    return 1;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same lazy add-then-start sequence as StartBrdTimer, for the chart timer.
        /// </summary>
        public int StartCHTimer() {
            try {
                if (PRI_sCHTimer == null)
                    AddCHTimer();
                if (PRI_sCHTimer != null && !PRI_bCHTimer) {
                    PRI_oBrdOStreamEngine.startTimer(PRI_sCHTimer);
                    PRI_bCHTimer = true;
                    return 1;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same lazy add-then-start sequence as StartBrdTimer, for the Elp timer on the Int engine.
        /// </summary>
        private int StartElpTimer() {
            try {
                if (PRI_sElpTimer == null)
                    AddElpTimer();
                if (PRI_sElpTimer != null && !PRI_bElpTimer) {
                    PRI_oIntOStreamEngine.startTimer(PRI_sElpTimer);
                    PRI_bElpTimer = true;
                    return 1;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Acts only on a running timer, so a timer that was added but never started returns 0 and
        /// keeps its handle. After a stop, the handle is cleared, so the next StartBrdTimer goes
        /// through AddBrdTimer and registers a new timer.
        /// </summary>
        public int StopBrdTimer() {
            try {
                if (PRI_sOBTimer != null && PRI_bOBTimer) {
                    try {
                        PRI_oBrdOStreamEngine.stopTimer(PRI_sOBTimer);
                    }
                    catch {
                    }
                    PRI_sOBTimer = null;
                    PRI_bOBTimer = false;
                    return 1;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Same as StopBrdTimer, for the chart timer: only a running timer is stopped, and its
        /// handle is cleared.
        /// </summary>
        public int StopCHTimer() {
            try {
                if (PRI_sCHTimer != null && PRI_bCHTimer) {
                    try {
                        PRI_oBrdOStreamEngine.stopTimer(PRI_sCHTimer);
                    }
                    catch {
                    }
                    PRI_sCHTimer = null;
                    PRI_bCHTimer = false;
                    return 1;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Changes a timer's rate through the Brd engine. A null handle or a Brd status other than
        /// 1 returns 0 without changing anything, and callers such as SetOBPoll do not retry.
        /// </summary>
        public int SetTimerFreq(string sTimer, int iFreq) {
            try {
                if (sTimer == null)
                    return 0;
                if (PRI_oBrdOStreamEngine.getConnectionStatus() == 1) {
                    PRI_oBrdOStreamEngine.setTimerFreq(sTimer, iFreq);
                    return 1;
                }
                return 0;
            }
            catch (OMException oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }
    }
}
