namespace com.welteno.gallero
{
    /// <summary>Order an order bar button places; stored in the button Tag.</summary>
    public enum OrderBarType
    {
        Market,
        Limit,
        Stop,
        IfTouched,
        Bid,
        Ask
    }
}
