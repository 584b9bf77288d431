using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Fetches the fills of one position (account and instrument) into the fill store.
    /// </summary>
    [Serializable()]
    public class FillResponse : RqCb
    {
        private static void AddParam(OmneRequestInfo oRqInfo, int iMnmId, string sValue)
        {
            OmneRequestParams oParam = new OmneRequestParams();
            oParam.PUB_iMnmIdKey = iMnmId;
            oParam.PUB_sValue = sValue == null ? "" : sValue;
            oRqInfo.PUB_oRequestParams.Add(oParam);
        }

        /// <summary>
        /// sAccKey and sToken name the position; bRefresh asks again for fills already loaded.
        /// </summary>
        public int RqGetFills(string sAccKey, string sToken, bool bRefresh)
        {
            try
            {
                AccountRecord oAcc;
                PositionRecord oPos;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc))
                    return 0;

                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = ClientRequests.CLNT_SHOW_FILLS;
                AddParam(oRqInfo, 54008, oAcc.Get(24));
                AddParam(oRqInfo, 54013, AppMain.PUB_oLoginDetails.sFCMID);
                AddParam(oRqInfo, 54014, oAcc.Get(6));
                AddParam(oRqInfo, 54036, AppMain.PUB_oLoginDetails.sUserType);
                if (AppMain.PUB_oPositionStore.Contains(sAccKey + sToken, out oPos))
                {
                    AddParam(oRqInfo, 10100, oPos.Get(PositionRecord.IConstants.TICKER_SYMBOL));
                    AddParam(oRqInfo, 10101, oPos.Get(PositionRecord.IConstants.EXCHANGE));
                }
                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, bRefresh);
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
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }

                // A fill comes in the shape of the fill broadcasts (10300, 50101, 10311).
                IntBrdcastWatcher.HandleData(oMnm);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
