/*
 * Shows a borderless pop-up with one row per order key, where each row has a pull button, a
 * quantity box and a coloured link label, and lets the user pull orders or change their
 * quantities. SetOrders stores the caller's order-type list, OCO records and confirm flag, then
 * hides every row and rebuilds the visible ones from the keys in list order. Quotes, bracket
 * exits, unconfirmed OCOs and plain orders each take their own path into CreateRow. The quantity
 * each row first shows is kept in PRI_oQty, and later edits that differ from it go into
 * PRI_oModQty until ModifyAnyOrders sends them. Pressing Enter or clicking a pull button raises
 * OnClose for the owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
	//===========================================================================================================================
	//
	public class OBOrder : KeyForm
	// This class represents a small orders menu that
	// appears when the user clicks on the order book. It
	// displays a numeric up down control and some
	// buttons to submit/pull orders.
	//===========================================================================================================================
	{
		//--------------------------------------------------------------------------------------------------------------------
		// Instance member definitions. ////////////////////////////////////////////////////////////////////////////////////
		//====================================================================================================================
		public Panel                 PRI_oPnlModifyOrder;
		/// <summary>
		/// Designer controls are kept hidden and serve only as size, font and position templates:
		/// CalculateDelta measures them and the first Row copies them.
		/// </summary>
		public Numeric               PRI_oNmOrder;
		public Label                 PRI_oLblOrder;
		//--------------------------------------------------------------------------------------------------------------------
		// Private Member definitions. /////////////////////////////////////////////////////////////////////////////////////
		//====================================================================================================================
		//
		private IContainer                           components;
		/// <summary>
		/// Template pull button; it also feeds CalculateDelta before any row exists.
		/// </summary>
		private Button                               PRI_oBnOrder;
		//
		// The row shown for each order key.
		private Dictionary<string, Row>              PRI_oTags           = new Dictionary<string, Row>();
		//
		private static Image[]                       PRI_oIm;
		//
		// These are a sorted and updated information form our order store and OCO store in the book.
		private bool                                 PRI_bConfirm;
		/// <summary>
		/// Key to order type, as passed to SetOrders; PopulateOrders walks it in sorted key order,
		/// and a key's list position picks its row.
		/// </summary>
		private SortedList<string, OBOrderType>      PRI_oOrders;
		/// <summary>
		/// OCO records by key; a key found here is pulled by raising OnCancelOCO and is never
		/// modified.
		/// </summary>
		private SortedList<string, OrderRecord>      PRI_oOCO;
		private List<Row>                            PRI_oRows           = new List<Row>();
		/// <summary>
		/// Keys whose quantity box now differs from the quantity first shown, mapped to the edited
		/// value.
		/// </summary>
		private SortedList<string, decimal>          PRI_oModQty         = new SortedList<string, decimal>();
		/// <summary>
		/// Quantity shown when each row was filled; rows with no readable quantity have no entry
		/// here, so they can never be modified.
		/// </summary>
		private Dictionary<string, decimal>          PRI_oQty            = new Dictionary<string, decimal>();
		private ToolTip                              PRI_oTip;
		public event MethodInvoker                   OnClose;
		public event Action<string>                  OnCancelOCO;
		/// <summary>
		/// Passed as the source name with every pull and quantity change.
		/// </summary>
		private string                               PRI_sWindowName;
		//
		//--------------------------------------------------------------------------------------------------------------------
		// Static constructor. /////////////////////////////////////////////////////////////////////////////////////////////
		//====================================================================================================================
		static OBOrder ()
		{
			try
			{
				// Index 0 is the normal pull icon and index 1 the disabled one; only index 0 is
				// drawn.
				LoadIcons();
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		public OBOrder (string sWindowName)
		// Constructor.
		{
			try
			{
				InitializeComponent();
				Phoenix.ProcessChildrenAppLevel(this);
				LoadIcons();
				// The row offsets must be measured before the first Row is built, because the Row
				// constructor places its controls with them; later calls keep the first result.
				OBOrder.Row.CalculateDelta(PRI_oBnOrder, PRI_oNmOrder, PRI_oLblOrder);
				PRI_sWindowName = sWindowName + ", Order Details Menu";
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private bool IsQuote(string sKey)
		{
			try
			{
				OBOrderType e;
				// A key missing from the current order list is not treated as a quote.
				if(!PRI_oOrders.TryGetValue(sKey, out e))
				{
					return false;
				}
				if (e == OBOrderType.BidQuote || e == OBOrderType.AskQuote)
				{
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return false;
			}
		}
		private bool IsBrExit(string sKey)
		{
			try
			{
				OBOrderType ne;
				if(!PRI_oOrders.TryGetValue(sKey, out ne))
				{
					return false;
				}
				// Exactly the four bracket-exit types count; every other type, and a missing key,
				// gives false.
				switch (PRI_oOrders[sKey])
				{
					case OBOrderType.BracketExitTargetBuy:
					case OBOrderType.BracketExitTargetSell:
					case OBOrderType.BracketExitStopBuy:
					case OBOrderType.BracketExitStopSell:
						return true;
					default:
						return false;
				}
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return false;
			}
		}
		public void SetOrders(SortedList<string, OBOrderType> oOrders, SortedList<string, OrderRecord> oOCO, bool bConfirm)
		// Prepare this menu for display.
		{
			try
			{
				PRI_oOrders                     = oOrders;
				PRI_oOCO                        = oOCO;
				PRI_bConfirm                    = bConfirm;
				// Rows are hidden before they are refilled, so rows left over from a longer
				// earlier list stay hidden.
				ClearOrders();
				PopulateOrders();
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void ClearOrders()
		// Clear all stored orders and hide all the rows.
		{
			try
			{
				// Rows are hidden but never removed, so the panel's controls and their event
				// handlers are reused by the next fill.
				for (int i = 0; i < PRI_oRows.Count; i++)
				{
					PRI_oRows[i].Clear();
				}
				// The dictionaries are cleared after the rows, so any change recorded while a
				// row's value returns to 0 does not survive into the next fill.
				PRI_oTags.Clear();
				PRI_oQty.Clear();
				PRI_oModQty.Clear();
				SetSize();
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		
		}
		private void SetSize(int? iWidth = null)
		// Resize the panel to fit the rows.
		{
			try
			{
				Row oRow;
				// iIndex ends as the highest list position among rows in use, or 0 when no row is
				// in use.
				int iIndex = 0;
				if (PRI_oRows.Count > 0)
				{
					if (PRI_oTags.Count > 0)
					{
						foreach (Row oTagRow in PRI_oTags.Values)
						{
							iIndex = Math.Max(iIndex, PRI_oRows.IndexOf(oTagRow));
						}
					}
					oRow = PRI_oRows[iIndex];
					// With no width given, the panel fits the label of the lowest used row
					// (highest list position), or row 0 when no row is used. Height always follows
					// that row's button.
					PRI_oPnlModifyOrder.Width  = (iWidth == null) ? oRow.rLabel.Right + 2 : (int)iWidth + 2;
					// For example, the first row's button starts at 5 and is 23 high, so with only
					// that row the panel is 28 + 4 = 32 pixels high.
					PRI_oPnlModifyOrder.Height = oRow.rButton.Bottom + 4;
				}
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		public static void LoadIcons()
		// Load images.
		{
			try
			{	
				PRI_oIm = new Image[2];
				// Images come from embedded manifest resources; a failure is logged and leaves the
				// array partly filled.
				PRI_oIm[0] = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.General.PNG.pull_order.png"));
				PRI_oIm[1] = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.General.PNG.pull_order_disabled.png"));
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void PopulateOrders()
		// Show the buttons and number controls for our orders that we know about.
		{
			try
			{
				OrderRecord     oOrder;
				string          sKey;
				bool            bOCO;
				Nullable<decimal>     mQty;
				// Grows to the right edge of the widest label shown and then sets the panel width.
				int             iWidth          = 0;
				//
				for (int i = 0; i < PRI_oOrders.Count; i++)
				{
					oOrder = null;
					sKey = PRI_oOrders.Keys[i];
					// An unconfirmed OCO has no order-store entry, so it is drawn from PRI_oOCO
					// and skipped when no record is there.
					if (PRI_oOrders[sKey] == OBOrderType.UnConfirmedOCO)
					{
						if (!PRI_oOCO.ContainsKey(sKey))
						{
							continue;
						}
						oOrder = PRI_oOCO[sKey];
						bOCO = true;
					}
					else
					{
						if (IsQuote(sKey))
						{
							// Quotes and bracket exits build their own rows, so they skip the
							// shared quantity and side lookup below.
							CreateQuoteRow(i, sKey, ref iWidth);
							continue;
						}
						else if (IsBrExit(sKey))
						{
							CreateBrExitRow(i, sKey, ref iWidth);
							continue;
						}
						if (!AppMain.PUB_oOrderStore.Contains(sKey, out oOrder))
						{
							continue;
						}
						bOCO = false;
					}
					if (oOrder != null)
					{
						try
						{
							// The display volume is parsed as the quantity; any failure leaves it
							// null, and CreateRow then disables that row's quantity box.
							mQty = decimal.Parse(MarketDataStore.GetDisplayVolume(oOrder.Get(OrderDataPositions.TOKEN), oOrder.Get(OrderDataPositions.ORDER_ORIGINAL_QTY), false));
						}
						catch 
						{
							mQty = null;
						}
						// The key serves both as the row's tag and as its label text, but an OCO
						// row shows no text.
						CreateRow(i, bOCO, sKey, sKey, oOrder.Get(OrderDataPositions.BRACKET_TYPE), oOrder.Get(OrderDataPositions.ORDER_BUY_SELL), mQty, ref iWidth);
					}
				}
				// SetSize is given the widest label, so the panel fits all rows and not just the
				// lowest one.
				SetSize(iWidth);
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void CreateBrExitRow(int iIndex, string sKey, ref int iWidth)
		{
			try
			{
				if (!PRI_oOrders.ContainsKey(sKey))
				{
					return;
				}
				OBOrderType oType = PRI_oOrders[sKey];
				bool bTarget;
				switch (oType)
				{
					case OBOrderType.BracketExitStopBuy:
					case OBOrderType.BracketExitStopSell:
						// Stop and target exits differ only in the flag handed to
						// ExtractBasketFromBrExit.
						bTarget = false;
						break;
					case OBOrderType.BracketExitTargetBuy:
					case OBOrderType.BracketExitTargetSell:
						bTarget = true;
						break;
					default:
						return;
				}
				string sBasket;
				string sName;
				if (!NewNewOrderBook.ExtractBasketFromBrExit(sKey, bTarget, out sBasket, out sName))
				{
					return;
				}
				OrderRecord oOrder;
				// The row is built from the basket's order record, not from the exit key.
				if(!AppMain.PUB_oOrderStore.Contains(sBasket, out oOrder))
				{
					return;
				}
				Nullable<decimal> mQty;
				try
				{
					mQty = decimal.Parse(MarketDataStore.GetDisplayVolume(oOrder.Get(OrderDataPositions.TOKEN), oOrder.Get(OrderDataPositions.ORDER_ORIGINAL_QTY), false));
				}
				catch
				{
					mQty = null;
				}
				// The basket key becomes the row's tag, so pull and modify act on the basket key
				// and not on the exit key.
				CreateRow(iIndex, false, sBasket, sBasket, oOrder.Get(OrderDataPositions.BRACKET_TYPE), oOrder.Get(OrderDataPositions.ORDER_BUY_SELL), mQty, ref iWidth);
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void CreateQuoteRow(int iIndex, string sKey, ref int iWidth)
		{
			try
			{
				// A quote key needs a live entry in QuoteManager; otherwise no row is shown.
				if (!QuoteManager.PUB_oQuotes.ContainsKey(sKey))
				{
					return;
				}
				if (!PRI_oOrders.ContainsKey(sKey))
				{
					return;
				}
				Data<string, QuoteDataPos>      oData       = null;
				OBOrderType                     oType       = PRI_oOrders[sKey];
				oData = QuoteManager.PUB_oQuotes[sKey];
				string               sName;
				Nullable<decimal>    mQty;
				string               sBuySell;
				if(oType == OBOrderType.AskQuote)
				{
					sName     = "Ask Quote";
					// Ask quotes are coloured as sells and take the ask size; bid quotes are
					// coloured as buys and take the bid size.
					sBuySell  = "S";
					try
					{
						mQty = decimal.Parse(oData[QuoteDataPos.AskSize]);
					}
					catch { mQty = null; }
				}
				else if(oType == OBOrderType.BidQuote)
				{
					sName     = "Bid Quote";
					sBuySell  = "B";
					try
					{
						mQty = decimal.Parse(oData[QuoteDataPos.BidSize]);
					}
					catch { mQty = null; }
				}
				else
				{
					return;
				}
				// Quotes have no bracket type and show a fixed name instead of their key.
				CreateRow(iIndex, false, sKey, sName, null, sBuySell, mQty, ref iWidth);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void CreateRow(int iIndex, bool bOCO, string sKey, string sDisplayKey, string sBracket, string sBuySell, Nullable<decimal> mQty, ref int iWidth)
		// Show a row for an order.
		{
			try
			{
				Row oRow;
				// The key's list position picks the row: an existing row at that position is
				// reused, otherwise a new row is added below the last one in the list.
				if (iIndex < PRI_oRows.Count)
				{
					oRow = PRI_oRows[iIndex];
				}
				else
				{
					if (PRI_oRows.Count == 0)
					{
						// Only the first row is placed at a fixed top of 4 from the designer
						// templates; each later row is placed below its predecessor.
						oRow = new Row(PRI_oBnOrder, PRI_oNmOrder, PRI_oLblOrder, 4);
					}
					else
					{
						Row oPrev = PRI_oRows[PRI_oRows.Count - 1];
						oRow = new Row(oPrev.rButton, oPrev.rNumeric, oPrev.rLabel);
					}
					PRI_oRows.Add(oRow);
					PRI_oPnlModifyOrder.Controls.Add(oRow.rButton);
					PRI_oPnlModifyOrder.Controls.Add(oRow.rNumeric);
					PRI_oPnlModifyOrder.Controls.Add(oRow.rLabel);
					// Delegates for this line.
					oRow.rButton.Paint        += new PaintEventHandler(BnPaint);
					oRow.rButton.Click        += new EventHandler(BnClick);
					oRow.rLabel.Click         += new EventHandler(rLabelClick);
					oRow.rNumeric.OnEnterPressed += new KeyEventHandler(NmOnEnterPressed);
					oRow.rNumeric.Nm.ValueChanged    += new EventHandler(NmValueChanged);
					oRow.rNumeric.Nm.KeyPress += new KeyPressEventHandler(NmKeyPress);
					PRI_oTip.SetToolTip(oRow.rLabel, "Click to copy");
				}
				oRow.rButton.Visible = true;
				oRow.rNumeric.Visible = true;
				oRow.rLabel.Visible = true;
				oRow.rButton.Tag = sKey;
				oRow.rLabel.Tag = sKey;
				oRow.rNumeric.Tag = sKey;
				// The inner Nm control carries the key too, because UpdateModifyList reads the key
				// from the control that raised the event.
				oRow.rNumeric.Nm.Tag = sKey;
				if (!bOCO)
				{
					oRow.rLabel.Text = sDisplayKey;
				}
				else
				{
					oRow.rLabel.Text = string.Empty;
				}
				if (mQty != null)
				{
					// The value is set before PRI_oQty is filled, so if setting it raises
					// NmValueChanged, UpdateModifyList finds no original quantity and records no
					// edit.
					oRow.rNumeric.Value = (decimal)mQty;
					PRI_oQty[sKey] = (decimal)mQty;
				}
				else
				{
					oRow.rNumeric.Enabled = false;
				}
				// Side "B" in any case gives the buy colour; any other value, null included, gives
				// the sell colour.
				if (String.Compare(sBuySell, "B", true) == 0)
				{
					oRow.rLabel.LinkColor = oRow.rLabel.ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;
				}
				else
				{
					oRow.rLabel.LinkColor = oRow.rLabel.ForeColor = AppMain.PUB_oGlobalOptions.SellColor;
				}
				if (bOCO)
				{
					oRow.rNumeric.Enabled = false;
				}
				if (iWidth < oRow.rLabel.Right)
				{
					iWidth = oRow.rLabel.Right;
				}
				// A key seen twice keeps only its last row here.
				PRI_oTags[sKey] = oRow;
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void UpdateModifyList(NumericUpDown oNm)
		// Add the order of the specified control to our modify list.
		{
			try
			{
				string sKey = oNm.Tag as string;
				if(string.IsNullOrEmpty(sKey))
				{
					return;
				}
				if (!PRI_oQty.ContainsKey(sKey))
				{
					return;
				}
				// Only values that differ from the original are recorded. Changing a value back
				// leaves the earlier entry in place, but ModifyOrder then skips it because it
				// equals PRI_oQty.
				if (PRI_oQty[sKey] != oNm.Value)
				{
					PRI_oModQty[sKey] = oNm.Value;
				}
				
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void NmKeyPress(object oSender, KeyPressEventArgs oArgs)
		{
			try
			{
				// Key presses and value changes both go to UpdateModifyList.
				UpdateModifyList(oSender as NumericUpDown);
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void NmValueChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				UpdateModifyList(oSender as NumericUpDown);
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		public void SelectSomething()
		{
			try
			{
				// Put the cursor in a numeric control.
				if (PRI_oRows.Count > 0)
				{
					// This always focuses the first row in the list.
					PRI_oRows[0].rNumeric.Select(); PRI_oRows[0].rNumeric.Focus();
				}
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void NmOnEnterPressed(object oSender, KeyEventArgs oArgs)
		// Someone pressed enter on a numeric control, submit the orders.
		{
			try
			{
				// Enter does not change any order here; it only raises OnClose.
				if(OnClose != null)
				{
					OnClose.Invoke();
				}
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void NmLeave(object oSender, EventArgs oArgs)
		// Update the order's new quantity if it changes.
		{
			try
			{
				Numeric oNm = oSender as Numeric;
				ModifyOrder(oNm.Tag as string, oNm.Value);
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void BnClick(object oSender, EventArgs oArgs)
		// Someone clicked the pull button, pull the order of this row.
		{
			try
			{
				// OnClose is raised after the pull whether or not the user confirmed it.
				PullOrder((oSender as Control).Tag as string);
				if (OnClose != null)
				{
					OnClose.Invoke();
				}
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
			
		}
		//
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// Subscribers are dropped so that the closed menu no longer calls its owner.
				PRI_oRows.Clear();
				PRI_oTags.Clear();
				PRI_oQty.Clear();
				PRI_oModQty.Clear();
				try
				{
					OnClose = null;
					OnCancelOCO = null;
				}
				catch { }
				if (bDisposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(bDisposing);
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		// Represents a row. Each row is a Button, Numeric, and LinkLabel groups along with methods to initialize them.
		public class Row
		{
			public Button               rButton;
			public Numeric              rNumeric;
			public LinkLabelEx          rLabel;
			/// <summary>
			/// Vertical step between rows: each row starts 2 pixels above the bottom of the
			/// previous button, so 23-pixel buttons give a 22-pixel pitch.
			/// </summary>
			public static int           iDelta = -2;
			private static int          iNumericHeightDelta;
			private static int          iLabelHeightDelta;
			private static bool         bHeightDelta;
			/// <summary>
			/// Offsets centre the quantity box and label on the button. For example, with heights
			/// 23, 20 and 16: Math.Round(11.5 - 10) = 2, and Math.Round(11.5 - 8) + 2 = 4 + 2 = 6,
			/// since rounding goes to even.
			/// </summary>
			public static void CalculateDelta(Button oButton, Numeric oNumeric, Label oLabel)
			{
				try
				{
					if (!bHeightDelta)
					{
						iNumericHeightDelta = (int)Math.Round(((double)oButton.Height / 2.0) - ((double)oNumeric.Height / 2.0));
						iLabelHeightDelta = (int)Math.Round(((double)oButton.Height / 2.0) - ((double)oLabel.Height / 2.0)) + 2;
						bHeightDelta = true;
					}
				}
				catch (Exception ogEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(ogEx);
				}
			}
			public Row(Button oButton, Numeric oNumeric, Label oLabel, int iY = 0)
			// Make a new row by cloning our parameter controls.
			{
				try
				{
					// A row top of 0 means the row goes below oButton; for example, a button
					// bottom of 28 gives 26, and the new button's top becomes 27.
					if (iY == 0)
					{
						iY = oButton.Bottom + iDelta;
					}
					rButton = new Button();
					rButton.UseVisualStyleBackColor = true;
					rButton.Size = oButton.Size;
					rButton.Font = oButton.Font;
					rButton.Tag = null;
					rButton.Top = iY + 1;
					rButton.Left = oButton.Left;
					//
					rNumeric = new Numeric();
					rNumeric.Size = oNumeric.Size;
					rNumeric.Font = oNumeric.Font;
					rNumeric.Top = iY + iNumericHeightDelta;
					rNumeric.Left = oNumeric.Left;
					rNumeric.Nm.DecimalPlaces = oNumeric.Nm.DecimalPlaces;
					rNumeric.Nm.Increment = oNumeric.Nm.Increment;
					// Quantities cannot go below zero.
					rNumeric.Nm.Minimum = 0;
					rNumeric.FocusOnUpDown = true;
					rNumeric.SelectAllOnEnter = true;
					//
					rLabel = new LinkLabelEx();
					rLabel.Text = "1234";
					rLabel.Font = oLabel.Font;
					rLabel.Left = oLabel.Left;
					rLabel.AutoSize = oLabel.AutoSize;
					rLabel.BackColor = oLabel.BackColor;
					rLabel.Top = iY + iLabelHeightDelta + 2;
					rLabel.LinkBehavior = LinkBehavior.HoverUnderline;
				}
				catch (Exception ogEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(ogEx);
				}
			}
			public void Clear()
			// Hide this row.
			{
				try
				{
					// The key tags are removed so ModifyAnyOrders skips hidden rows, and the
					// quantity box is enabled again for its next use.
					rButton.Tag = null;
					rNumeric.Tag = null;
					rLabel.Tag = null;
					rButton.Visible = false;
					rNumeric.Visible = false;
					rLabel.Visible = false;
					rNumeric.Enabled = true;
					rNumeric.Value = 0;
					rLabel.Text = string.Empty;
				}
				catch (Exception ogEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(ogEx);
				}
			}
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBOrder));
			this.PRI_oPnlModifyOrder = new System.Windows.Forms.Panel();
			this.PRI_oNmOrder = new com.welteno.gallero.Numeric();
			this.PRI_oBnOrder = new System.Windows.Forms.Button();
			this.PRI_oLblOrder = new System.Windows.Forms.Label();
			this.PRI_oTip = new System.Windows.Forms.ToolTip(this.components);
			this.PRI_oPnlModifyOrder.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oPnlModifyOrder
			// 
			this.PRI_oPnlModifyOrder.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oPnlModifyOrder.BackColor = System.Drawing.Color.DimGray;
			this.PRI_oPnlModifyOrder.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("PRI_oPnlModifyOrder.BackgroundImage")));
			this.PRI_oPnlModifyOrder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlModifyOrder.Controls.Add(this.PRI_oNmOrder);
			this.PRI_oPnlModifyOrder.Controls.Add(this.PRI_oBnOrder);
			this.PRI_oPnlModifyOrder.Controls.Add(this.PRI_oLblOrder);
			this.PRI_oPnlModifyOrder.Location = new System.Drawing.Point(0, 0);
			this.PRI_oPnlModifyOrder.Name = "PRI_oPnlModifyOrder";
			this.PRI_oPnlModifyOrder.Size = new System.Drawing.Size(242, 29);
			this.PRI_oPnlModifyOrder.TabIndex = 111;
			this.PRI_oPnlModifyOrder.Visible = false;
			// 
			// PRI_oNmOrder
			// 
			this.PRI_oNmOrder.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmOrder.DecimalPlaces = 0;
			this.PRI_oNmOrder.FocusOnUpDown = false;
			this.PRI_oNmOrder.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmOrder.FormatString = null;
			this.PRI_oNmOrder.FormatText = false;
			this.PRI_oNmOrder.HandleMouseEnter = false;
			this.PRI_oNmOrder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmOrder.Location = new System.Drawing.Point(28, 5);
			this.PRI_oNmOrder.Name = "PRI_oNmOrder";
			this.PRI_oNmOrder.ReadOnly = false;
			this.PRI_oNmOrder.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmOrder.SelectAllOnEnter = false;
			this.PRI_oNmOrder.Size = new System.Drawing.Size(94, 20);
			this.PRI_oNmOrder.TabIndex = 69;
			this.PRI_oNmOrder.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.PRI_oNmOrder.Visible = false;
			// 
			// PRI_oBnOrder
			// 
			this.PRI_oBnOrder.ImageIndex = 1;
			this.PRI_oBnOrder.Location = new System.Drawing.Point(4, 4);
			this.PRI_oBnOrder.Name = "PRI_oBnOrder";
			this.PRI_oBnOrder.Size = new System.Drawing.Size(23, 23);
			this.PRI_oBnOrder.TabIndex = 72;
			this.PRI_oBnOrder.UseVisualStyleBackColor = true;
			this.PRI_oBnOrder.Visible = false;
			this.PRI_oBnOrder.Paint += new System.Windows.Forms.PaintEventHandler(this.BnPaint);
			// 
			// PRI_oLblOrder
			// 
			this.PRI_oLblOrder.AutoSize = true;
			this.PRI_oLblOrder.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblOrder.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblOrder.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblOrder.Location = new System.Drawing.Point(125, 9);
			this.PRI_oLblOrder.Name = "PRI_oLblOrder";
			this.PRI_oLblOrder.Size = new System.Drawing.Size(20, 16);
			this.PRI_oLblOrder.TabIndex = 71;
			this.PRI_oLblOrder.Text = "    ";
			this.PRI_oLblOrder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.PRI_oLblOrder.Visible = false;
			// 
			// OBOrder
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(241, 30);
			this.Controls.Add(this.PRI_oPnlModifyOrder);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OBOrder";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.PRI_oPnlModifyOrder.ResumeLayout(false);
			this.PRI_oPnlModifyOrder.PerformLayout();
			this.ResumeLayout(false);

		}
		private void FrmLoad(object oSender, EventArgs oArgs)
		{

		}
		private void BnPaint(object oSender, PaintEventArgs oArgs)
		{
			try
			{
				Control c = (oSender as Control);
				Image oIm = PRI_oIm[0];
				// The offsets are computed in integer division before they are converted to float,
				// so an odd gap such as 7 gives an offset of 3.
				float fX = (c.Width - oIm.Width) / 2;
				float fY = (c.Height - oIm.Height) / 2;
				oArgs.Graphics.DrawImage(oIm, new RectangleF(fX, fY, oIm.Width, oIm.Height));
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void CancelQuote(string sKey)
		{
			try
			{
				// On confirm, the pending edit is removed only when the user answers OK; a
				// declined cancel keeps it.
				if (PRI_bConfirm)
				{
					string sMessage;
					if (PRI_oOrders[sKey] == OBOrderType.AskQuote)
					{
						sMessage = "Cancel Quote?\nThis will cancel both sides.";
					}
					else
					{
						sMessage = "Cancel Quote?\nThis will cancel both sides.";
					}
					if (AppMain.pMessage(sMessage, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
					{
						PRI_oModQty.Remove(sKey);
						// Cancelling either side of a quote goes through QuoteManager by the quote
						// key.
						QuoteManager.CancelQuote(sKey);
					}
				}
				else
				{
					PRI_oModQty.Remove(sKey);
					QuoteManager.CancelQuote(sKey);
				}
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void PullOrder(string sKey)
		{
			try
			{
				if(string.IsNullOrEmpty(sKey))
				{
					return;
				}
				// OCO keys are checked first and are cancelled through the owner without any
				// confirmation.
				if(PRI_oOCO.ContainsKey(sKey))
				{
					PRI_oModQty.Remove(sKey);
					if (OnCancelOCO != null)
					{
						OnCancelOCO.Invoke(sKey);
					}
					return;
				}
				if (IsQuote(sKey))
				{
					CancelQuote(sKey);
					return;
				}
				else if (IsBrExit(sKey))
				{
					// Bracket-exit keys are never pulled from here.
					return;
				}
				// Orders that are no longer working are ignored.
				if (!AppMain.PUB_oOrderStore.IsWorking(sKey))
				{
					return;
				}
				if (PRI_bConfirm)
				{
					if (AppMain.pMessage("Pull order " + sKey + "?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
					{
						PRI_oModQty.Remove(sKey);
						// The pending edit is removed first, so a later ModifyAnyOrders does not
						// try to resize an order that has been pulled.
						CommonRRStub.PullSingleOrder(sKey, PRI_sWindowName);
					}
				}
				else
				{
					PRI_oModQty.Remove(sKey);
					CommonRRStub.PullSingleOrder(sKey, PRI_sWindowName);
				}
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void ModifyOrder(string sKey, decimal mNewQty)
		{
			try
			{
				if (string.IsNullOrEmpty(sKey))
				{
					return;
				}
				if (!PRI_oQty.ContainsKey(sKey))
				{
					return;
				}
				if (PRI_oQty[sKey] == mNewQty)
				{
					return;
				}
				// OCO rows and bracket exits are never resized.
				if (PRI_oOCO.ContainsKey(sKey))
				{
					return;
				}
				if (IsQuote(sKey))
				{
					// Quotes are resized through QuoteManager before the zero check below, so a
					// quote can be sent a quantity of 0, and PRI_oQty is not updated for it.
					QuoteManager.ModifyQuote(sKey, PRI_oOrders[sKey], mNewQty, null);
					return;
				}
				else if (IsBrExit(sKey))
				{
					return;
				}
				// A zero quantity is never sent for a normal order.
				if (mNewQty == 0)
				{
					return;
				}
				OrderRecord oOrder;
				if (!AppMain.PUB_oOrderStore.IsWorking(sKey))
				{
					return;
				}
				if (!AppMain.PUB_oOrderStore.Contains(sKey, out oOrder))
				{
					return;
				}
				// The new value is stored before it is sent, so a second call with the same
				// quantity returns early.
				PRI_oQty[sKey] = mNewQty;
				AppMain.PUB_oOmneConn.ModifyOrderQty(oOrder, mNewQty.ToString(), PRI_sWindowName);
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		public void ModifyAnyOrders()
		// Modify any orders which we've committed and previously modified.
		{
			try
			{
				int iCount = PRI_oModQty.Count;
				// A single pending change to 0 is dropped without a prompt; with several changes,
				// zeros pass on to ModifyOrder.
				if (iCount == 1 && PRI_oModQty.Values[0] == 0)
				{
					return;
				}
				//
				if (PRI_bConfirm)
				{
					// With confirmation on, several changes share one prompt, a single change
					// names its new quantity, and no changes return at once.
					if (iCount > 1)
					{
						if(AppMain.pMessage("Modify multiple orders?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
						{
							return;
						}
					}
					else if (iCount == 0 || AppMain.pMessage("Modify order quantity to " + PRI_oModQty.Values[0].ToString() + "?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
					{
						return;
					}
				}
				string sTag;
				// Rows are visited in list order and send their current box value, not the value
				// recorded in PRI_oModQty.
				for (int i = 0; i < PRI_oRows.Count; i++)
				{
					sTag = PRI_oRows[i].rNumeric.Tag as string;
					if (string.IsNullOrEmpty(sTag))
					{
						continue;
					}
					if (PRI_oModQty.ContainsKey(sTag))
					{
						ModifyOrder(sTag, PRI_oRows[i].rNumeric.Value);
					}
				}
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
		private void rLabelClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// This copies the label's text, so a quote row copies its display name and an OCO
				// row copies an empty string.
				Clipboard.SetDataObject((oSender as Control).Text);
			}
			catch (Exception ogEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(ogEx);
			}
		}
	}
}
