using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// SilentRRStub for requests on the history link: it only ends the request.
    /// </summary>
    public class SilentRRStubHis : RqCb
    {
        public static RqCb PRI_oRqcb = new SilentRRStubHis();

        protected SilentRRStubHis()
        {
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                if (iStatus == 0 || iStatus == -1)
                    AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
