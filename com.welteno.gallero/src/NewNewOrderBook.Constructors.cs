/*
 * Holds the order book window's state and builds the window. A static constructor prepares shared
 * text layouts, and each instance constructor runs one fixed setup chain before applying either a
 * saved window model or default grid, colours, keypad, shortcuts and account lists. The
 * symbol-and-account constructor first runs the parameterless constructor, then stores display
 * names and locks onto an account. Helper methods keep keypad button tags, menu shortcut labels,
 * window, tab and fullscreen captions, the market subscription and legacy grid column names in
 * step with that state.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using com.prideren.omne.om;
using System.Collections;
using com.prideren.omne.ose;
using com.prideren.zenderix;
using com.prideren.omne.priceformat;
using System.Collections.Generic;


namespace com.welteno.gallero

{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        #region Private Decls
        /// <summary>
        /// Briefly activates the account tooltip and gives the account label a single-space tip,
        /// then deactivates it again, so the label is registered with the tooltip but nothing pops
        /// up while it stays inactive; any failure is only logged.
        /// </summary>
        public void FixAccToolTip()
        {
            try
            {
                PRI_oTpAccount.Active = true;
                PRI_oTpAccount.SetToolTip(PRI_oLblAcc, " ");
                PRI_oTpAccount.Active = false;
                return;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return;
            }
        }
        /// <summary>
        /// The three conversion factors start at 1 rather than 0.
        /// </summary>
        private decimal PRI_mConvFactorL = decimal.One;
        private decimal PRI_mConvFactorS = decimal.One;
        private decimal PRI_mConvFactorF = decimal.One;
        private System.Int32 PRI_iStatus = -1;
        private String PRI_sRawAvg = String.Empty;
        private String PRI_sRawSett = String.Empty;
        private String PRI_sRawVwap = String.Empty;
        private System.Drawing.Point PRI_oMouseLocation = System.Drawing.Point.Empty;
        private System.Drawing.Point PRI_oQtyXY = System.Drawing.Point.Empty;
        private System.Drawing.Point PRI_oCellXY = System.Drawing.Point.Empty;
        private String PRI_sNetChange = String.Empty;
        private String PRI_sNetChangeRaw = String.Empty;
        private String PRI_sTotVolume = String.Empty;
        private String PRI_sTotVolumeAPI = String.Empty;
        private String PRI_sLeanPriceQ = String.Empty;
        private String PRI_sLeanPrice = String.Empty;
        private String PRI_sNetChangeHold = String.Empty;
        private String PRI_sTotVolumeHold = String.Empty;
        private String PRI_sLeanPriceHold = String.Empty;
        private String PRI_sVwapHold = String.Empty;
        private String PRI_sAskSize = String.Empty;
        private String PRI_sAskSizeHold = String.Empty;
        private String PRI_sBidSize = String.Empty;
        private String PRI_sBidSizeHold = String.Empty;
        private String PRI_sAskCount = String.Empty;
        private String PRI_sAskCountHold = String.Empty;
        private String PRI_sBidCount = String.Empty;
        private String PRI_sBidCountHold = String.Empty;
        /// <summary>
        /// Starting row count; SPLIT_TOP and PRI_iSplitTop also start at 1500, and INCREMENT and
        /// PRI_iOffSet start at 750, half of that.
        /// </summary>
        private int ROWS = 1500;
        private System.Windows.Forms.ToolTip PRI_oToolTip = new System.Windows.Forms.ToolTip();
        private System.Drawing.Brush PRI_oNetChangeBrush = System.Drawing.Brushes.Black;
        protected AccountCombo PRI_oComboAcc = new AccountCombo();
        private int PRI_iMaxLevels = 10;
        private int PRI_iMaxBid = -1;
        private int PRI_iMaxAsk = -1;
        /// <summary>
        /// Both alert lists are keyed by price as a double, so a SortedList keeps them in ascending
        /// price order, and one price holds one alert text.
        /// </summary>
        private SortedList<double, String> PRI_oPriceAlertUp = new SortedList<double, String>();
        private SortedList<double, String> PRI_oPriceAlertDown = new SortedList<double, String>();
        private List<WatchInfo> PRI_oMBOWatches = new List<WatchInfo>();
        private List<WatchInfo> PRI_oWatches = new List<WatchInfo>();
        private List<WatchInfo> PRI_oIntWatches = new List<WatchInfo>();
        private Dictionary<String, String> PRI_oOrderOprIds = new Dictionary<String, String>();
        private SortedList<String, OrderRecord> PRI_oOCO = new SortedList<String, OrderRecord>();
        /// <summary>
        /// Initial capacity 1501 is one more than the 1500 starting rows, so the dictionary need
        /// not grow while it holds up to that many entries.
        /// </summary>
        private Dictionary<String, CustomDataRow> PRI_oTags = new Dictionary<String, CustomDataRow>(1500 + 1);
        private SortedList<String, CustomDataRow> PRI_oLimitRows = new SortedList<String, CustomDataRow>();
        private SortedList<String, CustomDataRow> PRI_oStopRows = new SortedList<String, CustomDataRow>();
        private SortedList<String, CustomDataRow> PRI_oTouchRows = new SortedList<String, CustomDataRow>();
        private SortedList<String, Boolean?> PRI_oLimitList = new SortedList<String, Boolean?>();
        private SortedList<String, Boolean?> PRI_oStopList = new SortedList<String, Boolean?>();
        private SortedList<String, Boolean?> PRI_oTouchList = new SortedList<String, Boolean?>();
        private SortedList<double, String> PRI_oTradesInPeriod = new SortedList<double, String>();
        private Dictionary<double, MPRealTime> PRI_oTradesInPeriodMP = 
            new Dictionary<double, MPRealTime>();
        private List<SsboePrice> PRI_oSsboeOpen = new List<SsboePrice>();
        private Dictionary<String, String> PRI_oOrderPrices = new Dictionary<String, String>();
        private SortedList<int, Color> PRI_oOCOLinksAll = new SortedList<int, Color>();
        private Dictionary<int, int> PRI_oOCOLinksAllTp = new Dictionary<int, int>();
        private SortedList<String, LinkedOrder> PRI_oOCOLinks = new SortedList<string, LinkedOrder>();
        private Dictionary<String, bool> PRI_oOCOValid = new Dictionary<String, bool>();
        private List<String> PRI_oBnOperations = new List<string>();
        private BalanceDisplay PRI_oBalDisplay = BalanceDisplay.AccountBalance;
        private Int64 PRI_iSeqNo = -1;
        private System.Int32 PRI_iToGo = -1;
        private System.Int32 PRI_iCurr = -1;
        private System.Int32 PRI_iTop = -1;
        private int PRI_iBottom = -1;
        private String PRI_sTopPrice = String.Empty;
        private String PRI_sBotPrice = String.Empty;
        private String PRI_sOpenPrice = String.Empty;
        private System.Int32 PRI_iLast = -1;
        private System.Int32 PRI_iLastBestBid = -1;
        private System.Int32 PRI_iLastBestAsk = -1;
        private System.Int32 PRI_iSelRow = -1;
        private int PRI_iCurrTrdDate = -1;
        private int SPLIT_TOP = 1500;
        private int INCREMENT = 750;
        private OmneBookKeeper PRI_oBookKeeper = new OmneBookKeeper();
        private System.Int32 PRI_iRows = -1;
        private System.Int32 PRI_iRows_W_LIM = -1;
        private int PRI_iOffSet = 750;
        private bool PRI_bFirstTime = true;
        private bool PRI_bFirstTime2 = true;
        private bool PRI_bShowDepth = true;
        private Decimal PRI_mSvDefQty = decimal.MinusOne;
        private Decimal PRI_mSvQty = decimal.MinusOne;
        /// <summary>
        /// -double.MaxValue is the lowest finite double, so any real bid or ask price compares
        /// greater than these starting values.
        /// </summary>
        private double PRI_dLastBestBid = -double.MaxValue;
        private double PRI_dLastBestAsk = -double.MaxValue;
        private bool PRI_bHistogram = true;
        private int PRI_iRowHeight = -1;
        private String PRI_sOpenInd = String.Empty;
        private String PRI_sCloseInd = String.Empty;
        /// <summary>
        /// Two-level maps: an outer string key leads to an inner sorted list of BracketOrder
        /// entries, each under its own string key.
        /// </summary>
        private SortedList<String, SortedList<String, BracketOrder>> PRI_oTargets =
            new SortedList<String, SortedList<String, BracketOrder>>();
        private SortedList<String, SortedList<String, BracketOrder>> PRI_oStops =
            new SortedList<String, SortedList<String, BracketOrder>>();
        private Dictionary<String, String> PRI_sLastRevPosId = new Dictionary<String, String>();
        private MBODisplay PRI_oMBODisplay = MBODisplay.QtyHistogramAheadBack;
        private Point PRI_oPtOrg = Point.Empty;

        // Segment for MBP
        public KeyedCollectionEx<String, MBOPrice> PRI_oMBOPrices = new KeyedCollectionEx<String, MBOPrice>((oData) => { return oData.sPriceAPI; });
        private int PRI_iSplitTicks = 10;
        private int PRI_iSplitTop = 1500;
        private bool PRI_bMPBars = true;
        private bool PRI_bMPOpen = true;
        private bool PRI_bShowVolHst = true;
        private bool PRI_bShowTPO = true;
        private bool PRI_bShowVA = true;
        private bool PRI_bShowVPOC = true;
        private bool PRI_bShowPOC = true;
        /// <summary>
        /// Value-area fraction: 0.7 means 70 percent.
        /// </summary>
        private double PRI_dVA = 0.7;
        private bool PRI_bTPOBasedVA = true;
        private bool PRI_bSpacingAuto = true;
        private int PRI_iSpacingCustom = 16;
        /// <summary>
        /// 9.5 hours as whole seconds: 9.5 × 3600 = 34200; the next field gives 16 × 3600 = 57600.
        /// </summary>
        private int PRI_iSSMDay = (int)TimeSpan.FromHours(9.5).TotalSeconds;
        private int PRI_iSSMNight = (int)TimeSpan.FromHours(16).TotalSeconds;
        /// <summary>
        /// The three-argument FromArgb gives fully opaque dark greys, RGB 24 here and 44 on the
        /// next line.
        /// </summary>
        private Color PRI_oVAColor = Color.FromArgb(24, 24, 24);
        private Color PRI_oMPColor = Color.FromArgb(44, 44, 44);

        private List<MP> PRI_oMPs = new List<MP>();
        private int PRI_iToday = -1;
        private List<BidAskVolHold> PRI_oSplitHold = new List<BidAskVolHold>();
        #endregion


        /// <summary>
        /// Runs once for the type, so both layouts are shared by every book. Both centre text on
        /// both axes, and the net-change layout also turns wrapping off so the text stays on one
        /// line.
        /// </summary>
        static NewNewOrderBook()
        {
            try
            {
                PRI_oTxtFormat = new StringFormat();
                PRI_oTxtFormat.Alignment = StringAlignment.Center;
                PRI_oTxtFormat.LineAlignment = StringAlignment.Center;

                PRI_oTxtNetFormat = new StringFormat();
                PRI_oTxtNetFormat.Alignment = StringAlignment.Center;
                PRI_oTxtNetFormat.LineAlignment = StringAlignment.Center;
                PRI_oTxtNetFormat.FormatFlags = StringFormatFlags.NoWrap;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Chaining to this() runs the whole default setup first, including the saved-model lookup
        /// and the window text, before the symbol, token, exchange and expiry here are stored.
        /// </summary>
        public NewNewOrderBook(string oSymbol, string oToken, string oExpiry, string oExchange,
            string sAccount, bool bIsMdiChild)
            : this()
        {
            try
            {
                PRI_sSymbolDisplay = oSymbol;
                PRI_sTokenDisplay = oToken;
                PRI_sExchangeDisplay = oExchange;
                PRI_sExpiry = oExpiry;

                // An empty or null account argument leaves the key and id as they were.
                if (!string.IsNullOrEmpty(sAccount))
                {
                    PRI_sAccKey = sAccount;
                    PRI_sAccId = AppMain.GetAccountId(PRI_sAccKey);
                }

                HandleInheritedParent(bIsMdiChild);

                // The check reads the field, not the argument, so this branch runs whenever the
                // form holds an account key at this point. It selects that account's formatted id
                // in the combo, passes false to EnDisAccountSelection, and then sets the currency
                // and balance display for it.
                if (!MainFrame.IsEmpty(PRI_sAccKey))
                {
                    PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
                    EnDisAccountSelection(false);
                    SetAccountCurrency();

                    SetBalDisplay(false);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


    /// <summary>
    /// Shared construction order: designer controls, common items, order defaults, frozen area,
    /// legend, collapsed extra options, then the order-defaults menu.
    /// </summary>
    public NewNewOrderBook()
    {
        try
        {
            InitializeComponent();
            CommonConstructorItems();
            InitOrderDefaults();
            InitFrozen();
            InitLegend(true);
            ToggleMore(false);

            SetupOrderDefaultsMenu();

            // A stored model for this window type replaces the whole default branch below, so
            // grid, colours, keypad, shortcuts and account lists are set up only when no model
            // exists.
            SvWindowData oWnd = AppMain.GetWindowModel(this.GetType());

            if (oWnd != null)
            {
                ApplyWindowData(oWnd, false);
            }
            else
            {


                InitGrid();
                SetDefaultParent();

                SetDefaultColors();
                SetDefaultNumPad();
                SetMenuItemShortcuts();
                SetPNLDisplay(false);
                SetPosDisplay(false);
                SetBalDisplay(false);
                PopulateAccount();
                PopulateBracket();
                PopulateAccTemplate();
            }
            // PUB_iInstanceCount is raised before and after the quantity setting, and its
            // resulting value becomes the window count text.
            PUB_iInstanceCount++;
            // Copies the global option into the quantity control's HandleMouseEnter setting.
            PRI_oNuQty.HandleMouseEnter = AppMain.PUB_oGlobalOptions.HideFocusOnQty;
            PUB_iInstanceCount++;
            SetWindowCount(PUB_iInstanceCount.ToString());
            SetWindowText();
        }
        catch (Exception ex)
        {
            AppMain.PUB_oCommonFuns.addToLog(ex);
        }
    }

    /// <summary>
    /// Same sequence as the parameterless constructor, except that bAttached is passed to
    /// CommonConstructorItems.
    /// </summary>
    public NewNewOrderBook(bool bAttached)
    {
        try
        {
             InitializeComponent();
             CommonConstructorItems(bAttached);
             InitOrderDefaults();
             InitFrozen();
             InitLegend(true);
             ToggleMore(false);

             SetupOrderDefaultsMenu();

             SvWindowData oWnd = AppMain.GetWindowModel(this.GetType());

             if (oWnd != null)
             {
                 ApplyWindowData(oWnd, false);
             }
             else 
             {


                 InitGrid();
                 SetDefaultParent();

                 SetDefaultColors();
                 SetDefaultNumPad();
                 SetMenuItemShortcuts();
                 SetPNLDisplay(false);
                 SetPosDisplay(false);
                 SetBalDisplay(false);
                 PopulateAccount();
                 PopulateBracket();
                 PopulateAccTemplate();
             }
             PUB_iInstanceCount++;
             PRI_oNuQty.HandleMouseEnter = AppMain.PUB_oGlobalOptions.HideFocusOnQty;
             PUB_iInstanceCount++;
            SetWindowCount(PUB_iInstanceCount.ToString());
             SetWindowText();
        }
        catch (Exception ex)
        {
            AppMain.PUB_oCommonFuns.addToLog(ex);
        }
    }

    /// <summary>
    /// Restores a window from the given saved data. Unlike the default constructors, there is no
    /// model lookup, default branch, instance count or window text step here, and the
    /// order-defaults menu is set up before ToggleMore.
    /// </summary>
    public NewNewOrderBook(SvWindowData oSvData)
    {
        try
        {
             InitializeComponent();
             CommonConstructorItems();
             InitOrderDefaults();
             InitFrozen();
             InitLegend(true);
             SetupOrderDefaultsMenu();
             ToggleMore(false);
             PRI_oNuQty.HandleMouseEnter = AppMain.PUB_oGlobalOptions.HideFocusOnQty;

             // The saved data is applied last, with true as its second argument, after every
             // control has been initialised.
             ApplyWindowData(oSvData, true);
        }
        catch (Exception ex)
        {
            AppMain.PUB_oCommonFuns.addToLog(ex);
        }
    }

    /// <summary>
    /// Like the saved-data constructor, but it passes the nullable bAttached through and finally
    /// marks the window as saved under sSaveKey, which may be null.
    /// </summary>
    public NewNewOrderBook(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
    {
        try
        {
            InitializeComponent();
            CommonConstructorItems(bAttached);
            InitOrderDefaults();
            InitFrozen();
            InitLegend(true);
            SetupOrderDefaultsMenu();
            ToggleMore(false);
            PRI_oNuQty.HandleMouseEnter = AppMain.PUB_oGlobalOptions.HideFocusOnQty;

            ApplyWindowData(oSvData, true);

            SetAsASavedWindow(sSaveKey, true);
        }
        catch (Exception ex)
        {
            AppMain.PUB_oCommonFuns.addToLog(ex);
        }
    }

        /// <summary>
        /// Declared as a new Show rather than an override, so it runs only when called through a
        /// NewNewOrderBook reference; calls through a Form or Control reference reach the base Show
        /// instead.
        /// </summary>
        public void Show()
        {
            ShowContained();
        }

        /// <summary>
        /// A book not yet in a container gets a tab container of its own, which shows it.
        /// </summary>
        public void ShowContained()
        {
            try
            {
                // A book that is already contained shows its existing container form instead of
                // creating another.
                if (Contained)
                    ContainerForm.Show();
                else
                    new TabContainer(this).Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetDefaultColors()
        {
            try
            {
                PRI_oGrid.BackColor = Color.Black;
                PRI_oGrid.ForeColor = Color.White;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Applies multiplier iMul (1 by default) and the form's current font to all six keypad
        /// buttons.
        /// </summary>
        private void SetDefaultNumPad(int iMul = 1)
        {
            try
            {
                var oFont = Font;
                ApplyButtonMul(PRI_oBn1, iMul, oFont);
                ApplyButtonMul(PRI_oBn2, iMul, oFont);
                ApplyButtonMul(PRI_oBn3, iMul, oFont);
                ApplyButtonMul(PRI_oBn4, iMul, oFont);
                ApplyButtonMul(PRI_oBn5, iMul, oFont);
                ApplyButtonMul(PRI_oBn6, iMul, oFont);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetDefaultButtonTag()
        {
            try
            {
                // Keypad bases are 1, 2, 5, RANGE_TWO, ROW_LIM and 50, each starting with
                // multiplier 1; ApplyButtonMul and ApplyButtonBase later change these tags in
                // place.
                PRI_oBn1.Tag = new ButtonTag(decimal.One, 1);
                PRI_oBn2.Tag = new ButtonTag(new decimal(2), 1);
                PRI_oBn3.Tag = new ButtonTag(new decimal(5), 1);
                PRI_oBn4.Tag = new ButtonTag(new decimal(RANGE_TWO), 1);
                PRI_oBn5.Tag = new ButtonTag(new decimal(ROW_LIM), 1);
                PRI_oBn6.Tag = new ButtonTag(new decimal(50), 1);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Any button whose Tag is not a ButtonTag makes the cast or member access throw. The
        /// exception is logged and 0 is returned, so callers get zero rather than an error.
        /// </summary>
        private decimal GetButtonBase(System.Windows.Forms.Button oButton)
        {
            try
            {
                return ((ButtonTag)oButton.Tag).Base;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Only the shortcut text shown beside each menu item is set from the global hotkey
        /// options; the items' ShortcutKeys are not assigned here.
        /// </summary>
        private void SetMenuItemShortcuts()
        {
            try
            {
                SetShortcut(PRI_oMnuCancelAll, AppMain.PUB_oGlobalOptions.HotCancelAllOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotCancelAllOBKey);
                SetShortcut(PRI_oMnuCanClose, AppMain.PUB_oGlobalOptions.HotCancelFlattenOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotCancelFlattenOBKey);
                SetShortcut(PRI_oMnuReversePos, AppMain.PUB_oGlobalOptions.HotReversePosOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotReversePosOBKey);
                SetShortcut(PRI_oMnuBuyMarket, AppMain.PUB_oGlobalOptions.HotBuyMarketOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotBuyMarketOBKey);
                SetShortcut(PRI_oMnuSellMarket, AppMain.PUB_oGlobalOptions.HotSellMarketOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotSellMarketOBKey);
                SetShortcut(PRI_oMnuJoinBid, AppMain.PUB_oGlobalOptions.HotJoinBidOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotJoinBidOBKey);
                SetShortcut(PRI_oMnuJoinAsk, AppMain.PUB_oGlobalOptions.HotJoinAskOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotJoinAskOBKey);
                SetShortcut(PRI_oMnuJoinAskBid, AppMain.PUB_oGlobalOptions.HotJoinAskBidOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotJoinAskBidOBKey);
                SetShortcut(PRI_oMnuBuyAtAsk, AppMain.PUB_oGlobalOptions.HotBuyAskOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotBuyAskOBKey);
                SetShortcut(PRI_oMnuSellAtBid, AppMain.PUB_oGlobalOptions.HotSellBidOBEnabled,
                    AppMain.PUB_oGlobalOptions.HotSellBidOBKey);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// An enabled hotkey shows its key formatted by Preferences.FormatKey. A disabled one sets
        /// the display string to null, which makes the item fall back to the default text derived
        /// from its ShortcutKeys.
        /// </summary>
        public static void SetShortcut(ToolStripMenuItem oItem, bool bEnabled, Keys oKeys)
        {
            try
            {
                if (bEnabled)
                {
                    oItem.ShortcutKeyDisplayString = Preferences.FormatKey(oKeys);
                }
                else
                {
                    oItem.ShortcutKeyDisplayString = null;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Buttons without a ButtonTag are ignored. The caption is rebuilt from the tag's ToString
        /// only when the multiplier actually changes, so repeating a call with the same multiplier
        /// leaves the text alone.
        /// </summary>
        private void ApplyButtonMul(System.Windows.Forms.Button oButton, int iMul, Font oFont)
        {
            try
            {
                ButtonTag oTag = oButton.Tag as ButtonTag;

                if (oTag == null)
                {
                    return;
                }

                if (oTag.Mul != iMul)
                {
                    oTag.Mul = iMul;
                    oButton.Text = oTag.ToString();
                }

                if (Font.Size != oFont.Size)
                {
                    oButton.Font = oFont;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Accepts only a boxed decimal. Null or any other type, for example a boxed int 5, is
        /// silently ignored rather than converted.
        /// </summary>
        private void ApplyButtonBase(System.Windows.Forms.Button oButton, object oNum)
        {
            try
            {
                if (oNum == null || !(oNum is decimal))
                {
                    return;
                }

                ApplyButtonBase(oButton, (decimal)oNum);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Like ApplyButtonMul: a missing tag is ignored, and base and caption change only when the
        /// new base differs from the stored one.
        /// </summary>
        private void ApplyButtonBase(System.Windows.Forms.Button oButton, decimal mNum)
        {
            try
            {
                ButtonTag oTag = oButton.Tag as ButtonTag;

                if (oTag == null)
                {
                    return;
                }

                if (oTag.Base != mNum)
                {
                    oTag.Base = mNum;
                    oButton.Text = oTag.ToString();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// After the menu and labels are localized, the balance, P&amp;L and position displays are
        /// refreshed so their text is rebuilt; the base handler runs last.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeControl(PRI_oMnuGrid);
                Phoenix.LocalizeControl2(PRI_oLblMoreOptions, false, false);
                Phoenix.LocalizeControl2(PRI_oLblParams, false, false);
                Phoenix.LocalizeControl2(PRI_oLblFrozen, false, false);
                Phoenix.LocalizeControl2(PRI_oLblHideButtons, false, false);

                SetBalDisplay(false);
                SetPNLDisplay(false);
                SetPosDisplay(false);

                base.OnSelectLanguage();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Tooltips are set up, including the account tooltip fix, and events are wired before the
        /// base initialisation runs.
        /// </summary>
        protected override void CommonInit()
        {
            try
            {
                InitToolTip();
                FixAccToolTip();
                InitEvents();
                base.CommonInit();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


        /// <summary>
        /// Shows a message box with the sender's new font and the current call stack each time the
        /// grid's font changes.
        /// </summary>
        private void PRI_oGrid_FontChanged(object sender, EventArgs e)
        {
            MessageBox.Show((sender as Control).Font + "\n" + Environment.StackTrace);
        }

        private void FixFont()
        {
        }

        /// <summary>
        /// Tips stay up for 10 seconds, appear after 0.5 seconds, reappear after 0.1 seconds
        /// between controls, and show even when the form is not active. The form is then given a
        /// single-space tip and the tooltip is switched off again, as FixAccToolTip does for the
        /// account label.
        /// </summary>
        private void InitToolTip()
        {
            try
            {
                PRI_oToolTip.AutoPopDelay = 10000;
                PRI_oToolTip.InitialDelay = 500;
                PRI_oToolTip.ReshowDelay = 100;
                PRI_oToolTip.ShowAlways = true;

                PRI_oToolTip.Active = true;
                PRI_oToolTip.SetToolTip(this, " ");
                PRI_oToolTip.Active = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public override void SetWindowText()
        {
            try
            {
                // The title is changed only when token, symbol and exchange are all set, but it is
                // built from the display names. base.SetWindowText runs in every case.
                if (PRI_sToken != null && PRI_sSymbol != null && PRI_sExchange != null)
                {
                    string sWindowName = GetWindowNameCover();
                    // First time through: with window name "Main", display symbol "XYZ" and
                    // exchange "EX", the title becomes "Main - XYZ", the global separator, then
                    // "EX". With an empty name it is just symbol, separator and exchange.
                    if (PRI_sTitle == null)
                    {
                        if (!string.IsNullOrEmpty(sWindowName))
                        {
                            sWindowName += " - ";
                        }

                        PRI_sTitle = sWindowName + PRI_sSymbolDisplay + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchangeDisplay;
                    }
                    else if (PRI_sTitle == sWindowName)
                    {
                        if (!string.IsNullOrEmpty(sWindowName))
                        {
                            sWindowName = " - ";
                        }
                        PRI_sTitle += sWindowName + PRI_sSymbolDisplay + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchangeDisplay;
                    }
                }  

                base.SetWindowText();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Tab text is "symbol.exchange" from the display fields when both are set. Otherwise, or
        /// if anything throws, the base tab text is used.
        /// </summary>
        public override string GetTabText()
        {
            try
            {
                if (PRI_sSymbolDisplay != null && PRI_sExchangeDisplay != null)
                {
                    return PRI_sSymbolDisplay + "." + PRI_sExchangeDisplay;
                }
                else
                {
                    return base.GetTabText();
                }
            }
            catch
            {
                return base.GetTabText();
            }
        }

        /// <summary>
        /// Writes straight to Text, bypassing PRI_sTitle and SetWindowText. For example, with
        /// account id "A1" and one-cancels-all on, the caption ends " [A1, One Cancels All]".
        /// One-cancels-all takes precedence over brackets, and brackets without an account id give
        /// " [Brackets]".
        /// </summary>
        private void UpdateFullscreenText()
        {
            try
            {
                StringBuilder oSb = new StringBuilder();

                if (AppMain.PUB_oGlobalOptions.ShowSystemName)
                {
                    oSb.Append(ConfiguationSettings.MKT.SYSTEM);
                    oSb.Append(" : ");
                }

                oSb.Append(PRI_sSymbolDisplay);

                // The net change is appended only when it is non-empty, after a single space.
                if (PRI_sNetChange.Length > 0)
                {
                    oSb.Append(" ");
                    oSb.Append(PRI_sNetChange);
                }

                if (!MainFrame.IsEmpty(PRI_sAccKey) || PRI_bOCO || PRI_bBracket)
                {
                    oSb.Append(" [");
                    if (null != PRI_sAccId)
                    {
                        oSb.Append(PRI_sAccId);
                    }
                    if (PRI_bOCO)
                    {
                        oSb.Append(", One Cancels All");
                    }
                    else if (PRI_bBracket)
                    {
                        if (null != PRI_sAccId)
                        {
                            oSb.Append(", Brackets");
                        }
                        else
                        {
                            oSb.Append("Brackets");
                        }
                    }
                    oSb.Append("]");
                }

                Text = oSb.ToString();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Subscribes using the internal symbol and exchange, not the display names, by raising the
        /// subscription count through ChangeSubCount.
        /// </summary>
        private void RequestAndSubscribe()
        {
            try
            {
                ChangeSubCount(PRI_sSymbol, PRI_sExchange, WatchNature.Subscribe);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetNewColumnNames()
        {
            try
            {
                // A grid that already has "Limit Orders" has been renamed before. Running the
                // renames again would turn the column just renamed to "Bid Volume" (formerly "Bid
                // Vol") into "Bid Size".
                if(-1!=PRI_oGrid.Columns.IndexOf("Limit Orders"))
                {
                    return;
                }
                
                MainFrame.ChangeColumnName(PRI_oGrid, "Orders", "Limit Orders");
                // Order matters here: "Bid Volume" and "Ask Volume" must become "Size" before "Bid
                // Vol" and "Ask Vol" take the freed "Volume" names, otherwise columns would
                // collide or be renamed twice.
                MainFrame.ChangeColumnName(PRI_oGrid, "Bid Volume", "Bid Size");
                MainFrame.ChangeColumnName(PRI_oGrid, "Ask Volume", "Ask Size");
                MainFrame.ChangeColumnName(PRI_oGrid, "Bid Vol", "Bid Volume");
                MainFrame.ChangeColumnName(PRI_oGrid, "Ask Vol", "Ask Volume");
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
