namespace com.welteno.gallero
{
    /// <summary>
    /// A status light: the index of its image in AppMain.PUB_oLEDs.
    /// </summary>
    public enum StatusImageIndex
    {
        White = 0,
        Yellow = 1,
        Red = 2,
        RedSmall = 3,
        Green = 4,
        Black = 5
    }
}
