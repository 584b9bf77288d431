/*
 * Declares the state and a few read-only accessors of a Windows Forms window whose GetWindowName
 * always returns "Order Book". The class derives from SavableForm and implements several
 * interfaces. The Controls region declares its widgets, timers, menus and popup hosts. The
 * remaining regions hold cached market, account and display values, handler objects and constants.
 * The account accessors read the stored key on every call instead of caching what they derive from
 * it, and several fields are static, so one value is shared by every open instance.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Editors;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.IO.Compression;
using System.Windows.Forms;
using System.Security.Policy;
using System.Security.Cryptography;
using System.Dynamic;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {

        #region Controls

        private ComboBoxSearchable PRI_oCbAccounts;
        /// <summary>
        /// Standard WinForms container type, to which components such as the Timer and ToolTip
        /// fields below can be added so they are disposed together with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PanelWithBorder PRI_oPnlLadder;
        private PanelWithBorder PRI_oPnlQuoteBar;
        private System.Windows.Forms.ToolBarButton PRI_oTbnHide;
        private MenuItemEx PRI_oMnuHideTradebar;
        private System.Windows.Forms.Label PRI_oLblSymbol;
        private TextBoxEx PRI_oTxtSymbol;
        private CustomButton PRI_oBnBuyMarket;
        private CustomButton PRI_oBnSellMarket;
        private CustomButton PRI_oBnPullExit;
        private GroupBoxEx PRI_oGpAsk;
        private System.Windows.Forms.Button PRI_oBnSellAsk;
        private System.Windows.Forms.Button PRI_oBnBuyAsk;
        private GroupBoxEx PRI_oGpBid;
        private System.Windows.Forms.Button PRI_oBnSellBid;
        private System.Windows.Forms.Button PRI_oBnBuyBid;
        private Numeric PRI_oNuQty;
        private GroupBoxEx PRI_oGpQty;
        private System.Windows.Forms.ToolTip PRI_oTip;
        private ComboBoxEx PRI_oCbBracket;
        private GroupBoxEx PRI_oGpBracket;
        private CustomButton PRI_oBnOCO;
        private CustomButton PRI_oBnSubmitOCO;
        private CustomButton PRI_oBnCancelAll;
        private GroupBoxEx PRI_oGpOCO;
        private LabelAntiAlias PRI_oLblPNL;
        private System.Windows.Forms.Label PRI_oLblAvgPriceC;
        private System.Windows.Forms.Label PRI_oLblPNLC;
        private System.Windows.Forms.Label PRI_oLblPositionC;
        private LabelAntiAlias PRI_oLblPosition;
        private LabelAntiAlias PRI_oLblAvgPrice;
        private System.Windows.Forms.Button PRI_oBnDefault;
        private System.Windows.Forms.Button PRI_oBnZero;
        private System.Windows.Forms.Button PRI_oBn4;
        private System.Windows.Forms.Button PRI_oBn3;
        private System.Windows.Forms.Button PRI_oBn2;
        private System.Windows.Forms.Button PRI_oBn1;
        private System.Windows.Forms.Button PRI_oBn6;
        private System.Windows.Forms.Button PRI_oBn5;
        private LabelAntiAlias PRI_oLblBuyingPower;
        private CustomButton PRI_oBnBracket;
        private CustomButton PRI_oBnBracketConfig;
        private PanelWithBorder PRI_oPnlDown;
        /// <summary>
        /// System.Windows.Forms.Timer raises Tick on the UI thread, so a Tick handler can touch the
        /// form's controls directly without Invoke. The same holds for the other Forms timers
        /// declared here.
        /// </summary>
        private System.Windows.Forms.Timer PRI_oTimer;
        private System.Windows.Forms.Timer PRI_oTmExitPos;
        private GridEx PRI_oGrid;
        private ContextMenuStripEx PRI_oMnuGrid;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuIBDash;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSearch;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAO;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPositions;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuQB;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuFullScreen;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep16;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep13;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCancelAll;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuBuyMarket;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSellMarket;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCanClose;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep12;
        private CustomButton PRI_oBnReverse;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuReversePos;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuJoinBid;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuJoinAsk;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuBuyAtAsk;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSellAtBid;
        private LinkLabelEx PRI_oLblParams;
        private System.Windows.Forms.Panel PRI_oPnlShowHide;
        private NoFocusCueButton PRI_oBnTHide;
        private System.Windows.Forms.StatusBarPanel PRI_oSbpMode;
        private System.Windows.Forms.Panel PRI_oPnlAccData;
        private LinkLabelEx PRI_oLblDesc;
        private LinkLabelEx PRI_oLblMoreOptions;
        private System.Windows.Forms.Label PRI_oLblBalance;
        private LinkLabelEx PRI_oLblAcc;
        private System.Windows.Forms.Label PRI_oLblAccount;
        private System.Windows.Forms.ToolTip PRI_oTpAccount;
        private System.Windows.Forms.Label PRI_oLblStatus;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEnDisRevPos;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuDisable;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEnDisCanAll;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEnDisCanAllFltn;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEnDisBuyMkt;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEnDisSellMkt;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuChart;
        private PanelWithBorder PRI_oPnlBottom;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuJoinAskBid;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep18;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep17;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep28;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep29;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep19;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep20;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep21;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep51;
        private System.Windows.Forms.Panel PRI_oPnlOrderParams;
        private System.Windows.Forms.Panel PRI_oPnlFrozen;
        private System.Windows.Forms.Panel PRI_oPnlModifyOrder;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuRearrange;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep31;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep30;
        private GroupBoxEx PRI_oGpAccTemp;
        private CustomButton PRI_oBnAccTemp;
        private ComboBoxEx PRI_oCbAccTemp;
        private CustomButton PRI_oBnAccTempConfig;
        private System.Windows.Forms.Label PRI_oLblAccTemplate;
        private LinkLabelEx PRI_oLblFrozen;
        private LinkLabelEx PRI_oLblHideButtons;
        private GroupBoxEx PRI_oGpQuote;
        private CustomButton PRI_oBnQuote;
        private CustomButton PRI_oBnSubmitQuote;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuMktMaker;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuHideButtons;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep89;
        private System.Windows.Forms.Panel PRI_oPnlSetSize;
        private Numeric PRI_oNmSetSize;
        private ContextMenuStripEx PRI_oMnuCxtButton;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSetSize;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuDrawLinks;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep90;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuClassic;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuImplicitOrExplicit;
        private System.Windows.Forms.Timer PRI_oTmRevPos;
        private System.Windows.Forms.Timer PRI_oTmSemiStatic;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAddMoreButtons;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuHideTop;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSetPrice;
        private LinkLabelEx PRI_oLblLegend;
        private System.Windows.Forms.Panel PRI_oPnlLegendTracker;
        private System.Windows.Forms.Label PRI_oLblLgInfo;
        private System.Windows.Forms.Label PRI_oLblLgVWAP;
        private PanelWithBorder PRI_oPnlLgVWAP;
        private System.Windows.Forms.Label PRI_oLblLgClose;
        private PanelWithBorder PRI_oPnlLgClose;
        private System.Windows.Forms.Label PRI_oLblLgLean;
        private PanelWithBorder PRI_oPnlLgLean;
        private System.Windows.Forms.Label PRI_oLblLgLast;
        private PanelWithBorder PRI_oPnlLgLast;
        private System.Windows.Forms.Label PRI_oLblLgOpening;
        private PanelWithBorder PRI_oPnlLgOpening;
        private System.Windows.Forms.Label PRI_oLblLgAvgFill;
        private PanelWithBorder PRI_oPnlLgAvgFill;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Public, unlike almost every other control here, so code outside the class can reach this
        /// legend panel and the legend label declared below it.
        /// </summary>
        public PanelWithBorder PRI_oGpLgLegend;
        /// <summary>
        /// WinForms unchecks the other radio button automatically when both share the same parent
        /// container, so at most one of this pair is checked.
        /// </summary>
        private System.Windows.Forms.RadioButton PRI_oRdFreeze;
        private System.Windows.Forms.RadioButton PRI_oRdFreezeAt;
        public System.Windows.Forms.Label PRI_oLblLgLegend;
        private ToolStripRadioItem PRI_oChkImpBook;
        private ToolStripRadioItem PRI_oChkExpBook;
        private ToolStripRadioItem PRI_oChkImpExpBook;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep99;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPriceAlert;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep38;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuHideAccId;
        private System.Windows.Forms.Panel PRI_oPnlAccount;
        private LinkLabelEx PRI_oLblStatistics;
        private LinkLabelEx PRI_oBnLink;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuTradeHistory;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAnalytics;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep65;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuLegend;
        /// <summary>
        /// A ToolStripControlHost wraps an ordinary Control so it can appear as an item inside a
        /// ToolStrip or ToolStripDropDown, such as the drop-downs declared after these hosts.
        /// </summary>
        private ToolStripControlHostEx PRI_oOrderHost;
        private ToolStripControlHostEx PRI_oFrozenHost;
        private ToolStripControlHostEx PRI_oStatisticsHost;
        private ToolStripControlHostEx PRI_oOrderModifyHost;
        private ToolStripControlHostEx PRI_oTrackerHost;
        private ToolStripControlHostEx PRI_oSizeHost;
        private System.Windows.Forms.ToolStripDropDown PRI_oTrackerDp;
        private System.Windows.Forms.ToolStripDropDown PRI_oOrderDp;
        private System.Windows.Forms.ToolStripDropDown PRI_oFrozenDp;
        private System.Windows.Forms.ToolStripDropDown PRI_oStatisticsDp;
        private System.Windows.Forms.ToolStripDropDown PRI_oOrderModifyDp;

        #endregion

        #region Modular Code

        /// <summary>
        /// Explicitly null, and stays null until an Analytics instance is assigned, so any use must
        /// check for null first.
        /// </summary>
        Analytics PRI_oAnalytics = null;

        #region Variable Declarations

        /// <summary>
        /// Returned unchanged by the Token property. Like every string field without an
        /// initializer, it is null until assigned.
        /// </summary>
        string PRI_sToken;
        string PRI_sMode;

        bool PRI_bBlink;
        bool PRI_bBlinkOnOff;

        /// <summary>
        /// The single source for all three account accessors. AccountKey returns it as is, and
        /// AccountId and AccountIB pass it to lookups on each read, so changing this field changes
        /// what all three report.
        /// </summary>
        string PRI_sAccKey;
        /// <summary>
        /// Separate from the AccountId property, which derives its value from PRI_sAccKey through
        /// AppMain and does not read this field.
        /// </summary>
        string PRI_sAccId;
        string PRI_sSymCurr;
        bool PRI_bDispVol = false;
        string PRI_sCurrToken;
        string PRI_sAccCurr;
        string PRI_sBracket;
        string PRI_sAccTemplate;
        string PRI_sExpiry;
        string PRI_sExchange;
        string PRI_sExchangeDisplay;
        string PRI_sSymbolDesc;
        string PRI_sSymbol;
        string PRI_sSymbolDisplay;
        string PRI_sTokenDisplay;


        /// <summary>
        /// Both position values start at zero and are decimals, so sums of fractional quantities
        /// keep exact base-ten values with no binary rounding.
        /// </summary>
        decimal PRI_mCurrPosition = 0;
        decimal PRI_mCurrPositionImp = 0;

        bool PRI_bMBOAvailable = false;

        /// <summary>
        /// Fill accumulators start at zero and the matching strings start empty rather than null,
        /// so code can concatenate or measure them without a null check.
        /// </summary>
        decimal PRI_mFillBuyAmt = 0m;
        decimal PRI_mFillSellAmt = 0m;
        string PRI_sFillBuy = "";
        string PRI_sFillSell = "";
        /// <summary>
        /// Holds the literal text "NA" until assigned, so anything that displays it before then
        /// shows that text and not a number.
        /// </summary>
        string PRI_sClosePNL = "NA";

        /// <summary>
        /// Both factors default to 1.0, so multiplying by them leaves a value unchanged until they
        /// are set. For example, 250 times 1.0 stays 250.
        /// </summary>
        decimal PRI_mFtoQ = 1.0m;
        decimal PRI_mSinglePoint = 1.0m;
        bool PRI_bIsEquity = false;

        /// <summary>
        /// Static, so one counter is shared by all windows of this class and starts at 0 when the
        /// type loads. It is also public, so any code can read or change it.
        /// </summary>
        public static int PUB_iInstanceCount;

        /// <summary>
        /// These cell references start null and stay null until assigned, so code that reads them
        /// must handle the unset case.
        /// </summary>
        Xceed.Grid.Cell PRI_oAvgCell = null;
        Xceed.Grid.Cell PRI_oVwapCell = null;
        Xceed.Grid.Cell PRI_oOpenCell = null;
        Xceed.Grid.Cell PRI_oSettCell = null;

        CustomDataCell PRI_oLeanCell = null;
        CustomDataCell PRI_oLeanNextCell = null;

        /// <summary>
        /// A public const is copied into every caller at compile time. If the 20 here changes,
        /// other assemblies that use it keep the old value until they are rebuilt.
        /// </summary>
        public const int ROW_LIM = 20;

        bool PRI_bWaitToGetConv;

        /// <summary>
        /// Three distinct integer codes, 1 to 3. Zero is not among them, so an int that was never
        /// set matches none of them.
        /// </summary>
        const int OB_TOUCH = 1;
        const int OB_STOP = 2;
        const int OB_LIMIT = 3;

        const int iOpenIndex = 0;

        /// <summary>
        /// Protected, so derived classes can reach these three requests as well as this class.
        /// </summary>
        protected OMRequest PRI_oRq1;
        protected OMRequest PRI_oRq2;
        protected OMRequest PRI_oRq3;

        //Variable to set up bid and ask sides

        BookType PRI_oBookType = BookType.NewBook;

        /// <summary>
        /// Last ask and bid are kept as text and start at "0.0". Any numeric comparison needs a
        /// parse first.
        /// </summary>
        private string PRI_sLastAsk = "0.0";
        private string PRI_sLastBid = "0.0";

        private const int ROWSIN = 1500;

        private int PRI_iPNLLogCount = 0;

        #endregion

        #region Handler variables

        // Inner modules
        int PRI_i3CharWidth;
        /// <summary>
        /// Font, like the Bitmap fields and the static StringFormat fields, wraps an unmanaged GDI+
        /// handle and implements IDisposable.
        /// </summary>
        private Font PRI_o3CharFont;

        //Handlers
        RqHandler PRI_oRqHandler;
        BrHandler PRI_oBrHandler;
        MBOHandler PRI_oMBOHandler;
        MPHandler PRI_oMPHandler;

        //Variables

        bool PRI_bSymRqSent;
        bool PRI_bIsSubscribed;
        bool PRI_bOCO;
        bool PRI_bBracket;
        bool PRI_bAccTemplate;
       

        /// <summary>
        /// Static, so a StringFormat assigned here by any instance is seen by every instance. Both
        /// start null and must be created before drawing code uses them.
        /// </summary>
        static StringFormat PRI_oTxtFormat = null;
        static StringFormat PRI_oTxtNetFormat = null;


        Xceed.Grid.Cell PRI_oPCell;
        bool PRI_bMaxLevels = false;

        //Price Alerts
        List<Double> PRI_oPriceAlerts = new List<Double>();

        private System.Drawing.Size PRI_oBnSize;
        private System.Drawing.Point PRI_oBnOffset;
        private int PRI_iBnDelta;
        private System.Drawing.Bitmap PRI_oStop;
        private System.Drawing.Bitmap PRI_oHand;
        private string PRI_sSvDuration;
        private bool PRI_bSvHideButtons;
        private bool PRI_bSvBracket;
        private bool PRI_bSvOCO;
        private bool PRI_bSvAccTemplate;
        private PNLDisplay PRI_oPNLDisplay;
        private bool PRI_bIsOpenPNL;
        private PosDisplay PRI_oPosDisplay;
        /// <summary>
        /// In WinForms button or menu text, the ampersand marks the next letter as the access key.
        /// This text displays as "Submit" with S underlined, and Alt+S activates it.
        /// </summary>
        private const string SUBMIT = "&Submit";
        private SymbolFinder PRI_oSymbolFinder;
        private double PRI_dCenter;
        private double PRI_dRowNum;
        private bool PRI_bDoCenter;
        private bool PRI_bCurrOutside;
        private string PRI_sLastSettDate;
        private string PRI_sLastSettPrice;
        /// <summary>
        /// Two fixed thresholds, 4 and 10, with the first below the second.
        /// </summary>
        private const int RANGE_ONE = 4;
        private const int RANGE_TWO = 10;
        private bool PRI_bTiedToTimer;
        private bool PRI_bFilled;
        private bool PRI_bShowMore;
        private bool PRI_bClassic;
        private bool PRI_bHideButtons;
        private bool PRI_bHideTop;
        private bool PRI_bFrozen;
        private bool PRI_bFreezeAt;
        private bool PRI_bSemiStatic;
        private int PRI_iFreezeAt;
        private int PRI_iFreezeFor;
        private bool PRI_bMouseIn;
        private bool PRI_bDragStarted;
        private bool PRI_bSvUseMaxShow;
        private decimal PRI_mSvUseMaxShow;
        private string PRI_sSvRoute;
        private string PRI_sSvVenue;
        private bool PRI_bSvShowTotal;
        private bool PRI_bSvClassic;
        private BrdWatcher PRI_oBrd;
        private AggWatcher PRI_oAgg;
        private CurrWatcher PRI_oCurr;
        private bool PRI_bIgnoreTickTbl;
        private bool PRI_bIgnoreOrderBook;
        private bool PRI_bLookTickTblInMrvRsp;
        private bool PRI_bHistogramWithVol;
        /// <summary>
        /// Plain string literals. Their values matter only where they are compared or shown, so
        /// changing one changes every match against it.
        /// </summary>
        private const string SEARCH_CURR = "SEARCH_CURR";
        private const string INITIAL = "Symbol.Exchange";
        /// <summary>
        /// A .NET custom numeric format. It always writes at least one integer digit and up to 15
        /// decimals, and drops trailing zeros. For example, 1.5000m gives "1.5", 0.25 gives "0.25"
        /// and 3.0 gives "3".
        /// </summary>
        private const string FLOAT = "0.###############";
        private OrderDefault Def;
        private AutoCenter AutoCenterOB;
        private OBOrder PRI_oOBOrder;
        private Vibrato PRI_oVibrato;
        private System.Drawing.Point PRI_oToolLoc;
        private string PRI_sToolTip;
        protected string PRI_sIBId;
        protected string PRI_sExchKey;
        private int PRI_iOpenInd;
        private int PRI_iCloseInd;
        private TSwitch PRI_oTSwitch;
        /// <summary>
        /// Three distinct one-letter codes whose names pair them with change, delete and new. A
        /// string comparison against them is case-sensitive by default, so "c" would match none of
        /// them.
        /// </summary>
        private const string MBO_CHANGE = "C";
        private const string MBO_DELETE = "D";
        private const string MBO_NEW = "N";
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOptionsBoard;
        /// <summary>
        /// Fixed value of 4, kept apart from the other constants as a threshold for drags.
        /// </summary>
        private const int MIN_DRAG = 4;
        private bool PRI_bShowTotal;
        private bool PRI_bSplit;
        private int PRI_iSplitBottom;
        private double PRI_dLastSplit;
        /// <summary>
        /// These indexes are static and shared by every instance. Only GDHASKSPLIT gets an explicit
        /// -1; all the others start at 0, so until they are assigned they hold the same value and
        /// cannot tell one column from another.
        /// </summary>
        private static int GDHASKSPLIT = -1;
        private static int GDHBIDSPLIT;
        private static int GDHTOTSPLIT;
        private static int GDHMP;
        private static int GDHASKVOLUME;
        private static int GDHASKCOUNT;
        private static int GDHBIDVOLUME;
        private static int GDHBIDCOUNT;
        private static int GDHTOTALTRADEVOL;
        private static int GDHTOTALVOL;
        private static int GDHPRICE;
        private bool PRI_bMP;
        private bool PRI_bShowVolNum;
        private bool PRI_bShowMidPoint;
        private bool PRI_bBidAskDom;
        private int PRI_iLookback;
        private bool PRI_bFixTPO;
        /// <summary>
        /// 86400 is 24 × 60 × 60 seconds, and 1800 is 30 minutes. 86400 / 1800 = 48, so a full day
        /// divides into exactly 48 intervals of this length.
        /// </summary>
        private const int MP_SEC_DAY = 86400;
        private const int MP_INVL = 1800;
        /// <summary>
        /// Static and without an initializer, so it is 0 until some instance assigns it, and then
        /// it is shared by all instances.
        /// </summary>
        private static int MP_INVL_RR;
        private MP PRI_oToday;
        private LinkLabelEx PRI_oLblMP;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuTPO;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOrderFlow;
        /// <summary>
        /// A public field, not a property, so other classes can set it directly with no
        /// notification to this form.
        /// </summary>
        public bool PRI_bMPFilled;
        /// <summary>
        /// The previous value is kept in two forms, a decimal and a string, which can differ if
        /// only one of them is updated.
        /// </summary>
        private decimal PRI_oPrevVal;
        private string PRI_sPrevVal;
        /// <summary>
        /// These "Hold" fields default to false or null until something stores a value in them.
        /// </summary>
        private bool PRI_bClearOBHold;
        private string PRI_sSettHold;
        private string PRI_sDescHold;
        private string PRI_sMMHold;
        private bool PRI_bClearVolHold;
        private string PRI_sOpenIndHold;
        private string PRI_sCloseIndHold;
        private string PRI_sHighHold;
        private string PRI_sLowHold;
        #endregion



        /// <summary>
        /// Returns the same constant for every instance, whatever the symbol or account shown, so
        /// all these windows share one name.
        /// </summary>
        public override string GetWindowName()
        {
            return "Order Book";
        }

        /// <summary>
        /// Read-only accessor with no setter, so the key can only change through the backing field
        /// inside the class. It returns null if the key was never set.
        /// </summary>
        public string AccountKey
        {
            get
            {
                return PRI_sAccKey;
            }
        }

        /// <summary>
        /// Calls AppMain.GetAccountId with the current key on every read and caches nothing, so the
        /// result follows any change to PRI_sAccKey and costs one lookup per access.
        /// </summary>
        public string AccountId
        {
            get
            {
                return AppMain.GetAccountId(PRI_sAccKey);
            }
        }

        /// <summary>
        /// Each read calls MainFrame.getAccountField with the current key and the fixed index 6, so
        /// the field returned is always the same position for whichever account the key names.
        /// </summary>
        public string AccountIB
        {
            get
            {
                return MainFrame.getAccountField(PRI_sAccKey, 6);
            }
        }

        /// <summary>
        /// Read-only view of PRI_sToken. Other classes cannot replace the token through this
        /// property.
        /// </summary>
        public string Token
        {
            get
            {
                return PRI_sToken;
            }
        }

        #endregion
    }
}
