/*
 * Defines and migrates the column layouts of three Xceed grids on the dashboard form: PRI_oGrid,
 * PRI_oGdFCM and PRI_oGdCF. InitGridCF builds the PRI_oGdCF layout from nothing. UpgradeColumns
 * brings existing layouts up to the current set by adding any column group that is missing. Each
 * group is found missing by looking up one column title in it. In PRI_oGrid, new columns go
 * directly after a named existing column, while in the other two grids most go on the end. If the
 * upgrade throws, it logs the error and rebuilds PRI_oGrid from scratch, using ClearColumns and
 * then InitGrid.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    public partial class FCMDash : SavableForm, IUpdateSettings, INotification, ISavable
    {
        /// <summary>
        /// Builds PRI_oGdCF with one fixed header row and seventeen columns, added left to right in
        /// display order. The Tag values do not follow position: Max Order Qty is fourth but
        /// carries 17, and tags 2 to 16 run in order from Max Buy Exposure to the end. Apart from
        /// Clearing Firm, every column uses CompareDecimal as its comparer, so sorting compares the
        /// values as decimals rather than as text. Any exception is logged and swallowed, so a
        /// partial failure leaves the grid with whatever columns were added before the error.
        /// </summary>
        void InitGridCF()
        {
            try
            {
                // One variable is reused for every column; each block replaces it with a new
                // ColumnEx before setting properties on it.
                ColumnEx oColumn;

                //================================================================ Clearing Firm

                MgrRow oERH = new MgrRow();
                // The header row is added before any column, and its height is set afterwards on
                // the same object that is already in the grid.
                PRI_oGdCF.FixedHeaderRows.Add(oERH);
                oERH.Height = 30;

                // The first column added becomes the leftmost, and it is the only one in this grid
                // without a DataComparer or HorizontalAlignment setting.
                oColumn = new ColumnEx("Clearing Firm");
                oColumn.Width = 150;
                // Tag 0 marks the first column. In UpgradeColumns, PRI_oGdFCM and PRI_oGdCF use
                // the same tag for the same title, while PRI_oGrid uses a value one higher.
                oColumn.Tag = 0;
                // Setting a sort direction here makes the grid start out ordered by clearing firm,
                // ascending.
                oColumn.SortDirection = SortDirection.Ascending; // For default sorting.
                PRI_oGdCF.Columns.Add(oColumn);

                // Max Buy Exposure
                oColumn = new ColumnEx("Max Buy Exposure");
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.Width = 80;
                // Each numeric column gets its own new CompareDecimal instance rather than sharing
                // one.
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 2;
                PRI_oGdCF.Columns.Add(oColumn);

                // Max Sell Exposure
                oColumn = new ColumnEx("Max Sell Exposure");
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.Width = 80;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 3;
                PRI_oGdCF.Columns.Add(oColumn);

                // Max Order Qty
                oColumn = new ColumnEx("Max Order Qty");
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.Width = 80;
                oColumn.DataComparer = new CompareDecimal();
                // Max Order Qty is placed right after Max Sell Exposure but tagged 17, the highest
                // tag in this grid. UpgradeColumns inserts it at the same position with the same
                // tag, so new and upgraded layouts match.
                oColumn.Tag = 17;
                PRI_oGdCF.Columns.Add(oColumn);

                // Exposure Status
                oColumn = new ColumnEx("Exposure Status");
                // Exposure Status is centred rather than right-aligned, yet it still sorts through
                // CompareDecimal like the numeric columns.
                oColumn.HorizontalAlignment = HorizontalAlignment.Center;
                oColumn.Width = 80;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 4;
                PRI_oGdCF.Columns.Add(oColumn);

                // Buy Exposure
                oColumn = new ColumnEx("Buy Exposure");
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.Width = 80;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 5;
                PRI_oGdCF.Columns.Add(oColumn);

                // Sell Exposure
                oColumn = new ColumnEx("Sell Exposure");
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.Width = 80;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 6;
                PRI_oGdCF.Columns.Add(oColumn);

                // Working Buy Qty
                oColumn = new ColumnEx("Working Buy Qty");
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.Width = 80;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 7;
                PRI_oGdCF.Columns.Add(oColumn);

                // Working Sell Qty
                oColumn = new ColumnEx("Working Sell Qty");
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.Width = 80;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 8;
                PRI_oGdCF.Columns.Add(oColumn);

                // Cash On Hand
                oColumn = new ColumnEx("Cash On Hand");
                oColumn.Width = 72;
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                // Cash On Hand through Sell Short Factor keep the same widths, alignments and tags
                // as the matching block that UpgradeColumns appends to PRI_oGdCF.
                oColumn.Tag = 9;
                PRI_oGdCF.Columns.Add(oColumn);

                // Buying Power Multiplier
                oColumn = new ColumnEx("Buying Power Multiplier");
                oColumn.Width = 75;
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                // Only the four columns from Buying Power Multiplier to Sell Short Factor set a
                // bottom vertical alignment in this grid.
                oColumn.VerticalAlignment = VerticalAlignment.Bottom;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 10;
                PRI_oGdCF.Columns.Add(oColumn);

                // Pattern Day Trader Threshold
                oColumn = new ColumnEx("Pattern Day Trader Threshold");
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.VerticalAlignment = VerticalAlignment.Bottom;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 11;
                PRI_oGdCF.Columns.Add(oColumn);

                // Buy Long Factor
                oColumn = new ColumnEx("Buy Long Factor");
                oColumn.Width = 71;
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.VerticalAlignment = VerticalAlignment.Bottom;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 12;
                PRI_oGdCF.Columns.Add(oColumn);

                // Sell Short Factor
                oColumn = new ColumnEx("Sell Short Factor");
                oColumn.Width = 71;
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.VerticalAlignment = VerticalAlignment.Bottom;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 13;
                PRI_oGdCF.Columns.Add(oColumn);

                // Reserved Buying Power
                oColumn = new ColumnEx("Reserved Buying Power");
                // The last three columns carry tags 14 to 16, matching the block UpgradeColumns
                // adds when Reserved Buying Power is missing.
                oColumn.Width = 75;
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 14;
                PRI_oGdCF.Columns.Add(oColumn);

                // Used Buying Power
                oColumn = new ColumnEx("Used Buying Power");
                oColumn.Width = 70;
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 15;
                PRI_oGdCF.Columns.Add(oColumn);

                // Available Buying Power
                oColumn = new ColumnEx("Available Buying Power");
                oColumn.Width = 75;
                oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Tag = 16;
                PRI_oGdCF.Columns.Add(oColumn);

            }
            catch (Exception ex)
            {
                // The error is logged only; the grid is not cleared, so a failed build can leave a
                // partly built layout.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Brings all three grids up to the current column set, one group at a time, each group
        /// guarded by an IndexOf check on a single title. The check returns -1 when the title is
        /// absent, so calling this again on an upgraded grid adds nothing. Because only one title
        /// is checked, a group counts as present if that one column is there. The blocks must run
        /// in this order: later insertions into PRI_oGrid look up columns that earlier blocks add.
        /// For example, the Buying Power Multiplier block looks up Working Sell Qty, and the
        /// Reserved Buying Power block looks up Sell Short Factor.
        /// </summary>
        void UpgradeColumns()
        {
            try
            {
                // A PRI_oGrid without an IB Name column is not upgraded piece by piece. It is
                // emptied and rebuilt through InitGrid, and the checks below then run against the
                // rebuilt layout.
                if (PRI_oGrid.Columns.IndexOf("IB Name") == -1)
                {
                    // Columns and header rows are both cleared, so the rebuild starts from an
                    // empty grid instead of adding to the old layout.
                    PRI_oGrid.Columns.Clear();
                    PRI_oGrid.FixedHeaderRows.Clear();
                    InitGrid();
                }

                ColumnEx column;
                int index;

                // Pull All is added to PRI_oGrid and PRI_oGdFCM, each with its own check, but not
                // to PRI_oGdCF.
                if (PRI_oGrid.Columns.IndexOf("Pull All") == -1)
                {
                    column = new ColumnEx("Pull All");
                    column.Visible = false;
                    column.DefaultVisibility = false;
                    // The column is hidden now and by default, and gets tag -1, which lies outside
                    // the range the numeric columns use.
                    column.Tag = -1;
                    // Inserting at position 0 and then setting VisibleIndex 0 makes it the first
                    // column both in the collection and on screen.
                    PRI_oGrid.Columns.Insert(0, column);
                    column.VisibleIndex = 0;
                }

                if (PRI_oGdFCM.Columns.IndexOf("Pull All") == -1)
                {
                    column = new ColumnEx("Pull All");
                    column.Visible = false;
                    column.DefaultVisibility = false;
                    column.Tag = -1;
                    PRI_oGdFCM.Columns.Insert(0, column);
                    column.VisibleIndex = 0;
                }

                // This insertion depends on Sell Exposure already being in PRI_oGrid. The result
                // of the indexer lookup is used directly, so if that lookup throws, control passes
                // to the catch block, which rebuilds this grid.
                if (PRI_oGrid.Columns.IndexOf("Working Buy Qty") == -1)
                {
                    // Each new column is inserted at index + 1, so the columns are added in
                    // reverse of their final order. For example, with Sell Exposure at 5, Working
                    // Sell Qty goes to 6, and then Working Buy Qty also goes to 6, pushing Working
                    // Sell Qty to 7. The final order is Sell Exposure, Working Buy Qty, Working
                    // Sell Qty.
                    index = PRI_oGrid.Columns["Sell Exposure"].Index;

                    // Working Sell Qty
                    column = new ColumnEx("Working Sell Qty");
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.Width = 80;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 9;
                    // VisibleIndex is set to the same number as the collection position, so the
                    // column also appears directly after Sell Exposure on screen.
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;

                    // Working Buy Qty
                    column = new ColumnEx("Working Buy Qty");
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.Width = 80;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 8;
                    // Tags in PRI_oGrid are one higher than in the other two grids for the same
                    // title: here 8 and 9, against 7 and 8 in PRI_oGdFCM and PRI_oGdCF.
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;
                }

                // In PRI_oGdFCM and PRI_oGdCF, new columns are appended with Add, in their final
                // left-to-right order, so they end up after whatever columns these grids already
                // hold.
                if (PRI_oGdFCM.Columns.IndexOf("Working Buy Qty") == -1)
                {
                    // Working Buy Qty
                    column = new ColumnEx("Working Buy Qty");
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.Width = 80;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 7;
                    PRI_oGdFCM.Columns.Add(column);

                    // Working Sell Qty
                    column = new ColumnEx("Working Sell Qty");
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.Width = 80;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 8;
                    PRI_oGdFCM.Columns.Add(column);
                }

                // This is the same pair as the block above, with the same tags 7 and 8, applied to
                // PRI_oGdCF under its own check.
                if (PRI_oGdCF.Columns.IndexOf("Working Buy Qty") == -1)
                {
                    // Working Buy Qty
                    column = new ColumnEx("Working Buy Qty");
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.Width = 80;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 7;
                    PRI_oGdCF.Columns.Add(column);

                    // Working Sell Qty
                    column = new ColumnEx("Working Sell Qty");
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.Width = 80;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 8;
                    PRI_oGdCF.Columns.Add(column);
                }

                // Buying Power Multiplier stands for the whole five-column group from Cash On Hand
                // to Sell Short Factor, which is appended to the end of PRI_oGdFCM with tags 9 to
                // 13.
                if (PRI_oGdFCM.Columns.IndexOf("Buying Power Multiplier") == -1)
                {
                    // Cash On Hand
                    column = new ColumnEx("Cash On Hand");
                    column.Width = 72;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 9;
                    PRI_oGdFCM.Columns.Add(column);

                    // Buying Power Multiplier
                    column = new ColumnEx("Buying Power Multiplier");
                    column.Width = 75;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 10;
                    PRI_oGdFCM.Columns.Add(column);

                    // Pattern Day Trader Threshold
                    column = new ColumnEx("Pattern Day Trader Threshold");
                    column.Width = 100;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 11;
                    PRI_oGdFCM.Columns.Add(column);

                    // Buy Long Factor
                    column = new ColumnEx("Buy Long Factor");
                    column.Width = 71;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 12;
                    PRI_oGdFCM.Columns.Add(column);

                    // Sell Short Factor
                    column = new ColumnEx("Sell Short Factor");
                    column.Width = 71;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 13;
                    PRI_oGdFCM.Columns.Add(column);
                }

                // This repeats the five-column group for PRI_oGdCF under its own check, with the
                // same tags, widths and alignment that InitGridCF uses.
                if (PRI_oGdCF.Columns.IndexOf("Buying Power Multiplier") == -1)
                {
                    // Cash On Hand
                    column = new ColumnEx("Cash On Hand");
                    column.Width = 72;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 9;
                    PRI_oGdCF.Columns.Add(column);

                    // Buying Power Multiplier
                    column = new ColumnEx("Buying Power Multiplier");
                    column.Width = 75;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 10;
                    PRI_oGdCF.Columns.Add(column);

                    // Pattern Day Trader Threshold
                    column = new ColumnEx("Pattern Day Trader Threshold");
                    column.Width = 100;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 11;
                    PRI_oGdCF.Columns.Add(column);

                    // Buy Long Factor
                    column = new ColumnEx("Buy Long Factor");
                    column.Width = 71;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 12;
                    PRI_oGdCF.Columns.Add(column);

                    // Sell Short Factor
                    column = new ColumnEx("Sell Short Factor");
                    column.Width = 71;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 13;
                    PRI_oGdCF.Columns.Add(column);
                }

                // This block needs Working Sell Qty, which the earlier block guarantees for
                // PRI_oGrid unless it was already there.
                if (PRI_oGrid.Columns.IndexOf("Buying Power Multiplier") == -1)
                {
                    // The five columns are inserted one after another at the same index + 1, from
                    // Sell Short Factor back to Cash On Hand. They end up in the order Cash On
                    // Hand, Buying Power Multiplier, Pattern Day Trader Threshold, Buy Long
                    // Factor, Sell Short Factor, with tags 10 to 14.
                    index = PRI_oGrid.Columns["Working Sell Qty"].Index;

                    // Sell Short Factor
                    column = new ColumnEx("Sell Short Factor");
                    column.Width = 71;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 14;
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;

                    // Buy Long Factor
                    column = new ColumnEx("Buy Long Factor");
                    column.Width = 71;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 13;
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;

                    // Pattern Day Trader Threshold
                    column = new ColumnEx("Pattern Day Trader Threshold");
                    column.Width = 100;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 12;
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;

                    // Buying Power Multiplier
                    column = new ColumnEx("Buying Power Multiplier");
                    column.Width = 75;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 11;
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;

                    // Cash On Hand
                    column = new ColumnEx("Cash On Hand");
                    column.Width = 72;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 10;
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;
                }

                // The Reserved, Used and Available Buying Power columns are appended to PRI_oGdFCM
                // with tags 14 to 16. By this point, the end of that grid holds the earlier
                // appended groups.
                if (PRI_oGdFCM.Columns.IndexOf("Reserved Buying Power") == -1)
                {
                    // Reserved Buying Power
                    column = new ColumnEx("Reserved Buying Power");
                    column.Width = 75;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 14;
                    PRI_oGdFCM.Columns.Add(column);

                    // Used Buying Power
                    column = new ColumnEx("Used Buying Power");
                    column.Width = 70;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 15;
                    PRI_oGdFCM.Columns.Add(column);

                    // Available Buying Power
                    column = new ColumnEx("Available Buying Power");
                    column.Width = 75;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 16;
                    PRI_oGdFCM.Columns.Add(column);
                }

                // This is the same three-column group for PRI_oGdCF under its own check.
                if (PRI_oGdCF.Columns.IndexOf("Reserved Buying Power") == -1)
                {
                    // Reserved Buying Power
                    column = new ColumnEx("Reserved Buying Power");
                    column.Width = 75;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 14;
                    PRI_oGdCF.Columns.Add(column);

                    // Used Buying Power
                    column = new ColumnEx("Used Buying Power");
                    column.Width = 70;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 15;
                    PRI_oGdCF.Columns.Add(column);

                    // Available Buying Power
                    column = new ColumnEx("Available Buying Power");
                    column.Width = 75;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 16;
                    PRI_oGdCF.Columns.Add(column);
                }

                // In PRI_oGrid, this group is anchored on Sell Short Factor, added by the Buying
                // Power Multiplier block. Unlike the other two grids, these columns here also get
                // a bottom vertical alignment.
                if (PRI_oGrid.Columns.IndexOf("Reserved Buying Power") == -1)
                {
                    // The insertion runs in reverse again: Available, then Used, then Reserved,
                    // all at index + 1. The result is Sell Short Factor, then Reserved Buying
                    // Power (tag 15), Used Buying Power (16) and Available Buying Power (17).
                    index = PRI_oGrid.Columns["Sell Short Factor"].Index;

                    // Available Buying Power
                    column = new ColumnEx("Available Buying Power");
                    column.Width = 75;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 17;
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;

                    // Used Buying Power
                    column = new ColumnEx("Used Buying Power");
                    column.Width = 70;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 16;
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;

                    // Reserved Buying Power
                    column = new ColumnEx("Reserved Buying Power");
                    column.Width = 75;
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.VerticalAlignment = VerticalAlignment.Bottom;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 15;
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;
                }

                // In all three grids, Max Order Qty goes directly after Max Sell Exposure, and its
                // insertion point is found just before the insert.
                if (PRI_oGrid.Columns.IndexOf("Max Order Qty") == -1)
                {
                    // Max Order Qty
                    column = new ColumnEx("Max Order Qty");
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.Width = 80;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 18;
                    // The index is read after the column object is set up but before the insert,
                    // so it reflects any columns that earlier blocks inserted to the left.
                    index = PRI_oGrid.Columns["Max Sell Exposure"].Index;
                    PRI_oGrid.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;
                }

                // For PRI_oGdFCM, Max Order Qty is inserted rather than appended, with tag 17
                // against 18 in PRI_oGrid.
                if (PRI_oGdFCM.Columns.IndexOf("Max Order Qty") == -1)
                {
                    // Max Order Qty
                    column = new ColumnEx("Max Order Qty");
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.Width = 80;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 17;
                    index = PRI_oGdFCM.Columns["Max Sell Exposure"].Index;
                    PRI_oGdFCM.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;
                }

                // For PRI_oGdCF, this gives the same position and tag that InitGridCF uses when
                // building the grid new.
                if (PRI_oGdCF.Columns.IndexOf("Max Order Qty") == -1)
                {
                    // Max Order Qty
                    column = new ColumnEx("Max Order Qty");
                    column.HorizontalAlignment = HorizontalAlignment.Right;
                    column.Width = 80;
                    column.DataComparer = new CompareDecimal();
                    column.Tag = 17;
                    index = PRI_oGdCF.Columns["Max Sell Exposure"].Index;
                    PRI_oGdCF.Columns.Insert(index + 1, column);
                    column.VisibleIndex = index + 1;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the blocks above ends the upgrade at that point; blocks that
                // already ran keep their changes.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // Only PRI_oGrid is cleared and rebuilt; PRI_oGdFCM and PRI_oGdCF keep whatever
                // state the failed upgrade left them in.
                ClearColumns(PRI_oGrid);
                InitGrid();
            }
        }

        /// <summary>
        /// Empties a grid's fixed header rows and then its columns. This gives InitGrid an empty
        /// grid to build on. If clearing throws, the error is logged and swallowed, so the caller
        /// goes on regardless.
        /// </summary>
        void ClearColumns(GridEx oGd)
        {
            try
            {
                // Header rows are cleared first; if that throws, the columns are left in place.
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
