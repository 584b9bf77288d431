namespace com.welteno.gallero
{
    /// <summary>Risk algorithm of an account, from its risk mode text.</summary>
    public enum RiskAlgorithm
    {
        MaxLoss,
        AccountBalance,
        PatternDayTrader,
        AllowAll,
        NetOpenValue,
        AvailableMargin,
        QuantityLimits,
        MarginAndQuantityLimits,
        SPAN,
        SMAC,
        SMACQtyLimits,
        AllowAllEquity,
        AllowAllFX
    }
}
