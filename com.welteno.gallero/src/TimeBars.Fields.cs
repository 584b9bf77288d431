/*
 * Declares the state of the TimeBars window, which combines a price chart with order entry. The
 * state covers the Windows Forms controls and menu items the window shows, the two chart controls,
 * the request and series name constants, chart appearance settings, market values and order
 * defaults. The only method declared is the Win32 SendMessage import. The window's handlers,
 * timers and request callbacks share data through these instance fields. A few fields are static,
 * so every open TimeBars window reads and writes the same values: the color and file dialogs, the
 * date, time and number formats, the temporary file names and their flags, the two grid colors and
 * the instance counter.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Security;
using System.Runtime.InteropServices;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Security.Cryptography;

using AxSTOCKCHARTXLib;
using STOCKCHARTXLib;
using System.Security.Permissions;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
    {
        /// <summary>
        /// These four MenuItemEx fields and PRI_oPnlControls are public, as are the PRI_oTsDiv
        /// labels further down, while nearly all other controls are private. Code outside the class
        /// can therefore reach these few directly through a TimeBars reference.
        /// </summary>
        public MenuItemEx PRI_oMnuAlign;
        public MenuItemEx PRI_oMnuBarStyle2;
        public MenuItemEx PRI_oMnuGrid2;
        public MenuItemEx PRI_oMnuScale2;
        public PanelWithBorder PRI_oPnlControls;
        /// <summary>
        /// Starts null. This is the container that Windows Forms design-time code uses to collect
        /// non-visual components, so they are disposed together with the form.
        /// </summary>
        private IContainer components = null;
        private MenuStrip PRI_oMnu;
        private ToolStripMenuItem PRI_oMnuChart;
        private ToolStripMenuItem PRI_oMnuView;
        private ToolStripMenuItem PRI_oMnuScaleDecimals;
        private ToolStripMenuItem PRI_oMnuShowRecForX;
        private ToolStripMenuItem PRI_oMnuEditLeftClickBox;
        private ToolStripSeparator PRI_oMnuSep26;
        private ToolStripMenuItem PRI_oMnuDrawing;
        private ToolStripMenuItem PRI_oMnuAddHorzLine;
        private ToolStripMenuItem PRI_oMnuAddSym;
        private ToolStripMenuItem PRI_oMnuAddBMP;
        private ToolStripMenuItem PRI_oMnuAddText;
        private ToolStripMenuItem PRI_oMnuColors;
        private ToolStripMenuItem PRI_oMnuSeriesCol;
        private ToolStripMenuItem PRI_oMnuSingleBarCol;
        private ToolStripMenuItem PRI_oMnuGradientTop;
        private ToolStripMenuItem PRI_oMnuGradientBott;
        private ToolStripMenuItem PRI_oMnuGradientValue;
        private ToolStripMenuItem PRI_oMnuStyles;
        private ToolStripMenuItem PRI_oMnuBarStyle;
        private ToolStripMenuItem PRI_oMnuBarStyleStd;
        private ToolStripMenuItem PRI_oMnuBarStyleCandle;
        private ToolStripMenuItem PRI_oMnuShowWideCandle;
        private ToolStripMenuItem PRI_oMnuUpDownCol;
        private ToolStripMenuItem PRI_oMnuData;
        private ToolStripMenuItem PRI_oMnuGetMax;
        private ToolStripMenuItem PRI_oMnuGetMin;
        private ToolStripSeparator PRI_oMnuSep27;
        private ToolStripMenuItem PRI_oMnuGetSeriesValue;
        private ToolStripMenuItem PRI_oMnuSetSeriesValue;
        private ToolStripSeparator PRI_oMnuSep28;
        private ToolStripMenuItem PRI_oMnuGetIndValue;
        private ToolStripMenuItem PRI_oMnuGetAllSeriesNames;
        private ToolStripSeparator PRI_oMnuSep29;
        private ToolStripMenuItem PRI_oMnuAddCustInd;
        private ToolStripSeparator PRI_oMnuSep23;
        private ToolStripSeparator PRI_oMnuSep25;
        private ContextMenuStripEx PRI_oMnuCxtChart;
        private ToolStripMenuItem PRI_oMnuDelete;
        private ToolStripMenuItem PRI_oMnuPrecision1;
        private ToolStripMenuItem PRI_oMnuPrecision2;
        private ToolStripMenuItem PRI_oMnuPrecision3;
        private ToolStripMenuItem PRI_oMnuPrecision4;
        private PanelWithBorder PRI_oPnlInterval;
        private Panel PRI_oPnlMenu;
        private PanelWithBorder PRI_oPnlChartTool2;
        private ToolStrip PRI_oMnuChartTool;
        private ToolStripDropDownButton PRI_oMnuPeriod;
        private ToolStripLabel PRI_oTsDiv1;
        private ToolStripDropDownButton PRI_oMnuLookBack;
        /// <summary>
        /// A ToolStripControlHost wraps an ordinary Control so it can sit inside a ToolStrip or a
        /// drop-down. The order and quantity hosts each have a ToolStripDropDown field of matching
        /// name beside them, PRI_oOrderDp and PRI_oQtyDp.
        /// </summary>
        private ToolStripControlHost PRI_oOrderHost;
        private ToolStripDropDown PRI_oOrderDp;
        private ToolStripControlHost PRI_oQtyHost;
        private ToolStripDropDown PRI_oQtyDp;
        private ToolStripControlHost PRI_oWeightHost;
        private ToolStripControlHost PRI_oExpandHost;
        private LinkLabelEx PRI_oLblMax;
        private Label PRI_oLblVol;
        private Label PRI_oLblNetChange;
        public Label PRI_oTsDiv5;
        private TimeFilterControl PRI_oTmFilter;
        private FlowLayoutPanel PRI_oFlowLayoutPanel;
        private CustomButton PRI_oBnBuyMarket;
        private CustomButton PRI_oBnSellMarket;
        private LinkLabelEx PRI_oLblParams;
        private PanelWithBorder PRI_oPnlTrade;
        private CustomButton PRI_oBnBuyLimit;
        private CustomButton PRI_oBnSellLimit;
        private CustomButton PRI_oBnBuyStop;
        private CustomButton PRI_oBnSellStop;
        private LinkLabelEx PRI_oLblTrigPrice;
        private LinkLabelEx PRI_oLblLimitPrice;
        private PanelWithBorder PRI_oPnlAccData;
        private System.Windows.Forms.Label PRI_oLblAvgPriceC;
        private System.Windows.Forms.Label PRI_oLblBalance;
        private LabelAntiAlias PRI_oLblPosition;
        private System.Windows.Forms.Label PRI_oLblPositionC;
        private System.Windows.Forms.Label PRI_oLblPNLC;
        private LabelAntiAlias PRI_oLblAvgPrice;
        private LabelAntiAlias PRI_oLblPNL;
        private LabelAntiAlias PRI_oLblBuyingPower;
        private System.Windows.Forms.Label PRI_oLblDefQty;
        private System.Windows.Forms.Panel PRI_oGpQty;
        private System.Windows.Forms.Button PRI_oBn4;
        private System.Windows.Forms.Button PRI_oBn2;
        private System.Windows.Forms.Button PRI_oBn3;
        private System.Windows.Forms.Button PRI_oBnZero;
        private System.Windows.Forms.Button PRI_oBnDefault;
        private Numeric PRI_oNuQty;
        private System.Windows.Forms.Button PRI_oBn5;
        private System.Windows.Forms.Button PRI_oBn1;
        private System.Windows.Forms.Button PRI_oBn6;
        private ComboBoxSearchable PRI_oCbAccounts;
        private LinkLabelEx PRI_oLblAcc;
        private System.Windows.Forms.HScrollBar PRI_oHzScroll;
        private Panel PRI_oPnlChart;
        private System.Windows.Forms.CheckBox PRI_oChkMax;
        private Numeric PRI_oNmMax;
        private LinkLabelEx PRI_oLblMoreOptions;
        private CustomButton PRI_oBnBracket;
        private CustomButton PRI_oBnBracketConfig;
        private ComboBoxEx PRI_oCbBracket;
        private LinkLabelEx PRI_oLblTouchPrice;
        private CustomButton PRI_oBnBuyTouched;
        private CustomButton PRI_oBnSellTouched;
        private System.Windows.Forms.Panel PRI_oPnlAccount;
        /// <summary>
        /// System.Windows.Forms.Timer raises Tick on the UI thread through the message loop. Its
        /// handlers can touch controls without Invoke, but a slow handler holds up painting and
        /// input. The same holds for the other Forms timers here: series, down/up, reverse and exit
        /// position, trend and button.
        /// </summary>
        private System.Windows.Forms.Timer PRI_oTimer;
        private ToolStripMenuItem PRI_oMnuAddIndicatorSec;
        private ToolStripMenuItem PRI_oMnuAroons;
        private ToolStripMenuItem PRI_oMnuChalkin;
        private ToolStripMenuItem PRI_oMnuFractals;
        private ToolStripMenuItem PRI_oMnuIndexes;
        private ToolStripMenuItem PRI_oMnuMACD;
        private ToolStripMenuItem PRI_oMnuMoneyFlow;
        private ToolStripMenuItem PRI_oMnuMovement;
        private ToolStripMenuItem PRI_oMnuOscillators;
        private ToolStripMenuItem PRI_oMnuROC;
        private ToolStripMenuItem PRI_oMnuVotatility;
        private ToolStripMenuItem PRI_oMnuVolume;
        private ToolStripMenuItem PRI_oMnuWilliams;
        private Panel PRI_oPnlCrossHz;
        private Panel PRI_oPnlCrossVt;
        private Label PRI_oLblPriceHz;
        private PanelWithBorder PRI_oPnlPriceVt;
        private Label PRI_oLblPriceVt;
        private PanelWithBorder PRI_oPnlPriceHz;
        private ToolStripMenuItem PRI_oMnuVolumeChart;
        private Panel PRI_oPnlChartTool;
        private ToolStripMenuItem PRI_oMnuMainChart;
        private ToolStripMenuItem PRI_oMnuOpenSavedChartData;
        private ToolStripMenuItem PRI_oMnuPrintMain;
        private ToolStripMenuItem PRI_oMnuSaveChartData;
        private ToolStripMenuItem PRI_oMnuEllipse;
        private ToolStripMenuItem PRI_oMnuErrorChannels;
        private ToolStripMenuItem PRI_oMnuFibonacci;
        private ToolStripMenuItem PRI_oMnuFArcs;
        private ToolStripMenuItem PRI_oMnuFFan;
        private ToolStripMenuItem PRI_oMnuFRetract;
        private ToolStripMenuItem PRI_oMnuFTimeZone;
        private ToolStripMenuItem PRI_oMnuGannFan;
        private ToolStripMenuItem PRI_oMnuQuadrantLines;
        private ToolStripMenuItem PRI_oMnuRaffReg;
        private ToolStripMenuItem PRI_oMnuRectangle;
        private ToolStripMenuItem PRI_oMnuSpeedLines;
        private ToolStripMenuItem PRI_oMnuTirone;
        private ToolStripMenuItem PRI_oMnuTrendLine;
        private ToolStripSeparator PRI_oMnuAddLineStudy;
        private ToolStripMenuItem PRI_oMnuHeaderTop;
        private ToolStripMenuItem PRI_oMnuHeaderBottom;
        private ToolStripSeparator PRI_oMnuSep37;
        private ToolStripMenuItem PRI_oMnuSolidEllipse;
        private ToolStripMenuItem PRI_oMnuOutlineEllipse;
        private ToolStripMenuItem PRI_oMnuSolidRect;
        private ToolStripMenuItem PRI_oMnuOutlineRect;
        private ToolStripSeparator PRI_oMnuSep38;
        private PanelWithBorder PRI_oPnlGrid;
        private ContextMenuStripEx PRI_oMnuGrid;
        private ToolStripMenuItem PRI_oMnuIBDash;
        private ToolStripMenuItem PRI_oMnuPositions;
        private ToolStripMenuItem PRI_oMnuAO;
        private ToolStripMenuItem PRI_oMnuOB;
        private ToolStripMenuItem PRI_oMnuQB;
        private ToolStripMenuItem PRI_oMnuAddIndicatorOvr;
        private ToolStripMenuItem PRI_oMnuBands;
        private ToolStripMenuItem PRI_oMnuMiscellaneous;
        private ToolStripMenuItem PRI_oMnuMovingAverages;
        private ToolStripMenuItem PRI_oMnuLinearRegression;
        private ToolStripMenuItem PRI_oMnuPrice;
        private ToolStripMenuItem PRI_oMnuLinearRegressionSec;
        private ToolStripMenuItem PRI_oMnuMiscellaneousSec;
        private ToolStripMenuItem PRI_oMnuPriceSec;
        private ToolStripSeparator PRI_oMnuSep31;
        private ToolStripSeparator PRI_oMnuSep33;
        private ToolStripMenuItem PRI_oMnuScaleAlignLeft;
        private ToolStripMenuItem PRI_oMnuScaleAlignRight;
        private ToolStripSeparator PRI_oMnuSep34;
        private ToolStripMenuItem PRI_oMnuGridHz;
        private ToolStripMenuItem PRI_oMnuGridVt;
        private ToolStripMenuItem PRI_oMnuPanelSep;
        private ToolStripSeparator PRI_oMnuSep39;
        private ToolStripMenuItem PRI_oMnuRightDrawing;
        private ToolStripMenuItem PRI_oMnuDisplayTitles;
        private PanelWithBorder PRI_oPnlScaleType;
        /// <summary>
        /// Windows Forms radio buttons exclude each other only within their parent container.
        /// PRI_oRdSemiLog and PRI_oRdLinear give a single choice only while they share a parent;
        /// the Kagi pair PRI_oRdKagPc and PRI_oRdKagPt works the same way.
        /// </summary>
        private RadioButton PRI_oRdSemiLog;
        private RadioButton PRI_oRdLinear;
        private ToolStripMenuItem PRI_oMnuMainSeriesColors;
        private ToolStripMenuItem PRI_oMnuUpTickCol;
        private ToolStripMenuItem PRI_oMnuDownTickCol;
        private ToolStripMenuItem PRI_oMnuHideMainSeries;
        private ToolStripMenuItem PRI_oMnuStyle;
        private ToolStripSeparator PRI_oMnuSep51;
        private ToolStripMenuItem PRI_oMnuReset;
        private ToolStripMenuItem PRI_oMnuSet;
        private ToolStripMenuItem PRI_oMnuOHLC;
        public System.Windows.Forms.Label PRI_oTsDiv3;
        private System.Windows.Forms.StatusBarPanel PRI_oSbpPBO;
        private ToolStripMenuItem PRI_oMnuColorsMain;
        private ToolStripMenuItem PRI_oMnuForeColor;
        private ToolStripMenuItem PRI_oMnuBackColor;
        private ToolStripMenuItem PRI_oMnuSolidChart;
        private ToolStripMenuItem PRI_oMnuGradientChart;
        private ToolStripMenuItem PRI_oMnuGradientChartTop;
        private ToolStripMenuItem PRI_oMnuBottom;
        private ToolStripMenuItem PRI_oMnuGridCol;
        private ToolStripSeparator PRI_oMnuSep32;
        private ContextMenuStripEx PRI_oMnuColorTool;
        private ToolStripMenuItem PRI_oMnuColor;
        private Panel PRI_oPnlChartCover;
        private ToolStripSeparator PRI_oMnuSep52;
        private ToolStripSeparator PRI_oMnuSep53;
        private ToolStripMenuItem PRI_oMnuDarwas;
        private ToolStripDropDownButton PRI_oMnuPriceStyle;
        private ToolStripLabel PRI_oTsDiv2;
        private ToolStripMenuItem PRI_oMnuEquiVol;
        private ToolStripMenuItem PRI_oMnuEquiVolShadow;
        private ToolStripMenuItem PRI_oMnuBars;
        private ToolStripMenuItem PRI_oMnuCandlesticks;
        private ToolStripMenuItem PRI_oMnuCandleVol;
        private ToolStripMenuItem PRI_oMnuKagi;
        private ToolStripMenuItem PRI_oMnuPointFigure;
        private ToolStripMenuItem PRI_oMnuRenko;
        private ToolStripMenuItem PRI_oMnuThreeLineBreak;
        private ToolStripMenuItem PRI_oMnuWickWidth;
        private ToolStripSeparator PRI_oMnuSep50;
        private ToolStripMenuItem PRI_oMnu3D;
        private ToolStripMenuItem PRI_oMnuAlwaysShow;
        private ToolStripSeparator PRI_oMnuSep35;
        private ToolStripSeparator PRI_oMnuSep36;
        private TextBox textBox1;
        private Button button1;
        private TextBox textBox3;
        private TextBox textBox2;
        public Label PRI_oTsDiv6;
        private PanelWithBorder PRI_oPnlShowTradebar;
        private AlphaText PRI_oTxtSymbol;
        private CheckBox PRI_oChkShowTrade;
        private Panel PRI_oPnlSymbol;
        private Label PRI_oLblDesc;
        private Button PRI_oBnSRight;
        private Button PRI_oBnSLeft;
        private System.Windows.Forms.Timer PRI_oTmSeries;
        private PanelWithBorder PRI_oPnlHzScrollGd;
        private CustomButton PRI_oBnBidBuy;
        private CustomButton PRI_oBnBidSell;
        private LinkLabelEx PRI_oLblBidPrice;
        private CustomButton PRI_oBnAskBuy;
        private CustomButton PRI_oBnAskSell;
        private LinkLabelEx PRI_oLblAskPrice;
        private PanelWithBorder PRI_oPnlOrderButtons;
        private PanelWithBorder PRI_oPnlOrderTop;
        private LinkLabelEx PRI_oLblQty;
        private LinkLabelEx PRI_oLblMoreInfo;
        private System.Windows.Forms.Timer PRI_oTmDownUp;
        private ToolStripSeparator PRI_oMnuSep55;
        private ToolStripMenuItem PRI_oMnuFullScreen;
        private ToolStripSeparator PRI_oMnuSep56;
        private ToolStripMenuItem PRI_oMnuHideHeaders;
        private ToolStripSeparator PRI_oMnuSep54;
        private ToolStripMenuItem PRI_oMnuLinear;
        private ToolStripMenuItem PRI_oMnuSemiLog;
        public Label PRI_oTsDiv4;
        private CustomButton PRI_oBnCancelAll;
        private CustomButton PRI_oBnPullExit;
        private CustomButton PRI_oBnReverse;
        private PanelWithBorder PRI_oPnlDiv3;
        private PanelWithBorder PRI_oPnlDiv2;
        private ToolStripLabel PRI_oMnuDiv2;
        private PanelWithBorder PRI_oPnlDiv5;
        private PanelWithBorder PRI_oPnlDiv4;
        private PanelWithBorder PRI_oPnlDiv1;
        private Panel PRI_oPnlOrderParams;
        private ContextMenuStripEx PRI_oCxtChart2;
        private ToolStripMenuItem PRI_oMnuShowTradebar;
        private ToolStripSeparator PRI_oMnuSepCxt1;
        private ToolStripMenuItem PRI_oMnuBuyMkt;
        private ToolStripMenuItem PRI_oMnuSellMkt;
        private ToolStripSeparator PRI_oMnuSepCxt2;
        private ToolStripMenuItem PRI_oMnuBuyLmt;
        private ToolStripMenuItem PRI_oMnuSellLmt;
        private ToolStripSeparator PRI_oMnuSepCxt3;
        private ToolStripMenuItem PRI_oMnuBuyAsk;
        private ToolStripMenuItem PRI_oMnuJoinAsk;
        private ToolStripSeparator PRI_oMnuSepCxt4;
        private ToolStripMenuItem PRI_oMnuJoinBid;
        private ToolStripMenuItem PRI_oMnuSellBid;
        private ToolStripSeparator PRI_oMnuSepCxt0;
        private ToolStripMenuItem PRI_oMnuDeleteSelected;
        private ToolStripSeparator PRI_oMnuSepCxt7;
        private ToolStripMenuItem PRI_oMnuHideHeaders2;
        private ToolStripMenuItem PRI_oMnuAlwaysShow2;
        private Label PRI_oLblRightEdge;
        private ToolStripMenuItem PRI_oMnuJoinAskBid;
        private ToolStripSeparator PRI_oMnuSep21;
        private PanelWithBorder PRI_oPnlFilter;
        private ToolStripSeparator PRI_oMnuSep60;
        private ToolStripMenuItem PRI_oMnuGradientTopChart;
        private ToolStripMenuItem PRI_oMnuGradientBottom;
        private ToolStripSeparator PRI_oMnuSep155;
        private PanelWithBorder PRI_oPnlRight;
        private ToolStripMenuItem PRI_oMnuChartColor;
        private ToolStripSeparator PRI_oMnuSep156;
        private ToolStripLabel PRI_oTmDiv;
        private ToolStripControlHost PRI_oTmHost;
        private ToolStripMenuItem PRI_oMnuThirdParty;
        private ToolStripMenuItem PRI_oMnuEOTPro;
        private ToolStripMenuItem PRI_oMnuTRIND;
        private ChartX PRI_oPnlChartX;
        private PanelWithBorder PRI_oPnlHideEmptyBars;
        private CheckBox PRI_oChkHideEmptyBars;
        private ToolStripDropDownButton PRI_oMnuChartType;
        private ToolStripMenuItem PRI_oMnuTimeChart;
        private ToolStripMenuItem PRI_oMnuRangeBars;
        private ToolStripLabel PRI_oTsDiv11;
        private PanelWithBorder PRI_oPnlRange;
        private LinkLabelEx PRI_oLblRange;
        private Numeric PRI_oNmRange;
        private ToolStripMenuItem PRI_oMnuHeikinAshi;
        private ToolStripMenuItem PRI_oMnuWickColor;
        private ToolStripMenuItem PRI_oMnuTickBars;
        private PanelWithBorder PRI_oPnlTicks;
        private LinkLabelEx PRI_oLblTicks;
        private Numeric PRI_oNmTicks;
        private PanelWithBorder PRI_oPnlVolume;
        private LinkLabelEx PRI_oLblVolume;
        private Numeric PRI_oNmVolume;
        private ToolStripMenuItem PRI_oMnuVolumeBars;
        private Numeric numeric2;
        private PanelWithBorder PRI_oPnlPF;
        private Numeric PRI_oNmPFRev;
        private Label PRI_oLblPFRev;
        private Label PRI_oLblPFBox;
        private Numeric PRI_oNmPFBox;
        private PanelWithBorder PRI_oPnlKag;
        /// <summary>
        /// Unlike the neighbouring Nm fields, which are Numeric, this one is a TextBoxEx. Its value
        /// is therefore text and has to be parsed into a number before use.
        /// </summary>
        private TextBoxEx PRI_oNmKagRev;
        private Label PRI_oLblKagRev;
        private PanelWithBorder PRI_oPnlRen;
        private Label PRI_oLblRenBox;
        private Numeric PRI_oNmRenBox;
        private PanelWithBorder PRI_oPnlTLB;
        private Label PRI_oLblTLBLine;
        private Numeric PRI_oNmTLBLine;
        private RadioButton PRI_oRdKagPc;
        private RadioButton PRI_oRdKagPt;
        private ToolStripDropDownButton PRI_oMnuOptions;
        private ToolStripLabel PRI_oTsDiv12;
        private ToolStripSeparator PRI_oMnuDiv14;
        private ToolStripMenuItem PRI_oMnuDailyBars;
        private ToolStripMenuItem PRI_oMnuHourlyBars;
        private ToolStripMenuItem PRI_oMnuMinuteBars;
        private ToolStripMenuItem PRI_oMnuSecondBars;
        private ToolStripSeparator PRI_oMnuStyleSep;
        private PanelWithBorder PRI_oPnlHour;
        private LinkLabelEx PRI_oLblHour;
        private Numeric PRI_oNmHour;
        private PanelWithBorder PRI_oPnlMinute;
        private LinkLabelEx PRI_oLblMinute;
        private Numeric PRI_oNmMinute;
        private PanelWithBorder PRI_oPnlSecond;
        private LinkLabelEx PRI_oLblSecond;
        private Numeric PRI_oNmSecond;
        private ToolStripMenuItem PRI_oMnuWeeklyBars;
        private PanelWithBorder PRI_oPnlWeek;
        private LinkLabelEx PRI_oLblWeek;
        private Numeric PRI_oNmWeek;
        private System.Windows.Forms.Timer PRI_oTmRevPos;
        private System.Windows.Forms.Timer PRI_oTmExitPos;
        private ToolStripControlHost PRI_oKagiHost;
        private ToolStripControlHost PRI_oTLBHost;
        private ToolStripControlHost PRI_oPFHost;
        private ToolStripControlHost PRI_oRenHost;
        private CustomButton PRI_oBn1SellIIfT;
        private CustomButton PRI_oBn1BuyIfT;
        private CustomButton PRI_oBn1SellStop;
        private CustomButton PRI_oBn1BuyStop;
        private ToolStripMenuItem PRI_oMnuShowFills;
        private ToolStripSeparator PRI_oMnuSep65;
        private ToolStripMenuItem PRI_oMnuShowOrders;
        private ToolStripMenuItem PRI_oMnuShowBid;
        private ToolStripMenuItem PRI_oMnuShowAsk;
        private ToolStripMenuItem PRI_oMnuStyleDashDot;
        private ToolStripMenuItem PRI_oMnuBestBidColor;
        private ToolStripMenuItem PRI_oMnuBestAskColor;
        private ToolStripMenuItem PRI_oMnuTradeTickerColor;
        private ToolStripMenuItem PRI_oMnuShowTrd;
        private ToolStripMenuItem PRI_oMnuTrdLineColor;
        private ToolStripSeparator PRI_oMnuSep67;
        private ToolStripMenuItem PRI_oMnuSetRetracement;
        private ToolStripMenuItem PRI_oMnuBuyOrderColor;
        private ToolStripMenuItem PRI_oMnuSellOrderColor;
        private ToolStripSeparator PRI_oMnuSep84;
        private ToolStripSeparator PRI_oMnuSep85;
        private ToolStripSeparator PRI_oMnuSep86;
        private ToolStripMenuItem PRI_oMnuHideFillPrice;
        private ToolStripMenuItem PRI_oMnuHideOrderPrice;
        private ToolStripMenuItem PRI_oMnuOrderStyle;
        private ToolStripMenuItem PRI_oMnuOrdSolid;
        private ToolStripMenuItem PRI_oMnuOrdDot;
        private ToolStripMenuItem PRI_oMnuOrdDash;
        private ToolStripMenuItem PRI_oMnuOrdDashDot;
        private ToolStripSeparator PRI_oMnuSep87;
        private PanelWithBorder PRI_oPnlOCODiv;
        private CustomButton PRI_oBnOCO;
        private CustomButton PRI_oBnSubmitOCO;
        private ToolStripMenuItem PRI_oMnuVolUpDownCol;
        private ToolStripSeparator PRI_oMnuSep75;
        private CustomButton PRI_oBnLink;
        private ToolStripSeparator PRI_oMnuSep76;
        private ToolStripMenuItem PRI_oMnuExpand;
        private System.Windows.Forms.Panel PRI_oPnlExpand;
        private Numeric PRI_oNmExpand;
        private System.Windows.Forms.Label PRI_oLblExpand;
        private ToolStripSeparator PRI_oMnuSep501;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuShowSepVol;
        /// <summary>
        /// Static, so one ColorDialog serves every TimeBars window. A ColorDialog keeps its Color
        /// property between ShowDialog calls, so the last color picked in any window is preselected
        /// the next time any window opens it.
        /// </summary>
        public static ColorDialog PUB_oColor;
        /// <summary>
        /// The open and save dialogs are static too and shared by all windows. A FileDialog keeps
        /// properties such as FileName between uses, so a path chosen in one window carries into
        /// the next dialog shown from another.
        /// </summary>
        private static OpenFileDialog PRI_oFileOpen;
        private static SaveFileDialog PRI_oFileSave;
        private SymbolFinder PRI_oSymbolFinder;
        /// <summary>
        /// Each Bitmap wraps an unmanaged GDI+ image, so its memory stays allocated until it is
        /// disposed or collected.
        /// </summary>
        private Bitmap PRI_oPBO;
        private Bitmap PRI_oStop;
        private Bitmap PRI_oTouch;
        /// <summary>
        /// Each of these hosts has a panel field of matching name declared above. They are
        /// PRI_oPnlRange, PRI_oPnlTicks, PRI_oPnlVolume, PRI_oPnlHideEmptyBars, PRI_oPnlHour,
        /// PRI_oPnlMinute, PRI_oPnlSecond and PRI_oPnlWeek. Each panel holds a Numeric or check
        /// box, the kind of control a ToolStripControlHost places onto a ToolStrip.
        /// </summary>
        private ToolStripControlHost PRI_oRangeHost;
        private ToolStripControlHost PRI_oTickHost;
        private ToolStripControlHost PRI_oVolumeHost;
        private ToolStripControlHost PRI_oEmptyBarHost;
        private ToolStripLabel PRI_oEmptyBarDiv;
        private ToolStripControlHost PRI_oHourHost;
        private ToolStripControlHost PRI_oMinuteHost;
        private ToolStripControlHost PRI_oSecondHost;
        private ToolStripControlHost PRI_oWeekHost;
        private int PRI_iCurrentBar;
        private string PRI_sQFmt;
        public string PRI_sSymbolType;
        private int PRI_iCurrentRec;
        private int PRI_iCurrentYOnLastMouseMove;
        private int PRI_iCurrentRecOnLastMouseMove;
        private int PRI_iCurrentY;
        private double PRI_dCurrentY;
        private double PRI_dCurrentX;
        private bool PRI_bScrollByKB;
        private System.Windows.Forms.Timer PRI_oTmTrend;
        private Point PRI_oPrevPoint;
        private string PRI_sSelectedObject;
        private ObjectType PRI_oSelectedObjectType;
        /// <summary>
        /// Static, so one counter is shared by every TimeBars window in the process rather than
        /// kept per window.
        /// </summary>
        public static int PUB_iInstanceCount;
        private ChartX PRI_oChartX;
        /// <summary>
        /// AxHost wrapper around the StockChartX ActiveX control. As with any ActiveX host, it must
        /// be created and called on the single-threaded apartment UI thread.
        /// </summary>
        private AxSTOCKCHARTXLib.AxStockChartX PRI_oChart;
        private byte[] PRI_oSvRawData;
        private bool PRI_bSvIndicator;
        private bool PRI_bSvHideVolume = false;
        private bool PRI_bSeriesSelected;
        private long PRI_iLastTicks;
        private double PRI_dInc;
        private bool PRI_bCleared;
        private OBOrder PRI_oOBOrder;
        private System.Windows.Forms.Panel PRI_oPnlModifyOrder;
        private System.Windows.Forms.ToolStripDropDown PRI_oOrderModifyDp;
        private ToolStripControlHostEx PRI_oOrderModifyHost;
        private string PRI_sToken;
        private string PRI_sRealToken;
        private string PRI_sRealSymbol;
        private string PRI_sRealExchange;
        private string PRI_sSymbol;
        private string PRI_sOldSymbol;
        private string PRI_sProduct = null;
        private string PRI_sExchange = null;
        private string PRI_sSvSymbol;
        private int PRI_iDTicks;
        private string PRI_sSvExchange;
        private bool PRI_bChartLoaded;
        private bool PRI_bIntervalChanged = false;
        /// <summary>
        /// The date, time and number formats are static. Changing one of them for one window
        /// changes formatting in every open window, and the Daily variants are separate strings
        /// that have to be kept in step by hand.
        /// </summary>
        public static DateTimeFormatInfo PUB_oDtFormat;
        public static string PRI_sDateFormat;
        private static string PRI_sDateFormatDaily;
        private static DateTimeFormatInfo PRI_oTmFormat;
        private static string PRI_sTimeFormat;
        private static string PRI_sTimeFormatDaily;
        private static NumberFormatInfo PRI_oNumInfo;
        private OmneRequestInfo PRI_oLastRequest;
        private int PRI_iTag;
        private const int MAX_FILLS = 200;
        /// <summary>
        /// Open is 0, close 1, high price 2 and low price 3. The trade-count and volume indexes
        /// reuse 1 for high and 2 for low. The number 1 can therefore mean close, high count or
        /// high volume, and a value alone does not say which field it selects.
        /// </summary>
        private const int iOpenIndex = 0;
        private const int iCloseIndex = 1;
        private const int iHighPriceIndex = 2;
        private const int iHighNumTradesIndex = 1;
        private const int iHighVolumeIndex = 1;
        private const int iLowPriceIndex = 3;
        private const int iLowNumTradesIndex = 2;
        private const int iLowVolumeIndex = 2;
        /// <summary>
        /// 1825 equals 5 × 365, so the value counts five 365-day years with no leap days. Over a
        /// span that includes a 29 February it falls one day short of five calendar years.
        /// </summary>
        private const int FIVE_YR = 1825;
        private const int ZERO = 0;
        private const int ONE = 1;
        private const string SEC_BAR = "second bar";
        private const string MIN_BAR = "minute bar";
        /// <summary>
        /// Each series name is the SYM text "Series" plus a dot and a field, for example CLOSE is
        /// "Series.Close". HIGH2 and LOW2 extend the High and Low names with _Up and _Down. Being
        /// public const, the same strings are available to other classes.
        /// </summary>
        public const string SYM = "Series";
        public const string OPEN = "Series.Open";
        public const string SETT = "Series.Settlement";
        public const string HIGH = "Series.High";
        public const string HIGH2 = "Series.High_Up";
        public const string LOW = "Series.Low";
        public const string LOW2 = "Series.Low_Down";
        public const string CLOSE = "Series.Close";
        public const string TRADE = "Series.Trade";
        public const string VOLUME = "Series.Volume";
        /// <summary>
        /// The bid and ask names are plain words without the SYM prefix, so they are not among the
        /// Series.* names above.
        /// </summary>
        private const string BID_CLOSE = "Bid Price";
        private const string ASK_CLOSE = "Ask Price";
        /// <summary>
        /// C_BIDVOLUME and C_ASKVOLUME hold exactly the same text as the public CI_BID_VOL and
        /// CI_ASK_VOL below. A lookup by text alone cannot tell the two sets apart.
        /// </summary>
        private const string C_TIME = "Bar Ending Time";
        private const string C_OPEN = "Open";
        private const string C_HIGH = "High";
        private const string C_LOW = "Low";
        private const string C_CLOSE = "Close";
        private const string C_VOLUME = "Volume";
        private const string C_BIDVOLUME = "Bid Volume";
        private const string C_ASKVOLUME = "Ask Volume";
        private const string C_TRADES = "Trade Count";
        private const string C_BARNUM = "Bar #";
        private const string CI_VWAP = "VWAP";
        public const string CI_ASK_VOL = "Ask Volume";
        public const string CI_BID_VOL = "Bid Volume";
        /// <summary>
        /// The top and bottom names are CI_DONCHI's text with " Top" and " Bottom" appended. A
        /// prefix match on CI_DONCHI therefore also matches both of them.
        /// </summary>
        public const string CI_DONCHI = "Donchian Channel";
        public const string CI_DONCHI_HI = "Donchian Channel Top";
        public const string CI_DONCHI_LO = "Donchian Channel Bottom";
        /// <summary>
        /// These are static pairs: a name and a NotSupported flag for one temporary file, and a
        /// matching pair suffixed Fill. All windows share the same four values.
        /// </summary>
        private static string PRI_sTempFileName;
        private static string PRI_sTempFileNameFill;
        private static bool PRI_bTempFileNameNotSupported;
        private static bool PRI_bTempFileNameNotSupportedFill;
        /// <summary>
        /// Trade, ask, bid and AOFP each keep a string, a double and a Display double; the trade
        /// also has a DisplayTrend double. The string and the numbers are separate fields, so each
        /// one has to be updated on its own.
        /// </summary>
        private string PRI_sTrade;
        private double PRI_dTrade;
        private double PRI_dTradeDisplayTrend;
        private double PRI_dTradeDisplay;
        private string PRI_sAsk;
        private double PRI_dAsk;
        private double PRI_dAskDisplay;
        private string PRI_sBid;
        private double PRI_dBid;
        private double PRI_dBidDisplay;
        private string PRI_sAOFP;
        private double PRI_dAOFP;
        private double PRI_dAOFPDisplay;
        private bool PRI_bSymRqSent = false;
        private bool PRI_bShowInterval = false;
        /// <summary>
        /// These start as empty strings rather than null. Calling string members such as Length on
        /// them before the first update does not throw NullReferenceException.
        /// </summary>
        private string PRI_sOpen = "";
        private string PRI_sHigh = "";
        private string PRI_sLow = "";
        private string PRI_sVol = "";
        private string PRI_sConVol = "";
        private double PRI_dConVol;
        private bool PRI_bSecond;
        private double PRI_dRange;
        private bool PRI_bPropAdded;
        /// <summary>
        /// PRI_iCurrBar is a separate field from PRI_iCurrentBar declared earlier; despite the
        /// similar names they do not share storage.
        /// </summary>
        private int PRI_iCurrBar;
        private HisWatcher PRI_oHisWatcher;
        private GenWatcher PRI_oWatcher;
        private IndWatcher PRI_oIndWatcher;
        private TimeBars.TSwitch PRI_oTSwitch;
        private com.prideren.omne.om.OMRequest PRI_oRequestSub;
        private com.prideren.omne.om.OMRequest PRI_oRequestTz;

        // Custom intra-day chart settings
        private bool PRI_bFilterTime;
        private int PRI_iSecondsFrom;
        private int PRI_iSecondsTo;
        private bool PRI_bDisableResetTime;
        private bool PRI_bResetTimeOnce;
        private bool PRI_bActivateAdded;
        /// <summary>
        /// A Func&lt;int, bool&gt; takes one int and returns a bool. It is null until assigned, and
        /// invoking it while null throws NullReferenceException, so it must be set before the first
        /// call.
        /// </summary>
        private Func<int, bool> ValidateTime;
        private bool PRI_bHideVolumeChart;

        private int PRI_iSsboeFrom;
        private int PRI_iSsboeTo;
        private bool PRI_bHideFillPrices;
        private bool PRI_bHideOrderPrices;
        private bool PRI_bDelayed;
        private CustomLookback PRI_oCustomLB;
        /// <summary>
        /// Public const, so the value 200000 is compiled into any assembly that references it. Such
        /// assemblies keep the old number until they are rebuilt; the same applies to the public
        /// const strings below.
        /// </summary>
        public const int MAX_EMPTIES = 200000;

        // Time Bar Requests
        public const string GET_TIME_BARS = "get_time_bars";
        /// <summary>
        /// Request names are plain strings. The time-bar group has get forms for time, daily,
        /// weekly, second and aggregated bars, two subscribe forms for aggregated bars and an
        /// indicator request, but no unpublish form.
        /// </summary>
        public const string GET_DAILY_BARS = "get_daily_bars";
        public const string GET_WEEKLY_BARS = "get_weekly_bars";
        public const string GET_SEC_BARS = "get_sec_bars";
        public const string GET_AGG_SEC_BARS = "get_aggregated_sec_bars";
        public const string GET_AGG_TIME_BARS = "get_aggregated_time_bars";
        public const string SUB_AGG_TIME_BARS = "subscribe_aggregated_time_bars";
        public const string SUB_AGG_SEC_BARS = "subscribe_aggregated_sec_bars";
        public const string GET_INDICATOR = "get_indicator";

        // Range Bar Requests
        public const string GET_RANGE_BARS = "get_range_bars";
        /// <summary>
        /// The range, tick and volume groups follow one pattern: get, publish and unpublish names,
        /// each also in a custom form whose text inserts custom_. For example, get_range_bars
        /// becomes get_custom_range_bars.
        /// </summary>
        public const string PUB_RANGE_BARS = "publish_range_bars";
        public const string UPUB_RANGE_BARS = "unpublish_range_bars";
        public const string GET_CRANGE_BARS = "get_custom_range_bars";
        public const string PUB_CRANGE_BARS = "publish_custom_range_bars";
        public const string UPUB_CRANGE_BARS = "unpublish_custom_range_bars";

        // Tick Bar Requests
        public const string GET_TICK_BARS = "get_tick_bars";
        /// <summary>
        /// GET_SINGLE_TICKS is the one tick request with no custom, publish or unpublish
        /// counterpart.
        /// </summary>
        public const string GET_SINGLE_TICKS = "get_single_ticks";
        public const string PUB_TICK_BARS = "publish_tick_bars";
        public const string UPUB_TICK_BARS = "unpublish_tick_bars";
        public const string GET_CTICK_BARS = "get_custom_tick_bars";
        public const string PUB_CTICK_BARS = "publish_custom_tick_bars";
        public const string UPUB_CTICK_BARS = "unpublish_custom_tick_bars";

        // Volume Bar Requests
        public const string GET_VOL_BARS = "get_volume_bars";
        public const string GET_CVOL_BARS = "get_custom_volume_bars";
        public const string PUB_VOL_BARS = "publish_volume_bars";
        public const string PUB_CVOL_BARS = "publish_custom_volume_bars";
        public const string UPUB_VOL_BARS = "unpublish_volume_bars";
        public const string UPUB_CVOL_BARS = "unpublish_custom_volume_bars";
        /// <summary>
        /// Its text, "mrv_product_code", does not follow the bars naming of the volume requests it
        /// is declared among.
        /// </summary>
        public const string GET_TIME_ZONE = "mrv_product_code";

        /// <summary>
        /// Marker for no value yet. PRI_dCurrPosition is initialized to it, so an unset position
        /// can be told apart from a real 0. -987654321.0 is an integer far below 2^53, so a double
        /// holds it exactly and an equality test against the constant is reliable.
        /// </summary>
        private const double NULL_VALUE = -987654321.0;
        /// <summary>
        /// Equals 1e-9. It is not 0, so an equality test against 0 is false, yet it prints as 0 at
        /// any precision up to 8 decimals: rounded to 8 places, 0.000000001 becomes 0.00000000.
        /// </summary>
        public const double ALT_ZERO = 0.000000001;

        // Order Entry
        private double PRI_dCurrPosition = NULL_VALUE;
        private string PRI_sAccKey;
        private string PRI_sAccCurr;
        private bool PRI_bShowMore;
        private string PRI_sBracket;
        private bool PRI_bBracket;

        private bool PRI_bOCO;
        private bool PRI_bTrade;
        private bool PRI_bCompactMode;

        private const string SUBMIT = "Submit";

        private string PRI_sSvDuration;
        /// <summary>
        /// These quantities are decimal and start at 1 rather than decimal's default of 0. Before
        /// any saved value is applied, the default and current quantities are therefore 1.
        /// </summary>
        private decimal PRI_mSvDefQty = 1;
        private decimal PRI_mSvQty = 1;
        private bool PRI_bSvUseMaxShow;
        private decimal PRI_mSvUseMaxShow;

        private string PRI_sSvRoute;
        private string PRI_sSvVenue;

        private string PRI_sSvDefSource;
        private string PRI_sSvDefInd;
        private string PRI_sSvDefSymbol;

        private PNLDisplay PRI_oPNLDisplay;
        private bool PRI_bIsOpenPNL = false;

        /// <summary>
        /// Cross-hairs start off, with the tool enabled and not stuck; the three flags are
        /// independent, so each state change has to set them consistently.
        /// </summary>
        private bool PRI_bCrossHairs = false;
        private bool PRI_bCrossHairsToolEnabled = true;
        private bool PRI_bCrossHairsToolStuck = false;

        private string PRI_sLastEndMarker;
        private string PRI_sLastBarMarker;

        private CustomValueRow PRI_oRow;

        private bool PRI_bUserDrawing;
        private Point PRI_oMouseLocation;

        private bool PRI_bUpdateOrders = false;
        private bool PRI_bUpdateMktData = false;
        private bool PRI_bStaleWindow = false;

        private bool PRI_bCustomLB = false;

        private bool PRI_bSpecialLoaded = false;
        private bool PRI_bSpecialLoadedPerm = false;
        private List<OMNM> PRI_oSpecialList;
        private Action<OMNM> PRI_oSpecialAction;

        /// <summary>
        /// Both extensions include the leading dot, the same form Path.GetExtension returns, so
        /// they compare directly with its result. An ordinal case-sensitive comparison would not
        /// match ".MNM" or ".ADMIN".
        /// </summary>
        private const string PRI_sSpecialEXT = ".mnm";
        private const string PRI_sSpecialEXT2 = ".admin";

        private bool PRI_bHold;
        private bool PRI_bDialogShown = false;
        private bool PRI_bSMouseDown = false;

        private bool PRI_bUnClosedWindow = false;

        private BrHandler PRI_oBrHandler;

        /// <summary>
        /// Protected, so classes derived from TimeBars can reach these three requests; PRI_sIBId
        /// and PRI_sExchKey further down are protected as well.
        /// </summary>
        protected OMRequest PRI_oRq1;
        protected OMRequest PRI_oRq2;
        protected OMRequest PRI_oRq3;

        /// <summary>
        /// Chart appearance is kept as plain ints, bools and Colors. Color is a struct, so each
        /// field holds its own copy, and assigning one of these fields does not by itself change
        /// any control.
        /// </summary>
        private int PRI_iPriceStyle;
        private int PRI_iScaleType;
        private int PRI_iSeriesType;
        private bool PRI_bThreeDStyle;
        private int PRI_iWickWidth;
        private int PRI_iRightDrawingSpace;
        private int PRI_iScaleAlign;
        private Color PRI_oUpColor;
        private Color PRI_oDownColor;
        private Color PRI_oWickColor;
        private bool PRI_bHzSeparators;
        private Color PRI_oChartGridColor;
        private Color PRI_oChartForeColor;
        private Color PRI_oChartBackColor;
        private Color PRI_oChartGradientTop;
        private Color PRI_oChartGradientBottom;
        private Color PRI_oChartDrawingColor;
        private bool PRI_bHzGrid;
        private bool PRI_bVtGrid;
        private bool PRI_bMainSeriesHidden;
        private bool PRI_bDisplayTitles;
        private bool PRI_bShowPriceInfo;
        private static Color PRI_oGdCol2;
        private TimeZoneRqHandler PRI_oTzHandler;
        /// <summary>
        /// Both grid colors, PRI_oGdCol1 and PRI_oGdCol2, are static, so a change made in one
        /// window is seen by all windows.
        /// </summary>
        private static Color PRI_oGdCol1;
        private bool PRI_bSvTimeZone;
        private bool PRI_bOverrideTimeFilter;
        private bool PRI_bSet25pcForSentiment;
        private bool PRI_bMoreInfoVisible;
        private string PRI_sRightClickPrice;
        private bool PRI_bDaily = false;
        private bool PRI_bTiedToTimer;
        private ChartType PRI_oChartType;
        private bool PRI_bDebugMode;
        private AlphaText PRI_oTxtDebug;
        private string PRI_sVolAPI;
        private string PRI_sChangeAPI;
        private bool PRI_bVolAPI;
        private bool PRI_bChangeAPI;
        private bool PRI_bNewPropBar;
        private bool PRI_bNewTrade;
        private bool PRI_bEditPropBar;
        private bool PRI_bFakePropBar;
        private bool PRI_bPanelResizing;
        private bool PRI_bHideFills;
        private bool PRI_bHideOrders;
        protected string PRI_sIBId;
        protected string PRI_sExchKey;
        private string PRI_sSymbolDesc;
        private string PRI_sLastCI;
        private bool PRI_bResetProcessedIndex;

        private int PRI_iUpdateTrend;

        /// <summary>
        /// Names of four price lines: ask, bid, trade and average open fill price. Each has a Show
        /// flag below that starts true and an Update flag that starts false.
        /// </summary>
        private const string ASK_TREND = "Current Best Ask";
        private const string BID_TREND = "Current Best Bid";
        private const string TRD_TREND = "Current Trade";
        private const string AOFP_TREND = "Current Avg Open Fill Price";

        private bool PRI_bShowBid = true;
        private bool PRI_bShowAsk = true;
        private bool PRI_bShowTrd = true;
        private bool PRI_bShowAOFP = true;
        private bool PRI_bUpdateAOFP;
        private bool PRI_bUpdateBid;
        private bool PRI_bUpdateAsk;
        private bool PRI_bUpdateTrd;
        private OrderDefault Def;

        private int GDHLASTPRICE = 0;
        private int GDHLASTSIZE = 0;
        private int GDHNETCHANGE = 0;
        private int GDHPCCHANGE = 0;
        private int GDHTICKCHANGE = 0;
        private int GDHTOTALVOL = 0;

        /// <summary>
        /// Public fields of the nested TimeBars.BarType, one each named for tick, range and volume
        /// bars, the same three kinds that have their own request groups above.
        /// </summary>
        public TimeBars.BarType PRI_oTickBar;
        public TimeBars.BarType PRI_oRangeBar;
        public TimeBars.BarType PRI_oVolumeBar;
        private ToolStripMenuItem PRI_oMnuFreeHand;
        private ToolStripMenuItem PRI_oMnuDrawingColor;
        private ToolStripSeparator PRI_oMnuSep70;
        private ToolStripSeparator PRI_oMnuSep71;
        private ToolStripMenuItem PRI_oMnuSeriesStyle;
        private ToolStripMenuItem PRI_oMnuStyleSolid;
        private ToolStripMenuItem PRI_oMnuStyleDash;
        private ToolStripMenuItem PRI_oMnuStyleDot;
        private ToolStripMenuItem PRI_oMnuSeriesWeight;
        private Numeric PRI_oNmWeight;
        private Panel PRI_oPnlWeight;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuStudiesAndOverlays;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSepCxt8;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuBuyStp;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSellStp;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSepCxt6;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuModifySeries;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuHideVolume;
        private CustomButton PRI_oBn1SellLimit;
        private CustomButton PRI_oBn1BuyLimit;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuVolType;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuVolExch;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuVolCon;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuShowAOFP;
        private System.Windows.Forms.ToolStripMenuItem avgOpenFillPriceLineColorToolStripMenuItem;
        private ToolStripMenuItem PRI_oMnuOrderFlow;
        private ToolStripSeparator PRI_oMnuSep157;
        private ToolStripMenuItem PRI_oMnuOrderFlow2;
        private System.Windows.Forms.Timer PRI_oTmButton;
        private TimeBars.OneClick PRI_oOneClick;
        private bool PRI_bCloned;

        /// <summary>
        /// Win32 message 0x0B. Sent with wParam 0 it stops a window repainting, and with wParam 1
        /// it allows repainting again. After re-enabling, the window has to be invalidated to show
        /// changes made in between, and each disable needs a matching enable or the control stays
        /// frozen.
        /// </summary>
        private const int WM_SETREDRAW = 0x0B;
        private int iRecSim;
        private decimal PRI_oPrevVal;
        private string PRI_sPrevVal;

        /// <summary>
        /// Imports user32 SendMessage with every parameter and the result typed IntPtr, which is
        /// pointer-sized in both 32- and 64-bit processes. The call is synchronous. If the target
        /// window belongs to another thread, it blocks until that thread handles the message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private extern static IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
    }
}
