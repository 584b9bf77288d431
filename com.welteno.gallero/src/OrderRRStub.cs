using System;
using System.Collections;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Callback of the order requests (place, modify, cancel, link ...). A failed request is shown
    /// as an order alert; an accepted one hands its basket id to the window that placed it
    /// (OrderNotify) or files it with its avalanche.
    /// </summary>
    public class OrderRRStub : RqCb
    {
        private static RqCb PRI_oRqcb;

        public static RqCb RqCB
        {
            get { return PRI_oRqcb; }
        }

        protected OrderRRStub() { }

        static OrderRRStub()
        {
            try
            {
                OrderRRStub.PRI_oRqcb = new OrderRRStub();
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sErrorText;
                int iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrorText);

                if (iRet == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    string sOrderId = oMnm.OMgetFieldCount(10300) > 0 ? oMnm.OMgetDataString(10300, 0) : oMnm.OMgetDataString(32760, 0);
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, string, string>(AppMain.PUB_oMainFrame.ShowOrderAlert),
                        sOrderId, oOMReq.OMgetRequest() + " failed", sErrorText);
                    return;
                }
                else if (iRet == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }

                if (oMnm.OMgetFieldCount(10300) == 0)
                    return;
                string sBasketId = oMnm.OMgetDataString(10300, 0);

                OrderNotify oNotify;
                Avalanche oAv;
                if ((oNotify = oContext as OrderNotify) != null)
                {
                    if (!oNotify.NewOnly || oOMReq.OMgetRequest() == ClientRequests.CLNT_PLACE_ORDER)
                        oNotify.UpdateOrder(sBasketId);
                }
                else if ((oAv = oContext as Avalanche) != null)
                {
                    // The held order is released with the others once the gateway has them all
                    // (SendWave).
                    oAv.PUB_oActualOrders[sBasketId] = oMnm.OMgetDataString(32760, 0);
                    AppMain.PUB_oWaveHash[sBasketId] = oAv;
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Called as the gateway takes each held order of an avalanche; once it has them all, the
        /// avalanche's release is set up through the event trade requests.
        /// </summary>
        public static void SendWave(Avalanche oAv)
        {
            try
            {
                if (oAv == null)
                    return;
                if (oAv.PUB_oActualOrders.Count < oAv.PUB_oOrderList.Count)
                    return;
                // The order being taken is still listed; any other means one is yet to come.
                int iWaiting = 0;
                foreach (DictionaryEntry oEntry in AppMain.PUB_oWaveHash)
                    if (oEntry.Value == oAv)
                        iWaiting++;
                if (iWaiting > 1)
                    return;
                EventTradeRRStub.InitiateEventTrade(oAv);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
    }
}
