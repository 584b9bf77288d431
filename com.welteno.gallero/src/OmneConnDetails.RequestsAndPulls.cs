/*
 * Builds request messages (OMNM objects) for the connection's stream engines and submits them,
 * returning 1 when the request was handed to the engine and 0 otherwise. The engines are BRD, HIS,
 * RMS, IND, REP, EVT and Int. Each method follows the same path: build or receive the message,
 * check that its target engine reports CONNECTED, queue it with the caller's callback and context,
 * then mirror it to LogRR when that log is on. Only OMException is caught; those methods write it
 * to the common log and return 0, so a 0 can mean disconnected, refused or failed. The settings
 * and order-pull methods fill in fixed header fields before sending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.prideren.omne.ose;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    public partial class OmneConnDetails : Phoenix, WatchCb, RqCb, IUpdateSettings
    {
        #region OMNIA2 SDK Function Bodies
        /// <summary>
        /// Queues a prebuilt message on the BRD engine with addRq. If the engine is not CONNECTED,
        /// it returns 0 and nothing is queued or logged.
        /// </summary>
        public int putBRDRequest(OMNM oMnm, RqCb oRqCB, object oContext)
        {
            try
            {
                // The connection check comes before addRq, so a request is never left queued on a
                // disconnected engine. The caller must resend it once the engine reconnects.
                if (PRI_oBrdOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oBrdOStreamEngine.addRq(oMnm, oRqCB, oContext);
                    // LogRR only records messages that were queued, and it does so after addRq
                    // returns. A message that addRq refused by throwing is never logged as sent.
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }


                // The caller cannot tell a disconnected engine from an OMException. Both give 0.
                return 0;
            }
            catch (OMException ex)
            {
                // The exception is logged here and not rethrown. Other exception types are not
                // caught and reach the caller.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Builds a HIS message from a request description. Field 0 holds the request name, and
        /// each parameter adds its key/value pair in list order. The message is queued with
        /// addRqDontStore and no handle is returned.
        /// </summary>
        public int putHISRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList omne_request_params = oReqInfo.PUB_oRequestParams;
                // Field 0 is set before the parameters. For example, a request with two parameters
                // yields a message with three fields: the name, then param[0], then param[1].
                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                // Every element of PUB_oRequestParams must be an OmneRequestParams. Any other type
                // makes the cast throw InvalidCastException, which this catch does not handle.
                for (int omnm_inc = 0; omnm_inc < omne_request_params.Count; omnm_inc++)
                {
                    OmneRequestParams oParamInfo = (OmneRequestParams)omne_request_params[omnm_inc];
                    oMnm.OMaddData(oParamInfo.PUB_iMnmIdKey, oParamInfo.PUB_sValue);
                }

                // The message is built before the connection is checked. On a disconnected engine
                // the built message is simply dropped.
                if (PRI_oHisOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oHisOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }


                return 0;

            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }


        /// <summary>
        /// Sends a prebuilt message on the HIS engine with addRq. The OmneRequestInfo overload and
        /// the overload with an out parameter use addRqDontStore instead.
        /// </summary>
        public int putHISRequest(OMNM oMnm, RqCb oRqCB, object oContext)
        {
            try
            {
                if (PRI_oHisOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oHisOStreamEngine.addRq(oMnm, oRqCB, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }


                return 0;
            }


            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }

        }

        /// <summary>
        /// Sends a prebuilt message on the RMS engine with addRq and discards the OMRequest that
        /// addRq returns.
        /// </summary>
        public int putRMSRequest(OMNM oMnm, RqCb oRqCB, object oContext)
        {
            try
            {
                if (PRI_oRMSOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oRMSOStreamEngine.addRq(oMnm, oRqCB, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }


                return 0;

            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }

        }

        /// <summary>
        /// Works like the overload above but hands the OMRequest from addRq back to the caller. On
        /// every 0 path the out value is null, so callers must check for null before using it.
        /// </summary>
        public int putRMSRequest(OMNM oMnm, RqCb oRqCB, object oContext, out OMRequest oRequest)
        {
            try
            {
                if (PRI_oRMSOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    oRequest = PRI_oRMSOStreamEngine.addRq(oMnm, oRqCB, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }
                else
                {
                    // C# requires an out parameter to be assigned on every return path. It is set
                    // to null here and in the catch so that a 0 result always comes with a null
                    // request.
                    oRequest = null;
                    return 0;

                }
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                oRequest = null;
                return 0;
            }


        }

        /// <summary>
        /// Sends a prebuilt message on the HIS engine with addRqDontStore and returns the resulting
        /// OMRequest. The out value is null whenever the result is 0.
        /// </summary>
        public int putHISRequest(OMNM oMnm, RqCb oRqCB, object oContext, out OMRequest oRequest)
        {
            try
            {
                if (PRI_oHisOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    oRequest = PRI_oHisOStreamEngine.addRqDontStore(oMnm, oRqCB, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }


                oRequest = null;
                return 0;
            }


            catch (OMException ex)
            {
                oRequest = null;
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Queues a prebuilt message on the IND engine with addRq. It returns 1 on submission and 0
        /// when the engine is disconnected or throws OMException.
        /// </summary>
        public int putINDRequest(OMNM oMnm, RqCb oRqCB, object oContext)
        {
            try
            {
                if (PRI_oIndOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIndOStreamEngine.addRq(oMnm, oRqCB, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }

        }

        /// <summary>
        /// Queues a prebuilt message on the REP engine with addRq. It logs to LogRR only after a
        /// successful queue.
        /// </summary>
        public int putREPRequest(OMNM oMnm, RqCb oRqCB, object oContext)
        {
            try
            {
                if (PRI_oRepOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oRepOStreamEngine.addRq(oMnm, oRqCB, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }

                    return 1;
                }

                return 0;

            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// REP variant with no LogRR entry and no error log. It catches every exception type, not
        /// only OMException, and returns 0, so failures here leave no trace.
        /// </summary>
        public int putREPRequestTelemetry(OMNM oMnm, RqCb oRqCB, object oContext)
        {
            try
            {
                // Returns 0 when the REP login flag holds false, before the connection check runs.
                // Any other value of the flag falls through to the connection check.
                if (PRI_bLoginREP == false && PRI_bLoginREP != null) return 0;

                if (PRI_oRepOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oRepOStreamEngine.addRq(oMnm, oRqCB, oContext);
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                // A bare catch swallows every exception with no logging. A failing telemetry send
                // therefore shows up only as a 0 return.
                return 0;
            }
        }

        /// <summary>
        /// Queues a prebuilt message on the EVT engine. Unlike the other senders, it first checks
        /// whether the engine exists.
        /// </summary>
        public int putEVTRequest(OMNM oMnm, RqCb oRqCB, object oContext)
        {
            try
            {
                // A null EVT engine returns 0 instead of throwing NullReferenceException from
                // getConnectionStatus. This is the only sender in this group with that guard.
                if (PRI_oEvtOStreamEngine == null) return 0;
                if (PRI_oEvtOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oEvtOStreamEngine.addRq(oMnm, oRqCB, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }

                    return 1;
                }


                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Builds an RMS message from a request description, using the same layout as the HIS
        /// builder: name at field 0, then parameters in order. It queues the message with
        /// addRqDontStore and returns the OMRequest through the out parameter, which is null on
        /// every 0 path.
        /// </summary>
        public int putRMSRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, object oContext, out OMRequest oRequest)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList omne_request_params = oReqInfo.PUB_oRequestParams;
                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (int omnm_inc = 0; omnm_inc < omne_request_params.Count; omnm_inc++)
                {
                    OmneRequestParams oParamInfo = (OmneRequestParams)omne_request_params[omnm_inc];
                    oMnm.OMaddData(oParamInfo.PUB_iMnmIdKey, oParamInfo.PUB_sValue);
                }

                if (PRI_oRMSOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    oRequest = PRI_oRMSOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);

                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }

                    return 1;
                }
                else
                {
                    oRequest = null;
                    return 0;
                }

            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                oRequest = null;
                return 0;
            }
        }


        /// <summary>
        /// Same build and addRqDontStore path as the overload above, but the returned request
        /// handle is discarded.
        /// </summary>
        public int putRMSRequest(OmneRequestInfo oReqInfo, RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                ArrayList omne_request_params = oReqInfo.PUB_oRequestParams;
                oMnm.OMaddData(0, oReqInfo.PUB_sRequestName);

                for (int omnm_inc = 0; omnm_inc < omne_request_params.Count; omnm_inc++)
                {
                    OmneRequestParams oParamInfo = (OmneRequestParams)omne_request_params[omnm_inc];
                    oMnm.OMaddData(oParamInfo.PUB_iMnmIdKey, oParamInfo.PUB_sValue);

                }

                if (PRI_oRMSOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oRMSOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }
        #endregion OMNIA SDK Function Bodies


        /// <summary>
        /// Sends a fixed limits-change request on RMS. Field 10012 carries the global Frequency
        /// option as a string. Field 56965 is added twice, once with "-infinity" and once with
        /// "+infinity".
        /// </summary>
        public int SetThresholds(RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, "orp_change_limits");
                oMnm.OMaddData(53005, "0");
                oMnm.OMaddData(10012, AppMain.PUB_oGlobalOptions.Frequency.ToString());
                // The two 56965 entries are added in this order, so the message holds the lower
                // bound first and the upper bound second.
                oMnm.OMaddData(56965, "-infinity");
                oMnm.OMaddData(56965, "+infinity");

                if (PRI_oRMSOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oRMSOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);

                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }

                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }



        /// <summary>
        /// Sends a request on RMS whose only field is the name at field 0. The reply reaches
        /// oWatcher with oContext.
        /// </summary>
        public int GetThresholds(RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, "orp_get_limits");

                if (PRI_oRMSOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oRMSOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);

                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }

                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Sends a name-only request on RMS with addRqDontStore. As with the other senders, 1 means
        /// only that the request was queued, not that a reply arrived.
        /// </summary>
        public int AmIShared(RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, "are_you_shared");

                if (PRI_oRMSOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oRMSOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);

                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }

                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Registers a login watch on the engine that sContext selects. It splits the request
        /// parameters into parallel key and value arrays, passes the keys and the request name to
        /// addRqInfo, then passes that result and the values to addLoginWatch. Unlike the other
        /// senders, it does not check the connection status first.
        /// </summary>
        public int LoginRequest(OmneRequestInfo oReqInfo, WatchCb oWatcher, string sContext)
        {
            try
            {
                ArrayList omne_request_params = oReqInfo.PUB_oRequestParams;
                // Keys and values share an index. For example, three parameters give iKeysLogin
                // [k0,k1,k2] and sValuesLogin [v0,v1,v2], and addLoginWatch pairs them by
                // position.
                int[] iKeysLogin = new int[omne_request_params.Count];
                String[] sValuesLogin = new String[omne_request_params.Count];

                for (int omnm_inc = 0; omnm_inc < omne_request_params.Count; omnm_inc++)
                {
                    OmneRequestParams oParamInfo = (OmneRequestParams)omne_request_params[omnm_inc];
                    iKeysLogin[omnm_inc] = oParamInfo.PUB_iMnmIdKey;
                    sValuesLogin[omnm_inc] = oParamInfo.PUB_sValue;
                }

                // Defensive check to ensure iKeys and sValues aren't null before passing them to LogIfEnabled
                try
                {
                    // Check that iKeys isn't null
                    if (iKeysLogin == null)
                    {
                        // These messages go through LogIfEnabled and not LogRR. The whole block
                        // sits inside its own try so that a failure while logging cannot stop the
                        // login.
                        LogIfEnabled(sContext + ": iKeys is null");
                    }
                    else if (iKeysLogin.Length == 0)
                    {
                        LogIfEnabled(sContext + ": iKeys is empty");
                    }
                    else
                    {
                        LogIfEnabled(sContext + ": iKeys items " + iKeysLogin.Length);
                    }

                    // Ensure that oReqInfo.PUB_sRequestName is not null
                    if (oReqInfo.PUB_sRequestName == null)
                    {
                        // Log the error
                        LogIfEnabled(sContext + ": RequestName is null, attempting to fix...");

                        // Attempt to fix RequestName being null
                        oReqInfo.PUB_sRequestName = ClientRequests.CLIENT_LOGIN;

                        // If still null, log the error
                        if (oReqInfo.PUB_sRequestName == null)
                        {
                            // If oReqInfo.PUB_sRequestName was null, it has been replaced with
                            // ClientRequests.CLIENT_LOGIN before the engine is chosen. This
                            // changes the caller's OmneRequestInfo object as well.
                            LogIfEnabled(sContext + ": RequestName is still null");
                        }
                    }
                }
                catch
                {
                    // Explicitly ignore the exception
                }


                // sContext does two jobs: it picks the engine here, and addLoginWatch receives it
                // again as the watch context.
                OmneStreamEngine oOStreamEngine;
                // The match is exact and case-sensitive. A context string that differs only in
                // case goes to the default branch.
                switch (sContext)
                {
                    case "Login_Repository":
                        oOStreamEngine = PRI_oRepOStreamEngine;
                        break;
                    case "Login_Order":
                        oOStreamEngine = PRI_oIntOStreamEngine;
                        break;
                    case "Login_History":
                        oOStreamEngine = PRI_oHisOStreamEngine;
                        break;
                    case "Login_EventTrade":
                        oOStreamEngine = PRI_oEvtOStreamEngine;
                        break;
                    case "Login_Price":
                        oOStreamEngine = PRI_oBrdOStreamEngine;
                        break;
                    case "Login_RMS":
                        oOStreamEngine = PRI_oRMSOStreamEngine;
                        break;
                    case "Login_Indicator":
                        oOStreamEngine = PRI_oIndOStreamEngine;
                        break;
                    default:
                        // An unknown context shows a message box and returns 0 before anything is
                        // registered on any engine.
                        AppMain.pMessage("Invalid path encountered during login");
                        return 0;
                }

                // addRqInfo must run before addLoginWatch because the watch is built on the RqInfo
                // it returns. If the selected engine field is null, the call throws
                // NullReferenceException, which is not caught here.
                RqInfo oOMNMRqInfoLogin = oOStreamEngine.addRqInfo(iKeysLogin, oReqInfo.PUB_sRequestName);
                // Returning 1 means the watch is registered. The login outcome itself is delivered
                // later through oWatcher.
                oOStreamEngine.addLoginWatch(oOMNMRqInfoLogin, sValuesLogin, oWatcher, sContext);

                return 1;
            }
            catch (OMException ex)
            {
                // Login errors use the silent log variant, unlike the other senders, which use
                // addToLog.
                AppMain.PUB_oCommonFuns.addToLogSilent(ex, true);
                return 0;
            }
        }


        /// <summary>
        /// Saves window settings on the Int engine. The request name and ID fields depend on
        /// oSettingsType, and then the window type, save name, settings bytes and user type are
        /// appended. On a successful queue or an OMException, the caller's byte array reference is
        /// set to null.
        /// </summary>
        public int SetWindowSettings(ref byte[] oUserSettings, SettingsType oSettingsType, string sWindowType, string sWindowSaveName, string sUserType, bool bNew, RqCb oWatcher, object oContext)
        {
            try
            {

                OMNM oMnm = new OMNM();

                // IB and FCM saves are allowed only when the logged-in user's type matches. For
                // example, an FCM save by a user whose sUserType is "2" returns 0 and builds
                // nothing.
                switch (oSettingsType)
                {
                    case SettingsType.User:
                        oMnm.OMaddData(0, "mrv_user_window_settings_set_info_and_publish");
                        break;
                    case SettingsType.IB:
                        // IB saves carry both the FCM ID and the IB ID from the login details, and
                        // FCM saves carry only the FCM ID. The User case adds neither.
                        if (AppMain.PUB_oLoginDetails.sUserType != "2") return 0;
                        oMnm.OMaddData(0, "save_ib_window_settings");
                        oMnm.OMaddData(54013, AppMain.PUB_oLoginDetails.sFCMID);
                        oMnm.OMaddData(54014, AppMain.PUB_oLoginDetails.sIBID);
                        break;
                    case SettingsType.FCM:
                        if (AppMain.PUB_oLoginDetails.sUserType != "1") return 0;
                        oMnm.OMaddData(0, "save_fcm_window_settings");
                        oMnm.OMaddData(54013, AppMain.PUB_oLoginDetails.sFCMID);
                        break;
                    default:
                        return 0;
                }

                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(57068, sWindowType);
                oMnm.OMaddData(57069, sWindowSaveName);
                oMnm.OMaddData(54346, oUserSettings);
                oMnm.OMaddData(54036, sUserType);
                oMnm.OMaddData(31804, "17.109.0.0");

                // When bNew is true, field 50100 gets the current local time formatted by
                // OMMisc.OMgetFmtTime. When it is false, the field is left out.
                if (bNew) oMnm.OMaddData(50100, OMMisc.OMgetFmtTime(System.DateTime.Now, 7));
                if (PRI_oIntOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    // After a successful queue the caller's variable is set to null through ref,
                    // so the caller's reference is dropped.
                    oUserSettings = null;
                    return 1;
                }

                // On a disconnected engine or a user-type mismatch, the array is left as it was,
                // so the caller still holds its data.
                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // The array is also released when OMException is thrown, which makes the caller's
                // reference null in this case too.
                oUserSettings = null;
                return 0;
            }
        }

        /// <summary>
        /// Deletes saved window settings on the Int engine, using the same field layout as
        /// SetWindowSettings but without the settings bytes. Unlike the save, it does not check the
        /// login user type for IB or FCM deletes.
        /// </summary>
        public int DeleteWindowSettings(SettingsType oSettingsType, string sWindowType, string sWindowSaveName, string sUserType, RqCb oWatcher, object oContext)
        {
            try
            {

                OMNM oMnm = new OMNM();
                // Each settings type maps to its own delete request name. An unrecognised value
                // returns 0 without sending anything.
                switch (oSettingsType)
                {
                    case SettingsType.User:
                        oMnm.OMaddData(0, "mrv_user_window_settings_delete");
                        break;
                    case SettingsType.IB:
                        oMnm.OMaddData(0, "delete_ib_window_settings");
                        oMnm.OMaddData(54013, AppMain.PUB_oLoginDetails.sFCMID);
                        oMnm.OMaddData(54014, AppMain.PUB_oLoginDetails.sIBID);
                        break;
                    case SettingsType.FCM:
                        oMnm.OMaddData(0, "delete_fcm_window_settings");
                        oMnm.OMaddData(54013, AppMain.PUB_oLoginDetails.sFCMID);
                        break;
                    default:
                        return 0;
                }

                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(57068, sWindowType);
                oMnm.OMaddData(57069, sWindowSaveName);
                oMnm.OMaddData(54036, sUserType);

                if (PRI_oIntOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Sends user settings on the Int engine. The FCM ID, IB ID and user message fields are
        /// added only when they are not null. Like SetWindowSettings, it sets the caller's byte
        /// array to null after a successful queue or an OMException.
        /// </summary>
        public int SetUserSettings(string sFCMId, string sIBId, ref byte[] oUserSettings, string sUserType, RqCb oWatcher, object oContext, string sUsrMsg = null)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, ClientRequests.MRV_SET_SETTINGS);
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                // A null ID adds no field at all, rather than a field with an empty value.
                if (sFCMId != null)
                    oMnm.OMaddData(54013, sFCMId);
                if (sIBId != null)
                    oMnm.OMaddData(54014, sIBId);
                // sUsrMsg defaults to null, so callers that omit it send no 32760 field.
                if (sUsrMsg != null){
                    oMnm.OMaddData(32760, sUsrMsg);
                }


                oMnm.OMaddData(54346, oUserSettings);
                oMnm.OMaddData(54036, sUserType);
                oMnm.OMaddData(31804, "17.109.0.0");

                if (PRI_oIntOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    // This nulling is what separates this method from SetUserSettingsNoDestroy. On
                    // a disconnected engine the method returns 0 and the array is kept.
                    oUserSettings = null;
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                oUserSettings = null;
                return 0;
            }
        }

        /// <summary>
        /// Same message as SetUserSettings without the optional user message field. It never
        /// changes the caller's array, even though the array is passed by ref.
        /// </summary>
        public int SetUserSettingsNoDestroy(string sFCMId, string sIBId, ref byte[] oUserSettings, string sUserType, RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, ClientRequests.MRV_SET_SETTINGS);
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                if (sFCMId != null)
                    oMnm.OMaddData(54013, sFCMId);
                if (sIBId != null)
                    oMnm.OMaddData(54014, sIBId);


                // The settings bytes are read into the message, and oUserSettings is left
                // unchanged on every path.
                oMnm.OMaddData(54346, oUserSettings);
                oMnm.OMaddData(54036, sUserType);
                oMnm.OMaddData(31804, "17.109.0.0");

                if (PRI_oIntOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        #region PULL ORDERS

        /// <summary>
        /// Sends a pull-all-orders request scoped to an FCM and clearing firm on the Int engine. It
        /// refuses read-only users and a disconnected main frame before building any fields. Unlike
        /// pullOrdersIB, it sends no IB ID.
        /// </summary>
        public int pullOrdersFCM(string sUserType, string sFcmId, string sClearingFirm, string sWindowName, RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                // The read-only check comes first, so a read-only user sees "Read Only User" even
                // while disconnected.
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }
                // This checks the main frame's DisconnectTimer flag, which is separate from the
                // engine status checked later. A request must pass both checks.
                if (AppMain.PUB_oMainFrame.DisconnectTimer == true)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }

                // The order of fields below is kept as written, and USER_MSG and HOST_NAME from
                // ConfiguationSettings are always added last, just before sending.
                oMnm.OMaddData(0, ClientRequests.CLNT_PULL_ALL_ORDER);
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(31804, "17.109.0.0");
                oMnm.OMaddData(54629, sWindowName);
                oMnm.OMaddData(54013, sFcmId);
                oMnm.OMaddData(53184, sClearingFirm);
                oMnm.OMaddData(54036, sUserType);
                oMnm.OMaddData(54710, "M");
                oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
                oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);


                // If the earlier checks pass but the Int engine is not CONNECTED, the method
                // returns 0 without any message box.
                if (PRI_oIntOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Same flow as pullOrdersFCM, but scoped by IB ID instead of clearing firm.
        /// </summary>
        public int pullOrdersIB(string sUserType, string sFcmId, string sIbId, string sWindowName, RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer == true)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }

                oMnm.OMaddData(0, ClientRequests.CLNT_PULL_ALL_ORDER);
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(31804, "17.109.0.0");
                oMnm.OMaddData(54629, sWindowName);
                oMnm.OMaddData(54013, sFcmId);
                // Field 54014 carries the IB ID here, where pullOrdersFCM sends field 53184 with
                // the clearing firm.
                oMnm.OMaddData(54014, sIbId);
                oMnm.OMaddData(54036, sUserType);
                oMnm.OMaddData(54710, "M");
                oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
                oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);


                if (PRI_oIntOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }


        /// <summary>
        /// Pull-all request for one account, optionally narrowed to one symbol and one transaction
        /// type. It is sent on the Int engine, not on the oOse argument.
        /// </summary>
        public int pullOrders(string sAccountId, string sExch, string sSymbol, string sTransType,
                                string sUserType, string sFcmId, string sIbId, string sWindowName,
                                OmneStreamEngine oOse, RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer == true)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }

                oMnm.OMaddData(0, ClientRequests.CLNT_PULL_ALL_ORDER);
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(31804, "17.109.0.0");
                oMnm.OMaddData(54629, sWindowName);
                oMnm.OMaddData(54008, sAccountId);
                oMnm.OMaddData(54013, sFcmId);
                oMnm.OMaddData(54014, sIbId);
                oMnm.OMaddData(54036, sUserType);

                // The exchange is added only together with the symbol. A null sSymbol drops both
                // fields, even if sExch is set.
                if (sSymbol != null)
                {
                    oMnm.OMaddData(10101, sExch);
                    oMnm.OMaddData(10100, sSymbol);
                }
                // A null sTransType leaves field 12003 out, so the pull is not filtered by
                // transaction type.
                if (sTransType != null)
                {
                    oMnm.OMaddData(12003, sTransType);
                }

                oMnm.OMaddData(54710, "M");
                oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
                oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);

                if (PRI_oIntOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }


        /// <summary>
        /// Pulls one order by order ID on the Int engine, with the same read-only and
        /// DisconnectTimer guards as the pull-all methods.
        /// </summary>
        public int pullSingleOrder(string oAccountId, string oFcmId, string oIbId, string sUsrType, string sOrderId, string sWindowName, RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer == true)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }

                oMnm.OMaddData(0, ClientRequests.CLNT_PULL_ORDER);
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(31804, "17.109.0.0");
                oMnm.OMaddData(54629, sWindowName);
                oMnm.OMaddData(54013, oFcmId);
                oMnm.OMaddData(54014, oIbId);
                oMnm.OMaddData(10300, sOrderId);
                // oAccountId must not be null. ToString on a null reference throws
                // NullReferenceException, which this method does not catch.
                oMnm.OMaddData(54008, oAccountId.ToString());
                oMnm.OMaddData(54036, sUsrType);


                oMnm.OMaddData(54710, "M");
                oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
                oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);


                if (PRI_oIntOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Builds a single link-orders request with one group of fields for each key found in the
        /// order store. It applies the same read-only and connection guards, then sends the request
        /// on the Int engine.
        /// </summary>
        public int LinkOrders(List<string> oKeys, string sWindowName, RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer == true)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }


                oMnm.OMaddData(0, "om_process_link_orders");
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(31804, "17.109.0.0");
                oMnm.OMaddData(54629, sWindowName);

                OrderRecord oRec;
                // Keys are processed in list order. For example, with keys [a, b, c] where b is
                // not in the store, the message holds the a group followed by the c group.
                for (int iX = 0; iX < oKeys.Count; iX++)
                {
                    // A missing key is skipped silently. If no key matches, the request is still
                    // sent with only the header and trailer fields.
                    if (AppMain.PUB_oOrderStore.Contains(oKeys[iX], out oRec))
                    {
                        oMnm.OMaddData(54013, oRec.Get(9));
                        oMnm.OMaddData(54014, oRec.Get(12));
                        oMnm.OMaddData(54008, oRec.Get(2));
                        oMnm.OMaddData(10300, oRec.Get(15));

                        oMnm.OMaddData(54271, "dni");
                        oMnm.OMaddData(54482, "FOCCA");
                    }
                }


                // The trailer fields follow all order groups, so they appear once, after the last
                // group.
                oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
                oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);


                // A 1 result means the link request was queued, not that any orders were linked.
                if (PRI_oIntOStreamEngine.getConnectionStatus() == OmneStreamEngine.CONNECTED)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
                    if (LogRR.PUB_bIsOn) { LogRR.UpdateLog(oMnm, true); }
                    return 1;
                }

                return 0;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }


        #endregion PULL ORDERS
    }
}
