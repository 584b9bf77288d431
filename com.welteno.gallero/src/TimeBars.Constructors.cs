/*
 * Builds the starting state of the TimeBars chart window. Field initializers set default bar
 * sizes, look-back lengths, colours and empty caches. A static constructor fills the date, time
 * and number formats and dialogs that all instances share. Each instance constructor runs the same
 * setup chain from InitializeComponent through SetupBarTypeInfo, then applies saved window data or
 * defaults, and finishes with ApplyDefChartProperties. Every step logs and swallows its own
 * exceptions, so a failure partway leaves the form partly built. The file also covers the
 * exchange-key derivation, status-bar and price-info helpers, chart event wiring and the
 * mouse-wheel zoom.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Timers;
using System.Globalization;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Drawing;
using System.Reflection;
using System.Media;
using System.Reflection.Emit;

using STOCKCHARTXLib;
using AxSTOCKCHARTXLib;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Configuration.Install;
using Microsoft.VisualBasic;
namespace com.welteno.gallero
{
	public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
	{
        ContextMenuStripEx PRI_oStyleCxt = new ContextMenuStripEx();
        GridEx PRI_oGdU = new GridEx();
        PriceInfoEx PRI_oPriceInfo = new PriceInfoEx();
        /// <summary>
        /// Setting true hides the time host and divider and disables short look-back; setting false
        /// shows them unless PRI_bDebugMode is set and enables short look-back. There is no
        /// equality check, so these steps and the price-menu and title refresh run on every
        /// assignment, even when the value does not change.
        /// </summary>
        private bool Daily
        {
            get
            {
                return PRI_bDaily;
            }
            set
            {
                PRI_bDaily = value;
                if (PRI_bDaily)
                {
                    PRI_oTmHost.Visible = false;
                    PRI_oTmDiv.Visible = false;
                    EnDisShortLookBack(false);
                    AdjustLabelVt();
                }
                else
                {
                    if (PRI_bDebugMode == false)
                    {
                        PRI_oTmHost.Visible = true;
                        PRI_oTmDiv.Visible = true;
                    }
                    EnDisShortLookBack(true);
                    AdjustLabelVt();
                }

                AdjustPriceMenuForDailyBars();

                // The price-info panel is created by a field initializer, but this guard keeps the
                // setter from throwing if that reference is ever cleared.
                if (PRI_oPriceInfo != null)
                    PRI_oPriceInfo.SetDailyBarTitles(PRI_bDaily);
            }
        }

        #region Constants

        public ChartType ChartType { get { return PRI_oChartType; } }
        public override string GetWindowName()
        {
            return "Charts";
        }

        private long PRI_iSeqNo = -1;
        private double PRI_dF2Q = 1;
        private decimal PRI_mQValue = 1M;
        List<WatchInfo> PRI_oWatches = new List<WatchInfo>();
        List<WatchInfo> PRI_oWatchesHis = new List<WatchInfo>();

        List<String> PRI_oCIVWAP = new List<string>();
        List<String> PRI_oCIVol = new List<string>();

        /// <summary>
        /// All four bar lists start with room for 10000 items so they do not reallocate while they
        /// fill. Capacity is not a limit, and a list can grow past it.
        /// </summary>
        List<BarData> PRI_oDataCpy = new List<BarData>(10000);
        List<BarData> PRI_oData = new List<BarData>(10000);
        List<BarData> PRI_oCache = new List<BarData>(10000);
        List<BarData> PRI_oBarCache = new List<BarData>(10000);

        List<BarData> PRI_oModCache = new List<BarData>();
        List<String> PRI_oFillCache = new List<String>();
        /// <summary>
        /// Each KV is indexed by its K field, so the collection can be looked up by that string
        /// key.
        /// </summary>
        public KeyedCollectionEx<string, KV> PRI_oOrderCache = new KeyedCollectionEx<string, KV>(delegate(KV oKV) { return oKV.K; });

        List<String> PRI_oFillCache2 = new List<String>();
        public KeyedCollectionEx<string, KV> PRI_oOrderCache2 = new KeyedCollectionEx<string, KV>(delegate(KV oKV) { return oKV.K; });

        /// <summary>
        /// Starts at DateTime.MaxValue, so any real timestamp compares earlier than it.
        /// </summary>
        private DateTime PRI_oStart = DateTime.MaxValue;

        private int PRI_iVisibleRecords = 480;

        //Chart initial setup
        private int PRI_iRangeTicks = 10;
        /// <summary>
        /// Default sizes for each bar kind: 1597 ticks per tick bar, 1000 per volume bar, 7
        /// seconds, and 1 for minute, hour, week and interval.
        /// </summary>
        private int PRI_iTicks = 1597;
        private int PRI_iVolume = 1000;
        private int PRI_iMinute = 1;
        private int PRI_iSecond = 7;
        private int PRI_iHour = 1;
        private int PRI_iWeek = 1;
        private int PRI_iInterval = 1;

        // context menu
        private int PRI_iLookBack = 1;
        /// <summary>
        /// Default look-back amounts per bar kind, for example 365 for daily bars and 1825 for
        /// weekly bars.
        /// </summary>
        private int PRI_iLBSecond = 5000;
        private int PRI_iLBSecond11 = 1;
        private int PRI_iLBMinute = 1;
        private int PRI_iLBHour = 30;
        private int PRI_iLBDaily = 365;
        private int PRI_iLBWeekly = 1825;
        private int PRI_iLBTick1 = 5000;
        private int PRI_iLBRange1 = 5000;
        private int PRI_iLBVolume1 = 5000;
        private int PRI_iLBTick = 1;
        private int PRI_iLBRange = 1;
        private int PRI_iLBVolume = 1;

        #endregion

        private bool PRI_bPropStart = true;
        private BarData PRI_oPropBar = new BarData();
        private LineStyle PRI_oOrderStyle = LineStyle.Dot;
        private SortedList PRI_oStyles = new SortedList();
        private AccountCombo PRI_oComboAcc = new AccountCombo();
        private SortedList<string, OrderRecord> PRI_oOCO = new SortedList<string, OrderRecord>();
        private string PRI_sRawAvg = string.Empty;
        private bool PRI_bSvFilterTime = true;
        private Point PRI_oSvPriceInfoLocation = new Point(0, 0);
        private bool PRI_bHideEmpties = true;
        private double PRI_iLightFactor = 0.5;
        List<WatchInfo> PRI_oIntWatches = new List<WatchInfo>();
        private SortedList<string, OrderRecord> PRI_oBracketLegs = new SortedList<string, OrderRecord>();
        private SortedList<string, List<string>> PRI_oBracketLinks = new SortedList<string, List<string>>();
        private SortedList<string, LO> PRI_oOCOLinks = new SortedList<string, LO>();
        private BalanceDisplay PRI_oBalDisplay = BalanceDisplay.AccountBalance;
        private ChartType2 PRI_oChartType2 = ChartType2.MinuteBars;
        private string PRI_sHint = "Symbol.Exchange";
        private double PRI_dKagRevSize = 1;
        private int PRI_iKagPcPt = 1;
        private double PRI_dRenBoxSize = 1;
        private double PRI_dPFBoxSize = 1;
        private int PRI_iPFRevSize = 3;
        private int PRI_iTLBLine = 3;
        private double PRI_dMax = -1;
        private double PRI_dMin = -1;
        private int PRI_iAOFPWeight = 1;
        private Color PRI_oAOFPColor = Color.FromArgb(255, 0, 0, 255);
        /// <summary>
        /// FromArgb takes alpha first, so this is the same blue as PRI_oAOFPColor but with alpha 0,
        /// which makes it fully transparent.
        /// </summary>
        private Color PRI_oAOFPColorH = Color.FromArgb(0, 0, 0, 255);
        private int PRI_iAOFPStyle = 3;
        private int PRI_iBidWeight = 1;
        private Color PRI_oBidColor = Color.FromArgb(255, 0, 99, 198);
        private int PRI_iBidStyle = 3;
        private int PRI_iAskWeight = 1;
        private Color PRI_oAskColor = Color.FromArgb(255, 174, 0, 174);
        private int PRI_iAskStyle = 3;
        private int PRI_iTrdWeight = 1;
        private Color PRI_oTrdColor = Color.FromArgb(255, 255, 255, 255);
        private int PRI_iTrdStyle = 3;
        private Color PRI_oTickerColor = Color.Blue;
        private Color PRI_oBuyColor = Color.LightSkyBlue;
        private Color PRI_oSellColor = Color.LightPink;
        private bool PRI_bVolTypeCon = true;
        private Dictionary<string, double[]> PRI_oProcessedTill = new Dictionary<string, double[]>();
        private SortedList<double, string> PRI_oRetracement = new SortedList<double, string>();
        private SortedList<string, double> PRI_oTrendLines = new SortedList<string, double>();
        private SortedList<string, TrendVals> PRI_oTrendLinesW = new SortedList<string, TrendVals>();
        private bool PRI_bUpdateAOFPHide = true;
        private SortedList<string, IndProp> PRI_oIndicators = new SortedList<string, IndProp>();
        private Dictionary<string, int> PRI_oRecordByMarker = new Dictionary<string, int>();
        public SortedList<string, Indicator3> PRI_oIndBySymbol = new SortedList<string, Indicator3>();
        public Dictionary<string, string> PRI_oSymbolByLine = new Dictionary<string, string>();
        public Dictionary<string, string> PRI_oAllAvgSeries = new Dictionary<string, string>();
        public Dictionary<string, string> PRI_oInvLines = new Dictionary<string, string>();
        private SortedList<string, string> PRI_oOrders = new SortedList<string, string>();
        private SortedList<string, string> PRI_oFills = new SortedList<string, string>();
        public KeyedCollectionEx<string, SSMInfo> PRI_oSSMInfo = new KeyedCollectionEx<string, SSMInfo>(delegate(SSMInfo oItem) { return oItem.sKey; });
        /// <summary>
        /// TRIND_LINES and TRIND_FIELDS each hold ten entries, so an index that is valid in one is
        /// valid in the other. Keep their order matched when either is edited.
        /// </summary>
        public string[] TRIND_LINES = new string[] { "News Sentiment", "News Level", "Projected Volatility", "Projected Volume", "1 Day Sentiment", "7 Day Sentiment", "14 Day Sentiment", "30 Day Sentiment", "60 Day Sentiment", "90 Day Sentiment" };
        public int[] TRIND_FIELDS = new int[] { 57700, -1, 57702, 57701, 57707, 57708, 57709, 57710, 57711, 57712 };
        private Dictionary<string, SortedList<double, string>> PRI_oRetraceList = new Dictionary<string, SortedList<double, string>>();

        private bool CrossHairsEnabled
        {
            get { return PRI_bCrossHairsToolEnabled; }
            set { PRI_bCrossHairsToolEnabled = value; }
        }

        /// <summary>
        /// The setter returns early when the value is unchanged. When sticking, it first moves both
        /// hairs to the record and Y saved at the last mouse move and only then shows them, so they
        /// appear where the pointer last was rather than at a stale spot.
        /// </summary>
        private bool CrossHairsStuck
        {
            get { return PRI_bCrossHairsToolStuck; }
            set
            {
                if (PRI_bCrossHairsToolStuck == value)
                    return;
                PRI_bCrossHairsToolStuck = value;
                if (PRI_bCrossHairsToolStuck)
                {
                    MoveCrossHairVt(PRI_iCurrentRecOnLastMouseMove);
                    MoveCrossHairHz(PRI_iCurrentYOnLastMouseMove);
                    ShowCrossHairs(true);
                }
                else
                {
                    ShowCrossHairs(false);
                }
            }
        }

        public Color WickColor
        {
            get { return PRI_oWickColor; }
            set { PRI_oWickColor = value; }

        }

		/// <summary>
		/// Runs once, before the first TimeBars is created, and fills the static formats and
		/// dialogs that every instance shares. Lower-case designators make "hh:mmtt" render a time
		/// like 02:05pm. If a step throws, the exception is logged and the fields after it stay
		/// unassigned for the rest of the process.
		/// </summary>
		static TimeBars()
		{
            try
            {
                #region Constant Settings
                // constant settings
                PUB_oDtFormat = new DateTimeFormatInfo();
                PUB_oDtFormat.AMDesignator = "am";
                PUB_oDtFormat.PMDesignator = "pm";
                PRI_sDateFormat = "ddd dd MMM yyyy hh:mmtt";
                PRI_sDateFormatDaily = "ddd dd MMM yyyy";

                PRI_oTmFormat = new DateTimeFormatInfo();
                PRI_oTmFormat.AMDesignator = "am";
                PRI_oTmFormat.PMDesignator = "pm";
                PRI_sTimeFormat = "hh:mmtt";
                PRI_sTimeFormatDaily = "ddd dd MMM yyyy";

                PRI_oNumInfo = new NumberFormatInfo();
                // With zero decimal digits, the "N" format used without a precision rounds to
                // whole numbers, so 1234.6 becomes "1,235".
                PRI_oNumInfo.NumberDecimalDigits = 0;

                PUB_oColor = AppMain.PUB_oColor;

                PRI_oFileOpen = new OpenFileDialog();
                PRI_oFileSave = new SaveFileDialog();

                // Two shades of Firebrick produced by RGBHSL.ModifyBrightness with factors 0.25
                // and 0.6.
                PRI_oGdCol1 = RGBHSL.ModifyBrightness(Color.Firebrick, 0.25);
                PRI_oGdCol2 = RGBHSL.ModifyBrightness(Color.Firebrick, 0.6);

                DelayedRqHandler.GetDelayedList();
                #endregion
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
		}

        #region ConstructorLogic

        /// <summary>
        /// Default Constructor for calling the form
        /// </summary>
        public TimeBars(Nullable<Boolean> bAttached = null)
        {
            // InitializeComponent runs first because every later step reads or changes the form's
            // controls. InitDefChartProperties only stores default values in fields;
            // ApplyDefChartProperties pushes them to the chart at the end, after any saved window
            // data has been applied.
            try
            {
                InitializeComponent();

                CommonConstructorItems(bAttached);

                InitOrderDefaults();

                InitDefChartProperties();

                SetUpChart();

                SetUpTimeFilter();

                SetUpWatcher();

                ToggleInterval(false);

                SetupMenu();
            
                UpdateLabel();
                PRI_oTmFilter.UpdateText();
            
                ToggleTrade(false);
                
                SetDefaultNumPad(1);
                SetDefaultTradeButtons();

                SetPNLDisplay(false);
                SetBalDisplay(false);

                // The account combo and bracket list are filled before ClearAccountData resets the
                // account-specific figures.
                PopulateAccount();
                PopulateBracket();
                ClearAccountData();

                SetupBarTypeInfo();

                // This constructor alone looks up a saved model for the form type. With a model,
                // that model is applied using false; without one, the grid and parent get their
                // defaults instead.
                SvWindowData oSvData = AppMain.GetWindowModel(GetType());

                if (oSvData != null)
                    ApplyWindowData(oSvData, false);
                else
                {
                    InitGridU();
                    SetDefaultParent();
                }

                // Series grid data is filled only when the price-info panel holds no saved data,
                // so anything ApplyWindowData restored is kept.
                if (!PRI_oPriceInfo.IsSavedDataExists)
                    PRI_oPriceInfo.SetSeriesGridData();

                ApplyDefChartProperties();

                // Only this constructor increments the instance count; the two saved-data
                // constructors do not. Because the token constructor chains here, it is counted
                // too. If any earlier step throws, the count and window text are skipped.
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
        /// Constructor that has the parameters for token and account key for enabling OMNE Direct
        /// </summary>
        /// <param name="sToken">Incoming token for opening futures account</param>
        /// <param name="sAccKey">Incoming account key for futures account</param>
        public TimeBars(String sToken, String sAccKey, Nullable<bool> bIsMdiChild)
			: this()
		{
            // The chained default constructor has already run in full, including its saved-model
            // lookup. With an account key, the formatted account is selected and selection is
            // locked so the user cannot switch accounts. A null bIsMdiChild leaves the parent as
            // the default constructor set it.
            try
            {
                PRI_sToken = sToken;
                PRI_sAccKey = sAccKey;

                if (PRI_sAccKey != null)
                {
                    PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
                    EnDisAccountSelection(false);
                    SetAccountCurrency();
                }

                if (bIsMdiChild != null)
                    HandleInheritedParent((bool)bIsMdiChild);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
		}

        /// <summary>
        /// Only sets the cloned flag; nothing else about the form changes here.
        /// </summary>
        public void SetAsCloned()
        {
            try
            {
                PRI_bCloned = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Constructor that restores the form from saved window data
        /// </summary>
        public TimeBars(SvWindowData oSvData)
        {
            // Same setup chain as the default constructor, but CommonConstructorItems gets null,
            // ClearAccountData runs both before ToggleTrade and after PopulateBracket, the given
            // data is applied with true instead of a lookup through GetWindowModel,
            // PUB_iInstanceCount is left alone, and the window is marked unclosed.
            try
            {
                InitializeComponent();

                CommonConstructorItems(null);

                InitOrderDefaults();

                InitDefChartProperties();

                SetUpChart();

                SetUpTimeFilter();

                SetUpWatcher();

                ToggleInterval(false);

                SetupMenu();

                UpdateLabel();
                PRI_oTmFilter.UpdateText();

                ClearAccountData();

                ToggleTrade(false);

                SetDefaultNumPad(1);
                SetDefaultTradeButtons();

                SetPNLDisplay(false);
                SetBalDisplay(false);

                PopulateAccount();
                PopulateBracket();
                ClearAccountData();

                SetupBarTypeInfo();

                ApplyWindowData(oSvData, true);

                if (!PRI_oPriceInfo.IsSavedDataExists)
                    PRI_oPriceInfo.SetSeriesGridData();

                ApplyDefChartProperties();

                PRI_bUnClosedWindow = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Constructor that restores the form from saved window data under a saved window name
        /// </summary>
        public TimeBars(SvWindowData oSvData, Nullable<bool> bAttached, String sWindowSavedName = null)
        {
            // Follows the saved-data constructor but passes bAttached through and records the
            // saved name with SetAsASavedWindow right after the data is applied. A null
            // sWindowSavedName is passed through unchanged.
            try
            {
                InitializeComponent();

                CommonConstructorItems(bAttached);

                InitOrderDefaults();

                InitDefChartProperties();

                SetUpChart();

                SetUpTimeFilter();

                SetUpWatcher();

                ToggleInterval(false);

                SetupMenu();

                UpdateLabel();
                PRI_oTmFilter.UpdateText();

                ClearAccountData();

                ToggleTrade(false);

                SetDefaultNumPad(1);
                SetDefaultTradeButtons();

                SetPNLDisplay(false);
                SetBalDisplay(false);

                PopulateAccount();
                PopulateBracket();
                ClearAccountData();

                SetupBarTypeInfo();

                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sWindowSavedName, true);

                if (!PRI_oPriceInfo.IsSavedDataExists)
                    PRI_oPriceInfo.SetSeriesGridData();

                ApplyDefChartProperties();

                PRI_bUnClosedWindow = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The base setup runs first, then this form's own wiring. PRI_bActivateAdded records that
        /// the Activated handler is attached. The TSwitch is created here and given focus.
        /// </summary>
        protected override void CommonConstructorItems(Nullable<bool> bAttached = null)
        {
            try
            {
                base.CommonConstructorItems(bAttached);

                Activated += new EventHandler(OnActivated);
                PRI_bActivateAdded = true;

                PRI_oTSwitch = new TSwitch(this);
                PRI_oTSwitch.Select();
                PRI_oTSwitch.Focus();

                // OnDelayedCompleted is a static event, so every TimeBars instance adds its own
                // handler, and each handler refreshes only that form's delayed flag.
                DelayedRqHandler.OnDelayedCompleted += OnDelayedCompleted;

                PRI_oLblPNLC.AccessibleDefaultActionDescription = "Click to change P&L display";
                PRI_oLblBalance.AccessibleDefaultActionDescription = "Click to change Account Balance display";
                PRI_oLblDesc.AccessibleDefaultActionDescription = "Click to enter Symbol.Exchange";

                // The one-click buttons carry their OneClick kind in Tag, so code that reads the
                // sender's Tag can tell which order type was clicked.
                PRI_oBn1BuyLimit.Tag = OneClick.BuyLimit;
                PRI_oBn1SellLimit.Tag = OneClick.SellLimit;
                PRI_oBn1BuyStop.Tag = OneClick.BuyStop;
                PRI_oBn1SellStop.Tag = OneClick.SellStop;
                PRI_oBn1BuyIfT.Tag = OneClick.BuyIfT;
                PRI_oBn1SellIIfT.Tag = OneClick.SellIfT;

                // The indexer adds a key or overwrites an existing one, so running this again does
                // not throw. SortedList keeps the levels ascending from 38.2 to 100, and all of
                // them start with a null value.
                PRI_oRetracement[38.2] = null;
                PRI_oRetracement[61.8] = null;
                PRI_oRetracement[76.4] = null;
                PRI_oRetracement[85.4] = null;
                PRI_oRetracement[91.0] = null;
                PRI_oRetracement[94.4] = null;
                PRI_oRetracement[100] = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Recomputes the delayed-data flag for whatever exchange is current when the shared
        /// delayed list finishes.
        /// </summary>
        void OnDelayedCompleted()
        {
            try
            {
                PRI_bDelayed = DelayedRqHandler.IsDelayed(PRI_sExchange);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Builds three BarType descriptors (range, tick and volume). Each gets get, publish and
        /// unpublish request names for standard and custom bars, plus an iMnm number. Every call
        /// replaces the previous instances.
        /// </summary>
        public void SetupBarTypeInfo()
        {
            try
            {
                PRI_oRangeBar = new BarType();
                PRI_oRangeBar.sR_Get = GET_RANGE_BARS;
                PRI_oRangeBar.sR_Publish = PUB_RANGE_BARS;
                PRI_oRangeBar.sR_UnPublish = UPUB_RANGE_BARS;
                PRI_oRangeBar.sR_Custom_Get = GET_CRANGE_BARS;
                PRI_oRangeBar.sR_Custom_Publish = PUB_CRANGE_BARS;
                PRI_oRangeBar.sR_Custom_UnPublish = UPUB_CRANGE_BARS;
                PRI_oRangeBar.iMnm = 19206;

                PRI_oTickBar = new BarType();
                PRI_oTickBar.sR_Get = GET_TICK_BARS;
                PRI_oTickBar.sR_Publish = PUB_TICK_BARS;
                PRI_oTickBar.sR_UnPublish = UPUB_TICK_BARS;
                PRI_oTickBar.sR_Custom_Get = GET_CTICK_BARS;
                PRI_oTickBar.sR_Custom_Publish = PUB_CTICK_BARS;
                PRI_oTickBar.sR_Custom_UnPublish = UPUB_CTICK_BARS;
                PRI_oTickBar.iMnm = 19211;

                PRI_oVolumeBar = new BarType();
                PRI_oVolumeBar.sR_Get = GET_VOL_BARS;
                PRI_oVolumeBar.sR_Publish = PUB_VOL_BARS;
                PRI_oVolumeBar.sR_UnPublish = UPUB_VOL_BARS;
                PRI_oVolumeBar.sR_Custom_Get = GET_CVOL_BARS;
                PRI_oVolumeBar.sR_Custom_Publish = PUB_CVOL_BARS;
                PRI_oVolumeBar.sR_Custom_UnPublish = UPUB_CVOL_BARS;
                PRI_oVolumeBar.iMnm = 19212;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region SymbolHandlers
        /// <summary>
        /// Stores the id only when it differs from the current one.
        /// </summary>
        protected void SetIBId(String sIBId)
        {
            try
            {
                if (sIBId == PRI_sIBId)
                    return;

                PRI_sIBId = sIBId;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Refreshes the IB id from the account key, then builds an exchange key from the FCM id,
        /// that IB id and the exchange; the key is null if either of the last two is null. Returns
        /// true only when the stored key changes, including a change to or from null, so calling it
        /// twice with the same exchange returns false the second time. On an exception it logs and
        /// returns false, which callers cannot tell apart from no change.
        /// </summary>
        protected bool SetExchKey(String sExchange)
        {
            try
            {
                SetIBId(EZPlaceOrder.GetIBId(PRI_sAccKey));

                String _sNewExchKey = 
                    ((PRI_sIBId == null) || (sExchange == null)) ?
                        null :
                        AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBId, sExchange);
                
                if (PRI_sExchKey != _sNewExchKey)
                {
                    PRI_sExchKey = _sNewExchKey;
                    return true;
                }

                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        #endregion

        #region General Functions

        /// <summary>
        /// Adds an owner-drawn panel directly after DivAbs that springs to fill the spare width,
        /// while the text panel shrinks to its contents. If DivAbs is not in the collection,
        /// IndexOf gives -1 and the panel goes at position 0. SbMain_DrawPanel paints it.
        /// </summary>
        private void AdjustStatusBar()
        {
            try
            {
                PRI_oSbpPBO = new StatusBarPanel();
                PRI_oSbpPBO.AutoSize = StatusBarPanelAutoSize.Spring;
                PRI_oSbpPBO.Alignment = HorizontalAlignment.Left;
                PRI_oSbpPBO.MinWidth = 0;
                PRI_oSbpPBO.Style = StatusBarPanelStyle.OwnerDraw;
                PRI_oSbpPBO.BorderStyle = StatusBarPanelBorderStyle.None;
                PRI_oSbMain.Panels.Insert(PRI_oSbMain.Panels.IndexOf(DivAbs) + 1, PRI_oSbpPBO);

                PRI_oSbpText.AutoSize = StatusBarPanelAutoSize.Contents;

                AddDividerToPanel(PRI_oSbpPBO);
                PRI_oSbMain.DrawItem += new StatusBarDrawItemEventHandler(SbMain_DrawPanel);


            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Showing always succeeds. Hiding happens only while PRI_bShowPriceInfo is false, so with
        /// the default true the call to ShowPriceInfo(false) in SetUpChart leaves the panel
        /// visible.
        /// </summary>
        private void ShowPriceInfo(bool bShow)
        {
            try
            {
                if (bShow)
                {
                    if (PRI_oPriceInfo.Visible == false)
                        PRI_oPriceInfo.Visible = true;
                }
                else
                {
                    if (!PRI_bShowPriceInfo && PRI_oPriceInfo.Visible == true)
                            PRI_oPriceInfo.Visible = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Only writes field values and checks the time-filter box; the chart itself does not
        /// change until ApplyDefChartProperties runs.
        /// </summary>
        private void InitDefChartProperties()
        {
            try
            {
                PRI_iPriceStyle = 0;
                PRI_iScaleType = 2;
                PRI_iSeriesType = 501;
                PRI_bThreeDStyle = true;
                PRI_iWickWidth = 1;
                PRI_iRightDrawingSpace = 70;
                PRI_iScaleAlign = 2;
                PRI_oUpColor = Color.LimeGreen;
                PRI_oDownColor = Color.Red;
                PRI_oWickColor = Color.LimeGreen;
                PRI_bHzSeparators = true;
                PRI_oChartGridColor = Color.FromArgb(53, 0, 0);
                PRI_oChartForeColor = Color.White;
                PRI_oChartBackColor = Color.Black;
                PRI_oChartGradientTop = Color.Black;
                PRI_oChartGradientBottom = Color.Black;
                PRI_oChartDrawingColor = Color.Yellow;
                PRI_bVtGrid = true;
                PRI_bHzGrid = true;
                PRI_bMainSeriesHidden = false;
                PRI_bDisplayTitles = false;
                PRI_bShowPriceInfo = true;
                PRI_bFilterTime = true;
                PRI_oTmFilter.PRI_oChkFilter.Checked = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Reads the PE kind flags of the assembly's first module; the machine type it also returns
        /// is discarded.
        /// </summary>
        public static System.Reflection.PortableExecutableKinds GetPEKinds(System.Reflection.Assembly assembly)
        {
            System.Reflection.PortableExecutableKinds pk;
            System.Reflection.ImageFileMachine imageFileMachine;
            assembly.GetModules()[0].GetPEKind(out pk, out imageFileMachine);
            return pk;
        }
        /// <summary>
        /// Finds the assembly that defines AxStockChartX, reads its PE kind, and constructs one
        /// instance of that control.
        /// </summary>
        public static void check32()
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetAssembly(typeof(AxSTOCKCHARTXLib.AxStockChartX));
            System.Reflection.PortableExecutableKinds pk = GetPEKinds(asm);
            AxSTOCKCHARTXLib.AxStockChartX cObj = new AxSTOCKCHARTXLib.AxStockChartX();
        }

        /// <summary>
        /// Layout stays suspended while the chart is wired up. ResumeLayout is repeated in the
        /// catch so a failure cannot leave layout suspended. The chart gets a panel and a "dummy"
        /// series holding one NULL_VALUE point, with length errors ignored.
        /// </summary>
        private void SetUpChart()
        {
            try
            {
                SuspendLayout();

                PRI_oChartX = PRI_oPnlChartX;

                PRI_oChart = PRI_oChartX.PRI_oChart;

                PRI_oChart.IgnoreSeriesLengthErrors = true;
                PRI_oChart.DisplayInfoText = false;

                PRI_oChart.AddChartPanel();
                PRI_oChart.AddSeries("dummy", SeriesType.stStockBarChart, 0);
                PRI_oChart.AppendValue("dummy", 0, NULL_VALUE);

                PRI_oChartX.SetBottom(true);

                ResetAllYScale(false);

                PRI_oPriceInfo.SetChart(PRI_oChart, PRI_oData, PRI_oPropBar, this);
                // A Form must have TopLevel set to false before it can be added to another
                // control's Controls collection; otherwise WinForms throws.
                PRI_oPriceInfo.TopLevel = false;
                PRI_oPnlChart.Controls.Add(PRI_oPriceInfo);
                PRI_oPriceInfo.Location = PRI_oSvPriceInfoLocation;
                ShowPriceInfo(false);

                PRI_oPriceInfo.BringToFront();

                PRI_oChart.MouseMoveEvent += new _DStockChartXEvents_MouseMoveEventHandler(Ch_MouseMoveEvent);
                PRI_oChart.DoubleClickEvent += new EventHandler(Ch_DoubleClickEvent);
                PRI_oChart.ShowDialog += new EventHandler(Ch_ShowDialog);
                PRI_oChart.DialogCancel += new EventHandler(Ch_DialogCancel);
                PRI_oChart.HideDialog += new EventHandler(Ch_HideDialog);
                PRI_oChart.SeriesMoved += new _DStockChartXEvents_SeriesMovedEventHandler(Ch_SeriesMoved);
                PRI_oChart.DeleteSeries += new _DStockChartXEvents_DeleteSeriesEventHandler(Ch_DeleteSeries);
                PRI_oChart.OnLButtonDown += new EventHandler(Ch_OnLButtonDown);
                PRI_oChart.OnRButtonDown += new EventHandler(Ch_OnRButtonDown);
                PRI_oChart.OnLButtonUp += new EventHandler(Ch_OnLButtonUp);
                ((Control)PRI_oChart).PreviewKeyDown += new PreviewKeyDownEventHandler(Ch_PreviewKeyDown);
                PRI_oChart.PaintEvent += new _DStockChartXEvents_PaintEventHandler(Ch_PaintEvent);
                PRI_oChart.ItemRightClick += new _DStockChartXEvents_ItemRightClickEventHandler(Ch_ItemRightClick);
                PRI_oChart.ItemLeftClick += new _DStockChartXEvents_ItemLeftClickEventHandler(Ch_ItemLeftClick);
                PRI_oChart.ItemDoubleClick += new _DStockChartXEvents_ItemDoubleClickEventHandler(Ch_ItemDoubleClick);
                PRI_oChart.EnumIndicator += new _DStockChartXEvents_EnumIndicatorEventHandler(Ch_EnumIndicator);
                PRI_oChart.SelectSeries += new _DStockChartXEvents_SelectSeriesEventHandler(Ch_SelectSeries);
                PRI_oChart.EnumPriceStyle += new _DStockChartXEvents_EnumPriceStyleEventHandler(Ch_EnumPriceStyle);
                PRI_oChart.EnumSeriesEvent += new _DStockChartXEvents_EnumSeriesEventHandler(Ch_EnumSeriesEvent);
                PRI_oChart.UserDrawingComplete += new _DStockChartXEvents_UserDrawingCompleteEventHandler(Ch_UserDrawingComplete);
                PRI_oChart.CustomIndicatorNeedData += new _DStockChartXEvents_CustomIndicatorNeedDataEventHandler(Ch_CustomIndicatorNeedData);
                PRI_oChart.ItemMouseMove += new _DStockChartXEvents_ItemMouseMoveEventHandler(PRI_oChart_ItemMouseMove);
                PRI_oChart.Zoom += new EventHandler(Ch_Zoom);
                PRI_oChart.Scroll += new EventHandler(Ch_Scroll);

                // If the chart cannot be cast to Control, the drag-drop and wheel handlers are
                // skipped silently and the rest of the setup continues.
                try
                {
                    // overall access to the underlying chart
                    Control oChtX = (Control)PRI_oChart;
                    oChtX.AllowDrop = true;
                    oChtX.DragOver += new DragEventHandler(Cht_DragOver);
                    oChtX.DragDrop += new DragEventHandler(Cht_DragDrop);
                    oChtX.MouseWheel += new System.Windows.Forms.MouseEventHandler(Cht_MouseWheel);
                }
                catch
                {
                }

                ResumeLayout();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                ResumeLayout();
            }
        }

        /// <summary>
        /// Starts the trend timer when trend lines or any bid, ask, trade or AOFP overlay is shown.
        /// Zoom and scroll apply only when the pointer is within 100 pixels of the right edge.
        /// </summary>
        private void Cht_MouseWheel(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                if (PRI_oTrendLines.Count > 0 || PRI_bShowBid || PRI_bShowAsk || PRI_bShowTrd || PRI_bShowAOFP)
                {
                    if (PRI_oTmTrend.Enabled == false)
                        PRI_oTmTrend.Enabled = true;
                }

                if (oArgs.X > ((Control)oSender).Width - 100)
                {
                    // Integer division: a Delta of 120 with 3 scroll lines gives 40, so
                    // ExpandChart gets PRI_iDTicks - 80 and the chart scrolls left one step. A
                    // Delta of -120 gives +80 and a scroll right. A Delta smaller than the line
                    // count gives 0, so the tick count stays the same and it still scrolls left. A
                    // line count of 0 throws, and the exception is logged.
                    Int32 iDelta = oArgs.Delta / OmneConnDetails.PUB_iScrollLines;

                    ExpandChart(PRI_iDTicks + (-iDelta) * 2, false, true);

                    if (iDelta < 0)
                        PRI_oChart.ScrollRight(1);
                    else
                        PRI_oChart.ScrollLeft(1);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
    }
}
