using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// One order resting at a price level of the market by order feed: its exchange order id,
	/// queue position, size and side.
	/// </summary>
	public class MBOOrder
	{
		public string sKey;
		public int iSize;
		public string sSide;

		private string PRI_sPosition;
		private int PRI_iQueuePosition;
		private bool PRI_bHasPosition;

		/// <summary>
		/// The queue position as the feed gives it.
		/// </summary>
		public string Position
		{
			get { return PRI_sPosition; }
			set
			{
				PRI_sPosition = value;
				PRI_bHasPosition = int.TryParse(value, out PRI_iQueuePosition);
			}
		}

		/// <summary>
		/// The queue position as a number (the orders are sorted on it).
		/// </summary>
		public int QueuePosition
		{
			get { return PRI_iQueuePosition; }
		}

		/// <summary>
		/// True when the order's queue position is known.
		/// </summary>
		public static bool GetPosition(MBOOrder oOrder)
		{
			return oOrder != null && oOrder.PRI_bHasPosition;
		}
	}
}
