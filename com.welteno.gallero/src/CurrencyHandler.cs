/*
 * Builds a two-level lookup in PUB_oCurrencies from a broadcast request, where each data reply
 * stores a string value under its source and target keys. RqGetCurrencies sends the request with
 * this object as the callback. notify sorts each reply by the result of doInitialCheck: data
 * replies go to HandleData, and the -1 result drops the request and raises OnCurrencyFinish on the
 * main frame's thread. GetCurrencySymbol reads the table and returns null for null arguments,
 * unknown pairs or any exception.
 */
namespace com.welteno.gallero
{
	using com.prideren.omne.om;
	using com.prideren.omne.ose;
	using System;
	using System.Collections;
	using System.Windows.Forms;
	public class CurrencyHandler : RqCb
	{
		public static event MethodInvoker OnCurrencyFinish;
		/// <summary>
		/// After HandleData has stored source A and target B with value X, ("A","B") returns X,
		/// while ("A","C") or ("Z","B") fall through to the final null.
		/// </summary>
		public static string GetCurrencySymbol(string sSource, string sTarget)
		{
			try
			{
				if (sSource == null || sTarget == null)
				{
					return null;
				}
				Hashtable hashtable;
				if (PUB_oCurrencies.ContainsKey(sSource))
				{
					hashtable = (PUB_oCurrencies[sSource] as Hashtable);
					if (hashtable.ContainsKey(sTarget))
					{
						return hashtable[sTarget] as string;
					}
				}
			}
			catch
			{
				return null;
			}
			return null;
		}
		public int RqGetCurrencies()
		{
			try
			{
				OmneRequestInfo omneRequestInfo = new OmneRequestInfo();
				omneRequestInfo.PUB_sRequestName = "mrv_cs_show_tree_all";
				AppMain.PUB_oOmneConn.putBRDRequest(omneRequestInfo, this, null);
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
					AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
				}
				else if (num == -1)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
					// BeginInvoke returns at once, so subscribers run later on the main frame's
					// thread rather than on the thread delivering the reply.
					AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(this.FinishCurrency));
				}
				else
				{
					CurrencyHandler.HandleData(oMnm);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		private void FinishCurrency()
		{
			try
			{
				if (CurrencyHandler.OnCurrencyFinish != null)
				{
					CurrencyHandler.OnCurrencyFinish();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		private static void HandleData(OMNM oMnm)
		{
			try
			{
				if (oMnm.OMgetFieldCount(54015) > 0 && oMnm.OMgetFieldCount(54016) > 0)
				{
					string sSource = oMnm.OMgetDataString(54015, 0);
					string sTarget = oMnm.OMgetDataString(54016, 0);
					Hashtable hashtable;
					if (!PUB_oCurrencies.ContainsKey(sSource))
					{
						hashtable = new Hashtable();
						PUB_oCurrencies[sSource] = hashtable;
					}
					else
					{
						hashtable = (PUB_oCurrencies[sSource] as Hashtable);
					}
					// A later reply with the same source and target overwrites the earlier value.
					hashtable[sTarget] = oMnm.OMgetDataString(10100, 0);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		public static Hashtable PUB_oCurrencies = new Hashtable();
	}
}
