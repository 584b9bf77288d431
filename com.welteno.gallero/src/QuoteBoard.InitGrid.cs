/*
 * Builds the quote board's grid layout by adding a fixed header row and then a long, fixed run of
 * ColumnEx definitions to PRI_oGrid. Each column gets a caption, a pixel width and an integer Tag,
 * and most also get a DataComparer for sorting and right alignment if they hold numbers. The order
 * of the Columns.Add calls sets the grid's starting left-to-right order. Most columns are added
 * hidden, with DefaultVisibility false, so they exist but stay off screen. All of it runs inside
 * one try block, so an exception partway through is logged and the grid keeps only the columns
 * added before it.
 */
using System;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Printing;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{

	public partial class QuoteBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, com.welteno.gallero.IQBNotify
	{
        /// <summary>
        /// Creates every grid column in one pass and returns nothing. Each block reuses the single
        /// column_ex variable: it builds a new ColumnEx, sets its properties, then adds it. The
        /// properties must be set before Columns.Add, because the variable is pointed at a new
        /// column right after. Calling this twice would add a second header row and a second copy
        /// of every column, so it is meant to run once, on an empty grid.
        /// </summary>
        private void InitGrid()
        {
            // One try covers the header row and all column blocks. Any exception stops the
            // sequence where it happened; the columns added so far stay in the grid.
            try
            {
                // The MgrRow goes into the fixed header rows before any column exists. Fixed
                // header rows stay above the scrolling data rows.
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());
                // Contract Name comes first, so it is the leftmost column. It has no Visible =
                // false, so it keeps the ColumnEx default. Its width of 106 is the second widest
                // of the visible columns, after Contract Description at 120.
                ColumnEx column_ex = new ColumnEx("Contract Name");
                column_ex.Width = 106;
                column_ex.Tag = 1;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Exchange is hidden on start (Visible false) and also when visibility is reset to
                // defaults (DefaultVisibility false). Its Tag of 0 is lower than Contract Name's
                // 1, which shows that tags do not follow column order.
                column_ex = new ColumnEx("Exchange");
                column_ex.Width = 58;
                column_ex.Tag = 0;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Product is hidden like Exchange and sorts as text through CompareString. Its tag
                // of 27 sits far from its neighbours' tags, so a column's place in the grid says
                // nothing about its tag.
                column_ex = new ColumnEx("Product");
                column_ex.Width = 58;
                column_ex.Tag = 27;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Contract Description is one of the few text columns left visible. At 120 pixels
                // it is the widest of them.
                column_ex = new ColumnEx("Contract Description");
                column_ex.Width = 120;
                column_ex.Tag = 32;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Expiry is hidden, and unlike most columns it gets no DataComparer here. It stays
                // left-aligned like the other non-numeric columns.
                column_ex = new ColumnEx("Expiry");
                column_ex.Width = 60;
                column_ex.Tag = 2;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(column_ex);

                // Expiration Date sorts with CompareDateCCYYMMDD, the same comparer used for the
                // settlement, notice, trading, delivery, position, holdings and official close
                // dates further down. Update Time instead uses CompareDate.
                column_ex = new ColumnEx("Expiration Date");
                column_ex.Width = 75;
                column_ex.Tag = 116;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // Expiration Time is hidden and sorts as plain text through CompareString, not
                // through a date comparer.
                column_ex = new ColumnEx("Expiration Time");
                column_ex.Width = 75;
                column_ex.Tag = 76;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Net Change is the first numeric column. It is right-aligned and sorts with
                // CompareDecimal, the pattern that every price, volume and count column below
                // follows.
                column_ex = new ColumnEx("Net Change");
                column_ex.Width = 66;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 15;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Percent Change is hidden and only 48 pixels wide, narrower than Net Change's 66.
                column_ex = new ColumnEx("Percent Change");
                column_ex.Width = 48;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 61;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Net Tick Change sets its alignment before its width. The order in which
                // properties are set makes no difference, because the column is only added to the
                // grid after all of them are set.
                column_ex = new ColumnEx("Net Tick Change");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 54;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 100;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Bid Count is hidden. Its counterpart, Ask Count, is added further right, after
                // Offer Volume.
                column_ex = new ColumnEx("Bid Count");
                column_ex.Width = 48;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 71;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Bid Volume is visible and, at 44 pixels, the narrowest column in the grid.
                column_ex = new ColumnEx("Bid Volume");
                column_ex.Width = 44;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 5;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Bid Price, Last Price, Last Volume and Offer Price are added one after another,
                // each 62 pixels wide. So by default the bid side sits left of the last trade and
                // the offer side right of it.
                column_ex = new ColumnEx("Bid Price");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 4;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Last Price is visible, right-aligned and sorts as a decimal. Its tag is 8.
                column_ex = new ColumnEx("Last Price");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 8;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Last Volume is visible at 62 pixels, wider than the 44-pixel Bid Volume and the
                // 48-pixel Offer Volume.
                column_ex = new ColumnEx("Last Volume");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 9;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Offer Price mirrors Bid Price: 62 pixels, right-aligned, CompareDecimal,
                // visible.
                column_ex = new ColumnEx("Offer Price");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 6;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Offer Volume is visible and 48 pixels wide. Its tag of 7 follows Offer Price's
                // 6, just as Bid Volume's 5 follows Bid Price's 4.
                column_ex = new ColumnEx("Offer Volume");
                column_ex.Width = 48;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 7;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Ask Count is hidden, like Bid Count. Its tag of 72 follows Bid Count's 71.
                column_ex = new ColumnEx("Ask Count");
                column_ex.Width = 48;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 72;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Low Price is added before High Price, so Low shows on the left. Their tags run
                // the other way: 12 for Low, 11 for High.
                column_ex = new ColumnEx("Low Price");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 12;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // High Price is visible, right-aligned and sorts as a decimal.
                column_ex = new ColumnEx("High Price");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 11;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Open Price is the only column whose tag comes from a named constant, BIDDELTA,
                // not from a literal. So its tag is whatever that constant holds.
                column_ex = new ColumnEx("Open Price");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = BIDDELTA;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Open Volume is hidden and 48 pixels wide, with tag 49.
                column_ex = new ColumnEx("Open Volume");
                column_ex.Width = 48;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 49;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Close Price is hidden on start and when defaults are restored. Its width of 66
                // matches Net Change.
                column_ex = new ColumnEx("Close Price");
                column_ex.Width = 66;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 13;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Settlement Price is hidden at 64 pixels. The projected and preliminary variants
                // after it take 100 pixels each.
                column_ex = new ColumnEx("Settlement Price");
                column_ex.Width = 64;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 50;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Projected Settlement Price (tag 79) and Preliminary Settlement Price (tag 80)
                // have consecutive tags and the same 100-pixel width.
                column_ex = new ColumnEx("Projected Settlement Price");
                column_ex.Width = 100;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 79;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Preliminary Settlement Price is hidden, right-aligned and sorts as a decimal.
                column_ex = new ColumnEx("Preliminary Settlement Price");
                column_ex.Width = 100;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 80;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Volume is hidden here, even though Bid, Last and Offer volume are visible.
                column_ex = new ColumnEx("Volume");
                column_ex.Width = 62;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 14;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Open Interest is hidden. Its tag of 63 is close to Market Mode's 62 and VWAP's
                // 64, but the three columns are not next to each other.
                column_ex = new ColumnEx("Open Interest");
                column_ex.Width = 48;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 63;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Update Time is the only column that uses CompareDate, not CompareDateCCYYMMDD.
                // At 110 pixels it is one of the wider hidden columns.
                column_ex = new ColumnEx("Update Time");
                column_ex.Width = 110;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 18;
                column_ex.DataComparer = new CompareDate();
                PRI_oGrid.Columns.Add(column_ex);

                // Market Mode is the only column that sets Visible and DefaultVisibility to true
                // explicitly. It is the thirteenth and last visible column. The visible widths add
                // up to 898 pixels: 106+120+66+44+62*7+48+80.
                column_ex = new ColumnEx("Market Mode");
                column_ex.Width = 80;
                column_ex.Visible = true;
                column_ex.DefaultVisibility = true;
                column_ex.Tag = 62;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // VWAP is 62 pixels wide and VWAP Long is 110. Both are hidden and sort as
                // decimals.
                column_ex = new ColumnEx("VWAP");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 64;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // VWAP Long uses tag 115, which is not next to VWAP's 64.
                column_ex = new ColumnEx("VWAP Long");
                column_ex.Width = 110;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 115;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Instrument Type is hidden text sorted by CompareString, and it is left-aligned
                // because no HorizontalAlignment is set.
                column_ex = new ColumnEx("Instrument Type");
                column_ex.Width = 62;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 29;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Strike Price and the Put Call Indicator after it are both hidden and both 62
                // pixels wide. Strike sorts as a decimal; the indicator sorts as a string.
                column_ex = new ColumnEx("Strike Price");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 77;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Put Call Indicator has tag 78, right after Strike Price's 77.
                column_ex = new ColumnEx("Put Call Indicator");
                column_ex.Width = 62;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 78;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Underlying Symbol is hidden text with tag 81.
                column_ex = new ColumnEx("Underlying Symbol");
                column_ex.Width = 62;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 81;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Settlement Date is hidden and sorts through CompareDateCCYYMMDD, like Expiration
                // Date.
                column_ex = new ColumnEx("Settlement Date");
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 85;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // Prev Day Volume is hidden, right-aligned, 80 pixels wide, with tag 86.
                column_ex = new ColumnEx("Prev Day Volume");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 86;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Prev Day High sets DataComparer before the visibility flags, while the block
                // below sets them after. Either order gives the same column.
                column_ex = new ColumnEx("Prev Day High");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 120;
                column_ex.DataComparer = new CompareDecimal();
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(column_ex);

                // Prev Day Low uses tag 121, right after Prev Day High's 120.
                column_ex = new ColumnEx("Prev Day Low");
                column_ex.Width = 62;
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Tag = 121;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Volume Bought (tag 87) and Volume Sold (tag 88) are twin hidden decimal columns,
                // each 80 pixels wide.
                column_ex = new ColumnEx("Volume Bought");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 87;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Volume Sold is right-aligned and sorts through CompareDecimal.
                column_ex = new ColumnEx("Volume Sold");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 88;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Opening Price Indicator (tag 89) and Closing Price Indicator (tag 90) are
                // hidden, 100 pixels wide and sort as decimals.
                column_ex = new ColumnEx("Opening Price Indicator");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 100;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 89;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Closing Price Indicator is right-aligned like its opening counterpart.
                column_ex = new ColumnEx("Closing Price Indicator");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 100;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 90;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Option Delta is hidden, 80 pixels wide, with tag 92. Tag 91 is not used in this
                // method.
                column_ex = new ColumnEx("Option Delta");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 92;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // The seven mid-price columns that start here take consecutive tags from 93 to 99
                // and share the same settings: right-aligned, 80 pixels, hidden, CompareDecimal.
                column_ex = new ColumnEx("Last Mid Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 93;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Open Mid Price has tag 94, the second of the mid-price run.
                column_ex = new ColumnEx("Open Mid Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 94;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // High Mid Price is added before Low Mid Price, which is the reverse of the plain
                // Low Price and High Price order earlier.
                column_ex = new ColumnEx("High Mid Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 95;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Low Mid Price has tag 96.
                column_ex = new ColumnEx("Low Mid Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 96;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Close Mid Price has tag 97.
                column_ex = new ColumnEx("Close Mid Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 97;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Net Change Mid Price has tag 98. Tag 100, right after this run, belongs to Net
                // Tick Change near the top of the grid.
                column_ex = new ColumnEx("Net Change Mid Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 98;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // % Change Mid Price ends the mid-price run with tag 99.
                column_ex = new ColumnEx("% Change Mid Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 99;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Settlement Method is hidden and gets no DataComparer or alignment here.
                column_ex = new ColumnEx("Settlement Method");
                column_ex.Width = 80;
                column_ex.Tag = 107;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(column_ex);

                // Margin Rate is hidden, right-aligned and sorts as a decimal, with tag 108.
                column_ex = new ColumnEx("Margin Rate");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = 108;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Is MIFID Regulated Market is hidden, 100 pixels wide, and gets no DataComparer
                // here.
                column_ex = new ColumnEx("Is MIFID Regulated Market");
                column_ex.Width = 100;
                column_ex.Tag = 109;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(column_ex);

                // Lean Price sets its alignment last, after the comparer. It is 110 pixels wide
                // and hidden.
                column_ex = new ColumnEx("Lean Price");
                column_ex.Width = 110;
                column_ex.Tag = 110;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                PRI_oGrid.Columns.Add(column_ex);

                // High Price Limit (tag 117) and Low Price Limit (tag 118) are hidden, 62 pixels
                // wide and sort as decimals.
                column_ex = new ColumnEx("High Price Limit");
                column_ex.Width = 62;
                column_ex.Tag = 117;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                PRI_oGrid.Columns.Add(column_ex);

                // Low Price Limit is right-aligned like High Price Limit.
                column_ex = new ColumnEx("Low Price Limit");
                column_ex.Width = 62;
                column_ex.Tag = 118;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                PRI_oGrid.Columns.Add(column_ex);

                // Unit of Measure sorts as text. The quantity column after it sorts as a decimal
                // and is right-aligned.
                column_ex = new ColumnEx("Unit of Measure");
                column_ex.Width = 62;
                column_ex.Tag = 122;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Unit of Measure Qty is hidden, 80 pixels wide, with tag 123.
                column_ex = new ColumnEx("Unit of Measure Qty");
                column_ex.Width = 80;
                column_ex.Tag = 123;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                PRI_oGrid.Columns.Add(column_ex);

                // The ten date columns that start here, from First Notice Date to Last Holdings
                // Date, take consecutive tags from 124 to 133. Each is hidden, 80 pixels wide and
                // sorted by CompareDateCCYYMMDD.
                column_ex = new ColumnEx("First Notice Date");
                column_ex.Width = 80;
                column_ex.Tag = 124;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // Last Notice Date has tag 125.
                column_ex = new ColumnEx("Last Notice Date");
                column_ex.Width = 80;
                column_ex.Tag = 125;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // First Trading Date has tag 126.
                column_ex = new ColumnEx("First Trading Date");
                column_ex.Width = 80;
                column_ex.Tag = 126;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // Last Trading Date has tag 127.
                column_ex = new ColumnEx("Last Trading Date");
                column_ex.Width = 80;
                column_ex.Tag = 127;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // First Delivery Date has tag 128.
                column_ex = new ColumnEx("First Delivery Date");
                column_ex.Width = 80;
                column_ex.Tag = 128;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // Last Delivery Date has tag 129.
                column_ex = new ColumnEx("Last Delivery Date");
                column_ex.Width = 80;
                column_ex.Tag = 129;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // First Position Date has tag 130.
                column_ex = new ColumnEx("First Position Date");
                column_ex.Width = 80;
                column_ex.Tag = 130;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // Last Position Date has tag 131.
                column_ex = new ColumnEx("Last Position Date");
                column_ex.Width = 80;
                column_ex.Tag = 131;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // First Holdings Date has tag 132.
                column_ex = new ColumnEx("First Holdings Date");
                column_ex.Width = 80;
                column_ex.Tag = 132;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // Last Holdings Date has tag 133 and ends the run of date columns.
                column_ex = new ColumnEx("Last Holdings Date");
                column_ex.Width = 80;
                column_ex.Tag = 133;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // Session Type is hidden text with tag 134.
                column_ex = new ColumnEx("Session Type");
                column_ex.Width = 80;
                column_ex.Tag = 134;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Consolidated Volume is hidden, right-aligned, 90 pixels wide, with tag 135.
                column_ex = new ColumnEx("Consolidated Volume");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 90;
                column_ex.Tag = 135;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Trading Venue is hidden text with tag 136.
                column_ex = new ColumnEx("Trading Venue");
                column_ex.Width = 80;
                column_ex.Tag = 136;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareString();
                PRI_oGrid.Columns.Add(column_ex);

                // Tick is added here with tag 24, which breaks the rising 134–141 run around it.
                // Tags and column order are not tied together.
                column_ex = new ColumnEx("Tick");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 48;
                column_ex.Tag = 24;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Previous Day's Adjusted Close Price is the widest hidden column at 130 pixels,
                // enough for its long caption.
                column_ex = new ColumnEx("Previous Day's Adjusted Close Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 130;
                column_ex.Tag = 137;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Consolidated Trade Size is hidden, right-aligned, with tag 138.
                column_ex = new ColumnEx("Consolidated Trade Size");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Tag = 138;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Official Open Price is 70 pixels wide, the only column at that width.
                column_ex = new ColumnEx("Official Open Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 70;
                column_ex.Tag = 139;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Official Close Trade Price is hidden, right-aligned, 80 pixels wide, with tag
                // 140.
                column_ex = new ColumnEx("Official Close Trade Price");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Tag = 140;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Official Close Date sorts through CompareDateCCYYMMDD, like the other
                // calendar-date columns, with tag 141.
                column_ex = new ColumnEx("Official Close Date");
                column_ex.Width = 80;
                column_ex.Tag = 141;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DataComparer = new CompareDateCCYYMMDD();
                PRI_oGrid.Columns.Add(column_ex);

                // Msgs/Sec and Screen Delta are the only two columns with Tag -1. Each other tag
                // in this method is used once, so these two cannot be told apart by tag alone.
                column_ex = new ColumnEx("Msgs/Sec");
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column_ex.Width = 80;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.Tag = -1;
                column_ex.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(column_ex);

                // Screen Delta is the only column that sets DoNotShow, and it sets it to false. It
                // is also hidden by default, right-aligned and sorts as a decimal.
                column_ex = new ColumnEx("Screen Delta");
                column_ex.Width = 90;
                column_ex.Tag = -1;
                column_ex.Visible = false;
                column_ex.DefaultVisibility = false;
                column_ex.DoNotShow = false;
                column_ex.DataComparer = new CompareDecimal();
                column_ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                PRI_oGrid.Columns.Add(column_ex);


            }
            catch (Exception e_err)
            {
                // The exception goes to the shared log and is not rethrown. Setup returns normally
                // even if some columns were never added.
                AppMain.PUB_oCommonFuns.addToLog(e_err);
            }
        }
    }
}
