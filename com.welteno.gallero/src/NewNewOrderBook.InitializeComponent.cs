/*
 * Creates the order book window's panels, buttons, menus and timers, sets their layout and hooks
 * their events to handlers, with layout suspended until all properties are set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Microsoft.Win32;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32.SafeHandles;
using System.IO.Compression;

namespace com.welteno.gallero
{
	public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
	{
		/// <summary>
		/// PRI_oPnlTop, PRI_oSbMain and the status bar panels are not created here, so they must
		/// already exist before this runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewNewOrderBook));
			this.PRI_oPnlLadder = new PanelWithBorder();
			this.PRI_oPnlLegendTracker = new System.Windows.Forms.Panel();
			this.PRI_oLblLgLegend = new System.Windows.Forms.Label();
			this.PRI_oGpLgLegend = new PanelWithBorder();
			this.PRI_oRdFreeze = new System.Windows.Forms.RadioButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.PRI_oLblLgLast = new System.Windows.Forms.Label();
			this.PRI_oPnlLgLast = new PanelWithBorder();
			this.PRI_oLblLgAvgFill = new System.Windows.Forms.Label();
			this.PRI_oLblLgOpening = new System.Windows.Forms.Label();
			this.PRI_oLblLgVWAP = new System.Windows.Forms.Label();
			this.PRI_oPnlLgLean = new PanelWithBorder();
			this.PRI_oLblLgLean = new System.Windows.Forms.Label();
			this.PRI_oLblLgClose = new System.Windows.Forms.Label();
			this.PRI_oPnlLgAvgFill = new PanelWithBorder();
			this.PRI_oPnlLgOpening = new PanelWithBorder();
			this.PRI_oPnlLgVWAP = new PanelWithBorder();
			this.PRI_oPnlLgClose = new PanelWithBorder();
			this.PRI_oRdFreezeAt = new System.Windows.Forms.RadioButton();
			this.PRI_oLblLgInfo = new System.Windows.Forms.Label();
			this.PRI_oPnlSetSize = new System.Windows.Forms.Panel();
			this.PRI_oNmSetSize = new Numeric();
			this.PRI_oGpBid = new GroupBoxEx();
			this.PRI_oBnSellBid = new System.Windows.Forms.Button();
			this.PRI_oBnBuyBid = new System.Windows.Forms.Button();
			this.PRI_oGpAsk = new GroupBoxEx();
			this.PRI_oBnSellAsk = new System.Windows.Forms.Button();
			this.PRI_oBnBuyAsk = new System.Windows.Forms.Button();
			this.PRI_oLblSymbol = new System.Windows.Forms.Label();
			this.PRI_oGpQty = new GroupBoxEx();
			this.PRI_oBn6 = new System.Windows.Forms.Button();
			this.PRI_oBn4 = new System.Windows.Forms.Button();
			this.PRI_oBn3 = new System.Windows.Forms.Button();
			this.PRI_oBn2 = new System.Windows.Forms.Button();
			this.PRI_oNuQty = new Numeric();
			this.PRI_oBn1 = new System.Windows.Forms.Button();
			this.PRI_oBn5 = new System.Windows.Forms.Button();
			this.PRI_oBnDefault = new System.Windows.Forms.Button();
			this.PRI_oBnZero = new System.Windows.Forms.Button();
			this.PRI_oMnuCxtButton = new ContextMenuStripEx(this.components);
			this.PRI_oMnuSetSize = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oBnSellMarket = new CustomButton();
			this.PRI_oBnBuyMarket = new CustomButton();
			this.PRI_oBnPullExit = new CustomButton();
			this.PRI_oPnlQuoteBar = new PanelWithBorder();
			this.PRI_oLblMP = new LinkLabelEx();
			this.PRI_oLblStatistics = new LinkLabelEx();
			this.PRI_oBnLink = new LinkLabelEx();
			this.PRI_oPnlAccount = new System.Windows.Forms.Panel();
			this.PRI_oCbAccounts = new ComboBoxSearchable();
			this.PRI_oLblAcc = new LinkLabelEx();
			this.PRI_oLblAccount = new System.Windows.Forms.Label();
			this.PRI_oLblAccTemplate = new System.Windows.Forms.Label();
			this.PRI_oLblLegend = new LinkLabelEx();
			this.PRI_oGpQuote = new GroupBoxEx();
			this.PRI_oBnQuote = new CustomButton();
			this.PRI_oBnSubmitQuote = new CustomButton();
			this.PRI_oLblHideButtons = new LinkLabelEx();
			this.PRI_oTxtSymbol = new TextBoxEx();
			this.PRI_oLblFrozen = new LinkLabelEx();
			this.PRI_oGpAccTemp = new GroupBoxEx();
			this.PRI_oBnAccTemp = new CustomButton();
			this.PRI_oCbAccTemp = new ComboBoxEx();
			this.PRI_oBnAccTempConfig = new CustomButton();
			this.PRI_oPnlAccData = new System.Windows.Forms.Panel();
			this.PRI_oLblAvgPriceC = new System.Windows.Forms.Label();
			this.PRI_oLblBalance = new System.Windows.Forms.Label();
			this.PRI_oLblPosition = new LabelAntiAlias();
			this.PRI_oLblPositionC = new System.Windows.Forms.Label();
			this.PRI_oLblPNLC = new System.Windows.Forms.Label();
			this.PRI_oLblAvgPrice = new LabelAntiAlias();
			this.PRI_oLblPNL = new LabelAntiAlias();
			this.PRI_oLblBuyingPower = new LabelAntiAlias();
			this.PRI_oLblParams = new LinkLabelEx();
			this.PRI_oLblMoreOptions = new LinkLabelEx();
			this.PRI_oGpBracket = new GroupBoxEx();
			this.PRI_oBnBracket = new CustomButton();
			this.PRI_oCbBracket = new ComboBoxEx();
			this.PRI_oBnBracketConfig = new CustomButton();
			this.PRI_oGpOCO = new GroupBoxEx();
			this.PRI_oBnOCO = new CustomButton();
			this.PRI_oBnSubmitOCO = new CustomButton();
			this.PRI_oLblDesc = new LinkLabelEx();
			this.PRI_oLblStatus = new System.Windows.Forms.Label();
			this.PRI_oBnCancelAll = new CustomButton();
			this.PRI_oTbnHide = new System.Windows.Forms.ToolBarButton();
			this.PRI_oMnuHideTradebar = new MenuItemEx();
			this.PRI_oTip = new System.Windows.Forms.ToolTip(this.components);
			this.PRI_oBnReverse = new CustomButton();
			this.PRI_oPnlDown = new PanelWithBorder();
			this.PRI_oTimer = new System.Windows.Forms.Timer(this.components);
			this.PRI_oGrid = new GridEx();
			this.PRI_oMnuGrid = new ContextMenuStripEx(this.components);
			this.PRI_oMnuSearch = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep18 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuFullScreen = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep17 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuAnalytics = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuTPO = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep65 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuHideButtons = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuHideAccId = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuHideTop = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep89 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuClassic = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuDrawLinks = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep90 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuLegend = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuImplicitOrExplicit = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oChkImpExpBook = new ToolStripRadioItem();
			this.PRI_oChkImpBook = new ToolStripRadioItem();
			this.PRI_oChkExpBook = new ToolStripRadioItem();
			this.PRI_oMnuSep99 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuPositions = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuMktMaker = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep51 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuTradeHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuOptionsBoard = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuChart = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuOrderFlow = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep28 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuDisable = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuAddMoreButtons = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuRearrange = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep31 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuEnDisCanAll = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuEnDisCanAllFltn = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuEnDisRevPos = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep30 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuEnDisBuyMkt = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuEnDisSellMkt = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep29 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuPriceAlert = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep38 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuCancelAll = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuCanClose = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuReversePos = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep19 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuBuyMarket = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSellMarket = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep20 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuJoinBid = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuJoinAsk = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuJoinAskBid = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuBuyAtAsk = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSellAtBid = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSetPrice = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep16 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep13 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep12 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oPnlShowHide = new System.Windows.Forms.Panel();
			this.PRI_oBnTHide = new NoFocusCueButton();
			this.PRI_oTpAccount = new System.Windows.Forms.ToolTip(this.components);
			this.PRI_oPnlBottom = new PanelWithBorder();
			this.PRI_oTmRevPos = new System.Windows.Forms.Timer(this.components);
			this.PRI_oTmSemiStatic = new System.Windows.Forms.Timer(this.components);
			this.PRI_oTmExitPos = new System.Windows.Forms.Timer(this.components);
			this.PRI_oPnlTop.SuspendLayout();
			this.PRI_oPnlToolbar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
			this.PRI_oPnlLadder.SuspendLayout();
			this.PRI_oPnlLegendTracker.SuspendLayout();
			this.PRI_oGpLgLegend.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.PRI_oPnlSetSize.SuspendLayout();
			this.PRI_oGpBid.SuspendLayout();
			this.PRI_oGpAsk.SuspendLayout();
			this.PRI_oGpQty.SuspendLayout();
			this.PRI_oMnuCxtButton.SuspendLayout();
			this.PRI_oPnlQuoteBar.SuspendLayout();
			this.PRI_oPnlAccount.SuspendLayout();
			this.PRI_oGpQuote.SuspendLayout();
			this.PRI_oGpAccTemp.SuspendLayout();
			this.PRI_oPnlAccData.SuspendLayout();
			this.PRI_oGpBracket.SuspendLayout();
			this.PRI_oGpOCO.SuspendLayout();
			this.PRI_oPnlDown.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).BeginInit();
			this.PRI_oMnuGrid.SuspendLayout();
			this.PRI_oPnlShowHide.SuspendLayout();
			this.PRI_oPnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oTbSettings
			// 
			this.PRI_oTbSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PRI_oTbnHide});
			this.PRI_oTbSettings.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTbSettings.Location = new System.Drawing.Point(8, 2);
			this.PRI_oTbSettings.Size = new System.Drawing.Size(390, 34);
			this.PRI_oTbSettings.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TbOBButtonClick);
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
			this.PRI_oPnlTop.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oPnlTop.Size = new System.Drawing.Size(494, 40);
			// 
			// PRI_oPnlToolbar
			// 
			this.PRI_oPnlToolbar.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oPnlToolbar.Location = new System.Drawing.Point(178, 0);
			this.PRI_oPnlToolbar.Size = new System.Drawing.Size(316, 40);
			// 
			// PRI_oPnlHeader
			// 
			this.PRI_oPnlHeader.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oPnlHeader.Size = new System.Drawing.Size(178, 40);
			// 
			// PRI_oMnuTool
			// 
			this.PRI_oMnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuHideTradebar});
			// 
			// PRI_oSbMain
			// 
			this.PRI_oSbMain.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oSbMain.Location = new System.Drawing.Point(0, 748);
			this.PRI_oSbMain.Size = new System.Drawing.Size(494, 22);
			// 
			// PRI_oSbpText
			// 
			this.PRI_oSbpText.Width = 260;
			// 
			// PRI_oLblPBO
			// 
			this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 316);
			// 
			// PRI_oLblTPBR
			// 
			this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 315);
			// 
			// PRI_oLblSearchClose
			// 
			this.PRI_oLblSearchClose.Location = new System.Drawing.Point(-1618, RANGE_TWO);
			// 
			// PRI_oPnlLadder
			// 
			this.PRI_oPnlLadder.Angle = 90;
			this.PRI_oPnlLadder.BackColor = System.Drawing.Color.Black;
			this.PRI_oPnlLadder.BellShape = false;
			this.PRI_oPnlLadder.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlLadder.Controls.Add(this.PRI_oPnlLegendTracker);
			this.PRI_oPnlLadder.Controls.Add(this.PRI_oPnlSetSize);
			this.PRI_oPnlLadder.Controls.Add(this.PRI_oGpBid);
			this.PRI_oPnlLadder.Controls.Add(this.PRI_oGpAsk);
			this.PRI_oPnlLadder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlLadder.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlLadder.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlLadder.Location = new System.Drawing.Point(0, 260);
			this.PRI_oPnlLadder.ManualRepaint = false;
			this.PRI_oPnlLadder.Name = "PRI_oPnlLadder";
			this.PRI_oPnlLadder.Size = new System.Drawing.Size(494, 456);
			this.PRI_oPnlLadder.TabIndex = 1;
			// 
			// PRI_oPnlLegendTracker
			// 
			this.PRI_oPnlLegendTracker.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlLegendTracker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlLegendTracker.BackgroundImage")));
			this.PRI_oPnlLegendTracker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLegendTracker.Controls.Add(this.PRI_oLblLgLegend);
			this.PRI_oPnlLegendTracker.Controls.Add(this.PRI_oGpLgLegend);
			this.PRI_oPnlLegendTracker.Controls.Add(this.PRI_oLblLgInfo);
			this.PRI_oPnlLegendTracker.Location = new System.Drawing.Point(6, 75);
			this.PRI_oPnlLegendTracker.Name = "PRI_oPnlLegendTracker";
			this.PRI_oPnlLegendTracker.Size = new System.Drawing.Size(360, 197);
			this.PRI_oPnlLegendTracker.TabIndex = 169;
			this.PRI_oPnlLegendTracker.Text = "One Cancels All";
			this.PRI_oPnlLegendTracker.Visible = false;
			// 
			// PRI_oLblLgLegend
			// 
			this.PRI_oLblLgLegend.AutoSize = true;
			this.PRI_oLblLgLegend.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblLgLegend.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblLgLegend.ForeColor = System.Drawing.Color.LightSkyBlue;
			this.PRI_oLblLgLegend.Location = new System.Drawing.Point(16, 4);
			this.PRI_oLblLgLegend.Name = "PRI_oLblLgLegend";
			this.PRI_oLblLgLegend.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblLgLegend.TabIndex = 186;
			this.PRI_oLblLgLegend.Text = "Legend";
			this.PRI_oLblLgLegend.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oGpLgLegend
			// 
			this.PRI_oGpLgLegend.Angle = 90;
			this.PRI_oGpLgLegend.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpLgLegend.BellShape = false;
			this.PRI_oGpLgLegend.BorderColor = System.Drawing.Color.Gray;
			this.PRI_oGpLgLegend.Controls.Add(this.PRI_oRdFreeze);
			this.PRI_oGpLgLegend.Controls.Add(this.tableLayoutPanel1);
			this.PRI_oGpLgLegend.Controls.Add(this.PRI_oRdFreezeAt);
			this.PRI_oGpLgLegend.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oGpLgLegend.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oGpLgLegend.Location = new System.Drawing.Point(7, 12);
			this.PRI_oGpLgLegend.ManualRepaint = false;
			this.PRI_oGpLgLegend.Name = "PRI_oGpLgLegend";
			this.PRI_oGpLgLegend.Size = new System.Drawing.Size(344, 163);
			this.PRI_oGpLgLegend.TabIndex = 185;
			// 
			// PRI_oRdFreeze
			// 
			this.PRI_oRdFreeze.AutoSize = true;
			this.PRI_oRdFreeze.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oRdFreeze.ForeColor = System.Drawing.Color.White;
			this.PRI_oRdFreeze.Location = new System.Drawing.Point(203, 420);
			this.PRI_oRdFreeze.Name = "PRI_oRdFreeze";
			this.PRI_oRdFreeze.Size = new System.Drawing.Size(59, ROW_LIM);
			this.PRI_oRdFreeze.TabIndex = 2;
			this.PRI_oRdFreeze.Text = "always";
			this.PRI_oRdFreeze.UseVisualStyleBackColor = false;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.PRI_oLblLgLast, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oPnlLgLast, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oLblLgAvgFill, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oLblLgOpening, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oLblLgVWAP, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oPnlLgLean, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oLblLgLean, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oLblLgClose, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oPnlLgAvgFill, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oPnlLgOpening, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oPnlLgVWAP, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.PRI_oPnlLgClose, 0, 2);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(RANGE_TWO, 13);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(326, 146);
			this.tableLayoutPanel1.TabIndex = 184;
			// 
			// PRI_oLblLgLast
			// 
			this.PRI_oLblLgLast.AutoSize = true;
			this.PRI_oLblLgLast.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblLgLast.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLblLgLast.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oLblLgLast.Location = new System.Drawing.Point(33, 0);
			this.PRI_oLblLgLast.Name = "PRI_oLblLgLast";
			this.PRI_oLblLgLast.Size = new System.Drawing.Size(290, 24);
			this.PRI_oLblLgLast.TabIndex = 176;
			this.PRI_oLblLgLast.Text = "Last Price";
			this.PRI_oLblLgLast.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oPnlLgLast
			// 
			this.PRI_oPnlLgLast.Angle = 90;
			this.PRI_oPnlLgLast.BackColor = System.Drawing.Color.DarkGray;
			this.PRI_oPnlLgLast.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLgLast.BellShape = true;
			this.PRI_oPnlLgLast.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlLgLast.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgLast.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgLast.Location = new System.Drawing.Point(3, 3);
			this.PRI_oPnlLgLast.ManualRepaint = false;
			this.PRI_oPnlLgLast.Name = "PRI_oPnlLgLast";
			this.PRI_oPnlLgLast.Size = new System.Drawing.Size(24, 16);
			this.PRI_oPnlLgLast.TabIndex = 175;
			this.PRI_oPnlLgLast.Text = "One Cancels All";
			// 
			// PRI_oLblLgAvgFill
			// 
			this.PRI_oLblLgAvgFill.AutoSize = true;
			this.PRI_oLblLgAvgFill.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblLgAvgFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLblLgAvgFill.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oLblLgAvgFill.Location = new System.Drawing.Point(33, 120);
			this.PRI_oLblLgAvgFill.Name = "PRI_oLblLgAvgFill";
			this.PRI_oLblLgAvgFill.Size = new System.Drawing.Size(290, 26);
			this.PRI_oLblLgAvgFill.TabIndex = 170;
			this.PRI_oLblLgAvgFill.Text = "Avg Open Fill Price";
			this.PRI_oLblLgAvgFill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oLblLgOpening
			// 
			this.PRI_oLblLgOpening.AutoSize = true;
			this.PRI_oLblLgOpening.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblLgOpening.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLblLgOpening.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oLblLgOpening.Location = new System.Drawing.Point(33, 96);
			this.PRI_oLblLgOpening.Name = "PRI_oLblLgOpening";
			this.PRI_oLblLgOpening.Size = new System.Drawing.Size(290, 24);
			this.PRI_oLblLgOpening.TabIndex = 174;
			this.PRI_oLblLgOpening.Text = "Open/Opening Indicator Price";
			this.PRI_oLblLgOpening.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oLblLgVWAP
			// 
			this.PRI_oLblLgVWAP.AutoSize = true;
			this.PRI_oLblLgVWAP.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblLgVWAP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLblLgVWAP.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oLblLgVWAP.Location = new System.Drawing.Point(33, 72);
			this.PRI_oLblLgVWAP.Name = "PRI_oLblLgVWAP";
			this.PRI_oLblLgVWAP.Size = new System.Drawing.Size(290, 24);
			this.PRI_oLblLgVWAP.TabIndex = 182;
			this.PRI_oLblLgVWAP.Text = "VWAP";
			this.PRI_oLblLgVWAP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oPnlLgLean
			// 
			this.PRI_oPnlLgLean.Angle = 90;
			this.PRI_oPnlLgLean.BackColor = System.Drawing.Color.DarkGray;
			this.PRI_oPnlLgLean.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLgLean.BellShape = true;
			this.PRI_oPnlLgLean.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlLgLean.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgLean.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgLean.Location = new System.Drawing.Point(3, 27);
			this.PRI_oPnlLgLean.ManualRepaint = false;
			this.PRI_oPnlLgLean.Name = "PRI_oPnlLgLean";
			this.PRI_oPnlLgLean.Size = new System.Drawing.Size(24, 16);
			this.PRI_oPnlLgLean.TabIndex = 177;
			this.PRI_oPnlLgLean.Text = "One Cancels All";
			// 
			// PRI_oLblLgLean
			// 
			this.PRI_oLblLgLean.AutoSize = true;
			this.PRI_oLblLgLean.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblLgLean.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLblLgLean.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oLblLgLean.Location = new System.Drawing.Point(33, 24);
			this.PRI_oLblLgLean.Name = "PRI_oLblLgLean";
			this.PRI_oLblLgLean.Size = new System.Drawing.Size(290, 24);
			this.PRI_oLblLgLean.TabIndex = 178;
			this.PRI_oLblLgLean.Text = "Lean Price";
			this.PRI_oLblLgLean.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oLblLgClose
			// 
			this.PRI_oLblLgClose.AutoSize = true;
			this.PRI_oLblLgClose.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblLgClose.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLblLgClose.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oLblLgClose.Location = new System.Drawing.Point(33, 48);
			this.PRI_oLblLgClose.Name = "PRI_oLblLgClose";
			this.PRI_oLblLgClose.Size = new System.Drawing.Size(290, 24);
			this.PRI_oLblLgClose.TabIndex = 180;
			this.PRI_oLblLgClose.Text = "Settlement/Close Price";
			this.PRI_oLblLgClose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oPnlLgAvgFill
			// 
			this.PRI_oPnlLgAvgFill.Angle = 90;
			this.PRI_oPnlLgAvgFill.BackColor = System.Drawing.Color.DarkGray;
			this.PRI_oPnlLgAvgFill.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLgAvgFill.BellShape = true;
			this.PRI_oPnlLgAvgFill.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlLgAvgFill.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgAvgFill.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgAvgFill.Location = new System.Drawing.Point(3, 123);
			this.PRI_oPnlLgAvgFill.ManualRepaint = false;
			this.PRI_oPnlLgAvgFill.Name = "PRI_oPnlLgAvgFill";
			this.PRI_oPnlLgAvgFill.Size = new System.Drawing.Size(24, 16);
			this.PRI_oPnlLgAvgFill.TabIndex = 169;
			this.PRI_oPnlLgAvgFill.Text = "One Cancels All";
			// 
			// PRI_oPnlLgOpening
			// 
			this.PRI_oPnlLgOpening.Angle = 90;
			this.PRI_oPnlLgOpening.BackColor = System.Drawing.Color.DarkGray;
			this.PRI_oPnlLgOpening.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLgOpening.BellShape = true;
			this.PRI_oPnlLgOpening.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlLgOpening.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgOpening.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgOpening.Location = new System.Drawing.Point(3, 99);
			this.PRI_oPnlLgOpening.ManualRepaint = false;
			this.PRI_oPnlLgOpening.Name = "PRI_oPnlLgOpening";
			this.PRI_oPnlLgOpening.Size = new System.Drawing.Size(24, 16);
			this.PRI_oPnlLgOpening.TabIndex = 172;
			this.PRI_oPnlLgOpening.Text = "One Cancels All";
			// 
			// PRI_oPnlLgVWAP
			// 
			this.PRI_oPnlLgVWAP.Angle = 90;
			this.PRI_oPnlLgVWAP.BackColor = System.Drawing.Color.DarkGray;
			this.PRI_oPnlLgVWAP.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLgVWAP.BellShape = true;
			this.PRI_oPnlLgVWAP.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlLgVWAP.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgVWAP.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgVWAP.Location = new System.Drawing.Point(3, 75);
			this.PRI_oPnlLgVWAP.ManualRepaint = false;
			this.PRI_oPnlLgVWAP.Name = "PRI_oPnlLgVWAP";
			this.PRI_oPnlLgVWAP.Size = new System.Drawing.Size(24, 16);
			this.PRI_oPnlLgVWAP.TabIndex = 181;
			this.PRI_oPnlLgVWAP.Text = "One Cancels All";
			// 
			// PRI_oPnlLgClose
			// 
			this.PRI_oPnlLgClose.Angle = 90;
			this.PRI_oPnlLgClose.BackColor = System.Drawing.Color.DarkGray;
			this.PRI_oPnlLgClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLgClose.BellShape = true;
			this.PRI_oPnlLgClose.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlLgClose.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgClose.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlLgClose.Location = new System.Drawing.Point(3, 51);
			this.PRI_oPnlLgClose.ManualRepaint = false;
			this.PRI_oPnlLgClose.Name = "PRI_oPnlLgClose";
			this.PRI_oPnlLgClose.Size = new System.Drawing.Size(24, 16);
			this.PRI_oPnlLgClose.TabIndex = 179;
			this.PRI_oPnlLgClose.Text = "One Cancels All";
			// 
			// PRI_oRdFreezeAt
			// 
			this.PRI_oRdFreezeAt.AutoSize = true;
			this.PRI_oRdFreezeAt.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oRdFreezeAt.ForeColor = System.Drawing.Color.White;
			this.PRI_oRdFreezeAt.Location = new System.Drawing.Point(84, 422);
			this.PRI_oRdFreezeAt.Name = "PRI_oRdFreezeAt";
			this.PRI_oRdFreezeAt.Size = new System.Drawing.Size(88, ROW_LIM);
			this.PRI_oRdFreezeAt.TabIndex = 3;
			this.PRI_oRdFreezeAt.Text = "beginning at";
			this.PRI_oRdFreezeAt.UseVisualStyleBackColor = false;
			// 
			// PRI_oLblLgInfo
			// 
			this.PRI_oLblLgInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oLblLgInfo.AutoSize = true;
			this.PRI_oLblLgInfo.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblLgInfo.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oLblLgInfo.Location = new System.Drawing.Point(156, 177);
			this.PRI_oLblLgInfo.Name = "PRI_oLblLgInfo";
			this.PRI_oLblLgInfo.Size = new System.Drawing.Size(200, 16);
			this.PRI_oLblLgInfo.TabIndex = 183;
			this.PRI_oLblLgInfo.Text = "Use Preferences, Colors tab to change";
			// 
			// PRI_oPnlSetSize
			// 
			this.PRI_oPnlSetSize.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlSetSize.Controls.Add(this.PRI_oNmSetSize);
			this.PRI_oPnlSetSize.Location = new System.Drawing.Point(208, 227);
			this.PRI_oPnlSetSize.Name = "PRI_oPnlSetSize";
			this.PRI_oPnlSetSize.Size = new System.Drawing.Size(76, 24);
			this.PRI_oPnlSetSize.TabIndex = 127;
			this.PRI_oPnlSetSize.Visible = false;
			// 
			// PRI_oNmSetSize
			// 
			this.PRI_oNmSetSize.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmSetSize.DecimalPlaces = 0;
			this.PRI_oNmSetSize.FocusOnUpDown = false;
			this.PRI_oNmSetSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmSetSize.FormatString = null;
			this.PRI_oNmSetSize.FormatText = false;
			this.PRI_oNmSetSize.HandleMouseEnter = false;
			this.PRI_oNmSetSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmSetSize.Location = new System.Drawing.Point(6, 3);
			this.PRI_oNmSetSize.Name = "PRI_oNmSetSize";
			this.PRI_oNmSetSize.ReadOnly = false;
			this.PRI_oNmSetSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmSetSize.SelectAllOnEnter = false;
			this.PRI_oNmSetSize.Size = new System.Drawing.Size(57, 21);
			this.PRI_oNmSetSize.TabIndex = 125;
			this.PRI_oNmSetSize.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oGpBid
			// 
			this.PRI_oGpBid.Controls.Add(this.PRI_oBnSellBid);
			this.PRI_oGpBid.Controls.Add(this.PRI_oBnBuyBid);
			this.PRI_oGpBid.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oGpBid.Location = new System.Drawing.Point(268, 136);
			this.PRI_oGpBid.Name = "PRI_oGpBid";
			this.PRI_oGpBid.Size = new System.Drawing.Size(108, 48);
			this.PRI_oGpBid.TabIndex = 7;
			this.PRI_oGpBid.TabStop = false;
			this.PRI_oGpBid.Text = "Trade at Bid";
			this.PRI_oGpBid.Visible = false;
			// 
			// PRI_oBnSellBid
			// 
			this.PRI_oBnSellBid.BackColor = System.Drawing.Color.Pink;
			this.PRI_oBnSellBid.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnSellBid.Location = new System.Drawing.Point(56, 18);
			this.PRI_oBnSellBid.Name = "PRI_oBnSellBid";
			this.PRI_oBnSellBid.Size = new System.Drawing.Size(42, 24);
			this.PRI_oBnSellBid.TabIndex = 1;
			this.PRI_oBnSellBid.Text = "Sell";
			this.PRI_oBnSellBid.UseVisualStyleBackColor = false;
			this.PRI_oBnSellBid.Click += new System.EventHandler(this.BnSellBidClick);
			// 
			// PRI_oBnBuyBid
			// 
			this.PRI_oBnBuyBid.BackColor = System.Drawing.Color.LightSteelBlue;
			this.PRI_oBnBuyBid.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnBuyBid.Location = new System.Drawing.Point(RANGE_TWO, 18);
			this.PRI_oBnBuyBid.Name = "PRI_oBnBuyBid";
			this.PRI_oBnBuyBid.Size = new System.Drawing.Size(40, 24);
			this.PRI_oBnBuyBid.TabIndex = 0;
			this.PRI_oBnBuyBid.Text = "Buy";
			this.PRI_oBnBuyBid.UseVisualStyleBackColor = false;
			this.PRI_oBnBuyBid.Click += new System.EventHandler(this.BnBuyBidClick);
			// 
			// PRI_oGpAsk
			// 
			this.PRI_oGpAsk.Controls.Add(this.PRI_oBnSellAsk);
			this.PRI_oGpAsk.Controls.Add(this.PRI_oBnBuyAsk);
			this.PRI_oGpAsk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oGpAsk.Location = new System.Drawing.Point(268, 71);
			this.PRI_oGpAsk.Name = "PRI_oGpAsk";
			this.PRI_oGpAsk.Size = new System.Drawing.Size(108, 48);
			this.PRI_oGpAsk.TabIndex = 8;
			this.PRI_oGpAsk.TabStop = false;
			this.PRI_oGpAsk.Text = "Trade at Ask";
			this.PRI_oGpAsk.Visible = false;
			// 
			// PRI_oBnSellAsk
			// 
			this.PRI_oBnSellAsk.BackColor = System.Drawing.Color.Pink;
			this.PRI_oBnSellAsk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnSellAsk.Location = new System.Drawing.Point(60, 18);
			this.PRI_oBnSellAsk.Name = "PRI_oBnSellAsk";
			this.PRI_oBnSellAsk.Size = new System.Drawing.Size(40, 24);
			this.PRI_oBnSellAsk.TabIndex = 1;
			this.PRI_oBnSellAsk.Text = "Sell";
			this.PRI_oBnSellAsk.UseVisualStyleBackColor = false;
			this.PRI_oBnSellAsk.Click += new System.EventHandler(this.BnSellAskClick);
			// 
			// PRI_oBnBuyAsk
			// 
			this.PRI_oBnBuyAsk.BackColor = System.Drawing.Color.LightSteelBlue;
			this.PRI_oBnBuyAsk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnBuyAsk.Location = new System.Drawing.Point(12, 18);
			this.PRI_oBnBuyAsk.Name = "PRI_oBnBuyAsk";
			this.PRI_oBnBuyAsk.Size = new System.Drawing.Size(40, 24);
			this.PRI_oBnBuyAsk.TabIndex = 0;
			this.PRI_oBnBuyAsk.Text = "Buy";
			this.PRI_oBnBuyAsk.UseVisualStyleBackColor = false;
			this.PRI_oBnBuyAsk.Click += new System.EventHandler(this.BnBuyAskClick);
			// 
			// PRI_oLblSymbol
			// 
			this.PRI_oLblSymbol.AutoSize = true;
			this.PRI_oLblSymbol.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblSymbol.Location = new System.Drawing.Point(4, 0);
			this.PRI_oLblSymbol.Name = "PRI_oLblSymbol";
			this.PRI_oLblSymbol.Size = new System.Drawing.Size(93, 16);
			this.PRI_oLblSymbol.TabIndex = 0;
			this.PRI_oLblSymbol.TabStop = true;
			this.PRI_oLblSymbol.Text = INITIAL;
			// 
			// PRI_oGpQty
			// 
			this.PRI_oGpQty.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpQty.Controls.Add(this.PRI_oBn6);
			this.PRI_oGpQty.Controls.Add(this.PRI_oBn4);
			this.PRI_oGpQty.Controls.Add(this.PRI_oBn3);
			this.PRI_oGpQty.Controls.Add(this.PRI_oBn2);
			this.PRI_oGpQty.Controls.Add(this.PRI_oNuQty);
			this.PRI_oGpQty.Controls.Add(this.PRI_oBn1);
			this.PRI_oGpQty.Controls.Add(this.PRI_oBn5);
			this.PRI_oGpQty.Controls.Add(this.PRI_oBnDefault);
			this.PRI_oGpQty.Controls.Add(this.PRI_oBnZero);
			this.PRI_oGpQty.Location = new System.Drawing.Point(344, -2);
			this.PRI_oGpQty.Name = "PRI_oGpQty";
			this.PRI_oGpQty.Size = new System.Drawing.Size(144, 95);
			this.PRI_oGpQty.TabIndex = 4;
			this.PRI_oGpQty.TabStop = false;
			this.PRI_oGpQty.Text = "Qty";
			// 
			// PRI_oBn6
			// 
			this.PRI_oBn6.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBn6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBn6.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBn6.Location = new System.Drawing.Point(76, 15);
			this.PRI_oBn6.Name = "PRI_oBn6";
			this.PRI_oBn6.Size = new System.Drawing.Size(36, 24);
			this.PRI_oBn6.TabIndex = 7;
			this.PRI_oBn6.Text = "50";
			this.PRI_oBn6.UseVisualStyleBackColor = false;
			this.PRI_oBn6.Click += new System.EventHandler(this.BnQtyClick);
			this.PRI_oBn6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnQtyMouseUp);
			// 
			// PRI_oBn4
			// 
			this.PRI_oBn4.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBn4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBn4.Location = new System.Drawing.Point(4, 15);
			this.PRI_oBn4.Name = "PRI_oBn4";
			this.PRI_oBn4.Size = new System.Drawing.Size(36, 24);
			this.PRI_oBn4.TabIndex = 5;
			this.PRI_oBn4.Text = "10";
			this.PRI_oBn4.UseVisualStyleBackColor = false;
			this.PRI_oBn4.Click += new System.EventHandler(this.BnQtyClick);
			this.PRI_oBn4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnQtyMouseUp);
			// 
			// PRI_oBn3
			// 
			this.PRI_oBn3.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBn3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBn3.Location = new System.Drawing.Point(76, 41);
			this.PRI_oBn3.Name = "PRI_oBn3";
			this.PRI_oBn3.Size = new System.Drawing.Size(36, 24);
			this.PRI_oBn3.TabIndex = 4;
			this.PRI_oBn3.Text = "5";
			this.PRI_oBn3.UseVisualStyleBackColor = false;
			this.PRI_oBn3.Click += new System.EventHandler(this.BnQtyClick);
			this.PRI_oBn3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnQtyMouseUp);
			// 
			// PRI_oBn2
			// 
			this.PRI_oBn2.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBn2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBn2.Location = new System.Drawing.Point(40, 41);
			this.PRI_oBn2.Name = "PRI_oBn2";
			this.PRI_oBn2.Size = new System.Drawing.Size(36, 24);
			this.PRI_oBn2.TabIndex = 3;
			this.PRI_oBn2.Text = "2";
			this.PRI_oBn2.UseVisualStyleBackColor = false;
			this.PRI_oBn2.Click += new System.EventHandler(this.BnQtyClick);
			this.PRI_oBn2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnQtyMouseUp);
			// 
			// PRI_oNuQty
			// 
			this.PRI_oNuQty.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNuQty.DecimalPlaces = 0;
			this.PRI_oNuQty.FocusOnUpDown = false;
			this.PRI_oNuQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNuQty.FormatString = null;
			this.PRI_oNuQty.FormatText = false;
			this.PRI_oNuQty.HandleMouseEnter = false;
			this.PRI_oNuQty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNuQty.Location = new System.Drawing.Point(77, 68);
			this.PRI_oNuQty.Name = "PRI_oNuQty";
			this.PRI_oNuQty.ReadOnly = false;
			this.PRI_oNuQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNuQty.SelectAllOnEnter = false;
			this.PRI_oNuQty.Size = new System.Drawing.Size(62, 21);
			this.PRI_oNuQty.TabIndex = 0;
			this.PRI_oNuQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oBn1
			// 
			this.PRI_oBn1.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBn1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBn1.Location = new System.Drawing.Point(4, 41);
			this.PRI_oBn1.Name = "PRI_oBn1";
			this.PRI_oBn1.Size = new System.Drawing.Size(36, 24);
			this.PRI_oBn1.TabIndex = 2;
			this.PRI_oBn1.Text = "1";
			this.PRI_oBn1.UseVisualStyleBackColor = false;
			this.PRI_oBn1.Click += new System.EventHandler(this.BnQtyClick);
			this.PRI_oBn1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnQtyMouseUp);
			// 
			// PRI_oBn5
			// 
			this.PRI_oBn5.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBn5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBn5.Location = new System.Drawing.Point(40, 15);
			this.PRI_oBn5.Name = "PRI_oBn5";
			this.PRI_oBn5.Size = new System.Drawing.Size(36, 24);
			this.PRI_oBn5.TabIndex = 6;
			this.PRI_oBn5.Text = "20";
			this.PRI_oBn5.UseVisualStyleBackColor = false;
			this.PRI_oBn5.Click += new System.EventHandler(this.BnQtyClick);
			this.PRI_oBn5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnQtyMouseUp);
			// 
			// PRI_oBnDefault
			// 
			this.PRI_oBnDefault.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnDefault.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnDefault.Location = new System.Drawing.Point(112, 15);
			this.PRI_oBnDefault.Name = "PRI_oBnDefault";
			this.PRI_oBnDefault.Size = new System.Drawing.Size(28, 50);
			this.PRI_oBnDefault.TabIndex = 1;
			this.PRI_oBnDefault.Text = "Set Def";
			this.PRI_oBnDefault.UseVisualStyleBackColor = false;
			this.PRI_oBnDefault.Click += new System.EventHandler(this.BnDefaultClick);
			// 
			// PRI_oBnZero
			// 
			this.PRI_oBnZero.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnZero.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnZero.Location = new System.Drawing.Point(4, 67);
			this.PRI_oBnZero.Name = "PRI_oBnZero";
			this.PRI_oBnZero.Size = new System.Drawing.Size(72, 23);
			this.PRI_oBnZero.TabIndex = 8;
			this.PRI_oBnZero.Text = "Clear";
			this.PRI_oTip.SetToolTip(this.PRI_oBnZero, "Clear");
			this.PRI_oBnZero.UseVisualStyleBackColor = false;
			this.PRI_oBnZero.Click += new System.EventHandler(this.BnZeroClick);
			// 
			// PRI_oMnuCxtButton
			// 
			this.PRI_oMnuCxtButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuSetSize});
			this.PRI_oMnuCxtButton.Name = "PRI_oMnuDelete";
			this.PRI_oMnuCxtButton.Size = new System.Drawing.Size(150, 26);
			// 
			// PRI_oMnuSetSize
			// 
			this.PRI_oMnuSetSize.Name = "PRI_oMnuSetSize";
			this.PRI_oMnuSetSize.Size = new System.Drawing.Size(149, 22);
			this.PRI_oMnuSetSize.Text = "Configure Qty";
			// 
			// PRI_oBnSellMarket
			// 
			this.PRI_oBnSellMarket.BackColor = System.Drawing.Color.IndianRed;
			this.PRI_oBnSellMarket.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnSellMarket.Location = new System.Drawing.Point(300, 4);
			this.PRI_oBnSellMarket.Name = "PRI_oBnSellMarket";
			this.PRI_oBnSellMarket.Operation = null;
			this.PRI_oBnSellMarket.Size = new System.Drawing.Size(88, 23);
			this.PRI_oBnSellMarket.TabIndex = 3;
			this.PRI_oBnSellMarket.Text = "Sell Market";
			this.PRI_oBnSellMarket.Click += new System.EventHandler(this.BnButtonClick);
			// 
			// PRI_oBnBuyMarket
			// 
			this.PRI_oBnBuyMarket.BackColor = System.Drawing.Color.SteelBlue;
			this.PRI_oBnBuyMarket.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnBuyMarket.Location = new System.Drawing.Point(104, 4);
			this.PRI_oBnBuyMarket.Name = "PRI_oBnBuyMarket";
			this.PRI_oBnBuyMarket.Operation = null;
			this.PRI_oBnBuyMarket.Size = new System.Drawing.Size(88, 23);
			this.PRI_oBnBuyMarket.TabIndex = 1;
			this.PRI_oBnBuyMarket.Text = "Buy Market";
			this.PRI_oBnBuyMarket.Click += new System.EventHandler(this.BnButtonClick);
			// 
			// PRI_oBnPullExit
			// 
			this.PRI_oBnPullExit.BackColor = System.Drawing.Color.Red;
			this.PRI_oBnPullExit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnPullExit.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnPullExit.Location = new System.Drawing.Point(398, 4);
			this.PRI_oBnPullExit.Name = "PRI_oBnPullExit";
			this.PRI_oBnPullExit.Operation = null;
			this.PRI_oBnPullExit.Size = new System.Drawing.Size(88, 23);
			this.PRI_oBnPullExit.TabIndex = 4;
			this.PRI_oBnPullExit.Text = "Cncl All && Fltn";
			this.PRI_oBnPullExit.Click += new System.EventHandler(this.BnButtonClick);
			// 
			// PRI_oPnlQuoteBar
			// 
			this.PRI_oPnlQuoteBar.Angle = 90;
			this.PRI_oPnlQuoteBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlQuoteBar.BackgroundImage")));
			this.PRI_oPnlQuoteBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlQuoteBar.BellShape = false;
			this.PRI_oPnlQuoteBar.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblMP);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblStatistics);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oBnLink);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oPnlAccount);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblLegend);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oGpQuote);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblHideButtons);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oTxtSymbol);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblFrozen);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oGpAccTemp);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oPnlAccData);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblParams);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oGpQty);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblSymbol);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblMoreOptions);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oGpBracket);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oGpOCO);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblDesc);
			this.PRI_oPnlQuoteBar.Controls.Add(this.PRI_oLblStatus);
			this.PRI_oPnlQuoteBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oPnlQuoteBar.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oPnlQuoteBar.GradientColor2 = System.Drawing.SystemColors.Control;
			this.PRI_oPnlQuoteBar.Location = new System.Drawing.Point(0, 40);
			this.PRI_oPnlQuoteBar.ManualRepaint = false;
			this.PRI_oPnlQuoteBar.Name = "PRI_oPnlQuoteBar";
			this.PRI_oPnlQuoteBar.Size = new System.Drawing.Size(494, 220);
			this.PRI_oPnlQuoteBar.TabIndex = 0;
			// 
			// PRI_oLblMP
			// 
			this.PRI_oLblMP.AutoSize = true;
			this.PRI_oLblMP.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblMP.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblMP.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblMP.Location = new System.Drawing.Point(213, 92);
			this.PRI_oLblMP.Name = "PRI_oLblMP";
			this.PRI_oLblMP.ShowFocusRect = true;
			this.PRI_oLblMP.Size = new System.Drawing.Size(60, 16);
			this.PRI_oLblMP.TabIndex = 8;
			this.PRI_oLblMP.TabStop = true;
			this.PRI_oLblMP.Tag2 = null;
			this.PRI_oLblMP.Text = "TPO Chart";
			this.PRI_oLblMP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblMP.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblMP.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblTPOEnterPressed);
			this.PRI_oLblMP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblTPOMouseUp);
			// 
			// PRI_oLblStatistics
			// 
			this.PRI_oLblStatistics.AutoSize = true;
			this.PRI_oLblStatistics.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblStatistics.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblStatistics.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblStatistics.Location = new System.Drawing.Point(166, 92);
			this.PRI_oLblStatistics.Name = "PRI_oLblStatistics";
			this.PRI_oLblStatistics.ShowFocusRect = true;
			this.PRI_oLblStatistics.Size = new System.Drawing.Size(47, 16);
			this.PRI_oLblStatistics.TabIndex = 7;
			this.PRI_oLblStatistics.TabStop = true;
			this.PRI_oLblStatistics.Tag2 = null;
			this.PRI_oLblStatistics.Text = "Options";
			this.PRI_oLblStatistics.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblStatistics.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblStatistics.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblStatisticsEnterPressed);
			this.PRI_oLblStatistics.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblStatisticsMouseUp);
			// 
			// PRI_oBnLink
			// 
			this.PRI_oBnLink.AutoSize = true;
			this.PRI_oBnLink.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oBnLink.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnLink.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnLink.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oBnLink.Location = new System.Drawing.Point(273, 92);
			this.PRI_oBnLink.Name = "PRI_oBnLink";
			this.PRI_oBnLink.ShowFocusRect = false;
			this.PRI_oBnLink.Size = new System.Drawing.Size(67, 16);
			this.PRI_oBnLink.TabIndex = 9;
			this.PRI_oBnLink.TabStop = true;
			this.PRI_oBnLink.Tag2 = null;
			this.PRI_oBnLink.Text = "Link Orders";
			this.PRI_oBnLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.PRI_oBnLink.Click += new System.EventHandler(this.BnLinkClick);
			// 
			// PRI_oPnlAccount
			// 
			this.PRI_oPnlAccount.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlAccount.Controls.Add(this.PRI_oCbAccounts);
			this.PRI_oPnlAccount.Controls.Add(this.PRI_oLblAcc);
			this.PRI_oPnlAccount.Controls.Add(this.PRI_oLblAccount);
			this.PRI_oPnlAccount.Controls.Add(this.PRI_oLblAccTemplate);
			this.PRI_oPnlAccount.Location = new System.Drawing.Point(179, 1);
			this.PRI_oPnlAccount.Name = "PRI_oPnlAccount";
			this.PRI_oPnlAccount.Size = new System.Drawing.Size(162, 38);
			this.PRI_oPnlAccount.TabIndex = 1;
			// 
			// PRI_oCbAccounts
			// 
			this.PRI_oCbAccounts.AutoDropDown = false;
			this.PRI_oCbAccounts.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oCbAccounts.IsNullable = false;
			this.PRI_oCbAccounts.Location = new System.Drawing.Point(1, 14);
			this.PRI_oCbAccounts.MaxDropDownItems = 16;
			this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
			this.PRI_oCbAccounts.Size = new System.Drawing.Size(160, 24);
			this.PRI_oCbAccounts.Sorted = true;
			this.PRI_oCbAccounts.TabIndex = 2;
			this.PRI_oCbAccounts.Tag2 = null;
			this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccountCommitted);
			this.PRI_oCbAccounts.Leave += new System.EventHandler(this.CbAccountLeave);
			// 
			// PRI_oLblAcc
			// 
			this.PRI_oLblAcc.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblAcc.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblAcc.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.PRI_oLblAcc.LinkColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oLblAcc.Location = new System.Drawing.Point(1, 17);
			this.PRI_oLblAcc.Name = "PRI_oLblAcc";
			this.PRI_oLblAcc.ShowFocusRect = true;
			this.PRI_oLblAcc.Size = new System.Drawing.Size(160, 15);
			this.PRI_oLblAcc.TabIndex = 2;
			this.PRI_oLblAcc.Tag2 = null;
			this.PRI_oLblAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oLblAcc.UseMnemonic = false;
			this.PRI_oLblAcc.Visible = false;
			this.PRI_oLblAcc.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oLblAcc.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblAccOnEnterPressed);
			this.PRI_oLblAcc.MouseEnter += new System.EventHandler(this.LblAccountMouseEnter);
			this.PRI_oLblAcc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblAccMouseUp);
			// 
			// PRI_oLblAccount
			// 
			this.PRI_oLblAccount.AutoSize = true;
			this.PRI_oLblAccount.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblAccount.Location = new System.Drawing.Point(1, -2);
			this.PRI_oLblAccount.Name = "PRI_oLblAccount";
			this.PRI_oLblAccount.Size = new System.Drawing.Size(49, 16);
			this.PRI_oLblAccount.TabIndex = 28;
			this.PRI_oLblAccount.TabStop = true;
			this.PRI_oLblAccount.Text = "Account";
			// 
			// PRI_oLblAccTemplate
			// 
			this.PRI_oLblAccTemplate.AutoSize = true;
			this.PRI_oLblAccTemplate.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblAccTemplate.ForeColor = System.Drawing.Color.Red;
			this.PRI_oLblAccTemplate.Location = new System.Drawing.Point(1, -2);
			this.PRI_oLblAccTemplate.Name = "PRI_oLblAccTemplate";
			this.PRI_oLblAccTemplate.Size = new System.Drawing.Size(151, 16);
			this.PRI_oLblAccTemplate.TabIndex = 29;
			this.PRI_oLblAccTemplate.TabStop = true;
			this.PRI_oLblAccTemplate.Text = "(Template is used for orders)";
			this.PRI_oLblAccTemplate.Visible = false;
			// 
			// PRI_oLblLegend
			// 
			this.PRI_oLblLegend.AutoSize = true;
			this.PRI_oLblLegend.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblLegend.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblLegend.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblLegend.Location = new System.Drawing.Point(340, 92);
			this.PRI_oLblLegend.Name = "PRI_oLblLegend";
			this.PRI_oLblLegend.ShowFocusRect = true;
			this.PRI_oLblLegend.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblLegend.TabIndex = RANGE_TWO;
			this.PRI_oLblLegend.TabStop = true;
			this.PRI_oLblLegend.Tag2 = null;
			this.PRI_oLblLegend.Text = "Legend";
			this.PRI_oLblLegend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblLegend.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblLegend.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblLegendEnterPressed);
			this.PRI_oLblLegend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblLegendMouseUp);
			// 
			// PRI_oGpQuote
			// 
			this.PRI_oGpQuote.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpQuote.Controls.Add(this.PRI_oBnQuote);
			this.PRI_oGpQuote.Controls.Add(this.PRI_oBnSubmitQuote);
			this.PRI_oGpQuote.Location = new System.Drawing.Point(182, 166);
			this.PRI_oGpQuote.Name = "PRI_oGpQuote";
			this.PRI_oGpQuote.Size = new System.Drawing.Size(126, 48);
			this.PRI_oGpQuote.TabIndex = 14;
			this.PRI_oGpQuote.TabStop = false;
			this.PRI_oGpQuote.Text = "Quote Mode";
			// 
			// PRI_oBnQuote
			// 
			this.PRI_oBnQuote.BackColor = System.Drawing.Color.IndianRed;
			this.PRI_oBnQuote.CornerRadius = 4;
			this.PRI_oBnQuote.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnQuote.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnQuote.Location = new System.Drawing.Point(5, 18);
			this.PRI_oBnQuote.Name = "PRI_oBnQuote";
			this.PRI_oBnQuote.Operation = null;
			this.PRI_oBnQuote.RoundCorners = Corners.All;
			this.PRI_oBnQuote.Size = new System.Drawing.Size(56, 24);
			this.PRI_oBnQuote.TabIndex = 0;
			this.PRI_oBnQuote.Text = "Disabled";
			this.PRI_oBnQuote.Click += new System.EventHandler(this.BnQuoteClick);
			// 
			// PRI_oBnSubmitQuote
			// 
			this.PRI_oBnSubmitQuote.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnSubmitQuote.CornerRadius = 4;
			this.PRI_oBnSubmitQuote.Enabled = false;
			this.PRI_oBnSubmitQuote.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oBnSubmitQuote.ForeColor = System.Drawing.Color.Black;
			this.PRI_oBnSubmitQuote.Location = new System.Drawing.Point(65, 18);
			this.PRI_oBnSubmitQuote.Name = "PRI_oBnSubmitQuote";
			this.PRI_oBnSubmitQuote.Operation = null;
			this.PRI_oBnSubmitQuote.RoundCorners = Corners.All;
			this.PRI_oBnSubmitQuote.Size = new System.Drawing.Size(56, 24);
			this.PRI_oBnSubmitQuote.TabIndex = 1;
			this.PRI_oBnSubmitQuote.Text = "Submit";
			this.PRI_oBnSubmitQuote.Click += new System.EventHandler(this.BnSubmitQuoteClick);
			// 
			// PRI_oLblHideButtons
			// 
			this.PRI_oLblHideButtons.AutoSize = true;
			this.PRI_oLblHideButtons.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblHideButtons.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblHideButtons.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblHideButtons.Location = new System.Drawing.Point(395, 166);
			this.PRI_oLblHideButtons.Name = "PRI_oLblHideButtons";
			this.PRI_oLblHideButtons.ShowFocusRect = true;
			this.PRI_oLblHideButtons.Size = new System.Drawing.Size(72, 16);
			this.PRI_oLblHideButtons.TabIndex = 30;
			this.PRI_oLblHideButtons.TabStop = true;
			this.PRI_oLblHideButtons.Tag2 = null;
			this.PRI_oLblHideButtons.Text = "Hide Buttons";
			this.PRI_oLblHideButtons.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblHideButtons.Visible = false;
			this.PRI_oLblHideButtons.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblHideButtons.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblTradebarEnterPressed);
			this.PRI_oLblHideButtons.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblTradebarMouseUp);
			// 
			// PRI_oTxtSymbol
			// 
			this.PRI_oTxtSymbol.AntiAlias = false;
			this.PRI_oTxtSymbol.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oTxtSymbol.DoubleFormat = null;
			this.PRI_oTxtSymbol.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtSymbol.Hint = null;
			this.PRI_oTxtSymbol.IsNegative = false;
			this.PRI_oTxtSymbol.IsNumber = false;
			this.PRI_oTxtSymbol.IsReal = false;
			this.PRI_oTxtSymbol.Location = new System.Drawing.Point(6, 16);
			this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
			this.PRI_oTxtSymbol.SelectAllOnEnter = true;
			this.PRI_oTxtSymbol.Size = new System.Drawing.Size(172, 23);
			this.PRI_oTxtSymbol.TabIndex = 0;
			this.PRI_oTxtSymbol.Tag = "";
			this.PRI_oTip.SetToolTip(this.PRI_oTxtSymbol, "Hold down Control to drag");
			this.PRI_oTxtSymbol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtSymbolKeyDown);
			this.PRI_oTxtSymbol.Leave += new System.EventHandler(this.TxtSymLeave);
			this.PRI_oTxtSymbol.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TxtSymbolMouseDown);
			this.PRI_oTxtSymbol.Validated += new System.EventHandler(this.TxtSym_Validated);
			// 
			// PRI_oLblFrozen
			// 
			this.PRI_oLblFrozen.AutoSize = true;
			this.PRI_oLblFrozen.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblFrozen.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblFrozen.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblFrozen.Location = new System.Drawing.Point(206, 92);
			this.PRI_oLblFrozen.Name = "PRI_oLblFrozen";
			this.PRI_oLblFrozen.ShowFocusRect = true;
			this.PRI_oLblFrozen.Size = new System.Drawing.Size(58, 16);
			this.PRI_oLblFrozen.TabIndex = 7;
			this.PRI_oLblFrozen.TabStop = true;
			this.PRI_oLblFrozen.Tag2 = null;
			this.PRI_oLblFrozen.Text = "Centering";
			this.PRI_oLblFrozen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblFrozen.Visible = false;
			this.PRI_oLblFrozen.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblFrozen.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblFrozenEnterPressed);
			this.PRI_oLblFrozen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblFrozenMouseUp);
			// 
			// PRI_oGpAccTemp
			// 
			this.PRI_oGpAccTemp.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpAccTemp.Controls.Add(this.PRI_oBnAccTemp);
			this.PRI_oGpAccTemp.Controls.Add(this.PRI_oCbAccTemp);
			this.PRI_oGpAccTemp.Controls.Add(this.PRI_oBnAccTempConfig);
			this.PRI_oGpAccTemp.Location = new System.Drawing.Point(310, 112);
			this.PRI_oGpAccTemp.Name = "PRI_oGpAccTemp";
			this.PRI_oGpAccTemp.Size = new System.Drawing.Size(176, 48);
			this.PRI_oGpAccTemp.TabIndex = 13;
			this.PRI_oGpAccTemp.TabStop = false;
			this.PRI_oGpAccTemp.Text = "Account Templates";
			// 
			// PRI_oBnAccTemp
			// 
			this.PRI_oBnAccTemp.BackColor = System.Drawing.Color.IndianRed;
			this.PRI_oBnAccTemp.CornerRadius = 4;
			this.PRI_oBnAccTemp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnAccTemp.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnAccTemp.Location = new System.Drawing.Point(5, 18);
			this.PRI_oBnAccTemp.Name = "PRI_oBnAccTemp";
			this.PRI_oBnAccTemp.Operation = null;
			this.PRI_oBnAccTemp.RoundCorners = Corners.All;
			this.PRI_oBnAccTemp.Size = new System.Drawing.Size(56, 24);
			this.PRI_oBnAccTemp.TabIndex = 0;
			this.PRI_oBnAccTemp.Text = "Dis&abled";
			this.PRI_oBnAccTemp.Click += new System.EventHandler(this.BnAccTemplateClick);
			// 
			// PRI_oCbAccTemp
			// 
			this.PRI_oCbAccTemp.AutoDropDown = true;
			this.PRI_oCbAccTemp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbAccTemp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oCbAccTemp.IsNullable = false;
			this.PRI_oCbAccTemp.Location = new System.Drawing.Point(65, 18);
			this.PRI_oCbAccTemp.MaxDropDownItems = 16;
			this.PRI_oCbAccTemp.Name = "PRI_oCbAccTemp";
			this.PRI_oCbAccTemp.Size = new System.Drawing.Size(57, 24);
			this.PRI_oCbAccTemp.Sorted = true;
			this.PRI_oCbAccTemp.TabIndex = 1;
			this.PRI_oCbAccTemp.Tag2 = null;
			this.PRI_oCbAccTemp.SelectionChangeCommitted += new System.EventHandler(this.CbAccTemplateCommitted);
			// 
			// PRI_oBnAccTempConfig
			// 
			this.PRI_oBnAccTempConfig.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnAccTempConfig.CornerRadius = 4;
			this.PRI_oBnAccTempConfig.Location = new System.Drawing.Point(126, 18);
			this.PRI_oBnAccTempConfig.Name = "PRI_oBnAccTempConfig";
			this.PRI_oBnAccTempConfig.Operation = null;
			this.PRI_oBnAccTempConfig.RoundCorners = Corners.All;
			this.PRI_oBnAccTempConfig.Size = new System.Drawing.Size(45, 24);
			this.PRI_oBnAccTempConfig.TabIndex = 2;
			this.PRI_oBnAccTempConfig.Text = "confi&g";
			this.PRI_oBnAccTempConfig.Click += new System.EventHandler(this.BnAccTemplateConfigClick);
			// 
			// PRI_oPnlAccData
			// 
			this.PRI_oPnlAccData.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblAvgPriceC);
			this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblBalance);
			this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblPosition);
			this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblPositionC);
			this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblPNLC);
			this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblAvgPrice);
			this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblPNL);
			this.PRI_oPnlAccData.Controls.Add(this.PRI_oLblBuyingPower);
			this.PRI_oPnlAccData.Location = new System.Drawing.Point(-2, 42);
			this.PRI_oPnlAccData.Name = "PRI_oPnlAccData";
			this.PRI_oPnlAccData.Size = new System.Drawing.Size(343, 52);
			this.PRI_oPnlAccData.TabIndex = 27;
			// 
			// PRI_oLblAvgPriceC
			// 
			this.PRI_oLblAvgPriceC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblAvgPriceC.Location = new System.Drawing.Point(172, 0);
			this.PRI_oLblAvgPriceC.Name = "PRI_oLblAvgPriceC";
			this.PRI_oLblAvgPriceC.Size = new System.Drawing.Size(80, 30);
			this.PRI_oLblAvgPriceC.TabIndex = 12;
			this.PRI_oLblAvgPriceC.Text = "Avg Open Fill Price";
			this.PRI_oLblAvgPriceC.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// PRI_oLblBalance
			// 
			this.PRI_oLblBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblBalance.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblBalance.Location = new System.Drawing.Point(260, 0);
			this.PRI_oLblBalance.Name = "PRI_oLblBalance";
			this.PRI_oLblBalance.Size = new System.Drawing.Size(80, 30);
			this.PRI_oLblBalance.TabIndex = 23;
			this.PRI_oLblBalance.Text = "Account Balance";
			this.PRI_oLblBalance.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.PRI_oLblBalance.Click += new System.EventHandler(this.LblBalanceClick);
			// 
			// PRI_oLblPosition
			// 
			this.PRI_oLblPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblPosition.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblPosition.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblPosition.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oLblPosition.Location = new System.Drawing.Point(4, 30);
			this.PRI_oLblPosition.Name = "PRI_oLblPosition";
			this.PRI_oLblPosition.Size = new System.Drawing.Size(58, 16);
			this.PRI_oLblPosition.TabIndex = 21;
			this.PRI_oLblPosition.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.PRI_oTip.SetToolTip(this.PRI_oLblPosition, "Click to change Position display");
			this.PRI_oLblPosition.Click += new System.EventHandler(this.LblPosClick);
			// 
			// PRI_oLblPositionC
			// 
			this.PRI_oLblPositionC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblPositionC.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblPositionC.Location = new System.Drawing.Point(2, 0);
			this.PRI_oLblPositionC.Name = "PRI_oLblPositionC";
			this.PRI_oLblPositionC.Size = new System.Drawing.Size(58, 30);
			this.PRI_oLblPositionC.TabIndex = 2;
			this.PRI_oLblPositionC.Text = "Position";
			this.PRI_oLblPositionC.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.PRI_oTip.SetToolTip(this.PRI_oLblPositionC, "Click to change Position display");
			this.PRI_oLblPositionC.Click += new System.EventHandler(this.LblPosClick);
			// 
			// PRI_oLblPNLC
			// 
			this.PRI_oLblPNLC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblPNLC.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblPNLC.Location = new System.Drawing.Point(71, 0);
			this.PRI_oLblPNLC.Name = "PRI_oLblPNLC";
			this.PRI_oLblPNLC.Size = new System.Drawing.Size(77, 30);
			this.PRI_oLblPNLC.TabIndex = 4;
			this.PRI_oLblPNLC.Text = "Total P&L";
			this.PRI_oLblPNLC.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.PRI_oTip.SetToolTip(this.PRI_oLblPNLC, "Click to change P&L display");
			this.PRI_oLblPNLC.UseMnemonic = false;
			this.PRI_oLblPNLC.Click += new System.EventHandler(this.LblPNLClick);
			// 
			// PRI_oLblAvgPrice
			// 
			this.PRI_oLblAvgPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblAvgPrice.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblAvgPrice.Location = new System.Drawing.Point(164, 30);
			this.PRI_oLblAvgPrice.Name = "PRI_oLblAvgPrice";
			this.PRI_oLblAvgPrice.Size = new System.Drawing.Size(88, 16);
			this.PRI_oLblAvgPrice.TabIndex = 22;
			this.PRI_oLblAvgPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblPNL
			// 
			this.PRI_oLblPNL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblPNL.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblPNL.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblPNL.Location = new System.Drawing.Point(68, 30);
			this.PRI_oLblPNL.Name = "PRI_oLblPNL";
			this.PRI_oLblPNL.Size = new System.Drawing.Size(80, 16);
			this.PRI_oLblPNL.TabIndex = ROW_LIM;
			this.PRI_oLblPNL.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.PRI_oTip.SetToolTip(this.PRI_oLblPNL, "Click to change P&L display");
			this.PRI_oLblPNL.Click += new System.EventHandler(this.LblPNLClick);
			// 
			// PRI_oLblBuyingPower
			// 
			this.PRI_oLblBuyingPower.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblBuyingPower.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblBuyingPower.Location = new System.Drawing.Point(258, 30);
			this.PRI_oLblBuyingPower.Name = "PRI_oLblBuyingPower";
			this.PRI_oLblBuyingPower.Size = new System.Drawing.Size(82, 16);
			this.PRI_oLblBuyingPower.TabIndex = 22;
			this.PRI_oLblBuyingPower.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblParams
			// 
			this.PRI_oLblParams.AutoSize = true;
			this.PRI_oLblParams.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblParams.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblParams.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblParams.Location = new System.Drawing.Point(81, 92);
			this.PRI_oLblParams.Name = "PRI_oLblParams";
			this.PRI_oLblParams.ShowFocusRect = true;
			this.PRI_oLblParams.Size = new System.Drawing.Size(82, 16);
			this.PRI_oLblParams.TabIndex = 6;
			this.PRI_oLblParams.TabStop = true;
			this.PRI_oLblParams.Tag2 = null;
			this.PRI_oLblParams.Text = "Order Defaults";
			this.PRI_oLblParams.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblParams.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblParams.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblParamsEnterPressed);
			this.PRI_oLblParams.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblParamMouseUp);
			// 
			// PRI_oLblMoreOptions
			// 
			this.PRI_oLblMoreOptions.AutoSize = true;
			this.PRI_oLblMoreOptions.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblMoreOptions.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblMoreOptions.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblMoreOptions.Location = new System.Drawing.Point(4, 92);
			this.PRI_oLblMoreOptions.Name = "PRI_oLblMoreOptions";
			this.PRI_oLblMoreOptions.ShowFocusRect = true;
			this.PRI_oLblMoreOptions.Size = new System.Drawing.Size(77, 16);
			this.PRI_oLblMoreOptions.TabIndex = 5;
			this.PRI_oLblMoreOptions.TabStop = true;
			this.PRI_oLblMoreOptions.Tag2 = null;
			this.PRI_oLblMoreOptions.Text = "Bracket/OCO";
			this.PRI_oLblMoreOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblMoreOptions.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblMoreOptions.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblShowMoreEnterPressed);
			this.PRI_oLblMoreOptions.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblShowMoreMouseUp);
			// 
			// PRI_oGpBracket
			// 
			this.PRI_oGpBracket.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpBracket.Controls.Add(this.PRI_oBnBracket);
			this.PRI_oGpBracket.Controls.Add(this.PRI_oCbBracket);
			this.PRI_oGpBracket.Controls.Add(this.PRI_oBnBracketConfig);
			this.PRI_oGpBracket.Location = new System.Drawing.Point(5, 112);
			this.PRI_oGpBracket.Name = "PRI_oGpBracket";
			this.PRI_oGpBracket.Size = new System.Drawing.Size(175, 48);
			this.PRI_oGpBracket.TabIndex = 11;
			this.PRI_oGpBracket.TabStop = false;
			this.PRI_oGpBracket.Text = "Brackets";
			// 
			// PRI_oBnBracket
			// 
			this.PRI_oBnBracket.BackColor = System.Drawing.Color.IndianRed;
			this.PRI_oBnBracket.CornerRadius = 4;
			this.PRI_oBnBracket.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnBracket.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnBracket.Location = new System.Drawing.Point(5, 18);
			this.PRI_oBnBracket.Name = "PRI_oBnBracket";
			this.PRI_oBnBracket.Operation = null;
			this.PRI_oBnBracket.RoundCorners = Corners.All;
			this.PRI_oBnBracket.Size = new System.Drawing.Size(56, 24);
			this.PRI_oBnBracket.TabIndex = 0;
			this.PRI_oBnBracket.Text = "Disa&bled";
			this.PRI_oBnBracket.Click += new System.EventHandler(this.BnBracketClick);
			// 
			// PRI_oCbBracket
			// 
			this.PRI_oCbBracket.AutoDropDown = true;
			this.PRI_oCbBracket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbBracket.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oCbBracket.IsNullable = false;
			this.PRI_oCbBracket.Location = new System.Drawing.Point(64, 18);
			this.PRI_oCbBracket.MaxDropDownItems = 16;
			this.PRI_oCbBracket.Name = "PRI_oCbBracket";
			this.PRI_oCbBracket.Size = new System.Drawing.Size(57, 24);
			this.PRI_oCbBracket.Sorted = true;
			this.PRI_oCbBracket.TabIndex = 1;
			this.PRI_oCbBracket.Tag2 = null;
			this.PRI_oCbBracket.SelectionChangeCommitted += new System.EventHandler(this.CbBracketCommitted);
			// 
			// PRI_oBnBracketConfig
			// 
			this.PRI_oBnBracketConfig.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnBracketConfig.CornerRadius = 4;
			this.PRI_oBnBracketConfig.Location = new System.Drawing.Point(125, 18);
			this.PRI_oBnBracketConfig.Name = "PRI_oBnBracketConfig";
			this.PRI_oBnBracketConfig.Operation = null;
			this.PRI_oBnBracketConfig.RoundCorners = Corners.All;
			this.PRI_oBnBracketConfig.Size = new System.Drawing.Size(45, 24);
			this.PRI_oBnBracketConfig.TabIndex = 2;
			this.PRI_oBnBracketConfig.Text = "Co&nfig";
			this.PRI_oBnBracketConfig.Click += new System.EventHandler(this.BnBracketConfigClick);
			// 
			// PRI_oGpOCO
			// 
			this.PRI_oGpOCO.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpOCO.Controls.Add(this.PRI_oBnOCO);
			this.PRI_oGpOCO.Controls.Add(this.PRI_oBnSubmitOCO);
			this.PRI_oGpOCO.Location = new System.Drawing.Point(182, 112);
			this.PRI_oGpOCO.Name = "PRI_oGpOCO";
			this.PRI_oGpOCO.Size = new System.Drawing.Size(126, 48);
			this.PRI_oGpOCO.TabIndex = 12;
			this.PRI_oGpOCO.TabStop = false;
			this.PRI_oGpOCO.Text = "One Cancels All";
			// 
			// PRI_oBnOCO
			// 
			this.PRI_oBnOCO.BackColor = System.Drawing.Color.IndianRed;
			this.PRI_oBnOCO.CornerRadius = 4;
			this.PRI_oBnOCO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnOCO.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnOCO.Location = new System.Drawing.Point(5, 18);
			this.PRI_oBnOCO.Name = "PRI_oBnOCO";
			this.PRI_oBnOCO.Operation = null;
			this.PRI_oBnOCO.RoundCorners = Corners.All;
			this.PRI_oBnOCO.Size = new System.Drawing.Size(56, 24);
			this.PRI_oBnOCO.TabIndex = 0;
			this.PRI_oBnOCO.Text = "Disab&led";
			this.PRI_oBnOCO.Click += new System.EventHandler(this.BnOCOClick);
			// 
			// PRI_oBnSubmitOCO
			// 
			this.PRI_oBnSubmitOCO.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnSubmitOCO.CornerRadius = 4;
			this.PRI_oBnSubmitOCO.Enabled = false;
			this.PRI_oBnSubmitOCO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oBnSubmitOCO.ForeColor = System.Drawing.Color.Black;
			this.PRI_oBnSubmitOCO.Location = new System.Drawing.Point(65, 18);
			this.PRI_oBnSubmitOCO.Name = "PRI_oBnSubmitOCO";
			this.PRI_oBnSubmitOCO.Operation = null;
			this.PRI_oBnSubmitOCO.RoundCorners = Corners.All;
			this.PRI_oBnSubmitOCO.Size = new System.Drawing.Size(56, 24);
			this.PRI_oBnSubmitOCO.TabIndex = 1;
			this.PRI_oBnSubmitOCO.Text = SUBMIT;
			this.PRI_oBnSubmitOCO.Click += new System.EventHandler(this.BnSubmitOCOClick);
			// 
			// PRI_oLblDesc
			// 
			this.PRI_oLblDesc.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblDesc.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblDesc.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.PRI_oLblDesc.LinkColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oLblDesc.Location = new System.Drawing.Point(5, 2);
			this.PRI_oLblDesc.Name = "PRI_oLblDesc";
			this.PRI_oLblDesc.ShowFocusRect = true;
			this.PRI_oLblDesc.Size = new System.Drawing.Size(177, 34);
			this.PRI_oLblDesc.TabIndex = 1;
			this.PRI_oLblDesc.Tag2 = null;
			this.PRI_oLblDesc.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.PRI_oLblDesc.UseMnemonic = false;
			this.PRI_oLblDesc.Visible = false;
			this.PRI_oLblDesc.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oLblDesc.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblDescEnterPressed);
			this.PRI_oLblDesc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblDescMouseUp);
			// 
			// PRI_oLblStatus
			// 
			this.PRI_oLblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oLblStatus.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblStatus.ForeColor = System.Drawing.Color.Maroon;
			this.PRI_oLblStatus.Location = new System.Drawing.Point(344, 92);
			this.PRI_oLblStatus.Name = "PRI_oLblStatus";
			this.PRI_oLblStatus.Size = new System.Drawing.Size(146, 14);
			this.PRI_oLblStatus.TabIndex = 16;
			this.PRI_oLblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oBnCancelAll
			// 
			this.PRI_oBnCancelAll.BackColor = System.Drawing.Color.DarkKhaki;
			this.PRI_oBnCancelAll.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnCancelAll.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnCancelAll.Location = new System.Drawing.Point(202, 4);
			this.PRI_oBnCancelAll.Name = "PRI_oBnCancelAll";
			this.PRI_oBnCancelAll.Operation = null;
			this.PRI_oBnCancelAll.Size = new System.Drawing.Size(88, 23);
			this.PRI_oBnCancelAll.TabIndex = 2;
			this.PRI_oBnCancelAll.Text = "Cancel All";
			this.PRI_oBnCancelAll.Click += new System.EventHandler(this.BnButtonClick);
			// 
			// PRI_oTbnHide
			// 
			this.PRI_oTbnHide.ImageIndex = 6;
			this.PRI_oTbnHide.Name = "PRI_oTbnHide";
			this.PRI_oTbnHide.ToolTipText = "Hide Tradebar";
			// 
			// PRI_oMnuHideTradebar
			// 
			this.PRI_oMnuHideTradebar.AccessibleDescription = null;
			this.PRI_oMnuHideTradebar.Index = 11;
			this.PRI_oMnuHideTradebar.Text = "Hide Tradebar";
			// 
			// PRI_oBnReverse
			// 
			this.PRI_oBnReverse.BackColor = System.Drawing.Color.Blue;
			this.PRI_oBnReverse.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnReverse.Location = new System.Drawing.Point(6, 4);
			this.PRI_oBnReverse.Name = "PRI_oBnReverse";
			this.PRI_oBnReverse.Operation = null;
			this.PRI_oBnReverse.Size = new System.Drawing.Size(88, 23);
			this.PRI_oBnReverse.TabIndex = 0;
			this.PRI_oBnReverse.Text = "Reverse Pos";
			this.PRI_oBnReverse.Click += new System.EventHandler(this.BnButtonClick);
			// 
			// PRI_oPnlDown
			// 
			this.PRI_oPnlDown.Angle = 90;
			this.PRI_oPnlDown.BellShape = false;
			this.PRI_oPnlDown.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlDown.Controls.Add(this.PRI_oBnReverse);
			this.PRI_oPnlDown.Controls.Add(this.PRI_oBnBuyMarket);
			this.PRI_oPnlDown.Controls.Add(this.PRI_oBnSellMarket);
			this.PRI_oPnlDown.Controls.Add(this.PRI_oBnCancelAll);
			this.PRI_oPnlDown.Controls.Add(this.PRI_oBnPullExit);
			this.PRI_oPnlDown.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlDown.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlDown.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlDown.Location = new System.Drawing.Point(0, 0);
			this.PRI_oPnlDown.ManualRepaint = false;
			this.PRI_oPnlDown.Name = "PRI_oPnlDown";
			this.PRI_oPnlDown.Size = new System.Drawing.Size(494, 32);
			this.PRI_oPnlDown.TabIndex = 2;
			this.PRI_oPnlDown.Leave += new System.EventHandler(this.PnlDownLeave);
			this.PRI_oPnlDown.MouseEnter += new System.EventHandler(this.PnlDownMouseEnter);
			// 
			// PRI_oTimer
			// 
			this.PRI_oTimer.Interval = 400;
			this.PRI_oTimer.Tick += new System.EventHandler(this.TmTick);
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
			this.PRI_oGrid.ForceSort = false;
			this.PRI_oGrid.FriendlyName = null;
			this.PRI_oGrid.HzColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGrid.HzFreq = 1;
			this.PRI_oGrid.HzLine = false;
			this.PRI_oGrid.HzLineOffset = 0;
			this.PRI_oGrid.ImageColumn = false;
			this.PRI_oGrid.InterceptArrow = false;
			this.PRI_oGrid.IsColumnEditable = false;
			this.PRI_oGrid.IsValueRow = false;
			this.PRI_oGrid.Location = new System.Drawing.Point(770, 17);
			this.PRI_oGrid.ManagerRowLocation = 0;
			this.PRI_oGrid.MidColumn = -1;
			this.PRI_oGrid.MidValue = -1;
			this.PRI_oGrid.Name = "PRI_oGrid";
			this.PRI_oGrid.RestrictColumns = false;
			this.PRI_oGrid.ShowContextMenu = false;
			this.PRI_oGrid.Size = new System.Drawing.Size(650, 242);
			this.PRI_oGrid.StreamFrequency = -1;
			this.PRI_oGrid.StreamHeader = false;
			this.PRI_oGrid.StreamingOn = false;
			this.PRI_oGrid.TabIndex = 0;
			this.PRI_oGrid.VtColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGrid.VtFreq = 1;
			this.PRI_oGrid.VtLine = false;
			this.PRI_oGrid.VtLineOffset = 0;
			// 
			// PRI_oMnuGrid
			// 
			this.PRI_oMnuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuSearch,
            this.PRI_oMnuSep18,
            this.PRI_oMnuFullScreen,
            this.PRI_oMnuSep17,
            this.PRI_oMnuAnalytics,
            this.PRI_oMnuTPO,
            this.PRI_oMnuSep65,
            this.PRI_oMnuHideButtons,
            this.PRI_oMnuHideAccId,
            this.PRI_oMnuHideTop,
            this.PRI_oMnuSep89,
            this.PRI_oMnuClassic,
            this.PRI_oMnuDrawLinks,
            this.PRI_oMnuSep90,
            this.PRI_oMnuLegend,
            this.PRI_oMnuImplicitOrExplicit,
            this.PRI_oMnuSep99,
            this.PRI_oMnuAO,
            this.PRI_oMnuPositions,
            this.PRI_oMnuIBDash,
            this.PRI_oMnuMktMaker,
            this.PRI_oMnuSep51,
            this.PRI_oMnuQB,
            this.PRI_oMnuTradeHistory,
            this.PRI_oMnuOptionsBoard,
            this.PRI_oMnuChart,
            this.PRI_oMnuOrderFlow,
            this.PRI_oMnuSep28,
            this.PRI_oMnuDisable,
            this.PRI_oMnuSep29,
            this.PRI_oMnuPriceAlert,
            this.PRI_oMnuSep38,
            this.PRI_oMnuCancelAll,
            this.PRI_oMnuCanClose,
            this.PRI_oMnuReversePos,
            this.PRI_oMnuSep19,
            this.PRI_oMnuBuyMarket,
            this.PRI_oMnuSellMarket,
            this.PRI_oMnuSep20,
            this.PRI_oMnuJoinBid,
            this.PRI_oMnuJoinAsk,
            this.PRI_oMnuJoinAskBid,
            this.PRI_oMnuSep21,
            this.PRI_oMnuBuyAtAsk,
            this.PRI_oMnuSellAtBid,
            this.PRI_oMnuSetPrice});
			this.PRI_oMnuGrid.Name = "PRI_oMnuGrid";
			this.PRI_oMnuGrid.Size = new System.Drawing.Size(288, 830);
			this.PRI_oMnuGrid.Opening += new System.ComponentModel.CancelEventHandler(this.MnuGridOpening);
			// 
			// PRI_oMnuSearch
			// 
			this.PRI_oMnuSearch.Name = "PRI_oMnuSearch";
			this.PRI_oMnuSearch.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuSearch.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuSearch.Text = "Search and Add Contract...";
			this.PRI_oMnuSearch.Click += new System.EventHandler(this.MnuSearchClick);
			// 
			// PRI_oMnuSep18
			// 
			this.PRI_oMnuSep18.Name = "PRI_oMnuSep18";
			this.PRI_oMnuSep18.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuFullScreen
			// 
			this.PRI_oMnuFullScreen.Name = "PRI_oMnuFullScreen";
			this.PRI_oMnuFullScreen.ShortcutKeys = System.Windows.Forms.Keys.F11;
			this.PRI_oMnuFullScreen.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuFullScreen.Text = "Full Screen";
			this.PRI_oMnuFullScreen.Click += new System.EventHandler(this.MnuFullScreenClick);
			// 
			// PRI_oMnuSep17
			// 
			this.PRI_oMnuSep17.Name = "PRI_oMnuSep17";
			this.PRI_oMnuSep17.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuAnalytics
			// 
			this.PRI_oMnuAnalytics.Name = "PRI_oMnuAnalytics";
			this.PRI_oMnuAnalytics.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuAnalytics.Text = "Options";
			this.PRI_oMnuAnalytics.Click += new System.EventHandler(this.MnuAnalyticsClick);
			// 
			// PRI_oMnuTPO
			// 
			this.PRI_oMnuTPO.Name = "PRI_oMnuTPO";
			this.PRI_oMnuTPO.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuTPO.Text = "TPO Chart";
			this.PRI_oMnuTPO.Click += new System.EventHandler(this.MnuTPOClick);
			// 
			// PRI_oMnuSep65
			// 
			this.PRI_oMnuSep65.Name = "PRI_oMnuSep65";
			this.PRI_oMnuSep65.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuHideButtons
			// 
			this.PRI_oMnuHideButtons.Name = "PRI_oMnuHideButtons";
			this.PRI_oMnuHideButtons.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuHideButtons.Text = "Hide Buttons";
			this.PRI_oMnuHideButtons.Click += new System.EventHandler(this.MnuHideButtonsClick);
			// 
			// PRI_oMnuHideAccId
			// 
			this.PRI_oMnuHideAccId.Name = "PRI_oMnuHideAccId";
			this.PRI_oMnuHideAccId.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuHideAccId.Text = "Hide Account Id";
			this.PRI_oMnuHideAccId.Click += new System.EventHandler(this.MnuHideAccIdClick);
			// 
			// PRI_oMnuHideTop
			// 
			this.PRI_oMnuHideTop.Name = "PRI_oMnuHideTop";
			this.PRI_oMnuHideTop.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuHideTop.Text = "Hide Account Info && Number Pad";
			this.PRI_oMnuHideTop.Click += new System.EventHandler(this.MnuHideTopClick);
			// 
			// PRI_oMnuSep89
			// 
			this.PRI_oMnuSep89.Name = "PRI_oMnuSep89";
			this.PRI_oMnuSep89.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuClassic
			// 
			this.PRI_oMnuClassic.Name = "PRI_oMnuClassic";
			this.PRI_oMnuClassic.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuClassic.Text = "Show Classic Order View";
			this.PRI_oMnuClassic.Click += new System.EventHandler(this.MnuClassicClick);
			// 
			// PRI_oMnuDrawLinks
			// 
			this.PRI_oMnuDrawLinks.Checked = true;
			this.PRI_oMnuDrawLinks.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuDrawLinks.Name = "PRI_oMnuDrawLinks";
			this.PRI_oMnuDrawLinks.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuDrawLinks.Text = "Show OCO and Bracket Links";
			this.PRI_oMnuDrawLinks.Visible = false;
			this.PRI_oMnuDrawLinks.Click += new System.EventHandler(this.MnuDrawLinksClick);
			// 
			// PRI_oMnuSep90
			// 
			this.PRI_oMnuSep90.Name = "PRI_oMnuSep90";
			this.PRI_oMnuSep90.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuLegend
			// 
			this.PRI_oMnuLegend.Name = "PRI_oMnuLegend";
			this.PRI_oMnuLegend.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuLegend.Text = "Legend";
			this.PRI_oMnuLegend.Click += new System.EventHandler(this.MnuLegendClick);
			// 
			// PRI_oMnuImplicitOrExplicit
			// 
			this.PRI_oMnuImplicitOrExplicit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oChkImpExpBook,
            this.PRI_oChkImpBook,
            this.PRI_oChkExpBook});
			this.PRI_oMnuImplicitOrExplicit.Name = "PRI_oMnuImplicitOrExplicit";
			this.PRI_oMnuImplicitOrExplicit.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuImplicitOrExplicit.Text = "Implicits/Explicits";
			this.PRI_oMnuImplicitOrExplicit.Visible = false;
			// 
			// PRI_oChkImpExpBook
			// 
			this.PRI_oChkImpExpBook.Checked = true;
			this.PRI_oChkImpExpBook.CheckOnClick = true;
			this.PRI_oChkImpExpBook.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkImpExpBook.Name = "PRI_oChkImpExpBook";
			this.PRI_oChkImpExpBook.Size = new System.Drawing.Size(144, 22);
			this.PRI_oChkImpExpBook.Text = "Show All";
			this.PRI_oChkImpExpBook.Click += new System.EventHandler(this.MnuImplicitClick);
			// 
			// PRI_oChkImpBook
			// 
			this.PRI_oChkImpBook.CheckOnClick = true;
			this.PRI_oChkImpBook.Name = "PRI_oChkImpBook";
			this.PRI_oChkImpBook.Size = new System.Drawing.Size(144, 22);
			this.PRI_oChkImpBook.Text = "Implicit Book";
			this.PRI_oChkImpBook.Click += new System.EventHandler(this.MnuImplicitClick);
			// 
			// PRI_oChkExpBook
			// 
			this.PRI_oChkExpBook.CheckOnClick = true;
			this.PRI_oChkExpBook.Name = "PRI_oChkExpBook";
			this.PRI_oChkExpBook.Size = new System.Drawing.Size(144, 22);
			this.PRI_oChkExpBook.Text = "Explicit Book";
			this.PRI_oChkExpBook.Click += new System.EventHandler(this.MnuImplicitClick);
			// 
			// PRI_oMnuSep99
			// 
			this.PRI_oMnuSep99.Name = "PRI_oMnuSep99";
			this.PRI_oMnuSep99.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuAO
			// 
			this.PRI_oMnuAO.Name = "PRI_oMnuAO";
			this.PRI_oMnuAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuAO.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuAO.Text = "Recent Orders";
			this.PRI_oMnuAO.Click += new System.EventHandler(this.MnuAOClick);
			// 
			// PRI_oMnuPositions
			// 
			this.PRI_oMnuPositions.Name = "PRI_oMnuPositions";
			this.PRI_oMnuPositions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuPositions.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuPositions.Text = "View Positions";
			this.PRI_oMnuPositions.Click += new System.EventHandler(this.MnuPositionsClick);
			// 
			// PRI_oMnuIBDash
			// 
			this.PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
			this.PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuIBDash.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuIBDash.Text = "IB Dashboard";
			this.PRI_oMnuIBDash.Click += new System.EventHandler(this.MnuIBDashClick);
			// 
			// PRI_oMnuMktMaker
			// 
			this.PRI_oMnuMktMaker.Name = "PRI_oMnuMktMaker";
			this.PRI_oMnuMktMaker.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuMktMaker.Text = "Market Maker Dashboard";
			this.PRI_oMnuMktMaker.Click += new System.EventHandler(this.MnuMktMakerClick);
			// 
			// PRI_oMnuSep51
			// 
			this.PRI_oMnuSep51.Name = "PRI_oMnuSep51";
			this.PRI_oMnuSep51.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuQB
			// 
			this.PRI_oMnuQB.Name = "PRI_oMnuQB";
			this.PRI_oMnuQB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuQB.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuQB.Text = "Quote Board";
			this.PRI_oMnuQB.Click += new System.EventHandler(this.MnuQBClick);
			// 
			// PRI_oMnuTradeHistory
			// 
			this.PRI_oMnuTradeHistory.Name = "PRI_oMnuTradeHistory";
			this.PRI_oMnuTradeHistory.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuTradeHistory.Text = "Market Data Trade History";
			this.PRI_oMnuTradeHistory.Click += new System.EventHandler(this.MnuTradeHistoryClick);
			// 
			// PRI_oMnuOptionsBoard
			// 
			this.PRI_oMnuOptionsBoard.Name = "PRI_oMnuOptionsBoard";
			this.PRI_oMnuOptionsBoard.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuOptionsBoard.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuOptionsBoard.Text = "Options Board";
			this.PRI_oMnuOptionsBoard.Click += new System.EventHandler(this.MnuOptionsClick);
			// 
			// PRI_oMnuChart
			// 
			this.PRI_oMnuChart.Name = "PRI_oMnuChart";
			this.PRI_oMnuChart.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuChart.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuChart.Text = "Chart";
			this.PRI_oMnuChart.Click += new System.EventHandler(this.MnuChartClick);
			// 
			// PRI_oMnuOrderFlow
			// 
			this.PRI_oMnuOrderFlow.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oMnuOrderFlow.Name = "PRI_oMnuOrderFlow";
			this.PRI_oMnuOrderFlow.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuOrderFlow.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuOrderFlow.Text = "Order Flow";
			this.PRI_oMnuOrderFlow.Click += new System.EventHandler(this.MnuOrderFlowClick);
			// 
			// PRI_oMnuSep28
			// 
			this.PRI_oMnuSep28.Name = "PRI_oMnuSep28";
			this.PRI_oMnuSep28.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuDisable
			// 
			this.PRI_oMnuDisable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuAddMoreButtons,
            this.toolStripMenuItem1,
            this.PRI_oMnuRearrange,
            this.PRI_oMnuSep31,
            this.PRI_oMnuEnDisCanAll,
            this.PRI_oMnuEnDisCanAllFltn,
            this.PRI_oMnuEnDisRevPos,
            this.PRI_oMnuSep30,
            this.PRI_oMnuEnDisBuyMkt,
            this.PRI_oMnuEnDisSellMkt});
			this.PRI_oMnuDisable.Name = "PRI_oMnuDisable";
			this.PRI_oMnuDisable.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuDisable.Text = "Configure Trade Buttons";
			this.PRI_oMnuDisable.Click += new System.EventHandler(this.EnDisMoreButtons);
			// 
			// PRI_oMnuAddMoreButtons
			// 
			this.PRI_oMnuAddMoreButtons.Name = "PRI_oMnuAddMoreButtons";
			this.PRI_oMnuAddMoreButtons.Size = new System.Drawing.Size(204, 22);
			this.PRI_oMnuAddMoreButtons.Text = "Add More";
			this.PRI_oMnuAddMoreButtons.Visible = false;
			this.PRI_oMnuAddMoreButtons.Click += new System.EventHandler(this.EnDisMoreButtons);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(201, 6);
			this.toolStripMenuItem1.Visible = false;
			// 
			// PRI_oMnuRearrange
			// 
			this.PRI_oMnuRearrange.Name = "PRI_oMnuRearrange";
			this.PRI_oMnuRearrange.Size = new System.Drawing.Size(204, 22);
			this.PRI_oMnuRearrange.Text = "Rearrange";
			this.PRI_oMnuRearrange.Visible = false;
			this.PRI_oMnuRearrange.Click += new System.EventHandler(this.MnuRearrangeClick);
			// 
			// PRI_oMnuSep31
			// 
			this.PRI_oMnuSep31.Name = "PRI_oMnuSep31";
			this.PRI_oMnuSep31.Size = new System.Drawing.Size(201, 6);
			this.PRI_oMnuSep31.Visible = false;
			// 
			// PRI_oMnuEnDisCanAll
			// 
			this.PRI_oMnuEnDisCanAll.Name = "PRI_oMnuEnDisCanAll";
			this.PRI_oMnuEnDisCanAll.Size = new System.Drawing.Size(204, 22);
			this.PRI_oMnuEnDisCanAll.Text = "Disable Cancel All";
			this.PRI_oMnuEnDisCanAll.Visible = false;
			this.PRI_oMnuEnDisCanAll.Click += new System.EventHandler(this.MnuEnDisCanAllClick);
			// 
			// PRI_oMnuEnDisCanAllFltn
			// 
			this.PRI_oMnuEnDisCanAllFltn.Name = "PRI_oMnuEnDisCanAllFltn";
			this.PRI_oMnuEnDisCanAllFltn.Size = new System.Drawing.Size(204, 22);
			this.PRI_oMnuEnDisCanAllFltn.Text = "Disable Cancel All && Fltn";
			this.PRI_oMnuEnDisCanAllFltn.Visible = false;
			this.PRI_oMnuEnDisCanAllFltn.Click += new System.EventHandler(this.MnuEnDisCanAllFltnClick);
			// 
			// PRI_oMnuEnDisRevPos
			// 
			this.PRI_oMnuEnDisRevPos.Name = "PRI_oMnuEnDisRevPos";
			this.PRI_oMnuEnDisRevPos.Size = new System.Drawing.Size(204, 22);
			this.PRI_oMnuEnDisRevPos.Text = "Disable Reverse Position";
			this.PRI_oMnuEnDisRevPos.Visible = false;
			this.PRI_oMnuEnDisRevPos.Click += new System.EventHandler(this.MnuEnDisRevPosClick);
			// 
			// PRI_oMnuSep30
			// 
			this.PRI_oMnuSep30.Name = "PRI_oMnuSep30";
			this.PRI_oMnuSep30.Size = new System.Drawing.Size(201, 6);
			this.PRI_oMnuSep30.Visible = false;
			// 
			// PRI_oMnuEnDisBuyMkt
			// 
			this.PRI_oMnuEnDisBuyMkt.Name = "PRI_oMnuEnDisBuyMkt";
			this.PRI_oMnuEnDisBuyMkt.Size = new System.Drawing.Size(204, 22);
			this.PRI_oMnuEnDisBuyMkt.Text = "Disable Buy Market";
			this.PRI_oMnuEnDisBuyMkt.Visible = false;
			this.PRI_oMnuEnDisBuyMkt.Click += new System.EventHandler(this.MnuEnDisBuyMktClick);
			// 
			// PRI_oMnuEnDisSellMkt
			// 
			this.PRI_oMnuEnDisSellMkt.Name = "PRI_oMnuEnDisSellMkt";
			this.PRI_oMnuEnDisSellMkt.Size = new System.Drawing.Size(204, 22);
			this.PRI_oMnuEnDisSellMkt.Text = "Disable Sell Market";
			this.PRI_oMnuEnDisSellMkt.Visible = false;
			this.PRI_oMnuEnDisSellMkt.Click += new System.EventHandler(this.MnuEnDisSellMktClick);
			// 
			// PRI_oMnuSep29
			// 
			this.PRI_oMnuSep29.Name = "PRI_oMnuSep29";
			this.PRI_oMnuSep29.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuPriceAlert
			// 
			this.PRI_oMnuPriceAlert.BackColor = System.Drawing.Color.Moccasin;
			this.PRI_oMnuPriceAlert.Name = "PRI_oMnuPriceAlert";
			this.PRI_oMnuPriceAlert.ShortcutKeys = System.Windows.Forms.Keys.F7;
			this.PRI_oMnuPriceAlert.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuPriceAlert.Text = "Set a Price Alert Here";
			this.PRI_oMnuPriceAlert.Click += new System.EventHandler(this.MnuSetPriceAlertClick);
			// 
			// PRI_oMnuSep38
			// 
			this.PRI_oMnuSep38.Name = "PRI_oMnuSep38";
			this.PRI_oMnuSep38.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuCancelAll
			// 
			this.PRI_oMnuCancelAll.Name = "PRI_oMnuCancelAll";
			this.PRI_oMnuCancelAll.ShortcutKeyDisplayString = "";
			this.PRI_oMnuCancelAll.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuCancelAll.Text = "Cancel All";
			this.PRI_oMnuCancelAll.Click += new System.EventHandler(this.MnuCancelAllClick);
			// 
			// PRI_oMnuCanClose
			// 
			this.PRI_oMnuCanClose.Name = "PRI_oMnuCanClose";
			this.PRI_oMnuCanClose.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuCanClose.Text = "Cancel All && Flatten";
			this.PRI_oMnuCanClose.Click += new System.EventHandler(this.MnuCanCloseClick);
			// 
			// PRI_oMnuReversePos
			// 
			this.PRI_oMnuReversePos.Name = "PRI_oMnuReversePos";
			this.PRI_oMnuReversePos.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuReversePos.Text = "Reverse Position";
			this.PRI_oMnuReversePos.Click += new System.EventHandler(this.BnReversePosClick);
			// 
			// PRI_oMnuSep19
			// 
			this.PRI_oMnuSep19.Name = "PRI_oMnuSep19";
			this.PRI_oMnuSep19.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuBuyMarket
			// 
			this.PRI_oMnuBuyMarket.Name = "PRI_oMnuBuyMarket";
			this.PRI_oMnuBuyMarket.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuBuyMarket.Text = "Buy Market";
			this.PRI_oMnuBuyMarket.Click += new System.EventHandler(this.MnuBuyMarketClick);
			// 
			// PRI_oMnuSellMarket
			// 
			this.PRI_oMnuSellMarket.Name = "PRI_oMnuSellMarket";
			this.PRI_oMnuSellMarket.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuSellMarket.Text = "Sell Market";
			this.PRI_oMnuSellMarket.Click += new System.EventHandler(this.MnuSellMarketClick);
			// 
			// PRI_oMnuSep20
			// 
			this.PRI_oMnuSep20.Name = "PRI_oMnuSep20";
			this.PRI_oMnuSep20.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuJoinBid
			// 
			this.PRI_oMnuJoinBid.Name = "PRI_oMnuJoinBid";
			this.PRI_oMnuJoinBid.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuJoinBid.Text = "Join the Bid";
			this.PRI_oMnuJoinBid.Click += new System.EventHandler(this.MnuJoinBidClick);
			// 
			// PRI_oMnuJoinAsk
			// 
			this.PRI_oMnuJoinAsk.Name = "PRI_oMnuJoinAsk";
			this.PRI_oMnuJoinAsk.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuJoinAsk.Text = "Join the Ask";
			this.PRI_oMnuJoinAsk.Click += new System.EventHandler(this.MnuJoinAskClick);
			// 
			// PRI_oMnuJoinAskBid
			// 
			this.PRI_oMnuJoinAskBid.Name = "PRI_oMnuJoinAskBid";
			this.PRI_oMnuJoinAskBid.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuJoinAskBid.Text = "Join both the Bid && Ask";
			this.PRI_oMnuJoinAskBid.Click += new System.EventHandler(this.MnuJoinBidAskClick);
			// 
			// PRI_oMnuSep21
			// 
			this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
			this.PRI_oMnuSep21.Size = new System.Drawing.Size(284, 6);
			// 
			// PRI_oMnuBuyAtAsk
			// 
			this.PRI_oMnuBuyAtAsk.Name = "PRI_oMnuBuyAtAsk";
			this.PRI_oMnuBuyAtAsk.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuBuyAtAsk.Text = "Buy at Ask";
			this.PRI_oMnuBuyAtAsk.Click += new System.EventHandler(this.MnuBuyAtAskClick);
			// 
			// PRI_oMnuSellAtBid
			// 
			this.PRI_oMnuSellAtBid.Name = "PRI_oMnuSellAtBid";
			this.PRI_oMnuSellAtBid.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuSellAtBid.Text = "Sell at Bid";
			this.PRI_oMnuSellAtBid.Click += new System.EventHandler(this.MnuSellAtBidClick);
			// 
			// PRI_oMnuSetPrice
			// 
			this.PRI_oMnuSetPrice.Name = "PRI_oMnuSetPrice";
			this.PRI_oMnuSetPrice.Size = new System.Drawing.Size(287, 22);
			this.PRI_oMnuSetPrice.Text = "Set Price";
			this.PRI_oMnuSetPrice.Visible = false;
			this.PRI_oMnuSetPrice.Click += new System.EventHandler(this.MnuSetPriceClick);
			// 
			// PRI_oMnuSep16
			// 
			this.PRI_oMnuSep16.Name = "PRI_oMnuSep16";
			this.PRI_oMnuSep16.Size = new System.Drawing.Size(32, 19);
			this.PRI_oMnuSep16.Text = "-";
			// 
			// PRI_oMnuSep13
			// 
			this.PRI_oMnuSep13.Name = "PRI_oMnuSep13";
			this.PRI_oMnuSep13.Size = new System.Drawing.Size(32, 19);
			this.PRI_oMnuSep13.Text = "-";
			// 
			// PRI_oMnuSep12
			// 
			this.PRI_oMnuSep12.Name = "PRI_oMnuSep12";
			this.PRI_oMnuSep12.Size = new System.Drawing.Size(32, 19);
			this.PRI_oMnuSep12.Text = "-";
			// 
			// PRI_oPnlShowHide
			// 
			this.PRI_oPnlShowHide.Controls.Add(this.PRI_oBnTHide);
			this.PRI_oPnlShowHide.Location = new System.Drawing.Point(ROW_LIM, 25);
			this.PRI_oPnlShowHide.Name = "PRI_oPnlShowHide";
			this.PRI_oPnlShowHide.Size = new System.Drawing.Size(492, 18);
			this.PRI_oPnlShowHide.TabIndex = RANGE_TWO;
			this.PRI_oPnlShowHide.Visible = false;
			// 
			// PRI_oBnTHide
			// 
			this.PRI_oBnTHide.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnTHide.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnTHide.Location = new System.Drawing.Point(118, 3);
			this.PRI_oBnTHide.Name = "PRI_oBnTHide";
			this.PRI_oBnTHide.Size = new System.Drawing.Size(14, 14);
			this.PRI_oBnTHide.State = System.Windows.Forms.CaptionButton.Restore;
			this.PRI_oBnTHide.TabIndex = 4;
			this.PRI_oBnTHide.UseVisualStyleBackColor = false;
			this.PRI_oBnTHide.Visible = false;
			// 
			// PRI_oTpAccount
			// 
			this.PRI_oTpAccount.ShowAlways = true;
			// 
			// PRI_oPnlBottom
			// 
			this.PRI_oPnlBottom.Angle = 90;
			this.PRI_oPnlBottom.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlBottom.BellShape = false;
			this.PRI_oPnlBottom.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oPnlDown);
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oPnlShowHide);
			this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPnlBottom.ForeColor = System.Drawing.Color.Black;
			this.PRI_oPnlBottom.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oPnlBottom.GradientColor2 = System.Drawing.SystemColors.ControlDark;
			this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 716);
			this.PRI_oPnlBottom.ManualRepaint = false;
			this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
			this.PRI_oPnlBottom.Size = new System.Drawing.Size(494, 32);
			this.PRI_oPnlBottom.TabIndex = 82;
			this.PRI_oPnlBottom.Text = "Duration";
			// 
			// PRI_oTmRevPos
			// 
			this.PRI_oTmRevPos.Interval = 500;
			this.PRI_oTmRevPos.Tick += new System.EventHandler(this.TmRevPosTick);
			// 
			// PRI_oTmSemiStatic
			// 
			this.PRI_oTmSemiStatic.Interval = 500;
			this.PRI_oTmSemiStatic.Tick += new System.EventHandler(this.TmSemiStaticTick);
			// 
			// PRI_oTmExitPos
			// 
			this.PRI_oTmExitPos.Interval = 1000;
			this.PRI_oTmExitPos.Tick += new System.EventHandler(this.TmExitPosTick);
			// 
			// NewNewOrderBook
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(494, 792);
			this.Controls.Add(this.PRI_oPnlLadder);
			this.Controls.Add(this.PRI_oPnlBottom);
			this.Controls.Add(this.PRI_oPnlQuoteBar);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Header = true;
			this.KeyPreview = true;
			this.Name = "NewNewOrderBook";
			this.Text = "Order Book";
			this.Deactivate += new System.EventHandler(this.FrmDeactivate);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmKeyUp);
			this.Leave += new System.EventHandler(this.CbAccountLeave);
			this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
			this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
			this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlQuoteBar, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlBottom, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlLadder, 0);
			this.PRI_oPnlTop.ResumeLayout(false);
			this.PRI_oPnlToolbar.ResumeLayout(false);
			this.PRI_oPnlToolbar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
			this.PRI_oPnlLadder.ResumeLayout(false);
			this.PRI_oPnlLegendTracker.ResumeLayout(false);
			this.PRI_oPnlLegendTracker.PerformLayout();
			this.PRI_oGpLgLegend.ResumeLayout(false);
			this.PRI_oGpLgLegend.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.PRI_oPnlSetSize.ResumeLayout(false);
			this.PRI_oGpBid.ResumeLayout(false);
			this.PRI_oGpAsk.ResumeLayout(false);
			this.PRI_oGpQty.ResumeLayout(false);
			this.PRI_oMnuCxtButton.ResumeLayout(false);
			this.PRI_oPnlQuoteBar.ResumeLayout(false);
			this.PRI_oPnlQuoteBar.PerformLayout();
			this.PRI_oPnlAccount.ResumeLayout(false);
			this.PRI_oPnlAccount.PerformLayout();
			this.PRI_oGpQuote.ResumeLayout(false);
			this.PRI_oGpAccTemp.ResumeLayout(false);
			this.PRI_oPnlAccData.ResumeLayout(false);
			this.PRI_oGpBracket.ResumeLayout(false);
			this.PRI_oGpOCO.ResumeLayout(false);
			this.PRI_oPnlDown.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).EndInit();
			this.PRI_oMnuGrid.ResumeLayout(false);
			this.PRI_oPnlShowHide.ResumeLayout(false);
			this.PRI_oPnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
