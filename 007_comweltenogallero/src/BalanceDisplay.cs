namespace com.welteno.gallero
{
    /// <summary>Balance figure the order book shows in its balance cell: the account record slot
    /// it reads (NewNewOrderBook.CalcBuyingPower); Off (-1) hides it.</summary>
    public enum BalanceDisplay
    {
        Off = -1,
        AccountBalance = AccountField.AccountBalance,
        AvailableMargin = AccountField.AvailableMargin,
        BuyMarginBalance,
        SellMarginBalance,
        ReservedMargin,
        AvailableBuyingPower,
        UsedBuyingPower,
        ReservedBuyingPower
    }
}
