/*
 * Rebuilds the column layout of the grid PRI_oGdU: it clears its columns and fixed header rows,
 * puts back a single MgrRow header, then creates 41 ColumnEx columns in a fixed order and adds
 * each to the grid. Every column gets a caption and a width, and most get a MarketDataPositions
 * value in Tag, visibility flags, right alignment and a DataComparer. All the work runs inside one
 * try block, so the first exception stops the build and is passed to
 * AppMain.PUB_oCommonFuns.addToLog instead of reaching the caller. The method keeps no state of
 * its own beyond the grid it rewrites.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;
using Xceed.Grid;
using Xceed.Grid.Editors;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.IO.Compression;
using System.Management;
using com.prideren.omne;
using System.Xml.Serialization;

namespace com.welteno.gallero {
	public partial class EquityOptions : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable {

		/// <summary>
		/// Builds the grid from scratch on every call. Because it clears first, calling it twice
		/// gives the same 41 columns rather than 82, but any width or visibility change a user made
		/// to the old columns is lost with them.
		/// </summary>
		private void InitGridU() {
			try {
				// Removing the old columns first is what makes a repeat call safe. Without it,
				// each call would append another full set of columns after the existing ones.
				PRI_oGdU.Columns.Clear();
				// The header rows are cleared and exactly one MgrRow is added back, so the grid
				// always ends with a single fixed header row however many it had before.
				PRI_oGdU.FixedHeaderRows.Clear();
				PRI_oGdU.FixedHeaderRows.Add(new MgrRow());

                // One variable is reused for all 41 columns. Each block creates a new ColumnEx,
                // sets it up and adds it before the variable is pointed at the next one, so the
                // Add call must stay at the end of each block: a setting placed after it would
                // land on the next column instead.
                ColumnEx oColUnderlyingSymbolU = new ColumnEx("Underlying Symbol");
                oColUnderlyingSymbolU.Width = 106;
                // Tag holds the MarketDataPositions value for the column. In this method it is the
                // only thing that ties a column to a market-data field; the caption plays no part
                // in that link.
                oColUnderlyingSymbolU.Tag = MarketDataPositions.SYMBOL;
                // Visible and DefaultVisibility are set as a pair here and in most blocks below,
                // so a column hidden now is also recorded as hidden by default.
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);
                // Exchange is the second column (index 1). Like Underlying Symbol, it gets no
                // DataComparer in this method.
                oColUnderlyingSymbolU = new ColumnEx("Exchange");
                oColUnderlyingSymbolU.Width = 58;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.EXCHANGE;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                PRI_oGdU.Columns.Add (oColUnderlyingSymbolU);

				// Product is the first column here that is given a DataComparer. CompareString is
				// used here and for the other text fields: Market Mode, Session Type and Trading
				// Venue.
				oColUnderlyingSymbolU = new ColumnEx("Product");
				oColUnderlyingSymbolU.Width = 58;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.PRODUCT_CODE;
				oColUnderlyingSymbolU.Visible = false;
				oColUnderlyingSymbolU.DefaultVisibility = false;
				oColUnderlyingSymbolU.DataComparer = new CompareString();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Underlying Description is column index 3 and, with Expiry, is one of only two
                // columns this method sets visible explicitly. At 180 it is also the widest column
                // set here.
                oColUnderlyingSymbolU = new ColumnEx("Underlying Description");
                oColUnderlyingSymbolU.Width = 180;
                oColUnderlyingSymbolU.Visible = true;
                oColUnderlyingSymbolU.DefaultVisibility = true;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.SYMBOL_NAME;
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Expiry and Expiration Date both read expiry fields, EXPIRY_DATE and
                // EXPIRY_DATE2. Only Expiry is shown by default, and neither gets a DataComparer
                // in this method.
                oColUnderlyingSymbolU = new ColumnEx("Expiry");
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.Visible = true;
                oColUnderlyingSymbolU.DefaultVisibility = true;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.EXPIRY_DATE;
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // The date and the time of expiry are split across two hidden columns,
                // EXPIRY_DATE2 and EXPIRY_TIME, each 70 wide.
                oColUnderlyingSymbolU = new ColumnEx("Expiration Date");
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.EXPIRY_DATE2;
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Expiration Time");
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.EXPIRY_TIME;
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // From here on, numeric columns are usually right-aligned and given a
                // CompareDecimal comparer. This is the Xceed.Grid HorizontalAlignment, which the
                // using alias at the top selects over the Windows Forms type of the same name.
                oColUnderlyingSymbolU = new ColumnEx("Net Change");
                oColUnderlyingSymbolU.Width = 74;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.NET_CHANGE;
                // The DataComparer is what the Xceed grid uses to compare cell values in this
                // column, for example when sorting. Each column gets its own new comparer
                // instance.
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Percent Change");
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.PERCENT_CHANGE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Net Tick Change is the narrowest numeric column, at 54. It reads TICK_CHANGE,
                // and the separate Tick column further down reads TRADE_TICK.
                oColUnderlyingSymbolU = new ColumnEx("Net Tick Change");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 54;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.TICK_CHANGE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Bid Volume, Bid Price, Offer Volume and Offer Price, like Market Mode, never
                // have Visible or DefaultVisibility set. Whether they are shown depends on
                // ColumnEx's own defaults, not on this method.
                oColUnderlyingSymbolU = new ColumnEx("Bid Volume");
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.BID_SIZE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Bid Price");
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.BID_PRICE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

			    // Last Price and Last Volume are hidden by default. They sit between the bid pair
			    // and the offer pair, so showing them places the last trade between bid and offer.
			    oColUnderlyingSymbolU = new ColumnEx("Last Price");
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
			    oColUnderlyingSymbolU.Tag = MarketDataPositions.LAST_TRADE_PRICE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
			    PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Last Volume reads LAST_TRADE_SIZE, which matches how the bid and offer volume
                // columns read the BID_SIZE and ASK_SIZE fields.
                oColUnderlyingSymbolU = new ColumnEx("Last Volume");
			    oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.LAST_TRADE_SIZE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // The offer columns use the ASK_SIZE and ASK_PRICE fields, so the captions say
                // "Offer" while the tags say ask.
                oColUnderlyingSymbolU = new ColumnEx("Offer Volume");
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.ASK_SIZE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Offer Price");
				oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
				oColUnderlyingSymbolU.Tag = MarketDataPositions.ASK_PRICE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Low, High, Open and Close Price follow as four hidden, right-aligned columns,
                // each 70 wide. They are sorted with CompareDecimal.
                oColUnderlyingSymbolU = new ColumnEx("Low Price");
				oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
				oColUnderlyingSymbolU.Tag = MarketDataPositions.LOW_PRICE;
				oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
				PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("High Price");
				oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
				oColUnderlyingSymbolU.Tag = MarketDataPositions.HIGH_PRICE;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
				oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Open Price");
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.OPEN_PRICE;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Close Price");
				oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
				oColUnderlyingSymbolU.Tag = MarketDataPositions.CLOSE_PRICE;
				oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Volume reads TOTAL_TRADED_VOLUME. It is one of several volume columns, along
                // with Prev Day, Bought, Sold and Consolidated, each tied to a different field.
                oColUnderlyingSymbolU = new ColumnEx("Volume");
				oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
				oColUnderlyingSymbolU.Tag = MarketDataPositions.TOTAL_TRADED_VOLUME;
				oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Update Time is 125 wide and is the only column given a CompareDate comparer. It
                // reads TIMESTAMP and has no alignment set.
                oColUnderlyingSymbolU = new ColumnEx("Update Time");
				oColUnderlyingSymbolU.Width = 125;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
				oColUnderlyingSymbolU.Tag = MarketDataPositions.TIMESTAMP;
				oColUnderlyingSymbolU.DataComparer = new CompareDate();
				PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Market Mode has no visibility flags set, so, like the bid and offer columns, it
                // keeps the ColumnEx defaults.
                oColUnderlyingSymbolU = new ColumnEx("Market Mode");
				oColUnderlyingSymbolU.Width = 85;
				oColUnderlyingSymbolU.Tag = MarketDataPositions.MARKET_MODE;
				oColUnderlyingSymbolU.DataComparer = new CompareString();
				PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Prev Day Volume, Volume Bought and Volume Sold are compared with CompareDecimal
                // but have no HorizontalAlignment set. They keep the default alignment, unlike the
                // other volume columns.
                oColUnderlyingSymbolU = new ColumnEx("Prev Day Volume");
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.PREV_VOL;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Volume Bought");
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.TOTAL_VOL_BID;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Volume Sold");
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.TOTAL_VOL_ASK;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Settlement Price is set up without a DataComparer. It is also the only price
                // column here whose width, 100, is set after its tag and visibility.
                oColUnderlyingSymbolU = new ColumnEx("Settlement Price");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
				oColUnderlyingSymbolU.Tag = MarketDataPositions.SETTLEMENT_PRICE;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
				oColUnderlyingSymbolU.Width = 100;
				PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // The seven mid-price columns from here through % Change Mid Price share the same
                // settings: right-aligned, 80 wide, hidden and CompareDecimal. Only the caption
                // and the MID_ tag differ from one to the next.
                oColUnderlyingSymbolU = new ColumnEx("Last Mid Price");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.MID_LAST_PRICE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Open Mid Price");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.MID_OPEN_PRICE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("High Mid Price");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.MID_HIGH_PRICE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Low Mid Price");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.MID_LOW_PRICE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Close Mid Price");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.MID_CLOSE_PRICE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Net Change Mid Price");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.MID_NET_CHANGE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // % Change Mid Price is the last of the mid-price group, tagged MID_PER_CHANGE,
                // and it pairs with the Percent Change column near the top.
                oColUnderlyingSymbolU = new ColumnEx("% Change Mid Price");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.MID_PER_CHANGE;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);
                
                // VWAP and VWAP Long read two separate fields, VWAP and VWAP_LONG. The second is
                // nearly twice as wide, at 110 against 62.
                oColUnderlyingSymbolU = new ColumnEx("VWAP");
                oColUnderlyingSymbolU.Width = 62;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.VWAP;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("VWAP Long");
                oColUnderlyingSymbolU.Width = 110;
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.VWAP_LONG;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Session Type and Trading Venue are text columns, so they use CompareString and
                // are left unaligned.
                oColUnderlyingSymbolU = new ColumnEx("Session Type");
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.SESSION_TYPE;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.DataComparer = new CompareString();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Consolidated Volume is a hidden numeric column, 90 wide, and is right-aligned,
                // unlike the three volume columns above.
                oColUnderlyingSymbolU = new ColumnEx("Consolidated Volume");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 90;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.CONSOLIDATED_VOLUME;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                oColUnderlyingSymbolU = new ColumnEx("Trading Venue");
                oColUnderlyingSymbolU.Width = 80;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.TRADING_VENUE;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.DataComparer = new CompareString();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);

                // Tick reads TRADE_TICK, which differs from the TICK_CHANGE field behind Net Tick
                // Change.
                oColUnderlyingSymbolU = new ColumnEx("Tick");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
                oColUnderlyingSymbolU.Width = 70;
                oColUnderlyingSymbolU.Tag = MarketDataPositions.TRADE_TICK;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
                oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);


			    // Previous Day's Adjusted Close Price is the last column added, index 40, at 130
			    // wide. If anything above throws, this column and every column after the failing
			    // one are missing from the grid.
			    oColUnderlyingSymbolU = new ColumnEx("Previous Day's Adjusted Close Price");
                oColUnderlyingSymbolU.HorizontalAlignment = HorizontalAlignment.Right;
				oColUnderlyingSymbolU.Width = 130;
				oColUnderlyingSymbolU.Tag = MarketDataPositions.ADJ_CLOSE_PRICE;
                oColUnderlyingSymbolU.Visible = false;
                oColUnderlyingSymbolU.DefaultVisibility = false;
				oColUnderlyingSymbolU.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oColUnderlyingSymbolU);
			} catch (Exception aException) {
				// The exception is logged and not rethrown, so the caller cannot tell whether all
				// 41 columns were built. Columns added before the failure stay in the grid; for
				// example, a throw while building the tenth column leaves nine.
				AppMain.PUB_oCommonFuns.addToLog(aException);
			}
		}
	}
}
