/*
 * Manages the quote board's grid of symbol rows and the orders placed from it. A contract enters
 * through AddContractToGrid, which picks a target row. That row is the one the add dialog was
 * opened for, the first blank cell row, or a new row. The contract is filled in from the market
 * store by PopulateRow and registered in the token-to-rows tag list, so PopulateRow(string) can
 * later refresh every row showing that token. Each value row keeps a Deltas object in its third
 * cell, which holds the last values used for up/down coloring. Delete and clear remove rows from
 * the tag list before emptying them. Orders are either sent at once through AppMain's shared
 * confirm-order object or opened in an EZPlaceOrder window, depending on the confirm checkbox, and
 * GetExtendedData captures grid and control state for saving.
 */
namespace com.welteno.gallero
{
    using com.prideren.omne.ose;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Xceed.Grid;

    public partial class QuoteBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        /// <summary>
        /// Puts a contract into the grid in three steps: choose a target row, fill and register it,
        /// then make sure an empty row still follows it. The target is the row recorded by
        /// ShowAddContract in PRI_iAddSymbolIndex if that is still a valid CellRow index. Failing
        /// that, it is the first blank cell row, and failing that, a newly appended row.
        /// </summary>
        private void AddContractToGrid(string sToken, string sSymbol, string sExchange)
        {
            try
            {
                CellRow row = null;
                // -1 means no row was chosen for the add. The upper bound check stops a stale
                // index from reading past the rows once rows have been deleted.
                if ((this.PRI_iAddSymbolIndex != -1) && (this.PRI_iAddSymbolIndex < this.PRI_oGrid.HeaderRows.Count))
                {
                    // A TextRow at this index gives null here, so the code falls through to the
                    // blank-row search below.
                    row = this.PRI_oGrid.HeaderRows[this.PRI_iAddSymbolIndex] as CellRow;
                    if (row != null)
                    {
                        // Ends any edit in progress on the row before its contents are replaced.
                        row.EndEdit();
                    }
                    // The index is used up at once, so a later add without ShowAddContract does
                    // not reuse the same row.
                    this.PRI_iAddSymbolIndex = -1;
                    if ((row != null) && (row.Tag != null))
                    {
                        // Rows tagged "Invalid Symbol.." are never removed from the tag list here,
                        // matching DeleteRow and ClearRow. Every other tag is removed so the old
                        // token stops updating this row.
                        if (((string) row.Tag) != "Invalid Symbol..")
                        {
                            this.RemoveFromTagList(row.Tag as string, row);
                        }
                        // The row's previous contents are cleared before the new contract is
                        // written into it.
                        ClearRow(row as CustomValueRow, false);
                    }
                }
                // Reached when no row was chosen or the chosen index did not hold a CellRow.
                if (row == null)
                {
                    for (int i = 0; i < this.PRI_oGrid.HeaderRows.Count; i++)
                    {
                        CellRow candidate = this.PRI_oGrid.HeaderRows[i] as CellRow;
                        // A row counts as blank only when it has no token tag and its first cell
                        // is empty. A row with typed but unresolved text is skipped.
                        if ((candidate != null) && (candidate.Tag == null) && MainFrame.IsEmpty(candidate.Cells[0].Value))
                        {
                            candidate.EndEdit();
                            row = candidate;
                            break;
                        }
                    }
                    // No blank row exists, so a new CustomValueRow is appended. ApplyEvents is
                    // called on it, as on every row this partial class creates.
                    if (row == null)
                    {
                        row = new CustomValueRow();
                        this.PRI_oGrid.HeaderRows.Add(row);
                        this.ApplyEvents(row);
                    }
                }
                // With a null token the row is chosen but left unfilled.
                if (sToken != null)
                {
                    this.PopulateRow(sToken, row);
                }
                // The row is registered under the token only when both symbol and exchange are
                // known. Otherwise market updates routed through PUB_oTagList will not reach it.
                if ((sSymbol != null) && (sExchange != null))
                {
                    this.AddToTagList(sExchange, sSymbol, sToken, row);
                }
                // Keeps an empty row at the bottom for the next entry. For example, with 3 header
                // rows and the target at index 2 (Count - 1), a fourth empty row is appended. With
                // the target at index 0, nothing is added.
                if (this.GetIndex(row) == (this.PRI_oGrid.HeaderRows.Count - 1))
                {
                    row = new CustomValueRow();
                    this.PRI_oGrid.HeaderRows.Add(row);
                    this.ApplyEvents(row);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Entry point for a token alone. ShowAddContract hooks it to the add dialog's
        /// OnSelectSymbol. Symbol and exchange come from the market record's fields 1 and 0, and a
        /// token not in the market store adds nothing.
        /// </summary>
        public void AddContractToGrid(string sToken)
        {
            try
            {
                MarketRecord record;
                if (AppMain.PUB_oMarketStore.Contains(sToken, out record))
                {
                    this.AddContractToGrid(sToken, record.Get(1), record.Get(0));
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Click handler that runs PullOffers.
        /// </summary>
        private void PullOffersClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PullOffers();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Asks the connection to pull the selected account's orders, passing "B" as the side.
        /// PullOffers is the same except that it passes "S".
        /// </summary>
        private void PullBids()
        {
            try
            {
                // The " ALL" entry (with its leading space) stands for no single account, so the
                // pull is refused with a message.
                if ((this.PRI_oCbAccounts.SelectedItem as string) == " ALL")
                {
                    AppMain.pMessage("Select an account");
                    return;
                }
                // The combo shows display text. PRI_oComboAcc turns that text into an account key,
                // and the key is then turned into the account id sent with the request.
                string accKey = this.PRI_oComboAcc.GetKey(this.PRI_oCbAccounts.SelectedItem as string);
                string accountId = AppMain.GetAccountId(accKey);
                // The status bar is updated only when pullOrders returns 1. Any other result
                // leaves the status unchanged and shows no message.
                if (AppMain.PUB_oOmneConn.pullOrders(accountId, null, null, "B", AppMain.PUB_oLoginDetails.sUserType, AppMain.PUB_oLoginDetails.sFCMID, MainFrame.getAccountField(accKey, 6), this.GetWindowName(), null, this, "None") == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + accountId, null, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Same flow as PullBids, with "S" as the side passed to pullOrders.
        /// </summary>
        private void PullOffers()
        {
            try
            {
                if ((this.PRI_oCbAccounts.SelectedItem as string) == " ALL")
                {
                    AppMain.pMessage("Select an account");
                    return;
                }
                string accKey = this.PRI_oComboAcc.GetKey(this.PRI_oCbAccounts.SelectedItem as string);
                string accountId = AppMain.GetAccountId(accKey);
                if (AppMain.PUB_oOmneConn.pullOrders(accountId, null, null, "S", AppMain.PUB_oLoginDetails.sUserType, AppMain.PUB_oLoginDetails.sFCMID, MainFrame.getAccountField(accKey, 6), this.GetWindowName(), null, this, "None") == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + accountId, null, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Sends an exit-position request for the current grid row's contract on the chosen
        /// account. Unlike PullBids, it uses the stored PRI_sAccKey instead of mapping the combo
        /// text again.
        /// </summary>
        private void ExitPosition()
        {
            try
            {
                // Both a combo selection and a stored key are needed. Focus moves to the combo so
                // the user can pick an account right away.
                if ((this.PRI_oCbAccounts.SelectedItem == null) || (this.PRI_sAccKey == null))
                {
                    AppMain.pMessage("Select an account");
                    this.PRI_oCbAccounts.Select();
                    this.PRI_oCbAccounts.Focus();
                    return;
                }
                if (this.PRI_oGrid.CurrentRow == null)
                {
                    AppMain.pMessage("No symbols added");
                    return;
                }
                // A row without a tag has no token, for example a blank or text row, so there is
                // nothing to exit.
                if (this.PRI_oGrid.CurrentRow.Tag == null)
                {
                    AppMain.pMessage("Key is null");
                    return;
                }
                MarketRecord record;
                // A token the market store does not know ends the request without any message.
                if (!AppMain.PUB_oMarketStore.Contains(this.PRI_oGrid.CurrentRow.Tag as string, out record))
                {
                    return;
                }
                string accountId = AppMain.GetAccountId(this.PRI_sAccKey);
                // Exchange (field 0), field 27 and the symbol (field 1) come from the market
                // record. A return of 1 puts the account id and symbol in the status bar.
                if (AppMain.PUB_oOmneConn.ExitPosition(accountId, AppMain.PUB_oLoginDetails.sFCMID, MainFrame.getAccountField(this.PRI_sAccKey, 6), record.Get(0), record.Get(27), record.Get(1), AppMain.PUB_oLoginDetails.sUserType, this.GetWindowName(), this, "None") == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Exit Position sent. " + accountId + ", " + record.Get(1), null, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Click handler that runs PullBids.
        /// </summary>
        private void PullBidsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PullBids();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Removes the selected rows from the grid. It returns false without doing anything unless
        /// the grid has focus and a selection, and returns true once it has run.
        /// </summary>
        private bool DeleteRow()
        {
            try
            {
                if (!this.PRI_oGrid.Focused)
                {
                    return false;
                }
                if (this.PRI_oGrid.SelectedRows.Count == 0)
                {
                    return false;
                }
                // Hides PRI_oTxtGp before the rows change.
                this.PRI_oTxtGp.Visible = false;
                Row row;
                CellRow cellRow;
                // The increment step leaves i at 0, so each pass reads the first selected row. The
                // loop ends only when SelectedRows shrinks as rows leave the grid.
                for (int i = 0; i < this.PRI_oGrid.SelectedRows.Count; i--, i++)
                {
                    row = this.PRI_oGrid.SelectedRows[i];
                    // Tagged rows other than "Invalid Symbol.." are removed from the tag list
                    // first, so no more market updates are sent to rows that are gone.
                    if ((row.Tag != null) && ((row.Tag as string) != "Invalid Symbol.."))
                    {
                        cellRow = row as CellRow;
                        if (cellRow != null)
                        {
                            this.RemoveFromTagList(cellRow.Tag as string, cellRow);
                        }
                    }
                    this.PRI_oGrid.HeaderRows.Remove(row);
                }
                // Deleting every row leaves an empty grid. One new row is added, selected and made
                // current, so the grid always has a row to type into.
                if (this.PRI_oGrid.HeaderRows.Count == 0)
                {
                    cellRow = new CustomValueRow();
                    this.PRI_oGrid.HeaderRows.Add(cellRow);
                    this.ApplyEvents(cellRow);
                    this.PRI_oGrid.SelectedRows.Clear();
                    this.PRI_oGrid.SelectedRows.Add(cellRow);
                    this.PRI_oGrid.CurrentRow = cellRow;
                }
                else if (this.PRI_oGrid.CurrentRow != null)
                {
                    // Otherwise the selection is reduced to the current row, so that row is the
                    // one a following delete or clear acts on.
                    this.PRI_oGrid.SelectedRows.Clear();
                    this.PRI_oGrid.SelectedRows.Add(this.PRI_oGrid.CurrentRow);
                }
                return true;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return false;
            }
        }

        /// <summary>
        /// Empties the selected rows but keeps them in the grid. It has the same focus and
        /// selection checks and the same true/false result as DeleteRow.
        /// </summary>
        private bool ClearRow()
        {
            try
            {
                if (!this.PRI_oGrid.Focused)
                {
                    return false;
                }
                if (this.PRI_oGrid.SelectedRows.Count == 0)
                {
                    return false;
                }
                this.PRI_oTxtGp.Visible = false;
                Row row;
                CustomValueRow valueRow;
                TextRow textRow;
                // A normal increment works here because no rows are removed, so SelectedRows keeps
                // its size.
                for (int i = 0; i < this.PRI_oGrid.SelectedRows.Count; i++)
                {
                    row = this.PRI_oGrid.SelectedRows[i];
                    if ((row.Tag != null) && ((row.Tag as string) != "Invalid Symbol.."))
                    {
                        valueRow = row as CustomValueRow;
                        if (valueRow != null)
                        {
                            this.RemoveFromTagList(valueRow.Tag as string, valueRow);
                        }
                    }
                    // Value rows are cleared through the ClearRow(CustomValueRow, bool) overload
                    // with true. Text rows get their text blanked, and other row types are left as
                    // they are.
                    valueRow = row as CustomValueRow;
                    if (valueRow != null)
                    {
                        ClearRow(valueRow, true);
                    }
                    else
                    {
                        textRow = row as TextRow;
                        if (textRow != null)
                        {
                            textRow.Text = string.Empty;
                        }
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return false;
            }
        }

        /// <summary>
        /// Counts the CellRows among the header rows, so text rows are left out. It returns 0 if
        /// counting throws.
        /// </summary>
        private int GetValueRowCount()
        {
            try
            {
                int count = 0;
                for (int i = 0; i < this.PRI_oGrid.HeaderRows.Count; i++)
                {
                    if (this.PRI_oGrid.HeaderRows[i] is CellRow)
                    {
                        count++;
                    }
                }
                return count;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return 0;
            }
        }

        /// <summary>
        /// Localizes the grid's menu before the base form localizes the rest.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeControl(this.PRI_oMnuGd);
                base.OnSelectLanguage();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Loads the header background from an embedded resource and then runs the base icon
        /// loading.
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                this.PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Quote_Board.png"));
                base.LoadIcons();
                // The menu icons have their own try, so a failure here is logged apart from the
                // header image and base icons, which are already set by then.
                try
                {
                    MainFrame.SetMenuIcon("Charts", new ToolStripMenuItem[] { this.PRI_oMnuTimeBar });
                    MainFrame.SetMenuIcon("Add Symbol", new ToolStripMenuItem[] { this.PRI_oMnuAddContract });
                    MainFrame.SetMenuIcon("Market Data Trade History", new ToolStripMenuItem[] { this.PRI_oMnuTradeHistory });
                    MainFrame.SetMenuIcon("Positions", new ToolStripMenuItem[] { this.PRI_oMnuPA });
                    MainFrame.SetMenuIcon("Recent Orders", new ToolStripMenuItem[] { this.PRI_oMnuAO });
                    MainFrame.SetMenuIcon("Order Book", new ToolStripMenuItem[] { this.PRI_oMnuOrderBook });
                    MainFrame.SetMenuIcon("Options Board", new ToolStripMenuItem[] { this.PRI_oMnuOptions });
                    MainFrame.SetMenuIcon("Order Flow", new ToolStripMenuItem[] { this.PRI_oMnuOrderFlow });
                    // A user type of "3" gets the "Trader Dashboard" icon on the dashboard menu
                    // item. Any other type gets the "IB Dashboard" icon.
                    if (AppMain.PUB_oLoginDetails.sUserType == "3")
                    {
                        MainFrame.SetMenuIcon("Trader Dashboard", new ToolStripMenuItem[] { this.PRI_oMnuIBDash });
                    }
                    else
                    {
                        MainFrame.SetMenuIcon("IB Dashboard", new ToolStripMenuItem[] { this.PRI_oMnuIBDash });
                    }
                }
                catch (Exception exception)
                {
                    AppMain.PUB_oCommonFuns.addToLog(exception);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Hides the tick price display if one exists. The mouse and resize handlers below do the
        /// same when the pointer leaves or moves over other parts of the form.
        /// </summary>
        private void HideTick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.PUB_oTickPrice != null)
                {
                    this.PUB_oTickPrice.Hide();
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Hides the tick price display when the pointer leaves the form.
        /// </summary>
        private void FrmQuoteBoardMouseLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PUB_oTickPrice.Hide();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void GpAccountMouseHove(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PUB_oTickPrice.Hide();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void LblAccountsMouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                this.PUB_oTickPrice.Hide();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void CbAccountsMouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                this.PUB_oTickPrice.Hide();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void MouseMoveExit(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                this.PUB_oTickPrice.Hide();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Resizing also hides the tick price display.
        /// </summary>
        private void FrmResize(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.PUB_oTickPrice != null)
                {
                    this.PUB_oTickPrice.Hide();
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Click handler that runs ExitPosition.
        /// </summary>
        private void ExitPositionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.ExitPosition();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Opens the add-contract dialog. When a row is given, its index is stored so
        /// AddContractToGrid fills that row instead of looking for a blank one.
        /// </summary>
        private void ShowAddContract(Row oRow)
        {
            try
            {
                if (oRow != null)
                {
                    this.PRI_iAddSymbolIndex = this.GetIndex(oRow);
                }
                AddContract addContract = new AddContract();
                addContract.Owner = this;
                // The dialog's selection callback is the token-only AddContractToGrid overload, so
                // a picked symbol goes straight into the grid.
                addContract.OnSelectSymbol = new AddContract.SelectSymbol(this.AddContractToGrid);
                addContract.Select();
                addContract.Focus();
                // Show rather than ShowDialog leaves the board usable while the dialog is open.
                addContract.Show();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void TbQuoteBoardButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
        {
        }

        /// <summary>
        /// Places an order from a bid or ask size click. The order type comes from the limit radio
        /// button: limit is "L" and anything else is market, "M".
        /// </summary>
        private void HandleBidAskSizeClick(string sToken, bool bIsBuy)
        {
            try
            {
                string orderType;
                string price = string.Empty;
                // For market orders the price stays an empty string, which later steps use to skip
                // formatting.
                orderType = this.PRI_oRdLimit.Checked ? "L" : "M";
                if (orderType == "L")
                {
                    // A limit buy takes market field 6 as its price and a limit sell takes field
                    // 4, the same fields PopulateRow tracks in dAskPrice and dBidPrice.
                    if (bIsBuy)
                    {
                        price = MainFrame.getMarketField(sToken, 6);
                    }
                    else
                    {
                        price = MainFrame.getMarketField(sToken, 4);
                    }
                    // A limit order with no market price is refused and not sent.
                    if (MainFrame.IsEmpty(price))
                    {
                        AppMain.pMessage("Limit price not available");
                        return;
                    }
                }
                // With the confirm checkbox unchecked the order goes straight through the shared
                // confirm-order object. When checked, an EZPlaceOrder window opens instead.
                if (!this.PRI_oChkOrderConfirm.Checked)
                {
                    // Only a non-empty price is converted into tick format. For a market order the
                    // empty string is passed on unchanged.
                    if (price.Length != 0)
                    {
                        price = CalTick.GetInTickFormat(sToken, price);
                    }
                    // The shown quantity is the max-show value only when that control is both
                    // visible and checked, otherwise -1. For example, quantity 5 with max-show 2
                    // checked sends 2, and with it unchecked sends -1. The token is passed through
                    // GetRealToken before sending.
                    AppMain.PUB_oConfirmOrder.initialize(orderType, GetRealToken(sToken, null), this.PRI_oNmQty.Value, (this.PRI_oChkMaxShowQty.Visible && this.PRI_oChkMaxShowQty.Checked) ? this.PRI_oNmMaxShowQty.Value : decimal.MinusOne, decimal.MinusOne, false, price, this.PRI_sAccKey, this.PRI_oCbDuration.Text, bIsBuy, false, this.GetVenueFromToken(sToken), this.GetRoute(), false, null, decimal.Zero, this.GetWindowName());
                    if (this.PRI_oChkUserTag.Checked)
                    {
                        // The user tag is applied after initialize and before PlaceOrder, so it is
                        // part of the sent order.
                        AppMain.PUB_oConfirmOrder.SetUserTag(this.PRI_oCbUserTag.Text);
                    }
                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);
                }
                else
                {
                    // The window gets the raw market price and the token as given.
                    this.ShowPlaceOrder(orderType, sToken, price, bIsBuy);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Like HandleBidAskSizeClick, but the caller supplies type and price. On the direct path
        /// it refuses an enabled but empty user tag, and it sends the token without GetRealToken.
        /// </summary>
        private void ShowConfirmOrder(string sOrderType, string oOrderPrice, string sToken, bool bIsBuyOrder)
        {
            try
            {
                if (!this.PRI_oChkOrderConfirm.Checked)
                {
                    // The empty-tag check applies only when the order is sent directly. The
                    // EZPlaceOrder path does not check it here.
                    if (this.PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(this.PRI_oCbUserTag.Text))
                    {
                        AppMain.pMessage("Order Tag is empty");
                        return;
                    }
                    AppMain.PUB_oConfirmOrder.initialize(sOrderType, sToken, this.PRI_oNmQty.Value, (this.PRI_oChkMaxShowQty.Visible && this.PRI_oChkMaxShowQty.Checked) ? this.PRI_oNmMaxShowQty.Value : decimal.MinusOne, decimal.MinusOne, false, oOrderPrice, this.PRI_sAccKey, this.PRI_oCbDuration.Text, bIsBuyOrder, false, this.GetVenueFromToken(sToken), this.GetRoute(), false, null, decimal.Zero, this.GetWindowName());
                    if (this.PRI_oChkUserTag.Checked)
                    {
                        AppMain.PUB_oConfirmOrder.SetUserTag(this.PRI_oCbUserTag.Text);
                    }
                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);
                }
                else
                {
                    // For the window path the price is converted with MainFrame.GetInAPIFormat
                    // first.
                    this.ShowPlaceOrder(sOrderType, sToken, MainFrame.GetInAPIFormat(sToken, oOrderPrice), bIsBuyOrder);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Opens an EZPlaceOrder window for the token. It does nothing if the market store does not
        /// know the token.
        /// </summary>
        private void ShowPlaceOrder(string sOrderType, string sToken, string sPrice, bool IsBuy)
        {
            try
            {
                MarketRecord record;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out record))
                {
                    return;
                }
                EZPlaceOrder placeOrder = new EZPlaceOrder();
                // The window opens at the mouse position and closes after use, with the board's
                // quantity as its suggested size.
                placeOrder.Location = Control.MousePosition;
                placeOrder.CloseAfter = true;
                placeOrder.SuggestedSize = this.PRI_oNmQty.Value;
                // Any type other than "M" opens with a manual price.
                if (sOrderType != "M")
                {
                    placeOrder.ManualPrice = true;
                }
                // The window is TopMost when this form is TopMost.
                placeOrder.Initialize(this.PRI_sAccKey, sOrderType, GetRealToken(sToken, null), this.PRI_oNmQty.Value, (this.PRI_oChkMaxShowQty.Visible && this.PRI_oChkMaxShowQty.Checked) ? this.PRI_oNmMaxShowQty.Value : decimal.MinusOne, decimal.MinusOne, false, sPrice, null, this.PRI_oCbDuration.Text, this.GetRoute(), IsBuy, false, false, null, null, null, null, null, null, this.GetVenueFromToken(sToken), this.GetWindowName(), this.TopMost);
                // The window is limited to the board's current account.
                placeOrder.SetOneAccountOnly(this.PRI_sAccKey, this.PRI_oCbAccounts.SelectedItem as string, true);
                placeOrder.SetupForUnpatendedOB();
                if (this.PRI_oChkUserTag.Checked)
                {
                    placeOrder.SetUserTag(this.PRI_oCbUserTag.Text);
                }
                placeOrder.Show();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Captures the board's state into an SvQBData for saving: account, quantity, checkboxes,
        /// grid layout, each row's contract and style, and per-column user values. It returns null
        /// if capturing throws.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvQBData data = new SvQBData();
                CellRow row3 = null;
                TextRow row;
                SvSymbolData data2;
                ArrayList list;
                ArrayList list2;
                string key;
                ArrayList list3;
                MarketRecord record;
                // One list per user column, keyed by column key. The capacity is one more than the
                // number of user columns.
                Hashtable columnWiseData = new Hashtable(this.PRI_oUserColumns.Count + 1);
                data[SvQBDataPos.InstanceCount] = PUB_iInstanceCount;
                data[SvQBDataPos.Account] = this.PRI_oCbAccounts.SelectedItem;
                data[SvQBDataPos.AccKey] = this.PRI_sAccKey;
                data[SvQBDataPos.Spinner] = this.PRI_oNmQty.Value;
                data[SvQBDataPos.ConfirmOrder] = this.PRI_oChkOrderConfirm.Checked;
                data[SvQBDataPos.QBGrid] = MainFrame.GetSvGridData(this.PRI_oGrid);
                list = new ArrayList();
                list3 = new ArrayList();
                // Each header row adds one entry to every column list, but at most one entry to
                // the contract list.
                for (int i = 0; i < this.PRI_oGrid.HeaderRows.Count; i++)
                {
                    data2 = new SvSymbolData();
                    // A row that is not a TextRow is cast to CellRow, and row3 then holds it for
                    // this pass.
                    row = this.PRI_oGrid.HeaderRows[i] as TextRow;
                    if (row == null)
                    {
                        row3 = (CellRow) this.PRI_oGrid.HeaderRows[i];
                    }
                    for (int j = 0; j < this.PRI_oUserColumns.Count; j++)
                    {
                        key = this.PRI_oUserColumns.Keys[j];
                        if (!columnWiseData.ContainsKey(key))
                        {
                            list2 = new ArrayList();
                            columnWiseData.Add(key, list2);
                        }
                        else
                        {
                            list2 = columnWiseData[key] as ArrayList;
                        }
                        // Text rows have no cells, so they store null to keep the column lists in
                        // step with the header rows.
                        if (row != null)
                        {
                            list2.Add(null);
                        }
                        else
                        {
                            list2.Add(row3.Cells[key].Value);
                        }
                    }
                    // Text rows always save their back and fore colors, and their font only when
                    // it is not the grid's font object.
                    if (row != null)
                    {
                        data2[SvSymbolDataPos.TextRow] = true;
                        data2[SvSymbolDataPos.Contract] = row.Text;
                        if (row.Font != this.PRI_oGrid.Font)
                        {
                            data2[SvSymbolDataPos.Font] = row.Font;
                        }
                        data2[SvSymbolDataPos.BackColor] = row.BackColor;
                        data2[SvSymbolDataPos.ForeColor] = row.ForeColor;
                        list.Add(data2);
                    }
                    else
                    {
                        // Value rows save font and colors only where they differ from the grid's
                        // defaults, so on load the rest can follow the grid.
                        if (row3.Font != this.PRI_oGrid.Font)
                        {
                            data2[SvSymbolDataPos.Font] = row3.Font;
                        }
                        if (row3.BackColor != this.PRI_oGrid.BackColor)
                        {
                            data2[SvSymbolDataPos.BackColor] = row3.BackColor;
                        }
                        if (row3.ForeColor != this.PRI_oGrid.ForeColor)
                        {
                            data2[SvSymbolDataPos.ForeColor] = row3.ForeColor;
                        }
                        // A row with no token saves its "Contract Name" cell text, which keeps
                        // typed but unresolved text.
                        if (row3.Tag == null)
                        {
                            data2[SvSymbolDataPos.Contract] = row3.Cells["Contract Name"].Value;
                            list.Add(data2);
                        }
                        else if (((string) row3.Tag) == "Invalid Symbol..")
                        {
                            // Invalid rows keep both the "Invalid Symbol.." tag and their cell
                            // text, so they can be shown the same way again.
                            data2[SvSymbolDataPos.Token] = row3.Tag;
                            data2[SvSymbolDataPos.Contract] = row3.Cells["Contract Name"].Value;
                            list.Add(data2);
                        }
                        else if (AppMain.PUB_oMarketStore.Contains(row3.Tag as string, out record))
                        {
                            // A known token is saved with exchange (field 0) and symbol (field 1).
                            // A tagged token missing from the market store adds no contract entry
                            // for its row.
                            data2[SvSymbolDataPos.Token] = row3.Tag;
                            data2[SvSymbolDataPos.Exchange] = record.Get(0);
                            data2[SvSymbolDataPos.Contract] = record.Get(1);
                            list.Add(data2);
                        }
                    }
                }
                // The contract list is wrapped as the only element of an outer list.
                list3.Add(list);
                data[SvQBDataPos.Contracts] = list3;
                data[SvQBDataPos.ColumnWiseData] = columnWiseData;
                data[SvQBDataPos.UseShowMaxQty] = this.PRI_oChkMaxShowQty.Checked;
                data[SvQBDataPos.ShowMaxQty] = this.PRI_oNmMaxShowQty.Value;
                // The duration is saved only when an item is actually selected.
                if (this.PRI_oCbDuration.SelectedIndex != -1)
                {
                    data[SvQBDataPos.OrderDuration] = this.PRI_oCbDuration.Text;
                }
                data[SvQBDataPos.ParamsVisible] = this.PRI_oPnlControls.Visible;
                data[SvQBDataPos.LimitRadio] = this.PRI_oRdLimit.Checked;
                data[SvQBDataPos.MarketRadio] = this.PRI_oRdMarket.Checked;
                data[SvQBDataPos.UserTag] = this.PRI_oCbUserTag.Text;
                data[SvQBDataPos.UserTagEnabled] = this.PRI_oChkUserTag.Checked;
                data[SvQBDataPos.VolumeSeperators] = this.PRI_bSeparators;
                // Extra user data is stored as a clone made by the grid, and only when there is
                // any.
                if ((this.PRI_oUserData2 != null) && (this.PRI_oUserData2.Count != 0))
                {
                    data[SvQBDataPos.UserData2] = this.PRI_oGrid.CloneUserData(this.PRI_oUserData2);
                }
                data[SvQBDataPos.Collapsed] = this.PRI_bCollapsed;
                return data;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return null;
            }
        }

        /// <summary>
        /// Fills a row's cells from the market record for sToken, colors the changed fields, and
        /// tags the row with the token. It returns early, leaving the row unchanged, when the token
        /// is not in the market store.
        /// </summary>
        private void PopulateRow(string sToken, CellRow oRow)
        {
            try
            {
                Color color;
                string netChange;
                int field;
                CustomValueCell cell;
                MarketRecord record;
                string value;
                Deltas deltas;
                bool hasNetChange = false;
                // A missing token leaves the row and its tag as they were.
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out record))
                {
                    return;
                }
                // The row's Deltas object is kept on the third cell's Tag and created on first
                // use. It keeps the last values between calls so SetCellColor can tell what
                // changed.
                deltas = oRow.Cells[2].Tag as Deltas;
                if (deltas == null)
                {
                    deltas = new Deltas();
                    oRow.Cells[2].Tag = deltas;
                }
                // Only the first character of the net change (field 15) is stored. If it is empty,
                // the net-change columns keep their current color.
                netChange = record.Get(15);
                if (netChange.Length > 0)
                {
                    deltas.cLastNetChange = netChange[0];
                    hasNetChange = true;
                }
                // Cells are indexed by column position, and each column's Tag holds the market
                // field it shows.
                for (int i = 0; i < this.PRI_oGrid.Columns.Count; i++)
                {
                    field = (int) this.PRI_oGrid.Columns[i].Tag;
                    cell = (CustomValueCell) oRow.Cells[i];
                    // Columns tagged -1 have no market field and are left untouched.
                    if (field == -1)
                    {
                        continue;
                    }
                    value = record.Get(field);
                    // Fields 8, 9, 14, 15, 61 and 100 all take their color from the sign of the
                    // net change. Fields 24, 6, 7, 4 and 5 are colored by their own tick
                    // direction, and field 62 by the market mode.
                    switch (field)
                    {
                        case 8:
                        case 9:
                        case 14:
                        case 15:
                        case 61:
                        case 100:
                            // For example, a net change of "-0.25" gives '-', so these cells get
                            // the negative color and NetChangeDown. A net change of "0.25" gives
                            // the positive color and NetChangeUp.
                            if (hasNetChange)
                            {
                                if (deltas.cLastNetChange == '-')
                                {
                                    cell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                                    cell.Tag = MarketPrice.NetChangeDown;
                                }
                                else
                                {
                                    cell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                                    cell.Tag = MarketPrice.NetChangeUp;
                                }
                            }
                            break;
                        case 24:
                            // The matching Deltas field is passed by ref, so SetCellColor both
                            // reads and updates the stored previous value.
                            SetCellColor(value, ref deltas.sTick, cell, oRow);
                            break;
                        case 6:
                            this.SetCellColor(value, ref deltas.dAskPrice, cell, oRow);
                            break;
                        case 7:
                            this.SetCellColor(value, ref deltas.iAskSize, cell, oRow);
                            break;
                        case 4:
                            this.SetCellColor(value, ref deltas.dBidPrice, cell, oRow);
                            break;
                        case 5:
                            this.SetCellColor(value, ref deltas.iBidSize, cell, oRow);
                            break;
                        case 62:
                            // The color is assigned only when it differs from the current one.
                            color = this.GetMarketModeColor(record.Get(62));
                            if (cell.ForeColor != color)
                            {
                                cell.ForeColor = color;
                            }
                            break;
                    }
                    // The raw value is kept on the cell, while the shown value is formatted by
                    // GetColumnData.
                    cell.PUB_sPrevValue = value;
                    cell.Value = this.GetColumnData(sToken, record, value, field);
                }
                // The token tag is set only after a successful fill, so a failed lookup never tags
                // a row.
                oRow.Tag = sToken;
                this.UpdateMsgsPerSec(sToken, oRow);
                // The duration choices follow the exchange of the selected row, so they are
                // updated only when this row is current.
                if (this.PRI_oGrid.CurrentRow == oRow)
                {
                    this.AssignDuration(record.RealExchange);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Colors a cell by the sign of a value, but only when the value differs from sPrevValue,
        /// which is then updated. The cell's Tag changes only when its color actually changes.
        /// </summary>
        public static void SetCellColor(string sValue, ref string sPrevValue, Cell oCell, CellRow oRow)
        {
            try
            {
                // An unchanged value keeps the current color. For example, "12" followed by "12"
                // does nothing.
                if (sValue == sPrevValue)
                {
                    return;
                }
                sPrevValue = sValue;
                // A value starting with '-' gets the negative tick color and TickDown. Any other
                // value, including null or empty, gets the positive color and TickUp.
                if (!string.IsNullOrEmpty(sValue) && (sValue[0] == '-'))
                {
                    if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.TickNegativeColor)
                    {
                        oCell.ForeColor = AppMain.PUB_oGlobalOptions.TickNegativeColor;
                        oCell.Tag = MarketPrice.TickDown;
                    }
                }
                else if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.TickPositiveColor)
                {
                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.TickPositiveColor;
                    oCell.Tag = MarketPrice.TickUp;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Refreshes every row showing sToken. The tag list can hold several rows for one token,
        /// and a token with no registered rows is ignored.
        /// </summary>
        public void PopulateRow(string sToken)
        {
            try
            {
                if (this.PUB_oTagList.ContainsKey(sToken))
                {
                    IList<CellRow> list = this.PUB_oTagList[sToken];
                    foreach (CellRow row in list)
                    {
                        this.PopulateRow(sToken, row);
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Returns the fixed name "Quote Board".
        /// </summary>
        public string GetToken() => 
            "Quote Board";
    }
}
