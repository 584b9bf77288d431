namespace com.welteno.gallero
{
    /// <summary>Measure the quote board delta column shows; the column header cycles through them.</summary>
    public enum DeltaType
    {
        Latency,
        Offset,
        Screen
    }
}
