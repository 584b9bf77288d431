namespace com.welteno.gallero
{
    /// <summary>
    /// Names the order book's alternate broadcast handlers give the price-feed field ids (the same
    /// ids its main handler reads by number), and the generic notification codes.
    /// </summary>
    public static class Constants
    {
        public const int EXTENDED_QUOTE_UPDATE_ID = MnmIds.MNM_UPDATE_TYPE;
        public const int SYMBOL = MnmIds.MNM_SYMBOL;
        public const int SYMBOL_DESC = MnmIds.MNM_SYMBOL_NAME;
        public const int LAST_TRADE = MnmIds.MNM_TRADE_PRICE;
        public const int NUM_TRADES_LAST = MnmIds.MNM_TRADE_SIZE;
        public const int AGGRESSOR_SIDE = MnmIds.MNM_TRANSACTION_TYPE;
        public const int OPEN_PRICE = MnmIds.MNM_OPEN_PRICE;
        public const int CLOSE_PRICE = MnmIds.MNM_CLOSE_TRADE_PRICE;
        public const int SETTLEMENT_PRICE = MnmIds.MNM_SETTLEMENT_PRICE;
        public const int HIGH_TRADE_PRICE = MnmIds.MNM_HIGH_PRICE;
        public const int LOW_TRADE_PRICE = MnmIds.MNM_LOW_PRICE;
        public const int NET_CHANGE = MnmIds.MNM_NET_CHANGE;
        public const int VOLUME = MnmIds.MNM_TRADE_VOLUME;
        public const int VWAP = MnmIds.MNM_VWAP;
        public const int LEAN_PRICE = MnmIds.MNM_LEAN_PRICE;
        public const int MARKET_MODE = MnmIds.MNM_MARKET_MODE;
        public const int CURRENT_TRADE_DATE = MnmIds.MNM_TRADE_DATE;
        public const int PHANTOM_PRICE = MnmIds.MNM_OPENING_INDICATOR;
        public const int BID_PRICE = MnmIds.MNM_MARKET_DEPTH_BID_PRICE;
        public const int BID_SIZE = MnmIds.MNM_MARKET_DEPTH_BID_SIZE;
        public const int NUM_BUY_ORDERS = MnmIds.MNM_MARKET_DEPTH_BID_NO_OF_ORDERS;
        public const int MBO_NUM_IMPLICIT_BUY_ORDERS = MnmIds.MNM_MARKET_DEPTH_IMPLICIT_BID_SIZE;
        public const int ASK_PRICE = MnmIds.MNM_MARKET_DEPTH_ASK_PRICE;
        public const int ASK_SIZE = MnmIds.MNM_MARKET_DEPTH_ASK_SIZE;
        public const int NUM_SELL_ORDERS = MnmIds.MNM_MARKET_DEPTH_ASK_NO_OF_ORDERS;
        public const int MBO_NUM_IMPLICIT_SELL_ORDERS = MnmIds.MNM_MARKET_DEPTH_IMPLICIT_ASK_SIZE;

        public enum CBMessages
        {
            NEW_ACCOUNT = 109
        }
    }
}
