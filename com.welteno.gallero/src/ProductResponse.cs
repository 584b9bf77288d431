using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Loads the product list (exchange, product code, description, session) into the product
    /// store; the main frame then builds its product tree from it.
    /// </summary>
    [Serializable()]
    public class ProductResponse : RqCb
    {
        /// <summary>
        /// Marks a product listed straight under its exchange ("yes").
        /// </summary>
        private const int MNM_POPULAR_PRODUCT = 44620;

        /// <summary>
        /// Record position, message field.
        /// </summary>
        private static readonly int[,] PRI_iFieldMap = new int[,] {
            { 0, 10101 },
            { 1, 749 },
            { 2, 3 },
            { 3, 54051 },
            { 4, 54682 },
            { 5, 54680 },
            { 6, 54681 }
        };

        public int RqGetProducts()
        {
            try
            {
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = ClientRequests.MRV_GET_PRODUCTS;
                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, null);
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
                if (iRetVal == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }
                else if (iRetVal == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.PUB_oProductStore.OnProductFinish();
                    return;
                }

                HandleData(oMnm);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private static void HandleData(OMNM oMnm)
        {
            try
            {
                ProductRecord oRec;
                string sExchange, sProduct, sValue, sKey;

                if (oMnm.OMgetFieldCount(10101) == 0 || oMnm.OMgetFieldCount(749) == 0)
                    return;
                sExchange = oMnm.OMgetDataString(10101, 0);
                sProduct = oMnm.OMgetDataString(749, 0);
                sKey = AppMain.generateToken(sExchange, sProduct);

                if (!AppMain.PUB_oProductStore.Contains(sKey, out oRec))
                    oRec = new ProductRecord();

                int iSize = PRI_iFieldMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(PRI_iFieldMap[i, 1], 0);
                    if (sValue != null)
                        oRec.Set(PRI_iFieldMap[i, 0], sValue);
                }
                if (oMnm.OMgetFieldCount(MNM_POPULAR_PRODUCT) > 0)
                    oRec.Popular = String.Compare(oMnm.OMgetDataString(MNM_POPULAR_PRODUCT, 0), "yes", true) == 0;

                AppMain.PUB_oProductStore.PUB_oAllProducts[sProduct] = sExchange;
                AppMain.PUB_oProductStore.Add(sKey, oRec);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
