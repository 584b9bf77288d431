/*
 * Sets up the IB grid PRI_oGdIB by adding a 30-pixel fixed header row and then a fixed sequence of
 * ColumnEx columns, each given a caption, a width and an integer Tag. Most columns after the IB
 * Name column are numeric: they are right-aligned and sort through CompareDecimalPNLNew. The Tag
 * values do not follow the order in which columns are added. They run -1, then 0 to 6, then jump
 * to 8 to 17. Any exception during setup is logged and swallowed, so a failure partway through
 * leaves the grid with only the columns added before it.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Microsoft.Win32;

#pragma warning disable CS0618, CS1591

namespace com
{
namespace welteno
{
namespace gallero
{
    public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable
    {

        /// <summary>
        /// Adds columns to whatever PRI_oGdIB already holds and never clears it, so it must run
        /// once per grid; a second call would add a second header row and a duplicate set of
        /// columns.
        /// </summary>
        private void InitGridIB()
        {

            // The catch turns any failure, including a null PRI_oGdIB, into a log entry, so the
            // caller is never told that grid setup stopped early.
            try
            {
                {
                    // The SmartColumn to add to the Grid.
                    ColumnEx oColumn;

                    // The ColumnManagerRow in which the columns will be contained.
                    Xceed.Grid.ColumnManagerRow title_row = new MgrRow();

                    // The header row is added before any column exists, so it is already in
                    // FixedHeaderRows when the columns below are added.
                    PRI_oGdIB.FixedHeaderRows.Add(title_row);
                    // Fixes the header height at 30 regardless of caption length, so long captions
                    // such as Pattern Day Trader Threshold must fit in that space.
                    title_row.Height = 30;


                    /* Add select / all checkbox. */
                    oColumn = new ColumnEx("Pull All");
                    // The select-all column gets Tag -1, below every data column's Tag, which
                    // starts at 0 with the IB column.
                    oColumn.Tag = -1;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add IB. */
                    oColumn = new ColumnEx("IB");
                    oColumn.Width = 150;
                    // The IB column is still added with its Tag even though it is hidden, so the
                    // Tag numbering of every later column stays the same.
                    oColumn.Tag = 0;
                    /* 7/14/18 - Set this to false since there is an issue with hiding multiple IBs. */
                    oColumn.Visible = false;
                    // Setting DefaultVisibility as well as Visible keeps the column hidden as its
                    // default state, not only hidden for now.
                    oColumn.DefaultVisibility = false;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add IB name. */
                    oColumn = new ColumnEx("IB Name");
                    oColumn.Width = 150;
                    oColumn.Tag = 1;
                    /* 7/14/18 - Set this to false since there is an issue with hiding multiple IBs. */
                    oColumn.Visible = false;
                    // As with the IB column, IB Name is hidden both now and by default but still
                    // takes Tag 1.
                    oColumn.DefaultVisibility = false;
                    PRI_oGdIB.Columns.Add(oColumn);  

                    /* Add max buy exposure */
                    oColumn = new ColumnEx("Max Buy Exposure");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    // Every numeric column from here on uses a new CompareDecimalPNLNew instance,
                    // so sorting is handled by that comparer rather than the grid's default
                    // comparison of cell values.
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 2;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add max sell exposure */
                    oColumn = new ColumnEx("Max Sell Exposure");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 3;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add exposure status. */
                    oColumn = new ColumnEx("Exposure Status");
                    // Exposure Status is centered where the other numeric columns are
                    // right-aligned, but it still sorts through the same decimal comparer.
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Width = 80;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 4;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add buy exposure */
                    oColumn = new ColumnEx("Buy Exposure");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 5;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add sell exposure */
                    oColumn = new ColumnEx("Sell Exposure");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 6;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add working buy qty. */
                    oColumn = new ColumnEx("Working Buy Qty");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    // No column in this method gets Tag 7. Working Buy Qty is the ninth column
                    // added here, but its Tag is 8, so a column's Tag cannot be read from its
                    // place in this order.
                    oColumn.Tag = 8;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add working sell qty. */
                    oColumn = new ColumnEx("Working Sell Qty");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 9;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add Cash On Hand. */
                    oColumn = new ColumnEx("Cash On Hand");
                    // From Cash On Hand onward, widths vary per column, from 70 to 100, instead of
                    // the uniform 80 used for the exposure and quantity columns.
                    oColumn.Width = 72;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 10;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add Buying Power Multiplier. */
                    oColumn = new ColumnEx("Buying Power Multiplier");
                    oColumn.Width = 75;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 11;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add Pattern Day Trader Threshold. */
                    oColumn = new ColumnEx("Pattern Day Trader Threshold");
                    // At 100, this is the widest numeric column; IB and IB Name are 150 but
                    // hidden.
                    oColumn.Width = 100;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 12;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add Buy Long Factor. */
                    oColumn = new ColumnEx("Buy Long Factor");
                    oColumn.Width = 71;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 13;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add Sell Short Factor. */
                    oColumn = new ColumnEx("Sell Short Factor");
                    oColumn.Width = 71;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 14;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add Reserved Buying Power. */
                    oColumn = new ColumnEx("Reserved Buying Power");
                    oColumn.Width = 75;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 15;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add Used Buying Power. */
                    oColumn = new ColumnEx("Used Buying Power");
                    oColumn.Width = 70;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    oColumn.Tag = 16;
                    PRI_oGdIB.Columns.Add(oColumn);

                    /* Add Available Buying Power. */
                    oColumn = new ColumnEx("Available Buying Power");
                    oColumn.Width = 75;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oColumn.DataComparer = new CompareDecimalPNLNew();
                    // Available Buying Power is added last, and its Tag of 17 is the highest Tag
                    // assigned in this method.
                    oColumn.Tag = 17;
                    PRI_oGdIB.Columns.Add(oColumn);
                }
            }
            catch (Exception ex)
            {
                // Logs the exception through the shared AppMain helper, and setup stops at the
                // column that failed.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
}
}
