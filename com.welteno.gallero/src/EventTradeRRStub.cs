/*
 * Sends a three-step event-trade chain for an Avalanche over the event connection: add a
 * market-mode indicator, add a trade record for the Avalanche's orders, then enable trading for
 * that indicator. Each step is sent with the single static callback and the Avalanche as context.
 * notify starts the next step when the previous reply gets -1 from the error check.
 * InitiateEventTrade must run first, because it stores the indicator text on the Avalanche that
 * AddTrade and EnableIndicator resend. A reply of 0 shows the error text, except for an
 * ALREADY_EXISTS reject on the first or last step.
 */
using System;
using com.prideren.omne.ose;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// The proxy class for event trade requests
    /// </summary>
    public class EventTradeRRStub : RqCb
    {
        /// <summary>
        /// The only instance
        /// </summary>
        private static RqCb PRI_oRqcb;

        #region RqId Constants

        /// <summary>
        /// Request ids sent in the REQUEST field and matched in notify to pick the next step.
        /// </summary>
        private const string RQ_ADD_INICATOR = "add_market_mode_indicator";
        private const string RQ_ENABLE_INICATOR = "enable_trading";
        private const string RQ_ADD_TRADE = "add_trade_record";

        #endregion

        #region Field Constants

        /// <summary>
        /// Field id carrying the indicator text in all three requests.
        /// </summary>
        private const int FLD_INDICATOR_TEXT = 54102;

        #endregion

        /// <summary>
        /// Retrieves the RqCb
        /// </summary>
        public static RqCb RqCB
        {
            get { return PRI_oRqcb; }
        }

        /// <summary>
        /// Protected constructor
        /// </summary>
        protected EventTradeRRStub() { }

        /// <summary>
        /// Static constructor
        /// </summary>
        static EventTradeRRStub()
        {
            try
            {
                // The single instance passed as callback by every send, so all replies reach
                // notify.
                EventTradeRRStub.PRI_oRqcb = new EventTradeRRStub();
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Callback method to handle OON responses (set in the OMreq using setRqCB).
        /// </summary>
        /// <param name="oOMReq">The OMreq for the request.</param>
        /// <param name="oMnm">The OMnm containing the response.</param>
        /// <param name="oContext">Contextual data if provided by the submitter of the request.</param>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sErrorText = "";
                int iRet;
                string sReqId = oOMReq.OMgetRequest();
                iRet = AppMain.PUB_oCommonFuns.doInitialCheckAllErrors(oMnm, oOMReq, out sErrorText);

                if (iRet == 0)
                {
                    AppMain.PUB_oOmneConn.removeEVTRequest(oOMReq);
                    // An indicator that already exists counts as added, and the chain continues
                    // with AddTrade. ALREADY_EXISTS on the enable step ends silently. On the trade
                    // step it falls through to the error message.
                    if (oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.REJECT_CODE, 0) == StringTable.ALREADY_EXISTS)
                    {
                        switch (sReqId)
                        {
                            case RQ_ADD_INICATOR:
                                AddTrade(oContext as Avalanche);
                                return;
                            case RQ_ENABLE_INICATOR:
                                return;
                        }
                    }
                    AppMain.pMessage(sErrorText, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                else if (iRet == -1)
                {
                    AppMain.PUB_oOmneConn.removeEVTRequest(oOMReq);
                    // A result of -1 advances the chain: an added indicator leads to AddTrade, an
                    // added trade leads to EnableIndicator, and an enable reply ends it. Any other
                    // return code leaves the request registered and does nothing.
                    switch (sReqId)
                    {
                        case RQ_ADD_INICATOR:
                            AddTrade(oContext as Avalanche);
                            break;
                        case RQ_ADD_TRADE:
                            EnableIndicator(oContext as Avalanche);
                            break;
                    }
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
        public static void InitiateEventTrade(Avalanche oAv)
        {
            try
            {
                string stringIndicator = string.Empty;
                bool isATVI = true;
                OMNM oMnm = new OMNM();
                string exch = oAv.PUB_sExchange;
                // These four exchanges clear isATVI, which allows the longer indicator text below.
                if (exch == "ICE" || exch == "NYBOT" || exch == "WCE" || exch == "ICE-OTC")
                {
                    isATVI = false;
                }
                else
                {
                    isATVI = true;
                }
                // Example: symbol "A", exchange symbol "B", session group "G" and mode "M" on ICE
                // give "A B G M". On another exchange, or when either symbol is null, the text is
                // "G M".
                if (oAv.PUB_sExchangeSymbol != null && oAv.PUB_sSymbol != null && !isATVI)
                {
                    stringIndicator = oAv.PUB_sSymbol + " " + oAv.PUB_sExchangeSymbol + " " + oAv.PUB_sSessionGroup + " " + oAv.PUB_sMarketMode;
                }
                else
                {
                    stringIndicator = oAv.PUB_sSessionGroup + " " + oAv.PUB_sMarketMode;
                }
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.REQUEST, RQ_ADD_INICATOR);
                // Each order key becomes a repeated CHAIN_ID value in the list's index order;
                // AddTrade sends the same set.
                for (int iCntr = 0; iCntr < oAv.PUB_oActualOrders.Count; iCntr++)
                {
                    oMnm.OMaddData((int)OmneFieldDictionary.FIELD.CHAIN_ID, oAv.PUB_oActualOrders.GetKey(iCntr) as string);
                }
                oMnm.OMaddData(FLD_INDICATOR_TEXT, stringIndicator);
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.EVT_TRD_INDICATOR, oAv.PUB_sMarketMode);
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.EVT_TRD_MKT_TRD_SESSION, oAv.PUB_sSessionGroup);
                if (oAv.PUB_sExchangeSymbol != null)
                {
                    oMnm.OMaddData((int)OmneFieldDictionary.FIELD.EVT_TRD_EXCH_SYMBOL, oAv.PUB_sExchangeSymbol);
                }
                // Stored before sending so the later steps resend exactly the same text.
                oAv.PUB_sIndicator = stringIndicator;
                AppMain.PUB_oOmneConn.putEVTRequest(oMnm, RqCB, oAv);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
        public static void AddTrade(Avalanche oAv)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.REQUEST, RQ_ADD_TRADE);
                for (int iCntr = 0; iCntr < oAv.PUB_oActualOrders.Count; iCntr++)
                {
                    oMnm.OMaddData((int)OmneFieldDictionary.FIELD.CHAIN_ID, oAv.PUB_oActualOrders.GetKey(iCntr) as string);
                }
                oMnm.OMaddData(FLD_INDICATOR_TEXT, oAv.PUB_sIndicator);
                AppMain.PUB_oOmneConn.putEVTRequest(oMnm, RqCB, oAv);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
        public static void EnableIndicator(Avalanche oAv)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.REQUEST, RQ_ENABLE_INICATOR);
                oMnm.OMaddData(FLD_INDICATOR_TEXT, oAv.PUB_sIndicator);
                AppMain.PUB_oOmneConn.putEVTRequest(oMnm, RqCB, oAv);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
    }
}
