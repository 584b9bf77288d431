/*
 * Copies the settings edited on this form into a GlobalOptions instance and handles the form's
 * Apply, OK and Cancel buttons. The Validate methods read the loss, balance and threshold
 * controls, show a message for the first bad entry and return false. ApplyPreferences copies
 * almost every control into the options object, and SetMaxAllLoss, SetAccBalance and
 * SetNetOpenValue write each limit band's From and To bounds as typed. ApplyPreferences and the
 * first two setters write some of the same limit properties, so whichever runs later decides the
 * stored values. Every method catches its own exceptions and logs them through
 * AppMain.PUB_oCommonFuns.addToLog instead of rethrowing.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using Xceed.Grid;
using AxSTOCKCHARTXLib;

namespace com.welteno.gallero
{
	public partial class Preferences : KeyForm
	{
        #region Button Event Handlers
        /************** Button Event Handlers *********************/
        //============================================================
        private void BnApplyClick(object oSender, EventArgs oArgs)
        {
            // Apply is disabled only after ApplySettings returns. If ApplySettings throws, the
            // disabling line is skipped and the button stays enabled, so a later OK click applies
            // again.
            try
            {
                ApplySettings();
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception e)
            {
                // The exception is logged rather than shown, and the form stays open.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        //============================================================
        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Settings are rolled back only when PRI_bApplied is set. Without it, Cancel just
                // closes the window and leaves the options as they are.
                if (PRI_bApplied)
                {
                    CancelSettings();
                }
                // Close runs only when CancelSettings finished without throwing. On an exception
                // the form stays open and the error goes to the log.
                Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        //============================================================
        private void BnOKClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The Apply button's Enabled state marks edits that have not been applied. After a
                // successful Apply click it is false, so OK only closes and does not apply the
                // same values a second time.
                if (PRI_oBnApply.Enabled)
                {
                    ApplySettings();
                }
                Close();
            }
            catch (Exception e)
            {
                // A throw from ApplySettings skips Close, so the dialog stays open after the error
                // is logged.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /************** End of Button Event Handlers **************/
        #endregion

        #region Privates
        /********************* Privates *********************/
        private bool ValidateMaxAllLossLimits()
        {
            // Checks the three loss bands (HighLoss, Moderate, Profit) and returns true only when
            // each band's To is not below its From. The first failing check shows a message and
            // returns false. Any unexpected exception is logged and also returns false, but shows
            // no message.
            try
            {
                double dHighLossFrom;

                if (string.Compare(PRI_oTxtHighLossFrom.Text.Trim(), "-infinity", true) == 0)
                {
                    dHighLossFrom = double.NegativeInfinity;
                }
                else
                {
                    try
                    {
                        dHighLossFrom = Convert.ToDouble(PRI_oTxtHighLossFrom.Text);
                    }
                    catch
                    {
                        AppMain.pMessage("Invalid quantity entered as %Max Allowable Loss HighLoss From");
                        return false;
                    }
                }
                // These four bounds come from numeric controls rather than free text, so they need
                // no keyword handling. A conversion failure here falls to the outer catch, which
                // logs it and returns false with no message to the user.
                double dHighLossTo = Convert.ToDouble(PRI_oNmHighLossTo.Value);
                double dModerateFrom = Convert.ToDouble(PRI_oNmModerateFrom.Value);
                double dModerateTo = Convert.ToDouble(PRI_oNmModerateTo.Value);
                double dProfitFrom = Convert.ToDouble(PRI_oNmProfitFrom.Value);

                double dProfitTo;
                // The upper bound accepts either "infinity" or "+infinity", case-insensitively.
                // The lower bound accepts only the signed "-infinity" spelling.
                if (string.Compare(PRI_oTxtProfitTo.Text.Trim(), "infinity", true) == 0 ||
                    string.Compare(PRI_oTxtProfitTo.Text.Trim(), "+infinity", true) == 0)
                {
                    dProfitTo = double.PositiveInfinity;
                }
                else
                {
                    try
                    {
                        dProfitTo = Convert.ToDouble(PRI_oTxtProfitTo.Text);
                    }
                    catch
                    {
                        AppMain.pMessage("Invalid quantity entered as %Max Allowable Loss Profit To");
                        return false;
                    }
                }
                // Equal From and To pass, and only the first failing band is reported, in the
                // order HighLoss, Moderate, Profit. Example: From "-infinity" with To -500 passes,
                // because -500 is not less than negative infinity.
                if (dHighLossTo < dHighLossFrom)
                {
                    AppMain.pMessage("%Max Allowable Loss HighLoss To is lower than HighLoss From");
                    return false;
                }
                if (dModerateTo < dModerateFrom)
                {
                    AppMain.pMessage("%Max Allowable Loss Moderate To is lower than Moderate From");
                    return false;
                }
                if (dProfitTo < dProfitFrom)
                {
                    AppMain.pMessage("%Max Allowable Loss Profit To is lower than Profit From");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        //============================================================
        private bool ValidateAccBalanceLimits()
        {
            // Same checks as ValidateMaxAllLossLimits, applied to the account balance controls
            // (the AB suffix) with their own messages. The same true/false and logging rules
            // apply.
            try
            {
                double dHighLossFromAB;

                // Only the trimmed, case-insensitive "-infinity" maps to negative infinity.
                // Unparsable text shows the account balance message and returns false.
                if (string.Compare(PRI_oTxtHighLossFromAB.Text.Trim(), "-infinity", true) == 0)
                {
                    dHighLossFromAB = double.NegativeInfinity;
                }
                else
                {
                    try
                    {
                        dHighLossFromAB = Convert.ToDouble(PRI_oTxtHighLossFromAB.Text);
                    }
                    catch
                    {
                        AppMain.pMessage("Invalid quantity entered as Account Balance HighLoss From");
                        return false;
                    }
                }
                double dHighLossToAB = Convert.ToDouble(PRI_oNmHighLossToAB.Value);
                double dModerateFromAB = Convert.ToDouble(PRI_oNmModerateFromAB.Value);
                double dModerateToAB = Convert.ToDouble(PRI_oNmModerateToAB.Value);
                double dProfitFromAB = Convert.ToDouble(PRI_oNmProfitFromAB.Value);

                double dProfitToAB;
                // "infinity" and "+infinity" both give positive infinity for the account balance
                // Profit To bound.
                if (string.Compare(PRI_oTxtProfitToAB.Text.Trim(), "infinity", true) == 0 ||
                    string.Compare(PRI_oTxtProfitToAB.Text.Trim(), "+infinity", true) == 0)
                {
                    dProfitToAB = double.PositiveInfinity;
                }
                else
                {
                    try
                    {
                        dProfitToAB = Convert.ToDouble(PRI_oTxtProfitToAB.Text);
                    }
                    catch
                    {
                        AppMain.pMessage("Invalid quantity entered as Account Balance Profit To");
                        return false;
                    }
                }
                // Checked in order HighLoss, Moderate, Profit, and equal bounds pass. Example:
                // Moderate From 0 and To -10 fails with the Moderate message.
                if (dHighLossToAB < dHighLossFromAB)
                {
                    AppMain.pMessage("Account Balance HighLoss To is lower than HighLoss From");
                    return false;
                }
                if (dModerateToAB < dModerateFromAB)
                {
                    AppMain.pMessage("Account Balance Moderate To is lower than Moderate From");
                    return false;
                }
                if (dProfitToAB < dProfitFromAB)
                {
                    AppMain.pMessage("Account Balance Profit To is lower than Profit From");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        //============================================================
        private bool ValidateQuantityLimits()
        {
            // Requires the Alert quantity threshold to be at least the Warning threshold, and
            // equal values pass. Example: Alert 100 with Warning 80 passes, while Alert 50 with
            // Warning 80 shows the message and returns false.
            try
            {
                double dAlertQL = Convert.ToDouble(PRI_oNmAlertQL.Value);
                double dWarningQL = Convert.ToDouble(PRI_oNmWarningQL.Value);

                if (dAlertQL < dWarningQL)
                {
                    AppMain.pMessage("Quantity Limit Thresholds: Alert is lower than the Warning");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        //============================================================
        private bool ValidateRMSLimits(Numeric oNmAlert, Numeric oNmWarning, GroupBox oGp)
        {
            // Reusable check for one Alert/Warning pair. Alert must be strictly below Warning, so
            // equal values fail. The message is prefixed with the group box caption to say which
            // pair failed. This is the reverse ordering of ValidateQuantityLimits.
            try
            {
                double dAlert = Convert.ToDouble(oNmAlert.Value);
                double dWarning = Convert.ToDouble(oNmWarning.Value);

                if (dAlert >= dWarning)
                {
                    AppMain.pMessage(oGp.Text + ": Alert should be less than the Warning");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        //============================================================
        private void ApplyPreferences(GlobalOptions oOptions)
        {
            // The whole method runs inside one try. An exception at any assignment stops the copy
            // there: properties already written keep their new values, and every later one keeps
            // its old value. The error is only logged.
            try
            {
                #region Confirmations
                //---------------------------------------
                oOptions.PullOrderConfirmation = PRI_oChkPullOrder.Checked;
                oOptions.ExitPositionConfirmation = PRI_oChkExitPosition.Checked;
                oOptions.ConfirmOrderConfirmation = PRI_oChkConfirmOrder.Checked;
                oOptions.DeleteContractConfirmation = PRI_oChkDeleteContract.Checked;
                oOptions.PullOrderConfirmationOB = PRI_oChkPullOrderOB.Checked;
                #endregion

                #region Alerts
                //---------------------------------------
                oOptions.FillAlertStayDelay = (int)PRI_oNmFillAlert.Value * 100;
                // The cast binds before the multiplication, so the control value is truncated to
                // an integer first. Example: 2.7 becomes 2, then 200. The same pattern applies to
                // all seven stay delays.
                oOptions.RMSWarningStayDelay = (int)PRI_oNmRMSAlert.Value * 100;
                oOptions.AdminAlertStayDelay = (int)PRI_oNmAdminAlert.Value * 100;
                oOptions.OrderAlertStayDelay = (int)PRI_oNmOrderAlert.Value * 100;
                oOptions.PlaceOrderAlertStayDelay = (int)PRI_oNmPOAlert.Value * 100;
                oOptions.AutoLiqAlertStayDelay = (int)PRI_oNmALAlert.Value * 100;
                oOptions.PriceAlertStayDelay = (int)PRI_oNmPRAlert.Value * 100;

                // Each Suppress flag is copied straight from its check box, with no dependency on
                // the matching stay delay.
                oOptions.SuppressRMSWarning = PRI_oChkRMSWarning.Checked;
                oOptions.SuppressFillAlert = PRI_oChkFillAlert.Checked;
                oOptions.SuppressOrderAlert = PRI_oChkOrderAlert.Checked;
                oOptions.SuppressExceptionAlert = PRI_oChkExceptionAlert.Checked;
                oOptions.SuppressPlaceOrderAlert = PRI_oChkPOAlert.Checked;
                oOptions.SuppressAutoLiqAlert = PRI_oChkALAlert.Checked;
                oOptions.SuppressPriceAlert = PRI_oChkPRAlert.Checked;
                oOptions.SuppressSelLoadAlert = PRI_oChkSLAlert.Checked;
                oOptions.SuppressAutoLiqWarning = PRI_oChkALWarning.Checked;
                #endregion

                #region Grids
                //---------------------------------------------
                oOptions.GridMinColWidth = (int)PRI_oNmMinColWidth.Value;

                oOptions.SuppressScrollBars = PRI_oChkSuppressScrollbars.Checked;
                oOptions.ResizeChildren = PRI_oChkAutoResizeChildren.Checked;
                oOptions.FullScreenControls = PRI_oChkFSColHeaders.Checked;

                // The comparison must run before the assignment on the next lines, because it
                // needs the previous HideInactiveAccounts value. PRI_bAccChanged is set only when
                // the box was toggled and AccountsResponse.RqInactiveSent is already true.
                if (oOptions.HideInactiveAccounts != PRI_oChkHideInactiveAcc.Checked &&
                    AccountsResponse.RqInactiveSent)
                {
                    // Nothing in this method resets the flag to false, so once set it stays set
                    // across further applies.
                    PRI_bAccChanged = true;
                }
                oOptions.HideInactiveAccounts = PRI_oChkHideInactiveAcc.Checked;
                oOptions.DecimalPricesOnly = PRI_oChkDecimalOnly.Checked;
                // Only the first character of the text is kept as the separator. An empty box
                // leaves the previous SymbolSeparator unchanged.
                if (PRI_oTxtSymbolSeparator.Text.Length > 0)
                {
                    oOptions.SymbolSeparator = PRI_oTxtSymbolSeparator.Text[0];
                }
                oOptions.BindPlaceOrderToQB = PRI_oChkBindPOtoQB.Checked;
                oOptions.CloseAllBefore = PRI_oChkCloseAllBefore.Checked;
                oOptions.MakeAsChild = PRI_oChkAsMakeChild.Checked;
                oOptions.KeepSelection = PRI_oChkKeepSelection.Checked;
                oOptions.HideSpreadPos = PRI_oChkHideSpreadPos.Checked;
                #endregion

                #region Order Book
                oOptions.ModifyPriceConfOB = PRI_oChkModifyPriceOB.Checked;
                oOptions.AutoCenterOB = PRI_oChkAutoCenterOB.Checked;
                // The interval is truncated to an integer, like the other numeric settings copied
                // with an int cast.
                oOptions.AutoCenterOBInterval = (int)PRI_oNmAutoCenterOB.Value;
                #endregion

                #region General
                oOptions.ExitAppConfirmation = PRI_oChkExitApp.Checked;
                oOptions.WarnIfOrdersOrPositions = PRI_oChkWarnIfWOorPos.Checked;
                oOptions.SaveSettingsbyDefault = PRI_oChkSaveSettings.Checked;
                oOptions.HideSizesOB = PRI_oChkHideOBSize.Checked;
                oOptions.DisableTipsOB = PRI_oChkDisableTipsOB.Checked;
                oOptions.HighlightBracketEnabled = PRI_oChkHighlightBracket.Checked;
                oOptions.SaveLoginInfo = PRI_oChkSaveLoginInfo.Checked;
                oOptions.RetainDrawingsChart = PRI_oChkRetainDrawingsChart.Checked;

                oOptions.DisplayRatePeriod1 = PRI_oChkPeriod1.Checked;
                oOptions.DisplayRatePeriod2 = PRI_oChkPeriod2.Checked;
                oOptions.DisplayRatePeriod3 = PRI_oChkPeriod3.Checked;
                // The three rate periods are truncated to integers. They are stored whether or not
                // their Display check boxes are ticked.
                oOptions.RatePeriod1 = (int)PRI_oNmPeriod1.Value;
                oOptions.RatePeriod2 = (int)PRI_oNmPeriod2.Value;
                oOptions.RatePeriod3 = (int)PRI_oNmPeriod3.Value;

                oOptions.ShowSystemName = PRI_oChkShowSystemName.Checked;
                oOptions.ShowSystemNameMain = PRI_oChkShowSystemNameMain.Checked;
                oOptions.ShowUserInfoMain = PRI_oChkShowUserInfoMain.Checked;

                oOptions.HideFocusOnQty = PRI_oChkHideFocus.Checked;
                oOptions.CloseWhenDone = PRI_oChkCloseWhenDone.Checked;
                oOptions.AutoSetDefaultQty = PRI_oChkAutoSetDefQty.Checked;

                oOptions.AutoUpdate = PRI_oChkAutoUpdate.Checked;

                oOptions.ShowOrderStatusMain = PRI_oChkShowOrderStatusMain.Checked;
                oOptions.ShowOrderStatusOB = PRI_oChkShowOrderStatusOB.Checked;
                oOptions.ShowMarketModeInOptions = PRI_oChkShowMarketModeOp.Checked;
                oOptions.ShowSettlementOB = PRI_oChkShowSettlementOB.Checked;
                oOptions.ShowLeanPriceOB = PRI_oChkShowLeanPriceOB.Checked;
                oOptions.ShowVwapOB = PRI_oChkShowVWAPOB.Checked;

                // The default-language flag is cleared on every apply and set again only by the
                // check below.
                oOptions.DefaultLanguageSelected = false;
                if (PRI_oCbLanguages.SelectedItem != null)
                {
                    // If the selected item is not a string, `as string` passes null to
                    // Localized.GetCode. Whatever GetCode returns, including null, replaces
                    // LanguageCode. With no selection, LanguageCode keeps its previous value.
                    oOptions.LanguageCode = Localized.GetCode(PRI_oCbLanguages.SelectedItem as string);
                }
                // Only a null code together with the literal "(Default)" selection marks the
                // default language. With no selection, `as string` yields null, which does not
                // equal "(Default)", so the flag stays false.
                if (oOptions.LanguageCode == null && (PRI_oCbLanguages.SelectedItem as string) == "(Default)")
                {
                    oOptions.DefaultLanguageSelected = true;
                }

                oOptions.AdaptivePerformance = PRI_oChkAdaptive.Checked;
                oOptions.ConfirmCloseWindow = PRI_oChkConfirmClose.Checked;
                // SearchScope becomes null when nothing is selected or the item is not a string.
                oOptions.SearchScope = PRI_oCbSearch.SelectedItem as string;
                #endregion

                #region Alert Stacks
                // The explicit decimal-to-byte conversion throws OverflowException for values
                // outside 0 to 255. That would end the copy here through the outer catch, so all
                // later settings would keep their old values.
                oOptions.FillAlertStack = (byte)PRI_oNmFillAlertStack.Value;
                oOptions.RMSWarningStack = (byte)PRI_oNmRMSWarningStack.Value;
                oOptions.AdminAlertStack = (byte)PRI_oNmAdminAlertStack.Value;
                oOptions.OrderAlertStack = (byte)PRI_oNmOrderAlertStack.Value;
                oOptions.PlaceOrderAlertStack = (byte)PRI_oNmPOAlertStack.Value;
                oOptions.AutoLiqAlertStack = (byte)PRI_oNmALAlertStack.Value;
                oOptions.PriceAlertStack = (byte)PRI_oNmPRAlertStack.Value;
                #endregion

                #region Performance
                // The raw control value is stored as MaxUpdates. It also decides between pushed
                // updates (above 100) and polling (100 or below).
                oOptions.MaxUpdates = PRI_oTbBar.Value;

                if (PRI_oTbBar.Value > 100)
                {
                    // When not polled, PollFrequency is left at its previous value. The order book
                    // and chart branches below reset theirs to 30 instead.
                    oOptions.Polled = false;
                }
                else
                {
                    oOptions.Polled = true;
                    // Integer division turns the rate into a poll interval. Example: 20 gives 1000
                    // / 20 = 50. A value of zero would throw DivideByZeroException, which the
                    // outer catch logs, leaving the remaining settings unassigned.
                    int iTemp = 1000 / PRI_oTbBar.Value;
                    // The interval is floored at 30. Since 1000 / 34 is 29, every value from 34
                    // through 100 ends up at 30, and 33 gives exactly 30.
                    if (iTemp < 30) { iTemp = 30; }
                    oOptions.PollFrequency = iTemp;
                }

                //---------
                oOptions.MaxUpdatesOB = PRI_oTbBarOB.Value;
                // Same rule for the order book, except the non-polled branch also sets
                // PollFrequencyOB to 30.
                if (PRI_oTbBarOB.Value > 100)
                {
                    oOptions.PolledOB = false;
                    oOptions.PollFrequencyOB = 30;
                }
                else
                {
                    oOptions.PolledOB = true;
                    int iTemp = 1000 / PRI_oTbBarOB.Value;

                    if (iTemp < 30) { iTemp = 30; }
                    oOptions.PollFrequencyOB = iTemp;
                }

                //---------------------
                oOptions.MaxUpdatesCH = PRI_oTbBarCH.Value;
                // Same rule for the chart, with PollFrequencyCH set to 30 when not polled.
                if (PRI_oTbBarCH.Value > 100)
                {
                    oOptions.PolledCH = false;
                    oOptions.PollFrequencyCH = 30;
                }
                else
                {
                    oOptions.PolledCH = true;
                    int iTemp = 1000 / PRI_oTbBarCH.Value;

                    if (iTemp < 30) { iTemp = 30; }
                    oOptions.PollFrequencyCH = iTemp;
                }
                // Both flags are forced to true on every apply, whatever the user changed.
                oOptions.RecommendedPerf = true;
                oOptions.RecommendedNewWindowBehavior = true;

                #endregion

                #region Hot Buttons
                //-------------------------------------------------
                oOptions.HotBuyLimEnabled = PRI_oChkHotBuyLim.Checked;
                // Each key is unboxed from its text box's Tag, so every Tag must hold a boxed Keys
                // value. A null Tag throws NullReferenceException and any other type throws
                // InvalidCastException. Either ends the copy here, leaving the sounds and limits
                // below unassigned.
                oOptions.HotBuyLimKey = (Keys)PRI_oTxtHotBuyLim.Tag;
                oOptions.HotSellLimEnabled = PRI_oChkHotSellLim.Checked;
                oOptions.HotSellLimKey = (Keys)PRI_oTxtHotSellLim.Tag;
                oOptions.HotBuyMktEnabled = PRI_oChkHotBuyMkt.Checked;
                oOptions.HotBuyMktKey = (Keys)PRI_oTxtHotBuyMkt.Tag;
                oOptions.HotSellMktEnabled = PRI_oChkHotSellMkt.Checked;
                oOptions.HotSellMktKey = (Keys)PRI_oTxtHotSellMkt.Tag;
                oOptions.HotCancelWOEnabled = PRI_oChkHotCancelWO.Checked;
                oOptions.HotCancelWOKey = (Keys)PRI_oTxtHotCancelWO.Tag;
                oOptions.HotCancelWOAndExitEnabled = PRI_oChkHotCancelWOAndExit.Checked;
                oOptions.HotCancelWOAndExitKey = (Keys)PRI_oTxtHotCancelWOAndExit.Tag;
                oOptions.HotCancelAllOBEnabled = PRI_oChkHotCancelOB.Checked;
                oOptions.HotCancelAllOBKey = (Keys)PRI_oTxtHotCancelOB.Tag;
                oOptions.HotCancelFlattenOBEnabled = PRI_oChkHotCanFltnOB.Checked;
                oOptions.HotCancelFlattenOBKey = (Keys)PRI_oTxtHotCanFltnOB.Tag;
                oOptions.HotReversePosOBEnabled = PRI_oChkHotRevPosOB.Checked;
                oOptions.HotReversePosOBKey = (Keys)PRI_oTxtHotRevPosOB.Tag;
                oOptions.HotBuyMarketOBEnabled = PRI_oChkHotBuyMktOB.Checked;
                oOptions.HotBuyMarketOBKey = (Keys)PRI_oTxtHotBuyMktOB.Tag;
                oOptions.HotSellMarketOBEnabled = PRI_oChkHotSellMktOB.Checked;
                oOptions.HotSellMarketOBKey = (Keys)PRI_oTxtHotSellMktOB.Tag;
                oOptions.HotJoinBidOBEnabled = PRI_oChkHotJoinBidOB.Checked;
                oOptions.HotJoinBidOBKey = (Keys)PRI_oTxtHotJoinBidOB.Tag;
                oOptions.HotJoinAskOBEnabled = PRI_oChkHotJoinAskOB.Checked;
                oOptions.HotJoinAskOBKey = (Keys)PRI_oTxtHotJoinAskOB.Tag;
                oOptions.HotJoinAskBidOBEnabled = PRI_oChkHotJoinAskBidOB.Checked;
                oOptions.HotJoinAskBidOBKey = (Keys)PRI_oTxtHotJoinAskBidOB.Tag;
                oOptions.HotBuyAskOBEnabled = PRI_oChkHotBuyAskOB.Checked;
                oOptions.HotBuyAskOBKey = (Keys)PRI_oTxtHotBuyAskOB.Tag;
                oOptions.HotSellBidOBEnabled = PRI_oChkHotSellBidOB.Checked;
                oOptions.HotSellBidOBKey = (Keys)PRI_oTxtHotSellBidOB.Tag;
                oOptions.HotQtyOBEnabled = PRI_oChkHotQtyOB.Checked;
                oOptions.HotQtyOBKey = (Keys)PRI_oTxtHotQtyOB.Tag;
                oOptions.HotCenterLTPEnabled = PRI_oChkHotCenterLTP.Checked;
                oOptions.HotCenterLTPKey = (Keys)PRI_oTxtHotCenterLTP.Tag;
                oOptions.HotToolbarMenuEnabled = PRI_oChkHotToolbarMenu.Checked;
                oOptions.HotToolbarMenuKey = (Keys)PRI_oTxtHotToolbarMenu.Tag;
                oOptions.HotRowContextMenuEnabled = PRI_oChkHotRowContextMenu.Checked;
                oOptions.HotRowContextMenuKey = (Keys)PRI_oTxtHotRowContextMenu.Tag;

                // Same Enabled/Key pairing as above: the check box sets the flag, and the key
                // comes from the matching text box Tag.
                oOptions.HotRefreshWindowEnabled = PRI_oChkHotRefreshWindow.Checked;
                oOptions.HotRefreshWindowKey = (Keys)PRI_oTxtHotRefreshWindow.Tag;
                oOptions.HotSHSymbolTreeEnabled = PRI_oChkHotSHSymbolTree.Checked;
                oOptions.HotSHSymbolTreeKey = (Keys)PRI_oTxtHotSHSymbolTree.Tag;
                oOptions.HotPullOrderEnabled = PRI_oChkHotPullOrder.Checked;
                oOptions.HotPullOrderKey = (Keys)PRI_oTxtHotPullOrder.Tag;
                oOptions.HotSHWorkingOrdersEnabled = PRI_oChkHotSHWO.Checked;
                oOptions.HotSHWorkingOrdersKey = (Keys)PRI_oTxtHotSHWO.Tag;
                oOptions.HotExitPositionEnabled = PRI_oChkHotExitPos.Checked;
                oOptions.HotExitPositionKey = (Keys)PRI_oTxtHotExitPos.Tag;
                oOptions.HotSHFillsEnabled = PRI_oChkHotSHFills.Checked;
                oOptions.HotSHFillsKey = (Keys)PRI_oTxtHotSHFills.Tag;
                oOptions.HotInsertRowEnabled = PRI_oChkHotInsertRow.Checked;
                oOptions.HotInsertRowKey = (Keys)PRI_oTxtHotInsertRow.Tag;
                oOptions.HotInsertLabelEnabled = PRI_oChkHotInsertLabel.Checked;
                oOptions.HotInsertLabelKey = (Keys)PRI_oTxtHotInsertLabel.Tag;
                oOptions.HotDeleteRowEnabled = PRI_oChkHotDeleteRow.Checked;
                oOptions.HotDeleteRowKey = (Keys)PRI_oTxtHotDeleteRow.Tag;
                oOptions.HotColContMenuEnabled = PRI_oChkHotColContMenu.Checked;
                oOptions.HotColContMenuKey = (Keys)PRI_oTxtHotColContMenu.Tag;
                oOptions.HotColAddRemoveEnabled = PRI_oChkHotColAddRemove.Checked;
                oOptions.HotColAddRemoveKey = (Keys)PRI_oTxtHotColAddRemove.Tag;
                oOptions.HotColSizeFitEnabled = PRI_oChkHotColSizeFit.Checked;
                oOptions.HotColSizeFitKey = (Keys)PRI_oTxtHotColSizeFit.Tag;
                oOptions.HotColSizeContentEnabled = PRI_oChkHotColSizeContent.Checked;
                oOptions.HotColSizeContentKey = (Keys)PRI_oTxtHotColSizeContent.Tag;
                oOptions.HotColSizeHeaderEnabled = PRI_oChkHotColSizeHeader.Checked;
                oOptions.HotColSizeHeaderKey = (Keys)PRI_oTxtHotColSizeHeader.Tag;
                oOptions.HotSizeUpEnabled = PRI_oChkHotSizeUp.Checked;
                oOptions.HotSizeUpKey = (Keys)PRI_oTxtHotSizeUp.Tag;
                oOptions.HotSizeDownEnabled = PRI_oChkHotSizeDown.Checked;
                oOptions.HotSizeDownKey = (Keys)PRI_oTxtHotSizeDown.Tag;
                oOptions.HotPriceUpEnabled = PRI_oChkHotPriceUp.Checked;
                oOptions.HotPriceUpKey = (Keys)PRI_oTxtHotPriceUp.Tag;
                oOptions.HotPriceDownEnabled = PRI_oChkHotPriceDown.Checked;
                oOptions.HotPriceDownKey = (Keys)PRI_oTxtHotPriceDown.Tag;
                // The modifier setting for placing orders follows the same check box and Tag
                // pattern as the hot keys above it.
                oOptions.ModPlaceOrderEnabled = PRI_oChkModPlaceOrder.Checked;
                oOptions.ModPlaceOrderKey = (Keys)PRI_oTxtModPlaceOrder.Tag;
                #endregion

                #region Sounds
                //-------------------------------------------------
                oOptions.FillAlertSound = ExtractSoundFile("Order filled");
                // The literal label is the only input ExtractSoundFile gets for each sound, and
                // its result is stored unchanged. Editing a label changes which sound is looked up
                // for that event.
                oOptions.OrderAlertSound = ExtractSoundFile("Modify or cancel failed");
                oOptions.CancelOrderAlertSound = ExtractSoundFile("Order canceled");
                oOptions.PlaceOrderAlertSound = ExtractSoundFile("New order placed");
                oOptions.RejRMSAlertSound = ExtractSoundFile("New order failed before sending to exchange");
                oOptions.RejExchangeAlertSound = ExtractSoundFile("New order rejected by exchange");

                oOptions.AdminAlertSound = ExtractSoundFile("Admin Message");
                oOptions.RMSWarningSound = ExtractSoundFile("RMS Warning");

                oOptions.AutoLiqAlertSound = ExtractSoundFile("Account auto liquidated");
                oOptions.RMSThBrAlertSound = ExtractSoundFile("Red accounts in RMS alert threshold");
                oOptions.RMSThBrWarningSound = ExtractSoundFile("Yellow accounts in RMS warning threshold");

                oOptions.LEDYellowAlertSound = ExtractSoundFile("Yellow LED indicating slow computer");

                oOptions.PriceUpAlertSound = ExtractSoundFile("High price reached");
                oOptions.PriceDownAlertSound = ExtractSoundFile("Low price reached");
                #endregion

                #region Other Limits
                // Only the To bounds are read from the controls here. The From bounds are derived
                // so the three bands meet end to end. Example: HighLossTo -1000 and ModerateTo 0
                // give bands from -infinity to -1000, from -1000 to 0, and from 0 to +infinity.
                oOptions.HighLossTo = Convert.ToDouble(PRI_oNmHighLossTo.Value);
                oOptions.ModerateTo = Convert.ToDouble(PRI_oNmModerateTo.Value);

                // These derived bounds overwrite whatever SetMaxAllLoss stored. SetMaxAllLoss
                // writes the same four properties from the From/To controls, so whichever of the
                // two runs later wins.
                oOptions.HighLossFrom = double.NegativeInfinity;
                oOptions.ModerateFrom = oOptions.HighLossTo;
                oOptions.ProfitFrom = oOptions.ModerateTo;
                oOptions.ProfitTo = double.PositiveInfinity;

                // The account balance bands are chained the same way and share properties with
                // SetAccBalance, so the later call decides the stored values.
                oOptions.HighLossToAB = Convert.ToDouble(PRI_oNmHighLossToAB.Value);
                oOptions.ModerateToAB = Convert.ToDouble(PRI_oNmModerateToAB.Value);

                oOptions.HighLossFromAB = double.NegativeInfinity;
                oOptions.ModerateFromAB = oOptions.HighLossToAB;
                oOptions.ProfitFromAB = oOptions.ModerateToAB;
                oOptions.ProfitToAB = double.PositiveInfinity;

                // The AM bands are read only here among these methods, always chained from their
                // two To controls with infinite outer ends.
                oOptions.HighLossToAM = Convert.ToDouble(PRI_oNmHighLossToAM.Value);
                oOptions.ModerateToAM = Convert.ToDouble(PRI_oNmModerateToAM.Value);

                oOptions.HighLossFromAM = double.NegativeInfinity;
                oOptions.ModerateFromAM = oOptions.HighLossToAM;
                oOptions.ProfitFromAM = oOptions.ModerateToAM;
                oOptions.ProfitToAM = double.PositiveInfinity;

                // These thresholds are copied without any ordering check of their own. Frequency
                // is truncated to an integer.
                oOptions.AlertQL = Convert.ToDouble(PRI_oNmAlertQL.Value);
                oOptions.WarningQL = Convert.ToDouble(PRI_oNmWarningQL.Value);
                oOptions.AlertOPL = Convert.ToDouble(PRI_oNmAlertOPL.Value);
                oOptions.WarningOPL = Convert.ToDouble(PRI_oNmWarningOPL.Value);
                oOptions.AlertPL = Convert.ToDouble(PRI_oNmAlertPL.Value);
                oOptions.WarningPL = Convert.ToDouble(PRI_oNmWarningPL.Value);
                oOptions.Frequency = (int)PRI_oNmFreq.Value;
                #endregion
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        //============================================================
        private void SetMaxAllLoss(GlobalOptions oOptions)
        {
            // Stores the max-allowable-loss bands exactly as typed, reading each From and To
            // control directly. Unlike ValidateMaxAllLossLimits, unparsable text is not reported:
            // it falls back to infinity.
            try
            {
                if (string.Compare(PRI_oTxtHighLossFrom.Text.Trim(), "-infinity", true) == 0)
                {
                    oOptions.HighLossFrom = double.NegativeInfinity;
                }
                else
                {
                    try
                    {
                        // double.Parse uses the current culture, and empty or non-numeric text
                        // throws. Example: "abc" is caught and stored as negative infinity.
                        oOptions.HighLossFrom = double.Parse(PRI_oTxtHighLossFrom.Text);
                    }
                    catch
                    {
                        oOptions.HighLossFrom = double.NegativeInfinity;
                    }
                }
                // A failure converting a numeric control goes to the outer catch. HighLossFrom has
                // already been written by then, and the later bounds keep their old values.
                oOptions.HighLossTo = Convert.ToDouble(PRI_oNmHighLossTo.Value);

                oOptions.ModerateFrom = Convert.ToDouble(PRI_oNmModerateFrom.Value);
                oOptions.ModerateTo = Convert.ToDouble(PRI_oNmModerateTo.Value);
                oOptions.ProfitFrom = Convert.ToDouble(PRI_oNmProfitFrom.Value);

                if (string.Compare(PRI_oTxtProfitTo.Text.Trim(), "infinity", true) == 0 ||
                    string.Compare(PRI_oTxtProfitTo.Text.Trim(), "+infinity", true) == 0)
                {
                    oOptions.ProfitTo = double.PositiveInfinity;
                }
                else
                {
                    try
                    {
                        oOptions.ProfitTo = double.Parse(PRI_oTxtProfitTo.Text);
                    }
                    catch
                    {
                        // Any unparsable Profit To text, including an empty box, is stored as
                        // positive infinity.
                        oOptions.ProfitTo = double.PositiveInfinity;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        //============================================================
        private void SetAccBalance(GlobalOptions oOptions)
        {
            // Same handling as SetMaxAllLoss for the account balance controls. It writes every AB
            // bound directly and falls back to the matching infinity on bad text.
            try
            {
                if (string.Compare(PRI_oTxtHighLossFromAB.Text.Trim(), "-infinity", true) == 0)
                {
                    oOptions.HighLossFromAB = double.NegativeInfinity;
                }
                else
                {
                    try
                    {
                        oOptions.HighLossFromAB = double.Parse(PRI_oTxtHighLossFromAB.Text);
                    }
                    catch
                    {
                        oOptions.HighLossFromAB = double.NegativeInfinity;
                    }
                }
                oOptions.HighLossToAB = Convert.ToDouble(PRI_oNmHighLossToAB.Value);

                // These direct From values replace the chained ones ApplyPreferences derives for
                // the AB bands, if this method runs after it.
                oOptions.ModerateFromAB = Convert.ToDouble(PRI_oNmModerateFromAB.Value);
                oOptions.ModerateToAB = Convert.ToDouble(PRI_oNmModerateToAB.Value);
                oOptions.ProfitFromAB = Convert.ToDouble(PRI_oNmProfitFromAB.Value);

                if (string.Compare(PRI_oTxtProfitToAB.Text.Trim(), "infinity", true) == 0 ||
                    string.Compare(PRI_oTxtProfitToAB.Text.Trim(), "+infinity", true) == 0)
                {
                    oOptions.ProfitToAB = double.PositiveInfinity;
                }
                else
                {
                    try
                    {
                        oOptions.ProfitToAB = double.Parse(PRI_oTxtProfitToAB.Text);
                    }
                    catch
                    {
                        // Bad or empty Profit To text for account balance becomes positive
                        // infinity rather than an error.
                        oOptions.ProfitToAB = double.PositiveInfinity;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        //============================================================
        private void SetNetOpenValue(GlobalOptions oOptions)
        {
            // Same handling for the net open value controls. ApplyPreferences writes no NOV
            // property, so among these methods this is the only place the NOV bands are set.
            try
            {
                if (string.Compare(PRI_oTxtHighLossFromNOV.Text.Trim(), "-infinity", true) == 0)
                {
                    oOptions.HighLossFromNOV = double.NegativeInfinity;
                }
                else
                {
                    try
                    {
                        oOptions.HighLossFromNOV = double.Parse(PRI_oTxtHighLossFromNOV.Text);
                    }
                    catch
                    {
                        oOptions.HighLossFromNOV = double.NegativeInfinity;
                    }
                }
                // The NOV To and middle bounds come from numeric controls. A conversion failure is
                // logged and leaves the later NOV bounds at their old values.
                oOptions.HighLossToNOV = Convert.ToDouble(PRI_oNmHighLossToNOV.Value);

                oOptions.ModerateFromNOV = Convert.ToDouble(PRI_oNmModerateFromNOV.Value);
                oOptions.ModerateToNOV = Convert.ToDouble(PRI_oNmModerateToNOV.Value);
                oOptions.ProfitFromNOV = Convert.ToDouble(PRI_oNmProfitFromNOV.Value);

                if (string.Compare(PRI_oTxtProfitToNOV.Text.Trim(), "infinity", true) == 0 ||
                    string.Compare(PRI_oTxtProfitToNOV.Text.Trim(), "+infinity", true) == 0)
                {
                    oOptions.ProfitToNOV = double.PositiveInfinity;
                }
                else
                {
                    try
                    {
                        oOptions.ProfitToNOV = double.Parse(PRI_oTxtProfitToNOV.Text);
                    }
                    catch
                    {
                        // Unparsable NOV Profit To text falls back to positive infinity, matching
                        // the other two setters.
                        oOptions.ProfitToNOV = double.PositiveInfinity;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        //============================================================
        /********************* End Privates *********************/
        #endregion

    }
}
