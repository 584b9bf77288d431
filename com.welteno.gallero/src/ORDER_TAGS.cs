namespace com.welteno.gallero
{
    /// <summary>
    /// EZPlaceOrder's names for the trailing-stop and touch-trigger slots of an order record
    /// (OrderDataPositions), the slots OmneConnDetails.placeOrder sends them from.
    /// </summary>
    public enum ORDER_TAGS
    {
        BP_SYMBOL = OrderDataPositions.TRIGGER_SYMBOL,
        BP_EXCHANGE = OrderDataPositions.TRIGGER_EXCHANGE,
        BP_CONDITION = OrderDataPositions.TRIGGER_CONDITION,
        BP_DATA_FIELD = OrderDataPositions.COMPARE_FIELD,
        BP_TOKEN = OrderDataPositions.TRIGGER_TOKEN,
        TRAIL_TRIGGER_PRICE_TYPE = OrderDataPositions.TRAILING_FIELD_ID,
        TICK_TRAIL = OrderDataPositions.TRAILING_TICKS
    }
}
