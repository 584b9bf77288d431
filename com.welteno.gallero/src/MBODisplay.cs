namespace com.welteno.gallero
{
    /// <summary>What the order book market-by-order column shows.</summary>
    public enum MBODisplay
    {
        Qty,
        Orders,
        QtyHistogram,
        QtyHistogramAhead,
        QtyHistogramAheadBack,
        OrderHistogram,
        OrderHistogramAhead,
        OrderHistogramAheadBack
    }
}
