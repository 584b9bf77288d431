namespace com.welteno.gallero
{
    /// <summary>Outcome of the sell / sell short check on an equity order.</summary>
    public enum EquitySell
    {
        NA,
        Allow_Sell,
        Allow_SellShort,
        Convert_Sell_To_SellShort,
        Deny_Sell,
        Deny_SellShort
    }
}
