namespace com.welteno.gallero
{
    /// <summary>Balance figure the order book shows in its balance cell; each value is the account
    /// record slot it reads (as IBDash's columns read them), Off (-1) reads none.</summary>
    public enum BalanceDisplay
    {
        Off = -1,
        AccountBalance = 38,
        AvailableMargin = 50,
        AvailableBuyingPower = 53,
        UsedBuyingPower = 52,
        ReservedBuyingPower = 51,
        ReservedMargin = 74,
        // No account slot holds these two (free/excess margin only feed slot 50): they follow on
        // only to stay apart; SetBalDisplay shows and keeps them as AvailableMargin.
        BuyMarginBalance,
        SellMarginBalance
    }
}
