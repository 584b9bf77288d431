using System;
using System.Diagnostics;

namespace com.welteno.gallero
{
	/// <summary>
	/// Marks a start with the high resolution counter and reports the seconds gone since.
	/// </summary>
	public static class StopWatch
	{
		public static long MarkStart()
		{
			return Stopwatch.GetTimestamp();
		}

		public static double MarkIntervalInSecondsInDouble(long lStart)
		{
			return (double)(Stopwatch.GetTimestamp() - lStart) / Stopwatch.Frequency;
		}

		public static string MarkIntervalInSeconds(long lStart)
		{
			return MarkIntervalInSecondsInDouble(lStart).ToString("0.000000");
		}
	}
}
