/*
 * Resets and repopulates the order-book form's account, order, market-profile and price-ladder
 * state, and takes in bracket-target replies from the order server. Account changes, full resets
 * and symbol changes go through ClearAccountData, Reset and ResetScreen, which empty the shared
 * order, OCO and row collections and then redraw through doUpdateOrders. Many grid methods return
 * early until PRI_bFilled is set and loop over PRI_iRows rows, so after Reset sets these to false
 * and -1 they do nothing until the grid is rebuilt. Price cells follow one colour rule: rows from
 * PRI_iTop to PRI_iBottom get the default back colour, and other rows get the inactive colour.
 * Bracket replies arrive through notify, are moved to the UI thread and kept in PRI_oTargets by
 * symbol and then price, while the MBO helpers look up and remove entries in PRI_oMBOPrices and in
 * per-price order lists. Every non-empty method catches its exceptions and logs them, so callers
 * never see a throw.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        #region Account Level Functions
        /// <summary>
        /// Drops all state tied to the current account and keeps the symbol and the grid rows:
        /// order and bracket collections, OCO maps, position and fill totals, balance labels and
        /// the Profit/Loss column.
        /// </summary>
        void ClearAccountData()
        {
            try
            {
                PRI_oLimitList.Clear();
                PRI_oStopList.Clear();
                PRI_oTouchList.Clear();
                PRI_oOrderOprIds.Clear();
                PRI_oStops.Clear();
                PRI_oTargets.Clear();
                PRI_oOCOLinks.Clear();
                PRI_oOCOValid.Clear();
                PRI_oOCOLinksAll.Clear();
                PRI_oOCOLinksAllTp.Clear();
                PRI_oOrderPrices.Clear();
                // Runs after the order lists are emptied but while PRI_oLimitRows, PRI_oStopRows
                // and PRI_oTouchRows still hold their entries, which are cleared only on the next
                // lines.
                doUpdateOrders();
                PRI_oLimitRows.Clear();
                PRI_oStopRows.Clear();
                PRI_oTouchRows.Clear();
                SetPNL(string.Empty);
                UpdateAvgOpenFillPrice(string.Empty);
                // Both labels are made visible again and the balance label goes back to its
                // caption text, because the account figures it showed are gone.
                PRI_oLblBalance.Visible = true;
                PRI_oLblBuyingPower.Visible = true;
                PRI_oLblBalance.Text = "Account Balance";
                PRI_oLblBuyingPower.Text = string.Empty;
                PRI_oLblPosition.Text = string.Empty;
                // Reads PRI_sAccKey again, so with no account selected the Profit/Loss title loses
                // its currency suffix.
                SetAccountCurrency();
                // Position and fill totals go to zero so that later P/L work does not use the
                // previous account's figures.
                PRI_mCurrPosition = decimal.Zero;
                PRI_mCurrPositionImp = decimal.Zero;
                PRI_mFillBuyAmt = decimal.Zero;
                PRI_mFillSellAmt = decimal.Zero;
                // Blanks only the Profit/Loss cell of each row and keeps the rows; when PRI_iRows
                // is -1, as after Reset, the loop does not run.
                for (int iRow = 0; iRow < PRI_iRows; iRow++)
                {
                    DataRow oRow = PRI_oGrid.DataRows[iRow];
                    Cell oCell = oRow.Cells["Profit/Loss"];
                    oCell.Value = string.Empty;
                }
                ClearINTWatches();
                ClearMBOWatches(true);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }
        #endregion

        #region Order Loading
        /// <summary>
        /// Loads orders into the ladder only after the order store reports PUB_bWOCompleted; before
        /// that the call does nothing, so it has to be made again once the store is complete.
        /// </summary>
        void PopulateOrders()
        {
            try
            {
                if (AppMain.PUB_oOrderStore.PUB_bWOCompleted)
                {
                    // Filters are set and brackets are fetched before doUpdateOrders, so the
                    // redraw uses the current filters and bracket data.
                    SetFilters();
                    GetBrackets();
                    doUpdateOrders();
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Redraws all order markers: it empties the three OCO link collections, runs the stop,
        /// touch and limit passes in that order, and then refreshes the drawing.
        /// </summary>
        void doUpdateOrders()
        {
            try
            {
                // PRI_oOCOValid is not cleared here, only the link maps, so each stop, touch and
                // limit pass starts with empty link collections.
                PRI_oOCOLinks.Clear();
                PRI_oOCOLinksAll.Clear();
                PRI_oOCOLinksAllTp.Clear();
                doUpdateStop();
                doUpdateTouch();
                doUpdateLimit();
                UpdateDrawing();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Account-combo commit handler; it hands off to doPopulateOnAccChange, and any exception
        /// is logged here instead of reaching the combo's event source.
        /// </summary>
        private void CbAccountCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                doPopulateOnAccChange();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }
        #endregion

        #region Data Updation Based On Time
        /// <summary>
        /// Colours every price cell except row PRI_iLast by the high/low range. With PRI_iTop 10
        /// and PRI_iBottom 20, row 5 gets the inactive colour and row 15 the default colour. With
        /// both at -1, every row index is greater than PRI_iBottom, so all rows become inactive.
        /// </summary>
        void UpdateHighLow()
        {
            try
            {
                if (!PRI_bFilled)
                {
                    return;
                }
                for (int iCount = 0; iCount < PRI_iRows; iCount++)
                {
                    // Row PRI_iLast is left as it is, so whatever marks that row keeps its colour.
                    if (iCount != PRI_iLast)
                    {
                        if ((iCount < PRI_iTop) || (iCount > PRI_iBottom))
                        {
                            GridElement oElem = (GridElement)PRI_oGrid.DataRows[iCount].Cells[GDHPRICE];
                            oElem.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                        }
                        else
                        {
                            GridElement oElem = (GridElement)PRI_oGrid.DataRows[iCount].Cells[GDHPRICE];
                            oElem.ResetBackColor();
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Marks the opening-indicator row by setting its price cell back colour to
        /// IndicatorPriceColor.
        /// </summary>
        void UpdateOpenInd_Old()
        {
            try
            {
                if (!PRI_bFilled)
                {
                    return;
                }
                // Guards the grid index: -1 means no indicator, and indices outside 0 to
                // PRI_iRows-1 are skipped instead of throwing.
                if ((PRI_iOpenInd != -1) && (PRI_iOpenInd >= 0) && (PRI_iOpenInd < PRI_iRows))
                {
                    GridElement oElem = (GridElement)PRI_oGrid.DataRows[PRI_iOpenInd].Cells["Price"];
                    oElem.BackColor = AppMain.PUB_oGlobalOptions.IndicatorPriceColor;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Marks the opening-indicator row by hooking OpenCell_Paint onto that row's price cell
        /// instead of changing its back colour.
        /// </summary>
        void UpdateOpenInd()
        {
            try
            {
                if (!PRI_bFilled)
                {
                    return;
                }
                if ((PRI_iOpenInd != -1) && (PRI_iOpenInd >= 0) && (PRI_iOpenInd < PRI_iRows))
                {
                    Cell oCell = PRI_oGrid.DataRows[PRI_iOpenInd].Cells["Price"];
                    // Compares cell references, so repeated calls for the same row do not attach
                    // the Paint handler twice; ClearOpenInd is the method that detaches it and
                    // drops PRI_oOpenCell.
                    if (oCell != PRI_oOpenCell)
                    {
                        PRI_oOpenCell = oCell;
                        PRI_oOpenCell.Paint += OpenCell_Paint;
                        // Forces a repaint so the handler draws the indicator without waiting for
                        // other changes.
                        PRI_oOpenCell.Invalidate();
                    }
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Paints the closing-indicator row's price cell with IndicatorPriceColor when
        /// PRI_iCloseInd is set and below PRI_iRows.
        /// </summary>
        void UpdateCloseInd()
        {
            try
            {
                if (!PRI_bFilled)
                {
                    return;
                }
                if ((PRI_iCloseInd != -1) && (PRI_iCloseInd < PRI_iRows))
                {
                    GridElement oElem = (GridElement)PRI_oGrid.DataRows[PRI_iCloseInd].Cells["Price"];
                    oElem.BackColor = AppMain.PUB_oGlobalOptions.IndicatorPriceColor;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Removes the colour-based opening indicator by restoring that row's price colour with the
        /// same range rule as UpdateHighLow, then forgets the indicator.
        /// </summary>
        void ClearOpenInd_Old()
        {
            try
            {
                if (!PRI_bFilled)
                {
                    return;
                }
                // Nothing happens when no indicator is set; otherwise the index and text are
                // cleared even if the row lies outside the grid.
                if (PRI_iOpenInd != -1)
                {
                    if ((PRI_iOpenInd >= 0) && (PRI_iOpenInd < PRI_iRows))
                    {
                        if ((PRI_iOpenInd < PRI_iTop) || (PRI_iOpenInd > PRI_iBottom))
                        {
                            GridElement oElem = (GridElement)PRI_oGrid.DataRows[PRI_iOpenInd].Cells["Price"];
                            oElem.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                        }
                        else
                        {
                            GridElement oElem = (GridElement)PRI_oGrid.DataRows[PRI_iOpenInd].Cells["Price"];
                            oElem.ResetBackColor();
                        }
                    }
                    PRI_iOpenInd = -1;
                    PRI_sOpenInd = string.Empty;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Removes the paint-based opening indicator: it invalidates the cell, detaches
        /// OpenCell_Paint so the next repaint draws the cell without the indicator, and drops the
        /// reference.
        /// </summary>
        void ClearOpenInd()
        {
            try
            {
                if (!PRI_bFilled)
                {
                    return;
                }
                if (PRI_oOpenCell != null)
                {
                    PRI_oOpenCell.Invalidate();
                    PRI_oOpenCell.Paint -= OpenCell_Paint;
                    PRI_oOpenCell = null;
                }
                // The index and text are reset even when no cell was hooked, so a stale
                // PRI_iOpenInd cannot bring the marker back.
                PRI_iOpenInd = -1;
                PRI_sOpenInd = string.Empty;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Removes the closing indicator by restoring its row's price colour from the
        /// PRI_iTop/PRI_iBottom range, then resets PRI_iCloseInd to -1 and empties PRI_sCloseInd.
        /// </summary>
        void ClearCloseInd()
        {
            try
            {
                if (!PRI_bFilled)
                {
                    return;
                }
                if (PRI_iCloseInd != -1)
                {
                    if (PRI_iCloseInd < PRI_iRows)
                    {
                        if ((PRI_iCloseInd < PRI_iTop) || (PRI_iCloseInd > PRI_iBottom))
                        {
                            GridElement oElem = (GridElement)PRI_oGrid.DataRows[PRI_iCloseInd].Cells["Price"];
                            oElem.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                        }
                        else
                        {
                            GridElement oElem = (GridElement)PRI_oGrid.DataRows[PRI_iCloseInd].Cells["Price"];
                            oElem.ResetBackColor();
                        }
                    }
                    PRI_iCloseInd = -1;
                    PRI_sCloseInd = string.Empty;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Clears each row's bid/ask counts and volumes and their colours, drops the Volume cell
        /// tag, resets the best bid/ask markers, and recolours price cells by the high/low range,
        /// skipping row PRI_iLast.
        /// </summary>
        void UpdateHighLowPlus()
        {
            try
            {
                if (!PRI_bFilled)
                {
                    return;
                }
                for (int iCount = 0; iCount < PRI_iRows; iCount++)
                {
                    DataRow oRow = PRI_oGrid.DataRows[iCount];
                    Cell oCell = oRow.Cells["Bid Count"];
                    oCell.Value = string.Empty;
                    oCell.ResetBackColor();
                    oCell = oRow.Cells["Ask Count"];
                    oCell.Value = string.Empty;
                    oCell.ResetBackColor();
                    oCell = oRow.Cells["Bid Volume"];
                    oCell.Value = string.Empty;
                    oCell.ResetBackColor();
                    oCell = oRow.Cells["Ask Volume"];
                    oCell.Value = string.Empty;
                    oCell.ResetBackColor();
                    // The Volume cell shows through its Tag, so the tag is set to null and the
                    // cell invalidated instead of having its Value blanked.
                    oCell = oRow.Cells["Volume"];
                    oCell.Tag = null;
                    oCell.Invalidate();
                    PRI_iLastBestAsk = -1;
                    PRI_iLastBestBid = -1;
                    if (iCount != PRI_iLast)
                    {
                        if ((iCount < PRI_iTop) || (iCount > PRI_iBottom))
                        {
                            GridElement oElem = (GridElement)oRow.Cells["Price"];
                            oElem.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                        }
                        else
                        {
                            GridElement oElem = (GridElement)oRow.Cells["Price"];
                            oElem.ResetBackColor();
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Empties the order book data and, when the grid is filled, blanks the book columns of
        /// every row.
        /// </summary>
        void ClearOB()
        {
            try
            {
                // The book keeper and the max bid/ask markers are reset before the PRI_bFilled
                // check, so the book state is cleared even when no grid has been built yet.
                PRI_oBookKeeper.clear();
                PRI_oBookKeeper.enableDeltas();
                PRI_iMaxAsk = -1;
                PRI_iMaxBid = -1;
                //re-setting all the values to "" instead of clear, because rows needs to be preserved
                if (!PRI_bFilled)
                {
                    return;
                }
                for (int iCount = 0; iCount < PRI_iRows; iCount++)
                {
                    DataRow oRow = PRI_oGrid.DataRows[iCount];
                    Cell oCell = oRow.Cells["Bid Count"];
                    oCell.Value = string.Empty;
                    oCell.ResetBackColor();
                    oCell = oRow.Cells["Ask Count"];
                    oCell.Value = string.Empty;
                    oCell.ResetBackColor();
                    oCell = oRow.Cells["Bid Volume"];
                    oCell.Value = string.Empty;
                    oCell.ResetBackColor();
                    oCell = oRow.Cells["Ask Volume"];
                    oCell.Value = string.Empty;
                    oCell.ResetBackColor();
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        void InvalidateOB()
        {
        }

        /// <summary>
        /// Turns off the high/low range: it paints every price cell inactive and then marks the
        /// range unset.
        /// </summary>
        void NoHighLow()
        {
            try
            {
                // Runs only when both ends of the range are set, so a second call does nothing.
                if ((PRI_iTop != -1) && (PRI_iBottom != -1))
                {
                    foreach (DataRow oRow in PRI_oGrid.DataRows)
                    {
                        GridElement oElem = (GridElement)oRow.Cells["Price"];
                        oElem.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                    }
                    // With PRI_iTop and PRI_iBottom at -1, the range rule in UpdateHighLow also
                    // treats every row as inactive.
                    PRI_iTop = PRI_iBottom = -1;
                    PRI_sTopPrice = PRI_sBotPrice = string.Empty;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Chooses a price cell's colour from its Tag: a tagged cell gets the default back colour,
        /// and an untagged cell gets the inactive colour.
        /// </summary>
        void ResetPriceBackColor(Cell oCell)
        {
            try
            {
                if (oCell.Tag != null)
                {
                    oCell.ResetBackColor();
                }
                else
                {
                    oCell.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Refreshes position and P/L for the current account and symbol from the position store,
        /// or shows that no position exists and blanks P/L.
        /// </summary>
        void doUpdatePNL()
        {
            try
            {
                // The average open fill price is cleared first on every call, so it stays blank
                // unless UpdatePNL fills it again.
                UpdateAvgOpenFillPrice(string.Empty);
                // Without both a token and an account key there is no store key to look up, so the
                // method stops after that clear.
                if (MainFrame.IsEmpty(PRI_sToken) || MainFrame.IsEmpty(PRI_sAccKey))
                {
                    return;
                }


                // The store key is the account key followed directly by the token, with no
                // separator; for example "A1" and "ES" give "A1ES".
                string sKey = PRI_sAccKey + PRI_sToken;
                PositionRecord oPosition;

                if (AppMain.PUB_oPositionStore.Contains(sKey, out oPosition))
                {
                    UpdatePNL(sKey, true, oPosition);
                }
                else
                {
                    OmneConnDetails.LogIfEnabled("Setting position to 0 as no pos found in the store");
                    // No record means a flat or unknown position, so the fill totals are zeroed
                    // and the Profit/Loss column is blanked.
                    SetPositionNotAvailable();


                    PRI_mFillBuyAmt = decimal.Zero;
                    PRI_mFillSellAmt = decimal.Zero;
                    // The position state is reset even before the grid is filled; only the per-row
                    // blanking waits for PRI_bFilled.
                    if (!PRI_bFilled)
                    {
                        return;
                    }
                    for (int iRow = 0; iRow < PRI_iRows; iRow++)
                    {
                        DataRow oRow = PRI_oGrid.DataRows[iRow];
                        Cell oCell = oRow.Cells["Profit/Loss"];
                        oCell.Value = string.Empty;
                    }
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void TbOBButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
        {
        }
        #endregion

        #region Account Functions
        /// <summary>
        /// Fills the account combo and, if the form already has an account key, selects that
        /// account, locks the selection and refreshes the currency and balance display.
        /// </summary>
        private void PopulateAccount()
        {
            try
            {
                PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, null, PRI_oLblAcc, PRI_oLblAccount);
                if (!MainFrame.IsEmpty(PRI_sAccKey))
                {
                    // The combo holds formatted account ids, so the raw key is formatted before it
                    // is selected.
                    PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
                    EnDisAccountSelection(false);
                    SetAccountCurrency();
                    SetBalDisplay(false);
                }

            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Sets PRI_sAccCurr from the current account and shows it in the Profit/Loss column title,
        /// then recalculates conversion and refreshes the P/L display.
        /// </summary>
        private void SetAccountCurrency()
        {
            try
            {
                ColumnEx ocol = PRI_oGrid.Columns["Profit/Loss"] as ColumnEx;
                if (!MainFrame.IsEmpty(PRI_sAccKey))
                {
                    PRI_sAccCurr = MainFrame.getAccountField(PRI_sAccKey, 46);
                    // For a currency "USD" the suffix is " (USD)", added after the localized base
                    // title.
                    ocol.AdditionalText = " (" + PRI_sAccCurr + ")";
                    ocol.Title = Localized.GetValue(ocol.BaseText) + ocol.AdditionalText;
                }
                else
                {
                    // With no account, the currency is set to null and the title goes back to the
                    // localized base text alone.
                    PRI_sAccCurr = null;
                    ocol.AdditionalText = string.Empty;
                    ocol.Title = Localized.GetValue(ocol.BaseText);
                }
                // Conversion is recalculated after PRI_sAccCurr changes, because it depends on the
                // account currency set just above.
                CalculateConversionFactor();
                SetPNLDisplay(false);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Writes the symbol currency into one column's title as a " (CUR)" suffix, or removes the
        /// suffix when sCurr is empty, and stores it in PRI_sSymCurr.
        /// </summary>
        void SetSymbolCurrency(ColumnEx oCol, string sCurr)
        {
            try
            {
                if (!MainFrame.IsEmpty(sCurr))
                {
                    PRI_sSymCurr = sCurr;
                    oCol.AdditionalText = " (" + PRI_sSymCurr + ")";
                    oCol.Title = Localized.GetValue(oCol.BaseText) + oCol.AdditionalText;
                    // TranslateColumn is called after the title is built, so the grid shows the
                    // new title.
                    PRI_oGrid.TranslateColumn(oCol);
                }
                else
                {
                    PRI_sSymCurr = null;
                    oCol.AdditionalText = string.Empty;
                    oCol.Title = Localized.GetValue(oCol.BaseText);
                    PRI_oGrid.TranslateColumn(oCol);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Applies the symbol currency to the symbol-currency P/L columns and then recalculates
        /// conversion; passing null, as Reset does, removes the suffixes.
        /// </summary>
        private void SetSymbolCurrency(string sCurr)
        {
            try
            {
                // The trailing spaces are part of the column keys, so these columns are looked up
                // apart from the account-currency "Profit/Loss" column.
                ColumnEx ocol = PRI_oGrid.Columns["Profit/Loss "] as ColumnEx;
                SetSymbolCurrency(ocol, sCurr);
                ocol = PRI_oGrid.Columns["Open P&L "] as ColumnEx;
                SetSymbolCurrency(ocol, sCurr);
                CalculateConversionFactor();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }
        #endregion


        #region MarketProfile Realted Functions

        /// <summary>
        /// Finds the extra market-profile column that belongs to oMP by looking at columns after
        /// GDHMP.
        /// </summary>
        Xceed.Grid.Column FindMPColumn(MP oMP)
        {
            try
            {
                for (int iCount = GDHMP + 1; iCount < PRI_oGrid.Columns.Count; iCount++)
                {
                    // Tag is compared by reference, so only the column tagged with this exact MP
                    // object matches; when none matches the method returns null.
                    if (PRI_oGrid.Columns[iCount].Tag == oMP)
                    {
                        return PRI_oGrid.Columns[iCount];
                    }
                }
                //something is wrong
                return null;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return null;
            }
        }

        /// <summary>
        /// Stops every market profile's request and watch and forgets them; with bClearDrawings it
        /// also removes their extra columns and today's drawing.
        /// </summary>
        void ClearMPs(bool bClearDrawings = false)
        {
            try
            {
                foreach (MP oMP in PRI_oMPs)
                {
                    ClearMPRequestAndWatch(oMP);
                    // A profile drawn in the main GDHMP column keeps that column; only profiles
                    // with their own column have it removed.
                    if (bClearDrawings && oMP.PRI_iCol != GDHMP)
                    {
                        RemoveMPColumn(FindMPColumn(oMP));
                    }
                }
                if (bClearDrawings && PRI_oToday != null)
                {
                    ClearMPDrawing(PRI_oToday);
                }
                // Today's profile, its index and the filled flag are reset whether or not drawings
                // were cleared, so the next load starts from nothing.
                PRI_oToday = null;
                PRI_iToday = -1;
                PRI_bMPFilled = false;
                PRI_oMPs.Clear();
                // The main column title goes back to its base text and is translated again,
                // dropping any profile-specific title.
                PRI_oGrid.Columns[GDHMP].Title = "Market Profile";
                PRI_oGrid.TranslateColumn(PRI_oGrid.Columns[GDHMP] as ColumnEx);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }
        #endregion


        #region reset
        /// <summary>
        /// Clears the variables, caches and collections.
        /// Resets the label values.
        /// </summary>
        void Reset()
        {
            // Reset stops all server traffic, clears the market profiles and the order book,
            // resets every display value and flag, and empties the grid rows and order
            // collections.
            try
            {
                // Each request is removed from the connection and set to null, so a second Reset
                // does not try to remove it again.
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    PRI_oRequest = null;
                }
                if (PRI_oRq1 != null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRq1);
                    PRI_oRq1 = null;
                }
                if (PRI_oRq2 != null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRq2);
                    PRI_oRq2 = null;
                }
                if (PRI_oRq3 != null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRq3);
                    PRI_oRq3 = null;
                }
                // Market profiles are cleared with their drawings while the grid columns still
                // exist; the rows are cleared further down.
                ClearMPs(true);
                PRI_oBookKeeper.clear();
                PRI_oBookKeeper.enableDeltas();
                PRI_iMaxAsk = -1;
                PRI_iMaxBid = -1;
                // Every ladder header value and its hold counterpart are blanked so no figures
                // from the previous symbol remain.
                SetBidSize(string.Empty, false);
                SetAskSize(string.Empty, false);
                SetBidCountHold(string.Empty);
                SetAskCountHold(string.Empty);
                SetBidCount(string.Empty, false);
                SetAskCount(string.Empty, false);
                ClearHolds();
                //Order qty
                ResizeQty(false);
                SetNetChange(string.Empty, false);
                SetNetChangeHold(string.Empty);
                SetTotVolume(string.Empty, false);
                SetTotVolumeHold(string.Empty);
                SetLeanPrice(string.Empty);
                SetLeanPriceHold(string.Empty);
                UpdateVwap(string.Empty);
                SetVwapHold(string.Empty);
                SetDefaultQty(decimal.Zero, true, false, "");
                // EnDisOCO is called only when OCO mode is on.
                if (PRI_bOCO)
                {
                    EnDisOCO();
                }
                SetPNL(string.Empty);
                SetPositionNotAvailable();
                UpdateAvgOpenFillPrice(string.Empty);
                UpdateSettPrice(string.Empty);
                PRI_oLblStatus.Text = string.Empty;
                PRI_iStatus = -1;
                // Book type goes back to Both, and the implied/explicit check box is set checked
                // to match.
                PRI_oBookType = BookType.Both;
                PRI_oChkImpExpBook.Checked = true;
                SetMarketMode(string.Empty);
                SetSymbolCurrency(null);
                HideToolTip();
                PRI_bWaitToGetConv = false;
                PRI_mConvFactorS = decimal.One;
                PRI_mConvFactorL = decimal.One;
                PRI_mConvFactorF = decimal.One;
                PRI_mFtoQ = decimal.Zero;
                PRI_mSinglePoint = decimal.Zero;
                PRI_iBottom = -1;
                PRI_iTop = -1;
                PRI_sTopPrice = string.Empty;
                PRI_sBotPrice = string.Empty;
                PRI_sOpenPrice = string.Empty;
                PRI_sOpenInd = string.Empty;
                PRI_iOpenInd = -1;
                PRI_sCloseInd = string.Empty;
                PRI_iCloseInd = -1;
                ResetRevPos();
                PRI_iCurrTrdDate = -1;
                PRI_sLastSettDate = null;
                PRI_sLastSettPrice = null;
                PRI_iCurr = -1;
                PRI_iToGo = -1;
                PRI_bCurrOutside = false;
                PRI_dCenter = 0;
                PRI_dRowNum = 0;
                PRI_bDoCenter = false;
                PRI_bSymRqSent = false;
                PRI_iLast = -1;
                PRI_oGrid.MidValue = PRI_iLast;
                PRI_iLastBestAsk = -1;
                PRI_iLastBestBid = -1;
                PRI_dLastBestAsk = double.MinValue;
                PRI_dLastBestBid = double.MinValue;
                // With PRI_bFilled false and PRI_iRows -1, the grid methods in this class return
                // early or skip their loops until the ladder is filled again.
                PRI_bFilled = false;
                PRI_bFirstTime = true;
                PRI_bFirstTime2 = true;
                PRI_bIgnoreTickTbl = false;
                PRI_bLookTickTblInMrvRsp = false;
                PRI_bIgnoreOrderBook = false;
                PRI_dLastSplit = double.MinValue;
                PRI_iSplitTop = SPLIT_TOP;
                PRI_iSplitBottom = 0;
                PRI_iRows = -1;
                PRI_iRows_W_LIM = -1;
                PRI_iSelRow = -1;
                PRI_oAvgCell = null;
                PRI_oOpenCell = null;
                PRI_oPCell = null;
                PRI_sRawAvg = string.Empty;
                PRI_sRawVwap = string.Empty;
                PRI_oSettCell = null;
                PRI_sRawSett = string.Empty;
                PRI_sLastAsk = null;
                PRI_sLastBid = null;
                PRI_oLeanCell = null;
                PRI_oLeanNextCell = null;
                PRI_oVwapCell = null;
                PRI_oPriceAlertUp.Clear();
                PRI_oPriceAlertDown.Clear();
                PRI_oTags.Clear();
                // Grid rows are removed here, whereas ClearOB and ClearAccountData keep rows and
                // only blank cells.
                PRI_oGrid.DataRows.Clear();
                PRI_oLimitList.Clear();
                PRI_oStopList.Clear();
                PRI_oTouchList.Clear();
                PRI_oOrderOprIds.Clear();
                PRI_oTradesInPeriod.Clear();
                PRI_oTradesInPeriodMP.Clear();
                PRI_oSsboeOpen.Clear();
                PRI_oLimitRows.Clear();
                PRI_oStopRows.Clear();
                PRI_oTouchRows.Clear();
                PRI_oOCOLinks.Clear();
                PRI_oOCOValid.Clear();
                PRI_oOCOLinksAll.Clear();
                PRI_oOCOLinksAllTp.Clear();
                // ClearMBOWatches is passed false here, while ClearAccountData passes true.
                ClearMBOWatches(false);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Returns the form to its no-symbol state: it unsubscribes, runs Reset, clears symbol,
        /// token and description fields, unlocks symbol entry and resets the entry controls.
        /// </summary>
        void ResetScreen(bool bInvalidSymbol)
        {
            try
            {
                // Unsubscribing comes before Reset and before PRI_sSymbol is set to null, because
                // it needs the current symbol and exchange.
                if (PRI_bIsSubscribed && !MainFrame.IsEmpty(PRI_sSymbol) && !MainFrame.IsEmpty(PRI_sExchange))
                {
                    ChangeSubCount(PRI_sSymbol, PRI_sExchange, WatchNature.UnSubscribe);
                }
                Reset();
                PRI_oLblDesc.Text = string.Empty;
                EnDisSymbolEntry(true);
                PRI_sExchKey = null;
                PRI_sTitle = null;

                PRI_sSymbol = null;
                PRI_sSymbolDisplay = null;
                PRI_sExchangeDisplay = null;
                PRI_sTokenDisplay = null;
                PRI_sSymbolDesc = null;
                PRI_mCurrPosition = decimal.Zero;
                PRI_mCurrPositionImp = decimal.Zero;
                PRI_iPNLLogCount = 0;

                PRI_sToken = null;
                PRI_sCurrToken = null;
                PRI_oTxtSymbol.Tag = null;
                PRI_bIsEquity = false;
                // The quantity box goes back to whole numbers with a step of one, so no
                // symbol-specific decimal setup remains.
                PRI_oNuQty.SetDecimals(0, decimal.One);
                PRI_bMBOAvailable = false;
                PRI_bDispVol = false;
                EnDisExitPos(true);
                // Called with null exchange data, which resets the saved duration, route and venue
                // through the ref arguments.
                Def.PopulateExchangeLevel(null, null, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, false, decimal.Zero, false);
                SetDefaultNumPad(1);
                Def.PRI_oCbDuration.Items.Clear();
                Def.EnDisMaxShowQty();
                if (PRI_bOCO)
                {
                    EnDisOCO();
                }
                // The window text is refreshed last, after the symbol fields it depends on are
                // cleared.
                SetWindowText();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }
        #endregion

        #region notify, watch interface's notify method
        /// <summary>
        /// Callback for bracket requests: it routes each reply by request name, handling rejection,
        /// completion and data messages apart.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sReject;
                // doInitialCheck sorts the message into a status and a reject text; status 0 is
                // treated as a rejection and -1 as the end of the reply stream.
                int status = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sReject);
                
                // The request name is read before branching because both the completion switch and
                // the data switch use it.
                string strRequest = oOMReq.OMgetRequest();

                // On rejection the request is removed from the connection and sReject is shown to
                // the user as an error.
                if (status == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.pMessage(sReject, MessageBoxIcon.Error);
                    return;
                }
                else if (status == -1)
                {
                    // On completion the request is always removed, and only the two bracket
                    // request names run a finish handler.
                    switch (strRequest)
                    {
                        case "show_brackets":
                            {
                                AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                                HandleBracketTargetRRFinish();
                            }
                            break;
                        case "show_bracket_stops":
                            {
                                AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                                HandleBracketStopRRFinish();
                            }
                            break;
                        default:
                            {
                                AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                            }
                            break;
                    }
                    return;
                }

                // Any other status is a data message, passed on with bRR true; names other than
                // the two bracket requests are ignored.
                switch (strRequest)
                {
                    case "show_brackets":
                        {
                            HandleBracketTarget(oMnm, true);
                        }
                        break;
                    case "show_bracket_stops":
                        {
                            //Handle the show_bracket_stop response.
                            HandleBracketStop(oMnm, true);
                        }
                        break;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Records one bracket-target reply in PRI_oTargets by symbol and price, removing entries
        /// that are fully released and redrawing orders where needed.
        /// </summary>
        private void HandleBracketTarget(OMNM oMnm, bool bRR = false)
        {
            try
            {
                // Moves the call to the UI thread with a blocking Invoke, because the handler
                // changes form state and may redraw the grid.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<OMNM, bool>(HandleBracketTarget), oMnm, bRR);
                    return;
                }
                // A form without a window handle is skipped, so no drawing is attempted on it.
                if (!this.IsHandleCreated)
                    return;
                //Not Fields are available in the message.
                if (oMnm.OMgetFieldCount(10300) == 0 || oMnm.OMgetFieldCount(54456) == 0 || oMnm.OMgetFieldCount(54457) == 0 || oMnm.OMgetFieldCount(54460) == 0)
                    return;

                // The value read into strSymbol and the price string are used unparsed as keys in
                // the two dictionary levels.
                string strSymbol = oMnm.OMgetDataString(10300, 0);
                string strPrice = oMnm.OMgetDataString(54456, 0);

                int iQty;
                // A reply whose quantity fields do not parse as integers is dropped without
                // changing the table.
                if (!int.TryParse(oMnm.OMgetDataString(54457, 0), out iQty))
                    return;
                int iQtyReleased;
                if (!int.TryParse(oMnm.OMgetDataString(54460, 0), out iQtyReleased))
                    return;

                int iPrice;
                SortedList<string, BracketOrder> oBOrders;
                BracketOrder oBOrder;
                //Target exists if Qty<=QtyReleased
                bool bTargetExists;
                if (iQty <= iQtyReleased)
                    bTargetExists = true;
                else
                    bTargetExists = false;

                // Entries are kept only for brackets still pending. With qty 5 and released 2 an
                // entry is created or updated; with qty 3 and released 3 an existing entry is
                // removed, and a missing one is not added.
                if (!PRI_oTargets.ContainsKey(strSymbol))
                {
                    //If the order doesnt exist in the table and if the order doesnt exist on server then skip it.
                    if (bTargetExists)
                        return;
                    oBOrders = new SortedList<string, BracketOrder>();
                    PRI_oTargets.Add(strSymbol, oBOrders);
                }
                else
                {
                    oBOrders = PRI_oTargets[strSymbol];
                }
                // An empty symbol dictionary is removed again when the reply turns out to be fully
                // released, so no empty symbol entries stay.
                if (!oBOrders.ContainsKey(strPrice))
                {
                    if (bTargetExists)
                    {
                        if (oBOrders.Count == 0)
                        {
                            PRI_oTargets.Remove(strSymbol);
                        }
                        return;
                    }
                    oBOrder = new BracketOrder();
                    oBOrders.Add(strPrice, oBOrder);
                }
                else
                {
                    // A fully released entry is removed and redrawn at once, whatever the value of
                    // bRR.
                    if (bTargetExists)
                    {
                        oBOrders.Remove(strPrice);
                        if (oBOrders.Count == 0)
                        {
                            PRI_oTargets.Remove(strSymbol);
                        }
                        doUpdateOrders();
                        return;
                    }
                    oBOrder = oBOrders[strPrice];
                }
                // The price key is kept as a string, while the level stored in the order has to be
                // an integer.
                if (!int.TryParse(strPrice, out iPrice))
                {
                    return;
                }
                oBOrder.iOriginalQty = iQty;
                oBOrder.iQtyReleased = iQtyReleased;
                oBOrder.iLevel = iPrice;
                // While notify streams replies (bRR true), updates skip the redraw; only direct
                // calls redraw for each update.
                if (!bRR)
                {
                    doUpdateOrders();
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }
        #endregion

        #region MBO Order Public Methods

        /// <summary>
        /// Returns the MBO price entry for sPriceAPI, or null when it is not in PRI_oMBOPrices.
        /// </summary>
        MBOPrice GetMBOPrice(string sPriceAPI)
        {
            try
            {
                if (PRI_oMBOPrices.Contains(sPriceAPI))
                {
                    return PRI_oMBOPrices[sPriceAPI];
                }
                return null;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return null;
            }
        }

        /// <summary>
        /// Gets the existing order from the price level orders list.
        /// Also returns the index of the order in the iIndex output.
        /// </summary>
        /// <param name="oOrders"></param>
        /// <param name="sKey"></param>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        MBOOrder GetMBOOrder(List<MBOOrder> oOrders, string sKey, out int iIndex)
        {
            // iIndex is set before the try, so it is -1 on every path that does not find the key,
            // including an exception.
            iIndex = -1;
            try
            {
                // Linear scan from the front, so with duplicate keys the first match and its index
                // are returned.
                for (int iLoop = 0; iLoop < oOrders.Count; iLoop++)
                {
                    if (oOrders[iLoop].sKey == sKey)
                    {
                        iIndex = iLoop;
                        return oOrders[iLoop];
                    }
                }
                return null;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return null;
            }
        }

        /// <summary>
        /// Removes the order from the price level orders list
        /// </summary>
        /// <param name="oOrders"></param>
        /// <param name="sKey"></param>
        /// <param name="iIndex"></param>
        /// <returns>True=Removed, False=Not Found</returns>
        bool RemoveMBOOrder(List<MBOOrder> oOrders, string sKey, out int iIndex)
        {
            iIndex = -1;
            try
            {
                // Scans from the back, so with duplicate keys the last match is removed and iIndex
                // gives the position it held.
                for (int iLoop = oOrders.Count - 1; iLoop >= 0; iLoop--)
                {
                    if (oOrders[iLoop].sKey == sKey)
                    {
                        iIndex = iLoop;
                        oOrders.RemoveAt(iLoop);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return false;
            }
        }

        /// <summary>
        /// Removes the MBO Price Object given the Price API
        /// </summary>
        /// <param name="sPriceAPI"></param>
        /// <returns>True=Success, false=otherwise</returns>
        bool RemoveMBOPrice(string sPriceAPI)
        {
            try
            {
                // A missing price only changes the log message; the method still returns true, and
                // false comes only from an exception.
                if (PRI_oMBOPrices.Remove(sPriceAPI))
                {
                    OmneConnDetails.LogIfEnabled(sPriceAPI + " MBO known price removed");
                }
                else
                {
                    OmneConnDetails.LogIfEnabled(sPriceAPI + " MBO known price not found to remove");
                }
                return true;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return false;
            }
        }

        #endregion

        #region MBO Drawing Helper Methods
        private void PaintMBO(MBOPrice oPrice)
        {

        }
        #endregion

    }
}
