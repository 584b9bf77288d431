namespace com.welteno.gallero
{
    /// <summary>
    /// Slots of a market record (MarketDataPositions) under the names the options board's
    /// underlying row uses for them; ALIAS marks a column no slot backs (the computed "Mid").
    /// </summary>
    public static class OPField
    {
        public const int ALIAS = -1;
        public const int BASIS_NAME = MarketDataPositions.SYMBOL;
        public const int SYMBOL_NAME = MarketDataPositions.EXCHANGE;
        public const int MIRROR_SYM = MarketDataPositions.SYMBOL_NAME;
        public const int DISPLAY_NAME = MarketDataPositions.EXPIRY_DATE;
        public const int BID_PRICE = MarketDataPositions.BID_PRICE;
        public const int BID_SIZE = MarketDataPositions.BID_SIZE;
        public const int ASK_PRICE = MarketDataPositions.ASK_PRICE;
        public const int ASK_SIZE = MarketDataPositions.ASK_SIZE;
        public const int LAST = MarketDataPositions.LAST_TRADE_PRICE;
        public const int LAST_SIZE = MarketDataPositions.LAST_TRADE_SIZE;
        public const int NET_CHNG = MarketDataPositions.NET_CHANGE;
        public const int TICK_CHNG = MarketDataPositions.TRADE_TICK;
        public const int TRADE_MODE = MarketDataPositions.MARKET_MODE;
        public const int TRADE_TIME = MarketDataPositions.TIMESTAMP;
        public const int MID = MarketDataPositions.STRIKE_PRICE;
        public const int BOND_SHORT_INT = MarketDataPositions.SETTLEMENT_PRICE;
        public const int BOND_SHORT_INT_CUR = MarketDataPositions.SETTLEMENT_PRC_TYPE;
        public const int OPEN_INT = MarketDataPositions.LEAN_PRICE;
        public const int OPEN_INT_CHNG = MarketDataPositions.VWAP_LONG;
    }
}
