namespace com.welteno.gallero
{
    /// <summary>
    /// Message field ids under the names the drip orders, the event trade requests and the
    /// strategy windows use (the same ids as MnmIds).
    /// </summary>
    public static class OmneFieldDictionary
    {
        public enum FIELD
        {
            REQUEST = 0,
            HIGH = MnmIds.MNM_HIGH_PRICE,
            LOW = MnmIds.MNM_LOW_PRICE,
            BID = MnmIds.MNM_BID_PRICE,
            ASK = MnmIds.MNM_ASK_PRICE,
            BID_SIZE = MnmIds.MNM_BID_SIZE,
            ASK_SIZE = MnmIds.MNM_ASK_SIZE,
            TOTALTRADEVOLUME = MnmIds.MNM_TRADE_VOLUME,
            CHANGE = MnmIds.MNM_TRADE_TICK,
            NETCHANGE = MnmIds.MNM_NET_CHANGE,
            PERCENT_CHANGE = MnmIds.MNM_PERCENT_CHANGE,
            OPENPRICE = MnmIds.MNM_OPEN_PRICE,
            CLOSEPRICE = MnmIds.MNM_CLOSE_TRADE_PRICE,
            OPENINTEREST = MnmIds.MNM_OPEN_INTEREST,
            CAP = MnmIds.MNM_HIGH_PRICE_LIMIT,
            TRADING_SESSION_STATUS = MnmIds.MNM_MARKET_MODE,
            SYMBOL = 10100,
            EXCHANGE = 10101,
            SCD_SYMBOL = 10100,
            SCD_EXCHANGE = 10101,
            EXPIRATION_DATE = MnmIds.MNM_EXPIRATION_DATE,
            STRIKE_PRICE = MnmIds.MNM_STRIKE_PRICE,
            PUT_CALL_INDICATOR = MnmIds.MNM_PUT_CALL_INDICATOR,
            UNDERLYING = MnmIds.MNM_UNDERLYING_SYMBOL,
            SHC_SR_ROOT_SYMBOL = MnmIds.MNM_PRODUCT_CODE,
            EXERCISE_STYLE = MnmIds.MNM_EURO_AMER_INDICATOR,
            OPRA_EXT_SETTLEMENT = 53294,
            SEARCH_CONDITION = MnmIds.MNM_KEY_OF_INTEREST,
            TEXT_MSG = MnmIds.MNM_TEXT,
            ERROR_INFO = MnmIds.MNM_TEXT,
            REJECT_CODE = MnmIds.MNM_RESPONSE_CODE,
            CHAIN_ID = 10300,
            EVT_TRD_INDICATOR = MnmIds.MNM_MARKET_MODE,
            EVT_TRD_MKT_TRD_SESSION = MnmIds.MNM_SESSION_GROUP,
            EVT_TRD_EXCH_SYMBOL = MnmIds.MNM_EXCHANGE_SYMBOL,
            TRIGGER_PRICE = MnmIds.MNM_TRIGGER_PRICE,
            ESID_START_SSBOE = MnmIds.MNM_DRIP_ORDER_START_SSBOE,
            ESID_START_USECS = MnmIds.MNM_DRIP_ORDER_START_USECS,
            ESID_END_SSBOE = MnmIds.MNM_DRIP_ORDER_END_SSBOE,
            ESID_END_USECS = MnmIds.MNM_DRIP_ORDER_END_USECS,
            ESID_TOTAL_QTY = MnmIds.MNM_DRIP_ORDER_TOTAL_QTY,
            ESID_INTERVAL = MnmIds.MNM_DRIP_ORDER_INTERVAL,
            ESID_LIMIT_TICKS = MnmIds.MNM_DRIP_ORDER_PRICE_TICKS,
            ESID_DRIP_ID = MnmIds.MNM_DRIP_ORDER_ID,
            ESID_LIMIT_FIELD = MnmIds.MNM_DRIP_ORDER_PRICE_FIELD,
            ESID_LAST_ID = 57079,
            ESID_START_MODE = MnmIds.MNM_DRIP_ORDER_START_MKT_MODE,
            ESID_END_MODE = MnmIds.MNM_DRIP_ORDER_END_MKT_MODE,
            ESID_STATUS = MnmIds.MNM_DRIP_ORDER_STATUS,
            ESID_NUM_ORDERS = MnmIds.MNM_DRIP_ORDER_NO_OF_ORDERS
        }
    }
}
