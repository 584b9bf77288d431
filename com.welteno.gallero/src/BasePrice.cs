namespace com.welteno.gallero
{
    /// <summary>Price a one-click order is offset from; NA places it without a price.</summary>
    public enum BasePrice
    {
        NA,
        Bid,
        Ask,
        Last
    }
}
