/*
 * Restores a saved order book window and then brings it to life on first load. ApplyWindowData
 * unpacks the extended settings block into fields and controls. It restores a fuller set when
 * bIsUnclosedWindow is true, then applies a shared tail of display, analytics and order options.
 * FrmLoad runs once afterwards: it creates the request handlers, subscribes to the stores and
 * events, processes the symbol token built from fields that ApplyWindowData filled, and only then
 * calls SetSvBOA. That order matters because the saved bracket, OCO and template flags need a
 * contract to act on. Smaller helpers cache grid column indexes, adjust the status bar and switch
 * the button visual style.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Collections;
using System.Linq;
using com.prideren.omne;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        /// <summary>
        /// Reads the order book block from the ExtendedData slot and copies each non-null saved
        /// value into a field or control. Most saved values are unboxed with a direct cast, so a
        /// slot holding the wrong boxed type throws. Any exception drops to the outer catch, which
        /// logs it and skips every later setting, including the final SetWindowParams call.
        /// </summary>
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow) // This function gets called after the form has been constructed / configured 
        {
            try
            {
                // The cast runs before base.ApplyWindowData. If the slot holds some other type,
                // even the base window data is never applied.
                SvOBData oSvOrderBookData = (SvOBData)oSvData[SvWindowDataPos.ExtendedData];
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);
                SetDefaultColors();
                SvGridData oSvGridData = oSvOrderBookData[SvOBDataPos.OBGrid] as SvGridData;
                // The grid is initialised from its own nested grid data together with the whole
                // window data, before any column-dependent setting below is restored.
                PRI_oGrid.InitGrid(oSvGridData, oSvData);

                // The account, bracket and template lists are filled first, so the saved
                // selections assigned further down have items to match against.
                PopulateAccount();
                PopulateBracket();
                PopulateAccTemplate();
                SetDefaultNumPad(1);
                SetMenuItemShortcuts();

                // Each flag is tested for null before unboxing, because casting a null object to
                // bool throws. Visual styles are only ever switched on here: passing false makes
                // TryEnableVisualStyles do nothing if they are already on.
                if (oSvOrderBookData[SvOBDataPos.VisualStyles] != null && (bool)oSvOrderBookData[SvOBDataPos.VisualStyles])
                    TryEnableVisualStyles(false);

                if (oSvOrderBookData[SvOBDataPos.ParamsVisible] != null && (bool)oSvOrderBookData[SvOBDataPos.ParamsVisible])
                {
                }

                if (oSvOrderBookData[SvOBDataPos.OptionsVisible] != null && (bool)oSvOrderBookData[SvOBDataPos.OptionsVisible])
                    ToggleMore(true);

                // An unclosed window also gets its symbol, window count, full screen state,
                // analytics options, user tag and spacing back. The other branch restores only the
                // account and order defaults.
                if (bIsUnclosedWindow)
                {

                    // The shared instance count only ever rises. For example, with a current count
                    // of 3, a saved 5 raises it to 5, while a saved 2 leaves it at 3.
                    if (PUB_iInstanceCount < (int)oSvOrderBookData[SvOBDataPos.InstanceCount])
                        PUB_iInstanceCount = (int)oSvOrderBookData[SvOBDataPos.InstanceCount];

                    // These two values are later joined with the symbol separator into the token
                    // that FrmLoad or OnHandleCreated passes to ProcessToken.
                    PRI_sSymbolDisplay = (string)oSvOrderBookData[SvOBDataPos.Symbol];
                    PRI_sExchangeDisplay = (string)oSvOrderBookData[SvOBDataPos.Exchange];

                    PRI_sAccKey = (string)oSvOrderBookData[SvOBDataPos.Account];
                    // The id is looked up before the key is validated, so both fields have to be
                    // cleared together when the check below fails.
                    PRI_sAccId = AppMain.GetAccountId(PRI_sAccKey);

                    // if the account is no longer in our account store, don't select it
                    if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey) || AppMain.PUB_oAccountStore.IsInactive(PRI_sAccKey)) //if account key no longer exists;
                    {
                        PRI_sAccKey = null; //set it null, so that top account is selected.
                        PRI_sAccId = null; //null out account id because account can be restricted based on location / system avaialability
                    }

                    // A window count stored in the generic window data wins. The full screen and
                    // text-based fallbacks below only run while PRI_sWindowCount is still empty.
                    if (oSvData[SvWindowDataPos.WindowCount] != null)
                        SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);

                    if (oSvOrderBookData[SvOBDataPos.FullScreen] != null && (bool)oSvOrderBookData[SvOBDataPos.FullScreen])
                    {

                        // The toggle text is first passed through FixOlderText, so a legacy
                        // three-bracket title is cut down before the count is extracted.
                        if (oSvOrderBookData[SvOBDataPos.ToggleText] != null && MainFrame.IsEmpty(PRI_sWindowCount))
                            SetWindowCount(ExtractWindowCountFromText(FixOlderText((string)oSvOrderBookData[SvOBDataPos.ToggleText])));

                        // The guard avoids calling ToggleFullScreen when the form is already in
                        // full screen.
                        if (!PRI_bFullScreen) ToggleFullScreen(null, -1);
                    }

                    // Fallback order is SavableText, used as is, and then the window Text, which
                    // is passed through FixOlderText. Neither is used once a count has been set.
                    if (!PRI_bFullScreen && MainFrame.IsEmpty(PRI_sWindowCount))
                    {
                        if (oSvOrderBookData[SvOBDataPos.SavableText] != null)
                            SetWindowCount(ExtractWindowCountFromText((string)oSvOrderBookData[SvOBDataPos.SavableText]));
                        else if (oSvData[SvWindowDataPos.Text] != null)
                            SetWindowCount(ExtractWindowCountFromText(FixOlderText((string)oSvData[SvWindowDataPos.Text])));
                    }

                    PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey); //will populate top panel
                    EnDisAccountSelection(false);

                    // Order defaults overwrite the current fields only when a value was saved, so
                    // missing keys keep whatever the form already holds.
                    if (oSvOrderBookData[SvOBDataPos.OrderDuration] != null)
                        PRI_sSvDuration = (string)oSvOrderBookData[SvOBDataPos.OrderDuration];

                    if (oSvOrderBookData[SvOBDataPos.DefaultQty] != null)
                        PRI_mSvDefQty = (decimal)oSvOrderBookData[SvOBDataPos.DefaultQty];

                    // Convert.ToDecimal accepts any numeric boxed type here. DefaultQty above uses
                    // an unboxing cast, which needs an exact boxed decimal.
                    if (oSvOrderBookData[SvOBDataPos.OrderSize] != null)
                        PRI_mSvQty = Convert.ToDecimal(oSvOrderBookData[SvOBDataPos.OrderSize]); //will not populate the grid, calculate buy/sell, populate top panel

                    if (oSvOrderBookData[SvOBDataPos.Bracket] != null)
                    {
                        PRI_sBracket = (string)oSvOrderBookData[SvOBDataPos.Bracket];
                        PRI_oCbBracket.SelectedItem = PRI_sBracket;
                    }
                    if (oSvOrderBookData[SvOBDataPos.AccTemplate] != null)
                    {
                        PRI_sAccTemplate = (string)oSvOrderBookData[SvOBDataPos.AccTemplate];
                        PRI_oCbAccTemp.SelectedItem = PRI_sAccTemplate;
                    }

                    //max show
                    if (oSvOrderBookData[SvOBDataPos.UseShowMaxQty] != null)
                        PRI_bSvUseMaxShow = (bool)oSvOrderBookData[SvOBDataPos.UseShowMaxQty];
                    if (oSvOrderBookData[SvOBDataPos.ShowMaxQty] != null)
                        PRI_mSvUseMaxShow = (decimal)oSvOrderBookData[SvOBDataPos.ShowMaxQty];

                    //route
                    if (oSvOrderBookData[SvOBDataPos.Route] != null)
                        PRI_sSvRoute = (string)oSvOrderBookData[SvOBDataPos.Route];

                    //venue
                    if (oSvOrderBookData[SvOBDataPos.TradingVenue] != null)
                        PRI_sSvVenue = (string)oSvOrderBookData[SvOBDataPos.TradingVenue];

                    // AutoCenter takes precedence. The FreezeEnabled fallback stores its inverse,
                    // so a saved FreezeEnabled of true leaves auto-center unchecked.
                    if (oSvOrderBookData[SvOBDataPos.AutoCenter] != null)
                        PRI_oAnalytics.PRI_oChkAutoCenter.Checked = (bool)oSvOrderBookData[SvOBDataPos.AutoCenter];
                    else if (oSvOrderBookData[SvOBDataPos.FreezeEnabled] != null)
                        PRI_oAnalytics.PRI_oChkAutoCenter.Checked = PRI_oAnalytics.PRI_oChkAutoCenter.Checked = !(bool)oSvOrderBookData[SvOBDataPos.FreezeEnabled]; //backward compatibility


                    if (oSvOrderBookData[SvOBDataPos.SemiStatic] != null)
                    {
                        PRI_oAnalytics.PRI_oRdSometimes.Checked = PRI_oAnalytics.PRI_oRdSometimes.Checked = (bool)oSvOrderBookData[SvOBDataPos.SemiStatic];

                    }

                    //user tag
                    if (oSvOrderBookData[SvOBDataPos.UserTagEnabled] != null)
                        Def.PRI_oChkUserTag.Checked = (bool)oSvOrderBookData[SvOBDataPos.UserTagEnabled];
                    if (oSvOrderBookData[SvOBDataPos.UserTag] != null)
                        Def.PRI_oCbUserTag.Text = (string)oSvOrderBookData[SvOBDataPos.UserTag];

                    // Freeze settings and the top panel are refreshed only after the checkboxes,
                    // account and order defaults above have been restored, so they read the
                    // restored state.
                    ApplyFreezeSettings();
                    PopulateTopPart();

                    // Spacing is restored after PopulateTopPart, so the top panel is built before
                    // these two fields change.
                    if (oSvOrderBookData[SvOBDataPos.AutoSpacing] != null)
                        PRI_bSpacingAuto = (bool)oSvOrderBookData[SvOBDataPos.AutoSpacing];
                    if (oSvOrderBookData[SvOBDataPos.CustomSpacing] != null)
                        PRI_iSpacingCustom = (int)oSvOrderBookData[SvOBDataPos.CustomSpacing];
                }
                else
                {
                    // This branch has no symbol, window count or full screen handling. Any
                    // FreezeEnabled value is also ignored here, because only AutoCenter is read.
                    PRI_sAccKey = (string)oSvOrderBookData[SvOBDataPos.Account];
                    PRI_sAccId = AppMain.GetAccountId(PRI_sAccKey);

                    // Similar Changes as above for NOT UnClosedWindows
                    if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey) || AppMain.PUB_oAccountStore.IsInactive(PRI_sAccKey)) //if account id no longer exists;
                    {
                        PRI_sAccKey = null; //set it null, so that top account is selected.
                        PRI_sAccId = null; //null out account id because account can be restricted based on location / system avaialability
                    }

                    PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey); //will populate top panel
                    EnDisAccountSelection(false);

                    if (oSvOrderBookData[SvOBDataPos.OrderDuration] != null)
                        PRI_sSvDuration = (string)oSvOrderBookData[SvOBDataPos.OrderDuration];

                    if (oSvOrderBookData[SvOBDataPos.DefaultQty] != null)
                        PRI_mSvDefQty = (decimal)oSvOrderBookData[SvOBDataPos.DefaultQty];

                    if (oSvOrderBookData[SvOBDataPos.OrderSize] != null)
                        PRI_mSvQty = Convert.ToDecimal(oSvOrderBookData[SvOBDataPos.OrderSize]); //will not populate the grid, calculate buy/sell, populate top panel

                    if (oSvOrderBookData[SvOBDataPos.Bracket] != null)
                    {
                        PRI_sBracket = (string)oSvOrderBookData[SvOBDataPos.Bracket];
                        PRI_oCbBracket.SelectedItem = PRI_sBracket;
                    }
                    if (oSvOrderBookData[SvOBDataPos.AccTemplate] != null)
                    {
                        PRI_sAccTemplate = (string)oSvOrderBookData[SvOBDataPos.AccTemplate];
                        PRI_oCbAccTemp.SelectedItem = PRI_sAccTemplate;
                    }

                    if (oSvOrderBookData[SvOBDataPos.UseShowMaxQty] != null)
                        PRI_bSvUseMaxShow = (bool)oSvOrderBookData[SvOBDataPos.UseShowMaxQty];
                    if (oSvOrderBookData[SvOBDataPos.ShowMaxQty] != null)
                        PRI_mSvUseMaxShow = (decimal)oSvOrderBookData[SvOBDataPos.ShowMaxQty];

                    //route
                    if (oSvOrderBookData[SvOBDataPos.Route] != null)
                        PRI_sSvRoute = (string)oSvOrderBookData[SvOBDataPos.Route];

                    //venue
                    if (oSvOrderBookData[SvOBDataPos.TradingVenue] != null)
                        PRI_sSvVenue = (string)oSvOrderBookData[SvOBDataPos.TradingVenue];

                    if (oSvOrderBookData[SvOBDataPos.AutoCenter] != null)
                        PRI_oAnalytics.PRI_oChkAutoCenter.Checked = (bool)oSvOrderBookData[SvOBDataPos.AutoCenter];
                }

                //order confirm group
                if (oSvOrderBookData[SvOBDataPos.ConfirmOrder] != null)
                    Def.PRI_oChkOrderConfirm.Checked = (bool)oSvOrderBookData[SvOBDataPos.ConfirmOrder];
                // Only a stored value of 1 checks the touch-limit radio button. Any other value
                // leaves the current choice untouched, and the stop-limit check below follows the
                // same rule.
                if (oSvOrderBookData[SvOBDataPos.TouchLimit] != null && (int)oSvOrderBookData[SvOBDataPos.TouchLimit] == 1)
                    Def.PRI_oRdTouchLimit.Checked = true;
                if (oSvOrderBookData[SvOBDataPos.StopLimit] != null && (int)oSvOrderBookData[SvOBDataPos.StopLimit] == 1)
                    Def.PRI_oRdStopLimit.Checked = true;
                // Here the test is inverted: a stored 0 selects the static bracket option, while
                // any other value leaves the radio group as it is.
                if (oSvOrderBookData[SvOBDataPos.DynamicBracket] != null && (int)oSvOrderBookData[SvOBDataPos.DynamicBracket] == 0)
                    Def.PRI_oRdBracketStatic.Checked = true;

                // The stored ints are cast straight to the enums, so a number that is not a
                // defined member still becomes that enum value without error.
                if (oSvOrderBookData[SvOBDataPos.PNLDisplay] != null)
                    PRI_oPNLDisplay = (PNLDisplay)(int)oSvOrderBookData[SvOBDataPos.PNLDisplay];
                if (oSvOrderBookData[SvOBDataPos.BalDisplay] != null)
                    PRI_oBalDisplay = (BalanceDisplay)(int)oSvOrderBookData[SvOBDataPos.BalDisplay];
                if (oSvOrderBookData[SvOBDataPos.PosDisplay] != null)
                {
                    // Unlike the PNL and balance modes, the position mode is applied to the
                    // display immediately.
                    PRI_oPosDisplay = (PosDisplay)(int)oSvOrderBookData[SvOBDataPos.PosDisplay];
                    SetPosDisplay(false);
                }

                if (oSvOrderBookData[SvOBDataPos.IsOpenPNL] != null)
                    PRI_bIsOpenPNL = (bool)oSvOrderBookData[SvOBDataPos.IsOpenPNL];

                // Each saved enabled state drives three controls together: the action's menu item,
                // its button and the menu item that toggles it.
                if (oSvOrderBookData[SvOBDataPos.RevPosEnabled] != null)
                    EnDisButton((bool)oSvOrderBookData[SvOBDataPos.RevPosEnabled], PRI_oMnuReversePos, PRI_oBnReverse, PRI_oMnuEnDisRevPos);
                if (oSvOrderBookData[SvOBDataPos.CanAllEnabled] != null)
                    EnDisButton((bool)oSvOrderBookData[SvOBDataPos.CanAllEnabled], PRI_oMnuCancelAll, PRI_oBnCancelAll, PRI_oMnuEnDisCanAll);
                if (oSvOrderBookData[SvOBDataPos.CanFltnEnabled] != null)
                    EnDisButton((bool)oSvOrderBookData[SvOBDataPos.CanFltnEnabled], PRI_oMnuCanClose, PRI_oBnPullExit, PRI_oMnuEnDisCanAllFltn);
                if (oSvOrderBookData[SvOBDataPos.SellMktEnabled] != null)
                    EnDisButton((bool)oSvOrderBookData[SvOBDataPos.SellMktEnabled], PRI_oMnuSellMarket, PRI_oBnSellMarket, PRI_oMnuEnDisSellMkt);
                if (oSvOrderBookData[SvOBDataPos.BuyMktEnabled] != null)
                    EnDisButton((bool)oSvOrderBookData[SvOBDataPos.BuyMktEnabled], PRI_oMnuBuyMarket, PRI_oBnBuyMarket, PRI_oMnuEnDisBuyMkt);

                // The currency is set after the account selection and the restored balance mode,
                // so SetBalDisplay formats with the current account.
                SetAccountCurrency();
                SetBalDisplay(false);

                if (oSvOrderBookData[SvOBDataPos.TrCheckedBuy] != null)
                    Def.PRI_oChkTrBuy.Checked = (bool)oSvOrderBookData[SvOBDataPos.TrCheckedBuy];
                if (oSvOrderBookData[SvOBDataPos.TrCheckedSell] != null)
                    Def.PRI_oChkTrSell.Checked = (bool)oSvOrderBookData[SvOBDataPos.TrCheckedSell];
                // The saved item is assigned as a raw object, so it has to match an entry already
                // in the field lists.
                if (oSvOrderBookData[SvOBDataPos.TrFieldBuy] != null)
                    Def.PRI_oCbTrFieldBuy.SelectedItem = oSvOrderBookData[SvOBDataPos.TrFieldBuy];
                if (oSvOrderBookData[SvOBDataPos.TrFieldSell] != null)
                    Def.PRI_oCbTrFieldSell.SelectedItem = oSvOrderBookData[SvOBDataPos.TrFieldSell];
                // NumericUpDown.Value throws when the value lies outside Minimum and Maximum,
                // which would end the restore at this point.
                if (oSvOrderBookData[SvOBDataPos.TrTicksBuy] != null)
                    Def.PRI_oNmTrTicksBuy.Value = (decimal)oSvOrderBookData[SvOBDataPos.TrTicksBuy];
                if (oSvOrderBookData[SvOBDataPos.TrTicksSell] != null)
                    Def.PRI_oNmTrTicksSell.Value = (decimal)oSvOrderBookData[SvOBDataPos.TrTicksSell];

                // The as cast yields null when the slot holds something other than an ArrayList.
                if (oSvOrderBookData[SvOBDataPos.TradeButtonOrder] != null)
                    PRI_oVibrato.SetIndexes(oSvOrderBookData[SvOBDataPos.TradeButtonOrder] as ArrayList);

                if (oSvOrderBookData[SvOBDataPos.Histogram] != null)
                    PRI_bHistogram = (bool)oSvOrderBookData[SvOBDataPos.Histogram];
                if (oSvOrderBookData[SvOBDataPos.HistogramWithVol] != null)
                    PRI_bHistogramWithVol = (bool)oSvOrderBookData[SvOBDataPos.HistogramWithVol];
                if (oSvOrderBookData[SvOBDataPos.TotalsEnabled] != null)
                    PRI_bSvShowTotal = (bool)oSvOrderBookData[SvOBDataPos.TotalsEnabled];//by default we show totals on total volume column

                if (oSvOrderBookData[SvOBDataPos.ButtonValues] != null)
                    SetButtonValues(oSvOrderBookData[SvOBDataPos.ButtonValues] as ArrayList);

                if (oSvOrderBookData[SvOBDataPos.ClassicDisplay] != null)
                    PRI_bSvClassic = (bool)oSvOrderBookData[SvOBDataPos.ClassicDisplay];

                if (oSvOrderBookData[SvOBDataPos.MBODisplay] != null)
                    ToggleQP((MBODisplay)(int)oSvOrderBookData[SvOBDataPos.MBODisplay]);

                if (oSvOrderBookData[SvOBDataPos.Buttons] != null)
                    AddSvButtons((ArrayList)oSvOrderBookData[SvOBDataPos.Buttons], 5);

                // Only the flag is set here. FrmLoad acts on it later, once the form is loaded.
                if (oSvOrderBookData[SvOBDataPos.HideButtons] != null && (bool)oSvOrderBookData[SvOBDataPos.HideButtons])
                {
                    PRI_bSvHideButtons = true;
                }
                if (oSvOrderBookData[SvOBDataPos.HideTop] != null && (bool)oSvOrderBookData[SvOBDataPos.HideTop])
                    EnDisHideTop();

                if (oSvOrderBookData[SvOBDataPos.HideAccountId] != null && (bool)oSvOrderBookData[SvOBDataPos.HideAccountId])
                {
                    PRI_oMnuHideAccId.Checked = true;
                    ShowHideAccount();
                }

                if (oSvOrderBookData[SvOBDataPos.SplitVolEnabled] != null)
                    PRI_bSplit = (bool)oSvOrderBookData[SvOBDataPos.SplitVolEnabled];
                if (oSvOrderBookData[SvOBDataPos.SplitVolTicks] != null)
                    PRI_iSplitTicks = (int)oSvOrderBookData[SvOBDataPos.SplitVolTicks];

                if (oSvOrderBookData[SvOBDataPos.MPEnabled] != null)
                    PRI_bMP = (bool)oSvOrderBookData[SvOBDataPos.MPEnabled];
                // Only a saved end time triggers UpdateTimeFilter. A saved start time alone is
                // stored without refreshing the filter.
                if (oSvOrderBookData[SvOBDataPos.MPFromSSM] != null)
                    PRI_oAnalytics.PRI_iSecondsFrom = (int)oSvOrderBookData[SvOBDataPos.MPFromSSM];
                if (oSvOrderBookData[SvOBDataPos.MPToSSM] != null)
                {
                    PRI_oAnalytics.PRI_iSecondsTo = (int)oSvOrderBookData[SvOBDataPos.MPToSSM];
                    PRI_oAnalytics.UpdateTimeFilter();
                }
                if (oSvOrderBookData[SvOBDataPos.MPBarsEnabled] != null)
                    PRI_bMPBars = (bool)oSvOrderBookData[SvOBDataPos.MPBarsEnabled];
                if (oSvOrderBookData[SvOBDataPos.MPLookback] != null)
                    PRI_iLookback = (int)oSvOrderBookData[SvOBDataPos.MPLookback];
                if (oSvOrderBookData[SvOBDataPos.MPShowVolume] != null)
                    PRI_bShowVolHst = (bool)oSvOrderBookData[SvOBDataPos.MPShowVolume];
                if (oSvOrderBookData[SvOBDataPos.MPShowVolNumber] != null)
                    PRI_bShowVolNum = (bool)oSvOrderBookData[SvOBDataPos.MPShowVolNumber];
                if (oSvOrderBookData[SvOBDataPos.MPShowVPOC] != null)
                    PRI_bShowVPOC = (bool)oSvOrderBookData[SvOBDataPos.MPShowVPOC];
                if (oSvOrderBookData[SvOBDataPos.MPShowTPO] != null)
                    PRI_bShowTPO = (bool)oSvOrderBookData[SvOBDataPos.MPShowTPO];
                if (oSvOrderBookData[SvOBDataPos.MPFixTPOEnabled] != null)
                    PRI_bFixTPO = (bool)oSvOrderBookData[SvOBDataPos.MPFixTPOEnabled];
                if (oSvOrderBookData[SvOBDataPos.MPFixTPODaySSM] != null)
                    PRI_iSSMDay = (int)oSvOrderBookData[SvOBDataPos.MPFixTPODaySSM];
                if (oSvOrderBookData[SvOBDataPos.MPFixTPONightSSM] != null)
                    PRI_iSSMNight = (int)oSvOrderBookData[SvOBDataPos.MPFixTPONightSSM];
                // Fixed TPOs are generated from the day and night values, which are either just
                // restored or the existing ones.
                if (PRI_bFixTPO)
                {
                    PRI_oAnalytics.GenerateFixedTPOs(PRI_iSSMDay, PRI_iSSMNight);
                }
                //For backWard compatability,
                if (oSvOrderBookData[SvOBDataPos.MPShowPOC] != null)
                {
                    // If this slot holds a non-bool, the cast throws. The catch then still applies
                    // the window parameters but returns early, skipping value area, max levels,
                    // row count and the bracket, OCO and template flags below.
                    try
                    {
                        PRI_bShowPOC = (bool)oSvOrderBookData[SvOBDataPos.MPShowPOC]; //old pos, changed later
                    }
                    catch
                    {
                        SetWindowParams(oSvData);
                        return;
                    }
                }

                if (oSvOrderBookData[SvOBDataPos.MPShowVA] != null)
                    PRI_bShowVA = (bool)oSvOrderBookData[SvOBDataPos.MPShowVA];
                if (oSvOrderBookData[SvOBDataPos.MPVAPercent] != null)
                    PRI_dVA = (double)oSvOrderBookData[SvOBDataPos.MPVAPercent];
                if (oSvOrderBookData[SvOBDataPos.MPTPOBasedVAEnabled] != null)
                    PRI_bTPOBasedVA = (bool)oSvOrderBookData[SvOBDataPos.MPTPOBasedVAEnabled];
                if (oSvOrderBookData[SvOBDataPos.MPBidAskDominance] != null)
                    PRI_bBidAskDom = (bool)oSvOrderBookData[SvOBDataPos.MPBidAskDominance];
                if (oSvOrderBookData[SvOBDataPos.MPShowMidPoint] != null)
                    PRI_bShowMidPoint = (bool)oSvOrderBookData[SvOBDataPos.MPShowMidPoint];
                if (oSvOrderBookData[SvOBDataPos.ShowOpen] != null)
                    PRI_bMPOpen = (bool)oSvOrderBookData[SvOBDataPos.ShowOpen];

                if (oSvOrderBookData[SvOBDataPos.MaxLevelsEnabled] != null)
                    PRI_bMaxLevels = (bool)oSvOrderBookData[SvOBDataPos.MaxLevelsEnabled];
                if (oSvOrderBookData[SvOBDataPos.MaxLevels] != null)
                    PRI_iMaxLevels = (int)oSvOrderBookData[SvOBDataPos.MaxLevels];

                // The row count drives the split and scroll geometry. For example, 40 rows give
                // SPLIT_TOP 40 and INCREMENT 20, and 41 rows also give INCREMENT 20 through
                // integer division.
                if (oSvOrderBookData[SvOBDataPos.TotalRows] != null)
                {
                    ROWS = (int)oSvOrderBookData[SvOBDataPos.TotalRows];
                    SPLIT_TOP = ROWS;
                    INCREMENT = ROWS / 2;
                    PRI_iOffSet = INCREMENT;
                    PRI_iSplitTop = SPLIT_TOP;
                }
                // These three flags are not applied here. SetSvBOA uses them after FrmLoad has
                // processed the symbol token.
                if (oSvOrderBookData[SvOBDataPos.EnBracket] != null)
                    PRI_bSvBracket = (bool)oSvOrderBookData[SvOBDataPos.EnBracket];
                if (oSvOrderBookData[SvOBDataPos.EnOCO] != null)
                    PRI_bSvOCO = (bool)oSvOrderBookData[SvOBDataPos.EnOCO];
                if (oSvOrderBookData[SvOBDataPos.EnAccTemplate] != null)
                    PRI_bSvAccTemplate = (bool)oSvOrderBookData[SvOBDataPos.EnAccTemplate];

                // SetWindowParams runs last so the window parameters are applied after every order
                // book setting. It is also called on the early return above.
                SetWindowParams(oSvData);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Removes the middle bracketed group from legacy titles and then keeps only the text
        /// before the first hyphen. For example, "[A] [B] [C]-2" becomes "[A] [C]-2" and then "[A]
        /// [C]". On any exception, such as a null input, the original text is returned.
        /// </summary>
        private string FixOlderText(string sText)
        {
            try
            {
                int iIndx, iIndx2;
                string sFixedText;
                if ((iIndx = sText.IndexOf("] [")) != -1) //format of savable text older version is: exch, symbol, account
                {
                    // The search for the closing bracket starts after "] [", so the bracket that
                    // opens the second group is skipped.
                    if ((iIndx2 = sText.IndexOf("]", iIndx + 3)) != -1)
                        sFixedText = sText.Substring(0, iIndx + 1) + sText.Substring(iIndx2 + 1);
                    else
                        sFixedText = sText;
                }
                else
                    sFixedText = sText;

                return sFixedText.Split(new char[] { '-' })[0];
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return sText;
            }
        }

        /// <summary>
        /// The PRI_bLoaded guard makes the body run once per form, so every event subscription
        /// below is attached only one time.
        /// </summary>
        public override void FrmLoad()
        {
            try
            {
                if (PRI_bLoaded)
                    return;
                PRI_bLoaded = true;
                CommonInit();
                AdjustStatusBar();
                AddMarketModeStatus();

                // The user type is compared as a string against the text of the number.
                if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
                    PRI_oMnuIBDash.Text = "Trader Dashboard";

                PRI_oMnuOrderFlow.Visible = false;
                PRI_oMnuChart.Visible = true;
                HideTradeBar_ForNewVersion();

                // Symbol entry offers both auto-complete suggestions from the market data store
                // and a finder whose search event feeds OnSymbolSearch.
                PRI_oSymbolFinder = new SymbolFinder(true);
                PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch; //when selecting symbol from symbol finder or when after typing symbol, first exchange is selected.
                PRI_oTxtSymbol.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                PRI_oTxtSymbol.AutoCompleteSource = AutoCompleteSource.CustomSource;
                PRI_oTxtSymbol.AutoCompleteCustomSource = MarketDataStore.GetSuggestions();

                // All four handlers are built on the same PRI_oTSwitch instance.
                PRI_oRqHandler = new RqHandler(PRI_oTSwitch);
                PRI_oBrHandler = new BrHandler(PRI_oTSwitch);
                PRI_oMBOHandler = new MBOHandler(PRI_oTSwitch);
                PRI_oMPHandler = new MPHandler(PRI_oTSwitch);

                MainFrame.OnBracketAdded += OnBracketAdded;
                MainFrame.OnBracketRemoved += OnBracketRemoved;

                MainFrame.OnAccTemplateAdded += OnAccTemplateAdded;
                MainFrame.OnAccTemplateRemoved += OnAccTemplateRemoved;

                CurrencyHandler.OnCurrencyFinish += OnCurrencyFinish;
                QuoteManager.OnQuoteUpdate += OnQuoteUpdate;
                IntBrdcastWatcher.OnOrderStatusChanged += OnOrderStatusChanged;
                EntitlementInfo.OnEntitlementAdded += OnEntitlementAdded;

                OmneConnDetails.OnPolledChanged += UpdateUpdateFrequency;

                PRI_oMnuHideTradebar.Visible = false;

                // Registering with the order, exchange, position and account stores keeps the
                // window in step with those stores' change notifications.
                AppMain.PUB_oOrderStore.AddToNotifyList(this); //order status change
                AppMain.PUB_oExchangeStore.AddToNotifyList(this); //position connections establishment/breakup
                AppMain.PUB_oOrderStore.OnWOComplete += OnWOComplete; //connection establishment
                AppMain.PUB_oPositionStore.OnPosComplete += OnPosComplete;
                AppMain.PUB_oPositionStore.AddToNotifyList(this); //position change
                AppMain.PUB_oAccountStore.AddToNotifyList(this); //account change so that real-time updates could be observed

                KeyForm.OnCenterLTP += DoPositionLTP;

                PRI_oLblSymbol.Text = "Symbol" + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + "Exchange";
                PRI_oLblAvgPrice.ForeColor = AppMain.PUB_oGlobalOptions.AvgOpenFillPriceColor;

                // When both saved parts exist, the token is processed now. Otherwise the symbol
                // box gets focus and the default quantity is reset to zero.
                if (PRI_sSymbolDisplay != null && PRI_sExchangeDisplay != null)
                    ProcessToken(PRI_sSymbolDisplay + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sExchangeDisplay, true);
                else //orderbook will always be loaded with symbol, but still  just added it for safety
                {
                    PRI_oTxtSymbol.Select();
                    PRI_oTxtSymbol.Focus();
                    SetDefaultQty(decimal.Zero, true, false, "");
                }

                // Column indexes are cached and the saved bracket, OCO and template state is
                // applied only after the token and base load have run.
                base.FrmLoad();
                NewAccess();
                SetSvBOA();

                // The flag is cleared before EnDisHideButtons is posted with BeginInvoke. The call
                // then runs from the message queue after FrmLoad returns.
                if (PRI_bSvHideButtons)
                {
                    PRI_bSvHideButtons = false;
                    this.BeginInvoke(new MethodInvoker(EnDisHideButtons));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Bracket takes precedence over OCO. OCO is enabled only when an account is selected and
        /// the quantity is not zero. The template is handled on its own and needs a selected
        /// template.
        /// </summary>
        private void SetSvBOA()
        {
            try
            {
                // without contract, cant set bracket or oco, so always do this after token processing
                if (PRI_bSvBracket)
                {
                    if (!MainFrame.IsEmpty(PRI_oCbBracket.SelectedItem))
                        EnDisBracket();
                }
                else if (PRI_bSvOCO && PRI_oCbAccounts.SelectedItem != null && PRI_oNuQty.Value != decimal.Zero)
                    EnDisOCO();
                if (PRI_bSvAccTemplate && !MainFrame.IsEmpty(PRI_oCbAccTemp.SelectedItem))
                    EnDisAccTemplate();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Looks up each grid column by its header text and stores the index in the GDH fields.
        /// GDHASKSPLIT equal to -1 marks the cache as unfilled, so the block reruns on each call
        /// while that field is still -1.
        /// </summary>
        private void NewAccess()
        {
            try
            {
                if (GDHASKSPLIT == -1)
                {
                    GDHASKVOLUME = PRI_oGrid.Columns.IndexOf("Ask Volume");
                    GDHASKCOUNT = PRI_oGrid.Columns.IndexOf("Ask Count");
                    GDHBIDVOLUME = PRI_oGrid.Columns.IndexOf("Bid Volume");
                    GDHBIDCOUNT = PRI_oGrid.Columns.IndexOf("Bid Count");
                    GDHTOTALTRADEVOL = PRI_oGrid.Columns.IndexOf("Volume");
                    GDHTOTALVOL = PRI_oGrid.Columns.IndexOf("Total Volume");
                    GDHPRICE = PRI_oGrid.Columns.IndexOf("Price");
                    GDHASKSPLIT = PRI_oGrid.Columns.IndexOf("Ask Vol");
                    GDHBIDSPLIT = PRI_oGrid.Columns.IndexOf("Bid Vol");
                    GDHTOTSPLIT = PRI_oGrid.Columns.IndexOf("Split Total");
                    GDHMP = PRI_oGrid.Columns.IndexOf("Market Profile");
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The handler detaches itself first so it fires only once. BeginInvoke then queues
        /// ProcessToken to run after handle creation has finished, which requires the handle that
        /// now exists.
        /// </summary>
        private void OnHandleCreated(object oSender, EventArgs oArgs)
        {
            try
            {
                this.HandleCreated -= OnHandleCreated;

                BeginInvoke(new MethodInvoker(() =>
                {
                    ProcessToken(PRI_sSymbolDisplay + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sExchangeDisplay, true);
                }));

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


        /// <summary>
        /// Collapses the HIS panel to zero width and inserts an owner-drawn mode panel just after
        /// the divider panel. Its content is painted through the status bar's draw event rather
        /// than a Text value.
        /// </summary>
        private void AdjustStatusBar()
        {
            try
            {
                if (PRI_oSbpHIS != null)
                {
                    // MinWidth is lowered and auto-sizing is turned off before setting the width,
                    // so the panel can actually shrink to zero.
                    PRI_oSbpHIS.MinWidth = 0;
                    PRI_oSbpHIS.AutoSize = StatusBarPanelAutoSize.None;
                    PRI_oSbpHIS.Width = 0;
                }
                PRI_oSbpMode = new StatusBarPanel();
                PRI_oSbpMode.Alignment = HorizontalAlignment.Center;
                PRI_oSbpMode.BorderStyle = StatusBarPanelBorderStyle.None;
                PRI_oSbpMode.Style = StatusBarPanelStyle.OwnerDraw;

                // If PRI_oSbpDiv is not in the collection, IndexOf returns -1 and the panel is
                // inserted at position 0.
                PRI_oSbMain.Panels.Insert(PRI_oSbMain.Panels.IndexOf(PRI_oSbpDiv) + 1, PRI_oSbpMode);
                AddDividerToPanel(PRI_oSbpMode);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// With bRotate false, the buttons are only switched to the System style, and false is
        /// returned if they already use it. With bRotate true, the style flips between System and
        /// Standard. The method returns true whenever the style changed and false on an exception.
        /// </summary>
        private bool TryEnableVisualStyles(bool bRotate)
        {
            try
            {
                if (!bRotate && PRI_oBn1.FlatStyle == FlatStyle.System) //done because the function gets called twice by closing (once by the caller, once by the event)
                    return false;

                if (PRI_oBn1.FlatStyle != FlatStyle.System)
                {
                    PRI_oBn1.FlatStyle = FlatStyle.System;
                    PRI_oBn2.FlatStyle = FlatStyle.System;
                    PRI_oBn3.FlatStyle = FlatStyle.System;
                    PRI_oBn4.FlatStyle = FlatStyle.System;
                    PRI_oBn5.FlatStyle = FlatStyle.System;
                    PRI_oBn6.FlatStyle = FlatStyle.System;
                    PRI_oBnDefault.FlatStyle = FlatStyle.System;
                    PRI_oBnZero.FlatStyle = FlatStyle.System;
                }
                else
                {
                    PRI_oBn1.FlatStyle = FlatStyle.Standard;
                    PRI_oBn2.FlatStyle = FlatStyle.Standard;
                    PRI_oBn3.FlatStyle = FlatStyle.Standard;
                    PRI_oBn4.FlatStyle = FlatStyle.Standard;
                    PRI_oBn5.FlatStyle = FlatStyle.Standard;
                    PRI_oBn6.FlatStyle = FlatStyle.Standard;
                    PRI_oBnDefault.FlatStyle = FlatStyle.Standard;
                    PRI_oBnZero.FlatStyle = FlatStyle.Standard;
                }

                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }
    }
}
