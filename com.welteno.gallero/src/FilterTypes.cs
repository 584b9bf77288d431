namespace com.welteno.gallero
{
    /// <summary>Grid a filter applies to.</summary>
    public enum FilterTypes
    {
        WorkingOrder,
        CompletedOrder,
        Fills,
        Positions
    }
}
