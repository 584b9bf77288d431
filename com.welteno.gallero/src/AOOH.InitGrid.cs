/*
 * Builds the column layout of two order grids on the AOOH form, PRI_oGdWO first and PRI_oGdCO
 * second, in a single pass through InitGrid. Each grid first gets its own MgrRow in its fixed
 * header rows, and then its columns are appended one by one, so the sequence of Add calls is the
 * sequence of columns in each grid's collection. Every column's Tag receives a ColIdx constant,
 * and the matching column in the other grid gets the same constant, so the two grids share column
 * identifiers even where titles, widths, positions or visibility differ. Most columns are set
 * hidden with DefaultVisibility false, and numeric and time columns are paired with a comparer
 * object. One try block covers both grids, so an exception stops the whole build and is only
 * logged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.ose;
using com.prideren.omne;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Printing;

namespace com.welteno.gallero
{
	public partial class AOOH : SavableForm, RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
	{
		/// <summary>
		/// Appends a header row and a full column set to each grid. Nothing here clears either grid
		/// first, so a second call would add a second MgrRow and a second copy of every column to
		/// what is already there. Run it once, before any code that expects the columns to exist.
		/// </summary>
		private void InitGrid()
		{
            // Both grids are built inside this single try block. An exception thrown while setting
            // up any column skips every column after it, and that includes all of PRI_oGdCO when
            // the failure happens in PRI_oGdWO.
            try
            {
                // The MgrRow is added before any column exists. A separate MgrRow instance is
                // created for each grid: this one for PRI_oGdWO and another further down for
                // PRI_oGdCO, so the two grids never share a header row object.
                PRI_oGdWO.FixedHeaderRows.Add(new MgrRow());

                // First column is always invisible - used for image
                ColumnEx oCol;

                // Only PRI_oGdWO gets this Image column, and it is added first, ahead of Account.
                // PRI_oGdCO starts directly with Account, so the same field can sit at different
                // column indexes in the two grids. The shared Tag values are what line up across
                // grids, not the positions.
                oCol = new ColumnEx("Image");
                oCol.CanBeSorted = false;
                oCol.Title = string.Empty;
                // With MinWidth and MaxWidth both 17, the allowed range is a single value, so the
                // width stays at 17 however the column is resized.
                oCol.MaxWidth = 17;
                oCol.MinWidth = 17;
                oCol.Tag = ColIdx_Image;
                // Sorting is turned off two lines up and grouping here, so this column cannot be
                // used to order or group rows, even though its cells exist in every row.
                oCol.CanBeGrouped = false;
                // Only Visible is set on this column. DefaultVisibility is left at whatever
                // ColumnEx starts with, unlike the other hidden columns below, which set both
                // properties to false.
                oCol.Visible = false;
                this.PRI_oGdWO.Columns.Add(oCol);


                // Account is a visible column and shares COLWIDTH_ACCOUNT with Account Name, so
                // changing that constant resizes both columns in both grids.
                oCol = new ColumnEx("Account");
                oCol.Width = AOOH.COLWIDTH_ACCOUNT;
                // The Tag holds a ColIdx constant that identifies the column apart from its title.
                // The Account column of PRI_oGdCO gets the same ColIdx_AccountId, and the same
                // pattern holds for every column that exists in both grids.
                oCol.Tag = ColIdx_AccountId;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Account Name");
                oCol.Width = AOOH.COLWIDTH_ACCOUNT;
                oCol.Tag = ColIdx_AccountName;
                // Hidden columns here set Visible and DefaultVisibility to the same false value,
                // so the starting state and the recorded default state agree.
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Exchange and Product both take COLWIDTH_EXCHANGE. Trigger Exchange further down
                // uses a separate constant, COLWIDTH_EXCHANGE_NEW, so changing one of these
                // constants does not affect the other.
                oCol = new ColumnEx("Exchange");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_EXCHANGE;
                oCol.Tag = ColIdx_Exchange;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Product carries ColIdx_InstName, and Contract Name further down carries
                // ColIdx_InstId. These are two different tags, so the two columns are kept apart
                // by Tag, not by title.
                oCol = new ColumnEx("Product");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_EXCHANGE;
                oCol.Tag = ColIdx_InstName;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Description uses a literal width of 120 instead of a named constant. Throughout
                // this method, widths come from a mix of AOOH constants, AINTypes constants and
                // plain numbers.
                oCol = new ColumnEx("Description");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 120;
                oCol.Tag = ColIdx_InstDesc;
                this.PRI_oGdWO.Columns.Add(oCol);

                // This grid's visible Status column is tagged ColIdx_OrderStatus and is 140 wide.
                // PRI_oGdCO instead shows a 190-wide Status tagged ColIdx_OrderStatus_Name and
                // keeps ColIdx_OrderStatus in a separate hidden Order Status column.
                oCol = new ColumnEx("Status");
                oCol.Width = 140;
                oCol.Tag = ColIdx_OrderStatus;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Buy/Sell uses COLWIDTH_BS and has no comparer in either grid.
                oCol = new ColumnEx("Buy/Sell");
                oCol.Width = AOOH.COLWIDTH_BS;
                oCol.Tag = ColIdx_OrderBuySell;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Quantity columns are right-aligned and paired with CompareDecimal. PRI_oGdCO
                // titles its ColIdx_OrderQty column Qty instead of Qty To Fill, but the tag, width
                // and comparer are the same.
                oCol = new ColumnEx("Qty To Fill");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = AOOH.COLWIDTH_QTY;
                oCol.Tag = ColIdx_OrderQty;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                // Max Show Qty is 54 wide in both grids and uses the same CompareDecimal comparer
                // as the other quantity columns.
                oCol = new ColumnEx("Max Show Qty");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 54;
                oCol.Tag = ColIdx_MaxQty;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                // Contract Name is one of the visible columns and is sized by COLWIDTH_ORD_TRIG in
                // both grids.
                oCol = new ColumnEx("Contract Name");
                oCol.Width = AOOH.COLWIDTH_ORD_TRIG;
                oCol.Tag = ColIdx_InstId;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Price Type is a text column with COLWIDTH_TYPE and no comparer. It sits right
                // after Contract Name in this grid, and after Description in PRI_oGdCO.
                oCol = new ColumnEx("Price Type");
                oCol.Width = AOOH.COLWIDTH_TYPE;
                oCol.Tag = ColIdx_OrderType;
                this.PRI_oGdWO.Columns.Add(oCol);

                // In the first block of each grid, price, quantity and order-number columns are
                // paired with CompareDecimal. The fee, profit/loss, tick, count and time-span
                // columns later on use CompareDecimalPNL instead, so the choice of comparer is
                // made column by column.
                oCol = new ColumnEx("Limit Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = AOOH.COLWIDTH_PRICE;
                oCol.Tag = ColIdx_OrderPrice;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                // Filled is 45 wide and Working is 49 wide, and both are visible only in this
                // grid. PRI_oGdCO has no Working column, and it shows ColIdx_FilledQty as a hidden
                // Qty Filled column sized by COLWIDTH_QTY.
                oCol = new ColumnEx("Filled");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 45;
                oCol.Tag = ColIdx_FilledQty;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Working");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 49;
                oCol.Tag = ColIdx_WorkingQty;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                // Order Number is the only column in each grid given a SortDirection. It is set to
                // Descending and paired with CompareDecimal, so any sort by this column runs in
                // descending direction through that comparer.
                oCol = new ColumnEx("Order Number");
                oCol.Tag = ColIdx_OrderNo;
                // This width comes from AINTypes.COLWIDTH_NUM rather than an AOOH constant. Order
                // Number uses the same constant in PRI_oGdCO.
                oCol.Width = AINTypes.COLWIDTH_NUM;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.SortDirection = Xceed.Grid.SortDirection.Descending;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Sequence Number and Current Sequence Number both use CompareDecimal and have
                // distinct tags, ColIdx_SeqNo and ColIdx_CurSeqNo. The first is sized by
                // COLWIDTH_SEQNO and the second by a literal 100.
                oCol = new ColumnEx("Sequence Number");
                oCol.Width = AOOH.COLWIDTH_SEQNO;
                oCol.Tag = ColIdx_SeqNo;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Current Sequence Number");
                oCol.Width = 100;
                oCol.Tag = ColIdx_CurSeqNo;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                // User Id has no DataComparer, as is true of every text column in this method.
                // Only the columns that set DataComparer explicitly get CompareDecimal,
                // CompareDecimalPNL or CompareDate.
                oCol = new ColumnEx("User Id");
                oCol.Width = 100;
                oCol.Tag = ColIdx_OrderUserId;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Exchange Order Id is visible here but hidden in PRI_oGdCO. Visibility for the
                // same Tag differs between the two grids in several places, so a change to one
                // grid's defaults has to be repeated, or deliberately not repeated, in the other
                // grid's block.
                oCol = new ColumnEx("Exchange Order Id");
                oCol.Width = AOOH.COLWIDTH_DF_CHG;
                oCol.Tag = ColIdx_OrderExchId;
                this.PRI_oGdWO.Columns.Add(oCol);

                // In this grid Order Update Time has no comparer. The PRI_oGdCO column with the
                // same ColIdx_OrderUpdTime tag is given CompareDate, so the two grids may order
                // this column differently.
                oCol = new ColumnEx("Order Update Time");
                oCol.Width = AOOH.COLWIDTH_TIMEMN;
                oCol.Tag = ColIdx_OrderUpdTime;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Expiry, Stop Price and Order Duration start visible here, while in PRI_oGdCO all
                // three set Visible and DefaultVisibility to false. Expiry is 64 wide in both
                // grids.
                oCol = new ColumnEx("Expiry");
                oCol.Width = 64;
                oCol.Tag = ColIdx_OrderExpiry;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Stop Price is tagged ColIdx_StopLimitPrice and, like Limit Price, is
                // right-aligned with CompareDecimal. It is 83 wide in both grids.
                oCol = new ColumnEx("Stop Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 83;
                oCol.Tag = ColIdx_StopLimitPrice;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Order Duration");
                oCol.Width = 51;
                oCol.Tag = ColIdx_OrderDuration;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Avg Fill Price is 57 wide here and comes after Order Duration. In PRI_oGdCO the
                // same ColIdx_AvgFillPrice column takes COLWIDTH_PRICE and sits before Limit
                // Price.
                oCol = new ColumnEx("Avg Fill Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 57;
                oCol.Tag = ColIdx_AvgFillPrice;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                // Position Disposition, IB Id and FCM Id start visible in this grid and hidden in
                // PRI_oGdCO. IB Id and FCM Id share COLWIDTH_FCMIBID.
                oCol = new ColumnEx("Position Disposition");
                oCol.Width = AOOH.COLWIDTH_SLTP;
                oCol.Tag = ColIdx_PosDisp;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("IB Id");
                oCol.Width = AOOH.COLWIDTH_FCMIBID;
                oCol.Tag = ColIdx_IbId;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("FCM Id");
                oCol.Width = AOOH.COLWIDTH_FCMIBID;
                oCol.Tag = ColIdx_FcmId;
                this.PRI_oGdWO.Columns.Add(oCol);

                // The four trigger columns (exchange, symbol, condition and compare field) are
                // hidden by default and appear in this order in both grids. Symbol and condition
                // use literal widths of 70 and 62.
                oCol = new ColumnEx("Trigger Exchange");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_EXCHANGE_NEW;
                oCol.Tag = ColIdx_OrderTriggerxchg;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Trigger Symbol");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 70;
                oCol.Tag = ColIdx_OrderTriggerSym;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Trigger Condition");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_OrderTriggerCond;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Compare Field uses AOOH.COLWIDTH_SIZE_SMALL, while Market After further down
                // uses AINTypes.COLWIDTH_SIZE_SMALL. These are two separately declared constants
                // that happen to share a name, so editing one does not change the other.
                oCol = new ColumnEx("Compare Field");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_SIZE_SMALL;
                oCol.Tag = ColIdx_OrderCmpFld;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Application and Version are tagged ColIdx_OrderFrmName and ColIdx_FormVersion.
                // Originator Application and Originator Version further down are tagged
                // ColIdx_OrigFrmName and ColIdx_OrigFormVersion, so the two pairs are separate
                // fields with look-alike titles.
                oCol = new ColumnEx("Application");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_OrderFrmName;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Version, Originator Version and Library Version are all 62 wide, as are Trigger
                // Condition, Cancel After, Elapsed Time and Exchange Fee in this grid.
                oCol = new ColumnEx("Version");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_FormVersion;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Origin shares COLWIDTH_PATH with Originator Window Name further down, even
                // though the tags differ (ColIdx_Path and ColIdx_WindowName).
                oCol = new ColumnEx("Origin");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_PATH;
                oCol.Tag = ColIdx_Path;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Release Time uses COLWIDTH_TIMEMN, the same width as Order Update Time, Create
                // Time and Last Fill Time. Unlike Create Time, it gets no CompareDate comparer.
                oCol = new ColumnEx("Release Time");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_TIMEMN;
                oCol.Tag = ColIdx_OrderReleaseTime;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Cancel After");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_OrderCancelAfter;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Originator User Id matches User Id's literal width of 100 and, like User Id, has
                // no comparer. It is hidden by default, while User Id is visible.
                oCol = new ColumnEx("Originator User Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                oCol.Tag = ColIdx_OrigUserId;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Originator Application");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME_LARGE;
                oCol.Tag = ColIdx_OrigFrmName;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Originator Version");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_OrigFormVersion;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Library is the only column in this grid sized by COLWIDTH_H_DF. Library Version
                // falls back to the literal 62.
                oCol = new ColumnEx("Library");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_H_DF;
                oCol.Tag = ColIdx_OrigLibName;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Library Version");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_OrigLibVersion;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Create Time stays visible and is paired with CompareDate in both grids. It is
                // the last visible column in this grid before the Clearing Firm group.
                oCol = new ColumnEx("Create Time");
                oCol.Width = AOOH.COLWIDTH_TIMEMN;
                oCol.Tag = ColIdx_OrderCreateTime;
                oCol.DataComparer = new CompareDate(); //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                // Elapsed Time, Transit Time and Exchange Fee are right-aligned like the earlier
                // numeric columns, but they use CompareDecimalPNL instead of CompareDecimal. All
                // three are hidden by default.
                oCol = new ColumnEx("Elaped Time (Sec)");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_ElapsedTime;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Transit Time (Sec)");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_TIMEIN;
                // This tag is written with the AOOH prefix, as is Exchange Fee's, while
                // neighboring tags are written without a prefix. Both forms name members reachable
                // from this class, so the written form does not change which column is meant.
                oCol.Tag = AOOH.ColIdx_TransitTime;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange Fee");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = AOOH.ColIdx_ExchangeFee;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                // Trading Venue is hidden with a literal width of 144, and it has the same tag and
                // width in PRI_oGdCO.
                oCol = new ColumnEx("Trading Venue");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 144;
                oCol.Tag = ColIdx_TradingVenueName;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Clearing Firm, Liquidity Indicator and Executing Venue are the only columns in
                // either grid that explicitly set Visible and DefaultVisibility to true. All three
                // share COLWIDTH_LIQIND, so that one constant sizes all six columns across the two
                // grids.
                oCol = new ColumnEx("Clearing Firm");
                oCol.Visible = true;
                oCol.DefaultVisibility = true;
                oCol.Width = AOOH.COLWIDTH_LIQIND;
                oCol.Tag = ColIdx_ClearingFirm;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Liquidity Indicator");
                oCol.Visible = true;
                oCol.DefaultVisibility = true;
                oCol.Width = AOOH.COLWIDTH_LIQIND;
                oCol.Tag = ColIdx_LiquidityInd;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Executing Venue");
                oCol.Visible = true;
                oCol.DefaultVisibility = true;
                oCol.Width = AOOH.COLWIDTH_LIQIND;
                oCol.Tag = ColIdx_ExecutingVenue;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Trail By Field is a hidden text column with COLWIDTH_NAME_SMALL. Trail By Ticks
                // right after it is right-aligned and uses CompareDecimalPNL, which splits each
                // trailing setting into a name part and a numeric part.
                oCol = new ColumnEx("Trail By Field");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME_SMALL;
                oCol.Tag = ColIdx_TrailByField;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Trail By Ticks");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_SIZE_SMALL;
                oCol.Tag = ColIdx_TrailByTicks;
                oCol.DataComparer = new CompareDecimalPNL();  //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                // Manual/Auto, Release At Market Mode and Trade Route share COLWIDTH_NAME. None of
                // the three has a comparer.
                oCol = new ColumnEx("Manual/Auto");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME;
                oCol.Tag = ColIdx_AutoOrderType;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Release At Market Mode");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME;
                oCol.Tag = ColIdx_ReleaseAtMarketMode;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Cancel At Time is 152 wide, matching Market At Time further down. Neither column
                // is given CompareDate, unlike Create Time and Last Fill Time.
                oCol = new ColumnEx("Cancel At Time");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 152;
                oCol.Tag = ColIdx_CancelAtTime;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Trade Route");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME;
                oCol.Tag = ColIdx_TradeRoute;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Originator Window Name uses COLWIDTH_PATH, but the two gateway name columns,
                // Release When and Order Tag below use COLWIDTH_WINDOW_NAME. The constant named
                // after window names is not the one this column uses.
                oCol = new ColumnEx("Originator Window Name");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_PATH;
                oCol.Tag = ColIdx_WindowName;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange Gateway Device Name");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_WINDOW_NAME;
                oCol.Tag = ColIdx_ExchGatewayDeviceName;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange Gateway Unique Name");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_WINDOW_NAME;
                oCol.Tag = ColIdx_ExchGatewayUniqueName;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Release When");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_WINDOW_NAME;
                oCol.Tag = ColIdx_ReleaseWhen;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Order Tag");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_WINDOW_NAME;
                oCol.Tag = ColIdx_OrderTag;
                this.PRI_oGdWO.Columns.Add(oCol);

                // The Limit and Stop Price Field/Ticks pairs all share COLWIDTH_UDFNAME. Only the
                // Ticks columns are right-aligned and paired with CompareDecimalPNL, while the
                // Field columns have no comparer.
                oCol = new ColumnEx("Limit Price Field");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_UDFNAME;
                oCol.Tag = ColIdx_LimitPriceField;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Limit Price Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_UDFNAME;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = ColIdx_LimitPriceTicks;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Stop Price Field");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_UDFNAME;
                oCol.Tag = ColIdx_StopPriceField;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Stop Price Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_UDFNAME;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = ColIdx_StopPriceTicks;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Trailing Stop Trigger Ticks uses AINTypes.COLWIDTH_QTYNT and the same right
                // alignment and CompareDecimalPNL as the other tick columns.
                oCol = new ColumnEx("Trailing Stop Trigger Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_QTYNT;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = ColIdx_TrailingStopTriggerTicks;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Bracket Type, Linked OCO Orders, Bracket Entry Order Number, Source and
                // Indicator Id share AINTypes.COLWIDTH_NAME_MEDIUM and have no comparer. So
                // Bracket Entry Order Number is not paired with CompareDecimal the way Order
                // Number is.
                oCol = new ColumnEx("Bracket Type");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_BracketType;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Linked OCO Orders");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_LinkedBracketOcoIds;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Bracket Entry Order Number");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_BracketEntryOrderNo;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Source");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_Source;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Indicator Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_IndicatorId;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Exchange Gateway Hold Status is hidden with a literal width of 110, and it has
                // the same width in PRI_oGdCO.
                oCol = new ColumnEx("Exchange Gateway Hold Status");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 110;
                oCol.Tag = ColIdx_ExchGatewayHoldStatus;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Market After");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE_SMALL;
                oCol.Tag = ColIdx_MarketAfter;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Market At Time repeats the 152 width of Cancel At Time. Market When Trade
                // Touched uses AINTypes.COLWIDTH_SIZE_LARGE, and Convert to Market On Reject uses
                // a literal 125.
                oCol = new ColumnEx("Market At Time");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 152;
                oCol.Tag = ColIdx_MarketAtTime;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Market When Trade Touched");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE_LARGE;
                oCol.Tag = ColIdx_MarketIfTouch;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Convert to Market On Reject");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 125;
                oCol.Tag = ColIdx_ToMarketOnReject;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Modify Count and Cancel Received Count take both their width and their Tag from
                // AINTypes (ColIdx_Modify_Count and ColIdx_CancelRcv_Count). Tags from AINTypes
                // and from this class sit side by side in the same grid.
                oCol = new ColumnEx("Modify Count");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Modify_Count;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Cancel Received Count");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_CancelRcv_Count;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                // OCO Type is a text column with AINTypes.COLWIDTH_NAME and no comparer. It closes
                // the order-attribute columns before the money-related ones.
                oCol = new ColumnEx("OCO Type");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME;
                oCol.Tag = ColIdx_OCOOrderType;
                this.PRI_oGdWO.Columns.Add(oCol);

                //Commission
                oCol = new ColumnEx("Commission Fill Rate");
                // Commission Fill Rate starts a run of hidden, right-aligned money columns. Each
                // is paired with CompareDecimalPNL and tagged with an AINTypes constant, and most
                // of them are sized by AINTypes.COLWIDTH_SIZE.
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Comm_FillPx;
                oCol.DataComparer = new CompareDecimalPNL();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdWO.Columns.Add(oCol);

                //P&L
                oCol = new ColumnEx("Open Profit/Loss");
                // Open Profit/Loss and Closed Profit/Loss are both COLWIDTH_SIZE wide and use
                // CompareDecimalPNL. The combined P&L column below is a literal 90 wide instead.
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Open_PL;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                //Closed P&L
                oCol = new ColumnEx("Closed Profit/Loss");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Closed_PL;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                // P&L carries ColIdx_Total_PL, a tag distinct from ColIdx_Open_PL and
                // ColIdx_Closed_PL, so it is a separate column entry and not a view onto the two
                // above.
                oCol = new ColumnEx("P&L");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 90;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Total_PL;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);


                // Cash On Hand, Account Balance, Margin Balance and Reserved Margin share
                // AINTypes.COLWIDTH_SIZE. Required Margin and the break-even and stop-reversal
                // columns switch to AINTypes.COLWIDTH_FLQTY.
                oCol = new ColumnEx("Cash On Hand");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Cash_On_Hand;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                // Account Balance is tagged ColIdx_Margin_Acct_Bal, while Margin Balance is tagged
                // ColIdx_Margin_Bal. The titles and tag names do not match word for word, so find
                // these columns by Tag, not by reading the title.
                oCol = new ColumnEx("Account Balance");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Margin_Acct_Bal;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Margin Balance");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Margin_Bal;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Reserved Margin");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Reserved_Margin;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                // Required Margin keeps CompareDecimalPNL and right alignment but takes
                // COLWIDTH_FLQTY, the width used by the three tick and multiplier columns that
                // follow it.
                oCol = new ColumnEx("Required Margin");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_FLQTY;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Req_Margin;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdWO.Columns.Add(oCol);

                // Break Even Ticks and Break Even Trigger Ticks are tagged ColIdx_BreakEvenTicks
                // and ColIdx_BreakEvenOffsetTicks. The second title says Trigger while its tag
                // says Offset.
                oCol = new ColumnEx("Break Even Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_FLQTY;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = AINTypes.ColIdx_BreakEvenTicks;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("Break Even Trigger Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_FLQTY;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = AINTypes.ColIdx_BreakEvenOffsetTicks;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Stop Reversal Multiplier is the last right-aligned numeric column of this grid
                // before the external-system text columns.
                oCol = new ColumnEx("Stop Reversal Multiplier");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_FLQTY;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = AINTypes.ColIdx_StopReversalMultiplier;
                this.PRI_oGdWO.Columns.Add(oCol);

                // External System is 80 wide and External User Id is 100 wide. Both are text
                // columns with no comparer.
                oCol = new ColumnEx("External System");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 80;
                oCol.Tag = ColIdx_ExtSys;
                this.PRI_oGdWO.Columns.Add(oCol);

                oCol = new ColumnEx("External User Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                oCol.Tag = ColIdx_ExtUserId;
                this.PRI_oGdWO.Columns.Add(oCol);

                // Last Fill Time combines an AOOH width constant with an AINTypes tag and is
                // paired with CompareDate, as Create Time is.
                oCol = new ColumnEx("Last Fill Time");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_TIMEMN;
                oCol.Tag = AINTypes.ColIdx_Last_Fill_Date_Time;
                oCol.DataComparer = new CompareDate();
                this.PRI_oGdWO.Columns.Add(oCol);

                // Session & Firm Id is the last column of PRI_oGdWO. It is 75 wide and, like Last
                // Fill Time, is given CompareDate.
                oCol = new ColumnEx("Session & Firm Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 75;
                oCol.Tag = AINTypes.ColIdx_Date_Firm;
                oCol.DataComparer = new CompareDate();
                this.PRI_oGdWO.Columns.Add(oCol);

                ///FOCUS ON MAIN GRID 
                PRI_oGdCO.FixedHeaderRows.Add(new MgrRow());

                // PRI_oGdCO has no Image column, so Account is its first column. Its MgrRow was
                // added to its own fixed header rows just before this line, following the same
                // order as PRI_oGdWO.
                oCol = new ColumnEx("Account");
                oCol.Width = AOOH.COLWIDTH_ACCOUNT;
                oCol.Tag = ColIdx_AccountId;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Account Name is hidden with the same tag and width as in PRI_oGdWO. In this grid
                // it is followed by Status rather than by Exchange, Product and Description.
                oCol = new ColumnEx("Account Name");
                oCol.Width = AOOH.COLWIDTH_ACCOUNT;
                oCol.Tag = ColIdx_AccountName;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                //Status
                oCol = new ColumnEx("Status");
                // This Status is 190 wide, 50 more than the 140 in PRI_oGdWO, and is tagged
                // ColIdx_OrderStatus_Name. The ColIdx_OrderStatus value appears later in this grid
                // as a hidden Order Status column.
                oCol.Width = 190;
                oCol.Tag = ColIdx_OrderStatus_Name;
                this.PRI_oGdCO.Columns.Add(oCol);

                #region Rej_Reason
                oCol = new ColumnEx("Rejection Reason");
                // Rejection Reason exists only in this grid. It sets no Width, Visible or
                // DefaultVisibility, so it keeps ColumnEx's starting values for all three.
                oCol.Tag = ColIdx_RejReason;
                this.PRI_oGdCO.Columns.Add(oCol);
                
                #endregion

                //Buy/Sell
                oCol = new ColumnEx("Buy/Sell");
                // Buy/Sell here comes right after Rejection Reason. It has the same tag and
                // COLWIDTH_BS width as in PRI_oGdWO.
                oCol.Width = AOOH.COLWIDTH_BS;
                oCol.Tag = ColIdx_OrderBuySell;
                this.PRI_oGdCO.Columns.Add(oCol);

                //Quantity To Fill
                oCol = new ColumnEx("Qty");
                // This Qty column carries ColIdx_OrderQty, the same tag as Qty To Fill in
                // PRI_oGdWO, with COLWIDTH_QTY and CompareDecimal.
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = AOOH.COLWIDTH_QTY;
                oCol.Tag = ColIdx_OrderQty;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Max Show Qty");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 54;
                oCol.Tag = ColIdx_MaxQty;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                // Contract Name comes before the hidden Exchange, Product and Description columns
                // here, whereas PRI_oGdWO puts those three right after Account Name. Only their
                // position differs; their tags, widths and visibility match.
                oCol = new ColumnEx("Contract Name");
                oCol.Width = AOOH.COLWIDTH_ORD_TRIG;
                oCol.Tag = ColIdx_InstId;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_EXCHANGE;
                oCol.Tag = ColIdx_Exchange;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Product");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_EXCHANGE;
                oCol.Tag = ColIdx_InstName;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Description");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 120;
                oCol.Tag = ColIdx_InstDesc;
                this.PRI_oGdCO.Columns.Add(oCol);

                //Order Type / Price
                oCol = new ColumnEx("Price Type");
                // Price Type is followed by Avg Fill Price and then Limit Price in this grid. In
                // PRI_oGdWO, Price Type is followed directly by Limit Price.
                oCol.Width = AOOH.COLWIDTH_TYPE;
                oCol.Tag = ColIdx_OrderType;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Avg Fill Price is visible here and sized by COLWIDTH_PRICE, the same width as
                // Limit Price. It is paired with CompareDecimal, just as in PRI_oGdWO.
                oCol = new ColumnEx("Avg Fill Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = AOOH.COLWIDTH_PRICE;
                oCol.Tag = ColIdx_AvgFillPrice;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                //Limit Price
                oCol = new ColumnEx("Limit Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = AOOH.COLWIDTH_PRICE;
                oCol.Tag = ColIdx_OrderPrice;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);


                //Order Number
                oCol = new ColumnEx("Order Number");
                // As in PRI_oGdWO, Order Number is the only column in this grid with a
                // SortDirection, Descending, and it takes its width from AINTypes.COLWIDTH_NUM.
                oCol.Width = AINTypes.COLWIDTH_NUM;
                oCol.Tag = ColIdx_OrderNo;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.SortDirection = Xceed.Grid.SortDirection.Descending;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Sequence Number");
                oCol.Width = AOOH.COLWIDTH_SEQNO;
                oCol.Tag = ColIdx_SeqNo;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                // Current Sequence Number is 100 wide with CompareDecimal, and it sits right after
                // Sequence Number in both grids.
                oCol = new ColumnEx("Current Sequence Number");
                oCol.Width = 100;
                oCol.Tag = ColIdx_CurSeqNo;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("User Id");
                oCol.Width = 100;
                oCol.Tag = ColIdx_OrderUserId;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Exchange Order Id is hidden in this grid even though PRI_oGdWO shows it. The tag
                // and COLWIDTH_DF_CHG width are the same in both grids.
                oCol = new ColumnEx("Exchange Order Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_DF_CHG;
                oCol.Tag = ColIdx_OrderExchId;
                this.PRI_oGdCO.Columns.Add(oCol);

                //Order Update Time
                oCol = new ColumnEx("Order Update Time");
                // Unlike the PRI_oGdWO column with the same tag, Order Update Time here is paired
                // with CompareDate.
                oCol.Width = AOOH.COLWIDTH_TIMEMN;
                oCol.Tag = ColIdx_OrderUpdTime;
                oCol.DataComparer = new CompareDate();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);


                oCol = new ColumnEx("Expiry");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 64;
                oCol.Tag = ColIdx_OrderExpiry;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Stop Price starts hidden but keeps right alignment and CompareDecimal, so it
                // behaves like the other price columns once a user shows it.
                oCol = new ColumnEx("Stop Price");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 83;
                oCol.Tag = ColIdx_StopLimitPrice;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Order Duration");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 51;
                oCol.Tag = ColIdx_OrderDuration;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Qty Filled uses COLWIDTH_QTY instead of the literal 45 used by Filled in
                // PRI_oGdWO, and it starts hidden.
                oCol = new ColumnEx("Qty Filled");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = AOOH.COLWIDTH_QTY;
                oCol.Tag = ColIdx_FilledQty;
                oCol.DataComparer = new CompareDecimal();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Position Disposition");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_SLTP;
                oCol.Tag = ColIdx_PosDisp;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("IB Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_FCMIBID;
                oCol.Tag = ColIdx_IbId;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("FCM Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_FCMIBID;
                oCol.Tag = ColIdx_FcmId;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Order Status carries ColIdx_OrderStatus and is 140 wide, which matches the
                // visible Status column of PRI_oGdWO. Here it starts hidden behind the 190-wide
                // ColIdx_OrderStatus_Name column.
                oCol = new ColumnEx("Order Status");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 140;
                oCol.Tag = ColIdx_OrderStatus;
                this.PRI_oGdCO.Columns.Add(oCol);

                // From the trigger columns through Trading Venue, the columns match PRI_oGdWO in
                // order, tag, width, visibility and comparer.
                oCol = new ColumnEx("Trigger Exchange");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_EXCHANGE_NEW;
                oCol.Tag = ColIdx_OrderTriggerxchg;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Trigger Symbol");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 70;
                oCol.Tag = ColIdx_OrderTriggerSym;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Trigger Condition");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_OrderTriggerCond;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Compare Field");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_SIZE_SMALL;
                oCol.Tag = ColIdx_OrderCmpFld;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Application");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_OrderFrmName;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Version");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_FormVersion;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Origin");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_PATH;
                oCol.Tag = ColIdx_Path;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Release Time");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_TIMEMN;
                oCol.Tag = ColIdx_OrderReleaseTime;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Cancel After");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_OrderCancelAfter;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Originator User Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                oCol.Tag = ColIdx_OrigUserId;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Originator Application");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME_LARGE;
                oCol.Tag = ColIdx_OrigFrmName;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Originator Version");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_OrigFormVersion;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Library");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_H_DF;
                oCol.Tag = ColIdx_OrigLibName;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Library Version");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_OrigLibVersion;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Create Time stays visible and uses CompareDate, the same as its counterpart in
                // PRI_oGdWO.
                oCol = new ColumnEx("Create Time");
                oCol.Width = AOOH.COLWIDTH_TIMEMN;
                oCol.Tag = ColIdx_OrderCreateTime;
                oCol.DataComparer = new CompareDate(); //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Elaped Time (Sec)");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = ColIdx_ElapsedTime;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Transit Time (Sec)");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_TIMEIN;
                oCol.Tag = AOOH.ColIdx_TransitTime;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange Fee");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = AOOH.ColIdx_ExchangeFee;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Trading Venue");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 144;
                oCol.Tag = ColIdx_TradingVenueName;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Broker Dealer Commission starts a block of eight commission and fee columns that
                // exist only in this grid. Every one is right-aligned, hidden by default, paired
                // with CompareDecimalPNL and tagged with an AINTypes constant.
                oCol = new ColumnEx("Broker Dealer Commission");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.Tag = AINTypes.ColIdx_Broker_Dealer_Commission;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Local Broker Commission");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.Tag = AINTypes.ColIdx_Local_Broker_Commission;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Total SEC Fee and Total NSCC DTC Fee use AOOH.COLWIDTH_SIZE, while the
                // profit/loss and margin columns use AINTypes.COLWIDTH_SIZE. These constants are
                // declared separately.
                oCol = new ColumnEx("Total SEC Fee");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = AOOH.COLWIDTH_SIZE;
                oCol.Tag = AINTypes.ColIdx_Total_Sec_Fees;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Total NSCC DTC Fee");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = AOOH.COLWIDTH_SIZE;
                oCol.Tag = AINTypes.ColIdx_Total_Nscc_Dtc_Fees;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Total Commission");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = AOOH.COLWIDTH_SIZE;
                oCol.Tag = AINTypes.ColIdx_Total_Commission;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Total Fill Size and Avg Fill Price for Commission are 90 wide. The exchange-fee
                // column after them is 110 wide, the widest in this block.
                oCol = new ColumnEx("Total Fill Size for Commission");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 90;
                oCol.Tag = AINTypes.ColIdx_Total_Comm_FillSize;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Avg Fill Price for Commission");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 90;
                oCol.Tag = AINTypes.ColIdx_Total_Comm_Fill_Px;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Total Exchange Fee for Commission");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 110;
                oCol.Tag = AINTypes.ColIdx_Total_Comm_Exchange_Fee;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Single Ticket Commission is the last column unique to this grid. From Clearing
                // Firm onward, the column list repeats the tail of PRI_oGdWO.
                oCol = new ColumnEx("Single Ticket Commission");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 90;
                oCol.Tag = AINTypes.ColIdx_Single_Ticket_Commission;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Clearing Firm, Liquidity Indicator and Executing Venue are again the only
                // columns with Visible and DefaultVisibility set to true explicitly. They share
                // COLWIDTH_LIQIND, as in PRI_oGdWO.
                oCol = new ColumnEx("Clearing Firm");
                oCol.Visible = true;
                oCol.DefaultVisibility = true;
                oCol.Width = AOOH.COLWIDTH_LIQIND;
                oCol.Tag = ColIdx_ClearingFirm;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Liquidity Indicator");
                oCol.Visible = true;
                oCol.DefaultVisibility = true;
                oCol.Width = AOOH.COLWIDTH_LIQIND;
                oCol.Tag = ColIdx_LiquidityInd;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Executing Venue");
                oCol.Visible = true;
                oCol.DefaultVisibility = true;
                oCol.Width = AOOH.COLWIDTH_LIQIND;
                oCol.Tag = ColIdx_ExecutingVenue;
                this.PRI_oGdCO.Columns.Add(oCol);

                // From Trail By Field to Session & Firm Id, the columns are added in the same
                // order with the same tags, widths, visibility and comparers as the matching run
                // in PRI_oGdWO. A change to either run usually needs the same change in the other.
                oCol = new ColumnEx("Trail By Field");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME_SMALL;
                oCol.Tag = ColIdx_TrailByField;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Trail By Ticks");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_SIZE_SMALL;
                oCol.Tag = ColIdx_TrailByTicks;
                oCol.DataComparer = new CompareDecimalPNL();  //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Manual/Auto");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME;
                oCol.Tag = ColIdx_AutoOrderType;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Release At Market Mode");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME;
                oCol.Tag = ColIdx_ReleaseAtMarketMode;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Cancel At Time");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 152;
                oCol.Tag = ColIdx_CancelAtTime;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Trade Route");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_NAME;
                oCol.Tag = ColIdx_TradeRoute;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Originator Window Name");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_PATH;
                oCol.Tag = ColIdx_WindowName;
                this.PRI_oGdCO.Columns.Add(oCol);

                // The gateway device and unique name columns use COLWIDTH_WINDOW_NAME here as
                // well, while Originator Window Name above keeps COLWIDTH_PATH.
                oCol = new ColumnEx("Exchange Gateway Device Name");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_WINDOW_NAME;
                oCol.Tag = ColIdx_ExchGatewayDeviceName;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange Gateway Unique Name");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_WINDOW_NAME;
                oCol.Tag = ColIdx_ExchGatewayUniqueName;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Release When");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_WINDOW_NAME;
                oCol.Tag = ColIdx_ReleaseWhen;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Order Tag");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_WINDOW_NAME;
                oCol.Tag = ColIdx_OrderTag;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Limit Price Field");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_UDFNAME;
                oCol.Tag = ColIdx_LimitPriceField;
                this.PRI_oGdCO.Columns.Add(oCol);

                // As in PRI_oGdWO, only the Ticks columns of the limit and stop pairs are
                // right-aligned and paired with CompareDecimalPNL.
                oCol = new ColumnEx("Limit Price Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_UDFNAME;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = ColIdx_LimitPriceTicks;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Stop Price Field");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_UDFNAME;
                oCol.Tag = ColIdx_StopPriceField;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Stop Price Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_UDFNAME;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = ColIdx_StopPriceTicks;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Trailing Stop Trigger Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_QTYNT;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = ColIdx_TrailingStopTriggerTicks;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Bracket Type, Linked OCO Orders, Bracket Entry Order Number, Source and
                // Indicator Id repeat AINTypes.COLWIDTH_NAME_MEDIUM with no comparer.
                oCol = new ColumnEx("Bracket Type");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_BracketType;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Linked OCO Orders");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_LinkedBracketOcoIds;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Bracket Entry Order Number");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_BracketEntryOrderNo;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Source");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_Source;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Indicator Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.Tag = ColIdx_IndicatorId;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange Gateway Hold Status");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 110;
                oCol.Tag = ColIdx_ExchGatewayHoldStatus;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Market After");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE_SMALL;
                oCol.Tag = ColIdx_MarketAfter;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Market At Time");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 152;
                oCol.Tag = ColIdx_MarketAtTime;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Market When Trade Touched");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE_LARGE;
                oCol.Tag = ColIdx_MarketIfTouch;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Convert to Market On Reject");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 125;
                oCol.Tag = ColIdx_ToMarketOnReject;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Modify Count and Cancel Received Count take both width and tag from AINTypes,
                // matching PRI_oGdWO.
                oCol = new ColumnEx("Modify Count");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_Modify_Count;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Cancel Received Count");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME_MEDIUM;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_CancelRcv_Count;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("OCO Type");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_NAME;
                oCol.Tag = ColIdx_OCOOrderType;
                this.PRI_oGdCO.Columns.Add(oCol);

                //Commission
                oCol = new ColumnEx("Commission Fill Rate");
                // The commission, profit/loss and margin columns repeat PRI_oGdWO's settings:
                // right-aligned, hidden, CompareDecimalPNL, with P&L at a literal 90 and Required
                // Margin onward at COLWIDTH_FLQTY.
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = AINTypes.ColIdx_Comm_FillPx;
                oCol.DataComparer = new CompareDecimalPNL();   //  this will cause us to compare the cell value by ruuning data comparer between column values
                this.PRI_oGdCO.Columns.Add(oCol);

                //P&L
                oCol = new ColumnEx("Open Profit/Loss");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_Open_PL;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                //Closed P&L
                oCol = new ColumnEx("Closed Profit/Loss");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_Closed_PL;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("P&L");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 90;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_Total_PL;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);


                oCol = new ColumnEx("Cash On Hand");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_Cash_On_Hand;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Account Balance");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_Margin_Acct_Bal;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Margin Balance");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_Margin_Bal;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Reserved Margin");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_SIZE;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_Reserved_Margin;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                // Required Margin switches to AINTypes.COLWIDTH_FLQTY, as do the break-even and
                // stop-reversal columns after it.
                oCol = new ColumnEx("Required Margin"); 
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_FLQTY;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.Tag = AINTypes.ColIdx_Req_Margin;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Break Even Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_FLQTY;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = AINTypes.ColIdx_BreakEvenTicks;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Break Even Trigger Ticks");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_FLQTY;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = AINTypes.ColIdx_BreakEvenOffsetTicks;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("Stop Reversal Multiplier");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AINTypes.COLWIDTH_FLQTY;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;   //  this will cause us to compare the cell value by ruuning data comparer between column values
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = AINTypes.ColIdx_StopReversalMultiplier;
                this.PRI_oGdCO.Columns.Add(oCol);

                // External System (80 wide) and External User Id (100 wide) are hidden text
                // columns with no comparer in both grids.
                oCol = new ColumnEx("External System");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 80;
                oCol.Tag = ColIdx_ExtSys;
                this.PRI_oGdCO.Columns.Add(oCol);

                oCol = new ColumnEx("External User Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                oCol.Tag = ColIdx_ExtUserId;
                this.PRI_oGdCO.Columns.Add(oCol);

                // Last Fill Time pairs an AOOH width with an AINTypes tag and CompareDate, as in
                // PRI_oGdWO.
                oCol = new ColumnEx("Last Fill Time");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = AOOH.COLWIDTH_TIMEMN;
                oCol.Tag = AINTypes.ColIdx_Last_Fill_Date_Time;
                oCol.DataComparer = new CompareDate();
                this.PRI_oGdCO.Columns.Add(oCol);

                // Session & Firm Id is the last column of PRI_oGdCO and matches the last column of
                // PRI_oGdWO: 75 wide, hidden, with CompareDate.
                oCol = new ColumnEx("Session & Firm Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 75;
                oCol.Tag = AINTypes.ColIdx_Date_Firm;
                oCol.DataComparer = new CompareDate();
                this.PRI_oGdCO.Columns.Add(oCol);
            }
            catch (System.Exception oEx)
            {
                // The exception is passed to addToLog and not rethrown. InitGrid returns normally
                // with whatever headers and columns were added before the failure, and its caller
                // gets no sign that setup stopped early.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
		}
	}
}
