namespace com.welteno.gallero
{
    using System;
    using System.Windows.Forms;

    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Asks whether market data entitlements are enforced for the login's FCM. PUB_bEnabled stays
    /// false (nothing enforced) unless the reply says "enabled".
    /// </summary>
    [Serializable]
    public class EntitlementStatusInfo : RqCb
    {
        public static bool PUB_bEnabled = false;

        public int
        RqGetEntitlementStatus()
        {
            OmneRequestInfo oRqInfo;
            OmneRequestParams oRqParams;

            try
            {
                PUB_bEnabled = false;

                oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = ClientRequests.GET_ENT_STATUS;

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54013;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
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

        public void
        notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                int iRet;
                string sStatus;

                iRet = AppMain.PUB_oCommonFuns.doInitialCheckAllErrors(oMnm, oOMReq, out sStatus);

                // An error (a server without the request included) leaves entitlements
                // unenforced; the login goes on either way.
                if (iRet == 0 || iRet == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteEntitlementStatusInfo));
                    return;
                }

                if (oMnm.OMgetFieldCount(53400) > 0)
                    PUB_bEnabled = String.Compare(oMnm.OMgetDataString(53400, 0), "enabled", true) == 0;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
