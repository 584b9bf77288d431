/*
 * Builds the main MDI window's menus, status bars, timers and event wiring, with most menu items
 * hidden at start.
 */
using com.prideren.omne.ose;

namespace com.welteno.gallero {

    public partial class MainFrame : KeyForm, RqCb 
    {
        /// <summary>
        /// Layout stays suspended until every control is set, then resumes once.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrame));
            this.PRI_oMnuMain = new System.Windows.Forms.MainMenu(this.components);
            this.PRI_oMnuFile = new MenuItemEx();
            this.PRI_oMnuLogin = new MenuItemEx();
            this.PRI_oMnuLogout = new MenuItemEx();
            this.PRI_oMnuSeparator3 = new MenuItemEx();
            this.PRI_oMnuActualOrders = new MenuItemEx();
            this.PRI_oMnuPerformanceAnalysis = new MenuItemEx();
            this.PRI_oMnuPerformance = new MenuItemEx();
            this.PRI_oMnuPerformanceHistory = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuFillHistory = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuQuoteBoard = new MenuItemEx();
            this.PRI_oMnuOrderBook = new MenuItemEx();
            this.PRI_oMnuDripOrders2 = new MenuItemEx();
            this.PRI_oMnuRMSMain = new MenuItemEx();
            this.PRI_oMnuOrderHistory = new MenuItemEx();
            this.PRI_oMnuEquityOptions = new MenuItemEx();
            this.PRI_oMnuOptionsBoard = new MenuItemEx();
            this.PRI_oMnuBinaryContracts = new MenuItemEx();
            this.PRI_oMnuCustomStrategies = new MenuItemEx();
            this.PRI_oMnuStrategyBoard = new MenuItemEx();
            this.PRI_oMnuEquityStrategy = new MenuItemEx();
            this.PRI_oMnuSyntheticBoard = new MenuItemEx();
            this.PRI_oMnuTradeHis = new MenuItemEx();
            this.PRI_oMnuChart = new MenuItemEx();
            this.PRI_oMnuIndexes = new MenuItemEx();
            this.PRI_oMnuWidgets = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuTradeCopier = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuOrderFlow = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSeparator0 = new MenuItemEx();
            this.PRI_oMnuProfile = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuEntitlements = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuAgreements = new MenuItemEx();
            this.PRI_oMnuChangePassword = new MenuItemEx();
            this.PRI_oMnuSeparator1 = new MenuItemEx();
            this.PRI_oMnuSaveSettings = new MenuItemEx();
            this.PRI_oMnuToFile = new MenuItemEx();
            this.PRI_oMnuToNetwork = new MenuItemEx();
            this.PRI_oMnuRetrieveSettings = new MenuItemEx();
            this.PRI_oMnuFromFile = new MenuItemEx();
            this.PRI_oMnuFromNetwork = new MenuItemEx();
            this.PRI_oMnuRetrieveWindow = new MenuItemEx();
            this.PRI_oMnuSep2 = new MenuItemEx();
            this.PRI_oMnuAllowPlugins = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSepPlugins = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSep32 = new MenuItemEx();
            this.PRI_oMnuUpdate = new MenuItemEx();
            this.PRI_oMnuSep35 = new MenuItemEx();
            this.PRI_oMnuExit = new MenuItemEx();
            this.PRI_oMnuAdministration = new MenuItemEx();
            this.PRI_oMnuManualFills = new MenuItemEx();
            this.PRI_oMnuSep30 = new MenuItemEx();
            this.PRI_oMnuManualCancel = new MenuItemEx();
            this.PRI_oMnuSep31 = new MenuItemEx();
            this.PRI_oMnuSetAutoLiq = new MenuItemEx();
            this.PRI_oMnuSep40 = new MenuItemEx();
            this.PRI_oMnuSendMessage = new MenuItemEx();
            this.PRI_oMnuTrade = new MenuItemEx();
            this.PRI_oMnuPlaceOrder = new MenuItemEx();
            this.PRI_oMnuSep1 = new MenuItemEx();
            this.PRI_oMnuEZPlaceOrder = new MenuItemEx();
            this.PRI_oMnuSep21 = new MenuItemEx();
            this.PRI_oMnuDripOrders = new MenuItemEx();
            this.PRI_oMnuSep26 = new MenuItemEx();
            this.PRI_oMnuMktMaker = new MenuItemEx();
            this.PRI_oMnuSep39 = new MenuItemEx();
            this.PRI_oMnuTASOrder = new MenuItemEx();
            this.PRI_oMnuSep75 = new MenuItemEx();
            this.PRI_oMnuAddSymbol = new MenuItemEx();
            this.PRI_oMnuSep27 = new MenuItemEx();
            this.PRI_oMnuEasyToBorrow = new MenuItemEx();
            this.PRI_oMnuSep50 = new MenuItemEx();
            this.PRI_oMnuRestricted = new MenuItemEx();
            this.PRI_oMnuSep24 = new MenuItemEx();
            this.PRI_oMnuCommSt = new MenuItemEx();
            this.PRI_oMnuSep25 = new MenuItemEx();
            this.PRI_oMnuMarginRates = new MenuItemEx();
            this.PRI_oMnuSep33 = new MenuItemEx();
            this.PRI_oMnuThirdParty = new MenuItemEx();
            this.PRI_oMnuWindow = new MenuItemEx();
            this.PRI_oMnuTileHorizontal = new MenuItemEx();
            this.PRI_oMnuTileVertical = new MenuItemEx();
            this.PRI_oMnuCascade = new MenuItemEx();
            this.PRI_oMnuSeparator2 = new MenuItemEx();
            this.PRI_oMniExceptionWatch = new MenuItemEx();
            this.PRI_oMnuLogFolder = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuLogFile = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuConsole = new MenuItemEx();
            this.PRI_oMnuLog = new MenuItemEx();
            this.PRI_oMnuChannelInfo = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuChartDebug = new MenuItemEx();
            this.PRI_oMnuChartDev = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuConnectionStats = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuCompareMD = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuAlertHistory = new MenuItemEx();
            this.PRI_oMnuFillTrap = new MenuItemEx();
            this.PRI_oMnuOptions = new MenuItemEx();
            this.PRI_oMnuLaunchBar = new MenuItemEx();
            this.PRI_oMniSep4 = new MenuItemEx();
            this.PRI_oMniMinimizeAll = new MenuItemEx();
            this.PRI_oMniMaximizeAll = new MenuItemEx();
            this.PRI_oMniRestoreAll = new MenuItemEx();
            this.PRI_oMniSep5 = new MenuItemEx();
            this.PRI_oMnuTileHz = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuTileVt = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuTileCas = new System.Windows.Forms.MenuItem();
            this.PRI_oMniSep52 = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuRestoreAllWindows = new System.Windows.Forms.MenuItem();
            this.PRI_oMniSep51 = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuCloseAll = new MenuItemEx();
            this.PRI_oMnuHelp = new MenuItemEx();
            this.PRI_oMnuGuide = new MenuItemEx();
            this.PRI_oMnuGuidePro = new MenuItemEx();
            this.PRI_oMnuHowTo = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuGuideExcel = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSep3 = new MenuItemEx();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuTickerTocker = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuBlog = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSep44 = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuTimeConvertor = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSep45 = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSyncTime = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSyncTimeAuto = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSep146 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSep46 = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuAbout = new MenuItemEx();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.MnuSwitchTransport = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new MenuItemEx();
            this.menuItem2 = new MenuItemEx();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.PRI_oSbMain = new ProgressStatus();
            this.PRI_oSbpOrder = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpRMS = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpBRD = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpHIS = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpDiv1 = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpText = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpDiv2 = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpRates1 = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpRates2 = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpRates3 = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oIm = new System.Windows.Forms.ImageList(this.components);
            this.PRI_oPnlBackGround = new System.Windows.Forms.Panel();
            this.PRI_oTmStatus = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTm = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmOmne = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmResize = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmUpdate = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmRMSWarning = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmDisconn = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTs = new StatusStripEx();
            this.PRI_oTsOrder = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsRMS = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsPrice = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsHistory = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsInfo = new ToolStripStatusLabelEx();
            this.PRI_oTsMemory = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsBuffer = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsRate1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsRate2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsRate3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oLblPBO = new System.Windows.Forms.Label();
            this.PRI_oLblTPBR = new System.Windows.Forms.Label();
            this.PRI_oTmBM = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRates1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRates2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRates3)).BeginInit();
            this.PRI_oTs.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oMnuMain
            // 
            this.PRI_oMnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuFile,
            this.PRI_oMnuAdministration,
            this.PRI_oMnuTrade,
            this.PRI_oMnuWindow,
            this.PRI_oMnuHelp,
            this.menuItem1});
            // 
            // PRI_oMnuFile
            // 
            this.PRI_oMnuFile.AccessibleDescription = null;
            this.PRI_oMnuFile.Index = 0;
            this.PRI_oMnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuLogin,
            this.PRI_oMnuLogout,
            this.PRI_oMnuSeparator3,
            this.PRI_oMnuActualOrders,
            this.PRI_oMnuPerformanceAnalysis,
            this.PRI_oMnuPerformance,
            this.PRI_oMnuPerformanceHistory,
            this.PRI_oMnuFillHistory,
            this.PRI_oMnuQuoteBoard,
            this.PRI_oMnuOrderBook,
            this.PRI_oMnuDripOrders2,
            this.PRI_oMnuRMSMain,
            this.PRI_oMnuOrderHistory,
            this.PRI_oMnuEquityOptions,
            this.PRI_oMnuOptionsBoard,
            this.PRI_oMnuBinaryContracts,
            this.PRI_oMnuCustomStrategies,
            this.PRI_oMnuStrategyBoard,
            this.PRI_oMnuEquityStrategy,
            this.PRI_oMnuSyntheticBoard,
            this.PRI_oMnuTradeHis,
            this.PRI_oMnuChart,
            this.PRI_oMnuIndexes,
            this.PRI_oMnuWidgets,
            this.PRI_oMnuTradeCopier,
            this.PRI_oMnuOrderFlow,
            this.PRI_oMnuSeparator0,
            this.PRI_oMnuProfile,
            this.PRI_oMnuEntitlements,
            this.PRI_oMnuAgreements,
            this.PRI_oMnuChangePassword,
            this.PRI_oMnuSeparator1,
            this.PRI_oMnuSaveSettings,
            this.PRI_oMnuRetrieveSettings,
            this.PRI_oMnuRetrieveWindow,
            this.PRI_oMnuSep2,
            this.PRI_oMnuAllowPlugins,
            this.PRI_oMnuSepPlugins,
            this.PRI_oMnuSep32,
            this.PRI_oMnuUpdate,
            this.PRI_oMnuSep35,
            this.PRI_oMnuExit});
            this.PRI_oMnuFile.Text = "&File";
            this.PRI_oMnuFile.Popup += new System.EventHandler(this.MnuFilePopup);
            // 
            // PRI_oMnuLogin
            // 
            this.PRI_oMnuLogin.AccessibleDescription = null;
            this.PRI_oMnuLogin.Index = 0;
            this.PRI_oMnuLogin.Text = "&Login";
            this.PRI_oMnuLogin.Click += new System.EventHandler(this.mnuLoginClick);
            // 
            // PRI_oMnuLogout
            // 
            this.PRI_oMnuLogout.AccessibleDescription = null;
            this.PRI_oMnuLogout.Index = 1;
            this.PRI_oMnuLogout.Text = "L&ogout";
            this.PRI_oMnuLogout.Visible = false;
            this.PRI_oMnuLogout.Click += new System.EventHandler(this.MnuLogoutClick);
            // 
            // PRI_oMnuSeparator3
            // 
            this.PRI_oMnuSeparator3.AccessibleDescription = null;
            this.PRI_oMnuSeparator3.Index = 2;
            this.PRI_oMnuSeparator3.Text = "-";
            this.PRI_oMnuSeparator3.Visible = false;
            // 
            // PRI_oMnuActualOrders
            // 
            this.PRI_oMnuActualOrders.AccessibleDescription = null;
            this.PRI_oMnuActualOrders.Index = 3;
            this.PRI_oMnuActualOrders.Text = "&Recent Orders";
            this.PRI_oMnuActualOrders.Visible = false;
            this.PRI_oMnuActualOrders.Click += new System.EventHandler(this.MnuActualOrdersClick);
            // 
            // PRI_oMnuPerformanceAnalysis
            // 
            this.PRI_oMnuPerformanceAnalysis.AccessibleDescription = null;
            this.PRI_oMnuPerformanceAnalysis.Index = 4;
            this.PRI_oMnuPerformanceAnalysis.Text = "&Positions";
            this.PRI_oMnuPerformanceAnalysis.Visible = false;
            this.PRI_oMnuPerformanceAnalysis.Click += new System.EventHandler(this.MnuPerformanceAnalysisClick);
            // 
            // PRI_oMnuPerformance
            // 
            this.PRI_oMnuPerformance.AccessibleDescription = null;
            this.PRI_oMnuPerformance.Index = 5;
            this.PRI_oMnuPerformance.Text = "&Performance";
            this.PRI_oMnuPerformance.Visible = false;
            this.PRI_oMnuPerformance.Click += new System.EventHandler(this.MnuPerformanceClick);
            // 
            // PRI_oMnuPerformanceHistory
            // 
            this.PRI_oMnuPerformanceHistory.Index = 6;
            this.PRI_oMnuPerformanceHistory.Text = "&Performance History";
            this.PRI_oMnuPerformanceHistory.Visible = false;
            this.PRI_oMnuPerformanceHistory.Click += new System.EventHandler(this.MnuPerformanceHistoryClick);
            // 
            // PRI_oMnuFillHistory
            // 
            this.PRI_oMnuFillHistory.Index = 7;
            this.PRI_oMnuFillHistory.Text = "&Fill History";
            this.PRI_oMnuFillHistory.Visible = false;
            this.PRI_oMnuFillHistory.Click += new System.EventHandler(this.MnuFillHistoryClick);
            // 
            // PRI_oMnuQuoteBoard
            // 
            this.PRI_oMnuQuoteBoard.AccessibleDescription = null;
            this.PRI_oMnuQuoteBoard.Index = 8;
            this.PRI_oMnuQuoteBoard.Text = "&Quote Board";
            this.PRI_oMnuQuoteBoard.Visible = false;
            this.PRI_oMnuQuoteBoard.Click += new System.EventHandler(this.MnuQuoteBoardClick);
            // 
            // PRI_oMnuOrderBook
            // 
            this.PRI_oMnuOrderBook.AccessibleDescription = null;
            this.PRI_oMnuOrderBook.Index = 9;
            this.PRI_oMnuOrderBook.Text = "Order &Book";
            this.PRI_oMnuOrderBook.Visible = false;
            this.PRI_oMnuOrderBook.Click += new System.EventHandler(this.MnuOrderBookClick);
            // 
            // PRI_oMnuDripOrders2
            // 
            this.PRI_oMnuDripOrders2.AccessibleDescription = null;
            this.PRI_oMnuDripOrders2.Index = 10;
            this.PRI_oMnuDripOrders2.Text = "Drip Orders";
            this.PRI_oMnuDripOrders2.Visible = false;
            this.PRI_oMnuDripOrders2.Click += new System.EventHandler(this.MnuDripOrdersClick);
            // 
            // PRI_oMnuRMSMain
            // 
            this.PRI_oMnuRMSMain.AccessibleDescription = null;
            this.PRI_oMnuRMSMain.Index = 11;
            this.PRI_oMnuRMSMain.Text = "&RMS";
            this.PRI_oMnuRMSMain.Visible = false;
            this.PRI_oMnuRMSMain.Click += new System.EventHandler(this.MnuRMSClick);
            // 
            // PRI_oMnuOrderHistory
            // 
            this.PRI_oMnuOrderHistory.AccessibleDescription = null;
            this.PRI_oMnuOrderHistory.Index = 12;
            this.PRI_oMnuOrderHistory.Text = "&Order History";
            this.PRI_oMnuOrderHistory.Visible = false;
            this.PRI_oMnuOrderHistory.Click += new System.EventHandler(this.MnuOrderHistoryClick);
            // 
            // PRI_oMnuEquityOptions
            // 
            this.PRI_oMnuEquityOptions.AccessibleDescription = null;
            this.PRI_oMnuEquityOptions.Index = 13;
            this.PRI_oMnuEquityOptions.Text = "Options Board";
            this.PRI_oMnuEquityOptions.Visible = false;
            this.PRI_oMnuEquityOptions.Click += new System.EventHandler(this.MnuEquityOptionsClick);
            // 
            // PRI_oMnuOptionsBoard
            // 
            this.PRI_oMnuOptionsBoard.AccessibleDescription = null;
            this.PRI_oMnuOptionsBoard.Index = 14;
            this.PRI_oMnuOptionsBoard.Text = "&Future Options";
            this.PRI_oMnuOptionsBoard.Visible = false;
            this.PRI_oMnuOptionsBoard.Click += new System.EventHandler(this.MnuOptionsBoardClick);
            // 
            // PRI_oMnuBinaryContracts
            // 
            this.PRI_oMnuBinaryContracts.AccessibleDescription = null;
            this.PRI_oMnuBinaryContracts.Index = 15;
            this.PRI_oMnuBinaryContracts.Text = "&Binary Contracts";
            this.PRI_oMnuBinaryContracts.Click += new System.EventHandler(this.MnuBinaryContractsClick);
            // 
            // PRI_oMnuCustomStrategies
            // 
            this.PRI_oMnuCustomStrategies.AccessibleDescription = null;
            this.PRI_oMnuCustomStrategies.Index = 16;
            this.PRI_oMnuCustomStrategies.Text = "User Defined Option Strategies";
            this.PRI_oMnuCustomStrategies.Visible = false;
            this.PRI_oMnuCustomStrategies.Click += new System.EventHandler(this.MnuCustomStrategiesClick);
            // 
            // PRI_oMnuStrategyBoard
            // 
            this.PRI_oMnuStrategyBoard.AccessibleDescription = null;
            this.PRI_oMnuStrategyBoard.Index = 17;
            this.PRI_oMnuStrategyBoard.Text = "&Future Strategies";
            this.PRI_oMnuStrategyBoard.Visible = false;
            this.PRI_oMnuStrategyBoard.Click += new System.EventHandler(this.MnuStrategyBoardClick);
            // 
            // PRI_oMnuEquityStrategy
            // 
            this.PRI_oMnuEquityStrategy.AccessibleDescription = null;
            this.PRI_oMnuEquityStrategy.Index = 18;
            this.PRI_oMnuEquityStrategy.Text = "&Equity Option Strategies";
            this.PRI_oMnuEquityStrategy.Visible = false;
            this.PRI_oMnuEquityStrategy.Click += new System.EventHandler(this.MnuEquityStrategyClick);
            // 
            // PRI_oMnuSyntheticBoard
            // 
            this.PRI_oMnuSyntheticBoard.AccessibleDescription = null;
            this.PRI_oMnuSyntheticBoard.Index = 19;
            this.PRI_oMnuSyntheticBoard.Text = "S&ynthetic Board";
            this.PRI_oMnuSyntheticBoard.Visible = false;
            this.PRI_oMnuSyntheticBoard.Click += new System.EventHandler(this.MnuSyntheticBoardClick);
            // 
            // PRI_oMnuTradeHis
            // 
            this.PRI_oMnuTradeHis.AccessibleDescription = null;
            this.PRI_oMnuTradeHis.Index = 20;
            this.PRI_oMnuTradeHis.Text = "&Market Data Trade History";
            this.PRI_oMnuTradeHis.Click += new System.EventHandler(this.MnuTradeHistoryClick);
            // 
            // PRI_oMnuChart
            // 
            this.PRI_oMnuChart.AccessibleDescription = null;
            this.PRI_oMnuChart.Index = 21;
            this.PRI_oMnuChart.Text = "&Charts";
            this.PRI_oMnuChart.Visible = false;
            this.PRI_oMnuChart.Click += new System.EventHandler(this.MnuChartClick);
            // 
            // PRI_oMnuIndexes
            // 
            this.PRI_oMnuIndexes.AccessibleDescription = null;
            this.PRI_oMnuIndexes.Index = 22;
            this.PRI_oMnuIndexes.Text = "Indexes";
            this.PRI_oMnuIndexes.Visible = false;
            this.PRI_oMnuIndexes.Click += new System.EventHandler(this.MnuIndexesClick);
            // 
            // PRI_oMnuWidgets
            // 
            this.PRI_oMnuWidgets.Index = 23;
            this.PRI_oMnuWidgets.Text = "&3rd Party Widgets";
            this.PRI_oMnuWidgets.Visible = false;
            this.PRI_oMnuWidgets.Click += new System.EventHandler(this.MnuWidgetsClick);
            // 
            // PRI_oMnuTradeCopier
            // 
            this.PRI_oMnuTradeCopier.Index = 24;
            this.PRI_oMnuTradeCopier.Text = "Trade Copier";
            this.PRI_oMnuTradeCopier.Visible = false;
            this.PRI_oMnuTradeCopier.Click += new System.EventHandler(this.MnuTradeCopierClick);
            // 
            // PRI_oMnuOrderFlow
            // 
            this.PRI_oMnuOrderFlow.Index = 25;
            this.PRI_oMnuOrderFlow.Text = "Order Flow";
            this.PRI_oMnuOrderFlow.Visible = false;
            this.PRI_oMnuOrderFlow.Click += new System.EventHandler(this.MnuOrderFlowClick);
            // 
            // PRI_oMnuSeparator0
            // 
            this.PRI_oMnuSeparator0.AccessibleDescription = null;
            this.PRI_oMnuSeparator0.Index = 26;
            this.PRI_oMnuSeparator0.Text = "-";
            this.PRI_oMnuSeparator0.Visible = false;
            // 
            // PRI_oMnuProfile
            // 
            this.PRI_oMnuProfile.Index = 27;
            this.PRI_oMnuProfile.Text = "&User Profile";
            this.PRI_oMnuProfile.Visible = false;
            this.PRI_oMnuProfile.Click += new System.EventHandler(this.MnuProfileClick);
            // 
            // PRI_oMnuEntitlements
            // 
            this.PRI_oMnuEntitlements.Index = 28;
            this.PRI_oMnuEntitlements.Text = "Market Data Entitlements";
            this.PRI_oMnuEntitlements.Visible = false;
            this.PRI_oMnuEntitlements.Click += new System.EventHandler(this.MnuEntitlementsClick);
            // 
            // PRI_oMnuAgreements
            // 
            this.PRI_oMnuAgreements.AccessibleDescription = null;
            this.PRI_oMnuAgreements.Index = 29;
            this.PRI_oMnuAgreements.Text = "&Agreements && Documents";
            this.PRI_oMnuAgreements.Visible = false;
            this.PRI_oMnuAgreements.Click += new System.EventHandler(this.MnuAgreementsClick);
            // 
            // PRI_oMnuChangePassword
            // 
            this.PRI_oMnuChangePassword.AccessibleDescription = null;
            this.PRI_oMnuChangePassword.Index = 30;
            this.PRI_oMnuChangePassword.Text = "Change &Password";
            this.PRI_oMnuChangePassword.Visible = false;
            this.PRI_oMnuChangePassword.Click += new System.EventHandler(this.MnuChangePasswordClick);
            // 
            // PRI_oMnuSeparator1
            // 
            this.PRI_oMnuSeparator1.AccessibleDescription = null;
            this.PRI_oMnuSeparator1.Index = 31;
            this.PRI_oMnuSeparator1.Text = "-";
            // 
            // PRI_oMnuSaveSettings
            // 
            this.PRI_oMnuSaveSettings.AccessibleDescription = null;
            this.PRI_oMnuSaveSettings.Index = 32;
            this.PRI_oMnuSaveSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuToFile,
            this.PRI_oMnuToNetwork});
            this.PRI_oMnuSaveSettings.Text = "&Save Settings";
            this.PRI_oMnuSaveSettings.Visible = false;
            // 
            // PRI_oMnuToFile
            // 
            this.PRI_oMnuToFile.AccessibleDescription = null;
            this.PRI_oMnuToFile.Index = 0;
            this.PRI_oMnuToFile.Text = "To File";
            this.PRI_oMnuToFile.Click += new System.EventHandler(this.MnuSaveSettingsToFileClick);
            // 
            // PRI_oMnuToNetwork
            // 
            this.PRI_oMnuToNetwork.AccessibleDescription = null;
            this.PRI_oMnuToNetwork.Index = 1;
            this.PRI_oMnuToNetwork.Text = "To Network";
            this.PRI_oMnuToNetwork.Click += new System.EventHandler(this.MnuSaveSettingsToNetworkClick);
            // 
            // PRI_oMnuRetrieveSettings
            // 
            this.PRI_oMnuRetrieveSettings.AccessibleDescription = null;
            this.PRI_oMnuRetrieveSettings.Index = 33;
            this.PRI_oMnuRetrieveSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuFromFile,
            this.PRI_oMnuFromNetwork});
            this.PRI_oMnuRetrieveSettings.Text = "&Retrieve Settings";
            this.PRI_oMnuRetrieveSettings.Visible = false;
            // 
            // PRI_oMnuFromFile
            // 
            this.PRI_oMnuFromFile.AccessibleDescription = null;
            this.PRI_oMnuFromFile.Index = 0;
            this.PRI_oMnuFromFile.Text = "From File";
            this.PRI_oMnuFromFile.Click += new System.EventHandler(this.MnuRetrieveFromFileClick);
            // 
            // PRI_oMnuFromNetwork
            // 
            this.PRI_oMnuFromNetwork.AccessibleDescription = null;
            this.PRI_oMnuFromNetwork.Index = 1;
            this.PRI_oMnuFromNetwork.Text = "From Network";
            this.PRI_oMnuFromNetwork.Click += new System.EventHandler(this.MnuRetrieveFromNetworkClick);
            // 
            // PRI_oMnuRetrieveWindow
            // 
            this.PRI_oMnuRetrieveWindow.AccessibleDescription = null;
            this.PRI_oMnuRetrieveWindow.Index = 34;
            this.PRI_oMnuRetrieveWindow.Text = "Retrieve &Window From File";
            this.PRI_oMnuRetrieveWindow.Visible = false;
            this.PRI_oMnuRetrieveWindow.Click += new System.EventHandler(this.MnuRetrieveWindowClick);
            // 
            // PRI_oMnuSep2
            // 
            this.PRI_oMnuSep2.AccessibleDescription = null;
            this.PRI_oMnuSep2.Index = 35;
            this.PRI_oMnuSep2.Text = "-";
            this.PRI_oMnuSep2.Visible = false;
            // 
            // PRI_oMnuAllowPlugins
            // 
            this.PRI_oMnuAllowPlugins.Index = 36;
            this.PRI_oMnuAllowPlugins.Text = "Allow Plugins";
            this.PRI_oMnuAllowPlugins.Visible = false;
            this.PRI_oMnuAllowPlugins.Click += new System.EventHandler(this.MnuAllowPluginsClick);
            // 
            // PRI_oMnuSepPlugins
            // 
            this.PRI_oMnuSepPlugins.Index = 37;
            this.PRI_oMnuSepPlugins.Text = "-";
            this.PRI_oMnuSepPlugins.Visible = false;
            // 
            // PRI_oMnuSep32
            // 
            this.PRI_oMnuSep32.AccessibleDescription = null;
            this.PRI_oMnuSep32.Index = 38;
            this.PRI_oMnuSep32.Text = "-";
            this.PRI_oMnuSep32.Visible = false;
            // 
            // PRI_oMnuUpdate
            // 
            this.PRI_oMnuUpdate.AccessibleDescription = null;
            this.PRI_oMnuUpdate.Index = 39;
            this.PRI_oMnuUpdate.Text = "Check for Updates";
            this.PRI_oMnuUpdate.Click += new System.EventHandler(this.MnuUpdateClick);
            // 
            // PRI_oMnuSep35
            // 
            this.PRI_oMnuSep35.AccessibleDescription = null;
            this.PRI_oMnuSep35.Index = 40;
            this.PRI_oMnuSep35.Text = "-";
            // 
            // PRI_oMnuExit
            // 
            this.PRI_oMnuExit.AccessibleDescription = null;
            this.PRI_oMnuExit.Index = 41;
            this.PRI_oMnuExit.Text = "E&xit";
            this.PRI_oMnuExit.Click += new System.EventHandler(this.MnuExitClick);
            // 
            // PRI_oMnuAdministration
            // 
            this.PRI_oMnuAdministration.AccessibleDescription = null;
            this.PRI_oMnuAdministration.Index = 1;
            this.PRI_oMnuAdministration.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuManualFills,
            this.PRI_oMnuSep30,
            this.PRI_oMnuManualCancel,
            this.PRI_oMnuSep31,
            this.PRI_oMnuSetAutoLiq,
            this.PRI_oMnuSep40,
            this.PRI_oMnuSendMessage});
            this.PRI_oMnuAdministration.Text = "&Administration";
            this.PRI_oMnuAdministration.Visible = false;
            // 
            // PRI_oMnuManualFills
            // 
            this.PRI_oMnuManualFills.AccessibleDescription = null;
            this.PRI_oMnuManualFills.Index = 0;
            this.PRI_oMnuManualFills.Text = "Place &Manual Fills";
            this.PRI_oMnuManualFills.Click += new System.EventHandler(this.MnuManualFillsClick);
            // 
            // PRI_oMnuSep30
            // 
            this.PRI_oMnuSep30.AccessibleDescription = null;
            this.PRI_oMnuSep30.Index = 1;
            this.PRI_oMnuSep30.Text = "-";
            // 
            // PRI_oMnuManualCancel
            // 
            this.PRI_oMnuManualCancel.AccessibleDescription = null;
            this.PRI_oMnuManualCancel.Index = 2;
            this.PRI_oMnuManualCancel.Text = "Place Manual &Cancel";
            this.PRI_oMnuManualCancel.Click += new System.EventHandler(this.MnuManualCancelClick);
            // 
            // PRI_oMnuSep31
            // 
            this.PRI_oMnuSep31.AccessibleDescription = null;
            this.PRI_oMnuSep31.Index = 3;
            this.PRI_oMnuSep31.Text = "-";
            // 
            // PRI_oMnuSetAutoLiq
            // 
            this.PRI_oMnuSetAutoLiq.AccessibleDescription = null;
            this.PRI_oMnuSetAutoLiq.Index = 4;
            this.PRI_oMnuSetAutoLiq.Text = "Set Me As Auto-Liquidate User";
            this.PRI_oMnuSetAutoLiq.Click += new System.EventHandler(this.MnuSetAutoLiqClick);
            // 
            // PRI_oMnuSep40
            // 
            this.PRI_oMnuSep40.AccessibleDescription = null;
            this.PRI_oMnuSep40.Index = 5;
            this.PRI_oMnuSep40.Text = "-";
            // 
            // PRI_oMnuSendMessage
            // 
            this.PRI_oMnuSendMessage.AccessibleDescription = null;
            this.PRI_oMnuSendMessage.Index = 6;
            this.PRI_oMnuSendMessage.Text = "&Send Message";
            this.PRI_oMnuSendMessage.Visible = false;
            this.PRI_oMnuSendMessage.Click += new System.EventHandler(this.MnuSendMessage);
            // 
            // PRI_oMnuTrade
            // 
            this.PRI_oMnuTrade.AccessibleDescription = null;
            this.PRI_oMnuTrade.Index = 2;
            this.PRI_oMnuTrade.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuPlaceOrder,
            this.PRI_oMnuSep1,
            this.PRI_oMnuEZPlaceOrder,
            this.PRI_oMnuSep21,
            this.PRI_oMnuDripOrders,
            this.PRI_oMnuSep26,
            this.PRI_oMnuMktMaker,
            this.PRI_oMnuSep39,
            this.PRI_oMnuTASOrder,
            this.PRI_oMnuSep75,
            this.PRI_oMnuAddSymbol,
            this.PRI_oMnuSep27,
            this.PRI_oMnuEasyToBorrow,
            this.PRI_oMnuSep50,
            this.PRI_oMnuRestricted,
            this.PRI_oMnuSep24,
            this.PRI_oMnuCommSt,
            this.PRI_oMnuSep25,
            this.PRI_oMnuMarginRates,
            this.PRI_oMnuSep33,
            this.PRI_oMnuThirdParty});
            this.PRI_oMnuTrade.Text = "&Trade";
            this.PRI_oMnuTrade.Visible = false;
            this.PRI_oMnuTrade.Popup += new System.EventHandler(this.MnuTradePopup);
            // 
            // PRI_oMnuPlaceOrder
            // 
            this.PRI_oMnuPlaceOrder.AccessibleDescription = null;
            this.PRI_oMnuPlaceOrder.Index = 0;
            this.PRI_oMnuPlaceOrder.Text = "&Place Order";
            this.PRI_oMnuPlaceOrder.Visible = false;
            this.PRI_oMnuPlaceOrder.Click += new System.EventHandler(this.MnuPlaceOrderClick);
            // 
            // PRI_oMnuSep1
            // 
            this.PRI_oMnuSep1.AccessibleDescription = null;
            this.PRI_oMnuSep1.Index = 1;
            this.PRI_oMnuSep1.Text = "-";
            this.PRI_oMnuSep1.Visible = false;
            // 
            // PRI_oMnuEZPlaceOrder
            // 
            this.PRI_oMnuEZPlaceOrder.AccessibleDescription = null;
            this.PRI_oMnuEZPlaceOrder.Index = 2;
            this.PRI_oMnuEZPlaceOrder.Text = "&Place Order";
            this.PRI_oMnuEZPlaceOrder.Click += new System.EventHandler(this.MnuEZPlaceOrderClick);
            // 
            // PRI_oMnuSep21
            // 
            this.PRI_oMnuSep21.AccessibleDescription = null;
            this.PRI_oMnuSep21.Index = 3;
            this.PRI_oMnuSep21.Text = "-";
            // 
            // PRI_oMnuDripOrders
            // 
            this.PRI_oMnuDripOrders.AccessibleDescription = null;
            this.PRI_oMnuDripOrders.Index = 4;
            this.PRI_oMnuDripOrders.Text = "Drip Orders";
            this.PRI_oMnuDripOrders.Click += new System.EventHandler(this.MnuDripOrdersClick);
            // 
            // PRI_oMnuSep26
            // 
            this.PRI_oMnuSep26.AccessibleDescription = null;
            this.PRI_oMnuSep26.Index = 5;
            this.PRI_oMnuSep26.Text = "-";
            // 
            // PRI_oMnuMktMaker
            // 
            this.PRI_oMnuMktMaker.AccessibleDescription = null;
            this.PRI_oMnuMktMaker.Index = 6;
            this.PRI_oMnuMktMaker.Text = "Market Maker Dashboard";
            this.PRI_oMnuMktMaker.Visible = false;
            this.PRI_oMnuMktMaker.Click += new System.EventHandler(this.MnuMktMakerClick);
            // 
            // PRI_oMnuSep39
            // 
            this.PRI_oMnuSep39.AccessibleDescription = null;
            this.PRI_oMnuSep39.Index = 7;
            this.PRI_oMnuSep39.Text = "-";
            this.PRI_oMnuSep39.Visible = false;
            // 
            // PRI_oMnuTASOrder
            // 
            this.PRI_oMnuTASOrder.AccessibleDescription = null;
            this.PRI_oMnuTASOrder.Index = 8;
            this.PRI_oMnuTASOrder.Text = "Pre-Open Orders";
            this.PRI_oMnuTASOrder.Visible = false;
            this.PRI_oMnuTASOrder.Click += new System.EventHandler(this.MnuTASOrderClick);
            // 
            // PRI_oMnuSep75
            // 
            this.PRI_oMnuSep75.AccessibleDescription = null;
            this.PRI_oMnuSep75.Index = 9;
            this.PRI_oMnuSep75.Text = "-";
            this.PRI_oMnuSep75.Visible = false;
            // 
            // PRI_oMnuAddSymbol
            // 
            this.PRI_oMnuAddSymbol.AccessibleDescription = null;
            this.PRI_oMnuAddSymbol.Index = 10;
            this.PRI_oMnuAddSymbol.Text = "Search Symbol";
            this.PRI_oMnuAddSymbol.Click += new System.EventHandler(this.MnuAddSymbolClick);
            // 
            // PRI_oMnuSep27
            // 
            this.PRI_oMnuSep27.AccessibleDescription = null;
            this.PRI_oMnuSep27.Index = 11;
            this.PRI_oMnuSep27.Text = "-";
            // 
            // PRI_oMnuEasyToBorrow
            // 
            this.PRI_oMnuEasyToBorrow.AccessibleDescription = null;
            this.PRI_oMnuEasyToBorrow.Index = 12;
            this.PRI_oMnuEasyToBorrow.Text = "Easy To Borrow List";
            this.PRI_oMnuEasyToBorrow.Click += new System.EventHandler(this.MnuEasyToBorrowClick);
            // 
            // PRI_oMnuSep50
            // 
            this.PRI_oMnuSep50.AccessibleDescription = null;
            this.PRI_oMnuSep50.Index = 13;
            this.PRI_oMnuSep50.Text = "-";
            // 
            // PRI_oMnuRestricted
            // 
            this.PRI_oMnuRestricted.AccessibleDescription = null;
            this.PRI_oMnuRestricted.Index = 14;
            this.PRI_oMnuRestricted.Text = "Restricted List";
            this.PRI_oMnuRestricted.Click += new System.EventHandler(this.MnuRestrictedClick);
            // 
            // PRI_oMnuSep24
            // 
            this.PRI_oMnuSep24.AccessibleDescription = null;
            this.PRI_oMnuSep24.Index = 15;
            this.PRI_oMnuSep24.Text = "-";
            // 
            // PRI_oMnuCommSt
            // 
            this.PRI_oMnuCommSt.AccessibleDescription = null;
            this.PRI_oMnuCommSt.Index = 16;
            this.PRI_oMnuCommSt.Text = "Commission Structure";
            this.PRI_oMnuCommSt.Click += new System.EventHandler(this.MnuCommStClick);
            // 
            // PRI_oMnuSep25
            // 
            this.PRI_oMnuSep25.AccessibleDescription = null;
            this.PRI_oMnuSep25.Index = 17;
            this.PRI_oMnuSep25.Text = "-";
            // 
            // PRI_oMnuMarginRates
            // 
            this.PRI_oMnuMarginRates.AccessibleDescription = null;
            this.PRI_oMnuMarginRates.Index = 18;
            this.PRI_oMnuMarginRates.Text = "Margin Rates";
            this.PRI_oMnuMarginRates.Click += new System.EventHandler(this.MnuMarginRatesClick);
            // 
            // PRI_oMnuSep33
            // 
            this.PRI_oMnuSep33.AccessibleDescription = null;
            this.PRI_oMnuSep33.Index = 19;
            this.PRI_oMnuSep33.Text = "-";
            this.PRI_oMnuSep33.Visible = false;
            // 
            // PRI_oMnuThirdParty
            // 
            this.PRI_oMnuThirdParty.AccessibleDescription = null;
            this.PRI_oMnuThirdParty.Index = 20;
            this.PRI_oMnuThirdParty.Text = "Trade Following";
            this.PRI_oMnuThirdParty.Visible = false;
            // 
            // PRI_oMnuWindow
            // 
            this.PRI_oMnuWindow.AccessibleDescription = null;
            this.PRI_oMnuWindow.Index = 3;
            this.PRI_oMnuWindow.MdiList = true;
            this.PRI_oMnuWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuTileHorizontal,
            this.PRI_oMnuTileVertical,
            this.PRI_oMnuCascade,
            this.PRI_oMnuSeparator2,
            this.PRI_oMniExceptionWatch,
            this.PRI_oMnuLogFolder,
            this.PRI_oMnuLogFile,
            this.PRI_oMnuConsole,
            this.PRI_oMnuLog,
            this.PRI_oMnuChannelInfo,
            this.PRI_oMnuChartDebug,
            this.PRI_oMnuChartDev,
            this.PRI_oMnuConnectionStats,
            this.PRI_oMnuCompareMD,
            this.PRI_oMnuAlertHistory,
            this.PRI_oMnuFillTrap,
            this.PRI_oMnuOptions,
            this.PRI_oMnuLaunchBar,
            this.PRI_oMniSep4,
            this.PRI_oMniMinimizeAll,
            this.PRI_oMniMaximizeAll,
            this.PRI_oMniRestoreAll,
            this.PRI_oMniSep5,
            this.PRI_oMnuTileHz,
            this.PRI_oMnuTileVt,
            this.PRI_oMnuTileCas,
            this.PRI_oMniSep52,
            this.PRI_oMnuRestoreAllWindows,
            this.PRI_oMniSep51,
            this.PRI_oMnuCloseAll});
            this.PRI_oMnuWindow.Text = "&Window";
            this.PRI_oMnuWindow.Popup += new System.EventHandler(this.MnuWindowPopup);
            // 
            // PRI_oMnuTileHorizontal
            // 
            this.PRI_oMnuTileHorizontal.AccessibleDescription = null;
            this.PRI_oMnuTileHorizontal.Index = 0;
            this.PRI_oMnuTileHorizontal.Text = "Tile &Horizontal";
            this.PRI_oMnuTileHorizontal.Click += new System.EventHandler(this.MnuTileHorizontalClick);
            // 
            // PRI_oMnuTileVertical
            // 
            this.PRI_oMnuTileVertical.AccessibleDescription = null;
            this.PRI_oMnuTileVertical.Index = 1;
            this.PRI_oMnuTileVertical.Text = "Tile &Vertical";
            this.PRI_oMnuTileVertical.Click += new System.EventHandler(this.mnuTileVerticalClick);
            // 
            // PRI_oMnuCascade
            // 
            this.PRI_oMnuCascade.AccessibleDescription = null;
            this.PRI_oMnuCascade.Index = 2;
            this.PRI_oMnuCascade.Text = "&Cascade";
            this.PRI_oMnuCascade.Click += new System.EventHandler(this.MnuCascadeClick);
            // 
            // PRI_oMnuSeparator2
            // 
            this.PRI_oMnuSeparator2.AccessibleDescription = null;
            this.PRI_oMnuSeparator2.Index = 3;
            this.PRI_oMnuSeparator2.Text = "-";
            // 
            // PRI_oMniExceptionWatch
            // 
            this.PRI_oMniExceptionWatch.AccessibleDescription = null;
            this.PRI_oMniExceptionWatch.Index = 4;
            this.PRI_oMniExceptionWatch.Text = "&Exception Watcher";
            this.PRI_oMniExceptionWatch.Click += new System.EventHandler(this.MniExceptionWatchClick);
            // 
            // PRI_oMnuLogFolder
            // 
            this.PRI_oMnuLogFolder.Index = 5;
            this.PRI_oMnuLogFolder.Text = "&Log Folder";
            this.PRI_oMnuLogFolder.Click += new System.EventHandler(this.MnuLogFolderClick);
            // 
            // PRI_oMnuLogFile
            // 
            this.PRI_oMnuLogFile.Index = 6;
            this.PRI_oMnuLogFile.Text = "Log &File";
            this.PRI_oMnuLogFile.Click += new System.EventHandler(this.MnuLogFileClick);
            // 
            // PRI_oMnuConsole
            // 
            this.PRI_oMnuConsole.AccessibleDescription = null;
            this.PRI_oMnuConsole.Index = 7;
            this.PRI_oMnuConsole.Text = "Welteno Console";
            this.PRI_oMnuConsole.Visible = false;
            this.PRI_oMnuConsole.Click += new System.EventHandler(this.MnuConsoleClick);
            // 
            // PRI_oMnuLog
            // 
            this.PRI_oMnuLog.AccessibleDescription = null;
            this.PRI_oMnuLog.Index = 8;
            this.PRI_oMnuLog.Text = "&Log Window";
            this.PRI_oMnuLog.Visible = false;
            this.PRI_oMnuLog.Click += new System.EventHandler(this.MnuLogClick);
            // 
            // PRI_oMnuChannelInfo
            // 
            this.PRI_oMnuChannelInfo.Index = 9;
            this.PRI_oMnuChannelInfo.Text = "&Channel Info";
            this.PRI_oMnuChannelInfo.Click += new System.EventHandler(this.MnuChannelInfoClick);
            // 
            // PRI_oMnuChartDebug
            // 
            this.PRI_oMnuChartDebug.AccessibleDescription = null;
            this.PRI_oMnuChartDebug.Index = 10;
            this.PRI_oMnuChartDebug.Text = "Chart (Debug Mode)";
            this.PRI_oMnuChartDebug.Visible = false;
            this.PRI_oMnuChartDebug.Click += new System.EventHandler(this.MnuChartDebugClick);
            // 
            // PRI_oMnuChartDev
            // 
            this.PRI_oMnuChartDev.Index = 11;
            this.PRI_oMnuChartDev.Text = "Chart (Developer Mode)";
            this.PRI_oMnuChartDev.Visible = false;
            this.PRI_oMnuChartDev.Click += new System.EventHandler(this.MnuChartDevClick);
            // 
            // PRI_oMnuConnectionStats
            // 
            this.PRI_oMnuConnectionStats.Index = 12;
            this.PRI_oMnuConnectionStats.Text = "Connection Stats";
            this.PRI_oMnuConnectionStats.Visible = false;
            this.PRI_oMnuConnectionStats.Click += new System.EventHandler(this.MnuConnStatsClick);
            // 
            // PRI_oMnuCompareMD
            // 
            this.PRI_oMnuCompareMD.Index = 13;
            this.PRI_oMnuCompareMD.Text = "Compare Market Data";
            this.PRI_oMnuCompareMD.Visible = false;
            this.PRI_oMnuCompareMD.Click += new System.EventHandler(this.MnuCompareMDClick);
            // 
            // PRI_oMnuAlertHistory
            // 
            this.PRI_oMnuAlertHistory.AccessibleDescription = null;
            this.PRI_oMnuAlertHistory.Index = 14;
            this.PRI_oMnuAlertHistory.Text = "&Order Alert History";
            this.PRI_oMnuAlertHistory.Visible = false;
            this.PRI_oMnuAlertHistory.Click += new System.EventHandler(this.MnuAlertHistoryClick);
            // 
            // PRI_oMnuFillTrap
            // 
            this.PRI_oMnuFillTrap.AccessibleDescription = null;
            this.PRI_oMnuFillTrap.Index = 15;
            this.PRI_oMnuFillTrap.Text = "Fill Alert Trapper";
            this.PRI_oMnuFillTrap.Visible = false;
            this.PRI_oMnuFillTrap.Click += new System.EventHandler(this.MnuFillTrapClick);
            // 
            // PRI_oMnuOptions
            // 
            this.PRI_oMnuOptions.AccessibleDescription = null;
            this.PRI_oMnuOptions.Index = 16;
            this.PRI_oMnuOptions.Text = "&Preferences";
            this.PRI_oMnuOptions.Visible = false;
            this.PRI_oMnuOptions.Click += new System.EventHandler(this.MnuOptionsClick);
            // 
            // PRI_oMnuLaunchBar
            // 
            this.PRI_oMnuLaunchBar.AccessibleDescription = null;
            this.PRI_oMnuLaunchBar.Checked = true;
            this.PRI_oMnuLaunchBar.Index = 17;
            this.PRI_oMnuLaunchBar.Text = "&Launch Bar";
            this.PRI_oMnuLaunchBar.Visible = false;
            this.PRI_oMnuLaunchBar.Click += new System.EventHandler(this.mnuLaunchBarClick);
            // 
            // PRI_oMniSep4
            // 
            this.PRI_oMniSep4.AccessibleDescription = null;
            this.PRI_oMniSep4.Index = 18;
            this.PRI_oMniSep4.Text = "-";
            // 
            // PRI_oMniMinimizeAll
            // 
            this.PRI_oMniMinimizeAll.AccessibleDescription = null;
            this.PRI_oMniMinimizeAll.Index = 19;
            this.PRI_oMniMinimizeAll.Text = "Mi&nimize Children";
            this.PRI_oMniMinimizeAll.Click += new System.EventHandler(this.MniMinimizeAllClick);
            // 
            // PRI_oMniMaximizeAll
            // 
            this.PRI_oMniMaximizeAll.AccessibleDescription = null;
            this.PRI_oMniMaximizeAll.Index = 20;
            this.PRI_oMniMaximizeAll.Text = "Ma&ximize Children";
            this.PRI_oMniMaximizeAll.Click += new System.EventHandler(this.MniMaximizeAllClick);
            // 
            // PRI_oMniRestoreAll
            // 
            this.PRI_oMniRestoreAll.AccessibleDescription = null;
            this.PRI_oMniRestoreAll.Index = 21;
            this.PRI_oMniRestoreAll.Text = "&Restore Children";
            this.PRI_oMniRestoreAll.Click += new System.EventHandler(this.MniRestoreAllClick);
            // 
            // PRI_oMniSep5
            // 
            this.PRI_oMniSep5.AccessibleDescription = null;
            this.PRI_oMniSep5.Index = 22;
            this.PRI_oMniSep5.Text = "-";
            // 
            // PRI_oMnuTileHz
            // 
            this.PRI_oMnuTileHz.Index = 23;
            this.PRI_oMnuTileHz.Text = "Tile Children Horizontally";
            this.PRI_oMnuTileHz.Visible = false;
            this.PRI_oMnuTileHz.Click += new System.EventHandler(this.MnuTileHorizontalClick);
            // 
            // PRI_oMnuTileVt
            // 
            this.PRI_oMnuTileVt.Index = 24;
            this.PRI_oMnuTileVt.Text = "Tile Children Vertically";
            this.PRI_oMnuTileVt.Visible = false;
            this.PRI_oMnuTileVt.Click += new System.EventHandler(this.mnuTileVerticalClick);
            // 
            // PRI_oMnuTileCas
            // 
            this.PRI_oMnuTileCas.Index = 25;
            this.PRI_oMnuTileCas.Text = "Cancade Children";
            this.PRI_oMnuTileCas.Visible = false;
            this.PRI_oMnuTileCas.Click += new System.EventHandler(this.MnuCascadeClick);
            // 
            // PRI_oMniSep52
            // 
            this.PRI_oMniSep52.Index = 26;
            this.PRI_oMniSep52.Text = "-";
            this.PRI_oMniSep52.Visible = false;
            // 
            // PRI_oMnuRestoreAllWindows
            // 
            this.PRI_oMnuRestoreAllWindows.Index = 27;
            this.PRI_oMnuRestoreAllWindows.Text = "&Restore All Windows";
            this.PRI_oMnuRestoreAllWindows.Click += new System.EventHandler(this.MnuRestoreAllWindowsClick);
            // 
            // PRI_oMniSep51
            // 
            this.PRI_oMniSep51.Index = 28;
            this.PRI_oMniSep51.Text = "-";
            // 
            // PRI_oMnuCloseAll
            // 
            this.PRI_oMnuCloseAll.AccessibleDescription = null;
            this.PRI_oMnuCloseAll.Index = 29;
            this.PRI_oMnuCloseAll.Text = "C&lose All Windows ";
            this.PRI_oMnuCloseAll.Click += new System.EventHandler(this.MnuCloseAllClick);
            // 
            // PRI_oMnuHelp
            // 
            this.PRI_oMnuHelp.AccessibleDescription = null;
            this.PRI_oMnuHelp.Index = 4;
            this.PRI_oMnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuGuide,
            this.PRI_oMnuGuidePro,
            this.PRI_oMnuHowTo,
            this.PRI_oMnuGuideExcel,
            this.PRI_oMnuSep3,
            this.menuItem4,
            this.PRI_oMnuBlog,
            this.PRI_oMnuSep44,
            this.PRI_oMnuTimeConvertor,
            this.PRI_oMnuSep45,
            this.PRI_oMnuSyncTime,
            this.PRI_oMnuSep46,
            this.PRI_oMnuAbout,
            this.menuItem5,
            this.menuItem6,
            this.menuItem7,
            this.MnuSwitchTransport});
            this.PRI_oMnuHelp.Text = "&Help";
            // 
            // PRI_oMnuGuide
            // 
            this.PRI_oMnuGuide.AccessibleDescription = null;
            this.PRI_oMnuGuide.Index = 0;
            this.PRI_oMnuGuide.Text = "Trader\'s &Guide";
            this.PRI_oMnuGuide.Click += new System.EventHandler(this.MnuGuideClick);
            // 
            // PRI_oMnuGuidePro
            // 
            this.PRI_oMnuGuidePro.AccessibleDescription = null;
            this.PRI_oMnuGuidePro.Index = 1;
            this.PRI_oMnuGuidePro.Text = "Trader\'s &Guide";
            this.PRI_oMnuGuidePro.Visible = false;
            this.PRI_oMnuGuidePro.Click += new System.EventHandler(this.MnuGuideProClick);
            // 
            // PRI_oMnuHowTo
            // 
            this.PRI_oMnuHowTo.Index = 2;
            this.PRI_oMnuHowTo.Text = "How to videos...";
            this.PRI_oMnuHowTo.Visible = false;
            this.PRI_oMnuHowTo.Click += new System.EventHandler(this.MnuHowToClick);
            // 
            // PRI_oMnuGuideExcel
            // 
            this.PRI_oMnuGuideExcel.Index = 3;
            this.PRI_oMnuGuideExcel.Text = "Excel Trader\'s Guide";
            this.PRI_oMnuGuideExcel.Click += new System.EventHandler(this.MnuGuideExcelClick);
            // 
            // PRI_oMnuSep3
            // 
            this.PRI_oMnuSep3.AccessibleDescription = null;
            this.PRI_oMnuSep3.Index = 4;
            this.PRI_oMnuSep3.Text = "-";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 5;
            this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuTickerTocker});
            this.menuItem4.Text = "Third Party Blogs";
            this.menuItem4.Visible = false;
            // 
            // PRI_oMnuTickerTocker
            // 
            this.PRI_oMnuTickerTocker.Index = 0;
            this.PRI_oMnuTickerTocker.Text = "Ticker Tocker";
            this.PRI_oMnuTickerTocker.Click += new System.EventHandler(this.MnuTickerTockerClick);
            // 
            // PRI_oMnuBlog
            // 
            this.PRI_oMnuBlog.Index = 6;
            this.PRI_oMnuBlog.Text = "Trader Blog";
            this.PRI_oMnuBlog.Visible = false;
            this.PRI_oMnuBlog.Click += new System.EventHandler(this.MnuBlogClick);
            // 
            // PRI_oMnuSep44
            // 
            this.PRI_oMnuSep44.Index = 7;
            this.PRI_oMnuSep44.Text = "-";
            this.PRI_oMnuSep44.Visible = false;
            // 
            // PRI_oMnuTimeConvertor
            // 
            this.PRI_oMnuTimeConvertor.Index = 8;
            this.PRI_oMnuTimeConvertor.Text = "Time Convertor";
            this.PRI_oMnuTimeConvertor.Click += new System.EventHandler(this.MnuTimeConvertorClick);
            // 
            // PRI_oMnuSep45
            // 
            this.PRI_oMnuSep45.Index = 9;
            this.PRI_oMnuSep45.Text = "-";
            // 
            // PRI_oMnuSyncTime
            // 
            this.PRI_oMnuSyncTime.Index = 10;
            this.PRI_oMnuSyncTime.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuSyncTimeAuto,
            this.PRI_oMnuSep146,
            this.menuItem8});
            this.PRI_oMnuSyncTime.Text = "Sync clock to Welteno\'s clock";
            // 
            // PRI_oMnuSyncTimeAuto
            // 
            this.PRI_oMnuSyncTimeAuto.Index = 0;
            this.PRI_oMnuSyncTimeAuto.Text = "Automatically every 2 minutes";
            this.PRI_oMnuSyncTimeAuto.Click += new System.EventHandler(this.MnuSyncTimeAuto_Click);
            // 
            // PRI_oMnuSep146
            // 
            this.PRI_oMnuSep146.Index = 1;
            this.PRI_oMnuSep146.Text = "-";
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 2;
            this.menuItem8.Text = "Now";
            this.menuItem8.Click += new System.EventHandler(this.MnuSyncTime_Click);
            // 
            // PRI_oMnuSep46
            // 
            this.PRI_oMnuSep46.Index = 11;
            this.PRI_oMnuSep46.Text = "-";
            // 
            // PRI_oMnuAbout
            // 
            this.PRI_oMnuAbout.AccessibleDescription = null;
            this.PRI_oMnuAbout.Index = 12;
            this.PRI_oMnuAbout.Text = "&About";
            this.PRI_oMnuAbout.Click += new System.EventHandler(this.MnuAboutClick);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 13;
            this.menuItem5.Text = "Toggle Close All Channels";
            this.menuItem5.Visible = false;
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 14;
            this.menuItem6.Text = "Stop Mkt Plugin";
            this.menuItem6.Visible = false;
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 15;
            this.menuItem7.Text = "Start Mkt Plugin";
            this.menuItem7.Visible = false;
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // MnuSwitchTransport
            // 
            this.MnuSwitchTransport.Index = 16;
            this.MnuSwitchTransport.Text = "Switch Transport";
            this.MnuSwitchTransport.Visible = false;
            this.MnuSwitchTransport.Click += new System.EventHandler(this.MnuSwitchTransport_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.AccessibleDescription = null;
            this.menuItem1.Index = 5;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem3});
            this.menuItem1.Text = "gradient";
            this.menuItem1.Visible = false;
            // 
            // menuItem2
            // 
            this.menuItem2.AccessibleDescription = null;
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "gradient";
            this.menuItem2.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "disconnect";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 603);
            this.PRI_oSbMain.Name = "PRI_oSbMain";
            this.PRI_oSbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.PRI_oSbpOrder,
            this.PRI_oSbpRMS,
            this.PRI_oSbpBRD,
            this.PRI_oSbpHIS,
            this.PRI_oSbpDiv1,
            this.PRI_oSbpText,
            this.PRI_oSbpDiv2,
            this.PRI_oSbpRates1,
            this.PRI_oSbpRates2,
            this.PRI_oSbpRates3});
            this.PRI_oSbMain.ShowPanels = true;
            this.PRI_oSbMain.Size = new System.Drawing.Size(1340, 22);
            this.PRI_oSbMain.SizingGrip = false;
            this.PRI_oSbMain.TabIndex = 0;
            this.PRI_oSbMain.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.SbMain_DrawPanel);
            // 
            // PRI_oSbpOrder
            // 
            this.PRI_oSbpOrder.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpOrder.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.PRI_oSbpOrder.Icon = ((System.Drawing.Icon)(resources.GetObject("PRI_oSbpOrder.Icon")));
            this.PRI_oSbpOrder.Name = "PRI_oSbpOrder";
            this.PRI_oSbpOrder.Text = "Order";
            this.PRI_oSbpOrder.Width = 64;
            // 
            // PRI_oSbpRMS
            // 
            this.PRI_oSbpRMS.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpRMS.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.PRI_oSbpRMS.Icon = ((System.Drawing.Icon)(resources.GetObject("PRI_oSbpRMS.Icon")));
            this.PRI_oSbpRMS.Name = "PRI_oSbpRMS";
            this.PRI_oSbpRMS.Text = "RMS";
            this.PRI_oSbpRMS.Width = 60;
            // 
            // PRI_oSbpBRD
            // 
            this.PRI_oSbpBRD.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpBRD.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.PRI_oSbpBRD.Icon = ((System.Drawing.Icon)(resources.GetObject("PRI_oSbpBRD.Icon")));
            this.PRI_oSbpBRD.MinWidth = 8;
            this.PRI_oSbpBRD.Name = "PRI_oSbpBRD";
            this.PRI_oSbpBRD.Text = "Price";
            this.PRI_oSbpBRD.Width = 61;
            // 
            // PRI_oSbpHIS
            // 
            this.PRI_oSbpHIS.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpHIS.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.PRI_oSbpHIS.Icon = ((System.Drawing.Icon)(resources.GetObject("PRI_oSbpHIS.Icon")));
            this.PRI_oSbpHIS.Name = "PRI_oSbpHIS";
            this.PRI_oSbpHIS.Text = "History";
            this.PRI_oSbpHIS.Width = 70;
            // 
            // PRI_oSbpDiv1
            // 
            this.PRI_oSbpDiv1.MinWidth = 0;
            this.PRI_oSbpDiv1.Name = "PRI_oSbpDiv1";
            this.PRI_oSbpDiv1.Width = 4;
            // 
            // PRI_oSbpText
            // 
            this.PRI_oSbpText.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.PRI_oSbpText.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.PRI_oSbpText.MinWidth = 0;
            this.PRI_oSbpText.Name = "PRI_oSbpText";
            this.PRI_oSbpText.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.PRI_oSbpText.Width = 912;
            // 
            // PRI_oSbpDiv2
            // 
            this.PRI_oSbpDiv2.MinWidth = 0;
            this.PRI_oSbpDiv2.Name = "PRI_oSbpDiv2";
            this.PRI_oSbpDiv2.Width = 4;
            // 
            // PRI_oSbpRates1
            // 
            this.PRI_oSbpRates1.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.PRI_oSbpRates1.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.PRI_oSbpRates1.MinWidth = 0;
            this.PRI_oSbpRates1.Name = "PRI_oSbpRates1";
            this.PRI_oSbpRates1.Width = 55;
            // 
            // PRI_oSbpRates2
            // 
            this.PRI_oSbpRates2.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.PRI_oSbpRates2.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.PRI_oSbpRates2.MinWidth = 0;
            this.PRI_oSbpRates2.Name = "PRI_oSbpRates2";
            this.PRI_oSbpRates2.Width = 55;
            // 
            // PRI_oSbpRates3
            // 
            this.PRI_oSbpRates3.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.PRI_oSbpRates3.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.PRI_oSbpRates3.MinWidth = 0;
            this.PRI_oSbpRates3.Name = "PRI_oSbpRates3";
            this.PRI_oSbpRates3.Width = 55;
            // 
            // PRI_oIm
            // 
            this.PRI_oIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.PRI_oIm.ImageSize = new System.Drawing.Size(32, 32);
            this.PRI_oIm.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oPnlBackGround
            // 
            this.PRI_oPnlBackGround.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(151)))), ((int)(((byte)(183)))), ((int)(((byte)(225)))));
            this.PRI_oPnlBackGround.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PRI_oPnlBackGround.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlBackGround.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlBackGround.Name = "PRI_oPnlBackGround";
            this.PRI_oPnlBackGround.Size = new System.Drawing.Size(1340, 580);
            this.PRI_oPnlBackGround.TabIndex = 2;
            // 
            // PRI_oTmStatus
            // 
            this.PRI_oTmStatus.Tick += new System.EventHandler(this.TmStatusTick);
            // 
            // PRI_oTm
            // 
            this.PRI_oTm.Interval = 800;
            this.PRI_oTm.Tick += new System.EventHandler(this.TmTick);
            // 
            // PRI_oTmOmne
            // 
            this.PRI_oTmOmne.Interval = 1000;
            this.PRI_oTmOmne.Tick += new System.EventHandler(this.TmOmneTick);
            // 
            // PRI_oTmResize
            // 
            this.PRI_oTmResize.Interval = 200;
            this.PRI_oTmResize.Tick += new System.EventHandler(this.TmResizeTick);
            // 
            // PRI_oTmUpdate
            // 
            this.PRI_oTmUpdate.Interval = 60000;
            this.PRI_oTmUpdate.Tick += new System.EventHandler(this.TmUpdateClick);
            // 
            // PRI_oTmRMSWarning
            // 
            this.PRI_oTmRMSWarning.Interval = 5000;
            this.PRI_oTmRMSWarning.Tick += new System.EventHandler(this.TmRMSWarningTick);
            // 
            // PRI_oTmDisconn
            // 
            this.PRI_oTmDisconn.Interval = 60000;
            this.PRI_oTmDisconn.Tick += new System.EventHandler(this.TmDisconnTick);
            // 
            // PRI_oTs
            // 
            this.PRI_oTs.Angle = 90;
            this.PRI_oTs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oTs.BackgroundImage")));
            this.PRI_oTs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oTs.BellShape = false;
            this.PRI_oTs.BorderColor = System.Drawing.Color.LightGray;
            this.PRI_oTs.DividerColor = System.Drawing.Color.Gainsboro;
            this.PRI_oTs.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTs.GradientBottomColor = System.Drawing.Color.LightGray;
            this.PRI_oTs.GradientTopColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oTsOrder,
            this.PRI_oTsRMS,
            this.PRI_oTsPrice,
            this.PRI_oTsHistory,
            this.PRI_oTsInfo,
            this.PRI_oTsMemory,
            this.PRI_oTsBuffer,
            this.PRI_oTsRate1,
            this.PRI_oTsRate2,
            this.PRI_oTsRate3});
            this.PRI_oTs.Location = new System.Drawing.Point(0, 580);
            this.PRI_oTs.ManualRepaint = false;
            this.PRI_oTs.Name = "PRI_oTs";
            this.PRI_oTs.Padding = new System.Windows.Forms.Padding(1, 0, 5, 0);
            this.PRI_oTs.Size = new System.Drawing.Size(1340, 23);
            this.PRI_oTs.SizingGrip = false;
            this.PRI_oTs.TabIndex = 129;
            // 
            // PRI_oTsOrder
            // 
            this.PRI_oTsOrder.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsOrder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oTsOrder.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PRI_oTsOrder.Name = "PRI_oTsOrder";
            this.PRI_oTsOrder.Size = new System.Drawing.Size(38, 18);
            this.PRI_oTsOrder.Text = "Order";
            this.PRI_oTsOrder.Paint += new System.Windows.Forms.PaintEventHandler(this.LblStatusPaint);
            // 
            // PRI_oTsRMS
            // 
            this.PRI_oTsRMS.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsRMS.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oTsRMS.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PRI_oTsRMS.Name = "PRI_oTsRMS";
            this.PRI_oTsRMS.Size = new System.Drawing.Size(27, 18);
            this.PRI_oTsRMS.Text = "RMS";
            this.PRI_oTsRMS.Paint += new System.Windows.Forms.PaintEventHandler(this.LblStatusPaint);
            // 
            // PRI_oTsPrice
            // 
            this.PRI_oTsPrice.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsPrice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oTsPrice.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PRI_oTsPrice.Name = "PRI_oTsPrice";
            this.PRI_oTsPrice.Size = new System.Drawing.Size(33, 18);
            this.PRI_oTsPrice.Text = "Price";
            this.PRI_oTsPrice.Paint += new System.Windows.Forms.PaintEventHandler(this.LblStatusPaint);
            // 
            // PRI_oTsHistory
            // 
            this.PRI_oTsHistory.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsHistory.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PRI_oTsHistory.Name = "PRI_oTsHistory";
            this.PRI_oTsHistory.Size = new System.Drawing.Size(45, 18);
            this.PRI_oTsHistory.Text = "History";
            this.PRI_oTsHistory.Paint += new System.Windows.Forms.PaintEventHandler(this.LblStatusPaint);
            // 
            // PRI_oTsInfo
            // 
            this.PRI_oTsInfo.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsInfo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTsInfo.MinWidth = 0;
            this.PRI_oTsInfo.Name = "PRI_oTsInfo";
            this.PRI_oTsInfo.Size = new System.Drawing.Size(1031, 18);
            this.PRI_oTsInfo.Spring = true;
            this.PRI_oTsInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusBar_InfoPaint);
            // 
            // PRI_oTsMemory
            // 
            this.PRI_oTsMemory.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsMemory.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTsMemory.ForeColor = System.Drawing.Color.Red;
            this.PRI_oTsMemory.Name = "PRI_oTsMemory";
            this.PRI_oTsMemory.Size = new System.Drawing.Size(116, 18);
            this.PRI_oTsMemory.Text = "Memory used 1.3 GB";
            this.PRI_oTsMemory.Visible = false;
            // 
            // PRI_oTsBuffer
            // 
            this.PRI_oTsBuffer.ActiveLinkColor = System.Drawing.Color.Red;
            this.PRI_oTsBuffer.AutoSize = false;
            this.PRI_oTsBuffer.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsBuffer.ForeColor = System.Drawing.Color.Orange;
            this.PRI_oTsBuffer.LinkColor = System.Drawing.Color.Blue;
            this.PRI_oTsBuffer.Name = "PRI_oTsBuffer";
            this.PRI_oTsBuffer.Size = new System.Drawing.Size(42, 18);
            this.PRI_oTsBuffer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PRI_oTsBuffer.Visible = false;
            this.PRI_oTsBuffer.MouseEnter += new System.EventHandler(this.LblRateEnter);
            this.PRI_oTsBuffer.MouseLeave += new System.EventHandler(this.LblRateLeave);
            this.PRI_oTsBuffer.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusBar_TimePaint);
            // 
            // PRI_oTsRate1
            // 
            this.PRI_oTsRate1.AutoSize = false;
            this.PRI_oTsRate1.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsRate1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oTsRate1.Name = "PRI_oTsRate1";
            this.PRI_oTsRate1.Size = new System.Drawing.Size(56, 18);
            this.PRI_oTsRate1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PRI_oTsRate1.MouseEnter += new System.EventHandler(this.LblRateEnter);
            this.PRI_oTsRate1.MouseLeave += new System.EventHandler(this.LblRateLeave);
            this.PRI_oTsRate1.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusBar_TimePaint);
            // 
            // PRI_oTsRate2
            // 
            this.PRI_oTsRate2.AutoSize = false;
            this.PRI_oTsRate2.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsRate2.Name = "PRI_oTsRate2";
            this.PRI_oTsRate2.Size = new System.Drawing.Size(52, 18);
            this.PRI_oTsRate2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PRI_oTsRate2.MouseEnter += new System.EventHandler(this.LblRateEnter);
            this.PRI_oTsRate2.MouseLeave += new System.EventHandler(this.LblRateLeave);
            this.PRI_oTsRate2.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusBar_TimePaint);
            // 
            // PRI_oTsRate3
            // 
            this.PRI_oTsRate3.AutoSize = false;
            this.PRI_oTsRate3.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsRate3.Name = "PRI_oTsRate3";
            this.PRI_oTsRate3.Size = new System.Drawing.Size(52, 18);
            this.PRI_oTsRate3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PRI_oTsRate3.MouseEnter += new System.EventHandler(this.LblRateEnter);
            this.PRI_oTsRate3.MouseLeave += new System.EventHandler(this.LblRateLeave);
            this.PRI_oTsRate3.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusBar_TimePaint);
            // 
            // PRI_oLblPBO
            // 
            this.PRI_oLblPBO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblPBO.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oLblPBO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            this.PRI_oLblPBO.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblPBO.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblPBO.Image")));
            this.PRI_oLblPBO.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oLblPBO.Location = new System.Drawing.Point(602, 607);
            this.PRI_oLblPBO.Name = "PRI_oLblPBO";
            this.PRI_oLblPBO.Size = new System.Drawing.Size(138, 16);
            this.PRI_oLblPBO.TabIndex = 126;
            this.PRI_oLblPBO.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblPBO.Visible = false;
            // 
            // PRI_oLblTPBR
            // 
            this.PRI_oLblTPBR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblTPBR.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oLblTPBR.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            this.PRI_oLblTPBR.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblTPBR.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblTPBR.Image")));
            this.PRI_oLblTPBR.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oLblTPBR.Location = new System.Drawing.Point(462, 606);
            this.PRI_oLblTPBR.Name = "PRI_oLblTPBR";
            this.PRI_oLblTPBR.Size = new System.Drawing.Size(174, 17);
            this.PRI_oLblTPBR.TabIndex = 127;
            this.PRI_oLblTPBR.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblTPBR.Visible = false;
            // 
            // PRI_oTmBM
            // 
            this.PRI_oTmBM.Interval = 30000;
            this.PRI_oTmBM.Tick += new System.EventHandler(this.TmBMTick);
            // 
            // MainFrame
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1340, 625);
            this.Controls.Add(this.PRI_oPnlBackGround);
            this.Controls.Add(this.PRI_oTs);
            this.Controls.Add(this.PRI_oLblPBO);
            this.Controls.Add(this.PRI_oLblTPBR);
            this.Controls.Add(this.PRI_oSbMain);
            this.IsMdiContainer = true;
            this.Menu = this.PRI_oMnuMain;
            this.Name = "MainFrame";
            this.PhoenixEngine = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Welteno Trader";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.ResizeBegin += new System.EventHandler(this.FrmResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.FrmResizeEnd);
            this.SizeChanged += new System.EventHandler(this.FrmSizeChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FrmDragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.FrmDragOver);
            this.Resize += new System.EventHandler(this.MainFrameResize);
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRates1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRates2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRates3)).EndInit();
            this.PRI_oTs.ResumeLayout(false);
            this.PRI_oTs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }

}
