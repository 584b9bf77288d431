using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class QuoteBoard : TradableForm, global::com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuoteBoard));
            this.PRI_oLblScollMax = new System.Windows.Forms.Label();
            this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
            this.PRI_oTxtGp = new System.Windows.Forms.RichTextBox();
            this.PRI_oMnuGd = new ContextMenuStripEx(this.components);
            this.PRI_oMnuAddContract = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep22 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuOrderBook = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuTradeHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuTimeBar = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuOrderFlow = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPA = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep55 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuTrade = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBuyLimit = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBuyMarket = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSellLimit = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSellMarket = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep17 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuCancelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuCancelAndClose = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuCustomStrategies = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCCol = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuCC = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuCCForeColTxt = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuCCResetForeCol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSepCC2 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuCCBackColTxt = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuCCResetBackCol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep19 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuShowSepVol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep51 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuFont = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuForeColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuBackColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuReset = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuResetFont = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuResetForeColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuResetBackColor = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuInsertRow = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuInsertLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuClear = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep50 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuMRV = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAdditionalInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuSep9 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep16 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep1 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep4 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oGrid = new GridEx();
            this.PRI_oGoodTimer = new System.Windows.Forms.Timer(this.components);
            this.PRI_oMnuTradingSch = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oPnlControls.SuspendLayout();
            this.PRI_oPnlGridCover.SuspendLayout();
            this.PRI_oGpAccount.SuspendLayout();
            this.PRI_oGpRoute.SuspendLayout();
            this.PRI_oGpMaxShow.SuspendLayout();
            this.PRI_oGpQty.SuspendLayout();
            this.PRI_oGpSettings.SuspendLayout();
            this.PRI_oGpDuration.SuspendLayout();
            this.PRI_oGpPriceType.SuspendLayout();
            this.PRI_oGpUserTag.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.PRI_oPnlAccOther.SuspendLayout();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            this.PRI_oPnlGrid.SuspendLayout();
            this.PRI_oMnuGd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // PRI_oPnlControls
            // 
            this.PRI_oPnlControls.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oPnlControls.Location = new System.Drawing.Point(0, 365);
            this.PRI_oPnlControls.Size = new System.Drawing.Size(946, 133);
            // 
            // PRI_oRdMarket
            // 
            this.PRI_oRdMarket.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oRdLimit
            // 
            this.PRI_oRdLimit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oChkMaxShowQty
            // 
            this.PRI_oChkMaxShowQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oNmQty
            // 
            this.PRI_oNmQty.TabIndex = 0;
            // 
            // PRI_oCbDuration
            // 
            this.PRI_oCbDuration.SelectionChangeCommitted += new System.EventHandler(this.CbDurationCommitted);
            // 
            // PRI_oCbAccounts
            // 
            this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbAccounts.Size = new System.Drawing.Size(201, 24);
            // 
            // PRI_oLblMore3
            // 
            this.PRI_oLblMore3.Location = new System.Drawing.Point(237, 4);
            // 
            // PRI_oPnlGridCover
            // 
            this.PRI_oPnlGridCover.Controls.Add(this.PRI_oPnlGrid);
            this.PRI_oPnlGridCover.Size = new System.Drawing.Size(946, 325);
            // 
            // PRI_oGpAccount
            // 
            this.PRI_oGpAccount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oGpMaxShow
            // 
            this.PRI_oGpMaxShow.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oGpQty
            // 
            this.PRI_oGpQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oGpSettings
            // 
            this.PRI_oGpSettings.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oGpDuration
            // 
            this.PRI_oGpDuration.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oGpPriceType
            // 
            this.PRI_oGpPriceType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 520);
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(946, 30);
            // 
            // PRI_oTbSettings
            // 
            this.PRI_oTbSettings.Size = new System.Drawing.Size(338, 42);
            this.PRI_oTbSettings.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TbQuoteBoardButtonClick);
            // 
            // PRI_oImTbButtons
            // 
            this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
            this.PRI_oImTbButtons.Images.SetKeyName(0, "");
            this.PRI_oImTbButtons.Images.SetKeyName(1, "");
            this.PRI_oImTbButtons.Images.SetKeyName(2, "");
            this.PRI_oImTbButtons.Images.SetKeyName(3, "");
            this.PRI_oImTbButtons.Images.SetKeyName(4, "");
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Size = new System.Drawing.Size(946, 40);
            // 
            // PRI_oPnlToolbar
            // 
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(200, 0);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(746, 40);
            // 
            // PRI_oPnlHeader
            // 
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(200, 40);
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 498);
            this.PRI_oSbMain.Size = new System.Drawing.Size(946, 22);
            // 
            // PRI_oSbpText
            // 
            this.PRI_oSbpText.Width = 712;
            // 
            // PRI_oLblSearchClose
            // 
            this.PRI_oLblSearchClose.Font = new System.Drawing.Font("Trebuchet MS", 9.038462F, System.Drawing.FontStyle.Bold);
            this.PRI_oLblSearchClose.Location = new System.Drawing.Point(-72, BIDDELTA);
            this.PRI_oLblSearchClose.Size = new System.Drawing.Size(11, 19);
            // 
            // PRI_oLblScollMax
            // 
            this.PRI_oLblScollMax.Location = new System.Drawing.Point(866, 84);
            this.PRI_oLblScollMax.Name = "PRI_oLblScollMax";
            this.PRI_oLblScollMax.Size = new System.Drawing.Size(1, 1);
            this.PRI_oLblScollMax.TabIndex = 57;
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oTxtGp);
            this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(946, 325);
            this.PRI_oPnlGrid.TabIndex = 0;
            // 
            // PRI_oTxtGp
            // 
            this.PRI_oTxtGp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.PRI_oTxtGp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtGp.Location = new System.Drawing.Point(174, 152);
            this.PRI_oTxtGp.Name = "PRI_oTxtGp";
            this.PRI_oTxtGp.Size = new System.Drawing.Size(50, 13);
            this.PRI_oTxtGp.TabIndex = 0;
            this.PRI_oTxtGp.Text = "";
            this.PRI_oTxtGp.Visible = false;
            this.PRI_oTxtGp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtGpKeyDown);
            this.PRI_oTxtGp.Leave += new System.EventHandler(this.TxtGpLeave);
            this.PRI_oTxtGp.Validated += new System.EventHandler(this.TxtGpValidated);
            // 
            // PRI_oMnuGd
            // 
            this.PRI_oMnuGd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuAddContract,
            this.PRI_oMnuSep22,
            this.PRI_oMnuOrderBook,
            this.PRI_oMnuTradeHistory,
            this.PRI_oMnuOptions,
            this.PRI_oMnuTimeBar,
            this.PRI_oMnuOrderFlow,
            this.PRI_oMnuSep21,
            this.PRI_oMnuAO,
            this.PRI_oMnuPA,
            this.PRI_oMnuIBDash,
            this.PRI_oMnuSep55,
            this.PRI_oMnuTrade,
            this.PRI_oMnuCustomStrategies,
            this.PRI_oMnuSepCCol,
            this.PRI_oMnuCC,
            this.PRI_oMnuSep19,
            this.PRI_oMnuShowSepVol,
            this.PRI_oMnuSep51,
            this.PRI_oMnuFont,
            this.PRI_oMnuForeColor,
            this.PRI_oMnuBackColor,
            this.PRI_oMnuReset,
            this.PRI_oMnuCopy,
            this.PRI_oMnuPaste,
            this.PRI_oMnuInsertRow,
            this.PRI_oMnuInsertLabel,
            this.PRI_oMnuClear,
            this.PRI_oMnuDeleteRow,
            this.PRI_oMnuSep50,
            this.PRI_oMnuTradingSch,
            this.PRI_oMnuMRV,
            this.PRI_oMnuAdditionalInfo});
            this.PRI_oMnuGd.Name = "PRI_oMnuGd";
            this.PRI_oMnuGd.Size = new System.Drawing.Size(282, 640);
            this.PRI_oMnuGd.Opening += new System.ComponentModel.CancelEventHandler(this.MnuGdPopup);
            // 
            // PRI_oMnuAddContract
            // 
            this.PRI_oMnuAddContract.Name = "PRI_oMnuAddContract";
            this.PRI_oMnuAddContract.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuAddContract.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuAddContract.Text = "Search and Add Symbol...";
            this.PRI_oMnuAddContract.Click += new System.EventHandler(this.MnuAddContractClick);
            // 
            // PRI_oMnuSep22
            // 
            this.PRI_oMnuSep22.Name = "PRI_oMnuSep22";
            this.PRI_oMnuSep22.Size = new System.Drawing.Size(278, 6);
            // 
            // PRI_oMnuOrderBook
            // 
            this.PRI_oMnuOrderBook.Name = "PRI_oMnuOrderBook";
            this.PRI_oMnuOrderBook.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuOrderBook.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuOrderBook.Text = "Order Book";
            this.PRI_oMnuOrderBook.Click += new System.EventHandler(this.MnuOrderBookClick);
            // 
            // PRI_oMnuTradeHistory
            // 
            this.PRI_oMnuTradeHistory.Name = "PRI_oMnuTradeHistory";
            this.PRI_oMnuTradeHistory.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuTradeHistory.Text = "Market Data Trade History";
            this.PRI_oMnuTradeHistory.Click += new System.EventHandler(this.MnuTradeHistoryClick);
            // 
            // PRI_oMnuOptions
            // 
            this.PRI_oMnuOptions.Name = "PRI_oMnuOptions";
            this.PRI_oMnuOptions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuOptions.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuOptions.Text = "Options Board";
            this.PRI_oMnuOptions.Click += new System.EventHandler(this.MnuOptionsClick);
            // 
            // PRI_oMnuTimeBar
            // 
            this.PRI_oMnuTimeBar.Name = "PRI_oMnuTimeBar";
            this.PRI_oMnuTimeBar.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuTimeBar.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuTimeBar.Text = "Chart";
            this.PRI_oMnuTimeBar.Click += new System.EventHandler(this.MnuTimeBarClick);
            // 
            // PRI_oMnuOrderFlow
            // 
            this.PRI_oMnuOrderFlow.Name = "PRI_oMnuOrderFlow";
            this.PRI_oMnuOrderFlow.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuOrderFlow.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuOrderFlow.Text = "Order Flow";
            this.PRI_oMnuOrderFlow.Click += new System.EventHandler(this.MnuOrderFlowClick);
            // 
            // PRI_oMnuSep21
            // 
            this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
            this.PRI_oMnuSep21.Size = new System.Drawing.Size(278, 6);
            // 
            // PRI_oMnuAO
            // 
            this.PRI_oMnuAO.Name = "PRI_oMnuAO";
            this.PRI_oMnuAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuAO.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuAO.Text = "Recent Orders";
            this.PRI_oMnuAO.Click += new System.EventHandler(this.MnuAOClick);
            // 
            // PRI_oMnuPA
            // 
            this.PRI_oMnuPA.Name = "PRI_oMnuPA";
            this.PRI_oMnuPA.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuPA.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuPA.Text = "View Positions";
            this.PRI_oMnuPA.Click += new System.EventHandler(this.MnuPAClick);
            // 
            // PRI_oMnuIBDash
            // 
            this.PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
            this.PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuIBDash.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuIBDash.Text = "IB Dashboard";
            this.PRI_oMnuIBDash.Click += new System.EventHandler(this.MnuIBDashClick);
            // 
            // PRI_oMnuSep55
            // 
            this.PRI_oMnuSep55.Name = "PRI_oMnuSep55";
            this.PRI_oMnuSep55.Size = new System.Drawing.Size(278, 6);
            // 
            // PRI_oMnuTrade
            // 
            this.PRI_oMnuTrade.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuBuyLimit,
            this.PRI_oMnuBuyMarket,
            this.PRI_oMnuSellLimit,
            this.PRI_oMnuSellMarket,
            this.PRI_oMnuSep17,
            this.PRI_oMnuCancelAll,
            this.PRI_oMnuCancelAndClose});
            this.PRI_oMnuTrade.Name = "PRI_oMnuTrade";
            this.PRI_oMnuTrade.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuTrade.Text = "Trade";
            // 
            // PRI_oMnuBuyLimit
            // 
            this.PRI_oMnuBuyLimit.Name = "PRI_oMnuBuyLimit";
            this.PRI_oMnuBuyLimit.Size = new System.Drawing.Size(266, 22);
            this.PRI_oMnuBuyLimit.Text = "Buy Limit";
            this.PRI_oMnuBuyLimit.Click += new System.EventHandler(this.MnuBuyLimitClick);
            // 
            // PRI_oMnuBuyMarket
            // 
            this.PRI_oMnuBuyMarket.Name = "PRI_oMnuBuyMarket";
            this.PRI_oMnuBuyMarket.Size = new System.Drawing.Size(266, 22);
            this.PRI_oMnuBuyMarket.Text = "Buy Market";
            this.PRI_oMnuBuyMarket.Click += new System.EventHandler(this.MnuBuyMarketClick);
            // 
            // PRI_oMnuSellLimit
            // 
            this.PRI_oMnuSellLimit.Name = "PRI_oMnuSellLimit";
            this.PRI_oMnuSellLimit.Size = new System.Drawing.Size(266, 22);
            this.PRI_oMnuSellLimit.Text = "Sell Limit";
            this.PRI_oMnuSellLimit.Click += new System.EventHandler(this.MnuSellLimitClick);
            // 
            // PRI_oMnuSellMarket
            // 
            this.PRI_oMnuSellMarket.Name = "PRI_oMnuSellMarket";
            this.PRI_oMnuSellMarket.Size = new System.Drawing.Size(266, 22);
            this.PRI_oMnuSellMarket.Text = "Sell Market";
            this.PRI_oMnuSellMarket.Click += new System.EventHandler(this.MnuSellMarketClick);
            // 
            // PRI_oMnuSep17
            // 
            this.PRI_oMnuSep17.Name = "PRI_oMnuSep17";
            this.PRI_oMnuSep17.Size = new System.Drawing.Size(263, 6);
            // 
            // PRI_oMnuCancelAll
            // 
            this.PRI_oMnuCancelAll.Name = "PRI_oMnuCancelAll";
            this.PRI_oMnuCancelAll.Size = new System.Drawing.Size(266, 22);
            this.PRI_oMnuCancelAll.Text = "Pull Working Orders";
            this.PRI_oMnuCancelAll.Click += new System.EventHandler(this.MnuCancelAllClick);
            // 
            // PRI_oMnuCancelAndClose
            // 
            this.PRI_oMnuCancelAndClose.Name = "PRI_oMnuCancelAndClose";
            this.PRI_oMnuCancelAndClose.Size = new System.Drawing.Size(266, 22);
            this.PRI_oMnuCancelAndClose.Text = "Pull Working Orders && Exit Positions";
            this.PRI_oMnuCancelAndClose.Click += new System.EventHandler(this.MnuCancelAllCloseClick);
            // 
            // PRI_oMnuCustomStrategies
            // 
            this.PRI_oMnuCustomStrategies.Name = "PRI_oMnuCustomStrategies";
            this.PRI_oMnuCustomStrategies.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuCustomStrategies.Text = "Trade User Defined Option Strategies";
            this.PRI_oMnuCustomStrategies.Click += new System.EventHandler(this.MnuCustomStrategiesClick);
            //
            // PRI_oMnuSepCCol
            //
            this.PRI_oMnuSepCCol.Name = "PRI_oMnuSepCCol";
            this.PRI_oMnuSepCCol.Size = new System.Drawing.Size(278, 6);
            // 
            // PRI_oMnuCC
            // 
            this.PRI_oMnuCC.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuCCForeColTxt,
            this.PRI_oMnuCCResetForeCol,
            this.PRI_oMnuSepCC2,
            this.PRI_oMnuCCBackColTxt,
            this.PRI_oMnuCCResetBackCol});
            this.PRI_oMnuCC.BackColor = System.Drawing.Color.Moccasin;
            this.PRI_oMnuCC.Name = "PRI_oMnuCC";
            this.PRI_oMnuCC.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuCC.Text = "Custom Column";
            // 
            // PRI_oMnuCCForeColTxt
            // 
            this.PRI_oMnuCCForeColTxt.Name = "PRI_oMnuCCForeColTxt";
            this.PRI_oMnuCCForeColTxt.Size = new System.Drawing.Size(157, 22);
            this.PRI_oMnuCCForeColTxt.Text = "Forecolor";
            this.PRI_oMnuCCForeColTxt.Click += new System.EventHandler(this.MnuForeColorTextClick);
            // 
            // PRI_oMnuCCResetForeCol
            // 
            this.PRI_oMnuCCResetForeCol.Name = "PRI_oMnuCCResetForeCol";
            this.PRI_oMnuCCResetForeCol.Size = new System.Drawing.Size(157, 22);
            this.PRI_oMnuCCResetForeCol.Text = "Reset Forecolor";
            this.PRI_oMnuCCResetForeCol.Click += new System.EventHandler(this.MnuResetColForeColorClick);
            // 
            // PRI_oMnuSepCC2
            // 
            this.PRI_oMnuSepCC2.Name = "PRI_oMnuSepCC2";
            this.PRI_oMnuSepCC2.Size = new System.Drawing.Size(154, 6);
            // 
            // PRI_oMnuCCBackColTxt
            // 
            this.PRI_oMnuCCBackColTxt.Name = "PRI_oMnuCCBackColTxt";
            this.PRI_oMnuCCBackColTxt.Size = new System.Drawing.Size(157, 22);
            this.PRI_oMnuCCBackColTxt.Text = "Backcolor";
            this.PRI_oMnuCCBackColTxt.Click += new System.EventHandler(this.MnuBackColorTextClick);
            // 
            // PRI_oMnuCCResetBackCol
            // 
            this.PRI_oMnuCCResetBackCol.Name = "PRI_oMnuCCResetBackCol";
            this.PRI_oMnuCCResetBackCol.Size = new System.Drawing.Size(157, 22);
            this.PRI_oMnuCCResetBackCol.Text = "Reset Backcolor";
            this.PRI_oMnuCCResetBackCol.Click += new System.EventHandler(this.MnuResetColBackColorClick);
            // 
            // PRI_oMnuSep19
            // 
            this.PRI_oMnuSep19.Name = "PRI_oMnuSep19";
            this.PRI_oMnuSep19.Size = new System.Drawing.Size(278, 6);
            // 
            // PRI_oMnuShowSepVol
            // 
            this.PRI_oMnuShowSepVol.Name = "PRI_oMnuShowSepVol";
            this.PRI_oMnuShowSepVol.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuShowSepVol.Text = "Show separators in volume";
            this.PRI_oMnuShowSepVol.Click += new System.EventHandler(this.MnuSepVolClick);
            // 
            // PRI_oMnuSep51
            // 
            this.PRI_oMnuSep51.Name = "PRI_oMnuSep51";
            this.PRI_oMnuSep51.Size = new System.Drawing.Size(278, 6);
            // 
            // PRI_oMnuFont
            // 
            this.PRI_oMnuFont.Name = "PRI_oMnuFont";
            this.PRI_oMnuFont.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuFont.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuFont.Text = "Font...";
            this.PRI_oMnuFont.Click += new System.EventHandler(this.PRI_oMnuFontClick);
            // 
            // PRI_oMnuForeColor
            // 
            this.PRI_oMnuForeColor.Name = "PRI_oMnuForeColor";
            this.PRI_oMnuForeColor.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuForeColor.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuForeColor.Text = "Fore Color...";
            this.PRI_oMnuForeColor.Click += new System.EventHandler(this.MnuForeColorClick);
            // 
            // PRI_oMnuBackColor
            // 
            this.PRI_oMnuBackColor.Name = "PRI_oMnuBackColor";
            this.PRI_oMnuBackColor.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.K | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuBackColor.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuBackColor.Text = "Back Color...";
            this.PRI_oMnuBackColor.Click += new System.EventHandler(this.MnuBackColorClick);
            // 
            // PRI_oMnuReset
            // 
            this.PRI_oMnuReset.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuResetFont,
            this.PRI_oMnuResetForeColor,
            this.PRI_oMnuResetBackColor});
            this.PRI_oMnuReset.Name = "PRI_oMnuReset";
            this.PRI_oMnuReset.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuReset.Text = "Reset";
            // 
            // PRI_oMnuResetFont
            // 
            this.PRI_oMnuResetFont.Name = "PRI_oMnuResetFont";
            this.PRI_oMnuResetFont.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuResetFont.Size = new System.Drawing.Size(204, 22);
            this.PRI_oMnuResetFont.Text = "Font";
            this.PRI_oMnuResetFont.Click += new System.EventHandler(this.MnuResetFontClick);
            // 
            // PRI_oMnuResetForeColor
            // 
            this.PRI_oMnuResetForeColor.Name = "PRI_oMnuResetForeColor";
            this.PRI_oMnuResetForeColor.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuResetForeColor.Size = new System.Drawing.Size(204, 22);
            this.PRI_oMnuResetForeColor.Text = "Fore Color";
            this.PRI_oMnuResetForeColor.Click += new System.EventHandler(this.MnuResetForeColorClick);
            // 
            // PRI_oMnuResetBackColor
            // 
            this.PRI_oMnuResetBackColor.Name = "PRI_oMnuResetBackColor";
            this.PRI_oMnuResetBackColor.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.K | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuResetBackColor.Size = new System.Drawing.Size(204, 22);
            this.PRI_oMnuResetBackColor.Text = "Back Color";
            this.PRI_oMnuResetBackColor.Click += new System.EventHandler(this.MnuResetBackColorClick);
            // 
            // PRI_oMnuCopy
            // 
            this.PRI_oMnuCopy.Name = "PRI_oMnuCopy";
            this.PRI_oMnuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)
                        | System.Windows.Forms.Keys.Alt)));
            this.PRI_oMnuCopy.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuCopy.Text = "Copy";
            this.PRI_oMnuCopy.Click += new System.EventHandler(this.MnuCopyClick);
            // 
            // PRI_oMnuPaste
            // 
            this.PRI_oMnuPaste.Name = "PRI_oMnuPaste";
            this.PRI_oMnuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuPaste.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuPaste.Text = "Paste";
            this.PRI_oMnuPaste.Click += new System.EventHandler(this.MnuPasteClick);
            // 
            // PRI_oMnuInsertRow
            // 
            this.PRI_oMnuInsertRow.Name = "PRI_oMnuInsertRow";
            this.PRI_oMnuInsertRow.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.PRI_oMnuInsertRow.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuInsertRow.Text = "Insert";
            this.PRI_oMnuInsertRow.Click += new System.EventHandler(this.MnuInsertRowClick);
            // 
            // PRI_oMnuInsertLabel
            // 
            this.PRI_oMnuInsertLabel.Name = "PRI_oMnuInsertLabel";
            this.PRI_oMnuInsertLabel.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Shift)));
            this.PRI_oMnuInsertLabel.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuInsertLabel.Text = "Insert &Label";
            this.PRI_oMnuInsertLabel.Click += new System.EventHandler(this.MnuInsertLabelClick);
            // 
            // PRI_oMnuClear
            // 
            this.PRI_oMnuClear.Name = "PRI_oMnuClear";
            this.PRI_oMnuClear.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Shift)));
            this.PRI_oMnuClear.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuClear.Text = "Clear";
            this.PRI_oMnuClear.Click += new System.EventHandler(this.MnuClearClick);
            // 
            // PRI_oMnuDeleteRow
            // 
            this.PRI_oMnuDeleteRow.Name = "PRI_oMnuDeleteRow";
            this.PRI_oMnuDeleteRow.ShortcutKeyDisplayString = "Del";
            this.PRI_oMnuDeleteRow.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuDeleteRow.Text = "&Delete";
            this.PRI_oMnuDeleteRow.Click += new System.EventHandler(this.MnuDeleteRowClick);
            // 
            // PRI_oMnuSep50
            // 
            this.PRI_oMnuSep50.Name = "PRI_oMnuSep50";
            this.PRI_oMnuSep50.Size = new System.Drawing.Size(278, 6);
            // 
            // PRI_oMnuMRV
            // 
            this.PRI_oMnuMRV.Name = "PRI_oMnuMRV";
            this.PRI_oMnuMRV.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuMRV.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuMRV.Text = "Most Recent Values";
            this.PRI_oMnuMRV.Click += new System.EventHandler(this.MnuMRVClick);
            // 
            // PRI_oMnuAdditionalInfo
            // 
            this.PRI_oMnuAdditionalInfo.Name = "PRI_oMnuAdditionalInfo";
            this.PRI_oMnuAdditionalInfo.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuAdditionalInfo.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuAdditionalInfo.Text = "Additional Info";
            this.PRI_oMnuAdditionalInfo.Click += new System.EventHandler(this.MnuAdditionalInfoClick);
            // 
            // PRI_oMnuSep5
            // 
            this.PRI_oMnuSep5.Name = "PRI_oMnuSep5";
            this.PRI_oMnuSep5.Size = new System.Drawing.Size(246, 6);
            // 
            // PRI_oMnuSep9
            // 
            this.PRI_oMnuSep9.Name = "PRI_oMnuSep9";
            this.PRI_oMnuSep9.Size = new System.Drawing.Size(32, 19);
            this.PRI_oMnuSep9.Text = "-";
            // 
            // PRI_oMnuSep16
            // 
            this.PRI_oMnuSep16.Name = "PRI_oMnuSep16";
            this.PRI_oMnuSep16.Size = new System.Drawing.Size(32, 19);
            this.PRI_oMnuSep16.Text = "-";
            // 
            // PRI_oMnuSep1
            // 
            this.PRI_oMnuSep1.Name = "PRI_oMnuSep1";
            this.PRI_oMnuSep1.Size = new System.Drawing.Size(32, 19);
            this.PRI_oMnuSep1.Text = "-";
            // 
            // PRI_oMnuSep4
            // 
            this.PRI_oMnuSep4.Name = "PRI_oMnuSep4";
            this.PRI_oMnuSep4.Size = new System.Drawing.Size(32, 19);
            this.PRI_oMnuSep4.Text = "-";
            // 
            // PRI_oGrid
            // 
            this.PRI_oGrid.AllowDrop = true;
            this.PRI_oGrid.AttachToData = true;
            this.PRI_oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGrid.ColumnMax = 0;
            this.PRI_oGrid.ColumnZero = 0;
            this.PRI_oGrid.CustomRowThumb = false;
            this.PRI_oGrid.DisableSortIndication = false;
            this.PRI_oGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGrid.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGrid.ForceSort = true;
            this.PRI_oGrid.FriendlyName = null;
            this.PRI_oGrid.GridLineBackColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oGrid.GridLineColor = System.Drawing.Color.LightGray;
            this.PRI_oGrid.HideSelection = true;
            this.PRI_oGrid.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGrid.HzFreq = 1;
            this.PRI_oGrid.HzLine = true;
            this.PRI_oGrid.HzLineOffset = 0;
            this.PRI_oGrid.ImageColumn = false;
            this.PRI_oGrid.InterceptArrow = false;
            this.PRI_oGrid.IsColumnEditable = false;
            this.PRI_oGrid.IsValueRow = true;
            this.PRI_oGrid.Location = new System.Drawing.Point(680, 17);
            this.PRI_oGrid.ManagerRowLocation = 0;
            this.PRI_oGrid.MidColumn = -1;
            this.PRI_oGrid.MidValue = -1;
            this.PRI_oGrid.Name = "PRI_oGrid";
            this.PRI_oGrid.RestrictColumns = false;
            this.PRI_oGrid.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oGrid.ShowContextMenu = true;
            this.PRI_oGrid.StreamFrequency = -1;
            this.PRI_oGrid.StreamHeader = false;
            this.PRI_oGrid.StreamingOn = false;
            this.PRI_oGrid.TabIndex = 0;
            this.PRI_oGrid.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGrid.VtFreq = 1;
            this.PRI_oGrid.VtLine = true;
            this.PRI_oGrid.VtLineOffset = 0;
            // 
            // PRI_oGoodTimer
            // 
            this.PRI_oGoodTimer.Tick += new System.EventHandler(this.TmTick);
            // 
            // PRI_oMnuTradingSch
            // 
            this.PRI_oMnuTradingSch.Name = "PRI_oMnuTradingSch";
            this.PRI_oMnuTradingSch.Size = new System.Drawing.Size(281, 22);
            this.PRI_oMnuTradingSch.Text = "Trading Schedule";
            this.PRI_oMnuTradingSch.Click += new System.EventHandler(this.MnuTradingSchClick);
            // 
            // QuoteBoard
            // 
            this.AutoSaveAvailable = true;
            this.ClientSize = new System.Drawing.Size(946, 572);
            this.Controls.Add(this.PRI_oLblScollMax);
            this.Header = true;
            this.Name = "QuoteBoard";
            this.Text = "Quote Board";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Leave += new System.EventHandler(this.HideTick);
            this.MouseLeave += new System.EventHandler(this.HideTick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMoveExit);
            this.Move += new System.EventHandler(this.HideTick);
            this.Resize += new System.EventHandler(this.FrmResize);
            this.Controls.SetChildIndex(this.PRI_oPnlBottom, 0);
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oLblMore3, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlControls, 0);
            this.Controls.SetChildIndex(this.PRI_oLblScollMax, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlGridCover, 0);
            this.PRI_oPnlControls.ResumeLayout(false);
            this.PRI_oPnlControls.PerformLayout();
            this.PRI_oPnlGridCover.ResumeLayout(false);
            this.PRI_oGpAccount.ResumeLayout(false);
            this.PRI_oGpRoute.ResumeLayout(false);
            this.PRI_oGpMaxShow.ResumeLayout(false);
            this.PRI_oGpMaxShow.PerformLayout();
            this.PRI_oGpQty.ResumeLayout(false);
            this.PRI_oGpSettings.ResumeLayout(false);
            this.PRI_oGpSettings.PerformLayout();
            this.PRI_oGpDuration.ResumeLayout(false);
            this.PRI_oGpPriceType.ResumeLayout(false);
            this.PRI_oGpPriceType.PerformLayout();
            this.PRI_oGpUserTag.ResumeLayout(false);
            this.PRI_oGpUserTag.PerformLayout();
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlBottom.PerformLayout();
            this.PRI_oPnlAccOther.ResumeLayout(false);
            this.PRI_oPnlAccOther.PerformLayout();
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlToolbar.ResumeLayout(false);
            this.PRI_oPnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            this.PRI_oPnlGrid.ResumeLayout(false);
            this.PRI_oMnuGd.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private SymbolFinder PRI_oSymbolFinder;
        private Point PRI_oMouseLocation;
        private System.Windows.Forms.Label PRI_oLblScollMax;
        private System.Windows.Forms.Panel PRI_oPnlGrid;
        private System.Windows.Forms.RichTextBox PRI_oTxtGp;
        private ContextMenuStripEx PRI_oMnuGd;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAddContract;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep22;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOrderBook;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuTradeHistory;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOptions;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuTimeBar;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOrderFlow;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep21;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAO;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPA;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuIBDash;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep55;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuTrade;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuBuyLimit;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuBuyMarket;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSellLimit;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSellMarket;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep17;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCancelAll;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCancelAndClose;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCustomStrategies;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSepCCol;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCC;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCCForeColTxt;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCCResetForeCol;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSepCC2;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCCBackColTxt;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCCResetBackCol;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep19;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuShowSepVol;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep51;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuFont;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuForeColor;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuBackColor;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuReset;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuResetFont;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuResetForeColor;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuResetBackColor;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCopy;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPaste;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuInsertRow;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuInsertLabel;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuClear;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuDeleteRow;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep50;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuMRV;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAdditionalInfo;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep5;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep9;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep16;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep1;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep4;
        private GridEx PRI_oGrid;
        private System.Windows.Forms.Timer PRI_oGoodTimer;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuTradingSch;
        private System.Collections.Hashtable PRI_oUserData2;
        public TickPrice PUB_oTickPrice = new TickPrice();
        private System.Collections.ArrayList PRI_oSavedSymbols;
        private System.Collections.Generic.List<string> PRI_sTokens = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Xceed.Grid.CellRow>> PUB_oTagList = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Xceed.Grid.CellRow>>();
        private int PRI_iSvScrollPos;
        private int PRI_iAddSymbolIndex;
        private System.Collections.Generic.SortedList<string, object> PRI_oUserColumns = new System.Collections.Generic.SortedList<string, object>();
        public static int PUB_iInstanceCount;
        private DeltaType PRI_oDeltaType;
        private Xceed.Grid.Cell PRI_oPrevCell;
        private System.Drawing.Point PRI_oPoint;
        private Xceed.Grid.VisualGridElement PRI_oSelectedElement;
        private bool PRI_bTiedToTimer;
    }
}
