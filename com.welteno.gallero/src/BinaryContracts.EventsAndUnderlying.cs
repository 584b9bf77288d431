/*
 * Handles the events of a binary contracts window: a cascade of exchange, product, type and period
 * combos plus expiry tabs, where each change drops the pending board request, clears every lower
 * level and asks for the next one, ending in GetOptions for the chosen expiry. Keyboard shortcuts,
 * menus and cell clicks open linked windows for the current tokens or start a drag of the
 * underlying. Underlying market updates pass through UpdateRow into GetColumnDataU for display and
 * into SetUTradePrice, which places the trade price among the strikes through PRI_iLastIndex,
 * PRI_iNextIndex and PRI_oLastLoc; UpdateInCash then shades option cells from that position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Xceed.DockingWindows;
using System.Drawing.Drawing2D;

using com.prideren.omne;
using com.prideren.omne.om;

using Xceed.Grid;

#pragma warning disable 1591

namespace com.welteno.gallero
{
    public partial class BinaryContracts : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region Events
        /// <summary>
        /// Reacts to a selection in one of the four cascading combos. The combo is matched by
        /// reference against the form's fields, and each level resets only the levels below it
        /// before requesting its own next level, so the order is exchange, product, type, period,
        /// then expiry tabs.
        /// </summary>
        private void GetInformation(ComboBox oCombo)
        {
            try
            {
                // The outstanding board request is taken off the connection and out of PRI_oRqs
                // before anything else. This happens even when the combo text then proves empty,
                // so an empty selection still cancels the running request.
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    PRI_oRqs.Remove(PRI_oRequest);
                }

                if (oCombo == PRI_oCbExchange)
                {
                    if (!MainFrame.IsEmpty(oCombo.Text))
                    {
                        // A new exchange invalidates everything below it: the product list, the
                        // product, type and period combos (each refreshed with UpdateLink after
                        // Clear), the expiry tabs, the expiry list and the option grid.
                        PRI_oProducts.Clear();
                        PRI_oCbProduct.Clear();
                        OptionsBoard.UpdateLink(PRI_oCbProduct);
                        PRI_oCbType.Clear();
                        OptionsBoard.UpdateLink(PRI_oCbType);
                        PRI_oCbPeriod.Clear();
                        OptionsBoard.UpdateLink(PRI_oCbPeriod);
                        // The tab control is hidden before its pages are cleared, so the
                        // SelectedIndexChanged raised by the clearing meets the Visible check in
                        // TbSelectedIndexChanged and requests no options.
                        PRI_oTbExpiry.Visible = false;
                        PRI_oTbExpiry.TabPages.Clear();
                        PRI_oExpiries.Clear();
                        ClearOptGrid();

                        // Duration settings follow the exchange text and are assigned before the
                        // product request is sent.
                        AssignDuration(oCombo.Text);

                        if (PRI_oCbExchange.Text != null)
                        {
                            GetProducts(PRI_oCbExchange.Text);
                        }

                    }
                }
                else if (oCombo == PRI_oCbProduct)
                {
                    if (!MainFrame.IsEmpty(oCombo.Text))
                    {

                        // On a product change the product list is kept, since it still belongs to
                        // the same exchange; only type, period, expiries and the option grid are
                        // reset.
                        PRI_oCbType.Clear();
                        OptionsBoard.UpdateLink(PRI_oCbType);
                        PRI_oCbPeriod.Clear();
                        OptionsBoard.UpdateLink(PRI_oCbPeriod);
                        PRI_oTbExpiry.Visible = false;
                        PRI_oTbExpiry.TabPages.Clear();
                        PRI_oExpiries.Clear();
                        ClearOptGrid();
                        // Focus is moved back to the product combo after each lower-level change
                        // as well.
                        ActiveControl = PRI_oCbProduct;

                        // SelectedKey, not the display text, identifies the product in the
                        // request; without an exchange and a key no types are requested and the
                        // cleared combos stay empty.
                        if (PRI_oCbExchange.Text != null && PRI_oCbProduct.SelectedKey != null)
                        {
                            GetTypes(PRI_oCbExchange.Text, PRI_oCbProduct.SelectedKey);
                        }

                    }
                }
                else if (oCombo == PRI_oCbType)
                {
                    if (!MainFrame.IsEmpty(oCombo.Text))
                    {
                        // A type change resets the period combo, the expiry tabs and the grid,
                        // then asks for periods of this exchange, product and type.
                        PRI_oCbPeriod.Clear();
                        OptionsBoard.UpdateLink(PRI_oCbPeriod);
                        PRI_oTbExpiry.Visible = false;
                        PRI_oTbExpiry.TabPages.Clear();
                        PRI_oExpiries.Clear();
                        ClearOptGrid();
                        ActiveControl = PRI_oCbProduct;

                        if (PRI_oCbExchange.Text != null && PRI_oCbProduct.SelectedKey != null)
                            GetPeriods(PRI_oCbExchange.Text, PRI_oCbProduct.SelectedKey, PRI_oCbType.Text);
                    }
                }
                else if (oCombo == PRI_oCbPeriod)
                {
                    if (!MainFrame.IsEmpty(oCombo.Text))
                    {
                        // A period change leaves the combos alone and only rebuilds the expiry
                        // level through GetExpiries.
                        PRI_oTbExpiry.Visible = false;
                        PRI_oTbExpiry.TabPages.Clear();
                        PRI_oExpiries.Clear();
                        ClearOptGrid();
                        ActiveControl = PRI_oCbProduct;

                        if (PRI_oCbExchange.Text != null && PRI_oCbProduct.SelectedKey != null)
                            GetExpiries(PRI_oCbExchange.Text, PRI_oCbProduct.SelectedKey, PRI_oCbType.Text, PRI_oCbPeriod.Text);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed, leaving the combos in whatever partly
                // cleared state they reached.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Loads the option chain for the expiry tab the user picks. A SelectedIndex of -1 means no
        /// tab is selected, for example after all pages were removed, and nothing is requested
        /// then.
        /// </summary>
        private void TbSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oTbExpiry.SelectedIndex == -1)
                    return;

                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    PRI_oRqs.Remove(PRI_oRequest);
                }

                // Only a visible tab control leads to a request; GetInformation hides the tabs
                // while rebuilding them, so tab changes caused by that rebuild are ignored here.
                if (PRI_oTbExpiry.Visible)
                {
                    ClearOptGrid();

                    // The expiry key is fetched from PRI_oExpiries by the tab's index, so tab
                    // order must match the key order of that collection; a non-string key becomes
                    // null through the "as" cast.
                    if (PRI_oCbExchange.Text != null && PRI_oCbProduct.SelectedKey != null &&
                        PRI_oCbType.Text != null && PRI_oCbPeriod.Text != null)
                        GetOptions(PRI_oCbExchange.Text, PRI_oCbProduct.SelectedKey, PRI_oCbType.Text,
                                   PRI_oCbPeriod.Text, PRI_oExpiries.GetKey(PRI_oTbExpiry.SelectedIndex) as string);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void OnStatusOnOff(Boolean bBRDOnOff, bool bRMSOnOff) { }
        #endregion Events

        #region ExternalLink Events
        /// <summary>
        /// Ctrl+I, Ctrl+O, Ctrl+Q, Ctrl+P and Ctrl+B open the linked windows. The keys are compared
        /// for exact equality, so extra modifiers such as Shift match nothing, and the key is still
        /// passed to the base class afterwards rather than consumed. On an exception it returns
        /// true, which marks the key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == (Keys.I | Keys.Control))
                {
                    TryIBDash();
                }
                else if (oKeyData == (Keys.O | Keys.Control))
                {
                    TryAO();
                }
                else if (oKeyData == (Keys.Q | Keys.Control))
                {
                    TryQB();

                }
                else if (oKeyData == (Keys.P | Keys.Control))
                {
                    TryPA();
                }
                else if (oKeyData == (Keys.B | Keys.Control))
                {
                    TryOB();
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        private void MnuIBDashClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryIBDash();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The account shown in the dashboard is field 6 of PRI_sAccKey when an account is
        /// selected, otherwise the login's IBID; the account selection is only preset when a key
        /// exists. Both success and failure return true.
        /// </summary>
        private bool TryIBDash()
        {
            try
            {
                string sAccount = null;
                if (PRI_sAccKey != null)
                    sAccount = MainFrame.getAccountField(PRI_sAccKey, 6);
                else
                    sAccount = AppMain.PUB_oLoginDetails.sIBID;

                IBDash oLinkWindow = new IBDash(sAccount, Attached);

                if (PRI_sAccKey != null)
                    oLinkWindow.SetAccountSelection(PRI_sAccKey);

                oLinkWindow.Show();
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        private void MnuPositionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryPA();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Opens a performance analysis window for the account. When GetTokens fails nothing opens
        /// and false is returned; otherwise only the first token is used, appended to the account
        /// key to preselect a position.
        /// </summary>
        private bool TryPA()
        {
            try
            {
                ArrayList oTokens;
                if (GetTokens(out oTokens) == false) return false;
                PerformanceAnalysis oLinkWindow = new PerformanceAnalysis(PRI_sAccKey, Attached);
                string sToken;
                if (PRI_sAccKey != null)
                {
                    // An empty token list makes this index throw; the catch logs it and the method
                    // still returns true without showing the window.
                    if ((sToken = oTokens[0] as string) != null)
                        oLinkWindow.SetSelectablePosition(PRI_sAccKey + sToken);
                }
                oLinkWindow.Show();
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        private void MnuAOClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryAO();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Needs no tokens: the orders window opens for the current account key, which may be null.
        /// </summary>
        private bool TryAO()
        {
            try
            {
                ActualOrders oLinkWindow = new ActualOrders(PRI_sAccKey, Attached);
                oLinkWindow.Show();
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        private void MnuQBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryQB();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Every token from GetTokens is added to a new quote board in list order; an element that
        /// is not a string reaches AddContractToGrid as null.
        /// </summary>
        private bool TryQB()
        {
            try
            {
                ArrayList oTokens;
                if (GetTokens(out oTokens) == false) return false;
                QuoteBoard oLinkWindow = new QuoteBoard(PRI_sAccKey, Attached);
                for (int i = 0; i < oTokens.Count; i++)
                {
                    oLinkWindow.AddContractToGrid(oTokens[i] as string);
                }
                oLinkWindow.Show();
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        private void MnuShowOBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryOB();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Opens one order book per token that the market store knows, passing fields 1, 3 and 0 of
        /// its record; tokens missing from the store are skipped silently, and true is returned
        /// even when no book opened.
        /// </summary>
        private bool TryOB()
        {
            try
            {
                ArrayList oTokens;
                if (GetTokens(out oTokens) == false) return false;
                for (int i = 0; i < oTokens.Count; i++)
                {
                    if (AppMain.PUB_oMarketStore.Contains(oTokens[i] as string, out MarketRecord oMarketData))
                    {
                        NewNewOrderBook oOBoard = new NewNewOrderBook(oMarketData.Get(1), oMarketData.Get(3), null, oMarketData.Get(0), PRI_sAccKey, Attached);
                        oOBoard.ShowContained();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        /// <summary>
        /// Paints the marker for the next strike: a one pixel line just below the cell's display
        /// rectangle, only on the row whose index equals PRI_iNextIndex.
        /// </summary>
        private void oStrikPrice_OnBorderPaint(object oSender, bool bUpdated, GridPaintEventArgs oArgs)
        {
            try
            {
                DataRow oRow;

                Cell oCell = oSender as Cell;

                oRow = oCell.ParentRow as DataRow;

                if (oRow.Index == PRI_iNextIndex)
                {
                    Rectangle oRect = new Rectangle(oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width, 1);
                    // The gradient runs horizontally from the cell's back colour to the last price
                    // colour; SetSigmaBellShape with focus 0.5 and scale 1 makes the line fade
                    // from the cell colour at both ends to the full last price colour at its
                    // middle.
                    LinearGradientBrush oLineBrush = new LinearGradientBrush(oRect, oCell.BackColor, AppMain.PUB_oGlobalOptions.LastPriceColor, 0.0f, false);

                    oLineBrush.SetSigmaBellShape(.50f, 1);
                    oArgs.Graphics.FillRectangle(oLineBrush, oRect);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The shading colour in UpdateInCash is mixed from the option grid's back colour, so a
        /// change of that colour must recompute the shading.
        /// </summary>
        private void oGrid_BackColorChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateInCash();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Gives the underlying grid a background that continues the gradient of PRI_oPnlGrid. The
        /// gradient is rendered at panel size, the part lying under PRI_oPnlUlying is copied out
        /// and set as the grid's stretched background image.
        /// </summary>
        private void SetGridBitmap()
        {
            try
            {
                // A zero width or height would make the Bitmap constructor throw, so a collapsed
                // panel simply leaves the old background in place.
                if (PRI_oPnlGrid.Size.Width == 0 || PRI_oPnlGrid.Size.Height == 0)
                    return;

                Bitmap oTopBipmap;
                if ((oTopBipmap = GetTopBitmap()) == null)
                    return;

                Bitmap oBackImage = new Bitmap(PRI_oPnlUlying.Size.Width, PRI_oPnlUlying.Size.Height);

                using (oTopBipmap)
                using (Graphics oGrph = Graphics.FromImage(oBackImage))
                {
                    // The source rectangle is PRI_oPnlUlying's location and size inside the
                    // rendered gradient; the destination covers the whole new bitmap, which has
                    // the same size, so the copy is one to one.
                    oGrph.DrawImage(oTopBipmap, new Rectangle(0, 0, oBackImage.Width, oBackImage.Height),
                         new Rectangle(PRI_oPnlUlying.Location, PRI_oPnlUlying.Size), GraphicsUnit.Pixel);
                }
                // The previous background is disposed only after the new one is assigned, and the
                // reference check keeps the image now in use from being disposed.
                Image oOldImage = PRI_oGdU.BackgroundImage;
                PRI_oGdU.BackgroundImage = oBackImage;
                if (oOldImage != null && oOldImage != oBackImage)
                {
                    oOldImage.Dispose();
                }
                PRI_oGdU.BackgroundImageStyle = ImageStyle.Stretched;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Renders PRI_oPnlGrid's vertical gradient from GradientColor1 to GradientColor2 into a
        /// bitmap of the panel's size. The fill covers the form's client rectangle, and whatever
        /// lies outside the bitmap is clipped. Returns null on failure, which SetGridBitmap treats
        /// as nothing to draw.
        /// </summary>
        private Bitmap GetTopBitmap()
        {
            try
            {
                Bitmap oBitmap = new Bitmap(PRI_oPnlGrid.Width, PRI_oPnlGrid.Height);
                using (Graphics oGraphics = Graphics.FromImage(oBitmap))
                {
                    LinearGradientBrush oFilbrush = new LinearGradientBrush(PRI_oPnlGrid.ClientRectangle, PRI_oPnlGrid.GradientColor1, PRI_oPnlGrid.GradientColor2,
                        LinearGradientMode.Vertical);

                    oGraphics.FillRectangle(oFilbrush, this.ClientRectangle);
                }
                return oBitmap;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// A drag of the underlying can only start while an underlying token is set and the left
        /// button is held.
        /// </summary>
        private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;

                if (!MainFrame.IsEmpty(PRI_sUnderToken) && oArgs.Button == MouseButtons.Left)
                {
                    HandleTxtDragMouseMove(new Point(oArgs.X, oArgs.Y));

                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Starts the drag once the pointer has moved more than 3 pixels on either axis from the
        /// press point. A press at (10,10) followed by a move to (14,11) starts it, since X moved
        /// 4; a move to (13,12) does not. Returns true only when a drag was started.
        /// </summary>
        private bool HandleTxtDragMouseMove(Point oPoint)
        {
            try
            {
                // Point.Empty stands for "no press recorded", so a press exactly at (0,0) can
                // never start a drag.
                if (PRI_oMouseLocation != Point.Empty)
                {
                    if (Math.Abs(PRI_oMouseLocation.X - oPoint.X) > 3 || Math.Abs(PRI_oMouseLocation.Y - oPoint.Y) > 3)
                    {
                        // The press point is cleared before DoDragDrop, which blocks until the
                        // drop ends, so later moves of the same press do not start a second drag.
                        PRI_oMouseLocation = Point.Empty;
                        // The payload carries the symbol, the exchange, the symbol and exchange
                        // joined by the configured separator, the underlying token, a zero and
                        // this window's handle.
                        DragDropData oData = new DragDropData(PRI_sSymbol, PRI_sExchange, PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange, PRI_sUnderToken, 0, Handle.ToInt32());
                        PRI_oGdU.DoDragDrop(oData, DragDropEffects.Move);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Right click makes the clicked cell and row current in the underlying grid, marks that
        /// grid as the selected one and shows the grid menu at the cursor. A left double click
        /// opens order books, and a single left click records the press point for dragging.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;
                CellRow oRow = oCell.ParentRow;

                if (oArgs.Button == MouseButtons.Right)
                {
                    PRI_oGdU.CurrentCell = oCell;
                    PRI_oGdU.CurrentRow = oRow;

                    PRI_oGdSel = PRI_oGdU;
                    PRI_oMnuGrid.Show(PRI_oGdU, PRI_oGdU.PointToClient(MousePosition));
                }
                else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    PRI_oGdSel = PRI_oGdU;
                    TryOB();
                }
                else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Releasing the button forgets the press point, so moving without a held press
                // never drags.
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion ExternalLink Events

        /// <summary>
        /// Hides the underlying description, symbol label and symbol panel, empties their texts and
        /// sets every cell of the underlying row to null. Cell tags and previous values kept on the
        /// cells are left unchanged.
        /// </summary>
        private void ClearUnderlyingRow()
        {
            try
            {
                PRI_oLblDesc.Visible = false;
                PRI_oLblUSymbol.Visible = false;
                PRI_oPnlSymbol.Visible = false;

                PRI_oLblDesc.Text = string.Empty;
                PRI_oTxtSymbol.Text = string.Empty;

                for (int i = 0; i < PRI_oRow.Cells.Count; i++)
                {
                    PRI_oRow.Cells[i].Value = null;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Switches the underlying row to the given symbol and exchange. The token for that pair is
        /// built first, and an unchanged token returns at once, keeping the row and its
        /// registration.
        /// </summary>
        private void ProcessToken(string sSymbol, string sExchange, bool bClearExpiries = false)
        {
            try
            {
                string sToken = AppMain.generateToken(sExchange, sSymbol);

                if (PRI_sUnderToken == sToken)
                    return;

                // A tagged row is still registered under the previous symbol and exchange, so that
                // entry is removed before the row is cleared.
                if (PRI_oRow.Tag != null)
                    RemoveFromTagList(PRI_sSymbol, PRI_sExchange);

                ClearUnderlyingRow();

                // An empty symbol or exchange leaves the row blank and unregistered.
                if (MainFrame.IsEmpty(sSymbol) || MainFrame.IsEmpty(sExchange))
                    return;

                // A token already in the market store fills the row at once and is registered;
                // otherwise a symbol lookup is requested, and FindSymbol's result is stored in
                // PRI_bSymRqSent so no further lookup goes out while it is true.
                if (AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    PopulateRow(sToken, PRI_oRow, bClearExpiries);
                    AddToTagList(sSymbol, sExchange, sToken);
                }
                else
                {
                    if (PRI_bSymRqSent == false)
                        PRI_bSymRqSent = PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, null, true, false);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Applies one market update to the underlying row: only fields whose raw value changed are
        /// recoloured and reformatted, and the previous values used for up and down colouring live
        /// in a Deltas object attached to the row.
        /// </summary>
        private void UpdateRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                Color oColor;
                string sFirstColumnData, sOmnequeColumnData;
                int iPosition;
                CustomValueCell oCell;

                string sResult;
                Deltas oDeltas;

                // The Deltas object is kept in the Tag of the offer price cell and created on
                // first use, so it lives as long as that cell.
                if ((oDeltas = oRow.Cells[GDHOFFERPRICE].Tag as Deltas) == null)
                {
                    oDeltas = new Deltas();
                    oRow.Cells[GDHOFFERPRICE].Tag = oDeltas;
                }

                // Only the first character of field 15 is tracked. With "-0.25" followed by "0.50"
                // it changes from '-' to '0', and the six last, size, change, tick and volume
                // cells are recoloured; "-0.25" followed by "-0.50" keeps '-' and changes no
                // colour.
                sFirstColumnData = oMktData.Get(15);
                if (sFirstColumnData.Length > 0 && oDeltas.cLastNetChange != sFirstColumnData[0])
                {
                    oDeltas.cLastNetChange = sFirstColumnData[0];
                    SetCellColorNC(oDeltas, oRow, GDHLASTPRICE);
                    SetCellColorNC(oDeltas, oRow, GDHLASTSIZE);
                    SetCellColorNC(oDeltas, oRow, GDHNETCHANGE);
                    SetCellColorNC(oDeltas, oRow, GDHPCCHANGE);
                    SetCellColorNC(oDeltas, oRow, GDHTICKCHANGE);
                    SetCellColorNC(oDeltas, oRow, GDHTOTALVOL);
                }

                for (int i = 0, Count = PRI_oGdU.Columns.Count; i < Count; i++)
                {
                    oCell = oRow.Cells[i] as CustomValueCell;

                    // Each column's Tag holds the market field it shows; -1 marks a column with no
                    // field, which is skipped.
                    iPosition = (int)oCell.ParentColumn.Tag;

                    if (iPosition != -1)
                    {
                        if (IsUpdatableField(iPosition))
                        {
                            sOmnequeColumnData = oMktData.Get(iPosition);

                            // PUB_sPrevValue holds the last raw string, not the formatted text, so
                            // comparisons stay valid even though the displayed value is
                            // tick-formatted.
                            if (sOmnequeColumnData != oCell.PUB_sPrevValue)
                            {
                                switch (iPosition)
                                {
                                    case 8:

                                        // Field 8 moves the strike marker, but only once strikes
                                        // are loaded and only for a non-empty value that differs
                                        // from the last price already placed.
                                        if (PRI_dStrikes != null)
                                        {
                                            sResult = oMktData.Get(iPosition);
                                            if (sResult.Length != 0 && sResult != PRI_sLastPrice)
                                                SetUTradePrice(sResult);
                                        }
                                        break;

                                    case 24:
                                        // Tick, ask and bid fields are coloured against the
                                        // matching Deltas member, passed by ref so SetCellColor
                                        // can update the stored previous value.
                                        SetCellColor(sOmnequeColumnData, ref oDeltas.sTick, oCell, oRow);
                                        break;

                                    case 6:
                                        SetCellColor(sOmnequeColumnData, ref oDeltas.dAskPrice, oCell, oRow);
                                        break;

                                    case 7:
                                        SetCellColor(sOmnequeColumnData, ref oDeltas.iAskSize, oCell, oRow);
                                        break;

                                    case 4:
                                        SetCellColor(sOmnequeColumnData, ref oDeltas.dBidPrice, oCell, oRow);
                                        break;

                                    case 5:
                                        SetCellColor(sOmnequeColumnData, ref oDeltas.iBidSize, oCell, oRow);
                                        break;

                                    case 62:
                                        oColor = GetMarketModeColor(oMktData.Get(62));
                                        if (oCell.ForeColor != oColor)
                                            oCell.ForeColor = oColor;
                                        break;
                                }

                                oCell.PUB_sPrevValue = sOmnequeColumnData;
                                oCell.Value = GetColumnDataU(sToken, oMktData, sOmnequeColumnData, iPosition);
                            }
                            else
                            {
                                // When a bid or ask field arrives unchanged, any highlight from
                                // the last change is removed: the colour goes back to the row's
                                // and the tag is set to Static, so a highlight lasts only until
                                // such an unchanged update.
                                switch (iPosition)
                                {
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 7:
                                        if (oCell.ForeColor != oRow.ForeColor)
                                        {
                                            oCell.ResetForeColor();
                                            oCell.Tag = MarketPrice.Static;
                                        }
                                        break;
                                }
                            }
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
        /// Turns one raw market field into display text. An empty raw value gives an empty string;
        /// price fields are formatted through CalTick according to the field, volume fields through
        /// GetDisplayVolume with the separator setting, field 18 becomes a date-time string, and
        /// all other fields are shown raw.
        /// </summary>
        public string GetColumnDataU(string sToken, MarketRecord oMktData, string sResult, int iPosition)
        {
            try
            {
                string sColumnData = String.Empty;

                if (sResult.Length != 0)
                {
                    if (IsPriceField(iPosition))
                    {
                        // If a price formatter throws, the raw value is shown instead, so one bad
                        // value does not blank the cell.
                        try
                        {
                            switch (iPosition)
                            {
                                case 77:
                                    sColumnData = CalTick.GetInTickFormatOp(sToken, sResult, null);
                                    break;

                                case 6:
                                    sColumnData = CalTick.GetInTickFormat(sToken, true, sResult);
                                    break;

                                case 100:
                                    sColumnData = CalTick.GetPriceInTicks(sToken, sResult);
                                    break;

                                case 15:
                                    sColumnData = CalTick.GetInTickFormatForNetChange(sToken, sResult);
                                    break;

                                case 50:
                                    sColumnData = CalTick.GetInTickFormat(sToken, sResult);
                                    // Field 50 is shown as its tick-formatted value with the raw
                                    // value of field 51 appended directly after it.
                                    sColumnData += oMktData.Get(51);
                                    break;

                                case 110:
                                case 115:
                                    sColumnData = CalTick.GetInLFormat(sToken, sResult);
                                    break;

                                default:
                                    sColumnData = CalTick.GetInTickFormat(sToken, sResult);
                                    break;
                            }
                        }
                        catch
                        {
                            sColumnData = sResult;
                        }
                    }
                    else if (IsVolumeField(iPosition))
                    {
                        sColumnData = MarketDataStore.GetDisplayVolume(oMktData, sResult, PRI_bSeparators);
                    }
                    else
                    {
                        switch (iPosition)
                        {
                            case 18:
                                sColumnData = AppMain.GetDateTimeFromBOE(sResult);
                                break;
                            case 2:
                                sColumnData = sResult;
                                break;
                            default:
                                sColumnData = sResult;
                                break;
                        }
                    }
                }

                return sColumnData;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return string.Empty;
            }
        }


        /// <summary>
        /// Older update path: every updatable column is reformatted on each call through
        /// GetColumnData, and the cell is written only when its text differs.
        /// </summary>
        private void UpdateRow_Old(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                Color oColor, oModeColor;
                string sColumnData = oMktData.Get(15);
                string sOmnequeColumnData;
                int iPosition;
                Cell oCell;
                MarketPrice oPrice;

                // The sign of field 15 selects one colour and tag for all net change columns:
                // "-1.5" gives the negative colour with NetChangeDown, while "0" or "1.5" gives
                // the positive colour with NetChangeUp.
                if (sColumnData.StartsWith("-"))
                {
                    oColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColorMQ;
                    oPrice = MarketPrice.NetChangeDown;
                }
                else
                {
                    oColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColorMQ;
                    oPrice = MarketPrice.NetChangeUp;
                }

                for (int i = 0, Count = PRI_oGdU.Columns.Count; i < Count; i++)
                {
                    iPosition = (int)PRI_oGdU.Columns[i].Tag;
                    if (IsUpdatableField(iPosition))
                    {
                        oCell = oRow.Cells[i];
                        sColumnData = GetColumnData(sToken, oMktData, iPosition);
                        switch (iPosition)
                        {
                            case 8:
                                if (PRI_dStrikes != null)
                                {
                                    sOmnequeColumnData = oMktData.Get(iPosition);
                                    if (sOmnequeColumnData.Length != 0 && sOmnequeColumnData != PRI_sLastPrice)
                                        SetUTradePrice(sOmnequeColumnData);
                                }
                                if (oCell.ForeColor != oColor)
                                {
                                    oCell.ForeColor = oColor;
                                    oCell.Tag = oPrice;
                                }
                                break;


                            case 9:
                            case 14:
                            case 15:
                            case 61:
                                if (oCell.ForeColor != oColor)
                                {
                                    oCell.ForeColor = oColor;
                                    oCell.Tag = oPrice;
                                }
                                break;

                            case 6:
                                // Bid and ask cells take their colour from the separate fields 34
                                // to 37 rather than from their own values.
                                SetCellColor(oMktData.Get(36), oCell, oRow);
                                break;
                            case 7:
                                SetCellColor(oMktData.Get(37), oCell, oRow);
                                break;

                            case 4:
                                SetCellColor(oMktData.Get(34), oCell, oRow);
                                break;
                            case 5:
                                SetCellColor(oMktData.Get(35), oCell, oRow);
                                break;

                            case 62:
                                oModeColor = GetMarketModeColor(oMktData.Get(62));
                                if (oCell.ForeColor != oModeColor)
                                    oCell.ForeColor = oModeColor;
                                break;
                        }

                        if (sColumnData != (string)oCell.Value)
                        {
                            oCell.Value = sColumnData;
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
        /// Locates the underlying trade price among PRI_dStrikes, which the comparisons treat as
        /// descending, so index 0 is the highest strike. PRI_iLastIndex and PRI_oLastLoc record the
        /// result (Full when equal to that strike, Top when the price lies above it),
        /// PRI_iNextIndex marks the strike just above, and the old marker cells are invalidated
        /// before new ones are set.
        /// </summary>
        private void SetUTradePrice(string sPrice)
        {
            try
            {
                double dPrice;
                int iIndex, iLastIndex;
                bool bReSort = false, bInvalidateCurrentCell = false, bReCalculateCashLevel = false;
                bool bInitializing = false;

                if (string.IsNullOrEmpty(sPrice))
                    return;

                // A null last price means this is the first price, and the grid is centred on it
                // at the end.
                if (PRI_sLastPrice == null)
                    bInitializing = true;

                // Without PRI_dF2Q nothing is stored, so the first-price flag is still set on the
                // next call.
                if (PRI_dF2Q == null)
                    return;

                PRI_sLastPrice = sPrice;
                int iLength = PRI_dStrikes.Length - 1;
                // The price is scaled into strike units. "101.5" with PRI_dF2Q 100 gives 10150. A
                // string that does not parse under the current culture throws and is logged.
                dPrice = Convert.ToDouble(sPrice) * ((double)PRI_dF2Q);

                // Used to shortcircuit checks.
                if (PRI_iLastIndex != -1)
                {
                    // Return if price matches last inserted index or method will CPU spin
                    if (PRI_iLastIndex == 0 && dPrice > PRI_dStrikes[0])
                    {
                        if (PRI_oLastLoc == LastLoc.Top)
                            return;
                        else
                            PRI_oLastLoc = LastLoc.Top;
                    }
                    if (PRI_iLastIndex >= iLength && dPrice < PRI_dStrikes[iLength])
                    {
                        if (PRI_oLastLoc == LastLoc.Bottom)
                            return;
                        else
                            PRI_oLastLoc = LastLoc.Bottom;
                    }

                    // iIndex is the strike just above the last one, clamped to 0 at the top of the
                    // list.
                    if ((iIndex = PRI_iLastIndex - 1) < 0)
                        iIndex = 0;

                    if (PRI_iLastIndex > iLength)
                    {
                        bReSort = true;
                    }
                    else if (dPrice < PRI_dStrikes[iIndex] && dPrice > PRI_dStrikes[PRI_iLastIndex])
                    {
                        if (PRI_oLastLoc == LastLoc.Top)
                            return;
                        else
                            PRI_oLastLoc = LastLoc.Top;

                        InvalidatePreviousCell(ref PRI_iNextIndex);

                        PRI_iNextIndex = iIndex;
                        bInvalidateCurrentCell = true;
                    }
                    else if (dPrice == PRI_dStrikes[iIndex])
                    {
                        InvalidatePreviousCell(ref PRI_iLastIndex, ref PRI_oLastLoc);
                        InvalidatePreviousCell(ref PRI_iNextIndex);

                        PRI_iLastIndex = iIndex;
                        PRI_oLastLoc = LastLoc.Full;
                        bInvalidateCurrentCell = true;
                    }
                    else if (dPrice == PRI_dStrikes[PRI_iLastIndex])
                    {
                        if (PRI_oLastLoc == LastLoc.Full)
                            return;
                        else
                            PRI_oLastLoc = LastLoc.Full;

                        InvalidatePreviousCell(ref PRI_iNextIndex);
                        bInvalidateCurrentCell = true;
                    }
                    else
                    {
                        bReSort = true;
                    }
                }
                else
                {
                    bReSort = true;
                }

                if (bReSort)
                {
                    InvalidatePreviousCell(ref PRI_iLastIndex, ref PRI_oLastLoc);
                    InvalidatePreviousCell(ref PRI_iNextIndex);

                    // With the descending comparer, a negative result is the complement of the
                    // index of the first strike below the price. In {110,105,100,95}, 102 gives
                    // ~2, so last index 2, Top, next index 1; 115 gives ~0, so index 0, Top, with
                    // no next index assigned; 90 gives ~4, one past the last strike.
                    iLastIndex = Array.BinarySearch(PRI_dStrikes, dPrice, PRI_oDescCompare);

                    if (iLastIndex < 0)
                    {
                        PRI_oLastLoc = LastLoc.Top;
                        PRI_iLastIndex = ~iLastIndex;
                        // LastIndex - 1 is the 'next strike' when the location is LastLoc.Top
                        if (PRI_iLastIndex > 0)
                            PRI_iNextIndex = PRI_iLastIndex - 1;
                    }
                    else
                    {
                        PRI_oLastLoc = LastLoc.Full;
                        PRI_iLastIndex = iLastIndex;
                    }
                }

                // Both marker rows are repainted on every call that gets this far, including when
                // only the next-strike marker moved.
                InvalidateCell(PRI_iLastIndex);
                InvalidateCell(PRI_iNextIndex);

                if (bReSort || bInvalidateCurrentCell)
                {
                    // Shading is recomputed only when the placement row or location changed.
                    UpdateInCash();
                }

                if (bInitializing)
                    PositionCenter();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Shades option cells by their row's position relative to the placed price. Row indexes
        /// are taken as strike indexes, so the data rows must follow PRI_dStrikes. Nothing happens
        /// before a price has been placed.
        /// </summary>
        private void UpdateInCash()
        {
            try
            {
                if (PRI_iLastIndex == -1)
                    return;

                // Call and put bid and ask columns are never shaded; the put columns are told
                // apart by a trailing space in their names. A missing name gives -1, which
                // excludes no column.
                int iBidIndex = PRI_oGdOptions.Columns.IndexOf("Bid");
                int iAskIndex = PRI_oGdOptions.Columns.IndexOf("Ask");
                int iBidPutIndex = PRI_oGdOptions.Columns.IndexOf("Bid ");
                int iAskPutIndex = PRI_oGdOptions.Columns.IndexOf("Ask ");

                // The shading colour is mixed from the grid's current back colour and dark grey,
                // so it follows theme changes through oGrid_BackColorChanged.
                Color oItmColor = colorMixer(PRI_oGdOptions.BackColor, Color.FromArgb(64, 64, 64));

                for (int iRow = 0, iRows = PRI_oGdOptions.DataRows.Count, iCols = PRI_oGdOptions.Columns.Count; iRow < iRows; iRow++)
                {
                    // Rows above the price, plus the placed row when the price equals its strike,
                    // get plain call cells and shaded put cells; all lower rows get the reverse.
                    // With {110,105,100,95} and price 102 (index 2, Top) rows 0 and 1 shade puts
                    // and rows 2 and 3 shade calls; at price 100 (Full) rows 0 to 2 shade puts.
                    if ((iRow < PRI_iLastIndex) || (iRow == PRI_iLastIndex && PRI_oLastLoc == LastLoc.Full))
                    {
                        for (int iCol = 0; iCol < iCols; iCol++)
                        {
                            // Columns before PRI_iCallEnd are the call side and columns from
                            // PRI_iPutStart on are the put side; columns between the two are left
                            // untouched.
                            if (iCol < PRI_iCallEnd && iCol != iBidIndex && iCol != iAskIndex)
                            {
                                PRI_oGdOptions.DataRows[iRow].Cells[iCol].ResetBackColor();
                            }
                            else if (iCol >= PRI_iPutStart && iCol != iBidPutIndex && iCol != iAskPutIndex)
                            {
                                PRI_oGdOptions.DataRows[iRow].Cells[iCol].BackColor = oItmColor;
                            }
                        }
                    }
                    else
                    {
                        for (int iCol = 0; iCol < iCols; iCol++)
                        {
                            if (iCol < PRI_iCallEnd && iCol != iBidIndex && iCol != iAskIndex)
                            {
                                PRI_oGdOptions.DataRows[iRow].Cells[iCol].BackColor = oItmColor;
                            }
                            else if (iCol >= PRI_iPutStart && iCol != iBidPutIndex && iCol != iAskPutIndex)
                            {
                                PRI_oGdOptions.DataRows[iRow].Cells[iCol].ResetBackColor();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
