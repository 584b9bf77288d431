/*
 * Builds an order record from the order-entry form's controls and sends it by one of three paths:
 * an OCO confirm handler, an account-template submission, or a direct placeOrder call. PlaceOrder2
 * first resolves the symbol and exchange from the shared stores, then fills route, duration,
 * options, side, venue, order type, account and timing fields in sequence; it stops with a message
 * at the first failed check. The validators check the order size against the selected bracket
 * template and account template. The public setters store account, bracket, template, tag and
 * leader/follower values in fields that PlaceOrder2 reads later.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
	{
		/// <summary>
		/// Prices arrive as strings, and the order type chosen later may blank sOrderPrice or
		/// sOrderSTPPrice. mQty is written to fields 25, 20 and 56. Every early return leaves
		/// nothing submitted and nothing added to the order store.
		/// </summary>
		private void PlaceOrder2(string sToken, string sTextPrice, string sOrderPrice, string sOrderSTPPrice, string sTrigToken, string sTxnType, decimal mQty)
		{
			try
			{
				OrderRecord oOrder = null;
				string sOrderType = string.Empty;
				string sQty = mQty.ToString();
				oOrder = new OrderRecord();
				MarketRecord oMarketData;
				string sSymbol;
				string sExchange;
				// The symbol must already be in the market store. Its record supplies the symbol,
				// exchange and avalanche data used below, so a missing record stops here.
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarketData))
				{
					string sFrontMonth = oMarketData.Get(27);
					oOrder.Set(32, sFrontMonth);
					sSymbol = oMarketData.Get(1);
					sExchange = oMarketData.Get(0);
					// When market field 73 is empty, only whole quantities are allowed. For
					// example, 2.5 is rejected and 3 passes.
					if (string.IsNullOrEmpty(oMarketData.Get(73)) && HasDecimalPart(mQty))
					{
						AppMain.pMessage("Invalid order size: " + sQty + "\nClear the qty and enter a whole number.");
						return;
					}
				}
				else
				{
					this.pMessage("Add this symbol to Quoteboard first");
					return;
				}
				ExchangeRecord oExch;
				if (AppMain.PUB_oExchangeStore.Contains(this.PRI_sExchKey, out oExch))
				{
					// Manual orders take the exchange's first duration and its manual route.
					// Otherwise the route combo is validated and copied, and the duration combo is
					// used.
					if (this.PRI_bManual)
					{
						oOrder.Set(28, oExch.PUB_oDurations[0]);
						oOrder.Set(24, "0");
						oOrder.Set(35, oExch.Get(ExchangeDataPos.ORDER_ROUTE_MAN));
					}
					else
					{
						if (!ValidateRoute(oExch, this.PRI_oCbRoute.Text, new Action<string>(this.pMessage)))
						{
							return;
						}
						oOrder.Set(35, this.PRI_oCbRoute.Text);
						// The form text "IOC" is sent as the code "OC". Every other duration text
						// is passed through unchanged.
						if (this.PRI_oCbOrderDuration.Text == "IOC")
						{
							oOrder.Set(28, "OC");
							oOrder.Set(24, "0");
						}
						else
						{
							oOrder.Set(28, this.PRI_oCbOrderDuration.Text);
							oOrder.Set(24, "0");
						}
					}
				}
				else
				{
					AppMain.pMessage("Exchange parameters missing");
					return;
				}
				oOrder.Set(25, sQty);
				string uniqueID = MainFrame.GetUniqueID();
				oOrder.Set(68, uniqueID);
				oOrder.Set(97, uniqueID);
				if (this.PRI_oChkUserTag.Checked)
				{
					oOrder.Set(155, this.PRI_oCbUserTag.Text);
				}
				if (this.PRI_oChkCancelAfter.Checked)
				{
					oOrder.Set(113, this.PRI_oNmCancelAfter.Text);
				}
				if (this.PRI_oChkMktAfter.Checked)
				{
					oOrder.Set(170, this.PRI_oNmMktAfter.Text);
				}
				if (this.PRI_oChkMktWhen.Checked)
				{
					oOrder.Set(174, "yes");
				}
				if (this.PRI_oChkMktOnRej.Checked)
				{
					oOrder.Set(175, "yes");
				}
				if (this.PRI_oChkMaxShowQty.Checked)
				{
					oOrder.Set(108, this.PRI_oNmMaxShowQty.Value.ToString());
				}
				// The ticket fee is sent only when its control is shown and the value is above
				// zero, so a value of 0 adds no field.
				if (this.PRI_oNmTicketFee.Visible && this.PRI_oNmTicketFee.Value > decimal.Zero)
				{
					oOrder.Set(127, this.PRI_oNmTicketFee.Value.ToString());
				}
				if (this.PRI_oChkReleaseW.Checked)
				{
					this.SetReleaseWhen(oOrder, sToken);
				}

				string sBuySell;
				// Maps the side text to its code. Any other text, including an empty selection,
				// aborts and focuses the side combo.
				switch (sTxnType)
				{
				case "Buy":
					sBuySell = "B";
					break;
				case "Sell":
					sBuySell = "S";
					break;
				case "Sell Short":
					sBuySell = "SS";
					break;
				case "Sell Short Exempt":
					sBuySell = "SSE";
					break;
				default:
					this.pMessage("Select a transaction type");
					this.GiveFocus(this.PRI_oCbTxnType);
					return;
				}

				// Chooses which venue combo applies. BATS, BYX and EDGX use the second combo for
				// order types starting with "Peg" and the first otherwise. CBOE and CBSX always
				// use the second. ARCA uses the first only for routes "gs" and "ften". Other
				// exchanges leave it null, so no venue is sent.
				ComboBoxEx oVenueBox = null;
				switch (this.PRI_oCbExchange.Text)
				{
				case "BATS":
				case "BYX":
				case "EDGX":
					if (!this.PRI_oCbOrderType.Text.StartsWith("Peg"))
					{
						oVenueBox = this.PRI_oCbVenue;
					}
					else
					{
						oVenueBox = this.PRI_oCbVenue2;
					}
					break;
				case "CBOE":
				case "CBSX":
					oVenueBox = this.PRI_oCbVenue2;
					break;
				case "ARCA":
					if (this.PRI_oCbRoute.Text == "gs" || this.PRI_oCbRoute.Text == "ften")
					{
						oVenueBox = this.PRI_oCbVenue;
					}
					break;
				}
				if (!this.PRI_bManual && oVenueBox != null && oVenueBox.SelectedItem != null)
				{
					oOrder.Set(109, GetAPITradingVenue(this.PRI_oCbExchange.Text, this.PRI_oCbRoute.Text, oVenueBox.SelectedItem as string));
				}

				// Sets the type code and blanks any price the type does not use: Limit drops the
				// stop price, and Market and Market to Limit drop both. An item that matches no
				// case leaves sOrderType empty, and field 30 is then written empty. A null
				// SelectedItem throws into the outer catch.
				switch (this.PRI_oCbOrderType.SelectedItem.ToString())
				{
				case "Limit":
					sOrderType = "L";
					sOrderSTPPrice = string.Empty;
					break;
				case "Market":
					sOrderType = "M";
					sOrderPrice = string.Empty;
					sOrderSTPPrice = string.Empty;
					break;
				case "Market to Limit":
					sOrderType = "MTL";
					sOrderPrice = string.Empty;
					sOrderSTPPrice = string.Empty;
					break;
				case "Stop Limit":
				{
					sOrderType = "SLMT";
					string sError;
					// ValidateStpLimPrice returns null when the prices are acceptable, and
					// otherwise an error text. The stop-price control then gets focus.
					if ((sError = ValidateStpLimPrice(sToken, sOrderPrice, sOrderSTPPrice, this.PRI_oCbTxnType.Text == "Buy")) != null)
					{
						this.pMessage(sError);
						this.PRI_oDuStopPrice.Select();
						this.PRI_oDuStopPrice.Focus();
						return;
					}
					this.PopulateTrailingData(oOrder);
					break;
				}
				case "Stop Market":
					sOrderType = "STP";
					this.PopulateTrailingData(oOrder);
					break;
				case "Limit if Touched":
					sOrderType = "LIT";
					// PopulateTouchData returns false when the touch settings are not usable, and
					// that aborts the order.
					if (!this.PopulateTouchData(oOrder))
					{
						return;
					}
					break;
				case "Market if Touched":
					sOrderType = "MIT";
					if (!this.PopulateTouchData(oOrder))
					{
						return;
					}
					break;
				case "Manual Fill":
					sOrderType = "E";
					break;
				// The four NBBO peg types write "I" to field 110; the venue-specific types below
				// write "Y".
				case "Peg to NBBO Market":
					sOrderType = "PegNBBOMkt";
					oOrder.Set(110, "I");
					break;
				case "Peg to NBBO Inside":
					sOrderType = "PegNBBOInside";
					oOrder.Set(110, "I");
					break;
				case "Peg to NBBO Midpoint":
					sOrderType = "PegNBBOMid";
					oOrder.Set(110, "I");
					break;
				case "Peg to NBBO Alternate Midpoint":
					sOrderType = "PegNBBOAltMid";
					oOrder.Set(110, "I");
					break;
				case "MidPoint Match":
					sOrderType = "MidPointMatch";
					oOrder.Set(110, "Y");
					break;
				case "Intermarket Sweep":
					sOrderType = "ISO";
					oOrder.Set(110, "Y");
					break;
				case "Listing Market Open":
					sOrderType = "LOO";
					oOrder.Set(110, "Y");
					break;
				case "Listing Market Close":
					sOrderType = "LOC";
					oOrder.Set(110, "Y");
					break;
				case "Multiple Price Adjust":
					sOrderType = "MultiplePriceAdjust";
					oOrder.Set(110, "Y");
					break;
				case "Hidden":
					sOrderType = "Hidden";
					oOrder.Set(110, "Y");
					break;
				case "Hide Not Slide":
					sOrderType = "HideNotSlide";
					oOrder.Set(110, "Y");
					break;
				case "Price Adjust":
					sOrderType = "PriceAdjust";
					oOrder.Set(110, "Y");
					break;
				case "Single Re-Price":
					sOrderType = "RePrice";
					oOrder.Set(110, "Y");
					break;
				case "Cancel Back":
					sOrderType = "CancelBack";
					oOrder.Set(110, "Y");
					break;
				}
				// Account fields are set for normal and OCO orders. A non-OCO account-template
				// order skips them, because the template name goes to SubmitAccTemplateOrder
				// instead.
				if (!this.PRI_bAccTemplate || this.PRI_bOCO)
				{
					AccountRecord account;
					if (this.PRI_sAccKey == null || !AppMain.PUB_oAccountStore.Contains(this.PRI_sAccKey, out account))
					{
						this.pMessage("No details exist for the selected account");
						return;
					}
					oOrder.Set(2, account.Get(24));
					oOrder.Set(1, account.Get(2));
					oOrder.Set(12, account.Get(6));
					oOrder.Set(69, this.PRI_sAccKey);
				}
				if (this.PRI_sSource != null && this.PRI_sIndicator != null)
				{
					oOrder.Set(164, this.PRI_sSource);
					oOrder.Set(163, this.PRI_sIndicator);
				}
				oOrder.Set(148, this.PRI_sWindowName);
				oOrder.Set(7, sExchange);
				oOrder.Set(42, sExchange);
				oOrder.Set(63, sSymbol);
				oOrder.Set(40, sToken);
				oOrder.Set(19, sBuySell);
				oOrder.Set(30, sOrderType);
				oOrder.Set(23, sOrderPrice);
				oOrder.Set(20, sQty);
				oOrder.Set(29, sOrderSTPPrice);
				oOrder.Set(45, AppMain.PUB_oLoginDetails.sUser);
				oOrder.Set(9, AppMain.PUB_oLoginDetails.sFCMID);
				oOrder.Set(56, sQty);
				// This check runs before the order-store add below, so a missing bracket template
				// leaves no stored entry.
				if (this.PRI_sBracket != null && !AppMain.PUB_oBracketTemplates.ContainsKey(this.PRI_sBracket))
				{
					this.pMessage("The selected bracket template does not exist");
					return;
				}
				// Only plain single orders are stored now, ahead of the send, under the unique ID
				// with a pending status. Drip, avalanche and template orders are not stored here,
				// and OCO legs are marked "oco pending".
				if (!this.PRI_bOCO)
				{
					if (!this.PRI_oChkDrip.Checked)
					{
						oOrder.Set(27, "waiting for infrastructure acknowledgement");
						if (!this.PRI_bAccTemplate && !this.PRI_oChkAvalanche.Checked)
						{
							AppMain.PUB_oOrderStore.Add(uniqueID, oOrder);
						}
					}
				}
				else
				{
					oOrder.Set(27, "oco pending");
				}
				object oOrderNotify;
				// The notification object passed to placeOrder has a set precedence: an avalanche
				// if checked, else a drip order wrapping oOrder, else a plain OrderNotify for this
				// form.
				if (this.PRI_oChkAvalanche.Checked)
				{
					Avalanche oAvalanche = new Avalanche();
					// The release time is formatted through OMgetFmtTime. The microseconds use the
					// control's own format string.
					oAvalanche.PUB_iGroup = (int)this.PRI_oNmAvGroup.Value;
					oAvalanche.PUB_mInterval = this.GetAvInterval();
					oAvalanche.PUB_iTotalOrders = (int)this.PRI_oNmAvTotOrders.Value;
					oAvalanche.PUB_sSessionGroup = oMarketData.Get(75);
					oAvalanche.PUB_sExchangeSymbol = oMarketData.Get(67);
					oAvalanche.PUB_sExchange = oMarketData.Get(0);
					oAvalanche.PUB_sSymbol = oMarketData.Get(1);
					if (this.PRI_oChkAvReleaseAt.Checked)
					{
						oAvalanche.PUB_sReleaseSsboe = com.prideren.omne.om.OMMisc.OMgetFmtTime(this.PRI_oDtAvRelease.Dtp.Value, 7);
						oAvalanche.PUB_sReleaseUsecs = this.PRI_oNmAvReleaseMSec.Value.ToString(this.PRI_oNmAvReleaseMSec.Nm.FormatString);
					}
					if (this.PRI_oChkDisablePulse.Checked)
					{
						oAvalanche.PUB_iDisableAfter = (int)this.PRI_oNmDisablePulse.Value;
					}
					if (this.PRI_oChkAvMode.Checked)
					{
						oAvalanche.PUB_sMarketMode = (this.PRI_oCbAvMode.SelectedItem as string);
					}
					oOrderNotify = oAvalanche;
				}
				else if (this.PRI_oChkDrip.Checked)
				{
					DripOrder dripOrder = new DripOrder();
					dripOrder[DripDataPos.Interval] = this.PRI_oNmDpInterval.Value.ToString();
					if (this.PRI_oRdDpTimeFrom.Checked)
					{
						dripOrder[DripDataPos.StartSsboe] = com.prideren.omne.om.OMMisc.OMgetFmtTime(this.PRI_oDtDpStart.Dtp.Value, 7);
						dripOrder[DripDataPos.StartUsecs] = this.PRI_oNmDpStart.Value.ToString();
					}
					else
					{
						dripOrder[DripDataPos.StartMode] = this.PRI_oCbDpModeStart.Text;
					}
					if (this.PRI_oRdDpTimeTo.Checked)
					{
						dripOrder[DripDataPos.EndSsboe] = com.prideren.omne.om.OMMisc.OMgetFmtTime(this.PRI_oDtDpEnd.Dtp.Value, 7);
						dripOrder[DripDataPos.EndUsecs] = this.PRI_oNmDpEnd.Value.ToString();
					}
					else
					{
						dripOrder[DripDataPos.EndMode] = this.PRI_oCbDpModeEnd.Text;
					}
					if (this.PRI_oChkDpTotalQty.Checked)
					{
						dripOrder[DripDataPos.TotalQty] = this.PRI_oNmDpTotalQty.Value.ToString();
					}
					if (this.PRI_oChkDpNumOrders.Checked)
					{
						dripOrder[DripDataPos.NumOrders] = this.PRI_oNmDpNumOrders.Value.ToString();
					}
					if (this.PRI_oPnlDpLimit.Visible)
					{
						dripOrder[DripDataPos.LimitField] = GetFieldAPI(this.PRI_oCbDpPriceField.Text);
						dripOrder[DripDataPos.LimitTicks] = this.PRI_oNmDpTicks.Value.ToString();
					}
					dripOrder.PUB_oOrder = oOrder;
					oOrderNotify = dripOrder;
				}
				else
				{
					oOrderNotify = new OrderNotify(this);
				}
				// Field 143 can be set twice. When release is checked without release-at, the mode
				// combo overwrites the value written from PRI_oCbTasAt.
				if (this.PRI_bTAS)
				{
					oOrder.Set(143, this.PRI_oCbTasAt.SelectedItem as string);
				}
				if (this.PRI_oChkRelease.Checked)
				{
					if (this.PRI_oChkReleaseAt.Checked)
					{
						oOrder.Set(99, com.prideren.omne.om.OMMisc.OMgetFmtTime(this.PRI_oDtRelease.Dtp.Value, 7));
						oOrder.Set(114, this.PRI_oNmReleaseMSec.Value.ToString(this.PRI_oNmReleaseMSec.Nm.FormatString));
					}
					else
					{
						oOrder.Set(143, this.PRI_oCbMode.SelectedItem as string);
					}
				}
				if (this.PRI_oChkCancelAt.Checked)
				{
					oOrder.Set(144, com.prideren.omne.om.OMMisc.OMgetFmtTime(this.PRI_oDtCancelAt.Dtp.Value, 7));
					oOrder.Set(145, this.PRI_oNmCancelAtMsec.Value.ToString(this.PRI_oNmReleaseMSec.Nm.FormatString));
				}
				if (this.PRI_oChkMktAt.Checked)
				{
					oOrder.Set(171, com.prideren.omne.om.OMMisc.OMgetFmtTime(this.PRI_oDtMktAt.Dtp.Value, 7));
					oOrder.Set(172, this.PRI_oNmMktAtMsec.Value.ToString(this.PRI_oNmMktAtMsec.Nm.FormatString));
				}
				// Adds price-field and tick offsets for Limit, Stop Limit and Stop Market only.
				// Limit writes fields 156 and 157, Stop Limit writes 157, 158 and 159, and Stop
				// Market writes 158 and 159.
				if (this.CanAddDynamicFields())
				{
					switch (this.PRI_oCbOrderType.Text)
					{
					case "Limit":
						oOrder.Set(156, GetFieldAPI(this.PRI_oCbLimPriceField.SelectedItem as string));
						oOrder.Set(157, this.PRI_oNmLimTicks.Value.ToString());
						break;
					case "Stop Limit":
						oOrder.Set(157, this.PRI_oNmLimTicks.Value.ToString());
						oOrder.Set(158, GetFieldAPI(this.PRI_oCbStpPriceField.SelectedItem as string));
						oOrder.Set(159, this.PRI_oNmStpTicks.Value.ToString());
						break;
					case "Stop Market":
						oOrder.Set(158, GetFieldAPI(this.PRI_oCbStpPriceField.SelectedItem as string));
						oOrder.Set(159, this.PRI_oNmStpTicks.Value.ToString());
						break;
					}
				}

				// Dispatch order: an attached OCO handler takes the record and nothing is sent
				// from here, then account-template submission, then a direct send when not OCO.
				if (this.OnOCOConfirm != null)
				{
					this.OnOCOConfirm(oOrder);
					if (this.PRI_bCloseAfter)
					{
						this.CloseWindow();
					}
				}
				else if (this.PRI_bAccTemplate)
				{
					// A return value of 1 counts as success. Any other value shows no status and
					// keeps the window open.
					if (AppMain.PUB_oOmneConn.SubmitAccTemplateOrder(this.PRI_sAccTemplate, oOrder, this.PRI_sBracket, this.PRI_oRdBracketDynamic.Checked) == 1)
					{
						AppMain.PUB_oMainFrame.UpdateStatus("Order sent. ", ConfirmOrder.GetStatusText(oOrder), false);
						if (this.PRI_bCloseAfter)
						{
							this.CloseWindow();
						}
					}
				}
				else if (!this.PRI_bOCO)
				{
					// A window that stays open subscribes once to order status changes. The flag
					// keeps repeated submissions from adding the handler again.
					if (!this.PRI_bCloseAfter && !this.PRI_bTiedToStatusUpdates)
					{
						IntBrdcastWatcher.OnOrderStatusChanged += this.OnOrderStatusChanged;
						this.PRI_bTiedToStatusUpdates = true;
					}
					com.prideren.omne.om.OMRequest omrequest;
					if (AppMain.PUB_oOmneConn.placeOrder(oOrder, true, this.PRI_sBracket, this.PRI_oRdBracketDynamic.Checked, AppMain.PUB_oLoginDetails.sUserType, OrderRRStub.RqCB, oOrderNotify, out omrequest, this.PRI_bTAS, null) == 1)
					{
						AppMain.PUB_oMainFrame.UpdateStatus("Order sent. ", ConfirmOrder.GetStatusText(oOrder), false);
						if (this.PRI_bCloseAfter)
						{
							this.CloseWindow();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are logged only; the user sees no message.
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Builds a release condition as the chosen price field equal to a price and the chosen
		/// size field below a size. It writes a machine form to field 153 and a readable form to
		/// field 154. For example, Bid Price 10.25 and size 500 give "Bid Price = 10.25 and Bid
		/// Size &lt; 500". The machine form is "22=" plus the API price, " and 30&lt;" plus the API
		/// volume.
		/// </summary>
		private void SetReleaseWhen(OrderRecord oOrder, string sToken)
		{
			try
			{
				string sSizeDesc;
				string sSizeField;
				// Any text other than "Bid Size" selects the offer size. Likewise, any price text
				// other than "Bid Price" selects the offer price.
				if (this.PRI_oCbReleaseW.Text == "Bid Size")
				{
					sSizeDesc = "Bid Size";
					sSizeField = 30.ToString();
				}
				else
				{
					sSizeDesc = "Offer Size";
					sSizeField = 31.ToString();
				}
				string sPriceDesc;
				string sPriceField;
				if (this.PRI_oCbReleaseWP.Text == "Bid Price")
				{
					sPriceDesc = "Bid Price";
					sPriceField = 22.ToString();
				}
				else
				{
					sPriceDesc = "Offer Price";
					sPriceField = 25.ToString();
				}
				string sPrice = this.PRI_oDuReleaseWP.Dm.SelectedItem.ToString();
				string inAPIFormat = MainFrame.GetInAPIFormat(sToken, sPrice);
				string sSize = this.PRI_oNmReleaseW.Value.ToString();
				string apivolume = MarketDataStore.GetAPIVolume(sToken, sSize, false);
				string sCondDesc = sPriceDesc + " = " + sPrice + " and " + sSizeDesc + " < " + sSize;
				string sCond = sPriceField + "=" + inAPIFormat + " and " + sSizeField + "<" + apivolume;
				oOrder.Set(153, sCond);
				oOrder.Set(154, sCondDesc);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Combines the minutes, seconds and base-unit controls, scaling minutes by 60,000,000 and
		/// seconds by 1,000,000. For example, 2 min, 3 s and 500 give 120,000,000 + 3,000,000 + 500
		/// = 123,000,500. Any exception returns 0.
		/// </summary>
		private decimal GetAvInterval()
		{
			try
			{
				return this.PRI_oNmAvIntervalMin.Value * new decimal(60) * new decimal(1000000) + this.PRI_oNmAvIntervalSec.Value * new decimal(1000000) + this.PRI_oNmAvInterval.Value;
			}
			catch
			{
			}
			return decimal.Zero;
		}

		/// <summary>
		/// Returns 1 when the order size fits the selected bracket template, and 0 when the
		/// template is missing, a check fails or anything throws.
		/// </summary>
		private int ValidateBracket()
		{
			try
			{
				if (AppMain.PUB_oBracketTemplates.ContainsKey(this.PRI_oCbBracket.Text))
				{
					SortedList oBracketList = AppMain.PUB_oBracketTemplates[this.PRI_oCbBracket.Text] as SortedList;
					int iTargetTotal = 0;
					int iStopTotal = 0;
					int iBracketTotal = 0;
					string sType = string.Empty;
					bool bStopReversal = false;
					// Sums target and stop quantities over all levels, skipping empty ones. Only
					// the first level sets the bracket type and stop-reversal flag.
					for (int i = 0; i < oBracketList.Count; i++)
					{
						BracketData bracketData = oBracketList.GetByIndex(i) as BracketData;
						string sQty = bracketData[BracketPos.TargetQty];
						if (i == 0)
						{
							sType = bracketData[BracketPos.Type];
							if (!string.IsNullOrEmpty(bracketData[BracketPos.StopReversal]) && sType == "stop only")
							{
								bStopReversal = true;
							}
						}
						if (!MainFrame.IsOriginallyEmpty(sQty))
						{
							iTargetTotal += Convert.ToInt32(sQty);
						}
						sQty = bracketData[BracketPos.StopQty];
						if (!MainFrame.IsOriginallyEmpty(sQty))
						{
							int iStopQty = Convert.ToInt32(sQty);
							iBracketTotal += iStopQty;
							iStopTotal += iStopQty;
						}
					}
					// The bracket total starts as the stop sum. "target only" replaces it with the
					// target sum, and other non-stop types take the smaller sum. For example,
					// targets 2+3 and stops 4+4 give a total of 5.
					if (sType != "stop only")
					{
						if (sType == "target only")
						{
							iBracketTotal = iTargetTotal;
						}
						else if (iTargetTotal < iBracketTotal)
						{
							iBracketTotal = iTargetTotal;
						}
					}
					if (this.PRI_bAccTemplate)
					{
						SortedList oAccList;
						int iQtyRatioTotal;
						if (this.ValidateAccTemplate(out oAccList, out iQtyRatioTotal) == 0)
						{
							return 0;
						}
						// ValidateAccTemplate returned 1, so iQtyRatioTotal is non-zero and
						// divides the size exactly. For example, ratios 1 and 2 with size 9 give a
						// multiplier of 3 and account quantities 3 and 6, each checked against the
						// bracket total.
						int iMultiplier = (int)this.PRI_oNuOrderSize.Value / iQtyRatioTotal;
						for (int j = 0; j < oAccList.Count; j++)
						{
							AccountTemplateData accountTemplateData = oAccList.GetByIndex(j) as AccountTemplateData;
							int iRatio = int.Parse(accountTemplateData[AccountTemplatePos.Quantity]);
							int iAccQty = iRatio * iMultiplier;
							if (iAccQty > iBracketTotal)
							{
								this.pMessage(string.Concat(new object[] { "Quantity of ", iAccQty, " for the template account: ", accountTemplateData[AccountTemplatePos.AccountId], " exceeds the bracket total of ", iBracketTotal }));
								this.PRI_oNuOrderSize.Focus();
								return 0;
							}
						}
					}
					else
					{
						if (this.PRI_oNuOrderSize.Value > iBracketTotal)
						{
							this.pMessage("Quantity exceeds the bracket total of " + iBracketTotal.ToString());
							this.PRI_oNuOrderSize.Focus();
							return 0;
						}
						// With stop reversal, twice the size must not exceed the stop sum. For
						// example, stops totalling 8 allow a size up to 4.
						if (bStopReversal && 2 * this.PRI_oNuOrderSize.Value > iStopTotal)
						{
							AppMain.pMessage(string.Concat(new object[]
							{
								"Quantity should not be more than half of the total stop qty of ",
								iStopTotal,
								" when the stop reversal is enabled"
							}));
							this.PRI_oNuOrderSize.Focus();
							return 0;
						}
					}
					return 1;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
			return 0;
		}

		/// <summary>
		/// Returns 1 and the template's account list and summed quantity ratios when the selected
		/// template exists, is non-empty, and the order size is a multiple of the ratio sum. It
		/// returns 0 otherwise.
		/// </summary>
		private int ValidateAccTemplate(out SortedList oAccList, out int iQtyRatioTotal)
		{
			oAccList = null;
			iQtyRatioTotal = 0;
			try
			{
				if (this.PRI_oCbAccTemplate.SelectedItem == null)
				{
					this.pMessage("Select an account template");
					return 0;
				}
				if (!AppMain.PUB_oAccountTemplates.ContainsKey(this.PRI_oCbAccTemplate.SelectedItem))
				{
					this.pMessage("Selected account template does not exist");
					return 0;
				}
				// The list is read with PRI_sAccTemplate as the key, while the existence check
				// above uses the combo's selected item.
				oAccList = (AppMain.PUB_oAccountTemplates[this.PRI_sAccTemplate] as SortedList);
				if (oAccList.Count == 0)
				{
					return 0;
				}
				for (int i = 0; i < oAccList.Count; i++)
				{
					AccountTemplateData accountTemplateData = oAccList.GetByIndex(i) as AccountTemplateData;
					string sQty = accountTemplateData[AccountTemplatePos.Quantity];
					if (!MainFrame.IsOriginallyEmpty(sQty))
					{
						iQtyRatioTotal += Convert.ToInt32(sQty);
					}
				}
				// For example, ratios summing to 3 accept size 9 and reject 10. If every ratio is
				// empty, the sum stays 0, the modulo throws, and the catch returns 0.
				if (this.PRI_oNuOrderSize.Value % iQtyRatioTotal != decimal.Zero)
				{
					this.pMessage("Quantity should be a multiple of " + iQtyRatioTotal.ToString() + " for the selected account template");
					this.PRI_oNuOrderSize.Focus();
					return 0;
				}
				return 1;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
			return 0;
		}

		/// <summary>
		/// Runs the same checks but discards the list and ratio outputs.
		/// </summary>
		private int ValidateAccTemplate()
		{
			try
			{
				SortedList oAccList;
				int iQtyRatioTotal;
				return this.ValidateAccTemplate(out oAccList, out iQtyRatioTotal);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
			return 0;
		}

		/// <summary>
		/// Converts an API price to tick display using market field 3 of the record. It returns an
		/// empty string when the conversion throws.
		/// </summary>
		private static string GetTickPrice(MarketRecord oMarketData, string oAPIPrice)
		{
			try
			{
				return CalTick.GetInTickFormat(oMarketData.Get(3), oAPIPrice);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// PlaceOrder2 writes these two values into the order only when both are non-null.
		/// </summary>
		public void SetLeaderFollowerInfo(string sSource, string sIndicator)
		{
			try
			{
				this.PRI_sSource = sSource;
				this.PRI_sIndicator = sIndicator;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Locks the form to one account by adding and selecting it in the combo, then showing it
		/// in a text box in place of the combo.
		/// </summary>
		public void SetOneAccountOnly(string sAccKey, string sAccText, bool bDisableSymbolSelection)
		{
			try
			{
				this.PRI_sAccKey = sAccKey;
				this.PRI_oCbAccounts.Items.Add(sAccText);
				this.PRI_oCbAccounts.SelectedItem = sAccText;
				this.PopulateExchanges(GetIBId(this.PRI_sAccKey));
				// If the sell-short check says a Sell should become Sell Short for this account
				// and token, the side selection switches.
				if (CanApplySellShort(this.PRI_oCbTxnType.Text, sAccKey, this.PRI_sToken, null) == EquitySell.Convert_Sell_To_SellShort)
				{
					this.PRI_oCbTxnType.SelectedItem = "Sell Short";
				}
				this.PRI_oTxtAccount.Text = this.PRI_oCbAccounts.SelectedItem as string;
				this.PRI_oCbAccounts.Visible = false;
				this.PRI_oTxtAccount.Visible = true;
				this.PRI_oTxtAccount.BackColor = this.BackColor;
				if (this.PRI_bAccTemplate)
				{
					this.PRI_oTxtAccount.Text = "Template: " + this.PRI_sAccTemplate;
					this.PRI_oTxtAccount.Invalidate();
				}
				if (bDisableSymbolSelection)
				{
					this.DisableSymbolSelection();
				}
				// For an existing order already set to Limit, the order-type choices narrow to
				// Limit and Market.
				if (!this.PRI_bNewOrder && this.PRI_oCbOrderType.Text == "Limit")
				{
					this.PRI_oCbOrderType.Items.Clear();
					this.PRI_oCbOrderType.Items.Add("Limit");
					this.PRI_oCbOrderType.Items.Add("Market");
					this.PRI_oCbOrderType.SelectedItem = "Limit";
					this.PRI_oCbOrderType.Enabled = true;
					this.PRI_oCbOrderType.Visible = true;
					this.PRI_oTxtPriceType.Visible = false;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Rebuilds the account list before selecting, so sAccText must match an item
		/// PopulateAccounts adds. The GetIBId result is not used here.
		/// </summary>
		public void SetAccounts(string sAccKey, string sAccText)
		{
			try
			{
				this.PopulateAccounts();
				this.PRI_oCbAccounts.SelectedItem = sAccText;
				this.PRI_sAccKey = sAccKey;
				if (CanApplySellShort(this.PRI_oCbTxnType.Text, sAccKey, this.PRI_sToken, null) == EquitySell.Convert_Sell_To_SellShort)
				{
					this.PRI_oCbTxnType.SelectedItem = "Sell Short";
				}
				GetIBId(this.PRI_sAccKey);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// The committed text becomes the bracket name that PlaceOrder2 looks up in the bracket
		/// templates.
		/// </summary>
		private void CbBracketCommitted(object oSender, EventArgs oArgs)
		{
			try
			{
				this.PRI_sBracket = this.PRI_oCbBracket.Text;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Only the static radio is set here. A dynamic bracket relies on the radio's existing
		/// state, which PlaceOrder2 reads through PRI_oRdBracketDynamic.
		/// </summary>
		public void SetBracket(string sBracket, bool bIsDynamic)
		{
			try
			{
				this.PRI_sBracket = sBracket;
				if (!bIsDynamic)
				{
					this.PRI_oRdBracketStatic.Checked = true;
				}
				this.PRI_oCbBracket.SelectedItem = this.PRI_sBracket;
				this.PRI_oChkBracket.Checked = true;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Sets template mode, so PlaceOrder2 submits through SubmitAccTemplateOrder unless an OCO
		/// handler is attached.
		/// </summary>
		public void SetAccTemplate(string sAccTemplate)
		{
			try
			{
				this.PRI_sAccTemplate = sAccTemplate;
				this.PRI_bAccTemplate = true;
				if (this.PRI_bAccTemplate)
				{
					this.PRI_oTxtAccount.Text = "Template: " + sAccTemplate;
					this.PRI_oCbAccTemplate.SelectedItem = sAccTemplate;
					this.PRI_oChkAccTemplates.Checked = true;
					this.PRI_oTxtAccount.Invalidate();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Checking the box makes PlaceOrder2 copy the tag text into field 155.
		/// </summary>
		public void SetUserTag(string sTag)
		{
			try
			{
				this.PRI_oChkUserTag.Checked = true;
				this.PRI_oCbUserTag.Text = sTag;
				this.EnDisUserTagSaveDel();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
