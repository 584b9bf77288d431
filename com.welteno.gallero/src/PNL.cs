namespace com.welteno.gallero
{
    /// <summary>
    /// Loss band of a dashboard row, kept in its first cell's Tag so the row can be recoloured
    /// (alert, warning, normal colour) when the global colours change.
    /// </summary>
    public enum PNL
    {
        Profit,
        Moderate,
        HighLoss
    }
}
