/*
 * Sets up the form's positions and fills grids with a header row and a fixed set of columns, and
 * sizes the positions panel inside the form's client area. InitGrid fills PRI_oGdPositions and
 * PRI_oGdFills. RepositionSplitter reads the heights of the header and control panels and the two
 * stored height fractions, and writes only the positions panel's height. The other helpers close
 * the form, check the logged-in user type, and strip one kind of entry from a caller's filter list
 * while clearing PRI_oFilterKw. Every method catches its own exceptions and passes them to
 * AppMain.PUB_oCommonFuns.addToLog instead of rethrowing.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Xceed.Grid;
    using Microsoft.VisualBasic;
    using com.prideren.omne;
    using com.prideren.omne.ose;

    public partial class PerformanceAnalysis : SavableForm, IGridColumnResizable, ISplitterResizable, ISavable, IUpdateSettings, RqCb, INotification
    {

        /// <summary>
        /// Builds both grids in one pass: a MgrRow header row and then the positions columns,
        /// followed by the same for fills. Each column is a ColumnEx given a width and a Tag
        /// integer, plus optional right alignment, a DataComparer and a hidden start state. The
        /// order of the Add calls sets each grid's order in its Columns collection. Tags are chosen
        /// per grid, not per title: "Exchange" carries 2 in positions but 8 in fills. Nothing here
        /// clears existing columns or header rows first.
        /// </summary>
        private void InitGrid()
        {
            // One try spans both grids, so an exception from any column stops the rest. Columns
            // already added stay in place, and the exception is only logged at the catch.
            try
            {
                // The header row is added before any positions column; the fills grid gets its own
                // header row at the start of its section.
                this.PRI_oGdPositions.FixedHeaderRows.Add(new MgrRow());
                
                
                // Narrow leading column with an empty title. Only this column turns off sorting
                // and grouping; every later column keeps the ColumnEx defaults for both.
                ColumnEx ex = new ColumnEx("Exit Position");
                ex.CanBeSorted = false;
                ex.Title = string.Empty;
                // 0x11 is 17. Because MinWidth equals MaxWidth, the width is pinned at 17 and
                // cannot be resized.
                ex.MaxWidth = 0x11;
                ex.MinWidth = 0x11;
                // -1 is shared by many columns in both grids, so code that reads the Tag cannot
                // tell those columns apart by it.
                ex.Tag = -1;
                ex.CanBeGrouped = false;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Contract Name");
                ex.Width = 110;
                ex.Tag = 0;
                this.PRI_oGdPositions.Columns.Add(ex);


                ex = new ColumnEx("Exchange");
                ex.Width = 0x38;
                ex.Tag = 2;
                // Visible and DefaultVisibility are set as a pair throughout: the column starts
                // hidden and its default state is hidden too. Columns that set neither, such as
                // Contract Name, keep ColumnEx's own defaults.
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Product");
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Width = 0x3a;
                ex.Tag = -1;
                this.PRI_oGdPositions.Columns.Add(ex);


                ex = new ColumnEx("Instrument Type");
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Width = 0x3e;
                ex.Tag = -1;
                this.PRI_oGdPositions.Columns.Add(ex);
                


                ex = new ColumnEx("Description");
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Width = 120;
                ex.Tag = -1;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Net Quantity");
                ex.Width = 60;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 9;
                // Numeric columns get a CompareDecimalPNL as their DataComparer, which the grid
                // uses when comparing cells of that column. Each column gets its own new instance.
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Buy Quantity");
                // Widths written in hex are plain numbers: 0x35 is 53, and the 0x3b used for Sell
                // Quantity and Last Price is 59.
                ex.Width = 0x35;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x15;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Sell Quantity");
                ex.Width = 0x3b;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x17;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Last Price");
                ex.Width = 0x3b;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                // Last Price has Tag -1 but still gets a decimal comparer, so how it sorts does
                // not depend on the Tag.
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Net Change");
                ex.Width = 0x30;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Percent Change");
                ex.Width = 0x30;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Net Tick Change");
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Width = 0x36;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Open Profit/Loss");
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 10;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Closed Profit/Loss");
                ex.Width = 0x49;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 11;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Total Profit/Loss");
                ex.Width = 0x4f;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 12;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Account");
                // Account is left aligned with no DataComparer, like the other text columns; 0x55
                // is 85.
                ex.Width = 0x55;
                ex.Tag = 0x20;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Account Name");
                ex.Width = 0x55;
                ex.Tag = -1;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Account Balance");
                ex.Width = 0x4c;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Open Profit/Loss Qty");
                ex.Width = 0x56;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Closed Profit/Loss Qty");
                ex.Width = 0x56;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                // Expiry sets no comparer in either grid.
                ex = new ColumnEx("Expiry");
                ex.Width = 0x40;
                ex.Tag = -1;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Buy Average Price");
                ex.Width = 0x49;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Tag = 4;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Sell Average Price");
                ex.Width = 0x4c;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Tag = 7;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                // Avg Open Fill Price stays visible by default, while the buy and sell average
                // price columns just above it start hidden.
                ex = new ColumnEx("Avg Open Fill Price");
                ex.Width = 0x4e;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x2b;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Bid Price");
                ex.Width = 0x3d;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Offer Price");
                ex.Width = 0x3f;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("IB Id");
                ex.Width = 100;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Tag = 0x12;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("FCM Id");
                ex.Width = 100;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Tag = 0x13;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Account Currency");
                ex.Width = 0x34;
                ex.Tag = -1;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                // The three options value columns share width 80 and take consecutive tags: 50,
                // then 0x33 (51) and 0x34 (52).
                ex = new ColumnEx("Long Options Value");
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 50;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Short Options Value");
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x33;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Closed Options Value");
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x34;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                // Margin Rate is the only column of the margin group with Tag -1. The reserved
                // margin columns that follow take 0x36 to 0x38 (54 to 56), and the implied columns
                // take 0x39 and 0x3a (57 and 58).
                ex = new ColumnEx("Margin Rate");
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Tag = -1;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Reserved Margin");
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x36;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Position Reserved Margin");
                ex.Width = 0x5f;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x37;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Orders Reserved Margin");
                ex.Width = 0x5f;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x38;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Implied Net Qty");
                ex.Width = 60;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x39;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Implied Margin Reserved");
                ex.Width = 0x55;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x3a;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("SMAC Open Leg Qty");
                ex.Width = 0x55;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 70;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                // All Day P&L columns start hidden. The first two use CompareDecimalPNL; the next
                // three and Overnight Margin use CompareDecimalPNLNew.
                ex = new ColumnEx("Day P&L");
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x4c;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Day P&L Offset");
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x4d;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Day Open P&L");
                // From here through Overnight Margin the comparer is CompareDecimalPNLNew instead
                // of CompareDecimalPNL. It is assigned before the width, which gives the same
                // result because each setter is independent on a fresh column.
                ex.DataComparer = new CompareDecimalPNLNew();
                ex.Width = 0x4b;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x4e;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Day Closed P&L");
                ex.DataComparer = new CompareDecimalPNLNew();
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x4f;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Day Closed P&L Offset");
                ex.DataComparer = new CompareDecimalPNLNew();
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x52;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                ex = new ColumnEx("Overnight Margin");
                ex.DataComparer = new CompareDecimalPNLNew();
                ex.Width = 80;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                // Tag 80 is written in decimal, while its neighbours are in hex (0x4e to 0x52,
                // that is 78 to 82). Overnight Margin is the last positions column.
                ex.Tag = 80;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdPositions.Columns.Add(ex);
                

                // The fills grid gets its own MgrRow header before its columns, in the same way as
                // the positions grid.
                this.PRI_oGdFills.FixedHeaderRows.Add(new MgrRow());
                
                
                // No fills column sets CanBeSorted or CanBeGrouped, so each keeps the ColumnEx
                // defaults for both.
                ex = new ColumnEx("Fill Id");
                ex.Width = 0x57;
                ex.Tag = 0x1c;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Order Number");
                ex.Width = 100;
                ex.Tag = 0x10;
                ex.DataComparer = new CompareDecimalPNL();
                // Order Number is the only column in either grid given a SortDirection, here
                // Descending.
                ex.SortDirection = SortDirection.Descending;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Exchange Order Id");
                ex.Width = 0x4a;
                // Tag 9 here belongs to the fills grid. The positions grid uses 9 for Net
                // Quantity, so a Tag has meaning only together with its grid.
                ex.Tag = 9;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Buy/Sell");
                ex.Width = 0x21;
                ex.Tag = 0x1f;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Contract Name");
                ex.Width = 110;
                // Contract Name is 0x2c (44) in fills, against 0 in positions.
                ex.Tag = 0x2c;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Expiry");
                ex.Width = 0x40;
                ex.Tag = -1;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Exchange");
                ex.Width = 0x38;
                ex.Tag = 8;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Description");
                ex.Visible = false;
                ex.DefaultVisibility = false;
                ex.Width = 120;
                ex.Tag = -1;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Fill Size");
                ex.Width = 0x30;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 12;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Fill Price");
                ex.Width = 0x42;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 11;
                ex.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdFills.Columns.Add(ex);
                

                // Unlike the bid and offer columns of the positions grid, the four quote columns
                // here set no DataComparer. All four start hidden at width 50, with tags 0x39 to
                // 0x3c (57 to 60).
                ex = new ColumnEx("Offer Price");
                ex.Width = 50;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x39;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Offer Size");
                ex.Width = 50;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x3a;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Bid Price");
                ex.Width = 50;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x3b;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Bid Size");
                ex.Width = 50;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x3c;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Trade Price");
                ex.Width = 50;
                ex.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                ex.Tag = 0x3f;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Liquidity Indicator");
                ex.Width = 80;
                ex.Tag = 0x36;
                // Liquidity Indicator is the only column given CompareStringPNL.
                ex.DataComparer = new CompareStringPNL();
                ex.DefaultVisibility = false;
                ex.Visible = false;
                this.PRI_oGdFills.Columns.Add(ex);
                

                // Exchange Access Fee uses the decimal comparer but is not right aligned, unlike
                // the other numeric columns.
                ex = new ColumnEx("Exchange Access Fee");
                ex.Width = 80;
                ex.Tag = 0x37;
                ex.DataComparer = new CompareDecimalPNL();
                ex.DefaultVisibility = false;
                ex.Visible = false;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Fill Time Stamp");
                ex.Width = 110;
                ex.Tag = 0x30;
                // Fill Time Stamp is the only column compared with CompareDatePNL.
                ex.DataComparer = new CompareDatePNL();
                this.PRI_oGdFills.Columns.Add(ex);
                

                // The ccyymmdd title puts the year first, so numeric order and calendar order
                // agree for such values. The column uses CompareDecimalPNLNew.
                ex = new ColumnEx("Trade Date (ccyymmdd)");
                ex.Width = 0x55;
                ex.Tag = 0x3e;
                ex.DataComparer = new CompareDecimalPNLNew();
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Account");
                ex.Width = 0x55;
                // Account is Tag 2 here, the same number the positions grid gives Exchange.
                ex.Tag = 2;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Account Name");
                ex.Width = 0x55;
                ex.Tag = -1;
                ex.Visible = false;
                ex.DefaultVisibility = false;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("User Id");
                ex.Width = 100;
                // User Id takes 0x20 (32), which is Account's tag in the positions grid.
                ex.Tag = 0x20;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("IB Id");
                ex.Width = 100;
                // IB Id and FCM Id are visible in fills with tags 13 and 10, but start hidden in
                // positions with tags 0x12 and 0x13.
                ex.Tag = 13;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("FCM Id");
                ex.Width = 100;
                ex.Tag = 10;
                this.PRI_oGdFills.Columns.Add(ex);
                

                ex = new ColumnEx("Order Tag");
                ex.Visible = false;
                ex.DefaultVisibility = false;
                // 0x7d is 125, the widest column in either grid. Order Tag is the last fills
                // column and starts hidden.
                ex.Width = 0x7d;
                ex.Tag = 0x3d;
                this.PRI_oGdFills.Columns.Add(ex);
                
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed, and the form keeps whatever columns were
                // added before it.
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Sets the positions panel's height from the space left after the header, position control
        /// and fill control panels, using the PRI_fGrid1HeightPc share. It keeps 100 for the fills
        /// side and uses 100 as a floor for positions. For example, 500 left with shares 0.85 and
        /// 0.15 gives 425 and 75; 75 is under 100, so positions becomes 400. With 150 left, the
        /// shares give 127 and 22; positions first becomes 50, then is raised to 100.
        /// </summary>
        public override void RepositionSplitter()
        {
            try
            {
                // num can be zero or negative on a small window. num4 is then below 100 and num3
                // becomes num - 100, which the floor below raises to 100.
                int num = ((this.ClientRectangle.Height - base.PRI_oPnlHeader.Height) - this.PRI_oPnlPosControl.Height) - this.PRI_oPnlFillControl.Height;
                // The (int) cast drops the fraction toward zero, so 127.5 becomes 127.
                int num3 = (int) ((num * this.PRI_fGrid1HeightPc));
                int num4 = (int) ((num * this.PRI_fGrid2HeightPc));
                // num4 is used only for this test. When the fills share would fall below 100,
                // positions gives up space so that fills keeps 100 of num.
                if (num4 < 100)
                {
                    num3 = num - 100;
                }
                // This check runs after the fills adjustment, so on short windows positions keeps
                // 100 even if fills is left with less.
                if (num3 < 100)
                {
                    num3 = 100;
                }
                
                // When the fills panel is hidden nothing is resized, and the positions panel keeps
                // its previous height.
                if (PRI_oPnlFillsC.Visible)
                {
                    this.PRI_oPnlPositionsC.Height = num3;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Shows a message and returns false when the logged-in user type equals the literal below.
        /// Every other user type returns true with no message.
        /// </summary>
        private static bool CheckPrivilege()
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.sUserType == "Welteno Admin")
                {
                    AppMain.pMessage("You do not have enough privileges to perform this operation");
                    return false;
                }
                return true;
            }
            catch (Exception exception)
            {
                // A failure while checking is treated as a denial: it is logged and false is
                // returned, but no message is shown.
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return false;
            }
        }

        /// <summary>
        /// Has the EventHandler signature, ignores both arguments and closes the form. Anything
        /// Close throws is logged.
        /// </summary>
        private void CloseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.Close();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Removes, in place, each entry whose getPosition() matches the value for the given kind:
        /// 0x24 (36) for Positions and 0x33 (51) for Fills. It always clears PRI_oFilterKw first.
        /// Any other FilterTypes value only clears that field. The caller's list is changed
        /// directly and nothing is returned.
        /// </summary>
        private void RemoveAccFilter(ArrayList oFilter, FilterTypes oType)
        {
            try
            {
                // The field is cleared before the type check and before the list is touched, so it
                // is null even when no entry matches or the removal throws.
                this.PRI_oFilterKw = null;
                if (oType == FilterTypes.Positions)
                {
                    for (int i = 0; i < oFilter.Count; i++)
                    {
                        // A null entry throws on getPosition(), and an entry that is not a
                        // BaseFilter throws on the cast. Either is caught below, with earlier
                        // removals kept and later entries left unchecked.
                        if (((BaseFilter) oFilter[i]).getPosition() == 0x24)
                        {
                            oFilter.RemoveAt(i);
                            // Stepping back after RemoveAt re-examines the index that the next
                            // element has shifted into. With positions [36, 36, 5]: i=0 removes
                            // the first 36, i goes to -1 then back to 0, the second 36 is removed
                            // the same way, and 5 stays. Without the decrement the second 36 would
                            // be skipped.
                            i--;
                        }
                    }
                }
                else if (oType == FilterTypes.Fills)
                {
                    for (int j = 0; j < oFilter.Count; j++)
                    {
                        // Same removal pattern as the Positions branch, with 0x33 as the position
                        // to drop.
                        if (((BaseFilter) oFilter[j]).getPosition() == 0x33)
                        {
                            oFilter.RemoveAt(j);
                            j--;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A null oFilter fails on its Count for Positions or Fills. The exception is
                // logged here, and PRI_oFilterKw has already been cleared.
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }


    }
}
