/*
 * Pushes trade and market activity onto a price-ladder grid, where each display row stands for one
 * price. The flush methods walk the prices traded since the last flush, store total volume in cell
 * tags, and refresh the split bid, ask and total columns. The extended flush also checks price
 * alerts. Both then replay buffered MP entries through HandleMPRealtime and empty their buffers.
 * The last-trade methods map a book row to a display row, highlight its price cell, restore the
 * previous row's colour, and report through bGrow when the trade sits too near a grid edge. The
 * split methods accumulate BidAskVol counts at the row of PRI_dLastSplit, and UpdateSplitView
 * clears rows that drop out of the window around that price.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;
using Xceed.Grid.Collections;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.zenderix;
namespace com.welteno.gallero {
		public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify {
		/// <summary>
		/// Calls SetSplitHold before walking the traded prices. Prices whose display row falls
		/// outside 0..PRI_iRows-1 are skipped entirely, including their alert check.
		/// </summary>
		private void SetCurVol_Split_PriceAlert_MP() {
			try
			{
				SetSplitHold();
				for(int iRow, i = 0; i < PRI_oTradesInPeriod.Count; i++)
				{
					// Each key of PRI_oTradesInPeriod is a price: row() gives its book index and
					// BookToDisplay flips that into a grid row.
					iRow = BookToDisplay(PRI_oBookKeeper.row(PRI_oTradesInPeriod.Keys[i]));
					if( iRow >= 0 && iRow < PRI_iRows )
					{
						long lVol = PRI_oBookKeeper.volAtPrice(PRI_oTradesInPeriod.Keys[i]);
						if( lVol != 0 )
						{							
							Cell cCell;
							cCell = PRI_oGrid.DataRows[iRow].Cells[GDHTOTALVOL];
							// The volume goes into Tag, not Value, and Invalidate forces a redraw.
							// A zero volume leaves the previous tag untouched.
							cCell.Tag = lVol;
							cCell.Invalidate();
						}
						if( PRI_bSplit )
						{
							Cell cCell;
							cCell = PRI_oGrid.DataRows[iRow].Cells[GDHASKSPLIT];
							BidAskVol oBAVol = cCell.Tag as BidAskVol;
							if( oBAVol != null )
							{
								// Each split column is written only when its count is non-zero, so
								// a zero count leaves whatever text the cell already showed.
								if( oBAVol.iAskVol != 0 )
								{
									cCell.Value = oBAVol.iAskVol.ToString();
								}
								if( oBAVol.iBidVol != 0 )
								{
									PRI_oGrid.DataRows[iRow].Cells[GDHBIDSPLIT].Value = oBAVol.iBidVol.ToString();
								}
								if( oBAVol.iTotVol != 0 )
								{
									PRI_oGrid.DataRows[iRow].Cells[GDHTOTSPLIT].Value = oBAVol.iTotVol.ToString();
								}
							}
						}	
						CheckAlertHit(PRI_oTradesInPeriod.Keys[i]);
					}	
				}
				// Clearing after the loop processes each price once per flush. The catch clears
				// too, so a throwing entry is not met again on the next flush.
				PRI_oTradesInPeriod.Clear();
				if( PRI_bMPFilled )
				{
					SsboePrice oSsboePrice = null;
					bool bIsOpen = false;
					// Only the first SsboePrice for which HandleSsboeOpen returns true is kept;
					// any later ones are not tested.
					foreach( SsboePrice n in PRI_oSsboeOpen )
					{
						if( HandleSsboeOpen( PRI_oToday, n ) )
						{
							oSsboePrice = n;
							break;
						}
					}
					foreach( KeyValuePair<double, MPRealTime> oSsboePair in PRI_oTradesInPeriodMP )
					{
						for( int j=0; j < oSsboePair.Value.oSsboe.Count; j++ )
						{
							// When no open entry was found, bIsOpen stays false for every replayed
							// entry. Otherwise it is recomputed for each entry.
							if (oSsboePrice != null)
							{
								// Needs exact double equality between the dictionary key and
								// dPrice, plus an equal Ssboe value.
								if( oSsboePair.Key == oSsboePrice.dPrice && oSsboePair.Value.oSsboe[j] == oSsboePrice.sSsboe )
								{
									bIsOpen = true;
								}
								else
								{
									bIsOpen = false;
								}
							}
							// oSsboe, oQty, oBidQty and oAskQty are read as parallel lists by
							// index j, so each must be at least as long as oSsboe.
							HandleMPRealtime( PRI_oToday, oSsboePair.Value.oSsboe[j], oSsboePair.Key, oSsboePair.Value.oQty[j], oSsboePair.Value.oBidQty[j],
								bIsOpen, false , oSsboePair.Value.oAskQty[j]);
						}
					}
					// These buffers are emptied only when PRI_bMPFilled is true; otherwise they
					// keep accumulating across flushes.
					PRI_oTradesInPeriodMP.Clear();
					PRI_oSsboeOpen.Clear();
				}
			} 
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				PRI_oTradesInPeriod.Clear();
			}
		}

		/// <summary>
		/// Same flush as SetCurVol_Split_PriceAlert_MP, but it does not call SetSplitHold or
		/// CheckAlertHit.
		/// </summary>
		private void SetCurVol_Old() {
			try
			{
				for(int iRow, i = 0; i < PRI_oTradesInPeriod.Count; i++)
				{
					iRow = BookToDisplay(PRI_oBookKeeper.row(PRI_oTradesInPeriod.Keys[i]));
					if( iRow >= 0 && iRow < PRI_iRows )
					{
						long lVol = PRI_oBookKeeper.volAtPrice(PRI_oTradesInPeriod.Keys[i]);
						if( lVol != 0 )
						{							
							Cell cCell;
							cCell = PRI_oGrid.DataRows[iRow].Cells[GDHTOTALVOL];
							cCell.Tag = lVol;
							cCell.Invalidate();
						}
						if( PRI_bSplit )
						{
							Cell cCell;
							cCell = PRI_oGrid.DataRows[iRow].Cells[GDHASKSPLIT];
							BidAskVol oBAVol = cCell.Tag as BidAskVol;
							if( oBAVol != null )
							{
								if( oBAVol.iAskVol != 0 )
								{
									cCell.Value = oBAVol.iAskVol.ToString();
								}
								if( oBAVol.iBidVol != 0 )
								{
									PRI_oGrid.DataRows[iRow].Cells[GDHBIDSPLIT].Value = oBAVol.iBidVol.ToString();
								}
								if( oBAVol.iTotVol != 0 )
								{
									PRI_oGrid.DataRows[iRow].Cells[GDHTOTSPLIT].Value = oBAVol.iTotVol.ToString();
								}
							}
						}							
					}	
				}
				PRI_oTradesInPeriod.Clear();
				if( PRI_bMPFilled )
				{
					SsboePrice oSsboePrice = null;
					bool bIsOpen = false;
					foreach( SsboePrice n in PRI_oSsboeOpen )
					{
						if( HandleSsboeOpen( PRI_oToday, n ) )
						{
							oSsboePrice = n;
							break;
						}
					}
					foreach( KeyValuePair<double, MPRealTime> oSsboePair in PRI_oTradesInPeriodMP )
					{
						for( int j=0; j < oSsboePair.Value.oSsboe.Count; j++ )
						{
							if (oSsboePrice != null)
							{
								if( oSsboePair.Key == oSsboePrice.dPrice && oSsboePair.Value.oSsboe[j] == oSsboePrice.sSsboe )
								{
									bIsOpen = true;
								}
								else
								{
									bIsOpen = false;
								}
							}
							HandleMPRealtime( PRI_oToday, oSsboePair.Value.oSsboe[j], oSsboePair.Key, oSsboePair.Value.oQty[j], oSsboePair.Value.oBidQty[j],
																   bIsOpen, false , oSsboePair.Value.oAskQty[j]);
						}
					}
					PRI_oTradesInPeriodMP.Clear();
					PRI_oSsboeOpen.Clear();
				}
			} 
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				PRI_oTradesInPeriod.Clear();
			}
		}
		private void DecideAndJump() {
		}
		/// <summary>
		/// A null trade, or one whose PRO_bSet is false, leaves everything unchanged. Otherwise
		/// PRI_iLast and the grid's MidValue are always moved, even when no colour is applied.
		/// </summary>
		private void SetCurTrade(RackEntry oTrade, out bool bGrow) {
			bGrow = false;
			try
			{
				if( oTrade == null )
				{
					return;
				}
				if( oTrade.PRO_bSet )
				{
					PRI_iLast = BookToDisplay(oTrade.PRO_iRow);
					PRI_oGrid.MidValue = PRI_iLast;
					// Example: with ROW_LIM 10, display row 3 sets bGrow and returns before
					// colouring, leaving the caller to enlarge the grid.
					if( PRI_iLast < ROW_LIM || PRI_iLast >= PRI_iRows_W_LIM )
					{
						bGrow = true;
						return;
					}
					// A selected row keeps its selection colour instead of the last-price colour.
					if( PRI_iSelRow != -1 && PRI_iSelRow == PRI_iLast )
					{
						return;
					}
					PRI_oGrid.DataRows[PRI_iLast].Cells["Price"].BackColor = AppMain.PUB_oGlobalOptions.LastPriceColor;
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Un-highlights the previous trade row before highlighting the new one.
		/// </summary>
		private void UpdateCurTrade(RackEntry oTrade, RackEntry oPrevTrade, out bool bGrow) {
			bGrow = false;
			try
			{
				if( oTrade != null && oTrade.PRO_bSet )
				{
					if( oPrevTrade != null )
					{
						// If the trade stays on the same row, nothing changes, including
						// PRI_iLast.
						if( oPrevTrade.PRO_iRow == oTrade.PRO_iRow )
						{
							return;
						}
						int iPrevRow = BookToDisplay(oPrevTrade.PRO_iRow);
						// When the previous row is selected or off the grid, the method returns
						// before PRI_iLast or the new row is touched.
						if( PRI_iSelRow != -1 && PRI_iSelRow == iPrevRow )
						{
							return;
						}
						if( iPrevRow < 0 || iPrevRow >= PRI_iRows )
						{
							return;
						}
						// A previous row outside the PRI_iTop..PRI_iBottom band gets the inactive
						// price colour. Inside the band, it returns to the default colour.
						if( iPrevRow < PRI_iTop || iPrevRow > PRI_iBottom )
						{
							PRI_oGrid.DataRows[iPrevRow].Cells[GDHPRICE].BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
						}
						else
						{
							PRI_oGrid.DataRows[iPrevRow].Cells[GDHPRICE].ResetBackColor();
						}
					}
					PRI_iLast = BookToDisplay(oTrade.PRO_iRow);
					PRI_oGrid.MidValue = PRI_iLast;
					if( PRI_iLast < ROW_LIM || PRI_iLast >= PRI_iRows_W_LIM )
					{
						bGrow = true;
						return;
					}
					if( PRI_iSelRow != -1 && PRI_iSelRow == PRI_iLast )
					{
						return;
					}
					PRI_oGrid.DataRows[PRI_iLast].Cells[GDHPRICE].BackColor = AppMain.PUB_oGlobalOptions.LastPriceColor;
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Fetches the previous and current trade equivalents from the bookkeeper. setLastTradeEqv
		/// runs before any early return, so the next call compares against this trade even when
		/// this call exits early.
		/// </summary>
		private void UpdateCurTrade(out bool bGrow) {
			bGrow = false;
			try
			{
				RackEntry oPrevTrade = PRI_oBookKeeper.lastTradeEqv();
				RackEntry oTrade = PRI_oBookKeeper.tradeEqv();
				PRI_oBookKeeper.setLastTradeEqv();
				if( oTrade != null && oTrade.PRO_bSet )
				{
					if( oPrevTrade != null )
					{
						if( oPrevTrade.PRO_iRow == oTrade.PRO_iRow )
						{
							return;
						}
						int iPrevRow = BookToDisplay(oPrevTrade.PRO_iRow);
						if( PRI_iSelRow != -1 && PRI_iSelRow == iPrevRow )
						{
							return;
						}
						if( iPrevRow < 0 || iPrevRow >= PRI_iRows )
						{
							return;
						}
						if( iPrevRow < PRI_iTop || iPrevRow > PRI_iBottom )
						{
							PRI_oGrid.DataRows[iPrevRow].Cells[GDHPRICE].BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
						}
						else
						{
							PRI_oGrid.DataRows[iPrevRow].Cells[GDHPRICE].ResetBackColor();
						}
					}
					PRI_iLast = BookToDisplay(oTrade.PRO_iRow);
					PRI_oGrid.MidValue = PRI_iLast;
					if( PRI_iLast < ROW_LIM || PRI_iLast >= PRI_iRows_W_LIM )
					{
						bGrow = true;
						return;
					}
					if( PRI_iSelRow != -1 && PRI_iSelRow == PRI_iLast )
					{
						return;
					}
					PRI_oGrid.DataRows[PRI_iLast].Cells[GDHPRICE].BackColor = AppMain.PUB_oGlobalOptions.LastPriceColor;
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Same steps as the RackEntry overload of SetCurTrade, but reads the trade from the
		/// bookkeeper and records it as the last one first.
		/// </summary>
		private void SetCurTrade(out bool bGrow) {
			bGrow = false;
			try
			{
				RackEntry oTrade = PRI_oBookKeeper.tradeEqv();
				PRI_oBookKeeper.setLastTradeEqv();
				if( oTrade != null && oTrade.PRO_bSet )
				{
					PRI_iLast = BookToDisplay(oTrade.PRO_iRow);
					PRI_oGrid.MidValue = PRI_iLast;
					if( PRI_iLast < ROW_LIM || PRI_iLast >= PRI_iRows_W_LIM )
					{
						bGrow = true;
						return;
					}
					if( PRI_iSelRow != -1 && PRI_iSelRow == PRI_iLast )
					{
						return;
					}
					PRI_oGrid.DataRows[PRI_iLast].Cells[GDHPRICE].BackColor = AppMain.PUB_oGlobalOptions.LastPriceColor;
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Both mappings use the same formula, so each is its own inverse. With offset 100, book
		/// index 40 maps to display row 60, and display row 60 maps back to 40.
		/// </summary>
		private int BookToDisplay(int iIndex) {
			return PRI_iOffSet - iIndex;
		}
		private int DisplayToBook(int iIndex) {
			return PRI_iOffSet - iIndex;
		}
		/// <summary>
		/// Returns 0 when volTraded() returns null and also when the call throws.
		/// </summary>
		private int GetVolTradedCount() 
		{
			try
			{
				SortedList oVolTraded;
				if( ( oVolTraded = PRI_oBookKeeper.volTraded() ) == null )
				{
					return 0;
				}
				return oVolTraded.Count;
			}
			catch
			{
				return 0;
			}
		}
		private void ClearBestAsk() 
		{
			try
			{
				// Clears the best ask by setting the volume at its price to zero. ClearBestBid
				// does the same on the bid side.
				PRI_oBookKeeper.updateAsk(PRI_oBookKeeper.price(PRI_oBookKeeper.bestAskRow()),0L);
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		private void ClearBestBid() 
		{
			try
			{
			PRI_oBookKeeper.updateBid(PRI_oBookKeeper.price(PRI_oBookKeeper.bestBidRow()),0L);
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// oMnmPrev stays null unless a side's book value changed from a previously seen non-null
		/// value. Any exception is swallowed, which can leave oMnm only partly extended.
		/// </summary>
		private void FakeFields(OMNM oMnm, out OMNM oMnmPrev) {
			oMnmPrev = null;
			try
			{
				string sBook;
				if( oMnm.OMgetFieldCount(25) > 0 )
				{
					sBook = oMnm.OMgetDataString(25, 0);
					// On the first message PRI_sLastAsk is null, so no previous-level entry is
					// built. A changed value yields an entry with the old value and quantity "0".
					if( PRI_sLastAsk != sBook && PRI_sLastAsk != null )
					{
						if( oMnmPrev == null )
						{
							oMnmPrev = new OMNM();
						}
						oMnmPrev.OMaddData(54284, PRI_sLastAsk);
						oMnmPrev.OMaddData(54285, "0");
					}
					// The last ask value is updated whenever field 25 is present, whether or not
					// it changed.
					PRI_sLastAsk = sBook;
					oMnm.OMaddData(54284, sBook);
					oMnm.OMaddData(54285, oMnm.OMgetDataString(31, 0));
					if( oMnm.OMgetFieldCount(54404) > 0 )
					{
						oMnm.OMaddData(54402, oMnm.OMgetDataString(54404, 0));
					}
				}
				// Mirrors the ask branch above for the bid side, using field 22 and its own target
				// ids.
				if( oMnm.OMgetFieldCount(22) > 0 )
				{
					sBook = oMnm.OMgetDataString(22, 0);
					if( PRI_sLastBid != sBook && PRI_sLastBid != null )
					{
						if( oMnmPrev == null )
						{
							oMnmPrev = new OMNM();
						}
						oMnmPrev.OMaddData(54282, PRI_sLastBid);
						oMnmPrev.OMaddData(54283, "0");
					}
					PRI_sLastBid = sBook;
					oMnm.OMaddData(54282, sBook);
					oMnm.OMaddData(54283, oMnm.OMgetDataString(30, 0));
					if( oMnm.OMgetFieldCount(54403) > 0 )
					{
						oMnm.OMaddData(54401, oMnm.OMgetDataString(54403, 0));
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Prices not already in PRI_oMBOPrices are ignored. UpdateMBOPrice runs only when the
		/// implied quantity actually changes.
		/// </summary>
		private void HandleMBOImpData(string sPrice, int iImpQty) {
			try
			{
				if( PRI_oMBOPrices.Count > 0 && PRI_oMBOPrices.Contains(sPrice) )
				{
					MBOPrice oPrice = PRI_oMBOPrices[sPrice];
					if( oPrice.iImpQty != iImpQty )
					{
						oPrice.iImpQty = iImpQty;
						UpdateMBOPrice(oPrice);
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Writes the stored split counts of one row into its three split columns. Zero counts
		/// leave the existing text.
		/// </summary>
		private void UpdateSplitPrice(int iLast) {
			try
			{
				Cell cCell = PRI_oGrid.DataRows[iLast].Cells[GDHASKSPLIT];
				BidAskVol oBAVol = cCell.Tag as BidAskVol;
				if( oBAVol != null )
				{
					if( oBAVol.iAskVol != 0 )
					{
						cCell.Value = oBAVol.iAskVol.ToString();
					}
					if( oBAVol.iBidVol != 0 )
					{
						PRI_oGrid.DataRows[iLast].Cells[GDHBIDSPLIT].Value = oBAVol.iBidVol.ToString();
					}
					if( oBAVol.iTotVol != 0 )
					{
						PRI_oGrid.DataRows[iLast].Cells[GDHTOTSPLIT].Value = oBAVol.iTotVol.ToString();
					}
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Keeps a window of PRI_iSplitTicks rows on each side of PRI_dLastSplit's display row,
		/// clamped to 0..PRI_iRows-1. A widening window only moves its bounds. A narrowing one
		/// clears the rows that fall outside.
		/// </summary>
		private void UpdateSplitView() 
		{
			try
			{
				int iPrice = BookToDisplay(PRI_oBookKeeper.row(PRI_dLastSplit));
				int iTop = iPrice - PRI_iSplitTicks;
				int iBottom = iPrice + PRI_iSplitTicks;
				if( iTop < 0 )
				{
					iTop = 0;
				}
				if( iBottom >= PRI_iRows )
				{
					iBottom = PRI_iRows - 1;
				}

				if( PRI_iSplitTop > iTop )
				{
					PRI_iSplitTop = iTop;
				}
				else if( PRI_iSplitTop < iTop )
				{
					// Example: old top 40 and new top 45 clear rows 40 through 44, because
					// RemoveSplitPricesTop excludes its end row.
					RemoveSplitPricesTop(PRI_iSplitTop, iTop);
					PRI_iSplitTop = iTop;
				}
				if( PRI_iSplitBottom > iBottom )
				{
					// Example: old bottom 60 and new bottom 55 clear rows 56 through 60, because
					// RemoveSplitPricesBottom starts after iStart and includes iEnd.
					RemoveSplitPricesBottom(iBottom, PRI_iSplitBottom);
					PRI_iSplitBottom = iBottom;
				}
				else if( PRI_iSplitBottom < iBottom )
				{
					PRI_iSplitBottom = iBottom;
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Clears rows iStart up to but not including iEnd. Rows without a tag are skipped. The
		/// BidAskVol object stays in the tag with zeroed counts, so later trades accumulate from
		/// zero.
		/// </summary>
		private void RemoveSplitPricesTop(int iStart, int iEnd) 
		{
			try
			{
				for(int i = iStart; i < iEnd && i < PRI_iRows; i++)
				{
					Cell cCell = PRI_oGrid.DataRows[i].Cells[GDHASKSPLIT];
					if( cCell.Tag != null )
					{
						BidAskVol oBAVol = ( BidAskVol )cCell.Tag;
						oBAVol.iAskVol = 0;
						oBAVol.iBidVol = 0;
						oBAVol.iTotVol = 0;
						cCell.Value = null;
						PRI_oGrid.DataRows[i].Cells[GDHBIDSPLIT].Value = null;
						PRI_oGrid.DataRows[i].Cells[GDHTOTSPLIT].Value = null;
					}
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Clears rows after iStart up to and including iEnd, the mirror of RemoveSplitPricesTop.
		/// </summary>
		private void RemoveSplitPricesBottom(int iStart, int iEnd) 
		{
			try
			{
				for(int i = iStart + 1; i <= iEnd && i < PRI_iRows; i++)
				{
					Cell cCell = PRI_oGrid.DataRows[i].Cells[GDHASKSPLIT];
					if( cCell.Tag != null )
					{
						BidAskVol oBAVol = ( BidAskVol )cCell.Tag;
						oBAVol.iAskVol = 0;
						oBAVol.iBidVol = 0;
						oBAVol.iTotVol = 0;
						cCell.Value = null;
						PRI_oGrid.DataRows[i].Cells[GDHBIDSPLIT].Value = null;
						PRI_oGrid.DataRows[i].Cells[GDHTOTSPLIT].Value = null;
					}
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Adds a trade to the BidAskVol of PRI_dLastSplit's row, creating it on first use. The
		/// total always grows. "B" in field 12003 counts as bid, any other non-empty value as ask,
		/// and an empty value adds only to the total.
		/// </summary>
		private void UpdateSplit(OMNM oMnm, int iQty) 
		{
			try
			{
				int iRow;
				string sBuySell = oMnm.OMgetDataString(12003, 0);
				BidAskVol oBAVol;
				Cell cCell;

				iRow = BookToDisplay(PRI_oBookKeeper.row(PRI_dLastSplit));
				// Accepts rows 1 through PRI_iRows-1, unlike the flush methods, which also accept
				// row 0.
				if( iRow > 0 && iRow < PRI_iRows )
				{
					cCell = PRI_oGrid.DataRows[iRow].Cells[GDHASKSPLIT];
					if( cCell.Tag == null )
					{
						oBAVol = new BidAskVol();
						cCell.Tag = oBAVol;
					}
					else
					{
						oBAVol = ( BidAskVol )cCell.Tag;
					}

					// Only the tag changes here; the visible text is refreshed later by
					// UpdateSplitPrice or the flush methods.
					oBAVol.iTotVol += iQty;
					if( !String.IsNullOrEmpty( sBuySell ) )
					{
						if( sBuySell == "B" )
						{
							oBAVol.iBidVol += iQty;
						}
						else
						{
							oBAVol.iAskVol += iQty;
						}
					}
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Adds a held batch of totals to the row of PRI_dLastSplit, all three counters at once.
		/// </summary>
		private void UpdateSplit(BidAskVolHold oVolHold) 
		{
			try
			{
				int iRow = BookToDisplay(PRI_oBookKeeper.row(PRI_dLastSplit));
				if( iRow > 0 && iRow < PRI_iRows )
				{
					Cell cCell = PRI_oGrid.DataRows[iRow].Cells[GDHASKSPLIT];
					BidAskVol oBAVol;
					if( cCell.Tag == null )
					{
						oBAVol = new BidAskVol();
						cCell.Tag = oBAVol;
					}
					else
					{
						oBAVol = ( BidAskVol )cCell.Tag;
					}

					oBAVol.iTotVol += oVolHold.iTotVol;
					oBAVol.iBidVol += oVolHold.iBidVol;
					oBAVol.iAskVol += oVolHold.iAskVol;
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Same accumulation as the OMNM overload, with the side given directly as sTxn.
		/// </summary>
		private void UpdateSplit(string sTxn, int iQty) 
		{
			try
			{
				int iRow = BookToDisplay(PRI_oBookKeeper.row(PRI_dLastSplit));
				if( iRow > 0 && iRow < PRI_iRows )
				{
					Cell cCell = PRI_oGrid.DataRows[iRow].Cells[GDHASKSPLIT];
					BidAskVol oBAVol;
					if( cCell.Tag == null )
					{
						oBAVol = new BidAskVol();
						cCell.Tag = oBAVol;
					}
					else
					{
						oBAVol = ( BidAskVol )cCell.Tag;
					}

					oBAVol.iTotVol += iQty;
					if( !String.IsNullOrEmpty( sTxn ) )
					{
						if( sTxn == "B" )
						{
							oBAVol.iBidVol += iQty;
						}
						else
						{
							oBAVol.iAskVol += iQty;
						}
					}
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Adds another BidAskVol's counts to the row's own tag object. The argument itself is only
		/// read.
		/// </summary>
		private void UpdateSplit(BidAskVol oBAVol) 
		{
			try
			{
				int iRow = BookToDisplay(PRI_oBookKeeper.row(PRI_dLastSplit));
				if( iRow > 0 && iRow < PRI_iRows )
				{
					Cell cCell = PRI_oGrid.DataRows[iRow].Cells[GDHASKSPLIT];
					BidAskVol oBAVol2;
					if( cCell.Tag == null )
					{
						oBAVol2 = new BidAskVol();
						cCell.Tag = oBAVol2;
					}
					else
					{
						oBAVol2 = ( BidAskVol )cCell.Tag;
					}

					oBAVol2.iTotVol += oBAVol.iTotVol;
					oBAVol2.iBidVol += oBAVol.iBidVol;
					oBAVol2.iAskVol += oBAVol.iAskVol;
				}
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Resets every hold flag to false and every held string to null.
		/// </summary>
		private void ClearHolds() 
		{
			try
			{
				PRI_bClearOBHold = false;
				PRI_sSettHold = null;
				PRI_sDescHold = null;
				PRI_sMMHold = null;
				PRI_bClearVolHold = false;
				PRI_sOpenIndHold = null;
				PRI_sCloseIndHold = null;
				PRI_sHighHold = null;
				PRI_sLowHold = null;
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Applies the held values in order. An exception in one setter skips all the setters after
		/// it.
		/// </summary>
		private void SetHolds() 
		{
			try
			{
				SetSettHold();
				SetDescHold();
				SetMMHold();
				SetOpenIndHold();
				SetCloseIndHold();
				SetHighHold();
				SetLowHold();
			}
			catch( Exception ex ) 
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
