/*
 * Builds the column layouts of two grids owned by the Strategies form: PRI_oGdU, the underlying
 * grid, which shows market data fields, and PRI_oGdO, the order grid. Each method empties the
 * grid's columns and fixed header rows, adds a single header row of its own type, and then appends
 * ColumnEx columns one by one, so the order of the Add calls sets the initial left-to-right column
 * order. Each column stores in its Tag either a MarketDataPositions value cast to int or the
 * marker -1. Both methods catch every exception and hand it to AppMain.PUB_oCommonFuns.addToLog
 * instead of rethrowing, so a failure leaves the grid holding only the columns added before it.
 */
using com.prideren.omne.ose;
using System;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Grid;

using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable

    {
        /// <summary>
        /// This used for creating Underlying grid Header.
        /// </summary>
        void InitGridU()
        {
            // Nothing inside is rethrown. If a column's setup throws, the columns already added
            // stay in the grid and the rest are skipped, so callers cannot assume the full set of
            // columns exists afterwards.
            try
            {
                // Columns and header rows are both cleared before anything is added, so calling
                // InitGridU again rebuilds the layout instead of appending a second copy of every
                // column.
                PRI_oGdU.Columns.Clear();
                PRI_oGdU.FixedHeaderRows.Clear();
                // After the Clear above, this is the grid's only fixed header row. The order grid
                // installs a different header row type, MgrRowInd.
                PRI_oGdU.FixedHeaderRows.Add(new MgrRow());

                // This column's Tag is the literal 1, while every later column in this grid takes
                // its Tag from a MarketDataPositions value.
                ColumnEx oColUnderlyingSymbol = new ColumnEx("Underlying Symbol");
                oColUnderlyingSymbol.Width = 106;
                oColUnderlyingSymbol.Tag = 1;
                // Visible and DefaultVisibility are both set false here. Most underlying columns
                // repeat this pair and so start hidden. Bid Volume, Bid Price, Offer Volume, Offer
                // Price and Market Mode never set either property, so those five keep whatever
                // ColumnEx gives by default.
                oColUnderlyingSymbol.Visible = false;
                oColUnderlyingSymbol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColUnderlyingSymbol);

                ColumnEx oColExchange = new ColumnEx("Exchange");
                oColExchange.Width = 58;
                oColExchange.Tag = (int)MarketDataPositions.EXCHANGE;
                oColExchange.Visible = false;
                oColExchange.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColExchange);

                ColumnEx oColProduct = new ColumnEx("Product");
                oColProduct.Width = 58;
                oColProduct.Tag = (int)MarketDataPositions.PRODUCT_CODE;
                oColProduct.Visible = false;
                oColProduct.DefaultVisibility = false;
                // Product is the first column given a DataComparer, CompareString; the grid uses a
                // column's comparer when it orders rows by that column. The four columns above it
                // set no comparer.
                oColProduct.DataComparer = new CompareString();
                PRI_oGdU.Columns.Add(oColProduct);

                // The description column sets no DataComparer and no alignment, so it keeps the
                // ColumnEx defaults for both.
                ColumnEx oColUnderlyingDescription = new ColumnEx("Underlying Description");
                oColUnderlyingDescription.Width = 180;
                oColUnderlyingDescription.Visible = false;
                oColUnderlyingDescription.DefaultVisibility = false;
                oColUnderlyingDescription.Tag = (int)MarketDataPositions.SYMBOL_NAME;
                PRI_oGdU.Columns.Add(oColUnderlyingDescription);

                // Expiry and Expiration Date read two separate fields, EXPIRY_DATE and
                // EXPIRY_DATE2. Both are 70 wide and hidden, and neither sets a comparer, so a
                // change to one column leaves the other untouched.
                ColumnEx oColExpiry = new ColumnEx("Expiry");
                oColExpiry.Width = 70;
                oColExpiry.Visible = false;
                oColExpiry.DefaultVisibility = false;
                oColExpiry.Tag = (int)MarketDataPositions.EXPIRY_DATE;
                PRI_oGdU.Columns.Add(oColExpiry);

                ColumnEx oColExpDate = new ColumnEx("Expiration Date");
                oColExpDate.Width = 70;
                oColExpDate.Visible = false;
                oColExpDate.DefaultVisibility = false;
                oColExpDate.Tag = (int)MarketDataPositions.EXPIRY_DATE2;
                PRI_oGdU.Columns.Add(oColExpDate);

                // Expiration Time is bound to its own field, EXPIRY_TIME, and is kept apart from
                // the two date columns above.
                ColumnEx oColExpTime = new ColumnEx("Expiration Time");
                oColExpTime.Width = 70;
                oColExpTime.Visible = false;
                oColExpTime.DefaultVisibility = false;
                oColExpTime.Tag = (int)MarketDataPositions.EXPIRY_TIME;
                PRI_oGdU.Columns.Add(oColExpTime);

                // This is the first of the numeric columns. From here on most columns are
                // right-aligned and use CompareDecimal, so rows sort by numeric value rather than
                // by text.
                ColumnEx oColNC = new ColumnEx("Net Change");
                oColNC.Width = 63;
                oColNC.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColNC.Tag = (int)MarketDataPositions.NET_CHANGE;
                oColNC.DataComparer = new CompareDecimal();
                oColNC.Visible = false;
                oColNC.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColNC);

                ColumnEx oColPC = new ColumnEx("Percent Change");
                oColPC.Width = 62;
                oColPC.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColPC.Tag = (int)MarketDataPositions.PERCENT_CHANGE;
                oColPC.DataComparer = new CompareDecimal();
                oColPC.Visible = false;
                oColPC.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColPC);

                // Net Tick Change is 54 wide, the narrowest column in this grid.
                ColumnEx oColNTC = new ColumnEx("Net Tick Change");
                oColNTC.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColNTC.Width = 54;
                oColNTC.Visible = false;
                oColNTC.DefaultVisibility = false;
                oColNTC.Tag = (int)MarketDataPositions.TICK_CHANGE;
                oColNTC.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColNTC);

                // Bid Volume and Bid Price set no visibility, so they keep the ColumnEx default
                // and, unlike most of their neighbours, are not hidden by this method.
                ColumnEx oColBQ = new ColumnEx("Bid Volume");
                oColBQ.Width = 62;
                oColBQ.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColBQ.Tag = (int)MarketDataPositions.BID_SIZE;
                oColBQ.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColBQ);

                ColumnEx oColBP = new ColumnEx("Bid Price");
                oColBP.Width = 62;
                oColBP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColBP.Tag = (int)MarketDataPositions.BID_PRICE;
                oColBP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColBP);

                // Last Price and Last Volume sit between the bid pair and the offer pair but start
                // hidden, so by default the bid columns and offer columns appear side by side.
                ColumnEx oColLP = new ColumnEx("Last Price");
                oColLP.Width = 62;
                oColLP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColLP.Tag = (int)MarketDataPositions.LAST_TRADE_PRICE;
                oColLP.DataComparer = new CompareDecimal();
                oColLP.Visible = false;
                oColLP.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColLP);

                ColumnEx oColLV = new ColumnEx("Last Volume");
                oColLV.Width = 62;
                oColLV.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColLV.Tag = (int)MarketDataPositions.LAST_TRADE_SIZE;
                oColLV.DataComparer = new CompareDecimal();
                oColLV.Visible = false;
                oColLV.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColLV);

                // Offer Volume and Offer Price read ASK_SIZE and ASK_PRICE. Like the bid pair,
                // they set no visibility.
                ColumnEx oColSQ = new ColumnEx("Offer Volume");
                oColSQ.Width = 62;
                oColSQ.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColSQ.Tag = (int)MarketDataPositions.ASK_SIZE;
                oColSQ.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColSQ);

                ColumnEx oColSP = new ColumnEx("Offer Price");
                oColSP.Width = 62;
                oColSP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColSP.Tag = (int)MarketDataPositions.ASK_PRICE;
                oColSP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColSP);

                // Low, High, Open and Close Price are all hidden right-aligned decimal columns.
                // Close Price is 66 wide while the other three are 62.
                ColumnEx oColLwP = new ColumnEx("Low Price");
                oColLwP.Width = 62;
                oColLwP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColLwP.Tag = (int)MarketDataPositions.LOW_PRICE;
                oColLwP.DataComparer = new CompareDecimal();
                oColLwP.Visible = false;
                oColLwP.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColLwP);

                ColumnEx oColHP = new ColumnEx("High Price");
                oColHP.Width = 62;
                oColHP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColHP.Tag = (int)MarketDataPositions.HIGH_PRICE;
                oColHP.Visible = false;
                oColHP.DefaultVisibility = false;
                oColHP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColHP);

                ColumnEx oColOP = new ColumnEx("Open Price");
                oColOP.Width = 62;
                oColOP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColOP.Tag = (int)MarketDataPositions.OPEN_PRICE;
                oColOP.Visible = false;
                oColOP.DefaultVisibility = false;
                oColOP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColOP);

                ColumnEx oColCP = new ColumnEx("Close Price");
                oColCP.Width = 66;
                oColCP.Visible = false;
                oColCP.DefaultVisibility = false;
                oColCP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColCP.Tag = (int)MarketDataPositions.CLOSE_PRICE;
                oColCP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColCP);

                // Volume is bound to TOTAL_TRADED_VOLUME, which is a separate field from Last
                // Volume (LAST_TRADE_SIZE) above.
                ColumnEx oColVolume = new ColumnEx("Volume");
                oColVolume.Width = 62;
                oColVolume.Visible = false;
                oColVolume.DefaultVisibility = false;
                oColVolume.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColVolume.Tag = (int)MarketDataPositions.TOTAL_TRADED_VOLUME;
                oColVolume.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColVolume);

                // Update Time is the only column that uses CompareDate, so it sorts by date rather
                // than by text or number.
                ColumnEx oColUT = new ColumnEx("Update Time");
                oColUT.Width = 110;
                oColUT.Visible = false;
                oColUT.DefaultVisibility = false;
                oColUT.Tag = (int)MarketDataPositions.TIMESTAMP;
                oColUT.DataComparer = new CompareDate();
                PRI_oGdU.Columns.Add(oColUT);

                // Market Mode sets neither Visible nor DefaultVisibility, and it is the one
                // non-numeric column besides Product that gets CompareString.
                ColumnEx oColMM = new ColumnEx("Market Mode");
                oColMM.Width = 85;
                oColMM.Tag = (int)MarketDataPositions.MARKET_MODE;
                oColMM.DataComparer = new CompareString();
                PRI_oGdU.Columns.Add(oColMM);


                // Prev Day Volume, Volume Bought and Volume Sold are all hidden decimal columns 80
                // wide. They read PREV_VOL, TOTAL_VOL_BID and TOTAL_VOL_ASK respectively.
                ColumnEx oColPDV = new ColumnEx("Prev Day Volume");
                oColPDV.Width = 80;
                oColPDV.Visible = false;
                oColPDV.DefaultVisibility = false;
                oColPDV.Tag = (int)MarketDataPositions.PREV_VOL;
                oColPDV.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColPDV);

                // Volume Bought and Volume Sold set no HorizontalAlignment, unlike the other
                // numeric columns, so they keep the default alignment.
                ColumnEx oColVB = new ColumnEx("Volume Bought");
                oColVB.Width = 80;
                oColVB.Visible = false;
                oColVB.DefaultVisibility = false;
                oColVB.Tag = (int)MarketDataPositions.TOTAL_VOL_BID;
                oColVB.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColVB);

                ColumnEx oColVS = new ColumnEx("Volume Sold");
                oColVS.Width = 80;
                oColVS.Visible = false;
                oColVS.DefaultVisibility = false;
                oColVS.Tag = (int)MarketDataPositions.TOTAL_VOL_ASK;
                oColVS.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColVS);

                // Settlement Price is right-aligned like the other prices but sets no
                // DataComparer, so it uses whatever sorting the grid applies when a column has no
                // comparer.
                ColumnEx oColSettPrice = new ColumnEx("Settlement Price");
                oColSettPrice.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColSettPrice.Tag = (int)MarketDataPositions.SETTLEMENT_PRICE;
                oColSettPrice.Visible = false;
                oColSettPrice.DefaultVisibility = false;
                oColSettPrice.Width = 100;
                PRI_oGdU.Columns.Add(oColSettPrice);

                // The six mid-price columns added from here through % Change Mid Price share one
                // setup: hidden, right-aligned, 80 wide and CompareDecimal. Only their title and
                // MID_* tag differ.
                ColumnEx oColLMidP = new ColumnEx("Last Mid Price");
                oColLMidP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColLMidP.Width = 80;
                oColLMidP.Visible = false;
                oColLMidP.DefaultVisibility = false;
                oColLMidP.Tag = (int)MarketDataPositions.MID_LAST_PRICE;
                oColLMidP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColLMidP);

                ColumnEx oColOMidP = new ColumnEx("Open Mid Price");
                oColOMidP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColOMidP.Width = 80;
                oColOMidP.Visible = false;
                oColOMidP.DefaultVisibility = false;
                oColOMidP.Tag = (int)MarketDataPositions.MID_OPEN_PRICE;
                oColOMidP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColOMidP);

                ColumnEx oColHMidP = new ColumnEx("High Mid Price");
                oColHMidP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColHMidP.Width = 80;
                oColHMidP.Visible = false;
                oColHMidP.DefaultVisibility = false;
                oColHMidP.Tag = (int)MarketDataPositions.MID_HIGH_PRICE;
                oColHMidP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColHMidP);

                ColumnEx oColLwMidP = new ColumnEx("Low Mid Price");
                oColLwMidP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColLwMidP.Width = 80;
                oColLwMidP.Visible = false;
                oColLwMidP.DefaultVisibility = false;
                oColLwMidP.Tag = (int)MarketDataPositions.MID_LOW_PRICE;
                oColLwMidP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColLwMidP);

                ColumnEx oColCMidP = new ColumnEx("Close Mid Price");
                oColCMidP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColCMidP.Width = 80;
                oColCMidP.Visible = false;
                oColCMidP.DefaultVisibility = false;
                oColCMidP.Tag = (int)MarketDataPositions.MID_CLOSE_PRICE;
                oColCMidP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColCMidP);

                ColumnEx oColNChMidP = new ColumnEx("Net Change Mid Price");
                oColNChMidP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColNChMidP.Width = 80;
                oColNChMidP.Visible = false;
                oColNChMidP.DefaultVisibility = false;
                oColNChMidP.Tag = (int)MarketDataPositions.MID_NET_CHANGE;
                oColNChMidP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColNChMidP);

                ColumnEx oColPerChMidP = new ColumnEx("% Change Mid Price");
                oColPerChMidP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColPerChMidP.Width = 80;
                oColPerChMidP.Visible = false;
                oColPerChMidP.DefaultVisibility = false;
                oColPerChMidP.Tag = (int)MarketDataPositions.MID_PER_CHANGE;
                oColPerChMidP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColPerChMidP);

                // VWAP is 62 wide, while VWAP Long, added next, is 110 wide. Both are hidden
                // decimal columns.
                ColumnEx oColVWAP = new ColumnEx("VWAP");
                oColVWAP.Width = 62;
                oColVWAP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColVWAP.Visible = false;
                oColVWAP.DefaultVisibility = false;
                oColVWAP.Tag = (int)MarketDataPositions.VWAP;
                oColVWAP.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColVWAP);

                // This is the last column of the underlying grid, so it sits at the right-most
                // position when the grid first shows.
                ColumnEx oColVWAPLong = new ColumnEx("VWAP Long");
                oColVWAPLong.Width = 110;
                oColVWAPLong.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColVWAPLong.Visible = false;
                oColVWAPLong.DefaultVisibility = false;
                oColVWAPLong.Tag = (int)MarketDataPositions.VWAP_LONG;
                oColVWAPLong.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColVWAPLong);
            }
            catch (Exception ex)
            {
                // The exception is only logged. The method returns normally, so its caller
                // continues even with a partial column set.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// This used for creating Order grid Header.
        /// </summary>
        void InitGridO()
        {
            try
            {
                // The order grid is cleared in the same order as the underlying grid, columns
                // first and then header rows, so repeated calls replace its layout instead of
                // adding to it.
                PRI_oGdO.Columns.Clear();
                PRI_oGdO.FixedHeaderRows.Clear();
                // The order grid's header row is an MgrRowInd, not the MgrRow used by InitGridU.
                PRI_oGdO.FixedHeaderRows.Add(new MgrRowInd());

                // This first column is 18 wide. Its Title is set to an empty string, while
                // DisplayTitle holds "Cancel".
                ColumnEx GctcImage = new ColumnEx("Image");
                GctcImage.Title = string.Empty;
                GctcImage.DisplayTitle = "Cancel";
                GctcImage.Width = 18;
                // A Tag of -1 marks columns with no MarketDataPositions field. In this grid nine
                // columns use -1 (Image, Ratio, Qty, Price, Symbol, Expiry, Strike, Put Call
                // Indicator and Mid), and only Bid Qty, Bid, Ask and Ask Qty carry a field value.
                GctcImage.Tag = -1;
                PRI_oGdO.Columns.Add(GctcImage);

                // Ratio and Qty are centred both ways, 60 wide, and set Visible true explicitly.
                ColumnEx oColRatio = new ColumnEx("Ratio");
                oColRatio.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColRatio.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColRatio.Tag = -1;
                oColRatio.Visible = true;
                oColRatio.Width = 60;
                PRI_oGdO.Columns.Add(oColRatio);

                ColumnEx oColQty = new ColumnEx("Qty");
                oColQty.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColQty.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColQty.Tag = -1;
                oColQty.Visible = true;
                oColQty.Width = 60;
                PRI_oGdO.Columns.Add(oColQty);

                // Price is the only order column that also sets DoNotShow true, on top of being
                // hidden with DefaultVisibility false.
                ColumnEx oColPrice = new ColumnEx("Price");
                oColPrice.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColPrice.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColPrice.Tag = -1;
                oColPrice.Visible = false;
                oColPrice.DefaultVisibility = false;
                oColPrice.DoNotShow = true;
                oColPrice.Width = 65;
                PRI_oGdO.Columns.Add(oColPrice);

                // Symbol is the only order column that sets DefaultVisibility true; the other
                // visible columns set only Visible.
                ColumnEx oColTicker = new ColumnEx("Symbol");
                oColTicker.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColTicker.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColTicker.Tag = -1;
                oColTicker.Visible = true;
                oColTicker.DefaultVisibility = true;
                oColTicker.Width = 75;
                PRI_oGdO.Columns.Add(oColTicker);

                // This Expiry column is a separate object from the hidden Expiry column in the
                // underlying grid. It is visible, has no field tag and is 77 wide.
                ColumnEx oColExpiry = new ColumnEx("Expiry");
                oColExpiry.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColExpiry.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColExpiry.Tag = -1;
                oColExpiry.Visible = true;
                oColExpiry.Width = 77;
                PRI_oGdO.Columns.Add(oColExpiry);

                ColumnEx oColStrike = new ColumnEx("Strike");
                oColStrike.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColStrike.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColStrike.Tag = -1;
                oColStrike.Visible = true;
                oColStrike.Width = 75;
                PRI_oGdO.Columns.Add(oColStrike);

                // Like the Image column, Put Call Indicator has its Title cleared to an empty
                // string, but it sets no DisplayTitle.
                ColumnEx oColPutCall = new ColumnEx("Put Call Indicator");
                oColPutCall.Title = string.Empty;
                oColPutCall.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColPutCall.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColPutCall.Tag = -1;
                oColPutCall.Visible = true;
                oColPutCall.Width = 70;
                PRI_oGdO.Columns.Add(oColPutCall);

                // From Bid Qty onward the columns are right-aligned. None of the order grid's
                // columns sets a DataComparer, unlike the numeric columns of the underlying grid.
                ColumnEx oColBQ = new ColumnEx("Bid Qty");
                oColBQ.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColBQ.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColBQ.Tag = (int)MarketDataPositions.BID_SIZE;
                oColBQ.Width = 70;
                PRI_oGdO.Columns.Add(oColBQ);

                // Bid Qty and Bid read the same BID_SIZE and BID_PRICE fields as the underlying
                // grid's Bid Volume and Bid Price, and each is 70 wide.
                ColumnEx oColBP = new ColumnEx("Bid");
                oColBP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColBP.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColBP.Tag = (int)MarketDataPositions.BID_PRICE;
                oColBP.Width = 70;
                PRI_oGdO.Columns.Add(oColBP);

                // Mid sits between Bid and Ask but has Tag -1, so unlike its neighbours it is not
                // tied to a MarketDataPositions field.
                ColumnEx oColMid = new ColumnEx("Mid");
                oColMid.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColMid.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColMid.Tag = -1;
                oColMid.Width = 70;
                PRI_oGdO.Columns.Add(oColMid);

                // Ask and Ask Qty are 72 wide, slightly wider than the 70 used by the bid-side
                // columns, and they read ASK_PRICE and ASK_SIZE.
                ColumnEx oColSP = new ColumnEx("Ask");
                oColSP.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColSP.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColSP.Tag = (int)MarketDataPositions.ASK_PRICE;
                oColSP.Width = 72;
                PRI_oGdO.Columns.Add(oColSP);

                // Ask Qty is the last of the thirteen order columns, so it is the right-most
                // column when the grid first shows.
                ColumnEx oColSQ = new ColumnEx("Ask Qty");
                oColSQ.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColSQ.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColSQ.Tag = (int)MarketDataPositions.ASK_SIZE;
                oColSQ.Width = 72;
                PRI_oGdO.Columns.Add(oColSQ);
            }
            catch (Exception ex)
            {
                // As in InitGridU, the error is logged and swallowed, so the order grid keeps
                // whatever columns were added before the failure.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


    }
}
