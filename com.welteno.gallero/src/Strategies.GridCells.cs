/*
 * Handles cell events, painting and setup for the form's two grids, and holds the state of the
 * current underlying. PRI_oRow is a single header value row that shows the underlying; each leg
 * row in PRI_oGdO carries a token in its Tag, and that token keys a CellData in PRI_oLegs. Edits
 * to Price and Ratio cells write into that CellData and then call UpdateLimit or UpdateOrders.
 * Mouse handlers open the context menu, react to double-clicks and start a drag of the underlying,
 * and drops pass the entered symbol to ProcessToken. AddToTagList and RemoveFromTagList set and
 * clear the underlying fields as a group, and every non-empty method logs exceptions through
 * addToLog instead of rethrowing them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils.Collections;
using Xceed.Grid.Editors;
using com.prideren.omne.priceformat;

using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        /// <summary>
        /// Commits the price editor's text when editing ends. The cell value is reset to empty
        /// first, so it stays empty if the row has no token, the token is not in PRI_oLegs, or a
        /// later step throws.
        /// </summary>
        private void oPriceCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                // The text comes from the shared DomainUpDown editor, not from the event
                // arguments.
                string sClosestPrice = PRI_oDuPrice.Dm.Text;
                oArgs.NewValue = string.Empty;

                CellRow oRow = (CellRow)(oSender as Cell).ParentRow;
                string sToken;
                if ((sToken = (oRow as GridElement).Tag as string) != null)
                    if (PRI_oLegs.ContainsKey(sToken))
                    {
                        CellData oRowData = PRI_oLegs[sToken];
                        // The API-format string becomes the stored limit, while the cell shows the
                        // tick-format string built from it.
                        string sPrice = MainFrame.GetInAPIFormat(sToken, sClosestPrice);
                        oArgs.NewValue = CalTick.GetInTickFormat(sToken, sPrice);
                        // If parsing fails, dPrice stays 0, so unparseable text sets the limit to
                        // 0 whenever the old limit was not 0.
                        double.TryParse(sPrice, out double dPrice);
                        // UpdateLimit runs only when the parsed value differs from the stored one,
                        // so an unchanged edit triggers no recalculation.
                        if (oRowData.dLimit != dPrice)
                        {
                            oRowData.dLimit = dPrice;
                            UpdateLimit();
                        }
                    }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Fills the shared price editor's list from the cell's current text before the editor
        /// opens.
        /// </summary>
        private void oPriceCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                PopulatePrice(PRI_oDuPrice.Dm, (oSender as Cell).Value as string);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Rebuilds the list in a fixed order (FIRST, the given price, LAST, ZERO, EMPTY) and then
        /// selects the given price, so spinning up or down from it reaches the fixed entries.
        /// </summary>
        public static void PopulatePrice(DomainUpDown oUpDown, string sPrice)
        {
            try
            {
                oUpDown.SelectedItem = Strategies.EMPTY;
                oUpDown.Items.Clear();
                oUpDown.Items.Add(Strategies.FIRST);
                oUpDown.Items.Add(sPrice);
                oUpDown.Items.Add(Strategies.LAST);
                oUpDown.Items.Add(Strategies.ZERO);
                oUpDown.Items.Add(Strategies.EMPTY);
                oUpDown.SelectedItem = sPrice;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// After a ratio edit, UpdateQty recomputes Qty and returns the signed ratio, and its sign
        /// picks the row colour. For example, a ratio of -2 with a quantity of 5 gives Qty 10 and
        /// the sell colour, and a ratio of 0 gives the inactive colour.
        /// </summary>
        private void oRatioCell_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                CellRow oRow = (CellRow)(oSender as Cell).ParentRow;
                int iVal = UpdateQty(oRow);

                if (iVal < 0)
                    (oRow as GridElement).ForeColor = AppMain.PUB_oGlobalOptions.SellColor;
                else if (iVal > 0)
                    (oRow as GridElement).ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;
                else
                    (oRow as GridElement).ForeColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;

                // This runs even for rows without a token, because the colour change above applies
                // to those rows too.
                UpdateClickableColors();

                string sToken;
                if ((sToken = (oRow as GridElement).Tag as string) != null)
                {
                    // Only rows tagged with a token have a CellData to update.
                    UpdateRatio(sToken, oRow);
                    UpdateStrikeHighlight();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Copies the Ratio cell into the leg's CellData. When bUpdateTotals is false, the new
        /// ratio is stored but UpdateOrders is not called, which leaves that call to the caller.
        /// </summary>
        private void UpdateRatio(string sToken, CellRow oRow, bool bUpdateTotals = true)
        {
            try
            {
                if (sToken == null || oRow == null)
                    return;

                if (PRI_oLegs.ContainsKey(sToken))
                {
                    CellData oRowData = PRI_oLegs[sToken];
                    // int.Parse throws on null or non-numeric text; the exception is logged and
                    // the stored ratio keeps its old value.
                    int iRatio = int.Parse(oRow.Cells["Ratio"].Value as String);
                    if (oRowData.iRatio != iRatio)
                    {
                        oRowData.iRatio = iRatio;
                        if(bUpdateTotals)
                            UpdateOrders();
                    }
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Sets Qty to the absolute ratio times the quantity spinner, with the spinner value cast
        /// to int, which truncates it. For example, a ratio of -3 with a spinner of 4 gives Qty 12
        /// and returns -3. If parsing fails, Qty keeps its old value and the method returns 0, so
        /// the caller shows the row as inactive.
        /// </summary>
        private int UpdateQty(CellRow oRow)
        {
            try
            {
                int iRatio = int.Parse(oRow.Cells["Ratio"].Value as String);

                oRow.Cells["Qty"].Value = (Math.Abs(iRatio) * (int)PRI_oNmQty.Value);

                return iRatio;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
            return 0;
        }

        /// <summary>
        /// The image cell removes the row it belongs to.
        /// </summary>
        public void GdImageCellClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;                
                RemoveRow(oCell.ParentRow);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Keeps the underlying header row's text colour matched to the colour the base class
        /// applies.
        /// </summary>
        protected override void ApplyForeColor(Control oControl, Color oColor)
        {
            try
            {
                base.ApplyForeColor(oControl, oColor);
                PRI_oRow.ForeColor = oColor;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// PRI_oRow's font is reset before the base call so that it takes the new font, and is then
        /// made bold. The header heights that AdjustScrollLocation reads can change with the font,
        /// so the scroll controls are repositioned afterwards.
        /// </summary>
        protected override void ApplyFont(Font oFont)
        {
            try
            {
                PRI_oRow.ResetFont();
                base.ApplyFont(oFont);
                PRI_oRow.Font = new Font(PRI_oRow.Font, FontStyle.Bold);
                AdjustScrollLocation();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Places the left and right scroll buttons just under the fixed header row and the first
        /// header row. It returns without moving anything when there is no header row, when the
        /// header has zero height, or when the buttons plus a 4-pixel margin would reach past
        /// PRI_oGpDiv1's top. For example, heights of 20 and 18 give 38; a 16-pixel button needs 58
        /// to be no more than the divider top, and each button then sits at the panel top plus 40.
        /// </summary>
        private void AdjustScrollLocation()
        {
            try
            {
                int iGpDiv1Top = PRI_oGpDiv1.Top;

                if (PRI_oGdU.HeaderRows.Count == 0)
                    return;

                if (PRI_oGdU.HeaderRows[0].Height == 0)
                    return;

                // FixedHeaderRows is read without a count check; if it is empty, the exception is
                // logged and nothing moves.
                int iGOne = PRI_oGdU.FixedHeaderRows[0].Height + PRI_oGdU.HeaderRows[0].Height;
                int iSl = iGOne + PRI_oBnSLeft.Height + 4;

                if (iSl > iGpDiv1Top)
                    return;

                PRI_oBnSLeft.Top = PRI_oPnlGrid.Top + iGOne + 2;
                PRI_oBnSRight.Top = PRI_oPnlGrid.Top + iGOne + 2;
                // Centres the panel's top on the button's vertical midpoint. Math.Round rounds
                // halves to even, so 40 + 17/2 = 48.5 becomes 48.
                PRI_oPnlHzScrollGd.Top = (int)Math.Round(PRI_oBnSRight.Top + (double)PRI_oBnSRight.Height / 2);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// A left-button move can start a drag only when an underlying token is loaded.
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
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Starts a drag once the pointer is more than 3 pixels from the press point that
        /// oCell_MouseDown stored, on either axis. Point.Empty means no press is pending, so a
        /// press exactly at (0,0) is ignored. Clearing the point before the drag lets each press
        /// start at most one drag. Returns true only when a drag was started.
        /// </summary>
        private bool HandleTxtDragMouseMove(Point oPoint)
        {
            try
            {
                if (PRI_oMouseLocation != Point.Empty)
                {
                    if (Math.Abs(PRI_oMouseLocation.X - oPoint.X) > 3 || Math.Abs(PRI_oMouseLocation.Y - oPoint.Y) > 3)
                    {
                        PRI_oMouseLocation = Point.Empty;
                        // The payload carries the symbol, the exchange, the two joined by the
                        // configured separator, the underlying token, 0 and this window's handle.
                        DragDropData oDragData = new DragDropData(PRI_sSymbol, PRI_sExchange, PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange, PRI_sUnderToken, 0, this.Handle.ToInt32());
                        // DoDragDrop does not return until the drop operation ends.
                        PRI_oGdU.DoDragDrop(oDragData, DragDropEffects.Move); return true;
                    }
                }
                return false;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return false; }
        }

        /// <summary>
        /// A right-click makes the clicked cell and row current, marks PRI_oGdU as the selected
        /// grid, shows two menu items and opens the grid menu at the cursor. A double-click calls
        /// TryOB. A single left click records the point used for the drag threshold. The first
        /// click of a double-click arrives with Clicks == 1, so it also records a point.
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
                    PRI_oGdU.CurrentRow = (Row)oRow;
                    PRI_oGdSel = PRI_oGdU;
                    PRI_oMnuSep51.Visible = true;
                    PRI_oMnuShowSepVol.Visible = true;
                    PRI_oMnuGrid.Show(PRI_oGdU, (PRI_oGdU).PointToClient(MousePosition));
                }
                else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    PRI_oGdSel = PRI_oGdU;
                    TryOB();
                }
                else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Clearing the point on release means that a later move without a new press cannot
                // start a drag.
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Shows the move cursor only for DragDropData whose token is present and is not the
        /// literal invalid-symbol text; everything else shows no-drop.
        /// </summary>
        private void oCell_DragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }

                DragDropData oDragData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
                if (oDragData.Token == null || (string)oDragData.Token == "Invalid Symbol..")
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }
                oArgs.Effect = DragDropEffects.Move;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// The drop repeats the DragOver checks, then loads the entered symbol through
        /// ProcessToken. A drop with no entered symbol does nothing.
        /// </summary>
        private void oCell_DragDrop(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }

                DragDropData oDragData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
                if (oDragData.Token == null || (string)oDragData.Token == "Invalid Symbol..")
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }

                if (oDragData.EnteredSym != null)
                    ProcessToken(oDragData.EnteredSym);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Draws a 1-pixel vertical line on the left edge of cells at visible index 1. The line is
        /// drawn only when PRI_oGdO's VtLine is set, but it uses the colour of the cell's own grid,
        /// and the extra 4 pixels extend it past the client height.
        /// </summary>
        private void oCell_UnPaint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Cell oCell = (oSender as Cell);
                GridEx oGrid = ((oCell as GridElement).GridControl as GridEx);
                if (oCell.ParentColumn.VisibleIndex != 1)
                    return;

                if (PRI_oGdO.VtLine)
                {
                    SolidBrush oBrush = new SolidBrush(oGrid.VtColor);
                    oArgs.Graphics.FillRectangle(oBrush, 0, 0, 1, oArgs.ClientRectangle.Height + 4);
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Same line as above, but for visible index 0, and both the flag and the colour come from
        /// the cell's own grid. StylizeGrid attaches this handler to every data cell template.
        /// </summary>
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Cell oCell = (oSender as Cell);
                GridEx oGrid = ((oCell as GridElement).GridControl as GridEx);
                if (oCell.ParentColumn.VisibleIndex != 0)
                    return;

                if (oGrid.VtLine)
                {
                    SolidBrush oBrush = new SolidBrush(oGrid.VtColor);
                    oArgs.Graphics.FillRectangle(oBrush, 0, 0, 1, oArgs.ClientRectangle.Height + 4);
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void oCell_DragLeave(object oSender, EventArgs oArgs) { }

        /// <summary>
        /// Switches the underlying only when the token changes, so repeated calls for the same
        /// token do not subscribe again. PRI_sRealSymbol defaults to sSymbol and is replaced by the
        /// record's real symbol when the market record is fake. If the token is not in the market
        /// store, PRI_sSymCurr keeps its previous value.
        /// </summary>
        public void AddToTagList(string sSymbol, string sExchange, string sToken)
        {
            try
            {
                if (PRI_sUnderToken != sToken)
                {
                    ChangeUSubCount(sSymbol, sExchange, WatchNature.Subscribe);
                    PRI_sSymbol = sSymbol;
                    PRI_sExchange = sExchange;
                    PRI_sUnderToken = sToken;
                    PRI_oRow.Tag = sToken;
                    PRI_sRealSymbol = sSymbol;
                    if (AppMain.PUB_oMarketStore.Contains(sToken, out MarketRecord oMr))
                    {
                        if (oMr.IsFake())
                            PRI_sRealSymbol = oMr.RealSymbol;
                        PRI_sSymCurr = oMr.Get(31);
                    }
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Reverses AddToTagList. It unsubscribes without checking that the arguments match the
        /// current underlying, then clears every underlying field and PRI_sMode.
        /// </summary>
        public void RemoveFromTagList(string sSymbol, string sExchange)
        {
            try
            {
                ChangeUSubCount(sSymbol, sExchange, WatchNature.UnSubscribe);
                PRI_sSymbol = null; PRI_sRealSymbol = null; PRI_sSymCurr = null; PRI_sExchange = null; PRI_sUnderToken = null;
                PRI_oRow.Tag = null;
                PRI_sMode = null;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void oCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        { }

        /// <summary>
        /// Turns off sorting on every column. The header value row is created, added and given its
        /// events before oGrid.Init runs, and PRI_oRow is set here, which ApplyFont and
        /// AddToTagList rely on.
        /// </summary>
        private void InitUGrid(GridEx oGrid)
        {
            try
            {
                oGrid.AllowDrop = true;
                oGrid.Dock = DockStyle.Fill;
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Transparent;
                oGrid.BorderStyle = BorderStyle.None;
                oGrid.BackColor = Color.Black;
                oGrid.ForeColor = Color.Black;
                oGrid.IsValueRow = true;
                oGrid.RowSelectorPane.Visible = false;
                oGrid.ScrollBars = GridScrollBars.Both;

                foreach (Column oCol in oGrid.Columns)
                    oCol.CanBeSorted = false;

                if (oGrid.FixedHeaderRows.Count > 0)
                    oGrid.FixedHeaderRows[0].ForeColor = Color.Black;

                PRI_oRow = new CustomValueRow();
                oGrid.HeaderRows.Add(PRI_oRow);
                ApplyUEvents(PRI_oRow);
                oGrid.Init();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Styles a grid dark with bold text and grey grid lines, and makes it read-only. The paint
        /// handlers are attached to the data row template's cells, so they apply to rows created
        /// from that template.
        /// </summary>
        private void StylizeGrid(GridEx oGd)
        {
            try
            {
                oGd.Font = new Font(Font, FontStyle.Bold);
                oGd.BackColor = Color.Black;
                oGd.DataRowTemplate.ForeColor = Color.White;

                oGd.VtColor = oGd.HzColor = Color.FromArgb(51, 51, 51);
                oGd.VtLine = true;
                oGd.HzLine = true;
                oGd.DataRowTemplate.ForeColor = Color.White;
                oGd.ReadOnly = true;
                oGd.CustomRowThumb = true;
                oGd.DataRowTemplate.CanBeSelected = false;
                oGd.RowSelectorPane.BackColor = oGd.BackColor;
                // If the fixed header row is not an MgrRowInd, oMR is null; the exception is
                // logged and the rest of the styling is skipped.
                MgrRowInd oMR = oGd.FixedHeaderRows[0] as MgrRowInd;
                oMR.SetTransparent(true);
                oMR.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint2);
                foreach (Xceed.Grid.ColumnManagerCell oCell in oMR.Cells)
                    oCell.ForeColor = Color.White;

                foreach (DataCell dc in oGd.DataRowTemplate.Cells)
                {
                    dc.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    dc.Paint += new GridPaintEventHandler(oCell_Paint);
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Clears the row selector to PRI_oGrid's back colour, then draws a yellow gradient
        /// triangle for the current row. For example, a 20 by 16 selector gets the points (2,2),
        /// (14,8) and (2,14).
        /// </summary>
        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                RowSelector oRowSlt = oSender as RowSelector;
                CellRow oRow = oRowSlt.Row as CellRow;
                Brush oBrush;
                Rectangle oRect;
                oBrush = new SolidBrush(PRI_oGrid.BackColor);
                oRect = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);

                if (oRow.IsCurrent)
                {
                    oRect = new Rectangle(-1, 0, (int)((double)oArgs.ClientRectangle.Width / 2), oArgs.ClientRectangle.Height);
                    // The gradient runs vertically (90 degrees) over the left half of the
                    // selector.
                    System.Drawing.Drawing2D.LinearGradientBrush oLinearBrush = new System.Drawing.Drawing2D.LinearGradientBrush(oRect, Color.Yellow, PRI_oGrid.BackColor, 90f);
                    // Sets the blend's focus at the middle of the gradient.
                    oLinearBrush.SetSigmaBellShape(0.5f, 0.5f);
                    oArgs.Graphics.FillPolygon(oLinearBrush,
                        new Point[]{
                                        new Point(2, 2),
                                        new Point(oArgs.ClientRectangle.Width - 6, (int)((double)oArgs.ClientRectangle.Height / 2)),
                                        new Point(2, oArgs.ClientRectangle.Height - 2)
                                    }
                        );
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Paints the header row selector in the back colour of its own grid, 2 pixels past the top
        /// and the bottom.
        /// </summary>
        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                RowSelector oRowSlt = oSender as RowSelector;
                GridControl oGridControl = oRowSlt.GridControl;
                Brush oBrush;
                Rectangle oRect;
                oBrush = new SolidBrush(oGridControl.BackColor);
                
                oRect = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Sets up the legs grid. Each editable column gets its own custom editor, the ratio
        /// spinner is limited to -9999 through 9999, and the total row is added before Init.
        /// </summary>
        private void InitOGrid(GridEx oGrid)
        {
            try
            {
                oGrid.ReadOnly = true;
                oGrid.Dock = DockStyle.Fill;
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Gray;
                oGrid.BorderStyle = BorderStyle.None;

                foreach (Column oCol in oGrid.Columns)
                    oCol.VisibleIndexChanged += new EventHandler(oCol_VisibleIndexChanged);

                if (oGrid.FixedHeaderRows.Count > 0)
                    oGrid.FixedHeaderRows[0].ForeColor = Color.Black;

                // Setting the template here, before rows are added, means leg rows are created as
                // CustomDataRow.
                oGrid.DataRowTemplate = new CustomDataRow();
                PRI_oNmRatio.Nm.Minimum = (decimal)-9999; PRI_oNmRatio.Nm.Maximum = (decimal)9999;
                PRI_oDuPrice.Dm.SelectedItem = Strategies.EMPTY;

                oGrid.Columns["Ratio"].CellEditor = new CustomEditor(PRI_oNmRatio, "Text", true);
                oGrid.Columns["Price"].CellEditor = new CustomEditor(PRI_oDuPrice, "Text", true);
                oGrid.Columns["Expiry"].CellEditor = new CustomEditor(new ComboEditor(PRI_oCbExpiry), "Text", true);
                oGrid.Columns["Strike"].CellEditor = new CustomEditor(new ComboEditor(PRI_oCbStrike), "Text", true);
                oGrid.Columns["Put Call Indicator"].CellEditor = new CustomEditor(new ComboEditor(PRI_oCbPutCall), "Text", true);

                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Transparent;
                oGrid.DataRowTemplate.CanBeSelected = false;
                PRI_oTRow = AddAnORowTotal();
                oGrid.CurrentRowChanged += new EventHandler(oGdO_CurrentRowChanged);
                oGrid.Init();
                // The grid is registered through AddToGrids only after Init has run.
                AddToGrids(oGrid);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// When the selected leg's Symbol cell holds a token other than the current underlying,
        /// that row's expiry tag is saved in PRI_sSvExpiry and the other underlying is loaded
        /// through ProcessToken. That path returns before UpdateClickableColors runs. Otherwise the
        /// expiry tab is moved to the row's expiry.
        /// </summary>
        private void oGdO_CurrentRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                string sSvExpiry = null;
                // Row changes can fire while the form is closing, and the grid must not be touched
                // then.
                if (PRI_oGrid.IsDisposed || PRI_oGrid.Disposing)
                    return;
                CellRow oRow;
                if ((oRow = PRI_oGdO.CurrentRow as CellRow) == null)
                    return;
                string sUToken;
                if ((sUToken = (oRow.Cells["Symbol"] as GridElement).Tag as string) != null && sUToken != PRI_sUnderToken)
                {
                    PRI_sSvExpiry = (oRow.Cells["Expiry"] as GridElement).Tag as string;
                    ProcessToken((oRow.Cells["Symbol"].Value as string) + "." + MainFrame.getMarketField(sUToken, 0));
                    return;
                }
                else
                {
                    if ((sSvExpiry = (oRow.Cells["Expiry"] as GridElement).Tag as string) != null)
                        PRI_oTbExpiry.SelectedIndex = PRI_oExpiries.IndexOfKey(sSvExpiry);
                }
                UpdateClickableColors();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Renames column titles on the underlying grid and titles the legs grid's Symbol column
        /// "Underlying". The header height is set to 30 only when PRI_bIsSvSDataExists is false. A
        /// missing column name throws, and the remaining renames are skipped.
        /// </summary>
        private void ChangeDefaults()
        {
            try
            {
                PRI_oGdU.Columns["Bid Volume"].Title = "Bid Size";
                PRI_oGdU.Columns["Last Price"].Title = "Last Trade Price";
                PRI_oGdU.Columns["Last Volume"].Title = "Last Trade Size";
                PRI_oGdU.Columns["Offer Volume"].Title = "Ask Size";
                PRI_oGdU.Columns["Offer Price"].Title = "Ask Price";
                PRI_oGdU.Columns["Close Price"].Title = "Close Trade Price";
                PRI_oGdU.Columns["Volume"].Title = "Trade Volume";
                PRI_oGdU.Columns["Percent Change"].Title = "% Change";
                PRI_oGdO.Columns["Symbol"].Title = "Underlying";
                ColumnManagerRow oMr = PRI_oGdU.FixedHeaderRows[0] as ColumnManagerRow;
                if (!PRI_bIsSvSDataExists)
                    oMr.Height = 30;
                // Header captions are aligned to the bottom right, which matches the right-aligned
                // data cells set in StylizeGrid.
                foreach (Xceed.Grid.ColumnManagerCell oCell in oMr.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
    }
}
