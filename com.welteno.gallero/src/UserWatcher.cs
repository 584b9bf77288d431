/*
 * Fetches and tracks login details on the order connection and, when the price user differs, on
 * the broadcast connection. RqGetLoginInfo issues and counts the requests. The request callback
 * counts replies and calls Profile.UpdateData once the count of replies reaches the count of
 * requests. Watch callbacks pass their data to the main frame as GC handles, and HandleUserData
 * then routes a message to a user or session update by the fields it carries.
 */
using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    [Serializable]
    public class UserWatcher : com.prideren.omne.ose.WatchCb,
                               com.prideren.omne.ose.RqCb
    {
        /// <summary>
        /// Reply and request counts for the current RqGetLoginInfo round; both are reset at its
        /// start, and a match triggers the profile refresh.
        /// </summary>
        private int iCameCount;
        private int iRqCount;

        /// <summary>
        /// Returns 1 once the requests are queued, or 0 if queuing throws; replies arrive later
        /// through notify. The context string tells notify which connection and login details a
        /// reply belongs to.
        /// </summary>
        public int RqGetLoginInfo()
        {
            try
            {
                iCameCount = 0;
                iRqCount = 0;

                Object oContex;
                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = ClientRequests.CLNT_GET_LOGIN_INFO;

                oContex = "Login_Order";
                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, this, oContex);
                ++iRqCount;
                // A second request goes on the broadcast side only when IsDifferentUser holds;
                // otherwise one reply completes the round.
                if (AppMain.PUB_oOmneConn.IsDifferentUser())
                {
                    oContex = "Login_Price";
                    AppMain.PUB_oOmneConn.putBRDRequest(oReqInfo, this, oContex);
                    ++iRqCount;
                }

                return 1;
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
                return 0;
            }
        }

        private void UpdateData(LoginDetails oLoginDetails, ConnectionType oType, OMNM oMnm)
        {
            try
            {
                LoginInfo.UpdateUserInfo(oLoginDetails, oMnm);
                LoginInfo.UpdateUserSession(oType, oMnm);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, Object oContext)
        {
            try
            {
                String sMsg;
                // NH and ERROR_RESULT both drop the pending request from its connection, but only
                // NH counts as a reply. After an error, the round therefore cannot reach
                // Profile.UpdateData through this count.
                int iRes = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                if (iRes == (int)ConnRetCode.NH)
                {
                    if (oContext.ToString() == "Login_Price")
                    {
                        AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    }
                    else
                    {
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    }

                    if (iRqCount == ++iCameCount)
                    {
                        Profile.UpdateData();
                    }
                    return;
                }
                else if (iRes == (int)ConnRetCode.ERROR_RESULT)
                {
                    if (oContext.ToString() == "Login_Price")
                    {
                        AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    }
                    else
                    {
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    }
                    return;
                }

                // Any context other than "Login_Order" is treated as the price login and updates
                // the MKT details.
                if ((oContext as String) == "Login_Order")
                {
                    UpdateData(AppMain.PUB_oLoginDetails, ConnectionType.Order, oMnm);
                }
                else
                {
                    UpdateData(AppMain.PUB_oLoginDetails.MKT, ConnectionType.Price, oMnm);
                }

                if (iRqCount == ++iCameCount)
                {
                    Profile.UpdateData();
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, Object oContext)
        {
            try
            {
                // Pins the context and message with GCHandle.Alloc and passes the handles as
                // wParam and lParam of message 1057; SendMessage returns only after the main frame
                // has handled it.
                User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1057, (IntPtr)((System.Runtime.InteropServices.GCHandle.Alloc(oContext))),
                                        (IntPtr)((System.Runtime.InteropServices.GCHandle.Alloc(oMnm))));
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// oContext must be a boxed ConnectionType, or the cast throws and the exception is logged.
        /// A message with 31003 and 54288 equal to MAITRE_MOD_USER is a user change, 31003 with
        /// 40001 or 40013 is a session update, and anything else is ignored.
        /// </summary>
        public static void HandleUserData(Object oContext, OMNM oMnm)
        {
            try
            {
                if (oMnm.OMgetFieldCount(54288) > 0 &&
                    oMnm.OMgetFieldCount(31003) > 0 &&
                    oMnm.OMgetDataString(54288, 0) == ClientRequests.MAITRE_MOD_USER)
                {
                    HandleModifyUser((ConnectionType)oContext, oMnm);
                }
                else if (oMnm.OMgetFieldCount(31003) > 0)
                {
                    if (oMnm.OMgetFieldCount(40001) > 0 || oMnm.OMgetFieldCount(40013) > 0)
                    {
                        HandleUserSession((ConnectionType)oContext, oMnm);
                    }
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Only Order and Price are handled; any other type returns before the session or profile
        /// is touched.
        /// </summary>
        private static void HandleModifyUser(ConnectionType oType, OMNM oMnm)
        {
            try
            {
                if (oType == ConnectionType.Order)
                {
                    LoginInfo.UpdateUserInfo(AppMain.PUB_oLoginDetails, oMnm);
                }
                else if (oType == ConnectionType.Price)
                {
                    LoginInfo.UpdateUserInfo(AppMain.PUB_oLoginDetails.MKT, oMnm);
                }
                else
                {
                    return;
                }

                LoginInfo.UpdateUserSession(oType, oMnm);
                Profile.UpdateData();
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// The session is updated only for Order or Price, but the profile is refreshed for every
        /// type.
        /// </summary>
        private static void HandleUserSession(ConnectionType oType, OMNM oMnm)
        {
            try
            {
                if ((oType == ConnectionType.Order) || (oType == ConnectionType.Price))
                {
                    LoginInfo.UpdateUserSession(oType, oMnm);
                }
                Profile.UpdateData();
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
    }
}
