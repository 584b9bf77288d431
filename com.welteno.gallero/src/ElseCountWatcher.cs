using System;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	/// <summary>
	/// The message meter of one instrument (Latency.PUB_oElseCounter), shared by the windows
	/// showing it: Count is the number of them, and the last second's message count and average
	/// latency are kept for display.
	/// </summary>
	public class ElseCountWatcher
	{
		private ElseCounter PRI_oElseCounter;

		public int Count = 1;
		/// <summary>
		/// Second the counters were last read; -1 until the first read.
		/// </summary>
		public int PUB_iLastSec = -1;
		public long PUB_iMessages;
		/// <summary>
		/// Average latency in seconds.
		/// </summary>
		public double PUB_dLatency;

		public ElseCountWatcher(ElseCounter oElseCounter)
		{
			PRI_oElseCounter = oElseCounter;
		}

		public ElseCounter ElseCounter
		{
			get { return PRI_oElseCounter; }
		}
	}
}
