namespace com.welteno.gallero
{
    /// <summary>Slots of a quote kept by QuoteManager.</summary>
    public enum QuoteDataPos
    {
        BidPrice,
        BidSize,
        AskPrice,
        AskSize,
        Remarks
    }
}
