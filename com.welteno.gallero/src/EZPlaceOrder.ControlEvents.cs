/*
 * Drives an order-entry window: symbol resolution, quantity and price controls, and checking an
 * existing order against what the window shows. PopulateRightSidePrices builds PRI_sToken from the
 * exchange and contract text, and SetNmDecimals then sets the description, transaction types,
 * ticket fee and quantity steps from that symbol's market record. A symbol missing from the market
 * store is looked up through PRI_oSymbolFinder, and OnSymbolSearch receives the result, with a
 * context string telling it which combo to update. OnGenNotify sends store notifications on by
 * numeric code. For the order being edited, CompareOrder locks the window through EnDisWindow on
 * the first field that differs, and UpdateOrder copies the record back into the controls and
 * unlocks it. Most handlers log exceptions through addToLog instead of letting them propagate,
 * while DtMouseWheel discards them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.welteno.gallero
{
    public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
    {
        /// <summary>
        /// Sets up the quantity controls and the symbol-dependent parts of the window for sToken.
        /// An empty token sets whole-number steps of 1. A token missing from the market store
        /// returns at once, so the previous description, transaction types and steps stay as they
        /// were. Otherwise it requests reference data, sets the description from field 32, adjusts
        /// the short-sell entries, refreshes the ticket fee and sets precision and step from the
        /// record's VolPrecision and VolIncrement.
        /// </summary>
        private void SetNmDecimals(string sToken)
        {
            try
            {
                // Only the three numeric controls are reset here, and the description label and
                // transaction-type list are left untouched.
                if (MainFrame.IsEmpty(sToken))
                {
                    PRI_oNuOrderSize.SetDecimals(0, 1);
                    PRI_oNmMaxShowQty.SetDecimals(0, 1);
                    PRI_oNmReleaseW.SetDecimals(0, 1);
                    return;
                }

                MarketRecord oRec;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                    return;

                AppMain.PUB_oOmneConn.RqLoadRefData(sToken);
                // A fake record points to a real token. If that real token is not loaded yet, it
                // is searched for by symbol and exchange with a null context, unlike the two
                // contexts OnSymbolSearch acts on.
                if (oRec.IsFake() && !AppMain.PUB_oMarketStore.Contains(oRec.RealToken))
                    PRI_oSymbolFinder.FindSymbol(oRec.RealSymbol, oRec.RealExchange, null, false, true);

                PRI_oLblMessage.Text = string.Empty;

                PRI_oLblDesc.Text = oRec.Get(32);

                string sSecurityType = oRec.Get(29);
                // The two short-sell entries are added or removed together, and only "Sell Short"
                // is tested as the marker, so repeated calls never add them twice.
                if (sSecurityType == "Equity")
                {
                    if (!PRI_oCbTxnType.Items.Contains("Sell Short"))
                    {
                        PRI_oCbTxnType.Items.Add("Sell Short");
                        PRI_oCbTxnType.Items.Add("Sell Short Exempt");
                    }
                }
                else
                {
                    if (PRI_oCbTxnType.Items.Contains("Sell Short"))
                    {
                        PRI_oCbTxnType.Items.Remove("Sell Short");
                        PRI_oCbTxnType.Items.Remove("Sell Short Exempt");
                    }                    
                }

                // EnDisTicketFee reads PRI_sToken rather than sToken. When called through
                // PopulateRightSidePrices the two are the same, because the field is assigned
                // first.
                EnDisTicketFee();

                // Equities with a volume increment of 1 step by 100 instead.
                if (oRec.VolIncrement == 1 && oRec.Get(29) == "Equity")
                {
                    PRI_oNuOrderSize.SetDecimals(oRec.VolPrecision, 100);
                    PRI_oNmMaxShowQty.SetDecimals(oRec.VolPrecision, 100);
                    PRI_oNmReleaseW.SetDecimals(oRec.VolPrecision, 100);
                }
                else
                {
                    // Any other record, including an equity whose increment is not 1, steps by the
                    // record's own increment.
                    PRI_oNuOrderSize.SetDecimals(oRec.VolPrecision, oRec.VolIncrement);
                    PRI_oNmMaxShowQty.SetDecimals(oRec.VolPrecision, oRec.VolIncrement);
                    PRI_oNmReleaseW.SetDecimals(oRec.VolPrecision, oRec.VolIncrement);
                }

                // Dynamic pricing is refreshed only for a new, non-manual order with PRI_bDyanamic
                // set. ChangeDynamic is called only when the subscription no longer matches the
                // current token, and UpdateDynamic always runs afterwards.
                if (PRI_bNewOrder && !PRI_bManual && PRI_bDyanamic)
                {
                    if (PRI_sSubscribed != PRI_sToken)
                        ChangeDynamic();

                    UpdateDynamic();
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Stores the token in PRI_sToken before SetNmDecimals runs, so EnDisTicketFee and the
        /// dynamic-subscription check inside it see the new symbol.
        /// </summary>
        private void PopulateRightSidePrices()
        {
            try
            {
                PRI_sToken = AppMain.generateToken(PRI_oCbExchange.Text, PRI_oCbContract.Text);
                SetNmDecimals(PRI_sToken);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Returns null after ValidateContract clears the token, until a symbol resolves again
        /// through PopulateRightSidePrices.
        /// </summary>
        public string GetToken()
        {
            return PRI_sToken;
        }
        /// <summary>
        /// Acts on the notification code. Codes 113 and 104 refresh dynamic prices for the current
        /// token, and 100 tracks the order being edited. Codes 109 and 110 add or modify account
        /// entries, 129 refreshes routes and 128 adds an exchange. Any other code is ignored.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;
                switch (oMsg.iMessage)
                {
                    case 113:
                        if (sKey == PRI_sToken) UpdateDynamic();
                        break;
                    case 104:
                        // Code 104 is skipped while PRI_bFrozen is set, but code 113 refreshes
                        // regardless.
                        if (sKey == PRI_sToken && PRI_bFrozen == false)
                            UpdateDynamic();
                        break;
                    case 100:
                        // The return leaves the method. It behaves like break here, because
                        // nothing follows the switch.
                        if (sKey != PRI_sCurrOrdId)
                            return;
                        // An order that is no longer working turns the window read-only.
                        // PRI_bOrderComplete stays set, so EnDisWindow never re-enables the place
                        // button afterwards.
                        if (!AppMain.PUB_oOrderStore.IsWorking(sKey))
                        {
                            PRI_oLblUpdate.Visible = false;
                            PRI_oBnPlaceOrder.Enabled = false;
                            pMessage("Order is complete");
                            PRI_bOrderComplete = true;
                        }
                        else
                            CompareOrder(sKey);
                        break;
                    case 109:
                        PRI_oComboAcc.AddAccount(sKey, PRI_sAccKey, false, null);
                        break;
                    case 110:
                        PRI_oComboAcc.ModifyAccount(sKey, PRI_sAccKey, oMsg);
                        break;
                    case 129:
                        UpdateRoute(sKey);
                        break;
                    case 128:
                        UpdateExchange(sKey, PRI_oCbExchange, PRI_oCbTriggerExchange);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Adds the exchange code for sExchKey to one or two combos. Nothing is added when the key
        /// is not in the exchange store or EntitlementInfo rejects the code. FindStringExact keeps
        /// each combo free of duplicates, and a null combo is skipped, so oCombo2 is optional.
        /// </summary>
        public static void UpdateExchange(string sExchKey, ComboBox oCombo1, ComboBox oCombo2 = null)
        {
            try
            {
                ExchangeRecord oRec;
                if (!AppMain.PUB_oExchangeStore.Contains(sExchKey, out oRec))
                    return;
                string sEx = oRec.Get(ExchangeDataPos.EXCHANGE_CODE);

                if (!EntitlementInfo.ValidateExchange(sEx, true)) return;

                if (oCombo1 != null)
                {
                    if (oCombo1.FindStringExact(sEx) == -1)
                        oCombo1.Items.Add(sEx);
                }
                if (oCombo2 != null)
                {
                    if (oCombo2.FindStringExact(sEx) == -1)
                        oCombo2.Items.Add(sEx);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Refills the route list only for the exchange this window uses, and not in manual mode.
        /// CbRouteIndexChanged is detached during the refill so that items changing while
        /// PopulateRoutes runs do not trigger it, and it is attached again afterwards.
        /// </summary>
        private void UpdateRoute(string sExchKey)
        {
            try
            {
                if (PRI_sExchKey != sExchKey) return;

                if (PRI_bManual) return;

                PRI_oCbRoute.SelectedIndexChanged -= CbRouteIndexChanged;

                PopulateRoutes(PRI_sExchKey, PRI_oCbRoute, PRI_oLblRoute, null, true);

                PRI_oCbRoute.SelectedIndexChanged += CbRouteIndexChanged;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Compares the order record with the window in a fixed order: duration, size, limit price,
        /// order type and stop price. On the first mismatch it locks the window through EnDisWindow
        /// with a message and stops. When everything matches it changes nothing, so an existing
        /// lock stays until UpdateOrder clears it.
        /// </summary>
        private void CompareOrder(string sKey)
        {
            try
            {
                OrderRecord oRec;
                AppMain.PUB_oOrderStore.Contains(sKey, out oRec);
                string sToken = oRec.Get(40);

                string sDur = oRec.Get(28);

                // The record's "OC" duration is shown as "IOC" in the duration combo, so it is
                // converted before comparing. UpdateOrder does the same.
                if (sDur == "OC")
                    sDur = "IOC";

                if (!MainFrame.IsEmpty(sDur) && sDur != PRI_oCbOrderDuration.Text)
                {
                    EnDisWindow("Duration not matching", true);
                    return;
                }

                string sVol;
                sVol = MarketDataStore.GetDisplayVolume(sToken, oRec.Get(56), false);
                // A size that differs from field 56 is still accepted when field 92 minus field 51
                // equals the spinner. For example, if 92 shows 300 and 51 shows 100, the
                // difference is 200, and a spinner value of 200 passes. An empty field 51 counts
                // as 0, and an empty field 92 skips the check.
                if (!MainFrame.IsEmpty(sVol) && decimal.Parse(sVol) != PRI_oNuOrderSize.Value)
                {
                    string sTotalQty = MarketDataStore.GetDisplayVolume(sToken, oRec.Get(92), false);
                    if (!MainFrame.IsEmpty(sTotalQty))
                    {
                        decimal dPrevQty = 0;
                        string sOrigQty = MarketDataStore.GetDisplayVolume(sToken, oRec.Get(51), false);
                        if (!MainFrame.IsEmpty(sOrigQty))
                            dPrevQty = decimal.Parse(sOrigQty);

                        decimal dFilledQty = decimal.Parse(sTotalQty) - dPrevQty;
                        if ((dFilledQty != PRI_oNuOrderSize.Value))
                        {
                            EnDisWindow("Order size not matching", true);
                            return;
                        }
                    }
                }

                string sPrice = oRec.Get(23);
                if (!MainFrame.IsEmpty(sPrice))
                {
                    // Both sides are compared as text in tick format. No selected item in the
                    // price spinner counts as an empty string.
                    if (CalTick.GetInTickFormat(sToken, sPrice) != (PRI_oDuOrderPrice.Dm.SelectedItem == null ? "" : PRI_oDuOrderPrice.Dm.SelectedItem.ToString()))
                    {
                        EnDisWindow("Limit price not matching", true);
                        return;
                    }
                }

                sPrice = oRec.Get(30);
                if (!MainFrame.IsEmpty(sPrice) && GetDisplayOrderType(sPrice) != PRI_oCbOrderType.Text)
                {
                    EnDisWindow("Price type is not matching", true);
                    return;
                }

                // sKey is reused as the token for formatting the stop price: field 91 is used when
                // present, otherwise the order's own token in field 40.
                sKey = oRec.Get(91);
                if (MainFrame.IsEmpty(sKey)) sKey = oRec.Get(40);

                sPrice = oRec.Get(64);
                if (!MainFrame.IsEmpty(sPrice))
                {
                    // This is the last check, so no return follows it.
                    if (CalTick.GetInTickFormat(sKey, sPrice) != PRI_oDuStopPrice.Dm.SelectedItem.ToString())
                    {
                        EnDisWindow("Stop price not matching", true);
                    }
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// With bDisable set, it shows the update label, disables the place button, shows sMessage
        /// and places the label 2 px to the right of the measured message text. For example, a
        /// message at Left 10 measuring 120.6 px wide puts the label at 132 after the int cast.
        /// With bDisable clear, it undoes this only if the label is visible.
        /// </summary>
        private void EnDisWindow(string sMessage, bool bDisable)
        {
            try
            {
                if (bDisable)
                {
                    if (!PRI_oLblUpdate.Visible)
                    {
                        PRI_oLblUpdate.Visible = true;
                        PRI_oBnPlaceOrder.Enabled = false;
                    }
                    // pMessage is called only when the text changes, so repeated notifications for
                    // the same mismatch do not re-post it.
                    if (PRI_oLblMessage.Text != sMessage) pMessage(sMessage);

                    using (Graphics g = PRI_oLblMessage.CreateGraphics())
                    {
                        PRI_oLblUpdate.Left = (int)(PRI_oLblMessage.Left + g.MeasureString(sMessage, PRI_oLblMessage.Font).Width + 2);
                    }
                }
                else if (!bDisable && PRI_oLblUpdate.Visible)
                {
                    PRI_oLblUpdate.Visible = false;
                    PRI_oLblMessage.Text = string.Empty;
                    if (PRI_bOrderComplete == false) PRI_oBnPlaceOrder.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void NuOrderSizeValueChanged(object oSender, System.EventArgs oArgs)
        {
        }
        /// <summary>
        /// Colours the form from the global buy or sell colour, so the unchecked state of the buy
        /// radio counts as sell.
        /// </summary>
        private void RdBuyCheckedChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (PRI_oRdBuy.Checked)
                {
                    this.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                }
                else
                {
                    this.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Applies a newly chosen account. It does nothing while the account combo is empty.
        /// Otherwise it resolves the account key from the selected text, refreshes the ticket fee
        /// and, for user type "1", rebuilds the exchange list for the account.
        /// </summary>
        private void CbAccountCommitted(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (PRI_oComboAcc.Count == 0)
                    return;

                PRI_sAccKey = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);

                EnDisTicketFee();

                if (AppMain.PUB_oLoginDetails.sUserType == "1")
                    PopulateExchanges(GetIBId(PRI_sAccKey));

                // For a "Pattern Day Trader" account with no exchange chosen, it picks the fixed
                // exchange. If no order type is chosen either, it selects "Market" and applies
                // MarketEnDis.
                if (PRI_oCbExchange.SelectedItem == null && MainFrame.getAccountField(PRI_sAccKey, 41) == "Pattern Day Trader")
                {
                    PRI_oCbExchange.SelectedItem = "EDGX";
                    if (PRI_oCbOrderType.SelectedItem == null)
                    {
                        PRI_oCbOrderType.SelectedItem = "Market";

                        MarketEnDis();
                    }
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Shows the ticket-fee controls only for a new order on an "Equity" symbol with a "Pattern
        /// Day Trader" account. For an existing order, their visibility is left as it is.
        /// </summary>
        private void EnDisTicketFee()
        {
            try
            {
                if (PRI_bNewOrder)
                {
                    if (MainFrame.getMarketField(PRI_sToken, 29) == "Equity" && MainFrame.getAccountField(PRI_sAccKey, 41) == "Pattern Day Trader")
                    {
                        PRI_oNmTicketFee.Visible = true;
                        PRI_oLblTicketFee.Visible = true;
                    }
                    else
                    {
                        PRI_oNmTicketFee.Visible = false;
                        PRI_oLblTicketFee.Visible = false;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Handles a price spinner changing its selection. Item 1 holds the working price. If
        /// nothing is selected but text was typed, that text replaces item 1 and is selected, and
        /// the method returns. The FIRST and LAST entries step from item 1 through GetDisplayTick,
        /// ZERO sets "0", EMPTY clears the spinner, and any other selection needs no action.
        /// </summary>
        private void DuSelectedItemChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                DomainUpDown oDU = (DomainUpDown)oSender;

                string sSel;
                string sToken = string.Empty;

                if (oDU.SelectedItem != null)
                    sSel = oDU.SelectedItem.ToString();
                else
                {
                    if (oDU.Text.Trim().Length != 0)
                    {
                        if (oDU.Items.Count > 1)
                        {
                            oDU.Items[1] = oDU.Text;
                            oDU.SelectedItem = oDU.Text;
                        }
                    }
                    return;
                }

                // The touch-price spinner formats against the trigger symbol's token. When the
                // trigger fields are blank or the token is not in the market store, only EMPTY is
                // processed. Every other spinner uses PRI_sToken.
                if (oDU == PRI_oDuTouchPrice.Dm)
                {
                    if (PRI_oCbTriggerExchange.Text.Length != 0 && PRI_oCbTriggerSymbol.Text.Length != 0)
                    {
                        sToken = AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
                        if (!AppMain.PUB_oMarketStore.Contains(sToken))
                            if (sSel != EMPTY)
                                return;
                    }
                    else
                    {
                        if (sSel != EMPTY)
                            return;
                    }
                }
                else
                {
                    sToken = PRI_sToken;
                }

                if (sSel == FIRST)
                {
                    if (oDU.Items.Count > 1)
                    {
                        string sPrevPrice = oDU.Items[1].ToString();
                        PopulatePrice(oDU, GetDisplayTick(sToken, sPrevPrice, true, null));
                    }
                }
                else if (sSel == LAST)
                {
                    if (oDU.Items.Count > 1)
                    {
                        string sPrevPrice = oDU.Items[1].ToString();
                        PopulatePrice(oDU, GetDisplayTick(sToken, sPrevPrice, false, null));
                    }
                }
                else if (sSel == ZERO)
                {
                    PopulatePrice(oDU, "0");
                }
                else if (sSel == EMPTY)
                {
                    // After clearing, a single empty item is added so that index 0 can be
                    // selected.
                    DomainUpDownEx.ClearItems(oDU);
                    oDU.Items.Add(string.Empty);
                    oDU.SelectedIndex = 0;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Works like DuSelectedItemChanged, except for FIRST and LAST. When the order-price
        /// control hides its up/down buttons, those entries restore the price in item 1 unchanged
        /// instead of moving it a tick. That test reads PRI_oDuOrderPrice whichever spinner raised
        /// the event.
        /// </summary>
        private void DuManualPriceSelectedItemChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                DomainUpDown oDU = (DomainUpDown)oSender;

                string sSel;
                string sToken = string.Empty;

                if (oDU.SelectedItem != null)
                    sSel = oDU.SelectedItem.ToString();
                else
                {
                    if (oDU.Text.Trim().Length != 0)
                    {
                        if (oDU.Items.Count > 1)
                        {
                            oDU.Items[1] = oDU.Text;
                            oDU.SelectedItem = oDU.Text;
                        }
                    }
                    return;
                }

                if (oDU == PRI_oDuTouchPrice.Dm)
                {
                    if (PRI_oCbTriggerExchange.Text.Length != 0 && PRI_oCbTriggerSymbol.Text.Length != 0)
                    {
                        sToken = AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
                        if (!AppMain.PUB_oMarketStore.Contains(sToken))
                            if (sSel != EMPTY)
                                return;
                    }
                    else
                    {
                        if (sSel != EMPTY)
                            return;
                    }
                }
                else
                {
                    sToken = PRI_sToken;
                }

                if (sSel == FIRST)
                {
                    if (oDU.Items.Count > 1)
                    {
                        string sPrevPrice = oDU.Items[1].ToString();

                        if (!PRI_oDuOrderPrice.ShowUpDown)
                        {
                            PopulatePrice(oDU, sPrevPrice);
                        }
                        else
                        {
                            PopulatePrice(oDU, GetDisplayTick(sToken, sPrevPrice, true, null));
                        }
                    }
                }
                else if (sSel == LAST)
                {
                    if (oDU.Items.Count > 1)
                    {
                        string sPrevPrice = oDU.Items[1].ToString();
                        if (!PRI_oDuOrderPrice.ShowUpDown)
                        {
                            PopulatePrice(oDU, sPrevPrice);
                        }
                        else
                        {
                            PopulatePrice(oDU, GetDisplayTick(sToken, sPrevPrice, false, null));
                        }
                    }
                }
                else if (sSel == ZERO)
                {
                    PopulatePrice(oDU, "0");
                }
                else if (sSel == EMPTY)
                {
                    DomainUpDownEx.ClearItems(oDU);
                    oDU.Items.Add(string.Empty);
                    oDU.SelectedIndex = 0;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// A new duration changes the suggested size and whether the max-show quantity applies.
        /// </summary>
        private void CbOrderDurCommitted(object oSender, System.EventArgs oArgs)
        {
            try
            {
                SetSuggestedSize();
                EnDisMaxShowQty();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Ctrl+B selects transaction type 0 and Ctrl+S selects type 1, and only while that combo
        /// is visible. The modifiers must be exactly Control, so Ctrl+Shift+B is ignored.
        /// </summary>
        private void EZPlaceOrderKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (!PRI_oCbTxnType.Visible)
                    return;

                if (oArgs.Modifiers == Keys.Control)
                {
                    switch (oArgs.KeyCode)
                    {
                        case Keys.B:
                            PRI_oCbTxnType.SelectedIndex = 0;
                            break;
                        case Keys.S:
                            PRI_oCbTxnType.SelectedIndex = 1;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        

        private void TxtPOKeyDown(object oSender, KeyEventArgs oArgs)
        {
            
        }

        private void CbTxtTypeSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateSettings();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Hides the window at once by setting its opacity to zero. The close is not cancelled.
        /// </summary>
        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                this.Opacity = 0.0;
                return;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void RemoveBeforeCloseHandler()
        {
            
        }

        /// <summary>
        /// Takes the window out of the application's window list only when PRI_bRemovable is set.
        /// </summary>
        private void FrmClosed(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bRemovable)
                    AppMain.RemoveWindow(this);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void CbContractKeyDown(object oSender, KeyEventArgs oArgs)
        {
            
        }

        private void CbContractValidated(object oSender, EventArgs oArgs)
        {
            try
            {
                ValidateContract();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Re-resolves the contract typed in the combo. It first drops any dynamic subscription and
        /// clears PRI_sToken, so the token stays null until a symbol resolves. An exact match in
        /// the list is selected and loaded at once. Text not in the list, with both exchange and
        /// contract filled in, starts a lookup whose result arrives in OnSymbolSearch under
        /// "gui_get_symbol_details".
        /// </summary>
        private void ValidateContract()
        {
            try
            {
                if (PRI_bDyanamic) UndoDynamic();

                PRI_sToken = null;
                string sSymbol = PRI_oCbContract.Text;

                if (MainFrame.IsEmpty(sSymbol))
                {
                    // An empty symbol hides the ticket-fee controls, because EnDisTicketFee is not
                    // reached without a token.
                    if (PRI_oNmTicketFee.Visible)
                    {
                        PRI_oLblTicketFee.Visible = false;
                        PRI_oNmTicketFee.Visible = false;
                    }
                }

                int iIndex = PRI_oCbContract.FindStringExact(sSymbol);

                if (iIndex == -1)
                {
                    if (!MainFrame.IsEmpty(PRI_oCbExchange.Text) && !MainFrame.IsEmpty(PRI_oCbContract.Text))
                        PRI_oSymbolFinder.FindSymbol(sSymbol, PRI_oCbExchange.Text, "gui_get_symbol_details", true, false);
                }
                else
                {
                    if (PRI_oCbContract.SelectedIndex == -1)
                    {
                        PRI_oCbContract.SelectedIndex = iIndex;
                        PopulateRightSidePrices();
                        PRI_oCbContract.BackColor = System.Drawing.SystemColors.Window;
                    }
                    else
                    {
                        PopulateRightSidePrices();
                        PRI_oCbContract.BackColor = System.Drawing.SystemColors.Window;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void CbTrigContractValidated(object oSender, EventArgs oArgs)
        {
            try
            {
                ProcessTrigContract();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Resolves the trigger symbol for the touch price. Blank trigger fields clear
        /// PRI_sTrigToken and the price. Work is done only when the token differs from
        /// PRI_sTrigToken, so validating the same symbol again keeps the price. An unknown token
        /// starts a lookup under "gui_get_symbol_details_touch", whose success sets PRI_sTrigToken
        /// in OnSymbolSearch.
        /// </summary>
        private void ProcessTrigContract(string sPrice = null, bool bReSelectSymbol = true)
        {
            try
            {
                string sToken = null;
                string sSymbol = PRI_oCbTriggerSymbol.Text;
                if (PRI_oCbTriggerExchange.Text.Length != 0 && sSymbol.Length != 0)
                {
                    sToken = AppMain.generateToken(PRI_oCbTriggerExchange.Text, sSymbol);
                }
                else
                {
                    PRI_sTrigToken = null;
                    PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
                    return;
                }

                if (PRI_sTrigToken != sToken)
                {
                    MarketRecord oRec;
                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                    {
                        PRI_oSymbolFinder.FindSymbol(sSymbol, PRI_oCbTriggerExchange.Text, "gui_get_symbol_details_touch", true, false);
                        PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
                    }
                    else
                    {
                        // With bReSelectSymbol set, the list is reduced to the one symbol and a
                        // given sPrice is loaded in tick format. Without it, the touch price is
                        // emptied.
                        if (bReSelectSymbol)
                        {
                            PRI_oCbTriggerSymbol.Items.Clear();
                            PRI_oCbTriggerSymbol.Items.Add(sSymbol);
                            PRI_oCbTriggerSymbol.SelectedIndex = 0;
                            if (sPrice != null)
                            {
                                PopulatePrice(PRI_oDuTouchPrice.Dm, GetTickPrice(oRec, sPrice));
                            }
                        }
                        else
                        {
                            PopulatePrice(PRI_oDuTouchPrice.Dm, string.Empty);
                        }
                        PRI_sTrigToken = sToken;

                        PRI_oCbTriggerSymbol.BackColor = System.Drawing.SystemColors.Window;
                    }
                }
            }

            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Runs when the user edits a price, because the suggested size depends on it.
        /// </summary>
        private void OnDuTextChangedbyUser()
        {
            try
            {
                SetSuggestedSize();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Keeps the form's CloseAfter setting in step with the checkbox.
        /// </summary>
        private void ChkCloseAfterChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                this.CloseAfter = PRI_oChkCloseAfter.Checked;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Shows or hides the release-when controls together with their checkbox.
        /// </summary>
        private void ChkReleaseWCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oNmReleaseW.Visible = PRI_oChkReleaseW.Checked;
                PRI_oLblReleaseW.Visible = PRI_oChkReleaseW.Checked;
                PRI_oCbReleaseWP.Visible = PRI_oChkReleaseW.Checked;
                PRI_oDuReleaseWP.Visible = PRI_oChkReleaseW.Checked;
                PRI_oLblReleaseWP.Visible = PRI_oChkReleaseW.Checked;
                PRI_oLblReleaseWPand.Visible = PRI_oChkReleaseW.Checked;
                PRI_oLblReleaseWField.Visible = PRI_oChkReleaseW.Checked;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// The date, milliseconds and mode controls follow the checkbox only when PRI_bTAS is
        /// clear. Whenever the box is checked, a release time already in the past is moved to now.
        /// Avalanche, drip and freeze-at are unchecked, so release cannot be combined with them.
        /// </summary>
        private void ChkReleaseCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_bTAS)
                {
                    PRI_oDtRelease.Visible = PRI_oChkRelease.Checked;
                    PRI_oNmReleaseMSec.Visible = PRI_oChkRelease.Checked;
                    PRI_oLblMSec.Visible = PRI_oChkRelease.Checked;
                    PRI_oChkReleaseAt.Visible = PRI_oChkRelease.Checked;
                    PRI_oChkMode.Visible = PRI_oChkRelease.Checked;
                    PRI_oCbMode.Visible = PRI_oChkRelease.Checked;

                    PRI_oChkRelease.Select();
                    PRI_oChkRelease.Focus();
                }
                if (PRI_oChkRelease.Checked && PRI_oDtRelease.Dtp.Value < DateTime.Now) PRI_oDtRelease.Dtp.Value = DateTime.Now;
                if (PRI_oChkRelease.Checked && PRI_oChkAvalanche.Checked == true) PRI_oChkAvalanche.Checked = false;
                if (PRI_oChkRelease.Checked && PRI_oChkDrip.Checked == true) PRI_oChkDrip.Checked = false;
                if (PRI_oChkRelease.Checked && PRI_oChkFreezeAt.Checked == true) PRI_oChkFreezeAt.Checked = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void ChkCancelAtCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oDtCancelAt.Visible = PRI_oChkCancelAt.Checked;
                PRI_oNmCancelAtMsec.Visible = PRI_oChkCancelAt.Checked;
                PRI_oLblCancelAt.Visible = PRI_oChkCancelAt.Checked;

                PRI_oChkCancelAt.Select();
                PRI_oChkCancelAt.Focus();

                // A cancel time in the past is moved to now when the box is checked. For example,
                // a picker left at yesterday's value jumps to the current time.
                if (PRI_oChkCancelAt.Checked && PRI_oDtCancelAt.Dtp.Value < DateTime.Now) PRI_oDtCancelAt.Dtp.Value = DateTime.Now;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Does the same for the market-at time: it shows its controls and moves a past time up to
        /// now when checked.
        /// </summary>
        private void ChkMktAtCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oDtMktAt.Visible = PRI_oChkMktAt.Checked;
                PRI_oNmMktAtMsec.Visible = PRI_oChkMktAt.Checked;
                PRI_oLblMktAt.Visible = PRI_oChkMktAt.Checked;

                PRI_oChkMktAt.Select();
                PRI_oChkMktAt.Focus();

                if (PRI_oChkMktAt.Checked && PRI_oDtMktAt.Dtp.Value < DateTime.Now) PRI_oDtMktAt.Dtp.Value = DateTime.Now;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void DtMouseWheel(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // The mouse wheel is turned into arrow-key presses, so the picker takes focus and
                // steps its current field. Errors are swallowed.
                ((TimeControl)oSender).Dtp.Focus();
                if (oArgs.Delta > 0)
                    SendKeys.Send("{UP}");
                else
                    SendKeys.Send("{DOWN}");
            }
            catch { }
        }
        /// <summary>
        /// Receives symbol-lookup results. The context string selects which combo to update, and
        /// any other context, including null, is ignored. A null token marks the field invalid in
        /// coral and posts a message. On success, the symbol from field 1 is added to the combo if
        /// missing and selected, or the existing entry is selected when nothing is.
        /// </summary>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                // Stops a result from touching controls after the form is disposed.
                if (this.IsDisposed || this.Disposing) return;

                string sCtx = oContext as string;
                if (sCtx == null) return;

                ComboBox oBox;

                if (sCtx == "gui_get_symbol_details")
                {
                    if (sToken == null)
                    {
                        PRI_sToken = null;
                        PRI_oCbContract.BackColor = Color.LightCoral;
                        PRI_oLblDesc.Text = string.Empty;
                        if (PRI_bDyanamic)
                            UndoDynamic();
                        pMessage("Invalid Symbol..");
                        return;
                    }

                    PRI_oCbContract.BackColor = System.Drawing.SystemColors.Window;
                    oBox = PRI_oCbContract;
                    // PopulateRightSidePrices builds the token from the combo texts, not from
                    // sToken, and runs before the symbol is added and selected below.
                    PopulateRightSidePrices();
                }
                else if (sCtx == "gui_get_symbol_details_touch")
                {
                    if (sToken == null)
                    {
                        PRI_sTrigToken = null;
                        PRI_oCbTriggerSymbol.BackColor = Color.LightCoral;
                        pMessage("Invalid Symbol..");
                        return;
                    }

                    PRI_oCbTriggerSymbol.BackColor = System.Drawing.SystemColors.Window;
                    PRI_sTrigToken = sToken;
                    oBox = PRI_oCbTriggerSymbol;
                }
                else
                    return;

                MarketRecord oRec;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                    return;

                string sSymbol = oRec.Get(1);

                int iIndex = oBox.FindStringExact(sSymbol);
                if (iIndex == -1)
                {
                    oBox.Items.Add(sSymbol);
                    oBox.SelectedItem = sSymbol;
                }
                else
                {
                    if (oBox.SelectedIndex == -1)
                        oBox.SelectedIndex = iIndex;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void CbTrigExchangeValidated(object oSender, EventArgs oArgs)
        {
            try
            {
                ProcessTrigContract();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Copies the order record into the controls, the reverse of CompareOrder. If the size
        /// differs and field 92 shows a non-zero quantity, it posts "Cannot update quantity" and
        /// returns, leaving prices, order type and the lock as they were. Otherwise it ends by
        /// clearing the lock through EnDisWindow.
        /// </summary>
        private void UpdateOrder()
        {
            try
            {
                OrderRecord oRec;

                string sKey = PRI_sCurrOrdId;
                if (MainFrame.IsEmpty(sKey)) return;

                AppMain.PUB_oOrderStore.Contains(sKey, out oRec);

                string sToken = oRec.Get(40);

                string sDur = oRec.Get(28);
                if (sDur == "OC")
                    sDur = "IOC";

                if (!MainFrame.IsEmpty(sDur))
                    PRI_oCbOrderDuration.SelectedItem = sDur;

                string sVol;
                sVol = MarketDataStore.GetDisplayVolume(sToken, oRec.Get(56), false);
                if (!MainFrame.IsEmpty(sVol))
                {
                    decimal dSize = decimal.Parse(sVol);
                    if (dSize != PRI_oNuOrderSize.Value)
                    {
                        string sTotalQty = MarketDataStore.GetDisplayVolume(sToken, oRec.Get(92), false);
                        if (!MainFrame.IsEmpty(sTotalQty) && decimal.Parse(sTotalQty) != 0)
                        {
                            pMessage("Cannot update quantity");
                            return;
                        }
                        else
                            PRI_oNuOrderSize.Value = dSize;
                    }
                }
                string sPrice = oRec.Get(23);
               
                if (!MainFrame.IsEmpty(sPrice))
                {
                    string sLmtPrice = CalTick.GetInTickFormat(sToken, sPrice);
                    if (!MainFrame.IsEmpty(sLmtPrice))
                    {
                        // A selected item that is not a string counts as empty, so the limit price
                        // is reloaded in that case.
                        if (sLmtPrice != (!(PRI_oDuOrderPrice.Dm.SelectedItem is string) ? "" : PRI_oDuOrderPrice.Dm.SelectedItem.ToString()))
                            PopulatePrice(PRI_oDuOrderPrice.Dm, sLmtPrice);
                    }
                }
                
                sKey = oRec.Get(91);
                if (MainFrame.IsEmpty(sKey)) sKey = oRec.Get(40);

                // sToken is reused to hold the order-type code and then the stop price, not a
                // token.
                sToken = oRec.Get(30);
                if (!MainFrame.IsEmpty(sToken))
                {
                    sToken = GetDisplayOrderType(sToken);
                    if (!MainFrame.IsEmpty(sToken))
                    {
                        PRI_oCbOrderType.SelectedItem = sToken;
                        // OnOrderTypeCommitted runs only when the combo reports a selection after
                        // the type is assigned.
                        if (PRI_oCbOrderType.SelectedItem != null)
                            OnOrderTypeCommitted();
                    }
                }
                sToken = oRec.Get(64);
                
                if (!MainFrame.IsEmpty(sToken))
                {
                    string sStopPrice = CalTick.GetInTickFormat(sKey, sToken);
                    if (!MainFrame.IsEmpty(sStopPrice) && sStopPrice != PRI_oDuStopPrice.Dm.SelectedItem.ToString())
                        PopulatePrice(PRI_oDuStopPrice.Dm, sStopPrice);
                }
                
                EnDisWindow(null, false);
            }
            catch (Exception oEX)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEX);
            }
        }
        private void NuQtyEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                // Selects the whole quantity text on entry, so typing replaces it.
                PRI_oNuOrderSize.SelectAllText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        
        /// <summary>
        /// Returns true only for a new order whose duration is neither "FOK", "IOC" nor blank. Any
        /// exception returns false after it is logged.
        /// </summary>
        private bool EnDisMaxShowQty()
        {
            try
            {
                if (!PRI_bNewOrder) return false;

                if (PRI_oCbOrderDuration.Text == "FOK" || PRI_oCbOrderDuration.Text == "IOC" || PRI_oCbOrderDuration.Text.Length == 0)
                    return false;
                else
                    return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        private void ChkMaxShowQtyCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The quantity field follows its checkbox, and no value is reset when it is
                // hidden.
                PRI_oNmMaxShowQty.Visible = PRI_oChkMaxShowQty.Checked;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        /// <summary>
        /// Releasing the mouse on the "more" label shows or hides the extra options.
        /// </summary>
        private void LblMoreMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.ToggleMoreOptions();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
