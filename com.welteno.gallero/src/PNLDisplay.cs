namespace com.welteno.gallero
{
    /// <summary>Unit the order book shows the open profit and loss in; Off hides it.</summary>
    public enum PNLDisplay
    {
        Off,
        Currency,
        Points,
        Ticks
    }
}
