/*
 * Implements the order book window's trade buttons, symbol entry, settings snapshot and the
 * pull-and-exit and bracket toggles. Trade clicks go through PlaceOneClickOrder or the
 * CommonRRStub calls, with an order type, side and base price; the multi-purpose CustomButton
 * handler picks an action from its Operation string. Symbol changes arrive by typing, validation,
 * Ctrl+drag between windows or ProcessSymbolDotExchange, and all end in ProcessToken.
 * GetExtendedData gathers the window state into an SvOBData. The bracket and account-template
 * "added" callbacks restore a saved selection once its name appears in the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using com.prideren.omne;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;

using AxSTOCKCHARTXLib;
using Microsoft.Win32;
using STOCKCHARTXLib;
using Xceed.Grid;
using Xceed.Grid.DataCards;
using Xceed.Grid.Editors;
using Xceed.Grid.Printing;

namespace com.welteno.gallero
{
	public partial class NewNewOrderBook : SavableForm,INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
	{

		/// <summary>
		/// Asks CalTick for one tick away from sPrice in the given direction. It returns
		/// string.Empty when no tick comes back, and returns sPrice unchanged if the lookup throws.
		/// </summary>
		private String GetNextTick(String sPrice, bool bPositive)
		{

			try
			{
				List<String> oPTicks;

				var NTicks = 1;
				CalTick.GetTicksFromTick(PRI_sToken, NTicks, sPrice, bPositive, out oPTicks);

				// A null or empty list, or one shorter than the one tick asked for, means there is
				// no next price level.
				if (MainFrame.IsEmpty(oPTicks) || (oPTicks.Count < NTicks))
				{
					return string.Empty; // return empty
				}

				return oPTicks[0];
			}
			catch
			{
				return sPrice;
			}
		}
		
        /// <summary>
        /// Resets the grid on its UI thread and does nothing if the grid handle does not exist yet.
        /// </summary>
        private void ResetScreen()
		{
			try
			{
				if (PRI_oGrid.InvokeRequired)
				{
					// Invoke is synchronous, so the reset has finished on the UI thread before
					// this call returns.
					PRI_oGrid.Invoke(new MethodInvoker(this.ResetScreen));
					return;
				}

				if (!PRI_oGrid.IsHandleCreated)
					return;

				ResetScreen(true);
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Rewrites the saved column list in place. The column at index GDHMP loses its Tag and is
		/// renamed "Market Profile". Every other column whose Tag is an MP is dropped. Example:
		/// five columns, GDHMP = 2, and column 4 tagged MP give saved columns 0, 1, 2 (renamed) and
		/// 3.
		/// </summary>
		private SvGridData GetSvFormatGridData(SvGridData oData)
		{
			try
			{
				var aCols = (SvColumnData[]) oData[SvGridDataPos.Columns];
				var oList = new List<SvColumnData>();

				for (var I = 0; I < aCols.Length; ++I)
				{
					// This check comes first, so the GDHMP column is kept even if its Tag is an
					// MP.
					if (I == GDHMP)
					{
						aCols[I][SvColumnDataPos.Tag] = null;
						aCols[I][SvColumnDataPos.FieldName] = "Market Profile";
                        aCols[I][SvColumnDataPos.Title] = "Market Profile";
                    }
					else if (aCols[I][SvColumnDataPos.Tag] is MP)
					{
						continue;
					}

                    oList.Add(aCols[I]);
				}

				// The shortened array replaces the original in the same oData, which is also the
				// return value.
				oData[SvGridDataPos.Columns] = oList.ToArray();

				return oData;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return oData; }
		}

		/// <summary>
		/// Snapshots the window's settings into a new SvOBData. Any exception is logged and gives
		/// null, so callers get either the full record or nothing.
		/// </summary>
		public SvData GetExtendedData()
		{
			try
			{
				var oData = new SvOBData();

				oData[SvOBDataPos.InstanceCount] = PUB_iInstanceCount;
				oData[SvOBDataPos.Symbol] = PRI_sSymbolDisplay;
				oData[SvOBDataPos.Token] = PRI_sToken;
				oData[SvOBDataPos.Exchange] = PRI_sExchangeDisplay;
				oData[SvOBDataPos.Expiry] = PRI_sExpiry;
				oData[SvOBDataPos.ToolTipText] = PRI_oTbnHide.ToolTipText;
				oData[SvOBDataPos.OrderSize] = PRI_oNuQty.Value;
				oData[SvOBDataPos.ConfirmOrder] = Def.PRI_oChkOrderConfirm.Checked;
				oData[SvOBDataPos.Bracket] = PRI_sBracket;
				oData[SvOBDataPos.AccTemplate] = PRI_sAccTemplate;
				// The default button's Tag is unboxed as decimal. A missing Tag is saved as 0.
				oData[SvOBDataPos.DefaultQty] = PRI_oBnDefault.Tag == null ? 0 : (decimal) PRI_oBnDefault.Tag;
				oData[SvOBDataPos.PNLDisplay] = (int) PRI_oPNLDisplay;
				oData[SvOBDataPos.IsOpenPNL] = PRI_bIsOpenPNL;
				// Visual styles are not kept in a field of their own; they are read back from
				// button 1's FlatStyle.
				oData[SvOBDataPos.VisualStyles] = PRI_oBn1.FlatStyle == FlatStyle.System;
				oData[SvOBDataPos.FullScreen] = PRI_bFullScreen;
				// ToggleText and SavableText are filled from the same call.
				oData[SvOBDataPos.ToggleText] = GetTextForVer86orOlder();
				oData[SvOBDataPos.SavableText] = GetTextForVer86orOlder();
				oData[SvOBDataPos.Account] = PRI_sAccKey;

				// The three radio buttons below are stored as the integers 1 and 0, not as bools.
				if (Def.PRI_oRdStopLimit.Checked)
				{
					oData[SvOBDataPos.StopLimit] = 1;
				}
				else
				{
					oData[SvOBDataPos.StopLimit] = 0;
				}

				if (Def.PRI_oRdTouchLimit.Checked)
				{
					oData[SvOBDataPos.TouchLimit] = 1;
				}
				else
				{
					oData[SvOBDataPos.TouchLimit] = 0;
				}

				if (Def.PRI_oRdBracketDynamic.Checked)
				{
					oData[SvOBDataPos.DynamicBracket] = 1;
				}
				else
				{
					oData[SvOBDataPos.DynamicBracket] = 0;
				}

				// Nothing is stored for the duration when no item is selected, so that key stays
				// unset.
				if (Def.PRI_oCbDuration.SelectedIndex != -1)
				{
					oData[SvOBDataPos.OrderDuration] = Def.PRI_oCbDuration.Text;
				}

				oData[SvOBDataPos.OBGrid] = GetSvFormatGridData(MainFrame.GetSvGridData(PRI_oGrid));
				oData[SvOBDataPos.QBarHeight] = PRI_oPnlQuoteBar.Height;
				oData[SvOBDataPos.UseShowMaxQty] = Def.PRI_oChkMaxShowQty.Checked;
				oData[SvOBDataPos.ShowMaxQty] = Def.PRI_oNmMaxShowQty.Value;
				oData[SvOBDataPos.ParamsVisible] = PRI_oPnlOrderParams.Visible;
				oData[SvOBDataPos.OptionsVisible] = PRI_bShowMore;
				oData[SvOBDataPos.BalDisplay] = (int) PRI_oBalDisplay;
				// These menu items are checked when the action is disabled, so the saved "Enabled"
				// value is the inverse of Checked.
				oData[SvOBDataPos.RevPosEnabled] = !PRI_oMnuEnDisRevPos.Checked;
				oData[SvOBDataPos.CanAllEnabled] = !PRI_oMnuEnDisCanAll.Checked;
				oData[SvOBDataPos.CanFltnEnabled] = !PRI_oMnuEnDisCanAllFltn.Checked;
				oData[SvOBDataPos.SellMktEnabled] = !PRI_oMnuEnDisSellMkt.Checked;
				oData[SvOBDataPos.BuyMktEnabled] = !PRI_oMnuEnDisBuyMkt.Checked;
				oData[SvOBDataPos.TrCheckedBuy] = Def.PRI_oChkTrBuy.Checked;
				oData[SvOBDataPos.TrCheckedSell] = Def.PRI_oChkTrSell.Checked;
				oData[SvOBDataPos.TrFieldBuy] = Def.PRI_oCbTrFieldBuy.Text;
				oData[SvOBDataPos.TrFieldSell] = Def.PRI_oCbTrFieldSell.Text;
				oData[SvOBDataPos.TrTicksBuy] = Def.PRI_oNmTrTicksBuy.Value;
				oData[SvOBDataPos.TrTicksSell] = Def.PRI_oNmTrTicksSell.Value;
				oData[SvOBDataPos.TradeButtonOrder] = PRI_oVibrato.GetIndexes();
				oData[SvOBDataPos.Route] = Def.GetRoute();
				oData[SvOBDataPos.TradingVenue] = Def.GetVenue(PRI_sExchange);
				oData[SvOBDataPos.FreezeEnabled] = !PRI_oAnalytics.PRI_oChkAutoCenter.Checked;
				// The freeze-at flag is always saved as false. Its time is the start of the
				// current local hour, e.g. 14:37 gives the value for 14:00.
				oData[SvOBDataPos.FreezeAtEnabled] = false;		
				oData[SvOBDataPos.FreezeAt] = DripOrders.GetSecondsFromMidnightUTC(DateTime.Now.Date.AddHours(DateTime.Now.Hour));
				oData[SvOBDataPos.FreezeFor] = RANGE_TWO;
				oData[SvOBDataPos.AutoCenter] = PRI_oAnalytics.PRI_oChkAutoCenter.Checked;
				oData[SvOBDataPos.UserTagEnabled] = Def.PRI_oChkUserTag.Checked;
				oData[SvOBDataPos.UserTag] = Def.PRI_oCbUserTag.Text;
				oData[SvOBDataPos.HideButtons] = PRI_bHideButtons;
                oData[SvOBDataPos.Histogram] = PRI_bHistogram;
                oData[SvOBDataPos.HistogramWithVol] = PRI_bHistogramWithVol;
				oData[SvOBDataPos.TotalsEnabled] = PRI_bShowTotal;
				oData[SvOBDataPos.ButtonValues] = GetButtonValues();
				oData[SvOBDataPos.ClassicDisplay] = PRI_bClassic;
				oData[SvOBDataPos.MBODisplay] = (int) PRI_oMBODisplay;
				oData[SvOBDataPos.PosDisplay] = (int) PRI_oPosDisplay;
				oData[SvOBDataPos.SemiStatic] = PRI_bSemiStatic;
				oData[SvOBDataPos.Buttons] = GetSvButtons();
				oData[SvOBDataPos.HideTop] = PRI_bHideTop;
				oData[SvOBDataPos.HideAccountId] = PRI_oMnuHideAccId.Checked;
				oData[SvOBDataPos.SplitVolEnabled] = PRI_bSplit;
				oData[SvOBDataPos.SplitVolTicks] = PRI_iSplitTicks;
				oData[SvOBDataPos.MPEnabled] = PRI_bMP;
				oData[SvOBDataPos.MPFromSSM] = PRI_oAnalytics.PRI_iSecondsFrom;
				oData[SvOBDataPos.MPToSSM] = PRI_oAnalytics.PRI_iSecondsTo;
				oData[SvOBDataPos.MPBarsEnabled] = PRI_bMPBars;
				oData[SvOBDataPos.MPLookback] = PRI_iLookback;
				oData[SvOBDataPos.MPShowVolume] = PRI_bShowVolHst;
				oData[SvOBDataPos.MPShowVolNumber] = PRI_bShowVolNum;
				oData[SvOBDataPos.MPShowVPOC] = PRI_bShowVPOC;
				oData[SvOBDataPos.MPShowTPO] = PRI_bShowTPO;
				oData[SvOBDataPos.MPFixTPOEnabled] = PRI_bFixTPO;
				oData[SvOBDataPos.MPFixTPODaySSM] = PRI_iSSMDay;
				oData[SvOBDataPos.MPFixTPONightSSM] = PRI_iSSMNight;
				oData[SvOBDataPos.MPShowPOC] = PRI_bShowPOC;
				oData[SvOBDataPos.MPShowVA] = PRI_bShowVA;
				oData[SvOBDataPos.MPVAPercent] = PRI_dVA;
				oData[SvOBDataPos.MPTPOBasedVAEnabled] = PRI_bTPOBasedVA;
				oData[SvOBDataPos.MPBidAskDominance] = PRI_bBidAskDom;
				oData[SvOBDataPos.MPShowMidPoint] = PRI_bShowMidPoint;
				oData[SvOBDataPos.ShowOpen] = PRI_bMPOpen;
                oData[SvOBDataPos.AutoSpacing] = PRI_bSpacingAuto;
                oData[SvOBDataPos.CustomSpacing] = PRI_iSpacingCustom;
                oData[SvOBDataPos.MaxLevelsEnabled] = PRI_bMaxLevels; 
                oData[SvOBDataPos.MaxLevels] = PRI_iMaxLevels; 
				oData[SvOBDataPos.TotalRows] = ROWS;
				oData[SvOBDataPos.EnBracket] = PRI_bBracket;
				oData[SvOBDataPos.EnOCO] = PRI_bOCO;
				oData[SvOBDataPos.EnAccTemplate] = PRI_bAccTemplate;

				return oData;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return null; }
		}

		/// <summary>
		/// Reads the six button bases in the order GetButtonValues writes them (Bn1 to Bn6). A null
		/// list, or one of any other length, is ignored without changes.
		/// </summary>
		private void SetButtonValues(ArrayList oList)
		{
			try
			{
				if ((oList == null) || (oList.Count != 6))
				{
					return;
				}

				ApplyButtonBase(PRI_oBn1, oList[0]);
				ApplyButtonBase(PRI_oBn2, oList[1]);
				ApplyButtonBase(PRI_oBn3, oList[2]);
				ApplyButtonBase(PRI_oBn4, oList[3]);
				ApplyButtonBase(PRI_oBn5, oList[4]);
				ApplyButtonBase(PRI_oBn6, oList[5]);
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Collects each button's ButtonTag.Base in button order. If any Tag is null or not a
		/// ButtonTag, the cast or dereference throws, and the method logs it and returns null.
		/// </summary>
		private ArrayList GetButtonValues()
		{
			try
			{
				var oList = new ArrayList();

				oList.Add(((ButtonTag) PRI_oBn1.Tag).Base);
				oList.Add(((ButtonTag) PRI_oBn2.Tag).Base);
				oList.Add(((ButtonTag) PRI_oBn3.Tag).Base);
				oList.Add(((ButtonTag) PRI_oBn4.Tag).Base);
				oList.Add(((ButtonTag) PRI_oBn5.Tag).Base);
				oList.Add(((ButtonTag) PRI_oBn6.Tag).Base);

				return oList;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return null; }
		}

		/// <summary>
		/// Allows a Move drop only for a DragDropData whose Token is set and is not the "Invalid
		/// Symbol.." marker. Everything else shows no drop effect.
		/// </summary>
		private void TxtSym_DragOver(object oSender, System.Windows.Forms.DragEventArgs oArgs)
		{
			try
			{
				if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
				{
					oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
					return;
				}

				var oData = (DragDropData) oArgs.Data.GetData(typeof(DragDropData));

				if ((oData.Token == null) || ((String) oData.Token == "Invalid Symbol.."))
				{
					oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
					return;
				}

				oArgs.Effect = DragDropEffects.Move;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Repeats the DragOver checks at drop time, then loads the dropped EnteredSym. A drop
		/// without EnteredSym is accepted but changes nothing.
		/// </summary>
		private void TxtSym_DragDrop(object oSender, System.Windows.Forms.DragEventArgs oArgs)
		{
			try
			{
				if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
				{
					oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
					return;
				}

				var oData = (DragDropData) oArgs.Data.GetData(typeof(DragDropData));

				if ((oData.Token == null) || ((String) oData.Token == "Invalid Symbol.."))
				{
					oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
					return;
				}

				if (oData.EnteredSym != null)
				{
					ProcessToken(oData.EnteredSym, true);
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// A drag starts only with a symbol loaded, Ctrl held and the left button down. The
		/// distance test happens in HandleTxtDragMouseMove.
		/// </summary>
		private void TxtSym_MouseMove(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				if (MainFrame.IsEmpty(PRI_sSymbol))
				{
					return;
				}

				if (!IsControlDown())
				{
					return;
				}

				if (oArgs.Button == MouseButtons.Left)
				{
					HandleTxtDragMouseMove(new System.Drawing.Point(oArgs.X, oArgs.Y));
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Starts a drag once the pointer has moved more than 3 pixels on either axis from the
		/// point saved by TxtSym_MouseDown. Example: from (10,10), moving to (14,10) starts it, but
		/// (13,13) does not.
		/// </summary>
		private bool HandleTxtDragMouseMove(System.Drawing.Point oPoint)
		{
			try
			{
				if (PRI_oMouseLocation != System.Drawing.Point.Empty)
				{
					if ((Math.Abs(PRI_oMouseLocation.X - oPoint.X) > 3) ||
					    (Math.Abs(PRI_oMouseLocation.Y - oPoint.Y) > 3))
					{
						// The saved point is cleared before the drag starts, so one press starts
						// at most one drag.
						PRI_oMouseLocation = System.Drawing.Point.Empty;

						// The payload carries the display symbol, exchange, their joined "symbol +
						// separator + exchange" form, the display token and this window's handle.
						var oData = new DragDropData(PRI_sSymbolDisplay, PRI_sExchangeDisplay,
						                             PRI_sSymbolDisplay + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchangeDisplay,
						                             PRI_sTokenDisplay, 0, Handle.ToInt32());
						PRI_oTxtSymbol.DoDragDrop(oData, DragDropEffects.Move);

						return true;
					}
				}

				return false;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return false; }
		}
		
        /// <summary>
        /// Only a single left click sets the drag origin. Double clicks are handled in
        /// TxtSymbolMouseDown.
        /// </summary>
        private void TxtSym_MouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				if ((oArgs.Button == MouseButtons.Left) && (oArgs.Clicks == 1))
				{
					PRI_oMouseLocation = new System.Drawing.Point(oArgs.X, oArgs.Y);
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Clearing the origin on release stops later moves from starting a drag without a new
		/// press.
		/// </summary>
		private void TxtSym_MouseUp(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				PRI_oMouseLocation = System.Drawing.Point.Empty;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Skips the reload when the text equals the current symbol, separator and exchange.
		/// Otherwise it shows the text and processes it with the flag set to true.
		/// </summary>
		public override void ProcessSymbolDotExchange(String sSymDotExchange)
		{
			try
			{
				if (PRI_sSymbolDisplay != null)
				{
					if (sSymDotExchange == PRI_sSymbolDisplay + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchangeDisplay)
					{
						return;
					}
				}

				PRI_oTxtSymbol.Text = sSymDotExchange;
				ProcessToken(sSymDotExchange, true);
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Enter submits the typed text with the flag false and marks the key handled.
		/// </summary>
		private void TxtSymbolKeyDown(object oSender, System.Windows.Forms.KeyEventArgs oArgs)
		{
			try
			{
				if (oArgs.KeyCode == Keys.Return)
				{
					ProcessToken(PRI_oTxtSymbol.Text, false);
					oArgs.Handled = true;
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Clicks are ignored while PRI_oVibrato.InVibe is true.
		/// </summary>
		private void BnSellMarketClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				if (PRI_oVibrato.InVibe)
				{
					return;
				}

				SellMarket();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		public void SellMarket()
		{
			try
			{
				PlaceOneClickOrder(Def.GetOrderType("M"), TradeType.Sell, BasePrice.NA, "Sell Market, Button");
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Places a limit order from the chosen base price, iTicks away. How the offset is applied
		/// is left to PlaceOneClickOrder.
		/// </summary>
		public void SellAtTicks(BasePrice oBasePrice, int iTicks)
		{
			try
			{
				PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, oBasePrice, "Sell At Ticks, Button", iTicks);
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		public void BuyAtTicks(BasePrice oBasePrice, int iTicks)
		{
			try
			{
				PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, oBasePrice, "Buy At Ticks, Button", iTicks);
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

        private void BnBuyMarketClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				if (PRI_oVibrato.InVibe)
				{
					return;
				}

				BuyMarket();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		public void BuyMarket()
		{
			try
			{
				PlaceOneClickOrder(Def.GetOrderType("M"), TradeType.Buy, BasePrice.NA, "Buy Market, Button");
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void BnSellBidClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, BasePrice.Ask, "Sell Bid, Button");
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void BnBuyBidClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, BasePrice.Ask, "Buy Bid, Button");
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void BnSellAskClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, BasePrice.Bid, "Sell Ask, Button");
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

        private void BnBuyAskClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, BasePrice.Bid, "Buy Ask, Button");
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void TxtSymLeave(object oSender, System.EventArgs oArgs)
		{
			try
			{
				EnDisSymbolEntry(false);
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// The text is reprocessed only when it differs from the string held in the textbox Tag, so
		/// leaving the box unchanged does not reload the symbol.
		/// </summary>
		private void TxtSym_Validated(object oSender, System.EventArgs oArgs)
		{
			try
			{
				if ((PRI_oTxtSymbol.Tag as String) != PRI_oTxtSymbol.Text)
				{
					ProcessToken(PRI_oTxtSymbol.Text, false);
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Returns 0 for null or unparsable text, so a real "0" cannot be told apart from a failed
		/// parse.
		/// </summary>
		private int GetInt(String sInt)
		{
			try
			{
				int iInt;

				if (!int.TryParse(sInt, out iInt))
				{
					return 0;
				}

				return iInt;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return 0; }
		}

        /// <summary>
        /// Runs one action chosen by the clicked CustomButton's Operation code. Senders of other
        /// types and unknown codes do nothing, and all clicks are ignored while PRI_oVibrato.InVibe
        /// is true.
        /// </summary>
        private void BnButtonClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				if (PRI_oVibrato.InVibe)
				{
					return;
				}

				var oBn = oSender as CustomButton;

				if (oBn == null)
				{
					return;
				}

				switch (oBn.Operation)
				{
					case "REV_POS":
					{
						ReversePosition("Button");
						break;
					}
					case "JOI_BAA":
					{
						JoinBidAsk("Join Bid & Ask, Button");
						break;
					}
                    case "CAN_ALL":
					{
						TryCancelAll("Button");
						break;
					}
                    case "CAN_FLT":
					{
						TryPullAndExit("Button");
						break;
					}
                    case "BUY_MKT":
					{
						BuyMarket();
						break;
					}
                    case "SELL_MKT":
					{
						SellMarket();
						break;
					}
                    case "BUY_ASK":
					{
						BuyAtAsk("Buy At Ask, Button");
						break;
					}
                    case "SELL_BID":
					{
						SellAtBid("Sell At Bid, Button");
						break;
					}
                    case "JOI_BID":
					{
						JoinBid("Join Bid, Button");
						break;
					}
                    case "JOI_ASK":
					{
						JoinAsk("Join Ask, Button");
						break;
					}
                    case "LNK_OCO":
					{
						TryLink();
						break;
					}
                }
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

        private void BnPullAndExitClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				if (PRI_oVibrato.InVibe)
				{
					return;
				}

				TryPullAndExit("Button");
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// True only when the key is non-null, the account is in the store and its RiskMode is
		/// exactly "SPAN" or "SMAC". Any other case, including a lookup error, gives false.
		/// </summary>
		public static bool IsSPANOrSMAC(String sAccKey)
		{
			try
			{
				AccountRecord oRecord;

				if ((sAccKey != null) && AppMain.PUB_oAccountStore.Contains(sAccKey, out oRecord))
				{
					if ((oRecord.Get(AccountField.RiskMode) == "SPAN") || (oRecord.Get(AccountField.RiskMode) == "SMAC"))
					{
						return true;
					}
				}

				return false;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return false; }
		}

		/// <summary>
		/// Pulls orders and exits the position for the current token in every account of the
		/// selected template. Each account gets its own request keyed by account key plus token.
		/// </summary>
		public bool TryPullAndExitTemplate(String sMethod)
		{
			try
			{
				if (Def.PRI_oChkOrderConfirm.Checked)
				{
					if (AppMain.pMessage("PULL all working orders and EXIT position for template: " + PRI_sAccTemplate +
					                     " and Symbol: " + PRI_sSymbol + "? ", MessageBoxButtons.OKCancel)
						!= DialogResult.OK)
					{
						return false;
					}
				}

				// The exit controls are disabled before the template lookup, so they stay disabled
				// even when the template has no accounts and false is returned.
				EnDisExitPos(false);

				var oTemp = AppMain.PUB_oAccountTemplates[PRI_sAccTemplate] as SortedList;

				if (oTemp.Count == 0)
				{
					return false;
				}

				for (var i = 0; i < oTemp.Count; ++i)
				{
					var oAccTemp = oTemp.GetByIndex(i) as AccountTemplateData;
					var sAccKey = oAccTemp[AccountTemplatePos.AccountKey];

					CommonRRStub.PullOrdersAndExitPosition(sAccKey + PRI_sToken, GetWindowName() + ", Cncl All & Fltn, " + sMethod);
				}

				return true;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }
		}
		
        /// <summary>
        /// The checks run in order: a known token, no spread unless the account is SPAN/SMAC, the
        /// template route, then a selected account. Each failure shows a message and returns false.
        /// True means a request or confirmation dialog was started.
        /// </summary>
        public bool TryPullAndExit(String sMethod)
		{
			try
			{
				if (MainFrame.IsEmpty(PRI_sToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sToken))
				{
					AppMain.pMessage("Enter a valid Symbol");
					PRI_oTxtSymbol.Select();
					PRI_oTxtSymbol.Focus();
					return false;
				}

				if (MainFrame.IsSpreadToken(PRI_sToken) && !IsSPANOrSMAC(PRI_sAccKey))
				{
					AppMain.pMessage("Exit position is not valid for spreads.\nExit the components instead.");
					return false;
				}

				// In template mode the single-account selection is not required; each account
				// comes from the template.
				if (PRI_bAccTemplate)
				{
					return TryPullAndExitTemplate(sMethod);
				}

				if (PRI_oCbAccounts.SelectedItem == null)
				{
					AppMain.pMessage("Select an Account");
					SelectAccount();
					return false;
				}

                // A null Tag on the pull-exit button means pull and exit the position. A non-null
                // Tag means pull working orders only. The bool passed to ExitPosConfirm follows
                // the same split.
                if (PRI_oBnPullExit.Tag == null)
				{
					if (Def.PRI_oChkOrderConfirm.Checked)
					{
						ExitPosConfirm.Show(this, PRI_sAccKey, PRI_sToken, PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange,
						                    GetWindowName() + ", Cncl All & Fltn", true,
						                    "PULL all working orders and EXIT position for account: " +
						                    MainFrame.getAccountField(PRI_sAccKey, AccountField.AccountId) + " and Symbol: " + PRI_sSymbol + "? ");
					}
					else
					{
						// Without confirmation the exit controls are disabled straight away,
						// before the exit request. The pull-only path below leaves them as they
						// are.
						EnDisExitPos(false);
						CommonRRStub.PullOrdersAndExitPosition(PRI_sAccKey + PRI_sToken, GetWindowName() + ", Cncl All & Fltn, " + sMethod);
					}
				}
				else
				{
					if (Def.PRI_oChkOrderConfirm.Checked)
					{
						ExitPosConfirm.Show(this, PRI_sAccKey, PRI_sToken, PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange,
						                    GetWindowName() + ", Cncl All & Fltn", false,
						                    "PULL all working orders for account: " + MainFrame.getAccountField(PRI_sAccKey, AccountField.AccountId) +
						                    " and Symbol: " + PRI_sSymbol + "? ");
					}
					else
					{
						CommonRRStub.PullOrders(PRI_sAccKey + PRI_sToken, GetWindowName() + ", Cncl All & Fltn, " + sMethod);
					}
				}

				return true;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }
		}
		
        /// <summary>
        /// A left double click opens the add-contract dialog. The single-click drag origin is set
        /// by TxtSym_MouseDown.
        /// </summary>
        private void TxtSymbolMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				if ((oArgs.Button == MouseButtons.Left) && (oArgs.Clicks == 2))
				{
					ShowAddContract();
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
         
		/// <summary>
		/// Runs only when a token, a selected account, an account key and PRI_bFilled are all
		/// present. It then calls SetFilters, GetBrackets and doUpdateOrders in that order.
		/// </summary>
		private void OnWOComplete()
		{
			try
			{
				if (MainFrame.IsEmpty(PRI_sToken) || (PRI_oCbAccounts.SelectedItem == null) ||
					MainFrame.IsEmpty(PRI_sAccKey) || !PRI_bFilled)
				{
					return;
				}

				SetFilters();
				GetBrackets();
				doUpdateOrders();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void OnPosComplete()
		{
			try
			{
				doUpdatePNL();
				UpdateTopPart(true);
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

        private void BnBracketClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				EnDisBracket();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
        /// <summary>
        /// Toggles the bracket flag and its button's text and colour. Enabling first opens the
        /// extra options if hidden, and refuses with a message and focus on the combo when no
        /// bracket is selected.
        /// </summary>
        private void EnDisBracket()
		{
			try
			{
				if (!PRI_bBracket)
				{
					if (!PRI_bShowMore)
					{
						ToggleMore(true);
					}

					if (MainFrame.IsEmpty(PRI_oCbBracket.SelectedItem))
					{
						AppMain.pMessage("Select a bracket first");
						PRI_oCbBracket.Focus();
						return;
					}

					PRI_bBracket = true;

					// EnDisOCO is called only after PRI_bBracket is true, and only while PRI_bOCO
					// is set.
					if (PRI_bOCO)
					{
						EnDisOCO();
					}

                    PRI_oBnBracket.Text = Localized.GetValueMnemonic("Ena&bled");
                    PRI_oBnBracket.BackColor = Color.LimeGreen;
				}
				else
				{
					PRI_bBracket = false;

                    PRI_oBnBracket.Text = Localized.GetValueMnemonic("Disa&bled");
                    PRI_oBnBracket.BackColor = Color.IndianRed;
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

        /// <summary>
        /// Adds a bracket name not yet in the combo. If nothing is selected and the name matches
        /// the saved PRI_sBracket, it selects it. A pending PRI_bSvBracket then enables the bracket
        /// once and is cleared, so later additions do not toggle it again.
        /// </summary>
        private void OnBracketAdded(String sBracket)
		{
			try
			{ 
				if (PRI_oCbBracket.FindStringExact(sBracket) == -1)
				{
					PRI_oCbBracket.Items.Add(sBracket);

					if ((PRI_oCbBracket.SelectedItem == null) && (sBracket == PRI_sBracket) && (!MainFrame.IsEmpty(PRI_sBracket)))
					{
						PRI_oCbBracket.SelectedItem = PRI_sBracket;

						if (PRI_bSvBracket && !PRI_bBracket && !MainFrame.IsEmpty(PRI_oCbBracket.SelectedItem))
						{
							EnDisBracket();
							PRI_bSvBracket = false;
						}
					}
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// When the removed bracket is the saved one, PRI_sBracket is cleared, and the next
		/// GetExtendedData saves a null bracket.
		/// </summary>
		private void OnBracketRemoved(String sBracket)
		{
			try
			{
				PRI_oCbBracket.Items.Remove(sBracket);

				if (PRI_sBracket == sBracket)
				{
					PRI_sBracket = null;
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Works like OnBracketAdded for account templates. A pending PRI_bSvAccTemplate re-enables
		/// the saved template only once, when its name first arrives.
		/// </summary>
		private void OnAccTemplateAdded(String sTemplate)
		{
			try
			{
				if (PRI_oCbAccTemp.FindStringExact(sTemplate) == -1)
				{
					PRI_oCbAccTemp.Items.Add(sTemplate);

					if ((PRI_oCbAccTemp.SelectedItem == null) && (sTemplate == PRI_sAccTemplate) && (!MainFrame.IsEmpty(PRI_sAccTemplate)))
					{
						PRI_oCbAccTemp.SelectedItem = PRI_sAccTemplate;

						if (PRI_bSvAccTemplate && !PRI_bAccTemplate && !MainFrame.IsEmpty(PRI_oCbAccTemp.SelectedItem))
						{
							EnDisAccTemplate();
							PRI_bSvAccTemplate = false;
						}
					}
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

    }
}
