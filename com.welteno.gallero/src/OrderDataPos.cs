namespace com.welteno.gallero
{
    /// <summary>
    /// Slots of an order record (OrderDataPositions) under the names the order book and the drip
    /// orders use; an enum, since the book also takes a name as its ladder column's (Price).
    /// </summary>
    public enum OrderDataPos
    {
        AuthId = OrderDataPositions.BASKET_ID,
        Price = OrderDataPositions.ORDER_LIMIT_PRICE,
        Status = OrderDataPositions.ORDER_STATUS,
        StopPrice = OrderDataPositions.ORDER_TRIGGER_PRICE,
        OrderType = OrderDataPositions.ORDER_TYPE,
        Token = OrderDataPositions.TOKEN,
        LoginId = OrderDataPositions.USER_ID,
        Trigger = OrderDataPositions.TRIGGER_PRICE,
        AccountKey = OrderDataPositions.ACCOUNT_KEY,
        AccountNum = OrderDataPositions.ACCOUNT_KEY,
        TouchStopSymbol = OrderDataPositions.TRIGGER_TOKEN,
        OldAuthId = OrderDataPositions.ORIGINAL_BASKET_ID
    }
}
