using System;
using System.Collections.Generic;

namespace com.welteno.gallero
{
	/// <summary>
	/// Base object that stores an EXCHANGE as one FCM and IB may trade it: its routes (route to
	/// default clearing) and the order durations it takes.
	/// </summary>
	[Serializable]
	public class ExchangeRecord : BaseRecord
	{
		public SortedList<String, String> PUB_oRoutes = new SortedList<String, String>();
		public List<String> PUB_oDurations = new List<String>();
		public String PUB_sDefault;
		public bool PUB_bHasElectronic;

		public ExchangeRecord()
		{
			try
			{
				PRO_sData = new String[typeof(ExchangeDataPos).GetFields().Length];
				this.Init();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		public void SetDurations(String sExchange)
		{
			PUB_oDurations.Clear();
			PUB_oDurations.Add("DAY");
			PUB_oDurations.Add("GTC");
			PUB_oDurations.Add("FOK");
			PUB_oDurations.Add("IOC");
		}

		/// <summary>
		/// The exchange's spelling of sRoute, or null when the exchange has no such route.
		/// </summary>
		public String ValidateRoute(String sRoute)
		{
			foreach (String sKey in PUB_oRoutes.Keys)
				if (String.Compare(sKey, sRoute, true) == 0)
					return sKey;
			return null;
		}

		public String ValidateDuration(String sDuration)
		{
			foreach (String sKey in PUB_oDurations)
				if (String.Compare(sKey, sDuration, true) == 0)
					return sKey;
			return null;
		}

		/// <summary>
		/// The primary route, else "electronic" when there is one, else the first route.
		/// </summary>
		public String GetDefaultRoute()
		{
			if (!String.IsNullOrEmpty(PUB_sDefault))
				return PUB_sDefault;
			if (PUB_bHasElectronic)
				return "electronic";
			return PUB_oRoutes.Count > 0 ? PUB_oRoutes.Keys[0] : null;
		}
	}
}
