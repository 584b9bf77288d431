/*
 * Loads the indicator source catalog and raises OnGotSources when loading ends. RqGetSources
 * resets PUB_bGotSources and empties SourceHandler.PUB_oSources before sending. Each data reply is
 * added through SourceHandler.HandleData, and notify sets the flag when the check ends the
 * request.
 */
using com.welteno.gallero;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;

namespace com.welteno.gallero
{
    public class IndicatorInfo : RqCb
    {


        /// <summary>
        /// Set to false by each RqGetSources call and to true by notify on a 0 or -1 result.
        /// </summary>
        public bool PUB_bGotSources = false;

        public event Action OnGotSources;

        public int RqGetSources()
        {
            try
            {
                PUB_bGotSources = false;
                // Clearing happens before the connect-point check, so a 0 return for a missing
                // setting still leaves an empty catalog and a false flag.
                SourceHandler.PUB_oSources.Clear();
                if (ConfiguationSettings.MKT.CONNECTPOINTINDICATOR == null)
                {
                    return 0;
                }
                OmneRequestInfo oOmneInfo = new OmneRequestInfo();
                oOmneInfo.PUB_sRequestName = "mrv_sources_catalog_show_tree_all";
                AppMain.PUB_oOmneConn.putINTRequest(oOmneInfo, this, null);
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
                var strResult = AppMain.PUB_oCommonFuns.doInitialCheckAllErrors(oMnm, oOMReq, out sErrMsg);

                if (strResult == 0)
                {
                    PUB_bGotSources = true;
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }
                else if (strResult == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    PUB_bGotSources = true;
                    // OnGotSources fires only on the -1 outcome and is queued through the
                    // connection's BeginInvoke. The 0 outcome sets the flag without raising it.
                    // The null test runs when the queued action executes.
                    AppMain.PUB_oOmneConn.BeginInvoke(new Action(() =>
                    {
                        if (OnGotSources != null)
                        {
                            OnGotSources();
                        }
                    }));
                    return;
                }
                SourceHandler.HandleData(oMnm);
            }

            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


    }
}
