namespace com.welteno.gallero
{
    /// <summary>Kind of working order dragged from one order book price to another.</summary>
    public enum DragOrderType
    {
        Limit,
        Stop,
        Touch
    }
}
