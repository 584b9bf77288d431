namespace com.welteno.gallero
{
    /// <summary>Which grid a row count in a status bar belongs to.</summary>
    public enum CountType
    {
        WorkingOrders,
        CompletedOrders,
        Fills,
        Positions
    }
}
