/*
 * Sets up the grids of the EquityOptions form and handles mouse and drag-and-drop on the
 * single-row underlying grid. InitCommonGrid prepares an option grid: only Strike can be sorted, a
 * custom column-manager row goes on top, and every data row template cell gets mouse and drag
 * handlers. InitUGrid creates the value row PRI_oRow, which ApplyUEvents wires up. A left press
 * stores PRI_oMouseLocation, a move of more than 3 pixels while an underlying token is set starts
 * a drag of the current underlying, and mouse up clears the stored point. AddToTagList and
 * RemoveFromTagList keep the symbol, exchange, token and row tag in step with the subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class EquityOptions : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region Grid
        /// <summary>
        /// Exceptions are logged, not rethrown, so a failure partway through leaves the grid only
        /// partly configured and not registered by AddToGrids.
        /// </summary>
        private void InitCommonGrid(GridEx oGrid)
        {
            try
            {
                oGrid.ReadOnly = true;                                
                oGrid.Dock = DockStyle.Fill;
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Gray;
                oGrid.BorderStyle = BorderStyle.None;
                foreach (ColumnEx oCol in oGrid.Columns)
                {
                    // PUB_iTag is copied only when Tag holds a boxed int; any other Tag leaves
                    // PUB_iTag as it was.
                    if (oCol.Tag is int)
                    {
                        oCol.PUB_iTag = (int)oCol.Tag;
                    }
                    // Strike is the only sortable column and compares with CompareDecimalPNLNew;
                    // every other column has sorting turned off.
                    switch (oCol.FieldName)
                    {
                        case "Strike":
                            oCol.CanBeSorted = true;
                            oCol.DataComparer = new CompareDecimalPNLNew();
                            break;
                        default:
                            oCol.CanBeSorted = false;
                            break;
                    }

                    // Every column gets the visible-index handler, Strike included.
                    oCol.VisibleIndexChanged += new EventHandler(oCol_VisibleIndexChanged);
                }
                // This recolors whatever row is first before the insert below, so the new custom
                // row keeps its own colors.
                if (oGrid.FixedHeaderRows.Count > 0)
                {
                    oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
                }
                // Inserting at index 0 puts the CustomColumnManagerRow above any existing fixed
                // header rows, built from the call and put column bounds.
                oGrid.FixedHeaderRows.Insert(0, new CustomColumnManagerRow(PRI_iCallEnd, PRI_iPutStart));
                oGrid.ManagerRowLocation = 1;

                // The handlers are attached to the new template's cells, so this assignment must
                // come first or the handlers would sit on the discarded template.
                oGrid.DataRowTemplate = new CustomDataRow();
                foreach (Cell oCell in oGrid.DataRowTemplate.Cells)
                {
                    oCell.AllowDrop = true;
                    oCell.MouseDown += new MouseEventHandler(oOptCell_MouseDown);
                    oCell.MouseUp += new MouseEventHandler(oOptCell_MouseUp);
                    oCell.DragOver += new DragEventHandler(oOptCell_DragOver);
                    oCell.MouseMove += new MouseEventHandler(oOptCell_MouseMove);
                }
                ((Cell)oGrid.DataRowTemplate.Cells["Strike"]).Paint += new GridPaintEventHandler(oStrikePrice_Paint);
                oGrid.DataRowTemplate.Cells["Bid"].ForeColor = Color.Black;
                oGrid.DataRowTemplate.Cells["Ask"].ForeColor = Color.Black;
                // The trailing space makes "Bid " and "Ask " cell keys separate from "Bid" and
                // "Ask", so both pairs are set.
                oGrid.DataRowTemplate.Cells["Bid "].ForeColor = Color.Black;
                oGrid.DataRowTemplate.Cells["Ask "].ForeColor = Color.Black;
                
                // These settings override the gray grid line set at the start, so the final line
                // color is transparent.
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Transparent;
                oGrid.DataRowTemplate.CanBeSelected = false;
                oGrid.BackColorChanged += new EventHandler(oGrid_BackColorChanged);
                SetGridBitmap();
                oGrid.Init();
                oGrid.ResetColumnSettingsForRO();
                // The grid is registered only after Init and the column reset have run.
                AddToGrids(oGrid);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Changing the strike sort order re-centres the chain and refreshes the trade location.
        /// </summary>
        private void oStrike_SortDirectionChanged(object oSender, EventArgs oArgs)
        {
            try
            {                
                PositionCenter();
                UpdateTradeLoc(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The font depends on PRI_bIsSvSDataExists: without that data the row gets a fixed
        /// 20-pixel height and a scaled Trebuchet MS bold font, otherwise it keeps its current font
        /// and only becomes bold.
        /// </summary>
        private void ApplyUEvents(Row oRow)
        {
            try
            {
                CellRow oUnderlyingRow = oRow as CellRow;
                oUnderlyingRow.CanBeSelected = false;
                oUnderlyingRow.VerticalAlignment = VerticalAlignment.Center;
                oUnderlyingRow.BackColor = Color.Transparent;
                oUnderlyingRow.ForeColor = Color.White;
                if (PRI_bIsSvSDataExists == false)
                {
                    oRow.Height = 20;
                    oUnderlyingRow.Font = new Font("Trebuchet MS", Phoenix.ProcessConstFontSize(8.25f), FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                }
                else
                {
                    oUnderlyingRow.Font = new Font(oUnderlyingRow.Font, FontStyle.Bold);
                }
                if (oUnderlyingRow != null)
                {
                    foreach (Cell oCell in oUnderlyingRow.Cells)
                    {
                        oCell.ReadOnly = true;
                        oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                        oCell.AllowDrop = true;
                        // Every cell of the underlying row gets the same handlers, so a drag can
                        // start from any cell and a drop can land on any cell.
                        oCell.MouseMove += new MouseEventHandler(oCell_MouseMove);
                        oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                        oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                        oCell.DragOver += new DragEventHandler(oCell_DragOver);
                        oCell.DragLeave += new EventHandler(oCell_DragLeave);
                        oCell.DragDrop += new DragEventHandler(oCell_DragDrop);
                        oCell.Paint += new GridPaintEventHandler(oCell_Paint);
                        if (oCell.FieldName == "Market Mode")
                        {
                            oCell.Font = new Font(oCell.Font, FontStyle.Bold);
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The underlying row is colored separately, so it follows the color applied to the form.
        /// </summary>
        protected override void ApplyForeColor(Control oControl, Color oColor)
        {
            try
            {
                base.ApplyForeColor(oControl, oColor);
                PRI_oRow.ForeColor = oColor;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// ResetFont clears the row's own font so the base font is applied, then the row is made
        /// bold again. The scroll buttons are moved afterwards because header heights can change
        /// with the font.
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
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Places the scroll buttons just under the underlying grid's headers, with the horizontal
        /// scroll panel centred on them. It returns without moving anything when there are no
        /// header rows, when the first header still has zero height, or when the buttons would not
        /// fit above PRI_oGpDiv.
        /// </summary>
        private void AdjustScrollLocation()
        {
            try
            {
                int iGpDivTop = PRI_oGpDiv.Top;
                if (PRI_oGdU.HeaderRows.Count == 0)
                {
                    return;
                }
                if (PRI_oGdU.HeaderRows[0].Height == 0)
                {
                    return;
                }
                // Example: a fixed header of 30 and a header of 20 give 50; with 16-pixel buttons,
                // 50 + 16 + 4 = 70 must not exceed the divider top. If it fits, the buttons go to
                // panel top + 52 and the scroll panel to button top + 8.
                int iHdrHeight = PRI_oGdU.FixedHeaderRows[0].Height + PRI_oGdU.HeaderRows[0].Height;
                int iBtnHeightRow = (iHdrHeight + PRI_oBnSLeft.Height + 4 );
                if (iBtnHeightRow > iGpDivTop)
                {
                    return;
                }
                PRI_oBnSLeft.Top = PRI_oPnlGrid.Top + iHdrHeight + 2;
                PRI_oBnSRight.Top = PRI_oPnlGrid.Top + iHdrHeight + 2;
                PRI_oPnlHzScrollGd.Top = (int)Math.Round(PRI_oBnSRight.Top + (PRI_oBnSRight.Height / 2d));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;                
                // A drag can start only while an underlying token is loaded and the left button is
                // held.
                if (MainFrame.IsEmpty(PRI_sUnderToken) == false
                     && oArgs.Button == MouseButtons.Left)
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
        /// Returns true only when a drag was started. The press point must be set and the mouse
        /// must move more than 3 pixels on either axis: from (10,10), a move to (14,10) starts a
        /// drag, but (13,12) does not.
        /// </summary>
        private bool HandleTxtDragMouseMove(Point oPoint)
        {
            try
            {
                //Show drag cursor only if mouse got moved more than few pixels after mouse down                
                if (PRI_oMouseLocation != Point.Empty)
                {
                    if (Math.Abs(PRI_oMouseLocation.X - oPoint.X) > 3 || Math.Abs(PRI_oMouseLocation.Y - oPoint.Y) > 3)
                    {
                        //We need to make the point to empty so that when these cells get refreshed
                        //by eachother, we dont show the drag cursor
                        PRI_oMouseLocation = Point.Empty;
                        // The payload carries the symbol, the exchange, the two joined with the
                        // global symbol separator, the token, zero, and this form's window handle
                        // as an int. DoDragDrop returns only when the drop completes or is
                        // cancelled.
                        DragDropData oData = new DragDropData(PRI_sSymbol, PRI_sExchange, string.Format("{0}{1}{2}", PRI_sSymbol, AppMain.PUB_oGlobalOptions.SymbolSeparator, PRI_sExchange), PRI_sUnderToken, 0, this.Handle.ToInt32());
                        PRI_oGdU.DoDragDrop(oData, DragDropEffects.Move);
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

        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;
                CellRow oRow = oCell.ParentRow;
                // A right click makes the clicked cell and row current, marks this grid as
                // selected and shows the context menu with the separate-volume items visible.
                if (oArgs.Button == MouseButtons.Right)
                {
                    PRI_oGdU.CurrentCell = oCell;
                    PRI_oGdU.CurrentRow = oRow;
                    PRI_oGdSel = PRI_oGdU;
                    PRI_oMnuSep51.Visible = true;
                    PRI_oMnuShowSepVol.Visible = true;
                    PRI_oMnuGrid.Show(PRI_oGdU, PRI_oGdU.PointToClient(Control.MousePosition));
                }
                else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    PRI_oGdSel = PRI_oGdU;
                    TryOB();
                }
                    
                else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks > 1)
                {
                    return;
                }
                
                else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                    
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Clearing the point stops a later move without a new press from starting a drag.
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_DragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                // Only DragDropData with a non-null token other than the "Invalid Symbol.." text
                // is accepted; anything else shows the no-drop cursor.
                if (oArgs.Data.GetDataPresent(typeof(DragDropData)) == false)
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }
                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
                //Not allow Invalid Symbols to be dragged
                if (oData.Token == null || (string)oData.Token == "Invalid Symbol..")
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

        private void oCell_DragDrop(object oSender, DragEventArgs oArgs)
        {            
            try
            {
                // The checks from DragOver are repeated because the drop handler runs on its own.
                if (oArgs.Data.GetDataPresent(typeof(DragDropData)) == false)
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }
                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
                //Not allow Invalid Symbols to be dragged
                if (oData.Token == null || (string)oData.Token == "Invalid Symbol..")
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }
                // A valid drop with no entered symbol is accepted but loads nothing.
                if (oData.EnteredSym != null)
                {
                    // The dropped entry is passed to ProcessToken with false as its second
                    // argument.
                    ProcessToken(oData.EnteredSym, false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
        }

        private void oCell_DragLeave(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Nothing happens when the token matches the current one, so the same underlying is never
        /// subscribed twice in a row. PRI_sRealSymbol starts as the given symbol and is replaced by
        /// the market record's RealSymbol only when a record for the token exists and is fake.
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
                    MarketRecord oMrkFut;
                    if (AppMain.PUB_oMarketStore.Contains(sToken, out oMrkFut))
                    {
                        if (oMrkFut.IsFake())
                        {
                            PRI_sRealSymbol = oMrkFut.RealSymbol;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Unsubscribes the symbol and exchange it is given, not the stored ones, then clears every
        /// underlying field and the row tag. With the token null, cell moves no longer start drags.
        /// </summary>
        public void RemoveFromTagList(string sSymbol, string sExchange)
        {
            try
            {
                ChangeUSubCount(sSymbol, sExchange, WatchNature.UnSubscribe);
                PRI_sSymbol = null;
                PRI_sRealSymbol = null;
                PRI_sExchange = null;
                PRI_sUnderToken = null;
                PRI_iUnderQDigits = null;
                PRI_oRow.Tag = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        private void oCell_EnteringEdit(object oSender, Xceed.Grid.EnteringEditEventArgs oArgs)
        {
            
        }
               
        /// <summary>
        /// PRI_oRow is created here, and ApplyForeColor, ApplyFont and AddToTagList all rely on it.
        /// Its events are wired before Init runs.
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
                oGrid.BackColor = SystemColors.ControlDarkDark;
                oGrid.ForeColor = Color.Black;
                oGrid.IsValueRow = true;
                oGrid.RowSelectorPane.Visible = false;
                // Only a horizontal scroll bar is shown; its position is handled by
                // AdjustScrollLocation.
                oGrid.ScrollBars = Xceed.Grid.GridScrollBars.Horizontal;
                foreach (Xceed.Grid.Column oCol in oGrid.Columns)
                {
                    oCol.CanBeSorted = false;
                }
                if (oGrid.FixedHeaderRows.Count > 0)
                {
                    oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
                }
                PRI_oRow = new CustomValueRow();
                oGrid.HeaderRows.Add(PRI_oRow);
                ApplyUEvents(PRI_oRow);
                oGrid.Init();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChangeDefaults()
        {
            try
            {
                // Columns are looked up by field name, and only their displayed titles change.
                PRI_oGdU.Columns["Bid Volume"].Title = "Bid Size";
                PRI_oGdU.Columns["Last Price"].Title = "Last Trade Price";
                PRI_oGdU.Columns["Last Volume"].Title = "Last Trade Size";
                PRI_oGdU.Columns["Offer Volume"].Title = "Ask Size";
                PRI_oGdU.Columns["Offer Price"].Title = "Ask Price";
                PRI_oGdU.Columns["Close Price"].Title = "Close Trade Price";                
                PRI_oGdU.Columns["Volume"].Title = "Trade Volume";
                PRI_oGdU.Columns["Percent Change"].Title = "% Change";
                PRI_oGdU.Columns["Previous Day's Adjusted Close Price"].Title = "Previous Day's Adjusted Close Trade Price";
                
                ColumnManagerRow oRow = (ColumnManagerRow)PRI_oGdU.FixedHeaderRows[0];
                // The header row is raised to 30 pixels only when PRI_bIsSvSDataExists is false,
                // matching the larger row used in ApplyUEvents; every manager cell is aligned
                // bottom-centre in either case.
                if (PRI_bIsSvSDataExists == false)
                {
                    oRow.Height = 30;
                }
                foreach (ColumnManagerCell oCell in oRow.Cells)
                {                    
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;                    
                }                
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }        
    }
}
