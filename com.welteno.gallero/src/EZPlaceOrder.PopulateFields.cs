/*
 * Fills the order-entry window's combo boxes and price spinners from market, exchange and account
 * data, and switches the window between new-order, modify-order and pre-open layouts. Exchange
 * selection drives the flow: it rebuilds the exchange key, then durations, routes, venues and
 * order types, and contract or trigger selection then seeds the price fields from the market
 * store's record for that instrument. PopulatePrice is the one place that builds a price spinner's
 * item list, so every price path ends there. Every method catches its own exceptions and logs
 * them, so a failure leaves the form part-filled rather than crashing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Management;

namespace com.welteno.gallero
{
    public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
    {
        /// <summary>
        /// Rebuilds the venue list for an exchange and route and shows or hides the cover controls
        /// to match. Each listed exchange case clears the combo first, and the default case also
        /// clears it, so no old items survive. Only the first exchange case looks at the route: one
        /// route value gets eighteen entries, and the others leave the list empty. Cases that pick
        /// a default entry do so with SelectedItem, which needs the exact text of an item added
        /// just above.
        /// </summary>
        public static void PopulateVenue(string sExchange, string sRoute, ComboBox oCombo, Control oCover, Control oCover2 = null)
        {
            try
            {
                switch (sExchange)
                {
                    case "ARCA":
                        oCombo.Items.Clear();
                        switch (sRoute)
                        {
                            case "ften":
                                break;
                            case "gs":
                                oCombo.Items.Add("GS, then BRUT");
                                oCombo.Items.Add("GS, then BTRADE");
                                oCombo.Items.Add("GS, then NYSE");
                                oCombo.Items.Add("GS, then AMEX");
                                oCombo.Items.Add("GS, then ARCA");
                                oCombo.Items.Add("GS, then GS AMERICAS");
                                oCombo.Items.Add("GS, then GSEC SIGMA");
                                oCombo.Items.Add("GS, then GSEC SIGMA-X");
                                oCombo.Items.Add("GS, then Boston");
                                oCombo.Items.Add("GS, then Chicago");
                                oCombo.Items.Add("GS, then Philadelphia");
                                oCombo.Items.Add("GS, then NSX");
                                oCombo.Items.Add("GS, then TRAC");
                                oCombo.Items.Add("GS, then DATA");
                                oCombo.Items.Add("GS, then LavaFlow");
                                oCombo.Items.Add("GS, then BATS");
                                oCombo.Items.Add("GS, then EDGA");
                                oCombo.Items.Add("GS, then EDGX");
                                break;
                            default:
                                break;
                        }
                        break;
                    case "BATS":
                        oCombo.Items.Clear();
                        oCombo.Items.Add("BATS, then ARCA");
                        oCombo.Items.Add("BATS");
                        oCombo.Items.Add("BATS, then NSX");
                        oCombo.Items.Add("BATS, then EDGA");
                        oCombo.Items.Add("BATS, then BYX");
                        oCombo.Items.Add("BATS, then EDGX");
                        oCombo.Items.Add("BATS, then Boston");
                        oCombo.Items.Add("BATS, then LavaFlow");
                        oCombo.Items.Add("BATS, then Chicago");
                        oCombo.Items.Add("BATS, then NASDAQ");
                        oCombo.Items.Add("BATS, post only");
                        oCombo.Items.Add("BATS, then All");
                        oCombo.Items.Add("BATS, then All and Recycle");
                        oCombo.Items.Add("BATS, then TRAC");
                        oCombo.Items.Add("BATS, then AMEX");
                        oCombo.Items.Add("BATS, then DATA");
                        oCombo.Items.Add("BATS, then CBOE");
                        oCombo.Items.Add("BATS, then Philadelphia");
                        oCombo.Items.Add("BATS, then NYSE");
                        oCombo.SelectedItem = "BATS, then All";
                        break;
                    case "BYX":
                        oCombo.Items.Clear();
                        oCombo.Items.Add("BYX, then ARCA");
                        oCombo.Items.Add("BYX");
                        oCombo.Items.Add("BYX, then NSX");
                        oCombo.Items.Add("BYX, then EDGA");
                        oCombo.Items.Add("BYX, then BATS");
                        oCombo.Items.Add("BYX, then EDGX");
                        oCombo.Items.Add("BYX, then Boston");
                        oCombo.Items.Add("BYX, then LavaFlow");
                        oCombo.Items.Add("BYX, then Chicago");
                        oCombo.Items.Add("BYX, then NASDAQ");
                        oCombo.Items.Add("BYX, post only");
                        oCombo.Items.Add("BYX, then All");
                        oCombo.Items.Add("BYX, then All and Recycle");
                        oCombo.Items.Add("BYX, then TRAC");
                        oCombo.Items.Add("BYX, then AMEX");
                        oCombo.Items.Add("BYX, then DATA");
                        oCombo.Items.Add("BYX, then CBOE");
                        oCombo.Items.Add("BYX, then Philadelphia");
                        oCombo.Items.Add("BYX, then NYSE");
                        oCombo.SelectedItem = "BYX, then All";
                        break;
                    case "CBOE":
                        oCombo.Items.Clear();
                        oCombo.Items.Add("CBOE");
                        oCombo.Items.Add("CBOE, post only");
                        break;
                    case "CBSX":
                        oCombo.Items.Clear();
                        oCombo.Items.Add("CBSX");
                        oCombo.Items.Add("CBSX, post only");
                        break;
                    case "EDGX":
                        oCombo.Items.Clear();
                        oCombo.Items.Add("EDGX");
                        oCombo.Items.Add("EDGX, post only");
                        oCombo.Items.Add("EDGX, then All");
                        oCombo.Items.Add("EDGX, agressive");
                        oCombo.Items.Add("EDGX, super agressive");
                        oCombo.Items.Add("Route to EDGA");
                        oCombo.Items.Add("Route to CHX");
                        oCombo.Items.Add("Route to NYSE");
                        oCombo.Items.Add("Route to NYSE-ARCA");
                        oCombo.Items.Add("Route to NYSE-MKT");
                        oCombo.Items.Add("Route to NASDAQ");
                        oCombo.Items.Add("Route to NASDAQ-BX");
                        oCombo.Items.Add("Route to NASDAQ-PSX");
                        oCombo.Items.Add("Route to BATS-BYX");
                        oCombo.Items.Add("Route to BATS-BZX");
                        oCombo.SelectedItem = "EDGX, then All";
                        break;
                    default:
                        oCombo.Items.Clear();
                        break;
                }
                // Zero or one entry leaves no choice to make, so the covers are hidden. With two
                // or more they are shown, and if no default was picked above, the first entry is
                // selected. For example, a two-entry case sets no default, so index 0 is chosen
                // here.
                if (oCombo.Items.Count <= 1)
                {
                    oCover.Visible = false;
                    if (oCover2 != null)
                        oCover2.Visible = false;
                }
                else
                {
                    oCover.Visible = true;
                    if (oCover2 != null)
                        oCover2.Visible = true;
                    if (oCombo.SelectedIndex == -1)
                        oCombo.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Closes the form, logging rather than throwing if closing fails.
        /// </summary>
        private void CloseWindow()
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Refills the account list while keeping the user's current pick. The selection is read
        /// before the refill because refilling the items can reset it.
        /// </summary>
        private void PopulateAccounts()
        {
            try
            {
                string account = this.PRI_oCbAccounts.SelectedItem as string;
                this.PRI_oComboAcc.PopulateAccounts(this.PRI_oCbAccounts, null, null, null);
                if (account != null)
                {
                    // The saved account is restored only if it is still in the new list. Otherwise
                    // the selection is whatever the refill left.
                    this.PRI_oCbAccounts.SelectedItem = account;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Fills the product list with the distinct field-27 values of every market record whose
        /// field 0 equals the given exchange, then resets the price, account, order type and size
        /// fields for a fresh entry.
        /// </summary>
        private void PopulateContractProd(string sExchange)
        {
            try
            {
                MarketRecord aRec;
                string[] keys = AppMain.PUB_oMarketStore.GetKeys();
                PRI_oCbProduct.Items.Clear();
                PRI_oCbProduct.BeginUpdate();
                for (int i = 0; i < keys.Length; i++)
                {
                    // The Contains check uses the key list taken just above. FindStringExact
                    // returns -1 only when no item already has that text (it ignores case), so
                    // each product appears once even when many contracts share it.
                    if (AppMain.PUB_oMarketStore.Contains(keys[i], out aRec) &&
                        sExchange == aRec.Get(0) && this.PRI_oCbProduct.FindStringExact(aRec.Get(27)) == -1)
                        PRI_oCbProduct.Items.Add(aRec.Get(27));
                }
                // Selects the first duration only when the list has entries, since setting index 0
                // on an empty combo would throw.
                if (this.PRI_oCbOrderDuration.Items.Count > 0)
                    this.PRI_oCbOrderDuration.SelectedIndex = 0;
                PRI_oCbProduct.EndUpdate();
                // The three price spinners are set to EMPTY and enabled again, so a price left
                // from an earlier product is not carried into the new one.
                PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
                PRI_oDuOrderPrice.Enabled = true;
                PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
                PRI_oDuStopPrice.Enabled = true;
                PRI_oDuReleaseWP.Dm.SelectedItem = EMPTY;
                PRI_oDuReleaseWP.Enabled = true;
                PRI_oCbAccounts.SelectedIndex = -1;
                PRI_oCbOrderType.SelectedIndex = -1;
                // Prices are refreshed and order size set to zero only after the account and
                // order-type selections are cleared.
                PopulateWindowPrices();
                PRI_oNuOrderSize.Value = 0;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Cancel button handler that closes the form.
        /// </summary>
        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Builds PRI_sExchKey, the lookup key for this window's exchange. PopulateDurations and
        /// PopulateRoutes read it, so it must be set before they run.
        /// </summary>
        protected void SetExchKey(string sExchange)
        {
            try
            {
                // Without an IB id or an exchange no key can be built, so the key is cleared.
                // Later lookups then find nothing, and PopulateDurations returns with an empty
                // list.
                if (PRI_sIBId == null || sExchange == null)
                {
                    this.PRI_sExchKey = null;
                    return;
                }
                // The key joins the login's FCM id, PRI_sIBId and the exchange, so the same
                // exchange under another IB id gives a different key.
                string key = AppMain.generateToken(new string[]
						    {
						        AppMain.PUB_oLoginDetails.sFCMID,
						        PRI_sIBId,
						        sExchange,
						    });
                // An equal key is left as it is, so nothing changes when the same exchange is
                // chosen again.
                if (this.PRI_sExchKey == key)
                    return;
                this.PRI_sExchKey = key;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Handler for a change of exchange. It re-derives everything that depends on the exchange,
        /// in dependency order.
        /// </summary>
        private void CbExchangeSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                ResetOnExchangeChange();
                PopulateSymbols();
                // The exchange key has to be rebuilt before durations and routes are filled,
                // because both read PRI_sExchKey.
                SetExchKey(PRI_oCbExchange.Text);
                // The duration is kept if the new exchange also offers it. Otherwise the first
                // duration is selected.
                PopulateDurations(PRI_sExchKey, PRI_oCbOrderDuration, true);
                if (!PRI_bManual)
                {
                    // Routes are filled before venues because PopulateVenue takes the route
                    // combo's current text. Manual mode skips both.
                    PopulateRoutes(PRI_sExchKey, PRI_oCbRoute, PRI_oLblRoute);
                    PopulateVenue(this.PRI_oCbExchange.Text, PRI_oCbRoute.Text, PRI_oCbVenue, PRI_oCbVenue2, false);
                }
                // Order types are rebuilt only outside manual and pre-open (TAS) mode, so those
                // modes keep the order types they already have.
                if (!PRI_bManual && !PRI_bTAS)
                    PopulatePriceTypes();
                EnDisVenue();
                // Makes sure a duration is selected after the exchange changes.
                if (PRI_oCbOrderDuration.SelectedIndex == -1)
                    PRI_oCbOrderDuration.SelectedIndex = 0;
                // A contract typed before the exchange changed is checked again against the new
                // exchange.
                if (PRI_oCbContract.Text.Length > 0)
                    ValidateContract();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Replaces the order-type list with the one for the current exchange and keeps the user's
        /// order type if the new list still has it. Every list starts with the same six basic
        /// types; some exchanges add more: seven, nine, ten or seventeen entries in all.
        /// </summary>
        private void PopulatePriceTypes()
        {
            try
            {
                object[] priceOrderTypes;
                // The current order type is read before the items are cleared, because clearing
                // drops the selection.
                string sTemp = this.PRI_oCbOrderType.Text;
                switch (this.PRI_oCbExchange.Text)
                {
                    case "SGX":
                    case "OSE":

                        priceOrderTypes = new object[]
								{
									"Limit",
									"Market",
									"Stop Limit",
									"Stop Market",
									"Limit if Touched",
									"Market if Touched",
									"Market to Limit",
								};
                        break;
                    case "BATS":
                    case "BYX":

                        priceOrderTypes = new object[]
								{
									"Limit",
									"Market",
									"Stop Limit",
									"Stop Market",
									"Limit if Touched",
									"Market if Touched",
									"Peg to NBBO Market",
									"Peg to NBBO Inside",
									"Peg to NBBO Midpoint",
									"Peg to NBBO Alternate Midpoint",
								};
                        break;
                    case "EDGX":
                        priceOrderTypes = new object[]
								{
									"Limit",
									"Market",
									"Stop Limit",
									"Stop Market",
									"Limit if Touched",
									"Market if Touched",
									"Peg to NBBO Market",
									"Peg to NBBO Inside",
									"MidPoint Match",
									"Intermarket Sweep",
									"Listing Market Open",
									"Listing Market Close",
									"Multiple Price Adjust",
									"Hidden",
									"Hide Not Slide",
                                    "Price Adjust",
                                    "Cancel Back"
								};
                        break;
                    case "ARCA":
                        priceOrderTypes = new object[]
								{
									"Limit",
									"Market",
									"Stop Limit",
									"Stop Market",
									"Limit if Touched",
									"Market if Touched",
									"Peg to NBBO Market",
									"Peg to NBBO Inside",
									"Peg to NBBO Midpoint",
								};
                        break;
                    default:
                        priceOrderTypes = new object[]
								{
									"Limit",
									"Market",
									"Stop Limit",
									"Stop Market",
									"Limit if Touched",
									"Market if Touched"
								};
                        break;
                }
                this.PRI_oCbOrderType.Items.Clear();
                this.PRI_oCbOrderType.Items.AddRange(priceOrderTypes);
                // If the old type is not in the new list, for example one of the extra types after
                // switching to an exchange with only the basic six, nothing ends up selected.
                this.PRI_oCbOrderType.SelectedItem = sTemp;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Fills a duration combo from the exchange record found under sExchKey. With
        /// bKeepSelection it restores the previous text or, failing that, selects the first entry.
        /// </summary>
        public static void PopulateDurations(string sExchKey, ComboBox oCombo, bool bKeepSelection = false)
        {
            try
            {
                ExchangeRecord aRec;
                List<string> lstDurations;
                string currDursValue = null;
                // The current text is captured before the clear below wipes it.
                if (bKeepSelection)
                    currDursValue = oCombo.Text;
                oCombo.Items.Clear();
                // A null key leaves the list empty with nothing selected, even when bKeepSelection
                // is set.
                if (sExchKey == null)
                    return;
                // If no exchange record matches the key, the list stays empty and the fallback
                // below has nothing to select.
                if (AppMain.PUB_oExchangeStore.Contains(sExchKey, out aRec))
                {
                    lstDurations = aRec.PUB_oDurations;
                    for (int i = 0; i < lstDurations.Count; i++)
                    {
                        oCombo.Items.Add(lstDurations[i]);
                    }

                }
                if (bKeepSelection)
                {
                    if (!string.IsNullOrEmpty(currDursValue))
                    {
                        // Restores the earlier duration. If that text is not in the new list, the
                        // selection stays null.
                        oCombo.SelectedItem = currDursValue;
                    }
                    // Example: the previous duration is missing from the new three-item list, so
                    // SelectedItem is null and index 0 is chosen. An empty list is left without a
                    // selection.
                    if ((oCombo.SelectedItem == null) && (oCombo.Items.Count > 0))
                        oCombo.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Puts the current order id into the title and relabels the submit button. The ampersand
        /// makes M its keyboard mnemonic.
        /// </summary>
        public void UpdateModifyOrderTitle()
        {
            try
            {
                this.Text = "Modify Order " + PRI_sCurrOrdId;
                PRI_oBnPlaceOrder.Text = "&Modify Order";
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Switches the form to modify mode. It renames the form and button and locks side,
        /// exchange, product, contract, order type and account, which cannot change on an existing
        /// order.
        /// </summary>
        public void ModifyOrderControls()
        {

            try
            {
                this.Text = "Modify Order " + PRI_sCurrOrdId;
                PRI_oBnPlaceOrder.Text = "&Modify Order";
                PRI_oRdBuy.Enabled = false;
                PRI_oRdSell.Enabled = false;
                PRI_oCbExchange.Enabled = false;
                PRI_oCbProduct.Enabled = false;
                PRI_oCbContract.Enabled = false;
                PRI_oCbOrderType.Enabled = false;
                PRI_oPnlLim.Visible = false;
                // Collapses the extra options area and resizes the form before the other
                // modify-only controls are hidden.
                DisableMoreOptions();
                PRI_oLblTicketFee.Visible = false;
                PRI_oNmTicketFee.Visible = false;
                PRI_oLblVenue.Visible = false;
                PRI_oCbVenue2.Visible = false;
                PRI_oCbVenue.Visible = false;
                // The stop price stays editable only for the two stop order types. For all other
                // types it is locked.
                if (PRI_oCbOrderType.Text != "Stop Limit" && PRI_oCbOrderType.Text != "Stop Market")
                {
                    PRI_oDuStopPrice.Enabled = false;
                }
                PRI_oCbTrField.Enabled = false;
                PRI_oChkTr.Enabled = false;
                // The trailing checkbox stays visible but disabled when it was checked, so the
                // user can still see the setting. Otherwise it is hidden.
                if (!PRI_oChkTr.Checked)
                {
                    PRI_oChkTr.Visible = false;
                }
                PRI_oCbAccounts.Enabled = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shrinks the main group box to end 10 pixels below the "more" label and hides that label,
        /// so the extra options cannot be opened. If they are open they are closed first, and then
        /// the form height is adjusted.
        /// </summary>
        private void DisableMoreOptions()
        {
            try
            {
                this.PRI_oMainGrpBox.Height = this.PRI_oLblMore.Bottom + 10;
                PRI_oLblMore.Visible = false;
                if (this.PRI_bMoreVisible)
                    ToggleMoreOptions();
                AdjustHeight();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Pre-open variant of DisableMoreOptions. It leaves 30 pixels instead of 10 below the
        /// "more" label, then moves the bracket controls and the TAS-at controls from the options
        /// area into that space.
        /// </summary>
        private void DisableMoreOptionsTAS()
        {
            try
            {
                this.PRI_oMainGrpBox.Height = this.PRI_oLblMore.Bottom + 30;
                PRI_oLblMore.Visible = false;
                if (this.PRI_bMoreVisible)
                    ToggleMoreOptions();
                AdjustHeight();
                // newLeft adds the options panel's Left to the checkbox's Left, so the checkbox
                // keeps the horizontal place it had inside the panel. The bracket combo lines up
                // with the order size field, and the config button sits 2 pixels to the right of
                // the combo.
                int newLeft = this.PRI_oPnlMore.Left + this.PRI_oChkBracket.Left;
                int newLeft2 = this.PRI_oNuOrderSize.Left;
                int newLeft3 = this.PRI_oNuOrderSize.Left + this.PRI_oCbBracket.Width + 2;
                int newTop = this.PRI_oLblMore.Top + 8;
                // Adding each control to the main group box's Controls moves it out of its current
                // parent, which keeps it visible while the options panel stays collapsed.
                this.PRI_oMainGrpBox.Controls.Add(this.PRI_oChkBracket);
                this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbBracket);
                this.PRI_oMainGrpBox.Controls.Add(this.PRI_oBnBracketConfig);
                // All three bracket controls take the order price's tab index, so tabbing reaches
                // them near the price field.
                this.PRI_oChkBracket.TabIndex = this.PRI_oDuOrderPrice.TabIndex;
                this.PRI_oCbBracket.TabIndex = this.PRI_oDuOrderPrice.TabIndex;
                this.PRI_oBnBracketConfig.TabIndex = this.PRI_oDuOrderPrice.TabIndex;
                // With the label's Top at 200, newTop is 208, so the checkbox goes to y 220, the
                // combo to 216 and the button to 215. The offsets line up the different control
                // heights.
                this.PRI_oChkBracket.Location = new Point(newLeft, newTop + 4 + 8);
                this.PRI_oCbBracket.Location = new Point(newLeft2, newTop + 8);
                this.PRI_oBnBracketConfig.Location = new Point(newLeft3, newTop - 1 + 8);
                //move tasat dropdown visible
                this.PRI_oChkTasAt.Left = this.PRI_oChkBracket.Left;
                // The TAS-at controls move down relative to where they are now, so each call of
                // this method moves them another 8 pixels.
                this.PRI_oChkTasAt.Top = this.PRI_oChkTasAt.Top + 8;
                this.PRI_oCbTasAt.Left = newLeft2;
                this.PRI_oCbTasAt.Top = this.PRI_oCbTasAt.Top + 8;
                this.PRI_oCbTasAt.Visible = true;
                this.PRI_oChkTasAt.Visible = true;
                // The TAS-at list has one entry, "Pre-Open", which is selected.
                this.PRI_oCbTasAt.Items.Clear();
                this.PRI_oCbTasAt.Items.Add("Pre-Open");
                this.PRI_oCbTasAt.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Factory for a modify-order window: it builds the form with both constructor flags false
        /// and sets ModifyWindow. It returns null if that fails, so callers must check for null.
        /// </summary>
        public static EZPlaceOrder GetNewModifyOrderWindow()
        {
            try
            {
                var oNewWin = new EZPlaceOrder(false, false);
                oNewWin.ModifyWindow = true;
                return (oNewWin);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Switches the form to the pre-open order layout: it sets the title and moves the bracket
        /// and TAS-at controls into the main area.
        /// </summary>
        public void TASControls()
        {
            try
            {
                this.Text = "Place Pre-Open Order";
                DisableMoreOptionsTAS();

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Puts the form back into new-order mode. It empties product, contract and duration lists,
        /// restores titles, clears the exchange and prices, and enables every control that
        /// ModifyOrderControls disabled.
        /// </summary>
        public void RefreshControls()
        {
            try
            {
                PRI_oCbProduct.Items.Clear();
                PRI_oCbContract.Items.Clear();
                PRI_oCbOrderDuration.Items.Clear();
                this.Text = "Place Order";
                PRI_oBnPlaceOrder.Text = "&Place Order";
                ResetFields();
                PRI_oCbExchange.SelectedIndex = -1;
                PRI_oCbExchange.Enabled = true;
                PRI_oCbProduct.Enabled = true;
                PRI_oCbContract.Enabled = true;
                PRI_oCbAccounts.Enabled = true;
                PRI_oCbOrderDuration.Enabled = true;
                PRI_oCbOrderType.Enabled = true;
                PRI_oRdBuy.Enabled = true;
                // Buy is checked by default, and the form background is set to the buy colour from
                // the global options to match.
                PRI_oRdBuy.Checked = true;
                BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                PRI_oRdSell.Enabled = true;
                PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
                PRI_oDuOrderPrice.Enabled = true;
                PRI_oDuReleaseWP.Dm.SelectedItem = EMPTY;
                PRI_oDuReleaseWP.Enabled = true;
                PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
                PRI_oDuStopPrice.Enabled = true;
                PRI_oCbAccounts.SelectedIndex = -1;
                PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
                this.PRI_oCbTrField.Enabled = true;
                this.PRI_oChkTr.Enabled = true;
                // The trailing checkbox is enabled but hidden again until something else shows it.
                this.PRI_oChkTr.Visible = false;
                this.PRI_oLblMessage.Text = string.Empty;
                this.PRI_oLblDesc.Text = string.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns the price one tick away from sPrice, up or down according to bPositive,
        /// formatted for the instrument. It returns an empty string when the price or token is
        /// empty or no tick could be computed.
        /// </summary>
        public static string GetDisplayTick(string sToken, string sPrice, bool bPositive, MarketRecord oMktData = null)
        {
            try
            {
                const int interval = 1;
                List<string> lstSRT;
                if (sPrice.Length == 0 || MainFrame.IsEmpty(sToken))
                    return (string.Empty);
                // CalTick produces the list of prices stepped from sPrice. With interval 1, only
                // the first entry is needed.
                CalTick.GetTicksFromTick(sToken, interval, sPrice, bPositive, out lstSRT, oMktData);
                if (lstSRT == null || lstSRT.Count < interval)
                    return (string.Empty);
                return (lstSRT[0]);
            }
            catch
            {
                // On any failure the caller gets back the price it passed in, unless that was
                // empty.
                if (!MainFrame.IsEmpty(sPrice))
                    return (sPrice);
                return (string.Empty);
            }
        }

        /// <summary>
        /// Seeds the order, release and stop price spinners from the market record of the selected
        /// exchange and contract. The order type decides which spinners get a price.
        /// </summary>
        private void PopulatePriceToControls()
        {
            try
            {
                // Without both an exchange and a contract there is no market key, so the fields
                // are left untouched.
                if (this.PRI_oCbContract.Text.Length == 0 || PRI_oCbExchange.Text.Length == 0)
                    return;
                // The cached last price and all three spinners are cleared first, so a type that
                // sets no price, such as Market if Touched, leaves them EMPTY and not stale.
                PRI_sLastPrice = null;
                this.PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
                this.PRI_oDuReleaseWP.Dm.SelectedItem = EMPTY;
                this.PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
                string key = AppMain.generateToken(PRI_oCbExchange.Text, PRI_oCbContract.Text);
                MarketRecord recMD;
                if (AppMain.PUB_oMarketStore.Contains(key, out recMD))
                {
                    string sPrice, sPrice2;
                    // The record field used depends on the transaction type: index 0 reads field 6
                    // and any other index reads field 4. The raw value is kept in sPrice2 for the
                    // Manual Fill conversion.
                    if (this.PRI_oCbTxnType.SelectedIndex == 0)
                    {
                        sPrice2 = recMD.Get(6);
                        sPrice = GetTickPrice(recMD, sPrice2);
                    }
                    else
                    {
                        sPrice2 = recMD.Get(4);
                        sPrice = GetTickPrice(recMD, sPrice2);
                    }
                    switch (this.PRI_oCbOrderType.Text)
                    {
                        case "Peg to NBBO Alternate Midpoint":
                        case "Peg to NBBO Midpoint":
                        case "Peg to NBBO Inside":
                        case "Peg to NBBO Market":

                            // Pegged types take their price from the market, so the order and
                            // release spinners get an empty entry selected in place of a number.
                            PopulatePrice(this.PRI_oDuOrderPrice.Dm, "");
                            PopulatePrice(this.PRI_oDuReleaseWP.Dm, "");
                            break;
                        case "MidPoint Match":
                        case "Intermarket Sweep":
                        case "Listing Market Open":
                        case "Listing Market Close":
                        case "Multiple Price Adjust":
                        case "Hidden":
                        case "Hide Not Slide":
                        case "Price Adjust":
                        case "Single Re-Price":
                        case "Cancel Back":
                            PopulatePrice(this.PRI_oDuOrderPrice.Dm, sPrice);
                            PopulatePrice(this.PRI_oDuReleaseWP.Dm, sPrice);
                            break;
                        // C# does not care where the default label sits, so this branch handles
                        // every order type not named in the other cases, for example Limit.
                        default:
                            PopulatePrice(this.PRI_oDuOrderPrice.Dm, sPrice);
                            PopulatePrice(this.PRI_oDuReleaseWP.Dm, sPrice);
                            break;
                        case "Manual Fill":
                            // In decimal mode the raw field is converted with GetInQFormat in
                            // place of the tick-formatted price. If the result is empty, the order
                            // price stays EMPTY from the reset above. The release spinner gets the
                            // converted value either way, because sPrice was reassigned.
                            if (PRI_bDecimal)
                            {
                                sPrice = CalTick.GetInQFormat(key, sPrice2, "");
                                if (sPrice.Length > 0)
                                    PopulatePrice(this.PRI_oDuOrderPrice.Dm, sPrice);
                            }
                            else
                                PopulatePrice(this.PRI_oDuOrderPrice.Dm, sPrice);
                            PopulatePrice(this.PRI_oDuReleaseWP.Dm, sPrice);
                            break;
                        // Stop Limit needs a limit and a stop price, so all three spinners are
                        // seeded with the same market price.
                        case "Stop Limit":
                            PopulatePrice(this.PRI_oDuOrderPrice.Dm, sPrice);
                            PopulatePrice(this.PRI_oDuReleaseWP.Dm, sPrice);
                            PopulatePrice(this.PRI_oDuStopPrice.Dm, sPrice);
                            break;
                        case "Limit if Touched":
                            PopulatePrice(this.PRI_oDuOrderPrice.Dm, sPrice);
                            PopulatePrice(this.PRI_oDuReleaseWP.Dm, sPrice);
                            break;
                        // Stop Market has no limit price, so only the stop and release spinners
                        // are seeded.
                        case "Stop Market":
                            PopulatePrice(this.PRI_oDuStopPrice.Dm, sPrice);
                            PopulatePrice(this.PRI_oDuReleaseWP.Dm, sPrice);
                            break;
                        case "Market if Touched":
                        case "":
                            break;
                    }
                    // UpdateDynamic runs only when a market record was found. With no record, the
                    // spinners stay EMPTY.
                    UpdateDynamic();
                }

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Seeds the touch price spinner from the trigger instrument's market record, but only for
        /// the two touched order types.
        /// </summary>
        private void PopulateTouchPrice()
        {
            try
            {
                if (this.PRI_oCbTriggerExchange.Text.Length == 0 || PRI_oCbTriggerSymbol.Text.Length == 0)
                    return;
                string key = AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
                // When the trigger token is unchanged and the touch price already holds a real
                // value (not null, empty or EMPTY), the user's entry is kept and nothing is
                // reloaded.
                if (PRI_sTrigToken == key &&
                    (this.PRI_oDuTouchPrice.Dm.SelectedItem as string) != string.Empty &&
                    (this.PRI_oDuTouchPrice.Dm.SelectedItem as string) != EMPTY &&
                    this.PRI_oDuTouchPrice.Dm.SelectedItem != null)
                    return;
                // The touch price is cleared before the lookup, so a missing record or a
                // non-touched order type leaves it EMPTY.
                this.PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
                MarketRecord recMD;
                if (AppMain.PUB_oMarketStore.Contains(key, out recMD))
                {
                    string sPrice;
                    // Uses the same rule as the order price: field 6 for transaction type index 0
                    // and field 4 otherwise.
                    if (this.PRI_oCbTxnType.SelectedIndex == 0)
                        sPrice = GetTickPrice(recMD, recMD.Get(6));
                    else
                        sPrice = GetTickPrice(recMD, recMD.Get(4));
                    switch (this.PRI_oCbOrderType.Text)
                    {
                        case "Limit if Touched":
                            PopulatePrice(this.PRI_oDuTouchPrice.Dm, sPrice);
                            break;
                        case "Market if Touched":
                            PopulatePrice(this.PRI_oDuTouchPrice.Dm, sPrice);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Refills the trigger-condition, compare-field and release combos with fixed choices. The
        /// release-price combo defaults to its second entry, Offer Price, and the release-size
        /// combo is left without a selection.
        /// </summary>
        private void PopulateTouchFields()
        {
            try
            {
                this.PRI_oCbTriggerCondition.Items.Clear();
                this.PRI_oCbCompareField.Items.Clear();
                this.PRI_oCbTriggerCondition.Items.AddRange(COMPFIELDS);
                this.PRI_oCbCompareField.Items.Add("Bid Price");
                this.PRI_oCbCompareField.Items.Add("Offer Price");
                this.PRI_oCbCompareField.Items.Add("Last Price");
                this.PRI_oCbCompareField.Items.Add("Lean Price");
                this.PRI_oCbReleaseW.Items.Clear();
                this.PRI_oCbReleaseW.Items.Add("Bid Size");
                this.PRI_oCbReleaseW.Items.Add("Offer Size");
                this.PRI_oCbReleaseWP.Items.Clear();
                this.PRI_oCbReleaseWP.Items.Add("Bid Price");
                this.PRI_oCbReleaseWP.Items.Add("Offer Price");
                this.PRI_oCbReleaseWP.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sets up the trailing, limit-offset and stop-offset controls. Each field combo defaults
        /// to Last Price. Trailing ticks range from 1 to 9999, while the two offsets range from
        /// -9999 to 9999, so they can lie on either side of the market.
        /// </summary>
        private void PopulateTrailFields()
        {
            try
            {
                this.PRI_oCbTrField.Items.Clear();
                this.PRI_oCbTrField.Items.Add("Bid Price");
                this.PRI_oCbTrField.Items.Add("Offer Price");
                this.PRI_oCbTrField.Items.Add("Last Price");
                this.PRI_oCbTrField.SelectedItem = "Last Price";
                this.PRI_oNmTrTicks.Nm.Minimum = 1;
                this.PRI_oNmTrTicks.Nm.Maximum = 9999;
                this.PRI_oCbLimPriceField.Items.Clear();
                PRI_oCbLimPriceField.Items.Add("Bid Price");
                PRI_oCbLimPriceField.Items.Add("Offer Price");
                PRI_oCbLimPriceField.Items.Add("Last Price");
                PRI_oCbLimPriceField.SelectedItem = "Last Price";
                PRI_oNmLimTicks.Nm.Minimum = -9999;
                PRI_oNmLimTicks.Nm.Maximum = 9999;
                // These are += subscriptions, so each call of this method adds another handler,
                // and Nm_ValueChanged then runs once for every call made.
                PRI_oNmLimTicks.Nm.ValueChanged += new EventHandler(Nm_ValueChanged);
                this.PRI_oCbStpPriceField.Items.Clear();
                this.PRI_oCbStpPriceField.Items.Add("Bid Price");
                this.PRI_oCbStpPriceField.Items.Add("Offer Price");
                this.PRI_oCbStpPriceField.Items.Add("Last Price");
                this.PRI_oCbStpPriceField.SelectedItem = "Last Price";
                this.PRI_oNmStpTicks.Nm.Minimum = -9999;
                this.PRI_oNmStpTicks.Nm.Maximum = 9999;
                this.PRI_oNmStpTicks.Nm.ValueChanged += new EventHandler(Nm_ValueChanged);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// When a limit or stop tick offset changes, the cached last price is dropped so that
        /// RevalidateFreeze and UpdateDynamic work from fresh values.
        /// </summary>
        private void Nm_ValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_sLastPrice = null;
                RevalidateFreeze();
                UpdateDynamic();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Lists every key of the order user-tag store in the tag combo. The keys are copied into
        /// an array first so they can be added in one AddRange.
        /// </summary>
        private void PopulateUserTags()
        {
            try
            {
                PRI_oCbUserTag.Items.Clear();
                string[] keys = new string[OrderStore.PUB_oOrderUserTags.Count];
                OrderStore.PUB_oOrderUserTags.Keys.CopyTo(keys, 0);
                PRI_oCbUserTag.Items.AddRange(keys);
                // Setting Sorted after the items are added sorts the items already in the list.
                PRI_oCbUserTag.Sorted = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sets up the drip controls. Ticks, interval, total quantity and number of orders each
        /// range from 1 to 9999, and the start and end mode combos are filled through
        /// PopulateMktMode.
        /// </summary>
        private void PopulateDripFields()
        {
            try
            {
                this.PRI_oCbDpPriceField.Items.Clear();
                this.PRI_oCbDpPriceField.Items.Add("Bid Price");
                this.PRI_oCbDpPriceField.Items.Add("Offer Price");
                this.PRI_oCbDpPriceField.Items.Add("Last Price");
                this.PRI_oNmDpTicks.Nm.Minimum = 1;
                this.PRI_oNmDpTicks.Nm.Maximum = 9999;
                this.PRI_oNmDpInterval.Nm.Minimum = 1;
                this.PRI_oNmDpInterval.Nm.Maximum = 9999;
                this.PRI_oNmDpTotalQty.Nm.Minimum = 1;
                this.PRI_oNmDpTotalQty.Nm.Maximum = 9999;
                this.PRI_oNmDpNumOrders.Nm.Minimum = 1;
                this.PRI_oNmDpNumOrders.Nm.Maximum = 9999;
                PopulateMktMode(this.PRI_oCbDpModeStart);
                PopulateMktMode(this.PRI_oCbDpModeEnd);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Rebuilds a price spinner as five entries, FIRST, the price, LAST, ZERO and EMPTY, and
        /// selects the price. Passing an empty sPrice selects an empty entry, which is how the
        /// pegged types show no price.
        /// </summary>
        public static void PopulatePrice(DomainUpDown oUpDown, string sPrice)
        {
            try
            {
                // The spinner is moved to EMPTY before its items are cleared, so the old value is
                // not left selected while the list is rebuilt.
                oUpDown.SelectedItem = EMPTY;
                DomainUpDownEx.ClearItems(oUpDown);
                oUpDown.Items.Add(FIRST);
                oUpDown.Items.Add(sPrice);
                oUpDown.Items.Add(LAST);
                oUpDown.Items.Add(ZERO);
                oUpDown.Items.Add(EMPTY);
                oUpDown.SelectedItem = sPrice;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// The sender's background is reset to the normal window colour before the contract's
        /// prices are loaded.
        /// </summary>
        private void CbContSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                ((Control)oSender).BackColor = SystemColors.Window;
                AfterContractSelected();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// A new trigger symbol reloads the touch price. PopulateTouchPrice does nothing while the
        /// trigger exchange is still empty.
        /// </summary>
        private void CbTrigSymSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PopulateTouchPrice();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs after a contract is chosen. The order-entry price fields are filled first, then the
        /// side price display.
        /// </summary>
        private void AfterContractSelected()
        {
            try
            {
                PopulatePriceToControls();
                PopulateRightSidePrices();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
