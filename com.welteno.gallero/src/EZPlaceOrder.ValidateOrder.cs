/*
 * Sets up, clears and checks the fields of an order entry form, and copies trailing and touch
 * settings into an OrderRecord. InitEvents fills the four price drop-downs with the same entries,
 * wires their change handlers and fixes the ranges and formats of the numeric controls.
 * ResetFields, ResetOnExchangeChange and PopulateSymbols clear selections or refill combo boxes.
 * validateOrder runs its rules in a fixed order; on the first failure it writes a message through
 * pMessage, moves focus with GiveFocus and returns 0, and it returns 1 only when every rule passes
 * and, in manual mode, the user confirms. BnPlaceOrderClick checks user, connection and
 * restriction state before handing off to PlaceOrder or ModifyOrder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Editors;
using Xceed.UI;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
    {
        /// <summary>
        /// Sets up the form's controls. Each price drop-down gets the same five entries in the same
        /// order, FIRST, "0", LAST, ZERO and EMPTY, so EMPTY can later be selected by ResetFields
        /// and ResetOnExchangeChange. An exception stops the remaining setup and is only logged.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                PRI_oNuOrderSize.Nm.ValueChanged += new EventHandler(NuOrderSizeValueChanged);

                PRI_oDuOrderPrice.Dm.Items.Add(FIRST);
                PRI_oDuOrderPrice.Dm.Items.Add("0");
                PRI_oDuOrderPrice.Dm.Items.Add(LAST);
                PRI_oDuOrderPrice.Dm.Items.Add(ZERO);
                PRI_oDuOrderPrice.Dm.Items.Add(EMPTY);
                // The order price drop-down is the only one whose handler depends on PRI_bManual:
                // manual mode gets DuManualPriceSelectedItemChanged, and the other three
                // drop-downs always share DuSelectedItemChanged. The flag has to be set before
                // this runs, because the handler is chosen once here.
                if (!PRI_bManual)
                    PRI_oDuOrderPrice.Dm.SelectedItemChanged += new EventHandler(DuSelectedItemChanged);
                else
                    PRI_oDuOrderPrice.Dm.SelectedItemChanged += new EventHandler(DuManualPriceSelectedItemChanged);

                PRI_oDuReleaseWP.Dm.Items.Add(FIRST);
                PRI_oDuReleaseWP.Dm.Items.Add("0");
                PRI_oDuReleaseWP.Dm.Items.Add(LAST);
                PRI_oDuReleaseWP.Dm.Items.Add(ZERO);
                PRI_oDuReleaseWP.Dm.Items.Add(EMPTY);
                PRI_oDuReleaseWP.Dm.SelectedItemChanged += new EventHandler(DuSelectedItemChanged);

                PRI_oDuStopPrice.Dm.Items.Add(FIRST);
                PRI_oDuStopPrice.Dm.Items.Add("0");
                PRI_oDuStopPrice.Dm.Items.Add(LAST);
                PRI_oDuStopPrice.Dm.Items.Add(ZERO);
                PRI_oDuStopPrice.Dm.Items.Add(EMPTY);
                PRI_oDuStopPrice.Dm.SelectedItemChanged += new EventHandler(DuSelectedItemChanged);

                PRI_oDuTouchPrice.Dm.Items.Add(FIRST);
                PRI_oDuTouchPrice.Dm.Items.Add("0");
                PRI_oDuTouchPrice.Dm.Items.Add(LAST);
                PRI_oDuTouchPrice.Dm.Items.Add(ZERO);
                PRI_oDuTouchPrice.Dm.Items.Add(EMPTY);
                PRI_oDuTouchPrice.Dm.SelectedItemChanged += new EventHandler(DuSelectedItemChanged);


                PRI_oNuOrderSize.Nm.MapPlusMinus = true;
                PRI_oDuOrderPrice.Dm.MapPlusMinus = true;
                PRI_oDuReleaseWP.Dm.MapPlusMinus = true;
                PRI_oDuStopPrice.Dm.MapPlusMinus = true;

                // Disable pulse starts at 1 and cannot go below it.
                PRI_oNmDisablePulse.Nm.Minimum = 1;
                PRI_oNmDisablePulse.Value = 1;

                // The millisecond fields are limited to 0 to 999999 and shown with the custom
                // format "000000", which pads to six digits: 42 displays as 000042, and the
                // maximum 999999 fills the field exactly.
                PRI_oNmReleaseMSec.Nm.Minimum = 0;
                PRI_oNmReleaseMSec.Nm.Maximum = 999999;
                PRI_oNmReleaseMSec.Nm.FormatText = true;
                PRI_oNmReleaseMSec.Nm.FormatString = "000000";

                PRI_oNmCancelAtMsec.Nm.Minimum = 0;
                PRI_oNmCancelAtMsec.Nm.Maximum = 999999;
                PRI_oNmCancelAtMsec.Nm.FormatText = true;
                PRI_oNmCancelAtMsec.Nm.FormatString = "000000";

                PRI_oNmMktAtMsec.Nm.Minimum = 0;
                PRI_oNmMktAtMsec.Nm.Maximum = 999999;
                PRI_oNmMktAtMsec.Nm.FormatText = true;
                PRI_oNmMktAtMsec.Nm.FormatString = "000000";

                PRI_oNmAvReleaseMSec.Nm.Minimum = 0;
                PRI_oNmAvReleaseMSec.Nm.Maximum = 999999;
                PRI_oNmAvReleaseMSec.Nm.FormatText = true;
                PRI_oNmAvReleaseMSec.Nm.FormatString = "000000";
                PRI_oNmAvReleaseMSec.Nm.Down();

                PRI_oNmAvInterval.Nm.Minimum = 0;
                PRI_oNmAvInterval.Nm.Maximum = 999999;
                PRI_oNmAvInterval.Nm.FormatText = true;
                PRI_oNmAvInterval.Nm.FormatString = "000000";
                PRI_oNmAvInterval.Nm.Up();
                PRI_oNmAvInterval.Nm.Down();

                PRI_oNmDpStart.Nm.Minimum = 0;
                PRI_oNmDpStart.Nm.Maximum = 999999;
                PRI_oNmDpStart.Nm.FormatText = true;
                PRI_oNmDpStart.Nm.FormatString = "000000";
                PRI_oNmDpStart.Nm.Up();
                PRI_oNmDpStart.Nm.Down();

                PRI_oNmDpEnd.Nm.Minimum = 0;
                PRI_oNmDpEnd.Nm.Maximum = 999999;
                PRI_oNmDpEnd.Nm.FormatText = true;
                PRI_oNmDpEnd.Nm.FormatString = "000000";
                PRI_oNmDpEnd.Nm.Up();
                PRI_oNmDpEnd.Nm.Down();

                // Minutes range from 0 to 1439 and seconds from 0 to 59. validateOrder treats the
                // Pulse Stream interval as unset only when these two and PRI_oNmAvInterval are all
                // below 1.
                PRI_oNmAvIntervalMin.Nm.Minimum = 0;
                PRI_oNmAvIntervalMin.Nm.Maximum = 1439;

                PRI_oNmAvIntervalSec.Nm.Minimum = 0;
                PRI_oNmAvIntervalSec.Nm.Maximum = 59;

                // Ticket fee is limited to 0 to 9999 and gets no fixed-width format.
                PRI_oNmTicketFee.Nm.Minimum = 0;
                PRI_oNmTicketFee.Nm.Maximum = 9999;
            }
            catch (Exception oEx)
            {
                // The error is only logged, so the form stays usable with whatever setup finished
                // before the failure.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//InitEvents
        /// <summary>
        /// Returns the combo boxes to no selection (index -1), clears both labels, sets all four
        /// price drop-downs to EMPTY and sets order size to 0. PopulateWindowPrices runs after
        /// exchange, product, contract and order type are already cleared.
        /// </summary>
        private void ResetFields()
        {
            try
            {
                PRI_oCbExchange.SelectedIndex = -1;
                PRI_oCbProduct.SelectedIndex = -1;
                PRI_oCbContract.SelectedIndex = -1;
                PRI_oCbOrderType.SelectedIndex = -1;
                PopulateWindowPrices();
                PRI_oCbAccounts.SelectedIndex = -1;
                PRI_oCbOrderDuration.SelectedIndex = -1;

                PRI_oLblMessage.Text = string.Empty;
                PRI_oLblDesc.Text = string.Empty;
                PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
                PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
                PRI_oDuReleaseWP.Dm.SelectedItem = EMPTY;
                PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;


                // A size of 0 fails validateOrder's quantity check until the user enters a
                // positive value.
                PRI_oNuOrderSize.Value = 0;
                PRI_oNuOrderSize.SetDecimals(0, 1);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//ResetFields
        /// <summary>
        /// Rebuilds the contract list for the exchange named in PRI_oCbExchange.Text, using
        /// AppMain.PUB_oContracts, which is keyed by exchange name and holds a SortedList per
        /// exchange.
        /// </summary>
        private void PopulateSymbols()
        {
            try
            {
                // The list is cleared first, so an exchange with no entry leaves the list empty
                // instead of keeping the previous exchange's contracts.
                PRI_oCbContract.Items.Clear();

                if (!AppMain.PUB_oContracts.ContainsKey(PRI_oCbExchange.Text))
                    return;

                System.Collections.SortedList oSortedList = AppMain.PUB_oContracts[PRI_oCbExchange.Text] as System.Collections.SortedList;

                // GetByIndex walks a SortedList in key order, so contracts appear sorted by key
                // rather than in the order they were added; the values are added, not the keys.
                for (int i = 0; i < oSortedList.Count; i++)
                    PRI_oCbContract.Items.Add(oSortedList.GetByIndex(i));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//PopulateSymbols
        /// <summary>
        /// Clears the state tied to the previous exchange. Dynamic pricing is undone first, while
        /// PRI_bDyanamic still says it is active. Both tokens are then set to null, so they have to
        /// be built again for the new exchange.
        /// </summary>
        private void ResetOnExchangeChange()
        {
            try
            {
                if (PRI_bDyanamic)
                    UndoDynamic();

                PRI_sToken = null;
                PRI_sTrigToken = null;

                PRI_oCbProduct.Items.Clear();
                PRI_oCbProduct.SelectedIndex = -1;
                PRI_oLblDesc.Text = string.Empty;
                PRI_oLblMessage.Text = string.Empty;
                PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
                PRI_oDuReleaseWP.Dm.SelectedItem=EMPTY;
                PRI_oDuOrderPrice.Dm.SelectedItem=EMPTY;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//ResetOnExchangeChange

        /// <summary>
        /// Reapplies the global display options. Index 0 of the transaction type combo is buy,
        /// matching the "Buy " summary in validateOrder; any other index, including -1 when nothing
        /// is selected, gets the sell color.
        /// </summary>
        public void UpdateSettings()
        {
            try
            {
                if (PRI_oCbTxnType.SelectedIndex == 0)
                    this.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                else
                    this.BackColor = AppMain.PUB_oGlobalOptions.SellColor;

                // The text boxes take the form's new color only while they are shown; hidden ones
                // keep their old color until a later call finds them visible.
                if (PRI_oTxtAccount.Visible)
                {
                    PRI_oTxtAccount.BackColor = this.BackColor;
                    PRI_oTxtExchange.BackColor = this.BackColor;
                    PRI_oTxtDuration.BackColor = this.BackColor;
                    PRI_oTxtSymbol.BackColor = this.BackColor;
                    PRI_oTxtPriceType.BackColor = this.BackColor;
                }

                if (PRI_oTxtVenue.Visible)
                    PRI_oTxtVenue.BackColor = this.BackColor;

                PRI_oNuOrderSize.HandleMouseEnter =
                    AppMain.PUB_oGlobalOptions.HideFocusOnQty;

                // Accounts are reloaded only when Preferences.AccountChanged is set, so other
                // settings changes keep the current account list.
                if (Preferences.AccountChanged)
                    PopulateAccounts();

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//UpdateSettings
        /// <summary>
        /// Moves keyboard focus to the control that failed validation. Nothing happens if the
        /// control already has focus, which leaves any text selection inside it unchanged.
        /// Otherwise a Numeric control also gets all its text selected, so the next keystroke
        /// replaces the value.
        /// </summary>
        private void GiveFocus(Control oControl)
        {
            try
            {
                if (!oControl.Focused)
                {
                    oControl.Select();
                    oControl.Focus();

                    if (oControl is Numeric)
                        (oControl as Numeric).SelectAllText();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//GiveFocus
        /// <summary>
        /// Shows a status line in the form's message label. validateOrder writes each failure here,
        /// and BnPlaceOrderClick clears the label before each attempt. AppMain.pMessage, used
        /// elsewhere in this file, shows a dialog instead.
        /// </summary>
        private void pMessage(string sMessage)
        {
            try
            {
                PRI_oLblMessage.Text = sMessage;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//pMessage
        /// <summary>
        /// Shows the order details text right-aligned against the Cancel button.
        /// </summary>
        private void UpdateOrderDetails(string sText)
        {
            try
            {
                PRI_oLblOrderDetails.Text = sText;
                // Text is assigned before Left is computed, so a label that sizes itself to its
                // text is placed by its new width. Example: Cancel Right 500 and label width 120
                // give Left 378, which leaves the label's right edge 2 pixels inside the button's
                // right edge.
                PRI_oLblOrderDetails.Left = PRI_oBnCancel.Right - (PRI_oLblOrderDetails.Width + 2);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//UpdateOrderDetails

        /// <summary>
        /// Checks the form before an order is sent and returns 1 if it may go ahead, 0 otherwise.
        /// The first failing check writes a message, focuses the offending control and returns, so
        /// the user fixes one problem at a time. Checks inside the PRI_bNewOrder block apply only
        /// to new orders; the rest also apply to modifications. Any exception is logged and counts
        /// as a failure.
        /// </summary>
        private int validateOrder()
        {
            try
            {
                String sLogMsg;

                
                // With no account selected, normal mode fails at once. Template mode fails only
                // when no template name is set; otherwise it continues with SelectedItem still
                // null.
                if (PRI_oCbAccounts.SelectedItem == null)
                {
                    if (!PRI_bAccTemplate)
                    {
                        pMessage("Select an Account");
                        GiveFocus(PRI_oCbAccounts);
                        return 0;
                    }
                    else if (MainFrame.IsEmpty(PRI_sAccTemplate))
                    {
                        pMessage("Select an account template");
                        GiveFocus(PRI_oCbAccTemplate);
                        return 0;
                    }
                }

                if (PRI_oCbExchange.Text.Length == 0)
                {
                    pMessage("Select an Exchange for the order");
                    GiveFocus(PRI_oCbExchange);
                    return 0;
                }

                if (PRI_oCbOrderType.Text.Length == 0)
                {
                    pMessage("Select an Order Type");
                    GiveFocus(PRI_oCbOrderType);
                    return 0;
                }

                // A contract is required only while its combo box is visible.
                if (PRI_oCbContract.Visible && PRI_oCbContract.Text.Length == 0)
                {
                    pMessage("Select a Contract for the order");
                    GiveFocus(PRI_oCbContract);
                    return 0;
                }

                // The token is built once the exchange and contract checks have passed.
                String sToken = AppMain.generateToken(PRI_oCbExchange.SelectedItem.ToString(),
                                                            PRI_oCbContract.SelectedItem.ToString());

                if (PRI_bNewOrder)
                {
                    // Dynamic pricing is rejected only when the exchange fails the entitlement
                    // check and the dynamic radio button is both visible and checked.
                    if (!EntitlementInfo.ValidateExchange(PRI_oCbExchange.Text) && PRI_oRdLimDynamic.Visible && PRI_oRdLimDynamic.Checked)
                    {
                        pMessage("Dynamic pricing is not supported for the selected exchange");
                        GiveFocus(PRI_oRdLimDynamic);
                        return 0;
                    }

                    // When Release is checked, a fixed release time takes precedence, and the mode
                    // selection is checked only when Release At is off. Release checked with
                    // neither Release At nor Mode checked passes here.
                    if (PRI_oChkRelease.Checked)
                    {
                        if (PRI_oChkReleaseAt.Checked)
                        {
                            // Only a time strictly earlier than now fails. The picker value is
                            // compared with DateTime.Now without the separate millisecond field.
                            if (PRI_oDtRelease.Dtp.Value < DateTime.Now)
                            {
                                pMessage("Release time should be greater than the current time");
                                GiveFocus(PRI_oDtRelease);
                                return 0;
                            }
                        }
                        else if (PRI_oChkMode.Checked && PRI_oCbMode.SelectedItem == null)
                        {
                            pMessage("Select a release market mode");
                            GiveFocus(PRI_oChkMode);
                            return 0;
                        }
                    }

                    if (PRI_oChkCancelAt.Checked)
                    {
                        if (PRI_oDtCancelAt.Dtp.Value < DateTime.Now)
                        {
                            pMessage("Cancel time should be greater than the current time");
                            GiveFocus(PRI_oDtCancelAt);
                            return 0;
                        }

                        // Ordering against the release time applies only when a fixed release time
                        // is in use. If the pickers hold the same value, the millisecond fields
                        // decide, and equal milliseconds also fail. Example: the same picker time
                        // with 500 and 500 ms fails, and 500 and 501 passes.
                        if (PRI_oChkRelease.Checked && PRI_oChkReleaseAt.Checked)
                        {
                            if (PRI_oDtCancelAt.Dtp.Value < PRI_oDtRelease.Dtp.Value)
                            {
                                pMessage("Cancel time should be greater than the release time");
                                GiveFocus(PRI_oDtCancelAt);
                                return 0;
                            }
                            else if (PRI_oDtRelease.Dtp.Value == PRI_oDtCancelAt.Dtp.Value &&
                                     PRI_oNmReleaseMSec.Value >= PRI_oNmCancelAtMsec.Value)
                            {
                                pMessage("Cancel time should be greater than the release time");
                                GiveFocus(PRI_oNmCancelAtMsec);
                                return 0;
                            }
                        }
                    }

                    // Market At follows the same rules as Cancel At: it must not be in the past,
                    // and it must come strictly after a fixed release time, with milliseconds
                    // deciding when the picker values match.
                    if (PRI_oChkMktAt.Checked)
                    {
                        if (PRI_oDtMktAt.Dtp.Value < DateTime.Now)
                        {
                            pMessage("Market At time should be greater than the current time");
                            GiveFocus(PRI_oDtMktAt);
                            return 0;
                        }

                        if (PRI_oChkRelease.Checked && PRI_oChkReleaseAt.Checked)
                        {
                            if (PRI_oDtMktAt.Dtp.Value < PRI_oDtRelease.Dtp.Value)
                            {
                                pMessage("Market At time should be greater than the release time");
                                GiveFocus(PRI_oDtMktAt);
                                return 0;
                            }
                            else if (PRI_oDtRelease.Dtp.Value == PRI_oDtMktAt.Dtp.Value &&
                                     PRI_oNmReleaseMSec.Value >= PRI_oNmMktAtMsec.Value)
                            {
                                pMessage("Market At time should be greater than the release time");
                                GiveFocus(PRI_oNmMktAtMsec);
                                return 0;
                            }
                        }
                    }

                    // The check uses SelectedItem, so typed text that never became a selected item
                    // still counts as missing.
                    if (PRI_oChkMktWhen.Checked && PRI_oDuOrderPrice.Dm.SelectedItem == null)
                    {
                        pMessage("Limit price is required for the convert to market if touched condition");
                        GiveFocus(PRI_oChkMktWhen);
                        return 0;
                    }

                    if (PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(PRI_oCbUserTag.Text))
                    {
                        pMessage("Order Tag is empty");
                        GiveFocus(PRI_oCbUserTag);
                        return 0;
                    }

                    // Drip needs an interval of at least 1, then either a time window or a pair of
                    // market modes, depending on PRI_oRdDpTimeFrom.
                    if (PRI_oChkDrip.Checked)
                    {
                        if (PRI_oNmDpInterval.Value < 1)
                        {
                            pMessage("Drip interval should be atleast 1 second");
                            GiveFocus(PRI_oNmDpInterval);
                            return 0;
                        }

                        if (PRI_oRdDpTimeFrom.Checked)
                        {
                            if (PRI_oDtDpEnd.Dtp.Value < DateTime.Now)
                            {
                                pMessage("Drip end time should be greater than the current time");
                                GiveFocus(PRI_oDtDpEnd);
                                return 0;
                            }

                            // An end equal to the start fails, so the window must have a positive
                            // length. The end is checked against the current time; the start is
                            // not.
                            if (PRI_oDtDpEnd.Dtp.Value <= PRI_oDtDpStart.Dtp.Value)
                            {
                                pMessage("Drip end time should be greater than the start time");
                                GiveFocus(PRI_oDtDpEnd);
                                return 0;
                            }
                        }
                        else
                        {
                            if (PRI_oCbDpModeStart.Text.Length == 0)
                            {
                                pMessage("Drip start market mode not set");
                                GiveFocus(PRI_oCbDpModeStart);
                                return 0;
                            }

                            if (PRI_oCbDpModeEnd.Text.Length == 0)
                            {
                                pMessage("Drip end market mode not set");
                                GiveFocus(PRI_oCbDpModeEnd);
                                return 0;
                            }
                        }

                        // Total quantity and number of orders are checked only when their boxes
                        // are ticked.
                        if (PRI_oChkDpTotalQty.Checked && PRI_oNmDpTotalQty.Value < 1)
                        {
                            pMessage("Drip total quantity should be greater than zero");
                            GiveFocus(PRI_oNmDpTotalQty);
                            return 0;
                        }

                        if (PRI_oChkDpNumOrders.Checked && PRI_oNmDpNumOrders.Value < 1)
                        {
                            pMessage("Drip number of orders should be greater than zero");
                            GiveFocus(PRI_oNmDpNumOrders);
                            return 0;
                        }

                        // The limit price field and ticks are required only while the drip limit
                        // panel is shown.
                        if (PRI_oPnlDpLimit.Visible)
                        {
                            if (PRI_oCbDpPriceField.Text.Length == 0)
                            {
                                pMessage("Drip limit price field not set");
                                GiveFocus(PRI_oCbDpPriceField);
                                return 0;
                            }
                            if (PRI_oNmDpTicks.Value < 1)
                            {
                                pMessage("Drip limit price ticks should be greater than zero");
                                GiveFocus(PRI_oNmDpTicks);
                                return 0;
                            }
                        }
                    }

                    // Pulse Stream rules: a fixed start time, if used, must not be in the past;
                    // order count and group must each be at least 1; and the group must not exceed
                    // the login's iPulseOrderLimit.
                    if (PRI_oChkAvalanche.Checked)
                    {
                        if (PRI_oChkAvReleaseAt.Checked)
                        {
                            if (PRI_oDtAvRelease.Dtp.Value < DateTime.Now)
                            {
                                pMessage("Release time should be greater than the current time");
                                GiveFocus(PRI_oDtAvRelease);
                                return 0;
                            }
                        }

                        if (PRI_oNmAvTotOrders.Value < 1)
                        {
                            pMessage("Select a non-zero value as Pulse Stream number of orders");
                            GiveFocus(PRI_oNmAvTotOrders);
                            return 0;
                        }

                        if (PRI_oNmAvGroup.Value < 1)
                        {
                            pMessage("Select a non-zero value as Pulse Stream group");
                            GiveFocus(PRI_oNmAvGroup);
                            return 0;
                        }

                        // Example: with iPulseOrderLimit 10, a group of 10 passes and 11 fails,
                        // with the limit shown in the message.
                        if (PRI_oNmAvGroup.Value > AppMain.PUB_oLoginDetails.iPulseOrderLimit)
                        {
                            pMessage("Max Pulse Stream order limit is " + AppMain.PUB_oLoginDetails.iPulseOrderLimit);
                            GiveFocus(PRI_oNmAvGroup);
                            return 0;
                        }

                        // The interval is rejected only when all three interval fields are below
                        // 1. For example, 0 minutes and 0 seconds with a nonzero PRI_oNmAvInterval
                        // passes.
                        if (PRI_oNmAvInterval.Value < 1 && PRI_oNmAvIntervalSec.Value < 1 && PRI_oNmAvIntervalMin.Value < 1)
                        {
                            pMessage("Select a non-zero value as Pulse Stream interval");
                            GiveFocus(PRI_oNmAvIntervalMin);
                            return 0;
                        }

                        // At least one of market mode or fixed release time must be set to start
                        // the stream.
                        if (!PRI_oChkAvMode.Checked && !PRI_oChkAvReleaseAt.Checked)
                        {
                            pMessage("Select at least one Pulse Stream 'Starting at' criteria");
                            GiveFocus(PRI_oChkAvReleaseAt);
                            return 0;
                        }
                    }

                    // Only "Limit if Touched" is rejected here; every other order type falls
                    // through the switch.
                    if (PRI_oChkRelease.Checked || PRI_oChkReleaseW.Checked)
                    {
                        String sOrdType = PRI_oCbOrderType.Text;
                        switch (sOrdType)
                        {
                            case "Limit if Touched":
                                pMessage("Release At/When not supported for dynamic Limit If Touched orders");
                                GiveFocus(PRI_oChkRelease);
                                return 0;
                        }
                    }
                } // New order validation


                // From here on, the checks apply to new and modified orders alike.
                if (PRI_oChkCancelAfter.Checked && PRI_oNmCancelAfter.Value < 1)
                {
                    pMessage("Enter a non-zero value as Cancel After");
                    GiveFocus(PRI_oNmCancelAfter);
                    return (0);
                }

                if (PRI_oChkMktAfter.Checked && PRI_oNmMktAfter.Value < 1)
                {
                    pMessage("Enter a non-zero value as Market After");
                    GiveFocus(PRI_oNmMktAfter);
                    return (0);
                }

                // An order price is required unless dynamic fields can be added or an empty price
                // is allowed. In manual decimal entry only the typed text is checked. Otherwise an
                // empty SelectedItem fails only while the control is enabled and visible.
                if (!CanAddDynamicFields() && !PRI_bAllowEmptyPrice )
                {
                    if (PRI_bManual && PRI_bDecimal)
                    {
                        if (PRI_oDuOrderPrice.Dm.Text.Length == 0)
                        {
                            pMessage("Enter the Order Price");
                            GiveFocus(PRI_oDuOrderPrice);
                            return 0;
                        }
                    }
                    else if (MainFrame.IsEmpty(PRI_oDuOrderPrice.Dm.SelectedItem) && PRI_oDuOrderPrice.Enabled && PRI_oDuOrderPrice.Visible)
                    {
                        // Typed text with no selected item is reported as invalid rather than
                        // missing.
                        if(PRI_oDuOrderPrice.Dm.Text.Length > 0)
                            pMessage("Invalid Order Price");
                        else
                            pMessage("Enter the Order Price");

                        GiveFocus(PRI_oDuOrderPrice);
                        return 0;
                    }
                }

                // For both touch order types the touch price is required even when that control is
                // disabled or hidden.
                if (MainFrame.IsEmpty(PRI_oDuTouchPrice.Dm.SelectedItem))
                {
                    if (PRI_oCbOrderType.Text == "Limit if Touched" || PRI_oCbOrderType.Text == "Market if Touched")
                    {
                        pMessage("Enter the Trigger Price");
                        GiveFocus(PRI_oDuTouchPrice);
                        return 0;
                    }
                }

                // A stop price is required whenever its control is enabled and visible, whatever
                // the order type.
                if(MainFrame.IsEmpty(PRI_oDuStopPrice.Dm.SelectedItem) && PRI_oDuStopPrice.Enabled && PRI_oDuStopPrice.Visible)
                {
                    pMessage("Enter the Trigger Price");
                    GiveFocus(PRI_oDuStopPrice);
                    return 0;
                }

                if ((Decimal)PRI_oNuOrderSize.Value <= 0)
                {
                    pMessage("Enter a non-zero quantity as Order Size");
                    GiveFocus(PRI_oNuOrderSize);
                    return 0;
                }

                // GetAPIVolume gets the contract token built above. A result of the string "0" is
                // treated as below the order minimum.
                if (MarketDataStore.GetAPIVolume(sToken, PRI_oNuOrderSize.Value.ToString(), false) == "0")
                {
                    pMessage("Qty is less than the order minimum quantity");
                    GiveFocus(PRI_oNuOrderSize);
                    return 0;
                }

                if (PRI_oChkTr.Checked && PRI_oCbTrField.SelectedItem == null)
                {
                    pMessage("Select a Trailing Field");
                    GiveFocus(PRI_oCbTrField);
                    return 0;
                }

                // Max Show Qty must be positive, must not exceed Order Size and must pass the same
                // minimum check. Example: size 100 with max show 100 passes, and 101 fails.
                if (PRI_oChkMaxShowQty.Checked)
                {
                    if (PRI_oNmMaxShowQty.Value <= 0)
                    {
                        pMessage("Enter a non-zero quantity as Max Show Qty");
                        GiveFocus(PRI_oNmMaxShowQty);
                        return 0;
                    }

                    if (PRI_oNmMaxShowQty.Value > PRI_oNuOrderSize.Value)
                    {
                        pMessage("Max Show Qty cannot be greater than Order Size");
                        GiveFocus(PRI_oNmMaxShowQty);
                        return 0;
                    }

                    if (MarketDataStore.GetAPIVolume(sToken, PRI_oNmMaxShowQty.Value.ToString(), false) == "0")
                    {
                        pMessage("Max Show Qty is less than the order minimum quantity");
                        GiveFocus(PRI_oNmMaxShowQty);
                        return 0;
                    }
                }

                // Release When requires both combo boxes to have a selection (index -1 means
                // none), a price and a positive size.
                if (PRI_oChkReleaseW.Checked)
                {
                    if (PRI_oCbReleaseWP.SelectedIndex == -1)
                    {
                        pMessage("Select a Release When price field");
                        GiveFocus(PRI_oCbReleaseWP);
                        return 0;
                    }

                    if (MainFrame.IsEmpty(PRI_oDuReleaseWP.Dm.SelectedItem))
                    {
                        pMessage("Release When price is empty");
                        GiveFocus(PRI_oDuReleaseWP);
                        return 0;
                    }

                    if (PRI_oCbReleaseW.SelectedIndex == -1)
                    {
                        pMessage("Select a Release When size field");
                        GiveFocus(PRI_oCbReleaseW);
                        return 0;
                    }

                    if (PRI_oNmReleaseW.Value <= 0)
                    {
                        pMessage("Enter a non-zero quantity as Release When size");
                        GiveFocus(PRI_oNmReleaseW);
                        return 0;
                    }
                }

                if (PRI_oChkBracket.Checked && PRI_oCbBracket.SelectedItem == null)
                {
                    pMessage("Select a bracket template");
                    GiveFocus(PRI_oCbBracket);
                    return 0;
                }

                // Touch orders need all four trigger inputs, which PopulateTouchData reads later.
                if (PRI_oCbOrderType.Text == "Limit if Touched" ||
                    PRI_oCbOrderType.Text == "Market if Touched")
                {
                    if (PRI_oCbTriggerExchange.Text.Length == 0)
                    {
                        pMessage("Select a touch exchange for the order");
                        GiveFocus(PRI_oCbTriggerExchange);
                        return 0;
                    }

                    if (PRI_oCbTriggerSymbol.Text.Length == 0)
                    {
                        pMessage("Enter a touch symbol for the order");
                        GiveFocus(PRI_oCbTriggerSymbol);
                        return 0;
                    }

                    if (PRI_oCbTriggerCondition.Text.Length == 0)
                    {
                        pMessage("Select trigger condition");
                        GiveFocus(PRI_oCbTriggerCondition);
                        return 0;
                    }

                    if (PRI_oCbCompareField.Text.Length == 0)
                    {
                        pMessage("Select compare field");
                        GiveFocus(PRI_oCbCompareField);
                        return 0;
                    }
                }

                // Manual fills are confirmed last, so the dialog appears only after every other
                // check has passed. Example: transaction index 1 and size 10 give a summary that
                // starts with "Sell 10 ", followed by the contract text, the price text and the
                // account.
                if (PRI_bManual)
                {
                    sLogMsg = (PRI_oCbTxnType.SelectedIndex == 0) ? "Buy " : "Sell ";
                    sLogMsg = sLogMsg + PRI_oNuOrderSize.Value.ToString() + " ";
                    sLogMsg = sLogMsg + PRI_oCbContract.Text + " ";
                    sLogMsg = sLogMsg + PRI_oDuOrderPrice.Text + " ";
                    // SelectedItem may be null here in account-template mode, so the template
                    // name is shown instead.
                    sLogMsg = sLogMsg + "Account: " + (PRI_oCbAccounts.SelectedItem ?? PRI_sAccTemplate);

                    // Any answer other than OK cancels and returns 0 without setting a status
                    // message.
                    if (AppMain.pMessage("Entering a manual fill will alter the current position.\nAre you sure you want to enter a Manual Fill?\n\n" + sLogMsg,
                                            MessageBoxButtons.OKCancel) != DialogResult.OK)
                        return 0;
                }

                return (1);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // An exception counts as a failure, so an incomplete check never reports the order
                // as valid.
                return 0;
            }
        }//validateOrder
        /// <summary>
        /// Maps four price field display names to the codes written into orders; GetFieldDisplay
        /// does the reverse. Any other string, including one that is already a code, is returned
        /// unchanged, and a null input matches no case and comes back as null. A name round-trips:
        /// GetFieldDisplay(GetFieldAPI("Last Price")) gives "Last Price".
        /// </summary>
        public static String GetFieldAPI(String sFieldDisplay)
        {
            try
            {
                switch (sFieldDisplay)
                {
                    case "Bid Price":
                        return "22";
                    case "Offer Price":
                        return "25";
                    case "Last Price":
                        return "6";
                    case "Lean Price":
                        return "54909";
                    default:
                        return sFieldDisplay;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);                
            }
            return sFieldDisplay;
        }//GetFieldAPI
        /// <summary>
        /// The four codes go back to their display names and anything else passes through
        /// unchanged, so "Bid Price" given here stays "Bid Price".
        /// </summary>
        public static String GetFieldDisplay(String sFieldAPI)
        {
            try
            {
                switch (sFieldAPI)
                {
                    case "22":
                        return "Bid Price";
                    case "25":
                        return "Offer Price";
                    case "6":
                        return "Last Price";
                    case "54909":
                        return "Lean Price";
                    default:
                        return sFieldAPI;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);                
            }
            return sFieldAPI;
        }//GetFieldDisplay

        /// <summary>
        /// Writes trailing settings into the order only when trailing is ticked: the tick count as
        /// text, and the trailing field converted with GetFieldAPI. validateOrder has already
        /// required a selection in the trailing field combo box.
        /// </summary>
        private void PopulateTrailingData(OrderRecord oBaseOrder)
        {
            try
            {
                if (PRI_oChkTr.Checked)
                {
                    oBaseOrder.Set((int)ORDER_TAGS.TICK_TRAIL, PRI_oNmTrTicks.Nm.Value.ToString());
                    oBaseOrder.Set((int)ORDER_TAGS.TRAIL_TRIGGER_PRICE_TYPE, GetFieldAPI(PRI_oCbTrField.Text));
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//PopulateTrailingData
        /// <summary>
        /// Copies the touch trigger into the order. It returns false, after showing a dialog, when
        /// the trigger exchange and symbol give a token that is not in the market store. Exceptions
        /// are logged and also return false.
        /// </summary>
        private bool PopulateTouchData(OrderRecord oBaseOrder)
        {
            try
            {
                String sToken = AppMain.generateToken(PRI_oCbTriggerExchange.Text,
                                                      PRI_oCbTriggerSymbol.Text);
                
                MarketRecord oMarketRecord;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                {
                    AppMain.pMessage("Invalid Trigger Symbol");
                    return (false);
                }

                // For a fake market record, its real exchange, symbol and token are stored instead
                // of what the user typed.
                if (oMarketRecord.IsFake())
                {
                    oBaseOrder.Set((int)ORDER_TAGS.BP_EXCHANGE, oMarketRecord.RealExchange);
                    oBaseOrder.Set((int)ORDER_TAGS.BP_SYMBOL, oMarketRecord.RealSymbol);
                    oBaseOrder.Set((int)ORDER_TAGS.BP_TOKEN, oMarketRecord.RealToken);
                }
                else 
                {
                    oBaseOrder.Set((int)ORDER_TAGS.BP_EXCHANGE, PRI_oCbTriggerExchange.Text);
                    oBaseOrder.Set((int)ORDER_TAGS.BP_SYMBOL, PRI_oCbTriggerSymbol.Text);
                    oBaseOrder.Set((int)ORDER_TAGS.BP_TOKEN, sToken);
                }
                // The condition text is stored exactly as shown in the combo box.
                oBaseOrder.Set((int)ORDER_TAGS.BP_CONDITION, PRI_oCbTriggerCondition.Text);

                // Uses the same four codes as GetFieldAPI. Any other text leaves BP_DATA_FIELD
                // unset.
                switch (PRI_oCbCompareField.Text)
                {
                    case "Bid Price":
                        oBaseOrder.Set((int)ORDER_TAGS.BP_DATA_FIELD, "22");
                        break;
                    case "Offer Price":
                        oBaseOrder.Set((int)ORDER_TAGS.BP_DATA_FIELD, "25");
                        break;
                    case "Last Price":
                        oBaseOrder.Set((int)ORDER_TAGS.BP_DATA_FIELD, "6");
                        break;
                    case "Lean Price":
                        oBaseOrder.Set((int)ORDER_TAGS.BP_DATA_FIELD, "54909");
                        break;
                }

                return (true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return (false);
            }
        }//PopulateTouchData

        /// <summary>
        /// Handles the place button. A read-only user, a disconnected session or a restricted
        /// contract each stop the attempt with a dialog. A new order clears its id with
        /// SetOrderId(null) and goes to PlaceOrder; an existing one goes to ModifyOrder.
        /// </summary>
        private void BnPlaceOrderClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The previous status line is cleared, so only messages from this attempt remain.
                PRI_oLblMessage.Text = string.Empty;
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return;
                }

                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                {
                    AppMain.pMessage("Not connected");
                    return;
                }

                // The as-string cast gives null when the selected contract is not a string, and
                // that null is what IsOnRestrictedList receives.
                if (RestrictionInfo.IsOnRestrictedList(PRI_oCbContract.SelectedItem as string))
                {
                    AppMain.pMessage("Restricted symbol");
                    return;
                }

                if (PRI_bNewOrder)
                {
                    SetOrderId(null);
                    PlaceOrder();
                }
                else
                    ModifyOrder();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//BnPlaceOrderClick
    }//EZPlaceOrder
}
