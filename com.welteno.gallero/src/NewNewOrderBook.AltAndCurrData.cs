/*
 * Applies one price-feed message to the on-screen order book, and separately folds currency-price
 * messages into the shared market store. HandleDataAlt checks each field group with
 * OMgetFieldCount and applies it in a fixed order: open, close, settlement, last trade, ask level,
 * bid level, summary values, symbol description, session statistics, open/close indicators, then
 * high/low. PRI_oBookKeeper holds prices and levels, and BookToDisplay turns its rows into grid
 * rows, which drive the cell writes, highlights and centring. Several branches return early and
 * skip every later group. HandleDataCurr keeps close, open and last trade in
 * AppMain.PUB_oMarketStore under a token built from the symbol, and refreshes PNL when
 * SetConversionFactor reports true.
 */
using System;
using System.Windows.Forms;
using OS = com.prideren.omne.om.OMNM;
using Xceed.Grid;
using com.prideren.zenderix;
using System.Linq;
using System.Drawing.Printing;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
	{
        // Price-feed field ids under the names the alternate handlers below use (HandleData reads
        // the same ids by number)
        private static class Constants
        {
            public const int EXTENDED_QUOTE_UPDATE_ID = MnmIds.MNM_UPDATE_TYPE;
            public const int SYMBOL = MnmIds.MNM_SYMBOL;
            public const int SYMBOL_DESC = MnmIds.MNM_SYMBOL_NAME;
            public const int LAST_TRADE = MnmIds.MNM_TRADE_PRICE;
            public const int NUM_TRADES_LAST = MnmIds.MNM_TRADE_SIZE;
            public const int AGGRESSOR_SIDE = MnmIds.MNM_TRANSACTION_TYPE;
            public const int OPEN_PRICE = MnmIds.MNM_OPEN_PRICE;
            public const int CLOSE_PRICE = MnmIds.MNM_CLOSE_TRADE_PRICE;
            public const int SETTLEMENT_PRICE = MnmIds.MNM_SETTLEMENT_PRICE;
            public const int HIGH_TRADE_PRICE = MnmIds.MNM_HIGH_PRICE;
            public const int LOW_TRADE_PRICE = MnmIds.MNM_LOW_PRICE;
            public const int NET_CHANGE = MnmIds.MNM_NET_CHANGE;
            public const int VOLUME = MnmIds.MNM_TRADE_VOLUME;
            public const int VWAP = MnmIds.MNM_VWAP;
            public const int LEAN_PRICE = MnmIds.MNM_LEAN_PRICE;
            public const int MARKET_MODE = MnmIds.MNM_MARKET_MODE;
            public const int CURRENT_TRADE_DATE = MnmIds.MNM_TRADE_DATE;
            /// <summary>
            /// The opening-indicator field goes under this name; HandleDataAlt reads it together
            /// with OPEN_PRICE when it recomputes the open indicator.
            /// </summary>
            public const int PHANTOM_PRICE = MnmIds.MNM_OPENING_INDICATOR;
            public const int BID_PRICE = MnmIds.MNM_MARKET_DEPTH_BID_PRICE;
            public const int BID_SIZE = MnmIds.MNM_MARKET_DEPTH_BID_SIZE;
            public const int NUM_BUY_ORDERS = MnmIds.MNM_MARKET_DEPTH_BID_NO_OF_ORDERS;
            public const int MBO_NUM_IMPLICIT_BUY_ORDERS = MnmIds.MNM_MARKET_DEPTH_IMPLICIT_BID_SIZE;
            public const int ASK_PRICE = MnmIds.MNM_MARKET_DEPTH_ASK_PRICE;
            public const int ASK_SIZE = MnmIds.MNM_MARKET_DEPTH_ASK_SIZE;
            public const int NUM_SELL_ORDERS = MnmIds.MNM_MARKET_DEPTH_ASK_NO_OF_ORDERS;
            public const int MBO_NUM_IMPLICIT_SELL_ORDERS = MnmIds.MNM_MARKET_DEPTH_IMPLICIT_ASK_SIZE;
        }

		/// <summary>
		/// Applies one feed message to the book. Most groups have their own empty catch, so a bad
		/// value drops only that group. Exceptions outside those blocks reach the outer handler,
		/// and the rest of the message is lost.
		/// </summary>
		private void HandleDataAlt(OS oMnm)
		{
			try
			{
				// Updates that arrive before a token is set and PRI_bFilled is true are dropped,
				// not queued.
				if(PRI_sToken == null) return;
				if(!PRI_bFilled) return;

				if(oMnm.OMgetFieldCount((int)Constants.EXTENDED_QUOTE_UPDATE_ID)>0)
				{
					// Only the first value of the update-type field is compared, and it must match
					// exactly. On a match the book is cleared and no other field in this message
					// is applied.
					if(oMnm.OMgetDataString((int)Constants.EXTENDED_QUOTE_UPDATE_ID, 0)=="clear order book")
					{
						ClearOB();
						return;
					}
				}

				string		sValue, sCnt, sCmd;
				double		dPrice;
				int			iVol, iCnt, iImp;
				int			iRow;
				DataRow		oRow;
				Cell		oCell;

				if(oMnm.OMgetFieldCount((int)Constants.OPEN_PRICE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.OPEN_PRICE, 0);
					try
					{
						if(sValue.Length == 0)
						{
							PRI_oBookKeeper.clearOpen();
						}
						else
						{
							dPrice = Convert.ToDouble(sValue);
							PRI_oBookKeeper.updateOpen(dPrice);	
						}
                    }
                    catch { }
				}

				if(oMnm.OMgetFieldCount((int)Constants.CLOSE_PRICE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.CLOSE_PRICE, 0);
					try
					{
						if(sValue.Length == 0)
						{
							PRI_oBookKeeper.clearClose();
						}
						else
						{
							dPrice = Convert.ToDouble(sValue);
							PRI_oBookKeeper.updateClose(dPrice);
						}

                        // For equities the close value also becomes the settlement price, even
                        // when it is empty. If the parse above throws, this call is skipped.
                        if (PRI_bIsEquity)
                        {
                            UpdateSettPrice(sValue);
                        }
                    }
                    catch { }
				}

                if (oMnm.OMgetFieldCount((int)Constants.SETTLEMENT_PRICE) > 0 && !PRI_bIsEquity && IsSettDateLessThanCurTradeDate(oMnm))
                {
                    // NOTE: futures books, only update sett price if we're aware of settlement model r.e. curtrade date
                    sValue = oMnm.OMgetDataString((int)Constants.SETTLEMENT_PRICE, 0);
                    // This call has no inner try, so an exception here goes to the outer catch and
                    // ends the whole message.
                    UpdateSettPrice(sValue);
                }

				if(oMnm.OMgetFieldCount((int)Constants.LAST_TRADE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.LAST_TRADE, 0);
					// The size is read without checking its count. A missing or non-numeric size
					// leaves iCnt at 0 through the TryParse fallback.
					sCmd = oMnm.OMgetDataString((int)Constants.NUM_TRADES_LAST, 0);
					try
					{
						// The old last-trade marking is removed before either branch, so a cleared
						// trade does not leave a stale highlight.
						ClearLastManual();

						if(sValue.Length == 0)
						{
							PRI_oBookKeeper.clearTrade();
							// After a clear, the last row falls back to tradeEqv's row, but only
							// when that entry exists and is set. Otherwise PRI_iLast keeps its old
							// value.
							RackEntry re = PRI_oBookKeeper.tradeEqv();
							if(re != null && re.PRO_bSet)
							{
								PRI_iLast = BookToDisplay(re.PRO_iRow);
								PRI_oGrid.MidValue = PRI_iLast;

								bool bGrow;
								SetLastManual(out bGrow);
							}
						}
						else
						{
							dPrice = Convert.ToDouble(sValue);
							if(!Int32.TryParse(sCmd, out iCnt)) iCnt = 0;

							PRI_oBookKeeper.updateTrade(dPrice, iCnt);
							// PRI_iLast is the display row of the traded price, and the grid is
							// centred on it through MidValue.
							PRI_iLast = BookToDisplay(PRI_oBookKeeper.row(dPrice));
							PRI_oGrid.MidValue = PRI_iLast;

							bool bGrow;
							SetLastManual(out bGrow);

							CheckAlertHit(dPrice);

							// When SetLastManual asks for growth, GrowBook is posted to the UI
							// thread and this message stops here. Market profile, split view, best
							// levels, ask/bid levels and every later field are then not applied.
							if(bGrow)
							{
								this.BeginInvoke(new MethodInvoker(GrowBook));
								return;
							}

                            if(PRI_bMPFilled)
                            {
                                // The aggressor decides the buy volume. With a size of 5, a "B"
                                // passes 5 as both total and buy volume; any other value passes 5
                                // and 0.
                                String sAgg = oMnm.OMgetDataString((int)Constants.AGGRESSOR_SIDE, 0);
                                if (sAgg != null)
                                {
                                    HandleMPRealtime(PRI_oToday, oMnm.OMgetDataString(50100, 0),
                                        dPrice, iCnt, sAgg == "B" ? iCnt : 0, false, true, 0);
                                }
                                else
                                {
                                    HandleMPRealtime(PRI_oToday, oMnm.OMgetDataString(50100, 0),
                                        dPrice, iCnt, 0, false, true, 0);
                                }
                            }

                            if (PRI_bSplit)
							{
								// The split view is redrawn only when the trade price differs from
								// the last one seen. UpdateSplit and UpdateSplitPrice still run
								// for every trade.
								if(dPrice != PRI_dLastSplit)
								{
									PRI_dLastSplit = dPrice;
									UpdateSplitView();
								}
								UpdateSplit(oMnm, iCnt);
								UpdateSplitPrice(PRI_iLast);
							}

							// When the trade lands on the current best ask or best bid row, that
							// side's best-level cells are set again after SetLastManual. Ask is
							// checked first, so if both rows are equal only the ask side is
							// redone.
							if(PRI_iLast == PRI_iLastBestAsk)
							{
								PRI_oBookKeeper.asks();
								SetBestAskVolsManual();
							}
							else if(PRI_iLast == PRI_iLastBestBid)
							{
								PRI_oBookKeeper.bids();
								SetBestBidVolsManual();
							}
						}
                    }
                    catch { }
				}

				// Handles one ask price level. If the price does not parse, the whole level,
				// including the book-keeper update, is dropped by the catch.
				if(oMnm.OMgetFieldCount((int)Constants.ASK_PRICE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.ASK_PRICE, 0);
					sCmd = oMnm.OMgetDataString((int)Constants.ASK_SIZE, 0);
					sCnt = String.Empty;
					iImp = 0;
					try
					{
						dPrice = Convert.ToDouble(sValue);
						if(!Int32.TryParse(sCmd, out iVol)) iVol = 0;

						iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));
						// Prices outside the displayed rows still update the book keeper, but no
						// cell is written (oRow is null).
						if(iRow>=0 && iRow<PRI_iRows) oRow = PRI_oGrid.DataRows[iRow];
						else oRow = null;

						// The book keeper gets one of three calls. With order count and implicit
						// size it gets four arguments; with the count only, -1 stands in the
						// implicit slot; with no count, just price and volume.
						if(oMnm.OMgetFieldCount((int)Constants.NUM_SELL_ORDERS)>0)
						{
							sCmd = oMnm.OMgetDataString((int)Constants.NUM_SELL_ORDERS, 0);
							if(!Int32.TryParse(sCmd, out iCnt)) iCnt = 0;

							if(oMnm.OMgetFieldCount((int)Constants.MBO_NUM_IMPLICIT_SELL_ORDERS)>0)
							{
								sCnt = oMnm.OMgetDataString((int)Constants.MBO_NUM_IMPLICIT_SELL_ORDERS, 0);
								if(!Int32.TryParse(sCnt, out iImp)) iImp = 0;

								PRI_oBookKeeper.updateAsk(dPrice, iVol, iImp, iCnt);
								HandleMBOImpData(sValue, iImp);
							}
							else
							{
								PRI_oBookKeeper.updateAsk(dPrice, iVol, -1, iCnt);
							}

							if(oRow!=null)
							{
								oCell = oRow.Cells[GDHASKCOUNT];
								// sCmd now holds the order-count string, not the size. A count of
								// 0 blanks the cell and resets its colour; otherwise the raw
								// string is shown.
								if(iCnt == 0)
								{
									oCell.Value = String.Empty;
									oCell.ResetBackColor();
								}
								else oCell.Value = sCmd;
							}
						}
						else
						{
							PRI_oBookKeeper.updateAsk(dPrice, iVol);
						}

						if(oRow!=null)
						{
							oCell = oRow.Cells[GDHASKVOLUME];
							// The volume cell depends on the book type. ExplicitOnly with volume
							// 10 and implicit 4 shows 6, and with implicit 0 shows 10.
							// ImplicitOnly shows only a positive implicit size; otherwise the cell
							// keeps its previous value.
							if(iVol == 0)
							{
								oCell.Value = String.Empty;
								oCell.ResetBackColor();
							}
							else
							{
								switch(PRI_oBookType)
								{
									case BookType.ImplicitOnly:
										if(iImp>0) oCell.Value = FormatSize(Convert.ToString(iImp));
										break;
									case BookType.ExplicitOnly:
										if(iImp>0 && iVol > iImp) oCell.Value = FormatSize(Convert.ToString(iVol-iImp));
                                        else if (iVol > 0)
                                        {
                                            oCell.Value = FormatSize(Convert.ToString(iVol));
                                        }					
                                        else oCell.Value = string.Empty;
                                        break;
									default:
										oCell.Value = FormatSize(Convert.ToString(iVol));
										break;
								}

								// The colour is compared first, so it is written only when it
								// differs.
								if(oCell.BackColor != AppMain.PUB_oGlobalOptions.BestSellColor) oCell.BackColor = AppMain.PUB_oGlobalOptions.BestSellColor;
							}
						}

						RackEntry[] iMax = PRI_oBookKeeper.asks();
						SetMaxAsks(iMax);

						// While PRI_iLastBestAsk still names the old row, that row's highlight is
						// cleared. Then the new row is stored, highlighted and the view recentred.
						int	iAskRow = BookToDisplay(PRI_oBookKeeper.bestAskRow());
						if(iAskRow != PRI_iLastBestAsk)
						{
							ClearBestAskVolsManual();
							PRI_iLastBestAsk = iAskRow;
							SetBestAskVolsManual();
							PositionCenter(GetCenterManual());
						}
                    }
                    catch { }
				}

				// Mirrors the ask section for bids, using the bid columns, updateBid, SetMaxBids
				// and BestBuyColor.
				if(oMnm.OMgetFieldCount((int)Constants.BID_PRICE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.BID_PRICE, 0);
					sCmd = oMnm.OMgetDataString((int)Constants.BID_SIZE, 0);
					sCnt = String.Empty;
					iImp = 0;

					try
					{
						dPrice = Convert.ToDouble(sValue);
						if(!Int32.TryParse(sCmd, out iVol)) iVol = 0;

						iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));
						if(iRow>=0 && iRow<PRI_iRows) oRow = PRI_oGrid.DataRows[iRow];
						else oRow = null;

						if(oMnm.OMgetFieldCount((int)Constants.NUM_BUY_ORDERS)>0)
						{
							sCmd = oMnm.OMgetDataString((int)Constants.NUM_BUY_ORDERS, 0);
							if(!Int32.TryParse(sCmd, out iCnt)) iCnt = 0;

							if(oMnm.OMgetFieldCount((int)Constants.MBO_NUM_IMPLICIT_BUY_ORDERS)>0)
							{
								sCnt = oMnm.OMgetDataString((int)Constants.MBO_NUM_IMPLICIT_BUY_ORDERS, 0);
								if(!Int32.TryParse(sCnt, out iImp)) iImp = 0;

								PRI_oBookKeeper.updateBid(dPrice, iVol, iImp, iCnt);
								HandleMBOImpData(sValue, iImp);
							}
							else
							{
								PRI_oBookKeeper.updateBid(dPrice, iVol, -1, iCnt);
							}

							if(oRow!=null)
							{
								oCell = oRow.Cells[GDHBIDCOUNT];
								if(iCnt == 0)
								{
									oCell.Value = String.Empty;
									oCell.ResetBackColor();
								}
								else oCell.Value = sCmd;
							}
						}
						else
						{
							PRI_oBookKeeper.updateBid(dPrice, iVol);
						}

						if(oRow!=null)
						{
							oCell = oRow.Cells[GDHBIDVOLUME];
							if(iVol == 0)
							{
								oCell.Value = String.Empty;
								oCell.ResetBackColor();
							}
							else
							{
								switch(PRI_oBookType)
								{
									case BookType.ImplicitOnly:
										if(iImp>0) oCell.Value = FormatSize(Convert.ToString(iImp));
										break;
									case BookType.ExplicitOnly:
										// With volume 8 and implicit 3, the cell shows 5. When
										// implicit size is not below volume, the full volume is
										// shown.
										if(iImp>0  && iVol > iImp) oCell.Value = FormatSize(Convert.ToString(iVol-iImp));
                                        else if(iVol > 0) oCell.Value = FormatSize(Convert.ToString(iVol));
                                        else oCell.Value = string.Empty;
                                        break;
									default:
										oCell.Value = FormatSize(Convert.ToString(iVol));
										break;
								}

								if(oCell.BackColor != AppMain.PUB_oGlobalOptions.BestBuyColor) oCell.BackColor = AppMain.PUB_oGlobalOptions.BestBuyColor;
							}
						}

						RackEntry[] iMax = PRI_oBookKeeper.bids();
						SetMaxBids(iMax);

						int	iBidRow = BookToDisplay(PRI_oBookKeeper.bestBidRow());
						if(iBidRow != PRI_iLastBestBid)
						{
							ClearBestBidVolsManual();
							PRI_iLastBestBid = iBidRow;
							SetBestBidVolsManual();
							PositionCenter(GetCenterManual());
						}
                    }
                    catch { }
				}

				// Sizes and counts also go to the summary values and their Hold copies, whether or
				// not the level sections above succeeded.
				if(oMnm.OMgetFieldCount((int)Constants.BID_SIZE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.BID_SIZE, 0);
					SetBidSize(sValue, false);
					SetBidSizeHold(sValue);
				}
				if(oMnm.OMgetFieldCount((int)Constants.ASK_SIZE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.ASK_SIZE, 0);
					SetAskSize(sValue, false);
					SetAskSizeHold(sValue);
				}
				if(oMnm.OMgetFieldCount((int)Constants.NUM_BUY_ORDERS)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.NUM_BUY_ORDERS, 0);
					SetBidCount(sValue, false);
					SetBidCountHold(sValue);
				}
				if(oMnm.OMgetFieldCount((int)Constants.NUM_SELL_ORDERS)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.NUM_SELL_ORDERS, 0);
					SetAskCount(sValue, false);
					SetAskCountHold(sValue);
				}

				if(oMnm.OMgetFieldCount((int)Constants.NET_CHANGE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.NET_CHANGE, 0);
					SetNetChange(sValue, false);
					SetNetChangeHold(sValue);
				}

				// When UpdateSymbolDesc returns true, the message ends here. Volume, VWAP, lean
				// price, market mode, trade date, indicators and high/low are skipped.
				if(oMnm.OMgetFieldCount((int)Constants.SYMBOL_DESC)>0 && UpdateSymbolDesc(oMnm.OMgetDataString((int)Constants.SYMBOL_DESC, 0))) return;

				if(oMnm.OMgetFieldCount((int)Constants.VOLUME)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.VOLUME, 0);
					SetTotVolume(sValue, false);
					SetTotVolumeHold(sValue);
				}

				if(oMnm.OMgetFieldCount((int)Constants.VWAP)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.VWAP, 0);
					UpdateVwap(sValue);
					SetVwapHold(sValue);
				}

				if(oMnm.OMgetFieldCount((int)Constants.LEAN_PRICE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.LEAN_PRICE, 0);
					SetLeanPrice(sValue);
					SetLeanPriceHold(sValue);
				}

				if(oMnm.OMgetFieldCount((int)Constants.MARKET_MODE)>0)
				{
					SetMarketMode(oMnm.OMgetDataString((int)Constants.MARKET_MODE, 0), oMnm);

					// After a market-mode change, each drawn indicator is cleared only if its
					// Can-check allows it.
					if(PRI_iOpenInd != -1 && CanClearOpenInd()) ClearOpenInd();
					if(PRI_iCloseInd != -1 && CanClearCloseInd()) ClearCloseInd();
				}

				if(oMnm.OMgetFieldCount((int)Constants.CURRENT_TRADE_DATE)>0)
				{
					SetCurTradeDate(oMnm, false);
				}

				// The open indicator is recomputed when either the opening-indicator field or the
				// open price is present.
				if( (oMnm.OMgetFieldCount((int)Constants.PHANTOM_PRICE) > 0) || (oMnm.OMgetFieldCount((int)Constants.OPEN_PRICE) > 0) )
				{
					sValue = GetOpenInd((oMnm));
					if(sValue.Length != 0)
					{
						dPrice = Convert.ToDouble(sValue);
						iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));
                        if (iRow != PRI_iOpenInd)
                        {
							// The string is stored, and the old row is cleared while PRI_iOpenInd
							// still holds it; then the new row is drawn. An unchanged row redraws
							// nothing.
							PRI_sOpenInd = sValue;
							ClearOpenInd();
							PRI_iOpenInd = iRow;
							UpdateOpenInd();
						}
					}
					else
					{
						// An empty indicator value removes any drawn indicator.
						if(PRI_iOpenInd != -1) ClearOpenInd();
					}
				}
				
				// The close indicator is refreshed when field 54064 is present, following the same
				// steps as the open indicator.
				if(oMnm.OMgetFieldCount(54064)> 0)
				{
					sValue = GetCloseInd(oMnm);
					if(sValue.Length != 0)
					{
						dPrice = Convert.ToDouble(sValue);
						iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));
                        if (iRow != PRI_iCloseInd)
                        {
							PRI_sCloseInd = sValue;
							ClearCloseInd();
							PRI_iCloseInd = iRow;
							UpdateCloseInd();
						}
					}
					else
					{
						if(PRI_iCloseInd != -1) ClearCloseInd();
					}
				}

				if(oMnm.OMgetFieldCount((int)Constants.HIGH_TRADE_PRICE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.HIGH_TRADE_PRICE, 0);
					if(sValue.Length != 0)
					{
						dPrice = Convert.ToDouble(sValue);
						iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));
						// An empty high or low leaves the stored row as it was. UpdateHighLow runs
						// only when the row actually moves.
						if(iRow != PRI_iTop)
						{
							PRI_iTop = iRow;
							UpdateHighLow();
						}
					}
				}

				if(oMnm.OMgetFieldCount((int)Constants.LOW_TRADE_PRICE)>0)
				{
					sValue = oMnm.OMgetDataString((int)Constants.LOW_TRADE_PRICE, 0);
					if(sValue.Length != 0)
					{
						dPrice = Convert.ToDouble(sValue);
						iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));
						if(iRow != PRI_iBottom)
						{
							PRI_iBottom = iRow;
							UpdateHighLow();
						}
					}
				}
			}
			catch (Exception oException)
			{
                // Only exceptions not caught by an inner block get here.
                // ArgumentOutOfRangeException triggers Grow(); anything else is logged.
                if (oException is ArgumentOutOfRangeException)
                {
                    Grow();
                }
                else
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }
			}
		}

		/// <summary>
		/// Updates the shared market record for the message's symbol; the order-book grid is not
		/// touched.
		/// </summary>
		private void HandleDataCurr(OS oMnm)
		{
			try
			{
				// Messages without a symbol are ignored.
				if(oMnm.OMgetFieldCount((int)Constants.SYMBOL)==0) return;

				String sToken = AppMain.generateToken("", oMnm.OMgetDataString((int)Constants.SYMBOL, 0));

				MarketRecord oRec;
				// An existing record is reused when one exists, otherwise a new one is made.
				// Fields absent from the message leave its values as they were.
				if(!AppMain.PUB_oMarketStore.Contains(sToken, out oRec)) oRec = new MarketRecord();

				// Fields 22 and 25 are read by number and stored as close and open price.
				if(oMnm.OMgetFieldCount(22)>0)
				{
					oRec.Set(MarketDataPositions.CLOSE_PRICE, oMnm.OMgetDataString(22, 0));
				}

				if(oMnm.OMgetFieldCount(25)>0)
				{
					oRec.Set(MarketDataPositions.OPEN_PRICE, oMnm.OMgetDataString(25, 0));
				}

				if(oMnm.OMgetFieldCount((int)Constants.LAST_TRADE)>0)
				{
					oRec.Set(MarketDataPositions.LAST_TRADE_PRICE, oMnm.OMgetDataString((int)Constants.LAST_TRADE, 0));
				}

				// AddSilent writes the record back under the same token.
				AppMain.PUB_oMarketStore.AddSilent(sToken, oRec);

				// PNL is recomputed only when SetConversionFactor returns true for this token.
				if(SetConversionFactor(sToken)) doUpdatePNL();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
	}
}
