using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// Base object that stores ORDER data for one basket id, laid out by OrderDataPositions.
	/// </summary>
	[Serializable]
	public class OrderRecord : BaseRecord
	{
		public const int CI_EXCH = OrderDataPositions.EXCHANGE_CODE;
		public const int CI_PRICE = OrderDataPositions.ORDER_LIMIT_PRICE;
		public const int CI_LOTQTY = OrderDataPositions.ORDER_ORIGINAL_QTY;
		public const int CI_STATUS = OrderDataPositions.ORDER_STATUS;
		public const int CI_STOPPRC = OrderDataPositions.ORDER_TRIGGER_PRICE;
		public const int CI_TOKEN = OrderDataPositions.TOKEN;
		public const int CI_PRICE_QTY = OrderDataPositions.AVEG_PRICE;
		public const int CI_FILLQTY = OrderDataPositions.FILL_QTY;
		public const int CI_PENDQTY = OrderDataPositions.PENDING_QTY;
		public const int CI_ORGRTPNL = OrderDataPositions.QTY_RELEASE_PENDING;
		public const int CI_COMPLETIONTYPE = OrderDataPositions.COMPLETION_REASON;
		public const int CI_ACCOUNT = OrderDataPositions.ACCOUNT_KEY;
		public const int CI_COMPAREFLD = OrderDataPositions.COMPARE_FIELD;
		public const int CI_TRADINGFROM = OrderDataPositions.TRADING_VENUE;
		public const int CI_TRAILBYFLD = OrderDataPositions.TRAILING_FIELD_ID;
		public const int CI_LIMITPRCFLD = OrderDataPositions.LIMIT_PRICE_FIELD_ID;
		public const int CI_STOPPRCFLD = OrderDataPositions.STOP_PRICE_FIELD_ID;
		public const int CI_TICKDOLLARVALUE = OrderDataPositions.FPRICE_TO_QPRICE;

		private long PRI_lStartTime;
		private DateTime PRI_oCreateTime = DateTime.MinValue;
		/// <summary>
		/// While the order is working its elapsed time runs; once completed it stays at the
		/// value it had.
		/// </summary>
		private bool PRI_bOnTimer;
		private string PRI_sElapsed = String.Empty;

		public OrderRecord()
		{
			try
			{
				PRO_sData = new String[typeof(OrderDataPositions).GetFields().Length];
				this.Init();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		public String GetTradeRoute()
		{
			return Get(OrderDataPositions.ROUTE);
		}

		public void SetStartTime(long lStart)
		{
			PRI_lStartTime = lStart;
		}

		public long GetStartTime()
		{
			return PRI_lStartTime;
		}

		public void SetCreateTime(DateTime oCreate)
		{
			PRI_oCreateTime = oCreate;
		}

		public void AttachToTimer()
		{
			PRI_bOnTimer = true;
		}

		public void RemoveFromTimer()
		{
			PRI_sElapsed = Elapsed;
			PRI_bOnTimer = false;
		}

		/// <summary>
		/// Whole seconds since the order was created (empty until its create time is known).
		/// </summary>
		public String Elapsed
		{
			get
			{
				if (!PRI_bOnTimer || PRI_oCreateTime == DateTime.MinValue)
					return PRI_sElapsed;
				return ((long)(DateTime.Now - PRI_oCreateTime).TotalSeconds).ToString();
			}
		}

		/// <summary>
		/// A copy with its own field array, so changing the copy leaves this order as it is.
		/// </summary>
		public OrderRecord Clone()
		{
			OrderRecord oCopy = (OrderRecord)this.MemberwiseClone();
			oCopy.PRO_sData = (String[])PRO_sData.Clone();
			return oCopy;
		}
	}
}
