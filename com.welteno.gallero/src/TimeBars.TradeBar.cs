/*
 * Runs the trade bar of a chart window: it routes chart order requests to order placement, runs a
 * One Cancels All mode that collects confirmed orders, and lays out the trade and account panels.
 * HandleOrders takes a price from GetPrice or from the caller and passes it to PlaceOneClickOrder,
 * ShowPlaceOrder, ShowStopOrder or ShowTouchOrder. Each of these checks symbol, account, duration,
 * quantity and bracket. It then either opens a confirmation dialog through an overload or sets up
 * the shared AppMain.PUB_oConfirmOrder and places the order. While PRI_bOCO is set, they subscribe
 * OnOCOConfirm, which stores confirmed orders in PRI_oOCO; BnSubmitOCOClick later sends that
 * collection as one request and empties it. Most methods catch any exception and pass it to the
 * common log.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
	{
		/// <summary>
		/// Switches OCO mode on or off using PRI_bOCO. Switching on needs a selected account and a
		/// quantity other than zero. If either is missing, it shows a message, opens the matching
		/// picker and leaves the mode off. Switching off restores the controls, stops the blinking,
		/// closes owned OCO confirm windows and drops every collected order.
		/// </summary>
		private void EnDisOCO()
		{
			try
			{
				if (!PRI_bOCO)
				{
					if (PRI_oCbAccounts.SelectedItem == null)
					{
						AppMain.pMessage("Select an Account");
						SelectAccount();
					}
					else if (PRI_oNuQty.Value == decimal.Zero)
					{
						AppMain.pMessage("Ensure that the Order Size is greater than zero");
						ToggleQty();
					}
					else
					{
						// The account and quantity controls stay locked while orders are
						// collected, because the submit step sends the whole group under the
						// single PRI_sAccKey.
						PRI_oBnOCO.BackColor = Color.LimeGreen;
						PRI_bOCO = true;
						PRI_oBnLink.Enabled = false;
						PRI_oLblAcc.Enabled = false;
						PRI_oCbAccounts.Enabled = false;
						PRI_oLblAcc.Enabled = false;
						PRI_oGpQty.Enabled = false;
						PRI_oLblQty.Enabled = false;
						// A count of 0 shows "One Cancels 0". Submit stays disabled until
						// OnOCOConfirm holds two orders.
						UpdateOCOGroupText(0);
						EnDisOCOAnimation(true);
						if (PRI_bBracket)
						{
							EnDisBracket();
						}
					}
				}
				else
				{
					PRI_bOCO = false;
					PRI_oBnLink.Enabled = true;
					PRI_oBnOCO.BackColor = Color.IndianRed;
					PRI_oLblAcc.Enabled = true;
					PRI_oCbAccounts.Enabled = true;
					PRI_oLblAcc.Enabled = true;
					PRI_oGpQty.Enabled = true;
					PRI_oLblQty.Enabled = true;
					EnDisSubmit(false);
					EnDisOCOAnimation(false);
					UpdateOCOGroupText(-1);
					// Closes each owned form that reports IsOCO. After a close, i is stepped back
					// so the next pass reads OwnedForms again at the same index.
					IOCOConfirm iococonfirm = null;
					for (int i = 0; i < OwnedForms.Length; i++)
					{
						iococonfirm = (OwnedForms[i] as IOCOConfirm);
						if (iococonfirm != null && iococonfirm.IsOCO())
						{
							OwnedForms[i].Close();
							i--;
						}
					}
					// Passing false removes only the row from the order view. The collection is
					// cleared once after the loop, so Keys keeps its indexes while the loop runs.
					for (int i = 0; i < PRI_oOCO.Count; i++)
					{
						RemoveOCOOrder(PRI_oOCO.Keys[i], false);
					}
					PRI_oOCO.Clear();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Sets the OCO button text from a count. -1 means the mode is off and gives "One Cancels
		/// All". Any other value is shown as a number: 3 gives "One Cancels 3" and 0 gives "One
		/// Cancels 0".
		/// </summary>
		private void UpdateOCOGroupText(int iCount)
		{
			try
			{
				if (iCount == -1)
				{
					PRI_oBnOCO.Text = "One Cancels All";
				}
				else if (iCount == 1)
				{
					PRI_oBnOCO.Text = "One Cancels 1";
				}
				else
				{
					PRI_oBnOCO.Text = "One Cancels " + iCount.ToString();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Receives an order that the confirm object reports while OCO mode is on. It stores the
		/// order under the value of its field 68. On a duplicate key, it makes a new key from the
		/// current ticks plus the stored count: ticks T with two entries gives the decimal string
		/// of T+2. The new key is written into fields 68 and 97, so the record matches its key.
		/// </summary>
		private void OnOCOConfirm(OrderRecord oOrder)
		{
			try
			{
				// With no collection there is nowhere to store the order, so nothing changes.
				if (PRI_oOCO == null)
				{
					return;
				}
				string text = oOrder.Get(68);
				if (PRI_oOCO.ContainsKey(text))
				{
					text = (DateTime.Now.Ticks + PRI_oOCO.Count).ToString();
					oOrder.Set(68, text);
					oOrder.Set(97, text);
					PRI_oOCO.Add(text, oOrder);
				}
				else
				{
					PRI_oOCO.Add(text, oOrder);
				}
				// The order view update is queued with BeginInvoke onto the form's thread rather
				// than awaited. It uses the final key held in text.
				BeginInvoke(new Action(delegate()
				{
					UpdateOrders(text, TimeBars.Operation.Add, true, oOrder);
				}));
				// Submit needs at least two orders, since one order has nothing to cancel.
				if (PRI_oOCO.Count > 1)
				{
					EnDisSubmit(true);
				}
				else
				{
					EnDisSubmit(false);
				}
				UpdateOCOGroupText(PRI_oOCO.Count);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// With bClearFromMainStore true, the order leaves PRI_oOCO and the submit state and label
		/// are recomputed. With false, only its row leaves the order view; this suits callers that
		/// clear the whole collection themselves.
		/// </summary>
		private void RemoveOCOOrder(string sKey, bool bClearFromMainStore)
		{
			try
			{
				if (bClearFromMainStore)
				{
					PRI_oOCO.Remove(sKey);
					if (PRI_oOCO.Count < 2)
					{
						EnDisSubmit(false);
					}
					UpdateOCOGroupText(PRI_oOCO.Count);
				}
				UpdateOrders(sKey, TimeBars.Operation.Remove, true, null);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Sends every collected order as one request. An empty collection only shows a message.
		/// The OK/Cancel question appears only when order confirmation is checked, and Cancel
		/// changes nothing.
		/// </summary>
		private void BnSubmitOCOClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oOCO.Count == 0)
				{
					AppMain.pMessage("No OCO orders to send");
				}
				else if (!Def.PRI_oChkOrderConfirm.Checked || AppMain.pMessage("Submit One Cancels All Order?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
					OMNM omnm;
					// SetupOCOOrder1 creates the request omnm for the account. Each SetupOCOOrder2
					// call below adds one order's fields to it under that order's collection key.
					AppMain.PUB_oOmneConn.SetupOCOOrder1(PRI_sAccKey, "FOCCA", out omnm);
					for (int i = 0; i < PRI_oOCO.Count; i++)
					{
						string text = PRI_oOCO.Keys[i];
						OrderRecord orderRecord = PRI_oOCO.Values[i];
						AppMain.PUB_oOmneConn.SetupOCOOrder2(text, orderRecord.Get(40), orderRecord.Get(63), orderRecord.Get(7), orderRecord.Get(30), orderRecord.Get(35), orderRecord.Get(28), orderRecord.Get(19), orderRecord.Get(25), orderRecord.Get(108), orderRecord.Get(170), orderRecord.Get(175), orderRecord.Get(23), orderRecord.Get(29), orderRecord.Get(87), orderRecord.Get(88), orderRecord.Get(89), orderRecord.Get(90), "dni", orderRecord.Get(99), orderRecord.Get(109), orderRecord.Get(110), orderRecord.Get(127), orderRecord.Get(138), orderRecord.Get(139), orderRecord.Get(155), orderRecord.Get(148), omnm);
						// For a read-only user, orders are not added to the order store and the
						// request is not sent. The message appears once after the loop, but rows
						// are still removed from the view.
						if (!AppMain.PUB_oLoginDetails.bReadOnlyUser)
						{
							orderRecord.Set(27, "waiting for infrastructure acknowledgement");
							AppMain.PUB_oOrderStore.Add(text, orderRecord);
						}
						RemoveOCOOrder(text, false);
					}
					if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
					{
						AppMain.pMessage("Read Only User");
					}
					else
					{
						AppMain.PUB_oOmneConn.putINTRequest(omnm, OrderRRStub.RqCB, null);
					}
					// The collection is cleared only after the loop, so Keys and Values keep the
					// same indexes while they are read.
					PRI_oOCO.Clear();
					IOCOConfirm iococonfirm = null;
					// Unlike switching the mode off, this closes only owned OCO forms that are
					// visible.
					for (int j = 0; j < OwnedForms.Length; j++)
					{
						iococonfirm = (OwnedForms[j] as IOCOConfirm);
						if (iococonfirm != null && iococonfirm.IsOCO() && OwnedForms[j].Visible)
						{
							OwnedForms[j].Close();
							j--;
						}
					}
					// OCO mode stays on after a submit. The label returns to 0 so the next group
					// can be collected.
					EnDisSubmit(false);
					UpdateOCOGroupText(0);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Starts or stops the timer that makes the submit button blink. Stopping also puts the
		/// SUBMIT text back, so the button is not left blank mid-blink.
		/// </summary>
		private void EnDisOCOAnimation(bool bEnable)
		{
			try
			{
				if (bEnable)
				{
					if (!PRI_oTimer.Enabled)
					{
						PRI_oTimer.Start();
					}
				}
				else
				{
					if (PRI_oTimer.Enabled)
					{
						PRI_oTimer.Stop();
					}
					PRI_oBnSubmitOCO.Text = SUBMIT;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void EnDisSubmit(bool bEnable)
		{
			try
			{
				if (bEnable)
				{
					PRI_oBnSubmitOCO.Enabled = true;
				}
				else
				{
					PRI_oBnSubmitOCO.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Each tick flips the submit button text between SUBMIT and empty while OCO mode is on.
		/// Ticks while it is off leave the text alone.
		/// </summary>
		private void TmTick(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOCO)
				{
					if (PRI_oBnSubmitOCO.Text == SUBMIT)
					{
						PRI_oBnSubmitOCO.Text = string.Empty;
					}
					else
					{
						PRI_oBnSubmitOCO.Text = SUBMIT;
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Right-aligns a control so its right edge sits at iRightWall. For example, a wall of 500
		/// and a width of 80 give Left 420.
		/// </summary>
		private void PositionControl(Control oControl, int iRightWall)
		{
			try
			{
				oControl.Left = iRightWall - oControl.Width;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Shows or hides the trade panel and keeps the menu item and checkbox in step. The right
		/// wall is the tool panel width minus 4, less the trade panel width when it is shown: 900 -
		/// 4 - 200 gives 696. The volume and net change labels move only when PRI_iScaleAlign is 2.
		/// </summary>
		private void ToggleTrade(bool bTrade)
		{
			try
			{
				PRI_bTrade = bTrade;
				PRI_oMnuShowTradebar.Checked = PRI_bTrade;
				PRI_oChkShowTrade.Checked = PRI_bTrade;
				int num = PRI_oPnlChartTool2.Width - 4;
				if (bTrade)
				{
					PRI_oPnlTrade.Visible = true;
					PRI_oLblParams.Visible = true;
					num -= PRI_oPnlTrade.Width;
					PositionControl(PRI_oLblRightEdge, num);
					SizeChartHeader();
					if (PRI_iScaleAlign == 2)
					{
						PositionControl(PRI_oLblVol, num);
						PositionControl(PRI_oLblNetChange, num);
						PRI_oPnlChartTool2.Invalidate();
					}
				}
				else
				{
					PRI_oPnlTrade.Visible = false;
					PRI_oLblParams.Visible = false;
					PositionControl(PRI_oLblRightEdge, num);
					SizeChartHeader();
					if (PRI_iScaleAlign == 2)
					{
						PositionControl(PRI_oLblVol, num);
						PositionControl(PRI_oLblNetChange, num);
						PRI_oPnlChartTool2.Invalidate();
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Computes the same right wall as ToggleTrade from the current PRI_bTrade, but moves only
		/// the right-edge label.
		/// </summary>
		private void PositionRightWall()
		{
			try
			{
				int num = PRI_oPnlChartTool2.Width - 4;
				if (PRI_bTrade)
				{
					num -= PRI_oPnlTrade.Width;
					PositionControl(PRI_oLblRightEdge, num);
				}
				else
				{
					PositionControl(PRI_oLblRightEdge, num);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Computes the same wall and moves the volume and net change labels whatever the scale
		/// alignment, then repaints the tool panel.
		/// </summary>
		private void PositionVolAndNetChange()
		{
			try
			{
				int num = PRI_oPnlChartTool2.Width - 4;
				if (PRI_bTrade)
				{
					num -= PRI_oPnlTrade.Width;
					PositionControl(PRI_oLblVol, num);
					PositionControl(PRI_oLblNetChange, num);
					PRI_oPnlChartTool2.Invalidate();
				}
				else
				{
					PositionControl(PRI_oLblVol, num);
					PositionControl(PRI_oLblNetChange, num);
					PRI_oPnlChartTool2.Invalidate();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void LblTradeEnterPressed()
		{
			ToggleTrade(!PRI_bTrade);
		}

		private void LblTradeMouseUp(object oSender, MouseEventArgs oArgs)
		{
		}

		private void LblMoreInfoEnterPressed()
		{
			ToggleMoreInfo(!PRI_bMoreInfoVisible);
		}

		private void LblMoreInfoMouseUp(object oSender, MouseEventArgs oArgs)
		{
			ToggleMoreInfo(!PRI_bMoreInfoVisible);
		}

		/// <summary>
		/// Lines up the more-info label's right edge with the right edge of the accounts combo.
		/// </summary>
		private void AlignLabels()
		{
			try
			{
				PRI_oLblMoreInfo.Left = PRI_oCbAccounts.Right - PRI_oLblMoreInfo.Width;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Also lines up the account label and applies the menu fonts through AlignRest.
		/// </summary>
		private void AlignLabelsOnce()
		{
			try
			{
				PRI_oLblAcc.Left = PRI_oCbAccounts.Right - PRI_oLblAcc.Width;
				PRI_oLblMoreInfo.Left = PRI_oCbAccounts.Right - PRI_oLblMoreInfo.Width;
				AlignRest();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void AlignRest()
		{
			try
			{
				// Font sizes go through Phoenix.ProcessConstFontSize before use. The last Font
				// argument is the GDI character set.
				PRI_oMnuChartTool.Font = new Font(PRI_oMnuChartTool.Font.Name, Phoenix.ProcessConstFontSize(9f), FontStyle.Regular, GraphicsUnit.Point, 1);
				Font font = new Font(PRI_oMnuChartType.Font.Name, Phoenix.ProcessConstFontSize(8.2f), FontStyle.Regular, GraphicsUnit.Point, 1);
				Font font2 = new Font(PRI_oMnuChartType.Font.Name, Phoenix.ProcessConstFontSize(8.2f), FontStyle.Regular, GraphicsUnit.Point, 1);
				// For a hosted control, the font goes to the child controls of the hosted control
				// and not to the host item. Every other item gets font2, which is built from the
				// same values.
				foreach (ToolStripItem toolStripItem in PRI_oMnuChartTool.Items)
				{
					ToolStripControlHost toolStripControlHost = toolStripItem as ToolStripControlHost;
					if (toolStripControlHost != null)
					{
						foreach (Control control in toolStripControlHost.Control.Controls)
						{
							control.Font = font;
						}
						continue;
					}
					toolStripItem.Font = font2;
				}
				PRI_oTmFilter.UpdateText();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// When PRI_bMoreInfoVisible is false, ToggleMoreInfo shows the grid and account data, so
		/// here that state shows the account panel. Otherwise the account label and combo are
		/// hidden.
		/// </summary>
		private void ShowHideAccount()
		{
			try
			{
				if (!PRI_bMoreInfoVisible)
				{
					PRI_oPnlAccount.Visible = true;
				}
				else
				{
					PRI_oLblAcc.Visible = false;
					PRI_oCbAccounts.Visible = false;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// A false bMoreInfo shows the grid and account label, and shows the account data only once
		/// an account key is set. It sizes the controls panel to the account data bottom plus 4. A
		/// true value hides these and shrinks the panel to the more-info label bottom plus 6. The
		/// catch also calls ResumeLayout, so layout is not left suspended after a failure.
		/// </summary>
		private void ToggleMoreInfo(bool bMoreInfo)
		{
			try
			{
				SuspendLayout();
				if (!bMoreInfo)
				{
					PRI_bMoreInfoVisible = bMoreInfo;
					// The label names the next action. The doubled ampersand shows as a single "&"
					// because WinForms labels treat a lone one as a mnemonic marker.
					PRI_oLblMoreInfo.Text = "Hide Market Data && Account Info";
					PRI_oPnlGrid.Visible = true;
					PRI_oLblAcc.Visible = true;
					if (PRI_sAccKey != null)
					{
						PRI_oPnlAccData.Visible = true;
					}
					PRI_oPnlControls.Height = PRI_oPnlAccData.Bottom + 4;
					SetGridBitmap();
					PRI_oPnlChartTool2.Invalidate();
				}
				else
				{
					PRI_bMoreInfoVisible = bMoreInfo;
					PRI_oLblMoreInfo.Text = "Show Market Data && Account Info";
					PRI_oPnlGrid.Visible = false;
					PRI_oCbAccounts.Visible = false;
					PRI_oLblAcc.Visible = false;
					PRI_oPnlAccData.Visible = false;
					PRI_oPnlControls.Height = PRI_oLblMoreInfo.Bottom + 6;
				}
				// AlignLabels runs after localization because the localized text can change the
				// label width.
				Phoenix.LocalizeControl2(PRI_oLblMoreInfo, true, true);
				AlignLabels();
				ResumeLayout();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				ResumeLayout();
			}
		}

		/// <summary>
		/// Gives the panel the expanded height and "Hide" text. It changes neither control
		/// visibility nor PRI_bMoreInfoVisible.
		/// </summary>
		private void ToggleMoreInfoByTwo()
		{
			try
			{
				SuspendLayout();
				PRI_oLblMoreInfo.Text = "Hide Market Data && Account Info";
				PRI_oPnlControls.Height = PRI_oPnlAccData.Bottom + 4;
				AlignLabels();
				ResumeLayout();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				ResumeLayout();
			}
		}

		private void LblParamsEnterPressed()
		{
			ToggleParams();
		}

		private void LblParamMouseUp(object oSender, MouseEventArgs oArgs)
		{
			ToggleParams();
		}

		/// <summary>
		/// Def.SetOrderParamWidth runs before every open or close. The dropdown opens at point (2,
		/// Bottom) of the params label, converted to screen and then to form client coordinates.
		/// </summary>
		private void ToggleParams()
		{
			try
			{
				Def.SetOrderParamWidth();
				if (PRI_oOrderDp.Visible)
				{
					PRI_oOrderDp.Close();
				}
				else
				{
					PRI_oOrderDp.Show(this, PointToClient(PRI_oLblParams.PointToScreen(new Point(2, PRI_oLblParams.Bottom))));
					PRI_oPnlOrderParams.Visible = true;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void LblQtyEnterPressed()
		{
			ToggleQty();
		}

		private void LblQtyMouseUp(object oSender, MouseEventArgs oArgs)
		{
			ToggleQty();
		}

		/// <summary>
		/// Subscribes QtyDp_Closing on each open. The handler unsubscribes itself on close, so
		/// subscriptions do not build up across openings.
		/// </summary>
		private void ToggleQty()
		{
			try
			{
				if (PRI_oQtyDp.Visible)
				{
					PRI_oQtyDp.Close();
				}
				else
				{
					PRI_oQtyDp.Closing += QtyDp_Closing;
					PRI_oQtyDp.Show(this, PointToClient(PRI_oLblQty.PointToScreen(new Point(2, PRI_oLblQty.Bottom))));
					PRI_oGpQty.Visible = true;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Refreshes the quantity label when the dropdown closes. PRI_oBnDefault.Tag must hold a
		/// boxed decimal; otherwise the cast throws and the error is logged.
		/// </summary>
		private void QtyDp_Closing(object oSender, ToolStripDropDownClosingEventArgs oArgs)
		{
			try
			{
				PRI_oQtyDp.Closing -= QtyDp_Closing;
				SetQtyLabel(PRI_oNuQty.Value, (decimal)PRI_oBnDefault.Tag);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// When both values are under 10, the default gets a "Def" prefix: 5 and 2 give "Qty 5 (Def
		/// 2)". 12 and 2 give "Qty 12 (2)".
		/// </summary>
		private void SetQtyLabel(decimal mQty, decimal mDefault)
		{
			try
			{
				if (mQty < new decimal(10) && mDefault < new decimal(10))
				{
					PRI_oLblQty.Text = "Qty " + mQty.ToString() + " (De" + "f " + mDefault.ToString() + ")";
				}
				else
				{
					PRI_oLblQty.Text = "Qty " + mQty.ToString() + " (" + mDefault.ToString() + ")";
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Picks the placement path by order type. The method text passed on is sBuySell plus the
		/// type name and then sMethod. For Ask and Bid, the side that rests on the same book side
		/// is labelled "Join" instead.
		/// </summary>
		private void HandleOrders(TimeBars.ChartOrderType oType, bool bIsBuy, string sBuySell, string sMethod, string sPrice = null)
		{
			try
			{
				switch (oType)
				{
				case TimeBars.ChartOrderType.Market:
					PlaceOneClickOrder(Def.GetOrderType("M"), GetPrice(oType), bIsBuy, false, sBuySell + "Market, " + sMethod);
					break;
				case TimeBars.ChartOrderType.Limit:
					// A caller-supplied price is converted with GetInAPIFormat. Without one, the
					// price shown on the matching label is used.
					if (sPrice != null)
					{
						sPrice = MainFrame.GetInAPIFormat(PRI_sRealToken, sPrice);
					}
					else
					{
						sPrice = GetPrice(oType);
					}

					ShowPlaceOrder(sPrice, bIsBuy, Def.GetVenue(PRI_sRealExchange), sBuySell + "Limit, " + sMethod);
					break;
				case TimeBars.ChartOrderType.Stop:
					if (sPrice != null)
					{
						sPrice = MainFrame.GetInAPIFormat(PRI_sRealToken, sPrice);
					}
					else
					{
						sPrice = GetPrice(oType);
					}
					ShowStopOrder(sPrice, bIsBuy, sBuySell + "Stop, " + sMethod);
					break;
				case TimeBars.ChartOrderType.IfTouched:
					ShowTouchOrder(GetPrice(oType), bIsBuy, sBuySell + "If T, " + sMethod);
					break;
				case TimeBars.ChartOrderType.Ask:
					ShowPlaceOrder(GetPrice(oType), bIsBuy, Def.GetVenue(PRI_sRealExchange), bIsBuy ? (sBuySell + "Ask, " + sMethod) : ("Join Ask, " + sMethod));
					break;
				case TimeBars.ChartOrderType.Bid:
					ShowPlaceOrder(GetPrice(oType), bIsBuy, Def.GetVenue(PRI_sRealExchange), bIsBuy ? ("Join Bid, " + sMethod) : (sBuySell + "Bid, " + sMethod));
					break;
				case TimeBars.ChartOrderType.AskBid:
					// Places a buy at the bid first. The sell at the ask follows only if the buy
					// passed every check and returned true.
					if (ShowPlaceOrder(GetPrice(TimeBars.ChartOrderType.Bid), true, Def.GetVenue(PRI_sRealExchange), "Join Bid & Ask, " + sMethod))
					{
						ShowPlaceOrder(GetPrice(TimeBars.ChartOrderType.Ask), false, Def.GetVenue(PRI_sRealExchange), "Join Bid & Ask, " + sMethod);
					}
					break;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Reads the price from the label for the type and converts it with GetInAPIFormat. Market,
		/// AskBid and any exception give an empty string.
		/// </summary>
		private string GetPrice(TimeBars.ChartOrderType oOrderType)
		{
			try
			{
				switch (oOrderType)
				{
				case TimeBars.ChartOrderType.Limit:
					return MainFrame.GetInAPIFormat(PRI_sRealToken, PRI_oLblLimitPrice.Text);
				case TimeBars.ChartOrderType.Stop:
					return MainFrame.GetInAPIFormat(PRI_sRealToken, PRI_oLblTrigPrice.Text);
				case TimeBars.ChartOrderType.IfTouched:
					return MainFrame.GetInAPIFormat(PRI_sRealToken, PRI_oLblTouchPrice.Text);
				case TimeBars.ChartOrderType.Ask:
					return MainFrame.GetInAPIFormat(PRI_sRealToken, PRI_oLblAskPrice.Text);
				case TimeBars.ChartOrderType.Bid:
					return MainFrame.GetInAPIFormat(PRI_sRealToken, PRI_oLblBidPrice.Text);
				default:
					return string.Empty;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return string.Empty;
			}
		}

		/// <summary>
		/// Checks run in this order: order type, account key, symbol, selected account, duration,
		/// quantity, bracket. Each failure returns false, most with a message and some by opening
		/// the matching picker. A logged exception returns true.
		/// </summary>
		private bool PlaceOneClickOrder(string sOrderType, string sPrice, bool bBuy, bool bBid, string sMethod)
		{
			try
			{
				if (sOrderType == null)
				{
					return false;
				}
				if (PRI_sAccKey == null)
				{
					AppMain.pMessage("Select an account");
					SelectAccount();
					return false;
				}
				if (MainFrame.IsEmpty(PRI_sRealToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sRealToken))
				{
					AppMain.pMessage("Enter a valid Symbol");
					return false;
				}
				if (PRI_oCbAccounts.SelectedItem == null)
				{
					AppMain.pMessage("Select an Account");
					SelectAccount();
					return false;
				}
				if (MainFrame.IsEmpty(Def.PRI_oCbDuration.Text))
				{
					AppMain.pMessage("Exchange not available");
					Def.PRI_oCbDuration.Select();
					Def.PRI_oCbDuration.Focus();
					return false;
				}
				decimal value = PRI_oNuQty.Value;
				if (value == decimal.Zero)
				{
					AppMain.pMessage("Ensure that the Order Size is greater than zero");
					ToggleQty();
					return false;
				}
				if (PRI_bBracket && ValidateBracket() == 0)
				{
					return false;
				}
				// In this path ResetToDefault runs before both the dialog route and the direct
				// route.
				ResetToDefault();
				if (Def.PRI_oChkOrderConfirm.Checked)
				{
					ShowPlaceOrder(sOrderType, sPrice, value, bBuy, Def.GetVenue(PRI_sRealExchange));
					return true;
				}
				if (!Def.PRI_oChkOrderConfirm.Checked && Def.PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(Def.PRI_oCbUserTag.Text))
				{
					AppMain.pMessage("Order Tag is empty");
					return false;
				}
				// The shared confirm object is set up first. Bracket, OCO handler, user tag and
				// account template are added before PlaceOrder. The window name plus sMethod
				// record where the order came from.
				AppMain.PUB_oConfirmOrder.initialize(sOrderType, PRI_sRealToken, value, Def.GetMaxQty(), decimal.MinusOne, false, sPrice, PRI_sAccKey, Def.PRI_oCbDuration.Text, bBuy, PRI_bOCO, Def.GetVenue(PRI_sRealExchange), Def.GetRoute(), Def.GetTrChecked(bBuy), Def.GetTrField(bBuy), Def.GetTrTicks(bBuy), GetWindowName() + ", " + sMethod);
				if (PRI_bBracket)
				{
					AppMain.PUB_oConfirmOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
				}
				// In OCO mode the confirmed order comes back through OnOCOConfirm and joins the
				// collection.
				if (PRI_bOCO)
				{
					AppMain.PUB_oConfirmOrder.OnOCOConfirm += OnOCOConfirm;
				}
				if (Def.PRI_oChkUserTag.Checked)
				{
					AppMain.PUB_oConfirmOrder.SetUserTag(Def.PRI_oCbUserTag.Text);
				}
				AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);
				if (!Def.PRI_oChkOrderConfirm.Checked)
				{
					AppMain.PUB_oConfirmOrder.PlaceOrder(null);
				}
				return true;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		/// <summary>
		/// Builds a stop order after the same checks as the other paths. Pegged stops are refused.
		/// The type is SLMT when stop-limit is checked and STP otherwise.
		/// </summary>
		private void ShowStopOrder(string sPrice, bool bIsBuy, string sMethod)
		{
			try
			{
				if (MainFrame.IsEmpty(PRI_sRealToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sRealToken))
				{
					AppMain.pMessage("Enter a valid Symbol");
				}
				else if (PRI_oCbAccounts.SelectedItem == null)
				{
					AppMain.pMessage("Select an Account");
					SelectAccount();
				}
				else if (MainFrame.IsEmpty(sPrice))
				{
					AppMain.pMessage("Trigger Price is empty");
				}
				else if (MainFrame.IsEmpty(Def.PRI_oCbDuration.Text))
				{
					AppMain.pMessage("Exchange not available");
					Def.PRI_oCbDuration.Select();
					Def.PRI_oCbDuration.Focus();
				}
				else
				{
					decimal value = PRI_oNuQty.Value;
					if (value == decimal.Zero)
					{
						AppMain.pMessage("Ensure that the Order Size is greater than zero");
						ToggleQty();
					}
					else if (!PRI_bBracket || ValidateBracket() != 0)
					{
						if (Def.PRI_oChkPeg.Checked)
						{
							AppMain.pMessage("Pegged stop orders not supported");
						}
						else
						{
							string text = Def.PRI_oRdStopLimit.Checked ? "SLMT" : "STP";
							if (Def.PRI_oChkOrderConfirm.Checked)
							{
								ShowStopOrder(sPrice, text, value, bIsBuy, Def.PRI_oCbDuration.Text);
							}
							else if (!Def.PRI_oChkOrderConfirm.Checked && Def.PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(Def.PRI_oCbUserTag.Text))
							{
								AppMain.pMessage("Order Tag is empty");
							}
							else
							{
								ResetToDefault();
								// StopPrice is set before initialize. The price passed to
								// initialize is put in tick format with CalTick.
								AppMain.PUB_oConfirmOrder.StopPrice = sPrice;
								AppMain.PUB_oConfirmOrder.initialize(text, PRI_sRealToken, value, Def.GetMaxQty(), decimal.MinusOne, false, CalTick.GetInTickFormat(PRI_sRealToken, sPrice), PRI_sAccKey, Def.PRI_oCbDuration.Text, bIsBuy, PRI_bOCO, Def.GetVenue(PRI_sRealExchange), Def.GetRoute(), Def.GetTrChecked(bIsBuy), Def.GetTrField(bIsBuy), Def.GetTrTicks(bIsBuy), GetWindowName() + ", " + sMethod);
								if (PRI_bBracket)
								{
									AppMain.PUB_oConfirmOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
								}
								if (PRI_bOCO)
								{
									AppMain.PUB_oConfirmOrder.OnOCOConfirm += OnOCOConfirm;
								}
								AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);
								if (Def.PRI_oChkUserTag.Checked)
								{
									AppMain.PUB_oConfirmOrder.SetUserTag(Def.PRI_oCbUserTag.Text);
								}
								if (!Def.PRI_oChkOrderConfirm.Checked)
								{
									AppMain.PUB_oConfirmOrder.PlaceOrder(null);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Returns true once a dialog opens or the order is handed to the confirm object. It
		/// returns false on a failed check, a null limit order type or an exception. Unlike
		/// PlaceOneClickOrder, ResetToDefault runs here only on the direct route.
		/// </summary>
		private bool ShowPlaceOrder(string sPrice, bool IsBuy, string sVenue, string sMethod)
		{
			try
			{
				if (MainFrame.IsEmpty(PRI_sRealToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sRealToken))
				{
					AppMain.pMessage("Enter a valid Symbol");
					return false;
				}
				if (PRI_oCbAccounts.SelectedItem == null)
				{
					AppMain.pMessage("Select an Account");
					SelectAccount();
					return false;
				}
				if (MainFrame.IsEmpty(sPrice))
				{
					AppMain.pMessage("Price is empty");
					return false;
				}
				if (MainFrame.IsEmpty(Def.PRI_oCbDuration.Text))
				{
					AppMain.pMessage("Exchange not available");
					Def.PRI_oCbDuration.Select();
					Def.PRI_oCbDuration.Focus();
					return false;
				}
				decimal value = PRI_oNuQty.Value;
				if (value == decimal.Zero)
				{
					AppMain.pMessage("Ensure that the Order Size is greater than zero");
					ToggleQty();
					return false;
				}
				if (PRI_bBracket && ValidateBracket() == 0)
				{
					return false;
				}
				// With confirmation on, the overload opens a dialog with the price, quantity, side
				// and venue. The user tag is not checked on this route.
				if (Def.PRI_oChkOrderConfirm.Checked)
				{
					ShowPlaceOrder(sPrice, value, IsBuy, sVenue);
					return true;
				}
				if (!Def.PRI_oChkOrderConfirm.Checked && Def.PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(Def.PRI_oCbUserTag.Text))
				{
					AppMain.pMessage("Order Tag is empty");
					return false;
				}
				ResetToDefault();
				string orderType;
				if ((orderType = Def.GetOrderType("L")) == null)
				{
					return false;
				}
				// Limit orders pass Def.GetMarketAfter and Def.GetMktOnReject. Where
				// PlaceOneClickOrder passes the Def.GetTr values, this call passes false, null and
				// zero.
				AppMain.PUB_oConfirmOrder.initialize(orderType, PRI_sRealToken, value, Def.GetMaxQty(), Def.GetMarketAfter(), Def.GetMktOnReject(), CalTick.GetInTickFormat(PRI_sRealToken, sPrice), PRI_sAccKey, Def.PRI_oCbDuration.Text, IsBuy, PRI_bOCO, sVenue, Def.GetRoute(), false, null, decimal.Zero, GetWindowName() + ", " + sMethod);
				if (PRI_bBracket)
				{
					AppMain.PUB_oConfirmOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
				}
				if (PRI_bOCO)
				{
					AppMain.PUB_oConfirmOrder.OnOCOConfirm += OnOCOConfirm;
				}
				AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);
				if (Def.PRI_oChkUserTag.Checked)
				{
					AppMain.PUB_oConfirmOrder.SetUserTag(Def.PRI_oCbUserTag.Text);
				}
				if (!Def.PRI_oChkOrderConfirm.Checked)
				{
					AppMain.PUB_oConfirmOrder.PlaceOrder(null);
				}
				return true;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
			return false;
		}
	}
}
