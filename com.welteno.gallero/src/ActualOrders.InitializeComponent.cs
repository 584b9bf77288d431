/*
 * Builds the window's controls: two read-only, multi-select grids separated by a draggable
 * divider, plus filter combos and context menus wired to handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
	public partial class ActualOrders : SavableForm, com.prideren.omne.ose.RqCb, INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
	{
		/// <summary>
		/// Layout stays suspended until every child is added, so docking is resolved once at the
		/// end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActualOrders));
			this.PRI_oBnAccountFilter = new System.Windows.Forms.Button();
			this.PRI_oLblAccounts = new System.Windows.Forms.Label();
			this.PRI_oCbAccounts = new ComboBoxEx();
			this.PRI_oIm = new System.Windows.Forms.ImageList(this.components);
			this.PRI_oLblCOCount = new System.Windows.Forms.Label();
			this.PRI_oBnCOFilter = new System.Windows.Forms.Button();
			this.PRI_oImFilter = new System.Windows.Forms.ImageList(this.components);
			this.PRI_oLblCO = new System.Windows.Forms.Label();
			this.PRI_oLblWOCount = new System.Windows.Forms.Label();
			this.PRI_oBnWOFilter = new System.Windows.Forms.Button();
			this.PRI_oLblWO = new System.Windows.Forms.Label();
			this.PRI_oLblScrollMax1 = new System.Windows.Forms.Label();
			this.PRI_oSpr2 = new System.Windows.Forms.Splitter();
			this.PRI_oPnlWOC = new System.Windows.Forms.Panel();
			this.PRI_oPnlLink = new PanelWithBorder();
			this.PRI_oLblMsg = new System.Windows.Forms.Label();
			this.PRI_oBnLink = new CustomButton();
			this.PRI_oPnlCOC = new System.Windows.Forms.Panel();
			this.PRI_oLblDownArrow = new LabelEx();
			this.PRI_oGdWO = new GridEx();
			this.PRI_oGdCO = new GridEx();
			this.PRI_oMnuOrder = new ContextMenuStripEx(this.components);
			this.PRI_oMnuModifyOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuCancelOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuManualCancel = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuModifyExtra = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep8 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuDisableUserWO = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep60 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuAOOH = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuMktHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep26 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuViewPos = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuRecentOrders = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep22 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuShowOrderBook = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuTimeBar = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep5 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuSep23 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep12 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oPnlCOControl = new PanelWithBorder();
			this.PRI_oLblMax = new LinkLabelEx();
			this.PRI_oBnSLeft = new System.Windows.Forms.Button();
			this.PRI_oPnlWOControl = new PanelWithBorder();
			this.PRI_oTbnFetchAll = new System.Windows.Forms.ToolBarButton();
			this.PRI_oMnuSep4 = new MenuItemEx();
			this.PRI_oMnuFetchAll = new MenuItemEx();
			this.PRI_oBnUserFilter = new System.Windows.Forms.Button();
			this.PRI_oCbUsers = new ComboBoxEx();
			this.PRI_oLblUsers = new System.Windows.Forms.Label();
			this.PRI_oMnuOrder2 = new ContextMenuStripEx(this.components);
			this.PRI_oMnuCancelOrder2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuManCancel2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep25 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuCreateOCO = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuDisableUserCO = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep70 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuRecentOrders2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuOH = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuAOOH2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep24 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuQuoteBoard2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oTbnTab = new System.Windows.Forms.ToolBarButton();
			this.PRI_oTbOrders = new System.Windows.Forms.TabControl();
			this.PRI_oTbnWorking = new System.Windows.Forms.TabPage();
			this.PRI_oTbnCompleted = new System.Windows.Forms.TabPage();
			this.PRI_oBnFilter = new System.Windows.Forms.Button();
			this.PRI_oTmScroll = new System.Windows.Forms.Timer(this.components);
			this.panel1 = new PanelWithBorder();
			this.PRI_oMnuOrderFlow = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oPnlTop.SuspendLayout();
			this.PRI_oPnlToolbar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
			this.PRI_oPnlWOC.SuspendLayout();
			this.PRI_oPnlLink.SuspendLayout();
			this.PRI_oPnlCOC.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdWO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdCO)).BeginInit();
			this.PRI_oMnuOrder.SuspendLayout();
			this.PRI_oPnlCOControl.SuspendLayout();
			this.PRI_oPnlWOControl.SuspendLayout();
			this.PRI_oMnuOrder2.SuspendLayout();
			this.PRI_oTbOrders.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oTbSettings
			// 
			this.PRI_oTbSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PRI_oTbnFetchAll,
            this.PRI_oTbnTab});
			this.PRI_oTbSettings.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTbSettings.Location = new System.Drawing.Point(310, 2);
			this.PRI_oTbSettings.Size = new System.Drawing.Size(340, 34);
			this.PRI_oTbSettings.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TbTMButtonClick);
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
			this.PRI_oPnlTop.Size = new System.Drawing.Size(903, 40);
			// 
			// PRI_oPnlToolbar
			// 
			this.PRI_oPnlToolbar.Controls.Add(this.PRI_oBnUserFilter);
			this.PRI_oPnlToolbar.Controls.Add(this.PRI_oCbUsers);
			this.PRI_oPnlToolbar.Controls.Add(this.PRI_oLblUsers);
			this.PRI_oPnlToolbar.Controls.Add(this.PRI_oBnAccountFilter);
			this.PRI_oPnlToolbar.Controls.Add(this.PRI_oCbAccounts);
			this.PRI_oPnlToolbar.Controls.Add(this.PRI_oLblAccounts);
			this.PRI_oPnlToolbar.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oPnlToolbar.Location = new System.Drawing.Point(210, 0);
			this.PRI_oPnlToolbar.Size = new System.Drawing.Size(693, 40);
			this.PRI_oPnlToolbar.TabIndex = 0;
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oLblAccounts, 0);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oCbAccounts, 0);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oBnAccountFilter, 0);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oTbSettings, 0);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oLblUsers, 0);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oCbUsers, 0);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oBnUserFilter, 0);
			// 
			// PRI_oPnlHeader
			// 
			this.PRI_oPnlHeader.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oPnlHeader.Size = new System.Drawing.Size(210, 40);
			// 
			// PRI_oMnuTool
			// 
			this.PRI_oMnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuSep4,
            this.PRI_oMnuFetchAll});
			// 
			// PRI_oSbMain
			// 
			this.PRI_oSbMain.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oSbMain.Location = new System.Drawing.Point(0, 526);
			this.PRI_oSbMain.Size = new System.Drawing.Size(903, 22);
			// 
			// PRI_oSbpText
			// 
			this.PRI_oSbpText.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.PRI_oSbpText.Width = 10;
			// 
			// PRI_oLblSearchClose
			// 
			this.PRI_oLblSearchClose.Location = new System.Drawing.Point(-1782, 10);
			// 
			// PRI_oBnAccountFilter
			// 
			this.PRI_oBnAccountFilter.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnAccountFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnAccountFilter.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oBnAccountFilter.Image")));
			this.PRI_oBnAccountFilter.Location = new System.Drawing.Point(134, 12);
			this.PRI_oBnAccountFilter.Name = "PRI_oBnAccountFilter";
			this.PRI_oBnAccountFilter.Size = new System.Drawing.Size(20, 20);
			this.PRI_oBnAccountFilter.TabIndex = 1;
			this.PRI_oBnAccountFilter.UseVisualStyleBackColor = false;
			this.PRI_oBnAccountFilter.Visible = false;
			this.PRI_oBnAccountFilter.Click += new System.EventHandler(this.BnAccountFilterClick);
			// 
			// PRI_oLblAccounts
			// 
			this.PRI_oLblAccounts.AutoSize = true;
			this.PRI_oLblAccounts.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblAccounts.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oLblAccounts.Location = new System.Drawing.Point(4, 14);
			this.PRI_oLblAccounts.Name = "PRI_oLblAccounts";
			this.PRI_oLblAccounts.Size = new System.Drawing.Size(54, 16);
			this.PRI_oLblAccounts.TabIndex = 60;
			this.PRI_oLblAccounts.Text = "Accounts";
			// 
			// PRI_oCbAccounts
			// 
			this.PRI_oCbAccounts.AutoDropDown = true;
			this.PRI_oCbAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbAccounts.IsNullable = false;
			this.PRI_oCbAccounts.ItemHeight = 16;
			this.PRI_oCbAccounts.Items.AddRange(new object[] {
            " ALL"});
			this.PRI_oCbAccounts.Location = new System.Drawing.Point(56, 10);
			this.PRI_oCbAccounts.MaxDropDownItems = 16;
			this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
			this.PRI_oCbAccounts.Size = new System.Drawing.Size(74, 24);
			this.PRI_oCbAccounts.Sorted = true;
			this.PRI_oCbAccounts.TabIndex = 0;
			this.PRI_oCbAccounts.Tag2 = null;
			this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccountsSelectionCommitted);
			// 
			// PRI_oIm
			// 
			this.PRI_oIm.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oIm.ImageStream")));
			this.PRI_oIm.TransparentColor = System.Drawing.Color.Transparent;
			this.PRI_oIm.Images.SetKeyName(0, "");
			this.PRI_oIm.Images.SetKeyName(1, "");
			// 
			// PRI_oLblCOCount
			// 
			this.PRI_oLblCOCount.AutoSize = true;
			this.PRI_oLblCOCount.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblCOCount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblCOCount.ForeColor = System.Drawing.Color.Black;
			this.PRI_oLblCOCount.Location = new System.Drawing.Point(126, -3);
			this.PRI_oLblCOCount.Name = "PRI_oLblCOCount";
			this.PRI_oLblCOCount.Size = new System.Drawing.Size(34, 16);
			this.PRI_oLblCOCount.TabIndex = 17;
			this.PRI_oLblCOCount.Text = "(0/0)";
			this.PRI_oLblCOCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblCOCount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LblCOMouseDown);
			// 
			// PRI_oBnCOFilter
			// 
			this.PRI_oBnCOFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnCOFilter.ImageIndex = 1;
			this.PRI_oBnCOFilter.ImageList = this.PRI_oImFilter;
			this.PRI_oBnCOFilter.Location = new System.Drawing.Point(4, 0);
			this.PRI_oBnCOFilter.Name = "PRI_oBnCOFilter";
			this.PRI_oBnCOFilter.Size = new System.Drawing.Size(16, 16);
			this.PRI_oBnCOFilter.TabIndex = 16;
			this.PRI_oBnCOFilter.Click += new System.EventHandler(this.BnCompletedOFilterClick);
			// 
			// PRI_oImFilter
			// 
			this.PRI_oImFilter.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImFilter.ImageStream")));
			this.PRI_oImFilter.TransparentColor = System.Drawing.Color.Transparent;
			this.PRI_oImFilter.Images.SetKeyName(0, "");
			this.PRI_oImFilter.Images.SetKeyName(1, "");
			// 
			// PRI_oLblCO
			// 
			this.PRI_oLblCO.AutoSize = true;
			this.PRI_oLblCO.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblCO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblCO.ForeColor = System.Drawing.Color.Black;
			this.PRI_oLblCO.Location = new System.Drawing.Point(22, -3);
			this.PRI_oLblCO.Name = "PRI_oLblCO";
			this.PRI_oLblCO.Size = new System.Drawing.Size(98, 16);
			this.PRI_oLblCO.TabIndex = 15;
			this.PRI_oLblCO.Text = "Completed Orders";
			this.PRI_oLblCO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblCO.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LblCOMouseDown);
			// 
			// PRI_oLblWOCount
			// 
			this.PRI_oLblWOCount.AutoSize = true;
			this.PRI_oLblWOCount.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblWOCount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblWOCount.ForeColor = System.Drawing.Color.Black;
			this.PRI_oLblWOCount.Location = new System.Drawing.Point(126, -1);
			this.PRI_oLblWOCount.Name = "PRI_oLblWOCount";
			this.PRI_oLblWOCount.Size = new System.Drawing.Size(34, 16);
			this.PRI_oLblWOCount.TabIndex = 18;
			this.PRI_oLblWOCount.Text = "(0/0)";
			this.PRI_oLblWOCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oBnWOFilter
			// 
			this.PRI_oBnWOFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnWOFilter.ImageIndex = 1;
			this.PRI_oBnWOFilter.ImageList = this.PRI_oImFilter;
			this.PRI_oBnWOFilter.Location = new System.Drawing.Point(4, 1);
			this.PRI_oBnWOFilter.Name = "PRI_oBnWOFilter";
			this.PRI_oBnWOFilter.Size = new System.Drawing.Size(16, 16);
			this.PRI_oBnWOFilter.TabIndex = 1;
			this.PRI_oBnWOFilter.Click += new System.EventHandler(this.BnWOFilterClick);
			// 
			// PRI_oLblWO
			// 
			this.PRI_oLblWO.AutoSize = true;
			this.PRI_oLblWO.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblWO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblWO.ForeColor = System.Drawing.Color.Black;
			this.PRI_oLblWO.Location = new System.Drawing.Point(22, -1);
			this.PRI_oLblWO.Name = "PRI_oLblWO";
			this.PRI_oLblWO.Size = new System.Drawing.Size(87, 16);
			this.PRI_oLblWO.TabIndex = 0;
			this.PRI_oLblWO.Text = "Working Orders";
			this.PRI_oLblWO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oLblScrollMax1
			// 
			this.PRI_oLblScrollMax1.Location = new System.Drawing.Point(868, 354);
			this.PRI_oLblScrollMax1.Name = "PRI_oLblScrollMax1";
			this.PRI_oLblScrollMax1.Size = new System.Drawing.Size(1, 1);
			this.PRI_oLblScrollMax1.TabIndex = 62;
			// 
			// PRI_oSpr2
			// 
			this.PRI_oSpr2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oSpr2.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oSpr2.Location = new System.Drawing.Point(0, 298);
			this.PRI_oSpr2.Name = "PRI_oSpr2";
			this.PRI_oSpr2.Size = new System.Drawing.Size(903, 3);
			this.PRI_oSpr2.TabIndex = 72;
			this.PRI_oSpr2.TabStop = false;
			this.PRI_oSpr2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SprMoved);
			// 
			// PRI_oPnlWOC
			// 
			this.PRI_oPnlWOC.Controls.Add(this.PRI_oPnlLink);
			this.PRI_oPnlWOC.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oPnlWOC.Location = new System.Drawing.Point(0, 58);
			this.PRI_oPnlWOC.Name = "PRI_oPnlWOC";
			this.PRI_oPnlWOC.Size = new System.Drawing.Size(903, 240);
			this.PRI_oPnlWOC.TabIndex = 73;
			// 
			// PRI_oPnlLink
			// 
			this.PRI_oPnlLink.Angle = 90;
			this.PRI_oPnlLink.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlLink.BackgroundImage")));
			this.PRI_oPnlLink.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLink.BellShape = false;
			this.PRI_oPnlLink.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlLink.Controls.Add(this.PRI_oLblMsg);
			this.PRI_oPnlLink.Controls.Add(this.PRI_oBnLink);
			this.PRI_oPnlLink.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oPnlLink.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.PRI_oPnlLink.Location = new System.Drawing.Point(569, 173);
			this.PRI_oPnlLink.ManualRepaint = false;
			this.PRI_oPnlLink.Name = "PRI_oPnlLink";
			this.PRI_oPnlLink.Size = new System.Drawing.Size(322, 35);
			this.PRI_oPnlLink.TabIndex = 0;
			this.PRI_oPnlLink.Visible = false;
			// 
			// PRI_oLblMsg
			// 
			this.PRI_oLblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oLblMsg.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblMsg.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblMsg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.PRI_oLblMsg.Location = new System.Drawing.Point(3, 1);
			this.PRI_oLblMsg.Name = "PRI_oLblMsg";
			this.PRI_oLblMsg.Size = new System.Drawing.Size(215, 35);
			this.PRI_oLblMsg.TabIndex = 65;
			this.PRI_oLblMsg.Text = "Select orders with equal qty";
			this.PRI_oLblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oBnLink
			// 
			this.PRI_oBnLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnLink.BackColor = System.Drawing.Color.DodgerBlue;
			this.PRI_oBnLink.CornerRadius = 4;
			this.PRI_oBnLink.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnLink.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnLink.Location = new System.Drawing.Point(231, 6);
			this.PRI_oBnLink.Name = "PRI_oBnLink";
			this.PRI_oBnLink.Operation = null;
			this.PRI_oBnLink.RoundCorners = Corners.All;
			this.PRI_oBnLink.Size = new System.Drawing.Size(84, 25);
			this.PRI_oBnLink.TabIndex = 36;
			this.PRI_oBnLink.Text = "Link as OCO";
			this.PRI_oBnLink.Click += new System.EventHandler(this.BnCreateOCOClick);
			// 
			// PRI_oPnlCOC
			// 
			this.PRI_oPnlCOC.Controls.Add(this.PRI_oLblDownArrow);
			this.PRI_oPnlCOC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlCOC.Location = new System.Drawing.Point(0, 317);
			this.PRI_oPnlCOC.Name = "PRI_oPnlCOC";
			this.PRI_oPnlCOC.Size = new System.Drawing.Size(903, 180);
			this.PRI_oPnlCOC.TabIndex = 74;
			// 
			// PRI_oLblDownArrow
			// 
			this.PRI_oLblDownArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oLblDownArrow.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblDownArrow.Cursor = System.Windows.Forms.Cursors.PanNorth;
			this.PRI_oLblDownArrow.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblDownArrow.Location = new System.Drawing.Point(779, 21);
			this.PRI_oLblDownArrow.Name = "PRI_oLblDownArrow";
			this.PRI_oLblDownArrow.Size = new System.Drawing.Size(106, 7);
			this.PRI_oLblDownArrow.TabIndex = 76;
			this.PRI_oLblDownArrow.Text = "^ ^ ^";
			this.PRI_oLblDownArrow.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.PRI_oLblDownArrow.Visible = false;
			this.PRI_oLblDownArrow.Click += new System.EventHandler(this.LblDownArrowClick);
			// 
			// PRI_oGdWO
			// 
			this.PRI_oGdWO.AllowDrop = true;
			this.PRI_oGdWO.AttachToData = true;
			this.PRI_oGdWO.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oGdWO.ColumnMax = 0;
			this.PRI_oGdWO.ColumnZero = 0;
			this.PRI_oGdWO.CustomRowThumb = false;
			this.PRI_oGdWO.DisableSortIndication = false;
			this.PRI_oGdWO.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oGdWO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oGdWO.ForceSort = false;
			this.PRI_oGdWO.FriendlyName = "Working Orders";
			this.PRI_oGdWO.GridLineBackColor = System.Drawing.Color.Transparent;
			this.PRI_oGdWO.GridLineColor = System.Drawing.Color.Transparent;
			this.PRI_oGdWO.HideSelection = true;
			this.PRI_oGdWO.HzColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdWO.HzFreq = 1;
			this.PRI_oGdWO.HzLine = false;
			this.PRI_oGdWO.HzLineOffset = 0;
			this.PRI_oGdWO.ImageColumn = true;
			this.PRI_oGdWO.InterceptArrow = false;
			this.PRI_oGdWO.IsColumnEditable = false;
			this.PRI_oGdWO.IsValueRow = false;
			this.PRI_oGdWO.Location = new System.Drawing.Point(779, 17);
			this.PRI_oGdWO.ManagerRowLocation = 0;
			this.PRI_oGdWO.MidColumn = -1;
			this.PRI_oGdWO.MidValue = -1;
			this.PRI_oGdWO.Name = "PRI_oGdWO";
			this.PRI_oGdWO.ReadOnly = true;
			this.PRI_oGdWO.RestrictColumns = false;
			this.PRI_oGdWO.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.PRI_oGdWO.ShowContextMenu = true;
			this.PRI_oGdWO.StreamFrequency = -1;
			this.PRI_oGdWO.StreamHeader = false;
			this.PRI_oGdWO.StreamingOn = false;
			this.PRI_oGdWO.TabIndex = 0;
			this.PRI_oGdWO.VtColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdWO.VtFreq = 1;
			this.PRI_oGdWO.VtLine = false;
			this.PRI_oGdWO.VtLineOffset = 0;
			this.PRI_oGdWO.FirstVisibleRowChanged += new System.EventHandler(this.GdWOFirstVisibleRowChanged);
			// 
			// PRI_oGdCO
			// 
			this.PRI_oGdCO.AllowDrop = true;
			this.PRI_oGdCO.AttachToData = true;
			this.PRI_oGdCO.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oGdCO.ColumnMax = 0;
			this.PRI_oGdCO.ColumnZero = 0;
			this.PRI_oGdCO.CustomRowThumb = false;
			this.PRI_oGdCO.DisableSortIndication = false;
			this.PRI_oGdCO.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oGdCO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oGdCO.ForceSort = false;
			this.PRI_oGdCO.FriendlyName = "Completed Orders";
			this.PRI_oGdCO.GridLineBackColor = System.Drawing.Color.Transparent;
			this.PRI_oGdCO.GridLineColor = System.Drawing.Color.Transparent;
			this.PRI_oGdCO.HideSelection = true;
			this.PRI_oGdCO.HzColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdCO.HzFreq = 1;
			this.PRI_oGdCO.HzLine = false;
			this.PRI_oGdCO.HzLineOffset = 0;
			this.PRI_oGdCO.ImageColumn = false;
			this.PRI_oGdCO.InterceptArrow = false;
			this.PRI_oGdCO.IsColumnEditable = false;
			this.PRI_oGdCO.IsValueRow = false;
			this.PRI_oGdCO.Location = new System.Drawing.Point(892, 17);
			this.PRI_oGdCO.ManagerRowLocation = 0;
			this.PRI_oGdCO.MidColumn = -1;
			this.PRI_oGdCO.MidValue = -1;
			this.PRI_oGdCO.Name = "PRI_oGdCO";
			this.PRI_oGdCO.ReadOnly = true;
			this.PRI_oGdCO.RestrictColumns = false;
			this.PRI_oGdCO.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.PRI_oGdCO.ShowContextMenu = true;
			this.PRI_oGdCO.StreamFrequency = -1;
			this.PRI_oGdCO.StreamHeader = false;
			this.PRI_oGdCO.StreamingOn = false;
			this.PRI_oGdCO.TabIndex = 0;
			this.PRI_oGdCO.VtColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdCO.VtFreq = 1;
			this.PRI_oGdCO.VtLine = false;
			this.PRI_oGdCO.VtLineOffset = 0;
			this.PRI_oGdCO.FirstVisibleRowChanged += new System.EventHandler(this.GdCOFirstVisibleRowChanged);
			// 
			// PRI_oMnuOrder
			// 
			this.PRI_oMnuOrder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuModifyOrder,
            this.PRI_oMnuCancelOrder,
            this.PRI_oMnuManualCancel,
            this.PRI_oMnuModifyExtra,
            this.PRI_oMnuFilter,
            this.PRI_oMnuSep8,
            this.PRI_oMnuDisableUserWO,
            this.PRI_oMnuSep60,
            this.PRI_oMnuHistory,
            this.PRI_oMnuAOOH,
            this.PRI_oMnuMktHistory,
            this.PRI_oMnuSep26,
            this.PRI_oMnuViewPos,
            this.PRI_oMnuRecentOrders,
            this.PRI_oMnuIBDash,
            this.PRI_oMnuSep22,
            this.PRI_oMnuShowOrderBook,
            this.PRI_oMnuQB,
            this.PRI_oMnuTimeBar,
            this.PRI_oMnuOrderFlow});
			this.PRI_oMnuOrder.Name = "PRI_oMnuOrder";
			this.PRI_oMnuOrder.Size = new System.Drawing.Size(253, 402);
			// 
			// PRI_oMnuModifyOrder
			// 
			this.PRI_oMnuModifyOrder.Name = "PRI_oMnuModifyOrder";
			this.PRI_oMnuModifyOrder.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.PRI_oMnuModifyOrder.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuModifyOrder.Text = "M&odify Order";
			this.PRI_oMnuModifyOrder.Click += new System.EventHandler(this.MnuModifyOrderClick);
			// 
			// PRI_oMnuCancelOrder
			// 
			this.PRI_oMnuCancelOrder.Name = "PRI_oMnuCancelOrder";
			this.PRI_oMnuCancelOrder.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.PRI_oMnuCancelOrder.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuCancelOrder.Text = "Cancel Order";
			this.PRI_oMnuCancelOrder.Click += new System.EventHandler(this.MnuCancelOrderClick);
			// 
			// PRI_oMnuManualCancel
			// 
			this.PRI_oMnuManualCancel.Name = "PRI_oMnuManualCancel";
			this.PRI_oMnuManualCancel.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Shift)));
			this.PRI_oMnuManualCancel.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuManualCancel.Text = "&Manual Cancel";
			this.PRI_oMnuManualCancel.Click += new System.EventHandler(this.MnuManualCancelClick);
			// 
			// PRI_oMnuModifyExtra
			// 
			this.PRI_oMnuModifyExtra.Name = "PRI_oMnuModifyExtra";
			this.PRI_oMnuModifyExtra.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuModifyExtra.Text = "Set User Tag";
			this.PRI_oMnuModifyExtra.Click += new System.EventHandler(this.MnuModifyExtraClick);
			// 
			// PRI_oMnuFilter
			// 
			this.PRI_oMnuFilter.Name = "PRI_oMnuFilter";
			this.PRI_oMnuFilter.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F)));
			this.PRI_oMnuFilter.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuFilter.Text = "Filter Orders...";
			this.PRI_oMnuFilter.Click += new System.EventHandler(this.MnuFilterClick);
			// 
			// PRI_oMnuSep8
			// 
			this.PRI_oMnuSep8.Name = "PRI_oMnuSep8";
			this.PRI_oMnuSep8.Size = new System.Drawing.Size(249, 6);
			// 
			// PRI_oMnuDisableUserWO
			// 
			this.PRI_oMnuDisableUserWO.Name = "PRI_oMnuDisableUserWO";
			this.PRI_oMnuDisableUserWO.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuDisableUserWO.Text = "Disable and Disconnect User";
			this.PRI_oMnuDisableUserWO.Click += new System.EventHandler(this.MnuDisableUserWOClick);
			// 
			// PRI_oMnuSep60
			// 
			this.PRI_oMnuSep60.Name = "PRI_oMnuSep60";
			this.PRI_oMnuSep60.Size = new System.Drawing.Size(249, 6);
			// 
			// PRI_oMnuHistory
			// 
			this.PRI_oMnuHistory.Name = "PRI_oMnuHistory";
			this.PRI_oMnuHistory.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
			this.PRI_oMnuHistory.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuHistory.Text = "History for this order...";
			this.PRI_oMnuHistory.Click += new System.EventHandler(this.MnuHistoryClick);
			// 
			// PRI_oMnuAOOH
			// 
			this.PRI_oMnuAOOH.Name = "PRI_oMnuAOOH";
			this.PRI_oMnuAOOH.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuAOOH.Text = "Order History";
			this.PRI_oMnuAOOH.Click += new System.EventHandler(this.MnuAOOHClick);
			// 
			// PRI_oMnuMktHistory
			// 
			this.PRI_oMnuMktHistory.Name = "PRI_oMnuMktHistory";
			this.PRI_oMnuMktHistory.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.PRI_oMnuMktHistory.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuMktHistory.Text = "Market Data Trade History";
			this.PRI_oMnuMktHistory.Click += new System.EventHandler(this.MnuMktHistoryClick);
			// 
			// PRI_oMnuSep26
			// 
			this.PRI_oMnuSep26.Name = "PRI_oMnuSep26";
			this.PRI_oMnuSep26.Size = new System.Drawing.Size(249, 6);
			// 
			// PRI_oMnuViewPos
			// 
			this.PRI_oMnuViewPos.Name = "PRI_oMnuViewPos";
			this.PRI_oMnuViewPos.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.PRI_oMnuViewPos.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuViewPos.Text = "View Positions";
			this.PRI_oMnuViewPos.Click += new System.EventHandler(this.MnuViewPosClick);
			// 
			// PRI_oMnuRecentOrders
			// 
			this.PRI_oMnuRecentOrders.Name = "PRI_oMnuRecentOrders";
			this.PRI_oMnuRecentOrders.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.PRI_oMnuRecentOrders.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuRecentOrders.Text = "Recent Orders";
			this.PRI_oMnuRecentOrders.Click += new System.EventHandler(this.MnuRecentOrdersClick);
			// 
			// PRI_oMnuIBDash
			// 
			this.PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
			this.PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.PRI_oMnuIBDash.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuIBDash.Text = "IB Dashboard";
			this.PRI_oMnuIBDash.Click += new System.EventHandler(this.MnuIBDashClick);
			// 
			// PRI_oMnuSep22
			// 
			this.PRI_oMnuSep22.Name = "PRI_oMnuSep22";
			this.PRI_oMnuSep22.Size = new System.Drawing.Size(249, 6);
			// 
			// PRI_oMnuShowOrderBook
			// 
			this.PRI_oMnuShowOrderBook.Name = "PRI_oMnuShowOrderBook";
			this.PRI_oMnuShowOrderBook.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
			this.PRI_oMnuShowOrderBook.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuShowOrderBook.Text = "Order Book";
			this.PRI_oMnuShowOrderBook.Click += new System.EventHandler(this.MnuShowOBClick);
			// 
			// PRI_oMnuQB
			// 
			this.PRI_oMnuQB.Name = "PRI_oMnuQB";
			this.PRI_oMnuQB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
			this.PRI_oMnuQB.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuQB.Text = "Quote Board";
			this.PRI_oMnuQB.Click += new System.EventHandler(this.MnuQBClick);
			// 
			// PRI_oMnuTimeBar
			// 
			this.PRI_oMnuTimeBar.Name = "PRI_oMnuTimeBar";
			this.PRI_oMnuTimeBar.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuTimeBar.Text = "Chart";
			this.PRI_oMnuTimeBar.Click += new System.EventHandler(this.MnuTimeChartClick);
			// 
			// PRI_oMnuSep5
			// 
			this.PRI_oMnuSep5.Name = "PRI_oMnuSep5";
			this.PRI_oMnuSep5.Size = new System.Drawing.Size(251, 6);
			// 
			// PRI_oMnuSep23
			// 
			this.PRI_oMnuSep23.Name = "PRI_oMnuSep23";
			this.PRI_oMnuSep23.Size = new System.Drawing.Size(32, 19);
			this.PRI_oMnuSep23.Text = "-";
			// 
			// PRI_oMnuSep12
			// 
			this.PRI_oMnuSep12.Name = "PRI_oMnuSep12";
			this.PRI_oMnuSep12.Size = new System.Drawing.Size(32, 19);
			this.PRI_oMnuSep12.Text = "-";
			// 
			// PRI_oPnlCOControl
			// 
			this.PRI_oPnlCOControl.Angle = 90;
			this.PRI_oPnlCOControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlCOControl.BackgroundImage")));
			this.PRI_oPnlCOControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlCOControl.BellShape = false;
			this.PRI_oPnlCOControl.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlCOControl.Controls.Add(this.PRI_oLblMax);
			this.PRI_oPnlCOControl.Controls.Add(this.PRI_oBnSLeft);
			this.PRI_oPnlCOControl.Controls.Add(this.PRI_oBnCOFilter);
			this.PRI_oPnlCOControl.Controls.Add(this.PRI_oLblCO);
			this.PRI_oPnlCOControl.Controls.Add(this.PRI_oLblCOCount);
			this.PRI_oPnlCOControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oPnlCOControl.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oPnlCOControl.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.PRI_oPnlCOControl.Location = new System.Drawing.Point(0, 301);
			this.PRI_oPnlCOControl.ManualRepaint = false;
			this.PRI_oPnlCOControl.Name = "PRI_oPnlCOControl";
			this.PRI_oPnlCOControl.Size = new System.Drawing.Size(903, 16);
			this.PRI_oPnlCOControl.TabIndex = 77;
			this.PRI_oPnlCOControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LblCOMouseDown);
			// 
			// PRI_oLblMax
			// 
			this.PRI_oLblMax.ActiveLinkColor = System.Drawing.Color.SandyBrown;
			this.PRI_oLblMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oLblMax.AutoSize = true;
			this.PRI_oLblMax.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblMax.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.PRI_oLblMax.LinkColor = System.Drawing.Color.Black;
			this.PRI_oLblMax.Location = new System.Drawing.Point(823, -3);
			this.PRI_oLblMax.Name = "PRI_oLblMax";
			this.PRI_oLblMax.ShowFocusRect = true;
			this.PRI_oLblMax.Size = new System.Drawing.Size(61, 16);
			this.PRI_oLblMax.TabIndex = 126;
			this.PRI_oLblMax.TabStop = true;
			this.PRI_oLblMax.Tag2 = null;
			this.PRI_oLblMax.Text = "Show More";
			this.PRI_oLblMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oLblMax.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblMaxEnterPressed);
			this.PRI_oLblMax.Click += new System.EventHandler(this.LblMaxClick);
			// 
			// PRI_oBnSLeft
			// 
			this.PRI_oBnSLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnSLeft.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnSLeft.Font = new System.Drawing.Font("Wingdings", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.PRI_oBnSLeft.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oBnSLeft.Location = new System.Drawing.Point(883, 0);
			this.PRI_oBnSLeft.Name = "PRI_oBnSLeft";
			this.PRI_oBnSLeft.Size = new System.Drawing.Size(20, 16);
			this.PRI_oBnSLeft.TabIndex = 125;
			this.PRI_oBnSLeft.Text = "á";
			this.PRI_oBnSLeft.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.PRI_oBnSLeft.UseVisualStyleBackColor = true;
			this.PRI_oBnSLeft.Click += new System.EventHandler(this.LblDownArrowClick);
			// 
			// PRI_oPnlWOControl
			// 
			this.PRI_oPnlWOControl.Angle = 90;
			this.PRI_oPnlWOControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlWOControl.BackgroundImage")));
			this.PRI_oPnlWOControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlWOControl.BellShape = false;
			this.PRI_oPnlWOControl.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlWOControl.Controls.Add(this.PRI_oLblWOCount);
			this.PRI_oPnlWOControl.Controls.Add(this.PRI_oBnWOFilter);
			this.PRI_oPnlWOControl.Controls.Add(this.PRI_oLblWO);
			this.PRI_oPnlWOControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oPnlWOControl.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oPnlWOControl.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.PRI_oPnlWOControl.Location = new System.Drawing.Point(0, 40);
			this.PRI_oPnlWOControl.ManualRepaint = false;
			this.PRI_oPnlWOControl.Name = "PRI_oPnlWOControl";
			this.PRI_oPnlWOControl.Size = new System.Drawing.Size(903, 18);
			this.PRI_oPnlWOControl.TabIndex = 78;
			// 
			// PRI_oTbnFetchAll
			// 
			this.PRI_oTbnFetchAll.ImageIndex = 8;
			this.PRI_oTbnFetchAll.Name = "PRI_oTbnFetchAll";
			this.PRI_oTbnFetchAll.ToolTipText = "Fetch Today\'s Orders";
			this.PRI_oTbnFetchAll.Visible = false;
			// 
			// PRI_oMnuSep4
			// 
			this.PRI_oMnuSep4.AccessibleDescription = null;
			this.PRI_oMnuSep4.Index = 11;
			this.PRI_oMnuSep4.Text = "-";
			this.PRI_oMnuSep4.Visible = false;
			// 
			// PRI_oMnuFetchAll
			// 
			this.PRI_oMnuFetchAll.AccessibleDescription = null;
			this.PRI_oMnuFetchAll.Index = 12;
			this.PRI_oMnuFetchAll.Text = "Fetch Today\'s Orders";
			this.PRI_oMnuFetchAll.Visible = false;
			this.PRI_oMnuFetchAll.Click += new System.EventHandler(this.MnuFetchAllClick);
			// 
			// PRI_oBnUserFilter
			// 
			this.PRI_oBnUserFilter.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnUserFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnUserFilter.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oBnUserFilter.Image")));
			this.PRI_oBnUserFilter.Location = new System.Drawing.Point(276, 11);
			this.PRI_oBnUserFilter.Name = "PRI_oBnUserFilter";
			this.PRI_oBnUserFilter.Size = new System.Drawing.Size(20, 20);
			this.PRI_oBnUserFilter.TabIndex = 3;
			this.PRI_oBnUserFilter.UseVisualStyleBackColor = false;
			this.PRI_oBnUserFilter.Visible = false;
			this.PRI_oBnUserFilter.Click += new System.EventHandler(this.BnUserFilterClick);
			// 
			// PRI_oCbUsers
			// 
			this.PRI_oCbUsers.AutoDropDown = true;
			this.PRI_oCbUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbUsers.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbUsers.IsNullable = false;
			this.PRI_oCbUsers.ItemHeight = 16;
			this.PRI_oCbUsers.Items.AddRange(new object[] {
            " ALL"});
			this.PRI_oCbUsers.Location = new System.Drawing.Point(198, 9);
			this.PRI_oCbUsers.MaxDropDownItems = 16;
			this.PRI_oCbUsers.Name = "PRI_oCbUsers";
			this.PRI_oCbUsers.Size = new System.Drawing.Size(74, 24);
			this.PRI_oCbUsers.Sorted = true;
			this.PRI_oCbUsers.TabIndex = 2;
			this.PRI_oCbUsers.Tag2 = null;
			this.PRI_oCbUsers.SelectionChangeCommitted += new System.EventHandler(this.CbUsersSelectionCommitted);
			// 
			// PRI_oLblUsers
			// 
			this.PRI_oLblUsers.AutoSize = true;
			this.PRI_oLblUsers.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblUsers.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblUsers.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oLblUsers.Location = new System.Drawing.Point(164, 13);
			this.PRI_oLblUsers.Name = "PRI_oLblUsers";
			this.PRI_oLblUsers.Size = new System.Drawing.Size(36, 16);
			this.PRI_oLblUsers.TabIndex = 64;
			this.PRI_oLblUsers.Text = "Users";
			// 
			// PRI_oMnuOrder2
			// 
			this.PRI_oMnuOrder2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuCancelOrder2,
            this.PRI_oMnuManCancel2,
            this.PRI_oMnuSep25,
            this.PRI_oMnuCreateOCO,
            this.PRI_oMnuSep21,
            this.PRI_oMnuDisableUserCO,
            this.PRI_oMnuSep70,
            this.PRI_oMnuRecentOrders2,
            this.PRI_oMnuOH,
            this.PRI_oMnuAOOH2,
            this.PRI_oMnuSep24,
            this.PRI_oMnuQuoteBoard2});
			this.PRI_oMnuOrder2.Name = "PRI_oMnuOrder2";
			this.PRI_oMnuOrder2.Size = new System.Drawing.Size(236, 204);
			// 
			// PRI_oMnuCancelOrder2
			// 
			this.PRI_oMnuCancelOrder2.Name = "PRI_oMnuCancelOrder2";
			this.PRI_oMnuCancelOrder2.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.PRI_oMnuCancelOrder2.Size = new System.Drawing.Size(235, 22);
			this.PRI_oMnuCancelOrder2.Text = "Cancel Orders";
			this.PRI_oMnuCancelOrder2.Click += new System.EventHandler(this.MnuCancelOrderClick);
			// 
			// PRI_oMnuManCancel2
			// 
			this.PRI_oMnuManCancel2.Name = "PRI_oMnuManCancel2";
			this.PRI_oMnuManCancel2.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Shift)));
			this.PRI_oMnuManCancel2.Size = new System.Drawing.Size(235, 22);
			this.PRI_oMnuManCancel2.Text = "&Manual Cancel";
			this.PRI_oMnuManCancel2.Click += new System.EventHandler(this.MnuManualCancelClick);
			// 
			// PRI_oMnuSep25
			// 
			this.PRI_oMnuSep25.Name = "PRI_oMnuSep25";
			this.PRI_oMnuSep25.Size = new System.Drawing.Size(232, 6);
			// 
			// PRI_oMnuCreateOCO
			// 
			this.PRI_oMnuCreateOCO.BackColor = System.Drawing.Color.PapayaWhip;
			this.PRI_oMnuCreateOCO.Name = "PRI_oMnuCreateOCO";
			this.PRI_oMnuCreateOCO.Size = new System.Drawing.Size(235, 22);
			this.PRI_oMnuCreateOCO.Text = "Create Linked OCO";
			this.PRI_oMnuCreateOCO.Click += new System.EventHandler(this.MnuCreateOCOClick);
			// 
			// PRI_oMnuSep21
			// 
			this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
			this.PRI_oMnuSep21.Size = new System.Drawing.Size(232, 6);
			// 
			// PRI_oMnuDisableUserCO
			// 
			this.PRI_oMnuDisableUserCO.Name = "PRI_oMnuDisableUserCO";
			this.PRI_oMnuDisableUserCO.Size = new System.Drawing.Size(235, 22);
			this.PRI_oMnuDisableUserCO.Text = "Disable and Disconnect User";
			this.PRI_oMnuDisableUserCO.Click += new System.EventHandler(this.MnuDisableUserCOClick);
			// 
			// PRI_oMnuSep70
			// 
			this.PRI_oMnuSep70.Name = "PRI_oMnuSep70";
			this.PRI_oMnuSep70.Size = new System.Drawing.Size(232, 6);
			// 
			// PRI_oMnuRecentOrders2
			// 
			this.PRI_oMnuRecentOrders2.Name = "PRI_oMnuRecentOrders2";
			this.PRI_oMnuRecentOrders2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.PRI_oMnuRecentOrders2.Size = new System.Drawing.Size(235, 22);
			this.PRI_oMnuRecentOrders2.Text = "Recent Orders";
			this.PRI_oMnuRecentOrders2.Visible = false;
			this.PRI_oMnuRecentOrders2.Click += new System.EventHandler(this.MnuRecentOrdersClick);
			// 
			// PRI_oMnuOH
			// 
			this.PRI_oMnuOH.Name = "PRI_oMnuOH";
			this.PRI_oMnuOH.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
			this.PRI_oMnuOH.Size = new System.Drawing.Size(235, 22);
			this.PRI_oMnuOH.Text = "History for this order...";
			this.PRI_oMnuOH.Click += new System.EventHandler(this.MnuHistoryClick);
			// 
			// PRI_oMnuAOOH2
			// 
			this.PRI_oMnuAOOH2.Name = "PRI_oMnuAOOH2";
			this.PRI_oMnuAOOH2.Size = new System.Drawing.Size(235, 22);
			this.PRI_oMnuAOOH2.Text = "Order History";
			this.PRI_oMnuAOOH2.Click += new System.EventHandler(this.MnuAOOHClick);
			// 
			// PRI_oMnuSep24
			// 
			this.PRI_oMnuSep24.Name = "PRI_oMnuSep24";
			this.PRI_oMnuSep24.Size = new System.Drawing.Size(232, 6);
			// 
			// PRI_oMnuQuoteBoard2
			// 
			this.PRI_oMnuQuoteBoard2.Name = "PRI_oMnuQuoteBoard2";
			this.PRI_oMnuQuoteBoard2.Size = new System.Drawing.Size(235, 22);
			this.PRI_oMnuQuoteBoard2.Text = "Quote Board";
			this.PRI_oMnuQuoteBoard2.Click += new System.EventHandler(this.MnuQBClick);
			// 
			// PRI_oTbnTab
			// 
			this.PRI_oTbnTab.ImageIndex = 9;
			this.PRI_oTbnTab.Name = "PRI_oTbnTab";
			this.PRI_oTbnTab.ToolTipText = "Toggle tabbed mode";
			// 
			// PRI_oTbOrders
			// 
			this.PRI_oTbOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oTbOrders.Controls.Add(this.PRI_oTbnWorking);
			this.PRI_oTbOrders.Controls.Add(this.PRI_oTbnCompleted);
			this.PRI_oTbOrders.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTbOrders.ItemSize = new System.Drawing.Size(190, 22);
			this.PRI_oTbOrders.Location = new System.Drawing.Point(678, 363);
			this.PRI_oTbOrders.Name = "PRI_oTbOrders";
			this.PRI_oTbOrders.SelectedIndex = 0;
			this.PRI_oTbOrders.Size = new System.Drawing.Size(413, 511);
			this.PRI_oTbOrders.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.PRI_oTbOrders.TabIndex = 82;
			this.PRI_oTbOrders.Visible = false;
			this.PRI_oTbOrders.SelectedIndexChanged += new System.EventHandler(this.TbSelectedIndexChanged);
			// 
			// PRI_oTbnWorking
			// 
			this.PRI_oTbnWorking.Location = new System.Drawing.Point(4, 26);
			this.PRI_oTbnWorking.Name = "PRI_oTbnWorking";
			this.PRI_oTbnWorking.Padding = new System.Windows.Forms.Padding(3);
			this.PRI_oTbnWorking.Size = new System.Drawing.Size(405, 481);
			this.PRI_oTbnWorking.TabIndex = 0;
			this.PRI_oTbnWorking.Text = "Working  ";
			this.PRI_oTbnWorking.UseVisualStyleBackColor = true;
			// 
			// PRI_oTbnCompleted
			// 
			this.PRI_oTbnCompleted.Location = new System.Drawing.Point(4, 26);
			this.PRI_oTbnCompleted.Name = "PRI_oTbnCompleted";
			this.PRI_oTbnCompleted.Padding = new System.Windows.Forms.Padding(3);
			this.PRI_oTbnCompleted.Size = new System.Drawing.Size(405, 481);
			this.PRI_oTbnCompleted.TabIndex = 1;
			this.PRI_oTbnCompleted.Text = "Completed  ";
			this.PRI_oTbnCompleted.UseVisualStyleBackColor = true;
			// 
			// PRI_oBnFilter
			// 
			this.PRI_oBnFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnFilter.ImageIndex = 1;
			this.PRI_oBnFilter.ImageList = this.PRI_oImFilter;
			this.PRI_oBnFilter.Location = new System.Drawing.Point(469, 43);
			this.PRI_oBnFilter.Name = "PRI_oBnFilter";
			this.PRI_oBnFilter.Size = new System.Drawing.Size(16, 16);
			this.PRI_oBnFilter.TabIndex = 83;
			this.PRI_oBnFilter.Visible = false;
			this.PRI_oBnFilter.Click += new System.EventHandler(this.BnFilterClick);
			// 
			// PRI_oTmScroll
			// 
			this.PRI_oTmScroll.Tick += new System.EventHandler(this.TmScrollTick);
			// 
			// panel1
			// 
			this.panel1.Angle = 90;
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panel1.BellShape = false;
			this.panel1.BorderColor = System.Drawing.Color.Empty;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.GradientColor1 = System.Drawing.Color.DarkOliveGreen;
			this.panel1.GradientColor2 = System.Drawing.Color.Gray;
			this.panel1.Location = new System.Drawing.Point(0, 497);
			this.panel1.ManualRepaint = false;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(903, 29);
			this.panel1.TabIndex = 131;
			this.panel1.Visible = false;
			// 
			// PRI_oMnuOrderFlow
			// 
			this.PRI_oMnuOrderFlow.Name = "PRI_oMnuOrderFlow";
			this.PRI_oMnuOrderFlow.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
			this.PRI_oMnuOrderFlow.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuOrderFlow.Text = "Order Flow";
			this.PRI_oMnuOrderFlow.Click += new System.EventHandler(this.MnuOrderFlowClick);
			// 
			// ActualOrders
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(903, 570);
			this.Controls.Add(this.PRI_oPnlCOC);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.PRI_oBnFilter);
			this.Controls.Add(this.PRI_oTbOrders);
			this.Controls.Add(this.PRI_oPnlCOControl);
			this.Controls.Add(this.PRI_oSpr2);
			this.Controls.Add(this.PRI_oPnlWOC);
			this.Controls.Add(this.PRI_oPnlWOControl);
			this.Controls.Add(this.PRI_oLblScrollMax1);
			this.Header = true;
			this.Name = "ActualOrders";
			this.Text = "Recent Orders";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
			this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
			this.Controls.SetChildIndex(this.PRI_oLblScrollMax1, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlWOControl, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlWOC, 0);
			this.Controls.SetChildIndex(this.PRI_oSpr2, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlCOControl, 0);
			this.Controls.SetChildIndex(this.PRI_oTbOrders, 0);
			this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
			this.Controls.SetChildIndex(this.PRI_oBnFilter, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlCOC, 0);
			this.PRI_oPnlTop.ResumeLayout(false);
			this.PRI_oPnlToolbar.ResumeLayout(false);
			this.PRI_oPnlToolbar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
			this.PRI_oPnlWOC.ResumeLayout(false);
			this.PRI_oPnlLink.ResumeLayout(false);
			this.PRI_oPnlCOC.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdWO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdCO)).EndInit();
			this.PRI_oMnuOrder.ResumeLayout(false);
			this.PRI_oPnlCOControl.ResumeLayout(false);
			this.PRI_oPnlCOControl.PerformLayout();
			this.PRI_oPnlWOControl.ResumeLayout(false);
			this.PRI_oPnlWOControl.PerformLayout();
			this.PRI_oMnuOrder2.ResumeLayout(false);
			this.PRI_oTbOrders.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
