namespace com.welteno.gallero
{
    using com.prideren.omne.om;
    using com.prideren.omne.ose;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Fetches the tick table of a tick-size type, stores its bands in CalTick.PUB_oTickInc and,
    /// when the reply ends, tells its owner which symbol it was fetched for.
    /// </summary>
    public class TickTableFinder : RqCb
    {
        private const int FLD_TICK_TYPE = 54167;
        private const int FLD_PRICE_FROM = 54168;
        private const int FLD_PRICE_TO = 54169;
        private const int FLD_OP_FROM = 54170;
        private const int FLD_OP_TO = 54171;
        private const int FLD_TICK_INC = 54387;

        private ITickNotify PRI_oOwner;

        private class Context
        {
            public string sToken;
            public object oContext;
        }

        public TickTableFinder(ITickNotify oOwner)
        {
            PRI_oOwner = oOwner;
        }

        /// <summary>
        /// Returns 1 when the request went out; the owner then hears of the symbol when the table
        /// has arrived. Returns 0 when it could not be sent.
        /// </summary>
        public int RqGetTickInc(string sToken, string sTickType, object oContext)
        {
            try
            {
                OmneRequestInfo oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = ClientRequests.CLNT_TICKTABLE_RQ;
                OmneRequestParams oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = FLD_TICK_TYPE;
                oParam.PUB_sValue = sTickType;
                oInfo.PUB_oRequestParams.Add(oParam);

                Context oCxt = new Context();
                oCxt.sToken = sToken;
                oCxt.oContext = oContext;
                OMRequest oRequest;
                return AppMain.PUB_oOmneConn.putBRDRequest(oInfo, this, oCxt, out oRequest);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sErr;
                int iFlag = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErr);
                if (iFlag == 0)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    return;
                }
                if (iFlag == -1)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    Context oCxt = oContext as Context;
                    if (oCxt != null && PRI_oOwner != null)
                    {
                        PRI_oOwner.NotifyResults(oCxt.sToken, oCxt.oContext);
                    }
                    return;
                }
                if (oMnm.OMgetFieldCount(FLD_TICK_TYPE) > 0)
                {
                    HandleData(oMnm);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds the band a message carries to its tick type's table in CalTick.PUB_oTickInc.
        /// </summary>
        public static void HandleData(OMNM oMnm)
        {
            try
            {
                string sTickType = oMnm.OMgetDataString(FLD_TICK_TYPE, 0);
                TickIncData oTickInc = GetHandledata(oMnm);
                if (sTickType == null || oTickInc == null)
                {
                    return;
                }
                lock (CalTick.PUB_oTickInc)
                {
                    List<TickIncData> aoTickInc;
                    if (!CalTick.PUB_oTickInc.TryGetValue(sTickType, out aoTickInc))
                    {
                        aoTickInc = new List<TickIncData>();
                        CalTick.PUB_oTickInc[sTickType] = aoTickInc;
                    }
                    aoTickInc.Add(oTickInc);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Reads one band from a message; null when it carries no tick increment.
        /// </summary>
        public static TickIncData GetHandledata(OMNM oMnm)
        {
            try
            {
                decimal? mTickInc = GetDecimal(oMnm, FLD_TICK_INC);
                if (mTickInc == null)
                {
                    return null;
                }
                TickIncData oTickInc = new TickIncData();
                oTickInc.TickInc = mTickInc;
                oTickInc.PriceFrom = GetDecimal(oMnm, FLD_PRICE_FROM);
                oTickInc.PriceTo = GetDecimal(oMnm, FLD_PRICE_TO);
                oTickInc.OpFrom = GetOperator(oMnm, FLD_OP_FROM);
                oTickInc.OpTo = GetOperator(oMnm, FLD_OP_TO);
                return oTickInc;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        private static decimal? GetDecimal(OMNM oMnm, int iField)
        {
            decimal mValue;
            if (oMnm.OMgetFieldCount(iField) > 0 &&
                decimal.TryParse(oMnm.OMgetDataString(iField, 0), System.Globalization.NumberStyles.Float,
                                 System.Globalization.CultureInfo.InvariantCulture, out mValue))
            {
                return mValue;
            }
            return null;
        }

        private static string GetOperator(OMNM oMnm, int iField)
        {
            if (oMnm.OMgetFieldCount(iField) == 0)
            {
                return null;
            }
            string sOp = oMnm.OMgetDataString(iField, 0);
            return string.IsNullOrEmpty(sOp) ? null : sOp;
        }
    }
}
