/*
 * Builds the column layout of two grids on the risk-parameter form: an account grid with 41
 * columns and a product grid with 14. Each grid first gets one MgrRow in its fixed header rows,
 * then a run of ColumnEx columns in display order. Each column gets a name, a width, alignment and
 * usually a string or decimal data comparer. Every account column is locked against sorting, while
 * most product columns keep the library's default. An exception at any step stops the rest of the
 * setup and is written to the application log instead of reaching the caller.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;
using VerticalAlignment = Xceed.Grid.VerticalAlignment;
namespace com.welteno.gallero
{
    public partial class EditRiskParam : SavableForm, RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
    {
        /// <summary>
        /// Nothing here clears existing header rows or columns first, so each call appends to
        /// whatever the two grids already hold. Run it once, before any rows are added.
        /// </summary>
        void InitGrid()
        {
            // A single try covers both grids. A failure while adding an account column therefore
            // also skips every product column, and the grids keep only the columns added before
            // the throw.
            try
            {
                // One variable is reused for every column. Each Add receives the instance
                // configured just before it, and the next assignment creates a fresh object, so
                // later property sets never touch a column already added.
                ColumnEx oColumn;
                // The header row is created and attached before any column exists. Being in
                // FixedHeaderRows, it stays above the data rows and does not scroll with them.
                MgrRow oRow=new MgrRow();
                // This row belongs to the account grid only. A new MgrRow is made for the product
                // grid further down, so the two grids never share one row instance.
                PRI_oGdAccount.FixedHeaderRows.Add(oRow);
                // The account column comes first and is the only account column holding a name
                // rather than a number, so it is left aligned.
                oColumn = new ColumnEx("Account");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Left;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                // The data comparer is what the grid uses whenever it has to order this column's
                // values. For the account name, string comparison is used.
                oColumn.DataComparer = new CompareString();
                // Clicking this header will not reorder the account rows. Every account column
                // below repeats this setting, so the account grid keeps the row order in which
                // rows are added.
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // The limit and threshold columns from here on are right aligned with a decimal
                // comparer, so their digits line up at the right edge of each cell.
                oColumn = new ColumnEx("Buy Limit");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Sell Limit");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Loss Limit");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // This column is narrower than the 90 used for the limit columns above. Widths
                // vary per column to fit the expected header and value lengths, not by any shared
                // rule.
                oColumn = new ColumnEx("Max Order Qty");
                oColumn.Width = 71;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // Widths add up across the grid. The 40 visible account columns total 3802 pixels,
                // against 1200 for the 14 product columns.
                oColumn = new ColumnEx("Min Account Balance");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // Net open value limit uses width 70, and the next column uses 64. Changing any
                // width only alters layout, not the column order.
                oColumn = new ColumnEx("Net Open Value Limit");
                oColumn.Width = 70;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // Column order here is the order in which the columns appear on screen, left to
                // right. Inserting a new column shifts the position of every column after it.
                oColumn = new ColumnEx("Min Margin Balance");
                oColumn.Width = 64;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Buying Power Multiplier");
                oColumn.Width = 75;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Pattern Day Trader Threshold");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Buy Long Factor");
                oColumn.Width = 71;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Sell Short Factor");
                oColumn.Width = 71;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // The exposure and margin columns that follow keep the same pattern: right
                // aligned, decimal comparer, sorting disabled.
                oColumn = new ColumnEx("Cumulative Position Limit");
                oColumn.Width = 80;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Total Exposure");
                oColumn.Width = 80;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Margin Percentage");
                oColumn.Width = 80;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Default Commission");
                oColumn.Width = 80;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Min Margin Rate");
                oColumn.Width = 80;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // Margin amount and percentage columns alternate with widths of 80 and 90. Only
                // the header text and width differ between them.
                oColumn = new ColumnEx("Min Spread Margin");
                oColumn.Width = 80;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Spread Margin Percentage");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Account Option Margin Percentage");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Min Option Margin");
                oColumn.Width = 80;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Overnight Margin Percentage");
                oColumn.Width = 100;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Overnight Option Margin Percentage");
                oColumn.Width = 100;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Overnight Spread Margin Percentage");
                oColumn.Width = 110;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // Time-of-day columns carry their expected HH:mm:ss format in the header text
                // itself. The format is not enforced here.
                oColumn = new ColumnEx("No Trading From (HH:mm:ss)");
                oColumn.Width = 100;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                // Unlike the numeric columns, the time columns use a string comparer, although
                // they are right aligned like numbers.
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("No Trading To (HH:mm:ss)");
                oColumn.Width = 100;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // The Use… columns are left aligned with a string comparer, matching the account
                // name column rather than the numeric ones.
                oColumn = new ColumnEx("Use Min Account Balance");
                oColumn.Width = 100;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Left;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Use Account Loss Limit");
                oColumn.Width = 100;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Left;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Use Product Loss Limit");
                oColumn.Width = 100;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Left;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // No horizontal alignment is set from here for several flag-like columns. Those
                // columns fall back to the grid element's default alignment, unlike the explicitly
                // left-aligned Use… columns above.
                oColumn = new ColumnEx("Pattern Day Trader Instant Buying Power Update");
                oColumn.Width = 140;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Ignore Product Qty Limits");
                oColumn.Width = 110;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Auto Liquidate");
                oColumn.Width = 80;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // At width 230, this is the widest account column. It sits directly before the
                // hidden column, so the two stay adjacent in the column order.
                oColumn = new ColumnEx("Auto Liquidate Criteria");
                oColumn.Width = 230;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // This column is added but hidden by four separate settings. It still takes a slot
                // in Columns, so counting columns by position includes it between the criteria and
                // threshold columns.
                oColumn = new ColumnEx("Set Auto Liquidate Criteria");
                // An empty title keeps the header cell blank even if the column is later made
                // visible.
                oColumn.Title = "";
                // DoNotShow and DefaultVisibility are ColumnEx settings, while Visible on the
                // GridElement base hides the column in the grid right now. All three are set false
                // together.
                oColumn.DoNotShow = true;
                ((GridElement)oColumn).Visible = false;
                // With the default visibility also false, anything that restores columns to their
                // default visibility leaves this column hidden.
                oColumn.DefaultVisibility = false;
                // The width of 50 and centred alignment only take effect if the column is shown.
                // No data comparer is assigned to this column.
                oColumn.Width = 50;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Center;
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // The threshold and balance columns after the hidden one set vertical alignment
                // before horizontal, the reverse of earlier columns. Either order gives the same
                // result.
                oColumn = new ColumnEx("Auto Liquidate Threshold");
                oColumn.Width = 90;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // At width 120, this column is wider than the other balance columns because its
                // header text is longer.
                oColumn = new ColumnEx("Auto Liquidate Max Min Account Balance");
                oColumn.Width = 120;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Disable On Auto Liquidate Flag");
                oColumn.Width = 90;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Ignore Open P&L When Trailing");
                oColumn.Width = 100;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // This time column is right aligned and unsortable like the no-trading times. The
                // same column name appears again in the product grid with different sorting.
                oColumn = new ColumnEx("Auto Liquidate Time (HH:mm:ss)");
                oColumn.Width = 110;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Liquidate Only On Auto Liquidate");
                oColumn.Width = 110;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                oColumn = new ColumnEx("Lock On Auto Liquidate");
                oColumn.Width = 110;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdAccount.Columns.Add(oColumn);
                // A fresh MgrRow is created so the product grid gets its own fixed header row,
                // independent of the account grid's.
                oRow = new MgrRow();
                // As with the account grid, the header row is added before any product column.
                PRI_oGdProduct.FixedHeaderRows.Add(oRow);
                // Product columns from here leave CanBeSorted at the library default. That means
                // their data comparers decide how the user can sort the rows by clicking a header.
                oColumn = new ColumnEx("Product");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Left;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                // The product grid has its own column collection, so names repeated from the
                // account grid, such as Buy Limit, do not clash.
                PRI_oGdProduct.Columns.Add(oColumn);
                // Limit, rate, margin and exposure columns in the product grid follow the numeric
                // pattern: right aligned with a decimal comparer.
                oColumn = new ColumnEx("Buy Limit");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                oColumn = new ColumnEx("Sell Limit");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                oColumn = new ColumnEx("Loss Limit");
                oColumn.Width = 90;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                oColumn = new ColumnEx("Max Order Qty");
                oColumn.Width = 71;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                // Commission fill rate has width 95, the only width of that size in either grid.
                oColumn = new ColumnEx("Commission Fill Rate");
                oColumn.Width = 95;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                oColumn = new ColumnEx("Buy Long Margin Rate");
                oColumn.Width = 71;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                oColumn = new ColumnEx("Sell Short Margin Rate");
                oColumn.Width = 71;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                oColumn = new ColumnEx("Buy Margin Percentage");
                oColumn.Width = 71;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                oColumn = new ColumnEx("Sell Margin Percentage");
                oColumn.Width = 71;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                // Total product exposure is the last numeric product column. The time columns
                // after it switch to string comparers.
                oColumn = new ColumnEx("Total Product Exposure");
                oColumn.Width = 80;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareDecimal();
                PRI_oGdProduct.Columns.Add(oColumn);
                // Only the two no-trading time columns in the product grid turn sorting off,
                // matching their counterparts in the account grid.
                oColumn = new ColumnEx("No Trading From (HH:mm:ss)");
                oColumn.Width = 100;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdProduct.Columns.Add(oColumn);
                oColumn = new ColumnEx("No Trading To (HH:mm:ss)");
                oColumn.Width = 100;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                oColumn.CanBeSorted = false;
                PRI_oGdProduct.Columns.Add(oColumn);
                // Unlike the account grid's column of the same name, this one keeps default
                // sorting and orders its values with the string comparer.
                oColumn = new ColumnEx("Auto Liquidate Time (HH:mm:ss)");
                oColumn.Width = 110;
                ((GridElement)oColumn).HorizontalAlignment = HorizontalAlignment.Right;
                ((GridElement)oColumn).VerticalAlignment = VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                PRI_oGdProduct.Columns.Add(oColumn);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller continues with whatever
                // partial set of columns was added and gets no signal that setup failed.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
