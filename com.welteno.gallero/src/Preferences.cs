/*
 * Backs the preferences dialog, a single shared window kept in PRI_oInstance. Instance either
 * builds it or loads new options into the open one. SetOptions keeps the given GlobalOptions as
 * the object being edited, shows it in the property grid, clones it for a later cancel, and copies
 * every value into the dialog's controls. ApplySettings validates the limits, writes the controls
 * back into that object and hands it to TakeOptions, as CancelSettings does with the clone.
 * TakeOptions copies the values into the application's global options, tells the main frame and
 * each window that can update its settings, and saves them through the SaveSettingsSolo that
 * FrmLoad creates. Dispose unhooks the ping event and clears PRI_oInstance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using System.Xml.Serialization;

namespace com.welteno.gallero
{
    /// <summary>
    /// Summary description for Preferences.
    /// </summary>
    public partial class Preferences : KeyForm
    {
        #region Options

        /// <summary>
        /// Copies each option into the control that edits it. The two pending-change flags are
        /// cleared first, so a change counted against earlier options does not carry over into
        /// these.
        /// </summary>
        private void SetPreferences(GlobalOptions oOptions)
        {
            // One try covers every assignment below. If any of them throws, for instance on a
            // value outside a numeric control's range, the error is logged and every control after
            // that point keeps its earlier value.
            try
            {
                // With no options, the controls and both change flags are left exactly as they
                // were.
                if (oOptions == null)
                    return;

                PRI_bAccChanged = false;
                PRI_bAlertByChanged = false;

                PRI_oChkPullOrder.Checked = oOptions.PullOrderConfirmation;
                PRI_oChkExitPosition.Checked = oOptions.ExitPositionConfirmation;
                PRI_oChkConfirmOrder.Checked = oOptions.ConfirmOrderConfirmation;
                PRI_oChkDeleteContract.Checked = oOptions.DeleteContractConfirmation;
                PRI_oChkPullOrderOB.Checked = oOptions.PullOrderConfirmationOB;

                // Stay delays are shown divided by 100: a stored 500 is displayed as 5.
                PRI_oNmFillAlert.Value = oOptions.FillAlertStayDelay / 100;
                PRI_oNmRMSAlert.Value = oOptions.RMSWarningStayDelay / 100;
                PRI_oNmAdminAlert.Value = oOptions.AdminAlertStayDelay / 100;
                PRI_oNmOrderAlert.Value = oOptions.OrderAlertStayDelay / 100;
                PRI_oNmPOAlert.Value = oOptions.PlaceOrderAlertStayDelay / 100;
                PRI_oNmALAlert.Value = oOptions.AutoLiqAlertStayDelay / 100;
                PRI_oNmPRAlert.Value = oOptions.PriceAlertStayDelay / 100;

                PRI_oChkRMSWarning.Checked = oOptions.SuppressRMSWarning;
                PRI_oChkFillAlert.Checked = oOptions.SuppressFillAlert;
                PRI_oChkOrderAlert.Checked = oOptions.SuppressOrderAlert;
                PRI_oChkExceptionAlert.Checked = oOptions.SuppressExceptionAlert;
                PRI_oChkPOAlert.Checked = oOptions.SuppressPlaceOrderAlert;
                PRI_oChkALAlert.Checked = oOptions.SuppressAutoLiqAlert;
                PRI_oChkPRAlert.Checked = oOptions.SuppressPriceAlert;
                PRI_oChkSLAlert.Checked = oOptions.SuppressSelLoadAlert;
                PRI_oChkALWarning.Checked = oOptions.SuppressAutoLiqWarning;

                PRI_oNmMinColWidth.Value = oOptions.GridMinColWidth;
                PRI_oChkSuppressScrollbars.Checked = oOptions.SuppressScrollBars;

                PRI_oChkAutoResizeChildren.Checked = oOptions.ResizeChildren;
                PRI_oChkHideInactiveAcc.Checked = oOptions.HideInactiveAccounts;
                PRI_oChkDecimalOnly.Checked = oOptions.DecimalPricesOnly;
                PRI_oChkFSColHeaders.Checked = oOptions.FullScreenControls;

                // Text is what the user edits, while Tag keeps the loaded separator as a string
                // alongside it.
                PRI_oTxtSymbolSeparator.Text = oOptions.SymbolSeparator.ToString();
                PRI_oTxtSymbolSeparator.Tag = oOptions.SymbolSeparator.ToString();

                PRI_oNmFillAlertStack.Value = oOptions.FillAlertStack;
                PRI_oNmRMSWarningStack.Value = oOptions.RMSWarningStack;
                PRI_oNmOrderAlertStack.Value = oOptions.OrderAlertStack;
                PRI_oNmAdminAlertStack.Value = oOptions.AdminAlertStack;
                PRI_oNmPOAlertStack.Value = oOptions.PlaceOrderAlertStack;
                PRI_oNmALAlertStack.Value = oOptions.AutoLiqAlertStack;
                PRI_oNmPRAlertStack.Value = oOptions.PriceAlertStack;

                PRI_oChkBindPOtoQB.Checked = oOptions.BindPlaceOrderToQB;
                PRI_oChkCloseAllBefore.Checked = oOptions.CloseAllBefore;
                PRI_oChkAsMakeChild.Checked = oOptions.MakeAsChild;

                PRI_oChkKeepSelection.Checked = oOptions.KeepSelection;
                PRI_oChkHideSpreadPos.Checked = oOptions.HideSpreadPos;

                PRI_oChkModifyPriceOB.Checked = oOptions.ModifyPriceConfOB;
                PRI_oChkAutoCenterOB.Checked = oOptions.AutoCenterOB;
                PRI_oNmAutoCenterOB.Value = oOptions.AutoCenterOBInterval;

                PRI_oChkExitApp.Checked = oOptions.ExitAppConfirmation;
                PRI_oChkWarnIfWOorPos.Checked = oOptions.WarnIfOrdersOrPositions;
                PRI_oChkSaveSettings.Checked = oOptions.SaveSettingsbyDefault;

                PRI_oChkHideOBSize.Checked = oOptions.HideSizesOB;
                PRI_oChkDisableTipsOB.Checked = oOptions.DisableTipsOB;

                PRI_oChkHighlightBracket.Checked = oOptions.HighlightBracketEnabled;

                PRI_oChkSaveLoginInfo.Checked = oOptions.SaveLoginInfo;
                PRI_oNmPeriod1.Value = oOptions.RatePeriod1;
                PRI_oNmPeriod2.Value = oOptions.RatePeriod2;
                PRI_oNmPeriod3.Value = oOptions.RatePeriod3;

                PRI_oChkPeriod1.Checked = oOptions.DisplayRatePeriod1;
                PRI_oChkPeriod2.Checked = oOptions.DisplayRatePeriod2;
                PRI_oChkPeriod3.Checked = oOptions.DisplayRatePeriod3;

                PRI_oChkShowSystemName.Checked = oOptions.ShowSystemName;
                PRI_oChkShowSystemNameMain.Checked = oOptions.ShowSystemNameMain;
                PRI_oChkShowUserInfoMain.Checked = oOptions.ShowUserInfoMain;

                PRI_oChkHideFocus.Checked = oOptions.HideFocusOnQty;
                PRI_oChkCloseWhenDone.Checked = oOptions.CloseWhenDone;
                PRI_oChkAutoSetDefQty.Checked = oOptions.AutoSetDefaultQty;
                PRI_oChkRetainDrawingsChart.Checked = oOptions.RetainDrawingsChart;

                PRI_oChkAutoUpdate.Checked = oOptions.AutoUpdate;

                PRI_oChkShowOrderStatusMain.Checked = oOptions.ShowOrderStatusMain;
                PRI_oChkShowOrderStatusOB.Checked = oOptions.ShowOrderStatusOB;

                PRI_oChkShowMarketModeOp.Checked = oOptions.ShowMarketModeInOptions;

                PRI_oChkShowSettlementOB.Checked = oOptions.ShowSettlementOB;
                PRI_oChkShowLeanPriceOB.Checked = oOptions.ShowLeanPriceOB;
                PRI_oChkShowVWAPOB.Checked = oOptions.ShowVwapOB;

                // The language goes through SetUserLanguage rather than a direct control
                // assignment.
                SetUserLanguage(oOptions.LanguageCode);
                PRI_oChkAdaptive.Checked = oOptions.AdaptivePerformance;
                PRI_oChkConfirmClose.Checked = oOptions.ConfirmCloseWindow;

                // With MaxUpdates at 0, the bar shows a rate derived from the poll period, e.g.
                // PollFrequency 250 gives 1000 / 250 = 4. The non-zero test keeps the division
                // from failing, so with both values at 0 the bar is set to 0.
                if (oOptions.MaxUpdates == 0
                    && oOptions.PollFrequency != 0)
                    PRI_oTbBar.Value = 1000 / oOptions.PollFrequency;
                else
                    PRI_oTbBar.Value = oOptions.MaxUpdates;
                // The label shows "No Max" when MaxUpdates is above 100, e.g. 150, and otherwise
                // shows the number, e.g. 40 shows "40".
                if (oOptions.MaxUpdates > 100)
                    PRI_oLblCurSetting.Text = "No Max";
                else
                    PRI_oLblCurSetting.Text = oOptions.MaxUpdates.ToString();

                // The OB bar and label follow the same rule, using the OB poll frequency and
                // maximum.
                if (oOptions.MaxUpdatesOB == 0
                    && oOptions.PollFrequencyOB != 0)
                    PRI_oTbBarOB.Value = 1000 / oOptions.PollFrequencyOB;
                else
                    PRI_oTbBarOB.Value = oOptions.MaxUpdatesOB;
                if (oOptions.MaxUpdatesOB > 100)
                    PRI_oLblCurSettingOB.Text = "No Max";
                else
                    PRI_oLblCurSettingOB.Text = oOptions.MaxUpdatesOB.ToString();

                // The CH bar and label follow the same rule again, using the CH values.
                if (oOptions.MaxUpdatesCH == 0
                        && oOptions.PollFrequencyCH != 0)
                    PRI_oTbBarCH.Value = 1000 / oOptions.PollFrequencyCH;
                else
                    PRI_oTbBarCH.Value = oOptions.MaxUpdatesCH;
                if (oOptions.MaxUpdatesCH > 100)
                    PRI_oLblCurSettingCH.Text = "No Max";
                else
                    PRI_oLblCurSettingCH.Text = oOptions.MaxUpdatesCH.ToString();

                //hot keys
                PRI_oChkHotBuyLim.Checked = oOptions.HotBuyLimEnabled;
                // Each hot key fills three controls. The check box holds the enabled flag, the
                // text box shows the key through FormatKey, and its Tag keeps the raw key value.
                PRI_oTxtHotBuyLim.Text = FormatKey(oOptions.HotBuyLimKey);
                PRI_oTxtHotBuyLim.Tag = oOptions.HotBuyLimKey;

                PRI_oChkHotSellLim.Checked = oOptions.HotSellLimEnabled;
                PRI_oTxtHotSellLim.Text = FormatKey(oOptions.HotSellLimKey);
                PRI_oTxtHotSellLim.Tag = oOptions.HotSellLimKey;

                PRI_oChkHotBuyMkt.Checked = oOptions.HotBuyMktEnabled;
                PRI_oTxtHotBuyMkt.Text = FormatKey(oOptions.HotBuyMktKey);
                PRI_oTxtHotBuyMkt.Tag = oOptions.HotBuyMktKey;

                PRI_oChkHotSellMkt.Checked = oOptions.HotSellMktEnabled;
                PRI_oTxtHotSellMkt.Text = FormatKey(oOptions.HotSellMktKey);
                PRI_oTxtHotSellMkt.Tag = oOptions.HotSellMktKey;

                PRI_oChkHotCancelWO.Checked = oOptions.HotCancelWOEnabled;
                PRI_oTxtHotCancelWO.Text = FormatKey(oOptions.HotCancelWOKey);
                PRI_oTxtHotCancelWO.Tag = oOptions.HotCancelWOKey;

                PRI_oChkHotCancelWOAndExit.Checked = oOptions.HotCancelWOAndExitEnabled;
                PRI_oTxtHotCancelWOAndExit.Text = FormatKey(oOptions.HotCancelWOAndExitKey);
                PRI_oTxtHotCancelWOAndExit.Tag = oOptions.HotCancelWOAndExitKey;

                PRI_oChkHotCancelOB.Checked = oOptions.HotCancelAllOBEnabled;
                PRI_oTxtHotCancelOB.Text = FormatKey(oOptions.HotCancelAllOBKey);
                PRI_oTxtHotCancelOB.Tag = oOptions.HotCancelAllOBKey;

                PRI_oChkHotCanFltnOB.Checked = oOptions.HotCancelFlattenOBEnabled;
                PRI_oTxtHotCanFltnOB.Text = FormatKey(oOptions.HotCancelFlattenOBKey);
                PRI_oTxtHotCanFltnOB.Tag = oOptions.HotCancelFlattenOBKey;

                PRI_oChkHotRevPosOB.Checked = oOptions.HotReversePosOBEnabled;
                PRI_oTxtHotRevPosOB.Text = FormatKey(oOptions.HotReversePosOBKey);
                PRI_oTxtHotRevPosOB.Tag = oOptions.HotReversePosOBKey;

                PRI_oChkHotBuyMktOB.Checked = oOptions.HotBuyMarketOBEnabled;
                PRI_oTxtHotBuyMktOB.Text = FormatKey(oOptions.HotBuyMarketOBKey);
                PRI_oTxtHotBuyMktOB.Tag = oOptions.HotBuyMarketOBKey;

                PRI_oChkHotSellMktOB.Checked = oOptions.HotSellMarketOBEnabled;
                PRI_oTxtHotSellMktOB.Text = FormatKey(oOptions.HotSellMarketOBKey);
                PRI_oTxtHotSellMktOB.Tag = oOptions.HotSellMarketOBKey;

                PRI_oChkHotJoinBidOB.Checked = oOptions.HotJoinBidOBEnabled;
                PRI_oTxtHotJoinBidOB.Text = FormatKey(oOptions.HotJoinBidOBKey);
                PRI_oTxtHotJoinBidOB.Tag = oOptions.HotJoinBidOBKey;

                PRI_oChkHotJoinAskOB.Checked = oOptions.HotJoinAskOBEnabled;
                PRI_oTxtHotJoinAskOB.Text = FormatKey(oOptions.HotJoinAskOBKey);
                PRI_oTxtHotJoinAskOB.Tag = oOptions.HotJoinAskOBKey;

                PRI_oChkHotJoinAskBidOB.Checked = oOptions.HotJoinAskBidOBEnabled;
                PRI_oTxtHotJoinAskBidOB.Text = FormatKey(oOptions.HotJoinAskBidOBKey);
                PRI_oTxtHotJoinAskBidOB.Tag = oOptions.HotJoinAskBidOBKey;

                PRI_oChkHotBuyAskOB.Checked = oOptions.HotBuyAskOBEnabled;
                PRI_oTxtHotBuyAskOB.Text = FormatKey(oOptions.HotBuyAskOBKey);
                PRI_oTxtHotBuyAskOB.Tag = oOptions.HotBuyAskOBKey;

                PRI_oChkHotSellBidOB.Checked = oOptions.HotSellBidOBEnabled;
                PRI_oTxtHotSellBidOB.Text = FormatKey(oOptions.HotSellBidOBKey);
                PRI_oTxtHotSellBidOB.Tag = oOptions.HotSellBidOBKey;

                PRI_oChkHotQtyOB.Checked = oOptions.HotQtyOBEnabled;
                PRI_oTxtHotQtyOB.Text = FormatKey(oOptions.HotQtyOBKey);
                PRI_oTxtHotQtyOB.Tag = oOptions.HotQtyOBKey;

                PRI_oChkHotCenterLTP.Checked = oOptions.HotCenterLTPEnabled;
                PRI_oTxtHotCenterLTP.Text = FormatKey(oOptions.HotCenterLTPKey);
                PRI_oTxtHotCenterLTP.Tag = oOptions.HotCenterLTPKey;

                PRI_oChkHotToolbarMenu.Checked = oOptions.HotToolbarMenuEnabled;
                PRI_oTxtHotToolbarMenu.Text = FormatKey(oOptions.HotToolbarMenuKey);
                PRI_oTxtHotToolbarMenu.Tag = oOptions.HotToolbarMenuKey;

                PRI_oChkHotRowContextMenu.Checked = oOptions.HotRowContextMenuEnabled;
                PRI_oTxtHotRowContextMenu.Text = FormatKey(oOptions.HotRowContextMenuKey);
                PRI_oTxtHotRowContextMenu.Tag = oOptions.HotRowContextMenuKey;

                PRI_oChkHotRefreshWindow.Checked = oOptions.HotRefreshWindowEnabled;
                PRI_oTxtHotRefreshWindow.Text = FormatKey(oOptions.HotRefreshWindowKey);
                PRI_oTxtHotRefreshWindow.Tag = oOptions.HotRefreshWindowKey;

                PRI_oChkHotSHSymbolTree.Checked = oOptions.HotSHSymbolTreeEnabled;
                PRI_oTxtHotSHSymbolTree.Text = FormatKey(oOptions.HotSHSymbolTreeKey);
                PRI_oTxtHotSHSymbolTree.Tag = oOptions.HotSHSymbolTreeKey;

                PRI_oChkHotPullOrder.Checked = oOptions.HotPullOrderEnabled;
                PRI_oTxtHotPullOrder.Text = FormatKey(oOptions.HotPullOrderKey);
                PRI_oTxtHotPullOrder.Tag = oOptions.HotPullOrderKey;

                PRI_oChkHotSHWO.Checked = oOptions.HotSHWorkingOrdersEnabled;
                PRI_oTxtHotSHWO.Text = FormatKey(oOptions.HotSHWorkingOrdersKey);
                PRI_oTxtHotSHWO.Tag = oOptions.HotSHWorkingOrdersKey;

                PRI_oChkHotExitPos.Checked = oOptions.HotExitPositionEnabled;
                PRI_oTxtHotExitPos.Text = FormatKey(oOptions.HotExitPositionKey);
                PRI_oTxtHotExitPos.Tag = oOptions.HotExitPositionKey;

                PRI_oChkHotSHFills.Checked = oOptions.HotSHFillsEnabled;
                PRI_oTxtHotSHFills.Text = FormatKey(oOptions.HotSHFillsKey);
                PRI_oTxtHotSHFills.Tag = oOptions.HotSHFillsKey;

                PRI_oChkHotInsertRow.Checked = oOptions.HotInsertRowEnabled;
                PRI_oTxtHotInsertRow.Text = FormatKey(oOptions.HotInsertRowKey);
                PRI_oTxtHotInsertRow.Tag = oOptions.HotInsertRowKey;

                PRI_oChkHotInsertLabel.Checked = oOptions.HotInsertLabelEnabled;
                PRI_oTxtHotInsertLabel.Text = FormatKey(oOptions.HotInsertLabelKey);
                PRI_oTxtHotInsertLabel.Tag = oOptions.HotInsertLabelKey;

                PRI_oChkHotDeleteRow.Checked = oOptions.HotDeleteRowEnabled;
                PRI_oTxtHotDeleteRow.Text = FormatKey(oOptions.HotDeleteRowKey);
                PRI_oTxtHotDeleteRow.Tag = oOptions.HotDeleteRowKey;

                PRI_oChkHotColContMenu.Checked = oOptions.HotColContMenuEnabled;
                PRI_oTxtHotColContMenu.Text = FormatKey(oOptions.HotColContMenuKey);
                PRI_oTxtHotColContMenu.Tag = oOptions.HotColContMenuKey;

                PRI_oChkHotColAddRemove.Checked = oOptions.HotColAddRemoveEnabled;
                PRI_oTxtHotColAddRemove.Text = FormatKey(oOptions.HotColAddRemoveKey);
                PRI_oTxtHotColAddRemove.Tag = oOptions.HotColAddRemoveKey;

                PRI_oChkHotColSizeFit.Checked = oOptions.HotColSizeFitEnabled;
                PRI_oTxtHotColSizeFit.Text = FormatKey(oOptions.HotColSizeFitKey);
                PRI_oTxtHotColSizeFit.Tag = oOptions.HotColSizeFitKey;

                PRI_oChkHotColSizeContent.Checked = oOptions.HotColSizeContentEnabled;
                PRI_oTxtHotColSizeContent.Text = FormatKey(oOptions.HotColSizeContentKey);
                PRI_oTxtHotColSizeContent.Tag = oOptions.HotColSizeContentKey;

                PRI_oChkHotColSizeHeader.Checked = oOptions.HotColSizeHeaderEnabled;
                PRI_oTxtHotColSizeHeader.Text = FormatKey(oOptions.HotColSizeHeaderKey);
                PRI_oTxtHotColSizeHeader.Tag = oOptions.HotColSizeHeaderKey;

                PRI_oChkHotSizeUp.Checked = oOptions.HotSizeUpEnabled;
                PRI_oTxtHotSizeUp.Text = FormatKey(oOptions.HotSizeUpKey);
                PRI_oTxtHotSizeUp.Tag = oOptions.HotSizeUpKey;

                PRI_oChkHotSizeDown.Checked = oOptions.HotSizeDownEnabled;
                PRI_oTxtHotSizeDown.Text = FormatKey(oOptions.HotSizeDownKey);
                PRI_oTxtHotSizeDown.Tag = oOptions.HotSizeDownKey;

                PRI_oChkHotPriceUp.Checked = oOptions.HotPriceUpEnabled;
                PRI_oTxtHotPriceUp.Text = FormatKey(oOptions.HotPriceUpKey);
                PRI_oTxtHotPriceUp.Tag = oOptions.HotPriceUpKey;

                PRI_oChkHotPriceDown.Checked = oOptions.HotPriceDownEnabled;
                PRI_oTxtHotPriceDown.Text = FormatKey(oOptions.HotPriceDownKey);
                PRI_oTxtHotPriceDown.Tag = oOptions.HotPriceDownKey;

                PRI_oChkModPlaceOrder.Checked = oOptions.ModPlaceOrderEnabled;
                // The place-order key is a modifier, so it is shown through FormatModKey instead
                // of FormatKey; its Tag again holds the raw value.
                PRI_oTxtModPlaceOrder.Text = FormatModKey(oOptions.ModPlaceOrderKey);
                PRI_oTxtModPlaceOrder.Tag = oOptions.ModPlaceOrderKey;

                // LoadSounds reads the sound choices from the same options object.
                LoadSounds(oOptions);

                // Each colour band is made of five values. The outer ends, HighLossFrom and
                // ProfitTo, go into text boxes through ToString. The inner bounds are cast to
                // decimal for numeric controls.
                PRI_oTxtHighLossFrom.Text = oOptions.HighLossFrom.ToString();
                PRI_oNmHighLossTo.Value = (decimal)oOptions.HighLossTo;
                PRI_oNmModerateFrom.Value = (decimal)oOptions.ModerateFrom;
                PRI_oNmModerateTo.Value = (decimal)oOptions.ModerateTo;
                PRI_oNmProfitFrom.Value = (decimal)oOptions.ProfitFrom;
                PRI_oTxtProfitTo.Text = oOptions.ProfitTo.ToString();

                // The AB, NOV, AM and SM sets repeat the same five-value layout, each in its own
                // group of controls.
                PRI_oTxtHighLossFromAB.Text = oOptions.HighLossFromAB.ToString();
                PRI_oNmHighLossToAB.Value = (decimal)oOptions.HighLossToAB;
                PRI_oNmModerateFromAB.Value = (decimal)oOptions.ModerateFromAB;
                PRI_oNmModerateToAB.Value = (decimal)oOptions.ModerateToAB;
                PRI_oNmProfitFromAB.Value = (decimal)oOptions.ProfitFromAB;
                PRI_oTxtProfitToAB.Text = oOptions.ProfitToAB.ToString();

                PRI_oTxtHighLossFromNOV.Text = oOptions.HighLossFromNOV.ToString();
                PRI_oNmHighLossToNOV.Value = (decimal)oOptions.HighLossToNOV;
                PRI_oNmModerateFromNOV.Value = (decimal)oOptions.ModerateFromNOV;
                PRI_oNmModerateToNOV.Value = (decimal)oOptions.ModerateToNOV;
                PRI_oNmProfitFromNOV.Value = (decimal)oOptions.ProfitFromNOV;
                PRI_oTxtProfitToNOV.Text = oOptions.ProfitToNOV.ToString();

                PRI_oTxtHighLossFromAM.Text = oOptions.HighLossFromAM.ToString();
                PRI_oNmHighLossToAM.Value = (decimal)oOptions.HighLossToAM;
                PRI_oNmModerateFromAM.Value = (decimal)oOptions.ModerateFromAM;
                PRI_oNmModerateToAM.Value = (decimal)oOptions.ModerateToAM;
                PRI_oNmProfitFromAM.Value = (decimal)oOptions.ProfitFromAM;
                PRI_oTxtProfitToAM.Text = oOptions.ProfitToAM.ToString();

                PRI_oTxtHighLossFromSM.Text = oOptions.HighLossFromSM.ToString();
                PRI_oNmHighLossToSM.Value = (decimal)oOptions.HighLossToSM;
                PRI_oNmModerateFromSM.Value = (decimal)oOptions.ModerateFromSM;
                PRI_oNmModerateToSM.Value = (decimal)oOptions.ModerateToSM;
                PRI_oNmProfitFromSM.Value = (decimal)oOptions.ProfitFromSM;
                PRI_oTxtProfitToSM.Text = oOptions.ProfitToSM.ToString();

                // The alert and warning levels and the frequency are cast to decimal, the type the
                // numeric controls take.
                PRI_oNmAlertQL.Value = (decimal)oOptions.AlertQL;
                PRI_oNmWarningQL.Value = (decimal)oOptions.WarningQL;
                PRI_oNmAlertOPL.Value = (decimal)oOptions.AlertOPL;
                PRI_oNmWarningOPL.Value = (decimal)oOptions.WarningOPL;
                PRI_oNmAlertPL.Value = (decimal)oOptions.AlertPL;
                PRI_oNmWarningPL.Value = (decimal)oOptions.WarningPL;
                PRI_oNmFreq.Value = (decimal)oOptions.Frequency;
            }
            catch (Exception oException)
            {
                // The error is logged and not rethrown, so a failed load leaves the dialog open
                // with whatever was filled in before the failure.
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        #region Instance

        /// <summary>
        /// Loads a new options object into the open dialog. Also used by the constructor and by
        /// Instance when the window already exists.
        /// </summary>
        private void SetOptions(GlobalOptions oGOptions)
        {
            try
            {
                // The reference itself is kept, and the property grid edits it directly. Grid
                // changes therefore land in PRI_oOptions at once, while control values reach it
                // only through ApplyPreferences.
                PRI_oOptions = oGOptions;
                PRI_oPdOptions.SelectedObject = PRI_oOptions;
                if (oGOptions != null)
                    PRI_oCancelOptions = (GlobalOptions)oGOptions.Clone();

                // Filling the controls comes first, so the restart labels and key-group boxes work
                // from the values just loaded.
                SetPreferences(PRI_oOptions);
                ShowRestartOptionIfRequired();
                HandleKeyChecks();

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }

        }

        /// <summary>
        /// InitializeComponent must run before SetOptions, because SetOptions writes into the
        /// controls it creates.
        /// </summary>
        public Preferences(GlobalOptions oGOptions)
        {
            try
            {
                InitializeComponent();
                SetOptions(oGOptions);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Backing flag for AccountChanged. ApplySettings sets it only for the length of its
        /// TakeOptions call.
        /// </summary>
        private static bool PRI_bAccountChanged;

        /// <summary>
        /// True while the windows take applied settings in which the inactive-accounts choice
        /// changed, so they rebuild their account lists.
        /// </summary>
        public static bool AccountChanged
        {
            // Static, so windows can read it during UpdateSettings without holding the dialog.
            get { return PRI_bAccountChanged; }
        }

        /// <summary>
        /// Backing flag for AlertByChanged. Like PRI_bAccountChanged, it is set only for the length
        /// of TakeOptions in ApplySettings.
        /// </summary>
        private static bool PRI_bAlertByChangedApplied;

        /// <summary>
        /// True while the windows take applied settings changed on the RMS page, so the
        /// dashboards reload their account data.
        /// </summary>
        public static bool AlertByChanged
        {
            get { return PRI_bAlertByChangedApplied; }
        }

        /// <summary>
        /// Runs when the form loads. FrmLoad creates the saver that TakeOptions saves through, and
        /// subscribes to the static Pinger.OnPing event, which Dispose later removes.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oSaveSettingsSolo = new SaveSettingsSolo();
                PRI_oSaveSettingsSolo.OnGetSettings += OnGetSettings;
                Pinger.OnPing += new Pinger.PingHandler(OnPing);
                // Both lists are rebuilt on each load, since each populate method clears its combo
                // box first.
                PopulateLanguages();
                PopulateAvailableVersions();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Any property grid edit re-evaluates which buttons are enabled.
        /// </summary>
        private void PdPropertyValueChanged(object oSender, PropertyValueChangedEventArgs oArgs)
        {
            EnableDisableButtons();
        }

        /// <summary>
        /// Restores the defaults of the page (and tab) on show.
        /// </summary>
        private void BnDefaultClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Only the page on show is reset, chosen by the text of the selected tab.
                SetDefaultOptions(GetTabText(PRI_oTbPreferences));
                EnableDisableButtons();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Takes the limits only when they are valid; the controls are written into the options
        /// being edited, which become the application's options. Every window then takes them,
        /// and they are stored with the user settings.
        /// </summary>
        private void ApplySettings()
        {
            // The checks stop at the first failure. Nothing is written or applied unless all three
            // limit groups pass.
            if (!ValidateMaxAllLossLimits() || !ValidateAccBalanceLimits() || !ValidateQuantityLimits())
            {
                return;
            }
            // The control values are written into the edited object, which TakeOptions then copies
            // into the global options.
            ApplyPreferences(PRI_oOptions);
            PRI_bApplied = true;
            // The pending flags are exposed through the static properties only while TakeOptions
            // runs, so windows see them during UpdateSettings and at no other time.
            PRI_bAccountChanged = PRI_bAccChanged;
            PRI_bAlertByChangedApplied = PRI_bAlertByChanged;
            TakeOptions(PRI_oOptions);
            // Both the exposed flags and the pending ones are cleared, so the next Apply reports
            // only new changes.
            PRI_bAccountChanged = false;
            PRI_bAlertByChangedApplied = false;
            PRI_bAccChanged = false;
            PRI_bAlertByChanged = false;
            ShowRestartOptionIfRequired();
        }

        /// <summary>
        /// Puts back the options the dialog was opened with, after an Apply.
        /// </summary>
        private void CancelSettings()
        {
            // Applies and saves the snapshot exactly as Apply would, but the dialog's controls and
            // PRI_oOptions are not reset here. If no snapshot was ever taken, ExtractProps on null
            // throws, and the error is caught and logged in TakeOptions.
            TakeOptions(PRI_oCancelOptions);
        }

        /// <summary>
        /// Makes oOptions the application's live settings, pushes them to every window, then saves
        /// them. Apply and Cancel both go through here.
        /// </summary>
        private void TakeOptions(GlobalOptions oOptions)
        {
            try
            {
                // The values are instilled into the existing global object rather than replacing
                // it. Code holding that object therefore sees the new values.
                AppMain.PUB_oGlobalOptions.InstillProps(oOptions.ExtractProps());
                // The loop runs over a copy of the window list, so it is not disturbed if an
                // UpdateSettings call opens or closes a window.
                foreach (object oWindow in AppMain.Windows.ToArray())
                {
                    IUpdateSettings oUpdate = oWindow as IUpdateSettings;
                    if (oUpdate != null)
                    {
                        oUpdate.UpdateSettings();
                    }
                }
                // The main frame and the connection's quotes update after the other windows.
                AppMain.PUB_oMainFrame.UpdateSettings();
                AppMain.PUB_oOmneConn.UpdateTmQuotes();

                // The save request is built from the global object after the instill, so it
                // carries the values just applied.
                SoloContext oContext = new SoloContext();
                oContext.WhatToDo = WhatToDo.SavePreferences;
                oContext.PreferencesData = AppMain.PUB_oGlobalOptions.ExtractProps();
                PRI_oSaveSettingsSolo.GetUserSettings(oContext);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Each label sits beside the option whose change needs a restart. Static like
        /// OnLanguageAdded: it does nothing while no Preferences window is open.
        /// </summary>
        public static void ShowRestartOptionIfRequired()
        {
            try
            {
                // This method is static, so it has to go through the single instance. With no
                // dialog open there are no labels to update.
                if (PRI_oInstance == null)
                {
                    return;
                }
                // Each label's visibility follows its own MainFrame check. Calling again after
                // Apply hides any label that is no longer needed.
                PRI_oInstance.PRI_oLblRestart.Visible = MainFrame.IsRestartRequired1();
                PRI_oInstance.PRI_oLblRestart2.Visible = MainFrame.IsRestartRequired2();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Each group's enable-all box is kept in the group's Tag for ChkKeysClicked, and is
        /// checked when any box of its group is.
        /// </summary>
        private void HandleKeyChecks()
        {
            try
            {
                // Runs over the eight group enable boxes. Each box is stored in its container's
                // Tag, where ChkKeysClicked finds it, and its state is then set from the boxes in
                // its group.
                foreach (CheckBox oChkEnDis in new CheckBox[] { PRI_oChkGeneral, PRI_oChkGlobal, PRI_oChkQty, PRI_oChkGridColumn, PRI_oChkOB, PRI_oChkAO, PRI_oChkPA, PRI_oChkQB })
                {
                    oChkEnDis.Parent.Tag = oChkEnDis;
                    DecideIfChecked(oChkEnDis);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// "(Default)" and every language with a display name; the edited options' language is
        /// selected.
        /// </summary>
        private void PopulateLanguages()
        {
            try
            {
                // Clearing first keeps repeated loads from duplicating entries.
                PRI_oCbLanguages.Items.Clear();
                PRI_oCbLanguages.Items.Add("(Default)");
                // Without a display-name map, "(Default)" is the only choice.
                if (Localized.PUB_oDisplayToCode != null)
                {
                    foreach (string sDisplay in Localized.PUB_oDisplayToCode.Keys)
                    {
                        PRI_oCbLanguages.Items.Add(sDisplay);
                    }
                }
                // Falls back to the application's current language when no options are being
                // edited. GetDisplayOrDefault turns the code into the entry to select.
                PRI_oCbLanguages.SelectedItem = Localized.GetDisplayOrDefault(PRI_oOptions != null ? PRI_oOptions.LanguageCode : AppMain.PUB_oGlobalOptions.LanguageCode);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The installed versions; the Tag holds their paths in the same order.
        /// </summary>
        private void PopulateAvailableVersions()
        {
            try
            {
                List<string> oNames;
                List<string> oPaths;
                string sUpdateVersion;
                int iRunUpdate;
                PRI_oCbUpdAvailable.Items.Clear();
                // The Tag and the delete button are reset before the query. If the query fails,
                // the dialog is left with an empty list, no paths and delete disabled.
                PRI_oCbUpdAvailable.Tag = null;
                PRI_oBnUpdDelete.Enabled = false;
                // A false result leaves the combo box empty. Only the names and paths are used
                // here.
                if (!Updater.GetAvailableVersions(out oNames, out oPaths, out sUpdateVersion, out iRunUpdate))
                {
                    return;
                }
                PRI_oCbUpdAvailable.Items.AddRange(oNames.ToArray());
                // The path at index i of the Tag list belongs to the item at index i of Items, so
                // both lists must stay in step.
                PRI_oCbUpdAvailable.Tag = oPaths;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The sound file chosen for an event of the sounds tree, or null.
        /// </summary>
        private string ExtractSoundFile(string sEvent)
        {
            // Find matches on node keys and, with true, searches every level. Only the first match
            // counts.
            TreeNode[] oNodes = PRI_oTvEvents.Nodes.Find(sEvent, true);
            if (oNodes.Length == 0)
            {
                return null;
            }
            // A node whose Tag is not a FileInfo is treated as having no sound.
            System.IO.FileInfo oFileInfo = oNodes[0].Tag as System.IO.FileInfo;
            return oFileInfo != null ? oFileInfo.FullName : null;
        }

        public static void SetInstanceAsync()
        {
            try
            {
                // Queues Instance(null) on the connection control's thread without waiting for it.
                // With null, an open dialog gets a null PRI_oOptions and its controls and cancel
                // snapshot stay unchanged. With no dialog, a new one is built the same way.
                AppMain.PUB_oOmneConn.BeginInvoke(new InstanceDel(Preferences.Instance), new object[1] { null });
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns the single dialog, creating it on first use or reloading the open one with
        /// oGOptions. It returns null if that throws.
        /// </summary>
        public static Preferences Instance(GlobalOptions oGOptions)
        {
            try
            {

                if (PRI_oInstance == null)
                    PRI_oInstance = new Preferences(oGOptions);
                else
                    PRI_oInstance.SetOptions(oGOptions);

                // Apply starts disabled, since the freshly loaded options have no edits yet.
                PRI_oInstance.PRI_oBnApply.Enabled = false;

                return PRI_oInstance;

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Brings the RMS tab to the front.
        /// </summary>
        public void SelectRMS()
        {
            try
            {
                PRI_oTbPreferences.SelectedTab = PRI_oTbpRMS;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Selects the grid property whose label is sName. It climbs from the current selection to
        /// the root, then searches categories and their direct children only, taking the first
        /// exact, case-sensitive match. Nothing happens if the grid has no selection to climb from.
        /// </summary>
        private void SelectAnItem(string sName)
        {
            try
            {
                if (PRI_oPdOptions.SelectedGridItem == null) return;

                GridItem oItem = PRI_oPdOptions.SelectedGridItem;
                while (oItem.Parent != null)
                {
                    oItem = oItem.Parent;
                }

                foreach (GridItem oItem1 in oItem.GridItems)
                {
                    foreach (GridItem oItem2 in oItem1.GridItems)
                    {
                        if (oItem2.Label == sName)
                        {
                            // The matched item's category label is passed to LogIfEnabled before
                            // selection.
                            OmneConnDetails.LogIfEnabled(oItem1.Label);
                            PRI_oPdOptions.SelectedGridItem = oItem2;
                            // The grid takes focus before the item is selected.
                            PRI_oPdOptions.Focus();
                            oItem2.Select();
                            return;
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The colours tab is shown first, so the grid search runs on the page the user will see.
        /// </summary>
        public void SelectColors(string sColor)
        {
            try
            {
                PRI_oTbPreferences.SelectedTab = PRI_oTbpColors;
                SelectAnItem(sColor);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        #region Overrides

        /// <summary>
        /// The sounds tree is localized here before the base language handling runs.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeTree(this.PRI_oTvEvents);
                base.OnSelectLanguage();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // The handler is removed with a new delegate for the same method, which removes
                // the subscription FrmLoad added. Without this, the static event would keep the
                // disposed dialog reachable.
                Pinger.OnPing -= new Pinger.PingHandler(OnPing);

                if (bDisposing && components != null)
                {
                    components.Dispose();
                }

                this.Owner = null;
                // Clearing the shared reference makes the next Instance call build a new dialog.
                // It also makes ShowRestartOptionIfRequired do nothing until then.
                Preferences.PRI_oInstance = null;
                base.Dispose(bDisposing);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                base.Dispose(bDisposing);
            }
        }

        #endregion
    }

    #endregion

}
