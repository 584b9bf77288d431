/*
 * Applies market-data messages to an order-book form. HandleDataAgg handles streaming updates,
 * HandleDataMrv loads a snapshot response, and HandleDataTickTbl subscribes to and stores the tick
 * table that a response names. Each handler reads fields from an OMNM by numeric ID, skips fields
 * that OMgetFieldCount reports as absent, and passes values to summary setters, to the
 * PRI_oBookKeeper price ladder, and to the Xceed grid rows that BookToDisplay maps prices onto.
 * Several pieces of state are shared between the handlers: the mode string PRI_sMode, which the
 * open and close indicator helpers consult; the display rows of the open, close, high and low
 * markers; and the last best bid and ask prices whose Volume cells carry a liquidity tag. In
 * HandleDataAgg, updates that touch the book wait until PRI_bFilled is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Forms;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.zenderix;
using Microsoft.VisualBasic.CompilerServices;
using Xceed.Grid;
using Xceed.Grid.Collections;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        /// <summary>
        /// Applies one streaming update message. Fields are handled in a fixed order. Summary
        /// values come first: sizes, counts, net change, description, volume, VWAP, lean price,
        /// mode and trade date. Then, once the book is filled, come open, close and settlement,
        /// last trade, best ask and bid rows, open and close indicators, high and low, and finally
        /// a recentre when a last-trade field was present. Several branches return early, so later
        /// fields in the same message are dropped in those cases.
        /// </summary>
        private void HandleDataAgg(OMNM oMnm)
        {
            try
            {
                // With no symbol token loaded there is nothing to apply the message to, so the
                // whole message is ignored.
                if (this.PRI_sToken == null)
                {
                    return;
                }
                // Each summary field is passed to its display setter and then to its matching Hold
                // setter with the same string, so the two are updated from the same value.
                if (oMnm.OMgetFieldCount(53615) > 0)
                {
                    string sBidSize = oMnm.OMgetDataString(53615, 0);
                    this.SetBidSize(sBidSize, false);
                    this.SetBidSizeHold(sBidSize);
                }
                if (oMnm.OMgetFieldCount(53617) > 0)
                {
                    string sAskSize = oMnm.OMgetDataString(53617, 0);
                    this.SetAskSize(sAskSize, false);
                    this.SetAskSizeHold(sAskSize);
                }
                if (oMnm.OMgetFieldCount(53616) > 0)
                {
                    string sBidCount = oMnm.OMgetDataString(53616, 0);
                    this.SetBidCount(sBidCount, false);
                    this.SetBidCountHold(sBidCount);
                }
                if (oMnm.OMgetFieldCount(53618) > 0)
                {
                    string sAskCount = oMnm.OMgetDataString(53618, 0);
                    this.SetAskCount(sAskCount, false);
                    this.SetAskCountHold(sAskCount);
                }
                if (oMnm.OMgetFieldCount(11) > 0)
                {
                    string sChange = oMnm.OMgetDataString(11, 0);
                    this.SetNetChange(sChange, false);
                    this.SetNetChangeHold(sChange);
                }
                // When UpdateSymbolDesc returns true for the description field, processing stops
                // here. In that case volume, VWAP, lean price, mode, trade date and every book
                // field in the same message are not applied.
                if (oMnm.OMgetFieldCount(3) > 0 && this.UpdateSymbolDesc(oMnm.OMgetDataString(3, 0)))
                {
                    return;
                }
                if (oMnm.OMgetFieldCount(32) > 0)
                {
                    string sTotVolume = oMnm.OMgetDataString(32, 0);
                    this.SetTotVolume(sTotVolume, false);
                    this.SetTotVolumeHold(sTotVolume);
                }
                if (oMnm.OMgetFieldCount(1379) > 0)
                {
                    string sVwap = oMnm.OMgetDataString(1379, 0);
                    this.UpdateVwap(sVwap);
                    this.SetVwapHold(sVwap);
                }
                // The lean price goes to SetLeanPrice, which has no flag argument, unlike the size
                // and count setters above.
                if (oMnm.OMgetFieldCount(54909) > 0)
                {
                    string sLpo = oMnm.OMgetDataString(54909, 0);
                    this.SetLeanPrice(sLpo);
                    this.SetLeanPriceHold(sLpo);
                }
                // Mode of the Market
                if (oMnm.OMgetFieldCount(54106) > 0)
                {
                    // The overload that takes the message lets a pre-open mode with an empty
                    // last-trade field clear volumes. After the mode changes, an open or close
                    // marker still on screen (row not -1) is removed unless the new mode is one in
                    // which that marker stays valid.
                    this.SetMarketMode(oMnm.OMgetDataString(54106, 0), oMnm);
                    if ((this.PRI_iOpenInd != -1) && this.CanClearOpenInd())
                    {
                        this.ClearOpenInd();
                    }
                    if ((this.PRI_iCloseInd != -1) && this.CanClearCloseInd())
                    {
                        this.ClearCloseInd();
                    }
                }
                // Trade date
                if (oMnm.OMgetFieldCount(16) > 0)
                {
                    // The trade date is applied before the PRI_bFilled gate, so the
                    // settlement-date comparison further down sees the date from this same
                    // message.
                    this.SetCurTradeDate(oMnm, false);
                }
                // Everything below writes into the bookkeeper or the grid rows, so it waits until
                // the book has been filled. The summary values above are still shown before that.
                if (!this.PRI_bFilled)
                {
                    return;
                }
                // A literal "clear order book" text in this field empties the book and ends
                // processing of the message.
                if (oMnm.OMgetFieldCount(10121) > 0 && oMnm.OMgetDataString(10121, 0) == "clear order book")
                {
                    ClearOB();
                    return;
                }
                // (P) Open
                if (oMnm.OMgetFieldCount(19) > 0)
                {
                    string s = oMnm.OMgetDataString(19, 0);
                    try
                    {
                        // An empty open price clears the stored open instead of failing on
                        // conversion. A value that cannot be parsed is discarded by the empty
                        // catch, and the rest of the message is still handled.
                        if (s.Length == 0)
                        {
                            this.PRI_oBookKeeper.clearOpen();
                        }
                        else
                        {
                            double dPrice = Convert.ToDouble(s);
                            this.PRI_oBookKeeper.updateOpen(dPrice);
                        }
                    }
                    catch
                    {
                    }
                }
                if (oMnm.OMgetFieldCount(21) > 0)
                {
                    string sClose = oMnm.OMgetDataString(21, 0);
                    try
                    {
                        if (sClose.Length == 0)
                        {
                            // An empty close string clears the stored close. The equity settlement
                            // update below still runs with that empty string.
                            this.PRI_oBookKeeper.clearClose();
                        }
                        else
                        {
                            double dPrice2 = Convert.ToDouble(sClose);
                            this.PRI_oBookKeeper.updateClose(dPrice2);
                        }
                        // For equities the same close value also becomes the settlement price.
                        // Other instruments take their settlement from the next field instead.
                        if (this.PRI_bIsEquity)
                        {
                            this.UpdateSettPrice(sClose);
                        }
                    }
                    catch
                    {
                    }
                }
                if (oMnm.OMgetFieldCount(70) > 0)
                {
                    // Non-equities take the settlement price from this field only when
                    // IsSettDateLessThanCurTradeDate holds for the message. Equities ignore this
                    // field.
                    if (!this.PRI_bIsEquity && this.IsSettDateLessThanCurTradeDate(oMnm))
                    {
                        string sClose2 = oMnm.OMgetDataString(70, 0);
                        this.UpdateSettPrice(sClose2);
                    }
                }
                // Last trade price
                if (oMnm.OMgetFieldCount(6) > 0)
                {
                    string sLast = oMnm.OMgetDataString(6, 0);
                    // The size field is read without a count check. A null or non-numeric size
                    // becomes 0 through the TryParse below, so the trade is still recorded.
                    string sLastSize = oMnm.OMgetDataString(178, 0);
                    // The manual aggregation mark is cleared first and set again after PRI_iLast
                    // moves, so it follows the new last-trade row.
                    this.ClearLastManualAgg();
                    if (sLast.Length == 0)
                    {
                        // An empty last price clears the trade. If the bookkeeper still returns an
                        // equivalent trade entry that is set, the last-trade row and the grid's
                        // MidValue move to that entry's row. Otherwise they keep their old values.
                        this.PRI_oBookKeeper.clearTrade();
                        var rackEntry = this.PRI_oBookKeeper.tradeEqv();
                        if (rackEntry != null && rackEntry.PRO_bSet)
                        {
                            this.PRI_iLast = this.BookToDisplay(rackEntry.PRO_iRow);
                            this.PRI_oGrid.MidValue = this.PRI_iLast;
                            bool isNewAgg;
                            this.SetLastManualAgg(out isNewAgg);
                        }
                    }
                    else
                    {
                        // A non-empty last price is converted without a guard. A bad value
                        // propagates to the outer catch, which logs it and skips the rest of the
                        // message.
                        double dLast = Convert.ToDouble(sLast);
                        int iLastSize;
                        if (!Int32.TryParse(sLastSize, out iLastSize))
                        {
                            iLastSize = 0;
                        }
                        this.PRI_oBookKeeper.updateTrade(dLast, iLastSize);
                        // PRI_iLast holds a display row, not a price. BookToDisplay converts the
                        // bookkeeper row for dLast, and the grid uses the result as MidValue.
                        this.PRI_iLast = this.BookToDisplay(this.PRI_oBookKeeper.row(dLast));
                        this.PRI_oGrid.MidValue = this.PRI_iLast;
                        bool isNewAgg;
                        this.SetLastManualAgg(out isNewAgg);
                        this.CheckAlertHit(dLast);
                        // When SetLastManualAgg reports a new aggregation, GrowBook is queued on
                        // the UI thread with BeginInvoke and this message stops here. The MP,
                        // split, best quote, indicator, high/low and recentring steps are
                        // therefore not applied for it.
                        if (isNewAgg)
                        {
                            this.BeginInvoke(new MethodInvoker(this.GrowBook));
                            return;
                        }
                        if (this.PRI_bMPFilled)
                        {
                            // With the MP view filled, the trade is forwarded to HandleMPRealtime.
                            // When the side field is "B", the trade size is passed again as the
                            // fifth argument; any other side, or a null side string, passes 0
                            // there.
                            string sSide = oMnm.OMgetDataString(12003, 0);
                            if (sSide != null)
                            {
                                int nAskSize;
                                if (sSide == "B")
                                {
                                    nAskSize = iLastSize;
                                }
                                else
                                {
                                    nAskSize = 0;
                                }
                                this.HandleMPRealtime(this.PRI_oToday, oMnm.OMgetDataString(50100, 0), dLast, iLastSize, (long)nAskSize, false, true, 0L);
                            }
                            else
                            {
                                this.HandleMPRealtime(this.PRI_oToday, oMnm.OMgetDataString(50100, 0), dLast, iLastSize, 0L, false, true, 0L);
                            }
                        }
                        if (this.PRI_bSplit)
                        {
                            // The split view is rebuilt only when the last price differs from the
                            // one it last showed. The per-trade split update and the price marker
                            // run on every trade.
                            if (dLast != this.PRI_dLastSplit)
                            {
                                this.PRI_dLastSplit = dLast;
                                this.UpdateSplitView();
                            }
                            this.UpdateSplit(oMnm, iLastSize);
                            this.UpdateSplitPrice(this.PRI_iLast);
                        }
                    }
                }
                // Best ask update. The price is converted first. If that fails, the empty catch
                // drops this ask update, but the bid section and the later sections still run.
                if (oMnm.OMgetFieldCount(54284) > 0)
                {
                    string sAsk = oMnm.OMgetDataString(54284, 0);
                    string sAskSize = oMnm.OMgetDataString(54285, 0);
                    try
                    {
                        double dAsk = Convert.ToDouble(sAsk);
                        int iAskSize;
                        if (!Int32.TryParse(sAskSize, out iAskSize))
                        {
                            iAskSize = 0;
                        }
                        // A display row is only usable inside 0..PRI_iRows-1. An ask priced
                        // outside the visible ladder leaves basicRow null.
                        int iAskRow = this.BookToDisplay(this.PRI_oBookKeeper.row(dAsk));
                        DataRow basicRow;
                        if ((iAskRow >= 0) && (iAskRow < this.PRI_iRows))
                        {
                            basicRow = this.PRI_oGrid.DataRows[iAskRow];
                        }
                        else
                        {
                            basicRow = null;
                        }
                        try
                        {
                            // At most one ask row carries the liquidity count in its Volume cell
                            // Tag, and PRI_dLastBestAsk remembers its price, with double.MinValue
                            // meaning none. Example: 101.50 is tagged, then an ask arrives at
                            // 101.25 with count 3 and a nonzero size. The 101.50 tag is cleared
                            // and the 101.25 cell gets Tag 3. A zero count or zero size clears the
                            // tagged row and resets the sentinel. Without this field nothing
                            // changes.
                            if(oMnm.OMgetFieldCount(57551)>0)
                            {
                                string sLiquOrds = oMnm.OMgetDataString(57551, 0);
                                int numLiquOrds;
                                if (!Int32.TryParse(sLiquOrds, out numLiquOrds))
                                    numLiquOrds = 0;
                                if ((numLiquOrds != 0)&&(iAskSize!=0))
                                {
                                    if(this.PRI_dLastBestAsk!=double.MinValue)
                                    {
                                        // At the same price there is nothing to clear, because the
                                        // new count overwrites the tag below.
                                        if (dAsk != this.PRI_dLastBestAsk)
                                        {
                                            // The old price is mapped to its row again, because
                                            // the ladder may have shifted since it was tagged. If
                                            // the old row is now off screen it is left alone.
                                            int iOldAskRow = this.BookToDisplay(this.PRI_oBookKeeper.row(this.PRI_dLastBestAsk));
                                            if ((iOldAskRow >= 0) && (iOldAskRow < this.PRI_iRows))
                                            {
                                                Cell numOrdersCell3 = this.PRI_oGrid.DataRows[iOldAskRow].Cells["Volume"];
                                                numOrdersCell3.Tag = null;
                                                numOrdersCell3.Invalidate();
                                            }
                                        }
                                    }
                                    if (basicRow != null)
                                    {
                                        Cell numOrdersCell3 = basicRow.Cells["Volume"];
                                        numOrdersCell3.Tag = numLiquOrds;
                                        numOrdersCell3.Invalidate();
                                    }
                                    // The price is remembered even when no cell was tagged because
                                    // the row is off screen.
                                    this.PRI_dLastBestAsk = dAsk;
                                }
                                else
                                {
                                    // A zero liquidity count or a zero ask size removes the
                                    // existing tag, and the sentinel records that no ask row is
                                    // tagged.
                                    if (this.PRI_dLastBestAsk!=double.MinValue)
                                    {
                                        int iOldAskRow = this.BookToDisplay(this.PRI_oBookKeeper.row(this.PRI_dLastBestAsk));
                                        if ((iOldAskRow >= 0) && (iOldAskRow < this.PRI_iRows))
                                        {
                                            Cell numOrdersCell3 = this.PRI_oGrid.DataRows[iOldAskRow].Cells["Volume"];
                                            numOrdersCell3.Tag = null;
                                            numOrdersCell3.Invalidate();
                                        }
                                    }
                                    this.PRI_dLastBestAsk = double.MinValue;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Any failure while tagging is swallowed above, so the counts and sizes
                        // below are still written.
                        Cell askCountCell = null;
                        // (54402) Total number of ask orders
                        int numOrders = 0;
                        // When the order count field is present, the four-argument updateAsk is
                        // used. It receives the pending quantity when that field exists, and -1 in
                        // its place when it does not. Only the pending-quantity case also feeds
                        // HandleMBOImpData. Without a count field, the two-argument overload
                        // records just price and size.
                        if (oMnm.OMgetFieldCount(54402) > 0)
                        {
                            string sNumOrders = oMnm.OMgetDataString(54402, 0);
                            if (!Int32.TryParse(sNumOrders, out numOrders))
                                numOrders = 0;
                            // (54415) (Exch) Pending Order Quantity
                            if (oMnm.OMgetFieldCount(54415) > 0)
                            {
                                string sIVol = oMnm.OMgetDataString(54415, 0);
                                int iVol;
                                if (!Int32.TryParse(sIVol, out iVol))
                                    iVol = 0;
                                this.PRI_oBookKeeper.updateAsk(dAsk, (long)iAskSize, (long)iVol, numOrders);
                                this.HandleMBOImpData(sAsk, iVol);
                            }
                            else
                            {
                                this.PRI_oBookKeeper.updateAsk(dAsk, (long)iAskSize, -1L, numOrders);
                            }
                            // The bookkeeper is updated before any grid cell is touched. Its state
                            // therefore reflects the quote even if the row write fails and the
                            // surrounding catch discards the exception.
                            askCountCell = basicRow.Cells["Ask Count"];
                            // A zero count blanks the Ask Count cell and resets its back colour.
                            // Otherwise the raw count string from the message is shown.
                            if (numOrders == 0)
                            {
                                askCountCell.Value = string.Empty;
                                askCountCell.ResetBackColor();
                            }
                            else
                            {
                                askCountCell.Value = sNumOrders;
                            }
                        }
                        else
                        {
                            this.PRI_oBookKeeper.updateAsk(dAsk, (long)iAskSize);
                        }
                        Cell askCell = basicRow.Cells["Ask Volume"];
                        // A zero size empties the Ask Volume cell and resets its colour. A nonzero
                        // size shows the formatted size in the best-sell colour, which is assigned
                        // only when the current colour differs.
                        if (iAskSize == 0)
                        {
                            askCell.Value = string.Empty;
                            askCell.ResetBackColor();
                        }
                        else
                        {
                            askCell.Value = this.FormatSize(sAskSize);
                            if (askCell.BackColor != AppMain.PUB_oGlobalOptions.BestSellColor)
                            {
                                askCell.BackColor = AppMain.PUB_oGlobalOptions.BestSellColor;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // The best bid update mirrors the ask block. It converts price and size, tracks
                // the liquidity tag through PRI_dLastBestBid, records order count and pending
                // quantity, then writes the Bid Count and Bid Volume cells in the best-buy colour.
                if (oMnm.OMgetFieldCount(54282) > 0)
                {
                    string sBid = oMnm.OMgetDataString(54282, 0);
                    string sBidSize = oMnm.OMgetDataString(54283, 0);
                    try
                    {
                        double dBid = Convert.ToDouble(sBid);
                        int bidSize = 0;
                        if (!Int32.TryParse(sBidSize, out bidSize))
                        {
                            bidSize = 0;
                        }
                        int bidRow = this.BookToDisplay(this.PRI_oBookKeeper.row(dBid));
                        DataRow basicRow2;
                        if ((bidRow >= 0) && (bidRow < this.PRI_iRows))
                        {
                            basicRow2 = this.PRI_oGrid.DataRows[bidRow];
                        }
                        else
                        {
                            basicRow2 = null;
                        }
                        try
                        {
                            //Liquidity Buy Indicator
                            if (oMnm.OMgetFieldCount(57550) > 0)
                            {
                                string LiquidityBuyIndicator = oMnm.OMgetDataString(57550, 0);
                                int numLiquOrds = 0;
                                if (!Int32.TryParse(LiquidityBuyIndicator, out numLiquOrds))
                                    numLiquOrds = 0;
                                if ((numLiquOrds != 0) && (bidSize!=0))
                                {
                                    if (this.PRI_dLastBestBid!=double.MinValue)
                                    {
                                        if (dBid != this.PRI_dLastBestBid)
                                        {
                                            int iOldBidRow = this.BookToDisplay(this.PRI_oBookKeeper.row(this.PRI_dLastBestBid));
                                            if ((iOldBidRow >= 0) && (iOldBidRow < this.PRI_iRows))
                                            {
                                                Cell numOrdersCell = this.PRI_oGrid.DataRows[iOldBidRow].Cells["Volume"];
                                                numOrdersCell.Tag = null;
                                                numOrdersCell.Invalidate();
                                            }
                                        }
                                    }
                                    if (basicRow2 != null)
                                    {
                                        Cell numOrdersCell = basicRow2.Cells["Volume"];
                                        numOrdersCell.Tag = numLiquOrds;
                                        numOrdersCell.Invalidate();
                                    }
                                    // The remembered bid price is updated even when the row was
                                    // off screen and no cell was tagged.
                                    this.PRI_dLastBestBid = dBid;
                                }
                                else
                                {
                                    if (this.PRI_dLastBestBid!=double.MinValue)
                                    {
                                        int iOldBidRow = this.BookToDisplay(this.PRI_oBookKeeper.row(this.PRI_dLastBestBid));
                                        if ((iOldBidRow >= 0) && (iOldBidRow < this.PRI_iRows))
                                        {
                                            Cell numOrdersCell = this.PRI_oGrid.DataRows[iOldBidRow].Cells["Volume"];
                                            numOrdersCell.Tag = null;
                                            numOrdersCell.Invalidate();
                                        }
                                    }
                                    this.PRI_dLastBestBid=double.MinValue;
                                }
                            }
                        }
                        catch
                        {
                        }
                        Cell bidCountCell = null;
                        // (54401) Total number of bid orders
                        int numOrders = 0;
                        // The four-argument updateBid is used only when the bid order count is
                        // present, passing -1 in place of a missing pending quantity. The
                        // two-argument form is used otherwise.
                        if (oMnm.OMgetFieldCount(54401) > 0)
                        {
                            string sNumOrders = oMnm.OMgetDataString(54401, 0);
                            if (!Int32.TryParse(sNumOrders, out numOrders))
                                numOrders = 0;
                            // (54412) (Exch) Pending Order Quantity
                            if (oMnm.OMgetFieldCount(54412) > 0)
                            {
                                string sVol = oMnm.OMgetDataString(54412, 0);
                                int vol;
                                if (!Int32.TryParse(sVol, out vol))
                                    vol = 0;
                                this.PRI_oBookKeeper.updateBid(dBid, (long)bidSize, (long)vol, numOrders);
                                this.HandleMBOImpData(sBid, vol);
                            }
                            else
                            {
                                this.PRI_oBookKeeper.updateBid(dBid, (long)bidSize, -1L, numOrders);
                            }
                            // If the bid price fell outside the visible rows, basicRow2 is null
                            // here. The exception is then caught below, after the bookkeeper has
                            // already been updated.
                            bidCountCell = basicRow2.Cells["Bid Count"];
                            if (numOrders == 0)
                            {
                                bidCountCell.Value = string.Empty;
                                bidCountCell.ResetBackColor();
                            }
                            else
                            {
                                bidCountCell.Value = sNumOrders;
                            }
                        }
                        else
                        {
                            this.PRI_oBookKeeper.updateBid(dBid, (long)bidSize);
                        }
                        Cell bidCell = basicRow2.Cells["Bid Volume"];
                        if (bidSize == 0)
                        {
                            bidCell.Value = string.Empty;
                            bidCell.ResetBackColor();
                        }
                        else
                        {
                            // The formatted bid size is shown in the best-buy colour, assigned
                            // only when the cell's colour differs.
                            bidCell.Value = this.FormatSize(sBidSize);
                            if (bidCell.BackColor != AppMain.PUB_oGlobalOptions.BestBuyColor)
                            {
                                bidCell.BackColor = AppMain.PUB_oGlobalOptions.BestBuyColor;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Opening Indicator
                if ((oMnm.OMgetFieldCount(54522) > 0) || (oMnm.OMgetFieldCount(19) > 0))
                {
                    // This block runs when either the indicative open field or the open price
                    // field is present. GetOpenInd chooses the indicative value during pre-open
                    // and opening-auction modes, and the stored open price otherwise. The marker
                    // is redrawn only when its display row changes: the old marker is cleared
                    // first, then the new row is stored and drawn. An empty result removes any
                    // marker that is showing.
                    string sOpenInd = this.GetOpenInd(oMnm);
                    if (sOpenInd.Length != 0)
                    {
                        double dPrice = Convert.ToDouble(sOpenInd);
                        int iInd = this.BookToDisplay(this.PRI_oBookKeeper.row(dPrice));
                        if (iInd != this.PRI_iOpenInd)
                        {
                            this.PRI_sOpenInd = sOpenInd;
                            this.ClearOpenInd();
                            this.PRI_iOpenInd = iInd;
                            this.UpdateOpenInd();
                        }
                    }
                    else if (this.PRI_iOpenInd != -1)
                    {
                        this.ClearOpenInd();
                    }
                }
                if (oMnm.OMgetFieldCount(54064) > 0)
                {
                    // GetCloseInd returns a value only in closing-auction or frozen modes. In any
                    // other mode the result is empty, and a visible close marker (row not -1) is
                    // removed.
                    string sCloseInd = this.GetCloseInd(oMnm);
                    if (sCloseInd.Length != 0)
                    {
                        double dPrice = Convert.ToDouble(sCloseInd);
                        int iInd = this.BookToDisplay(this.PRI_oBookKeeper.row(dPrice));
                        if (iInd != this.PRI_iCloseInd)
                        {
                            this.PRI_sCloseInd = sCloseInd;
                            this.ClearCloseInd();
                            this.PRI_iCloseInd = iInd;
                            this.UpdateCloseInd();
                        }
                    }
                    else if (this.PRI_iCloseInd != -1)
                    {
                        this.ClearCloseInd();
                    }
                }
                // (12) High Price
                if (oMnm.OMgetFieldCount(12) > 0)
                {
                    // High and low are kept as display rows. An empty price leaves the previous
                    // row in place, and UpdateHighLow runs only when a row actually changes.
                    string sTop = oMnm.OMgetDataString(12, 0);
                    if (sTop.Length != 0)
                    {
                        double dPrice = Convert.ToDouble(sTop);
                        int iInd = this.BookToDisplay(this.PRI_oBookKeeper.row(dPrice));
                        if (iInd != this.PRI_iTop)
                        {
                            this.PRI_iTop = iInd;
                            this.UpdateHighLow();
                        }
                    }
                }
                // (13) Low Price
                if (oMnm.OMgetFieldCount(13) > 0)
                {
                    string sBottom = oMnm.OMgetDataString(13, 0);
                    if (sBottom.Length != 0)
                    {
                        double dPrice = Convert.ToDouble(sBottom);
                        int iInd = this.BookToDisplay(this.PRI_oBookKeeper.row(dPrice));
                        if (iInd != this.PRI_iBottom)
                        {
                            this.PRI_iBottom = iInd;
                            this.UpdateHighLow();
                        }
                    }
                }
                // After a last-trade field, bids() and asks() are called on the bookkeeper before
                // the centre is recomputed and the grid is repositioned around it. A message that
                // took the new-aggregation return above never reaches this point.
                if (oMnm.OMgetFieldCount(6) > 0)
                {
                    this.PRI_oBookKeeper.bids();
                    this.PRI_oBookKeeper.asks();
                    double iFrom = this.GetCenter();
                    this.PositionCenter(iFrom);
                }
            }
            catch (Exception e)
            {
                // An ArgumentOutOfRangeException that reaches this catch makes the form call Grow,
                // and the failed message is not replayed. Every other exception is logged and the
                // remaining fields are dropped.
                if (e is ArgumentOutOfRangeException)
                {
                    this.Grow();
                }
                else
                {
                    AppMain.PUB_oCommonFuns.addToLog(e);
                }
                return;
            }
        }

        /// <summary>
        /// Method is used to show and hide the Depth view.
        /// </summary>
        /// <param name="bShowDepth">A boolean that represents true for on the view and false for off the view.</param>
        private void ShowHideDepth(bool bShowDepth)
        {
            try
            {
                // When the global option does not hide sizes, depth is forced on regardless of the
                // argument. Only with HideSizesOB set does the argument decide. The book is
                // invalidated only when the flag actually changes.
                if (!AppMain.PUB_oGlobalOptions.HideSizesOB)
                {
                    if (!this.PRI_bShowDepth)
                    {
                        this.PRI_bShowDepth = true;
                        this.InvalidateOB();
                    }
                }
                else
                {
                    if (PRI_bShowDepth != bShowDepth)
                    {
                        this.PRI_bShowDepth = bShowDepth;
                        if (!bShowDepth)
                            bShowDepth = false;
                        this.InvalidateOB();
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Gets information from a market data request response and loads it into the book.
        /// </summary>
        /// <param name="oRequest">The request containing the response to a market data request.</param>
        private void HandleDataMrv(OMRequest oRequest)
        {
            // Only the first response is read, and only when its result code is 0; each message in
            // it is then applied in turn. Unlike HandleDataAgg, high, low and open are stored as
            // strings rather than placed as rows. This method also uses the one-argument
            // SetMarketMode, so a pre-open mode here never clears volumes.
            try
            {
                // The number of responses to this request.
                int numResponses = oRequest.OMgetRpCount();
                if (numResponses <= 0)
                {
                    return;
                }
                // The first response we received.
                OMResponse oRp = oRequest.OMgetRp(0);
                // The result code of oRp
                int rpCode = oRp.OMgetRpCode();
                if (rpCode != 0)
                {
                    return;
                }
                // The message in oRp
                System.Collections.IList messages = oRp.OMgetRpMsgs();
                for (int i = 0; i < messages.Count; i++)
                {
                    OMNM oMnmData = (OMNM)messages[i];
                    if (oMnmData.OMgetFieldCount(10100) > 0)
                    {
                        // A message with this field carries contract details. It is stored, the
                        // decimal count is set for the token, and reference data is requested.
                        // Exchange-level defaults are filled in only when SetExchKey succeeds for
                        // the exchange.
                        LoginGetSymbolDetails.AddContractToStore(oMnmData);
                        this.SetNmDecimals(this.PRI_sToken);
                        AppMain.PUB_oOmneConn.RqLoadRefData(this.PRI_sToken);
                        if (this.SetExchKey(this.PRI_sExchange))
                        {
                            Def.PopulateExchangeLevel(this.PRI_sExchKey, this.PRI_sExchange, ref this.PRI_sSvDuration, ref this.PRI_sSvRoute, ref this.PRI_sSvVenue, this.PRI_bSvUseMaxShow, this.PRI_mSvUseMaxShow, false);
                        }
                    }
                    // (12) High Price
                    if (oMnmData.OMgetFieldCount(12) > 0)
                    {
                        // Stored as raw strings here rather than converted to rows, since the
                        // snapshot may arrive before the ladder is built.
                        this.PRI_sTopPrice = oMnmData.OMgetDataString(12, 0);
                    }
                    // (13) Low Price
                    if (oMnmData.OMgetFieldCount(13) > 0)
                    {
                        this.PRI_sBotPrice = oMnmData.OMgetDataString(13, 0);
                    }
                    // (19) Open
                    if (oMnmData.OMgetFieldCount(19) > 0)
                    {
                        this.PRI_sOpenPrice = oMnmData.OMgetDataString(19, 0);
                    }
                    // Mode of the Market
                    if (oMnmData.OMgetFieldCount(54106) > 0)
                    {
                        this.SetMarketMode(oMnmData.OMgetDataString(54106, 0));
                    }
                    // Trade date
                    if (oMnmData.OMgetFieldCount(16) > 0)
                    {
                        this.SetCurTradeDate(oMnmData, false);
                    }
                    // (UTF_NETCHG) 11
                    if (oMnmData.OMgetFieldCount(11) > 0)
                    {
                        string sChange = oMnmData.OMgetDataString(11, 0);
                        this.SetNetChange(sChange, false);
                        this.SetNetChangeHold(sChange);
                    }
                    // (UTF_TOTRDVOL) 32
                    if (oMnmData.OMgetFieldCount(32) > 0)
                    {
                        string sTotVolume = oMnmData.OMgetDataString(32, 0);
                        this.SetTotVolume(sTotVolume, false);
                        this.SetTotVolumeHold(sTotVolume);
                    }
                    // (1379) Vwap
                    if (oMnmData.OMgetFieldCount(1379) > 0)
                    {
                        string sVwap = oMnmData.OMgetDataString(1379, 0);
                        this.UpdateVwap(sVwap);
                        this.SetVwapHold(sVwap);
                    }
                    // A null lean price leaves the current one unchanged.
                    string leanPrice = MarketDataStore.GetLeanPriceRR(oMnmData);
                    if (leanPrice != null)
                    {
                        this.SetLeanPrice(leanPrice);
                        this.SetLeanPriceHold(leanPrice);
                    }
                    // (54382) Symbol Currency
                    if (oMnmData.OMgetFieldCount(54382) > 0)
                    {
                        // The symbol currency is applied directly from the snapshot; the streaming
                        // handler does not read this field.
                        this.SetSymbolCurrency(oMnmData.OMgetDataString(54382, 0));
                    }
                    // (3) Sec Desc
                    if (oMnmData.OMgetFieldCount(3) > 0)
                    {
                        // The label is set from PRI_sSymbolDesc, not from the field value. The
                        // field's presence only triggers the refresh and disables symbol entry.
                        this.PRI_oLblDesc.Text = this.PRI_sSymbolDesc;
                        this.EnDisSymbolEntry(false);
                    }
                    // (54389) Single Point Value
                    if (oMnmData.OMgetFieldCount(54389) > 0)
                    {
                        string sSpv = oMnmData.OMgetDataString(54389, 0);
                        decimal mSpv;
                        // The parsed single point value replaces the stored one when they differ.
                        // The mismatch is logged, together with the stored market field, only when
                        // logging is on and the old value was nonzero, so the first load from zero
                        // is not logged.
                        mSpv = MainFrame.GetParsedDecimal(sSpv);
                        if (this.PRI_mSinglePoint != mSpv)
                        {
                            if (AppMain.PUB_bEnableLogging && this.PRI_mSinglePoint != decimal.Zero)
                            {
                                OmneConnDetails.Log("SPV Not matching: " + this.PRI_sSymbol + "/" + mSpv + "/" + this.PRI_mSinglePoint + "/" + MainFrame.getMarketField(this.PRI_sToken, 68) + "(store)");
                            }
                            this.PRI_mSinglePoint = mSpv;
                        }
                    }
                    // (54384) F2Q
                    if (oMnmData.OMgetFieldCount(54384) > 0)
                    {
                        string sF2q = oMnmData.OMgetDataString(54384, 0);
                        decimal mF2q;
                        // Same rule as the single point value: replace on difference, and log only
                        // when logging is enabled and the previous value was nonzero.
                        mF2q = MainFrame.GetParsedDecimal(sF2q);
                        if (this.PRI_mFtoQ != mF2q)
                        {
                            if (AppMain.PUB_bEnableLogging && this.PRI_mFtoQ != decimal.Zero)
                            {
                                OmneConnDetails.Log("F2Q Not matching: " + this.PRI_sSymbol + "/" + mF2q + "/" + this.PRI_mFtoQ + "/" + MainFrame.getMarketField(this.PRI_sToken, 52) + "(store)");
                            }
                            this.PRI_mFtoQ = mF2q;
                        }
                    }
                    // (Agg Field) Top Bid Agg Value
                    if (oMnmData.OMgetFieldCount(53615) > 0)
                    {
                        string sBidSize = oMnmData.OMgetDataString(53615, 0);
                        this.SetBidSize(sBidSize, false);
                        this.SetBidSizeHold(sBidSize);
                    }
                    // (Agg Field) Top Ask Agg Value
                    if (oMnmData.OMgetFieldCount(53617) > 0)
                    {
                        string sAskSize = oMnmData.OMgetDataString(53617, 0);
                        this.SetAskSize(sAskSize, false);
                        this.SetAskSizeHold(sAskSize);
                    }
                    // (Agg Field) Top Bid count
                    if (oMnmData.OMgetFieldCount(53616) > 0)
                    {
                        string sBidCount = oMnmData.OMgetDataString(53616, 0);
                        this.SetBidCount(sBidCount, false);
                        this.SetBidCountHold(sBidCount);
                    }
                    // (Agg Field) Top Ask count
                    if (oMnmData.OMgetFieldCount(53618) > 0)
                    {
                        string sAskCount = oMnmData.OMgetDataString(53618, 0);
                        this.SetAskCount(sAskCount, false);
                        this.SetAskCountHold(sAskCount);
                    }
                    // Open and close indicator strings are refreshed from each message. GetOpenInd
                    // also stores the open price as a side effect.
                    this.PRI_sOpenInd = this.GetOpenInd(oMnmData);
                    this.PRI_sCloseInd = this.GetCloseInd(oMnmData);
                    // A saved default quantity is pending while it is not -1. It is applied from
                    // the first message that reaches this point, then reset to -1 so later
                    // messages do not apply it again.
                    if (this.PRI_mSvDefQty != -1m)
                    {
                        this.SetDefaultQty(this.PRI_mSvDefQty, false, true, "Settings");
                        this.PRI_mSvDefQty = -1m;
                    }
                    if (this.PRI_mSvQty != -1m)
                    {
                        // The saved quantity is copied into the control and into PRI_oPrevVal
                        // together, then the -1 sentinel marks it as applied. The change is logged
                        // only for a nonzero quantity.
                        this.PRI_oNuQty.Value = this.PRI_mSvQty;
                        this.PRI_oPrevVal = this.PRI_oNuQty.Value;
                        this.PRI_mSvQty = -1m;
                        if (this.PRI_oNuQty.Value != 0m)
                        {
                            this.LogQtyChange("Settings");
                        }
                    }
                    // When the order book feed is ignored, the top-of-book prices in the snapshot
                    // seed the bookkeeper through SetNoImageData.
                    if (this.PRI_bIgnoreOrderBook)
                    {
                        this.SetNoImageData(oMnmData);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return;
            }
        }

        private void SetNoImageData(OMNM oMnm)
        {
            // Seeds the best ask and bid in the bookkeeper from a single message. Each price
            // string is stored even when empty, but the bookkeeper is updated only for a non-empty
            // price. With an order-count field, the four-argument update is used with the pending
            // quantity or -1; without one, only price and size are passed. Any conversion failure
            // is logged and ends the method, so a bad ask also skips the bid.
            try
            {
                if (oMnm.OMgetFieldCount(25) > 0)
                {
                    this.PRI_sLastAsk = oMnm.OMgetDataString(25, 0);
                    if (!String.IsNullOrEmpty(this.PRI_sLastAsk))
                    {
                        // (54404) (Exch) Top Ask Orders
                        if (oMnm.OMgetFieldCount(54404) > 0)
                        {
                            if (oMnm.OMgetFieldCount(54415) > 0)
                            {
                                this.PRI_oBookKeeper.updateAsk(Convert.ToDouble(this.PRI_sLastAsk), GetInt(oMnm.OMgetDataString(31, 0)), GetInt(oMnm.OMgetDataString(54415, 0)), GetInt(oMnm.OMgetDataString(54404, 0)));
                            }
                            else
                            {
                                this.PRI_oBookKeeper.updateAsk(Convert.ToDouble(this.PRI_sLastAsk), GetInt(oMnm.OMgetDataString(31, 0)), -1L, GetInt(oMnm.OMgetDataString(54404, 0)));
                            }
                        }
                        else
                        {
                            this.PRI_oBookKeeper.updateAsk(Convert.ToDouble(this.PRI_sLastAsk), (long)GetInt(oMnm.OMgetDataString(31, 0)));
                        }
                    }
                }
                // The bid side follows the same rules with its own price, size, count and
                // pending-quantity fields.
                if (oMnm.OMgetFieldCount(22) > 0)
                {
                    this.PRI_sLastBid = oMnm.OMgetDataString(22, 0);
                    if (!String.IsNullOrEmpty(this.PRI_sLastBid))
                    {
                        // (54403) (Exch) Top Bid Orders
                        if (oMnm.OMgetFieldCount(54403) > 0)
                        {
                            if (oMnm.OMgetFieldCount(54412) > 0)
                            {
                                this.PRI_oBookKeeper.updateBid(Convert.ToDouble(this.PRI_sLastBid), GetInt(oMnm.OMgetDataString(30, 0)), GetInt(oMnm.OMgetDataString(54412, 0)), GetInt(oMnm.OMgetDataString(54403, 0)));
                            }
                            else
                            {
                                this.PRI_oBookKeeper.updateBid(Convert.ToDouble(this.PRI_sLastBid), GetInt(oMnm.OMgetDataString(30, 0)), -1L, GetInt(oMnm.OMgetDataString(54403, 0)));
                            }
                        }
                        else
                        {
                            this.PRI_oBookKeeper.updateBid(Convert.ToDouble(this.PRI_sLastBid), (long)GetInt(oMnm.OMgetDataString(30, 0)));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// This method is called to determine whether the Open Ind should be cleared.
        /// </summary>
        /// <returns>True if the Open Ind should be cleared, otherwise, false.</returns>
        private bool CanClearOpenInd()
        {
            try
            {
                // The open marker is kept during pre-open, no-cancel and the opening-auction
                // modes, and may be cleared in any other mode. A null mode throws on ToUpper and
                // lands in the catch, which answers false, so nothing is cleared.
                string sMode = this.PRI_sMode.ToUpper();
                if (sMode == "PRE-OPEN" || sMode == "NO CANCEL" || sMode == "OPENING AUCTION" || sMode == "OPENING AUCTION FREEZE")
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This method is called to determine whether the Close Ind should be cleared.
        /// </summary>
        /// <returns>True if the Close Ind should be cleared, otherwise, false.</returns>
        private bool CanClearCloseInd()
        {
            try
            {
                // The close marker is kept during closing auction, frozen and closing-auction
                // freeze, and may be cleared otherwise. As with the open check, an exception
                // answers false.
                string sMode = this.PRI_sMode.ToUpper();
                if (sMode == "CLOSING AUCTION" || sMode == "FROZEN" || sMode == "CLOSING AUCTION FREEZE")
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Extracts the Open Ind from a NM message and returns it.
        /// </summary>
        /// <param name="oMnm">An OMNM containing Open Ind.</param>
        /// <returns>The Open Ind in oMnm as a string.</returns>
        private string GetOpenInd(OMNM oMnm)
        {
            try
            {
                // (P) Open
                if (oMnm.OMgetFieldCount(19) > 0)
                {
                    // Side effect: the open field, when present, overwrites PRI_sOpenPrice before
                    // the choice below is made.
                    this.PRI_sOpenPrice = oMnm.OMgetDataString(19, 0);
                }
                // The indicative value wins only when it is non-empty and the mode is one of the
                // four opening modes. Example: mode "Opening Auction" with indicative "100.25"
                // returns "100.25", while mode "Open" returns the stored open price. Every other
                // case, including an exception, falls back to PRI_sOpenPrice.
                if (oMnm.OMgetFieldCount(54522) > 0)
                {
                    String sInd = oMnm.OMgetDataString(54522, 0);
                    if (sInd.Length != 0)
                    {
                        var sMode = this.PRI_sMode.ToUpper();
                        if (sMode == "PRE-OPEN" || sMode == "NO CANCEL" || sMode == "OPENING AUCTION" || sMode == "OPENING AUCTION FREEZE")
                        {
                            return sInd;
                        }
                    }
                }
                return this.PRI_sOpenPrice;
            }
            catch
            {
                return this.PRI_sOpenPrice;
            }
        }

        /// <summary>
        /// Extracts the Close Ind from a NM message and returns it.
        /// </summary>
        /// <param name="oMnm">An OMNM containing Close Ind.</param>
        /// <returns>The Close Ind in oMnm as a string.</returns>
        private string GetCloseInd(OMNM oMnm)
        {
            try
            {
                // Returns the close indicator field only in the closing-auction and frozen modes.
                // Otherwise, or on an exception, it returns the empty string, which callers treat
                // as no marker.
                if (oMnm.OMgetFieldCount(54064) > 0)
                {
                    var sMode = this.PRI_sMode.ToUpper();
                    if (sMode == "CLOSING AUCTION" || sMode == "FROZEN" || sMode == "CLOSING AUCTION FREEZE")
                    {
                        return oMnm.OMgetDataString(54064, 0);
                    }
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// This method handles data delivered from the tick table provided by the server.
        /// </summary>
        /// <param name="oRequest">The request from which the data was received.</param>
        private void HandleDataTickTbl(OMRequest oRequest)
        {
            try
            {
                // numResponses is the number of responses to this request we have.
                int numResponses = oRequest.OMgetRpCount();
                // If there are no reponses, return
                if (numResponses <= 0)
                {
                    return;
                }
                // oRp is the first response to this request.
                OMResponse oRp = oRequest.OMgetRp(0);
                // rpCode is the result code of this request/response.
                int rpCode = oRp.OMgetRpCode();
                // If there was an error, return
                if (rpCode != 0)
                {
                    return;
                }
                // messages is the collection of NMs we got back.
                System.Collections.IList messages = oRp.OMgetRpMsgs();
                // Find the tick table in the messages.
                bool alreadySubscribeTable = false;
                // The first message carrying a table key decides the outcome. If CalTick already
                // holds that key, the method returns without storing anything. Otherwise the table
                // is subscribed once, and every message with the key field, including later ones,
                // is passed to TickTableFinder.HandleData.
                for (int i = 0; i < messages.Count; i++)
                {
                    OMNM oMnmData = (OMNM)messages[i];
                    // If we have the tick table
                    if (oMnmData.OMgetFieldCount(54167) > 0)
                    {
                        // The flag limits subscription to one per call even when several messages
                        // carry a key. Later keys are neither checked against CalTick nor
                        // subscribed.
                        if (!alreadySubscribeTable)
                        {
                            string TableKey = oMnmData.OMgetDataString(54167, 0);
                            if (CalTick.PUB_oTickInc.ContainsKey(TableKey))
                                return;
                            LoginInfo.SubscribeForTickTable(TableKey);
                            alreadySubscribeTable = true;
                        }
                        // Call the method to extract and store the ticks from the NM.
                        TickTableFinder.HandleData(oMnmData);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private bool HasData(OMNM oMnm, int iFld)
        {
            // Separates a field that is present but empty from one with content. It returns true
            // only when the field exists and its first data item has a nonzero current length.
            if (oMnm.OMgetFieldCount(iFld) > 0)
            {
                OMByteBuffer oMByteBuffer = oMnm.OMgetDataItem(iFld, 0);
                if (oMByteBuffer.OMgetCurLen() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This method is used to set the market mode for the currently loaded symbol onto the screen.
        /// </summary>
        /// <param name="sMode">The market mode for the currently loaded symbol.</param>
        private void SetMarketMode(string sMode)
        {
            try
            {
                // Stores the mode and shows it in both status controls with its colour. Matching
                // is done on the upper-cased text, so letter case in the feed does not matter. The
                // four listed modes set both blink flags and return; any other mode turns blinking
                // off.
                this.PRI_sMode = sMode;
                this.PRI_oSbpMode.Text = sMode;
                this.PRI_oTsMode.Text = sMode;
                this.PRI_oTsMode.ForeColor = this.GetMarketModeColorColor(this.PRI_sMode);
                string text = sMode.ToUpper();
                if (text != null)
                {
                    if (text == "FORBIDDEN" || text == "INTRRUPTED" || text == "UNDEFINED" || text == "SUSPENDED")
                    {
                        this.PRI_bBlink = true;
                        this.PRI_bBlinkOnOff = true;
                        return;
                    }
                    this.PRI_bBlink = false;
                    this.PRI_bBlinkOnOff = false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// This method is used to set the market mode for the currently loaded symbol onto the screen.
        /// </summary>
        /// <param name="sMode">The market mode for the currently loaded symbol.</param>
        private void SetMarketMode(string sMode, OMNM oMnm)
        {
            try
            {
                this.PRI_sMode = sMode;
                this.PRI_oSbpMode.Text = sMode;
                this.PRI_oTsMode.Text = sMode;
                this.PRI_oTsMode.ForeColor = this.GetMarketModeColorColor(this.PRI_sMode);
                string text = sMode.ToUpper();
                if (text != null)
                {
                    if (text == "FORBIDDEN" || text == "INTRRUPTED" || text == "UNDEFINED" || text == "SUSPENDED")
                    {
                        this.PRI_bBlink = true;
                        this.PRI_bBlinkOnOff = true;
                        return;
                    }
                    // In pre-open, a last-trade field that is present but empty clears volumes
                    // from the bookkeeper and the grid. A missing field, or one with data, leaves
                    // them as they are.
                    if (text == "PREOPEN" || text == "PRE-OPEN")
                    {
                        if (oMnm.OMgetFieldCount(6) > 0 && !this.HasData(oMnm, 6))
                        {
                            this.ClearVols();
                        }
                    }
                    this.PRI_bBlink = false;
                    this.PRI_bBlinkOnOff = false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ClearVols()
        {
            // Clears volume in the bookkeeper, then in the grid through ClearVols2. Both steps are
            // skipped when the bookkeeper is missing or not ready, so the grid is not cleared on
            // its own.
            try
            {
                // If the orderbook is null or not ready, do nothing.
                if (this.PRI_oBookKeeper == null || !this.PRI_oBookKeeper.ready())
                {
                    return;
                }
                this.PRI_oBookKeeper.clearVol();
                this.ClearVols2();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ClearVols2()
        {
            try
            {
                // Removes the tag from the total-volume cell of every displayed row, invalidating
                // only the cells that had a tag.
                for (int i = 0; i < this.PRI_iRows; i++)
                {
                    Cell cTotalVol = this.PRI_oGrid.DataRows[i].Cells[GDHTOTALVOL];
                    if(cTotalVol.Tag!=null)
                    {
                        cTotalVol.Tag = null;
                        cTotalVol.Invalidate();
                    }
                }
                // The split view is cleared and then enabled again, after the per-row tags are
                // gone.
                this.ClearSplit();
                this.EnableSplit();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
