/*
 * Takes watch callbacks for market-mode updates and writes the market mode into a record in the
 * shared market store. notify skips a non-polled update whose broadcast stream sequence number
 * matches the last one this instance saw. It keeps the message and context in static fields, then
 * either runs HandleData at once under a lock on the store or sends a window message to the icon
 * form. HandleData reads those statics, finds or creates the record, and adds it back with mask
 * 104.
 */
using System;

using com.prideren.omne.ose;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
	/// <summary>
	/// Summary description for MarketModeWatcher.
	/// </summary>
	[Serializable]
	public class MarketModeWatcher : com.prideren.omne.ose.WatchCb
	{
		private static long iSeqNo = 0;
		/// <summary>
		/// Starts at -1, so the first non-polled update is not skipped.
		/// </summary>
		public long PRI_iSeqNo = -1;

		/// <summary>
		/// Shared with HandleData, so a newer update overwrites one not yet handled.
		/// </summary>
		public static com.prideren.omne.om.OMNM oMnm;
		public static Object oCxt;

		public MarketModeWatcher()
		{
		}

		public void notify(com.prideren.omne.om.OMNM oMnmMain, int iType, com.prideren.omne.ose.WatchInfo oWatch, Object oContext)
		{
			try
			{
                if (iType == com.prideren.omne.ose.WatchInfo.WATCH_UPDATES)
                {
                    // Polled updates skip the sequence check.
                    if (oWatch.isPolled() != true)
                    {
                        iSeqNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
                        if (PRI_iSeqNo == iSeqNo)
                        {
                            return;
                        }
                        else
                            PRI_iSeqNo = iSeqNo;

                    }

                    oCxt = oContext;
                    oMnm = oMnmMain;
                    if (AppMain.PUB_oMarketStore.IsTiedToTimer == true)
					{
						lock(AppMain.PUB_oMarketStore)
						{
							MarketModeWatcher.HandleData();
						}
					}
					else
					{
                        User32Local.SendMessage(AppMain.PUB_oIconForm.Handle, (int)WindowMessage.WM_MSGRECEIVER, IntPtr.Zero, IntPtr.Zero);
					}
				}
			}
			catch(Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		public static void HandleData()
		{
			try
			{				
				// No update has been received yet.
				if(oMnm == null)
					return;

				string sSymbol, sExchange, sToken;
				int iMask = 104;
				MarketRecord mktRecord = oCxt as MarketRecord;

				// With no record in the context, the exchange and symbol token finds one or makes
				// a new one, which is also added as a suggestion.
				if(mktRecord == null)
				{
					sSymbol = oMnm.OMgetDataString(MnmIds.MNM_SYMBOL, 0);
					sExchange = oMnm.OMgetDataString(MnmIds.MNM_EXCHANGE, 0);
					sToken = AppMain.generateToken(sExchange,sSymbol);
					if(!AppMain.PUB_oMarketStore.Contains(sToken, out mktRecord))
					{
						mktRecord = new MarketRecord();
						mktRecord.Set((int)MarketRecord.fld.TOKEN, sToken);						
						MarketDataStore.AddSuggestion(sExchange + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + sSymbol);
						AppMain.PUB_oMarketStore.Add(sToken, mktRecord);
					}
				}
				else
					sToken = mktRecord.Get((int)MarketRecord.fld.TOKEN);

				// The mode is set only if the message has that field, but the record is re-added
				// either way.
				if(oMnm.OMgetFieldCount(MnmIds.MNM_MARKET_MODE) > 0)
					mktRecord.Set((int)MarketField.MKF_TRADING_SESSION, oMnm.OMgetDataString(MnmIds.MNM_MARKET_MODE, 0));
				
				
				AppMain.PUB_oMarketStore.Add(sToken, mktRecord, iMask);
			}
			catch(Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
