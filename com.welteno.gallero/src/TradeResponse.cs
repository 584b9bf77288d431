/*
 * Loads the trades of one account into the position records already held for it. RqGetTrades looks
 * up the account and skips it if trades were already requested. Otherwise it sends the account id,
 * two account record fields, the user type and the account key, which travels in field 32760 so
 * notify can read it back from the original request. notify drops the request on a 0 or -1 result,
 * and on -1 also notifies the position store with code 136 for that account on the main frame's
 * thread. Other replies run HandleData on that thread, which builds a TradeRecord through the
 * field map and adds it to the matching position unless that trade id is already present.
 */
namespace com.welteno.gallero
{
	using com.prideren.omne.om;
	using com.prideren.omne.ose;
	using System;
	public class TradeResponse : RqCb
	{
		public int RqGetTrades(string sAccKey)
		{
			try
			{
				AccountRecord accountRecord;
				// An unknown account returns 0 without sending, and an already requested account
				// returns 1, so each account record sends at most one successful request.
				if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out accountRecord))
				{
					return 0;
				}
				if (accountRecord.IsTradeRequested())
				{
					return 1;
				}
				OmneRequestInfo omneRequestInfo = new OmneRequestInfo();
				omneRequestInfo.PUB_sRequestName = "show_trade_ids";
				OmneRequestParams omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 54008;
				omneRequestParams.PUB_sValue = AppMain.GetAccountId(sAccKey);
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 54013;
				omneRequestParams.PUB_sValue = accountRecord.Get(4);
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 54014;
				omneRequestParams.PUB_sValue = accountRecord.Get(6);
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 20103;
				// Field 20103 carries the number 57405 as text, the same field id that HandleData
				// later requires for the trade id.
				int num = 57405;
				omneRequestParams.PUB_sValue = num.ToString();
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 54036;
				omneRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				omneRequestParams = new OmneRequestParams();
				omneRequestParams.PUB_iMnmIdKey = 32760;
				omneRequestParams.PUB_sValue = sAccKey;
				omneRequestInfo.PUB_oRequestParams.Add(omneRequestParams);
				// The flag is set only once the request is sent, so a request that could not be
				// built or sent is tried again on the next call.
				if (AppMain.PUB_oOmneConn.putRMSRequest(omneRequestInfo, this, null) == 0)
				{
					return 0;
				}
				accountRecord.SetTradeRequested();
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
					AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
				}
				else if (num == -1)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
					OnFinishTrade(oOMReq.OMgetRqNM().OMgetDataString(32760, 0));
				}
				else
				{
					// Invoke blocks this thread until HandleData has run on the main frame's
					// thread.
					AppMain.PUB_oMainFrame.Invoke(new OmnmWrap(HandleData), new object[] { oMnm });
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		private static void OnFinishTrade(string sAccKey)
		{
			try
			{
				// When called off the main frame's thread it re-queues itself through BeginInvoke,
				// so the store is notified only on that thread.
				if (AppMain.PUB_oMainFrame.InvokeRequired)
				{
					AppMain.PUB_oMainFrame.BeginInvoke(new Action<string>(TradeResponse.OnFinishTrade), new object[] { sAccKey });
				}
				else
				{
					AppMain.PUB_oPositionStore.Notify(sAccKey, 136);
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
				string sToken = string.Empty;
				string sExchange = string.Empty;
				string sSymbol = string.Empty;
				string sTradeId = string.Empty;
				string text = AppMain.GenerateAccKey(oMnm);
				if (oMnm.OMgetFieldCount(10101) > 0 && oMnm.OMgetFieldCount(10100) > 0 && oMnm.OMgetFieldCount(57405) > 0)
				{
					sExchange = oMnm.OMgetDataString(10101, 0);
					sSymbol = oMnm.OMgetDataString(10100, 0);
					sToken = AppMain.generateToken(sExchange, sSymbol);
					sTradeId = oMnm.OMgetDataString(57405, 0);
				}
				else
				{
					return;
				}
				// The position key is the account key followed by the exchange-symbol token; for
				// example, account key K and token T give KT.
				string text2 = text + sToken;
				PositionRecord positionRecord;
				// Trades for positions not yet in the store are dropped, as are trade ids the
				// position already holds.
				if (AppMain.PUB_oPositionStore.Contains(text2, out positionRecord) && !positionRecord.IsTradeExist(sTradeId))
				{
					TradeRecord tradeRecord = new TradeRecord();
					int[,] pUB_iFieldMapBRD = TradeRecord.PUB_iFieldMapBRD;
					int length = pUB_iFieldMapBRD.GetLength(0);
					// Each map row pairs a TradeRecord field index in column 0 with a message
					// field id in column 1, and message fields that are absent leave the record
					// field unset.
					for (int i = 0; i < length; i++)
					{
						if (oMnm.OMgetFieldCount(pUB_iFieldMapBRD[i, 1]) > 0)
						{
							tradeRecord.Set(pUB_iFieldMapBRD[i, 0], oMnm.OMgetDataString(pUB_iFieldMapBRD[i, 1], 0));
						}
					}
					// These conversions run after the loop and read whatever it left in fields 14
					// and 16.
					tradeRecord.Set(25, AppMain.GetDateTimeFromBOE(tradeRecord.Get(14)));
					tradeRecord.Set(26, AppMain.GetDateTimeFromBOE(tradeRecord.Get(16)));
					tradeRecord.Set(22, sToken);
					tradeRecord.Set(23, text);
					positionRecord.AddTrade(tradeRecord, false);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
