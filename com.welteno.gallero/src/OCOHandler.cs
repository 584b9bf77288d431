namespace com.welteno.gallero
{
    /// <summary>
    /// Raised by the order windows when an OCO order has been confirmed, with the order placed.
    /// </summary>
    public delegate void OCOHandler(OrderRecord oOrder);
}
