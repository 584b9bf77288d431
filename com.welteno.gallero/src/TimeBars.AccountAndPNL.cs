/*
 * Drives the account and P&L part of the TimeBars form: the quantity spinner with its number pad
 * and default-quantity button, the P&L, position, average open fill price and balance labels, the
 * bracket and OCO controls, and the account picker. Position and account records are looked up by
 * key in the shared position and account stores, and the results are formatted into labels whose
 * colour follows the sign of the value. Changing account resets the exchange settings, then
 * reloads balance, P&L, fills and orders, but only once the position store reports it is complete.
 * Display modes for P&L and balance are kept in form fields and cycled by clicking their labels.
 * Every handler logs its exception and does not rethrow.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration.Install;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Microsoft.VisualBasic;
using LIST = System.Collections.ArrayList;

namespace com.welteno.gallero
{
	public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
	{
		private void BnQtyClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// The button's Tag must hold a boxed decimal, as ApplyButtonNo stores it; any
				// other boxed type makes this unboxing throw, and the exception is logged. The
				// clicked amount is added to the current quantity, not assigned.
				decimal mPlus = (decimal)(oSender as Control).Tag;
				PRI_oNuQty.Value += mPlus;
				PRI_oPrevVal = PRI_oNuQty.Value;
				LogQtyChange("Button" + mPlus);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void BnZeroClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// The old value is kept first so the change is logged only when the quantity was
				// not already zero.
				PRI_oPrevVal = PRI_oNuQty.Value;
				PRI_oNuQty.Value = 0;
				if (PRI_oPrevVal != PRI_oNuQty.Value)
				{
					PRI_oPrevVal = PRI_oNuQty.Value;
					LogQtyChange("Clear");
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void BnDefaultClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// The current quantity becomes the new default without reassigning the spinner,
				// because bAssign is false; the change is logged with the "Button" tag.
				SetDefaultQty(PRI_oNuQty.Value, false, true, "Button");
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void LogDefQtyChange(decimal mValue, String sExt)
		{
			try
			{
				CommonImpls.SendLogMessage("Order Book Def Qty set: " + mValue + " [" + AppMain.GetAccountId(PRI_sAccKey) + "/" + PRI_sSymbol + "] " + sExt, true, true);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		/// <summary>
		/// The default lives in the Default button's Tag and in its caption. With bAssign the
		/// spinner and the previous-value field are set to it too, so a later change is measured
		/// from the default.
		/// </summary>
		private void SetDefaultQty(decimal mValue, bool bAssign, bool bLog, String sExt = "", bool bChangeQtyLbl = true)
		{
			try
			{
				PRI_oBnDefault.Tag = (Object)mValue;
				PRI_oLblDefQty.Text = "Qty (Default is " + mValue + ")";
				if (bLog)
				{
					LogDefQtyChange(mValue, sExt);
				}
				if (bAssign)
				{
					PRI_oNuQty.Value = mValue;
					PRI_oPrevVal = mValue;
				}
				if (bChangeQtyLbl)
				{
					SetQtyLabel(PRI_oNuQty.Value, mValue);
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		/// <summary>
		/// The label is first set to the raw string, so if a conversion below throws, the raw text
		/// stays on screen. It is cleared when there is no real token, when the display is Off, or
		/// when the string is empty.
		/// </summary>
		private void SetPNL(String sPNL)
		{
			try
			{
				PRI_oLblPNL.Text = sPNL;
				if (PRI_sRealToken == null)
				{
					PRI_oLblPNL.Text = String.Empty;
					return;
				}
				if (PRI_oPNLDisplay == PNLDisplay.Off)
				{
					PRI_oLblPNL.Text = String.Empty;
					return;
				}
				double dPnl;
				if (sPNL.Length > 0)
				 	 dPnl = Convert.ToDouble(sPNL);
				else
				{
					PRI_oLblPNL.Text = String.Empty;
					return;
				}

				switch (PRI_oPNLDisplay)
				{
					case PNLDisplay.Currency:
						PRI_oLblPNL.Text = sPNL;
						break;
					// Points divide P&L by market field 68. With P&L 250 and field 68 at 50, the
					// label shows 5.00. An empty or zero field shows NA and returns before the
					// colour is set.
					case PNLDisplay.Points:
					{
						String sPoint = MainFrame.getMarketField(PRI_sRealToken, 68);
						if (sPoint.Length == 0)
						{
							PRI_oLblPNL.Text = "NA";
							return;
						}
						double dPoint = Convert.ToDouble(sPoint);
						if (dPoint == 0)
						{
							PRI_oLblPNL.Text = "NA";
							return;
						}
						double dPoints = dPnl / dPoint;
						PRI_oLblPNL.Text = dPoints.ToString("0.00");
						break;
					}
					// Ticks divide by the product of fields 68 and 55. With P&L 250, field 68 at
					// 50 and field 55 at 0.25, the label shows 250 / 12.5 = 20.00.
					case PNLDisplay.Ticks:
					{
						String sTickSize = MainFrame.getMarketField(PRI_sRealToken, 55);
						String sPoint = MainFrame.getMarketField(PRI_sRealToken, 68);
						if (sTickSize.Length == 0 || sPoint.Length == 0)
						{
							PRI_oLblPNL.Text = "NA";
							return;
						}
						double dTickSize = Convert.ToDouble(sTickSize);
						double dPoint  = Convert.ToDouble(sPoint);
						
						if(dTickSize == 0 || dPoint == 0)
						{
							PRI_oLblPNL.Text = "NA";
							return;
						}
						
						double dTicks = dPnl / (dPoint * dTickSize);
						PRI_oLblPNL.Text = dTicks.ToString("0.00");
						break;
					}
				}
				// The colour follows the sign of the raw P&L, whatever unit is shown.
				if (sPNL.Length > 0)
				{
					dPnl = Convert.ToDouble(sPNL);
					if (dPnl > 0)
						PRI_oLblPNL.ForeColor = AppMain.PUB_oGlobalOptions.RiskPositiveColorCH;
					else if (dPnl < 0)
						PRI_oLblPNL.ForeColor = AppMain.PUB_oGlobalOptions.RiskNegativeColorCH;
					else
						PRI_oLblPNL.ForeColor = AppMain.PUB_oGlobalOptions.RiskZeroColorCH;
				}
				else
					PRI_oLblPNL.ForeColor = AppMain.PUB_oGlobalOptions.RiskZeroColorCH;
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void SetPosition(double dPos)
		{
			try
			{
				PRI_oLblPosition.Text = MarketDataStore.GetDisplayVolume(PRI_sRealToken, dPos.ToString(), false);
				if (dPos > 0)
					PRI_oLblPosition.ForeColor = AppMain.PUB_oGlobalOptions.RiskPositiveColorCH;
				else if (dPos < 0)
					PRI_oLblPosition.ForeColor = AppMain.PUB_oGlobalOptions.RiskNegativeColorCH;
				else
					PRI_oLblPosition.ForeColor = AppMain.PUB_oGlobalOptions.RiskZeroColorCH;
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		/// <summary>
		/// Clicking the label cycles Currency, Points, Ticks, Off. Leaving Off flips between open
		/// and total P&amp;L, so eight clicks visit every combination. With bRotate false the
		/// stored mode is only reapplied to the heading.
		/// </summary>
		private void SetPNLDisplay(bool bRotate)
		{
			try
			{
				String sPnl = String.Empty;
				String sCurr = null;
				if (!MainFrame.IsEmpty(PRI_sAccKey))
				{
					MainFrame.getAccountField(PRI_sAccKey, 46);
				}

				PNLDisplay oDisplay = PRI_oPNLDisplay;
				if (bRotate)
				{
					switch (oDisplay)
					{
						case PNLDisplay.Currency:
							oDisplay = PNLDisplay.Points;
							break;
						case PNLDisplay.Points:
							oDisplay = PNLDisplay.Ticks;
							break;
						case PNLDisplay.Ticks:
							oDisplay = PNLDisplay.Off;
							break;
						case PNLDisplay.Off:
							PRI_bIsOpenPNL = !PRI_bIsOpenPNL;
							oDisplay = PNLDisplay.Currency;
							break;
					}
				}

				switch (oDisplay)
				{
					case PNLDisplay.Currency:
						PRI_oPNLDisplay = PNLDisplay.Currency;
						// A known account currency goes in brackets after the heading; without
						// one, a generic CUR marker is used instead.
						if (PRI_sAccCurr != null)
						{
							sPnl = "P&L";
							sCurr = PRI_sAccCurr;
						}
						else
						{
							sPnl = "P&L (CUR)";
						}
						break;
					case PNLDisplay.Points:
						PRI_oPNLDisplay = PNLDisplay.Points;
						sPnl = "P&L (Points)";
						break;
					case PNLDisplay.Ticks:
						PRI_oPNLDisplay = PNLDisplay.Ticks;
						sPnl = "P&L (Ticks)";
						break;
					case PNLDisplay.Off:
						PRI_oPNLDisplay = PNLDisplay.Off;
						sPnl = "P&L (Off)";
						break;
				}

				if (PRI_bIsOpenPNL)
					PRI_oLblPNLC.Text = Localized.GetValue("Open " + sPnl) + AppendCurrency(sCurr);
				else
					PRI_oLblPNLC.Text = Localized.GetValue("Total " + sPnl) + AppendCurrency(sCurr);
				// The value is refreshed so it matches the new unit and the open/total choice.
				UpdatePNL();
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private String AppendCurrency(String sCurr)
		{
			try
			{
				// A null result adds nothing when concatenated onto the heading.
				if (sCurr == null)
					return null;
				return " (" + sCurr + ")";
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
				return null;
			}
		}
		private void UpdatePNL()
		{
			try
			{
				if (MainFrame.IsEmpty(PRI_sRealToken) || MainFrame.IsEmpty(PRI_sAccKey))
				{
					return;
				}
				// Position records are keyed by account key followed by real token. Field 10 is
				// shown for open P&L and field 12 for total.
				String iKey = PRI_sAccKey + PRI_sRealToken;
				PositionRecord oRec;
				if (AppMain.PUB_oPositionStore.Contains(iKey, out oRec))
				{
					if (PRI_bIsOpenPNL)
						SetPNL(oRec.Get(10));
					else
						SetPNL(oRec.Get(12));
				}
				else
				{
					SetPNL(String.Empty);
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		/// <summary>
		/// This handles a change to one position record. Records whose field 36 or field 27 differ
		/// from this form's account and real token are ignored, so other accounts' updates do not
		/// touch the display.
		/// </summary>
		private void UpdatePNL(String sKey, bool bForce)
		{
			try
			{
				double dPos = 0;
				PositionRecord oRec;
				if (!AppMain.PUB_oPositionStore.Contains(sKey, out oRec))
				{
					return;
				}
				if (oRec.Get(36) != PRI_sAccKey || oRec.Get(27) != PRI_sRealToken)
				{
					return;
				}
				try 
				{
					// A position that cannot be parsed leaves dPos at 0 instead of aborting the
					// refresh.
					dPos = Convert.ToDouble(oRec.Get(9));
				}
				catch 
				{
				}
				PRI_dCurrPosition = dPos;
				UpdateAvgOpenFillPrice(oRec.Get(43));
				UpdateTopPart();
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		/// <summary>
		/// The balance display is normalized first, before the symbol check, so it refreshes even
		/// when no symbol is set. A missing position record blanks the P&amp;L and the average
		/// price, and the stored position is always redrawn.
		/// </summary>
		private void UpdateTopPart()
		{
			try
			{
				SetBalDisplay(false);
				if (MainFrame.IsEmpty(PRI_sRealToken) || MainFrame.IsEmpty(PRI_sAccKey))
				{
					return;
				}
				String iKey = PRI_sAccKey + PRI_sRealToken;
				PositionRecord oRec ;
				if (AppMain.PUB_oPositionStore.Contains(iKey, out oRec))
				{
					if (PRI_bIsOpenPNL)
						SetPNL(oRec.Get(10));
					else
						SetPNL(oRec.Get(12));
					UpdateAvgOpenFillPrice(oRec.Get(43));
				}
				else
				{
					SetPNL(String.Empty);
					UpdateAvgOpenFillPrice(String.Empty);
				}
				SetPosition(PRI_dCurrPosition);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void UpdateAvgOpenFillPrice(String sAvgPrice)
		{
			try
			{
				// An empty price clears the label. If a price was shown before, the fields are set
				// to hide that line and redraw it at once, unless a timer drives the redraw, the
				// line is not shown, or the form is in edit mode.
				if (sAvgPrice.Length == 0)
				{
					PRI_oLblAvgPrice.Text = String.Empty;
					PRI_sRawAvg = String.Empty;
					if (!String.IsNullOrEmpty(PRI_sAOFP))
					{
						PRI_bUpdateAOFPHide = true;
						PRI_dAOFP = 0;
						PRI_bUpdateAOFP = true;
						if (!PRI_bTiedToTimer && PRI_bShowAOFP && !IsInEditMode())
						{
							UpdateAOFP();
						}
					}
					return;
				}
				// An unchanged raw price returns early, which skips formatting and redrawing.
				if (PRI_sRawAvg == sAvgPrice)
					return;
				PRI_sRawAvg = sAvgPrice;
				double dAOFP;
				String sAOFP = CalTick.GetInQFormatRounded(PRI_sRealToken, sAvgPrice);
				PRI_oLblAvgPrice.Text = sAOFP;
				// The label shows the formatted text even if it is not numeric, but the stored
				// price and redraw fields change only when it parses.
				if (double.TryParse(sAOFP, out dAOFP))
				{
					PRI_sAOFP = sAOFP;
					PRI_dAOFP = dAOFP;
					PRI_bUpdateAOFP = true;
					PRI_bUpdateAOFPHide = false;
					if (!PRI_bTiedToTimer && PRI_bShowAOFP && !IsInEditMode())
					{
						UpdateAOFP();
					}
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		/// <summary>
		/// Without rotation, the stored mode is forced to one valid for the account's margin type
		/// (field 41). For example, a Pattern Day Trader account showing a margin balance falls
		/// back to Account Balance, and one showing reserved or used buying power moves to
		/// Available Buying Power.
		/// </summary>
		private void SetBalDisplay(bool bRotate)
		{
			try
			{
				String sBal = String.Empty;
				if (MainFrame.IsEmpty(PRI_sAccKey))
				{
					return;
				}
				AccountRecord oRec;
				String sMarginType;
				if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oRec))
				{
					return;
				}
				sMarginType = oRec.Get(41);		

				if (!bRotate)
				{
					if (sMarginType == "Maximum Available Margin" || sMarginType == "SPAN")
					{
						if (PRI_oBalDisplay == BalanceDisplay.ReservedBuyingPower || PRI_oBalDisplay == BalanceDisplay.UsedBuyingPower || PRI_oBalDisplay == BalanceDisplay.AvailableBuyingPower)
							PRI_oBalDisplay = BalanceDisplay.AccountBalance;
					}
					else if (sMarginType == "Pattern Day Trader")
					{
						if (PRI_oBalDisplay == BalanceDisplay.BuyMarginBalance || PRI_oBalDisplay == BalanceDisplay.SellMarginBalance || PRI_oBalDisplay == BalanceDisplay.AvailableMargin)
							PRI_oBalDisplay = BalanceDisplay.AccountBalance;
						if (PRI_oBalDisplay == BalanceDisplay.ReservedBuyingPower || PRI_oBalDisplay == BalanceDisplay.UsedBuyingPower)
							PRI_oBalDisplay = BalanceDisplay.AvailableBuyingPower;
					}
					else if (sMarginType == "Minimum Account Balance")
					{
						if (PRI_oBalDisplay != BalanceDisplay.AccountBalance && PRI_oBalDisplay != BalanceDisplay.Off)
							PRI_oBalDisplay = BalanceDisplay.AccountBalance;
					}
					else if (PRI_oBalDisplay != BalanceDisplay.AccountBalance && PRI_oBalDisplay != BalanceDisplay.Off)
						PRI_oBalDisplay = BalanceDisplay.AccountBalance;
				}

				BalanceDisplay oDisplay = PRI_oBalDisplay;
				// Rotation goes from Account Balance to Available Margin for Maximum Available
				// Margin or SPAN accounts, to Available Buying Power for Pattern Day Trader
				// accounts, and otherwise to Off. From any of these it goes to Off, and from Off
				// back to Account Balance.
				if (bRotate)
				{
					switch (oDisplay)
					{
						case BalanceDisplay.AccountBalance:
							if (sMarginType == "Maximum Available Margin" || sMarginType == "SPAN")
								oDisplay = BalanceDisplay.AvailableMargin;
							else if (sMarginType == "Pattern Day Trader")
								oDisplay = BalanceDisplay.AvailableBuyingPower;
							else
								oDisplay = BalanceDisplay.Off;
							break;
						case BalanceDisplay.BuyMarginBalance:
						case BalanceDisplay.SellMarginBalance:
						case BalanceDisplay.AvailableMargin:
						case BalanceDisplay.AvailableBuyingPower:
							oDisplay = BalanceDisplay.Off;
							break;
						case BalanceDisplay.Off:
							oDisplay = BalanceDisplay.AccountBalance;
							break;
					}
				}

				switch (oDisplay)
				{
					case BalanceDisplay.AccountBalance:
						PRI_oBalDisplay = BalanceDisplay.AccountBalance;
						sBal = "Account Balance";
						break;
					// Buy and sell margin balances are merged into Available Margin, so only that
					// mode is stored.
					case BalanceDisplay.BuyMarginBalance:
					case BalanceDisplay.SellMarginBalance:
					case BalanceDisplay.AvailableMargin:
						PRI_oBalDisplay = BalanceDisplay.AvailableMargin;
						sBal = "Available Margin";
						break;
					case BalanceDisplay.AvailableBuyingPower:
						PRI_oBalDisplay = BalanceDisplay.AvailableBuyingPower;
						sBal = "Available Buying Power";
						break;
					case BalanceDisplay.Off:
						PRI_oBalDisplay = BalanceDisplay.Off;
						sBal = "Account Balance (Off)";
						break;
				}
				PRI_oLblBalance.Visible = true;
				PRI_oLblBuyingPower.Visible = true;
				PRI_oLblBalance.Text = Localized.GetValue(sBal);
				// The value label is emptied before CalcBuyingPower runs, so that method's
				// changed-text check passes for any non-empty value.
				PRI_oLblBuyingPower.Text = String.Empty;
				CalcBuyingPower(oRec);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		/// <summary>
		/// The numeric value of the balance display enum is used as the account field index; -1
		/// means no field is read.
		/// </summary>
		private void CalcBuyingPower(AccountRecord oAcc)
		{
			try
			{
				int iAccout = (int)(PRI_oBalDisplay);
				if (iAccout == -1)
				{
					return;
				}
				String sBP = oAcc.Get(iAccout);
				if (PRI_oLblBuyingPower.Text != sBP)
				{
					PRI_oLblBuyingPower.Text = sBP;
					// An empty value leaves the colour unchanged. Otherwise a negative balance
					// takes the negative colour and a positive one the positive colour.
					if (sBP.Length > 0)
					{
						double dBalance = Convert.ToDouble(sBP);
						if (dBalance < 0)
							PRI_oLblBuyingPower.ForeColor = AppMain.PUB_oGlobalOptions.RiskNegativeColorCH;
						else if (dBalance > 0)
							PRI_oLblBuyingPower.ForeColor = AppMain.PUB_oGlobalOptions.RiskPositiveColorCH;
						else
							PRI_oLblBuyingPower.ForeColor = AppMain.PUB_oGlobalOptions.RiskZeroColorCH;
					}
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		/// <summary>
		/// The pad shows 1, 2, 5, 10, 20 and 50 times iMul. With iMul 10 that gives 10, 20, 50,
		/// 100, 200 and 500.
		/// </summary>
		private void SetDefaultNumPad(int iMul = 1)
		{
			try
			{
				Font oFont = Font;
				ApplyButtonNo(PRI_oBn1, 1 * iMul, oFont);
				ApplyButtonNo(PRI_oBn2, 2 * iMul, oFont);
				ApplyButtonNo(PRI_oBn3, 5 * iMul, oFont);
				ApplyButtonNo(PRI_oBn4, 10 * iMul, oFont);
				ApplyButtonNo(PRI_oBn5, 20 * iMul, oFont);
				ApplyButtonNo(PRI_oBn6, 50 * iMul, oFont);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void ApplyButtonNo(Button oButton, decimal mNum, Font oFont)
		{
			try
			{
				// The value is stored as a decimal because BnQtyClick unboxes the Tag as decimal.
				oButton.Tag = (Object)mNum;
				oButton.Text = mNum.ToString();
				// The button's font is replaced only when the given font's size differs from the
				// form's.
				if (Font.Size != oFont.Size)
				{
					oButton.Font = oFont;
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void SetDefaultTradeButtons()
		{
			try
			{
				// Shared order handlers read the order type from each button's or menu item's Tag,
				// so every entry point for the same order type gets the same enum value.
				PRI_oBnBuyMarket.Tag = (Object)ChartOrderType.Market;
				PRI_oBnSellMarket.Tag = (Object)ChartOrderType.Market;
				PRI_oMnuBuyMkt.Tag = (Object)ChartOrderType.Market;
				PRI_oMnuSellMkt.Tag = (Object)ChartOrderType.Market;
				PRI_oBnBuyLimit.Tag = (Object)ChartOrderType.Limit;
				PRI_oBnSellLimit.Tag = (Object)ChartOrderType.Limit;
				PRI_oMnuBuyLmt.Tag = (Object)ChartOrderType.Limit;
				PRI_oMnuSellLmt.Tag = (Object)ChartOrderType.Limit;
				PRI_oMnuBuyStp.Tag = (Object)ChartOrderType.Stop;
				PRI_oMnuSellStp.Tag = (Object)ChartOrderType.Stop;
				PRI_oBnBuyStop.Tag = (Object)ChartOrderType.Stop;
				PRI_oBnSellStop.Tag = (Object)ChartOrderType.Stop;
				PRI_oBnBuyTouched.Tag = (Object)ChartOrderType.IfTouched;
				PRI_oBnSellTouched.Tag = (Object)ChartOrderType.IfTouched;
				PRI_oBnAskBuy.Tag = (Object)ChartOrderType.Ask;
				PRI_oBnAskSell.Tag = (Object)ChartOrderType.Ask;
				PRI_oMnuJoinAsk.Tag = (Object)ChartOrderType.Ask;
				PRI_oMnuBuyAsk.Tag = (Object)ChartOrderType.Ask;
				PRI_oBnBidBuy.Tag = (Object)ChartOrderType.Bid;
				PRI_oBnBidSell.Tag = (Object)ChartOrderType.Bid;
				PRI_oMnuJoinBid.Tag = (Object)ChartOrderType.Bid;
				PRI_oMnuSellBid.Tag = (Object)ChartOrderType.Bid;
				PRI_oMnuJoinAskBid.Tag = (Object)ChartOrderType.AskBid;
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}

		private void PRI_oBnBracket_Click(object sender, EventArgs e)
		{

		}

		private void PRI_oCbBracket_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void PRI_oBnBracketConfig_Click(object sender, EventArgs e)
		{

		}

		private void PopulateBracket()
		{
			try
			{
				// Sorting is off while items are added, then it is turned back on and the saved
				// bracket is selected. EndUpdate also runs on failure so the combo does not stay
				// frozen.
				PRI_oCbBracket.Items.Clear();
				PRI_oCbBracket.BeginUpdate();
				PRI_oCbBracket.Sorted = false;
				// Entries are the template keys in store order; with Sorted turned back on, the
				// combo then lists them sorted.
				for (int iCount = 0; iCount < AppMain.PUB_oBracketTemplates.Count; iCount++)
				{
					PRI_oCbBracket.Items.Add(AppMain.PUB_oBracketTemplates.GetKey(iCount));
				}
				PRI_oCbBracket.Sorted = true;
				if(!MainFrame.IsEmpty(PRI_sBracket))
				{
					PRI_oCbBracket.SelectedItem =PRI_sBracket;
				}
				PRI_oCbBracket.EndUpdate();
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
				PRI_oCbBracket.EndUpdate();
			}
		}
		/// <summary>
		/// Only the flag and the link text change here.
		/// </summary>
		private void ToggleMore(bool bShowMore)
		{
			try
			{
				PRI_bShowMore = bShowMore;
				if (!PRI_bShowMore)
					PRI_oLblMoreOptions.Text = "Show Bracket and OCO Entry";
				else
					PRI_oLblMoreOptions.Text = "Hide Bracket and OCO Entry";
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void CbAccountLeave(Object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisAccountSelection(false);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void LblAccMouseUp(Object oSender, MouseEventArgs oArgs)
		{
			try
			{
				// Each click opens the account picker when it is hidden and closes it when it is
				// shown.
				EnDisAccountSelection(!PRI_oCbAccounts.Visible);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void LblAccOnEnterPressed()
		{
			EnDisAccountSelection(true);
		}
		private void OnCbAccountClosed(Object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisAccountSelection(false);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void CbAccountCommitted(Object oSender, EventArgs oArgs)
		{
			try
			{
				doPopulateOnAccChange();
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void doPopulateOnAccChange()
		{
			try
			{
				String sAccKey;

				// The combo shows display names; PRI_oComboAcc maps the chosen name back to an
				// account key. An empty selection means no account.
				if (MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem as String))
					sAccKey = null;
				else
					sAccKey = (String)PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as String);

				// Choosing the same account again does nothing, so the order and fill lists are
				// not reloaded.
				if (sAccKey == PRI_sAccKey)
					return;
				PRI_sAccKey = sAccKey;
				ResetRevPos();
				// With no account, orders, fills and account labels are cleared and exchange-level
				// settings are repopulated with empty keys.
				if (MainFrame.IsEmpty(PRI_sAccKey))
				{
					doRemoveOrdersAndFills();
					ClearAccountData();
					PRI_sExchKey = null;
					Def.PopulateExchangeLevel(null, null, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, false, 0, false);
				}
				else
				{
					SetAccountCurrency();
					SetBalDisplay(false);
					if (MainFrame.IsEmpty(PRI_sSymbol))
					{
						return;
					}
					// Exchange settings are repopulated only when SetExchKey succeeds for the
					// current exchange.
					if (SetExchKey(PRI_sExchange))
					{
						Def.PopulateExchangeLevel(PRI_sExchKey, PRI_sExchange, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, PRI_bSvUseMaxShow, PRI_mSvUseMaxShow, false);
					}

					// Until the position store is complete, P&L, orders and fills are not reloaded
					// for the new account. Existing rows are removed before the lists are cleared,
					// and brackets are fetched before the filtered fills and orders are rebuilt.
					if (AppMain.PUB_oPositionStore.PUB_bPosCompleted)
					{
						doUpdatePNL();
						UpdateTopPart();
						doRemoveOrdersAndFills();
						PRI_oFills.Clear();
						PRI_oOrders.Clear();
						GetBrackets();
						FilterAndPopulateFills();
						FilterAndPopulateOrders();
					}
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void MoveUGrid(Point oPoint)
		{
			try
			{
				PRI_oPnlGrid.Location = oPoint;
				// The grid stretches to the left edge of the account data panel, and the
				// horizontal scroll strip is narrower by the width of the scroll-left button.
				PRI_oPnlGrid.Width = PRI_oPnlAccData.Left - PRI_oPnlGrid.Left;
				PRI_oPnlHzScrollGd.Width = PRI_oPnlGrid.Width - PRI_oBnSLeft.Width;
				AdjustScrollLocation2();
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void UpdateExchange(String sExchKey)
		{
			try
			{
				// Only a change to this form's current exchange key repopulates the exchange
				// level; this call passes true as the last argument, while account changes pass
				// false.
				if (MainFrame.IsEmpty(PRI_sExchKey))
				{
					return;
				}
				if (PRI_sExchKey != sExchKey)
					return;
				Def.PopulateExchangeLevel(PRI_sExchKey, PRI_sExchange, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, PRI_bSvUseMaxShow, PRI_mSvUseMaxShow, true);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		/// <summary>
		/// Resets every account-dependent label and value, clears watches, and clears the bracket
		/// leg, bracket link and OCO link collections.
		/// </summary>
		private void ClearAccountData()
		{
			try
			{
				PRI_sRawAvg = string.Empty;
				SetPNL(string.Empty);
				UpdateAvgOpenFillPrice(string.Empty);
				PRI_oLblBalance.Visible = true;
				PRI_oLblBuyingPower.Visible = true;
				PRI_oLblBalance.Text = "Account Balance";
				PRI_oLblBuyingPower.Text = String.Empty;
				PRI_oLblPosition.Text = String.Empty;
				SetAccountCurrency();
				PRI_dCurrPosition = 0;
				ClearINTWatches();
				PRI_oBracketLegs.Clear();
				PRI_oBracketLinks.Clear();
				PRI_oOCOLinks.Clear();
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void doUpdatePNL()
		{
			try
			{
				// The average price is cleared first, so it stays blank when no position record
				// exists.
				UpdateAvgOpenFillPrice(string.Empty);
				if (MainFrame.IsEmpty(PRI_sRealToken) || MainFrame.IsEmpty(PRI_sAccKey))
				{
					return;
				}
				String iKey = PRI_sAccKey + PRI_sRealToken;
				PositionRecord oRec;
				if (AppMain.PUB_oPositionStore.Contains(iKey, out oRec))
				{
					// UpdatePNL sets the current position and the average price from the record;
					// the labels are redrawn by the UpdateTopPart call that follows.
					UpdatePNL(iKey, true);
				}
				else
				{
					PRI_dCurrPosition = 0;
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void LblAccountMouseEnter(Object oSender, EventArgs oArgs)
		{
			try
			{
				_ = AppMain.PUB_oGlobalOptions.DisableTipsOB;
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void LblPNLClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				SetPNLDisplay(true);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void LblBalanceClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				SetBalDisplay(true);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void LblShowMoreMouseUp(Object oSender, MouseEventArgs oArgs)
		{
			try
			{
				ToggleMore(!PRI_bShowMore);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void LblShowMoreEnterPressed()
		{
			ToggleMore(!PRI_bShowMore);
		}
		private void BnBracketClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisBracket();
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void EnDisBracket()
		{
			try
			{
				// Enabling needs a bracket selected in the combo; without one, the user gets a
				// message and focus moves to the combo. If OCO is on when brackets are enabled,
				// EnDisOCO is called.
				if (!(PRI_bBracket))
				{
					if (MainFrame.IsEmpty(PRI_oCbBracket.SelectedItem))
					{
						AppMain.pMessage("Select a bracket first");
						PRI_oCbBracket.Focus();
						return;
					}
					PRI_bBracket = true;
					if (PRI_bOCO)
						EnDisOCO();
					PRI_oBnBracket.Text = Localized.GetValue("Enabled");
					PRI_oBnBracket.BackColor = Color.LimeGreen;
				}
				else
				{
					PRI_bBracket = false;
					PRI_oBnBracket.Text = Localized.GetValue("Disabled");
					PRI_oBnBracket.BackColor = Color.IndianRed;
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void OnBracketAdded(String sBracket)
		{
			try
			{
				// The exact-match check keeps a template from being listed twice.
				if(PRI_oCbBracket.FindStringExact(sBracket)==-1)
				{
					PRI_oCbBracket.Items.Add(sBracket);
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void OnBracketRemoved(String sBracket)
		{
			try
			{
				PRI_oCbBracket.Items.Remove(sBracket);
				// If the removed template was the saved choice, the saved name is dropped so it is
				// not selected again.
				if(PRI_sBracket==sBracket)
				{
					PRI_sBracket = null;
				}
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void CbBracketCommitted(Object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_sBracket = PRI_oCbBracket.Text;
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void BnBracketConfigClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// One Bracket window is shared across the application; a new one is created when
				// none exists or its handle is not created.
				if (AppMain.PUB_oBracket == null || !AppMain.PUB_oBracket.IsHandleCreated)
				{
					AppMain.PUB_oBracket = new Bracket();
					AppMain.PUB_oBracket.PopulateBrackets();
				}
				// The window is preset to this form's bracket only while it is hidden, so an open
				// editing session is not switched.
				if (!AppMain.PUB_oBracket.Visible && PRI_oCbBracket.Text.Length > 0)
				{
					AppMain.PUB_oBracket.SetBracket(PRI_oCbBracket.Text);
				}
				AppMain.PUB_oBracket.FocusOnClose(Screen.FromControl(this));
				AppMain.PUB_oBracket.Show();
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void BnOCOClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisOCO();
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
		private void SelectAccount()
		{
			try
			{
				// The account picker is opened only while the more-info panel is not visible.
				if (!PRI_bMoreInfoVisible)
					EnDisAccountSelection(true);
			}
			catch (Exception oExcp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExcp);
			}
		}
	}
}
