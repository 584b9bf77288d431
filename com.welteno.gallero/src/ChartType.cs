namespace com.welteno.gallero
{
    /// <summary>
    /// Bar type a chart builds. TimeBars, TIME, TIMEBARS and CT_TIME are older names of TimeBar.
    /// </summary>
    public enum ChartType
    {
        TimeBar,
        TickBar,
        VolumeBar,
        RangeBar,
        TimeFrame,
        DOMBar,
        ScalpBar,
        TimeBars = TimeBar,
        TIME = TimeBar,
        TIMEBARS = TimeBar,
        CT_TIME = TimeBar
    }
}
