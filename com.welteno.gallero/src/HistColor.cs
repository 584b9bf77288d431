namespace com.welteno.gallero
{
    /// <summary>Basic colour shade of the order book histogram.</summary>
    public enum HistColor
    {
        Blue
    }
}
