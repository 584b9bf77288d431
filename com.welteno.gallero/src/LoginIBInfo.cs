/*
 * Loads introducing-broker records for the signed-in user into AppMain.PUB_oIBStore and finishes
 * the main frame's IB-info step. RqGetIBInfo picks a request by user type: type "1" lists IBs for
 * the FCM, types "2" and "3" ask for one broker's info, and any other type completes at once.
 * Replies arrive in notify, which routes them by request name to a handler that creates or updates
 * an IBRecord under a token built from the FCM ID and an IB ID. Once a list or broker request
 * ends, SubscribeForIB registers for later changes. GetIBInfo then sends get_ib_info for each
 * stored record, and HandleIBInfo fills only records that already exist.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Windows.Forms;

    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    [Serializable]
    public class LoginIBInfo : RqCb
    {
        /// <summary>
        /// Shared by the senders and by notify, which ends get_ib_info requests without subscribing
        /// or completing the IB-info step.
        /// </summary>
        private const string GET_IB_INFO = "get_ib_info";

        /// <summary>
        /// Returns 1 when a request was sent or the step was completed directly, 0 when an
        /// exception was logged; user types are compared as strings.
        /// </summary>
        public int
        RqGetIBInfo()
        {
            try
            {
                switch (AppMain.PUB_oLoginDetails.sUserType)
                {
                    case "1":
                        return this.RqGetIBInfoFCMAdmin();
                    
                    case "2":
                        return this.RqBrokerInfo();

                    case "3":
                        return this.RqBrokerInfo();
                    
                    // Unrecognised user types send nothing, and CompleteIBInfo runs synchronously
                    // on the caller's thread.
                    default:
                        AppMain.PUB_oMainFrame.CompleteIBInfo();
                        return 1;
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }

        }

        /// <summary>
        /// Sends list_ibs with the FCM ID in field 54013 and the user type in field 54036; each
        /// data reply reaches HandleListIBs.
        /// </summary>
        private int
        RqGetIBInfoFCMAdmin()
        {
            OmneRequestInfo oRqInfo;
            OmneRequestParams oRqParams;

            try
            {
                // Repeats the user-type test, so a direct call for any type other than "1"
                // completes the step without sending.
                if (AppMain.PUB_oLoginDetails.sUserType != 1.ToString())
                {
                    {
                        AppMain.PUB_oMainFrame.CompleteIBInfo();
                        return 1;
                    }
                }

                oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = "list_ibs";

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54013;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54036;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, null);

                return 1;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Sends get_ib_info for the login's own IB, or completes the step at once when the login
        /// has no IB ID.
        /// </summary>
        private int
        RqGetIBInfoIBAdmin()
        {
            OmneRequestInfo oRqInfo;
            OmneRequestParams oRqParams;

            try
            {
                if (AppMain.PUB_oLoginDetails.sIBID == null)
                {
                    AppMain.PUB_oMainFrame.CompleteIBInfo();
                    return 1;
                }

                oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = GET_IB_INFO;

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54014;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54013;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54036;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, null);

                return 1;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Sends get_ib_info for one IB ID. Unlike the other senders it returns 0 for an empty ID
        /// and never calls CompleteIBInfo, since get_ib_info replies do not finish the step.
        /// </summary>
        private int
        RqGetIBInfo(string sIBId)
        {
            OmneRequestInfo oRqInfo;
            OmneRequestParams oRqParams;

            try
            {
                if (MainFrame.IsEmpty(sIBId))
                {
                    return 0;
                }

                oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = GET_IB_INFO;

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54014;
                oRqParams.PUB_sValue = sIBId;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54013;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);


                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54036;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, null);
                return 1;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Serves user types "2" and "3": sends get_broker_info for the login's IB ID, or completes
        /// at once when that ID is null.
        /// </summary>
        private int
        RqBrokerInfo()
        {
            OmneRequestInfo oRqInfo;
            OmneRequestParams oRqParams;

            try
            {
                if (AppMain.PUB_oLoginDetails.sIBID == null)
                {
                    AppMain.PUB_oMainFrame.CompleteIBInfo();
                    return 1;
                }

                oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = "get_broker_info";

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54014;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54013;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54036;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, null);

                return 1;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Reply callback for every request this class sends. Check results 0 and -1 both end the
        /// request; any other result is data routed by request name.
        /// </summary>
        public void
        notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                int iRet;
                string sStatus;
                string sRqName;


                iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sStatus);

                // The request name decides both whether ending the request completes the IB-info
                // step and which handler receives the data.
                sRqName = oOMReq.OMgetRequest();

                if (iRet == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    // get_ib_info requests are sent once per stored IB by GetIBInfo, so their end
                    // neither subscribes nor completes the step; only list_ibs and get_broker_info
                    // endings do.
                    if (sRqName != GET_IB_INFO)
                    {
                        SubscribeForIB();

                        // BeginInvoke queues CompleteIBInfo on the main frame's UI thread rather
                        // than running it on the callback's thread.
                        AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteIBInfo));
                    }

                    return;
                }
                else if (iRet == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    if (sRqName != GET_IB_INFO)
                    {
                        SubscribeForIB();

                        AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteIBInfo));
                    }

                    return;
                }

                if (sRqName == "list_ibs")
                {
                    this.HandleListIBs(oMnm);
                }
                else if (sRqName == "get_broker_info")
                {
                    // The IB ID is read from field 54014 of the original request message, not the
                    // reply, so the data is stored for the IB that was asked for.
                    this.HandleBrokerInfo(oOMReq.OMgetRqNM().OMgetDataString(54014, 0), oMnm);
                }

                // A separate if rather than else-if; the three names differ, so at most one
                // handler runs.
                if (sRqName == GET_IB_INFO)
                {
                    this.HandleIBInfo(oOMReq.OMgetRqNM().OMgetDataString(54014, 0), oMnm);
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// User type "2" puts its own IB ID in field 54014 and other types leave it null. Only type
        /// "1" gets the first subscription on fields 54275, 54131 and 54276; every type except "3"
        /// gets the four later ones, two through SubscribeToInt and two through SubscribeToRMS with
        /// the RMS handler, so type "3" ends with no subscription.
        /// </summary>
        public static void
        SubscribeForIB()
        {
            int[] iFields;
            string[] sValues;
            string sIBForSubscribe;
            WatchInfo oInfo;

            try
            {
                if (AppMain.PUB_oLoginDetails.sUserType == 2.ToString())
                {
                    sIBForSubscribe = AppMain.PUB_oLoginDetails.sIBID;
                }
                else
                {
                    sIBForSubscribe = null;
                }

                iFields = new int[] { 54013, 54014, 54275, 54131, 54276 };
                // Values line up with iFields by position; only the FCM ID is given a value.
                sValues = new string[] { AppMain.PUB_oLoginDetails.sFCMID, null, null, null, null };

                if (AppMain.PUB_oLoginDetails.sUserType == 1.ToString())
                {
                    AppMain.PUB_oOmneConn.SubscribeToInt(iFields, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oInfo);
                }

                if (AppMain.PUB_oLoginDetails.sUserType != 3.ToString())
                {
                    iFields = new int[] { 54013, 54014, 57006 };
                    sValues = new string[] { AppMain.PUB_oLoginDetails.sFCMID, sIBForSubscribe, null };
                    AppMain.PUB_oOmneConn.SubscribeToInt(iFields, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oInfo);

                    iFields = new int[] { 54013, 54014, 56971 };
                    sValues = new string[] { AppMain.PUB_oLoginDetails.sFCMID, sIBForSubscribe, null };
                    AppMain.PUB_oOmneConn.SubscribeToInt(iFields, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oInfo);

                    iFields = new int[] { 54013, 54014, 57007 };
                    sValues = new string[] { AppMain.PUB_oLoginDetails.sFCMID, sIBForSubscribe, null };
                    AppMain.PUB_oOmneConn.SubscribeToRMS(iFields, sValues, AppMain.PUB_oRMSElseRoutineHandler, null, out oInfo);

                    iFields = new int[] { 54013, 54014, 57008 };
                    sValues = new string[] { AppMain.PUB_oLoginDetails.sFCMID, sIBForSubscribe, null };
                    AppMain.PUB_oOmneConn.SubscribeToRMS(iFields, sValues, AppMain.PUB_oRMSElseRoutineHandler, null, out oInfo);
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends one get_ib_info request per key in PUB_oIBStore, using field 0 of each key from
        /// MainFrame.getIBField as the IB ID. A null key array sends nothing, RqGetIBInfo skips
        /// keys whose ID is empty, and its return values are ignored.
        /// </summary>
        public void
        GetIBInfo()
        {
            string[] sKeys;

            try
            {
                sKeys = AppMain.PUB_oIBStore.GetKeys();

                if (sKeys == null)
                {
                    return;
                }

                for (int iCtr = 0; iCtr < sKeys.Length; iCtr++)
                {
                    this.RqGetIBInfo(MainFrame.getIBField(sKeys[iCtr], 0));
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Handles one list_ibs record and ignores a message without field 54014. An existing
        /// record under the token is reused, otherwise a new one is made; slot 0 gets the IB ID,
        /// slot 1 gets field 54275 when present, and Add writes it back.
        /// </summary>
        private void
        HandleListIBs(OMNM oMnm)
        {
            try
            {
                string sIbKey;
                string sIbId;
                string sFCMID;
                IBRecord oRecord;
                int[,] iFieldMap = IBStore.PUB_iFieldMapRR;

                if (oMnm.OMgetFieldCount(54014) > 0)
                {
                    sFCMID = AppMain.PUB_oLoginDetails.sFCMID;
                    sIbId = oMnm.OMgetDataString(54014, 0);

                    sIbKey = AppMain.generateToken(sFCMID, sIbId);

                    if (AppMain.PUB_oIBStore.Contains(sIbKey, out oRecord) == false)
                    {
                        oRecord = new IBRecord();
                    }
                }
                else
                {
                    return;
                }

                // sIbId and sIbKey are assigned only on the branch above and the else returns, so
                // both are set here.
                oRecord.Set(0, sIbId);

                if (oMnm.OMgetFieldCount(54275) > 0)
                {
                    oRecord.Set(1, oMnm.OMgetDataString(54275, 0));
                }

                AppMain.PUB_oIBStore.Add(sIbKey, oRecord);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Slot 0 gets the IB ID from the request message and slot 1 gets field 54275 from the
        /// reply, and slot 1 is also copied to the login details as the IB name.
        /// </summary>
        private void
        HandleBrokerInfo(string sIBId, OMNM oMnm)
        {
            try
            {
                IBRecord oRecord;
                string sToken;
                string sFCMID;
                int[,] iFieldMap = IBStore.PUB_iFieldMapRR;

                sFCMID = AppMain.PUB_oLoginDetails.sFCMID;

                sToken = AppMain.generateToken(sFCMID, sIBId);

                if (AppMain.PUB_oIBStore.Contains(sToken, out oRecord) == false)
                {
                    oRecord = new IBRecord();
                }

                oRecord.Set(0, sIBId);
                oRecord.Set(1, oMnm.OMgetDataString(54275, 0));
                // Read back from the record, so it equals the value just set from field 54275.
                AppMain.PUB_oLoginDetails.sIbName = oRecord.Get(1);

                AppMain.PUB_oIBStore.Add(sToken, oRecord);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Copies reply fields into the record through IBStore.PUB_iFieldMapRR, whose rows pair a
        /// record slot in column 0 with a message field ID in column 1. Example: a row {3, F} with
        /// field F holding "x" sets slot 3 to "x"; if F is absent or empty, slot 3 keeps its
        /// previous value.
        /// </summary>
        private void
        HandleIBInfo(string sIBId, OMNM oMnm)
        {
            try
            {
                IBRecord oRecord;
                string sToken;
                string sFCMID;
                int iLength;
                int iInnerCtr;
                string sValue;
                int[,] iFieldMap = IBStore.PUB_iFieldMapRR;

                sFCMID = AppMain.PUB_oLoginDetails.sFCMID;

                sToken = AppMain.generateToken(sFCMID, sIBId);

                // if we don't find this record already, it means that this is an orphaned data response
                // we never asked for this, so discard it
                if (AppMain.PUB_oIBStore.Contains(sToken, out oRecord) == false)
                {
                    return;
                }

                // GetLength(0) is the number of rows, each one slot-to-field mapping.
                iLength = iFieldMap.GetLength(0);

                for (iInnerCtr = 0; iInnerCtr < iLength; iInnerCtr++)
                {
                    if (oMnm.OMgetFieldCount(iFieldMap[iInnerCtr, 1]) > 0)
                    {
                        sValue = oMnm.OMgetDataString(iFieldMap[iInnerCtr, 1], 0);

                        // Empty strings are skipped, so a blank field in the reply never clears a
                        // value the record already holds.
                        if (sValue.Length > 0)
                        {
                            oRecord.Set(iFieldMap[iInnerCtr, 0], sValue);
                        }
                    }
                }

                AppMain.PUB_oIBStore.Add(sToken, oRecord);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Applies the same field-map copy as HandleIBInfo, but to the login's own IB. It returns
        /// early when the FCM ID or IB ID is null, creates the record when missing, and sets slot 0
        /// to the IB ID.
        /// </summary>
        private void
        HandleOrphanResponseData(OMNM oMnm)
        {
            try
            {
                IBRecord oRecord;
                string sToken;
                string sFCMID;
                string sIBID;
                int iLength;
                int iInnerCtr;
                string sValue;
                int[,] iFieldMap = IBStore.PUB_iFieldMapRR;

                if ((sFCMID = AppMain.PUB_oLoginDetails.sFCMID) == null)
                {
                    return;
                }

                if ((sIBID = AppMain.PUB_oLoginDetails.sIBID) == null)
                {
                    return;
                }

                sToken = AppMain.generateToken(sFCMID, sIBID);

                // Not important to find out whether record exists, as we are just setting values
                if (AppMain.PUB_oIBStore.Contains(sToken, out oRecord) == false)
                {
                    oRecord = new IBRecord();
                }

                oRecord.Set(0, sIBID);

                iLength = iFieldMap.GetLength(0);

                for (iInnerCtr = 0; iInnerCtr < iLength; iInnerCtr++)
                {
                    if (oMnm.OMgetFieldCount(iFieldMap[iInnerCtr, 1]) > 0)
                    {
                        sValue = oMnm.OMgetDataString(iFieldMap[iInnerCtr, 1], 0);

                        if (sValue.Length > 0)
                        {
                            oRecord.Set(iFieldMap[iInnerCtr, 0], sValue);
                        }
                    }
                }

                // Slot 1 may come from the field map or remain from the stored record; whichever
                // value it holds becomes the login's IB name.
                AppMain.PUB_oLoginDetails.sIbName = oRecord.Get(1);

                AppMain.PUB_oIBStore.Add(sToken, oRecord);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
