/*
 * Builds new orders and order modifications from the entry window's controls, converting displayed
 * prices to API format and checking them before anything is sent. PlaceOrder and ModifyOrder both
 * start with validateOrder and build a market token from exchange and contract. Each uses the
 * order type text to decide whether an order price is required, and rejects an empty price unless
 * empty prices are allowed or CanAddDynamicFields returns true. PlaceOrder hands its checked
 * values to PlaceOrder2, while ModifyOrder builds an OrderRecord itself from the previous order
 * and sends it through AppMain.PUB_oOmneConn.placeOrder. The static helpers use no form state and
 * log their own exceptions.
 */
using System;
using Xceed.Grid;
using System.Windows.Forms;
using Xceed.UI;
using Xceed.Editors;
using Xceed.DockingWindows;

using com.prideren.omne.om;
using System.Text.RegularExpressions;

namespace com.welteno.gallero
{
    public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
    {
        /// <summary>
        /// Checks that a stop-limit's limit price is on the correct side of its stop price,
        /// returning an error message or null when there is nothing to report. Both prices must
        /// already be in API format, because they are parsed as decimals. Only the limit price is
        /// converted back to tick format, for the message.
        /// </summary>
        public static string ValidateStpLimPrice(string sToken, string sLimPriceAPI, string sStopPriceAPI, bool bIsBuy)
        {
            try
            {
                decimal dLimPrice;
                decimal dStopPrice;

                // If either price fails to parse, neither comparison runs and the method returns
                // null, so unparseable input is never reported here.
                if ((decimal.TryParse(sLimPriceAPI, out dLimPrice) == true) && (decimal.TryParse(sStopPriceAPI, out dStopPrice) == true))
                {
                    if (bIsBuy == true)
                    {
                        // For a buy, the limit must be at least the stop: stop 100 with limit 99
                        // gives the message, while limit 100 or 101 passes.
                        if (dLimPrice < dStopPrice)
                        {
                            string sLimPrice = CalTick.GetInTickFormat(sToken, sLimPriceAPI);
                            return "Limit Price (" + sLimPrice + ") should NOT be lesser than the Stop Price for a buy stop.";
                        }
                    }
                    else//Sell
                    {
                        // For a sell, the rule is the mirror: stop 100 with limit 101 gives the
                        // message, while limit 100 or 99 passes. Any transaction type other than
                        // buy is handled here.
                        if (dLimPrice > dStopPrice)
                        {
                            string sLimPrice = CalTick.GetInTickFormat(sToken, sLimPriceAPI);
                            return "Limit Price (" + sLimPrice + ") should NOT be greater than the Stop Price for a sell stop.";
                        }
                    }

                }
                return null;
            }
            catch (Exception ex)
            {
                // An exception is logged and reported as no error, so the caller goes on as if the
                // prices were valid.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns true only when at least one of the two release checkboxes is checked and
        /// PRI_bDyanamic is set. Both order paths use this to let an empty order price through, and
        /// PlaceOrder also uses it to let an empty stop price through.
        /// </summary>
        private bool CanAddDynamicFields()
        {
            try
            {
                if ((this.PRI_oChkRelease.Checked == true) || (this.PRI_oChkReleaseW.Checked == true))
                {
                    if (this.PRI_bDyanamic == true)
                    {
                        return true;
                    }

                }
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends a modification of the order identified by PRI_sCurrOrdId. Only selected fields are
        /// copied from the stored previous order; the rest of the record is rebuilt from the
        /// window's controls. Every failed check shows a message (or simply returns) before
        /// anything is sent, so a rejected modification leaves no partial request behind.
        /// </summary>
        private void ModifyOrder()
        {
            try
            {
                OrderRecord oOrderRec = null, oPrevOrder;
                AccountRecord oAccountRecord;
                MarketRecord oMarketRecord;

                string sAccType, sOrderType;
                string sApiPrice = string.Empty, sTriggerSymbol, sFcmAcc, sTrade_Route = string.Empty;
                string sIsastProps = string.Empty, sOrdVol = string.Empty;

                String sToken;
                int nRevSend = 0;
                bool bPriceOrder;

                decimal dDisplaySize = 0;

                // A result of 0 from validateOrder stops the modification before any field is
                // read.
                if (validateOrder() == 0) return;

                // Unlike PlaceOrder, the token is built from the combo boxes' SelectedItem rather
                // than their Text, and it is not checked against the market store here.
                sToken = AppMain.generateToken(PRI_oCbExchange.SelectedItem.ToString(), PRI_oCbContract.SelectedItem.ToString());

                // Order types in this list, plus any type whose text starts with "Peg", need an
                // order price. Other types, such as market and stop market, skip the price read.
                switch (PRI_oCbOrderType.Text)
                {
                    case "Stop Limit":
                    case "Limit if Touched":
                    case "Listing Market Close":
                    case "Listing Market Open":
                    case "Multiple Price Adjust":
                    case "Hide Not Slide":
                    case "Price Adjust":
                    case "Cancel Back":
                    case "Single Re-Price":
                    case "MidPoint Match":
                    case "Intermarket Sweep":
                    case "Hidden":
                    case "Limit":
                        bPriceOrder = true;
                        break;
                    default:
                        bPriceOrder = PRI_oCbOrderType.Text.StartsWith("Peg");
                        break;
                }

                if (bPriceOrder)
                {
                    if (PRI_oDuOrderPrice.Dm.SelectedItem != null)
                    {
                        // If nothing is selected in the price list, sApiPrice stays empty and the
                        // empty-price check below decides.
                        sApiPrice = MainFrame.GetInAPIFormat(sToken, PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
                    }
                    if ((sApiPrice.Length == 0) && (PRI_bAllowEmptyPrice == false))
                    {

                        if (CanAddDynamicFields() == false)
                        {
                            pMessage("Invalid Order Price");
                            PRI_oDuOrderPrice.Select();
                            PRI_oDuOrderPrice.Focus();
                            return;
                        }
                    }
                }

                // The size control's decimal value is used both as the new order volume and as the
                // base for the display volume computed below.
                dDisplaySize = PRI_oNuOrderSize.Value;
                sOrdVol = dDisplaySize.ToString();

                // The typed trigger symbol is added to the combo's list when it is not already
                // there, so it can be picked later. This happens whatever the order type is.
                if (PRI_oCbTriggerSymbol.FindStringExact(PRI_oCbTriggerSymbol.Text) == -1)
                {
                    PRI_oCbTriggerSymbol.Items.Add(PRI_oCbTriggerSymbol.Text);
                }

                // The previous order must still be in the order store. If it is not, the method
                // returns silently without a message.
                if (AppMain.PUB_oOrderStore.Contains(this.PRI_sCurrOrdId, out oPrevOrder))
                {
                    oOrderRec = new OrderRecord();

                    oOrderRec.Set(15, oPrevOrder.Get(15));
                    // unlike others, we need to calculate this

                    string sPrevVol = MarketDataStore.GetDisplayVolume(sToken, oPrevOrder.Get(51), false);

                    // The new size is added to the previous order's display volume when that is
                    // not empty. For example, a size of 10 with a previous display volume of "5"
                    // stores "15".
                    decimal dCalcDispVol = dDisplaySize;
                    if (MainFrame.IsEmpty(sPrevVol) == false)
                    {
                        dCalcDispVol += decimal.Parse(sPrevVol);
                    }

                    oOrderRec.Set(25, dCalcDispVol.ToString());
                    oOrderRec.Set(140, oPrevOrder.Get(140));
                    oOrderRec.Set(100, oPrevOrder.Get(100));
                }
                else
                {
                    return;
                }

                // Picks a code from which of volume and price differ from the previous order. Both
                // comparisons are string equality, so the texts must match exactly. When neither
                // differs, the code stays 0.
                if (sOrdVol == oPrevOrder.Get(56) && sApiPrice != oPrevOrder.Get(23))
                {
                    nRevSend = 1;
                }
                else if (sOrdVol != oPrevOrder.Get(56) && sApiPrice == oPrevOrder.Get(23))
                {
                    nRevSend = 5;
                }
                else if (sOrdVol != oPrevOrder.Get(56) && sApiPrice != oPrevOrder.Get(23))
                {
                    nRevSend = REV_PRICE_ORG_VOL;
                }
                oOrderRec.Set(34, nRevSend.ToString());

                // The trade route is taken from the market record for the token; if the token is
                // not in the market store, no route field is set.
                if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                {
                    sTrade_Route = oMarketRecord.Get(27);
                    oOrderRec.Set(32, sTrade_Route);
                }

                // "IOC" is sent as "OC"; every other duration text is passed through unchanged.
                switch (PRI_oCbOrderDuration.Text)
                {
                    case "IOC":
                        oOrderRec.Set(28, "OC");
                        break;
                    default:
                        oOrderRec.Set(28, PRI_oCbOrderDuration.Text);
                        break;
                }

                // Maps the displayed order type to the code sent to the API. For most types,
                // sIsastProps is cleared; for stop and touch types it carries the stop or trigger
                // price in API format. A type not listed here is sent with an empty order type
                // code.
                switch (PRI_oCbOrderType.Text) //Order Type
                {
                    case "Peg to NBBO Alternate Midpoint":
                        sOrderType = "PegNBBOAltMid";
                        sIsastProps = string.Empty;
                        break;
                    case "Peg to NBBO Midpoint":
                        sOrderType = "PegNBBOMid";
                        sIsastProps = string.Empty;
                        break;
                    case "Peg to NBBO Market":
                        sOrderType = "PegNBBOMkt";
                        sIsastProps = string.Empty;
                        break;

                    case "Peg to NBBO Inside":
                        sOrderType = "PegNBBOInside";
                        sIsastProps = string.Empty;
                        break;

                    case "MidPoint Match":
                        sOrderType = "MidPointMatch";
                        sIsastProps = string.Empty;
                        break;
                    case "Intermarket Sweep":
                        sOrderType = "ISO";
                        sIsastProps = string.Empty;
                        break;

                    case "Listing Market Open":
                        sOrderType = "LOO";
                        sIsastProps = string.Empty;
                        break;

                    case "Listing Market Close":
                        sOrderType = "LOC";
                        sIsastProps = string.Empty;
                        break;

                    case "Multiple Price Adjust":
                        sOrderType = "MultiplePriceAdjust";
                        sIsastProps = string.Empty;
                        break;
                    case "Hidden":
                        sOrderType = "Hidden";
                        sIsastProps = string.Empty;
                        break;

                    case "Hide Not Slide":
                        sOrderType = "HideNotSlide";
                        sIsastProps = string.Empty;
                        break;

                    case "Price Adjust":
                        sOrderType = "PriceAdjust";
                        sIsastProps = string.Empty;
                        break;

                    case "Single Re-Price":
                        sOrderType = "RePrice";
                        sIsastProps = string.Empty;
                        break;

                    case "Cancel Back":
                        sOrderType = "CancelBack";
                        sIsastProps = string.Empty;
                        break;

                    // Market-to-limit and market orders are sent with an empty price, even if a
                    // price was read above.
                    case "Market to Limit":
                        sOrderType = "MTL";
                        sIsastProps = string.Empty;
                        sApiPrice = string.Empty;
                        break;

                    case "Limit":
                        sOrderType = "L";
                        sIsastProps = string.Empty;
                        break;

                    case "Market":
                        sOrderType = "M";
                        sApiPrice = string.Empty;
                        sIsastProps = string.Empty;
                        break;

                    case "Stop Limit":
                        sOrderType = "SLMT";
                        sIsastProps = MainFrame.GetInAPIFormat(sToken, PRI_oDuStopPrice.Dm.SelectedItem.ToString());
                        if (sIsastProps.Length == 0)
                        {
                            pMessage("Invalid Stop Price");
                            PRI_oDuStopPrice.Select();
                            PRI_oDuStopPrice.Focus();
                            return;
                        }
                        else
                        {
                            // The limit price in sApiPrice is compared with the stop price in API
                            // format. The transaction type counts as a buy only when its text is
                            // exactly "Buy".
                            string sError = ValidateStpLimPrice(sToken, sApiPrice, sIsastProps, (PRI_oCbTxnType.Text == "Buy"));
                            if (sError != null)
                            {
                                pMessage(sError);
                                PRI_oDuStopPrice.Select();
                                PRI_oDuStopPrice.Focus();
                                return;
                            }
                        }
                        // Trailing data is added to the record only after the stop price has
                        // passed its checks. Stop market orders do the same below, without the
                        // limit-versus-stop check.
                        PopulateTrailingData(oOrderRec);
                        break;

                    case "Stop Market":
                        sOrderType = "STP";
                        sIsastProps = MainFrame.GetInAPIFormat(sToken, PRI_oDuStopPrice.Dm.SelectedItem.ToString());
                        if (sIsastProps.Length == 0)
                        {
                            pMessage("Invalid Stop Price");
                            PRI_oDuStopPrice.Select();
                            PRI_oDuStopPrice.Focus();
                            return;
                        }
                        PopulateTrailingData(oOrderRec);
                        break;

                    case "Limit if Touched":
                        // The trigger symbol must already be a known market. Its own token is then
                        // used to convert the touch price, so the price follows the trigger
                        // instrument's tick format rather than the traded one.
                        sTriggerSymbol = AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
                        if (AppMain.PUB_oMarketStore.Contains(sTriggerSymbol) == false)
                        {
                            pMessage("Invalid trigger symbol. \nAdd this symbol in Order Book or Quote Board first.");
                            return;
                        }

                        sOrderType = "LIT";
                        sIsastProps = MainFrame.GetInAPIFormat(sTriggerSymbol, PRI_oDuTouchPrice.Dm.SelectedItem.ToString());
                        if (sIsastProps.Length == 0)
                        {
                            pMessage("Invalid Trigger Price");
                            PRI_oDuTouchPrice.Select();
                            PRI_oDuTouchPrice.Focus();
                            return;
                        }

                        // If PopulateTouchData reports failure, the modification stops here with
                        // no message from this method.
                        if (PopulateTouchData(oOrderRec) == false)
                        {
                            return;
                        }
                        break;

                    case "Market if Touched":
                        sTriggerSymbol = AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
                        if (AppMain.PUB_oMarketStore.Contains(sTriggerSymbol) == false)
                        {
                            pMessage("Invalid trigger symbol. \nAdd this symbol in Order Book or Quote Board first.");
                            return;
                        }

                        sOrderType = "MIT";
                        sIsastProps = MainFrame.GetInAPIFormat(sTriggerSymbol, PRI_oDuTouchPrice.Dm.SelectedItem.ToString());
                        if (sIsastProps.Length == 0)
                        {
                            pMessage("Invalid Trigger Price");
                            PRI_oDuTouchPrice.Select();
                            PRI_oDuTouchPrice.Focus();
                            return;
                        }

                        if (PopulateTouchData(oOrderRec) == false)
                        {
                            return;
                        }
                        break;

                    default:
                        sOrderType = string.Empty;
                        break;
                }

                // The displayed account name is mapped back to its key; a missing key or an
                // account not in the account store ends the modification.
                sFcmAcc = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);
                if ((sFcmAcc == null) || (AppMain.PUB_oAccountStore.Contains(sFcmAcc, out oAccountRecord) == false))
                {
                    pMessage("No details exist for the selected account");
                    return;
                }

                EquitySell oEquity;
                // Only the Deny_Sell outcome stops a modification here; any other outcome of
                // CanApplySellShort lets it continue.
                if ((oEquity = CanApplySellShort(PRI_oCbTxnType.Text, PRI_sAccKey, sToken, sOrdVol)) == EquitySell.Deny_Sell)
                {
                    AppMain.pMessage("Flatten the position before selling short");
                    return;
                }

                // A transaction type outside the four known ones ends the modification with a
                // prompt.
                switch (PRI_oCbTxnType.Text)
                {
                    case "Buy":
                        sAccType = "B";
                        break;

                    case "Sell":
                        sAccType = "S";
                        break;

                    case "Sell Short":
                        sAccType = "SS";
                        break;
                    case "Sell Short Exempt":
                        sAccType = "SSE";
                        break;

                    default:
                        pMessage("Select a transaction type");
                        return;
                }

                // These fields come from the window, the account record and the login details.
                // Some of them overwrite values copied from the previous order above, and the
                // account record's values are used as read.
                oOrderRec.Set(148, PRI_sWindowName);
                oOrderRec.Set(7, PRI_oCbExchange.SelectedItem.ToString());
                oOrderRec.Set(63, PRI_oCbContract.SelectedItem.ToString());
                oOrderRec.Set(19, sAccType);
                oOrderRec.Set(30, sOrderType);
                oOrderRec.Set(23, sApiPrice);
                oOrderRec.Set(20, sOrdVol);
                oOrderRec.Set(29, sIsastProps);
                oOrderRec.Set(42, PRI_oCbExchange.SelectedItem.ToString());
                oOrderRec.Set(40, sToken);
                oOrderRec.Set(2, oAccountRecord.Get(24));
                oOrderRec.Set(1, oAccountRecord.Get(2));
                oOrderRec.Set(45, AppMain.PUB_oLoginDetails.sUser);
                oOrderRec.Set(9, AppMain.PUB_oLoginDetails.sFCMID);
                oOrderRec.Set(12, oAccountRecord.Get(6));

                OMRequest oOmRequest;
                // Only a return value of 1 from placeOrder counts as sent. Only then is the status
                // bar updated, and the window closes if it is set to close after sending. Any
                // other result leaves the window open with no message from this method.
                if (AppMain.PUB_oOmneConn.placeOrder(oOrderRec, false, null, true, AppMain.PUB_oLoginDetails.sUserType, OrderRRStub.RqCB,
                                                         "None", out oOmRequest, false, null) == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Modify Order sent. ", ConfirmOrder.GetStatusText(oOrderRec), false);
                    if (PRI_bCloseAfter)
                    {
                        this.CloseWindow();
                    }
                }
            }

            catch (Exception ex)
            {
                // Any exception in the modification is logged and no message is shown to the user.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Checks the window's inputs for a new order and passes the converted prices, trigger
        /// symbol, transaction type and size to PlaceOrder2. The display price passed on is
        /// readable text that may hold two prices separated by a space, while the API and trigger
        /// prices are in API format.
        /// </summary>
        private void PlaceOrder()
        {
            try
            {
                string sToken, sTriggerSymbol = null;
                string sApiPrice = string.Empty, sTriggerPrice = string.Empty;
                string sDisplayPrice = string.Empty;
                bool bPriceOrder;

                if (validateOrder() == 0) return;

                string sOrdSymbol = PRI_oCbContract.Text;
                // Bracket validation takes precedence: account-template validation runs only when
                // PRI_sBracket is null. Either check must return 1 for the order to go on.
                if (PRI_sBracket != null)
                {
                    if (ValidateBracket() != 1) return;
                }
                else
                {
                    if (PRI_bAccTemplate)
                    {
                        if (ValidateAccTemplate() != 1) return;
                    }
                }

                // The token is built from the exchange and contract Text, so a typed symbol that
                // is not in the list still works if it is known to the market store.
                sToken = AppMain.generateToken(PRI_oCbExchange.Text, sOrdSymbol);
                MarketRecord oMarket;
                if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarket) == false)
                {
                    pMessage("Enter a valid symbol and exchange");
                    return;
                }
                else if (oMarket.IsFake())
                {
                    sToken = oMarket.RealToken;
                    if (AppMain.PUB_oMarketStore.Contains(sToken) == false)
                    {
                        pMessage("Tradable symbol not found");
                        return;
                    }
                }

                // This is the same price-required rule as in ModifyOrder, except that "Manual
                // Fill" also needs a price here.
                switch (PRI_oCbOrderType.Text)
                {
                    case "Stop Limit":
                    case "Limit if Touched":
                    case "Manual Fill":
                    case "Listing Market Close":
                    case "Listing Market Open":
                    case "Multiple Price Adjust":
                    case "Hide Not Slide":
                    case "Price Adjust":
                    case "Cancel Back":
                    case "Single Re-Price":
                    case "MidPoint Match":
                    case "Intermarket Sweep":
                    case "Hidden":
                    case "Limit":
                        bPriceOrder = true;
                        break;

                    default:
                        bPriceOrder = PRI_oCbOrderType.Text.StartsWith("Peg");
                        break;
                }

                if (bPriceOrder)
                {
                    if (PRI_oDuOrderPrice.Dm.SelectedItem != null)
                    {
                        sDisplayPrice = PRI_oDuOrderPrice.Dm.SelectedItem.ToString();
                        // In manual decimal mode, the selected text is converted as a value with
                        // GetInAPIFormatFromValue instead of being treated as a tick-formatted
                        // display price.
                        if (PRI_bManual == true && PRI_bDecimal == true)
                        {
                            sApiPrice = MainFrame.GetInAPIFormatFromValue(sToken, PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
                        }
                        else
                        {
                            // When the window is not frozen, UpdateDynamic runs first, and the
                            // conversion below then reads the price list's selection as it stands
                            // after that call.
                            if (PRI_bFrozen == false)
                            {
                                UpdateDynamic();
                            }

                            sApiPrice = MainFrame.GetInAPIFormat(sToken, PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
                        }
                    }
                    else if (PRI_bManual == true && PRI_bDecimal == true && PRI_oDuOrderPrice.Dm.Text.Length != 0)
                    {
                        sApiPrice = MainFrame.GetInAPIFormatFromValue(sToken, PRI_oDuOrderPrice.Dm.Text);
                    }
                    else
                    {
                        sApiPrice = string.Empty;
                    }

                    if ((sApiPrice.Length == 0) && (PRI_bAllowEmptyPrice == false))
                    {

                        if (CanAddDynamicFields() == false)
                        {
                            pMessage("Invalid Order Price");
                            PRI_oDuOrderPrice.Select();
                            PRI_oDuOrderPrice.Focus();
                            return;
                        }
                    }
                }

                // As in ModifyOrder, the typed trigger symbol is added to the combo's list when it
                // is missing.
                if (PRI_oCbTriggerSymbol.FindStringExact(PRI_oCbTriggerSymbol.Text) == -1)
                {
                    PRI_oCbTriggerSymbol.Items.Add(PRI_oCbTriggerSymbol.Text);
                }

                switch (PRI_oCbOrderType.Text)
                {
                    case "Stop Limit":
                    case "Stop Market":
                        // The stop price is appended to the display price after a space, for
                        // example "1.25" and "1.20" giving "1.25 1.20". For a stop market order
                        // with no order price, the text starts with that space.
                        sDisplayPrice = sDisplayPrice + " " + PRI_oDuStopPrice.Dm.SelectedItem.ToString();

                        sTriggerPrice = MainFrame.GetInAPIFormat(sToken, PRI_oDuStopPrice.Dm.SelectedItem.ToString());
                        // An empty stop price is allowed only when CanAddDynamicFields returns
                        // true. An empty trigger price for touch orders below has no such
                        // exemption.
                        if ((CanAddDynamicFields() == false) && (sTriggerPrice.Length == 0))
                        {
                            pMessage("Invalid Stop Price");
                            PRI_oDuStopPrice.Select();
                            PRI_oDuStopPrice.Focus();
                            return;
                        }
                        break;

                    case "Limit if Touched":
                    case "Market if Touched":
                        // The trigger symbol is the token of the separate trigger exchange and
                        // symbol. It is passed to PlaceOrder2 and stays null for every other order
                        // type.
                        sTriggerSymbol = AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
                        if (AppMain.PUB_oMarketStore.Contains(sTriggerSymbol) == false)
                        {
                            pMessage("Invalid trigger symbol. \nAdd this symbol in Order Book or Quote Board first.");
                            return;
                        }

                        sDisplayPrice = sDisplayPrice + " " + PRI_oDuTouchPrice.Dm.SelectedItem.ToString();

                        sTriggerPrice = MainFrame.GetInAPIFormat(sTriggerSymbol, PRI_oDuTouchPrice.Dm.SelectedItem.ToString());
                        if (sTriggerPrice.Length == 0)
                        {
                            pMessage("Invalid Trigger Price");
                            PRI_oDuTouchPrice.Select();
                            PRI_oDuTouchPrice.Focus();
                            return;
                        }
                        break;
                }

                // The volume string is used only for the sell-short check. PlaceOrder2 receives
                // the size as a decimal.
                String sVolume = PRI_oNuOrderSize.Value.ToString();
                // Orders placed through an account template skip the sell-short check entirely.
                if (PRI_bAccTemplate == false)
                {
                    EquitySell oEquity;
                    if ((oEquity = CanApplySellShort(PRI_oCbTxnType.Text, PRI_sAccKey, sToken, sVolume)) == EquitySell.Convert_Sell_To_SellShort)
                    {
                        // Accepting the prompt changes the transaction type to "Sell Short".
                        // Because PlaceOrder2 reads PRI_oCbTxnType.Text afterwards, the order is
                        // then placed as a short sale.
                        if (AppMain.pMessage("Unable to sell as the account is not long.\nDid you mean to sell short?", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            PRI_oCbTxnType.SelectedItem = "Sell Short";
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (oEquity == EquitySell.Deny_SellShort)
                    {
                        AppMain.pMessage("Flatten the position before selling short");
                        return;
                    }
                    else if (oEquity == EquitySell.Deny_Sell)
                    {
                        AppMain.pMessage("Flatten the position before selling short");
                        return;
                    }
                }

                PlaceOrder2(sToken, sDisplayPrice, sApiPrice, sTriggerPrice, sTriggerSymbol, PRI_oCbTxnType.Text, PRI_oNuOrderSize.Value);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and nothing is placed; the user sees no message from this
                // method.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Accepts a route only when it is not empty and is a key in the exchange's PUB_oRoutes. On
        /// rejection, the message goes to oErrorAction before false is returned.
        /// </summary>
        public static bool ValidateRoute(ExchangeRecord oExchange, string sRoute, Action<string> oErrorAction)
        {
            try
            {
                if(MainFrame.IsEmpty(sRoute) == true)
                {
                    oErrorAction("Invalid trade route");
                    return false;
                }
                if(oExchange.PUB_oRoutes.ContainsKey(sRoute) == false)
                {
                    oErrorAction("Invalid trade route");
                    return false;
                }
                return true;
            }
            catch(Exception ex)
            {
                // An exception, including one from a null exchange, is logged and returns false
                // without calling oErrorAction.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Reports whether the decimal's stored scale is above zero, not whether its value has a
        /// fractional part.
        /// </summary>
        public static bool HasDecimalPart(decimal mValue)
        {
            try
            {
                // decimal.GetBits returns four integers. Bits 16 to 23 of the last one hold the
                // scale, the number of digits after the point. For example, 2m has scale 0 and
                // gives false, 1.50m has scale 2 and gives true, and 2.0m has scale 1 and also
                // gives true.
                int[] bits = decimal.GetBits(mValue);
                int exponent = (bits[3] >> 16) & 127; //0x7F = 127
                return exponent > 0;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }
    }
}
