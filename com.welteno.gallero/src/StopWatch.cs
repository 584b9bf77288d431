using System.Diagnostics;
using System.Globalization;

namespace com.welteno.gallero
{
    /// <summary>
    /// Timing marks on the high-resolution clock: MarkStart gives a mark, the interval methods the
    /// seconds since it.
    /// </summary>
    public static class StopWatch
    {
        public static long MarkStart()
        {
            return Stopwatch.GetTimestamp();
        }

        public static double MarkIntervalInSecondsInDouble(long lMark)
        {
            return (Stopwatch.GetTimestamp() - lMark) / (double)Stopwatch.Frequency;
        }

        /// <summary>
        /// Seconds since lMark with six decimals, e.g. "0.012345".
        /// </summary>
        public static string MarkIntervalInSeconds(long lMark)
        {
            return MarkIntervalInSecondsInDouble(lMark).ToString("0.000000", CultureInfo.InvariantCulture);
        }
    }
}
