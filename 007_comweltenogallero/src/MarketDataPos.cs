namespace com.welteno.gallero
{
    /// <summary>
    /// ManualOrder1's names for the slots of a market record (MarketDataPositions).
    /// </summary>
    public enum MarketDataPos
    {
        EXCHANGE = MarketDataPositions.EXCHANGE,
        CONTRACT = MarketDataPositions.SYMBOL,
        BID = MarketDataPositions.BID_PRICE,
        BID_QTY = MarketDataPositions.BID_SIZE,
        ASK = MarketDataPositions.ASK_PRICE,
        ASK_QTY = MarketDataPositions.ASK_SIZE,
        TRADE = MarketDataPositions.LAST_TRADE_PRICE,
        PRODUCTCODE = MarketDataPositions.PRODUCT_CODE
    }
}
