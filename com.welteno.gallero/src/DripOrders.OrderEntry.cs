/*
 * Drives the order-entry side of the drip-order window: the grid of existing drip orders, the
 * symbol box, the duration, route and venue choices, and the final validate-and-place step. A
 * symbol typed, confirmed or dropped into the symbol box goes through ProcessToken, which resets
 * the screen, turns the text into a token and either loads the market record through AddSymbol or
 * asks the symbol finder to look it up. AddSymbol and account changes both lead to
 * PopulateDuration, which builds an exchange key from the account's IB id and the exchange, fills
 * durations and routes, and ends in EnDisVenue to choose venue controls for that exchange and
 * order type. Saved duration, route, order type and venue values (the PRI_sSv fields) are applied
 * once, when a real symbol loads, and then cleared. Most methods catch exceptions and send them to
 * the application log instead of letting them reach the caller.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.DockingWindows;
using Xceed.Grid;
#endregion

namespace com.welteno.gallero
{
    /// <summary>
    /// This is the DripOrders window..
    /// </summary>
    public partial class DripOrders : SavableForm, ISavable, IUpdateSettings
    {
        #region Methods
        /// <summary>
        /// Hands the symbol and its grid row to the shared symbol finder with the two flags as
        /// given; the caller gets no result back, and a failure is only logged.
        /// </summary>
        private void ValidateSymbol(string sSymbol, Row oRow)
        {
            try
            {
                PRI_oSymFinder.FindSymbol(sSymbol, oRow, true, false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Paint handler that marks only the cell in the first visible column; cells in any other
        /// column are left as the grid paints them.
        /// </summary>
        private void oCellZero_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                if (((Cell)oSender).ParentColumn.VisibleIndex == 0)
                {
                    // The strip is 1 pixel wide at x = -2, left of the client rectangle's origin,
                    // and 2 pixels taller than the client area; for a 20-pixel-high cell it spans
                    // y = 0 to 22, in the grid's VtColor.
                    oArgs.Graphics.FillRectangle(new SolidBrush(PRI_oGrid.VtColor), -2, 0, 1, oArgs.ClientRectangle.Height + 2);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A left press on a quantity cell goes straight into edit mode; other buttons are ignored,
        /// and no read-only check is made here, unlike oCell_MouseDown.
        /// </summary>
        private void oQty_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Left)
                {
                    ((Cell)oSender).EnterEdit();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets up the shared tooltip for the grid; the tip text itself is supplied later through
        /// AppMain.ShowToolTip from the mouse-move handlers.
        /// </summary>
        private void InitToolTip(ToolTip oTip)
        {
            try
            {
                // AutomaticDelay is set first because in WinForms setting it also resets the other
                // three delays (500 gives AutoPop 5000, Initial 500, Reshow 100); the lines after
                // it then override those, so AutoPop ends at 10000 ms.
                oTip.AutomaticDelay = 500;
                oTip.AutoPopDelay = 10000;
                oTip.InitialDelay = 500;
                oTip.ReshowDelay = 100;
                oTip.ShowAlways = true;
                oTip.Active = true;
                // Registering the grid with a single-space text while active and then deactivating
                // leaves the grid tied to the tooltip with the tooltip switched off.
                oTip.SetToolTip(PRI_oGrid, " ");
                oTip.Active = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Data cells never show a tip; any other cell shows its Tag text, and a cell whose Tag is
        /// null or not a string gets null, the same value used to show no tip.
        /// </summary>
        private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oSender is DataCell)
                {
                    AppMain.ShowToolTip(PRI_oTool, PRI_oGrid, null);

                    return;
                }

                Cell oCell = oSender as Cell;

                if (oCell.Tag != null)
                {
                    AppMain.ShowToolTip(PRI_oTool, PRI_oGrid, oCell.Tag as string);
                }
                else
                {
                    AppMain.ShowToolTip(PRI_oTool, PRI_oGrid, null);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Passes null whenever the pointer is over the grid itself, so a tip set for a header or
        /// other non-data cell by oCell_MouseMove isn't left up once the pointer moves elsewhere in
        /// the grid.
        /// </summary>
        private void oGrid_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                AppMain.ShowToolTip(PRI_oTool, PRI_oGrid, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A left press edits the cell if it isn't read-only; any other button opens the row's
        /// context menu with its Enable/Disable entry worded for the row's current status.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                CellRow oRow;
                Cell oCell = oSender as Cell;
                oRow = oCell.ParentRow as CellRow;

                if (oArgs.Button == MouseButtons.Left)
                {
                    // ReadOnly is read through the GridElement cast of the cell.
                    if (!((GridElement)oCell).ReadOnly)
                    {
                        oCell.EnterEdit();
                    }
                }
                else
                {
                    // Case-insensitive match with "enabled": "Enabled" or "ENABLED" gives a
                    // "Disable" entry, while any other status, including a null value, gives
                    // "Enable".
                    if (string.Compare(oRow.Cells["Status"].Value as string, "enabled", true) == 0)
                    {
                        PRI_oMnuEnDis.Text = "Disable";
                    }
                    else
                    {
                        PRI_oMnuEnDis.Text = "Enable";
                    }

                    // The clicked row becomes the current row before the menu opens, because
                    // TryEnDisRow and TryDeleteRow act on CurrentRow rather than on the clicked
                    // cell.
                    PRI_oGrid.CurrentRow = oRow as Row;
                    // MousePosition is in screen coordinates, so it is converted to grid client
                    // coordinates for showing the menu relative to the grid.
                    PRI_oMnuCxt.Show(PRI_oGrid, PRI_oGrid.PointToClient(MousePosition));
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Return starts editing an editable cell; other keys, and Return on a read-only cell, do
        /// nothing here.
        /// </summary>
        private void oCell_KeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;

                if (oArgs.KeyCode == Keys.Return)
                {
                    if (!((GridElement)oCell).ReadOnly)
                    {
                        oCell.EnterEdit();
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The bool from TryEnDisRow is ignored; a refused toggle leaves no message.
        /// </summary>
        private void MnuEnDisClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryEnDisRow();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Toggles the current row's drip order between enabled and disabled, returning true only
        /// when a DripOrder call was made.
        /// </summary>
        private bool TryEnDisRow()
        {
            try
            {
                // Nothing happens unless the grid has focus and a current row exists; both cases
                // return false.
                if (PRI_oGrid.Focused == false)
                {
                    return false;
                }
                if (PRI_oGrid.CurrentRow == null)
                {
                    return false;
                }

                string sKey;
                CellRow oRow = PRI_oGrid.CurrentRow as CellRow;

                // The row's Tag holds the drip order key; a row without a Tag returns false and
                // nothing is sent.
                if (PRI_oGrid.CurrentRow.Tag != null)
                {
                    sKey = PRI_oGrid.CurrentRow.Tag as string;

                    // Exact, case-sensitive match on "Disabled" enables the order; every other
                    // status, including null, disables it.
                    if (oRow.Cells["Status"].Value as string == "Disabled")
                    {
                        DripOrder.EnableDripOrder(sKey);
                    }
                    else
                    {
                        DripOrder.DisableDripOrder(sKey);
                    }
                    // True means the enable or disable call was made, not that it succeeded; the
                    // grid rows aren't updated here.
                    return true;
                }
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Menu entry for deletion; the bool from TryDeleteRow is ignored.
        /// </summary>
        private void MnuDeleteClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryDeleteRow();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes the current row's drip order by the key in its Tag, under the same focus and
        /// current-row checks as TryEnDisRow.
        /// </summary>
        private bool TryDeleteRow()
        {
            try
            {
                if (PRI_oGrid.Focused == false)
                {
                    return false;
                }

                if (PRI_oGrid.CurrentRow == null)
                {
                    return false;
                }

                string sKey;

                if (PRI_oGrid.CurrentRow.Tag != null)
                {
                    sKey = PRI_oGrid.CurrentRow.Tag as string;
                    // Only DripOrder.RemoveDripOrder is called; this method doesn't touch the grid
                    // rows itself.
                    DripOrder.RemoveDripOrder(sKey);

                    return true;
                }

                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);

                return false;
            }
        }

        #region Textbox Events
        /// <summary>
        /// Symbol-search callback: a token already in the market store loads as the current symbol,
        /// while a null token or one not found in the store leaves the screen as it is.
        /// </summary>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                if (sToken == null)
                {
                    return;
                }

                MarketRecord oMktData;

                if (AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                {
                    AddSymbol(sToken, oMktData);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Accepts a drag over the symbol box only for DragDropData with a usable token, and then
        /// only as a move.
        /// </summary>
        private void TxtSym_DragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = DragDropEffects.None;

                    return;
                }

                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

                // A null token or the literal "Invalid Symbol.." marks data with no loaded symbol,
                // so the drop cursor shows no effect.
                if ((oData.Token == null) || ((string)oData.Token == "Invalid Symbol.."))
                {
                    oArgs.Effect = DragDropEffects.None;

                    return;
                }

                oArgs.Effect = DragDropEffects.Move;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Repeats the DragOver checks, since the drop handler reads the data object again itself.
        /// </summary>
        private void TxtSym_DragDrop(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = DragDropEffects.None;

                    return;
                }

                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

                if ((oData.Token == null) || ((string)oData.Token == "Invalid Symbol.."))
                {
                    oArgs.Effect = DragDropEffects.None;

                    return;
                }

                // The dropped entered-symbol text, not the token, is processed, forced so that
                // dropping the same text as the current one still reloads the screen; a null
                // EnteredSym leaves the screen unchanged.
                if (oData.EnteredSym != null)
                {
                    ProcessToken(oData.EnteredSym, true);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A drag out of the symbol box needs a loaded symbol, the Control key held and the left
        /// button down.
        /// </summary>
        private void TxtSym_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if ((!MainFrame.IsEmpty(PRI_sSymbol)) && (IsControlDown()) && (oArgs.Button == MouseButtons.Left))
                {
                    HandleTxtDragMouseMove(new Point(oArgs.X, oArgs.Y));
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Starts the drag once the pointer has moved more than 3 pixels on either axis from the
        /// press recorded in TxtSym_MouseDown; Point.Empty means no press is pending.
        /// </summary>
        private bool HandleTxtDragMouseMove(Point oPoint)
        {
            try
            {
                if (PRI_oMouseLocation != Point.Empty)
                {
                    // With a press at (10,10), moving to (13,10) gives a distance of 3 and no
                    // drag, while (14,10) starts one; a press at exactly (0,0) equals Point.Empty
                    // and never arms a drag.
                    if ((Math.Abs(PRI_oMouseLocation.X - oPoint.X) > 3) || (Math.Abs(PRI_oMouseLocation.Y - oPoint.Y) > 3))
                    {
                        // The pending press is cleared before DoDragDrop so one press starts at
                        // most one drag, as DoDragDrop runs until the drop ends.
                        PRI_oMouseLocation = Point.Empty;

                        // The package carries symbol, exchange, the "symbol + separator +
                        // exchange" display text, the token, a 0 and this window's handle.
                        DragDropData oData = new DragDropData(PRI_sSymbol, PRI_sExchange, PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange, PRI_sToken, 0, this.Handle.ToInt32());

                        PRI_oTxtSymbol.DoDragDrop(oData, DragDropEffects.Move);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Only a single left click arms a drag; double clicks leave any pending location as it
        /// was.
        /// </summary>
        private void TxtSym_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if ((oArgs.Button == MouseButtons.Left) && (oArgs.Clicks == 1))
                {
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Releasing the button drops the pending press, so a later move with the button down won't
        /// start a drag without a new press.
        /// </summary>
        private void TxtSym_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// True whenever Control is among the held modifiers, including Ctrl+Shift or Ctrl+Alt; any
        /// exception gives false without being logged.
        /// </summary>
        public static bool IsControlDown()
        {
            try
            {
                return ((Control.ModifierKeys & Keys.Control) != 0);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Turns the symbol-box text into a loaded symbol: it resets the screen, splits the text
        /// into symbol and exchange, builds a token and either loads the market record or asks the
        /// symbol finder to look it up.
        /// </summary>
        private void ProcessToken(string sTokenText, bool bForceUpdate)
        {
            try
            {
                string sSymText = string.Empty;
                string sExchText = string.Empty;
                string sTok = string.Empty;
                bool bIsInvalid = false;

                if (!bForceUpdate)
                {
                    // The Tag holds the last processed text (set below and by AddSymbol), so an
                    // unforced call with the same text leaves everything as it is.
                    if ((PRI_oTxtSymbol.Tag as string) == sTokenText)
                    {
                        // No change..
                        return;
                    }
                }

                // ResetScreen clears the Tag, so the Tag must be set after it, not before.
                ResetScreen();

                PRI_oTxtSymbol.Tag = sTokenText;

                if (!MainFrame.IsEmpty(sTokenText))
                {
                    // The split must give exactly two non-empty parts; one part, three parts or an
                    // empty side marks the text invalid, and the screen stays reset.
                    string[] sSplit = MainFrame.Split(sTokenText);

                    if (sSplit.Length == 2)
                    {
                        sSymText = sSplit[0];
                        sExchText = sSplit[1];

                        if ((sSymText.Length == 0) || (sExchText.Length == 0))
                        {
                            bIsInvalid = true;
                        }
                    }
                    else
                    {
                        bIsInvalid = true;
                    }
                }

                // Empty text is never marked invalid but still skips token generation here and the
                // lookup below, so clearing the box just leaves a reset screen.
                if (!bIsInvalid && !MainFrame.IsEmpty(sTokenText))
                {
                    // The token is built with the exchange first, then the symbol.
                    sTok = AppMain.generateToken(sExchText, sSymText);
                }

                if (!MainFrame.IsEmpty(sTokenText) && !bIsInvalid && !MainFrame.IsEmpty(sTok))
                {
                    MarketRecord oMktData;

                    // A token already in the market store loads at once; otherwise the finder is
                    // asked to find the symbol and exchange pair.
                    if (AppMain.PUB_oMarketStore.Contains(sTok, out oMktData))
                    {
                        AddSymbol(sTok, oMktData);
                    }
                    else if (!PRI_bSymRqSent) // Symbol not found in MarketStore..
                    {
                        // The flag was cleared by ResetScreen earlier in this call, and the
                        // finder's boolean result is stored in it.
                        PRI_bSymRqSent = PRI_oSymFinder.FindSymbol(sSymText, sExchText, null, true, false);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns the screen to a no-symbol state: symbol fields, description and Tag cleared,
        /// then durations, layout and decimals refreshed for an empty symbol.
        /// </summary>
        private void ResetScreen()
        {
            try
            {
                PRI_bSymRqSent = false;
                PRI_oTxtSymbol.Tag = null;
                PRI_oLblDesc.Text = string.Empty;
                PRI_sToken = null;
                PRI_sSymbol = null;
                PRI_sExchange = null;
                // The exchange key is cleared before PopulateDuration runs, so SetExchKey sees
                // null both before and after, returns false, and PopulateDuration hides the venue,
                // route and duration controls.
                PRI_sExchKey = null;
                // Passing an empty exchange keeps PopulateDuration from applying saved duration,
                // order type and venue values, so they survive a reset until a real symbol loads.
                PopulateDuration(string.Empty);

                FixRight();

                SetNmDecimals(string.Empty);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Loads a market record as the current symbol: positions 0, 1 and 32 of the record are
        /// read as exchange, symbol and description, and the box text is rebuilt from them.
        /// </summary>
        private void AddSymbol(string sToken, MarketRecord oMktData)
        {
            try
            {
                PRI_sToken = sToken;
                PRI_sExchange = oMktData.Get(0);
                PRI_sSymbol = oMktData.Get(1);
                PRI_oTxtSymbol.Text = (PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange);
                // The Tag is set equal to the rebuilt text, so TxtSym_Validated and an unforced
                // ProcessToken treat that text as already processed.
                PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;
                PRI_oLblDesc.Text = oMktData.Get(32);
                // Called after PRI_sExchange is set, because PopulateDuration builds the exchange
                // key from the field, not from its argument.
                PopulateDuration(PRI_sExchange);

                FixRight();

                SetNmDecimals(sToken);
                EnableLink(PRI_oTxtSymbol);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Enter processes the box text unforced, so pressing it again on unchanged text does
        /// nothing, and the key is marked handled.
        /// </summary>
        private void TxtSymbolKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return)
                {
                    ProcessToken(PRI_oTxtSymbol.Text, false);
                    oArgs.Handled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Leaving the box reprocesses only text that differs from the Tag; text already handled by
        /// Enter or rebuilt by AddSymbol is left alone.
        /// </summary>
        private void TxtSym_Validated(object oSender, EventArgs oArgs)
        {
            try
            {
                if ((PRI_oTxtSymbol.Tag as string) != PRI_oTxtSymbol.Text)
                {
                    ProcessToken(PRI_oTxtSymbol.Text, false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Method that refreshes the venue controls and the drip limit panel whenever the Order Type is changed.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        protected void CbOrderTypeCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                // The venue is refreshed with no saved venue so defaults are picked for the new
                // order type, before the limit panel is shown or hidden.
                EnDisVenue(PRI_sExchange, null);
                string sOrderType = PRI_oCbOrderType.Text;

                // Only the exact text "Limit" shows the drip limit panel, while EnDisVenue looks
                // for "Limit" anywhere in the order type.
                if (sOrderType == "Limit")
                {
                    PRI_oPnlDpLimit.Visible = true;
                }
                else
                {
                    PRI_oPnlDpLimit.Visible = false;
                }
                // Layout is refreshed after the panel's visibility changes.
                FixRight();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Method that refreshes the venue controls whenever the route is changed.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void CbRouteIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisVenue(PRI_sExchange, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Picks the venue combo and its selection from the exchange and order type, then passes
        /// the resulting visibility flags to EnDisRouting; nothing happens while no symbol is
        /// loaded.
        /// </summary>
        private void EnDisVenue(string sExchange, string sTradingVenue)
        {
            try
            {
                bool bSetVenueProps = false;
                bool bPegVisible = false;

                if (PRI_sToken == null)
                {
                    return;
                }

                if ((sExchange == "BATS" ||
                    sExchange == "BYX" ||
                    sExchange == "EDGX"))
                {
                    // Peg order types on these three exchanges use the second (peg) venue combo;
                    // other order types use the first.
                    if (PRI_oCbOrderType.Text.StartsWith("Peg"))
                    {
                        PRI_oLblVenue.Visible = true;
                        bSetVenueProps = false;
                        bPegVisible = true;

                        // The inner choices read the PRI_sExchange field rather than the
                        // parameter, and any value other than BYX or BATS falls to EDGX.
                        if (PRI_sExchange == "BYX")
                        {
                            EZPlaceOrder.SetVenuePeg(PostExchange.BYX, PRI_oCbVenue2);
                        }
                        else if (PRI_sExchange == "BATS")
                        {
                            EZPlaceOrder.SetVenuePeg(PostExchange.BATS, PRI_oCbVenue2);
                        }
                        else
                        {
                            EZPlaceOrder.SetVenuePeg(PostExchange.EDGX, PRI_oCbVenue2);
                        }

                        if (sTradingVenue != null)
                        {
                            PRI_oCbVenue2.SelectedItem = sTradingVenue;
                        }
                        else
                        {
                            // Clearing first matters because the SelectedItem setter leaves the
                            // old selection when the item isn't in the list; the carried-over
                            // venue then either matches or leaves nothing selected, which the -1
                            // check turns into index 0.
                            PRI_oCbVenue2.SelectedItem = null;
                            PRI_oCbVenue2.SelectedItem = PRI_oCbVenue.SelectedItem;

                            if (PRI_oCbVenue2.SelectedIndex == -1)
                            {
                                PRI_oCbVenue2.SelectedIndex = 0;
                            }
                        }
                    }
                    else
                    {
                        PRI_oLblVenue.Visible = true;
                        bSetVenueProps = true;
                        bPegVisible = false;

                        if (sTradingVenue != null)
                        {
                            PRI_oCbVenue.SelectedItem = sTradingVenue;
                        }
                        else
                        {
                            PRI_oCbVenue.SelectedItem = null;
                            // Without a saved venue the peg combo's selection is copied over, then
                            // replaced by an exchange default that depends on the order type.
                            PRI_oCbVenue.SelectedItem = PRI_oCbVenue2.SelectedItem;

                            // Any order type containing "Limit" picks the exchange itself; others
                            // pick "exchange, then All", so BATS with a Market order selects
                            // "BATS, then All".
                            if (PRI_oCbOrderType.Text.IndexOf("Limit") != -1)
                            {
                                if (PRI_sExchange == "BYX")
                                {
                                    PRI_oCbVenue.SelectedItem = "BYX";
                                }
                                else if (PRI_sExchange == "BATS")
                                {
                                    PRI_oCbVenue.SelectedItem = "BATS";
                                }
                                else
                                {
                                    PRI_oCbVenue.SelectedItem = "EDGX";
                                }
                            }
                            else
                            {
                                if (PRI_sExchange == "BYX")
                                {
                                    PRI_oCbVenue.SelectedItem = "BYX, then All";
                                }
                                else if (PRI_sExchange == "BATS")
                                {
                                    PRI_oCbVenue.SelectedItem = "BATS, then All";
                                }
                                else
                                {
                                    PRI_oCbVenue.SelectedItem = "EDGX, then All";
                                }
                            }
                        }

                        // If the default text isn't one of the combo's items, the first item is
                        // selected.
                        if (PRI_oCbVenue.SelectedIndex == -1)
                        {
                            PRI_oCbVenue.SelectedIndex = 0;
                        }
                    }
                }
                else if (sExchange == "ARCA")
                {
                    PRI_oLblVenue.Visible = true;
                    bSetVenueProps = true;
                    bPegVisible = false;

                    // ARCA clears the peg combo and fills the venue list from the current route
                    // text, so the venue list follows the route combo.
                    EZPlaceOrder.SetVenuePeg(PostExchange.NONE, PRI_oCbVenue2);
                    EZPlaceOrder.PopulateVenue(sExchange, PRI_oCbRoute.Text, PRI_oCbVenue, PRI_oCbVenue2, false);

                    if (!string.IsNullOrEmpty(sTradingVenue))
                    {
                        PRI_oCbVenue.SelectedItem = sTradingVenue;
                    }

                    // A saved venue that isn't in the list, or none at all, falls back to the
                    // first item when the list has any.
                    if ((PRI_oCbVenue.SelectedItem == null) && (PRI_oCbVenue.Items.Count > 0))
                    {
                        PRI_oCbVenue.SelectedIndex = 0;
                    }
                }
                else if (sExchange == "CBOE")
                {
                    PRI_oLblVenue.Visible = true;
                    bSetVenueProps = false;
                    bPegVisible = true;

                    EZPlaceOrder.SetVenuePeg(PostExchange.CBOE, PRI_oCbVenue2);

                    if (sTradingVenue != null)
                    {
                        PRI_oCbVenue2.SelectedItem = sTradingVenue;
                    }
                    else
                    {
                        // CBOE and CBSX always use peg venues; without a saved venue the first
                        // entry is taken.
                        PRI_oCbVenue2.SelectedIndex = 0;
                    }
                }
                else if (sExchange == "CBSX")
                {
                    PRI_oLblVenue.Visible = true;
                    bSetVenueProps = false;
                    bPegVisible = true;

                    EZPlaceOrder.SetVenuePeg(PostExchange.CBSX, PRI_oCbVenue2);

                    if (sTradingVenue != null)
                    {
                        PRI_oCbVenue2.SelectedItem = sTradingVenue;
                    }
                    else
                    {
                        PRI_oCbVenue2.SelectedIndex = 0;
                    }
                }
                else
                {
                    // Any other exchange, including none, hides the venue label and sets both
                    // flags to false.
                    PRI_oLblVenue.Visible = false;
                    bSetVenueProps = false;
                    bPegVisible = false;
                }
                // bSetVenueProps is true only for ARCA and non-peg orders on BATS, BYX or EDGX;
                // bPegVisible only for CBOE, CBSX and peg orders on those three.
                EnDisRouting(PRI_oLblVenue.Visible, bSetVenueProps, bPegVisible);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public override void UpdateSettings()
        {
            try
            {
                // Transaction type index 0 colours the panel with the buy colour; every other
                // index uses the sell colour.
                if (PRI_oCbTxnType.SelectedIndex == 0)
                {
                    PRI_oPnlDp.GradientColor2 = AppMain.PUB_oGlobalOptions.BuyColor;
                }
                else
                {
                    PRI_oPnlDp.GradientColor2 = AppMain.PUB_oGlobalOptions.SellColor;
                }

                // Accounts are repopulated only when preferences report an account change, before
                // the base settings update runs.
                if (Preferences.AccountChanged)
                {
                    PopulateAccounts();
                }

                base.UpdateSettings();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void OnInactiveAccountsFetched()
        {
            try
            {
                // The account list is rebuilt before the base handler runs.
                PopulateAccounts();
                base.OnInactiveAccountsFetched();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        #region PopfunctionsAndScreenManipulation
        /// <summary>
        /// Clears the symbol fields and duration list, leaving PRI_sExchKey and the symbol box Tag
        /// untouched, unlike ResetScreen.
        /// </summary>
        private void ClearSymbol()
        {
            try
            {
                PRI_oCbOrderDuration.Items.Clear();
                PRI_sToken = null;
                PRI_sSymbol = null;
                PRI_sExchange = null;
                PRI_oLblDesc.Text = string.Empty;
                PRI_oCbOrderDuration.SelectedIndex = -1;
                EnableControl(PRI_oCbOrderDuration);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Fills durations, routes and venues for the current exchange key, returning early when
        /// the key hasn't changed.
        /// </summary>
        private void PopulateDuration(string sExchange)
        {
            try
            {
                // SetExchKey reads the PRI_sExchange field, not the argument; when it reports no
                // change, a non-empty key keeps the current lists, and a missing key hides venue,
                // route and duration controls with their linked labels.
                if (!SetExchKey(PRI_sExchange))
                {
                    if (!string.IsNullOrEmpty(PRI_sExchKey))
                    {
                        return;
                    }
                    PRI_oLblVenue.Visible = false;
                    PRI_oControlToLink[PRI_oCbVenue].Visible = false;
                    PRI_oControlToLink[PRI_oCbVenue2].Visible = false;
                    PRI_oCbVenue.Visible = false;
                    PRI_oCbVenue2.Visible = false;
                    PRI_oLblRoute.Visible = false;
                    PRI_oControlToLink[PRI_oCbRoute].Visible = false;
                    PRI_oCbRoute.Visible = false;
                    PRI_oControlToLink[PRI_oCbOrderDuration].Visible = false;
                    PRI_oCbOrderDuration.Visible = false;

                    return;
                }
                EnableControl(PRI_oCbOrderDuration);
                EnableControl(PRI_oCbRoute);
                bool bFlag;

                // bFlag is true only for a non-empty exchange argument and gates the saved
                // duration, order type and venue, so they are applied only when a real symbol
                // loads.
                if (MainFrame.IsEmpty(sExchange))
                {
                    bFlag = false;
                }
                else
                {
                    bFlag = true;
                }

                EZPlaceOrder.PopulateDurations(PRI_sExchKey, PRI_oCbOrderDuration, true);

                // Each saved value is used once and cleared; without a saved duration the first
                // duration is selected if there is one.
                if ((!MainFrame.IsEmpty(PRI_sSvDuration)) && bFlag)
                {
                    PRI_oCbOrderDuration.SelectedItem = PRI_sSvDuration;
                    PRI_sSvDuration = null;
                    EnableLink(PRI_oCbOrderDuration);
                }
                else if (PRI_oCbOrderDuration.Items.Count > 0)
                {
                    PRI_oCbOrderDuration.SelectedIndex = 0;
                    EnableLink(PRI_oCbOrderDuration);
                }
                EZPlaceOrder.PopulateRoutes(PRI_sExchKey, PRI_oCbRoute, PRI_oLblRoute, null, false);

                // The saved route is restored whatever bFlag is, before the venue list is filled,
                // because PopulateVenue reads the route combo's text.
                if (PRI_sSvRoute != null)
                {
                    TrySelectAnItem(PRI_oCbRoute, PRI_sSvRoute);
                    PRI_sSvRoute = null;
                }

                EZPlaceOrder.PopulateVenue(PRI_sExchange, PRI_oCbRoute.Text, PRI_oCbVenue, PRI_oCbVenue2, false);

                EnableLink(PRI_oCbOrderDuration);

                // The route combo's enabled state after PopulateRoutes decides whether it stays
                // visible; a disabled route combo is hidden together with its linked label.
                if (PRI_oCbRoute.Enabled)
                {
                    EnableLink(PRI_oCbRoute);
                }
                else
                {
                    PRI_oCbRoute.Visible = false;
                    PRI_oControlToLink[PRI_oCbRoute].Visible = false;
                }

                // The saved order type is restored before EnDisVenue, which reads the order type
                // text.
                if (PRI_sSvOrderType != null && bFlag)
                {
                    PRI_oCbOrderType.SelectedItem = PRI_sSvOrderType;
                    PRI_sSvOrderType = null;

                    EnableLink(PRI_oCbOrderType);
                }

                // A saved venue is passed as the explicit venue; otherwise EnDisVenue picks
                // defaults.
                if (PRI_sSvVenue != null && bFlag)
                {
                    EnDisVenue(sExchange, PRI_sSvVenue);
                    PRI_sSvVenue = null;
                }
                else
                {
                    EnDisVenue(sExchange, null);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// This method would set the "trySelectThis" as the item of the passed combobox.
        /// if such an item is not present, it would set the 0th index as the selected index
        /// to avoid the blank selected item.
        /// </summary>
        /// <param name="oCombo"></param>
        /// <param name="sTrySelectThis"></param>
        public static void TrySelectAnItem(ComboBox oCombo, string sTrySelectThis)
        {
            try
            {
                if (sTrySelectThis != null)
                {
                    oCombo.SelectedItem = sTrySelectThis;
                }

                // A requested item not in the list leaves the previous selection in place, so
                // index 0 is used only when nothing at all is selected and the list isn't empty.
                if (oCombo.SelectedItem == null && oCombo.Items.Count > 0)
                {
                    oCombo.SelectedIndex = 0;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void CbTxtTypeSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Changing the transaction type reruns UpdateSettings, which recolours the panel
                // for buy or sell.
                UpdateSettings();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void CbAccountCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                // Runs on a committed account choice; the work, including skipping an unchanged
                // account, is in doPopulateOnAccChange.
                doPopulateOnAccChange();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected void SetIBId(string sIBId)
        {
            try
            {
                // An equal value leaves the field as it is.
                if (sIBId == PRI_sIBId)
                {
                    return;
                }
                PRI_sIBId = sIBId;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Rebuilds the exchange key from the login's FCM id, the account's IB id and the exchange,
        /// returning true only when the key differs from the stored one, which it then stores.
        /// </summary>
        protected bool SetExchKey(string sExchange)
        {
            try
            {
                // The IB id is refreshed from the current account key on every call, so account
                // changes reach the key.
                SetIBId(EZPlaceOrder.GetIBId(PRI_sAccKey));
                string sExchKey;

                // With no IB id or no exchange the key is null; going from a stored "k" to null
                // returns true, and from null to null returns false.
                if ((PRI_sIBId == null) || sExchange == null)
                {
                    sExchKey = null;
                }
                else
                {
                    sExchKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBId, sExchange);
                }

                if (PRI_sExchKey != sExchKey)
                {
                    PRI_sExchKey = sExchKey;
                    return true;
                }
                else { return false; }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // A failure logs and reports no change.
                return false;
            }
        }

        private void doPopulateOnAccChange()
        {
            try
            {
                string sAccKey;

                // An empty selection gives a null account key; otherwise the key comes from
                // PRI_oComboAcc for the selected display text.
                if (MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem as string))
                {
                    sAccKey = null;
                }
                else
                {
                    sAccKey = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);
                }

                // Reselecting the same account does nothing, so durations and routes aren't
                // rebuilt.
                if (sAccKey == PRI_sAccKey)
                {
                    return;
                }

                PRI_sAccKey = sAccKey;
                // The linked label shows the formatted account id before the exchange key is
                // rebuilt for the new account's IB id.
                PRI_oControlToLink[PRI_oCbAccounts].Text = AppMain.GetFormattedAccountId(PRI_sAccKey);
                PopulateDuration(PRI_sExchange);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Order Placements
        private void BnDripClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Placement, including all validation and messages, happens in PlaceOrder.
                PlaceOrder();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChkMaxShowQtyCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Only visibility follows the checkbox; validateOrder still compares the Max Show
                // Qty value.
                PRI_oNmMaxShowQty.Visible = PRI_oChkMaxShowQty.Checked;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChkCancelAfterCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // The seconds label is shown and hidden with the cancel-after field.
                PRI_oNmCancelAfter.Visible = PRI_oChkCancelAfter.Checked;
                PRI_oLblSecs.Visible = PRI_oChkCancelAfter.Checked;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// This method will validat the order if the order is valid ie. if the order fulfills all the
        /// requirements.
        /// </summary>
        /// <returns>1 if the order is valid, otherwise 0</returns>
        private int validateOrder()
        {
            // Checks run in a fixed order and the first failure shows its message, focuses the
            // field and returns 0; an exception also returns 0.
            try
            {
                //Checking symbol, if not present give focus to sysmbol.
                if (PRI_sToken == null)
                {
                    pMessage("Invalid Symbol..");
                    GiveFocus(PRI_oTxtSymbol);
                    return 0;
                }
                //Checking account.
                if (PRI_oCbAccounts.SelectedItem == null)
                {
                    pMessage("Select an Account");
                    GiveFocus(PRI_oCbAccounts);
                    return 0;
                }
                //Check a valid order type is present.
                if (PRI_oCbOrderType.Text.Length == 0)
                {
                    pMessage("Select an Order Type");
                    GiveFocus(PRI_oCbOrderType);
                    return 0;
                }
                //Check if drip interval is valid
                if (PRI_oNmDpInterval.Value < 0.25M)
                {
                    pMessage("Drip interval should be at least 0.25 second");
                    GiveFocus(PRI_oNmDpInterval);
                    return 0;
                }
                //Check if drip limit price field is set
                if (PRI_oPnlDpLimit.Visible && (PRI_oCbDpPriceField.Text.Length == 0))
                {
                    pMessage("Drip limit price field not set");
                    GiveFocus(PRI_oCbDpPriceField);
                    return 0;
                }
                //Check a non-zero quantity is present.
                if (PRI_oNuOrderSize.Value <= 0)
                {
                    // An order size of 0 or less is rejected.
                    pMessage("Enter a non-zero quantity as Order Size");
                    GiveFocus(PRI_oNuOrderSize);
                    return 0;
                }

                // Max Show Qty is compared whatever the checkbox state, and this failure moves no
                // focus; a show quantity of 600 on a size of 500 is rejected.
                if (PRI_oNmMaxShowQty.Value > PRI_oNuOrderSize.Value)
                {
                    pMessage("Max Show Qty cannot be greater than Order Size");
                    return 0;
                }
                return 1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Method to attain standardization between the messages displayed on this form.
        /// </summary>
        /// <param name="sMessage"></param>
        private void pMessage(string sMessage)
        {
            try
            {
                PRI_oLblMessage.Text = sMessage;
                PRI_iMessage = 0;
                // The label is made visible only when hidden; its text is replaced every time.
                if (!PRI_oLblMessage.Visible)
                {
                    PRI_oLblMessage.Visible = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// This method provides a uniform way to give focus to different controls.
        /// </summary>
        /// <param name="oControl"></param>
        private void GiveFocus(Control oControl)
        {
            try
            {
                // An already focused control is left untouched, keeping its caret and selection.
                if (!oControl.Focused)
                {
                    EnableControl(oControl);
                    oControl.Select();
                    oControl.Focus();

                    Numeric oQntControl;

                    // Numeric controls get their whole text selected so typing replaces the old
                    // value.
                    if ((oQntControl = oControl as Numeric) != null)
                    {
                        oQntControl.SelectAllText();
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// This is a Private method to place order. This method will validate the order and then invoke
        /// the PlaceOrder2 method which will place the actual order.
        /// </summary>
        private void PlaceOrder()
        {
            try
            {
                string sToken;
                string sAccount = null;
                string sPriceExpression = string.Empty;
                string sVenue = string.Empty;
                string sRoute = string.Empty;
                //Check if order is valid
                if (validateOrder() == 0)
                {
                    return;
                }

                // Only the message text is cleared; the label's visibility is left as it is.
                PRI_oLblMessage.Text = string.Empty;
                sToken = PRI_sToken;

                // The token is checked against the market store again at placement, and one no
                // longer found there stops the order with a message.
                if (!AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    pMessage("Enter a valid symbol and exchange");
                    return;
                }

                // Route, venue and price expression go in as the empty strings declared above and
                // the account as null, with the side text and order size read from their controls.
                PlaceOrder2(sToken, sRoute, sVenue, sPriceExpression, sAccount, PRI_oCbTxnType.Text, PRI_oNuOrderSize.Value);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        #endregion
    }
}
