/*
 * Asks the broadcast channel whether there is an aggregator, then queues CompleteAggInfo on the
 * main frame once the reply is checked. RqGetAggregatorInfo registers this object as the callback,
 * so the connection later calls notify with the reply. Only the 0 and -1 check results finish the
 * request.
 */
using com.welteno.gallero;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;

namespace com.welteno.gallero
{
    public class AggregatorInfo : RqCb
    {


        public int RqGetAggregatorInfo()
        {
            try
            {
                OmneRequestInfo oOmneInfo = new OmneRequestInfo();
                oOmneInfo.PUB_sRequestName = "is_there_an_aggregator";
                // The context is null because notify keeps no per-request state. The return of 1
                // only means the request was queued, not that it was answered.
                AppMain.PUB_oOmneConn.putBRDRequest(oOmneInfo, this, null);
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
                string sErrMsg;
                var strResult = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrMsg);

                // Any result other than 0 or -1 leaves the request registered and the flag
                // unchanged.
                if (strResult == 0)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    // BeginInvoke marshals CompleteAggInfo onto the main frame's UI thread.
                    AppMain.PUB_oMainFrame.BeginInvoke((System.Windows.Forms.MethodInvoker) AppMain.PUB_oMainFrame.CompleteAggInfo);
                    return;
                }
                else if (strResult == -1)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    // Only the -1 outcome sets the aggregated flag; the 0 path completes without
                    // touching it.
                    ConfiguationSettings.IS_AGGREGATED_RR = true;
                    AppMain.PUB_oMainFrame.BeginInvoke((System.Windows.Forms.MethodInvoker) AppMain.PUB_oMainFrame.CompleteAggInfo);
                }
                
            }

            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


    }
}
