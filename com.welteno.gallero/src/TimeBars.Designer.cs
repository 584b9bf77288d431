#pragma warning disable 1591

namespace com.welteno.gallero
{
    partial class TimeBars
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeBars));
            this.PRI_oPnlControls = new PanelWithBorder();
            this.PRI_oMnuColorTool = new ContextMenuStripEx(this.components);
            this.PRI_oMnuColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oLblAcc = new LinkLabelEx();
            this.PRI_oCbAccounts = new ComboBoxSearchable();
            this.PRI_oBnSRight = new System.Windows.Forms.Button();
            this.PRI_oLblMoreInfo = new LinkLabelEx();
            this.PRI_oBnSLeft = new System.Windows.Forms.Button();
            this.PRI_oPnlHzScrollGd = new PanelWithBorder();
            this.PRI_oPnlAccData = new PanelWithBorder();
            this.PRI_oLblAvgPriceC = new System.Windows.Forms.Label();
            this.PRI_oLblBalance = new System.Windows.Forms.Label();
            this.PRI_oLblPositionC = new System.Windows.Forms.Label();
            this.PRI_oLblPNLC = new System.Windows.Forms.Label();
            this.PRI_oLblPosition = new LabelAntiAlias();
            this.PRI_oLblAvgPrice = new LabelAntiAlias();
            this.PRI_oLblPNL = new LabelAntiAlias();
            this.PRI_oLblBuyingPower = new LabelAntiAlias();
            this.PRI_oLblDesc = new System.Windows.Forms.Label();
            this.PRI_oPnlSymbol = new System.Windows.Forms.Panel();
            this.PRI_oTxtSymbol = new AlphaText();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.PRI_oPnlGrid = new PanelWithBorder();
            this.PRI_oPnlMenu = new System.Windows.Forms.Panel();
            this.PRI_oMnu = new System.Windows.Forms.MenuStrip();
            this.PRI_oMnuMainChart = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPrintMain = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep31 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuColorsMain = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuForeColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBackColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSolidChart = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGradientChart = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGradientChartTop = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep60 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuGradientTopChart = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGradientBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep155 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuGridCol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep32 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuSaveChartData = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOpenSavedChartData = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep33 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuScaleAlignRight = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuScaleAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep34 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuGridHz = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGridVt = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep35 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuPanelSep = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep36 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuAlwaysShow = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep56 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuHideHeaders = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuColors = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSeriesCol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSingleBarCol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep25 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuGradientTop = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGradientBott = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGradientValue = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep37 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuHeaderBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuHeaderTop = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuEllipse = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSolidEllipse = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOutlineEllipse = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuErrorChannels = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuFreeHand = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuFibonacci = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuFArcs = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuFFan = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuFRetract = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuFTimeZone = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep67 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuSetRetracement = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGannFan = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAddHorzLine = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuQuadrantLines = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuRaffReg = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuRectangle = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSolidRect = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOutlineRect = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSpeedLines = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuTirone = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuTrendLine = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAddLineStudy = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuAddSym = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAddBMP = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep38 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuAddText = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep39 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuRightDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep70 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuDrawingColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep71 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuDisplayTitles = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuChart = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuWickWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep50 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuMainSeriesColors = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuUpTickCol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuDownTickCol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuWickColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep84 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuBestAskColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBestBidColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuTrdLineColor = new System.Windows.Forms.ToolStripMenuItem();
            this.avgOpenFillPriceLineColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep85 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuTradeTickerColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep86 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuBuyOrderColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSellOrderColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuVolUpDownCol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep75 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuHideMainSeries = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuHideVolume = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuVolType = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuVolCon = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuVolExch = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep76 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnu3D = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOHLC = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep51 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuReset = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSet = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep54 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuShowFills = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuShowOrders = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuHideFillPrice = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuHideOrderPrice = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOrderStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOrdSolid = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOrdDot = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOrdDash = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOrdDashDot = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep87 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuShowAsk = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuShowBid = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuShowTrd = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuShowAOFP = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep65 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuLinear = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSemiLog = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuStyles = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBarStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBarStyleStd = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBarStyleCandle = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuShowWideCandle = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuUpDownCol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuData = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGetMax = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGetMin = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep27 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuGetSeriesValue = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSetSeriesValue = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep28 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuGetIndValue = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuGetAllSeriesNames = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep29 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuAddCustInd = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAddIndicatorSec = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAroons = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuChalkin = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuFractals = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuIndexes = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuLinearRegressionSec = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuMACD = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuMoneyFlow = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuMovement = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOscillators = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPriceSec = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuROC = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuVotatility = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuVolume = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuWilliams = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep52 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuMiscellaneousSec = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAddIndicatorOvr = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBands = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuMovingAverages = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuLinearRegression = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPrice = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep53 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuMiscellaneous = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuDarwas = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuScaleDecimals = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPrecision1 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPrecision2 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPrecision3 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPrecision4 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuShowRecForX = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuEditLeftClickBox = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep26 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuVolumeChart = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuThirdParty = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuEOTPro = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuTRIND = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oPnlRight = new PanelWithBorder();
            this.PRI_oPnlAccount = new System.Windows.Forms.Panel();
            this.PRI_oMnuSep23 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oPnlChartTool2 = new PanelWithBorder();
            this.PRI_oLblRightEdge = new System.Windows.Forms.Label();
            this.PRI_oMnuChartTool = new System.Windows.Forms.ToolStrip();
            this.PRI_oMnuChartType = new System.Windows.Forms.ToolStripDropDownButton();
            this.PRI_oMnuWeeklyBars = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuDailyBars = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuHourlyBars = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuMinuteBars = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSecondBars = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuTimeChart = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuStyleSep = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuRangeBars = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuTickBars = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuVolumeBars = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oTsDiv11 = new System.Windows.Forms.ToolStripLabel();
            this.PRI_oMnuPriceStyle = new System.Windows.Forms.ToolStripDropDownButton();
            this.PRI_oMnuEquiVol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuEquiVolShadow = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBars = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuCandlesticks = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuCandleVol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuHeikinAshi = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuKagi = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPointFigure = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuRenko = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuThreeLineBreak = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oTsDiv1 = new System.Windows.Forms.ToolStripLabel();
            this.PRI_oMnuOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.PRI_oMnuDiv14 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oTsDiv2 = new System.Windows.Forms.ToolStripLabel();
            this.PRI_oMnuPeriod = new System.Windows.Forms.ToolStripDropDownButton();
            this.PRI_oMnuDiv2 = new System.Windows.Forms.ToolStripLabel();
            this.PRI_oMnuLookBack = new System.Windows.Forms.ToolStripDropDownButton();
            this.PRI_oTsDiv12 = new System.Windows.Forms.ToolStripLabel();
            this.PRI_oLblVol = new System.Windows.Forms.Label();
            this.PRI_oLblNetChange = new System.Windows.Forms.Label();
            this.PRI_oPnlChartTool = new System.Windows.Forms.Panel();
            this.PRI_oFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.PRI_oTsDiv3 = new System.Windows.Forms.Label();
            this.PRI_oPnlScaleType = new PanelWithBorder();
            this.PRI_oRdSemiLog = new System.Windows.Forms.RadioButton();
            this.PRI_oRdLinear = new System.Windows.Forms.RadioButton();
            this.PRI_oTsDiv4 = new System.Windows.Forms.Label();
            this.PRI_oTsDiv5 = new System.Windows.Forms.Label();
            this.PRI_oTsDiv6 = new System.Windows.Forms.Label();
            this.PRI_oTmFilter = new TimeFilterControl();
            this.PRI_oPnlInterval = new PanelWithBorder();
            this.PRI_oLblMax = new LinkLabelEx();
            this.PRI_oNmMax = new Numeric();
            this.PRI_oChkMax = new System.Windows.Forms.CheckBox();
            this.PRI_oPnlShowTradebar = new PanelWithBorder();
            this.PRI_oChkShowTrade = new System.Windows.Forms.CheckBox();
            this.PRI_oLblMoreOptions = new LinkLabelEx();
            this.PRI_oLblParams = new LinkLabelEx();
            this.PRI_oCbBracket = new ComboBoxEx();
            this.PRI_oBnBracket = new CustomButton();
            this.PRI_oBnBracketConfig = new CustomButton();
            this.PRI_oMnuCxtChart = new ContextMenuStripEx(this.components);
            this.PRI_oMnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep55 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAlign = new MenuItemEx();
            this.PRI_oMnuBarStyle2 = new MenuItemEx();
            this.PRI_oMnuGrid2 = new MenuItemEx();
            this.PRI_oMnuScale2 = new MenuItemEx();
            this.PRI_oHzScroll = new System.Windows.Forms.HScrollBar();
            this.PRI_oPnlChart = new System.Windows.Forms.Panel();
            this.PRI_oPnlChartX = new ChartX();
            this.PRI_oPnlHour = new PanelWithBorder();
            this.PRI_oLblHour = new LinkLabelEx();
            this.PRI_oNmHour = new Numeric();
            this.PRI_oPnlVolume = new PanelWithBorder();
            this.PRI_oLblVolume = new LinkLabelEx();
            this.PRI_oNmVolume = new Numeric();
            this.PRI_oPnlTicks = new PanelWithBorder();
            this.PRI_oLblTicks = new LinkLabelEx();
            this.PRI_oNmTicks = new Numeric();
            this.PRI_oPnlRange = new PanelWithBorder();
            this.PRI_oLblRange = new LinkLabelEx();
            this.PRI_oNmRange = new Numeric();
            this.PRI_oPnlHideEmptyBars = new PanelWithBorder();
            this.PRI_oChkHideEmptyBars = new System.Windows.Forms.CheckBox();
            this.PRI_oPnlFilter = new PanelWithBorder();
            this.PRI_oPnlPriceHz = new PanelWithBorder();
            this.PRI_oLblPriceHz = new System.Windows.Forms.Label();
            this.PRI_oPnlPriceVt = new PanelWithBorder();
            this.PRI_oLblPriceVt = new System.Windows.Forms.Label();
            this.PRI_oPnlCrossVt = new System.Windows.Forms.Panel();
            this.PRI_oPnlCrossHz = new System.Windows.Forms.Panel();
            this.PRI_oGpQty = new System.Windows.Forms.Panel();
            this.PRI_oBn6 = new System.Windows.Forms.Button();
            this.PRI_oBn4 = new System.Windows.Forms.Button();
            this.PRI_oBn2 = new System.Windows.Forms.Button();
            this.PRI_oBn3 = new System.Windows.Forms.Button();
            this.PRI_oBnZero = new System.Windows.Forms.Button();
            this.PRI_oBnDefault = new System.Windows.Forms.Button();
            this.PRI_oNuQty = new Numeric();
            this.PRI_oBn5 = new System.Windows.Forms.Button();
            this.PRI_oBn1 = new System.Windows.Forms.Button();
            this.PRI_oLblDefQty = new System.Windows.Forms.Label();
            this.PRI_oPnlWeight = new System.Windows.Forms.Panel();
            this.PRI_oNmWeight = new Numeric();
            this.PRI_oPnlTLB = new PanelWithBorder();
            this.PRI_oLblTLBLine = new System.Windows.Forms.Label();
            this.PRI_oNmTLBLine = new Numeric();
            this.PRI_oPnlRen = new PanelWithBorder();
            this.PRI_oLblRenBox = new System.Windows.Forms.Label();
            this.PRI_oNmRenBox = new Numeric();
            this.PRI_oPnlPF = new PanelWithBorder();
            this.PRI_oLblPFRev = new System.Windows.Forms.Label();
            this.PRI_oLblPFBox = new System.Windows.Forms.Label();
            this.PRI_oNmPFBox = new Numeric();
            this.PRI_oNmPFRev = new Numeric();
            this.PRI_oPnlMinute = new PanelWithBorder();
            this.PRI_oLblMinute = new LinkLabelEx();
            this.PRI_oNmMinute = new Numeric();
            this.PRI_oPnlSecond = new PanelWithBorder();
            this.PRI_oLblSecond = new LinkLabelEx();
            this.PRI_oNmSecond = new Numeric();
            this.PRI_oPnlWeek = new PanelWithBorder();
            this.PRI_oLblWeek = new LinkLabelEx();
            this.PRI_oNmWeek = new Numeric();
            this.PRI_oPnlExpand = new System.Windows.Forms.Panel();
            this.PRI_oLblExpand = new System.Windows.Forms.Label();
            this.PRI_oNmExpand = new Numeric();
            this.PRI_oPnlKag = new PanelWithBorder();
            this.PRI_oRdKagPc = new System.Windows.Forms.RadioButton();
            this.PRI_oRdKagPt = new System.Windows.Forms.RadioButton();
            this.PRI_oNmKagRev = new TextBoxEx();
            this.PRI_oLblKagRev = new System.Windows.Forms.Label();
            this.PRI_oBnBuyMarket = new CustomButton();
            this.PRI_oBnSellMarket = new CustomButton();
            this.PRI_oPnlTrade = new PanelWithBorder();
            this.PRI_oPnlOrderButtons = new PanelWithBorder();
            this.PRI_oBnLink = new CustomButton();
            this.PRI_oBnOCO = new CustomButton();
            this.PRI_oBnSubmitOCO = new CustomButton();
            this.PRI_oPnlOCODiv = new PanelWithBorder();
            this.PRI_oBn1SellIIfT = new CustomButton();
            this.PRI_oBn1BuyIfT = new CustomButton();
            this.PRI_oBn1SellStop = new CustomButton();
            this.PRI_oBn1BuyStop = new CustomButton();
            this.PRI_oBn1SellLimit = new CustomButton();
            this.PRI_oBn1BuyLimit = new CustomButton();
            this.PRI_oBnBidBuy = new CustomButton();
            this.PRI_oPnlDiv5 = new PanelWithBorder();
            this.PRI_oPnlDiv4 = new PanelWithBorder();
            this.PRI_oPnlDiv1 = new PanelWithBorder();
            this.PRI_oPnlDiv3 = new PanelWithBorder();
            this.PRI_oPnlDiv2 = new PanelWithBorder();
            this.PRI_oBnCancelAll = new CustomButton();
            this.PRI_oBnBidSell = new CustomButton();
            this.PRI_oBnPullExit = new CustomButton();
            this.PRI_oBnReverse = new CustomButton();
            this.PRI_oBnAskBuy = new CustomButton();
            this.PRI_oBnAskSell = new CustomButton();
            this.PRI_oBnBuyTouched = new CustomButton();
            this.PRI_oBnSellTouched = new CustomButton();
            this.PRI_oBnSellStop = new CustomButton();
            this.PRI_oBnBuyLimit = new CustomButton();
            this.PRI_oBnBuyStop = new CustomButton();
            this.PRI_oBnSellLimit = new CustomButton();
            this.PRI_oLblBidPrice = new LinkLabelEx();
            this.PRI_oLblLimitPrice = new LinkLabelEx();
            this.PRI_oLblTrigPrice = new LinkLabelEx();
            this.PRI_oLblTouchPrice = new LinkLabelEx();
            this.PRI_oLblAskPrice = new LinkLabelEx();
            this.PRI_oPnlOrderTop = new PanelWithBorder();
            this.PRI_oLblQty = new LinkLabelEx();
            this.PRI_oTimer = new System.Windows.Forms.Timer(this.components);
            this.PRI_oMnuGrid = new ContextMenuStripEx(this.components);
            this.PRI_oMnuOB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPositions = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOrderFlow2 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep501 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuShowSepVol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oPnlChartCover = new System.Windows.Forms.Panel();
            this.PRI_oTmSeries = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmDownUp = new System.Windows.Forms.Timer(this.components);
            this.PRI_oCxtChart2 = new ContextMenuStripEx(this.components);
            this.PRI_oMnuShowTradebar = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAlwaysShow2 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuHideHeaders2 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep156 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuOrderFlow = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep157 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuChartColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCxt0 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuModifySeries = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuDeleteSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSeriesStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuStyleSolid = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuStyleDot = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuStyleDash = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuStyleDashDot = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSeriesWeight = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCxt1 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuStudiesAndOverlays = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCxt8 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuBuyMkt = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSellMkt = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCxt2 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuBuyLmt = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSellLmt = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCxt3 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuBuyStp = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSellStp = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCxt6 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuJoinBid = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuJoinAsk = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuJoinAskBid = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCxt4 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuBuyAsk = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSellBid = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCxt7 = new System.Windows.Forms.ToolStripSeparator();
            this.numeric2 = new Numeric();
            this.PRI_oTmTrend = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmRevPos = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmButton = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmExitPos = new System.Windows.Forms.Timer(this.components);
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            this.PRI_oPnlControls.SuspendLayout();
            this.PRI_oMnuColorTool.SuspendLayout();
            this.PRI_oPnlAccData.SuspendLayout();
            this.PRI_oPnlSymbol.SuspendLayout();
            this.PRI_oPnlMenu.SuspendLayout();
            this.PRI_oMnu.SuspendLayout();
            this.PRI_oPnlChartTool2.SuspendLayout();
            this.PRI_oMnuChartTool.SuspendLayout();
            this.PRI_oFlowLayoutPanel.SuspendLayout();
            this.PRI_oPnlScaleType.SuspendLayout();
            this.PRI_oPnlInterval.SuspendLayout();
            this.PRI_oPnlShowTradebar.SuspendLayout();
            this.PRI_oMnuCxtChart.SuspendLayout();
            this.PRI_oPnlChart.SuspendLayout();
            this.PRI_oPnlHour.SuspendLayout();
            this.PRI_oPnlVolume.SuspendLayout();
            this.PRI_oPnlTicks.SuspendLayout();
            this.PRI_oPnlRange.SuspendLayout();
            this.PRI_oPnlHideEmptyBars.SuspendLayout();
            this.PRI_oPnlFilter.SuspendLayout();
            this.PRI_oPnlPriceHz.SuspendLayout();
            this.PRI_oPnlPriceVt.SuspendLayout();
            this.PRI_oGpQty.SuspendLayout();
            this.PRI_oPnlWeight.SuspendLayout();
            this.PRI_oPnlTLB.SuspendLayout();
            this.PRI_oPnlRen.SuspendLayout();
            this.PRI_oPnlPF.SuspendLayout();
            this.PRI_oPnlMinute.SuspendLayout();
            this.PRI_oPnlSecond.SuspendLayout();
            this.PRI_oPnlWeek.SuspendLayout();
            this.PRI_oPnlExpand.SuspendLayout();
            this.PRI_oPnlKag.SuspendLayout();
            this.PRI_oPnlTrade.SuspendLayout();
            this.PRI_oPnlOrderButtons.SuspendLayout();
            this.PRI_oPnlOrderTop.SuspendLayout();
            this.PRI_oMnuGrid.SuspendLayout();
            this.PRI_oPnlChartCover.SuspendLayout();
            this.PRI_oCxtChart2.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            this.PRI_oTbSettings.Size = new System.Drawing.Size(430, 34);
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Size = new System.Drawing.Size(1222, 40);
            // 
            // PRI_oPnlToolbar
            // 
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(172, 0);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(1050, 40);
            // 
            // PRI_oPnlHeader
            // 
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(172, 40);
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 686);
            this.PRI_oSbMain.Size = new System.Drawing.Size(1222, 22);
            // 
            // PRI_oSbpText
            // 
            this.PRI_oSbpText.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpText.Width = 10;
            // 
            // PRI_oLblPBO
            // 
            this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 280);
            // 
            // PRI_oLblTPBR
            // 
            this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 279);
            // 
            // PRI_oLblSearchClose
            // 
            this.PRI_oLblSearchClose.Location = new System.Drawing.Point(-14478, 10);
            // 
            // PRI_oPnlControls
            // 
            this.PRI_oPnlControls.Angle = 90;
            this.PRI_oPnlControls.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlControls.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlControls.BackgroundImage")));
            this.PRI_oPnlControls.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlControls.BellShape = false;
            this.PRI_oPnlControls.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlControls.ContextMenuStrip = this.PRI_oMnuColorTool;
            this.PRI_oPnlControls.Controls.Add(this.PRI_oLblAcc);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oCbAccounts);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oBnSRight);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oLblMoreInfo);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oBnSLeft);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oPnlHzScrollGd);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oPnlAccData);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oLblDesc);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oPnlSymbol);
            this.PRI_oPnlControls.Controls.Add(this.textBox3);
            this.PRI_oPnlControls.Controls.Add(this.textBox2);
            this.PRI_oPnlControls.Controls.Add(this.textBox1);
            this.PRI_oPnlControls.Controls.Add(this.button1);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oPnlGrid);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oPnlMenu);
            this.PRI_oPnlControls.Cursor = System.Windows.Forms.Cursors.Default;
            this.PRI_oPnlControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlControls.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oPnlControls.ForeColor = System.Drawing.SystemColors.WindowText;
            this.PRI_oPnlControls.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.PRI_oPnlControls.GradientColor2 = System.Drawing.Color.Black;
            this.PRI_oPnlControls.Location = new System.Drawing.Point(0, 40);
            this.PRI_oPnlControls.ManualRepaint = false;
            this.PRI_oPnlControls.Name = "PRI_oPnlControls";
            this.PRI_oPnlControls.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oPnlControls.Size = new System.Drawing.Size(1222, 137);
            this.PRI_oPnlControls.TabIndex = 1;
            this.PRI_oPnlControls.TabStop = true;
            // 
            // PRI_oMnuColorTool
            // 
            this.PRI_oMnuColorTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuColor});
            this.PRI_oMnuColorTool.Name = "PRI_oMnuColorTool";
            this.PRI_oMnuColorTool.Size = new System.Drawing.Size(104, 26);
            this.PRI_oMnuColorTool.Opening += new System.ComponentModel.CancelEventHandler(this.MnuColorToolOpening);
            // 
            // PRI_oMnuColor
            // 
            this.PRI_oMnuColor.Name = "PRI_oMnuColor";
            this.PRI_oMnuColor.Size = new System.Drawing.Size(103, 22);
            this.PRI_oMnuColor.Text = "Color";
            this.PRI_oMnuColor.Click += new System.EventHandler(this.MnuColorClick);
            // 
            // PRI_oLblAcc
            // 
            this.PRI_oLblAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oLblAcc.AutoSize = true;
            this.PRI_oLblAcc.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblAcc.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblAcc.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblAcc.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblAcc.LinkColor = System.Drawing.Color.White;
            this.PRI_oLblAcc.Location = new System.Drawing.Point(1166, 1);
            this.PRI_oLblAcc.Name = "PRI_oLblAcc";
            this.PRI_oLblAcc.ShowFocusRect = true;
            this.PRI_oLblAcc.Size = new System.Drawing.Size(54, 18);
            this.PRI_oLblAcc.TabIndex = 1;
            this.PRI_oLblAcc.TabStop = true;
            this.PRI_oLblAcc.Tag2 = null;
            this.PRI_oLblAcc.Text = "Account";
            this.PRI_oLblAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PRI_oLblAcc.UseMnemonic = false;
            this.PRI_oLblAcc.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oLblAcc.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblAccOnEnterPressed);
            this.PRI_oLblAcc.MouseEnter += new System.EventHandler(this.LblAccountMouseEnter);
            this.PRI_oLblAcc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblAccMouseUp);
            // 
            // PRI_oCbAccounts
            // 
            this.PRI_oCbAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oCbAccounts.AutoDropDown = true;
            this.PRI_oCbAccounts.BackColor = System.Drawing.Color.White;
            this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oCbAccounts.IsNullable = false;
            this.PRI_oCbAccounts.Location = new System.Drawing.Point(1035, 1);
            this.PRI_oCbAccounts.MaxDropDownItems = 16;
            this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
            this.PRI_oCbAccounts.Size = new System.Drawing.Size(180, 24);
            this.PRI_oCbAccounts.Sorted = true;
            this.PRI_oCbAccounts.TabIndex = 0;
            this.PRI_oCbAccounts.Tag2 = null;
            this.PRI_oCbAccounts.Visible = false;
            this.PRI_oCbAccounts.OnDropDownClosed += new System.EventHandler(this.OnCbAccountClosed);
            this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccountCommitted);
            this.PRI_oCbAccounts.Leave += new System.EventHandler(this.CbAccountLeave);
            // 
            // PRI_oBnSRight
            // 
            this.PRI_oBnSRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnSRight.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.PRI_oBnSRight.Location = new System.Drawing.Point(1017, 103);
            this.PRI_oBnSRight.Name = "PRI_oBnSRight";
            this.PRI_oBnSRight.Size = new System.Drawing.Size(20, 16);
            this.PRI_oBnSRight.TabIndex = 130;
            this.PRI_oBnSRight.UseVisualStyleBackColor = true;
            this.PRI_oBnSRight.Visible = false;
            this.PRI_oBnSRight.Click += new System.EventHandler(this.BnSRightClick);
            this.PRI_oBnSRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnSRightMouseDown);
            this.PRI_oBnSRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnSMouseUp);
            // 
            // PRI_oLblMoreInfo
            // 
            this.PRI_oLblMoreInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oLblMoreInfo.AutoSize = true;
            this.PRI_oLblMoreInfo.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMoreInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblMoreInfo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblMoreInfo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblMoreInfo.LinkColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblMoreInfo.Location = new System.Drawing.Point(1038, 23);
            this.PRI_oLblMoreInfo.Name = "PRI_oLblMoreInfo";
            this.PRI_oLblMoreInfo.ShowFocusRect = true;
            this.PRI_oLblMoreInfo.Size = new System.Drawing.Size(183, 16);
            this.PRI_oLblMoreInfo.TabIndex = 131;
            this.PRI_oLblMoreInfo.TabStop = true;
            this.PRI_oLblMoreInfo.Tag2 = null;
            this.PRI_oLblMoreInfo.Text = "Hide Market Data && Account Info";
            this.PRI_oLblMoreInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PRI_oLblMoreInfo.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblMoreInfo.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblMoreInfoEnterPressed);
            this.PRI_oLblMoreInfo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblMoreInfoMouseUp);
            // 
            // PRI_oBnSLeft
            // 
            this.PRI_oBnSLeft.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.PRI_oBnSLeft.Location = new System.Drawing.Point(4, 103);
            this.PRI_oBnSLeft.Name = "PRI_oBnSLeft";
            this.PRI_oBnSLeft.Size = new System.Drawing.Size(20, 16);
            this.PRI_oBnSLeft.TabIndex = 124;
            this.PRI_oBnSLeft.UseVisualStyleBackColor = true;
            this.PRI_oBnSLeft.Visible = false;
            this.PRI_oBnSLeft.Click += new System.EventHandler(this.BnSLeftClick);
            this.PRI_oBnSLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnSLeftMouseDown);
            this.PRI_oBnSLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnSMouseUp);
            // 
            // PRI_oPnlHzScrollGd
            // 
            this.PRI_oPnlHzScrollGd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlHzScrollGd.Angle = 180;
            this.PRI_oPnlHzScrollGd.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlHzScrollGd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlHzScrollGd.BackgroundImage")));
            this.PRI_oPnlHzScrollGd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlHzScrollGd.BellShape = true;
            this.PRI_oPnlHzScrollGd.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlHzScrollGd.ForeColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlHzScrollGd.GradientColor1 = System.Drawing.Color.Transparent;
            this.PRI_oPnlHzScrollGd.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.PRI_oPnlHzScrollGd.Location = new System.Drawing.Point(19, 111);
            this.PRI_oPnlHzScrollGd.ManualRepaint = false;
            this.PRI_oPnlHzScrollGd.Name = "PRI_oPnlHzScrollGd";
            this.PRI_oPnlHzScrollGd.Size = new System.Drawing.Size(1003, 1);
            this.PRI_oPnlHzScrollGd.TabIndex = 122;
            this.PRI_oPnlHzScrollGd.Visible = false;
            // 
            // PRI_oPnlAccData
            // 
            this.PRI_oPnlAccData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlAccData.Angle = 90;
            this.PRI_oPnlAccData.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlAccData.BellShape = false;
            this.PRI_oPnlAccData.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblAvgPriceC);
            this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblBalance);
            this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblPositionC);
            this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblPNLC);
            this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblPosition);
            this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblAvgPrice);
            this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblPNL);
            this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblBuyingPower);
            this.PRI_oPnlAccData.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlAccData.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlAccData.Location = new System.Drawing.Point(1038, 40);
            this.PRI_oPnlAccData.ManualRepaint = false;
            this.PRI_oPnlAccData.Name = "PRI_oPnlAccData";
            this.PRI_oPnlAccData.Size = new System.Drawing.Size(181, 96);
            this.PRI_oPnlAccData.TabIndex = 121;
            this.PRI_oPnlAccData.Visible = false;
            // 
            // PRI_oLblAvgPriceC
            // 
            this.PRI_oLblAvgPriceC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblAvgPriceC.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblAvgPriceC.Location = new System.Drawing.Point(7, 47);
            this.PRI_oLblAvgPriceC.Name = "PRI_oLblAvgPriceC";
            this.PRI_oLblAvgPriceC.Size = new System.Drawing.Size(80, 32);
            this.PRI_oLblAvgPriceC.TabIndex = 12;
            this.PRI_oLblAvgPriceC.Text = "Avg Open Fill Price";
            this.PRI_oLblAvgPriceC.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // PRI_oLblBalance
            // 
            this.PRI_oLblBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblBalance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblBalance.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblBalance.Location = new System.Drawing.Point(95, 47);
            this.PRI_oLblBalance.Name = "PRI_oLblBalance";
            this.PRI_oLblBalance.Size = new System.Drawing.Size(80, 32);
            this.PRI_oLblBalance.TabIndex = 23;
            this.PRI_oLblBalance.Text = "Account Balance";
            this.PRI_oLblBalance.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.PRI_oLblBalance.Click += new System.EventHandler(this.LblBalanceClick);
            // 
            // PRI_oLblPositionC
            // 
            this.PRI_oLblPositionC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblPositionC.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblPositionC.Location = new System.Drawing.Point(40, -1);
            this.PRI_oLblPositionC.Name = "PRI_oLblPositionC";
            this.PRI_oLblPositionC.Size = new System.Drawing.Size(47, 32);
            this.PRI_oLblPositionC.TabIndex = 2;
            this.PRI_oLblPositionC.Text = "Position";
            this.PRI_oLblPositionC.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // PRI_oLblPNLC
            // 
            this.PRI_oLblPNLC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblPNLC.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblPNLC.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblPNLC.Location = new System.Drawing.Point(95, -1);
            this.PRI_oLblPNLC.Name = "PRI_oLblPNLC";
            this.PRI_oLblPNLC.Size = new System.Drawing.Size(80, 32);
            this.PRI_oLblPNLC.TabIndex = 4;
            this.PRI_oLblPNLC.Text = "Total P&L";
            this.PRI_oLblPNLC.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.PRI_oLblPNLC.UseMnemonic = false;
            this.PRI_oLblPNLC.Click += new System.EventHandler(this.LblPNLClick);
            // 
            // PRI_oLblPosition
            // 
            this.PRI_oLblPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblPosition.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblPosition.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblPosition.Location = new System.Drawing.Point(29, 31);
            this.PRI_oLblPosition.Name = "PRI_oLblPosition";
            this.PRI_oLblPosition.Size = new System.Drawing.Size(58, 16);
            this.PRI_oLblPosition.TabIndex = 21;
            this.PRI_oLblPosition.Text = "11";
            this.PRI_oLblPosition.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PRI_oLblAvgPrice
            // 
            this.PRI_oLblAvgPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblAvgPrice.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblAvgPrice.ForeColor = System.Drawing.Color.Blue;
            this.PRI_oLblAvgPrice.Location = new System.Drawing.Point(-3, 79);
            this.PRI_oLblAvgPrice.Name = "PRI_oLblAvgPrice";
            this.PRI_oLblAvgPrice.Size = new System.Drawing.Size(90, 16);
            this.PRI_oLblAvgPrice.TabIndex = 22;
            this.PRI_oLblAvgPrice.Text = "11";
            this.PRI_oLblAvgPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PRI_oLblPNL
            // 
            this.PRI_oLblPNL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblPNL.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblPNL.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblPNL.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblPNL.Location = new System.Drawing.Point(95, 31);
            this.PRI_oLblPNL.Name = "PRI_oLblPNL";
            this.PRI_oLblPNL.Size = new System.Drawing.Size(80, 16);
            this.PRI_oLblPNL.TabIndex = 20;
            this.PRI_oLblPNL.Text = "11";
            this.PRI_oLblPNL.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PRI_oLblBuyingPower
            // 
            this.PRI_oLblBuyingPower.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblBuyingPower.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblBuyingPower.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblBuyingPower.Location = new System.Drawing.Point(93, 79);
            this.PRI_oLblBuyingPower.Name = "PRI_oLblBuyingPower";
            this.PRI_oLblBuyingPower.Size = new System.Drawing.Size(82, 16);
            this.PRI_oLblBuyingPower.TabIndex = 22;
            this.PRI_oLblBuyingPower.Text = "11";
            this.PRI_oLblBuyingPower.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PRI_oLblDesc
            // 
            this.PRI_oLblDesc.AutoSize = true;
            this.PRI_oLblDesc.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblDesc.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblDesc.Location = new System.Drawing.Point(236, 22);
            this.PRI_oLblDesc.Name = "PRI_oLblDesc";
            this.PRI_oLblDesc.Size = new System.Drawing.Size(0, 18);
            this.PRI_oLblDesc.TabIndex = 0;
            this.PRI_oLblDesc.UseMnemonic = false;
            // 
            // PRI_oPnlSymbol
            // 
            this.PRI_oPnlSymbol.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlSymbol.Controls.Add(this.PRI_oTxtSymbol);
            this.PRI_oPnlSymbol.Location = new System.Drawing.Point(12, 22);
            this.PRI_oPnlSymbol.Name = "PRI_oPnlSymbol";
            this.PRI_oPnlSymbol.Size = new System.Drawing.Size(250, 20);
            this.PRI_oPnlSymbol.TabIndex = 0;
            this.PRI_oPnlSymbol.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlSymbolCover_Paint);
            // 
            // PRI_oTxtSymbol
            // 
            this.PRI_oTxtSymbol.BackAlpha = 0;
            this.PRI_oTxtSymbol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PRI_oTxtSymbol.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oTxtSymbol.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtSymbol.ForeColor = System.Drawing.Color.White;
            this.PRI_oTxtSymbol.Location = new System.Drawing.Point(0, 0);
            this.PRI_oTxtSymbol.Multiline = true;
            this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
            this.PRI_oTxtSymbol.SelectAllOnEnter = false;
            this.PRI_oTxtSymbol.Size = new System.Drawing.Size(250, 20);
            this.PRI_oTxtSymbol.TabIndex = 0;
            this.PRI_oTxtSymbol.Tag = "";
            this.PRI_oTxtSymbol.TextChanged += new System.EventHandler(this.TxtSymbolTextChanged);
            this.PRI_oTxtSymbol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtSymbolKeyDown);
            this.PRI_oTxtSymbol.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TxtSymbolMouseDown);
            this.PRI_oTxtSymbol.Validated += new System.EventHandler(this.TxtSym_Validated);
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(852, 140);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(41, 20);
            this.textBox3.TabIndex = 115;
            this.textBox3.Visible = false;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(805, 140);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(41, 20);
            this.textBox2.TabIndex = 114;
            this.textBox2.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(660, 140);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(62, 20);
            this.textBox1.TabIndex = 113;
            this.textBox1.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(728, 139);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 112;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlGrid.Angle = 90;
            this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlGrid.BellShape = false;
            this.PRI_oPnlGrid.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(4, 45);
            this.PRI_oPnlGrid.ManualRepaint = false;
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(1031, 79);
            this.PRI_oPnlGrid.TabIndex = 124;

            InitializeComponentPart2();

            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }

        #endregion
    }
}

#pragma warning restore 1591
