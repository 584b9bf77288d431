namespace com.welteno.gallero
{
    /// <summary>
    /// Names the order book's one-cancels-all code gives the slots of an order record (see
    /// OrderDataPositions), in the order SetupOCOOrder2 takes them.
    /// </summary>
    public static class Fields
    {
        public const int MSG_F = OrderDataPositions.USER_MSG;
        public const int ORDERKEYASSDID = OrderDataPositions.ORIGIN;
        public const int ORDSTATUS = OrderDataPositions.ORDER_STATUS;
        public const int ORIGINALPRICE = OrderDataPositions.TOKEN;
        public const int BASESYMBOLKEY = OrderDataPositions.SYMBOL;
        public const int EXCHANGE = OrderDataPositions.EXCHANGE_CODE;
        public const int PRICETYPE = OrderDataPositions.ORDER_TYPE;
        public const int TRANSTYPE = OrderDataPositions.ROUTE;
        public const int INSTRUCTION = OrderDataPositions.ORDER_TIME_IN_FORCE;
        public const int ENTRYTYPE = OrderDataPositions.ORDER_BUY_SELL;
        public const int QUANTITY = OrderDataPositions.ORDER_ORIGINAL_QTY;
        public const int TARGETPRICE = OrderDataPositions.MAX_SHOW_QTY;
        public const int STOPPRICE = OrderDataPositions.MARKET_AFTER;
        public const int CHANNELS = OrderDataPositions.ORDER_LIMIT_PRICE;
        public const int SECCHANNELS = OrderDataPositions.ORDER_TRIGGER_PRICE;
        public const int GROUP1 = OrderDataPositions.TRIGGER_SYMBOL;
        public const int GROUP2 = OrderDataPositions.TRIGGER_EXCHANGE;
        public const int GROUP3 = OrderDataPositions.TRIGGER_CONDITION;
        public const int GROUP4 = OrderDataPositions.COMPARE_FIELD;
        public const int ENTRYVAL2 = OrderDataPositions.RELEASE_SSBOE;
        public const int USEROBJECTS = OrderDataPositions.TRADING_VENUE;
        public const int ALLOCDATA = OrderDataPositions.DISPLAY_INDICATOR;
        public const int SHOWQTY = OrderDataPositions.SINGLE_TICKET_COMM;
        public const int DYNAMICLIMIT = OrderDataPositions.TRAILING_FIELD_ID;
        public const int DYNAMICLIMITOFFSET = OrderDataPositions.TRAILING_TICKS;
        public const int REMARKS = OrderDataPositions.USER_TAG;
    }
}
