/*
 * Lays out the risk-parameter form: a product tree, account and product grids, role tabs, a button
 * bar and a hidden disclaimer, and wires their handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Xceed.Grid;

using com.prideren.omne;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	#region public class EditRiskParam
	public partial class EditRiskParam : SavableForm, RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
	{
		#region InitializeComponent
		/// <summary>
		/// Layout stays suspended until every control is configured, so docking is computed once at
		/// the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRiskParam));
			this.PRI_oGdAccount = new GridEx();
			this.PRI_oPnlProduct = new System.Windows.Forms.Panel();
			this.PRI_oNmPc = new Numeric();
			this.PRI_oNmThreshold = new Numeric();
			this.PRI_oNmMul = new Numeric();
			this.PRI_oNmQty = new Numeric();
			this.PRI_oNmAccBal = new Numeric();
			this.PRI_oNmFillRate = new Numeric();
			this.PRI_oNmLimit = new Numeric();
			this.PRI_oBnHelp = new CustomButton();
			this.PRI_oCbAccount = new ComboBoxEx();
			this.PRI_oPnlAccount = new System.Windows.Forms.Panel();
			this.PRI_oPnlControls = new PanelWithBorder();
			this.PRI_oLblNote = new LinkLabelEx();
			this.PRI_oBnOK = new System.Windows.Forms.Button();
			this.PRI_oBnApply = new System.Windows.Forms.Button();
			this.PRI_oBnCancel = new System.Windows.Forms.Button();
			this.PRI_oLblArrow2 = new LinkLabelEx();
			this.PRI_oLblCommissions = new LinkLabelEx();
			this.PRI_oSprTreeView = new System.Windows.Forms.Splitter();
			this.PRI_oTvProducts = new System.Windows.Forms.TreeView();
			this.PRI_oTbnSaveTemplate = new System.Windows.Forms.ToolBarButton();
			this.PRI_oTbnRetrieveTemplate = new System.Windows.Forms.ToolBarButton();
			this.PRI_oMnuSaveTemplate = new MenuItemEx();
			this.PRI_oMnuRetrieveTemplate = new MenuItemEx();
			this.PRI_oGdProduct = new GridEx();
			this.PRI_oSprAccount = new System.Windows.Forms.Splitter();
			this.PRI_oMnuSep5 = new MenuItemEx();
			this.PRI_oCbCommStr = new ComboBoxEx();
			this.panel1 = new PanelWithBorder();
			this.PRI_oTbParams = new System.Windows.Forms.TabControl();
			this.PRI_oTbpFCMAdmin = new System.Windows.Forms.TabPage();
			this.PRI_oTbpIBAdmin = new System.Windows.Forms.TabPage();
			this.PRI_oTbpTrader = new System.Windows.Forms.TabPage();
			this.PRI_oPnlDisclaimer = new PanelWithBorder();
			this.PRI_oChkDoNotShow = new System.Windows.Forms.CheckBox();
			this.PRI_oBnAccept = new System.Windows.Forms.Button();
			this.PRI_oLblDisclaimer = new System.Windows.Forms.Label();

			this.PRI_oPnlTop.SuspendLayout();
			this.PRI_oPnlToolbar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdAccount)).BeginInit();
			this.PRI_oPnlProduct.SuspendLayout();
			this.PRI_oPnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdProduct)).BeginInit();
			this.panel1.SuspendLayout();
			this.PRI_oTbParams.SuspendLayout();
			this.PRI_oPnlDisclaimer.SuspendLayout();
			this.SuspendLayout();

			// 
			// PRI_oTbSettings
			// 
			this.PRI_oTbSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {																																
																this.PRI_oTbnSaveTemplate,
																this.PRI_oTbnRetrieveTemplate});
			this.PRI_oTbSettings.ImageList = PRI_oImTbButtons;
			this.PRI_oTbSettings.Size = new System.Drawing.Size(374, 42);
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
			this.PRI_oPnlTop.Size = new System.Drawing.Size(1225, 40);
			// 
			// PRI_oPnlToolbar
			// 
			this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
			this.PRI_oPnlToolbar.Location = new System.Drawing.Point(332, 0);
			this.PRI_oPnlToolbar.Size = new System.Drawing.Size(893, 40);
			// 
			// PRI_oPnlHeader
			// 
			this.PRI_oPnlHeader.Size = new System.Drawing.Size(332, 40);
			// 
			// PRI_oMnuTool
			// 
			this.PRI_oMnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {																 
															this.PRI_oMnuSep5,
															this.PRI_oMnuSaveTemplate,
															this.PRI_oMnuRetrieveTemplate});
			// 
			// PRI_oSbMain
			// 
			this.PRI_oSbMain.Location = new System.Drawing.Point(0, 659);
			this.PRI_oSbMain.Size = new System.Drawing.Size(1225, 22);
			// 
			// PRI_oSbpText
			// 
			this.PRI_oSbpText.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.PRI_oSbpText.Width = 10;
			// 
			// PRI_oLblPBO
			// 
			this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 499);
			// 
			// PRI_oLblTPBR
			// 
			this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 498);
			// 
			// PRI_oLblSearchClose
			// 
			this.PRI_oLblSearchClose.Location = new System.Drawing.Point(318, 10);
			// 
			// PRI_oGdAccount
			// 
			this.PRI_oGdAccount.AttachToData = true;
			this.PRI_oGdAccount.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oGdAccount.ColumnMax = 0;																																																																				
			this.PRI_oGdAccount.ColumnZero = 0;
			this.PRI_oGdAccount.CustomRowThumb = false;
			this.PRI_oGdAccount.DisableSortIndication = false;
			this.PRI_oGdAccount.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oGdAccount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oGdAccount.ForceSort = false;
			this.PRI_oGdAccount.FriendlyName = "Account Settings";
			this.PRI_oGdAccount.GridLineBackColor = System.Drawing.Color.White;
			this.PRI_oGdAccount.GridLineColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdAccount.HzColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdAccount.HzFreq = 1;
			this.PRI_oGdAccount.HzLine = false;
			this.PRI_oGdAccount.HzLineOffset = 0;
			this.PRI_oGdAccount.ImageColumn = false;
			this.PRI_oGdAccount.InterceptArrow = true;
			this.PRI_oGdAccount.IsColumnEditable = false;
			this.PRI_oGdAccount.IsValueRow = true;
			this.PRI_oGdAccount.Location = new System.Drawing.Point(564, 17);
			this.PRI_oGdAccount.ManagerRowLocation = 0;
			this.PRI_oGdAccount.MidColumn = -1;
			this.PRI_oGdAccount.MidValue = -1;
			this.PRI_oGdAccount.Name = "PRI_oGdAccount";
			this.PRI_oGdAccount.RestrictColumns = false;
			this.PRI_oGdAccount.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.PRI_oGdAccount.ShowContextMenu = true;
			this.PRI_oGdAccount.StreamFrequency = -1;
			this.PRI_oGdAccount.StreamHeader = false;
			this.PRI_oGdAccount.StreamingOn = false;
			this.PRI_oGdAccount.TabIndex = 0;
			this.PRI_oGdAccount.VtColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdAccount.VtFreq = 1;
			this.PRI_oGdAccount.VtLine = false;
			this.PRI_oGdAccount.VtLineOffset = 0;
			((System.Windows.Forms.Control)this.PRI_oGdAccount).KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
			// 
			// PRI_oPnlProduct
			// 
			this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmPc);
			this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmThreshold);
			this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmMul);
			this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmQty);
			this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmAccBal);
			this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmFillRate);
			this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmLimit);
			this.PRI_oPnlProduct.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlProduct.Location = new System.Drawing.Point(109, 178);
			this.PRI_oPnlProduct.Name = "PRI_oPnlProduct";
			this.PRI_oPnlProduct.Size = new System.Drawing.Size(1116, 457);
			this.PRI_oPnlProduct.TabIndex = 2;
			// 
			// PRI_oNmPc
			// 
			this.PRI_oNmPc.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmPc.DecimalPlaces = 2;
			this.PRI_oNmPc.FocusOnUpDown = false;
			this.PRI_oNmPc.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmPc.FormatString = null;
			this.PRI_oNmPc.FormatText = false;
			this.PRI_oNmPc.HandleMouseEnter = false;
			this.PRI_oNmPc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmPc.Location = new System.Drawing.Point(128, 314);
			this.PRI_oNmPc.Name = "PRI_oNmPc";
			this.PRI_oNmPc.ReadOnly = false;
			this.PRI_oNmPc.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmPc.SelectAllOnEnter = false;
			this.PRI_oNmPc.Size = new System.Drawing.Size(120, 20);
			this.PRI_oNmPc.TabIndex = 7;
			this.PRI_oNmPc.Value = new System.Decimal(new int[] {
															0,
															0,
															0,
															0});
			this.PRI_oNmPc.Visible = false;
			// 
			// PRI_oNmThreshold
			// 
			this.PRI_oNmThreshold.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmThreshold.DecimalPlaces = 0;
			this.PRI_oNmThreshold.FocusOnUpDown = false;
			this.PRI_oNmThreshold.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmThreshold.FormatString = null;
			this.PRI_oNmThreshold.FormatText = false;
			this.PRI_oNmThreshold.HandleMouseEnter = false;
			this.PRI_oNmThreshold.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmThreshold.Location = new System.Drawing.Point(390, 314);
			this.PRI_oNmThreshold.Name = "PRI_oNmThreshold";
			this.PRI_oNmThreshold.ReadOnly = false;
			this.PRI_oNmThreshold.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmThreshold.SelectAllOnEnter = false;
			this.PRI_oNmThreshold.Size = new System.Drawing.Size(114, 20);
			this.PRI_oNmThreshold.TabIndex = 6;
			this.PRI_oNmThreshold.Value = new System.Decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.PRI_oNmThreshold.Visible = false;
			// 
			// PRI_oNmMul
			// 
			this.PRI_oNmMul.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmMul.DecimalPlaces = 0;
			this.PRI_oNmMul.FocusOnUpDown = false;
			this.PRI_oNmMul.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmMul.FormatString = null;
			this.PRI_oNmMul.FormatText = false;
			this.PRI_oNmMul.HandleMouseEnter = false;
			this.PRI_oNmMul.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmMul.Location = new System.Drawing.Point(272, 314);
			this.PRI_oNmMul.Name = "PRI_oNmMul";
			this.PRI_oNmMul.ReadOnly = false;
			this.PRI_oNmMul.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmMul.SelectAllOnEnter = false;
			this.PRI_oNmMul.Size = new System.Drawing.Size(114, 20);
			this.PRI_oNmMul.TabIndex = 5;
			this.PRI_oNmMul.Value = new System.Decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.PRI_oNmMul.Visible = false;
			// 
			// PRI_oNmQty
			// 
			this.PRI_oNmQty.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmQty.DecimalPlaces = 0;
			this.PRI_oNmQty.FocusOnUpDown = false;
			this.PRI_oNmQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmQty.FormatString = null;
			this.PRI_oNmQty.FormatText = false;
			this.PRI_oNmQty.HandleMouseEnter = false;
			this.PRI_oNmQty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmQty.Location = new System.Drawing.Point(520, 266);
			this.PRI_oNmQty.Name = "PRI_oNmQty";
			this.PRI_oNmQty.ReadOnly = false;
			this.PRI_oNmQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmQty.SelectAllOnEnter = false;
			this.PRI_oNmQty.Size = new System.Drawing.Size(114, 20);
			this.PRI_oNmQty.TabIndex = 4;
			this.PRI_oNmQty.Value = new System.Decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.PRI_oNmQty.Visible = false;
			// 
			// PRI_oNmAccBal
			// 
			this.PRI_oNmAccBal.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmAccBal.DecimalPlaces = 0;
			this.PRI_oNmAccBal.FocusOnUpDown = false;
			this.PRI_oNmAccBal.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmAccBal.FormatString = null;
			this.PRI_oNmAccBal.FormatText = false;
			this.PRI_oNmAccBal.HandleMouseEnter = false;
			this.PRI_oNmAccBal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmAccBal.Location = new System.Drawing.Point(270, 268);
			this.PRI_oNmAccBal.Name = "PRI_oNmAccBal";
			this.PRI_oNmAccBal.ReadOnly = false;
			this.PRI_oNmAccBal.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmAccBal.SelectAllOnEnter = false;
			this.PRI_oNmAccBal.Size = new System.Drawing.Size(114, 20);
			this.PRI_oNmAccBal.TabIndex = 3;
			this.PRI_oNmAccBal.Value = new System.Decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			this.PRI_oNmAccBal.Visible = false;
			// 
			// PRI_oNmFillRate
			// 
			this.PRI_oNmFillRate.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmFillRate.DecimalPlaces = 2;
			this.PRI_oNmFillRate.FocusOnUpDown = false;
			this.PRI_oNmFillRate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmFillRate.FormatString = null;
			this.PRI_oNmFillRate.FormatText = false;
			this.PRI_oNmFillRate.HandleMouseEnter = false;
			this.PRI_oNmFillRate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmFillRate.Location = new System.Drawing.Point(128, 268);
			this.PRI_oNmFillRate.Name = "PRI_oNmFillRate";
			this.PRI_oNmFillRate.ReadOnly = false;
			this.PRI_oNmFillRate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmFillRate.SelectAllOnEnter = false;
			this.PRI_oNmFillRate.Size = new System.Drawing.Size(120, 20);
			this.PRI_oNmFillRate.TabIndex = 2;
			this.PRI_oNmFillRate.Value = new System.Decimal(new int[] {
																0,
																0,
																0,
																0});
			this.PRI_oNmFillRate.Visible = false;
			// 
			// PRI_oNmLimit
			// 
			this.PRI_oNmLimit.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmLimit.DecimalPlaces = 0;
			this.PRI_oNmLimit.FocusOnUpDown = false;
			this.PRI_oNmLimit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmLimit.FormatString = null;
			this.PRI_oNmLimit.FormatText = false;
			this.PRI_oNmLimit.HandleMouseEnter = false;
			this.PRI_oNmLimit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmLimit.Location = new System.Drawing.Point(396, 266);
			this.PRI_oNmLimit.Name = "PRI_oNmLimit";
			this.PRI_oNmLimit.ReadOnly = false;
			this.PRI_oNmLimit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmLimit.SelectAllOnEnter = false;
			this.PRI_oNmLimit.Size = new System.Drawing.Size(114, 20);
			this.PRI_oNmLimit.TabIndex = 1;
			this.PRI_oNmLimit.Value = new System.Decimal(new int[] {
															  0,
															  0,
															  0,
															  0});
			this.PRI_oNmLimit.Visible = false;
			// 
			// PRI_oBnHelp
			// 
			this.PRI_oBnHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.PRI_oBnHelp.BackColor = System.Drawing.Color.DodgerBlue;
			this.PRI_oBnHelp.CornerRadius = 50;
			this.PRI_oBnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oBnHelp.FlatStyle = true;
			this.PRI_oBnHelp.Font = new Font("Trebuchet MS", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.PRI_oBnHelp.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnHelp.Location = new System.Drawing.Point(1084, 12);
			this.PRI_oBnHelp.Name = "PRI_oBnHelp";
			this.PRI_oBnHelp.Operation = null;
			this.PRI_oBnHelp.RoundCorners = Corners.All;
			this.PRI_oBnHelp.Size = new System.Drawing.Size(26, 24);
			this.PRI_oBnHelp.TabIndex = 34;
			this.PRI_oBnHelp.Text = "?";
			this.PRI_oBnHelp.Click += new System.EventHandler(this.BnHelpClick);
			// 
			// PRI_oCbAccount
			// 
			this.PRI_oCbAccount.AutoDropDown = true;
			this.PRI_oCbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbAccount.IsNullable = false;
			this.PRI_oCbAccount.Location = new System.Drawing.Point(630, 170);
			this.PRI_oCbAccount.MaxDropDownItems = 16;
			this.PRI_oCbAccount.Name = "PRI_oCbAccount";
			this.PRI_oCbAccount.Size = new System.Drawing.Size(121, 24);
			this.PRI_oCbAccount.TabIndex = 0;
			this.PRI_oCbAccount.TabStop = false;
			this.PRI_oCbAccount.Tag2 = null;
			this.PRI_oCbAccount.Visible = false;
			this.PRI_oCbAccount.SelectionChangeCommitted += new System.EventHandler(this.CbAccountCommitted);
			// 
			// PRI_oPnlAccount
			// 
			this.PRI_oPnlAccount.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oPnlAccount.Location = new System.Drawing.Point(109, 87);
			this.PRI_oPnlAccount.Name = "PRI_oPnlAccount";
			this.PRI_oPnlAccount.Size = new System.Drawing.Size(1116, 88);
			this.PRI_oPnlAccount.TabIndex = 1;
			// 
			// PRI_oPnlControls
			// 
			this.PRI_oPnlControls.Angle = 90;
			this.PRI_oPnlControls.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlControls.BackgroundImage")));
			this.PRI_oPnlControls.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlControls.BellShape = false;
			this.PRI_oPnlControls.BorderColor = Color.Empty;
			this.PRI_oPnlControls.Controls.Add(this.PRI_oLblNote);
			this.PRI_oPnlControls.Controls.Add(this.PRI_oBnOK);
			this.PRI_oPnlControls.Controls.Add(this.PRI_oBnApply);
			this.PRI_oPnlControls.Controls.Add(this.PRI_oBnCancel);
			this.PRI_oPnlControls.Controls.Add(this.PRI_oLblArrow2);
			this.PRI_oPnlControls.Controls.Add(this.PRI_oLblCommissions);
			this.PRI_oPnlControls.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPnlControls.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oPnlControls.GradientColor2 = System.Drawing.SystemColors.Control;
			this.PRI_oPnlControls.Location = new System.Drawing.Point(109, 635);
			this.PRI_oPnlControls.ManualRepaint = false;
			this.PRI_oPnlControls.Name = "PRI_oPnlControls";
			this.PRI_oPnlControls.Size = new System.Drawing.Size(1116, 24);
			this.PRI_oPnlControls.TabIndex = 3;
			// 
			// PRI_oLblNote
			// 
			this.PRI_oLblNote.AutoSize = true;
			this.PRI_oLblNote.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblNote.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblNote.LinkColor = System.Drawing.Color.Green;
			this.PRI_oLblNote.Location = new System.Drawing.Point(32, 4);
			this.PRI_oLblNote.Name = "PRI_oLblNote";
			this.PRI_oLblNote.ShowFocusRect = true;
			this.PRI_oLblNote.Size = new System.Drawing.Size(136, 16);
			this.PRI_oLblNote.TabIndex = 33;
			this.PRI_oLblNote.TabStop = true;
			this.PRI_oLblNote.Tag2 = null;
			this.PRI_oLblNote.Text = "Note: About setting times";
			this.PRI_oLblNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblNote.Visible = false;
			this.PRI_oLblNote.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(70)), ((System.Byte)(213)));
			this.PRI_oLblNote.OnEnterPressed += new MethodInvoker(this.LblNoteEnterPressed);
			this.PRI_oLblNote.MouseUp += new MouseEventHandler(this.LblNoteMouseUp);
			// 
			// PRI_oBnOK
			// 
			this.PRI_oBnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.PRI_oBnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnOK.Location = new System.Drawing.Point(996, 2);
			this.PRI_oBnOK.Name = "PRI_oBnOK";
			this.PRI_oBnOK.Size = new System.Drawing.Size(58, 20);
			this.PRI_oBnOK.TabIndex = 1;
			this.PRI_oBnOK.Text = "&OK";
			this.PRI_oBnOK.Click += new System.EventHandler(this.BnOKClick);
			// 
			// PRI_oBnApply
			// 
			this.PRI_oBnApply.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.PRI_oBnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnApply.Location = new System.Drawing.Point(1056, 2);
			this.PRI_oBnApply.Name = "PRI_oBnApply";
			this.PRI_oBnApply.Size = new System.Drawing.Size(58, 20);
			this.PRI_oBnApply.TabIndex = 0;
			this.PRI_oBnApply.Text = "&Apply";
			this.PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
			// 
			// PRI_oBnCancel
			// 
			this.PRI_oBnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCancel.Location = new System.Drawing.Point(936, 2);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(58, 20);
			this.PRI_oBnCancel.TabIndex = 2;
			this.PRI_oBnCancel.Text = "&Cancel";
			this.PRI_oBnCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
			// 
			// PRI_oLblArrow2
			// 
			this.PRI_oLblArrow2.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblArrow2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblArrow2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.PRI_oLblArrow2.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(70)), ((System.Byte)(213)));
			this.PRI_oLblArrow2.Location = new System.Drawing.Point(3, 4);
			this.PRI_oLblArrow2.Name = "PRI_oLblArrow2";
			this.PRI_oLblArrow2.ShowFocusRect = true;
			this.PRI_oLblArrow2.Size = new System.Drawing.Size(22, 15);
			this.PRI_oLblArrow2.TabIndex = 7;
			this.PRI_oLblArrow2.TabStop = true;
			this.PRI_oLblArrow2.Tag2 = null;
			this.PRI_oLblArrow2.Text = "<<";
			this.PRI_oLblArrow2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblArrow2.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(70)), ((System.Byte)(213)));
			this.PRI_oLblArrow2.OnEnterPressed += new MethodInvoker(this.LblArrowEnterPressed);
			this.PRI_oLblArrow2.MouseUp += new MouseEventHandler(this.LblArrowMouseUp);
			// 
			// PRI_oLblCommissions
			// 
			this.PRI_oLblCommissions.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblCommissions.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblCommissions.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.PRI_oLblCommissions.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(70)), ((System.Byte)(213)));
			this.PRI_oLblCommissions.Location = new System.Drawing.Point(32, 4);
			this.PRI_oLblCommissions.Name = "PRI_oLblCommissions";
			this.PRI_oLblCommissions.ShowFocusRect = true;
			this.PRI_oLblCommissions.Size = new System.Drawing.Size(142, 15);
			this.PRI_oLblCommissions.TabIndex = 6;
			this.PRI_oLblCommissions.TabStop = true;
			this.PRI_oLblCommissions.Tag2 = null;
			this.PRI_oLblCommissions.Text = "View Commission Structure";
			this.PRI_oLblCommissions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblCommissions.Visible = false;
			this.PRI_oLblCommissions.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(70)), ((System.Byte)(213)));
			this.PRI_oLblCommissions.OnEnterPressed += new MethodInvoker(this.LblCommissionsEnterPressed);
			this.PRI_oLblCommissions.MouseUp += new MouseEventHandler(this.LblCommissionsMouseUp);
			// 
			// PRI_oSprTreeView
			// 
			this.PRI_oSprTreeView.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oSprTreeView.Font = new System.Drawing.Font("Arial", 8.25F);
			this.PRI_oSprTreeView.Location = new System.Drawing.Point(106, 40);
			this.PRI_oSprTreeView.Margin = new System.Windows.Forms.Padding(0);
			this.PRI_oSprTreeView.Name = "PRI_oSprTreeView";
			this.PRI_oSprTreeView.Size = new System.Drawing.Size(3, 619);
			this.PRI_oSprTreeView.TabIndex = 24;
			this.PRI_oSprTreeView.TabStop = false;
			// 
			// PRI_oTvProducts
			// 
			this.PRI_oTvProducts.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTvProducts.Dock = System.Windows.Forms.DockStyle.Left;
			this.PRI_oTvProducts.HideSelection = false;
			this.PRI_oTvProducts.Indent = 19;
			this.PRI_oTvProducts.Location = new System.Drawing.Point(0, 40);
			this.PRI_oTvProducts.Name = "PRI_oTvProducts";
			this.PRI_oTvProducts.Size = new System.Drawing.Size(106, 619);
			this.PRI_oTvProducts.TabIndex = 0;
			this.PRI_oTvProducts.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.TvAfterExpand);
			this.PRI_oTvProducts.DoubleClick += new System.EventHandler(this.TvProductsDoubleClick);
			// 
			// PRI_oTbnSaveTemplate
			// 
			this.PRI_oTbnSaveTemplate.ImageIndex = 8;
			this.PRI_oTbnSaveTemplate.Name = "PRI_oTbnSaveTemplate";
			this.PRI_oTbnSaveTemplate.ToolTipText = "Save Template";
			// 
			// PRI_oTbnRetrieveTemplate
			// 
			this.PRI_oTbnRetrieveTemplate.ImageIndex = 9;
			this.PRI_oTbnRetrieveTemplate.Name = "PRI_oTbnRetrieveTemplate";
			this.PRI_oTbnRetrieveTemplate.ToolTipText = "Retrieve Template";
			// 
			// PRI_oMnuSaveTemplate
			// 
			this.PRI_oMnuSaveTemplate.AccessibleDescription = null;
			this.PRI_oMnuSaveTemplate.Index = 12;
			this.PRI_oMnuSaveTemplate.Text = "&Save Template";
			this.PRI_oMnuSaveTemplate.Click += new System.EventHandler(this.MnuSaveRMSTemplateClick);
			// 
			// PRI_oMnuRetrieveTemplate
			// 
			this.PRI_oMnuRetrieveTemplate.AccessibleDescription = null;
			this.PRI_oMnuRetrieveTemplate.Index = 13;
			this.PRI_oMnuRetrieveTemplate.Text = "&Retrieve Template";
			this.PRI_oMnuRetrieveTemplate.Click += new System.EventHandler(this.MnuRetrieveTemplateClick);
			// 
			// PRI_oGdProduct
			// 
			this.PRI_oGdProduct.AttachToData = true;
			this.PRI_oGdProduct.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oGdProduct.ColumnMax = 0;
			this.PRI_oGdProduct.ColumnZero = 0;
			this.PRI_oGdProduct.CustomRowThumb = false;
			this.PRI_oGdProduct.DisableSortIndication = false;
			this.PRI_oGdProduct.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oGdProduct.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oGdProduct.ForceSort = false;
			this.PRI_oGdProduct.FriendlyName = "Product Settings";
			this.PRI_oGdProduct.GridLineBackColor = System.Drawing.Color.White;
			this.PRI_oGdProduct.GridLineColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdProduct.HzColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdProduct.HzFreq = 1;
			this.PRI_oGdProduct.HzLine = false;
			this.PRI_oGdProduct.HzLineOffset = 0;
			this.PRI_oGdProduct.ImageColumn = false;
			this.PRI_oGdProduct.InterceptArrow = true;
			this.PRI_oGdProduct.IsColumnEditable = false;
			this.PRI_oGdProduct.IsValueRow = true;
			this.PRI_oGdProduct.Location = new System.Drawing.Point(699, 17);
			this.PRI_oGdProduct.ManagerRowLocation = 0;
			this.PRI_oGdProduct.MidColumn = -1;
			this.PRI_oGdProduct.MidValue = -1;
			this.PRI_oGdProduct.Name = "PRI_oGdProduct";
			this.PRI_oGdProduct.RestrictColumns = false;
			this.PRI_oGdProduct.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.PRI_oGdProduct.ShowContextMenu = true;
			this.PRI_oGdProduct.StreamFrequency = -1;
			this.PRI_oGdProduct.StreamHeader = false;
			this.PRI_oGdProduct.StreamingOn = false;
			this.PRI_oGdProduct.TabIndex = 1;
			this.PRI_oGdProduct.VtColor = System.Drawing.Color.Gainsboro;
			this.PRI_oGdProduct.VtFreq = 1;
			this.PRI_oGdProduct.VtLine = false;
			this.PRI_oGdProduct.VtLineOffset = 0;
			// 
			// PRI_oSprAccount
			// 
			this.PRI_oSprAccount.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oSprAccount.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oSprAccount.Location = new System.Drawing.Point(109, 175);
			this.PRI_oSprAccount.Name = "PRI_oSprAccount";
			this.PRI_oSprAccount.Size = new System.Drawing.Size(1116, 3);
			this.PRI_oSprAccount.TabIndex = 26;
			this.PRI_oSprAccount.TabStop = false;
			// 
			// PRI_oMnuSep5
			// 
			this.PRI_oMnuSep5.AccessibleDescription = null;
			this.PRI_oMnuSep5.Index = 11;
			this.PRI_oMnuSep5 .Text = "-";
			// 
			// PRI_oCbCommStr
			// 
			this.PRI_oCbCommStr.AutoDropDown = true;
			this.PRI_oCbCommStr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbCommStr.IsNullable = false;
			this.PRI_oCbCommStr.Location = new System.Drawing.Point(632, 208);
			this.PRI_oCbCommStr.MaxDropDownItems = 16;
			this.PRI_oCbCommStr.Name = "PRI_oCbCommStr";
			this.PRI_oCbCommStr.Size = new System.Drawing.Size(121, 24);
			this.PRI_oCbCommStr.TabIndex = 82;
			this.PRI_oCbCommStr.TabStop = false;
			this.PRI_oCbCommStr.Tag2 = null;
			this.PRI_oCbCommStr.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Angle = 90;
			this.panel1.BackColor = System.Drawing.Color.CadetBlue;
			this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panel1.BellShape = false;
			this.panel1.BorderColor = Color.Empty;
			this.panel1.Controls.Add(this.PRI_oBnHelp);
			this.panel1.Controls.Add(this.PRI_oTbParams);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.panel1.GradientColor1 = Color.Empty;
			this.panel1.GradientColor2 = Color.Empty;
			this.panel1.Location = new System.Drawing.Point(109, 40);
			this.panel1.ManualRepaint = false;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1116, 47);
			this.panel1.TabIndex = 129;
			// 
			// PRI_oTbParams
			// 
			this.PRI_oTbParams.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.PRI_oTbParams.Controls.Add(this.PRI_oTbpFCMAdmin);
			this.PRI_oTbParams.Controls.Add(this.PRI_oTbpIBAdmin);
			this.PRI_oTbParams.Controls.Add(this.PRI_oTbpTrader);
			this.PRI_oTbParams.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oTbParams.ItemSize = new System.Drawing.Size(264, 40);
			this.PRI_oTbParams.Location = new System.Drawing.Point(5, 6);
			this.PRI_oTbParams.Name = "PRI_oTbParams";
			this.PRI_oTbParams.Padding = new System.Drawing.Point(4, 4);
			this.PRI_oTbParams.SelectedIndex = 0;
			this.PRI_oTbParams.Size = new System.Drawing.Size(1072, 42);
			this.PRI_oTbParams.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.PRI_oTbParams.TabIndex = 6;
			this.PRI_oTbParams.SelectedIndexChanged += new System.EventHandler(this.TbParamsIndexChanged);
			this.PRI_oTbParams.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.TbParamsSelecting);
			// 
			// PRI_oTbpFCMAdmin
			// 
			this.PRI_oTbpFCMAdmin.Location = new System.Drawing.Point(4, 44);
			this.PRI_oTbpFCMAdmin.Name = "PRI_oTbpFCMAdmin";
			this.PRI_oTbpFCMAdmin.Size = new System.Drawing.Size(1064, 0);
			this.PRI_oTbpFCMAdmin.TabIndex = 0;
			this.PRI_oTbpFCMAdmin.Text = "Risk Parameters set by the FCM Administrator";
			this.PRI_oTbpFCMAdmin.UseVisualStyleBackColor = true;
			// 
			// PRI_oTbpIBAdmin
			// 
			this.PRI_oTbpIBAdmin.Location = new System.Drawing.Point(4, 44);
			this.PRI_oTbpIBAdmin.Name = "PRI_oTbpIBAdmin";
			this.PRI_oTbpIBAdmin.Size = new System.Drawing.Size(1064, 0);
			this.PRI_oTbpIBAdmin.TabIndex = 2;
			this.PRI_oTbpIBAdmin.Text = "Risk Parameters set by the IB Administrator";
			this.PRI_oTbpIBAdmin.UseVisualStyleBackColor = true;
			// 
			// PRI_oTbpTrader
			// 
			this.PRI_oTbpTrader.Location = new System.Drawing.Point(4, 44);
			this.PRI_oTbpTrader.Name = "PRI_oTbpTrader";
			this.PRI_oTbpTrader.Size = new System.Drawing.Size(1064, 0);
			this.PRI_oTbpTrader.TabIndex = 1;
			this.PRI_oTbpTrader.Text = "Risk Parameters set by the Trader";
			this.PRI_oTbpTrader.UseVisualStyleBackColor = true;
			// 
			// PRI_oPnlDisclaimer
			// 
			this.PRI_oPnlDisclaimer.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.PRI_oPnlDisclaimer.Angle = 90;
			this.PRI_oPnlDisclaimer.BackColor = System.Drawing.Color.White;
			this.PRI_oPnlDisclaimer.BellShape = false;
			this.PRI_oPnlDisclaimer.BorderColor = System.Drawing.Color.LightSeaGreen;
			this.PRI_oPnlDisclaimer.Controls.Add(this.PRI_oChkDoNotShow);
			this.PRI_oPnlDisclaimer.Controls.Add(this.PRI_oBnAccept);
			this.PRI_oPnlDisclaimer.Controls.Add(this.PRI_oLblDisclaimer);
			this.PRI_oPnlDisclaimer.GradientColor1 = Color.Empty;
			this.PRI_oPnlDisclaimer.GradientColor2 = Color.Empty;
			this.PRI_oPnlDisclaimer.Location = new System.Drawing.Point(376, 170);
			this.PRI_oPnlDisclaimer.ManualRepaint = false;
			this.PRI_oPnlDisclaimer.Name = "PRI_oPnlDisclaimer";
			this.PRI_oPnlDisclaimer.Size = new System.Drawing.Size(472, 248);
			this.PRI_oPnlDisclaimer.TabIndex = 130;
			this.PRI_oPnlDisclaimer.Visible = false;
			this.PRI_oPnlDisclaimer.Click += new System.EventHandler(this.LblDisclaimerClick);
			// 
			// PRI_oChkDoNotShow
			// 
			this.PRI_oChkDoNotShow.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.PRI_oChkDoNotShow.AutoSize = true;
			this.PRI_oChkDoNotShow.ForeColor = System.Drawing.Color.Black;
			this.PRI_oChkDoNotShow.Location = new System.Drawing.Point(22, 223);
			this.PRI_oChkDoNotShow.Name = "PRI_oChkDoNotShow";
			this.PRI_oChkDoNotShow.Size = new System.Drawing.Size(219, 20);
			this.PRI_oChkDoNotShow.TabIndex = 124;
			this.PRI_oChkDoNotShow.Text = "Do not show this again for this session";
			this.PRI_oChkDoNotShow.UseVisualStyleBackColor = true;
			this.PRI_oChkDoNotShow.CheckedChanged += new System.EventHandler(this.ChkDoNotShowChanged);
			// 
			// PRI_oBnAccept
			// 
			this.PRI_oBnAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.PRI_oBnAccept.BackColor = System.Drawing.Color.DarkGray;
			this.PRI_oBnAccept.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.PRI_oBnAccept.ForeColor = System.Drawing.Color.Black;
			this.PRI_oBnAccept.Location = new System.Drawing.Point(159, 181);
			this.PRI_oBnAccept.Name = "PRI_oBnAccept";
			this.PRI_oBnAccept.Size = new System.Drawing.Size(155, 32);
			this.PRI_oBnAccept.TabIndex = 123;
			this.PRI_oBnAccept.Text = "O&K";
			this.PRI_oBnAccept.UseVisualStyleBackColor = true;
			this.PRI_oBnAccept.Click += new System.EventHandler(this.BnDisclaimerOkClick);
			// 
			// PRI_oLblDisclaimer
			// 
			this.PRI_oLblDisclaimer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.PRI_oLblDisclaimer.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblDisclaimer.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oLblDisclaimer.ForeColor = System.Drawing.Color.Black;
			this.PRI_oLblDisclaimer.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblDisclaimer.Image")));
			this.PRI_oLblDisclaimer.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.PRI_oLblDisclaimer.Location = new System.Drawing.Point(0, 22);
			this.PRI_oLblDisclaimer.Name = "PRI_oLblDisclaimer";
			this.PRI_oLblDisclaimer.Padding = new System.Windows.Forms.Padding(22, 0, 22, 0);
			this.PRI_oLblDisclaimer.Size = new System.Drawing.Size(472, 138);
			this.PRI_oLblDisclaimer.TabIndex = 122;
			this.PRI_oLblDisclaimer.Text = resources.GetString("PRI_oLblDisclaimer.Text");
			this.PRI_oLblDisclaimer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.PRI_oLblDisclaimer.Click += new System.EventHandler(this.LblDisclaimerClick);
			// 
			// EditRiskParam
			// 
			this.ClientSize = new System.Drawing.Size(1225, 703);
			this.Controls.Add(this.PRI_oPnlDisclaimer);
			this.Controls.Add(this.PRI_oPnlProduct);
			this.Controls.Add(this.PRI_oSprAccount);
			this.Controls.Add(this.PRI_oPnlAccount);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.PRI_oCbCommStr);
			this.Controls.Add(this.PRI_oPnlControls);
			this.Controls.Add(this.PRI_oSprTreeView);
			this.Controls.Add(this.PRI_oTvProducts);
			this.Controls.Add(this.PRI_oCbAccount);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Header = true;
			this.Name = "EditRiskParam";
			this.Text = "Edit Risk Parameters";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
			this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
			this.Controls.SetChildIndex(this.PRI_oCbAccount, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
			this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
			this.Controls.SetChildIndex(this.PRI_oTvProducts, 0);
			this.Controls.SetChildIndex(this.PRI_oSprTreeView, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlControls, 0);
			this.Controls.SetChildIndex(this.PRI_oCbCommStr, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlAccount, 0);
			this.Controls.SetChildIndex(this.PRI_oSprAccount, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlProduct, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlDisclaimer, 0);
			this.PRI_oPnlTop.ResumeLayout(false);
			this.PRI_oPnlToolbar.ResumeLayout(false);
			this.PRI_oPnlToolbar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdAccount)).EndInit();
			this.PRI_oPnlProduct.ResumeLayout(false);
			this.PRI_oPnlControls.ResumeLayout(false);
			this.PRI_oPnlControls.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oGdProduct)).EndInit();
			this.panel1.ResumeLayout(false);
			this.PRI_oTbParams.ResumeLayout(false);
			this.PRI_oPnlDisclaimer.ResumeLayout(false);
			this.PRI_oPnlDisclaimer.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion InitializeComponent
	}
	#endregion
}
