/*
 * Builds and restores a trading window for user-defined option strategies. Every constructor runs
 * InitializeComponent, then CommonConstructorItems, then PopulateAccount. After that it either
 * applies saved SvWindowData or sets up the default grids. CommonConstructorItems tags each
 * strategy button with a StrategyType, fills the strategy combo, and creates the
 * TSwitch/OptWatcher pair. ApplyWindowData copies saved grid layouts, order fields and flags into
 * controls and PRI_sSv fields. FrmLoad runs later: it calls CommonInit, registers the form and
 * three notifiers with the account, market and exchange stores, and consumes any pending token
 * text held in PRI_sSvTokenText.
 */
#region Using Directives

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xceed.Grid;

#endregion Using Directives

namespace com.welteno.gallero
{
    [Serializable]
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings
        , IGridColumnResizable
    {
        /// <summary>
        /// Matches the string ApplyWindowData assigns to PRI_sTitle when a restored,
        /// non-user-defined title still contains one of the older strategy window names.
        /// </summary>
        public override string GetWindowName() => "User Defined Option Strategies";

        #region Initializers

        /// <summary>
        /// Runs once, before the first instance is built, so these static members exist by the time
        /// instance field initializers run; PRI_oExpiries below is constructed with
        /// PRI_oDateFormater as its comparer and depends on this order.
        /// </summary>
        static Strategies()
        {
            try
            {
                // The second pattern has a literal 00 where the day would be, so both a full date
                // and a month-only value can be handled by the same formatter.
                PRI_oDateFormater = new DateFormatter(new string[] { "yyyyMMdd", "yyyyMM00" });
                // One centred StringFormat is shared by every window because the field is static.
                PRI_oTxtFormat = new StringFormat();
                PRI_oTxtFormat.Alignment = StringAlignment.Center;
                PRI_oTxtFormat.LineAlignment = StringAlignment.Center;
                // Two shades of Firebrick from brightness factors 0.2 and 0.75; being static, all
                // instances share the same pair.
                PRI_oGdCol1 = RGBHSL.ModifyBrightness(Color.Firebrick, 0.2);
                PRI_oGdCol2 = RGBHSL.ModifyBrightness(Color.Firebrick, 0.75);
            }
            catch (Exception oEx)
            {
                // A failure here is only logged, so any static field not yet assigned keeps its
                // default value for the life of the process.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The order matters: InitializeComponent must create the designer controls before
        /// CommonConstructorItems touches them, and PopulateAccount runs before any saved account
        /// is selected in PRI_oCbAccounts.
        /// </summary>
        public Strategies() : base()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();

                PopulateAccount();
                // A saved model for this window type is applied with bIsUnclosedWindow false, so
                // only the subset handled in ApplyWindowData's else branch (account if still
                // known, size, duration, max-show) plus the shared settings is restored.
                SvWindowData lWindowData = AppMain.GetWindowModel(GetType());
                if (lWindowData != null)
                {
                    ApplyWindowData(lWindowData, false);
                }
                else
                {
                    // Without a saved model, all three grids get default layouts, but default
                    // colours are applied only to PRI_oGrid and PRI_oGdO, not to the underlying
                    // grid.
                    InitGrid();
                    InitGridU();
                    InitGridO();
                    SetDefaultColors(PRI_oGrid);
                    SetDefaultColors(PRI_oGdO);

                    SetDefaultParent();
                }

                // Only the parameterless and bool constructors increment the shared counter; for
                // example, a third window built this way shows count 3.
                PUB_iInstanceCount++;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same sequence as the parameterless constructor, except that bAttached is passed on to
        /// CommonConstructorItems for the attached/detached override.
        /// </summary>
        public Strategies(bool bAttached) : base()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);

                PopulateAccount();
                SvWindowData lWindowData = AppMain.GetWindowModel(GetType());
                if (lWindowData != null)
                {
                    ApplyWindowData(lWindowData, false);
                }
                else
                {
                    InitGrid();
                    InitGridU();
                    InitGridO();
                    SetDefaultColors(PRI_oGrid);
                    SetDefaultColors(PRI_oGdO);

                    SetDefaultParent();
                }

                PUB_iInstanceCount++;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Restores a window that was left open: the saved data is applied with bIsUnclosedWindow
        /// true and the counter is not incremented here, because ApplyWindowData may raise it to
        /// the saved instance count instead.
        /// </summary>
        public Strategies(SvWindowData oSvData) : base()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();

                PopulateAccount();
                ApplyWindowData(oSvData, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Like the SvWindowData constructor, but it also forwards the attached flag and marks the
        /// window as saved under sSaveKey, which may be null.
        /// </summary>
        public Strategies(SvWindowData oSvData, bool? bAttached, string sSaveKey = null) : base()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);

                PopulateAccount();
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Chaining to this() means the full default setup, including the counter increment and any
        /// saved model, has already run; a non-empty sAccKey then overrides whatever account that
        /// setup selected.
        /// </summary>
        public Strategies(string sAccKey, bool bIsMdiChild) : this()
        {
            try
            {
                HandleInheritedParent(bIsMdiChild);

                if (!MainFrame.IsEmpty(sAccKey))
                {
                    PRI_sAccKey = sAccKey;
                    PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(sAccKey);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The token text is stored even when null; FrmLoad later puts a non-null value into the
        /// symbol box, processes it once and clears the field.
        /// </summary>
        public Strategies(string sTokenText, string sAccKey, bool bIsMdiChild) : this()
        {
            try
            {
                HandleInheritedParent(bIsMdiChild);

                PRI_sSvTokenText = sTokenText;
                if (!MainFrame.IsEmpty(sAccKey))
                {
                    PRI_sAccKey = sAccKey;
                    PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(sAccKey);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// SetAttachedDetachedOverride comes first so the later layout steps see the attached or
        /// detached state; SetupStrategies must precede anything that reads PRI_oStrategyType.
        /// </summary>
        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            try
            {
                SetAttachedDetachedOverride(bAttached);
                LoadIcons();
                RefitAllBGs();
                AdjustStatusBar();
                AddMarketModeStatus();

                SetupStrategies();
                SetupAccount();

                SetInfoPanel();

                PRI_bSvOrderParamsVisible = true;
                // The minimum is raised before the value, so quantity starts at one and the
                // control will not accept zero; ApplyWindowData may later overwrite the value from
                // saved data.
                PRI_oNmQty.Nm.Minimum = decimal.One;
                PRI_oNmQty.Nm.Value = decimal.One;

                PRI_oTSwitch = new TSwitch(this);
                PRI_oTSwitch.Select();
                PRI_oTSwitch.Focus();
                // Windows' Form.Select creates the switch's handle, which the watchers send to; Mono's does not
                GC.KeepAlive(PRI_oTSwitch.Handle);
                // The watcher is handed the switch rather than the form, which is why the switch's
                // handle must already exist at this point.
                PRI_oOptWatcher = new OptWatcher(PRI_oTSwitch, true);
                PRI_oTbExpiry.AccessibleDefaultActionDescription = "Click to switch tabs";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Each button is registered with its StrategyType before SetStrategy runs, because
        /// SetStrategy walks PRI_oStrategies and casts every Tag back to StrategyType.
        /// </summary>
        private void SetupStrategies()
        {
            try
            {
                SetupButton(PRI_oBnCallDouble, StrategyType.CallDouble);
                SetupButton(PRI_oBnPutDouble, StrategyType.PutDouble);

                SetupButton(PRI_oBnCallVertical, StrategyType.CallVertical);
                SetupButton(PRI_oBnPutVertical, StrategyType.PutVertical);

                SetupButton(PRI_oBnCall1x2Ratio, StrategyType.Call1x2Ratio);
                SetupButton(PRI_oBnPut1x2Ratio, StrategyType.Put1x2Ratio);

                SetupButton(PRI_oBnCallFly, StrategyType.CallFly);
                SetupButton(PRI_oBnPutFly, StrategyType.PutFly);

                SetupButton(PRI_oBnRiskReversal, StrategyType.RiskReversal);
                SetupButton(PRI_oBnGuts, StrategyType.Guts);
                SetupButton(PRI_oBnIronCondor, StrategyType.IronCondor);

                SetupButton(PRI_oBnCustom, StrategyType.Custom);

                // The items are cleared first so that calling this again does not duplicate the
                // twelve names from oStrategyTypes.
                PRI_oCbStrategies.Items.Clear();
                PRI_oCbStrategies.Items.AddRange(oStrategyTypes);

                // SetStrategy leaves CbStrategyIndexChanged attached, so the following index
                // assignment from -1 to 11 raises that handler; index 11 is "Custom", the last of
                // the twelve names.
                SetStrategy(StrategyType.Custom);
                PRI_oCbStrategies.SelectedIndex = 11; //default to custom

                PRI_oCbTxnType.SelectedIndex = 0;
                PRI_oCbPriceType.SelectedIndex = 1;
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Moves the account combo into the grid panel and pins it top-right; for example, a width
        /// of 120 becomes 210, and on an 800-pixel form Left becomes 800 - 210 - 20 = 570.
        /// </summary>
        private void SetupAccount()
        {
            try
            {
                PRI_oPnlGrid.Controls.Add(PRI_oCbAccounts);
                PRI_oCbAccounts.Width = (int)(PRI_oCbAccounts.Width * 1.75);
                // The Right|Top anchor keeps the 20-pixel gap from the right edge when the form is
                // resized after this initial placement.
                PRI_oCbAccounts.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
                PRI_oCbAccounts.Top = PRI_oLblDesc.Top;
                PRI_oCbAccounts.Left = this.Width - PRI_oCbAccounts.Width - 20;
                PRI_oCbAccounts.OnDropDownClosed += CbAccountsDropDownClosed;
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Runs each time the account drop-down closes, whether or not the selection changed, and
        /// passes the combo to EnableLink.
        /// </summary>
        private void CbAccountsDropDownClosed(object oSender, EventArgs oArgs)
        {
            try
            {
                EnableLink(PRI_oCbAccounts);
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Tag must hold a StrategyType, because SetStrategy unboxes it; a button added to
        /// PRI_oStrategies any other way would make that cast throw and be logged.
        /// </summary>
        private void SetupButton(CustomButton oButton, StrategyType oType)
        {
            try
            {
                oButton.Tag = oType;
                PRI_oStrategies.Add(oButton);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Colours the button whose tag matches oType orange and all others dim grey, so with one
        /// button per type exactly one button is highlighted.
        /// </summary>
        private void SetStrategy(StrategyType oType)
        {
            try
            {
                StrategyType oButtonType;
                foreach(CustomButton oButton in PRI_oStrategies)
                {
                    oButtonType = (StrategyType)oButton.Tag;
                    if (oButtonType == oType)
                    {
                        oButton.BackColor = Color.Orange;
                    }
                    else
                    {
                        oButton.BackColor = Color.DimGray;
                    }
                }

                // Detaching before attaching also ensures the handler is subscribed at most once,
                // however many times SetStrategy runs.
                PRI_oCbStrategies.SelectedIndexChanged -= CbStrategyIndexChanged;
                // The linked label exists only once a link has been registered for the combo;
                // otherwise only the colours and the stored type change.
                if (PRI_oControlToLink.ContainsKey(PRI_oCbStrategies))
                {
                    PRI_oControlToLink[PRI_oCbStrategies].Text = PRI_oCbStrategies.Text;
                }
                PRI_oCbStrategies.SelectedIndexChanged += CbStrategyIndexChanged;

                // Stored last, so if any earlier step throws, PRI_oStrategyType keeps its previous
                // value.
                PRI_oStrategyType = oType;
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void AddMarketModeStatus()
        {
            try
            {
                // The base method adds the market-mode status first; this override can only hide
                // it afterwards when the global option is off.
                base.AddMarketModeStatus();
                if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
                    PRI_oTsMode.Visible = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// InitEvents runs before base.CommonInit, and this override is reached from FrmLoad rather
        /// than from a constructor.
        /// </summary>
        protected override void CommonInit()
        {
            try
            {
                InitEvents();
                base.CommonInit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void OnSelectLanguage()
        {
            try
            {
                // The grid context menu is localized here before the base method does its own
                // localization.
                Phoenix.LocalizeControl(PRI_oMnuGrid);
                base.OnSelectLanguage();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The bIsUnclosedWindow true path restores the full window state, including the title,
        /// window count, token text, expiry, product, exchange and style. The false path, used for
        /// a saved model applied to a new window, restores only the account (if still known), size,
        /// duration and max-show. Both paths then apply the radio, confirm, separator and collapsed
        /// settings.
        /// </summary>
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                // The cast happens before base.ApplyWindowData, so extended data of any other type
                // throws, the error is logged, and none of the saved state is applied.
                SvOpBData oOptionsBoardData = (SvOpBData)oSvData[SvWindowDataPos.ExtendedData];

                base.ApplyWindowData(oSvData, bIsUnclosedWindow);

                PRI_oGrid.InitGrid((SvGridData)oOptionsBoardData[SvOpBDataPos.OptionsGrid], oSvData);

                if (oOptionsBoardData[SvOpBDataPos.UnderlyingGrid] != null)
                    PRI_oGdU.InitGrid((SvGridData)oOptionsBoardData[SvOpBDataPos.UnderlyingGrid], oSvData);
                else
                    InitGridU();

                // The order grid is always rebuilt with default layout and colours; no saved
                // layout for it is read.
                InitGridO();
                SetDefaultColors(PRI_oGdO);

                // A missing slot or a stored false leaves the flag as CommonConstructorItems set
                // it.
                if ((oOptionsBoardData[SvOpBDataPos.ParamsVisible] != null) && (bool)oOptionsBoardData[SvOpBDataPos.ParamsVisible])
                    PRI_bSvOrderParamsVisible = true;

                if (bIsUnclosedWindow)
                {
                    // The shared counter is only raised, never lowered: a counter of 2 with saved
                    // value 5 becomes 5, while a saved value of 1 leaves it at 2.
                    if (oOptionsBoardData[SvOpBDataPos.InstanceCount] != null && PUB_iInstanceCount < (int)oOptionsBoardData[SvOpBDataPos.InstanceCount])
                        PUB_iInstanceCount = (int)oOptionsBoardData[SvOpBDataPos.InstanceCount];

                    // A title the user set is never replaced; otherwise, a title containing either
                    // older name is replaced by the current window name.
                    if ((!PRI_bTitleUserDefined) && (PRI_sTitle != null))
                    {
                        if(PRI_sTitle.Contains("Custom Strategies") || PRI_sTitle.Contains("Synthetic Option Strategies"))
                        {
                            PRI_sTitle = null;
                            PRI_sTitle = "User Defined Option Strategies";
                            SetWindowText();
                        }
                    }

                    // When no count was saved, it is recovered from the saved window text through
                    // ExtractWindowCountFromText.
                    if (oSvData[SvWindowDataPos.WindowCount] != null)
                        SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
                    else
                        SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));

                    // Unlike the other branch, this account key is selected without checking that
                    // it still exists in the account store.
                    if (oOptionsBoardData[SvOpBDataPos.Account] != null)
                    {
                        PRI_sAccKey = oOptionsBoardData[SvOpBDataPos.Account] as string;
                        PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
                    }

                    // A boxed value unboxes only to its exact type, so the int case is tested
                    // first. A saved 5 as int sets Value to 5. Any type other than int or decimal
                    // throws InvalidCastException, which is logged and stops the remaining restore
                    // steps.
                    if (oOptionsBoardData[SvOpBDataPos.OrderSize] != null)
                    {
                        if (oOptionsBoardData[SvOpBDataPos.OrderSize] is int)
                            PRI_oNmQty.Value = (int)oOptionsBoardData[SvOpBDataPos.OrderSize];
                        else
                            PRI_oNmQty.Value = (decimal)oOptionsBoardData[SvOpBDataPos.OrderSize];
                    }

                    // These saved values are kept in PRI_sSv and PRI_bSv fields rather than
                    // applied to controls here; FrmLoad is the consumer of PRI_sSvTokenText.
                    if (oOptionsBoardData[SvOpBDataPos.OrderDuration] != null)
                        PRI_sSvDuration = (string)oOptionsBoardData[SvOpBDataPos.OrderDuration];

                    if (oOptionsBoardData[SvOpBDataPos.TokenText] != null)
                        PRI_sSvTokenText = (string)oOptionsBoardData[SvOpBDataPos.TokenText];

                    if (oOptionsBoardData[SvOpBDataPos.Expiry] != null)
                        PRI_sSvExpiry = (string)oOptionsBoardData[SvOpBDataPos.Expiry];

                    if (oOptionsBoardData[SvOpBDataPos.Product] != null)
                        PRI_sSvProduct = (string)oOptionsBoardData[SvOpBDataPos.Product];

                    if (oOptionsBoardData[SvOpBDataPos.UseShowMaxQty] != null)
                        PRI_bSvUseMaxShow = (bool)oOptionsBoardData[SvOpBDataPos.UseShowMaxQty];

                    if (oOptionsBoardData[SvOpBDataPos.ShowMaxQty] != null)
                        PRI_mSvUseMaxShow = (decimal)oOptionsBoardData[SvOpBDataPos.ShowMaxQty];

                    if (oOptionsBoardData[SvOpBDataPos.UExchange] != null)
                        PRI_sSvUExchange = (string)oOptionsBoardData[SvOpBDataPos.UExchange];

                    if (oOptionsBoardData[SvOpBDataPos.EuropeanSelected] != null)
                        PRI_bSvEuropean = (bool)oOptionsBoardData[SvOpBDataPos.EuropeanSelected];

                    if (oOptionsBoardData[SvOpBDataPos.DisclaimerShown] != null)
                        ShowDisclaimer();
                    else
                        ShowDisclaimer();
                }
                else
                {
                    // An account key no longer in PUB_oAccountStore is dropped to null, and the
                    // combo keeps whatever PopulateAccount left selected.
                    if (oOptionsBoardData[SvOpBDataPos.Account] != null)
                    {
                        PRI_sAccKey = oOptionsBoardData[SvOpBDataPos.Account] as string;
                        if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey))
                            PRI_sAccKey = null;
                        else
                            PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
                    }

                    if (oOptionsBoardData[SvOpBDataPos.OrderSize] != null)
                    {
                        if (oOptionsBoardData[SvOpBDataPos.OrderSize] is int)
                            PRI_oNmQty.Value = (int)oOptionsBoardData[SvOpBDataPos.OrderSize];
                        else
                            PRI_oNmQty.Value = (decimal)oOptionsBoardData[SvOpBDataPos.OrderSize];
                    }

                    if (oOptionsBoardData[SvOpBDataPos.OrderDuration] != null)
                        PRI_sSvDuration = (string)oOptionsBoardData[SvOpBDataPos.OrderDuration];

                    if (oOptionsBoardData[SvOpBDataPos.UseShowMaxQty] != null)
                        PRI_bSvUseMaxShow = (bool)oOptionsBoardData[SvOpBDataPos.UseShowMaxQty];

                    if (oOptionsBoardData[SvOpBDataPos.ShowMaxQty] != null)
                        PRI_mSvUseMaxShow = (decimal)oOptionsBoardData[SvOpBDataPos.ShowMaxQty];

                    ShowDisclaimer();
                }

                // These settings apply to both kinds of restore; each missing slot leaves its
                // control unchanged.
                if (oOptionsBoardData[SvOpBDataPos.MarketRadio] != null)
                    PRI_oRdMarket.Checked = (bool)oOptionsBoardData[SvOpBDataPos.MarketRadio];

                if (oOptionsBoardData[SvOpBDataPos.LimitRadio] != null)
                    PRI_oRdLimit.Checked = (bool)oOptionsBoardData[SvOpBDataPos.LimitRadio];

                if (oOptionsBoardData[SvOpBDataPos.ConfirmOrder] != null)
                    PRI_oChkOrderConfirm.Checked = (bool)oOptionsBoardData[SvOpBDataPos.ConfirmOrder];

                // The field and the menu check mark are set together so the menu reflects the
                // restored separator setting.
                if (oOptionsBoardData[SvOpBDataPos.VolumeSeparators] != null)
                {
                    PRI_bSeparators = (bool)oOptionsBoardData[SvOpBDataPos.VolumeSeparators];
                    PRI_oMnuShowSepVol.Checked = PRI_bSeparators;
                }

                // Only a stored true changes the flag; false or missing leaves it as it was.
                if ((oOptionsBoardData[SvOpBDataPos.Collapsed] != null) && ((bool)oOptionsBoardData[SvOpBDataPos.Collapsed]))
                    PRI_bSvCollapsed = true;

                // Runs last, after every field and control above has its restored value.
                SetWindowParams(oSvData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion Initializers
        #region Events

        /// <summary>
        /// Errors here are swallowed without logging, unlike the other handlers, so a failed redraw
        /// on resize leaves no trace.
        /// </summary>
        private void FrmResize(object oSender, EventArgs oArgs)
        {
            try
            {
                SetGridBitmap();
            }
            catch { }
        }

        /// <summary>
        /// Runs after construction, so everything the constructors set, including a pending token
        /// text, is in place before subscriptions begin.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                CommonInit();
                // The user type is stored as a string, so it is compared with "3" rather than with
                // the integer.
                if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
                    PRI_oMnuIBDash.Text = "Trader Dashboard";

                PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;
                PRI_oTxtSymbol.AutoCompleteMode = AutoCompleteMode.Suggest;
                PRI_oTxtSymbol.AutoCompleteSource = AutoCompleteSource.CustomSource;
                PRI_oTxtSymbol.AutoCompleteCustomSource = MarketDataStore.GetSuggestions();

                // Three notifiers are created per window and registered, alongside the form
                // itself, with the market store; they stay null until this handler runs.
                PRI_oUNotifier = new UnderlyingNotifier(this);
                PRI_oONotifier = new StrategyLegNotifier(this);
                PRI_oSNotifier = new SyntheticNotifier(this);
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                AppMain.PUB_oMarketStore.AddToNotifyList(this);
                AppMain.PUB_oMarketStore.AddToOptNotifyList(this);
                AppMain.PUB_oMarketStore.AddToNotifyList(PRI_oUNotifier);
                AppMain.PUB_oMarketStore.AddToNotifyList(PRI_oONotifier);
                AppMain.PUB_oMarketStore.AddToNotifyList(PRI_oSNotifier);
                AppMain.PUB_oExchangeStore.AddToNotifyList(this);

                // MarkAccess must follow grid setup, because it reads column positions from
                // PRI_oGdU, which the constructors or ApplyWindowData populated.
                ClearUnderlyingRow(true);
                MarkAccess();

                // A token from a constructor or a restored window is shown, processed once and
                // then cleared, so it is not processed again; otherwise focus goes to the empty
                // symbol box.
                if (PRI_sSvTokenText != null)
                {
                    PRI_oTxtSymbol.Text = PRI_sSvTokenText;
                    PRI_oTxtSymbol.Tag = PRI_sSvTokenText;

                    ProcessToken(PRI_sSvTokenText);
                    PRI_sSvTokenText = null;
                }
                else
                {
                    PRI_oTxtSymbol.Select();
                    PRI_oTxtSymbol.Focus();
                }

                SetGridBitmap();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Caches the underlying grid's column positions by header name into the GDH fields, so
        /// they hold positions rather than names; it must run after PRI_oGdU has its columns.
        /// </summary>
        private void MarkAccess()
        {
            try
            {
                GDHLASTPRICE = PRI_oGdU.Columns.IndexOf("Last Price");
                GDHLASTSIZE = PRI_oGdU.Columns.IndexOf("Last Volume");
                GDHNETCHANGE = PRI_oGdU.Columns.IndexOf("Net Change");
                GDHPCCHANGE = PRI_oGdU.Columns.IndexOf("Percent Change");
                GDHTICKCHANGE = PRI_oGdU.Columns.IndexOf("Net Tick Change");
                GDHTOTALVOL = PRI_oGdU.Columns.IndexOf("Volume");
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion Events

        #region Components

        /// <summary>
        /// Designer-created controls; each constructor calls InitializeComponent before touching
        /// any of them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label PRI_oLblScollMax;
        private PanelWithBorder PRI_oPnlGrid;
        private System.Windows.Forms.TabControl PRI_oTbExpiry;
        private ContextMenuStripEx PRI_oMnuGrid;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuIBDash;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPositions;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep16;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAO;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuQB;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOB;
        private ComboBoxEx PRI_oCbExchange;
        private System.Windows.Forms.Panel PRI_oPnlUlying;
        private System.Windows.Forms.Label PRI_oLblExpiry;
        private System.Windows.Forms.Panel PRI_oPnlExpiry;
        private System.Windows.Forms.Label PRI_oLblOn;
        private System.Windows.Forms.Label PRI_oLblOptExchange;
        private System.Windows.Forms.Panel PRI_oPnlHide;
        private System.Windows.Forms.Label PRI_oLblUSymbol;
        private System.Windows.Forms.Panel PRI_oPnlOptionsBoard;
        private PanelWithBorder PRI_oGpDiv1;
        private System.Windows.Forms.Label PRI_oLblDesc;
        private System.Windows.Forms.Panel PRI_oPnlOptStyle;
        private System.Windows.Forms.RadioButton PRI_oRdEuropean;
        private System.Windows.Forms.RadioButton PRI_oRdAmerican;
        private System.Windows.Forms.Button PRI_oBnSRight;
        private System.Windows.Forms.Button PRI_oBnSLeft;
        private PanelWithBorder PRI_oPnlHzScrollGd;
        private System.Windows.Forms.StatusBarPanel PRI_oSbpMode;
        private System.Windows.Forms.Panel PRI_oPnlSymbol;
        private AlphaText PRI_oTxtSymbol;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep21;
        private System.Windows.Forms.Panel PRI_oPnlO;
        private PanelWithBorder PRI_oPnlOrderControls;
        private CustomButton PRI_oBnPlaceOrder;
        private System.Windows.Forms.ImageList PRI_oIm;
        private Domain PRI_oDuPrice;
        private Numeric PRI_oNmRatio;
        private ComboBoxEx PRI_oCbExpiry;
        private ComboBoxEx PRI_oCbStrike;
        private ComboBoxEx PRI_oCbPutCall;
        private System.Windows.Forms.Button PRI_oBnPutCall;
        private CustomButton PRI_oBnCustom;
        private CustomButton PRI_oBnIronCondor;
        private CustomButton PRI_oBnGuts;
        private CustomButton PRI_oBnRiskReversal;
        private CustomButton PRI_oBnPutFly;
        private CustomButton PRI_oBnCallFly;
        private CustomButton PRI_oBnPut1x2Ratio;
        private CustomButton PRI_oBnCall1x2Ratio;
        private CustomButton PRI_oBnPutVertical;
        private CustomButton PRI_oBnCallVertical;
        private CustomButton PRI_oBnPutDouble;
        private CustomButton PRI_oBnCallDouble;
        private CustomButton PRI_oBnPut;
        private CustomButton PRI_oBnCall;
        private PanelWithBorder PRI_oPnlExpiries;
        private PanelWithBorder PRI_oGpDiv3;
        private System.Windows.Forms.Label PRI_oLblPrice;
        private Domain PRI_oDuLimPrice;
        private System.Windows.Forms.Label PRI_oLblStrategyTypeC;
        private System.Windows.Forms.Label PRI_oLblBuySell;
        private ComboBoxEx PRI_oCbStrategies;
        private ComboBoxEx PRI_oCbTxnType;
        private PanelWithBorder PRI_oGpDiv2;
        private PanelWithBorder PRI_oGpDiv4;
        private ComboBoxEx PRI_oCbPriceType;
        private System.Windows.Forms.Label PRI_oLblPriceTypeC;
        private System.Windows.Forms.Label PRI_oLblStQty;
        protected LinkLabelEx PRI_oLblClear;
        private LinkLabelEx PRI_oLblStrategySymbol;
        private System.Windows.Forms.Panel PRI_oPnlControlsCover;
        private System.Windows.Forms.Splitter PRI_oSpr;
        private System.Windows.Forms.Panel PRI_oPnlStratControlsCover;
        private CustomButton PRI_oBnCreate;
        private LinkLabelEx PRI_oLblSynthetic;
        private System.Windows.Forms.Label PRI_oLblProduct;
        private System.Windows.Forms.Label PRI_oLblProductC;
        private System.Windows.Forms.Label PRI_oLblStrategyType;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep51;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuShowSepVol;
        private System.Windows.Forms.Panel PRI_oPnlProduct;
        private LinkLabelEx PRI_oLblProductList;
        private ContextMenuStripEx PRI_oMnuProduct;
        private System.Windows.Forms.Timer PRI_oTmRq;
        #endregion Components

        /// <summary>
        /// Static and shared by every window: incremented by the parameterless and bool
        /// constructors, and raised to a saved value by ApplyWindowData.
        /// </summary>
        public static int PUB_iInstanceCount = 0;
        /// <summary>
        /// Assigned in the static constructor and used as the ordering comparer for PRI_oExpiries.
        /// </summary>
        private static DateFormatter PRI_oDateFormater;
        private Point PRI_oPoint = Point.Empty;
        /// <summary>
        /// The three grids exist from field initialization, so the constructors can lay them out or
        /// restore them before the form loads.
        /// </summary>
        private GridEx PRI_oGrid = new GridEx();
        private GridEx PRI_oGdU = new GridEx();
        private GridEx PRI_oGdO = new GridEx();
        private GridEx PRI_oGdSel;
        private WatchInfo PRI_oWatch;
        private static DescComparer PRI_oDescCompare = new DescComparer();
        private SortedList PRI_oModeOptions = new SortedList();
        private string PRI_sSelProduct;
        private Hashtable PRI_oPutTags = new Hashtable(500);
        private Hashtable PRI_oCallTags = new Hashtable(500);
        /// <summary>
        /// Ordered by PRI_oDateFormater rather than by plain string comparison; this initializer
        /// relies on the static constructor having already set the comparer.
        /// </summary>
        private SortedList PRI_oExpiries = new SortedList(PRI_oDateFormater);
        private SortedList PRI_oSubs = new SortedList();
        private const string CALL = "Call";
        private const string PUT = "Put";
        #region Border Variables
        private string PRI_sExpiry;
        private const string U = "U";
        private int GDHLASTPRICE;
        private int GDHLASTSIZE;
        private int GDHNETCHANGE;
        private int GDHPCCHANGE;
        private int GDHTICKCHANGE;
        private int GDHTOTALVOL;
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private string PRI_sSymCurr;
        private string PRI_sRealSymbol;
        private string PRI_sOptExchange;
        private const string PREFIX = "r:uds:";
        private string SYN = "-SUDS";
        private string PRI_sUnderToken;
        private string PRI_sSynToken;
        private Point PRI_oMouseLocation = Point.Empty;
        private SortedList PRI_oProducts = new SortedList();
        private SymbolFinder PRI_oSymbolFinder = new SymbolFinder(true);
        #endregion
        private List<double> PRI_oStrikeAPI = new List<double>();
        private OptWatcher PRI_oOptWatcher;
        private TSwitch PRI_oTSwitch;
        /// <summary>
        /// Keyed by strike as a double, so entries stay in ascending strike order.
        /// </summary>
        private SortedList<string, OptData> PRI_oOptByProduct = new SortedList<string, OptData>();
        private SortedList<string, CellData> PRI_oLegs = new SortedList<string, CellData>();
        private SortedList<double, CellRow> PRI_oTags = new SortedList<double, CellRow>();
        private double[] PRI_dStrikes;
        private string PRI_sLastPrice;
        private ValueRow PRI_oRow;
        private CustomMergeRow PRI_oTRow;
        private bool PRI_bBlink;
        private bool PRI_bBlinkOnOff;
        private bool PRI_bSMouseDown;
        private static StringFormat PRI_oTxtFormat;
        private static Color PRI_oGdCol2;
        private static Color PRI_oGdCol1;
        private bool PRI_bAmericanExists = false;
        private bool PRI_bEuropeanExists = false;
        private bool PRI_bEuropean;
        private LastLoc PRI_oLastLoc;
        private SortedList PRI_oSelExp = new SortedList();
        private bool PRI_bSymRqSent;
        private bool PRI_bSymRqOnceAgain;
        private Dictionary<string, Expiries> PRI_oUSymols = new Dictionary<string, Expiries>();
        private bool PRI_bOValueChanged;
        private bool PRI_bDescending;
        private string PRI_sSvTokenText;
        private string PRI_sSvExpiry;
        private string PRI_sSvProduct;
        public const string FIRST = "FIRST";
        public const string LAST = "LAST";
        public const string ZERO = "ZERO";
        public const string EMPTY = "EMPTY";
        private CellRow PRI_oLastRow;
        private string PRI_sSvUExchange;
        private bool PRI_bSvEuropean;
        private const string EVT_OPTIONS = "Binary Settlement";
        private int PRI_iLastIndex = -1;
        private int PRI_iNextIndex = -1;
        private double PRI_iLightFactor = 0.5;
        private int PRI_iCallEnd;
        private int PRI_iPutStart;

        /// <summary>
        /// Starts as Custom, matching the strategy SetupStrategies selects during construction.
        /// </summary>
        private StrategyType PRI_oStrategyType = StrategyType.Custom;
        /// <summary>
        /// Filled by SetupButton and walked by SetStrategy to colour the active button.
        /// </summary>
        private List<CustomButton> PRI_oStrategies = new List<CustomButton>();

        /// <summary>
        /// Twelve names loaded into PRI_oCbStrategies in this order; index 11, "Custom", is the
        /// default selection. The array is an instance field, so each window has its own copy.
        /// </summary>
        public string[] oStrategyTypes = new string[] { "Call Spread", "Put Spread", "Buy Write", "Married Put", "Call Time Spread", "Put Time Spread", "Call Butterfly", "Put Butterfly", "Straddle", "Strangle", "Iron Condor", "Custom" };

        /// <summary>
        /// Paired maps between link labels and their controls; SetStrategy reads PRI_oControlToLink
        /// to copy the strategy combo's text into its label.
        /// </summary>
        private Dictionary<LinkLabel, Control> PRI_oLinkToControl = new Dictionary<LinkLabel, Control>();
        private Dictionary<Control, LinkLabel> PRI_oControlToLink = new Dictionary<Control, LinkLabel>();

        private List<OMRequest> PRI_oRqs = new List<OMRequest>();
        private List<LegRatio> PRI_oLegRatios = new List<LegRatio>();

        private const string MRV_UNDERLYING = "mrv_underlying";
        private const string MRV_UNDERLYING_KOI = "mrv_underlying_show_tree_koi";
        private const string CREATE_SYMBOL = "om_process_create_user_defined_spread";

        private const string INITIAL = "Underlying Symbol.Exchange";
        private string PRI_sMode = string.Empty;
        #region Struct & Classes
        private UnderlyingNotifier PRI_oUNotifier;
        private StrategyLegNotifier PRI_oONotifier;
        private SyntheticNotifier PRI_oSNotifier;
        #endregion Struct & Classes

        public const int DATAINDEX = 1;
    }
}
