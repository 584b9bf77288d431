/*
 * Sets up the account grid PRI_oGrid. It first runs InitGridIB, then adds one MgrRow to the fixed
 * header rows, then appends ColumnEx columns in a fixed sequence. Each column gets a caption and,
 * in most cases, a width; numeric and time columns also get right alignment and a comparer used
 * when the column is sorted. The Add order fixes each column's place in the Columns collection.
 * Three columns compute a VisibleIndex from the collection index of a caption added earlier, so
 * those lookups depend on that sequence. Any exception stops the sequence where it occurs and is
 * sent to the common log instead of reaching the caller.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;
using com.prideren.omne.om;
using System.Drawing.Design;
using System.Drawing.Drawing2D;


namespace com.welteno.gallero
{   
    public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable
    {
        /// <summary>
        /// Builds the layout in place on PRI_oGrid and returns nothing; the result is the header
        /// row and columns left on the grid. Every step runs inside one try block, so the method
        /// does not throw to its caller. Nothing here checks whether the grid already holds these
        /// columns or the header row.
        /// </summary>
        private void InitGrid()
        {
            // A single try block covers every step. A failure in any Add or property assignment
            // ends the method at that point: columns added before it stay on the grid, and the
            // rest are never created.
            try
            {
                // InitGridIB runs first, so its settings on PRI_oGrid are in place before the
                // header row and columns below. Any columns it adds come before these in the
                // collection, and they shift the indexes that the IndexOf lookups further down
                // return.
                InitGridIB();
                // Adds exactly one MgrRow as a fixed header row on each call, before any of this
                // method's columns exist.
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                // The first column added here is hidden and has no Width, so it keeps the ColumnEx
                // default width. Every column in this method that sets Visible to false also sets
                // DefaultVisibility to false, and this is the first such pair.
                ColumnEx oColumn = new ColumnEx("Pull All & Exit");
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);

                // Text columns such as Account and Account Name get no alignment and no
                // DataComparer, so they keep the grid's default alignment and sorting. The caption
                // string is also the key that later IndexOf calls search for, so Account Name must
                // keep this exact spelling.
                oColumn = new ColumnEx("Account");
                oColumn.Width = 103;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Account Name");
                oColumn.Width = 105;
                PRI_oGrid.Columns.Add(oColumn);
                // Most numeric columns from here on follow one pattern: a width,
                // HorizontalAlignment.Far to right-align the figures, and a new
                // CompareDecimalPNLNew instance as DataComparer so sorting goes through that
                // comparer. Each column gets its own comparer object; none is shared.
                oColumn = new ColumnEx("Buy Exposure");
                oColumn.Width = 54;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Sell Exposure");
                oColumn.Width = 58;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // Open Profit/Loss and Closed Profit/Loss are the only columns in this method that
                // receive a Tag.
                oColumn = new ColumnEx("Open Profit/Loss");
                oColumn.Width = 72;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                // The Tag is a plain integer set explicitly, not taken from the column's position,
                // so moving this column keeps the value 10 with it.
                oColumn.Tag = 10;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Closed Profit/Loss");
                oColumn.Width = 65;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                // The closed column carries 11. Together with the 10 above, these are the only Tag
                // values this method assigns.
                oColumn.Tag = 11;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // PNL comes after the two profit/loss columns and uses the same right-aligned
                // decimal sort, but it gets no Tag.
                oColumn = new ColumnEx("PNL");
                oColumn.Width = 72;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Account Balance");
                oColumn.Width = 76;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Auto Liquidate Downside Remaining");
                oColumn.Width = 125;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Auto Liquidate Upside Remaining");
                oColumn.Width = 115;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);

                // Cash On Hand starts another run of right-aligned decimal columns. Only the two
                // Profit/Loss Qty columns at the end of this run start hidden.
                oColumn = new ColumnEx("Cash On Hand");
                oColumn.Width = 72;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // The percent sign is only part of the caption text; the column still sorts
                // through the same decimal comparer as the amounts around it.
                oColumn = new ColumnEx("%Max Allowable Loss");
                oColumn.Width = 84;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Order Buy Qty");
                oColumn.Width = 52;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Fill Buy Qty");
                oColumn.Width = 53;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Order Sell Qty");
                oColumn.Width = 52;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // At 49, Fill Sell Qty has the smallest width this method assigns. The order and
                // fill quantity columns around it are 52 or 53 wide.
                oColumn = new ColumnEx("Fill Sell Qty");
                oColumn.Width = 49;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Net Position");
                oColumn.Width = 52;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // Open and Closed Profit/Loss Qty are created but start hidden. Like any other
                // added column, they still take a place in the Columns collection.
                oColumn = new ColumnEx("Open Profit/Loss Qty");
                oColumn.Width = 90;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Closed Profit/Loss Qty");
                oColumn.Width = 84;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // Risk Algorithm and Account Currency are text columns with default alignment and
                // sorting. At 142, Risk Algorithm is wider than every column added before it.
                oColumn = new ColumnEx("Risk Algorithm");
                oColumn.Width = 142;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Account Currency");
                oColumn.Width = 52;
                PRI_oGrid.Columns.Add(oColumn);
                // Available Margin goes back to the decimal pattern. Status after it is hidden
                // and, with no comparer or alignment, keeps the grid defaults.
                oColumn = new ColumnEx("Available Margin");
                oColumn.Width = 66;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Status");
                oColumn.Width = 80;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Min Account Balance");
                oColumn.Width = 69;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // Min Account Balance above stays visible. The five columns from Buy Limit through
                // Min Margin Balance start hidden, but they keep Far alignment and the decimal
                // comparer, so they match the visible amounts once shown.
                oColumn = new ColumnEx("Buy Limit");
                oColumn.Width = 69;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Sell Limit");
                oColumn.Width = 69;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Loss Limit");
                oColumn.Width = 69;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Max Order Qty");
                oColumn.Width = 69;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Min Margin Balance");
                oColumn.Width = 69;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // Reserved, Used and Available Buying Power are visible right-aligned decimal
                // columns, added in that order.
                oColumn = new ColumnEx("Reserved Buying Power");
                oColumn.Width = 75;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Used Buying Power");
                oColumn.Width = 70;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Available Buying Power");
                oColumn.Width = 75;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // Commission Structure has a DataComparer, but CanBeSorted is false, so sorting by
                // it is turned off. Unlike the numeric columns, it has no Far alignment. Its
                // caption is looked up again further down, so it must keep this exact text and be
                // added before that lookup.
                oColumn = new ColumnEx("Commission Structure");
                oColumn.Width = 120;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.CanBeSorted = false;
                PRI_oGrid.Columns.Add(oColumn);
                // The four columns from Buying Power Multiplier to Sell Short Factor are hidden
                // decimal columns. Buying Power Multiplier comes right after Commission Structure
                // in the collection.
                oColumn = new ColumnEx("Buying Power Multiplier");
                oColumn.Width = 75;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Pattern Day Trader Threshold");
                oColumn.Width = 100;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Buy Long Factor");
                oColumn.Width = 71;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Sell Short Factor");
                oColumn.Width = 71;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);

                // Cash On Hand (Previous EOD) is a visible decimal column and the last one added
                // before the first VisibleIndex assignment.
                oColumn = new ColumnEx("Cash On Hand (Previous EOD)");
                oColumn.Width = 87;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // IB Id is hidden and has no alignment or comparer. It is the first column here to
                // set VisibleIndex, so its display position is given explicitly instead of
                // following the Add order.
                oColumn = new ColumnEx("IB Id");
                oColumn.Width = 100;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                // IndexOf runs before this column is added, so it sees only the columns present so
                // far, and the caption must match an existing column exactly. For example, if the
                // grid held no columns before this method, Account Name would sit at index 2
                // (after Pull All & Exit and Account), and this VisibleIndex would become 3.
                oColumn.VisibleIndex = (PRI_oGrid.Columns.IndexOf("Account Name") + 1);
                PRI_oGrid.Columns.Add(oColumn);
                // The six options columns that follow are all visible, 80 or 85 wide,
                // right-aligned and sorted with the decimal comparer. They are appended after IB
                // Id in the collection even though IB Id's VisibleIndex places it near Account
                // Name.
                oColumn = new ColumnEx("Long Options Value");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Short Options Value");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Closed Options Value");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Reserved Cash for Options");
                oColumn.Width = 85;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Adjusted Cash for Options");
                oColumn.Width = 85;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Available Cash for Options");
                oColumn.Width = 85;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);

                // Auto Liquidate is a visible text column with no comparer, added just before the
                // numeric Total Commission.
                oColumn = new ColumnEx("Auto Liquidate");
                oColumn.Width = 80;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Total Commission");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);
                // The equity option commission column repeats the Commission Structure setup:
                // decimal comparer, sorting disabled and default alignment.
                oColumn = new ColumnEx("Equity Option Commission Structure");
                oColumn.Width = 120;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.CanBeSorted = false;
                // The offset is computed from Commission Structure's index in the Columns
                // collection at this moment, not from its visible position. With that index at n,
                // this column's VisibleIndex is set to n + 2, while its collection position is
                // still the end of the list.
                oColumn.VisibleIndex = (PRI_oGrid.Columns.IndexOf("Commission Structure") + 2);
                PRI_oGrid.Columns.Add(oColumn);
                // This threshold column is visible and right-aligned with the decimal comparer.
                // Its (Trader) variant added next starts hidden and is 150 wide.
                oColumn = new ColumnEx("Auto Liquidate Threshold Value");
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Auto Liquidate Threshold Value (Trader)");
                oColumn.Width = 150;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);


                // Alert State is visible. Its VisibleIndex is Account Name's collection index plus
                // 2, one more than the offset used for IB Id. Every Add in between appends, so
                // Account Name keeps its index, and the two placed columns get consecutive values.
                // In the earlier example, Account Name at 2 gives IB Id 3 and Alert State 4.
                oColumn = new ColumnEx("Alert State");
                oColumn.Width = 80;
                oColumn.VisibleIndex = (PRI_oGrid.Columns.IndexOf("Account Name") + 2);
                PRI_oGrid.Columns.Add(oColumn);
                // From Cumulative Position Limit onward, every column starts hidden except Auto
                // Liquidate Trigger Status and Auto Liquidate Trigger Time.
                oColumn = new ColumnEx("Cumulative Position Limit");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Total Exposure");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Margin Percentage");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Default Commission");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Min Margin Rate");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Min Spread Margin");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Reserved Margin");
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Spread Margin Percentage");
                oColumn.Width = 90;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // Auto Liquidate Criteria is a hidden text column, 175 wide, with no comparer. The
                // Threshold column after it goes back to the decimal pattern.
                oColumn = new ColumnEx("Auto Liquidate Criteria");
                oColumn.Width = 175;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Auto Liquidate Threshold");
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Auto Liquidate Max Min Account Balance");
                oColumn.Width = 125;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // Disable On Auto Liquidate is hidden and gets neither a comparer nor an
                // alignment.
                oColumn = new ColumnEx("Disable On Auto Liquidate");
                oColumn.Width = 90;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // The four margin percentage columns from here share the hidden, right-aligned
                // decimal setup, with widths of 90, 100, 110 and 110.
                oColumn = new ColumnEx("Option Margin Percentage");
                oColumn.Width = 90;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Overnight Margin Percentage");
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Overnight Option Margin Percentage");
                oColumn.Width = 110;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Overnight Spread Margin Percentage");
                oColumn.Width = 110;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);

                // The two SMAC columns and the three Liquidating Only columns below are hidden and
                // set only a width and visibility, so they keep default alignment and sorting.
                oColumn = new ColumnEx("Quantity Limits for SMAC");
                oColumn.Width = 90;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Restrict Products for SMAC");
                oColumn.Width = 100;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Liquidating Only");
                oColumn.Width = 100;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Liquidating Only (IB Admin)");
                oColumn.Width = 100;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Liquidating Only (Trader)");
                oColumn.Width = 100;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // Last Trade Time is the first column in this method to use CompareDatePNL instead
                // of the decimal comparer. It keeps the default alignment.
                oColumn = new ColumnEx("Last Trade Time");
                oColumn.DataComparer = new CompareDatePNL();
                oColumn.Width = 115;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);

                // Auto Liquidate Peak Balance and its Time column are added together. The balance
                // sorts as a decimal and the time with CompareDatePNL, and both are right-aligned.
                oColumn = new ColumnEx("Auto Liquidate Peak Balance");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Auto Liquidate Peak Balance Time");
                oColumn.DataComparer = new CompareDatePNL();
                oColumn.Width = 125;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // The three Use columns get the decimal comparer but no Far alignment, so they
                // sort through CompareDecimalPNLNew while keeping the default alignment.
                oColumn = new ColumnEx("Use Min Account Balance");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 110;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Use Account Loss Limit");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 110;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Use Product Loss Limit");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 110;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // The eight Master/Client columns form one hidden block, each right-aligned with
                // its own decimal comparer. The first five are 110 wide and the last three are
                // 100.
                oColumn = new ColumnEx("Master/Client Master Balance");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 110;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Master/Client Master Account");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 110;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Master/Client Balance Percentage");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 110;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Master/Client Balance Ceiling");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 110;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Master/Client Shared Balance");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 110;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Master/Client Cash Lent");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Master/Client Cash Borrowed");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Master/Client Credit Available");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // The five Day P&L columns from here are hidden right-aligned decimals, 75 or 80
                // wide.
                oColumn = new ColumnEx("Day P&L");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Day P&L Offset");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Day Open P&L");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 75;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Day Closed P&L");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Day Closed P&L Offset");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 75;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // Overnight Margin, Overnight Margin Available and Equity to Margin % continue the
                // hidden decimal pattern at widths 80, 100 and 80.
                oColumn = new ColumnEx("Overnight Margin");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Overnight Margin Available");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Equity to Margin %");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 80;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // The three TBill columns are hidden decimals; the two percentage columns sort
                // through the same comparer as the balance.
                oColumn = new ColumnEx("TBill Balance");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 70;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("TBill Haircut Percentage");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 90;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Overnight TBill Haircut Percentage");
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Width = 120;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // Auto Liquidate Trigger Status is visible by default even though it comes after a
                // long hidden run. At 180, it is the widest visible column this method sets, and
                // it has no comparer.
                oColumn = new ColumnEx("Auto Liquidate Trigger Status");
                oColumn.Width = 180;
                PRI_oGrid.Columns.Add(oColumn);
                // Trigger Time is visible and sorts with CompareDatePNL. It has no Far alignment,
                // unlike the peak balance time column.
                oColumn = new ColumnEx("Auto Liquidate Trigger Time");
                oColumn.DataComparer = new CompareDatePNL();
                oColumn.Width = 115;
                PRI_oGrid.Columns.Add(oColumn);
                // Account Expiry Limit is the only column this method centers, and no comparer is
                // assigned to it.
                oColumn = new ColumnEx("Account Expiry Limit (dd:hh:mm:ss)");
                oColumn.Width = 120;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Current Total Exposure");
                oColumn.Width = 100;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // The (IB Admin) threshold variant is added here, away from the (Trader) variant
                // added earlier. Neither sets VisibleIndex, so their positions come only from Add
                // order.
                oColumn = new ColumnEx("Auto Liquidate Threshold Value (IB Admin)");
                oColumn.Width = 150;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // The three EOD threshold variants share width 175 and the hidden decimal setup.
                // The three Soft Loss Limit Balance variants after them repeat the same settings.
                oColumn = new ColumnEx("Auto Liquidate EOD Threshold Value (FCM Admin)");
                oColumn.Width = 175;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Auto Liquidate EOD Threshold Value (IB Admin)");
                oColumn.Width = 175;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Auto Liquidate EOD Threshold Value (Trader)");
                oColumn.Width = 175;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Auto Liquidate Soft Loss Limit Balance (FCM Admin)");
                oColumn.Width = 175;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Auto Liquidate Soft Loss Limit Balance (IB Admin)");
                oColumn.Width = 175;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                oColumn = new ColumnEx("Auto Liquidate Soft Loss Limit Balance (Trader)");
                oColumn.Width = 175;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
                // Auto Liquidate EOD Peak Account Balance is the last column added, so it is
                // missing if any earlier step throws. It is hidden, 145 wide, with the decimal
                // setup.
                oColumn = new ColumnEx("Auto Liquidate EOD Peak Account Balance");
                oColumn.Width = 145;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Far;
                oColumn.DataComparer = new CompareDecimalPNLNew();
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oColumn);
            }
            catch (Exception oException)
            {
                // The exception is only passed to the shared log function and is not rethrown. The
                // caller carries on with a grid that may hold only the columns added before the
                // failure.
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }
}
