/*
 * Runs the quote board's keyboard shortcuts and context-menu commands: font and colour resets, row
 * copy and paste, order tickets and one-click orders, pulling working orders, and opening related
 * windows for the current contract. ProcessCmdKey maps each key to a Try method or helper, and its
 * bool result tells Windows Forms whether the key was consumed. The keyboard versions of several
 * actions first require the grid to have focus, while the menu handlers run the same work without
 * that check. The actions share form state: the grid's current and selected rows, whose Tag holds
 * a contract token or the marker "Invalid Symbol..", and the account key PRI_sAccKey kept beside
 * the accounts combo box. Most handlers catch exceptions and write them to the application log
 * instead of letting them reach the caller.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using com.prideren.omne.ose;
using Microsoft.VisualBasic;

namespace com.welteno.gallero
{
	public partial class QuoteBoard : TradableForm
	{
		#region RqCb members
		/// <summary>
		/// Menu version of the font reset, so it does not check grid focus. Selected rows are
		/// handled first and the current row after, because the current row need not be selected;
		/// when it is, it simply gets reset twice.
		/// </summary>
		private void MnuResetFontClick(object oSender, EventArgs oArgs)
		{
			try
			{
				for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
				{
					PRI_oGrid.SelectedRows[i].ResetFont();
					// After each reset the row's font is passed on through ApplyFontToMarketMode,
					// so anything it updates from the row's font follows the reset.
					ApplyFontToMarketMode(PRI_oGrid.SelectedRows[i]);
				}
				if (PRI_oGrid.CurrentRow != null)
				{
					PRI_oGrid.CurrentRow.ResetFont();
					ApplyFontToMarketMode(PRI_oGrid.CurrentRow);
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Keyboard version of the font reset. Returning false when the grid has no focus leaves
		/// Ctrl+Shift+T unhandled by this form, so the focused control still gets the key.
		/// </summary>
		private bool TryResetFont()
		{
			try
			{
				if (!PRI_oGrid.Focused)
				{
					return false;
				}
				for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
				{
					PRI_oGrid.SelectedRows[i].ResetFont();
					ApplyFontToMarketMode(PRI_oGrid.SelectedRows[i]);
				}
				if (PRI_oGrid.CurrentRow != null)
				{
					PRI_oGrid.CurrentRow.ResetFont();
					ApplyFontToMarketMode(PRI_oGrid.CurrentRow);
				}
				return true;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				// An exception still returns true, so the key counts as consumed even though the
				// reset failed partway.
				return true;
			}
		}

		private void MnuResetForeColorClick(object oSender, EventArgs oArgs)
		{
			try
			{
				for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
				{
					PRI_oGrid.SelectedRows[i].ResetForeColor();
				}
				if (PRI_oGrid.CurrentRow != null)
				{
					PRI_oGrid.CurrentRow.ResetForeColor();
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Same pattern as TryResetFont for the fore colour: no focus gives false, and success or a
		/// logged exception gives true.
		/// </summary>
		private bool TryResetForeColor()
		{
			try
			{
				if (!PRI_oGrid.Focused)
				{
					return false;
				}
				for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
				{
					PRI_oGrid.SelectedRows[i].ResetForeColor();
				}
				if (PRI_oGrid.CurrentRow != null)
				{
					PRI_oGrid.CurrentRow.ResetForeColor();
				}
				return true;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return true;
			}
		}

		/// <summary>
		/// Same pattern for the back colour, reached from Ctrl+Shift+K.
		/// </summary>
		private bool TryResetBackColor()
		{
			try
			{
				if (!PRI_oGrid.Focused)
				{
					return false;
				}
				for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
				{
					PRI_oGrid.SelectedRows[i].ResetBackColor();
				}
				if (PRI_oGrid.CurrentRow != null)
				{
					PRI_oGrid.CurrentRow.ResetBackColor();
				}
				return true;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return true;
			}
		}

		private void MnuResetBackColorClick(object oSender, EventArgs oArgs)
		{
			try
			{
				for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
				{
					PRI_oGrid.SelectedRows[i].ResetBackColor();
				}
				if (PRI_oGrid.CurrentRow != null)
				{
					PRI_oGrid.CurrentRow.ResetBackColor();
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		#endregion
		#region form events

		private void FrmKeyDown(object oSender, KeyEventArgs oArgs)
		{
		}

		/// <summary>
		/// Confirms and then pulls every working order of the board's account; sMethod is "Hotkey"
		/// or "Menu" and ends the reason text sent with the request.
		/// </summary>
		private void PullAllWO(string sMethod)
		{
			try
			{
				// Both the combo selection and the stored key must be present; otherwise the user
				// is sent to the accounts combo box and nothing is sent.
				if (PRI_oCbAccounts.SelectedItem == null || PRI_sAccKey == null)
				{
					AppMain.pMessage("Select an account");
					PRI_oCbAccounts.Select();
					PRI_oCbAccounts.Focus();
					return;
				}
				// The second button (Cancel) is the default, so pressing Enter on the prompt does
				// not pull anything.
				if (AppMain.pMessage("PULL all working orders for account: " + MainFrame.getAccountField(PRI_sAccKey, 24) + "? ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
				{
					// The reason text has the form window name, ", Cancel All, ", source, for
					// example "<window>, Cancel All, Hotkey".
					CommonRRStub.PullAllOrders(PRI_sAccKey, GetWindowName() + ", Cancel All, " + sMethod);
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Same flow as PullAllWO, but the confirmed request also exits all positions, and its
		/// reason text uses "Cncl All &amp; Fltn".
		/// </summary>
		private void PullAllWOAndExitPos(string sMethod)
		{
			try
			{
				if (PRI_oCbAccounts.SelectedItem == null || PRI_sAccKey == null)
				{
					AppMain.pMessage("Select an account");
					PRI_oCbAccounts.Select();
					PRI_oCbAccounts.Focus();
					return;
				}
				if (AppMain.pMessage("PULL all working orders and EXIT all positions for account: " + MainFrame.getAccountField(PRI_sAccKey, 24) + "? ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
				{
					CommonRRStub.PullAllOrdersAndExitAllPosition(PRI_sAccKey, GetWindowName() + ", Cncl All & Fltn, " + sMethod);
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		
		/// <summary>
		/// Show EZOrder window with the given order type
		/// </summary>
		/// <param name="sOrderType">Order type to be shown by default</param>
		/// <param name="sToken">Token for the selected contract</param>
		/// <param name="bIsBuy">Indicator to check whether the EZOrder window is for buy or sell</param>
		private bool ShowEZOrder(string sOrderType, string sToken, bool bIsBuy)
		{
			try
			{
				// Rows whose symbol could not be resolved carry the "Invalid Symbol.." tag, so
				// they never open a ticket.
				if (sToken == null || sToken == "Invalid Symbol..")
				{
					return false;
				}
				// A missing account blocks the ticket only when the login has no sIBID; with an
				// sIBID the ticket opens even with PRI_sAccKey still null.
				if (PRI_oCbAccounts.SelectedItem == null || PRI_sAccKey == null)
				{
					if (AppMain.PUB_oLoginDetails.sIBID == null)
					{
						AppMain.pMessage("Select an Account");
						PRI_oCbAccounts.Select();
						PRI_oCbAccounts.Focus();
						return false;
					}
				}
				string sPrice;
				// Buy and sell prefill the price from two different market fields of the token,
				// field 6 for buy and field 4 for sell.
				if (bIsBuy)
				{
					sPrice = MainFrame.getMarketField(sToken, 6);
				}
				else
				{
					sPrice = MainFrame.getMarketField(sToken, 4);
				}
				EZPlaceOrder oEZPlaceOrder = new EZPlaceOrder();
				oEZPlaceOrder.CloseAfter = true;
				// The max-show quantity goes in only when its check box is both visible and
				// checked; otherwise decimal.MinusOne is passed, as it is for the argument after
				// it.
				oEZPlaceOrder.Initialize(PRI_sAccKey, sOrderType, GetRealToken(sToken, null), PRI_oNmQty.Value, (PRI_oChkMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked) ? PRI_oNmMaxShowQty.Value : decimal.MinusOne, decimal.MinusOne, false, sPrice, null, PRI_oCbDuration.Text,
										 GetRoute(), bIsBuy, false, false, null, null, null, null, null, null,
										 GetVenueFromToken(sToken), GetWindowName(), TopMost);
				oEZPlaceOrder.SetAccounts(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as string);
				// The user tag is applied after SetAccounts and only when its check box is on.
				if (PRI_oChkUserTag.Checked)
				{
					oEZPlaceOrder.SetUserTag(PRI_oCbUserTag.Text);
				}
				oEZPlaceOrder.Show();
				return true;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return false;
			}
		}

		/// <summary>
		/// The checks run in a fixed order and the first match wins, so a configured hotkey that
		/// equals a fixed combination checked earlier never reaches its own action.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
		{
			try
			{
				// For user type "0" no shortcut on this form is handled, and base processing is
				// skipped as well.
				if (AppMain.PUB_oLoginDetails.sUserType == 0.ToString())
				{
					return false;
				}
				// The two pull hotkeys and Ctrl+Shift+O are tested before the current-row check,
				// so they work even when the grid has no current row.
				if (oKeyData == AppMain.PUB_oGlobalOptions.HotCancelWOKey && AppMain.PUB_oGlobalOptions.HotCancelWOEnabled)
				{
					PullAllWO("Hotkey");
					return true;
				}
				if (oKeyData == AppMain.PUB_oGlobalOptions.HotCancelWOAndExitKey && AppMain.PUB_oGlobalOptions.HotCancelWOAndExitEnabled)
				{
					PullAllWOAndExitPos("Hotkey");
					return true;
				}
				if (oKeyData == (Keys.O | Keys.Shift | Keys.Control))
				{
					return TryScreenDelta();
				}
				// Every key handled below needs a current row; without one the key goes straight
				// to base processing.
				Row oRow = PRI_oGrid.CurrentRow;
				if (oRow == null)
				{
					return base.ProcessCmdKey(ref oMsg, oKeyData);
				}
				if (oKeyData == (Keys.M | Keys.Shift | Keys.Control))
				{
					return TryRefData2();
				}
				// Key data holds the modifiers too, so plain Delete deletes the row while
				// Shift+Delete only clears it.
				if (oKeyData == Keys.Delete)
				{
					return DeleteRow();
				}
				if (oKeyData == (Keys.Delete | Keys.Shift))
				{
					return ClearRow();
				}
				if (oKeyData == (Keys.C | Keys.Control | Keys.Alt))
				{
					return TryCopy();
				}
				if (oKeyData == (Keys.V | Keys.Control))
				{
					return TryPaste();
				}
				if (oKeyData == (Keys.Insert | Keys.Shift))
				{
					return InsertRow(false);
				}
				if (oKeyData == Keys.Insert)
				{
					return InsertRow(true);
				}
				if (oKeyData == (Keys.D | Keys.Shift | Keys.Control))
				{
					return TryAdditionalInfo();
				}
				if (oKeyData == (Keys.T | Keys.Control))
				{
					return TryFont();
				}
				if (oKeyData == (Keys.I | Keys.Control))
				{
					return TryIBDash();
				}
				if (oKeyData == (Keys.B | Keys.Control))
				{
					return TryOB();
				}
				if (oKeyData == (Keys.P | Keys.Control))
				{
					return TryPA();
				}
				if (oKeyData == (Keys.O | Keys.Control))
				{
					return TryAO();
				}
				// Ctrl+H is the only branch that falls through on failure: when TryChart returns
				// false the key reaches base processing at the end.
				if (oKeyData == (Keys.H | Keys.Control))
				{
					if (TryChart())
					{
						return true;
					}
				}
				else if (oKeyData == (Keys.U | Keys.Control))
				{
					return TryOptions();
				}
				else if (oKeyData == (Keys.K | Keys.Control))
				{
					return TryBackColor();
				}
				else if (oKeyData == (Keys.R | Keys.Control))
				{
					return TryForeColor();
				}
				else if (oKeyData == (Keys.K | Keys.Shift | Keys.Control))
				{
					return TryResetBackColor();
				}
				else if (oKeyData == (Keys.R | Keys.Shift | Keys.Control))
				{
					return TryResetForeColor();
				}
				else if (oKeyData == (Keys.T | Keys.Shift | Keys.Control))
				{
					return TryResetFont();
				}
				else if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
				{
					return TryRowContextMenu();
				}
				else if (oKeyData == Keys.Return)
				{
					// Return is consumed whenever the grid has focus, including while PRI_oTxtGp
					// is focused, which stops the grid acting on it; with the grid unfocused it
					// goes to base processing.
					if (PRI_oGrid.Focused)
					{
						if (!PRI_oTxtGp.Focused)
						{
							// A text row opens the in-place text box over the row, while any other
							// row opens the order book.
							TextRow oTextRow = oRow as TextRow;
							if (oTextRow != null)
							{
								PositionTextBox(oTextRow);
							}
							else
							{
								ShowOrderBook();
							}
						}
						return true;
					}
				}
				else if (oKeyData == (Keys.F | Keys.Shift | Keys.Control))
				{
					ShowAddContract(oRow);
					return true;
				}
				else if (oKeyData == AppMain.PUB_oGlobalOptions.HotBuyLimKey && AppMain.PUB_oGlobalOptions.HotBuyLimEnabled)
				{
					return ShowEZOrder("L", oRow.Tag as string, true);
				}
				else if (oKeyData == AppMain.PUB_oGlobalOptions.HotSellLimKey && AppMain.PUB_oGlobalOptions.HotSellLimEnabled)
				{
					return ShowEZOrder("L", oRow.Tag as string, false);
				}
				else if (oKeyData == AppMain.PUB_oGlobalOptions.HotBuyMktKey && AppMain.PUB_oGlobalOptions.HotBuyMktEnabled)
				{
					return ShowOneClickOrder("M", oRow.Tag as string, true, "Buy Market, Hotkey");
				}
				else if (oKeyData == AppMain.PUB_oGlobalOptions.HotSellMktKey && AppMain.PUB_oGlobalOptions.HotSellMktEnabled)
				{
					return ShowOneClickOrder("M", oRow.Tag as string, false, "Sell Market, Hotkey");
				}
				return base.ProcessCmdKey(ref oMsg, oKeyData);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				// A failing handler still reports the key as handled.
				return true;
			}
		}

		/// <summary>
		/// Flips the visibility of the GDHUIDELTA column on each Ctrl+Shift+O press.
		/// </summary>
		private bool TryScreenDelta()
		{
			try
			{
				PRI_oGrid.Columns[GDHUIDELTA].Visible = !PRI_oGrid.Columns[GDHUIDELTA].Visible;
				return true;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return false;
			}
		}

		/// <summary>
		/// Builds the text "&lt;field 1&gt;&lt;separator&gt;&lt;field 0&gt;" from the token's
		/// market record. It returns null for an empty or invalid token, for a token missing from
		/// the market store, and for any exception, which is swallowed without logging.
		/// </summary>
		public string GetAltValue(string sToken)
		{
			try
			{
				MarketRecord oMarketRecord;
				if (string.IsNullOrEmpty(sToken) || sToken == "Invalid Symbol..")
				{
					return null;
				}
				if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
				{
					return null;
				}
				return oMarketRecord.Get(1) + AppMain.PUB_oGlobalOptions.SymbolSeparator + oMarketRecord.Get(0);
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Opens a RefData window for the current row's contract. The name comes from GetAltValue
		/// when the token is known to the market store, and otherwise from the row's "Contract
		/// Name" cell.
		/// </summary>
		private bool TryRefData2()
		{
			try
			{
				string symbol, exchange;
				if (PRI_oGrid.CurrentRow == null)
				{	
					return false;
				}
				// Text rows are not CellRows, so they end here with false.
				CellRow oRow = PRI_oGrid.CurrentRow as CellRow;
				if (oRow == null)
				{
					return false;
				}
				string sContractName = GetAltValue(oRow.Tag as string);
				if (sContractName == null)
				{
					sContractName = oRow.Cells["Contract Name"].Value as string;
				}
				if (string.IsNullOrEmpty(sContractName))
				{
					return false;
				}
				// RefData opens only when ProcessSymbolExchangePair returns false, with a token
				// rebuilt by AppMain.generateToken from the exchange and symbol it wrote out.
				if (!ProcessSymbolExchangePair(sContractName, out symbol, out exchange))
				{
					RefData oRefData2 = new RefData(AppMain.generateToken(exchange, symbol));
					oRefData2.Owner = this;
					oRefData2.Show();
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

		/// <summary>
		/// Stores the raw key first and then selects the formatted account id in the combo box; if
		/// the formatted id is not in the list, the stored key still changes.
		/// </summary>
		public void SelectAccount(string sAccKey)
		{
			try
			{
				PRI_sAccKey = sAccKey;
				PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(sAccKey);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Shows the grid context menu from the keyboard, anchored at the current cell's top-left
		/// corner, or at the row's top edge just right of the row selector when there is no current
		/// cell.
		/// </summary>
		private bool TryRowContextMenu()
		{
			try
			{
				if (!PRI_oGrid.Focused)
				{
					return false;
				}
				Row oRow = PRI_oGrid.CurrentRow;
				if (oRow == null)
				{
					return false;
				}
				Cell oCell = PRI_oGrid.CurrentCell;
				if (oCell != null)
				{
					ShowGridMenu(new Point(oCell.Bounds.X, oCell.Bounds.Y));
				}
				else
				{
					ShowGridMenu(new Point(oRow.RowSelector.Bounds.Width, oRow.Bounds.Y));
				}
				return true;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return true;
			}
		}
		private void MnuOrderBookClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				ShowOrderBook();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Keyboard path to the order book; ShowOrderBook's own result becomes the key-handled
		/// result.
		/// </summary>
		private bool TryOB()
		{
			try
			{
				if (!PRI_oGrid.Focused)
				{
					return false;
				}
				return ShowOrderBook();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}

		private void MnuAddContractClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				ShowAddContract(PRI_oGrid.CurrentRow);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		/// <summary>
		/// Opens one RefData window for each selected value row with a real token, so selecting
		/// three resolved rows opens three windows; text rows and unresolved rows are skipped.
		/// </summary>
		private void MnuAdditionalInfoClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				// Nothing opens unless there is both a selection and a current row.
				if (PRI_oGrid.SelectedRows.Count == 0 || PRI_oGrid.CurrentRow == null)
				{
					return;
				}
				CellRow oCellRow;
				RefData oRefData;
				string sToken;
				for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
				{
					oCellRow = PRI_oGrid.SelectedRows[i] as CellRow;
					{
						if (oCellRow != null && oCellRow.Tag != null)
						{
							sToken = oCellRow.Tag as string;
							if (sToken != "Invalid Symbol..")
							{
								oRefData = new RefData(sToken);
								oRefData.Owner = this;
								oRefData.Show();
							}
						}
					}
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Keyboard version that opens RefData for the current row only, and only with focus and a
		/// real token.
		/// </summary>
		private bool TryAdditionalInfo()
		{
			try
			{
				if (!PRI_oGrid.Focused)
				{
					return false;
				}
				if (PRI_oGrid.CurrentRow == null)
				{
					return false;
				}
				if (PRI_oGrid.CurrentRow.Tag == null)
				{
					return false;
				}
				// The direct cast throws for a non-string Tag; that exception is logged and the
				// method returns true.
				if ((string)PRI_oGrid.CurrentRow.Tag == "Invalid Symbol..")
				{
					return false;
				}
				RefData oRefData = new RefData((string)PRI_oGrid.CurrentRow.Tag);
				oRefData.Owner = this;
				oRefData.Show();
				return true;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return true;
			}
		}

		/// <summary>
		/// Retunes the quantity and max-show inputs and the duration list whenever the current row
		/// changes. Rows that are not CellRows leave them as they were.
		/// </summary>
		private void GdCurrentRowChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				CellRow oCellRow = PRI_oGrid.CurrentRow as CellRow;
				if (oCellRow != null)
				{
					string sToken = (string)oCellRow.Tag;
					// An empty or unresolved token resets both inputs to 0 decimals with a step of
					// 1 and passes null to AssignDuration.
					if (MainFrame.IsEmpty(sToken) || sToken == "Invalid Symbol..")
					{
						PRI_oNmQty.SetDecimals(0, decimal.One);
						PRI_oNmMaxShowQty.SetDecimals(0, decimal.One);
						AssignDuration(null);
						return;
					}
					MarketRecord oMarketRecord;
					if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
					{
						PRI_oNmQty.SetDecimals(0, decimal.One);
						PRI_oNmMaxShowQty.SetDecimals(0, decimal.One);
						AssignDuration(null);
						return;
					}
					// Durations follow the record's RealExchange.
					AssignDuration(oMarketRecord.RealExchange);
					// Equity contracts with a volume increment of 1 step by 100: with VolPrecision
					// 0 the spinners move 0, 100, 200. Anything else uses the record's own values,
					// for example increment 0.01 with precision 2.
					if (oMarketRecord.VolIncrement == decimal.One && oMarketRecord.Get(29) == "Equity")
					{
						PRI_oNmQty.SetDecimals(oMarketRecord.VolPrecision, new decimal(100));
						PRI_oNmMaxShowQty.SetDecimals(oMarketRecord.VolPrecision, new decimal(100));
					}
					else
					{
						PRI_oNmQty.SetDecimals(oMarketRecord.VolPrecision, oMarketRecord.VolIncrement);
						PRI_oNmMaxShowQty.SetDecimals(oMarketRecord.VolPrecision, oMarketRecord.VolIncrement);
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		#endregion
		#region methods
		/// <summary>
		/// Callback of a symbol search. The context is a HeaderRows index: a negative value asks
		/// for a new row at its absolute position, and a non-negative value names an existing row.
		/// Because 0 is non-negative, a new row cannot be asked for at index 0.
		/// </summary>
		private void OnSymbolSearch(string sToken, object oContext)
		{
			try
			{
				// The result can arrive after the form is closing, so a disposed form or a grid
				// without a handle ignores it.
				if (!PRI_oGrid.IsHandleCreated || IsDisposed || Disposing)
				{
					return;
				}
				if (!(oContext is int))
				{
					return;
				}
				int iContext = (int)oContext;
				CellRow oCellRow = null;
				bool bNew = false;
				if (iContext < 0)
				{
					bNew = true;
					iContext = -iContext;
					oCellRow = new CustomValueRow();
					// A position beyond the end appends instead: context -3 with 2 header rows
					// adds the new row at the end, while -1 with 5 rows inserts it at index 1.
					if (PRI_oGrid.HeaderRows.Count <= iContext)
					{
						PRI_oGrid.HeaderRows.Add(oCellRow);
					}
					else
					{
						PRI_oGrid.HeaderRows.Insert(iContext, oCellRow);
					}
					// Events are attached and EndEdit is called before the row is filled.
					ApplyEvents(oCellRow);
					oCellRow.EndEdit();
				}
				else if (PRI_oGrid.HeaderRows.Count > iContext)
				{
					oCellRow = PRI_oGrid.HeaderRows[iContext] as CellRow;
				}
				if (oCellRow == null)
				{
					return;
				}
				// A failed search marks the row as "Invalid Symbol..", which the other actions
				// here treat as not tradable. A row just created for the search stays in the grid
				// with that tag.
				if (sToken == null)
				{
					oCellRow.Tag = "Invalid Symbol..";
					return;
				}
				if (!bNew)
				{
					// An existing row is left alone when ProcessCmdKey's IsOriginallyEmpty holds
					// for its contract name or when it already has a token, so a late result
					// cannot overwrite a resolved row.
					if (MainFrame.IsOriginallyEmpty(oCellRow.Cells["Contract Name"].Value as string) || oCellRow.Tag != null)
					{
						return;
					}
				}
				// PopulateRow fills the row from the token, and AddToTagList then records the
				// token against the row.
				PopulateRow(sToken, oCellRow);
				AddToTagList(sToken, oCellRow);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Pastes rows copied by TryCopy. The primary DragDropData and its AdditionalRows are
		/// inserted in order from the current row's index, which pushes the current row down. With
		/// the current row at index 4 and three rows on the clipboard, they land at 4, 5 and 6 and
		/// the old row moves to 7.
		/// </summary>
		private bool TryPaste()
		{
			try
			{
				if (!PRI_oGrid.Focused)
				{
					return false;
				}


				System.Windows.Forms.IDataObject oData;
				DragDropData oDragData;
				Row oRow = PRI_oGrid.CurrentRow;
				if (oRow == null)
				{
					return false;
				}
				// Only this form's DragDropData type is accepted; any other clipboard content
				// returns false and leaves the grid unchanged.
				if ((oData = Clipboard.GetDataObject()) == null)
				{
					return false;
				}

				if (!oData.GetDataPresent(typeof(DragDropData)))
				{
					return false;
				}
				oDragData = oData.GetData(typeof(DragDropData)) as DragDropData;
				Row oNewRow;
				ArrayList oRows = new ArrayList();
				ArrayList oAdditionalRows;
				int iCurrentIndex = GetIndex(oRow);
				// The old selection is cleared so that afterwards exactly the pasted rows are
				// selected.
				PRI_oGrid.SelectedRows.Clear();
				oRows.Add(oDragData);
				if ((oAdditionalRows = oDragData.AdditionalRows) != null)
				{
					for (int i = 0; i < oAdditionalRows.Count; i++)
					{
						oRows.Add(oAdditionalRows[i]);
					}
				}
				for (int i = 0; i < oRows.Count; i++)
				{
					oDragData = oRows[i] as DragDropData;
					if (!oDragData.TextRow)
					{
						oNewRow = new CustomValueRow();
					}
					else
					{
						oNewRow = new CustomTextRow(true);
					}
					PRI_oGrid.HeaderRows.Insert(iCurrentIndex++, oNewRow);
					ApplyEvents(oNewRow);
					// Color.Empty means no colour was copied, so the new row keeps its default;
					// the font is copied only when IsFontPresent is set.
					if (oDragData.BackColor != System.Drawing.Color.Empty)
					{
						oNewRow.BackColor = oDragData.BackColor;
					}
					if (oDragData.ForeColor != System.Drawing.Color.Empty)
					{
						oNewRow.ForeColor = oDragData.ForeColor;
					}
					if (oDragData.IsFontPresent)
					{
						oNewRow.Font = oDragData.GetFont();
						ApplyFontToMarketMode(oNewRow);
					}
					if (oDragData.TextRow)
					{
						((TextRow)oNewRow).Text = oDragData.EnteredSym;
					}
					else
					{
						// Value rows are rebuilt from the copied symbol, exchange, entered text
						// and token through ProcessSymbol, not copied cell by cell.
						ProcessSymbol(oNewRow as CellRow, oDragData.Symbol, oDragData.Exchange, oDragData.EnteredSym, oDragData.Token as string);
					}
					PRI_oGrid.SelectedRows.Add(oNewRow);
				}
				return true;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}

		private void MnuPasteClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				TryPaste();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Puts the DragDropData built by GetDragData on the clipboard. Passing true keeps the data
		/// there after the application exits.
		/// </summary>
		private bool TryCopy()
		{
			try
			{
				if (!PRI_oGrid.Focused)
				{
					return false;
				}
				DragDropData oData;
				if ((oData = GetDragData()) == null)
				{
					return false;
				}
				Clipboard.SetDataObject(oData, true);
				return true;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return true;
			}
		}
		private void MnuCopyClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				TryCopy();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Prepares the context menu each time it opens.
		/// </summary>
		private void MnuGdPopup(object oSender, System.ComponentModel.CancelEventArgs oArgs)
		{
			try
			{
				System.Windows.Forms.IDataObject oClipData = Clipboard.GetDataObject();
				// When pasteable data is on the clipboard, Paste is enabled and the method returns
				// before the column-colour items are touched.
				if (oClipData != null && oClipData.GetDataPresent(typeof(DragDropData)))
				{
					PRI_oMnuPaste.Enabled = true;
					return;
				}
				PRI_oMnuPaste.Enabled = false;
				// The column-colour submenu appears only for user-defined ColumnEx columns; the
				// null-conditional lets a missing current cell hide it.
				ColumnEx oColumn = PRI_oGrid.CurrentCell?.ParentColumn as ColumnEx;
				if (oColumn != null && oColumn.UserDefined)
				{
					PRI_oMnuCC.Visible = true;
					PRI_oMnuSepCCol.Visible = true;
					if (PRI_oGrid.CurrentCell?.Value != null)
					{
						// The check marks show whether colours are already stored in
						// PRI_oUserData2 for the current cell. The item texts quote the cell
						// value, as in "Forecolor 'ABC'".
						SvColumnData oData = PRI_oGrid.GetUserData(PRI_oUserData2, PRI_oGrid.CurrentCell);
						PRI_oMnuCCForeColTxt.Text = "Forecolor '" + PRI_oGrid.CurrentCell?.Value + "'";
						PRI_oMnuCCForeColTxt.Checked = oData != null && oData[SvColumnDataPos.ForeColor] != null;
						PRI_oMnuCCBackColTxt.Text = "Backcolor '" + PRI_oGrid.CurrentCell?.Value + "'";
						PRI_oMnuCCBackColTxt.Checked = oData != null && oData[SvColumnDataPos.BackColor] != null;
						PRI_oMnuCCForeColTxt.Enabled = true;
						PRI_oMnuCCBackColTxt.Enabled = true;
						PRI_oMnuCCResetForeCol.Enabled = true;
						PRI_oMnuCCResetBackCol.Enabled = true;
					}
					else
					{
						PRI_oMnuCCForeColTxt.Text = "Forecolor";
						PRI_oMnuCCBackColTxt.Text = "Backcolor";
						PRI_oMnuCCForeColTxt.Enabled = false;
						PRI_oMnuCCBackColTxt.Enabled = false;
						PRI_oMnuCCResetForeCol.Enabled = false;
						PRI_oMnuCCResetBackCol.Enabled = false;
					}
				}
				else
				{
					PRI_oMnuCC.Visible = false;
					PRI_oMnuSepCCol.Visible = false;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// The four order menu handlers pass the current row's token. If there is no current row,
		/// the member access throws and the exception is only logged.
		/// </summary>
		private void MnuBuyLimitClick(object oSender, EventArgs oArgs)
		{
			try
			{
				ShowEZOrder("L", (PRI_oGrid.CurrentRow as GridElement).Tag as string, true);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuSellLimitClick(object oSender, EventArgs oArgs)
		{
			try
			{
				ShowEZOrder("L", (PRI_oGrid.CurrentRow as GridElement).Tag as string, false);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuBuyMarketClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// The last argument labels the source, "Menu" here against "Hotkey" in
				// ProcessCmdKey, in the order log line.
				ShowOneClickOrder("M", (PRI_oGrid.CurrentRow as GridElement).Tag as string, true, "Buy Market, Menu");
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuSellMarketClick(object oSender, EventArgs oArgs)
		{
			try
			{
				ShowOneClickOrder("M", (PRI_oGrid.CurrentRow as GridElement).Tag as string, false, "Sell Market, Menu");
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuCancelAllClick(object oSender, EventArgs oArgs)
		{
			try
			{
				PullAllWO("Menu");
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuCancelAllCloseClick(object oSender, EventArgs oArgs)
		{
			try
			{
				PullAllWOAndExitPos("Menu");
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuAOClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryAO();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuPAClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryPA();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuIBDashClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryIBDash();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuOptionsClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryOptions();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuTimeBarClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryChart();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuMRVClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryRefData2();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuClearClick(object oSender, EventArgs oArgs)
		{
			try
			{
				ClearRow();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		/// <summary>
		/// Trade history, order flow and trading schedule need a current token. The first two also
		/// need a market record, whose fields 1 and 0 open the window.
		/// </summary>
		private void MnuTradeHistoryClick(object oSender, EventArgs oArgs)
		{
			try
			{
				MarketRecord oRecord;
				string sToken = GetCurrentToken();
				if (sToken != null && AppMain.PUB_oMarketStore.Contains(sToken, out oRecord))
				{
					new TradeHistory(oRecord.Get(1), oRecord.Get(0), null, Attached).Show();
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuOrderFlowClick(object oSender, EventArgs oArgs)
		{
			try
			{
				MarketRecord oRecord;
				string sToken = GetCurrentToken();
				if (sToken != null && AppMain.PUB_oMarketStore.Contains(sToken, out oRecord))
				{
					new OrderFlow(oRecord.Get(1), oRecord.Get(0), PRI_sAccKey, Attached).Show();
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuTradingSchClick(object oSender, EventArgs oArgs)
		{
			try
			{
				string sToken = GetCurrentToken();
				if (sToken != null)
				{
					new TradingSchedule(sToken).Show();
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuCustomStrategiesClick(object oSender, EventArgs oArgs)
		{
			try
			{
				new Strategies(PRI_sAccKey, Attached).Show();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		/// <summary>
		/// The four column-colour handlers pass PRI_oUserData2 by ref, so the grid's methods can
		/// replace the stored object as well as change it.
		/// </summary>
		private void MnuForeColorTextClick(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oGrid.MnuForeColorTextClick(ref PRI_oUserData2);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuBackColorTextClick(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oGrid.MnuBackColorTextClick(ref PRI_oUserData2);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuResetColForeColorClick(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oGrid.MnuResetColForeColorClick(ref PRI_oUserData2);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuResetColBackColorClick(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oGrid.MnuResetColBackColorClick(ref PRI_oUserData2);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		/// <summary>
		/// The check follows the separators flag, and every row is redrawn with it.
		/// </summary>
		private void MnuSepVolClick(object oSender, EventArgs oArgs)
		{
			try
			{
				SetSeparators();
				PRI_oMnuShowSepVol.Checked = PRI_bSeparators;
				// HandleTimer runs after the flag and check mark are updated.
				HandleTimer();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		/// <summary>
		/// Always reports the key as handled, also when the window fails to open.
		/// </summary>
		private bool TryAO()
		{
			try
			{
				new ActualOrders(PRI_sAccKey, Attached).Show();
				return true;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}

		/// <summary>
		/// With an account set, the position of the current contract is preselected.
		/// </summary>
		private bool TryPA()
		{
			try
			{
				PerformanceAnalysis oPA = new PerformanceAnalysis(Attached);
				string sToken = GetCurrentToken();
				if (PRI_sAccKey != null && sToken != null)
				{
					// The position is keyed by the account key followed directly by the token.
					oPA.SetSelectablePosition(PRI_sAccKey + sToken);
				}
				oPA.Show();
				return true;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}

		/// <summary>
		/// The dashboard of the board's account, else of the logged-in user's IB.
		/// </summary>
		private bool TryIBDash()
		{
			try
			{
				string sIBID;
				if (PRI_sAccKey != null)
				{
					// The account's field 6 is used as the ID; the login's sIBID is used only when
					// no account is set.
					sIBID = MainFrame.getAccountField(PRI_sAccKey, 6);
				}
				else
				{
					sIBID = AppMain.PUB_oLoginDetails.sIBID;
				}
				IBDash oIBDash = new IBDash(sIBID, Attached);
				if (PRI_sAccKey != null)
				{
					oIBDash.SetAccountSelection(PRI_sAccKey);
				}
				oIBDash.Show();
				return true;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}

		/// <summary>
		/// The options board of the current contract's underlying (field 81 when present, with the
		/// expiry in field 65).
		/// </summary>
		private bool TryOptions()
		{
			try
			{
				string sUndSymbol = string.Empty;
				string sSymbol = string.Empty;
				string sExpiry = null;
				MarketRecord oRecord;
				string sToken = GetCurrentToken();
				if (sToken != null && AppMain.PUB_oMarketStore.Contains(sToken, out oRecord))
				{
					sUndSymbol = oRecord.Get(81);
					// An empty field 81 falls back to field 1 and leaves the expiry null.
					if (sUndSymbol.Length == 0)
					{
						sUndSymbol = oRecord.Get(1);
					}
					else
					{
						sExpiry = oRecord.Get(65);
					}
					sSymbol = oRecord.Get(0);
				}
				// With no current contract both parts stay empty, so the board gets only the
				// separator character.
				EquityOptions oMain = new EquityOptions(sUndSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + sSymbol, PRI_sAccKey, Attached);
				oMain.SetExpiry(sExpiry);
				oMain.Show();
				return true;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}

		/// <summary>
		/// False when no contract is current, so Ctrl+H goes on to the base handling.
		/// </summary>
		private bool TryChart()
		{
			try
			{
				string sToken = GetCurrentToken();
				if (sToken == null)
				{
					return false;
				}
				return AppMain.PUB_oMainFrame.ShowTimeBar(sToken, PRI_sAccKey, Attached);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}

		/// <summary>
		/// A market order at once for the row's contract, through the same send-or-ticket split as
		/// the other order paths; sMethod names the source in the log.
		/// </summary>
		private bool ShowOneClickOrder(string sOrderType, string sToken, bool bIsBuy, string sMethod)
		{
			try
			{
				if (sToken == null || sToken == "Invalid Symbol..")
				{
					return false;
				}
				// Unlike ShowEZOrder there is no sIBID fallback: an account is always required
				// before anything is sent.
				if (PRI_oCbAccounts.SelectedItem == null || PRI_sAccKey == null)
				{
					AppMain.pMessage("Select an Account");
					PRI_oCbAccounts.Select();
					PRI_oCbAccounts.Focus();
					return false;
				}
				OmneConnDetails.LogIfEnabled(GetWindowName() + ", " + sMethod);
				// The price is passed as an empty string, as this is a market order.
				ShowConfirmOrder(sOrderType, string.Empty, GetRealToken(sToken, null), bIsBuy);
				return true;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}

		/// <summary>
		/// Get the current market price
		/// </summary>
		private string GetMarketLimitPrice(string sToken, bool bBuy)
		{
			string sPrice;
			try
			{
				if (bBuy)
				{
					sPrice = MainFrame.getMarketField(sToken, 6);
				}
				else
				{
					sPrice = MainFrame.getMarketField(sToken, 4);
				}
				// An empty price shows a message and returns null; otherwise the value is put into
				// the contract's tick format by CalTick.GetInTickFormat.
				if (MainFrame.IsEmpty(sPrice))
				{
					AppMain.pMessage("Limit price not available");
					return null;
				}
				return CalTick.GetInTickFormat(sToken, sPrice);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return null;
			}
		}
		#endregion
	}
}
