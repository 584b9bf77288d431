namespace com.welteno.gallero
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Holds the exchanges the firm is entitled to, keyed by exchange name. EntitlementInfo falls
    /// back on it for exchanges the user's own list lacks.
    /// </summary>
    [Serializable]
    public class EntitlementFirmInfo : RqCb
    {
        public static SortedList PUB_oFirmExchanges = new SortedList();

        public delegate void EntitlementHandler(string sExchange);
        public static event EntitlementHandler OnFirmEntitlementAdded;
        public static event EntitlementHandler OnFirmEntitlementRemoved;

        public int
        RqGetFirmEntitlements()
        {
            OmneRequestInfo oRqInfo;
            OmneRequestParams oRqParams;

            try
            {
                PUB_oFirmExchanges.Clear();

                oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = ClientRequests.GET_FRM_EXCH;

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54013;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                AppMain.PUB_oOmneConn.putBRDINTRequest(oRqInfo, this, null);
                return 1;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// With bTryUpper an exchange listed in upper case also matches, and sExchange is given
        /// back in that form.
        /// </summary>
        public static bool
        ValidateExchange(ref string sExchange, bool bTryUpper)
        {
            try
            {
                if (sExchange == null)
                    return false;

                if (PUB_oFirmExchanges.ContainsKey(sExchange))
                    return true;

                if (bTryUpper)
                {
                    string sTempExch = sExchange.ToUpper();
                    if (PUB_oFirmExchanges.ContainsKey(sTempExch))
                    {
                        sExchange = sTempExch;
                        return true;
                    }
                }
                return false;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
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

                if (iRet == 0 || iRet == -1)
                {
                    AppMain.PUB_oOmneConn.removeBrdIntRequest(oOMReq);
                    AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteEntitlements2));
                    return;
                }

                HandleEntitlements(oMnm);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// "enabled" in 53400 adds the exchange of 10101, anything else removes it.
        /// </summary>
        public static void
        HandleEntitlements(OMNM oMnm)
        {
            try
            {
                string sExchange;

                if (oMnm.OMgetFieldCount(10101) == 0)
                    return;

                sExchange = oMnm.OMgetDataString(10101, 0);
                if (oMnm.OMgetDataString(53400, 0) == "enabled")
                {
                    PUB_oFirmExchanges[sExchange] = true;
                    if (OnFirmEntitlementAdded != null)
                        OnFirmEntitlementAdded(sExchange);
                }
                else
                {
                    PUB_oFirmExchanges.Remove(sExchange);
                    if (OnFirmEntitlementRemoved != null)
                        OnFirmEntitlementRemoved(sExchange);
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
