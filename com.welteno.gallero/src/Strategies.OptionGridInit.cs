/*
 * Builds the option grid's column layout from scratch: one MgrRow header and two mirrored sets of
 * market-data columns, one before and one after a Strike column. The first set uses plain names
 * and the second uses the same names with a trailing space. The clickable logic treats the plain
 * Bid/Ask as the CALL side and the spaced ones as the PUT side. Each market-data column's Tag
 * holds its MarketDataPositions value as an int.
 */
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
    partial class Strategies
    {
        /// <summary>
        /// Clears existing columns and header rows first, so calling it again rebuilds the layout
        /// instead of appending a second copy.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                PRI_oGrid.Columns.Clear();
                PRI_oGrid.FixedHeaderRows.Clear();
                // A single MgrRow becomes the only fixed header row.
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                // Hidden symbol column for the first set; Visible and DefaultVisibility are both
                // false.
                ColumnEx sCol = new ColumnEx("Symbol");
                sCol.VerticalAlignment = VerticalAlignment.Center;
                // Tag links the column to a market-data slot, here MarketDataPositions.SYMBOL.
                sCol.Tag = (int)MarketDataPositions.SYMBOL;
                sCol.Width = 110;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(sCol);

                // Visible columns leave Visible at its default and set only alignment, Tag and a
                // width of 60.
                sCol = new ColumnEx("Bid Qty");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.BID_SIZE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // The name must stay exactly "Bid": UpdateClickableColors and IsClickable look up
                // the CALL-side bid cell by this string.
                sCol = new ColumnEx("Bid");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.BID_PRICE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // Mid has Tag -1 instead of a MarketDataPositions value.
                sCol = new ColumnEx("Mid");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = -1;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // Exactly "Ask" is the CALL-side ask cell read by the clickable logic.
                sCol = new ColumnEx("Ask");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.ASK_PRICE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // Ask Qty closes the visible quote block of Bid Qty, Bid, Mid, Ask and Ask Qty.
                sCol = new ColumnEx("Ask Qty");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.ASK_SIZE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // Last is the final visible column of this set before the hidden statistics.
                sCol = new ColumnEx("Last");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.LAST_TRADE_PRICE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // From here to Option Delta every column starts hidden, with DefaultVisibility
                // false as well.
                sCol = new ColumnEx("Net Change");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.NET_CHANGE;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 80;
                PRI_oGrid.Columns.Add(sCol);

                sCol = new ColumnEx("Volume");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.TOTAL_TRADED_VOLUME;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // Width 100 for the longer header; Settlement Price uses the same.
                sCol = new ColumnEx("Close Trade Price");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.CLOSE_PRICE;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 100;
                PRI_oGrid.Columns.Add(sCol);

                sCol = new ColumnEx("Settlement Price");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.SETTLEMENT_PRICE;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 100;
                PRI_oGrid.Columns.Add(sCol);

                sCol = new ColumnEx("Percent Change");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.PERCENT_CHANGE;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 95;
                PRI_oGrid.Columns.Add(sCol);

                // Last column of the first set, also hidden.
                sCol = new ColumnEx("Option Delta");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.OPTIONS_DELTA;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 80;
                PRI_oGrid.Columns.Add(sCol);

                // Strike divides the two sets; it has no Tag, is left-aligned and stays visible.
                sCol = new ColumnEx("Strike");
                sCol.HorizontalAlignment = HorizontalAlignment.Left;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // The second set repeats the first in the same order. Each name ends with a
                // trailing space so it differs from its counterpart, and cell lookups elsewhere
                // depend on that exact spelling.
                sCol = new ColumnEx("Symbol ");
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.SYMBOL;
                sCol.Width = 110;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(sCol);

                // Opens the visible quote block of the second set.
                sCol = new ColumnEx("Bid Qty ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.BID_SIZE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // "Bid " with the space is the PUT-side bid read by UpdateClickableColors and
                // IsClickable.
                sCol = new ColumnEx("Bid ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.BID_PRICE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // Tag -1, as for Mid in the first set.
                sCol = new ColumnEx("Mid ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = -1;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // "Ask " with the space is the PUT-side ask cell for the clickable logic.
                sCol = new ColumnEx("Ask ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.ASK_PRICE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                sCol = new ColumnEx("Ask Qty ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.ASK_SIZE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                sCol = new ColumnEx("Last ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.LAST_TRADE_PRICE;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // The hidden statistics mirror the first set, with the same Tags and widths.
                sCol = new ColumnEx("Net Change ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.NET_CHANGE;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 80;
                PRI_oGrid.Columns.Add(sCol);

                sCol = new ColumnEx("Volume ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.TOTAL_TRADED_VOLUME;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 60;
                PRI_oGrid.Columns.Add(sCol);

                // Close Trade Price and Settlement Price take width 100, like their counterparts.
                sCol = new ColumnEx("Close Trade Price ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.CLOSE_PRICE;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 100;
                PRI_oGrid.Columns.Add(sCol);

                sCol = new ColumnEx("Settlement Price ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.SETTLEMENT_PRICE;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 100;
                PRI_oGrid.Columns.Add(sCol);

                sCol = new ColumnEx("Percent Change ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.PERCENT_CHANGE;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 95;
                PRI_oGrid.Columns.Add(sCol);

                // Option Delta is the last column, so the second set ends with the same hidden
                // column as the first.
                sCol = new ColumnEx("Option Delta ");
                sCol.HorizontalAlignment = HorizontalAlignment.Right;
                sCol.VerticalAlignment = VerticalAlignment.Center;
                sCol.Tag = (int)MarketDataPositions.OPTIONS_DELTA;
                sCol.Visible = false;
                sCol.DefaultVisibility = false;
                sCol.Width = 80;
                PRI_oGrid.Columns.Add(sCol);
            }
            catch (System.Exception ex)
            {
                // An exception stops the build part way; the columns added so far remain and the
                // error is logged.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
