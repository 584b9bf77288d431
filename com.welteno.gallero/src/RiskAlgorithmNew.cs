namespace com.welteno.gallero
{
    /// <summary>Measure the dashboards alert by; saved with the window as an int.</summary>
    public enum RiskAlgorithmNew
    {
        MaxLoss,
        AccountBalance,
        AvailableMargin,
        QuantityLimits,
        NetOpenValue,
        BuyMargin,
        SellMargin
    }
}
