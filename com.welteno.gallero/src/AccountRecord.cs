using System;
using System.Collections.Generic;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	/// <summary>
	/// Base object that stores ACCOUNT data (details, balances, limits and P&amp;L) for one account
	/// key, with the account's positions and risk alert states.
	/// </summary>
	[Serializable]
	public class AccountRecord : BaseRecord
	{
		/// <summary>
		/// Positions of the fields other classes name.
		/// </summary>
		public static class IConstants
		{
			public const int NICKNAME = 1;
			public const int MASTER_ACCOUNT_ID = 6;
			public const int NET_POS = 28;
			public const int AUTO_LIQ_STATUS = 66;
			public const int TBILL_BALANCE = 144;
		}

		/// <summary>
		/// One slot per position the field maps and callers use (0 to 174).
		/// </summary>
		private const int FIELD_COUNT = 175;

		private decimal PRI_mVolMultiplier = decimal.One;
		private decimal PRI_mVolIncrement = decimal.One;
		private int PRI_iVolPrecision = 0;
		private bool PRI_bRMSActive = false;
		private bool PRI_bTradeRequested = false;
		/// <summary>
		/// Last alert state a sound was played for, shared by every window showing the account.
		/// </summary>
		private RMSAlertType PRI_oSounded = RMSAlertType.Gray;

		public SingleCriteria PUB_oCrS = new SingleCriteria();
		public Criteria[] PUB_oCrM = new Criteria[Criteria.CriteriaCount];

		public RMSAlertType PUB_oAlertQL = RMSAlertType.Gray;
		public RMSAlertType PUB_oAlertAL = RMSAlertType.Gray;
		public RMSAlertType PUB_oAlertAB = RMSAlertType.Gray;
		public RMSAlertType PUB_oAlertAM = RMSAlertType.Gray;
		public RMSAlertType PUB_oAlertOPL = RMSAlertType.Gray;
		public RMSAlertType PUB_oAlertPL = RMSAlertType.Gray;

		/// <summary>
		/// Keys of the account's positions in the position store (values unused).
		/// </summary>
		public SortedList<String, String> PUB_oPositions = new SortedList<String, String>();
		/// <summary>
		/// Positions the account currently holds, position key to product.
		/// </summary>
		public SortedList<String, String> PUB_oAtleastOne = new SortedList<String, String>();
		public String PUB_sLastPosProd;
		public Dictionary<String, int> PUB_oALTimeProdLastSsm;
		public int PUB_iALTimeLastSsm;
		public long PUB_lLastSq = -1;
		/// <summary>
		/// The account's INT subscription, set once AccountsResponse subscribes it.
		/// </summary>
		[NonSerialized]
		public WatchInfo PUB_oWatchInt;

		public AccountRecord()
		{
			try
			{
				PRO_sData = new String[FIELD_COUNT];
				this.Init();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		public decimal VolMultiplier
		{
			get { return PRI_mVolMultiplier; }
		}

		public decimal VolIncrement
		{
			get { return PRI_mVolIncrement; }
		}

		public int VolPrecision
		{
			get { return PRI_iVolPrecision; }
		}

		/// <summary>
		/// Same rule as MarketRecord.SetVolParams: "a.b" gives multiplier 10^a and precision b.
		/// </summary>
		public void SetVolParams(String sVolDisplayCode)
		{
			try
			{
				if (MainFrame.IsEmpty(sVolDisplayCode)) return;
				String[] sSplit = sVolDisplayCode.Split(new Char[] { '.' });
				String sStart = sSplit[0];
				String sEnd = String.Empty;
				if (sSplit.Length >= 2)
					sEnd = sSplit[sSplit.Length - 1];
				if (sStart.Length > 0)
					PRI_mVolMultiplier = (decimal)Math.Pow(10, Convert.ToInt32(sStart));
				if (sEnd.Length > 0)
				{
					PRI_iVolPrecision = Convert.ToInt32(sEnd);
					PRI_mVolIncrement = (decimal)Math.Pow(10, -PRI_iVolPrecision);
				}
			}
			catch (Exception) { }
		}

		public bool RMSActive
		{
			get { return PRI_bRMSActive; }
			set { PRI_bRMSActive = value; }
		}

		public bool IsTradeRequested()
		{
			return PRI_bTradeRequested;
		}

		public void SetTradeRequested()
		{
			PRI_bTradeRequested = true;
		}

		/// <summary>
		/// True when a red alert was already sounded for the account; marks it sounded.
		/// </summary>
		public bool IsAlreadyRed()
		{
			bool bAlready = PRI_oSounded == RMSAlertType.Red;
			PRI_oSounded = RMSAlertType.Red;
			return bAlready;
		}

		/// <summary>
		/// True when a yellow alert was already sounded for the account; marks it sounded.
		/// </summary>
		public bool IsAlreadyYellow()
		{
			bool bAlready = PRI_oSounded == RMSAlertType.Yellow;
			PRI_oSounded = RMSAlertType.Yellow;
			return bAlready;
		}
	}
}
