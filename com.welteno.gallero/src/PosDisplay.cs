namespace com.welteno.gallero
{
    /// <summary>Position the order book shows: the actual one, or the explicit or implied one.</summary>
    public enum PosDisplay
    {
        Actual,
        Explicit,
        Implicit
    }
}
