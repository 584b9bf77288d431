namespace com.welteno.gallero
{
    /// <summary>
    /// A chart series and the panel it is drawn on.
    /// </summary>
    public class SeriesInfo
    {
        public string PUB_sSeries;
        public int PUB_iPanel;
    }
}
