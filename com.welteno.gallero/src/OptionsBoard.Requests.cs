/*
 * Builds and sends the option-chain requests for this board and keeps its row and subscription
 * bookkeeping in step. GetExchanges, GetProducts and GetExpiries send the same named request with
 * zero, one or two parameters. GetOptions sends a separate request carrying exchange, product,
 * expiry and a fixed fourth value. Each request that putBRDRequest accepts is kept in PRI_oRqs.
 * GetExpiries and GetOptions store the product and expiry that ChangeOptSubCount later reads, so
 * registering call or put rows subscribes with whatever those calls last stored. Every method logs
 * and swallows its own exceptions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;

namespace com.welteno.gallero
{
	public partial class OptionsBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
	{
		private void ForBinaryOptions(bool bBinary)
		{
			try
			{
				// The first fixed header row holds the call and put captions; a row of another
				// type gives null here and the method ends in the catch.
				CustomColumnManagerRow customColumnManagerRow = this.PRI_oGdOptions.FixedHeaderRows[0] as CustomColumnManagerRow;
				if (bBinary)
				{
					// Already in binary layout: returning here also skips the column loop, so
					// columns are only touched when the caption actually changes.
					if (customColumnManagerRow.CallCaption == "Binary Options")
					{
						return;
					}
					customColumnManagerRow.CallCaption = "Binary Options";
					// The put caption is blanked because the put columns are hidden in binary
					// mode.
					customColumnManagerRow.PutCaption = "";
					customColumnManagerRow.Invalidate();
				}
				else
				{
					if (customColumnManagerRow.CallCaption == "Calls")
					{
						return;
					}
					customColumnManagerRow.CallCaption = "Calls";
					customColumnManagerRow.PutCaption = "Puts";
					customColumnManagerRow.Invalidate();
				}
				// Every column from PRI_iPutStart to the end is treated as a put column; with
				// PRI_iPutStart 8 and 15 columns, indexes 8 to 14 are hidden in binary mode.
				for (int i = this.PRI_iPutStart; i < this.PRI_oGdOptions.Columns.Count; i++)
				{
					ColumnEx columnEx = this.PRI_oGdOptions.Columns[i] as ColumnEx;
					if (bBinary)
					{
						columnEx.DoNotShow = true;
						columnEx.Visible = false;
						continue;
					}
					columnEx.DoNotShow = false;
					// Restores DefaultVisibility rather than forcing true, so columns hidden by
					// default stay hidden after leaving binary mode.
					columnEx.Visible = columnEx.DefaultVisibility;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void AddToCallRTagList(string sExchange, string sSymbol, string sToken, CellRow oRow)
		{
			try
			{
				// A token maps to one row, and a repeated token keeps its first row, but the
				// option subscription below is counted again on every call.
				if (!this.PRI_oCallOptionsR.ContainsKey(sToken))
				{
					this.PRI_oCallOptionsR.Add(sToken, oRow);
				}
				this.ChangeOptSubCount(sSymbol, sExchange, WatchNature.Subscribe);
				// PRI_oSubs keeps the first exchange seen for each symbol; later exchanges for the
				// same symbol are not recorded.
				if (!this.PRI_oSubs.ContainsKey(sSymbol))
				{
					this.PRI_oSubs.Add(sSymbol, sExchange);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void ChangeUSubCount(string sSymbol, string sExchange, WatchNature oWatch)
		{
			try
			{
				string sToken = AppMain.generateToken(sExchange, sSymbol);
				// oExisting is passed on whether or not the lookup found a record, since the
				// boolean result is not checked.
				AppMain.PUB_oMarketStore.Contains(sToken, out MarketRecord oExisting);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, oWatch);
				// After the plain call, the same change is applied once per listed field id, ten
				// in all, each with the same false flag and null last argument.
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 22, false, oWatch, null);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 25, false, oWatch, null);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 12, false, oWatch, null);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 13, false, oWatch, null);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 64, false, oWatch, null);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 1379, false, oWatch, null);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 32, false, oWatch, null);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 19, false, oWatch, null);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 11, false, oWatch, null);
				MainFrame.ChangeSubCount(sSymbol, sExchange, oExisting, 70, false, oWatch, null);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void ChangeOptSubCount(string sSymbol, string sExchange, WatchNature oWatch)
		{
			try
			{
				// Keys 749 and 67 are the ones GetOptions pairs with product and expiry; here
				// their values come from PRI_sLastProduct and PRI_sExpiry, set by GetExpiries and
				// GetOptions.
				MainFrame.ChangeSubCount(sSymbol, sExchange, new int[2] { 749, 67 }, new string[2] { this.PRI_sLastProduct, this.PRI_sExpiry }, true, oWatch);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void AddToPutRTagList(string sExchange, string sSymbol, string sToken, CellRow oRow)
		{
			try
			{
				// Same rules as the call map: the first row per token is kept, and the
				// subscription is counted on each call.
				if (!this.PRI_oPutOptionsR.ContainsKey(sToken))
				{
					this.PRI_oPutOptionsR.Add(sToken, oRow);
				}
				this.ChangeOptSubCount(sSymbol, sExchange, WatchNature.Subscribe);
				if (!this.PRI_oSubs.ContainsKey(sSymbol))
				{
					this.PRI_oSubs.Add(sSymbol, sExchange);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void GetOptions(string sExchange, string sProduct, string sExpiry)
		{
			try
			{
				// Stored before the request is built, so the expiry is kept even if the send fails
				// or throws.
				this.PRI_sExpiry = sExpiry;
				OmneRequestInfo omneRequestInfo = new OmneRequestInfo();
				omneRequestInfo.PUB_sRequestName = CLNT_MRV_OPT_EXP_DATE_SHOW_TREE_KOI;
				OmneRequestParams omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 10101;
				omneRequestParams.PUB_sValue = sExchange;
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 749;
				omneRequestParams.PUB_sValue = sProduct;
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 67;
				omneRequestParams.PUB_sValue = sExpiry;
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 20103;
				// A fixed value sent as text, the same on every options request.
				omneRequestParams.PUB_sValue = 10100.ToString();
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				// The out argument overwrites PRI_oRequest on each send; only a return of 1 adds
				// it to PRI_oRqs, and any other result leaves it untracked.
				if (AppMain.PUB_oOmneConn.putBRDRequest(omneRequestInfo, this, null, out this.PRI_oRequest) == 1)
				{
					this.PRI_oRqs.Add(this.PRI_oRequest);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void GetExchanges()
		{
			try
			{
				OmneRequestInfo omneRequestInfo = new OmneRequestInfo();
				// No parameters: the widest form of the request that GetProducts and GetExpiries
				// narrow.
				omneRequestInfo.PUB_sRequestName = CLNT_MRV_OPT_EXP_DATE;
				if (AppMain.PUB_oOmneConn.putBRDRequest(omneRequestInfo, this, null, out this.PRI_oRequest) == 1)
				{
					this.PRI_oRqs.Add(this.PRI_oRequest);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void GetProducts(string sExchange)
		{
			try
			{
				OmneRequestInfo omneRequestInfo = new OmneRequestInfo();
				// Same request name as GetExchanges, narrowed by the exchange under key 10101.
				omneRequestInfo.PUB_sRequestName = CLNT_MRV_OPT_EXP_DATE;
				OmneRequestParams omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 10101;
				omneRequestParams.PUB_sValue = sExchange;
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				if (AppMain.PUB_oOmneConn.putBRDRequest(omneRequestInfo, this, null, out this.PRI_oRequest) == 1)
				{
					this.PRI_oRqs.Add(this.PRI_oRequest);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void GetExpiries(string sExchange, string sProduct)
		{
			try
			{
				// Stored before sending, so ChangeOptSubCount uses this product even if the
				// request is not accepted.
				this.PRI_sLastProduct = sProduct;
				OmneRequestInfo omneRequestInfo = new OmneRequestInfo();
				omneRequestInfo.PUB_sRequestName = CLNT_MRV_OPT_EXP_DATE;
				OmneRequestParams omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 10101;
				omneRequestParams.PUB_sValue = sExchange;
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 749;
				omneRequestParams.PUB_sValue = sProduct;
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				if (AppMain.PUB_oOmneConn.putBRDRequest(omneRequestInfo, this, null, out this.PRI_oRequest) == 1)
				{
					this.PRI_oRqs.Add(this.PRI_oRequest);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
