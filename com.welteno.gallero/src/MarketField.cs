namespace com.welteno.gallero
{
    /// <summary>
    /// Names the order ticket, tick price list and market mode watcher give the slots of a market
    /// record (see MarketDataPositions).
    /// </summary>
    public static class MarketField
    {
        public const int S_EXCH = MarketDataPositions.EXCHANGE;
        public const int S_SYMBOL = MarketDataPositions.SYMBOL;
        public const int S_UB_PRODUCT_CODE = MarketDataPositions.PRODUCT_CODE;
        public const int S_QTY_INCRMT = MarketDataPositions.VOL_DISP_CODE;
        public const int BidPrice = MarketDataPositions.BID_PRICE;
        public const int AskPrice = MarketDataPositions.ASK_PRICE;
        public const int MKF_TRADING_SESSION = MarketDataPositions.MARKET_MODE;
    }
}
