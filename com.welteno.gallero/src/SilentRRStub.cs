using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;

namespace com.welteno.gallero
{
    /// <summary>
    /// Callback for requests whose replies need no handling here (their results come back on the
    /// broadcast watches): it only ends the request, without telling the user of a failure.
    /// </summary>
    public class SilentRRStub : RqCb
    {
        public static RqCb PRI_oRqcb = new SilentRRStub();

        protected SilentRRStub()
        {
        }

        /// <summary>
        /// Asks again for the positions, and with them the P&amp;L, of one account, or of every
        /// account when sAccKey is null.
        /// </summary>
        public static void RefreshPL(string sAccKey = null)
        {
            try
            {
                AccountRecord oAcc;
                string[] sKeys = sAccKey == null ? AppMain.PUB_oAccountStore.GetKeys() : new string[] { sAccKey };
                for (int i = 0; i < sKeys.Length; i++)
                {
                    if (AppMain.PUB_oAccountStore.Contains(sKeys[i], out oAcc))
                        AppMain.PUB_oPosResponse.RqGetPositions(sKeys[i], oAcc.Get(24), oAcc.Get(6), "refresh");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Turns the limits enforcement (57006) of the row's IB to the opposite of its "Exposure
        /// Status" cell.
        /// </summary>
        public static void ToggleIBLimits(CellRow oRow)
        {
            try
            {
                SetLimitsFlag(oRow.Cells["IB"].Value as string, MnmIds.MNM_IB_LIMITS_FLAG, GetToggledFlag(oRow));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Turns the limits enforcement (53185) of the logged-in FCM to the opposite of the row's
        /// "Exposure Status" cell.
        /// </summary>
        public static void ToggleFCMLimits(CellRow oRow)
        {
            try
            {
                SetLimitsFlag(null, MnmIds.MNM_CLEARING_FIRM_LIMITS_FLAG, GetToggledFlag(oRow));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends the FCM's limits enforcement as the row shows it: its "Exposure Status" cell, or
        /// its first cell when it has none.
        /// </summary>
        public static void UpdateFCMLimits(CellRow oRow)
        {
            try
            {
                Cell oCell = oRow.Cells["Exposure Status"] ?? oRow.Cells[0];
                string sFlag = oCell.Value as string;
                if (!String.IsNullOrEmpty(sFlag))
                    SetLimitsFlag(null, MnmIds.MNM_CLEARING_FIRM_LIMITS_FLAG, sFlag.ToLower());
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private static string GetToggledFlag(CellRow oRow)
        {
            return oRow.Cells["Exposure Status"].Value as string == "Disabled" ? "enabled" : "disabled";
        }

        /// <summary>
        /// The risk management request at IB level (54013, 54014) or, with no IB given, FCM level
        /// (54013, 53184): the server publishes the new flag, which the dashboards show.
        /// </summary>
        private static void SetLimitsFlag(string sIBId, int iFlagField, string sFlag)
        {
            OmneRequestInfo oRequestInfo = new OmneRequestInfo();
            oRequestInfo.PUB_sRequestName = ClientRequests.CLNT_SET_ACC_RMS_SETTING;

            OmneRequestParams oRequestParam = new OmneRequestParams();
            oRequestParam.PUB_iMnmIdKey = MnmIds.MNM_FCM_ID;
            oRequestParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
            oRequestInfo.PUB_oRequestParams.Add(oRequestParam);

            oRequestParam = new OmneRequestParams();
            oRequestParam.PUB_iMnmIdKey = sIBId != null ? MnmIds.MNM_IB_ID : MnmIds.MNM_CLEARING_FIRM_ID;
            oRequestParam.PUB_sValue = sIBId ?? AppMain.PUB_oLoginDetails.sFCMID;
            oRequestInfo.PUB_oRequestParams.Add(oRequestParam);

            oRequestParam = new OmneRequestParams();
            oRequestParam.PUB_iMnmIdKey = iFlagField;
            oRequestParam.PUB_sValue = sFlag;
            oRequestInfo.PUB_oRequestParams.Add(oRequestParam);

            AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null);
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                if (iStatus == 0 || iStatus == -1)
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
