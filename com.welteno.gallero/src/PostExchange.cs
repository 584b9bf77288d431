namespace com.welteno.gallero
{
    /// <summary>Venue an equity peg order is posted to.</summary>
    public enum PostExchange
    {
        NONE,
        BATS,
        BYX,
        EDGX,
        CBOE,
        CBSX
    }
}
