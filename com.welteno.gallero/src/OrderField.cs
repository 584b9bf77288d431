namespace com.welteno.gallero
{
    /// <summary>
    /// ConfirmOrder's names for the slots of an order record (OrderDataPositions), the slots
    /// OmneConnDetails.placeOrder reads by number; each is the slot EZPlaceOrder fills with the
    /// same value.
    /// </summary>
    public static class OrderField
    {
        public const int S_UB_CLEARER = OrderDataPositions.BT_ACCOUNT_ID;
        public const int S_UB_BASKET_ID = OrderDataPositions.ACCOUNT_TYPE;
        public const int S_OM_ACCT_NO = OrderDataPositions.IB_ID;
        public const int S_UB_ACCT_TYPE = OrderDataPositions.ACCOUNT_KEY;
        public const int S_OM_ROUTED_VENUE = OrderDataPositions.ROUTE;
        public const int S_UB_DURATION = OrderDataPositions.ORDER_TIME_IN_FORCE;
        public const int S_OM_ORD_QLFR = OrderDataPositions.ORDER_MINIMUM_QTY;
        public const int S_UB_PRODUCT_CODE = OrderDataPositions.PRODUCT_CODE;
        public const int S_OM_ORDER_LEGS = OrderDataPositions.DISPLAY_INDICATOR;
        public const int S_UB_EXCHANGE = OrderDataPositions.EXCHANGE_CODE;
        public const int S_UB_SYM = OrderDataPositions.SYMBOL;
        public const int S_UB_TOKEN = OrderDataPositions.TOKEN;
        public const int S_UB_ORD_SIDE = OrderDataPositions.ORDER_BUY_SELL;
        public const int S_UB_ORD_TYPE = OrderDataPositions.ORDER_TYPE;
        public const int S_UB_ORD_QTY = OrderDataPositions.ORDER_DISCLOSED_QTY;
        public const int S_UB_ORD_PRICE = OrderDataPositions.ORDER_LIMIT_PRICE;
        public const int S_OM_CANCEL_AFTER = OrderDataPositions.CANCEL_AFTER;
        public const int S_OM_MKT_AFTER = OrderDataPositions.MARKET_AFTER;
        public const int S_OM_MKT_ON_REJECT = OrderDataPositions.MARKET_ON_REJECT;
        public const int S_OM_RELEASE_AT_TM = OrderDataPositions.RELEASE_SSBOE;
        public const int S_OM_RELEASE_AT_US = OrderDataPositions.RELEASE_USECS;
        public const int S_OM_ORD_MIN_QTY = OrderDataPositions.MAX_SHOW_QTY;
        public const int S_UB_ORD_QTY_1 = OrderDataPositions.ORDER_ORIGINAL_QTY;
        public const int S_OM_ORD_QTY_2 = OrderDataPositions.ORDER_TRIGGER_PRICE;
        public const int S_UB_TRADED_EXCH = OrderDataPositions.TRADE_EXCHANGE;
        public const int S_UB_CONFIRMED_BY = OrderDataPositions.USER_ID;
        public const int S_UB_DC_ID = OrderDataPositions.FCM_ID;
        public const int S_OM_ORIGINAL_QTY = OrderDataPositions.PENDING_QTY;
        public const int S_OM_USER_DATA = OrderDataPositions.TRADING_VENUE;
        public const int S_UB_ORD_ID = OrderDataPositions.USER_MSG;
        public const int S_OM_CLIENT_ORD_ID = OrderDataPositions.ORIGIN;
        public const int S_OM_WND_NAME = OrderDataPositions.WINDOW_NAME;
        public const int S_OM_USER_TAG = OrderDataPositions.USER_TAG;
        public const int S_OM_TEXT = OrderDataPositions.ORDER_STATUS;
        public const int S_OM_TRAIL_TICKS = OrderDataPositions.TRAILING_TICKS;
        public const int S_OM_TRAIL_BY_FLD = OrderDataPositions.TRAILING_FIELD_ID;
    }
}
