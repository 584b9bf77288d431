/*
 * Builds the column layouts of two Xceed grids on the ActualOrders form, PRI_oGdWO first and then
 * PRI_oGdCO. Each grid first gets a MgrRow in its fixed header rows, then a long run of ColumnEx
 * objects, each given a header name, width, integer Tag and sometimes alignment, visibility, a
 * sort comparer or an initial sort direction, and appended to the grid's Columns collection in the
 * order written. Many headers appear in both grids with the same Tag, but header text, width,
 * visibility and position differ between them in several places. Both grids are built inside one
 * try block, so any exception ends setup at that point and is logged.
 */
using System;
using System.Drawing;
using Xceed.Grid;
using System.Windows.Forms;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    public partial class ActualOrders : SavableForm, com.prideren.omne.ose.RqCb, INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        #region UI EVENT HANDLERS
        /// <summary>
        /// Takes no arguments, returns nothing and reads no state other than the two grid fields
        /// and the logger. Nothing here clears either grid before adding, so a second call would
        /// append another MgrRow and a second copy of every column after the first set.
        /// </summary>
        private void InitGrid()
        {
            // A single try covers both grids. An exception thrown while building PRI_oGdWO skips
            // every later statement, including all of the PRI_oGdCO setup, and the columns already
            // appended stay in their grid.
            try
            {
                // The header row goes in before any column exists. PRI_oGdCO gets its own separate
                // MgrRow instance further down; the two grids share no row object.
                PRI_oGdWO.FixedHeaderRows.Add(new MgrRow());


                // The first of two image columns at the left edge of PRI_oGdWO. PRI_oGdCO has no
                // image columns and no column marked ImageColumn, so these two are unique to this
                // grid.
                ColumnEx oColWOCancelImage = new ColumnEx("Image");
                // Sorting is switched off here and grouping a few lines below, so this column can
                // serve as neither a sort key nor a group key for the rows.
                oColWOCancelImage.CanBeSorted = false;
                // The grid's Title is left empty while the word Cancel is held separately in
                // DisplayTitle, a ColumnEx property; the header itself shows no text.
                oColWOCancelImage.Title = string.Empty;
                oColWOCancelImage.DisplayTitle = "Cancel";
                // MaxWidth and MinWidth are both 17, which pins the column at 17 pixels: a resize
                // in either direction is held at that bound.
                oColWOCancelImage.MaxWidth = 17;
                oColWOCancelImage.MinWidth = 17;
                // Tag -1 is not unique. Account Name, Product, Description, Expiry, Compare Field,
                // Trail By Field and both Field columns of the limit and stop prices carry it too,
                // so a lookup by Tag -1 matches many columns.
                oColWOCancelImage.Tag = -1;
                oColWOCancelImage.CanBeGrouped = false;
                // ImageColumn is a ColumnEx flag, and in this method it is set on just these two
                // columns.
                oColWOCancelImage.ImageColumn = true;
                PRI_oGdWO.Columns.Add(oColWOCancelImage);

                // The variable is pointed at a brand-new ColumnEx; the first image column is
                // already in the grid and keeps its own settings. The name "Image " ends with a
                // space, which is the only thing making it differ from "Image" above; without it
                // PRI_oGdWO would hold two columns of the same name.
                oColWOCancelImage = new ColumnEx("Image ");
                oColWOCancelImage.CanBeSorted = false;
                oColWOCancelImage.Title = string.Empty;
                // Apart from this DisplayTitle of Modify, every setting repeats the first image
                // column: no sorting, no grouping, Tag -1, image flag and a width pinned at 17 by
                // equal MinWidth and MaxWidth.
                oColWOCancelImage.DisplayTitle = "Modify";
                oColWOCancelImage.MaxWidth = 17;
                oColWOCancelImage.MinWidth = 17;
                oColWOCancelImage.Tag = -1;
                oColWOCancelImage.CanBeGrouped = false;
                oColWOCancelImage.ImageColumn = true;
                PRI_oGdWO.Columns.Add(oColWOCancelImage);


                // First data column after the two image columns. Tag 2 matches the Account column
                // of PRI_oGdCO, and because Visible is never assigned here the column keeps the
                // ColumnEx default visibility.
                ColumnEx colWOAccount = new ColumnEx("Account");
                colWOAccount.Width = 85;
                colWOAccount.Tag = 2;
                PRI_oGdWO.Columns.Add(colWOAccount);

                // Hidden by default. Throughout the method, every column that sets Visible also
                // sets DefaultVisibility to the same value, so the two never disagree at creation.
                ColumnEx colWOAccountName = new ColumnEx("Account Name");
                colWOAccountName.Width = 85;
                colWOAccountName.Tag = -1;
                colWOAccountName.Visible = false;
                colWOAccountName.DefaultVisibility = false;
                PRI_oGdWO.Columns.Add(colWOAccountName);

                // Exchange is hidden, 56 pixels wide, Tag 7; in this grid it sits before Status,
                // while in PRI_oGdCO the Exchange column with the same Tag comes after Contract
                // Name.
                ColumnEx colWOExchange = new ColumnEx("Exchange");
                colWOExchange.Visible = false;
                colWOExchange.DefaultVisibility = false;
                colWOExchange.Width = 56;
                colWOExchange.Tag = 7;
                PRI_oGdWO.Columns.Add(colWOExchange);

                // Product and Description below both use Tag -1 and start hidden, differing only
                // in width (56 and 120).
                ColumnEx colWOProduct = new ColumnEx("Product");
                colWOProduct.Visible = false;
                colWOProduct.DefaultVisibility = false;
                colWOProduct.Width = 56;
                colWOProduct.Tag = -1;
                PRI_oGdWO.Columns.Add(colWOProduct);


                ColumnEx colWODescription = new ColumnEx("Description");
                colWODescription.Visible = false;
                colWODescription.DefaultVisibility = false;
                colWODescription.Width = 120;
                colWODescription.Tag = -1;
                PRI_oGdWO.Columns.Add(colWODescription);

                // Here the column titled Status carries Tag 27 and width 140. In PRI_oGdCO the
                // column titled Status has Tag -1 and width 190, and Tag 27 belongs to the hidden
                // Order Status column there, so the same Tag maps to different header text in the
                // two grids.
                ColumnEx colWOStatus = new ColumnEx("Status");
                colWOStatus.Width = 140;
                colWOStatus.Tag = 27;
                PRI_oGdWO.Columns.Add(colWOStatus);

                // Buy/Sell
                ColumnEx colWOBuyOrSell = new ColumnEx("Buy/Sell");
                // At 33 pixels this is among the narrowest data columns; PRI_oGdCO uses the same
                // width and the same Tag 19 for its Buy/Sell column.
                colWOBuyOrSell.Width = 33;
                colWOBuyOrSell.Tag = 19;
                PRI_oGdWO.Columns.Add(colWOBuyOrSell);

                // PRI_oGdCO puts the same Tag 25 under the shorter header Qty, with the same width
                // of 45 and the same comparer, so matching the two grids by header text would miss
                // this pair.
                ColumnEx colWOQty = new ColumnEx("Qty To Fill");
                // Right alignment is given to the quantity, price and numeric columns; text
                // columns are left at the default alignment.
                colWOQty.HorizontalAlignment = HorizontalAlignment.Right;
                colWOQty.Width = 45;
                colWOQty.Tag = 25;
                // DataComparer sets the comparer the grid uses when sorting this column.
                // CompareDecimal is used here and on the other quantity, price and number columns
                // up to Avg Fill Price; later numeric columns use CompareDecimalPNL, and the time
                // columns use CompareDate.
                colWOQty.DataComparer = new CompareDecimal();
                PRI_oGdWO.Columns.Add(colWOQty);

                // The variable name lacks the leading c of its neighbours, but it is used
                // consistently within this block; the Max Show Qty column has width 54 and Tag 108
                // in both grids.
                ColumnEx olWOMaxShowSize = new ColumnEx("Max Show Qty");
                olWOMaxShowSize.HorizontalAlignment = HorizontalAlignment.Right;
                olWOMaxShowSize.Width = 54;
                olWOMaxShowSize.Tag = 108;
                olWOMaxShowSize.DataComparer = new CompareDecimal();
                PRI_oGdWO.Columns.Add(olWOMaxShowSize);

                // Visible by default at 110 pixels; Tag 63 is shared with PRI_oGdCO's Contract
                // Name, where the column sits right after Max Show Qty as it does here.
                ColumnEx colWOProductName = new ColumnEx("Contract Name");
                colWOProductName.Width = 110;
                colWOProductName.Tag = 63;
                PRI_oGdWO.Columns.Add(colWOProductName);


                // Price Type is only 34 pixels wide in both grids and carries Tag 30 in each.
                ColumnEx colWOPriceType = new ColumnEx("Price Type");
                colWOPriceType.Width = 34;
                colWOPriceType.Tag = 30;
                PRI_oGdWO.Columns.Add(colWOPriceType);


                // Limit Price follows Price Type directly here; in PRI_oGdCO, Avg Fill Price is
                // placed between them, so the relative order of these columns differs between the
                // grids.
                ColumnEx colWOLmtPrice = new ColumnEx("Limit Price");
                colWOLmtPrice.HorizontalAlignment = HorizontalAlignment.Right;
                colWOLmtPrice.Width = 58;
                colWOLmtPrice.Tag = 23;
                colWOLmtPrice.DataComparer = new CompareDecimal();
                PRI_oGdWO.Columns.Add(colWOLmtPrice);


                // Filled is visible here with Tag 51; in PRI_oGdCO the Tag 51 column is titled Qty
                // Filled and starts hidden.
                ColumnEx colWOFillQty = new ColumnEx("Filled");
                colWOFillQty.HorizontalAlignment = HorizontalAlignment.Right;
                colWOFillQty.Width = 45;
                colWOFillQty.Tag = 51;
                colWOFillQty.DataComparer = new CompareDecimal();
                PRI_oGdWO.Columns.Add(colWOFillQty);

                // Working, Tag 56, exists only in this grid; PRI_oGdCO has no column with Tag 56.
                ColumnEx colWOWorkingQty = new ColumnEx("Working");
                colWOWorkingQty.HorizontalAlignment = HorizontalAlignment.Right;
                colWOWorkingQty.Width = 49;
                colWOWorkingQty.Tag = 56;
                colWOWorkingQty.DataComparer = new CompareDecimal();
                PRI_oGdWO.Columns.Add(colWOWorkingQty);

                // Order Number, Tag 15, is the single column in each grid that is given an initial
                // SortDirection.
                ColumnEx colWOOrderNumber = new ColumnEx("Order Number");
                colWOOrderNumber.Width = 100;
                colWOOrderNumber.Tag = 15;
                colWOOrderNumber.DataComparer = new CompareDecimal();
                // Descending order is applied through CompareDecimal rather than the grid's
                // default comparison. Since no other column in this grid sets a direction, this is
                // the only initial sort key.
                colWOOrderNumber.SortDirection = SortDirection.Descending;
                PRI_oGdWO.Columns.Add(colWOOrderNumber);

                // Sequence Number and Current Sequence Number below are both visible, 100 pixels
                // wide and sorted by CompareDecimal, with Tags 70 and 117 in both grids.
                ColumnEx colWOSequenceNumber = new ColumnEx("Sequence Number");
                colWOSequenceNumber.Width = 100;
                colWOSequenceNumber.Tag = 70;
                colWOSequenceNumber.DataComparer = new CompareDecimal();
                PRI_oGdWO.Columns.Add(colWOSequenceNumber);

                ColumnEx colWOCurrentSequenceNumber = new ColumnEx("Current Sequence Number");
                colWOCurrentSequenceNumber.Width = 100;
                colWOCurrentSequenceNumber.Tag = 117;
                colWOCurrentSequenceNumber.DataComparer = new CompareDecimal();
                PRI_oGdWO.Columns.Add(colWOCurrentSequenceNumber);

                // User Id, Tag 45, is visible here and in PRI_oGdCO, with no comparer in either
                // grid.
                ColumnEx colWOUserId = new ColumnEx("User Id");
                colWOUserId.Width = 100;
                colWOUserId.Tag = 45;
                PRI_oGdWO.Columns.Add(colWOUserId);


                // Visible in this grid; PRI_oGdCO gives the same header and Tag 50 but starts it
                // hidden.
                ColumnEx colWOExchangeOrderId = new ColumnEx("Exchange Order Id");
                colWOExchangeOrderId.Width = 101;
                colWOExchangeOrderId.Tag = 50;
                PRI_oGdWO.Columns.Add(colWOExchangeOrderId);

                // No DataComparer is set on this Order Update Time column, so it sorts with the
                // grid default; PRI_oGdCO's column with the same Tag 38 is given CompareDate.
                ColumnEx colWOOrderUpdateTime = new ColumnEx("Order Update Time");
                colWOOrderUpdateTime.Width = 110;
                colWOOrderUpdateTime.Tag = 38;
                PRI_oGdWO.Columns.Add(colWOOrderUpdateTime);

                // Expiry has Tag -1 and is visible here, whereas PRI_oGdCO starts its Expiry
                // column hidden.
                ColumnEx colWOExpiry = new ColumnEx("Expiry");
                colWOExpiry.Width = 64;
                colWOExpiry.Tag = -1;
                PRI_oGdWO.Columns.Add(colWOExpiry);

                // Stop Price is visible here at 83 pixels with CompareDecimal and Tag 29;
                // PRI_oGdCO uses the same settings but starts it hidden.
                ColumnEx colWOStopPrice = new ColumnEx("Stop Price");
                colWOStopPrice.HorizontalAlignment = HorizontalAlignment.Right;
                colWOStopPrice.Width = 83;
                colWOStopPrice.Tag = 29;
                colWOStopPrice.DataComparer = new CompareDecimal();
                PRI_oGdWO.Columns.Add(colWOStopPrice);



                // Order Duration, Tag 28, is visible here but hidden in PRI_oGdCO; the variable
                // name here differs from the CO one, but only the header and Tag reach the grid.
                ColumnEx colWOExchangeOrderDuration = new ColumnEx("Order Duration");
                colWOExchangeOrderDuration.Width = 51;
                colWOExchangeOrderDuration.Tag = 28;
                PRI_oGdWO.Columns.Add(colWOExchangeOrderDuration);


                // Avg Fill Price is 57 pixels here and 58 in PRI_oGdCO; both use Tag 46 and
                // CompareDecimal.
                ColumnEx colWOAvgFill = new ColumnEx("Avg Fill Price");
                colWOAvgFill.HorizontalAlignment = HorizontalAlignment.Right;
                colWOAvgFill.Width = 57;
                colWOAvgFill.Tag = 46;
                colWOAvgFill.DataComparer = new CompareDecimal();
                PRI_oGdWO.Columns.Add(colWOAvgFill);

                // Position Disposition, IB Id and FCM Id below (Tags 18, 12, 9) are visible here
                // and all three hidden in PRI_oGdCO.
                ColumnEx colWOPosDisp = new ColumnEx("Position Disposition");
                colWOPosDisp.Width = 72;
                colWOPosDisp.Tag = 18;
                PRI_oGdWO.Columns.Add(colWOPosDisp);

                ColumnEx colWOPIBType = new ColumnEx("IB Id");
                colWOPIBType.Width = 100;
                colWOPIBType.Tag = 12;
                PRI_oGdWO.Columns.Add(colWOPIBType);

                ColumnEx colWOFCM = new ColumnEx("FCM Id");
                colWOFCM.Width = 100;
                colWOFCM.Tag = 9;
                PRI_oGdWO.Columns.Add(colWOFCM);

                // This variable name differs from its header; the header Trigger Exchange and Tag
                // 88 are what reach the grid. With Trigger Symbol (87) and Trigger Condition (89)
                // it forms a hidden group repeated with the same Tags in PRI_oGdCO.
                ColumnEx colWOTriggerPrice = new ColumnEx("Trigger Exchange");
                colWOTriggerPrice.Visible = false;
                colWOTriggerPrice.DefaultVisibility = false;
                colWOTriggerPrice.Width = 57;
                colWOTriggerPrice.Tag = 88;
                PRI_oGdWO.Columns.Add(colWOTriggerPrice);

                ColumnEx colWOProductSymbol = new ColumnEx("Trigger Symbol");
                colWOProductSymbol.Visible = false;
                colWOProductSymbol.DefaultVisibility = false;
                colWOProductSymbol.Width = 70;
                colWOProductSymbol.Tag = 87;
                PRI_oGdWO.Columns.Add(colWOProductSymbol);

                ColumnEx colWOTriggerCondition = new ColumnEx("Trigger Condition");
                colWOTriggerCondition.Visible = false;
                colWOTriggerCondition.DefaultVisibility = false;
                colWOTriggerCondition.Width = 62;
                colWOTriggerCondition.Tag = 89;
                PRI_oGdWO.Columns.Add(colWOTriggerCondition);


                // Compare Field uses Tag -1 and starts hidden, as in PRI_oGdCO.
                ColumnEx colWOCompareField = new ColumnEx("Compare Field");
                colWOCompareField.Visible = false;
                colWOCompareField.DefaultVisibility = false;
                colWOCompareField.Width = 53;
                colWOCompareField.Tag = -1;
                PRI_oGdWO.Columns.Add(colWOCompareField);


                // Application, Version and Origin below take consecutive Tags 95, 96 and 97, all
                // hidden, with the same values in PRI_oGdCO.
                ColumnEx colWOApplication = new ColumnEx("Application");
                colWOApplication.Visible = false;
                colWOApplication.DefaultVisibility = false;
                colWOApplication.Width = 120;
                colWOApplication.Tag = 95;
                PRI_oGdWO.Columns.Add(colWOApplication);


                ColumnEx colWOVersion = new ColumnEx("Version");
                colWOVersion.Visible = false;
                colWOVersion.DefaultVisibility = false;
                colWOVersion.Width = 62;
                colWOVersion.Tag = 96;
                PRI_oGdWO.Columns.Add(colWOVersion);

                ColumnEx colWOOrigin = new ColumnEx("Origin");
                colWOOrigin.Visible = false;
                colWOOrigin.DefaultVisibility = false;
                colWOOrigin.Width = 150;
                colWOOrigin.Tag = 97;
                PRI_oGdWO.Columns.Add(colWOOrigin);


                // Release Time is 152 pixels, the same width as Cancel At Time and Market At Time
                // further down; it has Tag 100 and starts hidden.
                ColumnEx colWORouteTimestamp = new ColumnEx("Release Time");
                colWORouteTimestamp.Visible = false;
                colWORouteTimestamp.DefaultVisibility = false;
                colWORouteTimestamp.Width = 152;
                colWORouteTimestamp.Tag = 100;
                PRI_oGdWO.Columns.Add(colWORouteTimestamp);

                // Cancel After, Tag 113, is hidden and 62 pixels wide in both grids.
                ColumnEx colWOCancelAfter = new ColumnEx("Cancel After");
                colWOCancelAfter.Visible = false;
                colWOCancelAfter.DefaultVisibility = false;
                colWOCancelAfter.Width = 62;
                colWOCancelAfter.Tag = 113;
                PRI_oGdWO.Columns.Add(colWOCancelAfter);

                // The originator and library columns that follow take consecutive Tags 101 through
                // 105, and the same five Tags appear in the same order in PRI_oGdCO.
                ColumnEx colWOOriginatorUserId = new ColumnEx("Originator User Id");
                colWOOriginatorUserId.Visible = false;
                colWOOriginatorUserId.DefaultVisibility = false;
                colWOOriginatorUserId.Width = 100;
                colWOOriginatorUserId.Tag = 101;
                PRI_oGdWO.Columns.Add(colWOOriginatorUserId);


                ColumnEx colWOOriginatorApplication = new ColumnEx("Originator Application");
                colWOOriginatorApplication.Visible = false;
                colWOOriginatorApplication.DefaultVisibility = false;
                colWOOriginatorApplication.Width = 120;
                colWOOriginatorApplication.Tag = 102;
                PRI_oGdWO.Columns.Add(colWOOriginatorApplication);

                ColumnEx colWOOriginatorVersion = new ColumnEx("Originator Version");
                colWOOriginatorVersion.Visible = false;
                colWOOriginatorVersion.DefaultVisibility = false;
                colWOOriginatorVersion.Width = 62;
                colWOOriginatorVersion.Tag = 103;
                PRI_oGdWO.Columns.Add(colWOOriginatorVersion);

                // Library and Library Version close that run of five hidden columns with Tags 104
                // and 105.
                ColumnEx colWOLibrary = new ColumnEx("Library");
                colWOLibrary.Visible = false;
                colWOLibrary.DefaultVisibility = false;
                colWOLibrary.Width = 84;
                colWOLibrary.Tag = 104;
                PRI_oGdWO.Columns.Add(colWOLibrary);

                ColumnEx colWOLibraryVersion = new ColumnEx("Library Version");
                colWOLibraryVersion.Visible = false;
                colWOLibraryVersion.DefaultVisibility = false;
                colWOLibraryVersion.Width = 62;
                colWOLibraryVersion.Tag = 105;
                PRI_oGdWO.Columns.Add(colWOLibraryVersion);


                // Create Time is visible by default and uses CompareDate; Tag 107 is one above the
                // Elapsed column's 106 that follows it.
                ColumnEx colCreateTime = new ColumnEx("Create Time");
                colCreateTime.Width = 110;
                colCreateTime.Tag = 107;
                colCreateTime.DataComparer = new CompareDate();
                PRI_oGdWO.Columns.Add(colCreateTime);

                // Right-aligned and hidden, sorted with CompareDecimalPNL rather than
                // CompareDecimal; the header string is used exactly as written, so any lookup by
                // header must match this spelling.
                ColumnEx colCTSecs = new ColumnEx("Elaped Time (Sec)");
                colCTSecs.HorizontalAlignment = HorizontalAlignment.Right;
                colCTSecs.Visible = false;
                colCTSecs.DefaultVisibility = false;
                colCTSecs.Width = 62;
                colCTSecs.Tag = 106;
                colCTSecs.DataComparer = new CompareDecimalPNL();
                PRI_oGdWO.Columns.Add(colCTSecs);

                // Transit Time, Tag 115, is 100 pixels wide, hidden and sorted with
                // CompareDecimalPNL in both grids.
                ColumnEx colOTSecs = new ColumnEx("Transit Time (Sec)");
                colOTSecs.HorizontalAlignment = HorizontalAlignment.Right;
                colOTSecs.Visible = false;
                colOTSecs.DefaultVisibility = false;
                colOTSecs.Width = 100;
                colOTSecs.Tag = 115;
                colOTSecs.DataComparer = new CompareDecimalPNL();
                PRI_oGdWO.Columns.Add(colOTSecs);


                // Exchange Fee, Tag 116, is the only fee column in this grid; the commission and
                // fee columns with Tags 118 to 125 and 127 are added to PRI_oGdCO only.
                ColumnEx colExchangeFee = new ColumnEx("Exchange Fee");
                colExchangeFee.HorizontalAlignment = HorizontalAlignment.Right;
                colExchangeFee.Visible = false;
                colExchangeFee.DefaultVisibility = false;
                colExchangeFee.Width = 62;
                colExchangeFee.Tag = 116;
                colExchangeFee.DataComparer = new CompareDecimalPNL();
                PRI_oGdWO.Columns.Add(colExchangeFee);

                // Trading Venue starts hidden at 144 pixels, the same width as the three visible
                // venue and firm columns that follow.
                ColumnEx colTradeVenue = new ColumnEx("Trading Venue");
                colTradeVenue.Visible = false;
                colTradeVenue.DefaultVisibility = false;
                colTradeVenue.Width = 144;
                colTradeVenue.Tag = 109;
                PRI_oGdWO.Columns.Add(colTradeVenue);


                // Clearing Firm, Liquidity Indicator and Executing Venue are the three columns
                // here that set Visible to true explicitly rather than leaving the ColumnEx
                // default. PRI_oGdCO repeats all three with the same Tags 129, 111 and 131.
                ColumnEx colClTaid = new ColumnEx("Clearing Firm");
                colClTaid.Visible = true;
                colClTaid.DefaultVisibility = true;
                colClTaid.Width = 144;
                colClTaid.Tag = 129;
                PRI_oGdWO.Columns.Add(colClTaid);


                ColumnEx colLiquidityIndicator = new ColumnEx("Liquidity Indicator");
                colLiquidityIndicator.Visible = true;
                colLiquidityIndicator.DefaultVisibility = true;
                colLiquidityIndicator.Width = 144;
                colLiquidityIndicator.Tag = 111;
                PRI_oGdWO.Columns.Add(colLiquidityIndicator);


                ColumnEx colEtaid = new ColumnEx("Executing Venue");
                colEtaid.Visible = true;
                colEtaid.DefaultVisibility = true;
                colEtaid.Width = 144;
                colEtaid.Tag = 131;
                PRI_oGdWO.Columns.Add(colEtaid);

                // Trail By Field has Tag -1, and the paired Trail By Ticks below has Tag 139 with
                // right alignment and CompareDecimalPNL.
                ColumnEx colTrailByField = new ColumnEx("Trail By Field");
                colTrailByField.Visible = false;
                colTrailByField.DefaultVisibility = false;
                colTrailByField.Width = 60;
                colTrailByField.Tag = -1;
                PRI_oGdWO.Columns.Add(colTrailByField);

                ColumnEx colTrailByTicks = new ColumnEx("Trail By Ticks");
                colTrailByTicks.HorizontalAlignment = HorizontalAlignment.Right;
                colTrailByTicks.Visible = false;
                colTrailByTicks.DefaultVisibility = false;
                colTrailByTicks.Width = 53;
                colTrailByTicks.Tag = 139;
                colTrailByTicks.DataComparer = new CompareDecimalPNL();
                PRI_oGdWO.Columns.Add(colTrailByTicks);

                // Manual/Auto and Release At Market Mode take Tags 142 and 143, both hidden at 80
                // pixels.
                ColumnEx colManualOrAuto = new ColumnEx("Manual/Auto");
                colManualOrAuto.Visible = false;
                colManualOrAuto.DefaultVisibility = false;
                colManualOrAuto.Width = 80;
                colManualOrAuto.Tag = 142;
                PRI_oGdWO.Columns.Add(colManualOrAuto);

                ColumnEx colReleaseAtMarketMode = new ColumnEx("Release At Market Mode");
                colReleaseAtMarketMode.Visible = false;
                colReleaseAtMarketMode.DefaultVisibility = false;
                colReleaseAtMarketMode.Width = 80;
                colReleaseAtMarketMode.Tag = 143;
                PRI_oGdWO.Columns.Add(colReleaseAtMarketMode);


                // Cancel At Time, Tag 146, is 152 pixels wide and hidden in both grids.
                ColumnEx colCancelAtTime = new ColumnEx("Cancel At Time");
                colCancelAtTime.Visible = false;
                colCancelAtTime.DefaultVisibility = false;
                colCancelAtTime.Width = 152;
                colCancelAtTime.Tag = 146;
                PRI_oGdWO.Columns.Add(colCancelAtTime);

                // Column position does not follow Tag order: Trade Route with Tag 35 sits between
                // columns tagged 146 and 149, so code must not infer a column's index from its
                // Tag.
                ColumnEx colWOTradeRoute = new ColumnEx("Trade Route");
                colWOTradeRoute.Visible = false;
                colWOTradeRoute.DefaultVisibility = false;
                colWOTradeRoute.Width = 80;
                colWOTradeRoute.Tag = 35;
                PRI_oGdWO.Columns.Add(colWOTradeRoute);

                // Originator Window Name, Tag 149, is 150 pixels and hidden; the two Exchange
                // Gateway name columns below follow with Tags 151 and 152.
                ColumnEx colSentWindow = new ColumnEx("Originator Window Name");
                colSentWindow.Visible = false;
                colSentWindow.DefaultVisibility = false;
                colSentWindow.Width = 150;
                colSentWindow.Tag = 149;
                PRI_oGdWO.Columns.Add(colSentWindow);

                ColumnEx colEGDeviceName = new ColumnEx("Exchange Gateway Device Name");
                colEGDeviceName.Visible = false;
                colEGDeviceName.DefaultVisibility = false;
                colEGDeviceName.Width = 125;
                colEGDeviceName.Tag = 151;
                PRI_oGdWO.Columns.Add(colEGDeviceName);

                ColumnEx colEGUniqueName = new ColumnEx("Exchange Gateway Unique Name");
                colEGUniqueName.Visible = false;
                colEGUniqueName.DefaultVisibility = false;
                colEGUniqueName.Width = 125;
                colEGUniqueName.Tag = 152;
                PRI_oGdWO.Columns.Add(colEGUniqueName);

                // Release When (153) and Order Tag (155) are hidden 125-pixel columns, and
                // PRI_oGdCO repeats them with the same Tags.
                ColumnEx colWOReleaseWhen = new ColumnEx("Release When");
                colWOReleaseWhen.Visible = false;
                colWOReleaseWhen.DefaultVisibility = false;
                colWOReleaseWhen.Width = 125;
                colWOReleaseWhen.Tag = 153;
                PRI_oGdWO.Columns.Add(colWOReleaseWhen);

                ColumnEx colWOOrdTag = new ColumnEx("Order Tag");
                colWOOrdTag.Visible = false;
                colWOOrdTag.DefaultVisibility = false;
                colWOOrdTag.Width = 125;
                colWOOrdTag.Tag = 155;
                PRI_oGdWO.Columns.Add(colWOOrdTag);


                // Limit Price Field has Tag -1, while its companion Limit Price Ticks below has
                // Tag 157; the Stop Price pair further down repeats the pattern with -1 and 159.
                ColumnEx colInitialLimitPriceField = new ColumnEx("Limit Price Field");
                colInitialLimitPriceField.Visible = false;
                colInitialLimitPriceField.DefaultVisibility = false;
                colInitialLimitPriceField.Width = 75;
                colInitialLimitPriceField.Tag = -1;
                PRI_oGdWO.Columns.Add(colInitialLimitPriceField);


                // A right-aligned, hidden numeric column sorted with CompareDecimalPNL; here Tag
                // is assigned after the comparer, but every property is still set before the
                // column is added.
                ColumnEx colInitialLimitPrice = new ColumnEx("Limit Price Ticks");
                colInitialLimitPrice.Visible = false;
                colInitialLimitPrice.DefaultVisibility = false;
                colInitialLimitPrice.Width = 75;
                colInitialLimitPrice.HorizontalAlignment = HorizontalAlignment.Right;
                colInitialLimitPrice.DataComparer = new CompareDecimalPNL();
                colInitialLimitPrice.Tag = 157;
                PRI_oGdWO.Columns.Add(colInitialLimitPrice);

                ColumnEx colInitialStopPriceField = new ColumnEx("Stop Price Field");
                colInitialStopPriceField.Visible = false;
                colInitialStopPriceField.DefaultVisibility = false;
                colInitialStopPriceField.Width = 75;
                colInitialStopPriceField.Tag = -1;
                PRI_oGdWO.Columns.Add(colInitialStopPriceField);


                // Stop Price Ticks mirrors Limit Price Ticks: 75 pixels, hidden, right-aligned,
                // CompareDecimalPNL, with Tag 159.
                ColumnEx colInitialStopPrice = new ColumnEx("Stop Price Ticks");
                colInitialStopPrice.Visible = false;
                colInitialStopPrice.DefaultVisibility = false;
                colInitialStopPrice.Width = 75;
                colInitialStopPrice.HorizontalAlignment = HorizontalAlignment.Right;
                colInitialStopPrice.DataComparer = new CompareDecimalPNL();
                colInitialStopPrice.Tag = 159;
                PRI_oGdWO.Columns.Add(colInitialStopPrice);

                // Trailing Stop Trigger Ticks, Tag 161, is 100 pixels wide, right-aligned and
                // hidden.
                ColumnEx colWOTrailingStopTicks = new ColumnEx("Trailing Stop Trigger Ticks");
                colWOTrailingStopTicks.Visible = false;
                colWOTrailingStopTicks.DefaultVisibility = false;
                colWOTrailingStopTicks.Width = 100;
                colWOTrailingStopTicks.HorizontalAlignment = HorizontalAlignment.Right;
                colWOTrailingStopTicks.DataComparer = new CompareDecimalPNL();
                colWOTrailingStopTicks.Tag = 161;
                PRI_oGdWO.Columns.Add(colWOTrailingStopTicks);

                // Bracket Type (150), Linked OCO Orders (162) and Bracket Entry Order Number (147)
                // are added in that order, so their Tags are not in ascending order either.
                ColumnEx colWOBracketType = new ColumnEx("Bracket Type");
                colWOBracketType.Visible = false;
                colWOBracketType.DefaultVisibility = false;
                colWOBracketType.Width = 100;
                colWOBracketType.Tag = 150;
                PRI_oGdWO.Columns.Add(colWOBracketType);

                ColumnEx colWOLinkedOCOOrders = new ColumnEx("Linked OCO Orders");
                colWOLinkedOCOOrders.Visible = false;
                colWOLinkedOCOOrders.DefaultVisibility = false;
                colWOLinkedOCOOrders.Width = 100;
                colWOLinkedOCOOrders.Tag = 162;
                PRI_oGdWO.Columns.Add(colWOLinkedOCOOrders);

                ColumnEx colBracketEntryOrderNumber = new ColumnEx("Bracket Entry Order Number");
                colBracketEntryOrderNumber.Visible = false;
                colBracketEntryOrderNumber.DefaultVisibility = false;
                colBracketEntryOrderNumber.Width = 100;
                colBracketEntryOrderNumber.Tag = 147;
                PRI_oGdWO.Columns.Add(colBracketEntryOrderNumber);

                // Source is added before Indicator Id even though its Tag 164 is higher than
                // Indicator Id's 163.
                ColumnEx colWOSource = new ColumnEx("Source");
                colWOSource.Visible = false;
                colWOSource.DefaultVisibility = false;
                colWOSource.Width = 100;
                colWOSource.Tag = 164;
                PRI_oGdWO.Columns.Add(colWOSource);

                ColumnEx colWOIndicatorId = new ColumnEx("Indicator Id");
                colWOIndicatorId.Visible = false;
                colWOIndicatorId.DefaultVisibility = false;
                colWOIndicatorId.Width = 100;
                colWOIndicatorId.Tag = 163;
                PRI_oGdWO.Columns.Add(colWOIndicatorId);


                // Exchange Gateway Hold Status, Tag 165, is hidden and 110 pixels wide in both
                // grids.
                ColumnEx colWOEGHoldStatus = new ColumnEx("Exchange Gateway Hold Status");
                colWOEGHoldStatus.Visible = false;
                colWOEGHoldStatus.DefaultVisibility = false;
                colWOEGHoldStatus.Width = 110;
                colWOEGHoldStatus.Tag = 165;
                PRI_oGdWO.Columns.Add(colWOEGHoldStatus);

                // Market After (170), Market At Time (173), Market When Trade Touched (174) and
                // Convert to Market On Reject (175) form a hidden run repeated in PRI_oGdCO.
                ColumnEx colMarketAfter = new ColumnEx("Market After");
                colMarketAfter.Visible = false;
                colMarketAfter.DefaultVisibility = false;
                colMarketAfter.Width = 75;
                colMarketAfter.Tag = 170;
                PRI_oGdWO.Columns.Add(colMarketAfter);


                ColumnEx colMarketAtTime = new ColumnEx("Market At Time");
                colMarketAtTime.Visible = false;
                colMarketAtTime.DefaultVisibility = false;
                colMarketAtTime.Width = 152;
                colMarketAtTime.Tag = 173;
                PRI_oGdWO.Columns.Add(colMarketAtTime);


                ColumnEx colMarketTrade = new ColumnEx("Market When Trade Touched");
                colMarketTrade.Visible = false;
                colMarketTrade.DefaultVisibility = false;
                colMarketTrade.Width = 135;
                colMarketTrade.Tag = 174;
                PRI_oGdWO.Columns.Add(colMarketTrade);

                ColumnEx colConvertToMarketOnReject = new ColumnEx("Convert to Market On Reject");
                colConvertToMarketOnReject.Visible = false;
                colConvertToMarketOnReject.DefaultVisibility = false;
                colConvertToMarketOnReject.Width = 125;
                colConvertToMarketOnReject.Tag = 175;
                PRI_oGdWO.Columns.Add(colConvertToMarketOnReject);

                // Modify Count and Cancel Received Count below are right-aligned counters sorted
                // with CompareDecimalPNL, Tags 177 and 178.
                ColumnEx colModifyCount = new ColumnEx("Modify Count");
                colModifyCount.Visible = false;
                colModifyCount.DefaultVisibility = false;
                colModifyCount.Width = 100;
                colModifyCount.HorizontalAlignment = HorizontalAlignment.Right;
                colModifyCount.DataComparer = new CompareDecimalPNL();
                colModifyCount.Tag = 177;
                PRI_oGdWO.Columns.Add(colModifyCount);

                ColumnEx colCancelReceivedCount = new ColumnEx("Cancel Received Count");
                colCancelReceivedCount.Visible = false;
                colCancelReceivedCount.DefaultVisibility = false;
                colCancelReceivedCount.Width = 100;
                colCancelReceivedCount.HorizontalAlignment = HorizontalAlignment.Right;
                colCancelReceivedCount.DataComparer = new CompareDecimalPNL();
                colCancelReceivedCount.Tag = 178;
                PRI_oGdWO.Columns.Add(colCancelReceivedCount);

                // OCO Type with Tag 94 again breaks the otherwise rising Tag run around it.
                ColumnEx colOCOType = new ColumnEx("OCO Type");
                colOCOType.Visible = false;
                colOCOType.DefaultVisibility = false;
                colOCOType.Width = 70;
                colOCOType.Tag = 94;
                PRI_oGdWO.Columns.Add(colOCOType);

                // The money and margin columns that follow are all hidden, right-aligned and
                // sorted with CompareDecimalPNL, with the same Tags in PRI_oGdCO.
                ColumnEx colCommFill = new ColumnEx("Commission Fill Rate");
                colCommFill.Visible = false;
                colCommFill.DefaultVisibility = false;
                colCommFill.Width = 75;
                colCommFill.HorizontalAlignment = HorizontalAlignment.Right;
                colCommFill.DataComparer = new CompareDecimalPNL();
                colCommFill.Tag = 179;
                PRI_oGdWO.Columns.Add(colCommFill);

                // Open Profit/Loss (180) comes before Closed Profit/Loss (182) and then P&L (181),
                // so the middle Tag is placed last of the three.
                ColumnEx colOpenPL = new ColumnEx("Open Profit/Loss");
                colOpenPL.Visible = false;
                colOpenPL.DefaultVisibility = false;
                colOpenPL.Width = 75;
                colOpenPL.HorizontalAlignment = HorizontalAlignment.Right;
                colOpenPL.DataComparer = new CompareDecimalPNL();
                colOpenPL.Tag = 180;
                PRI_oGdWO.Columns.Add(colOpenPL);

                ColumnEx colClosedPL = new ColumnEx("Closed Profit/Loss");
                colClosedPL.Visible = false;
                colClosedPL.DefaultVisibility = false;
                colClosedPL.Width = 75;
                colClosedPL.HorizontalAlignment = HorizontalAlignment.Right;
                colClosedPL.DataComparer = new CompareDecimalPNL();
                colClosedPL.Tag = 182;
                PRI_oGdWO.Columns.Add(colClosedPL);

                // P&L is 90 pixels wide, wider than the 75 used by the neighbouring profit and
                // balance columns.
                ColumnEx colPL = new ColumnEx("P&L");
                colPL.Visible = false;
                colPL.DefaultVisibility = false;
                colPL.Width = 90;
                colPL.HorizontalAlignment = HorizontalAlignment.Right;
                colPL.DataComparer = new CompareDecimalPNL();
                colPL.Tag = 181;
                PRI_oGdWO.Columns.Add(colPL);

                ColumnEx colCashOnHand = new ColumnEx("Cash On Hand");
                colCashOnHand.Visible = false;
                colCashOnHand.DefaultVisibility = false;
                colCashOnHand.Width = 75;
                colCashOnHand.HorizontalAlignment = HorizontalAlignment.Right;
                colCashOnHand.DataComparer = new CompareDecimalPNL();
                colCashOnHand.Tag = 183;
                PRI_oGdWO.Columns.Add(colCashOnHand);

                ColumnEx colAccountBalance = new ColumnEx("Account Balance");
                colAccountBalance.Visible = false;
                colAccountBalance.DefaultVisibility = false;
                colAccountBalance.Width = 75;
                colAccountBalance.HorizontalAlignment = HorizontalAlignment.Right;
                colAccountBalance.DataComparer = new CompareDecimalPNL();
                colAccountBalance.Tag = 184;
                PRI_oGdWO.Columns.Add(colAccountBalance);

                // The header reads Margin Balance although the variable is colAvailable; only the
                // header and Tag 187 reach the grid.
                ColumnEx colAvailable = new ColumnEx("Margin Balance");
                colAvailable.Visible = false;
                colAvailable.DefaultVisibility = false;
                colAvailable.Width = 75;
                colAvailable.HorizontalAlignment = HorizontalAlignment.Right;
                colAvailable.DataComparer = new CompareDecimalPNL();
                colAvailable.Tag = 187;
                PRI_oGdWO.Columns.Add(colAvailable);

                // The header reads Reserved Margin although the variable is colOnHold; it carries
                // Tag 188.
                ColumnEx colOnHold = new ColumnEx("Reserved Margin");
                colOnHold.Visible = false;
                colOnHold.DefaultVisibility = false;
                colOnHold.Width = 75;
                colOnHold.HorizontalAlignment = HorizontalAlignment.Right;
                colOnHold.DataComparer = new CompareDecimalPNL();
                colOnHold.Tag = 188;
                PRI_oGdWO.Columns.Add(colOnHold);

                // Required Margin (193) is placed before the break-even and stop reversal columns
                // (190, 191, 192), so these four are added out of Tag order.
                ColumnEx colRequiredMargin = new ColumnEx("Required Margin");
                colRequiredMargin.Visible = false;
                colRequiredMargin.DefaultVisibility = false;
                colRequiredMargin.Width = 100;
                colRequiredMargin.HorizontalAlignment = HorizontalAlignment.Right;
                colRequiredMargin.DataComparer = new CompareDecimalPNL();
                colRequiredMargin.Tag = 193;
                PRI_oGdWO.Columns.Add(colRequiredMargin);

                ColumnEx colBreakEvenTicks = new ColumnEx("Break Even Ticks");
                colBreakEvenTicks.Visible = false;
                colBreakEvenTicks.DefaultVisibility = false;
                colBreakEvenTicks.Width = 100;
                colBreakEvenTicks.HorizontalAlignment = HorizontalAlignment.Right;
                colBreakEvenTicks.DataComparer = new CompareDecimalPNL();
                colBreakEvenTicks.Tag = 190;
                PRI_oGdWO.Columns.Add(colBreakEvenTicks);

                ColumnEx colBreakEvenTriggerTicks = new ColumnEx("Break Even Trigger Ticks");
                colBreakEvenTriggerTicks.Visible = false;
                colBreakEvenTriggerTicks.DefaultVisibility = false;
                colBreakEvenTriggerTicks.Width = 100;
                colBreakEvenTriggerTicks.HorizontalAlignment = HorizontalAlignment.Right;
                colBreakEvenTriggerTicks.DataComparer = new CompareDecimalPNL();
                colBreakEvenTriggerTicks.Tag = 191;
                PRI_oGdWO.Columns.Add(colBreakEvenTriggerTicks);

                ColumnEx colStopLossMultiple = new ColumnEx("Stop Reversal Multiplier");
                colStopLossMultiple.Visible = false;
                colStopLossMultiple.DefaultVisibility = false;
                colStopLossMultiple.Width = 100;
                colStopLossMultiple.HorizontalAlignment = HorizontalAlignment.Right;
                colStopLossMultiple.DataComparer = new CompareDecimalPNL();
                colStopLossMultiple.Tag = 192;
                PRI_oGdWO.Columns.Add(colStopLossMultiple);

                // External System (194) and External User Id (195) are plain hidden text columns
                // with no comparer.
                ColumnEx colWOExternalSystem = new ColumnEx("External System");
                colWOExternalSystem.Visible = false;
                colWOExternalSystem.DefaultVisibility = false;
                colWOExternalSystem.Width = 80;
                colWOExternalSystem.Tag = 194;
                PRI_oGdWO.Columns.Add(colWOExternalSystem);

                ColumnEx colWOExternalUserId = new ColumnEx("External User Id");
                colWOExternalUserId.Visible = false;
                colWOExternalUserId.DefaultVisibility = false;
                colWOExternalUserId.Width = 100;
                colWOExternalUserId.Tag = 195;
                PRI_oGdWO.Columns.Add(colWOExternalUserId);

                // Last Fill Time, Tag 200, is hidden and sorted with CompareDate, like Create
                // Time.
                ColumnEx colWOLastFillTime = new ColumnEx("Last Fill Time");
                colWOLastFillTime.Visible = false;
                colWOLastFillTime.DefaultVisibility = false;
                colWOLastFillTime.Width = 110;
                colWOLastFillTime.Tag = 200;
                colWOLastFillTime.DataComparer = new CompareDate();
                PRI_oGdWO.Columns.Add(colWOLastFillTime);

                // The last column of PRI_oGdWO; it also gets CompareDate, so Create Time, Last
                // Fill Time and this column all sort through the same comparer class.
                ColumnEx colWOSessionAndFirmId = new ColumnEx("Session & Firm Id");
                colWOSessionAndFirmId.Visible = false;
                colWOSessionAndFirmId.DefaultVisibility = false;
                colWOSessionAndFirmId.Width = 75;
                colWOSessionAndFirmId.Tag = 201;
                colWOSessionAndFirmId.DataComparer = new CompareDate();
                PRI_oGdWO.Columns.Add(colWOSessionAndFirmId);


                // From here the second grid is built. PRI_oGdCO has no image columns and begins
                // directly with Account, so its column sequence does not line up index for index
                // with PRI_oGdWO.
                PRI_oGdCO.FixedHeaderRows.Add(new MgrRow());

                // Same width 85 and Tag 2 as Account in PRI_oGdWO, and likewise left at the
                // ColumnEx default visibility.
                ColumnEx colCOAccount = new ColumnEx("Account");
                colCOAccount.Width = 85;
                colCOAccount.Tag = 2;
                PRI_oGdCO.Columns.Add(colCOAccount);

                // Hidden Account Name with Tag -1, matching PRI_oGdWO.
                ColumnEx colCOAccountName = new ColumnEx("Account Name");
                colCOAccountName.Width = 85;
                colCOAccountName.Tag = -1;
                colCOAccountName.Visible = false;
                colCOAccountName.DefaultVisibility = false;
                PRI_oGdCO.Columns.Add(colCOAccountName);

                // Status here has Tag -1 and is 190 pixels wide; the order status value with Tag
                // 27 appears under the separate hidden header Order Status further down.
                ColumnEx colCOStatus = new ColumnEx("Status");
                colCOStatus.Width = 190;
                colCOStatus.Tag = -1;
                PRI_oGdCO.Columns.Add(colCOStatus);

                // The only column in either grid with no Width assigned, so it keeps the ColumnEx
                // default width; Tag 66 exists only in this grid.
                ColumnEx colCORejectionReason = new ColumnEx("Rejection Reason");
                colCORejectionReason.Tag = 66;
                PRI_oGdCO.Columns.Add(colCORejectionReason);

                // Buy/Sell repeats PRI_oGdWO's width 33 and Tag 19.
                ColumnEx colCOBuyOrSell = new ColumnEx("Buy/Sell");
                colCOBuyOrSell.Width = 33;
                colCOBuyOrSell.Tag = 19;
                PRI_oGdCO.Columns.Add(colCOBuyOrSell);

                // Same Tag 25 and comparer as Qty To Fill in PRI_oGdWO, under the shorter header
                // Qty.
                ColumnEx colCOQty = new ColumnEx("Qty");
                colCOQty.HorizontalAlignment = HorizontalAlignment.Right;
                colCOQty.Width = 45;
                colCOQty.Tag = 25;
                colCOQty.DataComparer = new CompareDecimal();
                PRI_oGdCO.Columns.Add(colCOQty);

                // Max Show Qty is identical to PRI_oGdWO's: right-aligned, 54 pixels, Tag 108,
                // CompareDecimal.
                ColumnEx colCOMaxShowSize = new ColumnEx("Max Show Qty");
                colCOMaxShowSize.HorizontalAlignment = HorizontalAlignment.Right;
                colCOMaxShowSize.Width = 54;
                colCOMaxShowSize.Tag = 108;
                colCOMaxShowSize.DataComparer = new CompareDecimal();
                PRI_oGdCO.Columns.Add(colCOMaxShowSize);

                // Contract Name comes before Exchange in this grid, the reverse of their relative
                // order in PRI_oGdWO.
                ColumnEx colCOProductName = new ColumnEx("Contract Name");
                colCOProductName.Width = 110;
                colCOProductName.Tag = 63;
                PRI_oGdCO.Columns.Add(colCOProductName);

                // Hidden Exchange with Tag 7, followed by hidden Product and Description that use
                // Tag -1.
                ColumnEx colCOExchange = new ColumnEx("Exchange");
                colCOExchange.Visible = false;
                colCOExchange.DefaultVisibility = false;
                colCOExchange.Width = 56;
                colCOExchange.Tag = 7;
                PRI_oGdCO.Columns.Add(colCOExchange);

                ColumnEx colCOProduct = new ColumnEx("Product");
                colCOProduct.Visible = false;
                colCOProduct.DefaultVisibility = false;
                colCOProduct.Width = 56;
                colCOProduct.Tag = -1;
                PRI_oGdCO.Columns.Add(colCOProduct);

                ColumnEx colCODescription = new ColumnEx("Description");
                colCODescription.Visible = false;
                colCODescription.DefaultVisibility = false;
                colCODescription.Width = 120;
                colCODescription.Tag = -1;
                PRI_oGdCO.Columns.Add(colCODescription);

                // Price Type, Tag 30, at the same 34 pixels as in PRI_oGdWO.
                ColumnEx colCOPriceType = new ColumnEx("Price Type");
                colCOPriceType.Width = 34;
                colCOPriceType.Tag = 30;
                PRI_oGdCO.Columns.Add(colCOPriceType);

                // Avg Fill Price is placed before Limit Price here, at 58 pixels rather than the
                // 57 used in PRI_oGdWO.
                ColumnEx colCOAvgFill = new ColumnEx("Avg Fill Price");
                colCOAvgFill.HorizontalAlignment = HorizontalAlignment.Right;
                colCOAvgFill.Width = 58;
                colCOAvgFill.Tag = 46;
                colCOAvgFill.DataComparer = new CompareDecimal();
                PRI_oGdCO.Columns.Add(colCOAvgFill);

                // Limit Price uses the same width 58, Tag 23 and comparer as in PRI_oGdWO.
                ColumnEx colCOLmtPrice = new ColumnEx("Limit Price");
                colCOLmtPrice.HorizontalAlignment = HorizontalAlignment.Right;
                colCOLmtPrice.Width = 58;
                colCOLmtPrice.Tag = 23;
                colCOLmtPrice.DataComparer = new CompareDecimal();
                PRI_oGdCO.Columns.Add(colCOLmtPrice);

                // The only column of PRI_oGdCO with an initial SortDirection, matching the
                // arrangement in PRI_oGdWO.
                ColumnEx colCOOrderNumber = new ColumnEx("Order Number");
                colCOOrderNumber.Width = 100;
                colCOOrderNumber.Tag = 15;
                colCOOrderNumber.DataComparer = new CompareDecimal();
                colCOOrderNumber.SortDirection = SortDirection.Descending;
                PRI_oGdCO.Columns.Add(colCOOrderNumber);

                // Sequence Number (70) and Current Sequence Number (117) are visible with
                // CompareDecimal, as in PRI_oGdWO.
                ColumnEx colCOSequenceNumber = new ColumnEx("Sequence Number");
                colCOSequenceNumber.Width = 100;
                colCOSequenceNumber.Tag = 70;
                colCOSequenceNumber.DataComparer = new CompareDecimal();
                PRI_oGdCO.Columns.Add(colCOSequenceNumber);

                ColumnEx colCOCurrentSequenceNumber = new ColumnEx("Current Sequence Number");
                colCOCurrentSequenceNumber.Width = 100;
                colCOCurrentSequenceNumber.Tag = 117;
                colCOCurrentSequenceNumber.DataComparer = new CompareDecimal();
                PRI_oGdCO.Columns.Add(colCOCurrentSequenceNumber);

                // User Id, Tag 45, visible at 100 pixels.
                ColumnEx colCOUserId = new ColumnEx("User Id");
                colCOUserId.Width = 100;
                colCOUserId.Tag = 45;
                PRI_oGdCO.Columns.Add(colCOUserId);

                // Starts hidden here, while the column with the same Tag 50 in PRI_oGdWO is
                // visible.
                ColumnEx colCOExchangeOrderId = new ColumnEx("Exchange Order Id");
                colCOExchangeOrderId.Visible = false;
                colCOExchangeOrderId.DefaultVisibility = false;
                colCOExchangeOrderId.Width = 101;
                colCOExchangeOrderId.Tag = 50;
                PRI_oGdCO.Columns.Add(colCOExchangeOrderId);

                // Unlike the Order Update Time column of PRI_oGdWO, this one is given CompareDate
                // as its sort comparer.
                ColumnEx colCOOrderUpdateTime = new ColumnEx("Order Update Time");
                colCOOrderUpdateTime.Width = 110;
                colCOOrderUpdateTime.Tag = 38;
                colCOOrderUpdateTime.DataComparer = new CompareDate();
                PRI_oGdCO.Columns.Add(colCOOrderUpdateTime);

                // From Expiry through FCM Id the columns that are visible in PRI_oGdWO all start
                // hidden in this grid, keeping their Tags and widths.
                ColumnEx colCOExpiry = new ColumnEx("Expiry");
                colCOExpiry.Visible = false;
                colCOExpiry.DefaultVisibility = false;
                colCOExpiry.Width = 64;
                colCOExpiry.Tag = -1;
                PRI_oGdCO.Columns.Add(colCOExpiry);

                ColumnEx colCOStopPrice = new ColumnEx("Stop Price");
                colCOStopPrice.Visible = false;
                colCOStopPrice.DefaultVisibility = false;
                colCOStopPrice.HorizontalAlignment = HorizontalAlignment.Right;
                colCOStopPrice.Width = 83;
                colCOStopPrice.Tag = 29;
                colCOStopPrice.DataComparer = new CompareDecimal();
                PRI_oGdCO.Columns.Add(colCOStopPrice);

                ColumnEx colCOOrderDuration = new ColumnEx("Order Duration");
                colCOOrderDuration.Visible = false;
                colCOOrderDuration.DefaultVisibility = false;
                colCOOrderDuration.Width = 51;
                colCOOrderDuration.Tag = 28;
                PRI_oGdCO.Columns.Add(colCOOrderDuration);

                // The Tag 51 column is titled Qty Filled here and Filled in PRI_oGdWO; the header
                // text differs while the Tag matches.
                ColumnEx colCOFillQty = new ColumnEx("Qty Filled");
                colCOFillQty.Visible = false;
                colCOFillQty.DefaultVisibility = false;
                colCOFillQty.HorizontalAlignment = HorizontalAlignment.Right;
                colCOFillQty.Width = 45;
                colCOFillQty.Tag = 51;
                colCOFillQty.DataComparer = new CompareDecimal();
                PRI_oGdCO.Columns.Add(colCOFillQty);

                ColumnEx colCOPosDisp = new ColumnEx("Position Disposition");
                colCOPosDisp.Visible = false;
                colCOPosDisp.DefaultVisibility = false;
                colCOPosDisp.Width = 72;
                colCOPosDisp.Tag = 18;
                PRI_oGdCO.Columns.Add(colCOPosDisp);

                ColumnEx colCOIBId = new ColumnEx("IB Id");
                colCOIBId.Visible = false;
                colCOIBId.DefaultVisibility = false;
                colCOIBId.Width = 100;
                colCOIBId.Tag = 12;
                PRI_oGdCO.Columns.Add(colCOIBId);

                ColumnEx colCOFCM = new ColumnEx("FCM Id");
                colCOFCM.Visible = false;
                colCOFCM.DefaultVisibility = false;
                colCOFCM.Width = 100;
                colCOFCM.Tag = 9;
                PRI_oGdCO.Columns.Add(colCOFCM);

                // Order Status takes Tag 27, the Tag that PRI_oGdWO gives to its visible Status
                // column, and uses the same width 140 as that column.
                ColumnEx colCOOrderStatus = new ColumnEx("Order Status");
                colCOOrderStatus.Visible = false;
                colCOOrderStatus.DefaultVisibility = false;
                colCOOrderStatus.Width = 140;
                colCOOrderStatus.Tag = 27;
                PRI_oGdCO.Columns.Add(colCOOrderStatus);

                // The trigger group repeats PRI_oGdWO's hidden columns with Tags 88, 87 and 89 in
                // the same order.
                ColumnEx colCOTriggerExchange = new ColumnEx("Trigger Exchange");
                colCOTriggerExchange.Visible = false;
                colCOTriggerExchange.DefaultVisibility = false;
                colCOTriggerExchange.Width = 57;
                colCOTriggerExchange.Tag = 88;
                PRI_oGdCO.Columns.Add(colCOTriggerExchange);

                ColumnEx colCOTriggerSymbol = new ColumnEx("Trigger Symbol");
                colCOTriggerSymbol.Visible = false;
                colCOTriggerSymbol.DefaultVisibility = false;
                colCOTriggerSymbol.Width = 70;
                colCOTriggerSymbol.Tag = 87;
                PRI_oGdCO.Columns.Add(colCOTriggerSymbol);

                ColumnEx colCOTriggerCondition = new ColumnEx("Trigger Condition");
                colCOTriggerCondition.Visible = false;
                colCOTriggerCondition.DefaultVisibility = false;
                colCOTriggerCondition.Width = 62;
                colCOTriggerCondition.Tag = 89;
                PRI_oGdCO.Columns.Add(colCOTriggerCondition);

                // Compare Field has Tag -1 and starts hidden, as in PRI_oGdWO.
                ColumnEx colCOCompareField = new ColumnEx("Compare Field");
                colCOCompareField.Visible = false;
                colCOCompareField.DefaultVisibility = false;
                colCOCompareField.Width = 53;
                colCOCompareField.Tag = -1;
                PRI_oGdCO.Columns.Add(colCOCompareField);

                // Application, Version and Origin repeat Tags 95 to 97 from PRI_oGdWO.
                ColumnEx colCOApplication = new ColumnEx("Application");
                colCOApplication.Visible = false;
                colCOApplication.DefaultVisibility = false;
                colCOApplication.Width = 120;
                colCOApplication.Tag = 95;
                PRI_oGdCO.Columns.Add(colCOApplication);

                ColumnEx colCOVersion = new ColumnEx("Version");
                colCOVersion.Visible = false;
                colCOVersion.DefaultVisibility = false;
                colCOVersion.Width = 62;
                colCOVersion.Tag = 96;
                PRI_oGdCO.Columns.Add(colCOVersion);

                ColumnEx colCOOrigin = new ColumnEx("Origin");
                colCOOrigin.Visible = false;
                colCOOrigin.DefaultVisibility = false;
                colCOOrigin.Width = 150;
                colCOOrigin.Tag = 97;
                PRI_oGdCO.Columns.Add(colCOOrigin);

                // Release Time (100) and Cancel After (113) match PRI_oGdWO in width, Tag and
                // hidden state.
                ColumnEx colCORouteTimestamp = new ColumnEx("Release Time");
                colCORouteTimestamp.Visible = false;
                colCORouteTimestamp.DefaultVisibility = false;
                colCORouteTimestamp.Width = 152;
                colCORouteTimestamp.Tag = 100;
                PRI_oGdCO.Columns.Add(colCORouteTimestamp);

                ColumnEx colCOCancelAfter = new ColumnEx("Cancel After");
                colCOCancelAfter.Visible = false;
                colCOCancelAfter.DefaultVisibility = false;
                colCOCancelAfter.Width = 62;
                colCOCancelAfter.Tag = 113;
                PRI_oGdCO.Columns.Add(colCOCancelAfter);

                // The originator and library run with Tags 101 to 105 is repeated here in the same
                // order.
                ColumnEx colCOOriginatorUserId = new ColumnEx("Originator User Id");
                colCOOriginatorUserId.Visible = false;
                colCOOriginatorUserId.DefaultVisibility = false;
                colCOOriginatorUserId.Width = 100;
                colCOOriginatorUserId.Tag = 101;
                PRI_oGdCO.Columns.Add(colCOOriginatorUserId);

                ColumnEx colCOOriginatorApplication = new ColumnEx("Originator Application");
                colCOOriginatorApplication.Visible = false;
                colCOOriginatorApplication.DefaultVisibility = false;
                colCOOriginatorApplication.Width = 120;
                colCOOriginatorApplication.Tag = 102;
                PRI_oGdCO.Columns.Add(colCOOriginatorApplication);

                ColumnEx colCOOriginatorVersion = new ColumnEx("Originator Version");
                colCOOriginatorVersion.Visible = false;
                colCOOriginatorVersion.DefaultVisibility = false;
                colCOOriginatorVersion.Width = 62;
                colCOOriginatorVersion.Tag = 103;
                PRI_oGdCO.Columns.Add(colCOOriginatorVersion);

                ColumnEx colCOLibrary = new ColumnEx("Library");
                colCOLibrary.Visible = false;
                colCOLibrary.DefaultVisibility = false;
                colCOLibrary.Width = 84;
                colCOLibrary.Tag = 104;
                PRI_oGdCO.Columns.Add(colCOLibrary);

                ColumnEx colCOLibraryVersion = new ColumnEx("Library Version");
                colCOLibraryVersion.Visible = false;
                colCOLibraryVersion.DefaultVisibility = false;
                colCOLibraryVersion.Width = 62;
                colCOLibraryVersion.Tag = 105;
                PRI_oGdCO.Columns.Add(colCOLibraryVersion);

                // Create Time is visible by default with CompareDate and Tag 107.
                ColumnEx colCOCreateTime = new ColumnEx("Create Time");
                colCOCreateTime.Width = 110;
                colCOCreateTime.Tag = 107;
                colCOCreateTime.DataComparer = new CompareDate();
                PRI_oGdCO.Columns.Add(colCOCreateTime);

                // The Elapsed and Transit columns (Tags 106 and 115) repeat PRI_oGdWO's
                // right-aligned hidden columns sorted with CompareDecimalPNL.
                ColumnEx colCOCTSecs = new ColumnEx("Elaped Time (Sec)");
                colCOCTSecs.HorizontalAlignment = HorizontalAlignment.Right;
                colCOCTSecs.Visible = false;
                colCOCTSecs.DefaultVisibility = false;
                colCOCTSecs.Width = 62;
                colCOCTSecs.Tag = 106;
                colCOCTSecs.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOCTSecs);

                ColumnEx colCOOTSecs = new ColumnEx("Transit Time (Sec)");
                colCOOTSecs.HorizontalAlignment = HorizontalAlignment.Right;
                colCOOTSecs.Visible = false;
                colCOOTSecs.DefaultVisibility = false;
                colCOOTSecs.Width = 100;
                colCOOTSecs.Tag = 115;
                colCOOTSecs.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOOTSecs);

                // Exchange Fee, Tag 116, as in PRI_oGdWO; the commission and fee columns after
                // Trading Venue are not added to PRI_oGdWO.
                ColumnEx colCOExchangeFee = new ColumnEx("Exchange Fee");
                colCOExchangeFee.HorizontalAlignment = HorizontalAlignment.Right;
                colCOExchangeFee.Visible = false;
                colCOExchangeFee.DefaultVisibility = false;
                colCOExchangeFee.Width = 62;
                colCOExchangeFee.Tag = 116;
                colCOExchangeFee.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOExchangeFee);

                // Trading Venue, Tag 109, hidden at 144 pixels.
                ColumnEx colCOTradeVenue = new ColumnEx("Trading Venue");
                colCOTradeVenue.Visible = false;
                colCOTradeVenue.DefaultVisibility = false;
                colCOTradeVenue.Width = 144;
                colCOTradeVenue.Tag = 109;
                PRI_oGdCO.Columns.Add(colCOTradeVenue);

                // Start of the commission and fee block that only this grid has: right-aligned,
                // hidden and sorted with CompareDecimalPNL, with Tags 118 through 125 and then
                // 127.
                ColumnEx colCOBrokerDealerComm = new ColumnEx("Broker Dealer Commission");
                colCOBrokerDealerComm.HorizontalAlignment = HorizontalAlignment.Right;
                colCOBrokerDealerComm.Visible = false;
                colCOBrokerDealerComm.DefaultVisibility = false;
                colCOBrokerDealerComm.Width = 80;
                colCOBrokerDealerComm.Tag = 118;
                colCOBrokerDealerComm.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOBrokerDealerComm);

                ColumnEx colCOLocalBrokerComm = new ColumnEx("Local Broker Commission");
                colCOLocalBrokerComm.HorizontalAlignment = HorizontalAlignment.Right;
                colCOLocalBrokerComm.Visible = false;
                colCOLocalBrokerComm.DefaultVisibility = false;
                colCOLocalBrokerComm.Width = 80;
                colCOLocalBrokerComm.Tag = 119;
                colCOLocalBrokerComm.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOLocalBrokerComm);

                // Total SEC Fee and Total NSCC DTC Fee below are 70 pixels wide with Tags 120 and
                // 121.
                ColumnEx colCOTotalSecFee = new ColumnEx("Total SEC Fee");
                colCOTotalSecFee.HorizontalAlignment = HorizontalAlignment.Right;
                colCOTotalSecFee.Visible = false;
                colCOTotalSecFee.DefaultVisibility = false;
                colCOTotalSecFee.Width = 70;
                colCOTotalSecFee.Tag = 120;
                colCOTotalSecFee.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOTotalSecFee);

                ColumnEx colCOTotalNsccDtcFee = new ColumnEx("Total NSCC DTC Fee");
                colCOTotalNsccDtcFee.HorizontalAlignment = HorizontalAlignment.Right;
                colCOTotalNsccDtcFee.Visible = false;
                colCOTotalNsccDtcFee.DefaultVisibility = false;
                colCOTotalNsccDtcFee.Width = 70;
                colCOTotalNsccDtcFee.Tag = 121;
                colCOTotalNsccDtcFee.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOTotalNsccDtcFee);

                // Total Commission, Tag 122, is 70 pixels wide; the three "for Commission" columns
                // that follow are wider (90, 90, 110).
                ColumnEx colCOTotalComm = new ColumnEx("Total Commission");
                colCOTotalComm.HorizontalAlignment = HorizontalAlignment.Right;
                colCOTotalComm.Visible = false;
                colCOTotalComm.DefaultVisibility = false;
                colCOTotalComm.Width = 70;
                colCOTotalComm.Tag = 122;
                colCOTotalComm.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOTotalComm);

                ColumnEx colCOTotalFillSizeComm = new ColumnEx("Total Fill Size for Commission");
                colCOTotalFillSizeComm.HorizontalAlignment = HorizontalAlignment.Right;
                colCOTotalFillSizeComm.Visible = false;
                colCOTotalFillSizeComm.DefaultVisibility = false;
                colCOTotalFillSizeComm.Width = 90;
                colCOTotalFillSizeComm.Tag = 123;
                colCOTotalFillSizeComm.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOTotalFillSizeComm);

                ColumnEx colCOAvgFillPriceComm = new ColumnEx("Avg Fill Price for Commission");
                colCOAvgFillPriceComm.HorizontalAlignment = HorizontalAlignment.Right;
                colCOAvgFillPriceComm.Visible = false;
                colCOAvgFillPriceComm.DefaultVisibility = false;
                colCOAvgFillPriceComm.Width = 90;
                colCOAvgFillPriceComm.Tag = 124;
                colCOAvgFillPriceComm.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOAvgFillPriceComm);

                ColumnEx colCOTotalExchFeeComm = new ColumnEx("Total Exchange Fee for Commission");
                colCOTotalExchFeeComm.HorizontalAlignment = HorizontalAlignment.Right;
                colCOTotalExchFeeComm.Visible = false;
                colCOTotalExchFeeComm.DefaultVisibility = false;
                colCOTotalExchFeeComm.Width = 110;
                colCOTotalExchFeeComm.Tag = 125;
                colCOTotalExchFeeComm.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOTotalExchFeeComm);

                // Single Ticket Commission carries Tag 127 and is the last column of this
                // grid-only block.
                ColumnEx colCOSingleTicketComm = new ColumnEx("Single Ticket Commission");
                colCOSingleTicketComm.HorizontalAlignment = HorizontalAlignment.Right;
                colCOSingleTicketComm.Visible = false;
                colCOSingleTicketComm.DefaultVisibility = false;
                colCOSingleTicketComm.Width = 90;
                colCOSingleTicketComm.Tag = 127;
                colCOSingleTicketComm.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOSingleTicketComm);

                // Clearing Firm, Liquidity Indicator and Executing Venue are explicitly visible
                // with the same Tags 129, 111 and 131 as in PRI_oGdWO.
                ColumnEx colCOClTaid = new ColumnEx("Clearing Firm");
                colCOClTaid.Visible = true;
                colCOClTaid.DefaultVisibility = true;
                colCOClTaid.Width = 144;
                colCOClTaid.Tag = 129;
                PRI_oGdCO.Columns.Add(colCOClTaid);

                ColumnEx colCOLiquidityIndicator = new ColumnEx("Liquidity Indicator");
                colCOLiquidityIndicator.Visible = true;
                colCOLiquidityIndicator.DefaultVisibility = true;
                colCOLiquidityIndicator.Width = 144;
                colCOLiquidityIndicator.Tag = 111;
                PRI_oGdCO.Columns.Add(colCOLiquidityIndicator);

                ColumnEx colCOEtaid = new ColumnEx("Executing Venue");
                colCOEtaid.Visible = true;
                colCOEtaid.DefaultVisibility = true;
                colCOEtaid.Width = 144;
                colCOEtaid.Tag = 131;
                PRI_oGdCO.Columns.Add(colCOEtaid);

                // Trail By Field (Tag -1) and Trail By Ticks (Tag 139) repeat PRI_oGdWO's pair.
                ColumnEx colCOTrailByField = new ColumnEx("Trail By Field");
                colCOTrailByField.Visible = false;
                colCOTrailByField.DefaultVisibility = false;
                colCOTrailByField.Width = 60;
                colCOTrailByField.Tag = -1;
                PRI_oGdCO.Columns.Add(colCOTrailByField);

                ColumnEx colCOTrailByTicks = new ColumnEx("Trail By Ticks");
                colCOTrailByTicks.HorizontalAlignment = HorizontalAlignment.Right;
                colCOTrailByTicks.Visible = false;
                colCOTrailByTicks.DefaultVisibility = false;
                colCOTrailByTicks.Width = 53;
                colCOTrailByTicks.Tag = 139;
                colCOTrailByTicks.DataComparer = new CompareDecimalPNL();
                PRI_oGdCO.Columns.Add(colCOTrailByTicks);

                // Manual/Auto, Release At Market Mode and Cancel At Time carry Tags 142, 143 and
                // 146 as in PRI_oGdWO.
                ColumnEx colCOManualOrAuto = new ColumnEx("Manual/Auto");
                colCOManualOrAuto.Visible = false;
                colCOManualOrAuto.DefaultVisibility = false;
                colCOManualOrAuto.Width = 80;
                colCOManualOrAuto.Tag = 142;
                PRI_oGdCO.Columns.Add(colCOManualOrAuto);

                ColumnEx colCOReleaseAtMarketMode = new ColumnEx("Release At Market Mode");
                colCOReleaseAtMarketMode.Visible = false;
                colCOReleaseAtMarketMode.DefaultVisibility = false;
                colCOReleaseAtMarketMode.Width = 80;
                colCOReleaseAtMarketMode.Tag = 143;
                PRI_oGdCO.Columns.Add(colCOReleaseAtMarketMode);

                ColumnEx colCOCancelAtTime = new ColumnEx("Cancel At Time");
                colCOCancelAtTime.Visible = false;
                colCOCancelAtTime.DefaultVisibility = false;
                colCOCancelAtTime.Width = 152;
                colCOCancelAtTime.Tag = 146;
                PRI_oGdCO.Columns.Add(colCOCancelAtTime);

                // Trade Route keeps its low Tag 35 in the same position as in PRI_oGdWO, between
                // Tags 146 and 149.
                ColumnEx colCOTradeRoute = new ColumnEx("Trade Route");
                colCOTradeRoute.Visible = false;
                colCOTradeRoute.DefaultVisibility = false;
                colCOTradeRoute.Width = 80;
                colCOTradeRoute.Tag = 35;
                PRI_oGdCO.Columns.Add(colCOTradeRoute);

                // Originator Window Name and the two Exchange Gateway name columns repeat Tags
                // 149, 151 and 152.
                ColumnEx colCOSentWindow = new ColumnEx("Originator Window Name");
                colCOSentWindow.Visible = false;
                colCOSentWindow.DefaultVisibility = false;
                colCOSentWindow.Width = 150;
                colCOSentWindow.Tag = 149;
                PRI_oGdCO.Columns.Add(colCOSentWindow);

                ColumnEx colCOEGDeviceName = new ColumnEx("Exchange Gateway Device Name");
                colCOEGDeviceName.Visible = false;
                colCOEGDeviceName.DefaultVisibility = false;
                colCOEGDeviceName.Width = 125;
                colCOEGDeviceName.Tag = 151;
                PRI_oGdCO.Columns.Add(colCOEGDeviceName);

                ColumnEx colCOEGUniqueName = new ColumnEx("Exchange Gateway Unique Name");
                colCOEGUniqueName.Visible = false;
                colCOEGUniqueName.DefaultVisibility = false;
                colCOEGUniqueName.Width = 125;
                colCOEGUniqueName.Tag = 152;
                PRI_oGdCO.Columns.Add(colCOEGUniqueName);

                // Release When (153) and Order Tag (155) match PRI_oGdWO.
                ColumnEx colCOReleaseWhen = new ColumnEx("Release When");
                colCOReleaseWhen.Visible = false;
                colCOReleaseWhen.DefaultVisibility = false;
                colCOReleaseWhen.Width = 125;
                colCOReleaseWhen.Tag = 153;
                PRI_oGdCO.Columns.Add(colCOReleaseWhen);

                ColumnEx colCOOrdTag = new ColumnEx("Order Tag");
                colCOOrdTag.Visible = false;
                colCOOrdTag.DefaultVisibility = false;
                colCOOrdTag.Width = 125;
                colCOOrdTag.Tag = 155;
                PRI_oGdCO.Columns.Add(colCOOrdTag);

                // The limit and stop price Field/Ticks pairs repeat PRI_oGdWO with Tags -1/157 and
                // -1/159.
                ColumnEx colCOInitialLimitPriceField = new ColumnEx("Limit Price Field");
                colCOInitialLimitPriceField.Visible = false;
                colCOInitialLimitPriceField.DefaultVisibility = false;
                colCOInitialLimitPriceField.Width = 75;
                colCOInitialLimitPriceField.Tag = -1;
                PRI_oGdCO.Columns.Add(colCOInitialLimitPriceField);

                ColumnEx colCOInitialLimitPrice = new ColumnEx("Limit Price Ticks");
                colCOInitialLimitPrice.Visible = false;
                colCOInitialLimitPrice.DefaultVisibility = false;
                colCOInitialLimitPrice.Width = 75;
                colCOInitialLimitPrice.HorizontalAlignment = HorizontalAlignment.Right;
                colCOInitialLimitPrice.DataComparer = new CompareDecimalPNL();
                colCOInitialLimitPrice.Tag = 157;
                PRI_oGdCO.Columns.Add(colCOInitialLimitPrice);

                ColumnEx colCOInitialStopPriceField = new ColumnEx("Stop Price Field");
                colCOInitialStopPriceField.Visible = false;
                colCOInitialStopPriceField.DefaultVisibility = false;
                colCOInitialStopPriceField.Width = 75;
                colCOInitialStopPriceField.Tag = -1;
                PRI_oGdCO.Columns.Add(colCOInitialStopPriceField);

                ColumnEx colCOInitialStopPrice = new ColumnEx("Stop Price Ticks");
                colCOInitialStopPrice.Visible = false;
                colCOInitialStopPrice.DefaultVisibility = false;
                colCOInitialStopPrice.Width = 75;
                colCOInitialStopPrice.HorizontalAlignment = HorizontalAlignment.Right;
                colCOInitialStopPrice.DataComparer = new CompareDecimalPNL();
                colCOInitialStopPrice.Tag = 159;
                PRI_oGdCO.Columns.Add(colCOInitialStopPrice);

                // Trailing Stop Trigger Ticks, Tag 161, right-aligned and hidden.
                ColumnEx colCOTrailingStopTicks = new ColumnEx("Trailing Stop Trigger Ticks");
                colCOTrailingStopTicks.Visible = false;
                colCOTrailingStopTicks.DefaultVisibility = false;
                colCOTrailingStopTicks.Width = 100;
                colCOTrailingStopTicks.HorizontalAlignment = HorizontalAlignment.Right;
                colCOTrailingStopTicks.DataComparer = new CompareDecimalPNL();
                colCOTrailingStopTicks.Tag = 161;
                PRI_oGdCO.Columns.Add(colCOTrailingStopTicks);

                // Bracket Type, Linked OCO Orders and Bracket Entry Order Number keep Tags 150,
                // 162 and 147 in the same order as PRI_oGdWO.
                ColumnEx colCOBracketType = new ColumnEx("Bracket Type");
                colCOBracketType.Visible = false;
                colCOBracketType.DefaultVisibility = false;
                colCOBracketType.Width = 100;
                colCOBracketType.Tag = 150;
                PRI_oGdCO.Columns.Add(colCOBracketType);

                ColumnEx colCOLinkedOCOOrders = new ColumnEx("Linked OCO Orders");
                colCOLinkedOCOOrders.Visible = false;
                colCOLinkedOCOOrders.DefaultVisibility = false;
                colCOLinkedOCOOrders.Width = 100;
                colCOLinkedOCOOrders.Tag = 162;
                PRI_oGdCO.Columns.Add(colCOLinkedOCOOrders);

                ColumnEx colCOBracketEntryOrderNumber = new ColumnEx("Bracket Entry Order Number");
                colCOBracketEntryOrderNumber.Visible = false;
                colCOBracketEntryOrderNumber.DefaultVisibility = false;
                colCOBracketEntryOrderNumber.Width = 100;
                colCOBracketEntryOrderNumber.Tag = 147;
                PRI_oGdCO.Columns.Add(colCOBracketEntryOrderNumber);

                // Source (164) is again added before Indicator Id (163).
                ColumnEx colCOSource = new ColumnEx("Source");
                colCOSource.Visible = false;
                colCOSource.DefaultVisibility = false;
                colCOSource.Width = 100;
                colCOSource.Tag = 164;
                PRI_oGdCO.Columns.Add(colCOSource);

                ColumnEx colCOIndicatorId = new ColumnEx("Indicator Id");
                colCOIndicatorId.Visible = false;
                colCOIndicatorId.DefaultVisibility = false;
                colCOIndicatorId.Width = 100;
                colCOIndicatorId.Tag = 163;
                PRI_oGdCO.Columns.Add(colCOIndicatorId);

                // Exchange Gateway Hold Status, Tag 165, 110 pixels, hidden.
                ColumnEx colCOEGHoldStatus = new ColumnEx("Exchange Gateway Hold Status");
                colCOEGHoldStatus.Visible = false;
                colCOEGHoldStatus.DefaultVisibility = false;
                colCOEGHoldStatus.Width = 110;
                colCOEGHoldStatus.Tag = 165;
                PRI_oGdCO.Columns.Add(colCOEGHoldStatus);

                // The market-release run repeats Tags 170, 173, 174 and 175 from PRI_oGdWO.
                ColumnEx colCOMarketAfter = new ColumnEx("Market After");
                colCOMarketAfter.Visible = false;
                colCOMarketAfter.DefaultVisibility = false;
                colCOMarketAfter.Width = 75;
                colCOMarketAfter.Tag = 170;
                PRI_oGdCO.Columns.Add(colCOMarketAfter);

                ColumnEx colCOMarketAtTime = new ColumnEx("Market At Time");
                colCOMarketAtTime.Visible = false;
                colCOMarketAtTime.DefaultVisibility = false;
                colCOMarketAtTime.Width = 152;
                colCOMarketAtTime.Tag = 173;
                PRI_oGdCO.Columns.Add(colCOMarketAtTime);

                ColumnEx colCOMarketTrade = new ColumnEx("Market When Trade Touched");
                colCOMarketTrade.Visible = false;
                colCOMarketTrade.DefaultVisibility = false;
                colCOMarketTrade.Width = 135;
                colCOMarketTrade.Tag = 174;
                PRI_oGdCO.Columns.Add(colCOMarketTrade);

                ColumnEx colCOConvertToMarketOnReject = new ColumnEx("Convert to Market On Reject");
                colCOConvertToMarketOnReject.Visible = false;
                colCOConvertToMarketOnReject.DefaultVisibility = false;
                colCOConvertToMarketOnReject.Width = 125;
                colCOConvertToMarketOnReject.Tag = 175;
                PRI_oGdCO.Columns.Add(colCOConvertToMarketOnReject);

                // Modify Count and Cancel Received Count repeat the right-aligned
                // CompareDecimalPNL counters with Tags 177 and 178.
                ColumnEx colCOModifyCount = new ColumnEx("Modify Count");
                colCOModifyCount.Visible = false;
                colCOModifyCount.DefaultVisibility = false;
                colCOModifyCount.Width = 100;
                colCOModifyCount.HorizontalAlignment = HorizontalAlignment.Right;
                colCOModifyCount.DataComparer = new CompareDecimalPNL();
                colCOModifyCount.Tag = 177;
                PRI_oGdCO.Columns.Add(colCOModifyCount);

                ColumnEx colCOCancelReceivedCount = new ColumnEx("Cancel Received Count");
                colCOCancelReceivedCount.Visible = false;
                colCOCancelReceivedCount.DefaultVisibility = false;
                colCOCancelReceivedCount.Width = 100;
                colCOCancelReceivedCount.HorizontalAlignment = HorizontalAlignment.Right;
                colCOCancelReceivedCount.DataComparer = new CompareDecimalPNL();
                colCOCancelReceivedCount.Tag = 178;
                PRI_oGdCO.Columns.Add(colCOCancelReceivedCount);

                // OCO Type keeps Tag 94 in the same position as in PRI_oGdWO.
                ColumnEx colCOOCOType = new ColumnEx("OCO Type");
                colCOOCOType.Visible = false;
                colCOOCOType.DefaultVisibility = false;
                colCOOCOType.Width = 70;
                colCOOCOType.Tag = 94;
                PRI_oGdCO.Columns.Add(colCOOCOType);

                // The money and margin columns from here on match PRI_oGdWO column for column,
                // including P&L placed after Closed Profit/Loss.
                ColumnEx colCOCommFill = new ColumnEx("Commission Fill Rate");
                colCOCommFill.Visible = false;
                colCOCommFill.DefaultVisibility = false;
                colCOCommFill.Width = 75;
                colCOCommFill.HorizontalAlignment = HorizontalAlignment.Right;
                colCOCommFill.DataComparer = new CompareDecimalPNL();
                colCOCommFill.Tag = 179;
                PRI_oGdCO.Columns.Add(colCOCommFill);

                ColumnEx colCOOpenPL = new ColumnEx("Open Profit/Loss");
                colCOOpenPL.Visible = false;
                colCOOpenPL.DefaultVisibility = false;
                colCOOpenPL.Width = 75;
                colCOOpenPL.HorizontalAlignment = HorizontalAlignment.Right;
                colCOOpenPL.DataComparer = new CompareDecimalPNL();
                colCOOpenPL.Tag = 180;
                PRI_oGdCO.Columns.Add(colCOOpenPL);

                ColumnEx colCOClosedPL = new ColumnEx("Closed Profit/Loss");
                colCOClosedPL.Visible = false;
                colCOClosedPL.DefaultVisibility = false;
                colCOClosedPL.Width = 75;
                colCOClosedPL.HorizontalAlignment = HorizontalAlignment.Right;
                colCOClosedPL.DataComparer = new CompareDecimalPNL();
                colCOClosedPL.Tag = 182;
                PRI_oGdCO.Columns.Add(colCOClosedPL);

                ColumnEx colCOPL = new ColumnEx("P&L");
                colCOPL.Visible = false;
                colCOPL.DefaultVisibility = false;
                colCOPL.Width = 90;
                colCOPL.HorizontalAlignment = HorizontalAlignment.Right;
                colCOPL.DataComparer = new CompareDecimalPNL();
                colCOPL.Tag = 181;
                PRI_oGdCO.Columns.Add(colCOPL);

                ColumnEx colCOCashOnHand = new ColumnEx("Cash On Hand");
                colCOCashOnHand.Visible = false;
                colCOCashOnHand.DefaultVisibility = false;
                colCOCashOnHand.Width = 75;
                colCOCashOnHand.HorizontalAlignment = HorizontalAlignment.Right;
                colCOCashOnHand.DataComparer = new CompareDecimalPNL();
                colCOCashOnHand.Tag = 183;
                PRI_oGdCO.Columns.Add(colCOCashOnHand);

                ColumnEx colCOAccountBalance = new ColumnEx("Account Balance");
                colCOAccountBalance.Visible = false;
                colCOAccountBalance.DefaultVisibility = false;
                colCOAccountBalance.Width = 75;
                colCOAccountBalance.HorizontalAlignment = HorizontalAlignment.Right;
                colCOAccountBalance.DataComparer = new CompareDecimalPNL();
                colCOAccountBalance.Tag = 184;
                PRI_oGdCO.Columns.Add(colCOAccountBalance);

                // The header is Margin Balance and the Tag 187, whatever the variable name says.
                ColumnEx colCOAvailable = new ColumnEx("Margin Balance");
                colCOAvailable.Visible = false;
                colCOAvailable.DefaultVisibility = false;
                colCOAvailable.Width = 75;
                colCOAvailable.HorizontalAlignment = HorizontalAlignment.Right;
                colCOAvailable.DataComparer = new CompareDecimalPNL();
                colCOAvailable.Tag = 187;
                PRI_oGdCO.Columns.Add(colCOAvailable);

                // The header is Reserved Margin and the Tag 188.
                ColumnEx colCOOnHold = new ColumnEx("Reserved Margin");
                colCOOnHold.Visible = false;
                colCOOnHold.DefaultVisibility = false;
                colCOOnHold.Width = 75;
                colCOOnHold.HorizontalAlignment = HorizontalAlignment.Right;
                colCOOnHold.DataComparer = new CompareDecimalPNL();
                colCOOnHold.Tag = 188;
                PRI_oGdCO.Columns.Add(colCOOnHold);

                // Required Margin (193) again precedes Tags 190 to 192, keeping the same
                // out-of-Tag order as PRI_oGdWO.
                ColumnEx colCORequiredMargin = new ColumnEx("Required Margin");
                colCORequiredMargin.Visible = false;
                colCORequiredMargin.DefaultVisibility = false;
                colCORequiredMargin.Width = 100;
                colCORequiredMargin.HorizontalAlignment = HorizontalAlignment.Right;
                colCORequiredMargin.DataComparer = new CompareDecimalPNL();
                colCORequiredMargin.Tag = 193;
                PRI_oGdCO.Columns.Add(colCORequiredMargin);

                ColumnEx colCOBreakEvenTicks = new ColumnEx("Break Even Ticks");
                colCOBreakEvenTicks.Visible = false;
                colCOBreakEvenTicks.DefaultVisibility = false;
                colCOBreakEvenTicks.Width = 100;
                colCOBreakEvenTicks.HorizontalAlignment = HorizontalAlignment.Right;
                colCOBreakEvenTicks.DataComparer = new CompareDecimalPNL();
                colCOBreakEvenTicks.Tag = 190;
                PRI_oGdCO.Columns.Add(colCOBreakEvenTicks);

                ColumnEx colCOBreakEvenTriggerTicks = new ColumnEx("Break Even Trigger Ticks");
                colCOBreakEvenTriggerTicks.Visible = false;
                colCOBreakEvenTriggerTicks.DefaultVisibility = false;
                colCOBreakEvenTriggerTicks.Width = 100;
                colCOBreakEvenTriggerTicks.HorizontalAlignment = HorizontalAlignment.Right;
                colCOBreakEvenTriggerTicks.DataComparer = new CompareDecimalPNL();
                colCOBreakEvenTriggerTicks.Tag = 191;
                PRI_oGdCO.Columns.Add(colCOBreakEvenTriggerTicks);

                ColumnEx colCOStopLossMultiple = new ColumnEx("Stop Reversal Multiplier");
                colCOStopLossMultiple.Visible = false;
                colCOStopLossMultiple.DefaultVisibility = false;
                colCOStopLossMultiple.Width = 100;
                colCOStopLossMultiple.HorizontalAlignment = HorizontalAlignment.Right;
                colCOStopLossMultiple.DataComparer = new CompareDecimalPNL();
                colCOStopLossMultiple.Tag = 192;
                PRI_oGdCO.Columns.Add(colCOStopLossMultiple);

                // External System and External User Id take Tags 194 and 195.
                ColumnEx colCOExternalSystem = new ColumnEx("External System");
                colCOExternalSystem.Visible = false;
                colCOExternalSystem.DefaultVisibility = false;
                colCOExternalSystem.Width = 80;
                colCOExternalSystem.Tag = 194;
                PRI_oGdCO.Columns.Add(colCOExternalSystem);

                ColumnEx colCOExternalUserId = new ColumnEx("External User Id");
                colCOExternalUserId.Visible = false;
                colCOExternalUserId.DefaultVisibility = false;
                colCOExternalUserId.Width = 100;
                colCOExternalUserId.Tag = 195;
                PRI_oGdCO.Columns.Add(colCOExternalUserId);

                // Last Fill Time, Tag 200, sorted with CompareDate.
                ColumnEx colCOLastFillTime = new ColumnEx("Last Fill Time");
                colCOLastFillTime.Visible = false;
                colCOLastFillTime.DefaultVisibility = false;
                colCOLastFillTime.Width = 110;
                colCOLastFillTime.Tag = 200;
                colCOLastFillTime.DataComparer = new CompareDate();
                PRI_oGdCO.Columns.Add(colCOLastFillTime);

                // The last column added to PRI_oGdCO, matching PRI_oGdWO's final column in Tag 201
                // and CompareDate comparer.
                ColumnEx colCOSessionAndFirmId = new ColumnEx("Session & Firm Id");
                colCOSessionAndFirmId.Visible = false;
                colCOSessionAndFirmId.DefaultVisibility = false;
                colCOSessionAndFirmId.Width = 75;
                colCOSessionAndFirmId.Tag = 201;
                colCOSessionAndFirmId.DataComparer = new CompareDate();
                PRI_oGdCO.Columns.Add(colCOSessionAndFirmId);

            }
            catch (Exception ex)
            {
                // The exception is passed to the shared logger and not rethrown, so the caller
                // continues with whatever columns were created before the failure and gets no
                // return value or exception telling it that setup stopped early.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }//InitGrid
        #endregion
    }
}
