namespace com.welteno.gallero
{
    /// <summary>
    /// Tag of a quote board delta cell: the summed delay samples and their count since the cell was
    /// last shown.
    /// </summary>
    public class DeltaTag
    {
        public double PRI_dDelta;
        public int PRI_iCount = 0;
    }
}
