using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Fetches the positions (and P&amp;L) of one account at a time into the position store. Count
    /// holds the number of accounts whose list has not ended yet; when the last one ends the
    /// position store is told the positions are complete.
    /// </summary>
    [Serializable()]
    public class PosResponse : RqCb
    {
        public int Count = 0;

        private static void AddParam(OmneRequestInfo oRqInfo, int iMnmId, string sValue)
        {
            OmneRequestParams oParam = new OmneRequestParams();
            oParam.PUB_iMnmIdKey = iMnmId;
            oParam.PUB_sValue = sValue == null ? "" : sValue;
            oRqInfo.PUB_oRequestParams.Add(oParam);
        }

        public int RqGetPositions(string sAccKey, string sAccountId, string sIBId, string sContext)
        {
            try
            {
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = ClientRequests.CLNT_SHOW_POS;
                AddParam(oRqInfo, 54008, sAccountId);
                AddParam(oRqInfo, 54013, AppMain.PUB_oLoginDetails.sFCMID);
                AddParam(oRqInfo, 54014, sIBId);
                AddParam(oRqInfo, 54036, AppMain.PUB_oLoginDetails.sUserType);

                if (AppMain.PUB_oPositionStore.PUB_bPosCompleted)
                    Count++;
                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, sContext == null ? sAccKey : sContext);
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
                    AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(OneListEnded));
                    return;
                }

                // Positions and account P&L come in the shape of the risk updates.
                AppMain.PUB_oRMSElseRoutineHandler.HandleData(oMnm);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void OneListEnded()
        {
            try
            {
                if (Count > 0)
                    Count--;
                if (Count == 0 && !AppMain.PUB_oPositionStore.PUB_bPosCompleted)
                    AppMain.PUB_oPositionStore.PosComplete();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
