namespace com.welteno.gallero
{
    /// <summary>Period unit of a time bar chart. DAILY is the older name of DailyBars.</summary>
    public enum ChartType2
    {
        SecondBars,
        MinuteBars,
        HourlyBars,
        DailyBars,
        WeeklyBars,
        DAILY = DailyBars
    }
}
