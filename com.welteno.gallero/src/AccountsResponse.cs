using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Loads the accounts the login may see into the account store and subscribes their order,
    /// fill, account and risk updates.
    /// </summary>
    [Serializable()]
    public class AccountsResponse : RqCb
    {
        /// <summary>
        /// True when the last account list asked for inactive accounts too. While it is false,
        /// showing inactive accounts needs a restart.
        /// </summary>
        public static bool RqInactiveSent = false;
        public static event MethodInvoker OnInactiveAccountsFetched;

        private static WatchInfo PRI_oWatchAcc, PRI_oWatchRMS, PRI_oWatchAccRef, PRI_oWatchAssign;

        private static void AddParam(OmneRequestInfo oRqInfo, int iMnmId, string sValue)
        {
            OmneRequestParams oParam = new OmneRequestParams();
            oParam.PUB_iMnmIdKey = iMnmId;
            oParam.PUB_sValue = sValue == null ? "" : sValue;
            oRqInfo.PUB_oRequestParams.Add(oParam);
        }

        /// <summary>
        /// Lists the accounts of the FCM (user type 1), of the IB (type 2) or of the user
        /// (type 3). sContext "reconnected" reloads them after a reconnect.
        /// </summary>
        public int RqGetAccounts(string sContext)
        {
            try
            {
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                bool bHide = AppMain.PUB_oGlobalOptions.HideInactiveAccounts;
                // FCM and IB users list their active accounts only when inactive ones are hidden;
                // a trader's list always holds all of them.
                switch (AppMain.PUB_oLoginDetails.sUserType)
                {
                    case "1":
                        oRqInfo.PUB_sRequestName = bHide ? ClientRequests.CLNT_LS_ACC_FCM_BY_STATUS : ClientRequests.CLNT_LS_ACCOUNTS_FCM;
                        break;
                    case "2":
                        oRqInfo.PUB_sRequestName = bHide ? ClientRequests.CLNT_LS_ACC_IB_BY_STATUS : ClientRequests.CLNT_LS_ACCOUNTS_IB;
                        break;
                    default:
                        oRqInfo.PUB_sRequestName = ClientRequests.CLNT_LS_ACC_FOR_USR;
                        bHide = false;
                        break;
                }
                AddParam(oRqInfo, 54013, AppMain.PUB_oLoginDetails.sFCMID);
                if (AppMain.PUB_oLoginDetails.sUserType != "1")
                    AddParam(oRqInfo, 54014, AppMain.PUB_oLoginDetails.sIBID);
                AddParam(oRqInfo, 31003, AppMain.PUB_oLoginDetails.sUser);
                AddParam(oRqInfo, 54036, AppMain.PUB_oLoginDetails.sUserType);
                if (bHide)
                    AddParam(oRqInfo, 54003, "active");
                RqInactiveSent = !bHide;

                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, sContext);
                return 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Details of one account; sContext "account_info" files them in the account store,
        /// "account_info_ref" in the reference store.
        /// </summary>
        public int RqGetAccountInfo(string sIBId, string sAccountId, string sContext)
        {
            try
            {
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = ClientRequests.CLNT_GET_ACC_INFO;
                AddParam(oRqInfo, 54008, sAccountId);
                AddParam(oRqInfo, 54013, AppMain.PUB_oLoginDetails.sFCMID);
                AddParam(oRqInfo, 54014, sIBId);
                AddParam(oRqInfo, 54036, AppMain.PUB_oLoginDetails.sUserType);
                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, sContext);
                return 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                int iRetVal;
                string sReason;
                string sContext = oContext as string;

                iRetVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sReason);
                if (iRetVal == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    // Without its accounts the login cannot go on.
                    if (sContext == null)
                    {
                        AppMain.pMessage(sReason, MessageBoxIcon.Error);
                        MainFrame.ApplicationExitNoOSE(true);
                    }
                    return;
                }
                else if (iRetVal == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    if (sContext == null)
                    {
                        AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteAccounts));
                        if (RqInactiveSent && OnInactiveAccountsFetched != null)
                            AppMain.PUB_oMainFrame.BeginInvoke(OnInactiveAccountsFetched);
                    }
                    else if (sContext == "reconnected")
                        AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteAccountsReconnect));
                    return;
                }

                if (sContext == "account_info_ref")
                    HandleAccount(oMnm, AppMain.PUB_oAccountStoreRef, true);
                else
                    HandleAccount(oMnm, AppMain.PUB_oAccountStore, false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Files one account of a reply. The key is IB id and account id; a new account is
        /// subscribed for its updates.
        /// </summary>
        private static void HandleAccount(OMNM oMnm, AccountsStore oStore, bool bRef)
        {
            try
            {
                AccountRecord oAcc;
                string sAccNo, sIBID, sAccKey, sValue;
                int[,] iAccountFieldMap = AccountsStore.PUB_iFieldMapRR;
                bool bNew = false;

                if (oMnm.OMgetFieldCount(54008) == 0)
                    return;
                sAccNo = oMnm.OMgetDataString(54008, 0);
                if (oMnm.OMgetFieldCount(54014) > 0)
                    sIBID = oMnm.OMgetDataString(54014, 0);
                else
                    sIBID = AppMain.PUB_oLoginDetails.sIBID;
                sAccKey = AppMain.GenerateAccKey(sIBID, sAccNo);

                if (!oStore.Contains(sAccKey, out oAcc))
                {
                    oAcc = new AccountRecord();
                    bNew = true;
                }

                int iSize = iAccountFieldMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iAccountFieldMap[i, 1], 0);
                    if (sValue != null)
                        oAcc.Set(iAccountFieldMap[i, 0], sValue);
                }
                oAcc.Set(24, sAccNo);
                oAcc.Set(6, sIBID);

                if (oMnm.OMgetFieldCount(54397) > 0)
                    oAcc.SetVolParams(oMnm.OMgetDataString(54397, 0));

                NotifyMsgAcc oMessage = new NotifyMsgAcc();
                oMessage.sKey = sAccKey;
                oMessage.iMessage = bNew ? 109 : 110;

                if (bRef)
                {
                    if (oMnm.OMgetFieldCount(54003) > 0)
                        oStore.SetStatusRef(sAccKey, oAcc, oMnm.OMgetDataString(54003, 0), oMessage);
                    oAcc.Set(60, AppMain.CreateFormattedAccountId(oAcc));
                    oStore.AddRef(sAccKey, oAcc, oMessage);
                    return;
                }

                if (oMnm.OMgetFieldCount(54003) > 0)
                    oStore.SetStatus(sAccKey, oAcc, oMnm.OMgetDataString(54003, 0), oMessage);
                oAcc.Set(60, AppMain.CreateFormattedAccountId(oAcc));
                oStore.Add(sAccKey, oAcc, oMessage);

                // Accounts of the first load are subscribed once the list is complete
                // (SubscribeToHandleAccount); later ones one by one.
                if (AppMain.PUB_bLoginComplete && oAcc.PUB_oWatchInt == null)
                {
                    SubscribeForAccountINT(oAcc);
                    SubscribeForAccountRMS(oAcc);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Account additions and changes of the login's FCM (and IB), and the orders and fills of
        /// every account loaded.
        /// </summary>
        public static void SubscribeToHandleAccount()
        {
            try
            {
                if (PRI_oWatchAcc == null)
                    AppMain.PUB_oOmneConn.SubscribeToInt(new int[] { 54013, 54014, 54008, 54288 },
                        new string[] { AppMain.PUB_oLoginDetails.sFCMID, IBFilter(), null, null },
                        AppMain.PUB_oIntElseRoutineHandler, null, out PRI_oWatchAcc);

                AccountRecord oAcc;
                string[] sKeys = AppMain.PUB_oAccountStore.GetKeys();
                for (int i = 0; i < sKeys.Length; i++)
                {
                    if (AppMain.PUB_oAccountStore.Contains(sKeys[i], out oAcc) && oAcc.PUB_oWatchInt == null)
                        SubscribeForAccountINT(oAcc);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Risk updates (P&amp;L, limits, positions) of every account loaded.
        /// </summary>
        public static void SubscribeToHandleRMS()
        {
            try
            {
                if (PRI_oWatchRMS == null)
                    AppMain.PUB_oOmneConn.SubscribeToRMS(new int[] { 54013, 54014 },
                        new string[] { AppMain.PUB_oLoginDetails.sFCMID, IBFilter() },
                        AppMain.PUB_oRMSElseRoutineHandler, null, out PRI_oWatchRMS);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// With selective load only account changes are watched; orders and risk are subscribed
        /// account by account when a window asks for one.
        /// </summary>
        public static void SubscribeToHandleAccountRef()
        {
            try
            {
                if (PRI_oWatchAccRef == null)
                    AppMain.PUB_oOmneConn.SubscribeToInt(new int[] { 54013, 54014, 54002, 54003 },
                        new string[] { AppMain.PUB_oLoginDetails.sFCMID, IBFilter(), null, null },
                        AppMain.PUB_oIntElseRoutineHandler, null, out PRI_oWatchAccRef);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Accounts assigned to or removed from the logged-in user.
        /// </summary>
        public static void SubscribeToHandleAssignAccount()
        {
            try
            {
                if (PRI_oWatchAssign == null)
                    AppMain.PUB_oOmneConn.SubscribeToInt(new int[] { 31003, 54288 },
                        new string[] { AppMain.PUB_oLoginDetails.sUser, null },
                        AppMain.PUB_oIntElseRoutineHandler, null, out PRI_oWatchAssign);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public static void SubscribeForAccountINT(AccountRecord oAcc)
        {
            try
            {
                AppMain.PUB_oOmneConn.SubscribeToInt(new int[] { 54014, 54008 },
                    new string[] { oAcc.Get(6), oAcc.Get(24) },
                    AppMain.PUB_oIntElseRoutineHandler, null, out oAcc.PUB_oWatchInt);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public static void SubscribeForAccountRMS(AccountRecord oAcc)
        {
            try
            {
                WatchInfo oWatch;
                // With the firm-wide risk watch in place every account is already covered.
                if (PRI_oWatchRMS != null)
                    return;
                AppMain.PUB_oOmneConn.SubscribeToRMS(new int[] { 54014, 54008 },
                    new string[] { oAcc.Get(6), oAcc.Get(24) },
                    AppMain.PUB_oRMSElseRoutineHandler, null, out oWatch);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The IB a subscription is limited to: none for an FCM user.
        /// </summary>
        private static string IBFilter()
        {
            return AppMain.PUB_oLoginDetails.sUserType == "1" ? null : AppMain.PUB_oLoginDetails.sIBID;
        }
    }
}
