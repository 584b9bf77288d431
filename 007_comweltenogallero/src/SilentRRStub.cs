using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;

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
