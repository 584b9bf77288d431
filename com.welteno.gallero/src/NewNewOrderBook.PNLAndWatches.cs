/*
 * Keeps the order book window's top strip and its market-data subscriptions in step with the
 * shared position, account and market stores, and tears everything down when the window closes.
 * Position lookups use the account key concatenated with the contract token; the P&L, balance and
 * position labels are refreshed from those records and coloured by sign. ChangeSubCount(…,
 * WatchNature) is the entry point for subscribing: it issues one-shot image, order-book,
 * tick-table and volume-at-price requests, then per-field broadcast watches, collecting every
 * WatchInfo in PRI_oWatches so that unsubscribing can cancel them together. Nearly every method
 * catches and logs its own exceptions instead of letting them reach the caller.
 */
using AxSTOCKCHARTXLib;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Printing;
using PositionsDisplay = com.welteno.gallero.PosDisplay;

namespace com.welteno.gallero
{
	public partial class NewNewOrderBook : SavableForm, INotification, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
	{
		/// <summary>
		/// Only refreshes the P&amp;L label, using field RANGE_TWO when open P&amp;L is selected
		/// and field 12 otherwise; it needs both a token and an account key, and clears the label
		/// when no position exists for the pair.
		/// </summary>
		private void UpdatePNL()
		{
			try
			{
				if (MainFrame.IsEmpty(PRI_sToken) || MainFrame.IsEmpty(PRI_sAccKey))
				{
					return;
				}
				string sKey = PRI_sAccKey + PRI_sToken;
				PositionRecord oPosition;
				if (AppMain.PUB_oPositionStore.Contains(sKey, out oPosition))
				{
					if (PRI_bIsOpenPNL)
					{
						SetPNL(oPosition.Get(RANGE_TWO));
					}
					else
					{
						SetPNL(oPosition.Get(12));
					}
				}
				else
				{
					SetPNL(string.Empty);
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Recomputes the balance label only when an account key is set and the account store holds
		/// that account.
		/// </summary>
		private void SetAccountBalance()
		{
			try
			{
				if (!MainFrame.IsEmpty(PRI_sAccKey) && AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out AccountRecord oAccount))
				{
					CalcBuyingPower(oAccount);
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Resets the balance display before the early return, so it runs even when no token or
		/// account is set. Pass false for bSetPosition to refresh P&amp;L and average fill price
		/// while leaving the position label untouched.
		/// </summary>
		private void UpdateTopPart(bool bSetPosition = true)
		{
			try
			{
				SetBalDisplay(false);
				if (MainFrame.IsEmpty(PRI_sToken) || MainFrame.IsEmpty(PRI_sAccKey))
				{
					return;
				}
				string sKey = PRI_sAccKey + PRI_sToken;
				PositionRecord oPosition;
				if (AppMain.PUB_oPositionStore.Contains(sKey, out oPosition))
				{
					if (PRI_bIsOpenPNL)
					{
						SetPNL(oPosition.Get(RANGE_TWO));
					}
					else
					{
						SetPNL(oPosition.Get(12));
					}
					UpdateAvgOpenFillPrice(oPosition.Get(43));
					if (bSetPosition)
					{
						SetPosition(oPosition);
					}
				}
				else
				{
					SetPNL(string.Empty);
					UpdateAvgOpenFillPrice(string.Empty);
					SetPositionNotAvailable();
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// PRI_oBalDisplay, cast to int, is the account field to show; -1 means nothing is shown.
		/// </summary>
		private void CalcBuyingPower(AccountRecord oAcc)
		{
			try
			{
				int iField = (int)PRI_oBalDisplay;
				if (iField == -1)
				{
					return;
				}
				string text = oAcc.Get(iField);
				// Skips all work when the label already shows this text, so repeated account
				// updates cost nothing.
				if (!(PRI_oLblBuyingPower.Text != text))
				{
					return;
				}
				PRI_oLblBuyingPower.Text = text;
				if (text.Length != 0)
				{
					double dBalance = Convert.ToDouble(text);
					if (dBalance < 0.0)
					{
						PRI_oLblBuyingPower.ForeColor = Color.Red;
					}
					else if (dBalance > 0.0)
					{
						PRI_oLblBuyingPower.ForeColor = Color.Green;
					}
					else
					{
						PRI_oLblBuyingPower.ForeColor = Color.Black;
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// The raw text is written first and then overwritten or cleared, so every early return
		/// leaves the label in a defined state.
		/// </summary>
		private void SetPNL(string sPNL)
		{
			try
			{
				PRI_oLblPNL.Text = sPNL;
				if (PRI_sToken == null)
				{
					PRI_oLblPNL.Text = string.Empty;
					return;
				}
				if (PRI_oPNLDisplay == PNLDisplay.Off)
				{
					PRI_oLblPNL.Text = string.Empty;
					return;
				}
				double dPNL;
				if (sPNL.Length != 0)
				{
					dPNL = Convert.ToDouble(sPNL);
				}
				else
				{
					PRI_oLblPNL.Text = string.Empty;
					return;
				}
				// Currency shows the value unchanged. Points divides by market field 68, so P&L
				// 250 with field 68 = 12.5 shows "20.00". Ticks divides by the product of fields
				// 55 and 68, so 250 with field 55 = 50 and field 68 = 0.25 shows 250 / 12.5 =
				// "20.00".
				switch (PRI_oPNLDisplay)
				{
				case PNLDisplay.Currency:
					PRI_oLblPNL.Text = sPNL;
					break;
				case PNLDisplay.Points:
				{
					string marketField2 = MainFrame.getMarketField(PRI_sToken, 68);
					double fMINCHANGE;
					if (marketField2.Length != 0)
					{
						fMINCHANGE = Convert.ToDouble(marketField2);
					}
					else
					{
						// A missing or zero divisor shows "NA" and returns before recolouring, so
						// the label keeps its previous colour.
						PRI_oLblPNL.Text = "NA";
						return;
					}
					if (fMINCHANGE == 0.0)
					{
						PRI_oLblPNL.Text = "NA";
						return;
					}
					double dResult = dPNL / fMINCHANGE;
					PRI_oLblPNL.Text = dResult.ToString("0.00");
					break;
				}
				case PNLDisplay.Ticks:
				{
					string marketField = MainFrame.getMarketField(PRI_sToken, 55);
					string marketField2 = MainFrame.getMarketField(PRI_sToken, 68);
					double dFactor;
					double fMINCHANGE;
					if (marketField.Length != 0 && marketField2.Length != 0)
					{
						dFactor = Convert.ToDouble(marketField);
						fMINCHANGE = Convert.ToDouble(marketField2);
					}
					else
					{
						PRI_oLblPNL.Text = "NA";
						return;
					}
					if (dFactor == 0.0 || fMINCHANGE == 0.0)
					{
						PRI_oLblPNL.Text = "NA";
						return;
					}
					double dResult = dPNL / (fMINCHANGE * dFactor);
					PRI_oLblPNL.Text = dResult.ToString("0.00");
					break;
				}
				}
				// The colour follows the sign of the currency P&L, not the converted figure;
				// because points and ticks divide by non-zero values, the sign is usually the
				// same.
				if (dPNL > 0.0)
				{
					PRI_oLblPNL.ForeColor = Color.Green;
				}
				else if (dPNL < 0.0)
				{
					PRI_oLblPNL.ForeColor = Color.Red;
				}
				else
				{
					PRI_oLblPNL.ForeColor = Color.Black;
				}
				// In full-screen mode, an active tooltip is redrawn so that it shows the new P&L.
				if (PRI_bFullScreen && PRI_oToolTip.Active)
				{
					ShowToolTip();
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Reads field 9 in Actual mode and field 57 otherwise into a separate cache for each mode,
		/// then displays whichever cache matches the current mode.
		/// </summary>
		private void SetPosition(PositionRecord oPos)
		{
			try
			{
				decimal mValue;
				if (PRI_oPosDisplay == PositionsDisplay.Actual)
				{
					mValue = MainFrame.GetParsedDecimal(oPos.Get(9));
					if (PRI_mCurrPosition != mValue)
					{
						PRI_mCurrPosition = mValue;
					}
				}
				else
				{
					mValue = MainFrame.GetParsedDecimal(oPos.Get(57));
					if (PRI_mCurrPositionImp != mValue)
					{
						PRI_mCurrPositionImp = mValue;
					}
				}
				SetPosition((PRI_oPosDisplay == PositionsDisplay.Actual) ? PRI_mCurrPosition : PRI_mCurrPositionImp);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// The label, its colour and the log line change only when the formatted text differs from
		/// what is shown; because of this, clearing the label in SetPositionNotAvailable makes the
		/// next call repaint even if the value is the same.
		/// </summary>
		private void SetPosition(decimal mPos)
		{
			try
			{
				if (PRI_sToken != null)
				{
					// The value is formatted through the market data store for this token, not
					// with decimal.ToString.
					string displayVolumeDecimal = MarketDataStore.GetDisplayVolumeDecimal(PRI_sToken, mPos).ToString();
					if (PRI_oLblPosition.Text != displayVolumeDecimal)
					{
						PRI_oLblPosition.Text = displayVolumeDecimal;
						if (mPos > 0m)
						{
							PRI_oLblPosition.ForeColor = Color.Green;
						}
						else if (mPos < 0m)
						{
							PRI_oLblPosition.ForeColor = Color.Red;
						}
						else
						{
							PRI_oLblPosition.ForeColor = Color.Black;
						}
						if (PRI_oPosDisplay == PositionsDisplay.Actual)
						{
							OmneConnDetails.LogIfEnabled(PRI_sSymbol + " " + PRI_sAccId + " position display: " + PRI_oLblPosition.Text + " position value: " + displayVolumeDecimal);
						}
						else
						{
							OmneConnDetails.LogIfEnabled(PRI_sSymbol + " " + PRI_sAccId + " position (implicit) display: " + PRI_oLblPosition.Text + " position (implicit) value: " + displayVolumeDecimal);
						}
					}
				}
				else
				{
					OmneConnDetails.LogIfEnabled("Unexpected error5 in P&L calc");
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void NoAccount()
		{
		}

		/// <summary>
		/// Shows the symbol as display symbol + separator + display exchange and copies that text
		/// into Tag. The position label is filled only when the account and token are both set and
		/// a matching position exists; otherwise it is blanked.
		/// </summary>
		private void PopulateTopPart()
		{
			try
			{
				if (!MainFrame.IsEmpty(PRI_sSymbolDisplay))
				{
					PRI_oTxtSymbol.Text = PRI_sSymbolDisplay + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchangeDisplay;
					PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;
					if (!(MainFrame.IsEmpty(PRI_sAccKey) | MainFrame.IsEmpty(PRI_sToken)))
					{
						string sKey = PRI_sAccKey + PRI_sToken;
						if (AppMain.PUB_oPositionStore.Contains(sKey, out PositionRecord oPosition))
						{
							SetPosition(oPosition);
						}
						else
						{
							SetPositionNotAvailable();
						}
					}
					else
					{
						SetPositionNotAvailable();
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Zeroes both cached positions and empties the label, so no stale value survives a
		/// contract or account change.
		/// </summary>
		private void SetPositionNotAvailable()
		{
			try
			{
				PRI_oLblPosition.Text = string.Empty;
				PRI_mCurrPosition = 0m;
				PRI_mCurrPositionImp = 0m;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Attached to the first child control of the quantity spinner; this handler only logs that
		/// the quantity was changed there.
		/// </summary>
		private void Nm_MouseClick(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				LogQtyChange("Updown");
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Undoes, in one pass, every registration this window makes: the polled order-book timer
		/// hookup, event handlers, store notify lists, the symbol subscription, pending requests,
		/// watches and market profiles. It then disposes owned helpers.
		/// </summary>
		protected override void UnSubscribeOnClose()
		{
			try
			{
				if (PRI_bTiedToTimer)
				{
					AppMain.PUB_oOmneConn.RemoveFromOBNotify(this);
					PRI_bTiedToTimer = false;
				}
				// Spinner detaching is wrapped in its own empty catch, so a failure here cannot
				// stop the rest of the cleanup.
				try
				{
					PRI_oNuQty.Nm.MouseWheel -= Nm_MouseWheel;
					PRI_oNuQty.OnUpDownClick -= OnUpDownClick;
					if (PRI_oNuQty.Nm.Controls.Count > 0)
					{
						PRI_oNuQty.Nm.Controls[0].MouseClick -= Nm_MouseClick;
					}
					PRI_oNuQty.Nm.KeyDown -= Nm_KeyDown;
					PRI_oNuQty.Nm.KeyUp -= Nm_KeyUp;
					PRI_oNuQty.Nm.ValueChanged -= Nm_ValueChanged;
				}
				catch
				{
				}
				if (PRI_oOBOrder != null)
				{
					PRI_oOBOrder.OnClose -= OBOrderOnClose;
					PRI_oOBOrder.OnCancelOCO -= OBOrderOnCancelOCO;
				}
				MainFrame.OnBracketAdded -= OnBracketAdded;
				MainFrame.OnBracketRemoved -= OnBracketRemoved;
				MainFrame.OnAccTemplateAdded -= OnAccTemplateAdded;
				MainFrame.OnAccTemplateRemoved -= OnAccTemplateRemoved;
				PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;
				CurrencyHandler.OnCurrencyFinish -= OnCurrencyFinish;
				QuoteManager.OnQuoteUpdate -= OnQuoteUpdate;
				IntBrdcastWatcher.OnOrderStatusChanged -= OnOrderStatusChanged;
				EntitlementInfo.OnEntitlementAdded -= OnEntitlementAdded;
				OmneConnDetails.OnPolledChanged -= UpdateUpdateFrequency;
				AppMain.PUB_oOrderStore.OnWOComplete -= OnWOComplete;
				AppMain.PUB_oPositionStore.OnPosComplete -= OnPosComplete;
				AppMain.PUB_oOrderStore.RemoveFromNotifyList(this);
				AppMain.PUB_oExchangeStore.RemoveFromNotifyList(this);
				AppMain.PUB_oPositionStore.RemoveFromNotifyList(this);
				AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
				KeyForm.OnCenterLTP -= DoPositionLTP;
				// Unsubscribing goes through ChangeSubCount, which cancels every watch collected
				// in PRI_oWatches and leaves the polled notify list if still tied to it.
				if (!MainFrame.IsEmpty(PRI_sSymbol))
				{
					ChangeSubCount(PRI_sSymbol, PRI_sExchange, WatchNature.UnSubscribe);
				}
				if (PRI_oRequest != null)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
				}
				if (PRI_oRq1 != null)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRq1);
				}
				if (PRI_oRq2 != null)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRq2);
				}
				if (PRI_oRq3 != null)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRq3);
				}
				ClearINTWatches();
				ClearMBOWatches();
				ClearMPs(false);
				base.UnSubscribeOnClose();
				// After base cleanup, the watcher and handler references are dropped and the
				// shared switch object is disposed, so later callbacks find no handlers.
				PRI_iRows = -1;
				PRI_oBrd = null;
				PRI_oAgg = null;
				PRI_oRqHandler = null;
				PRI_oBrHandler = null;
				PRI_oCurr = null;
				PRI_oTSwitch.Dispose();
				PRI_oTSwitch = null;
				PRI_oToolTip.Dispose();
				PRI_oGrid.FirstVisibleRowChanged -= Gd_FirstVisibleRowChanged;
				PRI_oGrid.FontChanged -= Gd_FontChanged;
				PRI_oGrid.BackColorChanged -= oGrid_BackColorChanged;
				PRI_oGrid.MouseDown -= Gd_MouseDown;
				PRI_oGrid.QueryContinueDrag -= Gd_QueryContinueDrag;
				ResetRevPos();
				PRI_oTmSemiStatic.Enabled = false;
				PRI_oTmExitPos.Enabled = false;
				ClearAllButtons();
				// Dock panels and hosts are disposed inside an empty catch, so one failed disposal
				// does not stop the others.
				try
				{
					PRI_oFrozenDp.Closing -= FrozenDpClosing;
					PRI_oStatisticsDp.Closing -= StatisticsDpClosing;
					PRI_oStatisticsDp.Opening -= StatisticsDpOpening;
					PRI_oOrderModifyDp.Closing -= OrderModifyDpClosing;
					PRI_oOrderDp.Closing -= OrderDpClosing;
					WrapAnalytics(bWrap: false);
					PRI_oAnalytics.Dispose();
					Def.Dispose();
					PRI_oOrderHost.Dispose();
					PRI_oFrozenHost.Dispose();
					PRI_oStatisticsHost.Dispose();
					PRI_oOrderModifyHost.Dispose();
					PRI_oOBOrder.Dispose();
					AutoCenterOB.Dispose();
				}
				catch
				{
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void oGrid_BackColorChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				UpdateMPColors();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// On a white grid the base colour becomes DarkGray before mixing. Colours set in the
		/// global options take priority over the mixed defaults.
		/// </summary>
		private void UpdateMPColors()
		{
			try
			{
				Color baseColor;
				if (PRI_oGrid.BackColor == Color.White)
				{
					baseColor = Color.DarkGray;
				}
				else
				{
					baseColor = PRI_oGrid.BackColor;
				}
				Color histColor;
				if (AppMain.PUB_oGlobalOptions.MarketProfileHistColor.IsEmpty)
				{
					histColor = colorMixer(baseColor, Color.FromArgb(44, 44, 44));
				}
				else
				{
					histColor = AppMain.PUB_oGlobalOptions.MarketProfileHistColor;
				}
				Color vaColor;
				if (AppMain.PUB_oGlobalOptions.MarketProfileVAColor.IsEmpty)
				{
					vaColor = colorMixer(baseColor, Color.FromArgb(24, 24, 24));
				}
				else
				{
					vaColor = AppMain.PUB_oGlobalOptions.MarketProfileVAColor;
				}
				// The stored colours are updated on any change, but profiles are cleared and
				// redrawn only when the value area or volume histogram is shown.
				if (!(vaColor == PRI_oVAColor) || !(histColor == PRI_oMPColor))
				{
					PRI_oVAColor = vaColor;
					PRI_oMPColor = histColor;
					if (PRI_bShowVA || PRI_bShowVolHst)
					{
						foreach (MP oMP in PRI_oMPs)
						{
							ClearValueArea(oMP, null, null);
							UpdateValueArea(oMP);
							RefreshMP(oMP);
						}
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Only quotes keyed to this window's account + token are handled. A quote not marked
		/// "complete" is recorded with a null entry in PRI_oLimitList and the orders are redrawn; a
		/// completed quote is removed, and orders are redrawn only if it was actually present.
		/// </summary>
		private void OnQuoteUpdate(string sKey, Data<string, QuoteDataPos> oData)
		{
			try
			{
				if (!(PRI_sAccKey + PRI_sToken != sKey))
				{
					if (oData[QuoteDataPos.Remarks] != "complete")
					{
						PRI_oLimitList[sKey] = null;
						doUpdateOrders();
					}
					else if (PRI_oLimitList.Remove(sKey))
					{
						doUpdateOrders();
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Subscribes one extra broadcast field for the symbol. The handler is a BrdWatcher or,
		/// when aggregation is configured, an AggWatcher; either is created on first use and shares
		/// PRI_oTSwitch.
		/// </summary>
		private void ChangeSubCount(string sSymbol, string sExchange, int iExtraField)
		{
			try
			{
				if (!ConfiguationSettings.IS_AGGREGATED)
				{
					if (PRI_oBrd == null)
					{
						PRI_oBrd = new BrdWatcher(PRI_oTSwitch);
					}
					AppMain.PUB_oOmneConn.SubscribeToBrdU(new int[3]
					{
						10100,
						10101,
						iExtraField
					}, new string[3]
					{
						sSymbol,
						sExchange,
						null
					}, PRI_oBrd, null, out WatchInfo oWatch);
					// Each WatchInfo is kept so that ClearIMGWatches can cancel it.
					PRI_oWatches.Add(oWatch);
				}
				else
				{
					if (PRI_oAgg == null)
					{
						PRI_oAgg = new AggWatcher(PRI_oTSwitch);
					}
					AppMain.PUB_oOmneConn.SubscribeToBrdU(new int[3]
					{
						10100,
						10101,
						iExtraField
					}, new string[3]
					{
						sSymbol,
						sExchange,
						null
					}, PRI_oAgg, null, out WatchInfo oWatch);
					PRI_oWatches.Add(oWatch);
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Takes a value for the extra field and always uses the BrdWatcher, whatever the
		/// aggregation setting.
		/// </summary>
		private void ChangeSubCount(string sSymbol, string sExchange, int iExtraField, string sExtraValue)
		{
			try
			{
				if (PRI_oBrd == null)
				{
					PRI_oBrd = new BrdWatcher(PRI_oTSwitch);
				}
				AppMain.PUB_oOmneConn.SubscribeToBrdU(new int[3]
				{
					10100,
					10101,
					iExtraField
				}, new string[3]
				{
					sSymbol,
					sExchange,
					sExtraValue
				}, PRI_oBrd, null, out WatchInfo oWatch);
				PRI_oWatches.Add(oWatch);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// One-shot volume-at-price request whose reply goes to PRI_oRqHandler. Its watch is added
		/// to PRI_oWatches like the others.
		/// </summary>
		private void GetVolAtPrice()
		{
			try
			{
				AppMain.PUB_oOmneConn.SubscribeToBrd(new int[2]
				{
					10100,
					10101
				}, new string[2]
				{
					PRI_sSymbol,
					PRI_sExchange
				}, PRI_oRqHandler, "get_volume_at_price", null, out WatchInfo oWatch, 1);
				PRI_oWatches.Add(oWatch);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void SetMnms()
		{
		}

		/// <summary>
		/// Sets PRI_bIgnoreOrderBook from the exchange's level-2 entitlement, then sends the image
		/// request and, when entitled, the order-book request.
		/// </summary>
		private void IssueRequests()
		{
			try
			{
				if (!EntitlementInfo.IsLevel2Disabled(PRI_sExchange))
				{
					PRI_bIgnoreOrderBook = false;
				}
				else
				{
					PRI_bIgnoreOrderBook = true;
				}
				AppMain.PUB_oOmneConn.SubscribeToBrd(new int[2]
				{
					10100,
					10101
				}, new string[2]
				{
					PRI_sSymbol,
					PRI_sExchange
				}, PRI_oRqHandler, ClientRequests.CLNT_IMAGE_RQ, null, out WatchInfo oWatch, 1);
				PRI_oWatches.Add(oWatch);
				if (!PRI_bIgnoreOrderBook)
				{
					AppMain.PUB_oOmneConn.SubscribeToBrd(new int[2]
					{
						10100,
						10101
					}, new string[2]
					{
						PRI_sSymbol,
						PRI_sExchange
					}, PRI_oRqHandler, ClientRequests.CLNT_GET_ORDER_BOOK, null, out oWatch, 1);
					PRI_oWatches.Add(oWatch);
				}
				// Without a market record, the tick table is read later from the market response;
				// this path returns without requesting volume at price.
				if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out MarketRecord oMkt))
				{
					PRI_bLookTickTblInMrvRsp = true;
					return;
				}
				PRI_bLookTickTblInMrvRsp = false;
				string text = oMkt.Get(60);
				// A non-empty field 60 is passed as the tick-table request value; otherwise the
				// book keeper is told to skip the tick table. Both paths then request volume at
				// price.
				if (text.Length != 0)
				{
					PRI_bIgnoreTickTbl = false;
					AppMain.PUB_oOmneConn.SubscribeToBrd(new int[3]
					{
						10100,
						10101,
						54167
					}, new string[3]
					{
						PRI_sSymbol,
						PRI_sExchange,
						text
					}, PRI_oRqHandler, ClientRequests.CLNT_TICKTABLE_RQ, null, out oWatch, 1);
					PRI_oWatches.Add(oWatch);
					GetVolAtPrice();
				}
				else
				{
					PRI_oBookKeeper.ignoreTickTbl();
					PRI_bIgnoreTickTbl = true;
					GetVolAtPrice();
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// PRI_bIsSubscribed makes subscribe and unsubscribe idempotent, and nothing happens for an
		/// exchange that fails validation.
		/// </summary>
		private void ChangeSubCount(string sSymbol, string sExchange, WatchNature oType)
		{
			try
			{
				if (EntitlementInfo.ValidateExchange(sExchange))
				{
					if (oType == WatchNature.Subscribe && !PRI_bIsSubscribed)
					{
						// IssueRequests must run first because it sets PRI_bIgnoreOrderBook, which
						// decides whether fields 54284 and 54282 are subscribed.
						IssueRequests();
						ChangeSubCount(sSymbol, sExchange, 6);
						if (!PRI_bIgnoreOrderBook)
						{
							ChangeSubCount(sSymbol, sExchange, 54284);
							ChangeSubCount(sSymbol, sExchange, 54282);
						}
						ChangeSubCount(sSymbol, sExchange, 22);
						ChangeSubCount(sSymbol, sExchange, 25);
						ChangeSubCount(sSymbol, sExchange, 12);
						ChangeSubCount(sSymbol, sExchange, 13);
						ChangeSubCount(sSymbol, sExchange, 54106);
						ChangeSubCount(sSymbol, sExchange, 11);
						ChangeSubCount(sSymbol, sExchange, 32);
						ChangeSubCount(sSymbol, sExchange, 19);
						ChangeSubCount(sSymbol, sExchange, 21);
						if (!PRI_bIsEquity)
						{
							ChangeSubCount(sSymbol, sExchange, 70);
						}
						ChangeSubCount(sSymbol, sExchange, 54522);
						ChangeSubCount(sSymbol, sExchange, 54064);
						ChangeSubCount(sSymbol, sExchange, 10121, "clear order book");
						PRI_bIsSubscribed = true;
						AppMain.AddToContracts(sExchange, sSymbol, AppMain.generateToken(sExchange, sSymbol));
						// Polled connections also register this window for periodic order-book
						// notification; PRI_bTiedToTimer records this so it is undone exactly
						// once.
						if (IsPolled())
						{
							AppMain.PUB_oOmneConn.AddToOBNotify(this);
							PRI_bTiedToTimer = true;
						}
					}
					else if (oType == WatchNature.UnSubscribe && PRI_bIsSubscribed)
					{
						ClearIMGWatches();
						PRI_bIsSubscribed = false;
						if (PRI_bTiedToTimer)
						{
							AppMain.PUB_oOmneConn.RemoveFromOBNotify(this);
							PRI_bTiedToTimer = false;
						}
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Cancels every collected broadcast watch, skipping null entries, then empties the list.
		/// </summary>
		private void ClearIMGWatches()
		{
			try
			{
				for (int i = 0; i < PRI_oWatches.Count; i++)
				{
					WatchInfo watchInfo = PRI_oWatches[i];
					if (watchInfo != null)
					{
						AppMain.PUB_oOmneConn.UnSubscribeToBrd(watchInfo);
					}
				}
				PRI_oWatches.Clear();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Same pattern for internal watches held in PRI_oIntWatches.
		/// </summary>
		private void ClearINTWatches()
		{
			try
			{
				for (int i = 0; i < PRI_oIntWatches.Count; i++)
				{
					WatchInfo watchInfo = PRI_oIntWatches[i];
					if (watchInfo != null)
					{
						AppMain.PUB_oOmneConn.UnSubscribeToInt(watchInfo);
					}
				}
				PRI_oIntWatches.Clear();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Each reference is nulled after removal, so calling this twice on the same profile is
		/// harmless.
		/// </summary>
		private void ClearMPRequestAndWatch(MP oMP)
		{
			try
			{
				if (oMP.PRI_oRqMP != null)
				{
					AppMain.PUB_oOmneConn.removeHisRequest(oMP.PRI_oRqMP);
					oMP.PRI_oRqMP = null;
				}
				if (oMP.PRI_oMPWatch != null)
				{
					AppMain.PUB_oOmneConn.UnSubscribeToHis(oMP.PRI_oMPWatch);
					oMP.PRI_oMPWatch = null;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// bRemoved is set before the watch is dropped and before the optional price update, so
		/// UpdateMBOPrice sees the price as removed. oPrices refers to the same collection that is
		/// cleared at the end.
		/// </summary>
		private void ClearMBOWatches(bool bUpdatePrice = false)
		{
			try
			{
				Collection<MBOPrice> oPrices = PRI_oMBOPrices;
				for (int i = 0; i < oPrices.Count; i++)
				{
					oPrices[i].bRemoved = true;
					RemoveMBOWatch(oPrices[i]);
					if (bUpdatePrice)
					{
						UpdateMBOPrice(oPrices[i]);
					}
				}
				PRI_oMBOPrices.Clear();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void RemoveMBOWatch(MBOPrice oPrice)
		{
			try
			{
				if (oPrice.oWatch1 != null)
				{
					AppMain.PUB_oOmneConn.UnSubscribeToBrd(oPrice.oWatch1);
					oPrice.oWatch1 = null;
				}
				if (oPrice.oWatch2 != null)
				{
					AppMain.PUB_oOmneConn.UnSubscribeToBrd(oPrice.oWatch2);
					oPrice.oWatch2 = null;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// If component disposal throws, the exception is logged and base disposal is still
		/// attempted in the catch.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				if (bDisposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(bDisposing);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				base.Dispose(bDisposing);
			}
		}

		/// <summary>
		/// Returns the size unchanged when volume formatting is off or when formatting throws.
		/// </summary>
		private string FormatSize(string sSize)
		{
			try
			{
				if (!PRI_bDispVol)
				{
					return sSize;
				}
				return MarketDataStore.GetDisplayVolume(PRI_sToken, sSize);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return sSize;
			}
		}

		private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				// For the Orders column, the cell under the pointer is resolved to an inner cell
				// from the mouse coordinates, and the sender is repainted.
				Cell senderCell = oSender as Cell;
				Cell cell = senderCell;
				CellRow row = cell.ParentRow;
				string fieldName = cell.FieldName;
				if (fieldName == "Orders")
				{
					cell = ConvertCell(row, cell as CustomDataCell, oArgs.X, oArgs.Y);
					fieldName = cell.FieldName;
					senderCell.Invalidate();
				}
				// A non-empty PRI_oCellXY marks a pending press. Any movement of one pixel or more
				// in the Orders, Stops or If Touched column clears it, so the drag is started only
				// once.
				if (PRI_oCellXY != Point.Empty)
				{
					DragOrderType? dragType = null;
					switch (fieldName)
					{
					case "Orders":
						dragType = DragOrderType.Limit;
						break;
					case "Stops":
						dragType = DragOrderType.Stop;
						break;
					case "If Touched":
						dragType = DragOrderType.Touch;
						break;
					}
					if (dragType.HasValue && (Math.Abs(PRI_oCellXY.X - oArgs.X) > 0 || Math.Abs(PRI_oCellXY.Y - oArgs.Y) > 0))
					{
						PRI_oCellXY = Point.Empty;
						// When the drag handler takes over, no tooltip is shown for this move.
						if (cell.Tag != null && HandleDragMouseMove(cell.Tag as OrderCount, dragType.Value, row.Tag as string))
						{
							return;
						}
					}
				}
				ShowToolTip(cell);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
	}
}
