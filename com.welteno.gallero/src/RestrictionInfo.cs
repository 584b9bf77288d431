/*
 * Keeps the restricted-list state in two tables. PUB_oRestrictions maps every received symbol to
 * its RestrictedData, and PRI_oRestrictedSymbols holds only the symbols whose restriction value is
 * "enabled". RqGetRestrictions sends the request and arms a clear flag. notify clears both tables
 * on the first data reply and hands each reply to HandleData. HandleData builds the record through
 * GetRestrictedData, updates both tables and raises OnRestrictionUpdated. The IsOnRestrictedList
 * overloads answer from the set, either by symbol or by an order's field 63.
 */
namespace com.welteno.gallero
{
	using com.prideren.omne.om;
	using com.prideren.omne.ose;
	using System;
	using System.Collections.Generic;
	[Serializable]
	public class RestrictionInfo : RqCb
	{
		public static event Action<string> OnRestrictionUpdated;
		public int RqGetRestrictions()
		{
			try
			{
				// Both lookups are cleared when the first entry of the reply arrives, so the
				// previous list stays in force until then.
				PRI_bClearPending = true;
				OmneRequestInfo omneRequestInfo = new OmneRequestInfo();
				omneRequestInfo.PUB_sRequestName = "get_stock_restricted_list";
				AppMain.PUB_oOmneConn.putINTRequest(omneRequestInfo, this, null);
				return 1;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return 0;
			}
		}
		public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
		{
			try
			{
				string sMessage;
				int num = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMessage);
				if (num == 0)
				{
					// Results 0 and -1 only drop the request, so if no data entry ever arrives the
					// flag stays set and the old lists remain.
					AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
				}
				else if (num == -1)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
				}
				else
				{
					if (PRI_bClearPending)
					{
						PRI_bClearPending = false;
						PUB_oRestrictions.Clear();
						PRI_oRestrictedSymbols.Clear();
					}
					HandleData(oMnm);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		public static void HandleData(OMNM oMnm)
		{
			try
			{
				string symbol;
				if (oMnm.OMgetFieldCount(10100) > 0)
				{
					symbol = oMnm.OMgetDataString(10100, 0);
				}
				else
				{
					return;
				}
				RestrictedData restrictedData = RestrictionInfo.GetRestrictedData(oMnm);
				if (restrictedData != null)
				{
					// An entry for a symbol already present is replaced, and SortedList keeps the
					// entries ordered by symbol.
					PUB_oRestrictions[symbol] = restrictedData;
					// Any value other than exactly "enabled" removes the symbol from the set,
					// while its record stays in PUB_oRestrictions.
					if (restrictedData[RestrictedDataPos.Restriction] == "enabled")
					{
						// Only the key is used; the null value is never read, so the dictionary
						// serves as a set.
						PRI_oRestrictedSymbols[symbol] = null;
					}
					else if (PRI_oRestrictedSymbols.ContainsKey(symbol))
					{
						PRI_oRestrictedSymbols.Remove(symbol);
					}
					// The event fires for every stored symbol, enabled or not, on the thread that
					// called notify.
					if (RestrictionInfo.OnRestrictionUpdated != null)
					{
						RestrictionInfo.OnRestrictionUpdated(symbol);
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		public static RestrictedData GetRestrictedData(OMNM oMnm)
		{
			try
			{
				// Only field 10100 is checked for presence before the record is built.
				if (oMnm.OMgetFieldCount(10100) == 0)
				{
					return null;
				}
				RestrictedData restrictedData = new RestrictedData();
				string text = oMnm.OMgetDataString(10100, 0);
				restrictedData[RestrictedDataPos.Symbol] = text;
				restrictedData[RestrictedDataPos.Restriction] = oMnm.OMgetDataString(57204, 0);
				return restrictedData;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
			return null;
		}
		public static bool IsOnRestrictedList(string sSymbol)
		{
			try
			{
				if (sSymbol != null)
				{
					return PRI_oRestrictedSymbols.ContainsKey(sSymbol);
				}
				return false;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
			return false;
		}
		/// <summary>
		/// Any exception, such as one from a null order, is logged and reported as false.
		/// </summary>
		public static bool IsOnRestrictedList(OrderRecord oOrder)
		{
			try
			{
				return PRI_oRestrictedSymbols.ContainsKey(oOrder.Get(63));
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
			return false;
		}
		public static SortedList<string, RestrictedData> PUB_oRestrictions = new SortedList<string, RestrictedData>();
		private static Dictionary<string, string> PRI_oRestrictedSymbols = new Dictionary<string, string>();
		private bool PRI_bClearPending;
	}
}
