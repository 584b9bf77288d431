/*
 * Builds the window's controls, toolbar, positions and fills headers, splitter and context menus,
 * wiring their events while layout stays suspended until configured.
 */
using com.prideren.omne;
using com.prideren.omne.ose;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace com.welteno.gallero
{
	public partial class PerformanceAnalysis : SavableForm, RqCb, INotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable
	{
        /// <summary>
        /// SetChildIndex calls before ResumeLayout fix docking order: each index-0 call moves a
        /// control to the front, so later ones dock first.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerformanceAnalysis));
			this.PRI_oBnAccountFilter = new System.Windows.Forms.Button();
			this.PRI_oCbAccounts = new ComboBoxEx();
			this.PRI_oLblAccounts = new System.Windows.Forms.Label();
			this.PRI_oLblFillsCount = new System.Windows.Forms.Label();
			this.PRI_oBnFillsFilter = new System.Windows.Forms.Button();
			this.PRI_oIm = new System.Windows.Forms.ImageList(this.components);
			this.PRI_oLblFills = new System.Windows.Forms.Label();
			this.PRI_oLblPositionsCount = new System.Windows.Forms.Label();
			this.PRI_oBnPositionsFilter = new System.Windows.Forms.Button();
			this.PRI_oLblPositions = new System.Windows.Forms.Label();
			this.PRI_oLblScrollMax1 = new System.Windows.Forms.Label();
			this.PRI_oGdPositions = new GridEx();
			this.PRI_oGdFills = new GridEx();
			this.PRI_oPnlPositionsC = new System.Windows.Forms.Panel();
			this.PRI_oPnlFillsC = new System.Windows.Forms.Panel();
			this.PRI_oLblDownArrow = new LabelEx();
			this.PRI_oSpr2 = new System.Windows.Forms.Splitter();
			this.PRI_oPnlFillControl = new PanelWithBorder();
			this.PRI_oBnSLeft = new System.Windows.Forms.Button();
			this.PRI_oPnlPosControl = new PanelWithBorder();
			this.PRI_oMnuPos = new ContextMenuStripEx(this.components);
			this.PRI_oMnuRefreshFills = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuExitPos = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuManualFlat = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep6 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuFilterPos = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSepCCol = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuCC = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuCCForeColTxt = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuCCResetForeCol = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSepCC2 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuCCBackColTxt = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuCCResetBackCol = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep7 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep19 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuOrderBook = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuTimeBar = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuOrderFlow = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep5 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuFill = new ContextMenuStripEx(this.components);
			this.PRI_oMnuFilterFills = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep8 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuIBDash2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuAO2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep20 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuTradeHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep22 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuOB2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuFillQB = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuTimeBar2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSepSod = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuSod = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oTbPos = new System.Windows.Forms.TabControl();
			this.PRI_oTbnPositions = new System.Windows.Forms.TabPage();
			this.PRI_oTbnFills = new System.Windows.Forms.TabPage();
			this.PRI_oBnFilter = new System.Windows.Forms.Button();
			this.PRI_oMnuOrderFlow2 = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oPnlTop.SuspendLayout();
			this.PRI_oPnlToolbar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdPositions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdFills)).BeginInit();
			this.PRI_oPnlFillsC.SuspendLayout();
			this.PRI_oPnlFillControl.SuspendLayout();
			this.PRI_oPnlPosControl.SuspendLayout();
			this.PRI_oMnuPos.SuspendLayout();
			this.PRI_oMnuFill.SuspendLayout();
			this.PRI_oTbPos.SuspendLayout();
			this.SuspendLayout();
			//
			// PRI_oTbSettings
			//
			this.PRI_oTbSettings.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
			this.PRI_oTbSettings.Location = new System.Drawing.Point(172, 2);
			this.PRI_oTbSettings.Size = new System.Drawing.Size(312, 42);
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
			this.PRI_oPnlTop.Size = new System.Drawing.Size(870, 40);
			//
			// PRI_oPnlToolbar
			//
			this.PRI_oPnlToolbar.Controls.Add(this.PRI_oBnAccountFilter);
			this.PRI_oPnlToolbar.Controls.Add(this.PRI_oCbAccounts);
			this.PRI_oPnlToolbar.Controls.Add(this.PRI_oLblAccounts);
			this.PRI_oPnlToolbar.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oPnlToolbar.Location = new System.Drawing.Point(300, 0);
			this.PRI_oPnlToolbar.Size = new System.Drawing.Size(570, 40);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oLblAccounts, 0);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oCbAccounts, 0);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oBnAccountFilter, 0);
			this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oTbSettings, 0);
			//
			// PRI_oPnlHeader
			//
			this.PRI_oPnlHeader.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oPnlHeader.Size = new System.Drawing.Size(300, 40);
			//
			// PRI_oSbMain
			//
			this.PRI_oSbMain.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oSbMain.Location = new System.Drawing.Point(0, 528);
			this.PRI_oSbMain.Size = new System.Drawing.Size(870, 22);
			//
			// PRI_oSbpText
			//
			this.PRI_oSbpText.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.PRI_oSbpText.Width = 10;
			//
			// PRI_oLblSearchClose
			//
			this.PRI_oLblSearchClose.Location = new System.Drawing.Point(280, 10);
			//
			// PRI_oBnAccountFilter
			//
			this.PRI_oBnAccountFilter.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oBnAccountFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnAccountFilter.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oBnAccountFilter.Image")));
			this.PRI_oBnAccountFilter.Location = new System.Drawing.Point(138, 12);
			this.PRI_oBnAccountFilter.Name = "PRI_oBnAccountFilter";
			this.PRI_oBnAccountFilter.Size = new System.Drawing.Size(20, 20);
			this.PRI_oBnAccountFilter.TabIndex = 1;
			this.PRI_oBnAccountFilter.UseVisualStyleBackColor = false;
			this.PRI_oBnAccountFilter.Visible = false;
			this.PRI_oBnAccountFilter.Click += new System.EventHandler(this.BnAccountFilterClick);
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
			this.PRI_oCbAccounts.Location = new System.Drawing.Point(60, 10);
			this.PRI_oCbAccounts.MaxDropDownItems = 16;
			this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
			this.PRI_oCbAccounts.Size = new System.Drawing.Size(74, 24);
			this.PRI_oCbAccounts.Sorted = true;
			this.PRI_oCbAccounts.TabIndex = 0;
			this.PRI_oCbAccounts.Tag2 = null;
			this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccountsSelectionCommitted);
			//
			// PRI_oLblAccounts
			//
			this.PRI_oLblAccounts.AutoSize = true;
			this.PRI_oLblAccounts.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblAccounts.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oLblAccounts.Location = new System.Drawing.Point(6, 14);
			this.PRI_oLblAccounts.Name = "PRI_oLblAccounts";
			this.PRI_oLblAccounts.Size = new System.Drawing.Size(54, 16);
			this.PRI_oLblAccounts.TabIndex = 60;
			this.PRI_oLblAccounts.Text = "Accounts";
			//
			// PRI_oLblFillsCount
			//
			this.PRI_oLblFillsCount.AutoSize = true;
			this.PRI_oLblFillsCount.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblFillsCount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblFillsCount.Location = new System.Drawing.Point(126, -3);
			this.PRI_oLblFillsCount.Name = "PRI_oLblFillsCount";
			this.PRI_oLblFillsCount.Size = new System.Drawing.Size(34, 16);
			this.PRI_oLblFillsCount.TabIndex = 22;
			this.PRI_oLblFillsCount.Text = "(0/0)";
			this.PRI_oLblFillsCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblFillsCount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlFillsMouseDown);
			//
			// PRI_oBnFillsFilter
			//
			this.PRI_oBnFillsFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnFillsFilter.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnFillsFilter.ImageList = this.PRI_oIm;
			this.PRI_oBnFillsFilter.Location = new System.Drawing.Point(4, 0);
			this.PRI_oBnFillsFilter.Name = "PRI_oBnFillsFilter";
			this.PRI_oBnFillsFilter.Size = new System.Drawing.Size(16, 16);
			this.PRI_oBnFillsFilter.TabIndex = 0;
			this.PRI_oBnFillsFilter.Click += new System.EventHandler(this.BnFillsFilterClick);
			//
			// PRI_oIm
			//
			this.PRI_oIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.PRI_oIm.ImageSize = new System.Drawing.Size(16, 16);
			this.PRI_oIm.TransparentColor = System.Drawing.Color.Transparent;
			//
			// PRI_oLblFills
			//
			this.PRI_oLblFills.AutoSize = true;
			this.PRI_oLblFills.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblFills.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblFills.Location = new System.Drawing.Point(22, -3);
			this.PRI_oLblFills.Name = "PRI_oLblFills";
			this.PRI_oLblFills.Size = new System.Drawing.Size(26, 16);
			this.PRI_oLblFills.TabIndex = 19;
			this.PRI_oLblFills.Text = "Fills";
			this.PRI_oLblFills.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblFills.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlFillsMouseDown);
			//
			// PRI_oLblPositionsCount
			//
			this.PRI_oLblPositionsCount.AutoSize = true;
			this.PRI_oLblPositionsCount.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblPositionsCount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblPositionsCount.Location = new System.Drawing.Point(126, -1);
			this.PRI_oLblPositionsCount.Name = "PRI_oLblPositionsCount";
			this.PRI_oLblPositionsCount.Size = new System.Drawing.Size(34, 16);
			this.PRI_oLblPositionsCount.TabIndex = 18;
			this.PRI_oLblPositionsCount.Text = "(0/0)";
			this.PRI_oLblPositionsCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// PRI_oBnPositionsFilter
			//
			this.PRI_oBnPositionsFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnPositionsFilter.ImageList = this.PRI_oIm;
			this.PRI_oBnPositionsFilter.Location = new System.Drawing.Point(4, 1);
			this.PRI_oBnPositionsFilter.Name = "PRI_oBnPositionsFilter";
			this.PRI_oBnPositionsFilter.Size = new System.Drawing.Size(16, 16);
			this.PRI_oBnPositionsFilter.TabIndex = 0;
			this.PRI_oBnPositionsFilter.Click += new System.EventHandler(this.BnPositionsFilterClick);
			//
			// PRI_oLblPositions
			//
			this.PRI_oLblPositions.AutoSize = true;
			this.PRI_oLblPositions.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblPositions.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblPositions.Location = new System.Drawing.Point(22, -1);
			this.PRI_oLblPositions.Name = "PRI_oLblPositions";
			this.PRI_oLblPositions.Size = new System.Drawing.Size(52, 16);
			this.PRI_oLblPositions.TabIndex = 0;
			this.PRI_oLblPositions.Text = "Positions";
			this.PRI_oLblPositions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// PRI_oLblScrollMax1
			//
			this.PRI_oLblScrollMax1.Location = new System.Drawing.Point(866, 354);
			this.PRI_oLblScrollMax1.Name = "PRI_oLblScrollMax1";
			this.PRI_oLblScrollMax1.Size = new System.Drawing.Size(3, 3);
			this.PRI_oLblScrollMax1.TabIndex = 62;
			//
			// PRI_oGdPositions
			//
			this.PRI_oGdPositions.AllowDrop = true;
			this.PRI_oGdPositions.AttachToData = true;
			this.PRI_oGdPositions.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oGdPositions.ColumnMax = 0;
			this.PRI_oGdPositions.ColumnZero = 0;
			this.PRI_oGdPositions.CustomRowThumb = false;
			this.PRI_oGdPositions.DisableSortIndication = false;
			this.PRI_oGdPositions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oGdPositions.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oGdPositions.ForceSort = false;
			this.PRI_oGdPositions.FriendlyName = "Positions";
			this.PRI_oGdPositions.GridLineBackColor = System.Drawing.Color.Transparent;
			this.PRI_oGdPositions.GridLineColor = System.Drawing.Color.Transparent;
			this.PRI_oGdPositions.HideSelection = false;
			this.PRI_oGdPositions.HzColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdPositions.HzFreq = 1;
			this.PRI_oGdPositions.HzLine = false;
			this.PRI_oGdPositions.HzLineOffset = 0;
			this.PRI_oGdPositions.ImageColumn = true;
			this.PRI_oGdPositions.InterceptArrow = false;
			this.PRI_oGdPositions.IsColumnEditable = false;
			this.PRI_oGdPositions.IsValueRow = false;
			this.PRI_oGdPositions.Location = new System.Drawing.Point(659, 17);
			this.PRI_oGdPositions.ManagerRowLocation = 0;
			this.PRI_oGdPositions.MidColumn = -1;
			this.PRI_oGdPositions.MidValue = -1;
			this.PRI_oGdPositions.Name = "PRI_oGdPositions";
			this.PRI_oGdPositions.ReadOnly = true;
			this.PRI_oGdPositions.RestrictColumns = false;
			this.PRI_oGdPositions.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.PRI_oGdPositions.ShowContextMenu = true;
			this.PRI_oGdPositions.StreamFrequency = -1;
			this.PRI_oGdPositions.StreamHeader = false;
			this.PRI_oGdPositions.StreamingOn = false;
			this.PRI_oGdPositions.TabIndex = 0;
			this.PRI_oGdPositions.VtColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdPositions.VtFreq = 1;
			this.PRI_oGdPositions.VtLine = false;
			this.PRI_oGdPositions.VtLineOffset = 0;
			this.PRI_oGdPositions.FirstVisibleRowChanged += new System.EventHandler(this.GdPosFirstVisibleRowChanged);
			//
			// PRI_oGdFills
			//
			this.PRI_oGdFills.AllowDrop = true;
			this.PRI_oGdFills.AttachToData = true;
			this.PRI_oGdFills.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oGdFills.ColumnMax = 0;
			this.PRI_oGdFills.ColumnZero = 0;
			this.PRI_oGdFills.CustomRowThumb = false;
			this.PRI_oGdFills.DisableSortIndication = false;
			this.PRI_oGdFills.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oGdFills.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oGdFills.ForceSort = false;
			this.PRI_oGdFills.FriendlyName = "Fills";
			this.PRI_oGdFills.GridLineBackColor = System.Drawing.Color.Transparent;
			this.PRI_oGdFills.GridLineColor = System.Drawing.Color.Transparent;
			this.PRI_oGdFills.HideSelection = true;
			this.PRI_oGdFills.HzColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdFills.HzFreq = 1;
			this.PRI_oGdFills.HzLine = false;
			this.PRI_oGdFills.HzLineOffset = 0;
			this.PRI_oGdFills.ImageColumn = false;
			this.PRI_oGdFills.InterceptArrow = false;
			this.PRI_oGdFills.IsColumnEditable = false;
			this.PRI_oGdFills.IsValueRow = false;
			this.PRI_oGdFills.Location = new System.Drawing.Point(17, 54);
			this.PRI_oGdFills.ManagerRowLocation = 0;
			this.PRI_oGdFills.MidColumn = -1;
			this.PRI_oGdFills.MidValue = -1;
			this.PRI_oGdFills.Name = "PRI_oGdFills";
			this.PRI_oGdFills.ReadOnly = true;
			this.PRI_oGdFills.RestrictColumns = false;
			this.PRI_oGdFills.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.PRI_oGdFills.ShowContextMenu = true;
			this.PRI_oGdFills.StreamFrequency = -1;
			this.PRI_oGdFills.StreamHeader = false;
			this.PRI_oGdFills.StreamingOn = false;
			this.PRI_oGdFills.TabIndex = 0;
			this.PRI_oGdFills.VtColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdFills.VtFreq = 1;
			this.PRI_oGdFills.VtLine = false;
			this.PRI_oGdFills.VtLineOffset = 0;
			//
			// PRI_oPnlPositionsC
			//
			this.PRI_oPnlPositionsC.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oPnlPositionsC.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oPnlPositionsC.Location = new System.Drawing.Point(0, 58);
			this.PRI_oPnlPositionsC.Name = "PRI_oPnlPositionsC";
			this.PRI_oPnlPositionsC.Size = new System.Drawing.Size(870, 280);
			this.PRI_oPnlPositionsC.TabIndex = 1;
			//
			// PRI_oPnlFillsC
			//
			this.PRI_oPnlFillsC.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oPnlFillsC.Controls.Add(this.PRI_oLblDownArrow);
			this.PRI_oPnlFillsC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlFillsC.Location = new System.Drawing.Point(0, 357);
			this.PRI_oPnlFillsC.Name = "PRI_oPnlFillsC";
			this.PRI_oPnlFillsC.Size = new System.Drawing.Size(870, 171);
			this.PRI_oPnlFillsC.TabIndex = 2;
			//
			// PRI_oLblDownArrow
			//
			this.PRI_oLblDownArrow.Cursor = System.Windows.Forms.Cursors.PanSouth;
			this.PRI_oLblDownArrow.Font = new System.Drawing.Font("Trebuchet MS", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblDownArrow.Location = new System.Drawing.Point(502, 72);
			this.PRI_oLblDownArrow.Name = "PRI_oLblDownArrow";
			this.PRI_oLblDownArrow.Size = new System.Drawing.Size(200, 5);
			this.PRI_oLblDownArrow.TabIndex = 24;
			this.PRI_oLblDownArrow.Text = "v v v";
			this.PRI_oLblDownArrow.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.PRI_oLblDownArrow.Visible = false;
			this.PRI_oLblDownArrow.Click += new System.EventHandler(this.LblDownArrowClick);
			//
			// PRI_oSpr2
			//
			this.PRI_oSpr2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oSpr2.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oSpr2.Location = new System.Drawing.Point(0, 338);
			this.PRI_oSpr2.Name = "PRI_oSpr2";
			this.PRI_oSpr2.Size = new System.Drawing.Size(870, 3);
			this.PRI_oSpr2.TabIndex = 67;
			this.PRI_oSpr2.TabStop = false;
			this.PRI_oSpr2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SprMoved);
			//
			// PRI_oPnlFillControl
			//
			this.PRI_oPnlFillControl.Angle = 90;
			this.PRI_oPnlFillControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlFillControl.BackgroundImage")));
			this.PRI_oPnlFillControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlFillControl.BellShape = false;
			this.PRI_oPnlFillControl.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlFillControl.Controls.Add(this.PRI_oBnSLeft);
			this.PRI_oPnlFillControl.Controls.Add(this.PRI_oBnFillsFilter);
			this.PRI_oPnlFillControl.Controls.Add(this.PRI_oLblFillsCount);
			this.PRI_oPnlFillControl.Controls.Add(this.PRI_oLblFills);
			this.PRI_oPnlFillControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oPnlFillControl.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oPnlFillControl.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.PRI_oPnlFillControl.Location = new System.Drawing.Point(0, 341);
			this.PRI_oPnlFillControl.ManualRepaint = false;
			this.PRI_oPnlFillControl.Name = "PRI_oPnlFillControl";
			this.PRI_oPnlFillControl.Size = new System.Drawing.Size(870, 16);
			this.PRI_oPnlFillControl.TabIndex = 68;
			this.PRI_oPnlFillControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlFillsMouseDown);
			//
            // PRI_oBnSLeft
            //
            this.PRI_oBnSLeft.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.PRI_oBnSLeft.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oBnSLeft.Font = new System.Drawing.Font("Wingdings", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.PRI_oBnSLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oBnSLeft.Location = new System.Drawing.Point(850, 0);
            this.PRI_oBnSLeft.Name = "PRI_oBnSLeft";
            this.PRI_oBnSLeft.Size = new System.Drawing.Size(20, 16);
            this.PRI_oBnSLeft.TabIndex = 126;
            this.PRI_oBnSLeft.Text = "â";
            this.PRI_oBnSLeft.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oBnSLeft.UseVisualStyleBackColor = true;
            this.PRI_oBnSLeft.Click += new System.EventHandler(this.LblDownArrowClick);
			//
			// PRI_oPnlPosControl
			//
			this.PRI_oPnlPosControl.Angle = 90;
			this.PRI_oPnlPosControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlPosControl.BackgroundImage")));
			this.PRI_oPnlPosControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlPosControl.BellShape = false;
			this.PRI_oPnlPosControl.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlPosControl.Controls.Add(this.PRI_oLblPositionsCount);
			this.PRI_oPnlPosControl.Controls.Add(this.PRI_oBnPositionsFilter);
			this.PRI_oPnlPosControl.Controls.Add(this.PRI_oLblPositions);
			this.PRI_oPnlPosControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oPnlPosControl.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oPnlPosControl.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.PRI_oPnlPosControl.Location = new System.Drawing.Point(0, 40);
			this.PRI_oPnlPosControl.ManualRepaint = false;
			this.PRI_oPnlPosControl.Name = "PRI_oPnlPosControl";
			this.PRI_oPnlPosControl.Size = new System.Drawing.Size(870, 18);
			this.PRI_oPnlPosControl.TabIndex = 69;
			//
			// PRI_oMnuPos
			//
			this.PRI_oMnuPos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuRefreshFills,
            this.PRI_oMnuExitPos,
            this.PRI_oMnuManualFlat,
            this.PRI_oMnuSep6,
            this.PRI_oMnuFilterPos,
            this.PRI_oMnuSepCCol,
            this.PRI_oMnuCC,
            this.PRI_oMnuSep7,
            this.PRI_oMnuAO,
            this.PRI_oMnuIBDash,
            this.PRI_oMnuSep19,
            this.PRI_oMnuOrderBook,
            this.PRI_oMnuQB,
            this.PRI_oMnuTimeBar,
            this.PRI_oMnuOrderFlow});
			this.PRI_oMnuPos.Name = "PRI_oMnuPos";
			this.PRI_oMnuPos.Size = new System.Drawing.Size(233, 270);
			this.PRI_oMnuPos.Opening += new System.ComponentModel.CancelEventHandler(this.MnuPosOpening);
			//
			// PRI_oMnuRefreshFills
			//
			this.PRI_oMnuRefreshFills.Name = "PRI_oMnuRefreshFills";
			this.PRI_oMnuRefreshFills.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuRefreshFills.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuRefreshFills.Text = "Refresh Fills";
			this.PRI_oMnuRefreshFills.Click += new System.EventHandler(this.MnuRefreshFills);
            //
            // PRI_oMnuExitPos
            //
            this.PRI_oMnuExitPos.Name = "PRI_oMnuExitPos";
			this.PRI_oMnuExitPos.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.PRI_oMnuExitPos.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuExitPos.Text = "Exit Position";
			this.PRI_oMnuExitPos.Click += new System.EventHandler(this.MnuExitPosClick);
			//
			// PRI_oMnuManualFlat
			//
			this.PRI_oMnuManualFlat.Name = "PRI_oMnuManualFlat";
			this.PRI_oMnuManualFlat.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
						| System.Windows.Forms.Keys.Back)
						| System.Windows.Forms.Keys.Space)
						| System.Windows.Forms.Keys.Shift))));
			this.PRI_oMnuManualFlat.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuManualFlat.Text = "Manually Flatten";
			this.PRI_oMnuManualFlat.Visible = false;
			this.PRI_oMnuManualFlat.Click += new System.EventHandler(this.MnuManualFlatClick);
			//
			// PRI_oMnuSep6
			//
			this.PRI_oMnuSep6.Name = "PRI_oMnuSep6";
			this.PRI_oMnuSep6.Size = new System.Drawing.Size(229, 6);
			//
			// PRI_oMnuFilterPos
			//
			this.PRI_oMnuFilterPos.Name = "PRI_oMnuFilterPos";
			this.PRI_oMnuFilterPos.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuFilterPos.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuFilterPos.Text = "Filter Positions...";
			this.PRI_oMnuFilterPos.Click += new System.EventHandler(this.MnuPosFilterClick);
			//
			// PRI_oMnuSepCCol
			//
			this.PRI_oMnuSepCCol.Name = "PRI_oMnuSepCCol";
			this.PRI_oMnuSepCCol.Size = new System.Drawing.Size(229, 6);
			//
			// PRI_oMnuCC
			//
			this.PRI_oMnuCC.BackColor = System.Drawing.Color.Moccasin;
			this.PRI_oMnuCC.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuCCForeColTxt,
            this.PRI_oMnuCCResetForeCol,
            this.PRI_oMnuSepCC2,
            this.PRI_oMnuCCBackColTxt,
            this.PRI_oMnuCCResetBackCol});
			this.PRI_oMnuCC.Name = "PRI_oMnuCC";
			this.PRI_oMnuCC.Size = new System.Drawing.Size(232, 22);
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
			// PRI_oMnuSep7
			//
			this.PRI_oMnuSep7.Name = "PRI_oMnuSep7";
			this.PRI_oMnuSep7.Size = new System.Drawing.Size(229, 6);
			//
			// PRI_oMnuAO
			//
			this.PRI_oMnuAO.Name = "PRI_oMnuAO";
			this.PRI_oMnuAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuAO.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuAO.Text = "Recent Orders";
			this.PRI_oMnuAO.Click += new System.EventHandler(this.MnuAOClick);
			//
			// PRI_oMnuIBDash
			//
			this.PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
			this.PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuIBDash.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuIBDash.Text = "IB Dashboard";
			this.PRI_oMnuIBDash.Click += new System.EventHandler(this.MnuIBDashClick);
			//
			// PRI_oMnuSep19
			//
			this.PRI_oMnuSep19.Name = "PRI_oMnuSep19";
			this.PRI_oMnuSep19.Size = new System.Drawing.Size(229, 6);
			//
			// PRI_oMnuOrderBook
			//
			this.PRI_oMnuOrderBook.Name = "PRI_oMnuOrderBook";
			this.PRI_oMnuOrderBook.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuOrderBook.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuOrderBook.Text = "Order Book";
			this.PRI_oMnuOrderBook.Click += new System.EventHandler(this.MnuOrderBookClick);
			//
			// PRI_oMnuQB
			//
			this.PRI_oMnuQB.Name = "PRI_oMnuQB";
			this.PRI_oMnuQB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuQB.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuQB.Text = "Quote Board";
			this.PRI_oMnuQB.Click += new System.EventHandler(this.MnuQBPosClick);
			//
			// PRI_oMnuTimeBar
			//
			this.PRI_oMnuTimeBar.Name = "PRI_oMnuTimeBar";
			this.PRI_oMnuTimeBar.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuTimeBar.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuTimeBar.Text = "Chart";
			this.PRI_oMnuTimeBar.Click += new System.EventHandler(this.MnuPosTimeChartClick);
			//
			// PRI_oMnuOrderFlow
			//
			this.PRI_oMnuOrderFlow.Name = "PRI_oMnuOrderFlow";
			this.PRI_oMnuOrderFlow.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuOrderFlow.Size = new System.Drawing.Size(232, 22);
			this.PRI_oMnuOrderFlow.Text = "Order Flow";
			this.PRI_oMnuOrderFlow.Click += new System.EventHandler(this.MnuOrderFlowClick);
			//
			// PRI_oMnuSep5
			//
			this.PRI_oMnuSep5.Name = "PRI_oMnuSep5";
			this.PRI_oMnuSep5.Size = new System.Drawing.Size(215, 6);
			//
			// PRI_oMnuFill
			//
			this.PRI_oMnuFill.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuFilterFills,
			this.PRI_oMnuSep8,
			this.PRI_oMnuIBDash2,
			this.PRI_oMnuAO2,
			this.PRI_oMnuSep20,
			this.PRI_oMnuTradeHistory,
			this.PRI_oMnuSep22,
			this.PRI_oMnuOB2,
			this.PRI_oMnuFillQB,
			this.PRI_oMnuTimeBar2,
            this.PRI_oMnuOrderFlow2,
            this.PRI_oMnuSepSod,
			this.PRI_oMnuSod});
			this.PRI_oMnuFill.Name = "PRI_oMnuFill";
			this.PRI_oMnuFill.Size = new System.Drawing.Size(253, 248);
			//
			// PRI_oMnuFilterFills
			//
			this.PRI_oMnuFilterFills.Name = "PRI_oMnuFilterFills";
			this.PRI_oMnuFilterFills.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuFilterFills.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuFilterFills.Text = "Filter Fills...";
			this.PRI_oMnuFilterFills.Click += new System.EventHandler(this.MnuFillsFilterClick);
			//
			// PRI_oMnuSep8
			//
			this.PRI_oMnuSep8.Name = "PRI_oMnuSep8";
			this.PRI_oMnuSep8.Size = new System.Drawing.Size(249, 6);
			//
			// PRI_oMnuIBDash2
			//
			this.PRI_oMnuIBDash2.Name = "PRI_oMnuIBDash2";
			this.PRI_oMnuIBDash2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuIBDash2.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuIBDash2.Text = "IB Dashboard";
			this.PRI_oMnuIBDash2.Click += new System.EventHandler(this.MnuFillIBDashClick);
			//
			// PRI_oMnuAO2
			//
			this.PRI_oMnuAO2.Name = "PRI_oMnuAO2";
			this.PRI_oMnuAO2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuAO2.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuAO2.Text = "Recent Orders";
			this.PRI_oMnuAO2.Click += new System.EventHandler(this.MnuFillAOClick);
			//
			// PRI_oMnuSep20
			//
			this.PRI_oMnuSep20.Name = "PRI_oMnuSep20";
			this.PRI_oMnuSep20.Size = new System.Drawing.Size(249, 6);
			//
			// PRI_oMnuTradeHistory
			//
			this.PRI_oMnuTradeHistory.Name = "PRI_oMnuTradeHistory";
			this.PRI_oMnuTradeHistory.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
            this.PRI_oMnuTradeHistory.Size = new System.Drawing.Size(252, 22);
            this.PRI_oMnuTradeHistory.Text = "Market Data Trade History";
			this.PRI_oMnuTradeHistory.Click += new System.EventHandler(this.MnuTradeHistoryClick);
			//
			// PRI_oMnuSep22
			//
			this.PRI_oMnuSep22.Name = "PRI_oMnuSep22";
			this.PRI_oMnuSep22.Size = new System.Drawing.Size(249, 6);
			//
			// PRI_oMnuOB2
			//
			this.PRI_oMnuOB2.Name = "PRI_oMnuOB2";
			this.PRI_oMnuOB2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuOB2.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuOB2.Text = "Order Book";
			this.PRI_oMnuOB2.Click += new System.EventHandler(this.MnuFillOBClick);
			//
			// PRI_oMnuFillQB
			//
			this.PRI_oMnuFillQB.Name = "PRI_oMnuFillQB";
			this.PRI_oMnuFillQB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuFillQB.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuFillQB.Text = "Quote Board";
			this.PRI_oMnuFillQB.Click += new System.EventHandler(this.MnuFillQBClick);
			//
			// PRI_oMnuTimeBar2
			//
			this.PRI_oMnuTimeBar2.Name = "PRI_oMnuTimeBar2";
			this.PRI_oMnuTimeBar2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuTimeBar2.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuTimeBar2.Text = "Chart";
			this.PRI_oMnuTimeBar2.Click += new System.EventHandler(this.MnuFillTimeChartClick);
			//
			// PRI_oMnuSepSod
			//
			this.PRI_oMnuSepSod.Name = "PRI_oMnuSepSod";
			this.PRI_oMnuSepSod.Size = new System.Drawing.Size(249, 6);
			this.PRI_oMnuSepSod.Visible = false;
			//
			// PRI_oMnuSod
			//
			this.PRI_oMnuSod.Name = "PRI_oMnuSod";
			this.PRI_oMnuSod.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuSod.Text = "Edit Sod";
			this.PRI_oMnuSod.Visible = false;
			this.PRI_oMnuSod.Click += new System.EventHandler(this.MnuEditSodClick);
			//
			// PRI_oTbPos
			//
			this.PRI_oTbPos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oTbPos.Controls.Add(this.PRI_oTbnPositions);
			this.PRI_oTbPos.Controls.Add(this.PRI_oTbnFills);
			this.PRI_oTbPos.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTbPos.ItemSize = new System.Drawing.Size(190, 22);
			this.PRI_oTbPos.Location = new System.Drawing.Point(246, 40);
			this.PRI_oTbPos.Name = "PRI_oTbPos";
			this.PRI_oTbPos.SelectedIndex = 0;
			this.PRI_oTbPos.Size = new System.Drawing.Size(378, 510);
			this.PRI_oTbPos.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.PRI_oTbPos.TabIndex = 83;
			this.PRI_oTbPos.Visible = false;
			this.PRI_oTbPos.SelectedIndexChanged += new System.EventHandler(this.TbSelectedIndexChanged);
			//
			// PRI_oTbnPositions
			//
			this.PRI_oTbnPositions.Location = new System.Drawing.Point(4, 26);
			this.PRI_oTbnPositions.Name = "PRI_oTbnPositions";
			this.PRI_oTbnPositions.Padding = new System.Windows.Forms.Padding(3);
			this.PRI_oTbnPositions.Size = new System.Drawing.Size(370, 480);
			this.PRI_oTbnPositions.TabIndex = 0;
			this.PRI_oTbnPositions.Text = "Positions";
			this.PRI_oTbnPositions.UseVisualStyleBackColor = true;
			//
			// PRI_oTbnFills
			//
			this.PRI_oTbnFills.Location = new System.Drawing.Point(4, 26);
			this.PRI_oTbnFills.Name = "PRI_oTbnFills";
			this.PRI_oTbnFills.Padding = new System.Windows.Forms.Padding(3);
			this.PRI_oTbnFills.Size = new System.Drawing.Size(370, 480);
			this.PRI_oTbnFills.TabIndex = 1;
			this.PRI_oTbnFills.Text = "Fills";
			this.PRI_oTbnFills.UseVisualStyleBackColor = true;
			//
			// PRI_oBnFilter
			//
			this.PRI_oBnFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnFilter.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnFilter.ImageList = this.PRI_oIm;
			this.PRI_oBnFilter.Location = new System.Drawing.Point(239, 278);
			this.PRI_oBnFilter.Name = "PRI_oBnFilter";
			this.PRI_oBnFilter.Size = new System.Drawing.Size(16, 16);
			this.PRI_oBnFilter.TabIndex = 84;
			this.PRI_oBnFilter.Visible = false;
			this.PRI_oBnFilter.Click += new System.EventHandler(this.BnFilterClick);
			// 
			// PRI_oMnuOrderFlow2
			// 
			this.PRI_oMnuOrderFlow2.Name = "PRI_oMnuOrderFlow2";
			this.PRI_oMnuOrderFlow2.Size = new System.Drawing.Size(252, 22);
			this.PRI_oMnuOrderFlow2.Text = "Order Flow";
			this.PRI_oMnuOrderFlow2.Click += new System.EventHandler(this.MnuOrderFlowFillClick);
			//
			// PerformanceAnalysis
			//
			this.ClientSize = new System.Drawing.Size(870, 572);
			this.Controls.Add(this.PRI_oPnlFillsC);
			this.Controls.Add(this.PRI_oPnlFillControl);
			this.Controls.Add(this.PRI_oSpr2);
			this.Controls.Add(this.PRI_oPnlPositionsC);
			this.Controls.Add(this.PRI_oBnFilter);
			this.Controls.Add(this.PRI_oTbPos);
			this.Controls.Add(this.PRI_oPnlPosControl);
			this.Controls.Add(this.PRI_oLblScrollMax1);
			this.Header = true;
			this.Name = "PerformanceAnalysis";
			this.Text = "Positions";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.SizeChanged += new System.EventHandler(this.FrmSizeChanged);
			this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
			this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
			this.Controls.SetChildIndex(this.PRI_oLblScrollMax1, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlPosControl, 0);
			this.Controls.SetChildIndex(this.PRI_oTbPos, 0);
			this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
			this.Controls.SetChildIndex(this.PRI_oBnFilter, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlPositionsC, 0);
			this.Controls.SetChildIndex(this.PRI_oSpr2, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlFillControl, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlFillsC, 0);
			this.PRI_oPnlTop.ResumeLayout(false);
			this.PRI_oPnlToolbar.ResumeLayout(false);
			this.PRI_oPnlToolbar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdPositions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdFills)).EndInit();
			this.PRI_oPnlFillsC.ResumeLayout(false);
			this.PRI_oPnlFillControl.ResumeLayout(false);
			this.PRI_oPnlFillControl.PerformLayout();
			this.PRI_oPnlPosControl.ResumeLayout(false);
			this.PRI_oPnlPosControl.PerformLayout();
			this.PRI_oMnuPos.ResumeLayout(false);
			this.PRI_oMnuFill.ResumeLayout(false);
			this.PRI_oTbPos.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
        }
    }
}
