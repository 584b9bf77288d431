/*
 * Resets one page of the Preferences dialog to the application's default options, and handles the
 * dialog's shared chores: reading an inner tab's caption, turning on the Default and Apply buttons
 * after edits, and picking and playing alert sounds. SetDefaultOptions takes a page name. For
 * pages with inner tabs it asks GetTabText which tab is showing and resets only that tab. Most
 * pages are reset by writing defaults into form controls, while the Sounds and Colors pages write
 * straight into the GlobalOptions object shown in the property grid. PopuateSounds, BnBrowseClick
 * and BnPlayClick share PRI_sFileName and the sound combo box's Tag. Every method catches its own
 * exceptions and hands them to the common log rather than passing them on.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace com.welteno.gallero 
{
    public partial class Preferences : KeyForm
    {
        /// <summary>
        /// sName names a page: General, Performance, Alerts, RMS, Shortcuts, Sounds or Colors. Any
        /// other name, null included, reaches the default case and changes nothing. For General,
        /// Performance and Shortcuts only the inner tab now showing is reset. For example, pressing
        /// Default while General shows "Privacy" resets the three privacy check boxes and leaves
        /// the "Windows" and "Common" tabs as the user left them.
        /// </summary>
        private void SetDefaultOptions(String sName)
        {
            // A single try covers the whole reset, so a throw partway through leaves earlier
            // controls already at their defaults and later ones unchanged.
            try
            {
                // The defaults object is only read here and never written.
                GlobalOptions oDefGlobalOptions = AppMain.PUB_oDefGlobalOptions;
                // This is the object the property grid is editing. The cast throws if the grid
                // holds another type, and the catch then skips every page. If the grid has nothing
                // selected the variable is null, and only the code that touches it fails.
                GlobalOptions oGlobalOptions = (GlobalOptions)PRI_oPdOptions.SelectedObject;
                switch(sName)
                {
                    case "General":
                        // GetTabText returns null when no inner tab is selected. A switch on null
                        // matches no case, so nothing is reset. Captions are compared exactly and
                        // with case, so renaming a tab's caption silently stops its reset.
                        switch(GetTabText(PRI_oTbGeneral)) 
                        {
                            case "Updates":
                                // This page only writes default values into controls and leaves
                                // the GlobalOptions objects untouched. Setting Checked, Text or
                                // Value can raise the controls' change events, which reach
                                // ChkCheckedChanged or TxtChanged wherever those are wired.
                                PRI_oChkAutoUpdate.Checked = oDefGlobalOptions.AutoUpdate;
                                break;
                            case "Languages":
                                // Localized.GetDisplayOrDefault turns the stored language code
                                // into the value given to the combo box. SelectedItem looks the
                                // value up by equality, so it has to equal one of the list's
                                // items.
                                PRI_oCbLanguages.SelectedItem = Localized.GetDisplayOrDefault(oDefGlobalOptions.LanguageCode);
                                break;
                            case "Windows":
                                PRI_oChkPullOrder.Checked = oDefGlobalOptions.PullOrderConfirmation;
                                PRI_oChkHideSpreadPos.Checked = oDefGlobalOptions.HideSpreadPos;
                                PRI_oChkExitPosition.Checked = oDefGlobalOptions.ExitPositionConfirmation;
                                PRI_oChkHideOBSize.Checked = oDefGlobalOptions.HideSizesOB;
                                PRI_oChkDisableTipsOB.Checked = oDefGlobalOptions.DisableTipsOB;
                                PRI_oChkShowOrderStatusOB.Checked = oDefGlobalOptions.ShowOrderStatusOB;
                                PRI_oChkHighlightBracket.Checked = oDefGlobalOptions.HighlightBracketEnabled;
                                PRI_oChkShowSettlementOB.Checked = oDefGlobalOptions.ShowSettlementOB;
                                PRI_oChkShowLeanPriceOB.Checked = oDefGlobalOptions.ShowLeanPriceOB;
                                PRI_oChkShowVWAPOB.Checked = oDefGlobalOptions.ShowVwapOB;
                                PRI_oChkShowMarketModeOp.Checked = oDefGlobalOptions.ShowMarketModeInOptions;
                                // The stored SearchScope value is used as the combo item itself,
                                // so the list must hold items that compare equal to it.
                                PRI_oCbSearch.SelectedItem = oDefGlobalOptions.SearchScope;
                                PRI_oChkHideFocus.Checked = oDefGlobalOptions.HideFocusOnQty;
                                PRI_oChkCloseWhenDone.Checked = oDefGlobalOptions.CloseWhenDone;
                                PRI_oChkAutoSetDefQty.Checked = oDefGlobalOptions.AutoSetDefaultQty;
                                break;
                            case "Privacy":
                                PRI_oChkShowSystemName.Checked = oDefGlobalOptions.ShowSystemName;
                                PRI_oChkShowSystemNameMain.Checked = oDefGlobalOptions.ShowSystemNameMain;
                                PRI_oChkShowUserInfoMain.Checked = oDefGlobalOptions.ShowUserInfoMain;
                                break;
                            case "Common":
                                PRI_oChkSuppressScrollbars.Checked = oDefGlobalOptions.SuppressScrollBars;
                                PRI_oChkAsMakeChild.Checked = oDefGlobalOptions.MakeAsChild;
                                PRI_oChkAutoResizeChildren.Checked = oDefGlobalOptions.ResizeChildren;
                                PRI_oChkExitApp.Checked = oDefGlobalOptions.ExitAppConfirmation;
                                PRI_oChkWarnIfWOorPos.Checked = oDefGlobalOptions.WarnIfOrdersOrPositions;
                                
                                // NumericUpDown.Value throws ArgumentOutOfRangeException for a
                                // value outside the box's Minimum and Maximum. The outer catch
                                // then ends this tab's reset at that line.
                                PRI_oNmPeriod1.Value = oDefGlobalOptions.RatePeriod1;
                                PRI_oNmPeriod2.Value = oDefGlobalOptions.RatePeriod2;
                                PRI_oNmPeriod3.Value = oDefGlobalOptions.RatePeriod3;
                                PRI_oChkPeriod1.Checked = oDefGlobalOptions.DisplayRatePeriod1;
                                PRI_oChkPeriod2.Checked = oDefGlobalOptions.DisplayRatePeriod2;
                                PRI_oChkPeriod3.Checked = oDefGlobalOptions.DisplayRatePeriod3;
                                PRI_oChkShowOrderStatusMain.Checked = oDefGlobalOptions.ShowOrderStatusMain;
                                
                                PRI_oChkHideInactiveAcc.Checked = oDefGlobalOptions.HideInactiveAccounts;
                                PRI_oChkDecimalOnly.Checked = oDefGlobalOptions.DecimalPricesOnly;
                                PRI_oChkConfirmClose.Checked = oDefGlobalOptions.ConfirmCloseWindow;
                                // The separator is shown as its string form, and the same string
                                // is also kept in the box's Tag.
                                PRI_oTxtSymbolSeparator.Text = oDefGlobalOptions.SymbolSeparator.ToString();
                                PRI_oTxtSymbolSeparator.Tag = oDefGlobalOptions.SymbolSeparator.ToString();
                                // NumericUpDown.Value is a decimal, so the stored width is cast
                                // before it is assigned. The same applies to the RMS thresholds
                                // further down.
                                PRI_oNmMinColWidth.Value = (decimal)oDefGlobalOptions.GridMinColWidth;
                                PRI_oChkFSColHeaders.Checked = oDefGlobalOptions.FullScreenControls;
                                PRI_oChkKeepSelection.Checked = oDefGlobalOptions.KeepSelection;
                                PRI_oChkCloseAllBefore.Checked = oDefGlobalOptions.CloseAllBefore;
                                PRI_oChkSaveSettings.Checked = oDefGlobalOptions.SaveSettingsbyDefault;
                                PRI_oChkRetainDrawingsChart.Checked = oDefGlobalOptions.RetainDrawingsChart;
                                PRI_oChkConfirmOrder.Checked = oDefGlobalOptions.ConfirmOrderConfirmation;
                                PRI_oChkDeleteContract.Checked = oDefGlobalOptions.DeleteContractConfirmation;
                                PRI_oChkPullOrderOB.Checked = oDefGlobalOptions.PullOrderConfirmationOB;
                                PRI_oChkBindPOtoQB.Checked = oDefGlobalOptions.BindPlaceOrderToQB;

                                PRI_oChkModifyPriceOB.Checked = oDefGlobalOptions.ModifyPriceConfOB;
                                PRI_oChkAutoCenterOB.Checked = oDefGlobalOptions.AutoCenterOB;
                                // The auto-center interval goes into the numeric box that sits
                                // beside the auto-center check box set on the line above.
                                PRI_oNmAutoCenterOB.Value = oDefGlobalOptions.AutoCenterOBInterval;

                                PRI_oChkSaveLoginInfo.Checked = oGlobalOptions.SaveLoginInfo;
                                break;
                        }
                        break;
                    case "Performance":
                        switch (GetTabText(PRI_oTbPerf))
                        {
                            case "General":
                                // With an aggregated configuration this tab is left as it is. The
                                // break leaves only the inner switch, and the outer break that
                                // follows then ends the page.
                                if (ConfiguationSettings.IS_AGGREGATED)
                                    break;

                                // TrackBar.Value also throws ArgumentOutOfRangeException when the
                                // default lies outside the slider's range, which stops the reset
                                // here.
                                PRI_oTbBar.Value = oDefGlobalOptions.MaxUpdates;
                                PRI_oTbBarOB.Value = oDefGlobalOptions.MaxUpdatesOB; 
                                PRI_oChkAdaptive.Checked = oDefGlobalOptions.AdaptivePerformance;
                                break;
                            case "Chart":
                                // The Chart tab has one slider and no other control to reset.
                                PRI_oTbBarCH.Value = oDefGlobalOptions.MaxUpdatesCH;
                                break;
                        }
                        break;
                    case "Alerts":
                        // Alerts has no inner tabs, so the whole page is reset whichever part of
                        // it is on screen. Suppress flags go to check boxes, then stack counts,
                        // then stay delays.
                        PRI_oChkRMSWarning.Checked = oDefGlobalOptions.SuppressRMSWarning;
                        PRI_oChkFillAlert.Checked = oDefGlobalOptions.SuppressFillAlert;
                        PRI_oChkOrderAlert.Checked = oDefGlobalOptions.SuppressOrderAlert;
                        PRI_oChkExceptionAlert.Checked = oDefGlobalOptions.SuppressExceptionAlert;
                        PRI_oChkPOAlert.Checked = oDefGlobalOptions.SuppressPlaceOrderAlert;
                        PRI_oChkALAlert.Checked = oDefGlobalOptions.SuppressAutoLiqAlert;
                        PRI_oChkPRAlert.Checked = oDefGlobalOptions.SuppressPriceAlert;
                        PRI_oChkSLAlert.Checked = oDefGlobalOptions.SuppressSelLoadAlert;
                        PRI_oChkALWarning.Checked = oDefGlobalOptions.SuppressAutoLiqWarning;
                        // Stack counts are copied into the numeric boxes without change.
                        PRI_oNmFillAlertStack.Value = oDefGlobalOptions.FillAlertStack;
                        PRI_oNmRMSWarningStack.Value = oDefGlobalOptions.RMSWarningStack;
                        PRI_oNmOrderAlertStack.Value = oDefGlobalOptions.OrderAlertStack;
                        PRI_oNmAdminAlertStack.Value = oDefGlobalOptions.AdminAlertStack;
                        PRI_oNmPOAlertStack.Value = oDefGlobalOptions.PlaceOrderAlertStack;
                        PRI_oNmALAlertStack.Value = oDefGlobalOptions.AutoLiqAlertStack;
                        PRI_oNmPRAlertStack.Value = oDefGlobalOptions.PriceAlertStack;
                        // Each stay delay is divided by 100 for display, so a stored 3000 shows as
                        // 30. If the delay is an integer type the division drops the remainder, so
                        // 3050 would also show as 30.
                        PRI_oNmFillAlert.Value = oDefGlobalOptions.FillAlertStayDelay / 100;
                        PRI_oNmRMSAlert.Value = oDefGlobalOptions.RMSWarningStayDelay / 100;
                        PRI_oNmAdminAlert.Value = oDefGlobalOptions.AdminAlertStayDelay / 100;
                        PRI_oNmOrderAlert.Value = oDefGlobalOptions.OrderAlertStayDelay / 100;
                        PRI_oNmPOAlert.Value = oDefGlobalOptions.PlaceOrderAlertStayDelay / 100;
                        PRI_oNmALAlert.Value = oDefGlobalOptions.AutoLiqAlertStayDelay / 100;
                        PRI_oNmPRAlert.Value = oDefGlobalOptions.PriceAlertStayDelay / 100;
                        break;
                    case "RMS":
                        // The five groups below fill the same six controls in turn. The outer From
                        // and To bounds go to text boxes through ToString, and the four inner
                        // bounds go to numeric boxes through a decimal cast.
                        PRI_oTxtHighLossFrom.Text = oDefGlobalOptions.HighLossFrom.ToString();
                        PRI_oNmHighLossTo.Value = (decimal)oDefGlobalOptions.HighLossTo;
                        PRI_oNmModerateFrom.Value = (decimal)oDefGlobalOptions.ModerateFrom;
                        PRI_oNmModerateTo.Value = (decimal)oDefGlobalOptions.ModerateTo;
                        PRI_oNmProfitFrom.Value = (decimal)oDefGlobalOptions.ProfitFrom;
                        PRI_oTxtProfitTo.Text = oDefGlobalOptions.ProfitTo.ToString();

                        PRI_oTxtHighLossFromAB.Text = oDefGlobalOptions.HighLossFromAB.ToString();
                        PRI_oNmHighLossToAB.Value = (decimal)oDefGlobalOptions.HighLossToAB;
                        PRI_oNmModerateFromAB.Value = (decimal)oDefGlobalOptions.ModerateFromAB;
                        PRI_oNmModerateToAB.Value = (decimal)oDefGlobalOptions.ModerateToAB;
                        PRI_oNmProfitFromAB.Value = (decimal)oDefGlobalOptions.ProfitFromAB;
                        PRI_oTxtProfitToAB.Text = oDefGlobalOptions.ProfitToAB.ToString();

                        PRI_oTxtHighLossFromNOV.Text = oDefGlobalOptions.HighLossFromNOV.ToString();
                        PRI_oNmHighLossToNOV.Value = (decimal)oDefGlobalOptions.HighLossToNOV;
                        PRI_oNmModerateFromNOV.Value = (decimal)oDefGlobalOptions.ModerateFromNOV;
                        PRI_oNmModerateToNOV.Value = (decimal)oDefGlobalOptions.ModerateToNOV;
                        PRI_oNmProfitFromNOV.Value = (decimal)oDefGlobalOptions.ProfitFromNOV;
                        PRI_oTxtProfitToNOV.Text = oDefGlobalOptions.ProfitToNOV.ToString();

                        PRI_oTxtHighLossFromAM.Text = oDefGlobalOptions.HighLossFromAM.ToString();
                        PRI_oNmHighLossToAM.Value = (decimal)oDefGlobalOptions.HighLossToAM;
                        PRI_oNmModerateFromAM.Value = (decimal)oDefGlobalOptions.ModerateFromAM;
                        PRI_oNmModerateToAM.Value = (decimal)oDefGlobalOptions.ModerateToAM;
                        PRI_oNmProfitFromAM.Value = (decimal)oDefGlobalOptions.ProfitFromAM;
                        PRI_oTxtProfitToAM.Text = oDefGlobalOptions.ProfitToAM.ToString();

                        PRI_oTxtHighLossFromSM.Text = oDefGlobalOptions.HighLossFromSM.ToString();
                        PRI_oNmHighLossToSM.Value = (decimal)oDefGlobalOptions.HighLossToSM;
                        PRI_oNmModerateFromSM.Value = (decimal)oDefGlobalOptions.ModerateFromSM;
                        PRI_oNmModerateToSM.Value = (decimal)oDefGlobalOptions.ModerateToSM;
                        PRI_oNmProfitFromSM.Value = (decimal)oDefGlobalOptions.ProfitFromSM;
                        PRI_oTxtProfitToSM.Text = oDefGlobalOptions.ProfitToSM.ToString();

                        // Alert and warning thresholds come in pairs, one pair per suffix, each in
                        // its own numeric box.
                        PRI_oNmAlertQL.Value = (decimal)oDefGlobalOptions.AlertQL;
                        PRI_oNmWarningQL.Value = (decimal)oDefGlobalOptions.WarningQL;
                        PRI_oNmAlertOPL.Value = (decimal)oDefGlobalOptions.AlertOPL;
                        PRI_oNmWarningOPL.Value = (decimal)oDefGlobalOptions.WarningOPL;

                        PRI_oNmAlertPL.Value = (decimal)oDefGlobalOptions.AlertPL;
                        PRI_oNmWarningPL.Value = (decimal)oDefGlobalOptions.WarningPL;

                        // The frequency box is the last RMS control reset. If an earlier box
                        // rejected its value, this one stays as it was.
                        PRI_oNmFreq.Value = (decimal)oDefGlobalOptions.Frequency;
                        break;
                    case "Shortcuts":
                        // The Shortcuts page splits into a Common tab and a Windows tab. Only the
                        // tab on screen is reset.
                        switch (GetTabText(PRI_oTbHot))
                        {
                            case "Common":
                                // Each shortcut row resets its enable check box and its key box.
                                // The box's Text gets FormatKey's rendering of the default key,
                                // and its Tag gets the raw key value.
                                PRI_oChkHotCenterLTP.Checked = oDefGlobalOptions.HotCenterLTPEnabled;
                                PRI_oTxtHotCenterLTP.Text = FormatKey(oDefGlobalOptions.HotCenterLTPKey);
                                PRI_oTxtHotCenterLTP.Tag = oDefGlobalOptions.HotCenterLTPKey;

                                PRI_oChkHotToolbarMenu.Checked = oDefGlobalOptions.HotToolbarMenuEnabled;
                                PRI_oTxtHotToolbarMenu.Text = FormatKey(oDefGlobalOptions.HotToolbarMenuKey);
                                PRI_oTxtHotToolbarMenu.Tag = oDefGlobalOptions.HotToolbarMenuKey;

                                PRI_oChkHotRowContextMenu.Checked = oDefGlobalOptions.HotRowContextMenuEnabled;
                                PRI_oTxtHotRowContextMenu.Text = FormatKey(oDefGlobalOptions.HotRowContextMenuKey);
                                PRI_oTxtHotRowContextMenu.Tag = oDefGlobalOptions.HotRowContextMenuKey;

                                PRI_oChkHotRefreshWindow.Checked = oDefGlobalOptions.HotRefreshWindowEnabled;
                                PRI_oTxtHotRefreshWindow.Text = FormatKey(oDefGlobalOptions.HotRefreshWindowKey);
                                PRI_oTxtHotRefreshWindow.Tag = oDefGlobalOptions.HotRefreshWindowKey;

                                PRI_oChkHotSHSymbolTree.Checked = oDefGlobalOptions.HotSHSymbolTreeEnabled;
                                PRI_oTxtHotSHSymbolTree.Text = FormatKey(oDefGlobalOptions.HotSHSymbolTreeKey);
                                PRI_oTxtHotSHSymbolTree.Tag = oDefGlobalOptions.HotSHSymbolTreeKey;

                                PRI_oChkHotColContMenu.Checked = oDefGlobalOptions.HotColContMenuEnabled;
                                PRI_oTxtHotColContMenu.Text = FormatKey(oDefGlobalOptions.HotColContMenuKey);
                                PRI_oTxtHotColContMenu.Tag = oDefGlobalOptions.HotColContMenuKey;

                                PRI_oChkHotColAddRemove.Checked = oDefGlobalOptions.HotColAddRemoveEnabled;
                                PRI_oTxtHotColAddRemove.Text = FormatKey(oDefGlobalOptions.HotColAddRemoveKey);
                                PRI_oTxtHotColAddRemove.Tag = oDefGlobalOptions.HotColAddRemoveKey;

                                PRI_oChkHotColSizeFit.Checked = oDefGlobalOptions.HotColSizeFitEnabled;
                                PRI_oTxtHotColSizeFit.Text = FormatKey(oDefGlobalOptions.HotColSizeFitKey);
                                PRI_oTxtHotColSizeFit.Tag = oDefGlobalOptions.HotColSizeFitKey;

                                PRI_oChkHotColSizeContent.Checked = oDefGlobalOptions.HotColSizeContentEnabled;
                                PRI_oTxtHotColSizeContent.Text = FormatKey(oDefGlobalOptions.HotColSizeContentKey);
                                PRI_oTxtHotColSizeContent.Tag = oDefGlobalOptions.HotColSizeContentKey;

                                PRI_oChkHotColSizeHeader.Checked = oDefGlobalOptions.HotColSizeHeaderEnabled;
                                PRI_oTxtHotColSizeHeader.Text = FormatKey(oDefGlobalOptions.HotColSizeHeaderKey);
                                PRI_oTxtHotColSizeHeader.Tag = oDefGlobalOptions.HotColSizeHeaderKey;

                                PRI_oChkHotSizeUp.Checked = oDefGlobalOptions.HotSizeUpEnabled;
                                PRI_oTxtHotSizeUp.Text = FormatKey(oDefGlobalOptions.HotSizeUpKey);
                                PRI_oTxtHotSizeUp.Tag = oDefGlobalOptions.HotSizeUpKey;

                                PRI_oChkHotSizeDown.Checked = oDefGlobalOptions.HotSizeDownEnabled;
                                PRI_oTxtHotSizeDown.Text = FormatKey(oDefGlobalOptions.HotSizeDownKey);
                                PRI_oTxtHotSizeDown.Tag = oDefGlobalOptions.HotSizeDownKey;

                                PRI_oChkHotPriceUp.Checked = oDefGlobalOptions.HotPriceUpEnabled;
                                PRI_oTxtHotPriceUp.Text = FormatKey(oDefGlobalOptions.HotPriceUpKey);
                                PRI_oTxtHotPriceUp.Tag = oDefGlobalOptions.HotPriceUpKey;

                                PRI_oChkHotPriceDown.Checked = oDefGlobalOptions.HotPriceDownEnabled;
                                PRI_oTxtHotPriceDown.Text = FormatKey(oDefGlobalOptions.HotPriceDownKey);
                                PRI_oTxtHotPriceDown.Tag = oDefGlobalOptions.HotPriceDownKey;
                                break;
                            case "Windows":
                                // The Windows tab follows the same per-row pattern as the Common
                                // tab, starting with the limit and market order keys.
                                PRI_oChkHotBuyLim.Checked = oDefGlobalOptions.HotBuyLimEnabled;
                                PRI_oTxtHotBuyLim.Text = FormatKey(oDefGlobalOptions.HotBuyLimKey);
                                PRI_oTxtHotBuyLim.Tag = oDefGlobalOptions.HotBuyLimKey;

                                PRI_oChkHotSellLim.Checked = oDefGlobalOptions.HotSellLimEnabled;
                                PRI_oTxtHotSellLim.Text = FormatKey(oDefGlobalOptions.HotSellLimKey);
                                PRI_oTxtHotSellLim.Tag = oDefGlobalOptions.HotSellLimKey;

                                PRI_oChkHotBuyMkt.Checked = oDefGlobalOptions.HotBuyMktEnabled;
                                PRI_oTxtHotBuyMkt.Text = FormatKey(oDefGlobalOptions.HotBuyMktKey);
                                PRI_oTxtHotBuyMkt.Tag = oDefGlobalOptions.HotBuyMktKey;

                                PRI_oChkHotSellMkt.Checked = oDefGlobalOptions.HotSellMktEnabled;
                                PRI_oTxtHotSellMkt.Text = FormatKey(oDefGlobalOptions.HotSellMktKey);
                                PRI_oTxtHotSellMkt.Tag = oDefGlobalOptions.HotSellMktKey;

                                PRI_oChkHotCancelWO.Checked = oDefGlobalOptions.HotCancelWOEnabled;
                                PRI_oTxtHotCancelWO.Text = FormatKey(oDefGlobalOptions.HotCancelWOKey);
                                PRI_oTxtHotCancelWO.Tag = oDefGlobalOptions.HotCancelWOKey;

                                PRI_oChkHotCancelWOAndExit.Checked = oDefGlobalOptions.HotCancelWOAndExitEnabled;
                                PRI_oTxtHotCancelWOAndExit.Text = FormatKey(oDefGlobalOptions.HotCancelWOAndExitKey);
                                PRI_oTxtHotCancelWOAndExit.Tag = oDefGlobalOptions.HotCancelWOAndExitKey;

                                // The order-book rows reset their enable check box and their key
                                // text through FormatKey.
                                PRI_oChkHotCancelOB.Checked = oDefGlobalOptions.HotCancelAllOBEnabled;
                                PRI_oTxtHotCancelOB.Text = FormatKey(oDefGlobalOptions.HotCancelAllOBKey);
                                PRI_oChkHotCanFltnOB.Checked = oDefGlobalOptions.HotCancelFlattenOBEnabled;
                                PRI_oTxtHotCanFltnOB.Text = FormatKey(oDefGlobalOptions.HotCancelFlattenOBKey);
                                PRI_oChkHotRevPosOB.Checked = oDefGlobalOptions.HotReversePosOBEnabled;
                                PRI_oTxtHotRevPosOB.Text = FormatKey(oDefGlobalOptions.HotReversePosOBKey);

                                PRI_oChkHotBuyMktOB.Checked = oDefGlobalOptions.HotBuyMarketOBEnabled;
                                PRI_oTxtHotBuyMktOB.Text = FormatKey(oDefGlobalOptions.HotBuyMarketOBKey);
                                PRI_oChkHotSellMktOB.Checked = oDefGlobalOptions.HotSellMarketOBEnabled;
                                PRI_oTxtHotSellMktOB.Text = FormatKey(oDefGlobalOptions.HotSellMarketOBKey);
                                PRI_oChkHotJoinBidOB.Checked = oDefGlobalOptions.HotJoinBidOBEnabled;
                                PRI_oTxtHotJoinBidOB.Text = FormatKey(oDefGlobalOptions.HotJoinBidOBKey);
                                PRI_oChkHotJoinAskOB.Checked = oDefGlobalOptions.HotJoinAskOBEnabled;
                                PRI_oTxtHotJoinAskOB.Text = FormatKey(oDefGlobalOptions.HotJoinAskOBKey);
                                PRI_oChkHotJoinAskBidOB.Checked = oDefGlobalOptions.HotJoinAskBidOBEnabled;
                                PRI_oTxtHotJoinAskBidOB.Text = FormatKey(oDefGlobalOptions.HotJoinAskBidOBKey);
                                PRI_oChkHotBuyAskOB.Checked = oDefGlobalOptions.HotBuyAskOBEnabled;
                                PRI_oTxtHotBuyAskOB.Text = FormatKey(oDefGlobalOptions.HotBuyAskOBKey);
                                PRI_oChkHotSellBidOB.Checked = oDefGlobalOptions.HotSellBidOBEnabled;
                                PRI_oTxtHotSellBidOB.Text = FormatKey(oDefGlobalOptions.HotSellBidOBKey);
                                PRI_oChkHotQtyOB.Checked = oDefGlobalOptions.HotQtyOBEnabled;
                                PRI_oTxtHotQtyOB.Text = FormatKey(oDefGlobalOptions.HotQtyOBKey);
                                
                                // From the pull-order row on, rows again set Checked, Text and Tag
                                // together.
                                PRI_oChkHotPullOrder.Checked = oDefGlobalOptions.HotPullOrderEnabled;
                                PRI_oTxtHotPullOrder.Text = FormatKey(oDefGlobalOptions.HotPullOrderKey);
                                PRI_oTxtHotPullOrder.Tag = oDefGlobalOptions.HotPullOrderKey;

                                PRI_oChkHotSHWO.Checked = oDefGlobalOptions.HotSHWorkingOrdersEnabled;
                                PRI_oTxtHotSHWO.Text = FormatKey(oDefGlobalOptions.HotSHWorkingOrdersKey);
                                PRI_oTxtHotSHWO.Tag = oDefGlobalOptions.HotSHWorkingOrdersKey;

                                PRI_oChkHotExitPos.Checked = oDefGlobalOptions.HotExitPositionEnabled;
                                PRI_oTxtHotExitPos.Text = FormatKey(oDefGlobalOptions.HotExitPositionKey);
                                PRI_oTxtHotExitPos.Tag = oDefGlobalOptions.HotExitPositionKey;

                                PRI_oChkHotSHFills.Checked = oDefGlobalOptions.HotSHFillsEnabled;
                                PRI_oTxtHotSHFills.Text = FormatKey(oDefGlobalOptions.HotSHFillsKey);
                                PRI_oTxtHotSHFills.Tag = oDefGlobalOptions.HotSHFillsKey;

                                PRI_oChkHotInsertRow.Checked = oDefGlobalOptions.HotInsertRowEnabled;
                                PRI_oTxtHotInsertRow.Text = FormatKey(oDefGlobalOptions.HotInsertRowKey);
                                PRI_oTxtHotInsertRow.Tag = oDefGlobalOptions.HotInsertRowKey;

                                PRI_oChkHotInsertLabel.Checked = oDefGlobalOptions.HotInsertLabelEnabled;
                                PRI_oTxtHotInsertLabel.Text = FormatKey(oDefGlobalOptions.HotInsertLabelKey);
                                PRI_oTxtHotInsertLabel.Tag = oDefGlobalOptions.HotInsertLabelKey;

                                PRI_oChkHotDeleteRow.Checked = oDefGlobalOptions.HotDeleteRowEnabled;
                                PRI_oTxtHotDeleteRow.Text = FormatKey(oDefGlobalOptions.HotDeleteRowKey);
                                PRI_oTxtHotDeleteRow.Tag = oDefGlobalOptions.HotDeleteRowKey;

                                // This row renders its key through FormatModKey instead of
                                // FormatKey. Tag still holds the raw value.
                                PRI_oChkModPlaceOrder.Checked = oDefGlobalOptions.ModPlaceOrderEnabled;
                                PRI_oTxtModPlaceOrder.Text = FormatModKey(oDefGlobalOptions.ModPlaceOrderKey);
                                PRI_oTxtModPlaceOrder.Tag = oDefGlobalOptions.ModPlaceOrderKey;
                                break;
                        } break;
                    
                    // Sounds writes into the options object in the property grid, not into
                    // controls. Most alert sounds become null. The LED, sentiment and
                    // negative-sentiment sounds get StringTable constants instead. Then LoadSounds
                    // receives the defaults, PopuateSounds(null) lists the default sound folder
                    // with "(None)" selected and Play disabled, and EnControls(false) runs last.
                    case "Sounds":
                        oGlobalOptions.FillAlertSound = null;
                        oGlobalOptions.OrderAlertSound = null;
                        oGlobalOptions.CancelOrderAlertSound = null;
                        oGlobalOptions.PlaceOrderAlertSound = null;
                        oGlobalOptions.RejRMSAlertSound = null;
                        oGlobalOptions.RejExchangeAlertSound = null;
                        oGlobalOptions.AdminAlertSound = null;
                        oGlobalOptions.RMSWarningSound = null;
                        oGlobalOptions.AutoLiqAlertSound = null;
                        oGlobalOptions.RMSThBrAlertSound = null;
                        oGlobalOptions.RMSThBrWarningSound = null;
                        oGlobalOptions.LEDYellowAlertSound = StringTable.SLOW_COMPUTER;
                        oGlobalOptions.SentimentAlertSound = StringTable.SENTIMENTSOUNDPATH;
                        oGlobalOptions.NegativeSentimentAlertSound = StringTable.NEG_SENTIMENTSOUNDPATH;
                        oGlobalOptions.PriceUpAlertSound = null;
                        oGlobalOptions.PriceDownAlertSound = null;
                        LoadSounds(oDefGlobalOptions);
                        PopuateSounds(null);
                        EnControls(false);
                        break;

                    // Colors copies every color, section by section, from the defaults into the
                    // object the property grid is editing. Nothing here writes into a separate
                    // control.
                    case "Colors":
                        // Custom Grid Colors
                        oGlobalOptions.BidColor = oDefGlobalOptions.BidColor;
                        oGlobalOptions.AskColor = oDefGlobalOptions.AskColor;
                        oGlobalOptions.InactiveAreaColor = oDefGlobalOptions.InactiveAreaColor;
                        oGlobalOptions.BuyColor = oDefGlobalOptions.BuyColor;
                        oGlobalOptions.SellColor = oDefGlobalOptions.SellColor;
                        
                        // Trade Window Grid
                        oGlobalOptions.CancelledOrderColor = oDefGlobalOptions.CancelledOrderColor;
                        oGlobalOptions.RejectedOrderColor = oDefGlobalOptions.RejectedOrderColor;
                        oGlobalOptions.FailedOrderColor = oDefGlobalOptions.FailedOrderColor;
                        oGlobalOptions.FilledBuyOrderColor = oDefGlobalOptions.FilledBuyOrderColor;
                        oGlobalOptions.FilledSellOrderColor = oDefGlobalOptions.FilledSellOrderColor;
                        oGlobalOptions.PFBROrderColor = oDefGlobalOptions.PFBROrderColor;
                        oGlobalOptions.PFBFOrderColor = oDefGlobalOptions.PFBFOrderColor;
                        oGlobalOptions.TUIOrderColor = oDefGlobalOptions.TUIOrderColor;

                        // Market Info Bar
                        oGlobalOptions.HighColor = oDefGlobalOptions.HighColor;
                        oGlobalOptions.LowColor = oDefGlobalOptions.LowColor;
                        oGlobalOptions.NeutralColor = oDefGlobalOptions.NeutralColor;
                        oGlobalOptions.NetChangeNegativeColor = oDefGlobalOptions.NetChangeNegativeColor;
                        oGlobalOptions.NetChangePositiveColor = oDefGlobalOptions.NetChangePositiveColor;
                        oGlobalOptions.TickNegativeColor = oDefGlobalOptions.TickNegativeColor;
                        oGlobalOptions.TickPositiveColor = oDefGlobalOptions.TickPositiveColor;

                        // Market Info Bar - Quotes
                        oGlobalOptions.HighColorMQ = oDefGlobalOptions.HighColorMQ;
                        oGlobalOptions.LowColorMQ = oDefGlobalOptions.LowColorMQ;
                        oGlobalOptions.NetChangeNegativeColorMQ = oDefGlobalOptions.NetChangeNegativeColorMQ;
                        oGlobalOptions.NetChangePositiveColorMQ = oDefGlobalOptions.NetChangePositiveColorMQ;
                        oGlobalOptions.TickNegativeColorMQ = oDefGlobalOptions.TickNegativeColorMQ;
                        oGlobalOptions.TickPositiveColorMQ = oDefGlobalOptions.TickPositiveColorMQ;

                        // Order Book (OB)
                        oGlobalOptions.LastPriceColor = oDefGlobalOptions.LastPriceColor;
                        oGlobalOptions.BestBuyColor = oDefGlobalOptions.BestBuyColor;
                        oGlobalOptions.BestSellColor = oDefGlobalOptions.BestSellColor;
                        oGlobalOptions.HistogramColor = oDefGlobalOptions.HistogramColor;
                        oGlobalOptions.InactivePriceColor = oDefGlobalOptions.InactivePriceColor;
                        oGlobalOptions.AvgOpenFillPriceColor = oDefGlobalOptions.AvgOpenFillPriceColor;
                        oGlobalOptions.BracketEntryColor = oDefGlobalOptions.BracketEntryColor;
                        oGlobalOptions.BracketStopColor = oDefGlobalOptions.BracketStopColor;
                        oGlobalOptions.BracketTargetColor = oDefGlobalOptions.BracketTargetColor;
                        oGlobalOptions.HighSentimentColor = oDefGlobalOptions.HighSentimentColor;
                        oGlobalOptions.NegativeSentimentColor = oDefGlobalOptions.NegativeSentimentColor;
                        oGlobalOptions.HistogramStartColor = oDefGlobalOptions.HistogramStartColor;
                        oGlobalOptions.HistogramEndColor = oDefGlobalOptions.HistogramEndColor;
                        oGlobalOptions.SettlementColor = oDefGlobalOptions.SettlementColor;
                        oGlobalOptions.IndicatorPriceColor = oDefGlobalOptions.IndicatorPriceColor;
                        oGlobalOptions.LeanPriceColor = oDefGlobalOptions.LeanPriceColor;

                        oGlobalOptions.VWAPColor = oDefGlobalOptions.VWAPColor;
                        oGlobalOptions.SplitVolumeBidColor = oDefGlobalOptions.SplitVolumeBidColor;
                        oGlobalOptions.SplitVolumeAskColor = oDefGlobalOptions.SplitVolumeAskColor;
                        oGlobalOptions.MarketProfilePOCColor = oDefGlobalOptions.MarketProfilePOCColor;
                        oGlobalOptions.MarketProfilevPOCColor = oDefGlobalOptions.MarketProfilevPOCColor;
                        oGlobalOptions.MarketProfileOpenColor = oDefGlobalOptions.MarketProfileOpenColor;

                        oGlobalOptions.NetQuantityPositiveColor = oDefGlobalOptions.NetQuantityPositiveColor;
                        oGlobalOptions.NetQuantityNegativeColor = oDefGlobalOptions.NetQuantityNegativeColor;
                        oGlobalOptions.NetQuantityZeroColor = oDefGlobalOptions.NetQuantityZeroColor;

                        // Risk Grid Colors
                        oGlobalOptions.AccountColor = oDefGlobalOptions.AccountColor;
                        oGlobalOptions.ProductColor = oDefGlobalOptions.ProductColor;
                        oGlobalOptions.AlertColor = oDefGlobalOptions.AlertColor;
                        oGlobalOptions.WarningColor = oDefGlobalOptions.WarningColor;
                        oGlobalOptions.NormalColor = oDefGlobalOptions.NormalColor;
                        oGlobalOptions.AlertNoPositionColor = oDefGlobalOptions.AlertNoPositionColor;
                        oGlobalOptions.InactiveAccountColor = oDefGlobalOptions.InactiveAccountColor;
                        oGlobalOptions.NegativeNumberColor = oDefGlobalOptions.NegativeNumberColor;
                        oGlobalOptions.BorrowableColor = oDefGlobalOptions.BorrowableColor;
                        oGlobalOptions.NotBorrowableColor = oDefGlobalOptions.NotBorrowableColor;

                        // Access Grid Colors
                        oGlobalOptions.TradedBeforeTimeColor = oDefGlobalOptions.TradedBeforeTimeColor;
                        oGlobalOptions.TradedAtTimeColor = oDefGlobalOptions.TradedAtTimeColor;
                        oGlobalOptions.TradedAfterTimeColor = oDefGlobalOptions.TradedAfterTimeColor;

                        // Options Board
                        oGlobalOptions.OptionsBoardBidColor = oDefGlobalOptions.OptionsBoardBidColor;
                        oGlobalOptions.OptionsBoardAskColor = oDefGlobalOptions.OptionsBoardAskColor;

                        // Chart Colors
                        oGlobalOptions.AvgOpenFillPriceColorCH = oDefGlobalOptions.AvgOpenFillPriceColorCH;
                        oGlobalOptions.RiskPositiveColorCH = oDefGlobalOptions.RiskPositiveColorCH;
                        oGlobalOptions.RiskZeroColorCH = oDefGlobalOptions.RiskZeroColorCH;
                        oGlobalOptions.RiskNegativeColorCH = oDefGlobalOptions.RiskNegativeColorCH;

                        // The colors were assigned to the grid's object directly, and a
                        // PropertyGrid does not redraw for such changes on its own. Without this
                        // Refresh the old colors would stay on screen.
                        PRI_oPdOptions.Refresh();
                        break;
                    // An unknown page name lands here and leaves both the controls and the options
                    // untouched.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Any failure in the reset is only logged. The user sees no message, and the page
                // may be left half reset.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns the caption of the control's selected tab, or null when there is no control, no
        /// selected tab, or an exception is thrown. SetDefaultOptions switches on this caption.
        /// </summary>
        private string GetTabText(TabControl oTb)
        {
            try
            {
                // Both checks are needed: a TabControl with no pages has a null SelectedTab.
                if (oTb == null || oTb.SelectedTab == null)
                    return null;

                // The caption is returned exactly as shown, with no trimming or case change, and
                // the callers' case labels must match it character for character.
                return(oTb.SelectedTab.Text);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return(null);
            }
        }
        /// <summary>
        /// Marks the dialog as edited. Both buttons are only ever turned on here, and nothing in
        /// this method turns them off.
        /// </summary>
        private void EnableDisableButtons()
        {
            try
            {
                // The buttons are enabled on every call, even when the new value equals the old
                // one.
                PRI_oBnDefault.Enabled = true;
                PRI_oBnApply.Enabled = true;

                // Edits made while the outer RMS page is selected also set PRI_bAlertByChanged.
                // Nothing in this method clears the flag again.
                if(PRI_oTbPreferences.SelectedTab == PRI_oTbpRMS)
                {
                    PRI_bAlertByChanged = true;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Shared CheckedChanged-style handler. The sender and arguments are ignored, so any check
        /// box routed here marks the dialog edited, including changes made in code by
        /// SetDefaultOptions.
        /// </summary>
        private void ChkCheckedChanged(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                EnableDisableButtons();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Text-change counterpart of ChkCheckedChanged, with the same effect for any text box
        /// routed here.
        /// </summary>
        private void TxtChanged(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                EnableDisableButtons();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }


        /// <summary>
        /// Shows a sound file in the sound combo box. Null means no file: the default sound folder
        /// is listed, "(None)" is selected, the stored path is cleared and Play is disabled.
        /// Otherwise the file's own folder is listed, its name is selected, its full path is stored
        /// and Play is enabled.
        /// </summary>
        private void PopuateSounds(FileInfo oFileInfo)
        {
            try
            {
                DirectoryInfo oDirectory;
                String sFile;

                // Any sound still playing is stopped before the selection changes, so the old
                // sound does not keep playing under the new choice.
                StopSound();

                // "(None)" is both the label shown for no file and the first list item, so it can
                // always be selected.
                if (oFileInfo == null)
                {
                    oDirectory = new DirectoryInfo(StringTable.SOUNDPATH);
                    sFile = "(None)";
                    // PRI_sFileName holds the full path of the file, and is null when
                    // nothing is selected. BnPlayClick plays this value.
                    PRI_sFileName = null;
                    PRI_oBnPlay.Enabled = false;
                }
                else
                {
                    // The file's own folder is listed, even when it differs from the default sound
                    // folder.
                    oDirectory = new DirectoryInfo(oFileInfo.DirectoryName);
                    sFile = oFileInfo.Name;
                    PRI_sFileName = oFileInfo.FullName;
                    PRI_oBnPlay.Enabled = true;
                }

                // Tag caches the full path of the folder now listed, so the list is rebuilt only
                // when the folder changes. For example, browsing two files in one folder fills the
                // list once, and the second call just selects the new name. A Tag that is not a
                // string makes this cast throw.
                if ((string)PRI_oCbSounds.Tag != oDirectory.FullName)
                {
                    // Old entries are cleared first so that files from the previous folder cannot
                    // stay in the list.
                    PRI_oCbSounds.Items.Clear();

                    PRI_oCbSounds.Items.Add("(None)");
                    // Every file in the folder is listed, with no filter on extension. If the
                    // folder is missing, GetFiles throws after the clear and "(None)" add. The
                    // list then holds only "(None)", and Tag keeps its old value, so the next call
                    // tries the fill again.
                    foreach (FileInfo j in oDirectory.GetFiles())
                    {
                        PRI_oCbSounds.Items.Add(j.Name);
                    }

                    // Tag is updated only after a complete fill, which keeps the cache check above
                    // in step with the real list.
                    PRI_oCbSounds.Tag = oDirectory.FullName;
                }

                // The item is looked up by name. After a rebuild the name is in the list because
                // it came from the same folder's files.
                PRI_oCbSounds.SelectedItem = sFile;
            }
            catch (Exception x)
            {
                AppMain.PUB_oCommonFuns.addToLog(x);
            }
        }

        /// <summary>
        /// Lets the user choose a sound file for the event selected in the tree. The chosen
        /// FileInfo is stored in that node's Tag and shown through PopuateSounds.
        /// </summary>
        private void BnBrowseClick(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Any playing sound is stopped before the modal dialog opens.
                StopSound();
                // With no event selected there is no node to store a file on, so the method
                // returns without showing the dialog.
                if(PRI_oTvEvents.SelectedNode != null)
                {
                    if(PRI_oTvEvents.SelectedNode.Tag != null)
                    {
                        // A node's Tag holds the FileInfo of its current sound, so the dialog
                        // opens in that folder with that file preselected. The cast throws if the
                        // Tag holds another type.
                        PRI_oFileOpen.InitialDirectory = ((FileInfo)PRI_oTvEvents.SelectedNode.Tag).DirectoryName;
                        PRI_oFileOpen.FileName = ((FileInfo)PRI_oTvEvents.SelectedNode.Tag).FullName;
                    }
                    else
                    {
                        // An event with no sound yet starts in the default sound folder with no
                        // file name filled in.
                        PRI_oFileOpen.FileName = null;
                        PRI_oFileOpen.InitialDirectory = StringTable.SOUNDPATH;
                    }
                }
                else
                    return;
                
                                                         
                // Cancelling leaves the node's Tag, the combo box and the buttons as they were.
                if (PRI_oFileOpen.ShowDialog() == DialogResult.OK)
                {
                    FileInfo oFileInfo = new FileInfo(PRI_oFileOpen.FileName);
                    // The file is stored on the node before the combo box is refreshed, so the
                    // next browse for this event starts from it.
                    PRI_oTvEvents.SelectedNode.Tag = oFileInfo;
                    // Only Apply is enabled here, directly rather than through
                    // EnableDisableButtons. The Default button and the RMS flag are not touched.
                    PRI_oBnApply.Enabled = true;
                    PopuateSounds(oFileInfo);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Plays the path last stored by PopuateSounds. PopuateSounds disables Play in the same
        /// step that clears the path to null.
        /// </summary>
        private void BnPlayClick(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                // The value passed is the full path stored by PopuateSounds.
                MainFrame.PlaySound(PRI_sFileName);
            }
            catch (Exception e)
            {
                // A failure to play is only logged, and the dialog stays as it is.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
