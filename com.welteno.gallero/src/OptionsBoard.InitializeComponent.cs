using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace com.welteno.gallero
{
	public partial class OptionsBoard : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
	{
		#region ** Decalration Section.  

		#endregion

		#region ** Component  Screen **
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsBoard));
			this.PRI_oLblScollMax = new System.Windows.Forms.Label();
			this.PRI_oPnlGrid = new com.welteno.gallero.PanelWithBorder();
			this.PRI_oBnSLeft = new System.Windows.Forms.Button();
			this.PRI_oBnSRight = new System.Windows.Forms.Button();
			this.PRI_oCbProduct = new com.welteno.gallero.ComboBoxInc();
			this.PRI_oCbExchange = new com.welteno.gallero.ComboBoxEx();
			this.PRI_oPnlSymbol = new System.Windows.Forms.Panel();
			this.PRI_oTxtSymbol = new com.welteno.gallero.AlphaText();
			this.PRI_oLblDesc = new System.Windows.Forms.Label();
			this.PRI_oLblUSymbol = new System.Windows.Forms.Label();
			this.PRI_oGpDiv = new com.welteno.gallero.PanelWithBorder();
			this.PRI_oPnlUlying = new System.Windows.Forms.Panel();
			this.PRI_oPnlHzScrollGd = new PanelWithBorder();
			this.PRI_oTxtExpiry = new System.Windows.Forms.Label();
			this.PRI_oLblProduct = new System.Windows.Forms.Label();
			this.PRI_oLblExchange = new System.Windows.Forms.Label();
			this.PRI_oTbExpiry = new System.Windows.Forms.TabControl();
			this.PRI_oPnlOptionsBoard = new System.Windows.Forms.Panel();
			this.PRI_oMnuGrid = new com.welteno.gallero.ContextMenuStripEx(this.components);
			this.PRI_oMnuOB = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuPositions = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep51 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuShowSepVol = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep16 = new System.Windows.Forms.ToolStripMenuItem();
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
			this.PRI_oPnlSymbol.SuspendLayout();
			this.PRI_oPnlUlying.SuspendLayout();
			this.PRI_oMnuGrid.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oPnlControls
			// 
			this.PRI_oPnlControls.Location = new System.Drawing.Point(0, 606);
			this.PRI_oPnlControls.Size = new System.Drawing.Size(695, 133);
			// 
			// PRI_oCbAccounts
			// 
			this.PRI_oCbAccounts.Size = new System.Drawing.Size(201, 24);
			// 
			// PRI_oLblMore3
			// 
			this.PRI_oLblMore3.Location = new System.Drawing.Point(192, 437);
			// 
			// PRI_oPnlGridCover
			// 
			this.PRI_oPnlGridCover.Controls.Add(this.PRI_oPnlOptionsBoard);
			this.PRI_oPnlGridCover.Location = new System.Drawing.Point(0, 206);
			this.PRI_oPnlGridCover.Size = new System.Drawing.Size(695, 400);
			// 
			// PRI_oGpVenue
			// 
			this.PRI_oGpVenue.Location = new System.Drawing.Point(431, 77);
			// 
			// PRI_oGpAccount
			// 
			this.PRI_oGpAccount.Location = new System.Drawing.Point(5, 15);
			// 
			// PRI_oGpRoute
			// 
			this.PRI_oGpRoute.Location = new System.Drawing.Point(327, 77);
			// 
			// PRI_oGpMaxShow
			// 
			this.PRI_oGpMaxShow.Location = new System.Drawing.Point(581, 15);
			// 
			// PRI_oGpQty
			// 
			this.PRI_oGpQty.Location = new System.Drawing.Point(496, 15);
			// 
			// PRI_oGpSettings
			// 
			this.PRI_oGpSettings.Location = new System.Drawing.Point(413, 15);
			// 
			// PRI_oGpDuration
			// 
			this.PRI_oGpDuration.Location = new System.Drawing.Point(326, 15);
			// 
			// PRI_oGpPriceType
			// 
			this.PRI_oGpPriceType.Location = new System.Drawing.Point(232, 15);
			// 
			// PRI_oLblRoute
			// 
			this.PRI_oLblRoute.Location = new System.Drawing.Point(334, 68);
			// 
			// PRI_oLblVenue
			// 
			this.PRI_oLblVenue.Location = new System.Drawing.Point(437, 68);
			// 
			// PRI_oLblMaxShow
			// 
			this.PRI_oLblMaxShow.Location = new System.Drawing.Point(587, 6);
			// 
			// PRI_oLblQty
			// 
			this.PRI_oLblQty.Location = new System.Drawing.Point(501, 8);
			// 
			// PRI_oLblSettings
			// 
			this.PRI_oLblSettings.Location = new System.Drawing.Point(418, 6);
			// 
			// PRI_oLblDuration
			// 
			this.PRI_oLblDuration.Location = new System.Drawing.Point(332, 6);
			// 
			// PRI_oLblPriceType
			// 
			this.PRI_oLblPriceType.Location = new System.Drawing.Point(237, 6);
			// 
			// PRI_oLblAccount
			// 
			this.PRI_oLblAccount.Location = new System.Drawing.Point(9, 6);
			// 
			// PRI_oGpUserTag
			// 
			this.PRI_oGpUserTag.Location = new System.Drawing.Point(5, 77);
			// 
			// PRI_oPnlBottom
			// 
			this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 761);
			this.PRI_oPnlBottom.Size = new System.Drawing.Size(695, 30);
			// 
			// PRI_oTbSettings
			// 
			this.PRI_oTbSettings.Size = new System.Drawing.Size(336, 42);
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
			this.PRI_oPnlTop.Size = new System.Drawing.Size(695, 40);
			// 
			// PRI_oPnlToolbar
			// 
			this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
			this.PRI_oPnlToolbar.Location = new System.Drawing.Point(204, 0);
			this.PRI_oPnlToolbar.Size = new System.Drawing.Size(491, 40);
			// 
			// PRI_oPnlHeader
			// 
			this.PRI_oPnlHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlHeader.BackgroundImage")));
			this.PRI_oPnlHeader.Size = new System.Drawing.Size(204, 40);
			// 
			// PRI_oSbMain
			// 
			this.PRI_oSbMain.Location = new System.Drawing.Point(0, 739);
			this.PRI_oSbMain.Size = new System.Drawing.Size(695, 22);
			// 
			// PRI_oSbpText
			// 
			this.PRI_oSbpText.Width = 461;
			// 
			// PRI_oLblPBO
			// 
			this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 307);
			// 
			// PRI_oLblTPBR
			// 
			this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 306);
			// 
			// PRI_oLblSearchClose
			// 
			this.PRI_oLblSearchClose.Location = new System.Drawing.Point(62, 10);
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
			this.PRI_oPnlGrid.Angle = 90;
			this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Black;
			this.PRI_oPnlGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlGrid.BackgroundImage")));
			this.PRI_oPnlGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlGrid.BellShape = false;
			this.PRI_oPnlGrid.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oBnSLeft);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oBnSRight);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oCbProduct);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oCbExchange);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlSymbol);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblDesc);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblUSymbol);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oGpDiv);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlUlying);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oTxtExpiry);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblProduct);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblExchange);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oTbExpiry);
			this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.Black;
			this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 40);
			this.PRI_oPnlGrid.ManualRepaint = false;
			this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
			this.PRI_oPnlGrid.Size = new System.Drawing.Size(695, 166);
			this.PRI_oPnlGrid.TabIndex = 0;
			// 
			// PRI_oBnSLeft
			// 
			this.PRI_oBnSLeft.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oBnSLeft.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.PRI_oBnSLeft.Location = new System.Drawing.Point(1, 93);
			this.PRI_oBnSLeft.Name = "PRI_oBnSLeft";
			this.PRI_oBnSLeft.Size = new System.Drawing.Size(20, 16);
			this.PRI_oBnSLeft.TabIndex = 132;
			this.PRI_oBnSLeft.UseVisualStyleBackColor = false;
			this.PRI_oBnSLeft.Visible = false;
			this.PRI_oBnSLeft.Click += new System.EventHandler(this.BnSLeftClick);
			this.PRI_oBnSLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnSLeftMouseDown);
			this.PRI_oBnSLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnSMouseUp);
			// 
			// PRI_oBnSRight
			// 
			this.PRI_oBnSRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.PRI_oBnSRight.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oBnSRight.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.PRI_oBnSRight.Location = new System.Drawing.Point(675, 93);
			this.PRI_oBnSRight.Name = "PRI_oBnSRight";
			this.PRI_oBnSRight.Size = new System.Drawing.Size(20, 16);
			this.PRI_oBnSRight.TabIndex = 133;
			this.PRI_oBnSRight.UseVisualStyleBackColor = false;
			this.PRI_oBnSRight.Visible = false;
			this.PRI_oBnSRight.Click += new System.EventHandler(this.BnSRightClick);
			this.PRI_oBnSRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnSRightMouseDown);
			this.PRI_oBnSRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnSMouseUp);
			// 
			// PRI_oCbProduct
			// 
			this.PRI_oCbProduct.AutoDropDown = true;
			this.PRI_oCbProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbProduct.IsNullable = false;
			this.PRI_oCbProduct.ItemHeight = 16;
			this.PRI_oCbProduct.Location = new System.Drawing.Point(110, 16);
			this.PRI_oCbProduct.MaxDropDownItems = 16;
			this.PRI_oCbProduct.Name = "PRI_oCbProduct";
			this.PRI_oCbProduct.Size = new System.Drawing.Size(204, 24);
			this.PRI_oCbProduct.Sorted = true;
			this.PRI_oCbProduct.TabIndex = 1;
			this.PRI_oCbProduct.Tag2 = null;
			this.PRI_oCbProduct.SelectionChangeCommitted += new System.EventHandler(this.CbSelectionCommitted);
			// 
			// PRI_oCbExchange
			// 
			this.PRI_oCbExchange.AutoDropDown = true;
			this.PRI_oCbExchange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbExchange.IsNullable = false;
			this.PRI_oCbExchange.ItemHeight = 16;
			this.PRI_oCbExchange.Location = new System.Drawing.Point(6, 16);
			this.PRI_oCbExchange.MaxDropDownItems = 16;
			this.PRI_oCbExchange.Name = "PRI_oCbExchange";
			this.PRI_oCbExchange.Size = new System.Drawing.Size(98, 24);
			this.PRI_oCbExchange.Sorted = true;
			this.PRI_oCbExchange.TabIndex = 0;
			this.PRI_oCbExchange.Tag2 = null;
			this.PRI_oCbExchange.SelectionChangeCommitted += new System.EventHandler(this.CbSelectionCommitted);
			// 
			// PRI_oPnlSymbol
			// 
			this.PRI_oPnlSymbol.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlSymbol.Controls.Add(this.PRI_oTxtSymbol);
			this.PRI_oPnlSymbol.Location = new System.Drawing.Point(394, 19);
			this.PRI_oPnlSymbol.Name = "PRI_oPnlSymbol";
			this.PRI_oPnlSymbol.Size = new System.Drawing.Size(120, 20);
			this.PRI_oPnlSymbol.TabIndex = 117;
			this.PRI_oPnlSymbol.Visible = false;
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
			this.PRI_oTxtSymbol.ReadOnly = true;
			this.PRI_oTxtSymbol.SelectAllOnEnter = false;
			this.PRI_oTxtSymbol.Size = new System.Drawing.Size(120, 20);
			this.PRI_oTxtSymbol.TabIndex = 0;
			this.PRI_oTxtSymbol.TabStop = false;
			this.PRI_oTxtSymbol.Tag = "";
			// 
			// PRI_oLblDesc
			// 
			this.PRI_oLblDesc.AutoSize = true;
			this.PRI_oLblDesc.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblDesc.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this.PRI_oLblDesc.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblDesc.Location = new System.Drawing.Point(512, 16);
			this.PRI_oLblDesc.Name = "PRI_oLblDesc";
			this.PRI_oLblDesc.Size = new System.Drawing.Size(0, 18);
			this.PRI_oLblDesc.TabIndex = 116;
			this.PRI_oLblDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblDesc.UseMnemonic = false;
			this.PRI_oLblDesc.Visible = false;
			// 
			// PRI_oLblUSymbol
			// 
			this.PRI_oLblUSymbol.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblUSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblUSymbol.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblUSymbol.Location = new System.Drawing.Point(320, 18);
			this.PRI_oLblUSymbol.Name = "PRI_oLblUSymbol";
			this.PRI_oLblUSymbol.Size = new System.Drawing.Size(69, 18);
			this.PRI_oLblUSymbol.TabIndex = 115;
			this.PRI_oLblUSymbol.Text = "Underlying";
			this.PRI_oLblUSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.PRI_oLblUSymbol.Visible = false;
			// 
			// PRI_oGpDiv
			// 
			this.PRI_oGpDiv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oGpDiv.Angle = 180;
			this.PRI_oGpDiv.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpDiv.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oGpDiv.BackgroundImage")));
			this.PRI_oGpDiv.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oGpDiv.BellShape = true;
			this.PRI_oGpDiv.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oGpDiv.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(0)))));
			this.PRI_oGpDiv.GradientColor2 = System.Drawing.Color.Olive;
			this.PRI_oGpDiv.Location = new System.Drawing.Point(-1, 118);
			this.PRI_oGpDiv.ManualRepaint = false;
			this.PRI_oGpDiv.Name = "PRI_oGpDiv";
			this.PRI_oGpDiv.Size = new System.Drawing.Size(699, 1);
			this.PRI_oGpDiv.TabIndex = 113;
			// 
			// PRI_oPnlUlying
			// 
			this.PRI_oPnlUlying.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oPnlUlying.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.PRI_oPnlUlying.Controls.Add(this.PRI_oPnlHzScrollGd);
			this.PRI_oPnlUlying.Location = new System.Drawing.Point(1, 39);
			this.PRI_oPnlUlying.Name = "PRI_oPnlUlying";
			this.PRI_oPnlUlying.Size = new System.Drawing.Size(693, 73);
			this.PRI_oPnlUlying.TabIndex = 86;
			// 
			// PRI_oPnlHzScrollGd
			// 
			this.PRI_oPnlHzScrollGd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oPnlHzScrollGd.Angle = 180;
			this.PRI_oPnlHzScrollGd.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlHzScrollGd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlHzScrollGd.BackgroundImage")));
			this.PRI_oPnlHzScrollGd.BackgroundImageLayout = ImageLayout.Stretch;
			this.PRI_oPnlHzScrollGd.BellShape = true;
			this.PRI_oPnlHzScrollGd.BorderColor = Color.Empty;
			this.PRI_oPnlHzScrollGd.ForeColor = System.Drawing.Color.Black;
			this.PRI_oPnlHzScrollGd.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(6)))), ((int)(((byte)(6)))));
			this.PRI_oPnlHzScrollGd.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.PRI_oPnlHzScrollGd.Location = new System.Drawing.Point(11, 62);
			this.PRI_oPnlHzScrollGd.ManualRepaint = false;
			this.PRI_oPnlHzScrollGd.Name = "PRI_oPnlHzScrollGd";
			this.PRI_oPnlHzScrollGd.Size = new System.Drawing.Size(669, 1);
			this.PRI_oPnlHzScrollGd.TabIndex = 131;
			this.PRI_oPnlHzScrollGd.Visible = false;
			// 
			// PRI_oTxtExpiry
			// 
			this.PRI_oTxtExpiry.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oTxtExpiry.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtExpiry.ForeColor = System.Drawing.Color.White;
			this.PRI_oTxtExpiry.Location = new System.Drawing.Point(611, 16);
			this.PRI_oTxtExpiry.Name = "PRI_oTxtExpiry";
			this.PRI_oTxtExpiry.Size = new System.Drawing.Size(182, 22);
			this.PRI_oTxtExpiry.TabIndex = 85;
			this.PRI_oTxtExpiry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oTxtExpiry.Visible = false;
			// 
			// PRI_oLblProduct
			// 
			this.PRI_oLblProduct.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblProduct.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblProduct.Location = new System.Drawing.Point(108, 0);
			this.PRI_oLblProduct.Name = "PRI_oLblProduct";
			this.PRI_oLblProduct.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblProduct.TabIndex = 84;
			this.PRI_oLblProduct.Text = "Product";
			// 
			// PRI_oLblExchange
			// 
			this.PRI_oLblExchange.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblExchange.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblExchange.Location = new System.Drawing.Point(4, 0);
			this.PRI_oLblExchange.Name = "PRI_oLblExchange";
			this.PRI_oLblExchange.Size = new System.Drawing.Size(54, 16);
			this.PRI_oLblExchange.TabIndex = 82;
			this.PRI_oLblExchange.Text = "Exchange";
			// 
			// PRI_oTbExpiry
			// 
			this.PRI_oTbExpiry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oTbExpiry.Location = new System.Drawing.Point(0, 144);
			this.PRI_oTbExpiry.Name = "PRI_oTbExpiry";
			this.PRI_oTbExpiry.SelectedIndex = 0;
			this.PRI_oTbExpiry.Size = new System.Drawing.Size(696, 28);
			this.PRI_oTbExpiry.TabIndex = 2;
			this.PRI_oTbExpiry.Visible = false;
			this.PRI_oTbExpiry.SelectedIndexChanged += new System.EventHandler(this.TbSelectedIndexChanged);
			// 
			// PRI_oPnlOptionsBoard
			// 
			this.PRI_oPnlOptionsBoard.BackColor = System.Drawing.Color.Black;
			this.PRI_oPnlOptionsBoard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlOptionsBoard.Location = new System.Drawing.Point(0, 0);
			this.PRI_oPnlOptionsBoard.Name = "PRI_oPnlOptionsBoard";
			this.PRI_oPnlOptionsBoard.Size = new System.Drawing.Size(695, 400);
			this.PRI_oPnlOptionsBoard.TabIndex = 1;
			// 
			// PRI_oMnuGrid
			// 
			this.PRI_oMnuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuOB,
            this.PRI_oMnuQB,
            this.PRI_oMnuSep21,
            this.PRI_oMnuAO,
            this.PRI_oMnuPositions,
            this.PRI_oMnuIBDash,
            this.PRI_oMnuSep51,
            this.PRI_oMnuShowSepVol});
			this.PRI_oMnuGrid.Name = "PRI_oMnuGrid";
			this.PRI_oMnuGrid.Size = new System.Drawing.Size(217, 148);
			// 
			// PRI_oMnuOB
			// 
			this.PRI_oMnuOB.Name = "PRI_oMnuOB";
			this.PRI_oMnuOB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuOB.Size = new System.Drawing.Size(216, 22);
			this.PRI_oMnuOB.Text = "Order Book";
			this.PRI_oMnuOB.Click += new System.EventHandler(this.MnuShowOBClick);
			// 
			// PRI_oMnuQB
			// 
			this.PRI_oMnuQB.Name = "PRI_oMnuQB";
			this.PRI_oMnuQB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuQB.Size = new System.Drawing.Size(216, 22);
			this.PRI_oMnuQB.Text = "Quote Board";
			this.PRI_oMnuQB.Click += new System.EventHandler(this.MnuQBClick);
			// 
			// PRI_oMnuSep21
			// 
			this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
			this.PRI_oMnuSep21.Size = new System.Drawing.Size(213, 6);
			// 
			// PRI_oMnuAO
			// 
			this.PRI_oMnuAO.Name = "PRI_oMnuAO";
			this.PRI_oMnuAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuAO.Size = new System.Drawing.Size(216, 22);
			this.PRI_oMnuAO.Text = "Recent Orders";
			this.PRI_oMnuAO.Click += new System.EventHandler(this.MnuAOClick);
			// 
			// PRI_oMnuPositions
			// 
			this.PRI_oMnuPositions.Name = "PRI_oMnuPositions";
			this.PRI_oMnuPositions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuPositions.Size = new System.Drawing.Size(216, 22);
			this.PRI_oMnuPositions.Text = "View Positions";
			this.PRI_oMnuPositions.Click += new System.EventHandler(this.MnuPositionsClick);
			// 
			// PRI_oMnuIBDash
			// 
			this.PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
			this.PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
			this.PRI_oMnuIBDash.Size = new System.Drawing.Size(216, 22);
			this.PRI_oMnuIBDash.Text = "IB Dashboard";
			this.PRI_oMnuIBDash.Click += new System.EventHandler(this.MnuIBDashClick);
			// 
			// PRI_oMnuSep51
			// 
			this.PRI_oMnuSep51.Name = "PRI_oMnuSep51";
			this.PRI_oMnuSep51.Size = new System.Drawing.Size(213, 6);
			// 
			// PRI_oMnuShowSepVol
			// 
			this.PRI_oMnuShowSepVol.Name = "PRI_oMnuShowSepVol";
			this.PRI_oMnuShowSepVol.Size = new System.Drawing.Size(216, 22);
			this.PRI_oMnuShowSepVol.Text = "Show separators in volume";
			this.PRI_oMnuShowSepVol.Click += new System.EventHandler(this.MnuSepVolClick);
			// 
			// PRI_oMnuSep16
			// 
			this.PRI_oMnuSep16.Name = "PRI_oMnuSep16";
			this.PRI_oMnuSep16.Size = new System.Drawing.Size(32, 19);
			this.PRI_oMnuSep16.Text = "-";
			// 
			// OptionsBoard
			// 
			this.ClientSize = new System.Drawing.Size(695, 813);
			this.Controls.Add(this.PRI_oPnlGrid);
			this.Controls.Add(this.PRI_oLblScollMax);
			this.Header = true;
			this.Name = "OptionsBoard";
			this.Text = "Options Board";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.Controls.SetChildIndex(this.PRI_oPnlBottom, 0);
			this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
			this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
			this.Controls.SetChildIndex(this.PRI_oLblMore3, 0);
			this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlControls, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
			this.Controls.SetChildIndex(this.PRI_oLblScollMax, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlGrid, 0);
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
			this.PRI_oPnlGrid.PerformLayout();
			this.PRI_oPnlSymbol.ResumeLayout(false);
			this.PRI_oPnlSymbol.PerformLayout();
			this.PRI_oPnlUlying.ResumeLayout(false);
			this.PRI_oMnuGrid.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
