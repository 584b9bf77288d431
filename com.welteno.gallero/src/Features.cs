namespace com.welteno.gallero
{
    /// <summary>
    /// Market record slots (MarketDataPositions) the quote board names by feature.
    /// </summary>
    public static class Features
    {
        public static class absoluteFeatures
        {
            public const int SYMBOL = MarketDataPositions.SYMBOL;
            public const int EXCHANGE = MarketDataPositions.EXCHANGE;
            public const int DP_HIGH_PRICE = MarketDataPositions.HIGH_PRICE_LIMIT;
            public const int DP_LOW_PRICE = MarketDataPositions.LOW_PRICE_LIMIT;
            public const int VWAP_VOLUME = MarketDataPositions.VWAP;
        }
    }
}
