namespace com.welteno.gallero
{
    /// <summary>Balance figure the order book shows in its balance cell; Off hides it.</summary>
    public enum BalanceDisplay
    {
        Off,
        AccountBalance,
        AvailableMargin,
        BuyMarginBalance,
        SellMarginBalance,
        ReservedMargin,
        AvailableBuyingPower,
        UsedBuyingPower,
        ReservedBuyingPower
    }
}
