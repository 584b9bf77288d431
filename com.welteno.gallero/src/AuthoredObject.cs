namespace com.welteno.gallero
{
    /// <summary>
    /// The protected tool a PEntry prompt opens once the entry is accepted.
    /// </summary>
    public enum AuthoredObject
    {
        RefData,
        Console,
        Log,
        ChannelInfo,
        MktMaker,
        Chart,
        ChartDev,
        ConnStats
    }
}
