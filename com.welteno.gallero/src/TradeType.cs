namespace com.welteno.gallero
{
    /// <summary>Side of a one-click order.</summary>
    public enum TradeType
    {
        Buy,
        Sell
    }
}
