/*
 * Builds the column layouts of the form's Xceed grids, adds any expected columns a layout lacks,
 * and wires up the grids' events. InitGrid first calls the IB and detail initializers and then
 * defines the per-account main grid. InitGridIB defines the exposure and buying-power grid, whose
 * columns carry IBDataPos tags, and InitGridTrd defines a one-column trade grid. InitEvents runs
 * once the layouts exist: it calls UpgradeColumns, records column positions in the fill detail
 * grid, hooks handlers, styles the grids, places them in their panels and finally puts a summary
 * row above the main grid's header. The date-picker helpers and small handlers below support the
 * same form. Every method with a body catches its own exceptions and logs them through
 * AppMain.PUB_oCommonFuns.addToLog instead of rethrowing.
 */
using System;
using System.Configuration.Install;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using System.Drawing;

namespace com.welteno.gallero {
    public partial class Performance : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, INotification, ISavable {

        void InitGrid()
        {
            try
            {
                // The IB and detail grids are built before the main grid, so a failure in any of
                // them is caught and logged here. In that case the main grid is left with whatever
                // columns had been added.
                InitGridIB();
                InitDetailSym();
                InitDetailFill();
                // The manager (column header) row goes into FixedHeaderRows here. InitEvents later
                // inserts the summary row in front of it, which is why it sets ManagerRowLocation
                // to 1.
                Xceed.Grid.ColumnManagerRow oMRow;
                ColumnEx oMColumn;
                oMRow = new MgrRow();
                PRI_oGrid.FixedHeaderRows.Add(oMRow);
                oMRow.Height = 32;
                // The order of Columns.Add calls sets each column's starting position.
                // UpgradeColumns finds columns by name and inserts relative to neighbours such as
                // "Account" and "Max Drawdown", so renaming a column here changes where upgrades
                // land.
                oMColumn = new ColumnEx("Account");
                oMColumn.Width = 163;
                // The main grid opens sorted by account. Changes to the sort are reported through
                // oColumn_SortDirectionChanged, which InitEvents attaches.
                oMColumn.SortDirection = Xceed.Grid.SortDirection.Ascending;
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Account Name");
                oMColumn.Width = 150;
                // Visible and DefaultVisibility are both false, so the column is hidden now and
                // also after any reset to defaults. The same pair is used on every hidden column
                // in this file.
                oMColumn.Visible = false;
                oMColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("IB Id");
                oMColumn.Width = 100;
                oMColumn.Visible = false;
                oMColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Trade P&L");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                // Every numeric column in this grid gets its own CompareDecimalPNL instance for
                // sorting, not shared across columns, and is right-aligned so digits line up.
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Commission & Fees");
                oMColumn.Width = 100;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Net P&L");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Trade Count");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Winning Trades");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Losing Trades");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Win %");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Lose %");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Scratched Trades");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Scratched %");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Ticks Made");
                oMColumn.Width = 55;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                // "Ticks Made" is the only main-grid column given Tag -1. UpgradeColumns gives the
                // same -1 to every copy it creates, so fresh and upgraded layouts agree.
                oMColumn.Tag = -1;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                // "Ticks Made" is added just before "Max Drawdown" here. UpgradeColumns inserts it
                // at that same spot, so a fresh grid and an upgraded grid end up with the same
                // order.
                oMColumn = new ColumnEx("Max Drawdown");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Max Drawdown %");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oMColumn);
            }
            catch (System.Exception oErr)
            {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        } // end InitGrid

        /// <summary>
        /// Only an "Order Number" column with Tag -1 is defined, under a 30-pixel manager row.
        /// </summary>
        void InitGridTrd()
        {
            try
            {
                Xceed.Grid.ColumnManagerRow oMRow;
                ColumnEx oMColumn;
                oMRow = new MgrRow();
                PRI_oGdTrd.FixedHeaderRows.Add(oMRow);
                oMRow.Height = 30;
                oMColumn = new ColumnEx("Order Number");
                oMColumn.Tag = -1;
                PRI_oGdTrd.Columns.Add(oMColumn);
            }
            catch (System.Exception oErr)
            {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        }
        /// <summary>
        /// Column Tags map each IB grid column to an IBDataPos position. The code that fills rows
        /// is expected to read them, so every data column here needs a matching IBDataPos member.
        /// </summary>
        void InitGridIB() {
            try {
                Xceed.Grid.ColumnManagerRow oMRow;
                ColumnEx oMColumn;
                oMRow = new MgrRow();
                PRI_oGdIB.FixedHeaderRows.Add(oMRow);
                oMRow.Height = 30;
                // "Pull All" has Tag -1 and no IBDataPos slot. InitEvents turns it into an image
                // column through MarkAsImageColumn, and oCellIB_MouseDown is attached to its cells
                // as well.
                oMColumn = new ColumnEx("Pull All");
                oMColumn.Tag = -1;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("IB");
                oMColumn.Width = 150;
                oMColumn.Tag = IBDataPos.IBID;
                oMColumn.Visible = false;
                oMColumn.DefaultVisibility = false;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("IB Name");
                oMColumn.Width = 150;
                oMColumn.Tag = IBDataPos.IBNAME;
                oMColumn.Visible = false;
                oMColumn.DefaultVisibility = false;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Max Buy Exposure");
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.Width = 80;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.BUY_LIMIT;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Max Sell Exposure");
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.Width = 80;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.SELL_LIMIT;
                PRI_oGdIB.Columns.Add(oMColumn);
                // "Exposure Status" is the one left-aligned column in this grid, although it still
                // uses CompareDecimal like its numeric neighbours.
                oMColumn = new ColumnEx("Exposure Status");
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oMColumn.Width = 80;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.IB_LIMITS_FLAG;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Buy Exposure");
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.Width = 80;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.TOTAL_BUY_EXPOSURE;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Sell Exposure");
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.Width = 80;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.TOTAL_SELL_EXPOSURE;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Working Buy Qty");
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.Width = 80;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.ORDER_BUY_QTY;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Working Sell Qty");
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.Width = 80;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.ORDER_SELL_QTY;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Cash On Hand");
                oMColumn.Width = 72;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.CASH_ON_HAND;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Buying Power Multiplier");
                oMColumn.Width = 75;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.BUYING_POWER_FACTOR;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Pattern Day Trader Threshold");
                oMColumn.Width = 100;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.BUYING_POWER_THRESHOLD;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Buy Long Factor");
                oMColumn.Width = 71;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.BUY_LONG_MULTIPLIER;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Sell Short Factor");
                oMColumn.Width = 71;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.SELL_SHORT_MULTIPLIER;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Reserved Buying Power");
                oMColumn.Width = 75;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.RESERVED_BUYING_POWER;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Used Buying Power");
                oMColumn.Width = 70;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.USED_BUYING_POWER;
                PRI_oGdIB.Columns.Add(oMColumn);
                oMColumn = new ColumnEx("Available Buying Power");
                oMColumn.Width = 75;
                oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oMColumn.DataComparer = new CompareDecimal();
                oMColumn.Tag = IBDataPos.AVAILABLE_BUYING_POWER;
                PRI_oGdIB.Columns.Add(oMColumn);
            }
            catch (System.Exception oErr) {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        }

        /// <summary>
        /// Adds any expected column that the current layouts lack, checking each by name so that
        /// calling it on an already complete layout changes nothing. Each new column is placed next
        /// to a named neighbour, and VisibleIndex is set to match the collection index so it also
        /// shows there. If anything throws, the main grid is cleared and rebuilt through InitGrid.
        /// </summary>
        void UpgradeColumns()
        {
            try
            {
                ColumnEx oMColumn;
                int iIdx;
                // IndexOf returns -1 for a missing name. If "Account" itself were missing, iIdx
                // would be -1 and the new column would go in at index 0.
                if (PRI_oGrid.Columns.IndexOf("Account Name") == -1)
                {
                    oMColumn = new ColumnEx("Account Name");
                    oMColumn.Width = 150;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    iIdx = PRI_oGrid.Columns.IndexOf("Account");
                    PRI_oGrid.Columns.Insert(iIdx + 1, oMColumn);
                    oMColumn.VisibleIndex = iIdx + 1;
                    // DetailSym
                    oMColumn = new ColumnEx("Account Name");
                    oMColumn.Width = 150;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    PRI_oDetailSym.Columns.Insert(iIdx + 1, oMColumn);
                    oMColumn.VisibleIndex = iIdx + 1;
                }
                // DetailFill
                if (PRI_oDetailFill.Columns.IndexOf("Trade Date") == -1)
                {
                    oMColumn = new ColumnEx("Trade Date");
                    oMColumn.Width = 80;
                    // Its Tag comes from TradeCols.EXCH_MSG_DT, cast to int, while the columns
                    // added below use literal tags.
                    oMColumn.Tag = (int)TradeCols.EXCH_MSG_DT;
                    // The column is inserted right after "Trade Id". With "Trade Id" at index 3,
                    // "Trade Date" lands at 4.
                    iIdx = PRI_oDetailFill.Columns.IndexOf("Trade Id");
                    PRI_oDetailFill.Columns.Insert(iIdx + 1, oMColumn);
                    oMColumn.VisibleIndex = iIdx + 1;
                }
                // Entry IdUserApp
                if (PRI_oDetailFill.Columns.IndexOf("Entry User Id") == -1)
                {
                    // The whole entry and exit block depends only on "Entry User Id" being absent.
                    // If that column exists, none of the eight columns are added, even if some
                    // other one is missing.
                    iIdx = PRI_oDetailFill.Columns.IndexOf("Entry Price");
                    oMColumn = new ColumnEx("Entry User Id");
                    oMColumn.Width = 75;
                    oMColumn.Tag = 29;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    // The pre-increment puts each new column right after the previous one. With
                    // "Entry Price" at 5, the four entry columns land at 6, 7, 8 and 9.
                    PRI_oDetailFill.Columns.Insert(++iIdx, oMColumn);
                    oMColumn.VisibleIndex = iIdx;
                    oMColumn = new ColumnEx("Entry App Name");
                    oMColumn.Width = 115;
                    oMColumn.Tag = 31;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    PRI_oDetailFill.Columns.Insert(++iIdx, oMColumn);
                    oMColumn.VisibleIndex = iIdx;
                    oMColumn = new ColumnEx("Entry App Version");
                    oMColumn.Width = 75;
                    oMColumn.Tag = 33;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    PRI_oDetailFill.Columns.Insert(++iIdx, oMColumn);
                    oMColumn.VisibleIndex = iIdx;
                    oMColumn = new ColumnEx("Entry Window Name");
                    oMColumn.Width = 100;
                    oMColumn.Tag = 35;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    PRI_oDetailFill.Columns.Insert(++iIdx, oMColumn);
                    oMColumn.VisibleIndex = iIdx;
                    // Exit IdUserApp
                    iIdx = PRI_oDetailFill.Columns.IndexOf("Exit Price");
                    oMColumn = new ColumnEx("Exit User Id");
                    oMColumn.Width = 75;
                    // Exit tags are 30, 32, 34 and 36, each one more than its entry counterpart
                    // (29, 31, 33, 35), so the entry and exit sets of columns pair up by tag.
                    oMColumn.Tag = 30;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    PRI_oDetailFill.Columns.Insert(++iIdx, oMColumn);
                    oMColumn.VisibleIndex = iIdx;
                    oMColumn = new ColumnEx("Exit App Name");
                    oMColumn.Width = 115;
                    oMColumn.Tag = 32;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    PRI_oDetailFill.Columns.Insert(++iIdx, oMColumn);
                    oMColumn.VisibleIndex = iIdx;
                    oMColumn = new ColumnEx("Exit App Version");
                    oMColumn.Width = 75;
                    oMColumn.Tag = 34;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    PRI_oDetailFill.Columns.Insert(++iIdx, oMColumn);
                    oMColumn.VisibleIndex = iIdx;
                    oMColumn = new ColumnEx("Exit Window Name");
                    oMColumn.Width = 100;
                    oMColumn.Tag = 36;
                    oMColumn.Visible = false;
                    oMColumn.DefaultVisibility = false;
                    PRI_oDetailFill.Columns.Insert(++iIdx, oMColumn);
                    oMColumn.VisibleIndex = iIdx;
                }
                if (PRI_oGrid.Columns.IndexOf("Ticks Made") == -1)
                {
                    oMColumn = new ColumnEx("Ticks Made");
                    oMColumn.Width = 55;
                    oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oMColumn.Tag = -1;
                    oMColumn.DataComparer = new CompareDecimalPNL();
                    // The new column goes in front of "Max Drawdown", which shifts that column one
                    // place to the right. If "Max Drawdown" is missing, the column is simply
                    // appended at the end.
                    iIdx = PRI_oGrid.Columns.IndexOf("Max Drawdown");
                    if (iIdx != -1)
                    {
                        PRI_oGrid.Columns.Insert(iIdx, oMColumn);
                        oMColumn.VisibleIndex = iIdx;

                    }
                    else {
                        PRI_oGrid.Columns.Add(oMColumn);                    
                    }
                }
                // The symbol detail grid is checked on its own, so it is upgraded even when the
                // main grid already has "Ticks Made".
                if (PRI_oDetailSym.Columns.IndexOf("Ticks Made") == -1)
                {
                    oMColumn = new ColumnEx("Ticks Made");
                    oMColumn.Width = 55;
                    oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oMColumn.Tag = -1;
                    oMColumn.DataComparer = new CompareDecimalPNL();
                    iIdx = PRI_oDetailSym.Columns.IndexOf("Max Drawdown");
                    if (iIdx != -1)
                    {
                        PRI_oDetailSym.Columns.Insert(iIdx, oMColumn);
                        oMColumn.VisibleIndex = iIdx;

                    }
                    else {
                        PRI_oDetailSym.Columns.Add(oMColumn);
                    }
                }
                if (PRI_oDetailFill.Columns.IndexOf("Ticks Made") == -1)
                {
                    oMColumn = new ColumnEx("Ticks Made");
                    oMColumn.Width = 55;
                    oMColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oMColumn.Tag = -1;
                    oMColumn.DataComparer = new CompareDecimalPNL();
                    // In the fill detail grid, "Ticks Made" is always appended at the end, not
                    // placed next to a neighbour.
                    PRI_oDetailFill.Columns.Add(oMColumn);
                }
            }
            catch (System.Exception oErr)
            {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
                // The fallback only rebuilds the main grid's header rows and columns. InitGrid
                // also reruns the IB and detail initializers on the way.
                ClearColumns(PRI_oGrid);
                InitGrid();
            }
        } // end UpgradeColumns

        /// <summary>
        /// Header rows are cleared before columns, which leaves the grid with no manager row and no
        /// columns, ready for InitGrid to add fresh ones.
        /// </summary>
        void ClearColumns(GridEx oGd) {
            try {
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch(System.Exception oErr) {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        }
    
        /// <summary>
        /// Must run after the InitGrid family, since it reads column names, positions and header
        /// rows those methods create. The order inside it matters: the column indexes are read only
        /// after UpgradeColumns, column handlers are attached only after PRI_oGrid.Init, and the
        /// summary row is added last.
        /// </summary>
        void InitEvents() {
            try
            {
            UpgradeColumns();
            MainFrame.ChangeColumnName(PRI_oDetailFill, "Trade Completion Time", "Trade Life Span (Seconds)");
            // These three indexes are read after UpgradeColumns and the rename, so they reflect
            // inserted columns. Any later insert into PRI_oDetailFill would shift the real
            // positions and leave these values stale.
            PRI_iTrade1Start = PRI_oDetailFill.Columns.IndexOf("Entry Fill Id");
            PRI_iTrade2Start = PRI_oDetailFill.Columns.IndexOf("Exit Fill Id");
            PRI_iTradeStatStart = PRI_oDetailFill.Columns.IndexOf("Trade Completion Time");
            PRI_oGrid.DataRowTemplate = new CustomDataRow();
            PRI_oGrid.FirstVisibleRowChanged += new System.EventHandler(GdFirstVisibleRowChanged);
            // Only the first header row of the fill grid is styled. It is cast with as, so if that
            // row is not a ColumnManagerRow, the loop below throws and the rest of InitEvents is
            // skipped and logged.
            Xceed.Grid.ColumnManagerRow oRow = PRI_oDetailFill.HeaderRows[0] as Xceed.Grid.ColumnManagerRow;
            foreach (Xceed.Grid.ColumnManagerCell oCell in oRow.Cells) {
                oCell.BackColor = System.Drawing.Color.Black;
                oCell.ForeColor = System.Drawing.Color.White;
                oCell.Paint += new Xceed.Grid.GridPaintEventHandler(oMCell_Paint);
                // The enter and leave handlers set the cell's Tag to true or null, so that Tag
                // marks whether the pointer is over that header cell.
                oCell.MouseEnter += new System.EventHandler(oMCell_MouseEnter);
                oCell.MouseLeave += new System.EventHandler(oMCell_MouseLeave);

                oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
            }
            PRI_oGrid.Init();
            // Handlers are attached to the columns that exist at this point. A column added later
            // to PRI_oGrid would not raise width, order, visibility or sort events here.
            foreach (Xceed.Grid.Column oCol in PRI_oGrid.Columns) {
                oCol.WidthChanged += new System.EventHandler(oColumn_WidthChanged);
                oCol.VisibleIndexChanged += new System.EventHandler(oColumn_VisibleIndexChanged);
                oCol.VisibleChanged += new System.EventHandler(oColumn_VisibleChanged);
                oCol.SortDirectionChanged += new System.EventHandler(oColumn_SortDirectionChanged);
            }
            PRI_oGrid.FirstVisibleColumnChanged += new System.EventHandler(GdFirstVisibleColumnChanged);
            PRI_oGrid.Click += new System.EventHandler(Gd_Click);
            PRI_oGrid.CurrentRowChanged += new System.EventHandler(GdCurrentRowChanged);
            PRI_oPnlGrid.Controls.Add(PRI_oGrid);
            StylizeGrid(PRI_oGrid);
            StylizeGrid(PRI_oDetailSym);
            StylizeGrid(PRI_oDetailFill);
            PRI_oDetailFill.ShowTreeLines = false;
            // Making both grid-line colours transparent hides the main grid's cell borders after
            // StylizeGrid has run, so this has to come after that call.
            PRI_oGrid.GridLineBackColor = Color.Transparent;
            PRI_oGrid.GridLineColor = Color.Transparent;
            PRI_oGdIB.Init();
            PRI_oPnlIB.Controls.Add(PRI_oGdIB);
            // Rows of the IB grid cannot be selected, and sorting is turned off for every column
            // below, so the IB rows stay in the order AddIBRow puts them.
            PRI_oGdIB.DataRowTemplate.CanBeSelected = false;
            PRI_oGdIB.DataRowTemplate.MinHeight = 17;
            MarkAsImageColumn(PRI_oGdIB, "Pull All");
            foreach (Xceed.Grid.Column oCol in PRI_oGdIB.Columns) {
                oCol.CanBeSorted = false;
            }
            // The handlers and alignment are set on the template's cells, so rows created from the
            // template afterwards carry them. That is why this comes before AddIBRow.
            foreach (Xceed.Grid.Cell oCell in PRI_oGdIB.DataRowTemplate.Cells) {
                oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Top;
                oCell.MouseDown +=new MouseEventHandler(oCellIB_MouseDown);
            }
            ChangeDefaults();
            AssignDataPos();
            AddIBRow();
            // the following must be last and use exact order Load -> InitEvents
            PRI_oRowSummary = new CustomValueRow();
            // The summary row is inserted at index 0, which pushes the manager row added in
            // InitGrid from 0 to 1. ManagerRowLocation is set to that new position.
            PRI_oGrid.FixedHeaderRows.Insert(0, PRI_oRowSummary);
            PRI_oRowSummary.MinHeight = 22;
            PRI_oRowSummary.ForeColor = Color.Yellow;
            PRI_oRowSummary.BackColor = Color.FromArgb(37, 37, 37);
            PRI_oGrid.ManagerRowLocation = 1;
            // The row selector next to the summary row is painted solid in the row's own
            // background colour, so it shows no selector mark.
            PRI_oRowSummary.RowSelector.Paint += new Xceed.Grid.GridPaintEventHandler(RowSelectorSummary_Paint);
            // Cell 0 belongs to the first column, "Account" in a fresh layout, so the label sits
            // in the account column.
            PRI_oRowSummary.Cells[0].Value = "Total for all accounts";
            foreach (Xceed.Grid.Cell oCell in PRI_oRowSummary.Cells) {
                oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
            }
            SetAnchor("Account");
        }
        catch(System.Exception oErr) {
            AppMain.PUB_oCommonFuns.addToLog(oErr);
        }
        } // end InitEvents()

        // INITS END

        // EVENTS
        void InitDtp(TimeControlDate oDtp, int iAddHours = 0) {
            try {
                oDtp.Dtp.Value = System.DateTime.Now.Date;
            }
            catch (System.Exception oErr) {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        }
        void InitDtp2(TimeControlDate oDtp) {
            try {
                oDtp.Dtp.Format = DateTimePickerFormat.Custom;
                // The year-month-day format is zero-padded, so every date shows at the same width.
                oDtp.Dtp.CustomFormat = "yyyy-MM-dd";
                // The attached handler does nothing, so scrolling over the picker does not change
                // the date.
                oDtp.Dtp.MouseWheel += new MouseEventHandler(DtMouseWheel);
                oDtp.Dtp.Value = System.DateTime.Now.Date;
                // Sends the two window messages to the picker's native handle, in this order,
                // after its value has been set.
                SendMessage(oDtp.Dtp.Handle, 0x201, 0, "");
                SendMessage(oDtp.Dtp.Handle, 0x202, 0, "");
            }
            catch (System.Exception oErr) {
                AppMain.PUB_oCommonFuns.addToLog(oErr);                
            }
        }
        /// <summary>
        /// Sends two Right-arrow keystrokes to the active window. In a date picker each press moves
        /// the field selection one step, so with the year selected, two presses reach the day.
        /// </summary>
        void DtGotFocus(object oSender, System.EventArgs oArgs) {
            try {
                System.Windows.Forms.SendKeys.Send("{RIGHT}");
                System.Windows.Forms.SendKeys.Send("{RIGHT}");
            }
            catch (System.Exception oErr) {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        }
        /// <summary>
        /// Hooked to every picker set up by InitDtp2.
        /// </summary>
        void DtMouseWheel(object oSender, MouseEventArgs oArgs) {
            // disable mouse wheel 
        }
        /// <summary>
        /// Any click on the main grid clears all selection, so no row stays highlighted after a
        /// click.
        /// </summary>
        void Gd_Click(object oSender, System.EventArgs oArgs) {
            try {
                PRI_oGrid.ClearAllSelection();
            }
            catch (System.Exception oErr) {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        }
        void RowSelectorSummary_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs) {
            try {
                // Fills the whole client rectangle with the summary row's own background colour
                // (37, 37, 37), replacing the normal selector drawing.
                oArgs.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(37, 37, 37)), oArgs.ClientRectangle);
            }
            catch (System.Exception oErr) {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        }
        /// <summary>
        /// If the sender is not a ColumnManagerCell, the as cast yields null and the Tag assignment
        /// throws. The catch then logs it.
        /// </summary>
        void oMCell_MouseLeave(object oSender, System.EventArgs oArgs) {
            try {
                (oSender as Xceed.Grid.ColumnManagerCell).Tag = null;
            }
            catch (System.Exception oErr) {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        }
        /// <summary>
        /// Pairs with oMCell_MouseLeave. Tag is true while the pointer is over the header cell and
        /// is set back to null when it leaves.
        /// </summary>
        void oMCell_MouseEnter(object oSender, System.EventArgs oArgs) {
            try {
                (oSender as Xceed.Grid.ColumnManagerCell).Tag = true;
            }
            catch (System.Exception oErr) {
                AppMain.PUB_oCommonFuns.addToLog(oErr);
            }
        }
        // EVENTS END
   } // end class
} // end namespace
