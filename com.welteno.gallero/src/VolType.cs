namespace com.welteno.gallero
{
    /// <summary>How the order book volume column is drawn.</summary>
    public enum VolType
    {
        Histogram,
        Numbers,
        Histogram_Numbers,
        Numbers_Best,
        Histogram_Numbers_Best
    }
}
