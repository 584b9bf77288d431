namespace com.welteno.gallero
{
    /// <summary>
    /// Ids the index board (Indexes) names: the trade-position counts, scale and basket figures of
    /// an index message are message field ids (MnmIds); the grid columns, record reads and the
    /// account read are slots of the market record (MarketDataPositions) and the account record.
    /// </summary>
    public static class OmneI
    {
        public static class OMNE_CQG_FIELD_IDS
        {
            public const int CQG_CIG_INVALID_BIDS = MnmIds.MNM_INVALID_BP_COUNT;
            public const int CQG_CIG_INVALID_OFFERS = MnmIds.MNM_INVALID_AP_COUNT;
            public const int CQG_CIG_INVALID_TRADES = MnmIds.MNM_INVALID_TP_COUNT;
            public const int CQG_CIG_TRADES_LESS = MnmIds.MNM_TP_LESS_THAN_BP_COUNT;
            public const int CQG_CIG_TRADES_AT_BIDS = MnmIds.MNM_TP_EQUAL_TO_BP_COUNT;
            public const int CQG_CIG_TRADES_INSIDE = MnmIds.MNM_TP_BETWEEN_BP_AP_COUNT;
            public const int CQG_CIG_TRADES_AT_OFFERS = MnmIds.MNM_TP_EQUAL_TO_AP_COUNT;
            public const int CQG_CIG_TRADES_MORE = MnmIds.MNM_TP_GREATER_THAN_AP_COUNT;
            public const int CQG_CIG_UNDEFINED = MnmIds.MNM_TP_UNDEFINED_COUNT;
            public const int CQG_CIG_BC_SCALE = MnmIds.MNM_SCALING_FACTOR;

            public const int OMNE_SYMBOL = MarketDataPositions.SYMBOL;
            public const int OMNE_EXCHANGE = MarketDataPositions.EXCHANGE;
            // The order book opened from the board takes (symbol, token, expiry, exchange).
            public const int CQG_EXCHANGE = MarketDataPositions.TOKEN;
            public const int CQG_TOKEN = MarketDataPositions.EXCHANGE;
            public const int CQG_CHANGE_NET_LAST_TODAY = MarketDataPositions.NET_CHANGE;
            public const int BC_PAPER_PERCENT_CHANGE_NET_LAST_TODAY = MarketDataPositions.PERCENT_CHANGE;
            public const int CQG_BEST_BID_SIZE = MarketDataPositions.BID_SIZE;
            public const int CQG_BEST_BID_PRICE = MarketDataPositions.BID_PRICE;
            public const int CQG_QUOTE_LAST = MarketDataPositions.LAST_TRADE_PRICE;
            public const int CQG_QUOTE_LAST_SIZE = MarketDataPositions.LAST_TRADE_SIZE;
            public const int CQG_BEST_ASK_SIZE = MarketDataPositions.ASK_SIZE;
            public const int CQG_BEST_ASK_PRICE = MarketDataPositions.ASK_PRICE;
            public const int CQG_QUOTE_LOW_TODAY = MarketDataPositions.LOW_PRICE;
            public const int CQG_QUOTE_HIGH_TODAY = MarketDataPositions.HIGH_PRICE;
            public const int BC_QUOTE_OPEN_TODAY = MarketDataPositions.OPEN_PRICE;
            public const int CQG_QUOTE_CLOSE_PRIOR_DAY = MarketDataPositions.CLOSE_PRICE;
            public const int CQG_QUOTE_VOLUME_TODAY = MarketDataPositions.TOTAL_TRADED_VOLUME;
            public const int CQG_TIMESTAMP = MarketDataPositions.TIMESTAMP;
            public const int CQG_BEST_BID_BOOK_CONDITIONS = MarketDataPositions.MARKET_MODE;
            public const int CQG_QUOTE_TOTAL_PRIOR_CLOSE_TICKS_TODAY = MarketDataPositions.PREV_VOL;
            public const int CQG_QUOTE_VOLUME_BUYING_TODAY = MarketDataPositions.TOTAL_VOL_BID;
            public const int CQG_QUOTE_VOLUME_SELLING_TODAY = MarketDataPositions.TOTAL_VOL_ASK;
            public const int CQG_SETTLEMENT = MarketDataPositions.SETTLEMENT_PRICE;
            public const int CQG_VWAP = MarketDataPositions.VWAP;
            public const int OMNE_VWAP_LONG = MarketDataPositions.VWAP_LONG;

            // The account record's IB slot, which the IB dashboard is opened for.
            public const int CQG_ACCOUNT_INTRODUCING_BROKER_NAME = 6;
        }

        public static class OMNE_BASKET_FIELD_IDS
        {
            public const int OMNE_BASKET_LAST = MnmIds.MNM_TRADE_PRICE;
            public const int OMNE_BASKET_ASK = MnmIds.MNM_ASK_PRICE;
            public const int OMNE_BASKET_BID = MnmIds.MNM_BID_PRICE;
            public const int OMNE_BASKET_STRING = MnmIds.MNM_SYMBOL_NAME;
        }
    }
}
