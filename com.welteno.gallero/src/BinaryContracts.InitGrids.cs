/*
 * Builds and maintains a form that shows an underlying grid (PRI_oGdU) and an options grid
 * (PRI_oGdOptions) of market-data columns, each column tagged with the int value of a
 * MarketDataPositions member. The options grid has one block of market columns, then a Strike
 * column, then a second block with the same tags whose captions end in a trailing space; the
 * trailing space keeps captions unique, because cells are looked up by caption string.
 * UpdateSettings uses that naming to recolour the Bid/Ask cells of each strike row. The block also
 * covers teardown on close, account combo refresh and the broadcast callback notify. notify routes
 * replies by the client id of the request and prunes finished requests from PRI_oRqs, the same
 * list UnSubscribeOnClose empties.
 */
using System;

using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Hashtable = System.Collections.Hashtable;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

using Xceed.Grid;
using Xceed.Grid.Editors;

using com.prideren.omne;
using com.prideren.omne.om;

using System.Collections;

using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	public partial class BinaryContracts : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
	{
		#region Init

		/// <summary>
		/// Rebuilds the underlying grid from scratch. Columns and fixed header rows are cleared
		/// first, so calling it again replaces the layout instead of appending to it. Columns that
		/// set Visible also set DefaultVisibility to the same value. Columns that set neither keep
		/// whatever ColumnEx starts with.
		/// </summary>
		private void InitGridU()
		{
			try
			{
				PRI_oGdU.Columns.Clear();

				PRI_oGdU.FixedHeaderRows.Clear();
				// Exactly one MgrRow header row exists after this, because the collection was just
				// cleared.
				PRI_oGdU.FixedHeaderRows.Add(new MgrRow());

				ColumnEx oCol;

				oCol = new ColumnEx("Underlying Symbol");
				oCol.Width = 106;
				oCol.Tag = (int)MarketDataPositions.UNDERLYING_SYMBOL;
				oCol.Visible = true;
				oCol.DefaultVisibility = true;
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Exchange");
				oCol.Width = 58;
				oCol.Tag = (int)MarketDataPositions.EXCHANGE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Product");
				oCol.Width = 58;
				oCol.Tag = (int)MarketDataPositions.PRODUCT_CODE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				// DataComparer sets how this column's values compare when the grid sorts. Text
				// columns use CompareString, numeric ones CompareDecimal and the timestamp uses
				// CompareDate.
				oCol.DataComparer = new CompareString();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Underlying Description");
				oCol.Width = 130;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Tag = (int)MarketDataPositions.SYMBOL_NAME;
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Expiry");
				oCol.Width = 50;
				oCol.Visible = true;
				oCol.DefaultVisibility = true;
				oCol.Tag = (int)MarketDataPositions.EXPIRY_DATE;
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Expiration Date");
				oCol.Width = 70;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Tag = (int)MarketDataPositions.EXPIRY_DATE_ORG;
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Expiration Time");
				oCol.Width = 70;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Tag = (int)MarketDataPositions.EXPIRY_TIME;
				PRI_oGdU.Columns.Add(oCol);


				// The numeric columns from here on are right-aligned and compare as decimals. Net
				// Change and Percent Change leave visibility unset, so they show or hide by the
				// ColumnEx default.
				oCol = new ColumnEx("Net Change");
				oCol.Width = 74;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.NET_CHANGE;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Percent Change");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.PERCENT_CHANGE;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);



				oCol = new ColumnEx("Bid Volume");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.BID_SIZE;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Bid Price");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.BID_PRICE;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Last Price");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.LAST_TRADE_PRICE;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Last Volume");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.LAST_TRADE_SIZE;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Offer Volume");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.ASK_SIZE;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Offer Price");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.ASK_PRICE;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Low Price");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.LOW_PRICE;
				oCol.DataComparer = new CompareDecimal();
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("High Price");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.HIGH_PRICE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Open Price");
				oCol.Width = 70;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.OPEN_PRICE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);


				oCol = new ColumnEx("Close Price");
				oCol.Width = 70;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.CLOSE_PRICE;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Volume");
				oCol.Width = 70;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.TOTAL_TRADED_VOLUME;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Update Time");
				oCol.Width = 125;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Tag = (int)MarketDataPositions.TIMESTAMP;
				// Sorting Update Time compares values as dates rather than as text.
				oCol.DataComparer = new CompareDate();
				PRI_oGdU.Columns.Add(oCol);

				// Market Mode sets no Visible or DefaultVisibility, so its visibility comes from
				// the ColumnEx default, like the change and quote columns.
				oCol = new ColumnEx("Market Mode");
				oCol.Width = 75;
				oCol.Tag = (int)MarketDataPositions.MARKET_MODE;
				oCol.DataComparer = new CompareString();
				PRI_oGdU.Columns.Add(oCol);


				oCol = new ColumnEx("Prev Day Volume");
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Tag = (int)MarketDataPositions.PREV_VOL;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Volume Bought");
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Tag = (int)MarketDataPositions.TOTAL_VOL_BID;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				oCol = new ColumnEx("Volume Sold");
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Tag = (int)MarketDataPositions.TOTAL_VOL_ASK;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGdU.Columns.Add(oCol);

				// Settlement Price assigns no DataComparer, so no custom comparer is attached to
				// it.
				oCol = new ColumnEx("Settlement Price");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Tag = (int)MarketDataPositions.SETTLEMENT_PRICE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Width = 100;
				PRI_oGdU.Columns.Add(oCol);               
				

			}
			catch (Exception ex)
			{
				// A failure is only logged. Columns added before the exception stay in the grid,
				// so the layout can be left partly built.
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}

		}

		/// <summary>
		/// Builds the options grid without clearing it first, so it expects a grid with no columns
		/// or header rows yet. The columns before Strike and the columns after it carry the same
		/// MarketDataPositions tags. The second set differs only by a trailing space in each
		/// caption, which gives every column a distinct key.
		/// </summary>
		private void InitGrid()
		{
			try
			{
				// Adds the header row without a prior Clear, unlike InitGridU.
				PRI_oGdOptions.FixedHeaderRows.Add(new MgrRow());
				ColumnEx oCol;

				oCol = new ColumnEx("Symbol");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.SYMBOL;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 110;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Description");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.SYMBOL_NAME;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 110;
				PRI_oGdOptions.Columns.Add(oCol);



				// First-side quote columns. Their captions "Bid" and "Ask" are the exact keys
				// UpdateSettings uses, and they are the cells coloured according to
				// PRI_oCallOptions.
				oCol = new ColumnEx("Bid Qty");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.BID_SIZE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Bid");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.BID_PRICE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);               

				oCol = new ColumnEx("Ask");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.ASK_PRICE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Ask Qty");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.ASK_SIZE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);


				oCol = new ColumnEx("Last");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.LAST_TRADE_PRICE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Net Change");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.NET_CHANGE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);
                

				oCol = new ColumnEx("Volume");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.TOTAL_TRADED_VOLUME;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);
                			

				oCol = new ColumnEx("Close Trade Price");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.CLOSE_PRICE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 70;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Settlement Price");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.SETTLEMENT_PRICE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 70;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Open Interest");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.OPEN_INTEREST;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 80;
				PRI_oGdOptions.Columns.Add(oCol); 
				
			    oCol = new ColumnEx("Percent Change");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.PERCENT_CHANGE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 65;
				PRI_oGdOptions.Columns.Add(oCol);                


				// Strike has no Tag, so it is bound to no MarketDataPositions field. It is
				// left-aligned and separates the two sides of each row.
				oCol = new ColumnEx("Strike");
				oCol.HorizontalAlignment = HorizontalAlignment.Left;
				oCol.VerticalAlignment = VerticalAlignment.Center;                
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);

				// The trailing space is significant: "Symbol" and "Symbol " are different column
				// keys, so the second side can repeat every tag without clashing.
				oCol = new ColumnEx("Symbol ");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.SYMBOL;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 110;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Description ");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.SYMBOL_NAME;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 110;
				PRI_oGdOptions.Columns.Add(oCol);

				
				

				// "Bid " and "Ask " (with spaces) are the cells UpdateSettings colours according
				// to PRI_oPutOptions. Renaming them would break those lookups.
				oCol = new ColumnEx("Bid Qty ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.BID_SIZE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Bid ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.BID_PRICE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Ask ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.ASK_PRICE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Ask Qty ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.ASK_SIZE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);


				oCol = new ColumnEx("Last ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.LAST_TRADE_PRICE;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Net Change ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.NET_CHANGE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);


				oCol = new ColumnEx("Volume ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.TOTAL_TRADED_VOLUME;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 60;
				PRI_oGdOptions.Columns.Add(oCol);			

				oCol = new ColumnEx("Close Trade Price ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.CLOSE_PRICE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 75;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Settlement Price ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.SETTLEMENT_PRICE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 75;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Open Interest ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.OPEN_INTEREST;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 80;
				PRI_oGdOptions.Columns.Add(oCol);

				oCol = new ColumnEx("Percent Change ");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Tag = (int)MarketDataPositions.PERCENT_CHANGE;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
                oCol.Width = 70;
				PRI_oGdOptions.Columns.Add(oCol);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Releases everything this form subscribed to. The options grid is cleared first. Then
		/// this form and PRI_oUNotifier are removed from the store notify lists, so no further
		/// updates reach the form. Then every outstanding broadcast request is cancelled, and the
		/// base teardown runs before the handlers are detached.
		/// </summary>
		protected override void UnSubscribeOnClose()
		{
			try
			{
				ClearOptGrid();

				AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
				AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
				AppMain.PUB_oMarketStore.RemoveFromNotifyList(PRI_oUNotifier);
				AppMain.PUB_oExchangeStore.RemoveFromNotifyList(this);

				// Each request is removed from the connection by index, and the list is cleared
				// only afterwards, so indices stay valid during the loop.
				for (int i = 0; i < PRI_oRqs.Count; i++)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRqs[i]);
				}

				PRI_oRqs.Clear();

				base.UnSubscribeOnClose();
				// Removing a handler created with new EventHandler works because delegates with
				// the same target and method compare equal.
				PRI_oGdU.SizeChanged -= new System.EventHandler(this.PRI_oGdU_SizeChanged);
				PRI_oGdOptions.BackColorChanged -= new System.EventHandler(this.oGrid_BackColorChanged);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// The designer components are disposed only on an explicit Dispose (bDisposing true), not
		/// from a finalizer.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				if (bDisposing)
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose(bDisposing);
			}
			catch(Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				// base.Dispose is called here as well, so the base cleanup still runs when
				// disposing the components throws.
				base.Dispose(bDisposing);
			}
		}

		#endregion //Init

		/// <summary>
		/// Populate the Account 
		/// </summary>
		private void PopulateAccount()
		{
			try
			{
				// The current selection is captured before PopulateAccounts refills the combo. It
				// is restored only when a string item was selected.
				String sAcc = PRI_oCbAccounts.SelectedItem as String;
				PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, null, null, null);
				if(sAcc != null)
				{
					PRI_oCbAccounts.SelectedItem = sAcc;
				}
			}
			catch(Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// This must be overriden if any other framework component needs
		/// to read the preferences at the time of refershing them.
		/// </summary>
		public override void UpdateSettings()
		{
			try
			{
				// PRI_oLastCol2 is the configured last-price colour with its brightness changed by
				// a factor of 0.5 through RGBHSL.
				PRI_oLastCol1 = AppMain.PUB_oGlobalOptions.LastPriceColor;
				PRI_oLastCol2 = RGBHSL.ModifyBrightness(AppMain.PUB_oGlobalOptions.LastPriceColor, 0.5);


				// Walks PRI_oStrikes by position, reading each strike key as a double and using it
				// to fetch that strike's CellRow. Example: strike 105 present in PRI_oCallOptions
				// but not in PRI_oPutOptions gives "Bid"/"Ask" the bid and ask colours, and "Bid
				// "/"Ask " the inactive-area colour.
				for (int i = 0; i < PRI_oStrikes.Count; ++i)
				{
					// The cast requires every key of PRI_oStrikes to be a boxed double. Any other
					// key type throws, and the exception is logged.
					double dStrike = (double)PRI_oStrikes.GetKey(i);
					CellRow oCr = PRI_oStrikes[dStrike] as CellRow;

					if (!PRI_oCallOptions.ContainsKey(dStrike))
					{
						oCr.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
						oCr.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
					}
					else
					{
						oCr.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
						oCr.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
					}

					if (!PRI_oPutOptions.ContainsKey(dStrike))
					{
						oCr.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
						oCr.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
					}
					else
					{
						oCr.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
						oCr.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
					}
				}


				// The account list is rebuilt only when the preferences report an account change,
				// which avoids needless repopulation on other settings updates.
				if(Preferences.AccountChanged)
				{
					PopulateAccount();
				}
				PRI_oTsMode.Visible = AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions ;
				// Hiding the mode panel sets both it and the panel right after it to zero width.
				// PRI_iLEDWidth falls back to its original value. The +1 index requires
				// PRI_oSbpMode not to be the last panel; otherwise the lookup throws and is
				// logged.
				if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
				{
					PRI_oSbpMode.Width = 0;
					PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf(PRI_oSbpMode) + 1].Width = 0;
					PRI_iLEDWidth = PRI_iLEDWidthOrg;
					
				}
				else
				{
					// Shown: with PRI_iLEDWidthOrg at 50, the mode panel becomes 100 wide, the
					// next panel 4, and PRI_iLEDWidth becomes 150.
					PRI_oSbpMode.Width = 100;
					PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf(PRI_oSbpMode) + 1].Width = 4;
					PRI_iLEDWidth = PRI_iLEDWidthOrg + PRI_oSbpMode.Width;
					
				}
				base.UpdateSettings();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Refreshes the account combo when inactive accounts arrive, then lets the base class
		/// handle the event.
		/// </summary>
		protected override void OnInactiveAccountsFetched()
		{
			try
			{
				PopulateAccount();
				base.OnInactiveAccountsFetched();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Pins each column's display position to its definition index, so any reorder is undone. A
		/// sender that is not a Column makes oCol null, and the resulting exception is logged.
		/// </summary>
		private void oCol_VisibleIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				Column oCol = oSender as Column;
				oCol.VisibleIndex = oCol.Index;
			 }
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Callback for broadcast replies. The client id is read from the request's own data at
		/// (0,0) and decides how the reply is handled. doInitialCheck classifies the reply before
		/// any data is read.
		/// </summary>
		public void notify(OMRequest oOMReq, OMNM oMnm, Object oContext)
		{
			try
			{
				string oTag;
				int iRetVal;

				string clnt_id = oOMReq.OMgetRqNM().OMgetDataString(0, 0);

				iRetVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out oTag);

				// On a 0 result the request is dropped from both the connection and PRI_oRqs. This
				// keeps UnSubscribeOnClose from removing it again, and no data is processed.
				if (iRetVal == 0)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
					PRI_oRqs.Remove(oOMReq);
					return;
				}
				else if (iRetVal == -1)
				{
					// A -1 result also retires the request. When it is the show-tree request,
					// PopulateData then runs with whatever HandleData has collected.
					AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
					PRI_oRqs.Remove(oOMReq);
					if (clnt_id == CLNT_MRV_BINARY_CONTRACT_SHOW_TREE_KOI)
					{
						PopulateData();
					}
					return;
				}
				// Show-tree replies reach HandleData only when field 10100 occurs at least once.
				// CLNT_MRV_BINARY_CONTRACT replies go to HandleDataKeys, and any other client id
				// is ignored.
				if (clnt_id == CLNT_MRV_BINARY_CONTRACT_SHOW_TREE_KOI)
				{
					if (oMnm.OMgetFieldCount(10100) > 0)
					{
						HandleData(oMnm);
					}
				}                
				else if (clnt_id == CLNT_MRV_BINARY_CONTRACT)
				{
					HandleDataKeys(oMnm);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
	    }
	}
}
