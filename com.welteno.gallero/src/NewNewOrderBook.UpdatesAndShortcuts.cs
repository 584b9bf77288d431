/*
 * Keeps an order-book depth grid in step with position and market feeds, routes keyboard
 * shortcuts, and rebuilds the lists of this account's working orders for the shown token. The
 * update methods rewrite each row's profit/loss columns and move the highlight for the opening
 * indicator, average fill, VWAP and settlement price to the row for that price. Price rows are
 * found through PRI_oTags, keyed by tick-formatted price strings, and a highlight is a Paint
 * handler attached to that row's price cell, which is detached before it moves. Most drawing waits
 * until PRI_bFilled is set, and the average, VWAP and settlement methods cache the last raw string
 * so a repeated value does nothing. The positioning methods turn a center row into a first visible
 * row from the window, panel and row heights. The filter builders produce account, token, status
 * and type filters that SetFilters runs against the order store; almost every method logs and
 * swallows its own exceptions.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using Xceed.Grid;
using com.prideren.omne.ose;
using System.Text;
using System.Windows.Forms;

namespace com.welteno.gallero
{
public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
{
    #region updateMethods

    #region PNLModifiers

    /// <summary>
    /// Writes, for every display row, the P&amp;L the current position would show if the market
    /// traded at that row's price, plus the open part of it. With t = single point * net qty *
    /// FtoQ, row P&amp;L = closePNL / conv + (rowPrice - avgFill) * t, and open P&amp;L drops the
    /// closePNL / conv term. Example: single point 50, net qty 2, FtoQ 1 gives t = 100; closePNL
    /// 200, conv 1, avg fill 4000 and row price 4010 give 1200 total and 1000 open.
    /// </summary>
    private void UpdatePNLGd(decimal mNetQty, decimal mClosePNL, decimal mAvgFill, decimal mConvFactor, bool bNetQtyChanged = false)
    {
        try
        {
            decimal t = 0;
            // Rows exist only once the grid is filled; before that there is nothing to write into.
            if (!PRI_bFilled)
            {
                return;
            }
            
            // Value of the whole position for a one-unit move in price; a zero net quantity makes
            // every row show only the closed P&L.
            t = PRI_mSinglePoint * mNetQty * PRI_mFtoQ;
            // Closed P&L in unconverted units; it is subtracted from each row total below, so the
            // Open P&L columns keep only the (rowPrice - avgFill) * t part.
            decimal dOpenPnl = (mClosePNL / mConvFactor);
            // The part of the formula that is the same for every row, so the loop only adds
            // rowPrice * t.
            decimal mLtpPNL = (mClosePNL / mConvFactor) - mAvgFill * t;

            // DisplayToBook maps a display row index to the book index the keeper prices, so the
            // grid's display order can differ from the book's.
            for (int i = 0; i < PRI_iRows; ++i)
            {
                var oRow = PRI_oGrid.DataRows[i];
                // A failure on one row is logged and the loop carries on with the next, so one bad
                // price does not blank the remaining rows.
                try
                {
                    decimal dpnl = mLtpPNL + (decimal)PRI_oBookKeeper.price(this.DisplayToBook(i)) * t;
                    dpnl = Math.Round(dpnl, 2);
                    String sPNL = dpnl.ToString("0.00");

                    // The column whose name ends in a space gets the value before the conversion
                    // factor; the column without the space gets it multiplied by mConvFactor.
                    oRow.Cells["Profit/Loss "].Value = sPNL;
                    // With a factor of 1 both columns would hold the same number, so the already
                    // formatted string is reused.
                    if (mConvFactor == 1)
                    {
                        oRow.Cells["Profit/Loss"].Value = sPNL;
                    }
                    else
                    {
                        // The converted figure is rounded again after multiplying, so it is the
                        // 2-decimal value times the factor, rounded to 2 decimals.
                        decimal dpnl1 = Math.Round(dpnl * mConvFactor, 2);
                        oRow.Cells["Profit/Loss"].Value = dpnl1.ToString("0.00");
                    }


                    // dpnl is already rounded here, so the open figure is computed from the
                    // rounded total.
                    decimal opnl = dpnl - dOpenPnl;
                    opnl = Math.Round(opnl, 2);
                    sPNL = opnl.ToString("0.00");

                    // Same pairing as above: the trailing-space column gets the unconverted value
                    // and the other column the converted one.
                    oRow.Cells["Open P&L "].Value = sPNL;
                    if (mConvFactor == 1)
                    {
                        oRow.Cells["Open P&L"].Value = sPNL;
                    }
                    else
                    {
                        decimal dpnl1 = Math.Round(opnl * mConvFactor, 2);
                        oRow.Cells["Open P&L"].Value = dpnl1.ToString("0.00");
                    }
                }
                catch
                {
                    OmneConnDetails.LogIfEnabled("Unexpected error3 in P&L calc");
                }
            }

            // The breakdown is logged only when the caller reports a net quantity change, and at
            // most ROW_LIM times, counted by PRI_iPNLLogCount; this method only ever increments
            // it.
            if (bNetQtyChanged && PRI_iPNLLogCount < ROW_LIM)
            {
                PRI_iPNLLogCount++;
                StringBuilder sb = new StringBuilder(250);

                // Writes the three steps with their inputs, so a logged figure can be rechecked by
                // hand; Step3 uses the price at display index 750 instead of every row.
                sb.Append("\nStep1: ").Append(PRI_mSinglePoint).Append(" (Single Point Value) * ").Append(mNetQty).Append(" (Net Qty) * ").Append(PRI_mFtoQ).Append(" (F2Q) = ").Append(t).Append("\n").
                Append("Step2: [").Append(mClosePNL).Append(" (Close P&L) / ").Append(mConvFactor).Append(" (Conv Factor)] - [").Append(mAvgFill).Append(" (Avg Fill) * ").
                Append(t).Append(" (Step1)] = ").Append(mLtpPNL).Append("\n").
                Append("Step3: ").Append(mLtpPNL).Append(" (Step2) + ").Append((decimal)PRI_oBookKeeper.price(this.DisplayToBook(750))).Append(" * ").Append(t);
                // Same formula as in the row loop, evaluated once for the index used in the log
                // text.
                decimal dpnl = mLtpPNL + (decimal)PRI_oBookKeeper.price(this.DisplayToBook(750)) * t;
                sb.Append(" (Step1) = ").Append(dpnl);

                OmneConnDetails.LogIfEnabled(sb.ToString());
            }
        }
        catch (Exception oE1)
        {
            // Errors outside the row loop, such as a zero mConvFactor in the division, end the
            // whole update and are logged.
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }

    #endregion

    #region OpeningIndictor

    //21-07-16
    //This function is used for updating the Opening Indicator

    private void UpdateOpeningIndicator(string sOpenInd)
    {
        // Moves the opening-indicator highlight to the row for the given price, or clears it when
        // the string is empty.
        try
        {
            if (!PRI_bFilled)
            {
                return;
            }

            

            // An empty string means no indicator; any other text must parse as a number.
            if (sOpenInd.Length != 0)
            {
                double dOpenInd = Convert.ToDouble(sOpenInd);
                // The keeper maps the price to a book row, and BookToDisplay maps that to the grid
                // row the highlight goes on.
                int iOpenInd = BookToDisplay(PRI_oBookKeeper.row(dOpenInd));
                // Nothing is redrawn when the price lands on the row already marked, and
                // PRI_sOpenInd keeps the string that first put it there.
                if (iOpenInd != PRI_iOpenInd)
                {
                    PRI_sOpenInd = sOpenInd;
                    // ClearOpenInd runs while PRI_iOpenInd still holds the old row, and
                    // UpdateOpenInd runs after it holds the new one, so this order must be kept.
                    ClearOpenInd();
                    PRI_iOpenInd = iOpenInd;
                    UpdateOpenInd();
                }
            }
            else
            {
                // -1 is the value this check treats as no indicator shown, so an empty string
                // clears only when one is showing.
                if (PRI_iOpenInd != -1)
                {
                    ClearOpenInd();
                }
            }
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }

    #endregion

    #region avgprice

    /// <summary>
    /// The quote-bar label is updated on every new value, even before the grid is filled; the grid
    /// highlight is only placed once it is.
    /// </summary>
    private void UpdateAvgOpenFillPrice(string sAvgPrice)
    {
        try
        {
            // Same raw string as last time means neither the label nor the highlight can change.
            if (PRI_sRawAvg == sAvgPrice)
            {
                return;
            }

            // Cached before the PRI_bFilled check, so the cache holds the last value seen even
            // when the grid was not drawn.
            PRI_sRawAvg = sAvgPrice;

            if (sAvgPrice.Length == 0)
            {
                PRI_oLblAvgPrice.Text = string.Empty;
            }
            else
            {
                // The label shows the price rounded in the contract's quote format, not the raw
                // string.
                PRI_oLblAvgPrice.Text = CalTick.GetInQFormatRounded(PRI_sToken, sAvgPrice);
            }

            if (!PRI_bFilled)
            {
                return;
            }

            // Invalidate queues a repaint of the old cell and the handler is removed right after,
            // so that repaint draws it without the marker.
            if (PRI_oAvgCell != null)
            {
                PRI_oAvgCell.Invalidate();
                PRI_oAvgCell.Paint -= new GridPaintEventHandler(AvgCell_Paint);
                PRI_oAvgCell = null;
            }

            // An empty average means no open position to mark, so the old highlight is simply left
            // removed.
            if (sAvgPrice.Length == 0)
            {
                return;
            }

            // The tick conversion is told whether the current position is short, so long and short
            // positions with the same average string can map to different price levels.
            string sPriceLevel = CalTick.GetAvgPriceInTicks(PRI_sToken, sAvgPrice, PRI_mCurrPosition < 0);

            CustomDataRow oPriceRow;
            // The average may fall outside the levels the grid holds; then no cell is marked until
            // a later call finds one.
            if (!PRI_oTags.TryGetValue(sPriceLevel, out oPriceRow))
            {
                return;
            }

            // This cell is looked up by the OrderDataPos.Price name, while VWAP and settlement use
            // GDHPRICE.
            PRI_oAvgCell = oPriceRow.Cells[OrderDataPos.Price.ToString()];
            PRI_oAvgCell.Paint += new GridPaintEventHandler(AvgCell_Paint);
            PRI_oAvgCell.Invalidate();
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }

    #endregion

    #region vwap

    // This function will be used to update the VWAP price
    private void UpdateVwap(string sVwap)
    {
        // Moves the VWAP highlight to the price row for the new value.
        try
        {
            // Unlike the average and settlement methods, the fill check comes before caching, so a
            // value that arrives before the grid is filled is applied in full on its next repeat.
            if (!PRI_bFilled)
            {
                return;
            }
            if (PRI_sRawVwap == sVwap)
            {
                return;
            }

            PRI_sRawVwap = sVwap;

            // The previous highlight is always detached before a new one is looked for, so at most
            // one cell carries the VWAP painter.
            if (PRI_oVwapCell != null)
            {
                PRI_oVwapCell.Invalidate();
                PRI_oVwapCell.Paint -= new GridPaintEventHandler(VwapCell_Paint);
                PRI_oVwapCell = null;
            }

            if (sVwap.Length == 0)
            {
                return;
            }

            // PRI_oTags keys are tick-format strings, so the raw VWAP must be converted the same
            // way to find its row.
            string sPriceLevel = CalTick.GetInTickFormat(PRI_sToken, sVwap);

            CustomDataRow oPriceRow;
            // A VWAP with no matching level leaves no highlight at all.
            if (!PRI_oTags.TryGetValue(sPriceLevel, out oPriceRow))
            {
                return;
            }

            PRI_oVwapCell = oPriceRow.Cells[GDHPRICE];
            PRI_oVwapCell.Paint += new GridPaintEventHandler(VwapCell_Paint);
            PRI_oVwapCell.Invalidate();
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }

    #endregion

    #region sett
    // this function will be used to update the sett price 
    private void UpdateSettPrice()
    {
        // Picks which market-record field counts as the settlement price for this contract and
        // passes it to the string overload.
        try
        {
            string sSettPrice;
            string sSettDate;
            MarketRecord oQR;
            // Without a market record for the token there is nothing to read, and any highlight
            // already shown stays.
            if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oQR))
            {
                return;
            }

            // Equities use the close price, with no settlement-date check.
            if (PRI_bIsEquity)
            {
                sSettPrice = oQR.Get(MarketDataPositions.CLOSE_PRICE);
                UpdateSettPrice(sSettPrice);
                return;
            }

            sSettDate = oQR.Get(MarketDataPositions.SETTLEMENT_DATE);

            // For other contracts the settlement price is used only when
            // IsSettDateLessThanCurTradeDate accepts the record's settlement date; otherwise the
            // current highlight is left alone.
            if (!IsSettDateLessThanCurTradeDate(sSettDate))
            {
                return;
            }

            sSettPrice = oQR.Get(MarketDataPositions.SETTLEMENT_PRICE);
            UpdateSettPrice(sSettPrice);
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }

    }

    // 20-09-16
    // This function will be used to update the Sett
    private void UpdateSettPrice(string sSettPrice)
    {
        // Same caching and highlight steps as the VWAP method, for the settlement price.
        try
        {
            if (PRI_sRawSett == sSettPrice)
            {
                return;
            }

            // Cached before the PRI_bFilled check, so a value seen before the grid is filled is
            // not redrawn when the same value comes again.
            PRI_sRawSett = sSettPrice;

            if (!PRI_bFilled)
            {
                return;
            }

            // Detaching first keeps a single settlement painter even when the new price has no
            // row.
            if (PRI_oSettCell != null)
            {
                PRI_oSettCell.Invalidate();
                PRI_oSettCell.Paint -= new GridPaintEventHandler(SettCell_Paint);
                PRI_oSettCell = null;
            }

            // An empty settlement price leaves no highlight.
            if (sSettPrice.Length == 0)
            {
                return;
            }

            string sPriceLevel = CalTick.GetInTickFormat(PRI_sToken, sSettPrice);

            CustomDataRow oPriceRow;
            if (!PRI_oTags.TryGetValue(sPriceLevel, out oPriceRow))
            {
                return;
            }

            // Settlement and VWAP both paint the GDHPRICE cell of their rows, so on the same level
            // both handlers are attached to one cell.
            PRI_oSettCell = oPriceRow.Cells[GDHPRICE];
            PRI_oSettCell.Paint += new GridPaintEventHandler(SettCell_Paint);
            PRI_oSettCell.Invalidate();
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }

    #endregion

    #endregion

    #region positionAndCenter
    //03-08
    // The Position of the Lastrow will be positioned in the center of the Depth of Market. 
    //the number of rows displayed before counting
    //after removing the height of the bottom panel and top panel
    //centers the LTP
    //Notes
    //This Function is used when the LTP is not found on the screen
    //is also used to set the LTP in the centre when there is a feed coming
    private void DoPositionLTP()
    {
        // The call with null resolves to the double? overload, which then takes the center from
        // GetCenterLocked.
        try
        {
            this.DoPositionLTP(null);
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }

    //This function is same as the PositionCenter Function just with a little modification
    //The Factor Being the Initial Dcenter is a null so the Dcentre is now catered by the Getcenter();
    private void DoPositionLTP(double? dCenterIn = null)
    {
        // Scrolls the grid at once so the center row sits mid-view, and resets the scroll state
        // used by PositionCenter.
        try
        {
            // Does nothing until the book keeper reports ready.
            if (PRI_oBookKeeper.ready())
            {
                double dCenter;
                int iReadyBookPos;
                // 30 pixels is the row height assumed when the grid has no rows to measure.
                double dRowNumFromGrid = 30;

                if (dCenterIn == null)
                {
                    dCenter = GetCenterLocked();
                }
                else
                {
                    dCenter = (double) dCenterIn;
                }

                if ((PRI_oGrid.DataRows != null) && (PRI_iRows > 0))
                {
                    dRowNumFromGrid = PRI_oGrid.DataRows[0].Height;
                }

                int iHeight;
                // A contained book measures its parent's height, a free one its own client area.
                if (!Contained)
                {
                    iHeight = ClientRectangle.Height;
                }
                else
                {
                    iHeight = Parent.Height;
                }

                // The bottom button panel and the quote bar take height only while they are shown.
                if (!PRI_bHideButtons)
                {
                    iHeight = iHeight - PRI_oPnlBottom.Height;
                }

                if (!PRI_bHideTop)
                {
                    iHeight = iHeight - PRI_oPnlQuoteBar.Height;
                }

                // Example: height 630, bottom panel 60, quote bar 40 and header 20 leave 510
                // pixels, which at 30 per row gives 17 visible rows.
                double dRowNum = (iHeight - PRI_oGrid.FixedHeaderRows[0].Height) / dRowNumFromGrid;


                // Top row is center minus half the visible rows: center 100 with 17 rows gives
                // 91.5, which Math.Round rounds to even, 92.
                iReadyBookPos = (int)Math.Round(dCenter - dRowNum / 2);

                // A center too close to the top gives a negative top row; the method then returns
                // before changing any state.
                if (iReadyBookPos < 0)
                {
                    return;
                }

                PRI_dCenter = dCenter;
                PRI_dRowNum = dRowNum;

                // Current and target position are set equal and the pending flags cleared, so no
                // further scroll is left outstanding.
                PRI_iCurr = iReadyBookPos;
                PRI_iToGo = iReadyBookPos;
                PRI_bDoCenter = false;
                PRI_bCurrOutside = false;
                // The state above is stored even when the top row is past the last data row, but
                // the grid is only scrolled when the row exists.
                if ((iReadyBookPos >= 0) && (iReadyBookPos < PRI_iRows))
                {
                    PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[iReadyBookPos];
                }
            }
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }

    /// <summary>
    /// Computes the top row that would center the given row but does not scroll; it only records
    /// the target in PRI_iToGo and flags large jumps.
    /// </summary>
    private void PositionCenter(double dCenter)
    {
        try
        {
            int iReadyBookPos;
            double dRowNum;

            double dRowNumFromGrid = 30;

            // -1 means the row height has not been measured; it is measured once from the first
            // data row and reused, and while the grid is empty the 30-pixel default is used.
            if (PRI_iRowHeight == -1)
            {
                if ((PRI_oGrid.DataRows != null) && (PRI_iRows > 0))
                {
                    PRI_iRowHeight = PRI_oGrid.DataRows[0].Height;
                    dRowNumFromGrid = PRI_iRowHeight;
                }
            }          
            else
            {
                dRowNumFromGrid = PRI_iRowHeight;
            }
            int iHeight;

            // Unlike DoPositionLTP, this checks Parent for null before using its height.
            if (Contained && (Parent != null))
            {
                iHeight = Parent.Height;
            }
            else
            {
                iHeight = ClientRectangle.Height;
            }

            if (!PRI_bHideButtons)
            {
                iHeight = iHeight - PRI_oPnlBottom.Height;
            }

            if (!PRI_bHideTop)
            {
                iHeight = iHeight - PRI_oPnlQuoteBar.Height;
            }

            // Same visible-row count as in DoPositionLTP, but from the cached row height.
            dRowNum = (iHeight - PRI_oGrid.FixedHeaderRows[0].Height) / dRowNumFromGrid;


                iReadyBookPos = (int)Math.Round(dCenter - dRowNum / 2);

            // A negative top row leaves every field unchanged.
            if (iReadyBookPos < 0)
            {
                return;
            }

            // PRI_bDoCenter is raised when a known, non-zero previous center moves by more than
            // half a screen: with 17 rows, a move from 100 to 110 (10 > 8.5) sets it, a move to
            // 105 does not.
            if ((PRI_dCenter != dCenter) && (PRI_dCenter != 0) && (PRI_bDoCenter == false) &&
                (Math.Abs(PRI_dCenter - dCenter) > dRowNum / 2))
            {
                PRI_bDoCenter = true;
            }

            PRI_dCenter = dCenter;

            PRI_iToGo = iReadyBookPos;
            PRI_dRowNum = dRowNum;

            // -1 means no current position yet; it starts at the rounded center row itself, not
            // the computed top row.
            if (PRI_iCurr == -1)
            {
                PRI_iCurr = (int)Math.Round(dCenter);
            }
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }
    #endregion

    #region KeyboardShortcuts

    /// <summary>
    /// This function is the core function to ProcessCmdKey Function
    /// This function processes keyboard from the master window
    /// </summary>
    /// <param name="oKeyData">Pressed Key</param>
    /// <param name="bMatched">matched key combination?</param>
    /// <returns>Returns true if matched key combination, false otherwise</returns>
    public override bool FeedProcessCmdKey(Keys oKeyData, out bool bMatched)
    {
        // bMatched starts true and only the base call at the end can change it; it also stays true
        // when an exception is caught.
        bMatched = true;
        try
        {
            // Holding Ctrl+Shift or Ctrl alone calls ShowHideDepth, with true and false
            // respectively, unless the mouse is inside; the key then still goes through the hotkey
            // chain below.
            if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
            {
                if (!PRI_bMouseIn)
                {

                    ShowHideDepth(true);
                }
            }
            else if (Control.ModifierKeys == Keys.Control)
            {
                if (!PRI_bMouseIn)
                {
                    ShowHideDepth(false);
                }
            }
            else if (oKeyData == (Keys.Space)) // Center Trade Area on Sec.LTP
            {
                KeyForm.TryCenterLTP();
            }

            //Included the new option to enable and disable the new style changes
            if (Control.ModifierKeys == (Keys.Shift | Keys.Control | Keys.Alt))
            {
                return TryEnableVisualStyles(true);
            }
            else if (oKeyData == (Keys.I | Keys.Control)) // Show IB dash
            {
                TryIBDash();
                return true;
            }
            else if (oKeyData == (Keys.O | Keys.Control)) // Show Analytical Orders
            {
                TryAO();
                return true;
            }
            else if (oKeyData == (Keys.Q | Keys.Control)) // Show Quote Board
            {
                TryQB();
                return true;
            }
            else if (oKeyData == (Keys.P | Keys.Control)) // Show Portfolio
            {
                TryPA();
                return true;
            }
            else if (oKeyData == (Keys.U | Keys.Control)) // Show Options
            {
                TryOptions();
                return true;
            }
            else if (oKeyData == (Keys.H | Keys.Control)) // Show Chart
            {
                return TryChart();
            }
            else if (oKeyData == (Keys.F7)) // Show Set Price Alert
            {
                return TrySetPriceAlert();
            }

            else if (oKeyData == (Keys.F | Keys.Shift | Keys.Control)) // Show AddContract
            {
                ShowAddContract();
                return true;
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotQtyOBKey && AppMain.PUB_oGlobalOptions.HotQtyOBEnabled) // Hotkey to set Qty
            {
                return (TrySetQty());
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotCancelAllOBKey && AppMain.PUB_oGlobalOptions.HotCancelAllOBEnabled) // for Cancel All 
            {
                return TryCancelAll("Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotCancelFlattenOBKey && AppMain.PUB_oGlobalOptions.HotCancelFlattenOBEnabled) // for pull and exit 
            {
                return TryPullAndExit("Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotReversePosOBKey && AppMain.PUB_oGlobalOptions.HotReversePosOBEnabled)
            {
                return ReversePosition("Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotBuyMarketOBKey && AppMain.PUB_oGlobalOptions.HotBuyMarketOBEnabled)
            {
                // Market orders take no base price; the limit branches below join or take the bid
                // or ask.
                return PlaceOneClickOrder(Def.GetOrderType("M"), TradeType.Buy, BasePrice.NA, "Buy Market, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotSellMarketOBKey && AppMain.PUB_oGlobalOptions.HotSellMarketOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("M"), TradeType.Sell, BasePrice.NA, "Sell Market, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotJoinBidOBKey && AppMain.PUB_oGlobalOptions.HotJoinBidOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, BasePrice.Bid, "Join Bid, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotJoinAskOBKey && AppMain.PUB_oGlobalOptions.HotJoinAskOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, BasePrice.Ask, "Join Ask, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotJoinAskBidOBKey && AppMain.PUB_oGlobalOptions.HotJoinAskBidOBEnabled)
            {
                return JoinBidAsk("Join Bid & Ask, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotBuyAskOBKey && AppMain.PUB_oGlobalOptions.HotBuyAskOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, BasePrice.Ask, "Buy At Ask, Hotkey");
            }

            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotSellBidOBKey && AppMain.PUB_oGlobalOptions.HotSellBidOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, BasePrice.Bid, "Sell At Bid, Hotkey");
            }

            // Keys not handled here go to the base class, which also decides bMatched.
            return base.FeedProcessCmdKey(oKeyData, out bMatched);
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
            // On an exception the key is reported as not handled.
            return false;
        }
    }

    /// <summary>
    /// WinForms key hook; it follows the same chain as FeedProcessCmdKey except that Space is not
    /// handled, and Chart and F7 fall through to the base when their action returns false.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
    {
        try
        {
            if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
            {
                if (!(PRI_bMouseIn))
                {
                    ShowHideDepth(true);
                }
            }
            else if (Control.ModifierKeys == (Keys.Control))
            {
                if (!(PRI_bMouseIn))
                {

                    ShowHideDepth(false);
                }

            }

            //Included the new option to enable and disable the new style changes
            if (Control.ModifierKeys == (Keys.Shift | Keys.Control | Keys.Alt))
            {
                return TryEnableVisualStyles(true);
            }
            else if (oKeyData == (Keys.I | Keys.Control))  // Show IB dash for current token if it is a future 
            {
                TryIBDash();
                return true;
            }
            else if (oKeyData == (Keys.O | Keys.Control))  // Show Analytical Orders(AO)
            {
                TryAO();
                return true;
            }
            else if (oKeyData == (Keys.Q | Keys.Control))  // Show Quote Board(QB)
            {
                TryQB();
                return true;
            }
            else if (oKeyData == (Keys.P | Keys.Control))  // Show Portfolio Analytics(PA)
            {
                TryPA();
                return true;
            }
            else if (oKeyData == (Keys.U | Keys.Control))  // Show Option Analytics(UA)
            {
                TryOptions();
                return true;
            }
            else if (oKeyData == (Keys.H | Keys.Control))  // Show Chart
            {
                // A false result from TryChart leaves the if-chain and ends at the base call
                // below.
                if (TryChart())
                {
                    return true;
                }

            }
            else if (oKeyData == (Keys.F7)) // Show Set Price Alert
            {
                if (TrySetPriceAlert())
                {
                    return true;
                }
            }
            else if (oKeyData == (Keys.F | Keys.Shift | Keys.Control))  // Show "Add Contracts(AC)"
            {
                ShowAddContract();
                return true;
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotQtyOBKey && AppMain.PUB_oGlobalOptions.HotQtyOBEnabled) // Hotkey to set Qty
            {
                return (TrySetQty());
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotCancelAllOBKey && AppMain.PUB_oGlobalOptions.HotCancelAllOBEnabled) // for Cancel All 
            {
                return TryCancelAll("Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotCancelFlattenOBKey && AppMain.PUB_oGlobalOptions.HotCancelFlattenOBEnabled) // for pull and exit 
            {
                return TryPullAndExit("Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotReversePosOBKey && AppMain.PUB_oGlobalOptions.HotReversePosOBEnabled)
            {
                return ReversePosition("Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotBuyMarketOBKey && AppMain.PUB_oGlobalOptions.HotBuyMarketOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("M"), TradeType.Buy, BasePrice.NA, "Buy Market, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotSellMarketOBKey && AppMain.PUB_oGlobalOptions.HotSellMarketOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("M"), TradeType.Sell, BasePrice.NA, "Sell Market, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotJoinBidOBKey && AppMain.PUB_oGlobalOptions.HotJoinBidOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, BasePrice.Bid, "Join Bid, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotJoinAskOBKey && AppMain.PUB_oGlobalOptions.HotJoinAskOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, BasePrice.Ask, "Join Ask, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotJoinAskBidOBKey && AppMain.PUB_oGlobalOptions.HotJoinAskBidOBEnabled)
            {
                return JoinBidAsk("Join Bid & Ask, Hotkey");
            }
            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotBuyAskOBKey && AppMain.PUB_oGlobalOptions.HotBuyAskOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, BasePrice.Ask, "Buy At Ask, Hotkey");
            }

            else if (oKeyData == AppMain.PUB_oGlobalOptions.HotSellBidOBKey && AppMain.PUB_oGlobalOptions.HotSellBidOBEnabled)
            {
                return PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, BasePrice.Bid, "Sell At Bid, Hotkey");
            }
            // Reached for unmatched keys and for Chart or F7 actions that returned false.
            return base.ProcessCmdKey(ref oMsg, oKeyData);
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
            // On an exception the key is reported as handled, the opposite of FeedProcessCmdKey.
            return true;
        }

    }

    #endregion

    #region FILTER

    /// <summary>
    /// [This function is used to create the limit filter.]
    /// </summary>
    /// <returns>[Returns the limit filter.]</returns>
    private ArrayList GetLimitFilter(string sPrice)
    {
        // Builds the filters for this account's working limit orders on this token; each
        // CompareValues carries the same string in both value fields.
        try
        {
            ArrayList oFilters = new ArrayList();
            CompareValues oValue;
            StringFilter oAccFilter = new StringFilter();
            oValue = new CompareValues();
            oValue.PUB_oValue1 = PRI_sAccKey;
            oValue.PUB_oValue2 = PRI_sAccKey;
            oAccFilter.Add(oValue);
            // setPosition ties each filter to the order-record column it is tested against.
            oAccFilter.setPosition((int)OrderDataPos.AccountNum);
            oFilters.Add(oAccFilter);

            StringFilter oTokenFilter = new StringFilter();
            oValue = new CompareValues();
            oValue.PUB_oValue1 = PRI_sToken;
            oValue.PUB_oValue2 = PRI_sToken;
            oTokenFilter.Add(oValue);
            oTokenFilter.setPosition((int)OrderDataPos.Token);
            oFilters.Add(oTokenFilter);

            // The status filter gets six status strings: open, modified, partial, two
            // release-pending forms and oco pending.
            StringFilter oOrderFilter = new StringFilter();

            CompareValues oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "open";
            oFilterValue.PUB_oValue2 = "open";
            oOrderFilter.Add(oFilterValue);

            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "modified";
            oFilterValue.PUB_oValue2 = "modified";
            oOrderFilter.Add(oFilterValue);

            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "partial";
            oFilterValue.PUB_oValue2 = "partial";
            oOrderFilter.Add(oFilterValue);

            //21-06-16
            //Added the filter for additional order status
            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "release pending";
            oFilterValue.PUB_oValue2 = "release pending";
            oOrderFilter.Add(oFilterValue);

            //02-07-16
            //Added the filter for additional order status
            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "modified, release pending";
            oFilterValue.PUB_oValue2 = "modified, release pending";
            oOrderFilter.Add(oFilterValue);

            //11-08-16 Added the oCOOvalue filter to the Limit orders
            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "oco pending";
            oFilterValue.PUB_oValue2 = "oco pending";
            oOrderFilter.Add(oFilterValue);


            oOrderFilter.setPosition((int)OrderDataPos.Status);
            oFilters.Add(oOrderFilter);

            // With an empty price no price filter is added, so all prices pass; SetFilters passes
            // an empty price.
            if (sPrice.Length != 0)
            {
                // The price is compared by a FloatFilter, not a StringFilter, against the Price
                // column.
                FloatFilter oPriceFilter = new FloatFilter();
                oValue = new CompareValues();
                oValue.PUB_oValue1 = sPrice;
                oValue.PUB_oValue2 = sPrice;
                oPriceFilter.Add(oValue);
                oPriceFilter.setPosition((int)OrderDataPos.Price);
                oFilters.Add(oPriceFilter);
            }

            return oFilters;
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
            // On an exception an empty filter list is returned.
            return new ArrayList();
        }
    }

    private ArrayList GetStopFilter(string sPrice)
    {
        // Same account and token filters as the limit list; stop orders are picked out by trigger
        // or OCO status and by order type.
        try
        {
            ArrayList oFilters = new ArrayList();
            CompareValues oValue;

            StringFilter oAccFilter = new StringFilter();
            oValue = new CompareValues();
            oValue.PUB_oValue1 = PRI_sAccKey;
            oValue.PUB_oValue2 = PRI_sAccKey;
            oAccFilter.Add(oValue);
            oAccFilter.setPosition((int)OrderDataPos.AccountNum);
            oFilters.Add(oAccFilter);

            StringFilter oTokenFilter = new StringFilter();
            oValue = new CompareValues();
            oValue.PUB_oValue1 = PRI_sToken;
            oValue.PUB_oValue2 = PRI_sToken;
            oTokenFilter.Add(oValue);
            oTokenFilter.setPosition((int)OrderDataPos.Token);
            oFilters.Add(oTokenFilter);

            StringFilter oOrderFilter = new StringFilter();
            CompareValues oFilterValue = new CompareValues();

            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "trigger pending";
            oFilterValue.PUB_oValue2 = "trigger pending";
            oOrderFilter.Add(oFilterValue);

            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "modified, trigger pending";
            oFilterValue.PUB_oValue2 = "modified, trigger pending";
            oOrderFilter.Add(oFilterValue);

            //11-08-16 added the an OCO Pending status
            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "oco pending";
            oFilterValue.PUB_oValue2 = "oco pending";
            oOrderFilter.Add(oFilterValue);

            oOrderFilter.setPosition((int)OrderDataPos.Status);
            oFilters.Add(oOrderFilter);

            // Only orders of type SLMT or STP are kept.
            StringFilter oTypeFilter = new StringFilter();
            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "SLMT";
            oFilterValue.PUB_oValue2 = "SLMT";
            oTypeFilter.Add(oFilterValue);

            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "STP";
            oFilterValue.PUB_oValue2 = "STP";
            oTypeFilter.Add(oFilterValue);

            oTypeFilter.setPosition((int)OrderDataPos.OrderType);
            oFilters.Add(oTypeFilter);

            if (sPrice.Length != 0)
            {
                FloatFilter oPriceFilter = new FloatFilter();
                oValue = new CompareValues();
                oValue.PUB_oValue1 = sPrice;
                oValue.PUB_oValue2 = sPrice;
                oPriceFilter.Add(oValue);

                // For stop orders the price argument is matched against StopPrice, not Price.
                oPriceFilter.setPosition((int)OrderDataPos.StopPrice);
                oFilters.Add(oPriceFilter);
            }

            return oFilters;
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
            return new ArrayList();
        }
    }

    private ArrayList GetTouchFilter(string sPrice)
    {
        // Like the stop filter, but the token is matched against the TouchStopSymbol column and
        // the types are LIT and MIT.
        try
        {
            ArrayList oFilters = new ArrayList();
            CompareValues oValue;

            StringFilter oAccFilter = new StringFilter();
            oValue = new CompareValues();
            oValue.PUB_oValue1 = PRI_sAccKey;
            oValue.PUB_oValue2 = PRI_sAccKey;
            oAccFilter.Add(oValue);
            oAccFilter.setPosition((int)OrderDataPos.AccountNum);
            oFilters.Add(oAccFilter);

            StringFilter oTokenFilter = new StringFilter();
            oValue = new CompareValues();
            oValue.PUB_oValue1 = PRI_sToken;
            oValue.PUB_oValue2 = PRI_sToken;
            oTokenFilter.Add(oValue);
            // This list keys the token on TouchStopSymbol, unlike the Token column used by the
            // limit and stop filters.
            oTokenFilter.setPosition((int)OrderDataPos.TouchStopSymbol);
            oFilters.Add(oTokenFilter);

            StringFilter oOrderFilter = new StringFilter();
            CompareValues oFilterValue = new CompareValues();

            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "trigger pending";
            oFilterValue.PUB_oValue2 = "trigger pending";
            oOrderFilter.Add(oFilterValue);

            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "modified, trigger pending";
            oFilterValue.PUB_oValue2 = "modified, trigger pending";
            oOrderFilter.Add(oFilterValue);

            // 11-08-16
            //Added the OCOPending orders to the Orders that can be modified
            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "oco pending";
            oFilterValue.PUB_oValue2 = "oco pending";
            oOrderFilter.Add(oFilterValue);

            oOrderFilter.setPosition((int)OrderDataPos.Status);
            oFilters.Add(oOrderFilter);

            StringFilter oTypeFilter = new StringFilter();
            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "LIT";
            oFilterValue.PUB_oValue2 = "LIT";
            oTypeFilter.Add(oFilterValue);

            oFilterValue = new CompareValues();
            oFilterValue.PUB_oValue1 = "MIT";
            oFilterValue.PUB_oValue2 = "MIT";
            oTypeFilter.Add(oFilterValue);

            oTypeFilter.setPosition((int)OrderDataPos.OrderType);
            oFilters.Add(oTypeFilter);

            if (sPrice.Length != 0)
            {
                FloatFilter oPriceFilter = new FloatFilter();
                oValue = new CompareValues();
                oValue.PUB_oValue1 = sPrice;
                oValue.PUB_oValue2 = sPrice;
                oPriceFilter.Add(oValue);

                // The price, when given, is again compared with StopPrice.
                oPriceFilter.setPosition((int)OrderDataPos.StopPrice);
                oFilters.Add(oPriceFilter);
            }

            return oFilters;
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
            return new ArrayList();
        }
    }

    private void SetQuotesInFilter()
    {
        // Adds the account-plus-token quote key to PRI_oLimitList when a quote for it exists and
        // its Remarks are not "complete".
        try
        {
            // The key is the account key and the token concatenated with no separator.
            string sQuoteKey = PRI_sAccKey + PRI_sToken;
            // An entry already present is left as is, so repeated calls add it only once.
            if (PRI_oLimitList.ContainsKey(sQuoteKey))
            {
                return;
            }
            Data<string, QuoteDataPos> oQuote;
            if (!QuoteManager.PUB_oQuotes.TryGetValue(sQuoteKey, out oQuote))
            {
                return;
            }

            // Only a quote whose Remarks are not "complete" is added; its value in the list is
            // null, like the order entries.
            if (oQuote[QuoteDataPos.Remarks] != "complete")
            {
                PRI_oLimitList.Add(sQuoteKey, null);
            }

        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }

    private void SetFilters()
    {
        // Rebuilds the limit, stop and touch order lists from the order store and calls GetMBO for
        // each order found; PRI_oOrderOprIds is cleared first.
        try
        {
            PRI_oOrderOprIds.Clear();

            List<string> oLret;
            // FilterDataWO fills oLret with the keys of the matching orders; oLret is reused for
            // all three queries.
            AppMain.PUB_oOrderStore.FilterDataWO(GetLimitFilter(string.Empty), out oLret);
            // The list is cleared only after the query succeeds, so an exception inside
            // FilterDataWO leaves the old limit list in place.
            PRI_oLimitList.Clear();
            for (int i = 0; i < oLret.Count; ++i)
            {
                PRI_oLimitList.Add(oLret[i], null);
                GetMBO(oLret[i], 23);

            }

            // Runs after the limit list is rebuilt; called earlier, its quote entry would be wiped
            // by the Clear above.
            SetQuotesInFilter();

            AppMain.PUB_oOrderStore.FilterDataWO(GetStopFilter(string.Empty), out oLret);
            PRI_oStopList.Clear();
            for (int i = 0; i < oLret.Count; ++i)
            {
                PRI_oStopList.Add(oLret[i], null);
                // Stop and touch orders pass 29 to GetMBO, while limit orders pass 23.
                GetMBO(oLret[i], 29);

            }

            AppMain.PUB_oOrderStore.FilterDataWO(GetTouchFilter(string.Empty), out oLret);
            // Touch orders go in their own list even though they share StopPrice matching with
            // stop orders.
            PRI_oTouchList.Clear();

            for (int i = 0; i < oLret.Count; ++i)
            {
                PRI_oTouchList.Add(oLret[i], null);
                GetMBO(oLret[i], 29);
            }
        }
        catch (Exception oE1)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE1);
        }
    }

    #endregion

}
}
