namespace com.welteno.gallero
{
	using com.prideren.omne.om;
	using com.prideren.omne.ose;
	using System.ComponentModel;

	public partial class EquityOptions
	{
		///<summary>
		///Initialize all form components
		///</summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EquityOptions));
			PRI_oLblScollMax = new System.Windows.Forms.Label();
			PRI_oPnlGrid = new PanelWithBorder();
			PRI_oPnlOptStyle = new System.Windows.Forms.Panel();
			PRI_oRdEuropean = new System.Windows.Forms.RadioButton();
			PRI_oRdAmerican = new System.Windows.Forms.RadioButton();
			PRI_oBnSLeft = new System.Windows.Forms.Button();
			PRI_oBnSRight = new System.Windows.Forms.Button();
			PRI_oPnlSymbol = new System.Windows.Forms.Panel();
			PRI_oTxtSymbol = new AlphaText();
			PRI_oLblOptExchange = new System.Windows.Forms.Label();
			PRI_oLblDesc = new System.Windows.Forms.Label();
			PRI_oCbExchange = new ComboBoxEx();
			PRI_oGpDiv = new PanelWithBorder();
			PRI_oLblUSymbol = new System.Windows.Forms.Label();
			PRI_oTbExpiry = new System.Windows.Forms.TabControl();
			PRI_oPnlHide = new System.Windows.Forms.Panel();
			PRI_oPnlUlying = new System.Windows.Forms.Panel();
			PRI_oPnlHzScrollGd = new PanelWithBorder();
			PRI_oPnlExpiry = new System.Windows.Forms.Panel();
			PRI_oLblOn = new System.Windows.Forms.Label();
			PRI_oLblExpiry = new System.Windows.Forms.Label();
			PRI_oPnlFlow = new System.Windows.Forms.FlowLayoutPanel();
			PRI_oRdDummy = new System.Windows.Forms.RadioButton();
			PRI_oMnuGrid = new ContextMenuStripEx(components);
			PRI_oMnuOB = new System.Windows.Forms.ToolStripMenuItem();
			PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
			PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
			PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
			PRI_oMnuPositions = new System.Windows.Forms.ToolStripMenuItem();
			PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
			PRI_oMnuSep51 = new System.Windows.Forms.ToolStripSeparator();
			PRI_oMnuShowSepVol = new System.Windows.Forms.ToolStripMenuItem();
			PRI_oMnuSep16 = new System.Windows.Forms.ToolStripMenuItem();
			PRI_oPnlOptionsBoard = new System.Windows.Forms.Panel();
			PRI_oPnlProduct = new System.Windows.Forms.Panel();
			PRI_oLblProduct = new LinkLabelEx();
			PRI_oMnuProduct = new ContextMenuStripEx(components);
			PRI_oPnlControls.SuspendLayout();
			PRI_oPnlGridCover.SuspendLayout();
			PRI_oGpAccount.SuspendLayout();
			PRI_oGpRoute.SuspendLayout();
			PRI_oGpMaxShow.SuspendLayout();
			PRI_oGpQty.SuspendLayout();
			PRI_oGpSettings.SuspendLayout();
			PRI_oGpDuration.SuspendLayout();
			PRI_oGpPriceType.SuspendLayout();
			PRI_oGpUserTag.SuspendLayout();
			PRI_oPnlBottom.SuspendLayout();
			PRI_oPnlAccOther.SuspendLayout();
			PRI_oPnlTop.SuspendLayout();
			PRI_oPnlToolbar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpINT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpBRD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpRMS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpDiv)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpHIS)).BeginInit();
			PRI_oPnlGrid.SuspendLayout();

			PRI_oPnlOptStyle.SuspendLayout();

			PRI_oPnlSymbol.SuspendLayout();
			PRI_oPnlUlying.SuspendLayout();

			PRI_oPnlExpiry.SuspendLayout();
			PRI_oPnlFlow.SuspendLayout();

			PRI_oMnuGrid.SuspendLayout();
			PRI_oPnlOptionsBoard.SuspendLayout();
			PRI_oPnlProduct.SuspendLayout();
			SuspendLayout();
			// 
			// PRI_oPnlControls
			// 
			PRI_oPnlControls.Location = new System.Drawing.Point(0, 661);
			PRI_oPnlControls.Size = new System.Drawing.Size(695, 133);
			// 
			// PRI_oCbAccounts
			// 
			PRI_oCbAccounts.Size = new System.Drawing.Size(201, 24);
			// 
			// PRI_oLblMore3
			// 
			PRI_oLblMore3.Location = new System.Drawing.Point(192, 516);
			// 
			// PRI_oPnlGridCover
			// 
			PRI_oPnlGridCover.Controls.Add(PRI_oPnlOptionsBoard);
			PRI_oPnlGridCover.Location = new System.Drawing.Point(0, 230);
			PRI_oPnlGridCover.Size = new System.Drawing.Size(695, 431);
			// 
			// PRI_oGpVenue
			// 
			PRI_oGpVenue.Location = new System.Drawing.Point(431, 77);
			// 
			// PRI_oGpAccount
			// 
			PRI_oGpAccount.Location = new System.Drawing.Point(5, 15);
			// 
			// PRI_oGpRoute
			// 
			PRI_oGpRoute.Location = new System.Drawing.Point(327, 77);
			// 
			// PRI_oGpMaxShow
			// 
			PRI_oGpMaxShow.Location = new System.Drawing.Point(581, 15);
			// 
			// PRI_oGpQty
			// 
			PRI_oGpQty.Location = new System.Drawing.Point(496, 15);
			// 
			// PRI_oGpSettings
			// 
			PRI_oGpSettings.Location = new System.Drawing.Point(413, 15);
			// 
			// PRI_oGpDuration
			// 
			PRI_oGpDuration.Location = new System.Drawing.Point(326, 15);
			// 
			// PRI_oGpPriceType
			// 
			PRI_oGpPriceType.Location = new System.Drawing.Point(232, 15);
			// 
			// PRI_oLblRoute
			// 
			PRI_oLblRoute.Location = new System.Drawing.Point(334, 68);
			// 
			// PRI_oLblVenue
			// 
			PRI_oLblVenue.Location = new System.Drawing.Point(437, 68);
			// 
			// PRI_oLblMaxShow
			// 
			PRI_oLblMaxShow.Location = new System.Drawing.Point(587, 6);
			// 
			// PRI_oLblQty
			// 
			PRI_oLblQty.Location = new System.Drawing.Point(501, 8);
			// 
			// PRI_oLblSettings
			// 
			PRI_oLblSettings.Location = new System.Drawing.Point(418, 6);
			// 
			// PRI_oLblDuration
			// 
			PRI_oLblDuration.Location = new System.Drawing.Point(332, 6);
			// 
			// PRI_oLblPriceType
			// 
			PRI_oLblPriceType.Location = new System.Drawing.Point(237, 6);
			// 
			// PRI_oLblAccount
			// 
			PRI_oLblAccount.Location = new System.Drawing.Point(9, 6);
			// 
			// PRI_oGpUserTag
			// 
			PRI_oGpUserTag.Location = new System.Drawing.Point(5, 77);
			// 
			// PRI_oPnlBottom
			// 
			PRI_oPnlBottom.Location = new System.Drawing.Point(0, 816);
			PRI_oPnlBottom.Size = new System.Drawing.Size(695, 30);
			// 
			// PRI_oTbSettings
			// 
			PRI_oTbSettings.Size = new System.Drawing.Size(336, 42);
			// 
			// PRI_oImTbButtons
			// 
			PRI_oImTbButtons.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream"));
			PRI_oImTbButtons.Images.SetKeyName(0, "");
			PRI_oImTbButtons.Images.SetKeyName(1, "");
			PRI_oImTbButtons.Images.SetKeyName(2, "");
			PRI_oImTbButtons.Images.SetKeyName(3, "");
			PRI_oImTbButtons.Images.SetKeyName(4, "");
			// 
			// PRI_oPnlTop
			// 
			PRI_oPnlTop.Size = new System.Drawing.Size(695, 40);
			// 
			// PRI_oPnlToolbar
			// 
			PRI_oPnlToolbar.BackgroundImage = (System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage"));
			PRI_oPnlToolbar.Location = new System.Drawing.Point(204, 0);
			PRI_oPnlToolbar.Size = new System.Drawing.Size(491, 40);
			// 
			// PRI_oPnlHeader
			// 
			PRI_oPnlHeader.BackgroundImage = (System.Drawing.Image)(resources.GetObject("PRI_oPnlHeader.BackgroundImage"));
			PRI_oPnlHeader.Size = new System.Drawing.Size(204, 40);
			// 
			// PRI_oSbMain
			// 
			PRI_oSbMain.Location = new System.Drawing.Point(0, 794);
			PRI_oSbMain.Size = new System.Drawing.Size(695, 22);
			PRI_oSbMain.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(SbDrawItem);
			// 
			// PRI_oSbpText
			// 
			PRI_oSbpText.Width = 461;
			// 
			// PRI_oLblPBO
			// 
			PRI_oLblPBO.Location = new System.Drawing.Point(350, 386);
			// 
			// PRI_oLblTPBR
			// 
			PRI_oLblTPBR.Location = new System.Drawing.Point(210, 385);
			// 
			// PRI_oLblSearchClose
			// 
			PRI_oLblSearchClose.Location = new System.Drawing.Point(-60, 10);
			// 
			// PRI_oLblScollMax
			// 
			PRI_oLblScollMax.Location = new System.Drawing.Point(866, 84);
			PRI_oLblScollMax.Name = "PRI_oLblScollMax";
			PRI_oLblScollMax.Size = new System.Drawing.Size(1, 1);
			PRI_oLblScollMax.TabIndex = 57;
			// 
			// PRI_oPnlGrid
			// 
			PRI_oPnlGrid.Angle = 90;
			PRI_oPnlGrid.BackColor = System.Drawing.Color.Black;
			PRI_oPnlGrid.BackgroundImage = (System.Drawing.Image)(resources.GetObject("PRI_oPnlGrid.BackgroundImage"));
			PRI_oPnlGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			PRI_oPnlGrid.BellShape = false;
			PRI_oPnlGrid.BorderColor = System.Drawing.Color.Empty;
			PRI_oPnlGrid.Controls.Add(PRI_oPnlOptStyle);
			PRI_oPnlGrid.Controls.Add(PRI_oBnSLeft);
			PRI_oPnlGrid.Controls.Add(PRI_oBnSRight);
			PRI_oPnlGrid.Controls.Add(PRI_oPnlSymbol);
			PRI_oPnlGrid.Controls.Add(PRI_oLblOptExchange);
			PRI_oPnlGrid.Controls.Add(PRI_oLblDesc);
			PRI_oPnlGrid.Controls.Add(PRI_oCbExchange);
			PRI_oPnlGrid.Controls.Add(PRI_oGpDiv);
			PRI_oPnlGrid.Controls.Add(PRI_oLblUSymbol);
			PRI_oPnlGrid.Controls.Add(PRI_oTbExpiry);
			PRI_oPnlGrid.Controls.Add(PRI_oPnlHide);
			PRI_oPnlGrid.Controls.Add(PRI_oPnlUlying);
			PRI_oPnlGrid.Controls.Add(PRI_oPnlExpiry);
			PRI_oPnlGrid.Controls.Add(PRI_oLblExpiry);
			PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Top;
			PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.FromArgb(58, 58, 58);
			PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.Black;
			PRI_oPnlGrid.Location = new System.Drawing.Point(0, 40);
			PRI_oPnlGrid.ManualRepaint = false;
			PRI_oPnlGrid.Name = "PRI_oPnlGrid";
			PRI_oPnlGrid.Size = new System.Drawing.Size(695, 190);
			PRI_oPnlGrid.TabIndex = 0;
			// 
			// PRI_oPnlOptStyle
			// 
			PRI_oPnlOptStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			PRI_oPnlOptStyle.BackColor = System.Drawing.Color.Transparent;
			PRI_oPnlOptStyle.Controls.Add(PRI_oRdEuropean);
			PRI_oPnlOptStyle.Controls.Add(PRI_oRdAmerican);
			PRI_oPnlOptStyle.Location = new System.Drawing.Point(213, 132);
			PRI_oPnlOptStyle.Name = "PRI_oPnlOptStyle";
			PRI_oPnlOptStyle.Size = new System.Drawing.Size(170, 29);
			PRI_oPnlOptStyle.TabIndex = 4;
			PRI_oPnlOptStyle.Visible = false;
			// 
			// PRI_oRdEuropean
			// 
			PRI_oRdEuropean.AutoSize = true;
			PRI_oRdEuropean.ForeColor = System.Drawing.Color.White;
			PRI_oRdEuropean.Location = new System.Drawing.Point(83, 4);
			PRI_oRdEuropean.Name = "PRI_oRdEuropean";
			PRI_oRdEuropean.Size = new System.Drawing.Size(73, 20);
			PRI_oRdEuropean.TabIndex = 1;
			PRI_oRdEuropean.Text = "European";
			PRI_oRdEuropean.UseVisualStyleBackColor = true;
			PRI_oRdEuropean.Click += new System.EventHandler(RdOptStyleClicked);
			// 
			// PRI_oRdAmerican
			// 
			PRI_oRdAmerican.AutoSize = true;
			PRI_oRdAmerican.Checked = true;
			PRI_oRdAmerican.ForeColor = System.Drawing.Color.White;
			PRI_oRdAmerican.Location = new System.Drawing.Point(5, 4);
			PRI_oRdAmerican.Name = "PRI_oRdAmerican";
			PRI_oRdAmerican.Size = new System.Drawing.Size(72, 20);
			PRI_oRdAmerican.TabIndex = 0;
			PRI_oRdAmerican.TabStop = true;
			PRI_oRdAmerican.Text = "American";
			PRI_oRdAmerican.UseVisualStyleBackColor = true;
			PRI_oRdAmerican.Click += new System.EventHandler(RdOptStyleClicked);
			// 
			// PRI_oBnSLeft
			// 
			PRI_oBnSLeft.BackColor = System.Drawing.Color.Transparent;
			PRI_oBnSLeft.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			PRI_oBnSLeft.Location = new System.Drawing.Point(1, 93);
			PRI_oBnSLeft.Name = "PRI_oBnSLeft";
			PRI_oBnSLeft.Size = new System.Drawing.Size(20, 16);
			PRI_oBnSLeft.TabIndex = 132;
			PRI_oBnSLeft.UseVisualStyleBackColor = false;
			PRI_oBnSLeft.Visible = false;
			PRI_oBnSLeft.Click += new System.EventHandler(BnSLeftClick);
			PRI_oBnSLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(BnSLeftMouseDown);
			PRI_oBnSLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(BnSMouseUp);
			// 
			// PRI_oBnSRight
			// 
			PRI_oBnSRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			PRI_oBnSRight.BackColor = System.Drawing.Color.Transparent;
			PRI_oBnSRight.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			PRI_oBnSRight.Location = new System.Drawing.Point(675, 93);
			PRI_oBnSRight.Name = "PRI_oBnSRight";
			PRI_oBnSRight.Size = new System.Drawing.Size(20, 16);
			PRI_oBnSRight.TabIndex = 133;
			PRI_oBnSRight.UseVisualStyleBackColor = false;
			PRI_oBnSRight.Visible = false;
			PRI_oBnSRight.Click += new System.EventHandler(BnSRightClick);
			PRI_oBnSRight.MouseDown += new System.Windows.Forms.MouseEventHandler(BnSRightMouseDown);
			PRI_oBnSRight.MouseUp += new System.Windows.Forms.MouseEventHandler(BnSMouseUp);
			// 
			// PRI_oPnlSymbol
			// 
			PRI_oPnlSymbol.BackColor = System.Drawing.Color.Transparent;
			PRI_oPnlSymbol.Controls.Add(PRI_oTxtSymbol);
			PRI_oPnlSymbol.Location = new System.Drawing.Point(78, 11);
			PRI_oPnlSymbol.Name = "PRI_oPnlSymbol";
			PRI_oPnlSymbol.Size = new System.Drawing.Size(120, 20);
			PRI_oPnlSymbol.TabIndex = 114;
			PRI_oPnlSymbol.Paint += new System.Windows.Forms.PaintEventHandler(PnlSymbolCover_Paint);
			// 
			// PRI_oTxtSymbol
			// 
			PRI_oTxtSymbol.BackAlpha = 0;
			PRI_oTxtSymbol.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
			PRI_oTxtSymbol.BorderStyle = System.Windows.Forms.BorderStyle.None;
			PRI_oTxtSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
			PRI_oTxtSymbol.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			PRI_oTxtSymbol.ForeColor = System.Drawing.Color.White;
			PRI_oTxtSymbol.Location = new System.Drawing.Point(0, 0);
			PRI_oTxtSymbol.Multiline = true;
			PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
			PRI_oTxtSymbol.SelectAllOnEnter = false;
			PRI_oTxtSymbol.Size = new System.Drawing.Size(120, 20);
			PRI_oTxtSymbol.TabIndex = 0;
			PRI_oTxtSymbol.Tag = "";
			PRI_oTxtSymbol.TextChanged += new System.EventHandler(TxtSymbolTextChanged);
			PRI_oTxtSymbol.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtSymbolKeyDown);
			PRI_oTxtSymbol.Validated += new System.EventHandler(TxtValidated);
			// 
			// PRI_oLblOptExchange
			// 
			PRI_oLblOptExchange.BackColor = System.Drawing.Color.Transparent;
			PRI_oLblOptExchange.ForeColor = System.Drawing.Color.White;
			PRI_oLblOptExchange.Location = new System.Drawing.Point(6, 131);
			PRI_oLblOptExchange.Name = "PRI_oLblOptExchange";
			PRI_oLblOptExchange.Size = new System.Drawing.Size(93, 28);
			PRI_oLblOptExchange.TabIndex = 107;
			PRI_oLblOptExchange.Text = "Option Exchange";
			PRI_oLblOptExchange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			PRI_oLblOptExchange.Visible = false;
			// 
			// PRI_oLblDesc
			// 
			PRI_oLblDesc.AutoSize = true;
			PRI_oLblDesc.BackColor = System.Drawing.Color.Transparent;
			PRI_oLblDesc.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			PRI_oLblDesc.ForeColor = System.Drawing.Color.White;
			PRI_oLblDesc.Location = new System.Drawing.Point(196, 8);
			PRI_oLblDesc.Name = "PRI_oLblDesc";
			PRI_oLblDesc.Size = new System.Drawing.Size(0, 18);
			PRI_oLblDesc.TabIndex = 113;
			PRI_oLblDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			PRI_oLblDesc.UseMnemonic = false;
			// 
			// PRI_oCbExchange
			// 
			PRI_oCbExchange.AutoDropDown = true;
			PRI_oCbExchange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			PRI_oCbExchange.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			PRI_oCbExchange.IsNullable = false;
			PRI_oCbExchange.ItemHeight = 16;
			PRI_oCbExchange.Items.AddRange(new object[] {
            "BATS",
            "CME"});
			PRI_oCbExchange.Location = new System.Drawing.Point(104, 133);
			PRI_oCbExchange.MaxDropDownItems = 16;
			PRI_oCbExchange.Name = "PRI_oCbExchange";
			PRI_oCbExchange.Size = new System.Drawing.Size(98, 24);
			PRI_oCbExchange.Sorted = true;
			PRI_oCbExchange.TabIndex = 1;
			PRI_oCbExchange.Tag2 = null;
			PRI_oCbExchange.Visible = false;
			PRI_oCbExchange.SelectionChangeCommitted += new System.EventHandler(CbExchangeCommitted);
			// 
			// PRI_oGpDiv
			// 
			PRI_oGpDiv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			PRI_oGpDiv.Angle = 180;
			PRI_oGpDiv.BackColor = System.Drawing.Color.Transparent;
			PRI_oGpDiv.BackgroundImage = (System.Drawing.Image)(resources.GetObject("PRI_oGpDiv.BackgroundImage"));
			PRI_oGpDiv.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			PRI_oGpDiv.BellShape = true;
			PRI_oGpDiv.BorderColor = System.Drawing.Color.Empty;
			PRI_oGpDiv.GradientColor1 = System.Drawing.Color.FromArgb(34, 34, 0);
			PRI_oGpDiv.GradientColor2 = System.Drawing.Color.Olive;
			PRI_oGpDiv.Location = new System.Drawing.Point(-1, 118);
			PRI_oGpDiv.ManualRepaint = false;
			PRI_oGpDiv.Name = "PRI_oGpDiv";
			PRI_oGpDiv.Size = new System.Drawing.Size(697, 1);
			PRI_oGpDiv.TabIndex = 112;
			// 
			// PRI_oLblUSymbol
			// 
			PRI_oLblUSymbol.BackColor = System.Drawing.Color.Transparent;
			PRI_oLblUSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			PRI_oLblUSymbol.ForeColor = System.Drawing.Color.White;
			PRI_oLblUSymbol.Location = new System.Drawing.Point(4, 10);
			PRI_oLblUSymbol.Name = "PRI_oLblUSymbol";
			PRI_oLblUSymbol.Size = new System.Drawing.Size(69, 18);
			PRI_oLblUSymbol.TabIndex = 110;
			PRI_oLblUSymbol.Text = "Underlying";
			PRI_oLblUSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PRI_oTbExpiry
			// 
			PRI_oTbExpiry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			PRI_oTbExpiry.ItemSize = new System.Drawing.Size(0, 21);
			PRI_oTbExpiry.Location = new System.Drawing.Point(0, 168);
			PRI_oTbExpiry.Name = "PRI_oTbExpiry";
			PRI_oTbExpiry.SelectedIndex = 0;
			PRI_oTbExpiry.Size = new System.Drawing.Size(696, 26);
			PRI_oTbExpiry.TabIndex = 5;
			PRI_oTbExpiry.Visible = false;
			PRI_oTbExpiry.SelectedIndexChanged += new System.EventHandler(TbSelectedIndexChanged);
			// 
			// PRI_oPnlHide
			// 
			PRI_oPnlHide.Location = new System.Drawing.Point(162, 192);
			PRI_oPnlHide.Name = "PRI_oPnlHide";
			PRI_oPnlHide.Size = new System.Drawing.Size(6, 26);
			PRI_oPnlHide.TabIndex = 0;
			// 
			// PRI_oPnlUlying
			// 
			PRI_oPnlUlying.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			PRI_oPnlUlying.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			PRI_oPnlUlying.Controls.Add(PRI_oPnlHzScrollGd);
			PRI_oPnlUlying.Location = new System.Drawing.Point(0, 39);
			PRI_oPnlUlying.Name = "PRI_oPnlUlying";
			PRI_oPnlUlying.Size = new System.Drawing.Size(695, 73);
			PRI_oPnlUlying.TabIndex = 3;
			// 
			// PRI_oPnlHzScrollGd
			// 
			PRI_oPnlHzScrollGd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			PRI_oPnlHzScrollGd.Angle = 180;
			PRI_oPnlHzScrollGd.BackColor = System.Drawing.Color.Transparent;
			PRI_oPnlHzScrollGd.BackgroundImage = (System.Drawing.Image)(resources.GetObject("PRI_oPnlHzScrollGd.BackgroundImage"));
			PRI_oPnlHzScrollGd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			PRI_oPnlHzScrollGd.BellShape = true;
			PRI_oPnlHzScrollGd.BorderColor = System.Drawing.Color.Empty;
			PRI_oPnlHzScrollGd.ForeColor = System.Drawing.Color.Black;
			PRI_oPnlHzScrollGd.GradientColor1 = System.Drawing.Color.FromArgb(35, 6, 6);
			PRI_oPnlHzScrollGd.GradientColor2 = System.Drawing.Color.FromArgb(133, 25, 25);
			PRI_oPnlHzScrollGd.Location = new System.Drawing.Point(11, 62);
			PRI_oPnlHzScrollGd.ManualRepaint = false;
			PRI_oPnlHzScrollGd.Name = "PRI_oPnlHzScrollGd";
			PRI_oPnlHzScrollGd.Size = new System.Drawing.Size(671, 1);
			PRI_oPnlHzScrollGd.TabIndex = 131;
			PRI_oPnlHzScrollGd.Visible = false;
			// 
			// PRI_oPnlExpiry
			// 
			PRI_oPnlExpiry.Controls.Add(PRI_oLblOn);
			PRI_oPnlExpiry.Location = new System.Drawing.Point(2, 192);
			PRI_oPnlExpiry.Name = "PRI_oPnlExpiry";
			PRI_oPnlExpiry.Size = new System.Drawing.Size(272, 48);
			PRI_oPnlExpiry.TabIndex = 2;
			PRI_oPnlExpiry.Visible = false;
			// 
			// PRI_oLblOn
			// 
			PRI_oLblOn.Location = new System.Drawing.Point(144, 16);
			PRI_oLblOn.Name = "PRI_oLblOn";
			PRI_oLblOn.Size = new System.Drawing.Size(18, 14);
			PRI_oLblOn.TabIndex = 107;
			PRI_oLblOn.Text = "on";
			// 
			// PRI_oLblExpiry
			// 
			PRI_oLblExpiry.BackColor = System.Drawing.Color.Transparent;
			PRI_oLblExpiry.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold);
			PRI_oLblExpiry.ForeColor = System.Drawing.Color.White;
			PRI_oLblExpiry.Location = new System.Drawing.Point(387, 133);
			PRI_oLblExpiry.Name = "PRI_oLblExpiry";
			PRI_oLblExpiry.Size = new System.Drawing.Size(210, 22);
			PRI_oLblExpiry.TabIndex = 110;
			PRI_oLblExpiry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			PRI_oLblExpiry.Visible = false;
			// 
			// PRI_oPnlFlow
			// 
			PRI_oPnlFlow.AutoSize = true;
			PRI_oPnlFlow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			PRI_oPnlFlow.BackColor = System.Drawing.Color.Transparent;
			PRI_oPnlFlow.Controls.Add(PRI_oRdDummy);
			PRI_oPnlFlow.Location = new System.Drawing.Point(296, -1);
			PRI_oPnlFlow.Name = "PRI_oPnlFlow";
			PRI_oPnlFlow.Size = new System.Drawing.Size(78, 26);
			PRI_oPnlFlow.TabIndex = 134;
			PRI_oPnlFlow.Visible = false;
			// 
			// PRI_oRdDummy
			// 
			PRI_oRdDummy.AutoSize = true;
			PRI_oRdDummy.Checked = true;
			PRI_oRdDummy.ForeColor = System.Drawing.Color.White;
			PRI_oRdDummy.Location = new System.Drawing.Point(3, 3);
			PRI_oRdDummy.Name = "PRI_oRdDummy";
			PRI_oRdDummy.Size = new System.Drawing.Size(72, 20);
			PRI_oRdDummy.TabIndex = 1;
			PRI_oRdDummy.TabStop = true;
			PRI_oRdDummy.Text = "American";
			PRI_oRdDummy.UseVisualStyleBackColor = true;
			// 
			// PRI_oMnuGrid
			// 
			PRI_oMnuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            PRI_oMnuOB,
            PRI_oMnuQB,
            PRI_oMnuSep21,
            PRI_oMnuAO,
            PRI_oMnuPositions,
            PRI_oMnuIBDash,
            PRI_oMnuSep51,
            PRI_oMnuShowSepVol});
			PRI_oMnuGrid.Name = "PRI_oMnuGrid";
			PRI_oMnuGrid.Size = new System.Drawing.Size(217, 148);
			// 
			// PRI_oMnuOB
			// 
			PRI_oMnuOB.Name = "PRI_oMnuOB";
			PRI_oMnuOB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
			PRI_oMnuOB.Size = new System.Drawing.Size(216, 22);
			PRI_oMnuOB.Text = "Order Book";
			PRI_oMnuOB.Click += new System.EventHandler(MnuShowOBClick);
			// 
			// PRI_oMnuQB
			// 
			PRI_oMnuQB.Name = "PRI_oMnuQB";
			PRI_oMnuQB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
			PRI_oMnuQB.Size = new System.Drawing.Size(216, 22);
			PRI_oMnuQB.Text = "Quote Board";
			PRI_oMnuQB.Click += new System.EventHandler(MnuQBClick);
			// 
			// PRI_oMnuSep21
			// 
			PRI_oMnuSep21.Name = "PRI_oMnuSep21";
			PRI_oMnuSep21.Size = new System.Drawing.Size(213, 6);
			// 
			// PRI_oMnuAO
			// 
			PRI_oMnuAO.Name = "PRI_oMnuAO";
			PRI_oMnuAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
			PRI_oMnuAO.Size = new System.Drawing.Size(216, 22);
			PRI_oMnuAO.Text = "Recent Orders";
			PRI_oMnuAO.Click += new System.EventHandler(MnuAOClick);
			// 
			// PRI_oMnuPositions
			// 
			PRI_oMnuPositions.Name = "PRI_oMnuPositions";
			PRI_oMnuPositions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
			PRI_oMnuPositions.Size = new System.Drawing.Size(216, 22);
			PRI_oMnuPositions.Text = "View Positions";
			PRI_oMnuPositions.Click += new System.EventHandler(MnuPositionsClick);
			// 
			// PRI_oMnuIBDash
			// 
			PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
			PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
			PRI_oMnuIBDash.Size = new System.Drawing.Size(216, 22);
			PRI_oMnuIBDash.Text = "IB Dashboard";
			PRI_oMnuIBDash.Click += new System.EventHandler(MnuIBDashClick);
			// 
			// PRI_oMnuSep51
			// 
			PRI_oMnuSep51.Name = "PRI_oMnuSep51";
			PRI_oMnuSep51.Size = new System.Drawing.Size(213, 6);
			// 
			// PRI_oMnuShowSepVol
			// 
			PRI_oMnuShowSepVol.Name = "PRI_oMnuShowSepVol";
			PRI_oMnuShowSepVol.Size = new System.Drawing.Size(216, 22);
			PRI_oMnuShowSepVol.Text = "Show separators in volume";
			PRI_oMnuShowSepVol.Click += new System.EventHandler(MnuSepVolClick);
			// 
			// PRI_oMnuSep16
			// 
			PRI_oMnuSep16.Name = "PRI_oMnuSep16";
			PRI_oMnuSep16.Size = new System.Drawing.Size(32, 19);
			PRI_oMnuSep16.Text = "-";
			// 
			// PRI_oPnlOptionsBoard
			// 
			PRI_oPnlOptionsBoard.BackColor = System.Drawing.Color.Black;
			PRI_oPnlOptionsBoard.Controls.Add(PRI_oPnlProduct);
			PRI_oPnlOptionsBoard.Dock = System.Windows.Forms.DockStyle.Fill;
			PRI_oPnlOptionsBoard.Location = new System.Drawing.Point(0, 0);
			PRI_oPnlOptionsBoard.Name = "PRI_oPnlOptionsBoard";
			PRI_oPnlOptionsBoard.Size = new System.Drawing.Size(695, 431);
			PRI_oPnlOptionsBoard.TabIndex = 1;
			// 
			// PRI_oPnlProduct
			// 
			PRI_oPnlProduct.Controls.Add(PRI_oLblProduct);
			PRI_oPnlProduct.Controls.Add(PRI_oPnlFlow);
			PRI_oPnlProduct.Dock = System.Windows.Forms.DockStyle.Top;
			PRI_oPnlProduct.Location = new System.Drawing.Point(0, 0);
			PRI_oPnlProduct.Name = "PRI_oPnlProduct";
			PRI_oPnlProduct.Size = new System.Drawing.Size(695, 23);
			PRI_oPnlProduct.TabIndex = 0;
			// 
			// PRI_oLblProduct
			// 
			PRI_oLblProduct.Anchor = System.Windows.Forms.AnchorStyles.None;
			PRI_oLblProduct.AutoSize = true;
			PRI_oLblProduct.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			PRI_oLblProduct.LinkColor = System.Drawing.Color.NavajoWhite;
			PRI_oLblProduct.Location = new System.Drawing.Point(320, 5);
			PRI_oLblProduct.Name = "PRI_oLblProduct";
			PRI_oLblProduct.ShowFocusRect = false;
			PRI_oLblProduct.Size = new System.Drawing.Size(47, 16);
			PRI_oLblProduct.TabIndex = 2;
			PRI_oLblProduct.TabStop = true;
			PRI_oLblProduct.Tag2 = null;
			PRI_oLblProduct.Text = "Product";
			PRI_oLblProduct.UseMnemonic = false;
			PRI_oLblProduct.Visible = false;
			PRI_oLblProduct.OnEnterPressed += new System.Windows.Forms.MethodInvoker(LblProductEnterPressed);
			PRI_oLblProduct.Click += new System.EventHandler(MnuProductClick);
			// 
			// PRI_oMnuProduct
			// 
			PRI_oMnuProduct.Name = "PRI_oMnuGrid";
			PRI_oMnuProduct.Size = new System.Drawing.Size(61, 4);
			// 
			// EquityOptions
			// 
			ClientSize = new System.Drawing.Size(695, 868);
			Controls.Add(PRI_oPnlGrid);
			Controls.Add(PRI_oLblScollMax);
			Header = true;
			Name = "EquityOptions";
			Text = "Options Board";
			Load += new System.EventHandler(FrmLoad);
			Resize += new System.EventHandler(FrmResize);
			Controls.SetChildIndex(PRI_oPnlBottom, 0);
			Controls.SetChildIndex(PRI_oLblTPBR, 0);
			Controls.SetChildIndex(PRI_oLblPBO, 0);
			Controls.SetChildIndex(PRI_oLblMore3, 0);
			Controls.SetChildIndex(PRI_oSbMain, 0);
			Controls.SetChildIndex(PRI_oPnlControls, 0);
			Controls.SetChildIndex(PRI_oLblScollMax, 0);
			Controls.SetChildIndex(PRI_oPnlTop, 0);
			Controls.SetChildIndex(PRI_oPnlGrid, 0);
			Controls.SetChildIndex(PRI_oPnlGridCover, 0);
			PRI_oPnlControls.ResumeLayout(false);
			PRI_oPnlControls.PerformLayout();
			PRI_oPnlGridCover.ResumeLayout(false);
			PRI_oGpAccount.ResumeLayout(false);
			PRI_oGpRoute.ResumeLayout(false);
			PRI_oGpMaxShow.ResumeLayout(false);
			PRI_oGpMaxShow.PerformLayout();
			PRI_oGpQty.ResumeLayout(false);
			PRI_oGpSettings.ResumeLayout(false);
			PRI_oGpSettings.PerformLayout();
			PRI_oGpDuration.ResumeLayout(false);
			PRI_oGpPriceType.ResumeLayout(false);
			PRI_oGpPriceType.PerformLayout();
			PRI_oGpUserTag.ResumeLayout(false);
			PRI_oGpUserTag.PerformLayout();
			PRI_oPnlBottom.ResumeLayout(false);
			PRI_oPnlBottom.PerformLayout();
			PRI_oPnlAccOther.ResumeLayout(false);
			PRI_oPnlAccOther.PerformLayout();
			PRI_oPnlTop.ResumeLayout(false);
			PRI_oPnlToolbar.ResumeLayout(false);
			PRI_oPnlToolbar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpINT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpBRD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpRMS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpDiv)).EndInit();
			((System.ComponentModel.ISupportInitialize)(PRI_oSbpHIS)).EndInit();
			PRI_oPnlGrid.ResumeLayout(false);
			PRI_oPnlGrid.PerformLayout();
			PRI_oPnlOptStyle.ResumeLayout(false);
			PRI_oPnlOptStyle.PerformLayout();
			PRI_oPnlSymbol.ResumeLayout(false);
			PRI_oPnlSymbol.PerformLayout();
			PRI_oPnlUlying.ResumeLayout(false);
			PRI_oPnlExpiry.ResumeLayout(false);
			PRI_oPnlFlow.ResumeLayout(false);
			PRI_oPnlFlow.PerformLayout();
			PRI_oMnuGrid.ResumeLayout(false);
			PRI_oPnlOptionsBoard.ResumeLayout(false);
			PRI_oPnlProduct.ResumeLayout(false);
			PRI_oPnlProduct.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
