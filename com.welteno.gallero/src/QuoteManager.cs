using System;
using System.Collections.Generic;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// Keeps the quotes (a bid and an ask side) the order link reports, one per account and symbol
    /// token, keyed by account key + token as the order book joins them. Each report updates the
    /// sides it carries and is passed on through OnQuoteUpdate. A modify or cancel goes back on the
    /// order link naming the quote id the last report carried.
    /// </summary>
    public static class QuoteManager
    {
        public const string RQ_MODIFY_QUOTE = "modify_quote";
        public const string RQ_CANCEL_QUOTE = "cancel_quote";

        public static Dictionary<string, Data<string, QuoteDataPos>> PUB_oQuotes = new Dictionary<string, Data<string, QuoteDataPos>>();

        public static event Action<string, Data<string, QuoteDataPos>> OnQuoteUpdate;

        /// <summary>
        /// Identifying fields of each quote's last report, sent again with a modify or cancel.
        /// </summary>
        private static Dictionary<string, OmneRequestInfo> PRI_oIds = new Dictionary<string, OmneRequestInfo>();
        private static readonly int[] PRI_aIdFields = { MnmIds.MNM_QUOTE_ID, MnmIds.MNM_FCM_ID, MnmIds.MNM_IB_ID, MnmIds.MNM_ACCOUNT_ID, MnmIds.MNM_SYMBOL, MnmIds.MNM_EXCHANGE };
        private static object PRI_oLock = new object();

        public static void HandleData(OMNM oMnm)
        {
            try
            {
                string sKey = AppMain.GenerateAccKey(oMnm) + AppMain.generateToken(oMnm.OMgetDataString(MnmIds.MNM_EXCHANGE, 0), oMnm.OMgetDataString(MnmIds.MNM_SYMBOL, 0));
                Data<string, QuoteDataPos> oQuote;
                lock (PRI_oLock)
                {
                    if (!PUB_oQuotes.TryGetValue(sKey, out oQuote))
                    {
                        oQuote = new Data<string, QuoteDataPos>();
                        PUB_oQuotes[sKey] = oQuote;
                    }
                    SetIfPresent(oMnm, MnmIds.MNM_BID_PRICE, oQuote, QuoteDataPos.BidPrice);
                    SetIfPresent(oMnm, MnmIds.MNM_BID_SIZE, oQuote, QuoteDataPos.BidSize);
                    SetIfPresent(oMnm, MnmIds.MNM_ASK_PRICE, oQuote, QuoteDataPos.AskPrice);
                    SetIfPresent(oMnm, MnmIds.MNM_ASK_SIZE, oQuote, QuoteDataPos.AskSize);
                    SetIfPresent(oMnm, MnmIds.MNM_STATUS, oQuote, QuoteDataPos.Remarks);

                    OmneRequestInfo oIds = new OmneRequestInfo();
                    foreach (int iField in PRI_aIdFields)
                    {
                        if (oMnm.OMgetFieldCount(iField) > 0)
                        {
                            AddParam(oIds, iField, oMnm.OMgetDataString(iField, 0));
                        }
                    }
                    PRI_oIds[sKey] = oIds;
                }
                if (OnQuoteUpdate != null)
                {
                    OnQuoteUpdate(sKey, oQuote);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends the quote again with one side changed: a size of -1 keeps the side's size, a null
        /// price keeps its price. The other side goes as it stands.
        /// </summary>
        public static void ModifyQuote(string sKey, OBOrderType oType, decimal mQty, string sPrice)
        {
            try
            {
                OmneRequestInfo oInfo = NewRequest(sKey, RQ_MODIFY_QUOTE);
                if (oInfo == null)
                {
                    return;
                }
                Data<string, QuoteDataPos> oQuote = PUB_oQuotes[sKey];
                string sBidPrice = oQuote[QuoteDataPos.BidPrice], sBidSize = oQuote[QuoteDataPos.BidSize];
                string sAskPrice = oQuote[QuoteDataPos.AskPrice], sAskSize = oQuote[QuoteDataPos.AskSize];
                if (oType == OBOrderType.BidQuote)
                {
                    if (mQty != -1) sBidSize = mQty.ToString();
                    if (sPrice != null) sBidPrice = sPrice;
                }
                else if (oType == OBOrderType.AskQuote)
                {
                    if (mQty != -1) sAskSize = mQty.ToString();
                    if (sPrice != null) sAskPrice = sPrice;
                }
                AddParam(oInfo, MnmIds.MNM_BID_PRICE, sBidPrice);
                AddParam(oInfo, MnmIds.MNM_BID_SIZE, sBidSize);
                AddParam(oInfo, MnmIds.MNM_ASK_PRICE, sAskPrice);
                AddParam(oInfo, MnmIds.MNM_ASK_SIZE, sAskSize);
                AppMain.PUB_oOmneConn.putINTRequest(oInfo, OrderRRStub.RqCB, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Cancels both sides of the quote.
        /// </summary>
        public static void CancelQuote(string sKey)
        {
            try
            {
                OmneRequestInfo oInfo = NewRequest(sKey, RQ_CANCEL_QUOTE);
                if (oInfo != null)
                {
                    AppMain.PUB_oOmneConn.putINTRequest(oInfo, OrderRRStub.RqCB, null);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private static OmneRequestInfo NewRequest(string sKey, string sRequest)
        {
            OmneRequestInfo oIds;
            lock (PRI_oLock)
            {
                if (!PUB_oQuotes.ContainsKey(sKey) || !PRI_oIds.TryGetValue(sKey, out oIds))
                {
                    return null;
                }
            }
            OmneRequestInfo oInfo = new OmneRequestInfo();
            oInfo.PUB_sRequestName = sRequest;
            oInfo.PUB_oRequestParams.AddRange(oIds.PUB_oRequestParams);
            return oInfo;
        }

        private static void SetIfPresent(OMNM oMnm, int iField, Data<string, QuoteDataPos> oQuote, QuoteDataPos ePos)
        {
            if (oMnm.OMgetFieldCount(iField) > 0)
            {
                oQuote[ePos] = oMnm.OMgetDataString(iField, 0);
            }
        }

        private static void AddParam(OmneRequestInfo oInfo, int iField, string sValue)
        {
            OmneRequestParams oParam = new OmneRequestParams();
            oParam.PUB_iMnmIdKey = iField;
            oParam.PUB_sValue = sValue;
            oInfo.PUB_oRequestParams.Add(oParam);
        }
    }
}
