/*
 * Fills the order-entry form from a supplied order and, for equity sells, decides whether a sell
 * should become a sell short. Initialize reads the contract from the market store and fills the
 * exchange, product, contract, duration, route, trigger, trail, side and order type controls. It
 * then calls one per-type EnDis helper to set which price fields are visible and enabled, calls
 * EnDisVenue to set up the venue controls, and seeds the prices. The helpers share form state such
 * as PRI_bNewOrder, PRI_bManualPrice and PRI_bAllowEmptyPrice. The static CanApplySellShort and
 * CalculateSellQty read the account, market and position stores, with positions keyed by account
 * key plus token.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Timers;
 
namespace com.welteno.gallero
{
	public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
	{		
		/// <summary>
		/// Steps run in a fixed order: the exchange, durations and routes are set before the venue,
		/// and the order type is selected before the venue and price helpers read the order type
		/// combo's text. Any exception is logged, and the form keeps whatever was set before it.
		/// </summary>
		public void Initialize(string sAccKey, string sOrderType, string sContractToken, decimal mOrdSizeDisplay, decimal mMaxShowDisplay, decimal mMarketAfter,
			bool bMktOnReject, string oOrderLP, string oOrderSP, string sDuration, string sRoute, bool bIsBuyOrder, bool bOCO, bool bTrChecked, string sTrField, string sTrTicks,
			string sTriggerExchange, string sTriggerSymbol, string sTriggerCondition, string sCompareField, string sTradingVenue, string sWindowName, bool bTopMost)
		{
			try	
			{				
				MarketRecord oMarketRec;
				// If the token is unknown, no control is touched. oMarketRec supplies every later
				// symbol field, read from it by index.
				if (AppMain.PUB_oMarketStore.Contains(sContractToken, out oMarketRec) == false)
				{
					pMessage("Insufficient symbol information");
					return;
				}
				
				PRI_bOCO = bOCO;
				PRI_sBracket = null;
				// The size is zeroed here while the controls are rebuilt; the requested
				// mOrdSizeDisplay is written only after the trail is set up.
				PRI_oNuOrderSize.Value = 0m;
				PRI_sToken = sContractToken;		//need this later on
				PRI_oCbExchange.SelectedIndex = -1;
				// The new name goes in front of the current PRI_sWindowName, separated by a comma.
				PRI_sWindowName = sWindowName + ", " + PRI_sWindowName;

				AppMain.PUB_oOmneConn.RqLoadRefData(sContractToken);

				TopMost = bTopMost;
				// OCO takes precedence: manual-flatten titling and focus apply only when bOCO is
				// false.
				if (PRI_bOCO == true)
				{
					this.Text = "Confirm OCO Order";
					PRI_oBnPlaceOrder.Text = "&OK";
					DisableMoreOptions();
				}
				else if (PRI_bManual == true)
				{
					this.Text = "Manually Flatten";
					PRI_oDuOrderPrice.Select();
					PRI_oDuOrderPrice.Focus();						
				}

				// Exchanges are filled only while PRI_sIBId is null, from the id that GetIBId
				// returns for the account key.
				if (PRI_sIBId == null)
					PopulateExchanges(GetIBId(sAccKey));

				PRI_oCbExchange.SelectedItem = oMarketRec.Get(0);
				// If PRI_sExchKey is still null after the exchange is selected, the user is told
				// and everything below is skipped.
				if (PRI_sExchKey == null)
				{
					pMessage("Exchange not available");
					return;
				}
					
				PRI_oCbProduct.SelectedItem = oMarketRec.Get(27);
				// The contract is added to the list before it is selected, so that SelectedItem
				// can find a match.
				PRI_oCbContract.Items.Add(oMarketRec.Get(1));
				PRI_oCbContract.SelectedItem = oMarketRec.Get(1);  /// required for Equity 
				PRI_oCbContract.Text = oMarketRec.Get(1);
				PRI_oLblDesc.Text = oMarketRec.Get(32);

				// Durations must exist before sDuration is selected. Routes are filled only for
				// non-manual orders.
				PopulateDurations(PRI_sExchKey, PRI_oCbOrderDuration);
				if (PRI_bManual == false)
					PopulateRoutes(PRI_sExchKey, PRI_oCbRoute, PRI_oLblRoute, null);		// so that PopulateVenues has route available

				// If the requested duration is not in the list, the first entry is used. An empty
				// list leaves nothing selected. Routes below follow the same rule.
				PRI_oCbOrderDuration.SelectedItem = sDuration;
				if (PRI_oCbOrderDuration.SelectedItem == null && PRI_oCbOrderDuration.Items.Count > 0)
					PRI_oCbOrderDuration.SelectedIndex = 0;

				PRI_oCbRoute.SelectedItem = sRoute;
				if (PRI_oCbRoute.SelectedItem == null && PRI_oCbRoute.Items.Count > 0)
					PRI_oCbRoute.SelectedIndex = 0;

				// Trigger controls are filled only for touch orders. Compare-field codes 22, 25, 6
				// and 54909 become the four display names; any other code is selected as given.
				if (sOrderType == "LIT" || sOrderType == "MIT")
				{
					PRI_oCbTriggerExchange.SelectedItem = sTriggerExchange;
					PRI_oCbTriggerExchange.Text = sTriggerExchange;
					PRI_oCbTriggerSymbol.Text = sTriggerSymbol;
					PRI_oCbTriggerCondition.SelectedItem = sTriggerCondition;
					switch (sCompareField)
					{
						case "22":
							PRI_oCbCompareField.SelectedItem = "Bid Price";
							break;
						case "25":
							PRI_oCbCompareField.SelectedItem = "Offer Price";
							break;
						case "6":
							PRI_oCbCompareField.SelectedItem = "Last Price";
							break;
						case "54909":
							PRI_oCbCompareField.SelectedItem = "Lean Price";
							break;
						default:
							PRI_oCbCompareField.SelectedItem = sCompareField; // catch-all for unknown values
							break;
					}
				}
								
				// Trail settings apply only to SLMT and STP, and are set before the size and side.
				InitializeTrail(sOrderType, bTrChecked, sTrField, sTrTicks);

				PRI_oNuOrderSize.Value = mOrdSizeDisplay;

				// The side sets the radio button, the transaction combo, the back colour from
				// global options and the release index (1 for buy, 0 for sell).
				if (bIsBuyOrder)
				{
					PRI_oRdBuy.Checked = true;
					PRI_oCbTxnType.SelectedItem = "Buy";
					this.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
					PRI_oCbReleaseWP.SelectedIndex = 1;
				}	
				else
				{
					PRI_oRdSell.Checked = true;
					PRI_oCbTxnType.SelectedItem = "Sell";
					this.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
					PRI_oCbReleaseWP.SelectedIndex = 0;
				}				

				// GetDisplayOrderType returns null for unlisted codes, which leaves the order type
				// combo without a matching item.
				PRI_oCbOrderType.SelectedItem = GetDisplayOrderType(sOrderType);

				PopulateWindowPrices();
				
				EnDisVenue(sTradingVenue);

				EnDisBasedOnPriceType();	// after Venue enabled				
				// All four price selectors are cleared so that only the prices seeded by the
				// switch below are shown.
				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuReleaseWP.Dm.SelectedItem = EMPTY;

				switch (sOrderType)
				{
					// An empty order type leaves the layout and prices as they are.
					case "":
						break;
					// "L" and any code not listed here, Peg types included, get the limit layout,
					// with the order and release prices taken from oOrderLP.
					case "L":
					default:
						LimitEnDis();
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oMarketRec, oOrderLP));					
						PopulatePrice(PRI_oDuReleaseWP.Dm, GetTickPrice(oMarketRec, oOrderLP));
						break;
					case "E":					
						LimitEnDis();
						// PRI_bDecimal chooses between two paths. The first converts oOrderLP to
						// API format, then Q format, and hides the up/down buttons. The second
						// uses the raw price and shows them. An empty conversion result leaves the
						// price blank.
						if (PRI_bDecimal) 
						{
							PRI_oDuOrderPrice.ShowUpDown = false;
							string sDecimalPrice = oOrderLP;
							sDecimalPrice = MainFrame.GetInAPIFormat(PRI_sToken, sDecimalPrice);
							sDecimalPrice = CalTick.GetInQFormat(PRI_sToken, sDecimalPrice);

							if (sDecimalPrice.Length > 0)
								PopulatePrice(PRI_oDuOrderPrice.Dm, sDecimalPrice);
						
						}
						else
						{
							PRI_oDuOrderPrice.ShowUpDown = true;
							string sIncrementalPrice = oOrderLP;
							PopulatePrice(PRI_oDuOrderPrice.Dm, sIncrementalPrice);
						}
						break;
					// Market types only change the layout; no price is seeded.
					case "M":
					case "MTL":
						MarketEnDis();
						break;
					// Stop limit seeds the limit and release prices from oOrderLP and the stop
					// price from oOrderSP.
					case "SLMT":
						StopEnDis();
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oMarketRec, oOrderLP));					
						PopulatePrice(PRI_oDuReleaseWP.Dm, GetTickPrice(oMarketRec, oOrderLP));
						PopulatePrice(PRI_oDuStopPrice.Dm, GetTickPrice(oMarketRec, oOrderSP));
						break;
					case "LIT":
						
						// The touch price is formatted against the trigger instrument's token, not
						// the order's own contract token.
						string sTriggerToken = AppMain.generateToken(sTriggerExchange, sTriggerSymbol);
						
						EnDisLowerPart(true, "Limit if Touched");
						TouchLimitEnDis();
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oMarketRec, oOrderLP));					
						PopulatePrice(PRI_oDuReleaseWP.Dm, GetTickPrice(oMarketRec, oOrderLP));						
						PopulatePrice(PRI_oDuTouchPrice.Dm, CalTick.GetInTickFormat(sTriggerToken, oOrderSP));
						break;
					case "MIT":
						
						sTriggerToken = AppMain.generateToken(sTriggerExchange, sTriggerSymbol);
						
						// An unknown trigger instrument starts a symbol lookup tagged for touch
						// details. The touch price is still formatted at once.
						if (AppMain.PUB_oMarketStore.Contains(sTriggerToken) == false)
						{
							PRI_oSymbolFinder.FindSymbol(sTriggerSymbol, sTriggerExchange, "gui_get_symbol_details_touch", false, false);							
						}
						
						EnDisLowerPart(true, "Market if Touched");
						TouchMarketEnDis();
						PopulatePrice(PRI_oDuTouchPrice.Dm, CalTick.GetInTickFormat(sTriggerToken, oOrderSP));
						break;
					// Stop market seeds all three selectors, although StopMarketEnDis keeps the
					// order price hidden.
					case "STP":
						StopMarketEnDis();
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oMarketRec, oOrderLP));					
						PopulatePrice(PRI_oDuReleaseWP.Dm, GetTickPrice(oMarketRec, oOrderLP));
						PopulatePrice(PRI_oDuStopPrice.Dm, GetTickPrice(oMarketRec, oOrderSP));
						break;
				}

				// Peg order types may be sent without a price.
				if (sOrderType.StartsWith("Peg"))
					PRI_bAllowEmptyPrice = true;

				// Max show is applied only when EnDisMaxShowQty reports it available and the value
				// is zero or more. A negative value leaves the checkbox and value as they were.
				if (EnDisMaxShowQty() == true && mMaxShowDisplay >= 0.0m)
				{
					PRI_oChkMaxShowQty.Checked = true;
					PRI_oNmMaxShowQty.Value = mMaxShowDisplay;
				}

				// Market-after and market-on-reject are never applied to M or MIT. A mMarketAfter
				// of zero or less leaves its checkbox unchanged.
				if (sOrderType != "M" && sOrderType != "MIT")
				{
					if (mMarketAfter > 0.0m)
					{
						PRI_oChkMktAfter.Checked = true;
						PRI_oNmMktAfter.Value = mMarketAfter;
					}

					if (bMktOnReject == true)
						PRI_oChkMktOnRej.Checked = true;
				}

				// Touch order types label the second price as a trigger price; all others label it
				// a stop price.
				if (PRI_oCbOrderType.Text == "Market if Touched" || PRI_oCbOrderType.Text == "Limit if Touched")
					PRI_oLblStopPrice.Text = TRIGGERPRICE_C;
				else
					PRI_oLblStopPrice.Text = STOPPRICE_C;

			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}
		
		/// <summary>
		/// Returns NA unless every condition holds: a sell-type transaction, a known account whose
		/// field 41 is "Pattern Day Trader", and a known market record whose field 29 is "Equity".
		/// Otherwise the position quantity (field 9, with missing or empty treated as 0) decides
		/// the result. For example, a position of 100 with a Sell of 150 gives Deny_Sell, and a
		/// Sell of 100 gives Allow_Sell. Parse errors are logged and give NA.
		/// </summary>
		public static EquitySell CanApplySellShort(string sTxnType, string sAccKey, string sToken, string sOrderSize)
		{
			try
			{
				if (sTxnType != "Sell" && sTxnType != "Sell Short" && sTxnType != "Sell Short Exempt")
					return EquitySell.NA;

				if (MainFrame.IsEmpty(sAccKey) == true)
					return EquitySell.NA;

				AccountRecord oAccountRec;
				if (AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccountRec) == false)
					return EquitySell.NA;

				if (oAccountRec.Get(41) != "Pattern Day Trader")
					return EquitySell.NA;				
			
				if (MainFrame.IsEmpty(sToken) == true)
					return EquitySell.NA;
				
				MarketRecord oMarketRec;
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRec) == false)
					return EquitySell.NA;
				
				if (oMarketRec.Get(29) != "Equity")
					return EquitySell.NA;

				// Position records are keyed by the account key followed directly by the token.
				string sPosKey = sAccKey + sToken;
				PositionRecord oPosRec;
				decimal mPosQty;
				if (AppMain.PUB_oPositionStore.Contains(sPosKey, out oPosRec) == false)
					mPosQty = 0m;
				else
				{
					string sPosQty = oPosRec.Get(9);
					if (MainFrame.IsEmpty(sPosQty) == true)
						mPosQty = 0m;
					else
						mPosQty = decimal.Parse(sPosQty);
				}				
				
				decimal mOrdQty;
				// A plain Sell with no long position is turned into a sell short.
				if (sTxnType == "Sell")
				{
					if (mPosQty <= 0m)
						return EquitySell.Convert_Sell_To_SellShort;
					else
					{
						// A null order size, or a null from GetAPIVolume, skips the size check and
						// allows the sell.
						if (sOrderSize != null)
						{
							sOrderSize = MarketDataStore.GetAPIVolume(oMarketRec, sOrderSize);
							if (sOrderSize != null)
							{
								mOrdQty = decimal.Parse(sOrderSize);
								if ((mPosQty - mOrdQty) < 0m)
									return EquitySell.Deny_Sell;
							}
						}
						return EquitySell.Allow_Sell;
					}
				}
				else
				{
					// Sell Short and Sell Short Exempt are allowed only when there is no long
					// position.
					if (mPosQty <= 0m)
						return EquitySell.Allow_SellShort;
					else
						return EquitySell.Deny_SellShort;
				}			
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				return EquitySell.NA;
			}
		}

		/// <summary>
		/// Splits an order into a part covered by the current position and a remainder to sell
		/// short. Each part is passed through GetDisplayVolume and parsed back. For example, a
		/// position of 30 with an order of 100 gives mSellQty 30 and mSellShortQty 70.
		/// </summary>
		public static void CalculateSellQty(string sAccKey, string sToken, decimal mOrderSize, out decimal mSellQty, out decimal mSellShortQty)
		{
			// Both outputs start at zero, so a missing account or market record returns zeros.
			mSellQty = 0m;
			mSellShortQty = 0m;

			try
			{
				AccountRecord oAccountRec;
				if (AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccountRec) == false)
					return;
			
				MarketRecord oMarketRec;
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRec) == false)
					return;

				string sPosKey = sAccKey + sToken;
				PositionRecord oPosRec;
				decimal mPosQty;
				if (AppMain.PUB_oPositionStore.Contains(sPosKey, out oPosRec) == false)
					mPosQty = 0m;
				else
				{
					string sPosQty = oPosRec.Get(9);
					if (MainFrame.IsEmpty(sPosQty) == true)
						mPosQty = 0m;
					else
						mPosQty = decimal.Parse(sPosQty);
				}				

				string sTemp;
				// When the position equals or exceeds the order size, the whole order is a plain
				// sell and the short quantity stays zero.
				if (mPosQty < mOrderSize)
				{
					mSellQty = mPosQty;
					mSellShortQty = mOrderSize - mPosQty;

					sTemp = MarketDataStore.GetDisplayVolume(oMarketRec, mSellQty.ToString());
					mSellQty = decimal.Parse(sTemp);
				
					sTemp = MarketDataStore.GetDisplayVolume(oMarketRec, mSellShortQty.ToString());
					mSellShortQty = decimal.Parse(sTemp);
				}
				else
				{
					mSellQty = mOrderSize;
					sTemp = MarketDataStore.GetDisplayVolume(oMarketRec, mSellQty.ToString());
					mSellQty = decimal.Parse(sTemp);
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}
				
		/// <summary>
		/// Maps API order-type codes to the text items in the order type combo. Initialize uses
		/// this to select the type. Unlisted codes give null.
		/// </summary>
		public static string GetDisplayOrderType(string sAPIOrderType)
		{
			try
			{
				switch (sAPIOrderType)
				{
					case "L":
						return "Limit";
					case "M":
						return "Market";
					case "MTL":
						return "Market to Limit";
					case "SLMT":
						return "Stop Limit";
					case "STP":
						return "Stop Market";
					case "LIT":
						return "Limit if Touched";
					case "MIT":
						return "Market if Touched";
					case "E":
						return "Manual Fill";
					case "PegNBBOAltMid":
						return "Peg to NBBO Alternate Midpoint";
					case "PegNBBOMid":
						return "Peg to NBBO Midpoint";
					case "PegNBBOMkt":
						return "Peg to NBBO Market";
					case "PegNBBOInside":
						return "Peg to NBBO Inside";
					case "MidPointMatch":
						return "MidPoint Match";		
					case "ISO":
						return "Intermarket Sweep";
					case "LOO":
						return "Listing Market Open";
					case "LOC":
						return "Listing Market Close";
					case "MultiplePriceAdjust":
						return "Multiple Price Adjust";
					case "Hidden":
						return "Hidden";
					case "HideNotSlide":
						return "Hide Not Slide";
					case "PriceAdjust":
						return "Price Adjust";
					case "RePrice":
						return "Single Re-Price";
					case "CancelBack":
						return "Cancel Back";
					default:
						return null;
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				return null;
			}
		}

		/// <summary>
		/// Fills the trigger controls with the same compare-field mapping as Initialize. It acts
		/// only when the order type combo already shows a touch type, so it must be called after
		/// the type is selected.
		/// </summary>
		public void InitializeTouch(string sTriggerExchange, string sTriggerSymbol, string sTriggerCondition, string sCompareField)
		{
			try
			{
				if (PRI_oCbOrderType.Text == "Limit if Touched" || PRI_oCbOrderType.Text == "Market if Touched")
				{
					PRI_oCbTriggerExchange.SelectedItem = sTriggerExchange;
					PRI_oCbTriggerExchange.Text = sTriggerExchange;
					PRI_oCbTriggerSymbol.Text = sTriggerSymbol;
					PRI_oCbTriggerCondition.SelectedItem = sTriggerCondition;
					switch (sCompareField)
					{
						case "22":
							PRI_oCbCompareField.SelectedItem = "Bid Price";
							break;
						case "25":
							PRI_oCbCompareField.SelectedItem = "Offer Price";
							break;
						case "6":
							PRI_oCbCompareField.SelectedItem = "Last Price";
							break;
						case "54909":
							PRI_oCbCompareField.SelectedItem = "Lean Price";
							break;
						default:
							PRI_oCbCompareField.SelectedItem = sCompareField; // catch-all for unknown values
							break;
					}
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Acts only for SLMT and STP. If sTrTicks is not numeric, decimal.Parse throws, which is
		/// logged, and the checkbox and panel are then left unset. The panel is shown when the
		/// trail is checked but is never hidden here.
		/// </summary>
		public void InitializeTrail(string sOrderType, bool bTrChecked, string sTrField, string sTrTicks)
		{
			try
			{
				if (sOrderType == "SLMT" || sOrderType == "STP")
				{
					if (string.IsNullOrEmpty(sTrField) == false)
						PRI_oCbTrField.SelectedItem = GetFieldDisplay(sTrField);
					if (string.IsNullOrEmpty(sTrTicks) == false)
						PRI_oNmTrTicks.Nm.Value = decimal.Parse(sTrTicks);
					PRI_oChkTr.Checked = bTrChecked;
					if (bTrChecked == true)
						PRI_oPnlTr.Visible = true;
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void LimitEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oDuStopPrice.Enabled = false;

				PRI_oDuOrderPrice.Visible = true;
				string sDisplayType = PRI_oCbOrderType.Text;
				// Limit panels are shown only for new Limit or Stop Limit orders. Other display
				// types hide all three panels, while an existing Limit order leaves them as they
				// are.
				if (sDisplayType == "Limit" ||sDisplayType == "Stop Limit")
				{
					if (PRI_bNewOrder == true)
					{
						PRI_oPnlLim.Visible = true;
						EnDisLimDynamic();
					}
				}
				else
				{
					PRI_oPnlLim.Visible = false;
					PRI_oPnlGpLim.Visible = false;
					PRI_oPnlGpStp.Visible = false;
				}
				PRI_oLblOrdPrice.Visible = true;
				PRI_oDuStopPrice.Visible = false;
				PRI_oLblStopPrice.Visible = false;
		
				// Unless the price was entered manually, any stop price left from a previous type
				// is cleared.
				if (PRI_bManualPrice == false)
					PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Shows and enables both the order and stop prices. The current order price is copied into
		/// the stop price: always when the price is automatic, and only into an empty stop when it
		/// is manual, so a typed stop is kept.
		/// </summary>
		private void StopEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				if (PRI_bManualPrice == false)
				{
					// When nothing is selected the copied value is an empty string.
					if (MainFrame.IsEmpty(PRI_oDuOrderPrice.Dm.Text) == false)
						PopulatePrice(PRI_oDuStopPrice.Dm, PRI_oDuOrderPrice.Dm.SelectedItem == null? "" : PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
				}
				else
				{
					if (MainFrame.IsEmpty(PRI_oDuOrderPrice.Dm.Text) == false && MainFrame.IsEmpty(PRI_oDuStopPrice.Dm.Text) == true)
						PopulatePrice(PRI_oDuStopPrice.Dm, PRI_oDuOrderPrice.Dm.SelectedItem == null? "" : PRI_oDuOrderPrice.Dm.SelectedItem.ToString());					
				}

				PRI_oDuOrderPrice.Enabled = true;
				PRI_oDuStopPrice.Enabled = true;
				
				PRI_oDuStopPrice.Visible = true;
				PRI_oLblStopPrice.Visible = true;
				PRI_oDuOrderPrice.Visible = true;
				if (PRI_bNewOrder == true)
				{
					PRI_oPnlLim.Visible = true;
					EnDisLimDynamic();
				}
				PRI_oLblOrdPrice.Visible = true;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void TouchLimitEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				// The touch price is cleared here. Initialize fills it after calling this method.
				PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oDuOrderPrice.Visible = true;
				if (PRI_bNewOrder == true)
				{
					PRI_oPnlLim.Visible = true;
					EnDisLimDynamic();
				}
				PRI_oLblOrdPrice.Visible = true;
				PRI_oDuStopPrice.Visible = false;
				PRI_oLblStopPrice.Visible = false;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Moves the order price into the stop field and hides the order price. In automatic mode
		/// the order price is then cleared to EMPTY. An EMPTY selection is never copied, and in
		/// manual mode the copy fills only an empty stop.
		/// </summary>
		private void StopMarketEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				if (PRI_bManualPrice == false)
				{
					if (MainFrame.IsEmpty(PRI_oDuOrderPrice.Dm.Text) == false && PRI_oDuOrderPrice.Dm.SelectedItem as string != EMPTY)
						PopulatePrice(PRI_oDuStopPrice.Dm, PRI_oDuOrderPrice.Dm.SelectedItem == null? "" : PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
					PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				}
				else
				{
					if (MainFrame.IsEmpty(PRI_oDuOrderPrice.Dm.Text) == false && PRI_oDuOrderPrice.Dm.SelectedItem as string != EMPTY && MainFrame.IsEmpty(PRI_oDuStopPrice.Dm.Text) == true)
						PopulatePrice(PRI_oDuStopPrice.Dm, PRI_oDuOrderPrice.Dm.SelectedItem == null? "" : PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
				}

				PRI_oDuOrderPrice.Enabled = false;
				PRI_oDuStopPrice.Enabled = true;

				PRI_oDuOrderPrice.Visible = false;
				if (PRI_bNewOrder == true)
				{
					PRI_oPnlLim.Visible = true;
					EnDisLimDynamic();
				}
				PRI_oPnlGpLim.Visible = false;
				PRI_oLblOrdPrice.Visible = false;
			
				
				PRI_oDuStopPrice.Visible = true;
				PRI_oLblStopPrice.Visible = true;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void TouchMarketEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				// Only the touch price remains in use. EnDisLimDynamic runs whether or not the
				// order is new.
				PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Enabled = false;
				
				PRI_oDuOrderPrice.Visible = false;
				PRI_oPnlLim.Visible = false;
				PRI_oPnlGpLim.Visible = false;
				PRI_oLblOrdPrice.Visible = false;

				PRI_oDuStopPrice.Enabled = false;
				PRI_oDuStopPrice.Visible = false;
				PRI_oLblStopPrice.Visible = false;
				EnDisLimDynamic();					
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}
		
		private void MarketEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				// New automatic orders get a ZERO order price and an EMPTY stop. Existing or
				// manual prices are left as they are.
				if (PRI_bManualPrice == false && PRI_bNewOrder == true)
				{
					PRI_oDuOrderPrice.Dm.SelectedItem = ZERO;
					PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
				}

				PRI_oDuOrderPrice.Enabled = false;
				PRI_oDuStopPrice.Enabled = false;
				
				PRI_oDuOrderPrice.Visible = false;
				PRI_oPnlLim.Visible = false;
				PRI_oPnlGpLim.Visible = false;
				PRI_oLblOrdPrice.Visible = false;

				PRI_oDuStopPrice.Visible = false;
				PRI_oLblStopPrice.Visible = false;
				EnDisLimDynamic();				
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Sets up the venue controls from the exchange text, but only for new, non-manual orders.
		/// It also sets PRI_bAllowEmptyPrice, mainly from whether the order type starts with "Peg".
		/// sTradingVenue, when given, takes precedence over any default.
		/// </summary>
		private void EnDisVenue(string sTradingVenue = null)
		{
			try
			{
				if (PRI_bNewOrder == false)
					return;
				if (PRI_bManual == true)
					return;

				switch (PRI_oCbExchange.Text)
				{
					case "EDGX":
					case "BATS":
					case "BYX":
						if (PRI_oCbOrderType.Text.StartsWith("Peg"))
						{
							PRI_bAllowEmptyPrice = true;

							PRI_oLblVenue.Visible = true;
							PRI_oCbVenue.Visible = false;
							// The peg list is rebuilt only when PRI_oCbVenue2 is hidden or has no
							// selection, so a choice made earlier survives repeated calls.
							if (PRI_oCbVenue2.Visible == false || PRI_oCbVenue2.SelectedItem == null)
							{
								PRI_oCbVenue2.Visible = true;
								if (PRI_oCbExchange.Text == "BYX")
									SetVenuePeg(PostExchange.BYX, PRI_oCbVenue2);
								else if (PRI_oCbExchange.Text == "BATS")
									SetVenuePeg(PostExchange.BATS, PRI_oCbVenue2);
								else if (PRI_oCbExchange.Text == "EDGX")
									SetVenuePeg(PostExchange.EDGX, PRI_oCbVenue2);
								else
									SetVenuePeg(PostExchange.NONE, PRI_oCbVenue2);

								if (string.IsNullOrEmpty(sTradingVenue) == false)
									PRI_oCbVenue2.SelectedItem = sTradingVenue;
								else
									SetAndKeepSelection(PRI_oCbVenue2, PRI_oCbVenue.SelectedItem);
							}
						}
						else
						{
							
							PRI_bAllowEmptyPrice = false;

							PRI_oLblVenue.Visible = true;
							PRI_oCbVenue2.Visible = false;
							// A visible PRI_oCbVenue with a selection is left untouched.
							if (PRI_oCbVenue.Visible == false || PRI_oCbVenue.SelectedItem == null)
							{
								PRI_oCbVenue.Visible = true;
								if (string.IsNullOrEmpty(sTradingVenue) == false)
									PRI_oCbVenue.SelectedItem = sTradingVenue;
								else
								{									
									// Clearing first means the value copied from PRI_oCbVenue2 is
									// the only source of a selection; if that finds no match, the
									// -1 check below picks a default.
									PRI_oCbVenue.SelectedItem = null;
									PRI_oCbVenue.SelectedItem = PRI_oCbVenue2.SelectedItem;
									
									if (PRI_oCbVenue.SelectedIndex == -1)
									{
										if (PRI_oCbOrderType.Text.IndexOf("Limit") != -1)		// order type could be "limit if touched"
										{
											if (PRI_oCbExchange.Text == "BYX")
												SetAndKeepSelection(PRI_oCbVenue, "BYX");
											else if (PRI_oCbExchange.Text == "EDGX")
												SetAndKeepSelection(PRI_oCbVenue, "EDGX");
											else
												SetAndKeepSelection(PRI_oCbVenue, "BATS");
										}
										else
										{
											// Types without "Limit" in their name default to the
											// exchange-then-All venue, for example "BYX, then All"
											// on BYX.
											if (PRI_oCbExchange.Text == "BYX")
												SetAndKeepSelection(PRI_oCbVenue, "BYX, then All");
											else if (PRI_oCbExchange.Text == "EDGX")
												SetAndKeepSelection(PRI_oCbVenue, "EDGX, then All");
											else
												SetAndKeepSelection(PRI_oCbVenue, "BATS, then All");
										}
									}
								}
							}
						}
						break;
						
					case "CBOE":
						
						PRI_bAllowEmptyPrice = false;
						
						PRI_oLblVenue.Visible = true;
						PRI_oCbVenue.Visible = false;
						PRI_oTxtVenue.Visible = false;
						// CBOE and CBSX use the second venue combo with their own list. It falls
						// back to the first item when the requested venue is absent.
						if (PRI_oCbVenue2.Visible == false || PRI_oCbVenue2.SelectedItem == null)
						{
							PRI_oCbVenue2.Visible = true;
							SetVenuePeg(PostExchange.CBOE, PRI_oCbVenue2);
							
							if (string.IsNullOrEmpty(sTradingVenue) == false)
								PRI_oCbVenue2.SelectedItem = sTradingVenue;

							if (PRI_oCbVenue2.SelectedItem == null && PRI_oCbVenue2.Items.Count > 0)
								PRI_oCbVenue2.SelectedIndex = 0;		// default move
						}
						break;
						
					case "CBSX":
						
						PRI_bAllowEmptyPrice = false;

						PRI_oLblVenue.Visible = true;
						PRI_oCbVenue.Visible = false;
						PRI_oTxtVenue.Visible = false;
						if (PRI_oCbVenue2.Visible == false || PRI_oCbVenue2.SelectedItem == null)
						{
							PRI_oCbVenue2.Visible = true;
							SetVenuePeg(PostExchange.CBSX, PRI_oCbVenue2);
							
							if (string.IsNullOrEmpty(sTradingVenue) == false)
								PRI_oCbVenue2.SelectedItem = sTradingVenue;

							if (PRI_oCbVenue2.SelectedItem == null && PRI_oCbVenue2.Items.Count > 0)
								PRI_oCbVenue2.SelectedIndex = 0;		// default move
						}
						break;

					case "ARCA":
						
						PRI_bAllowEmptyPrice = false;

						// On ARCA the route decides the venue: "gs" fills and shows the venue
						// combo, "ften" fills it but keeps it hidden, and any other route hides
						// it.
						PRI_oLblRoute.Visible = true;
						PRI_oCbRoute.Visible = true;
						PRI_oCbRoute.BringToFront();

						if (PRI_oCbRoute.Text == "gs")
						{
							SetVenuePeg(PostExchange.NONE, PRI_oCbVenue2);
							PopulateVenue(PRI_oCbExchange.Text, PRI_oCbRoute.Text, PRI_oCbVenue, PRI_oCbVenue2, true);
							PRI_oLblVenue.Visible = true;
							PRI_oCbVenue.Visible = true;
						}
						else if (PRI_oCbRoute.Text == "ften")
						{
							SetVenuePeg(PostExchange.NONE, PRI_oCbVenue2);
							PopulateVenue(PRI_oCbExchange.Text, PRI_oCbRoute.Text, PRI_oCbVenue, PRI_oCbVenue2, true);
							PRI_oLblVenue.Visible = false;
							PRI_oCbVenue.Visible = false;
						}
						else
						{
							PRI_oLblVenue.Visible = false;
							PRI_oCbVenue.Visible = false;
						}

						if (PRI_oCbOrderType.Text.StartsWith("Peg"))
						{	
							PRI_bAllowEmptyPrice = true;
						}
						else
						{
							PRI_bAllowEmptyPrice = false;
						}
					
						PRI_oCbVenue2.Visible = false;
						PRI_oTxtVenue.Visible = false;
						// The requested venue, or else the first item, is selected even when the
						// combo is hidden.
						if (string.IsNullOrEmpty(sTradingVenue) == false)
							PRI_oCbVenue.SelectedItem = sTradingVenue;
						
						if (PRI_oCbVenue.SelectedItem == null && PRI_oCbVenue.Items.Count > 0)
							PRI_oCbVenue.SelectedIndex = 0;		// default move
						break;

					default:               
						// Exchanges without venue choices hide every venue control and require a
						// price.
						PRI_bAllowEmptyPrice = false;

						PRI_oLblVenue.Visible = false;
						PRI_oCbVenue.Visible = false;
						PRI_oCbVenue2.Visible = false;
						PRI_oTxtVenue.Visible = false;
						break;
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Acts only when the combo has no string selection, so an existing choice is never
		/// replaced. It tries the suggestion, then falls back to the first item; an empty list
		/// leaves no selection.
		/// </summary>
		private void SetAndKeepSelection(ComboBox oCombo, object sSuggestedSelection)
		{
			try
			{
				// A selected item that is not a string counts as no selection.
				string sCurSel = oCombo.SelectedItem as string;
				if (sCurSel == null)
				{
					oCombo.SelectedItem = sSuggestedSelection;
					if (oCombo.SelectedItem == null && oCombo.Items.Count > 0)
						oCombo.SelectedIndex = 0;		// default move
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}
	}
}
