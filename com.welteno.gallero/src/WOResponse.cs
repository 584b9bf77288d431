using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Fetches the working orders of one account at a time into the order store. Count holds the
    /// number of accounts whose list has not ended yet; when the last one ends the order store is
    /// told the working orders are complete.
    /// </summary>
    [Serializable()]
    public class WOResponse : RqCb
    {
        public int Count = 0;

        /// <summary>
        /// Raised once the orders of every account have been fetched after login (Fetch All).
        /// </summary>
        public static event MethodInvoker OnFetchAll;

        private static void AddParam(OmneRequestInfo oRqInfo, int iMnmId, string sValue)
        {
            OmneRequestParams oParam = new OmneRequestParams();
            oParam.PUB_iMnmIdKey = iMnmId;
            oParam.PUB_sValue = sValue == null ? "" : sValue;
            oRqInfo.PUB_oRequestParams.Add(oParam);
        }

        public int RqGetWOrders(string sAccountId, string sIBId, string sContext)
        {
            try
            {
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = ClientRequests.CLNT_SHOW_ORDERS;
                AddParam(oRqInfo, 54008, sAccountId);
                AddParam(oRqInfo, 54013, AppMain.PUB_oLoginDetails.sFCMID);
                AddParam(oRqInfo, 54014, sIBId);
                AddParam(oRqInfo, 54036, AppMain.PUB_oLoginDetails.sUserType);

                // After login each list asked for is counted here; during login MainFrame sets
                // the count for all accounts before asking.
                if (AppMain.PUB_oOrderStore.PUB_bWOCompleted)
                    Count++;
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

                iRetVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sReason);
                if (iRetVal == 0 || iRetVal == -1)
                {
                    // An account whose list failed counts as done, so the login is not held.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(OneListEnded));
                    return;
                }

                IntBrdcastWatcher.HandleData(oMnm);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs on the main frame's thread, so Count changes in one place only.
        /// </summary>
        private void OneListEnded()
        {
            try
            {
                if (Count > 0)
                    Count--;
                if (Count != 0)
                    return;
                if (!AppMain.PUB_oOrderStore.PUB_bWOCompleted)
                {
                    AppMain.PUB_oOrderStore.WOComplete();
                }
                else
                {
                    ActualOrders.PUB_oFetchAll = true;
                    if (OnFetchAll != null)
                        OnFetchAll();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
